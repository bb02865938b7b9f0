/*
 * Opens a configured file for an alert action by starting a process on it. The Settings setter
 * must run before DoWork, since it supplies the file name and may replace the default folder.
 * DoWork resolves the folder, then tries a subfolder for the current media language, then the
 * English - US subfolder, then the folder itself. It starts a process on the first file that
 * exists. Failures are logged and reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.IO;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Alarms
{
    public class OpenFileViewer : AlertHelper.IPerformAlertAction
    {
        #region Constants

        private const string FILENAME_SETTING_VALUE = "Filename";
        private const string FILEFOLDER_SETTINGS_VALUE = "FileFolder";
        private const string ENGLISH_US = "English - US"; 

        #endregion // Constants

        LoggingHelper _log = new LoggingHelper("OpenFileViewer");
        IMediaSupport _media = (IMediaSupport)MediaSupport.Instance;

        /// <summary>
        /// Default folder when Settings gives none; DoWork passes it through PathAccessor.Qualify
        /// before use.
        /// </summary>
        private string _strFileFolder = "{training}\\OnlineUserTraining";
        private string _strFilename = "";

        public OpenFileViewer()
        {

        }

        public bool DoWork()
        {
            try
            {
                // Check if the filename is specified.
                if ( _strFilename == null || _strFilename.Length <= 0 )
                {
                    _log.LogErr("The file to display was not specified.");
                    return false;
                }

                // Build the path
                string strFile = "";
                string strPath = PathAccessor.Qualify(_strFileFolder);
                // If the qualified folder doesn't exist, the raw setting is used as it stands, so
                // a plain absolute folder also works.
                if ( !System.IO.Directory.Exists(strPath) )
                {
                    // Try it without the PathAccessor
                    strPath = _strFileFolder;
                }

                // Check for language specific
                string strLang = _media.CurrentLanguage;
                strFile = strPath + "\\" + strLang + "\\" + _strFilename;
                // Lookup order, e.g. for Filename "guide.pdf": folder\language\guide.pdf, then
                // folder\English - US\guide.pdf, then folder\guide.pdf.
                if ( !System.IO.File.Exists(strFile) )
                {
                    // Try to default to English-US
                    strFile = strPath + "\\" + ENGLISH_US + "\\" + _strFilename;
                    if ( !System.IO.File.Exists(strFile) )
                    {
                        // Try to default to base directory
                        strFile = strPath + "\\" + _strFilename;
                        if ( !System.IO.File.Exists(strFile) )
                        {
                            _log.LogErr("Could not open file {0}.  File not found.", _strFilename);
                            return false;
                        }
                    }
                }

                // Build the file viewer process
                Process fileViewerProcess = new Process();
                // The result of Start isn't checked, so DoWork returns true once Start returns
                // without throwing.
                fileViewerProcess.StartInfo.FileName = strFile;
                fileViewerProcess.Start();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while opening the file {0}. {1}", _strFilename, ex.ToString());
                return false;
            }

            return true;
        }

        public Dictionary<string,string> Settings
        {
            set
            {
                try
                {
                    // A missing Filename key throws before the folder is read, leaving both fields
                    // unchanged. A missing FileFolder key keeps the new file name with the
                    // previous folder.
                    _strFilename = value[FILENAME_SETTING_VALUE];
                    _strFileFolder = value[FILEFOLDER_SETTINGS_VALUE];
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the filename and location. {0}", ex.ToString());
                }
            }
        }
    }
}
