/*
 * Launches the Enforcer executable from the shared-dlls folder as a windowless process and reports
 * the result to startup subscribers. StartStartup checks that the file exists and starts it
 * without waiting. It then raises StartupProgress at 100 and StartupDone with true. A missing file
 * or any exception is logged, and both events are raised with false instead. Each event is raised
 * only when a handler is attached.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace Velneto.PM.AppObjects
{
    public class EnforcerStartupModule : IStartupModule
    {
        #region IStartupModule Members

        public event StartupProgress StartupProgress;
        public event StartupDone StartupDone;

        public void StartStartup() 
        {
            try
            {
                string exename = PathAccessor.Qualify(@"{shared-dlls}\Kodak.RetailPlatform.Enforcer.exe");
                if (File.Exists(exename))
                {
                    // UseShellExecute must be false for CreateNoWindow to take effect, and
                    // ErrorDialog false keeps a failed launch from showing a dialog.
                    ProcessStartInfo psi = new ProcessStartInfo(exename)
                                               {
                                                   CreateNoWindow = true, ErrorDialog = false, UseShellExecute = false
                                               };

                    // Launch the Enforcer process
                    Process.Start(psi);

                    // inform the startup page we're done
                    if (StartupProgress != null)
                        StartupProgress(100, "Enforcer", true);
                    // Success is reported as soon as Process.Start returns; the Enforcer's exit or
                    // health is never checked.
                    if (StartupDone != null)
                        StartupDone(true);
                }
                else
                {
                    // Couldn't find Enforcer executable.
                    LoggingHelper logger = new LoggingHelper("EnforcerStartupModule");
                    logger.LogErr("Enforcer executable does not exist");
                    if (StartupProgress != null)
                        StartupProgress(100, "Enforcer", false);
                    if (StartupDone != null)
                        StartupDone(false);
                }
            }
            catch (Exception e)
            {
                // Some error occurred when attempting to launch the Enforcer
                LoggingHelper logger = new LoggingHelper("EnforcerStartupModule");
                // This catches failures from the existence check or Process.Start, and also any
                // exception thrown by a handler in the try block.
                logger.LogErr("Problem starting Enforcer: {0}", e);
                if (StartupProgress != null)
                    StartupProgress(100, "Enforcer", false);
                if (StartupDone != null)
                    StartupDone(false);
            }
        }

        #endregion
    }
}
