using System;
using System.IO;
using System.Reflection;
using System.Threading;

using Velneto.PM.Views.Setup.PrintAtStoreSetup;
using Velneto.RetailPlatform.WindowsPcManager;

using EpxTaskSchedulerLib;

namespace PrepForShutdown
{
    class PrepForShutdown
    {
        /// <summary>
        /// This process will simply create a scheduled job to get it
        /// executed in the Scheduler context, so that it will have adequate
        /// rights to the file system and registry.
        /// 
        /// The caller waits for a completion file written by the scheduled
        /// job, and everything that must be called by the shutdown process
        /// runs in a single thread.
        /// </summary>
        private static void Main(string[] args)
        {
            try
            {
                if (! (args != null && args.Length > 0)) 
                {
                    // Launch a scheduled job to execute this same application in "task" mode
                    // (in the Scheduler context).
                    ISchedulerHelper scheduler = new SchedulerHelperClass();

                    // logon as kodakuser1
                    scheduler.Account =
                        "kodakuser1";
                    scheduler.Password =
                        new
                        WindowsPcManager().
                            GetAutoLoginDefaultPassword();

                    scheduler.ExePath =
                        Assembly.GetExecutingAssembly().Location;
                    scheduler.ExeParameters =
                        "task";

                    // wait for completion of the job, the job
                    // ought to be writing a completion file indicating
                    // that it has completed its work.  Wait up to 10 minutes
                    // for everything to complete.
                    try
                    {
                        if (File.Exists("C:\\temp\\PrepForShutdownComplete.tmp"))
                        {
                            File.Delete("C:\\temp\\PrepForShutdownComplete.tmp");
                        }

                        scheduler.UpdateImmediateTask("PrepForShutdown");

                        for (int i = 0; !File.Exists("C:\\temp\\PrepForShutdownComplete.tmp") && i < 600; i++)
                        {
                            Thread.Sleep(1000);
                        }

                        if (File.Exists("C:\\temp\\PrepForShutdownComplete.tmp"))
                        {
                            File.Delete("C:\\temp\\PrepForShutdownComplete.tmp");
                        }
                    }
                    catch (Exception ex)
                    {
                        new
                        Velneto.
                        RetailPlatform.
                        Logging.
                        LoggingHelper("PrepForShutdown").
                        LogWarn("PrepForShutdown.exe exception: {0}", ex.ToString());
                    }
                }
                else
                {
                    // run everything from this thread to make sure that no
                    // thread-safety issues arise
                    OIAAutoShutdown.Instance.HandleShutdownEvent(null, null);
                    File.Create("C:\\temp\\PrepForShutdownComplete.tmp");
                }
            }
            catch (Exception ex)
            {
                new
                Velneto.
                RetailPlatform.
                Logging.
                LoggingHelper("PrepForShutdown").
                LogWarn("PrepForShutdown.exe exception: {0}", ex.ToString());
            }
        }
    }
}
