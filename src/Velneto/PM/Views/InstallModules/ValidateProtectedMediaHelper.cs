/*
 * Checks protected media by running a validation executable from the media folder and then looking
 * for a marker file at a fixed path. RunValidationCheck first deletes any old marker, launches the
 * executable minimized, and sleeps a fixed 5 seconds. IsValid then polls for the marker file.
 * Callers need to run RunValidationCheck before IsValid, because the marker is only cleared in
 * that order. The launched process is held in a static field, so every instance shares it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;

using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.InstallModules
{
	public class ValidateProtectedMediaHelper
	{
        private LoggingHelper mLog;
        public ValidateProtectedMediaHelper()
        {
            mLog = new LoggingHelper("ValidateProtectedMediaHelper");
        }

        /// <summary>
        /// Returns true when the executable was found and started. It does not mean validation
        /// passed; that answer comes from IsValid.
        /// </summary>
        public bool RunValidationCheck(string path)
        {
            bool bRet = false;
            // Clearing first stops a marker left by an earlier run from making IsValid succeed.
            ResetValidationStatus();

            if(path == null || path.Equals(""))
            {
                mLog.LogErr("RunValidationCheck: invalid path ");
                return false;
            }

            try
            {
                string sValidationExe = Path.Combine(path, VALIDATION_EXE);
                
                if(!File.Exists(sValidationExe))
		        {
			        mLog.LogWarn("Could not find validation executable " + sValidationExe);
			                    
			        return false;
		        }
		        mLog.LogInfo("Running " + sValidationExe);   
		        // Execute the other module      
		        if (execute(sValidationExe, "" ))
                {
                    // The process already executed, but we should ensure that isn't finished before continuing.
                    Thread.Sleep(processWaitSec);
                    // Reached only after execute started the process and the fixed wait has
                    // elapsed.
                    bRet = true;
                    mLog.LogInfo("Copy Protection Thread executed.");
                }
                else
                {
                    mLog.LogErr("Copy Protection Process did not execute.");
                }

            }
            catch (Exception e)
            {
                mLog.LogErr("Exception running copy protected media validation executable. " + e.ToString());
            }

            mLog.LogInfo("Completed " + Path.Combine(path, VALIDATION_EXE) + " " + bRet);
            return bRet;
        }

        /// <summary>
        /// Static, so a run from any instance closes and replaces the process object of the
        /// previous run.
        /// </summary>
        private static Process p;
        // return true for success
        private bool execute(string exe, string parameters) {
            try {
                ProcessStartInfo info = new ProcessStartInfo(exe);

                info.WindowStyle = ProcessWindowStyle.Minimized;

                // Any earlier Process object is closed before a new one is created for this
                // launch.
                if (p == null)
                {
                    p = new Process();
                }
                else
                {
                    p.Close();
                    p = new Process();
                }
                p.StartInfo = info;
                p.EnableRaisingEvents = true;
                // Exited fires only because EnableRaisingEvents is set on the line above.
                p.Exited += new EventHandler(theProcess_Exited);
                p.Start();
            }

            catch (Exception e) {

                return false;
            }
            return true;


        }
        /// <summary>
        /// Runs when the validation process exits and releases the static process object.
        /// </summary>
        private void theProcess_Exited(object sender, EventArgs e)
        {
            mLog.LogInfo("Copy Protection Thread Completed ");
            if (p != null)
            {
                p.Close();
            }
        }

        /// <summary>
        /// Returns false only when deleting an existing marker throws. A marker that is already
        /// absent counts as success.
        /// </summary>
        public bool ResetValidationStatus()
        {
            try
            {
                if (File.Exists(VALIDATION_FILE))
                {
                    File.Delete(VALIDATION_FILE);
                }
            }

            catch (Exception e)
            {

                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks once, then retries up to retryTimes times, 5 seconds apart. With 3 retries a
        /// missing marker costs about 15 seconds before false is returned.
        /// </summary>
        public bool IsValid()
        {
            int i=0;
            bool bRet = false;
             
            try
            {
                bRet = File.Exists(VALIDATION_FILE);
                while(!bRet && i < retryTimes)
                {
                    
                    Thread.Sleep(processWaitSec);
                    i++;
                    bRet = File.Exists(VALIDATION_FILE);
                    
                }
            }
            catch (Exception e)
            {
                mLog.LogErr("ValidateMediaHelper.IsValid exception :" + e.ToString());
                bRet = false;
            }

            return bRet;
        }

        
        /// <summary>
        /// Marker path the validation executable is expected to create. IsValid treats its
        /// existence as success.
        /// </summary>
        private static String VALIDATION_FILE = @"C:\temp\ValidateMedia.txt";
        private int retryTimes = 3;
        private static int processWaitSec = 5000;  //5 sec

        public static String VALIDATION_EXE = "ValidateMedia.exe";
	}
}
