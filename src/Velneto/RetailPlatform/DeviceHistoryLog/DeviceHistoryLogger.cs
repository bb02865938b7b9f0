using System;
using System.IO;
using System.Text;
using PathAccessor = Velneto.RetailPlatform.Config.PathAccessor;
using Cfg = Velneto.RetailPlatform.Config.Cfg;
using Velneto.RetailPlatform.Logging;
using System.Threading;

namespace Velneto.RetailPlatform.DeviceHistoryLog
{
    public class DeviceHistoryLogger : IDeviceHistoryLogSupport
    {
        //documented in CardRead Design Specification
        public DeviceHistoryLogger()
        {

        }

        private readonly string ConfigKey = "DeviceHistoryLogSettings";
        private string mLogFileName = null;

        //The name that will be shown in the log if there's an error.
        private readonly string mLoggingSourceName = "DeviceHistoryLog";
        private LoggingHelper mLog = null;


        //documented in CardRead Design Specification
        public string LogFileName
        {
            get
            {
                if (mLogFileName == null)
                {
                    string Filename = Cfg.GetString(ConfigKey, "LogFileName");

                    if (!String.IsNullOrEmpty(Filename))
                    {
                        // Expands path name if it is prefixed by a Path Alias.

                        mLogFileName = PathAccessor.Qualify(Filename);

                    }
                    else
                    {
                        string err = ConfigKey + "\\LogFileName was either not found or was an empty string.";

                        LoggingHelper.LogErr(err);
                        throw new InvalidDataException(err);

                    }

                    //Ensure the directory exists

                    string Dir = Path.GetDirectoryName(mLogFileName);

                    if (!Directory.Exists(Dir))
                    {

                        // we can ignore the result of WaitOne
                        DeviceHistoryLogMutex.WaitOne();
                        try
                        {
                            // handle mutex in try/finally block to ensure it is release.
                            // The call after the WaitOne is slightly redundant but it's possible the value
                            // could change when we are waiting for the mutox.
                            if (!Directory.Exists(Dir))
                            {
                                try
                                {

                                    Directory.CreateDirectory(Dir);
                                }

                                catch (Exception ex)
                                {

                                    LoggingHelper.LogErr("Unable to create directory, " + Dir + ". Exception is: " + ex.ToString());
                                    throw ex;

                                }
                            }
                        }
                        finally
                        {
                            DeviceHistoryLogMutex.ReleaseMutex();
                        }
                    }
                }
                return mLogFileName;
            }
        }

        //documented in CardRead Design Specification
        public bool Enabled
        {
            get
            {
                bool ret = Cfg.GetBool(ConfigKey, "Enabled", false);



                return ret;
            }

            set
            {
                if (!Cfg.SetBool(ConfigKey, "Enabled", value))
                {

                    string err = "Unable to " + ((value == true) ? "Enable" : "Disable") + " DeviceHistoryLogging. Does ConfigSet " + ConfigKey + " have Full Access?";

                    LoggingHelper.LogErr(err);

                    throw new InvalidOperationException(err);

                }
            }
        }

        //documented in CardRead Design Specification
        public void AddEntry(IDeviceHistoryLogEntry entry)
        {
            //we shouldn't allow to write unless the feature is enabled but we won't"t throw any exceptions.
            if (!Enabled)
            {
                string warn = "Unable to add entry, " + entry.ToString() + " because logging is disabled.";

                LoggingHelper.LogWarn(warn);

                return;



            }

            //null isn't acceptable...
            if ((entry.Source == null) || (entry.Message == null))
            {

                string err = "Unable to add entry, " + entry.ToString() + " because either the Source or Message is null.";
                LoggingHelper.LogWarn(err);

                //Throw an exception because we need to expose somehow to the clients that something is wrong.
                throw new ArgumentNullException(err);
            }

            // it might be okay to skip writing if the filename is null
            if (LogFileName == null)
                return;

            string src = entry.Source;

            if (src.Length > 64)
            {

                src = entry.Source.Substring(0, 64);
            }

            string msg = entry.Message;

            if (msg.Length > 256)
            {
                msg = entry.Message.Substring(0, 256);
            }

            DeviceHistoryLogMutex.WaitOne();
            try
            {
                System.IO.StreamWriter sw = new StreamWriter(LogFileName, true, Encoding.Unicode);
                sw.WriteLine("{0}::{1}::{2}", DateTime.Now, src, msg);
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
            catch (Exception ex)
            {
                LoggingHelper.LogErr("Unable to write entry, " + entry.ToString() + ", to DeviceHistoryLog, " + LogFileName + ". Exception is " + ex.ToString());
                throw ex;
            }
            finally
            {
                // Release mutex after all log operations have completed.
                DeviceHistoryLogMutex.ReleaseMutex();
            }
        }

        //documented in CardRead Design Specification
        //Clears the file log
        public void Flush()
        {
            if (!Enabled)
            {
                string warn = "Unable to flush the DeviceHistoryLog because logging is disabled.";

                LoggingHelper.LogWarn(warn);
                return;

            }

            DeviceHistoryLogMutex.WaitOne();
            try
            {

                if (File.Exists(LogFileName))
                {
                    //We can just truncate the file by opening the file with a FileMode.Truncate. The system takes care of the rest.
                    FileStream fs = new FileStream(LogFileName, FileMode.Truncate);
                    fs.Close();

                }
            }
            catch (Exception ex)
            {
                LoggingHelper.LogErr("Unable to flush DeviceHistoryLog. Exception is " + ex.ToString());
                throw ex;
            }
            finally
            {
                DeviceHistoryLogMutex.ReleaseMutex();
            }
        }


        protected LoggingHelper LoggingHelper
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper(mLoggingSourceName);
                }

                return mLog;

            }



        }

        private readonly string DeviceHistoryLogMutexName = "DeviceHistoryLogMutex";
        static Mutex mSystemMutex = null;



        private Mutex DeviceHistoryLogMutex
        {
            get
            {
                // the mutex only should be initialized once.  If it is not null
                // then return it.
                if (mSystemMutex != null)
                {
                    return mSystemMutex;
                }

                try
                {
                    // create the mutex - false means
                    //  the current thread DOES NOT have
                    // ownership of the mutex
                    // the second argument will be the name
                    // of the cross process mutex that is
                    // shared between all the processes this
                    // plugin is being called in

                    //we do not want to throw exceptions if we can't write
                    // to the log file.
                    mSystemMutex = new Mutex(false, DeviceHistoryLogMutexName);
                }
                // one reason that the mutex could not be created is because
                //  there is already a mutex with that name.  throwing an
                //  exception when we fail to create the mutex is overkill.
                catch (System.Exception ex)
                {

                    LoggingHelper.LogErr("Exception creating Mutex for DeviceHistoryLogSystemMutex " + DeviceHistoryLogMutexName + ": " + ex.ToString());
                }
                return mSystemMutex;
            }

        }

    }
}
