namespace Velneto.PM.ModuleSupport.MusicModule
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.ModuleMgmt;
    using Velneto.RetailPlatform.SoftwareManifest;

    public class MusicModule : ModuleBase
    {
        LoggingHelper _logger;

        // CREATE NEW INSTANCE OF THIS COLLECTION BECAUSE IT'S UNKNOWN WHEN 
        // THIS OBJECT IS CREATED HOW DVDMUSIC.XML FILE COULD HAVE SET uint>0 
        // VALUES (MEANING ACTIVATE or DEACTIVATED) FOR ITEMS WHICH REQUIRED THIS
        // SPECIAL CONFIGURATION == Of COURSE THEY WOULD NOT BE EXPIRED!!!  DONUH
        protected Hashtable musicCollection;

        private MusicInstallerHelper mHelper = null;
        public MusicInstallerHelper Helper
        {
            get
            {
                if (mHelper == null)
                {
                    mHelper = new MusicInstallerHelper();
                    mHelper.InstallFolder = ModuleData.QualifiedFolderIAmIn;
                }
                return mHelper;
            }
        }

        public MusicModule(string loggingCatg, ModuleData modData)
            : base(loggingCatg, modData)
        {
            _logger = new LoggingHelper("MusicModule");
            musicCollection = new Hashtable();
            Helper.FolderHasAllNecessaryFiles(this.ModuleData.QualifiedFolderIAmIn, ref musicCollection, true);
        }

        protected override void InternalLoad()
        {
            // we can't let the old music module and the new music module load at the same time because proper
            // output cannot be guarenteed.
            if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase) && ModuleHelper.Instance.ModuleIsActive(MY_TYPE))
            {
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.ERROR,
                                          ModuleHelper.MODULE_APP_ERROR_PREFIX + "MUSIC_INSTALL_RULES_VOILATED_VERSIONING_CONFLICT");
            }
            base.InternalLoad();
        }

        public override void Reload()
        {
            try
            {
                if (musicCollection == null || (musicCollection != null && musicCollection.Count <= 0))
                {
                    _logger.LogWarn("Reload of music but music collection not initialized.  Initialize now. ");
                    Helper.FolderHasAllNecessaryFiles(this.ModuleData.QualifiedFolderIAmIn, ref musicCollection, true);
                }

                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeActivated);

                // this module (in the case it's reloaded) is not initializing its own modtoberemvd/act/deact
                // data appropriately because of this seemingly false overriden Reload function; fine, but we need
                // to initialize module's ModuleToBeActivated/Deact/Deleted collections within now!
                base.Reload();

                // even if reload the CD Name may have been changed to another music cd.
                // Set in virtual creative table
                UpdateVirtualCreativePropertiesWithMusicCDName(MusicInstallerHelper.MusicVersion(this.ModuleData.QualifiedFolderIAmIn));


                if (Helper.InstallMusic(musicCollectionModuleItemsToBeActivated))
                {
                    if (!ModuleHelper.Instance.execute(Path.Combine(ModuleData.QualifiedFolderIAmIn, MUSIC_UPSELL_SONGLIST_BATCHFILE), ""))
                    {
                        _logger.LogErr("Install Music Module: Could not update song list. ");
                    }
                }
                else
                {
                    int count = musicCollectionModuleItemsToBeActivated == null ? 0 : musicCollectionModuleItemsToBeActivated.Count;
                    _logger.LogErr("Reload of Music failed: Could not reinstall songs (" + count + " categories ) ");
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("MusicModule.Reload: exception " + e.ToString());
            }
            finally
            {
                if (musicCollectionModuleItemsToBeActivated != null)
                {
                    musicCollectionModuleItemsToBeActivated.Clear();
                }
            }
        }

        protected override void InternalActivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            _logger.LogInfo("MusicModule ACTIVATE ->" + mi.ContentSubFolder);
            if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            // if we can't find this song, something is wrong with content menu xml and/or this item
            // was not on DVD music but it was stated that it was in the xml.
            if (!AddItemSongToCollection(mi.FullPathOfMyContentFolder, ref musicCollectionModuleItemsToBeActivated))
            {
                _logger.LogErr("MusicModule InternalActivate: Couldn't add item '" + mi.FullPathOfMyContentFolder);
            }
        }

        public override bool TryActivate(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
                {
                    return base.TryActivate(out bReboot);
                }

                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeActivated);

                if (base.TryActivate(out bReboot))
                {
                    if (Helper.InstallMusic(musicCollectionModuleItemsToBeActivated))
                    {
                        // update this cd already in categoryname collection
                        // Set in virtual creative table
                        UpdateVirtualCreativePropertiesWithMusicCDName(MusicInstallerHelper.MusicVersion(this.ModuleData.QualifiedFolderIAmIn));
                        if (!ModuleHelper.Instance.execute(Path.Combine(ModuleData.QualifiedFolderIAmIn, MUSIC_UPSELL_SONGLIST_BATCHFILE), ""))
                        {
                            _logger.LogErr("Install Music Module: Could not update song list. ");
                        }
                    }
                    else
                    {
                        _logger.LogErr("InstallMusic failed: Could not update song list. ");
                        return false;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                _logger.LogErr("MusicModule.TryActivate: exception " + e.ToString());
                return false;
            }
            finally
            {
                if (musicCollectionModuleItemsToBeActivated != null)
                {
                    musicCollectionModuleItemsToBeActivated.Clear();
                }
            }
        }

        protected override void InternalDeactivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            _logger.LogInfo("MusicModule DEACTIVATE ->" + mi.ContentSubFolder);
            if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            if (!AddItemSongToCollection(mi.FullPathOfMyContentFolder, ref musicCollectionModuleItemsToBeDeactivated))
            {
                _logger.LogErr("MusicModule InternalDeactivate: Couldn't add item '" + mi.FullPathOfMyContentFolder);
            }
        }

        public override bool TryDeactivate(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
                // remove all music if this module is deactivated and there were no verification errors
                {
                    if (!base.TryDeactivate(out bReboot))
                    {
                        return false;
                    }
                    RemoveAllMusic();
                    return true;
                }

                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeDeactivated);

                if (base.TryDeactivate(out bReboot))
                {
                    Helper.UnInstallMusic(musicCollectionModuleItemsToBeDeactivated);
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("MusicModule.TryDeactivate: exception " + e.ToString());
                return false;
            }
            finally
            {
                if (musicCollectionModuleItemsToBeDeactivated != null)
                {
                    musicCollectionModuleItemsToBeDeactivated.Clear();
                }
            }
        }

        public override void Deactivate(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
                {
                    base.Deactivate(out bReboot);
                    RemoveAllMusic();
                    return;
                }

                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeDeactivated);

                base.Deactivate(out bReboot);
                Helper.UnInstallMusic(musicCollectionModuleItemsToBeDeactivated);
            }
            catch (Exception e)
            {
                _logger.LogErr("MusicModule.Deactivate: exception " + e.ToString());
            }
            finally
            {
                if (musicCollection != null)
                {
                    musicCollection.Clear();
                }
            }
        }

        protected override void InternalExpire(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            _logger.LogInfo("MusicModule EXPIRE (delete) ->" + mi.ContentSubFolder);
            if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            if (!AddItemSongToCollection(mi.FullPathOfMyContentFolder, ref musicCollectionModuleItemsToBeExpired))
            {
                _logger.LogErr("MusicModule InternalExpire: Couldn't add item '" + mi.FullPathOfMyContentFolder);
            }
        }

        public override void Expire(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
                {
                    RemoveAllMusic();
                    base.Expire(out bReboot);
                    return;
                }

                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeExpired);

                base.Expire(out bReboot);

                Helper.UnInstallMusic(musicCollectionModuleItemsToBeExpired);
            }
            catch (Exception e)
            {
                _logger.LogErr("MusicModule.Expire: exception " + e.ToString());
            }
        }

        public override bool TryExpire(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (musicCollectionModuleItemsToBeExpired == null)
                {
                    musicCollectionModuleItemsToBeExpired = new Hashtable();
                }
                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeExpired);
                string mid = ModuleData.MID;
                string uiname = ModuleData.UIName;
                string folder = ModuleData.QualifiedFolderIAmIn;


                if (base.TryExpire(out bReboot))
                {
                    // remove all music only if this module is expiring and there were no verification errors
                    if (mid.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        RemoveAllMusic();
                        _logger.LogInfo("MusicModule.TryExpire: Removing all music for old Style music module.");
                        return true;
                    }

                    Helper.UnInstallMusic(musicCollectionModuleItemsToBeExpired);
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("BorderModule.TryExpire: exception " + e.ToString());
                return false;
            }
            finally
            {
                musicCollectionModuleItemsToBeExpired.Clear();
            }
        }

        public override void Delete(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (mModuleData.MID.Equals(MY_OLD_MUSIC_UNIQUE_ID, StringComparison.CurrentCultureIgnoreCase))
                {
                    RemoveAllMusic();
                    base.Delete(out bReboot);
                    return;
                }

                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeDeactivated);
                DeepCopy(musicCollection, ref musicCollectionModuleItemsToBeExpired);

                string installedCDName = MusicInstallerHelper.MusicVersion(this.ModuleData.QualifiedFolderIAmIn);

                base.Delete(out bReboot);

                Helper.UnInstallMusic(musicCollectionModuleItemsToBeExpired);

                DeleteItemCategoryForMusicModule(installedCDName);
            }
            catch (Exception e)
            {
                _logger.LogErr("MusicModule.Delete: exception " + e.ToString());
            }
        }

        private void RemoveAllMusic()
        {
            if (ModuleHelper.Instance.execute(InstallMusicEXE, InstallMusicParmsDelete))
            {
                _logger.LogInfo("MusicModule: Successful deletion of all music.");
            }
            else
            {
                _logger.LogErr("MusicModule: Attempt to delete all music failed!");
            }
        }

        // return true on success
        private bool AddItemSongToCollection(string pathToItemContent, ref Hashtable currentMusicCollection)
        {
            if (currentMusicCollection == null)
            {
                return false;
            }
            bool bRetVal = true;

            // we want to add songs for an item to this category here. If this category does not exist in our master table, 
            // the install/deactivate/expire could not take place and we would not be able to properly keep track of 
            // which songs needed to be activate, deactivated, or expired.
            //
            // The installmusic program wants the category for this song as well.  
            // MusicCollectionModuleItemsToBeActivated must have these categories with their songs updated accordingly
            // First, find song and category from the MUSIC menu item. 
            // Then add the song to the category found in the MusicCollectionModuleToBeActivated table.


            // findtheCategory is the category that this song (the menu item) will be inserted into.

            // coreInfoFromMenuItem will contain one category for this ONE song
            string findTheCategory;
            Hashtable coreInfoFromMenuItem = this.Helper.FindSongAndCategory(pathToItemContent, out findTheCategory);

            // is this category an exsiting control track category?
            if (currentMusicCollection.Contains(findTheCategory))
            {
                // insert this song to this category's list of songs
                CategoryType ct = (CategoryType)currentMusicCollection[findTheCategory];
                ct.Songs = combineSongsForCatalog(ct.Songs, coreInfoFromMenuItem);
            }
            else
            {
                _logger.LogErr("MusicModule AddItemSongToCollection error: '" + findTheCategory + "' does not exist. DVDMusic.xml error.");
                bRetVal = false;
            }
            return bRetVal;
        }

        // overwrites knowledge hash1 has about song keys found in hash2
        private Hashtable combineSongsForCatalog(Hashtable hashtable1, Hashtable hashtable2)
        {
            try
            {
                foreach (DictionaryEntry de in hashtable2)
                {
                    if (hashtable1.ContainsKey(de.Key))
                    {
                        hashtable1[de.Key] = de.Value;
                    }
                    else
                    {
                        hashtable1.Add(de.Key, de.Value);
                    }
                }
            }
            catch (Exception)
            {
            }
            return hashtable1;
        }

        //
        //  Hashtables have to be going one way: toTable <= fromTable
        //
        private void DeepCopy(Hashtable fromTable, ref Hashtable toTable)
        {
            toTable = null;
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, fromTable);
            stream.Position = 0;
            toTable = (Hashtable)formatter.Deserialize(stream);
        }


        // update the manifest entry with installed music CD name if it still exists in manifest
        public static void UpdateManifestMediaNameForMusic(string mediaName, string moduleType)
        {
            LoggingHelper _logger = new LoggingHelper("MusicModule");
            try
            {
                // Update the software manifest for MediaName so if a border module is loaded later,
                // we can know which CD to go to.

                if (!string.IsNullOrEmpty(mediaName))
                {
                    ISoftwareManifestSupport mgr = new SoftwareManifestManager();
                    List<IModule> iMods;
                    ModuleMgr.GetIModuleCollByState(SharedModuleStatics.State.LOADED, moduleType, out iMods);
                    if (iMods != null && iMods.Count > 0)
                    { 
                        if (iMods[0].ModuleData == null)
                        {
                            _logger.LogErr("Trying to update music manifest entry but module data is null.");
                            return;
                        }

                        IManifestEntry ent = mgr.GetEntry(ManifestType.MustReload, iMods[0].ModuleData.UniqueID);
                        if (ent != null)
                        {
                            ent.InstallMechanism = InstallMechanism.IntoNearline;
                            ent.InstallMediaName = mediaName;

                            mgr.UpdateEntry(ent);
                            _logger.LogEvent(EventSeverity.Informational, "MusicModule successfully updated manifest entry for music CD for this upgrade.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("UpdateManifestMediaNameForMusic: Exception updating manifest entry. " + e.ToString());
            }
        }


        public static string UpdateVirtualCreativePropertiesWithMusicCDName(string musicCDName)
        {
            // careful these are NON content-menu related tables, need later to tell kiosk on install of modules
            // which category to delete, quicker than iterating over mods.

            // music
            // update categoryname table with musicCDName and 
            // update categoryitemxref with this cd name so don't have to worry about what's on the DVD ever again
            try
            {
                IBOFactory bof = new BOFactory();
                if (musicCDName == null)
                {
                    IRowCollection virtCRCol = (IRowCollection)bof.GetBO("VirtualCreativePropertiesCollection", true);
                    IRow[] virtRows = virtCRCol.GetRows(true, "VirtualProductIdentifier in (select title from LicensedAudio)");
                    // there should be 1 and only 1
                    if (virtRows.Length > 0)
                    {
                        musicCDName = virtRows[0]["BorderCDName"] as String;

                    }
                }

                if (!String.IsNullOrEmpty(musicCDName))
                {
                    IRowCollection catItemCol = (IRowCollection)bof.GetBO("CategoryItemXRefCollection", true);
                    IRow[] catItemRows = catItemCol.GetRows(true, "CategoryName = 'DVD_MUSIC_CD_NAME'");
                    if (catItemRows.Length == 0)
                    {
                        IRow newCatItemRow = catItemCol.AddRow();
                        newCatItemRow["categoryname"] = "DVD_MUSIC_CD_NAME";
                        newCatItemRow["itemname"] = musicCDName;
                        catItemCol.Update();

                        IRowCollection catCol = (IRowCollection)bof.GetBO("CategoryCollection", true);
                        IRow[] catRows = catCol.GetRows(true, "CategoryName = 'DVD_MUSIC_CD_NAME'");
                        if (catRows.Length == 0)
                        {
                            IRow newCatRow = catCol.AddRow();
                            newCatRow["IsVelnetoInstalled"] = 1;
                            newCatRow["CategoryName"] = "DVD_MUSIC_CD_NAME";
                            newCatRow["SortValue"] = 0;
                            catCol.Update();
                        }
                    }
                    else
                    {
                        catItemRows[0]["itemname"] = musicCDName;
                        catItemCol.Update();
                    }
                }
            }
            catch (Exception e)
            {
                LoggingHelper _logger = new LoggingHelper("MusicModule");
                _logger.LogErr("Could not save off installed music cd name into categoryitemxref table.  " + e.Message);
            }
            return musicCDName;
        }


        // didn't use Href because music deleting shouldn't rely on content menu xml
        public static void DeleteItemCategoryForMusicModule(string cdName)
        {
            try
            {
                IBOFactory bof = new BOFactory();
                IRowCollection catItemCol = (IRowCollection)bof.GetBO("CategoryItemXRefCollection", true);
                IRow[] catItemRows = null;

                if (String.IsNullOrEmpty(cdName))
                {
                    catItemRows = catItemCol.GetRows(true, "(CategoryName = 'DVD_MUSIC_CD_NAME')");
                }
                else
                {
                    catItemRows = catItemCol.GetRows(true, "((CategoryName = 'DVD_MUSIC_CD_NAME') AND (itemname='" + cdName.Replace("'", "''") + "'))");
                }


                if (catItemRows.Length > 0)
                {
                    catItemCol.DeleteRows();
                }
            }
            catch (Exception e)
            {
                LoggingHelper _logger = new LoggingHelper("MusicModule");
                _logger.LogErr("Exception in DeleteItemCategoryForMusicModule.  " + e.ToString());
            }
        }

        public static string GetMusicInstallCDName()
        {
            LoggingHelper _logger = new LoggingHelper("MusicModule");
            string cdName = "";
            try
            {
                IBOFactory bof = new BOFactory();
                IRowCollection virtCRCol = (IRowCollection)bof.GetBO("VirtualCreativePropertiesCollection", true);
                IRow[] virtRows = virtCRCol.GetRows(true, "VirtualProductIdentifier in (select title from LicensedAudio)");
                // there should be 1 and only 1
                if (virtRows.Length > 0)
                {
                    cdName = virtRows[0]["BorderCDName"] as String;

                }
            }
            catch (Exception)
            {
                _logger.LogErr("Exception getting music install CD name from VirtualCreativePropertiesCollection");
            }
            return cdName;
        }

        ////////////////      STATICS

        public static string MY_TYPE = "MusicModuleType";
        public static string MY_OLD_MUSIC_UNIQUE_ID = "PreModuleMusicSchedule-MID";
        public static string InstallMusicEXE = @"{kiosk-dlls}\InstallDVDmusic.exe";
        public static string InstallMusicParmsReplace = "replace ";
        public static string InstallMusicParmsDelete = "delete";
        public static string MUSIC_UPSELL_SONGLIST_BATCHFILE = "UpsellSongChoice.bat";

        // hashtable of songs to be reloaded
        private static Hashtable musicCollectionModuleItemsToBeActivated = null;
        private static Hashtable musicCollectionModuleItemsToBeDeactivated = null;
        private static Hashtable musicCollectionModuleItemsToBeExpired = null;
    }
}
