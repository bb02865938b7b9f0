/*
 * Validates a music install folder, parses its XML category and song descriptions into Hashtables
 * of CategoryType and SongType, and installs, uninstalls or removes that music. Each of those
 * changes touches both the file system and the category, group cross-reference, licensed audio and
 * virtual creative properties row collections. FolderHasAllNecessaryFiles records the folder, and
 * ParseConfigFile records the config version; InstallMusic reads both, so it has to run after a
 * successful validation. Parsing goes from a top-level config to one XML per category folder,
 * keeping only songs whose path stays inside their folder and whose checksum passes. Every value
 * placed in a row filter has its single quotes doubled by EscapeFilterValue, and music categories
 * are tied to the 'DVDMUSIC' group.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SoftwareManifest;

namespace Velneto.PM.ModuleSupport.MusicModule
{
	public class MusicInstallerHelper
	{
        private LoggingHelper _logger;
        private string _musicInstallFolder = null;
        /// <summary>
        /// Holds the Version text from the last config parsed by ParseConfigFile. InstallMusic
        /// writes it into each song's virtual creative properties row and appends it to the
        /// platform version file, so it is null until a parse has reached that point.
        /// </summary>
        private string _version = null; // bugxp0004491 version added
        /// <summary>
        /// Used only by RemoveAllExistingMusic, to drop the manifest entries in the music category.
        /// </summary>
        private ISoftwareManifestSupport swManifest = new SoftwareManifestManager();
        private string _installSourceType;
        private string _installSourceName;
        /// <summary>
        /// This path is passed through PathAccessor.Qualify before use, and WriteToPlatformVer
        /// appends to it only when the file already exists.
        /// </summary>
        private const string platformVerCS = @"{config}\PlatformVer.txt"; // bugxp0004491 will be used to create new platform ver for case 2 above newer version of music

		public MusicInstallerHelper()
		{
            _logger = new LoggingHelper("MusicInstallerHelper");
		}

        public string InstallSourceType
        {
            get { return _installSourceType; }
            set { _installSourceType = value; }
        }

        public string InstallSourceName
        {
            get { return _installSourceName; }
            set { _installSourceName = value; }
        }

        /// <summary>
        /// Shares its backing field with FolderHasAllNecessaryFiles, which overwrites it.
        /// InstallMusic combines this folder with the config, database and music folder names, so
        /// it must be set before installing.
        /// </summary>
        public string InstallFolder
        {
            get { return _musicInstallFolder; }
            set { _musicInstallFolder = value; }
        }

        /// <summary>
        /// Validates for the non-module case: the module data file must be absent, and songs are
        /// scanned.
        /// </summary>
        public bool FolderHasAllNecessaryFiles(string musicInstallFolder, ref Hashtable musicCollection)
        {
            return FolderHasAllNecessaryFiles(musicInstallFolder, ref musicCollection, false);
        }

        /// <summary>
        /// Returns true only when the config file, database file and music folder all exist, the
        /// presence of the module data file matches ForModule, and parsing yields at least one
        /// category. On success musicCollection is replaced by a Hashtable of category name to
        /// CategoryType. When ForModule is true songs are not scanned, so those categories carry no
        /// Songs.
        /// </summary>
        public bool FolderHasAllNecessaryFiles(string musicInstallFolder, ref Hashtable musicCollection, bool ForModule)
        {
            bool ret = false;

            // Stored before any check, so a later InstallMusic call uses this folder even if
            // validation fails.
            _musicInstallFolder = musicInstallFolder;

            try
            {
                _logger.LogInfo("Trying folder: " + musicInstallFolder);

                // All three core paths come from the one folder; the same combinations are rebuilt
                // in InstallMusic.
                string configFile = Path.Combine(_musicInstallFolder, PictureDVDMusicHelper.ConfigFileName);
                string databaseFile = Path.Combine(_musicInstallFolder, PictureDVDMusicHelper.DatabaseFileName);
                string musicPath = Path.Combine(_musicInstallFolder, PictureDVDMusicHelper.MusicFolderName);

                // Presence of the module data file must match ForModule exactly: a plain music
                // folder is rejected if it contains that file, and a module folder is rejected if
                // it lacks it.
                if (File.Exists(configFile) && File.Exists(databaseFile) && Directory.Exists(musicPath) &&
                    (!ForModule && !File.Exists(Path.Combine(_musicInstallFolder, Velneto.RetailPlatform.ModuleMgmt.SharedModuleStatics.MODULE_DATA_FILE_NAME))
                    || ForModule && File.Exists(Path.Combine(_musicInstallFolder, Velneto.RetailPlatform.ModuleMgmt.SharedModuleStatics.MODULE_DATA_FILE_NAME))))
                    {
	                XmlDocument doc = new XmlDocument();
                    try
                    {
                        doc.Load(configFile);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("Could not load configfile, " + configFile + ". " + e.Message);
                    }
                    // FindSongs is the inverse of ForModule, so a module folder is accepted on its
                    // categories alone.
                    musicCollection = ParseConfigFile(doc, musicPath, !ForModule);
                    // ParseConfigFile returns null rather than an empty table when no category
                    // survives, so both checks are needed.
                    if (musicCollection == null || musicCollection.Count == 0)
                    {
                        _logger.LogWarn("Nothing in music Collection");
                        return false;
                    }
                    ret = true;
                }
                else
                    _logger.LogWarn("One or more of the core files are in the path.  Check the following filepaths exist: " + configFile + " " + databaseFile + " " + musicPath);
            }
            catch (Exception e)
            {
                // Any exception, including one raised while parsing, becomes a false result
                // instead of escaping to the caller.
                _logger.LogErr("Exception validating music install folder content: " + e.ToString());
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Removes every category linked to the DVDMUSIC group, together with its songs and their
        /// files, then clears music entries from the software manifest. Returns false if anything
        /// throws; files deleted before that point stay deleted.
        /// </summary>
        public bool RemoveAllExistingMusic()
        {
            bool ret = false;
            try
            {
                MusicModule.DeleteItemCategoryForMusicModule(null);
                string root = PathAccessor.GetPath("pictureDVDmusic-root");

                IBOFactory bof = new BOFactory();
				
                IRowCollection cat = (IRowCollection)bof.GetBO("CategoryCollection", true);
                IRowCollection cat2 = (IRowCollection)bof.GetBO("CategoryGroupXrefCollection", true);
                IRowCollection audioCollection = (IRowCollection)bof.GetBO("LicensedAudioCollection", true);
                IRowCollectionBase vcpCollection = (IRowCollectionBase)bof.GetBO("VirtualCreativePropertiesCollection", true);


                // VCP rows are matched through a subquery on LicensedAudio titles, so they are
                // selected while the audio rows still exist, before the per-category loop deletes
                // those rows.
                IRow[] rows = vcpCollection.GetRows(false, " VirtualProductIdentifier in (select title from LicensedAudio)");
                foreach (IRow row in rows)
                {
                    vcpCollection.DeleteRow(row);
                }

                // Each cross-reference row links one category name to DVDMUSIC. The loop handles
                // one category at a time and removes that link last.
                IRow[] categoryGroupRows = cat2.GetRows(false, " groupname = 'DVDMUSIC'");
                foreach (IRow categoryGroupRow in categoryGroupRows)
                {
                    string categoryName = (string)categoryGroupRow["categoryname"];

                    IRow[] tempRows = cat.GetRows(false, " CategoryName='" + EscapeFilterValue(categoryName) + "'");
                    foreach (IRow tempRow in tempRows)
                    {
                        IRowCollection cat3 = (IRowCollection)bof.GetBO("CategoryGroupXrefCollection", true);
                        // A category row is deleted only when no group other than DVDMUSIC still
                        // references it, so categories shared with other groups survive.
                        IRow[] rows2 = cat3.GetRows(true, " (CategoryName='" + EscapeFilterValue(categoryName) + "') and (groupname NOT IN ('DVDMUSIC'))");
                        if (rows2.Length <= 0)
                        {
                            cat.DeleteRow(tempRow);
                        }
                    }

                    IRow[] songRows = audioCollection.GetRows(false, " category='" + EscapeFilterValue(categoryName) + "'");
                    foreach (IRow songRow in songRows)
                    {
                        // The path is read before DeleteRow so it is still available for removing
                        // the file.
                        string filePath = (string)songRow["contentPath"];

                        audioCollection.DeleteRow(songRow);
                        // Attributes are reset to Normal before deleting, because File.Delete
                        // throws on a read-only file. A missing folder or file is simply skipped.
                        if (Directory.Exists(Path.GetDirectoryName(filePath)) && File.Exists(filePath))
                        {
                            File.SetAttributes(filePath, FileAttributes.Normal);
                            File.Delete(filePath);
                        }
                    }
                    cat2.DeleteRow(categoryGroupRow);
                }

                // Row deletions reach Update only after the loop, whereas song files were already
                // deleted inside it.
                cat2.Update();
                cat.Update();
                audioCollection.Update();

                swManifest.RemoveEntriesByCategory(Category.MUSIC, null);

                ret = true;
            }
            catch (Exception)
            {
                _logger.LogErr("Unexpected error while removing existing music");
            }
            return ret;
        }

        /// <summary>
        /// Removes the songs listed in musicCollection, matched by vendor ID: for each one it
        /// deletes the file, its VCP rows keyed by title and its audio row. A category and its
        /// DVDMUSIC link are removed only when no audio row for that category remains. Entries that
        /// are not CategoryType, or have no songs, are skipped. Logs and returns false if anything
        /// throws.
        /// </summary>
        public bool UnInstallMusic(Hashtable musicCollection)
        {
            bool ret = false;
            try
            {
                string root = PathAccessor.GetPath("pictureDVDmusic-root");

                IBOFactory bof = new BOFactory();
                IRowCollection cat = (IRowCollection)bof.GetBO("CategoryCollection", true);
                IRowCollection cat2 = (IRowCollection)bof.GetBO("CategoryGroupXrefCollection", true);
                IRowCollection audioCollection = (IRowCollection)bof.GetBO("LicensedAudioCollection", true);
                IRowCollection vcpCollection = (IRowCollection)bof.GetBO("VirtualCreativePropertiesCollection", true);

                foreach (object o in musicCollection.Keys)
                {
                    string catPath = Path.Combine(root, (string)o);
                    if (musicCollection[o] is CategoryType)
                    {
                        CategoryType cType = (CategoryType)musicCollection[o];
                        if (cType.Songs != null && cType.Songs.Count > 0)
                        {
                            // Vendor IDs are collected without duplicates, in SongIDs order, to
                            // build a single IN filter.
                            System.Collections.Generic.List<string> IDsOfSongs = new System.Collections.Generic.List<string>();
                            foreach (object objID in cType.SongIDs)
                            {
                                SongType s = cType.Songs[objID] as SongType;
                                if (s != null)
                                {
                                    if (!IDsOfSongs.Contains(s.VendorID))
                                    {
                                        IDsOfSongs.Add(s.VendorID);
                                    }
                                }
                            }
                            // For the IDs A and B'C the filter becomes vendorId in ( 'A','B''C' ).
                            IRow[] songRows = audioCollection.GetRows(false, " vendorId in " + createFilterStr(IDsOfSongs));
                            foreach (IRow songRow in songRows)
                            {
                                string filePath = (string)songRow["contentPath"];
                                if (Directory.Exists(Path.GetDirectoryName(filePath)) && File.Exists(filePath))
                                {
                                    File.SetAttributes(filePath, FileAttributes.Normal);
                                    File.Delete(filePath);
                                }

                                // VCP rows are keyed by the song title, which is the UIName value
                                // that AddToVirtualCreativePropertiesTable stores.
                                IRow[] vcpRows = vcpCollection.GetRows(true, "VirtualProductIdentifier ='" + EscapeFilterValue(Convert.ToString(songRow["title"])) + "'");
                                foreach (IRow vcpRow in vcpRows)
                                {
                                    vcpCollection.DeleteRow(vcpRow);
                                }
                                audioCollection.DeleteRow(songRow);
                            }

                            // Re-queries the category after the deletions to see whether any of
                            // its songs are left.
                            songRows = audioCollection.GetRows(true, "category='" + EscapeFilterValue((string)o) + "'");	//Can't Filter on categoryName
                            if (songRows.Length <= 0)
                            {
                                IRow[] catRows = cat.GetRows(true, " CategoryName='" + EscapeFilterValue((string)o) + "'");
                                foreach (IRow catRow in catRows)
                                {
                                    cat.DeleteRow(catRow);
                                }

                                IRow[] groupRows = cat2.GetRows(true, " CategoryName='" + EscapeFilterValue((string)o) + "' AND groupname = 'DVDMUSIC'");
                                foreach (IRow groupRow in groupRows)
                                {
                                    cat2.DeleteRow(groupRow);
                                }
                            }
                        }
                    }
                }
                ret = true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not UnInstall Music.  " + e.ToString());
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Joins the IDs as quoted, escaped values separated by commas and wraps them in
        /// parentheses with surrounding spaces. An empty list gives an empty string.
        /// </summary>
        private string createFilterStr(System.Collections.Generic.List<string> IDsOfSongs)
        {
            string retVal = "";
            foreach (string s in IDsOfSongs)
            {
                if (retVal.Length > 0)
                {
                    retVal += ",";
                }

                retVal = retVal + "'" + EscapeFilterValue(s) + "'";
            }
            if (retVal.Length > 0)
            {
                retVal = " ( " + retVal + " )";
            }
            return retVal;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted filter literal: O'Neil
        /// becomes O''Neil. Null passes through as null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Resolves both paths to full form and checks that path lies under baseFolder, comparing
        /// ordinally and ignoring case. The base is trimmed of trailing separators and then given
        /// exactly one. With base C:\music, the path C:\music\Jazz passes, C:\musicX\a fails, and
        /// C:\music\..\x resolves to C:\x and fails. An empty or null base means the current
        /// directory.
        /// </summary>
        private static bool IsWithinFolder(string baseFolder, string path)
        {
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Merges the folder's database first. Then, for each category that has songs, it creates
        /// the category's folder under the pictureDVDmusic root, adds or updates the category row
        /// and its DVDMUSIC link, copies every song there as .mp3, and adds or updates the song's
        /// audio and VCP rows. It relies on _musicInstallFolder and _version set earlier by
        /// validation and parsing. Returns true once all four collections are updated, and false if
        /// anything throws before that.
        /// </summary>
        public bool InstallMusic(Hashtable musicCollection)
        {
            bool ret = false;
            try
            {
                string hostPath = Path.Combine(_musicInstallFolder, PictureDVDMusicHelper.ConfigFileName);
                string hostDB = Path.Combine(_musicInstallFolder, PictureDVDMusicHelper.DatabaseFileName);
                string hostMusicPath = Path.Combine(_musicInstallFolder, PictureDVDMusicHelper.MusicFolderName);

                if (hostDB != null)
                    PictureDVDMusicHelper.MergeDB(hostDB);

                string root = PathAccessor.GetPath(@"pictureDVDmusic-root");

                IBOFactory bof = new BOFactory();
                IRowCollection cat = (IRowCollection)bof.GetBO("CategoryCollection", true);
                IRowCollection cat2 = (IRowCollection)bof.GetBO("CategoryGroupXrefCollection", true);
                IRowCollection audioCollection = (IRowCollection)bof.GetBO("LicensedAudioCollection", true);
                IRowCollection vcpCollection = (IRowCollection)bof.GetBO("VirtualCreativePropertiesCollection", true);

                foreach (object o in musicCollection.Keys)
                {

                    // Entries that are not CategoryType, or that have no songs (as after module
                    // validation, which skips song scanning), are passed over.
                    CategoryType cType = musicCollection[o] as CategoryType;
                    if (cType != null && cType.Songs != null && cType.Songs.Count > 0)
                    {
                        // Category folders use the category Name, not its UIName. Names that
                        // resolve outside the root, such as ones containing .., are skipped with a
                        // warning.
                        string destCatPath = Path.Combine(root, cType.Name);
                        if (!IsWithinFolder(root, destCatPath))
                        {
                            _logger.LogWarn("Category path is outside the music root: " + destCatPath);
                            continue;
                        }
                        if (!Directory.Exists(destCatPath))
                        {
                            Directory.CreateDirectory(destCatPath);
                        }

                        // Songs are processed only when both the category row and its group link
                        // were accepted. If either helper logs a failure, the whole category is
                        // skipped.
                        if (AddToCategoryTable(cat, cType))
                        {
                            if (AddToCategoryToGroupXref(cat2, cType.Name))
                            {
                                foreach (object so in cType.SongIDs)
                                {
                                    SongType s = cType.Songs[so] as SongType;
                                    if (s != null)
                                    {
                                        // The source extension is always replaced: a source
                                        // track01.wav lands as track01.mp3 in the category folder.
                                        string destFileName = Path.Combine(destCatPath, Path.GetFileNameWithoutExtension(s.FilePath));
                                        destFileName += ".mp3";
                                        try
                                        {
							                /* Checks if File.Copy would cause an error because of destination file being Read only*/
							                if (System.IO.File.Exists(destFileName))
                                            {
							                	// Only the read-only flag is cleared and other
							                	// attributes are kept, because File.Copy with
							                	// overwrite throws on a read-only destination.
							                	FileAttributes updatefileAttributes = System.IO.File.GetAttributes(destFileName);
						                		System.IO.File.SetAttributes(destFileName, updatefileAttributes & ~FileAttributes.ReadOnly);
							                }

                                            // The qualified destination is used for the copy and
                                            // the attribute reset, while the audio row stores the
                                            // unqualified name.
                                            File.Copy(s.FilePath, PathAccessor.Qualify(destFileName), true);
                                            File.SetAttributes(PathAccessor.Qualify(destFileName), FileAttributes.Normal);
                                        }
                                        catch (Exception e)
                                        {
                                            // A failed copy is logged and the loop continues; the
                                            // song's audio and VCP rows are still added below.
                                            _logger.LogErr("Exception copying song " + destFileName + ".  " + e.ToString());
                                        }
                                        AddToLicensedAudioTable(audioCollection, cType.Name, s, destFileName);
                                        AddToVirtualCreativePropertiesTable(vcpCollection, s, _version); 
                                    }
                                }
                            }
                        }
                    }
                }
                // Staged rows reach Update in this order: audio, category, cross-reference, VCP.
                audioCollection.Update();
                cat.Update();
                cat2.Update();
                vcpCollection.Update();

                ret = true;

                // Reached only after all four updates have succeeded.
                WriteToPlatformVer(); // bugxp0004491
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not Install Music.  " + e.ToString());
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Appends _version as a new line to the qualified platform version file. Attributes are
        /// cleared first so a read-only file can be written. Nothing happens when the file does not
        /// exist.
        /// </summary>
        private void WriteToPlatformVer()
        {
            string riveraPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(platformVerCS);
            if (File.Exists(riveraPath))
            {
                File.SetAttributes(riveraPath, FileAttributes.Normal);
                using (StreamWriter sw = File.AppendText(riveraPath))
                {
                    sw.WriteLine(_version);
                    sw.Close();
                    sw.Dispose();
                    _logger.LogInfo("PlatformVer.txt updated with: " + _version);
                }
            }
        }

        /// <summary>
        /// Reads the Version element under the root of the config file in path and returns its
        /// text. Returns "-" when the file is missing, cannot be loaded or has no Version element.
        /// </summary>
        public static string MusicVersion(string path)
        {
	        XmlDocument doc;
	        string curVersion;

	        string configFilePath = Path.Combine(path, Velneto.PM.AppObjects.PictureDVDMusicHelper.ConfigFileName);
	        if (File.Exists(configFilePath))
	        {
                doc = new XmlDocument();
                try
                {
                    doc.Load(configFilePath);
                    curVersion = doc.DocumentElement.SelectSingleNode("Version").InnerText;
                    return curVersion;
                }
                catch (Exception)
                {
                    return "-";
                }
            }
	        else
	        {
		        return "-";
	        }
        }

        /// <summary>
        /// Parses with song scanning turned on.
        /// </summary>
        protected Hashtable ParseConfigFile(XmlDocument configFile, string musicPath)
        {
            return ParseConfigFile(configFile, musicPath, true);
        }

        /// <summary>
        /// Checks the root element name case-insensitively, then reads Version, Creator and
        /// DateTime. Each Category whose Name folder exists under musicPath and stays inside it
        /// becomes a CategoryType keyed by that name, with optional SortOrder, UIName and Enabled,
        /// plus songs when FindSongs is true. Returns null when the root is wrong, the date does
        /// not parse or no category survives.
        /// </summary>
        protected Hashtable ParseConfigFile(XmlDocument configFile, string musicPath, bool FindSongs)
        {
            Hashtable htReturn = new Hashtable();

            if (configFile == null || !configFile.DocumentElement.Name.ToLower().Equals("velneto_picture_maker_dvd_music"))
            {
                _logger.LogErr("ConfigFile does not contain {velneto_picture_maker_dvd_music} tag");
                return null;
            }

            string version = configFile.DocumentElement.SelectSingleNode("Version").InnerText;
            string creator = configFile.DocumentElement.SelectSingleNode("Creator").InnerText;
            string date = configFile.DocumentElement.SelectSingleNode("DateTime").InnerText;

            if (version == null || creator == null || date == null)
            {
                _logger.LogErr("ConfigFile does not contain version, creator, or date tag");
                return null;
            }

            // Set before the date check, so a config with an unparsable date still changes
            // _version even though null is returned.
            _version = version; // bugxp0004491

            DateTime dt;
            try
            {
                dt = DateTime.Parse(date);
            }
            catch (Exception)
            {
                return null;
            }

            XmlNodeList catList = configFile.DocumentElement.SelectNodes("Category");
            int progressValue = 30 / catList.Count;

            foreach (XmlNode tempNode in catList)
            {
                string categoryName = tempNode.Attributes["Name"].Value;
                if (categoryName == null)
                    continue;

                // Category names that resolve outside musicPath are skipped before any directory
                // lookup.
                if (!IsWithinFolder(musicPath, Path.Combine(musicPath, categoryName)))
                {
                    _logger.LogWarn("Category path is outside the music folder: " + Path.Combine(musicPath, categoryName));
                    continue;
                }

                if (Directory.Exists(Path.Combine(musicPath, categoryName)))
                {
                    CategoryType cType = new CategoryType(tempNode.Attributes["Name"].Value);

                    XmlNode sortNode = tempNode.SelectSingleNode("SortOrder");
                    if (sortNode != null)
                        cType.SortOrder = int.Parse(sortNode.InnerText);

                    XmlNode uiNameNode = tempNode.SelectSingleNode("UIName");
                    if (uiNameNode != null)
                        cType.UIName = uiNameNode.InnerText;

                    XmlNode enabledNode = tempNode.SelectSingleNode("Enabled");
                    // Only the text true, in any letter case, enables the category; any other text
                    // disables it.
                    if (enabledNode != null)
                        cType.Enabled = (enabledNode.InnerText.ToLower().Equals("true")) ? true : false;

                    // This should always be the case for the RM, but might not be for the KDC (If a Compact Disc
                    // only contains categories, it'll skip scanning the songs)
                    if (FindSongs)
                        cType.Songs = FindSongsForCategory(Path.Combine(musicPath, tempNode.Attributes["Name"].Value));

                    // A later Category with the same name replaces the earlier one.
                    htReturn[tempNode.Attributes["Name"].Value] = cType;
                }
                else
                    _logger.LogWarn("Category Path does not exist: " + Path.Combine(musicPath, categoryName));
            } 

            if (htReturn.Count == 0)
                return null;

            return htReturn;
        }

        /// <summary>
        /// Each category folder is described by an XML file named after the folder itself: for
        /// C:\m\Jazz that is C:\m\Jazz\Jazz.xml. Returns null when that file is missing or none of
        /// its songs is valid, so a category can end up with null Songs.
        /// </summary>
        protected Hashtable FindSongsForCategory(string categoryPath)
        {
            string configFileName = Path.GetFileName(categoryPath) + ".xml";
            string configFilePath = Path.Combine(categoryPath, configFileName);

            if (!File.Exists(configFilePath))
            {
                _logger.LogErr("Song Config filepath does not exist " + configFilePath);
                return null;
            }

            Hashtable songs = ParseSongConfigFile(categoryPath, configFilePath);

            if (songs.Count == 0)
                return null;

            return songs;
        }

        /// <summary>
        /// Parses the fixed Category.xml in path, returns its valid songs keyed by vendor ID and
        /// sets categoryName from the root's Name attribute. categoryName stays empty when the file
        /// is missing or fails to load; the result is null in those cases and also when no song is
        /// valid.
        /// </summary>
        public Hashtable FindSongAndCategory(string path, out string categoryName)
        {
            Hashtable songs = null;
            // Added as a part of bugxp0028361, in order to support bugxp0028305
            categoryName = "";

            string configFilePath = Path.Combine(path, "Category.xml");

            if (!File.Exists(configFilePath))
            {
                _logger.LogErr("Song Config filepath does not exist " + configFilePath);
                return null;
            }

            XmlDocument songConfigFile = new XmlDocument();
            try
            {
                songConfigFile.Load(configFilePath);
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not load the song config file. " + e.Message);
                return songs;
            }
            // Added as a part of bugxp0028361, in order to support bugxp0028305
            categoryName = songConfigFile.DocumentElement.Attributes["Name"].Value;

            songs = ParseSongConfigFile(path, configFilePath);

            if (songs.Count == 0)
                return null;

            return songs;
        }

        /// <summary>
        /// Builds a table of vendor ID to SongType from the Music elements of songConfigFile,
        /// resolving each FileName against path. A song whose file resolves outside path is
        /// dropped. A later entry with the same vendor ID replaces an earlier one.
        /// </summary>
        protected Hashtable ParseSongConfigFile(string path, string songConfigFile)
        {
            XmlDocument songConfigFileDoc = new XmlDocument();
            try
            {
                songConfigFileDoc.Load(songConfigFile);
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not load the song config file. " + e.Message);
            }

            Hashtable htReturn = new Hashtable();
            XmlNodeList musicList = songConfigFileDoc.DocumentElement.SelectNodes("Music");

            foreach (XmlNode tempNode in musicList)
            {
                string songVendorID = tempNode.Attributes["VendorID"].Value;
                if (songVendorID == null)
                    continue;
                
                SongType music = new SongType(songVendorID);
                
                XmlNode enabledNode = tempNode.SelectSingleNode("Enabled");
                if (enabledNode != null)
                    music.Enabled = (enabledNode.InnerText.ToLower().Equals("true")) ? true : false;

                XmlNode uiNameNode = tempNode.SelectSingleNode("UIName");
                if (uiNameNode != null)
                    music.UIName = uiNameNode.InnerText;

                XmlNode fileNameNode = tempNode.SelectSingleNode("FileName");
                if (fileNameNode != null)
                {
                    string songPath = Path.Combine (path, fileNameNode.InnerText);
                    if (!IsWithinFolder(path, songPath))
                    {
                        _logger.LogWarn("Song file is outside the category folder: " + songPath);
                        continue;
                    }
                    music.FilePath = songPath;
                }

                // When SongID2 is present and passes Valid2 the song is kept. If SongID2 is absent
                // or fails, SongID is tried with Valid, so either checksum can admit a song.
                string checkSum = null;
                string checkSum2 = null;
                XmlNode checkSumNode = tempNode.SelectSingleNode("SongID");
                if (checkSumNode != null)
                    checkSum = checkSumNode.InnerText;

                checkSumNode = tempNode.SelectSingleNode("SongID2");
                if (checkSumNode != null)
                    checkSum2 = checkSumNode.InnerText;

                // if the Second Checksum is not null, don't check the other one, this is a new MP3
                // with the new checksum system
                if (checkSum2 != null && music.Valid2(checkSum2))
                    htReturn[songVendorID] = music;
                // otherwise, check against the first checksum type
                else if (music.Valid(checkSum))
                    htReturn[songVendorID] = music;
                else
                    _logger.LogWarn("Song is not valid. UIName :" + music.UIName + " FileName:" + music.FilePath + " Checksums:" + checkSum + "," + checkSum2 + "=" + music.CheckSum);
            }

            return htReturn;
        }

        /// <summary>
        /// Adds a DVDMUSIC link for the category only when none exists, so repeated installs do not
        /// duplicate it. Returns false only if the lookup or the add throws.
        /// </summary>
        protected bool AddToCategoryToGroupXref(IRowCollection categoryToGroup, string categoryName)
        {
            try
            {
                IRow[] rows = categoryToGroup.GetRows(false, " groupname = 'DVDMUSIC' and CategoryName='" + EscapeFilterValue(categoryName) + "'");
                if (rows == null || rows.Length < 1)
                {
                    IRow newCat = categoryToGroup.AddRow();
                    newCat["categoryname"] = categoryName;
                    newCat["groupname"] = "DVDMUSIC";
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not add category " + categoryName + " to CategoryGroupXref/r/n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds or updates a category row by CategoryName. An existing row has UIName and sortvalue
        /// changed only where they differ; a new row is created as installed and enabled. A stored
        /// sortvalue that cannot be cast to int is logged as a warning, and the method still
        /// returns true.
        /// </summary>
        protected bool AddToCategoryTable(IRowCollection categoryCollection, CategoryType category)
        {
            try
            {
                IRow[] rows = categoryCollection.GetRows(true, "CategoryName='" + EscapeFilterValue(category.Name) + "'");
                if (rows != null && rows.Length > 0)
                {
                    IRow oldCategory = rows[0];
                    if (!string.Equals(oldCategory["UIName"] as string, category.UIName))
                    {
                        oldCategory["UIName"] = category.UIName;
                    }
                    try
                    {
                        if (((int)(oldCategory["sortvalue"])) != category.SortOrder)
                        {
                            oldCategory["sortvalue"] = category.SortOrder;
                        }
                    }
                    catch (Exception)
                    {
                        _logger.LogWarn("Sort Order for category " + category.Name + " is not an integer");
                    }
                }
                else
                {
                    IRow newCategory = categoryCollection.AddRow();
                    newCategory["CategoryName"] = category.Name;
                    newCategory["IsVelnetoInstalled"] = true;
                    newCategory["IsEnabled"] = true;
                    newCategory["UIName"] = category.UIName;
                    newCategory["sortValue"] = category.SortOrder;
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not add category " + category.Name + " to CategoryGroupXref/r/n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds or updates the audio row by vendor ID, then sets its content path, its title from
        /// UIName and its category either way. A reinstall therefore moves an existing song's row
        /// to the new location and category.
        /// </summary>
        protected bool AddToLicensedAudioTable(IRowCollection audioCollection, string categoryName, SongType song, string songDest)
        {
            IRow audioRow = null;
            try
            {
                IRow[] rows = audioCollection.GetRows(true, " vendorID='" + EscapeFilterValue(song.VendorID) + "'");
                if (rows == null || rows.Length < 1)
                {
                    audioRow = audioCollection.AddRow();
                    audioRow["vendorId"] = song.VendorID;
                }
                else
                {
                    audioRow = rows[0];
                }
                audioRow["contentPath"] = songDest;
                audioRow["title"] = song.UIName;
                audioRow["category"] = categoryName;
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not add category " + categoryName + " to CategoryGroupXref/r/n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Adds or updates the VCP row keyed by the song's UIName and stores CdName in
        /// BorderCDName; InstallMusic passes the config Version here. Returns false only if the
        /// lookup or the write throws.
        /// </summary>
        protected bool AddToVirtualCreativePropertiesTable(IRowCollection vcpCollection, SongType song, string CdName)
        {
            IRow BorderCDRow = null;
            try
            {
                // check to see if we already have an entry for this song in the VCP table, which is only
                // necessary with the KCreator, but would cause a problem at the RM
                IRow[] rows = vcpCollection.GetRows(true, " VirtualProductIdentifier='" + EscapeFilterValue(song.UIName) + "'");
                if (rows == null || rows.Length < 1)
                {
                    BorderCDRow = vcpCollection.AddRow();
                    BorderCDRow["VirtualProductIdentifier"] = song.UIName;
                }
                else
                {
                    BorderCDRow = rows[0];
                }
                BorderCDRow["BorderCDName"] = CdName;
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Could not add song " + song.UIName + " to VirtualCreativeProperties/r/n" + e.Message);
                return false;
            }
        }
	}
}
