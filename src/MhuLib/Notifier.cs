/*
 * Builds a four-line result record for this machine, writes it to the temp folder and copies it
 * into a folder named in an XML settings file beside the program. The outcome and message come
 * from the constructor. copyToRemoteHost reports any missing setting or IO failure to both the
 * console and the event log, and answers false.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MhuLib
{
    // Tells the upgrading host how the install on this kiosk ended: writes the result file
    // MHU_InstallResult_<machine>.txt and copies it into the host's status folder, the "RemoteHostFolder"
    // value of the "Private" key in InstallNotifierSettings.xml beside the program.
    public class Notifier
    {
        private const string CONFIG_FILE = "InstallNotifierSettings.xml";
        private const string RESULT_FILE_FORMAT = "MHU_InstallResult_{0}.txt";

        /// <summary>
        /// Chains with an empty message, so the record gets an empty "Error=" line.
        /// </summary>
        public Notifier(bool isSuccessful) : this(isSuccessful, "")
        {
        }

        public Notifier(bool isSuccessful, string errorMessage)
        {
            _isSuccessful = isSuccessful;
            _errorMessage = errorMessage;
            _logger = new EventLoggingHelper("MHU-InstallNotifier");
        }

        // Method:      copyToRemoteHost

        // Description: true once the result file stands in the host's folder.

        // *****************************************************************
        public bool copyToRemoteHost()
        {
            // The settings file is found from the application base directory, not the current
            // directory; the "" default stands for a missing value and is caught just below.
            string remoteFolder = ConfigHelper.GetString(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE), "Private", "RemoteHostFolder", "");
            if (remoteFolder.Length == 0)
            {
                Report(string.Format("copyToRemoteHost: no RemoteHostFolder in {0}", CONFIG_FILE));
                return false;
            }

            // For a machine named KIOSK07 the file is MHU_InstallResult_KIOSK07.txt, so each
            // machine writes a distinct name in the shared folder.
            string fileName = string.Format(RESULT_FILE_FORMAT, Environment.MachineName);
            string localFile = Path.Combine(Path.GetTempPath(), fileName);
            List<string> lines = new List<string>();
            lines.Add("Machine=" + Environment.MachineName);
            lines.Add("Result=" + (_isSuccessful ? "Success" : "Failure"));
            lines.Add("Error=" + _errorMessage);
            // Local time, 24-hour clock.
            lines.Add("Time=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            try
            {
                File.WriteAllLines(localFile, lines.ToArray());
                // Overwrite is true, so a later run on the same machine replaces its earlier
                // result in the host folder.
                File.Copy(localFile, Path.Combine(remoteFolder, fileName), true);
                _logger.LogInfo(string.Format("copyToRemoteHost: {0} copied to {1}", fileName, remoteFolder));
                return true;
            }
            catch (Exception e)
            {
                // Any failure of the write or the copy lands here and returns false.
                Report(string.Format("copyToRemoteHost: cannot copy {0} to {1}: {2}", fileName, remoteFolder, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Failures go to both the console and the event log as errors; success is only logged as
        /// info.
        /// </summary>
        private void Report(string message)
        {
            Console.WriteLine(message);
            _logger.LogErr(message);
        }

        private bool _isSuccessful;
        private string _errorMessage;
        private EventLoggingHelper _logger;
    }
}
