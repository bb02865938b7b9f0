/*
 * Imports a configuration set and then keeps a read-only safe copy of it. After the base import,
 * SaveBackupCopy uses the set's Key to look up its live location and its safe-copy location. It
 * can insert a suffix before ".xml", makes sure the target directory exists, removes any previous
 * copy and copies the live file over, marking the copy read-only. Backup failures are only logged
 * and never change the import result.
 */
using System;
using System.Xml;
using System.IO;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.SaveLoadSettings
{
    public class SafeBackupCfgImportExport : CfgImportExport
    {
            public SafeBackupCfgImportExport() : base()
            {
                // Replaces the base class's logger with one named after this class.
                _log = new Velneto.RetailPlatform.Logging.LoggingHelper("SafeBackupCfgImportExport");
            }

            public override XmlDocument ImportConfig(string filename, SettingType setting)
            {
                XmlDocument rtnDoc = null;
                rtnDoc = base.ImportConfig(filename, setting);
                SaveBackupCopy(setting,"");
                return rtnDoc;
            }

            private void SaveBackupCopy(SettingType settingToBeSaved,string filenameSuffix)
            {
                try
                {
                    _log.LogInfo("SafeBackupCfgImportExport.SaveBackupCopy: " + settingToBeSaved.Key + ":" + filenameSuffix);
                    string cfgSetKey = settingToBeSaved.Key;
                    // Both locations come from Cfg.CfgMgr for the setting's Key and are qualified
                    // into full paths.
                    string originalConfigFilenameTail = Cfg.CfgMgr.GetCfgSetLocation(cfgSetKey);
                    string originalConfigFilename = PathAccessor.Qualify(originalConfigFilenameTail);
                    string saveFilenameTail = Cfg.CfgMgr.GetCfgSetSafeCopyLocation(cfgSetKey);
                    string saveFilename = PathAccessor.Qualify(saveFilenameTail);
                    //Test and append the file suffix ONLY if not null/blank.  This is used to allow the backup file name specified
                    //in the configuration file to have something appended to it.  Typically this is a time pattern.
                    try
                    {
                        // A suffix is inserted before ".xml", so backup.xml plus _1200 gives
                        // backup_1200.xml. A name without ".xml" makes IndexOf return -1 and
                        // Insert throw; the catch logs this and the unsuffixed name is kept.
                        if ((!String.IsNullOrWhiteSpace(saveFilename)) && (!String.IsNullOrWhiteSpace(filenameSuffix)))
                        {
                            int insertPos = saveFilename.Length - 1;

                            // Place before the ".xml" extension.
                            insertPos = saveFilename.IndexOf(".xml");
                            saveFilename = saveFilename.Insert(insertPos, filenameSuffix);
                        }
                    }
                    catch (Exception e)
                    {
                        _log.LogErr("SafeBackupCfgImportExport: Exception appending suffix to saved backup: " + filenameSuffix + ":" + e.ToString());
                    }
                    VerifyDirectoryExists(saveFilename);

                            //always delete any existing backup file.  It is readonly and can't be overwritten, anyway.
                            try
                            {
                                // The read-only attribute left by a previous backup is cleared
                                // first, because File.Delete fails on read-only files.
                                if (File.Exists(saveFilename))
                                {
                                    File.SetAttributes(saveFilename, FileAttributes.Normal);
                                    File.Delete(saveFilename);
                                }
                            }
                            catch (Exception e)
                            {
                                // File.Copy with overwrite still follows, and any failure there is
                                // logged by the outer catch.
                                _log.LogWarn("SafeBackupCfgImportExport: Exception trying to delete existing safe backup.  Maybe ok so just denote and continue: " + saveFilename + ":" + e.ToString());
                            }

                            File.Copy(originalConfigFilename, saveFilename, true);
                            FileInfo _censusFile = new FileInfo(saveFilename);
                            // Marked read-only, so the next backup must clear the attribute before
                            // it can delete this copy.
                            _censusFile.IsReadOnly = true;
            }
            catch (Exception clean)
            {
                _log.LogErr("SafeBackupCfgImportExport: Could not save backup config file : " + clean.ToString());
            }
        }

        /// <summary>
        /// Keeps everything before the last directory separator, so dir\sub\name.xml gives dir\sub.
        /// A path with no separator makes Substring throw on -1; that is logged and no directory is
        /// created.
        /// </summary>
        private void VerifyDirectoryExists(string filename)
        {
            try
            {
                //Remove the filename segment which is after the last directory separator (i.e. '\'), if one exists.
                int cursor = filename.LastIndexOf(Path.DirectorySeparatorChar);
                string dirname = filename = filename.Substring(0, cursor);

                if (!Directory.Exists(dirname))
                {
                    Directory.CreateDirectory(dirname);
                }
            }
            catch (Exception clean)
            {
                _log.LogErr("SafeBackupCfgImportExport: Exception Verifying safe backup directory exists : " + clean.ToString());
            }
        }
    }
}
