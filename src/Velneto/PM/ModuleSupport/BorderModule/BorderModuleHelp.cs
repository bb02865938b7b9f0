/*
 * Copies a border module's installable files from a source folder into a freshly emptied
 * destination folder, returning false and logging when any step throws. A lazily created
 * singleton, reached through Me, holds the logger that the copy uses. The two-argument overload
 * passes AllXMLs as false, which copies the module data file and, only if present, the config
 * file; true copies every top-level XML file instead. In both cases the content subfolder is
 * copied across when it exists in the source.
 */
using System;
using System.IO;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Logging;



namespace Velneto.PM.ModuleSupport.BorderModule
{

    /// <summary>
    /// Summary description for BorderModuleHelp
    /// </summary>
    public class BorderModuleHelp
    {
        #region member variables
        public static string TEMP_INSTALL_DIR_NAME = "tempBorderModule";
        private static BorderModuleHelp _me;
        private LoggingHelper _log;
        #endregion member variables

        #region constructor / singleton          
        /// <summary>
        /// Constructor made private for singleton
        /// </summary>
        private BorderModuleHelp()
        {
            _log = new LoggingHelper(this.GetType().Name);
        }

        public static BorderModuleHelp Me
        {
            get
            {
                if (_me == null)
                {
                    _me = new BorderModuleHelp();
                }
                return _me;
            }
        }
        #endregion constructor / singleton

        #region Miscellaneous Public Methods
        /// <summary>
        /// Used in BorderModuleConfig Install for the build
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="destinationDir"></param>
        /// <returns></returns>
        public bool CopyModuleFiles(string sourceDir, string destinationDir)
        {
            return CopyModuleFiles(sourceDir, destinationDir, false);
        }

        /// <summary>
        /// Used in BorderModuleConfig Install for the build
        /// </summary>
        /// <param name="sourceDir"></param>
        /// <param name="destinationDir"></param>
        /// <param name="AllXMLs"></param>
        /// <returns></returns>
        public bool CopyModuleFiles(string sourceDir, string destinationDir, bool AllXMLs)
        {
            try
            {
                // An existing destination is cleared first, so nothing left from an earlier copy
                // survives; files are made writable beforehand because Directory.Delete fails on
                // read-only files.
                if (Directory.Exists(destinationDir))
                {
                    FileHelper.MakeAllFilesWritable(destinationDir, _log);
                    Directory.Delete(destinationDir, true);
                }
                Directory.CreateDirectory(destinationDir);

                if (AllXMLs)
                {
                    string[] filelist = Directory.GetFiles(sourceDir, "*.xml", SearchOption.TopDirectoryOnly);
                    foreach (string fileinlist in filelist)
                    {
                        // The substring keeps the leading backslash, so a source file
                        // "C:\src\a.xml" is copied to destinationDir + "\\" + "\a.xml", a path
                        // with two backslashes before the name.
                        System.IO.File.Copy(fileinlist, destinationDir + "\\" + fileinlist.Substring(fileinlist.LastIndexOf("\\")), true);
                    }
                }
                else
                {
                    // No overwrite flag is needed since the destination was just recreated empty;
                    // a missing data file throws and the method returns false.
                    System.IO.File.Copy(sourceDir + "\\" + SharedModuleStatics.MODULE_DATA_FILE_NAME,
                                        destinationDir + "\\" + SharedModuleStatics.MODULE_DATA_FILE_NAME);
                    if (File.Exists(sourceDir + @"\" + BorderModuleConfigHelper.MODULE_CONFIG_FILENAME))
                    {
                        System.IO.File.Copy(sourceDir + @"\" + BorderModuleConfigHelper.MODULE_CONFIG_FILENAME,
                                            destinationDir + @"\" + BorderModuleConfigHelper.MODULE_CONFIG_FILENAME);
                    }
                }

                if (Directory.Exists(sourceDir + @"\" + BorderModuleConfigHelper.MODULE_CONTENT))
                {
                    Directory.CreateDirectory(sourceDir + @"\" + BorderModuleConfigHelper.MODULE_CONTENT);
                    FileHelper.CopyDirectory(sourceDir + @"\" + BorderModuleConfigHelper.MODULE_CONTENT,
                                             destinationDir + @"\" + BorderModuleConfigHelper.MODULE_CONTENT, _log);
                }

                return true;
            }
            catch (Exception)
            {
                // Any exception from deleting, creating or copying ends here, so callers learn of
                // failure only through the false result.
                _log.LogErr("Error on CopyModuleFiles for BorderModule from " + sourceDir + " to " + destinationDir);
                return false;
            }
        }
        #endregion Miscellaneous Public Methods

    }
}
