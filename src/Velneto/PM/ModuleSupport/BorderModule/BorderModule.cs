using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using System.Text;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ModuleSupport.BorderModule
{
	public class BorderModule : ModuleBase
	{
        // These strings need to match those in the Manifests\Borders.txt file
        public static String MY_TYPE = "BorderModuleType";// This string is part of the product ID in the module file
        public static String MODULE_BORDER_MEDIA = "MODULE_BORDER_MEDIA";
        public static String BORDER_VIRTUAL_PRODUCT_ID_COLUMN = "VirtualProductIdentifier";
        public static String BORDER_PRODUCT_ID_COLUMN = "ProductIdentifier";
		protected const String BordersKey          = "Borders";
        protected const String BorderCDSettingKey  = "Borders\\BorderCDSetting";
        protected const String BorderCDFileKey     = "BorderCDFileKey"; 

        private LoggingHelper                   _logger;
        private int CHUNK_SIZE = 500;

		protected static List<ModuleItem> borderModuleItemsToBeActivated;
		protected static List<ModuleItem> borderModuleItemsToBeDeactivated;
		protected static List<ModuleItem> borderModuleItemsToBeExpired;
        protected BorderModuleConfigHelper mHelper;

        public BorderModule(string loggingCatg, ModuleData modData)
			: base(loggingCatg, modData)
		{
            _logger = new LoggingHelper("BorderModule");
            BorderModHelper.Init();
			mDeactivateBeforeExpireItems = false;
		}


        /// <summary>
        /// Remote call on Module from Service Center via BorderConfigSum :: ModuleExtension :: BorderModule      
        /// Load FST Borders
        /// </summary>
        protected override void InternalLoad()
        {
            // Check if the load should not proceed because one or more FSTs required has not been run.
            if (BorderModHelper.HasRequiredEnablersBeforeLoad && !ModuleHelper.Instance.EnablerAlreadyRun(BorderModHelper.RequiredEnablersBeforeLoad()))
            {
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.Internal, ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_LOAD_MISSING_REQUIRED_ENABLERS");
            }

            _logger.LogInfo("BorderModule.InternalLoad: begin copy.");
            try
            {
                base.InternalLoad();
            }
            catch (System.Exception exc)
            {
                _logger.LogErr("Exception BorderModule InternalLoad copy of borders. " + exc.ToString());
                throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.Internal, ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_LOAD_UNDEFINED_ERROR_LOADING_BORDERS");
            }
            _logger.LogInfo("BorderModule.InternalLoad: copy complete.");
        }

        /// <summary>
        /// Remote call on Module from Service Center via (.\PM\PMSetup.exe Module:::EXEC\\CreateSystemBorders
        /// </summary>
        protected void BorderSystemInstall()
        {
            string installFromDir = ModuleData.QualifiedFolderIAmIn;
            string borderCDFile   = Cfg.GetString(BorderCDSettingKey, BorderCDFileKey, "");
            if(File.Exists(Path.Combine(installFromDir, borderCDFile)))
            {
                if( !InstallTheBorders(installFromDir))
                {
                    throw new ModuleException(SharedModuleStatics.ModuleExceptionReason.Internal, ModuleHelper.MODULE_APP_ERROR_PREFIX + "NO_LOAD_UNDEFINED_ERROR_LOADING_BORDERS");
                }
            }
        }

        /////////////////////////////////////////////////////////////////////
        //
        // ACTIVATE:  items 
        //
        ////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Save the modules in a list for second cut approach. Due to limitations with calls to sp_executesql that do 
        /// not seem to return successfully under certain conditions, we have to wait until the entire 
        /// module operation (ie a call in a series of activates or deactivates) is complete before 
        /// we can process them all as a group.
        /// </summary>
        /// <param name="mi"></param>
        /// <param name="bReboot"></param>
        protected override void InternalActivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            if (borderModuleItemsToBeActivated != null && !borderModuleItemsToBeActivated.Contains(mi))
            {
                borderModuleItemsToBeActivated.Add(mi);
            }
        }

        public override bool TryActivate(out bool bReboot)
        {
            bReboot = false;
            bool firstInstallation = mModuleData.FirstActivatedOnDate.HasValue;
            try
            {
                if (borderModuleItemsToBeActivated == null)
                {
                    borderModuleItemsToBeActivated = new List<ModuleItem>();
                }
                borderModuleItemsToBeActivated.Clear();

                if (base.TryActivate(out bReboot))
                {
                    if( borderModuleItemsToBeActivated.Count > 0 )
                    {
                        try
                        {
                            // bLoad set => load, so to get the borders installed
                            //  only need to do this the first time.
                            if (!firstInstallation)
                            {
                                BorderSystemInstall();
                            }
                        }
                        catch (System.Exception modExc)
                        {
                            _logger.LogErr("BorderModule.TryActivate: Exception trying to so a system install of borders. " + modExc.ToString());
                            if (modExc is ModuleException)
                            {
                                throw modExc;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        ShowHideBordersChunkIt(borderModuleItemsToBeActivated, true);
                    }
                }
                return true;
            }
            catch (System.Exception e)
            {
                _logger.LogErr("BorderModule.TryActivate: exception " + e.ToString());
                if (e is ModuleException)
                {
                    throw e;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                borderModuleItemsToBeActivated.Clear();
            }
        }

        /////////////////////////////////////////////////////////////////////
        //
        // DEACTIVATE:  item 
        //
        ////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Same as InternalActivate except for deactivating. Save the modules in a
        /// list for second cut approach. Due to limitations with calls to 
        /// sp_executesql that do not seem to return successfully under certain 
        /// conditions, we have to wait until the entire module operation 
        /// (ie a call in a series of activates or deactivates) is complete before 
        /// we can process them all as a group.
        /// </summary>
        /// <param name="mi"></param>
        /// <param name="bReboot"></param>
        protected override void InternalDeactivate(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            if (borderModuleItemsToBeDeactivated != null && !borderModuleItemsToBeDeactivated.Contains(mi))
            {
                borderModuleItemsToBeDeactivated.Add(mi);
            }
        }
 

        /// <summary>
        /// Call this when done with a series of activates or deactivates. In this case, do the
        /// show/hide magic.
        /// </summary>
        /// <param name="bReboot"></param>
        /// <returns></returns>
        public override bool TryDeactivate(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (borderModuleItemsToBeDeactivated == null)
                {
                    borderModuleItemsToBeDeactivated = new List<ModuleItem>();
                }
                borderModuleItemsToBeDeactivated.Clear();

                if( base.TryDeactivate(out bReboot))
                {
                    ShowHideBordersChunkIt(borderModuleItemsToBeDeactivated, false);
                }
                return true;
            }
            catch (System.Exception e)
            {
                _logger.LogErr("BorderModule.TryDeactivate: exception " + e.ToString());
                return false;
            }
            finally
            {
                borderModuleItemsToBeDeactivated.Clear();
            }
        }

        /// <summary>
        /// Call this when TryDeactivate is never called. When module is deleted, it calls only Deactivate.
        /// </summary>
        /// <param name="bReboot"></param>
        public override void Deactivate(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (borderModuleItemsToBeDeactivated == null)
                {
                    borderModuleItemsToBeDeactivated = new List<ModuleItem>();
                }
                borderModuleItemsToBeDeactivated.Clear();

                base.Deactivate(out bReboot);
                
                ShowHideBordersChunkIt(borderModuleItemsToBeDeactivated, false);
            }
            catch (System.Exception e)
            {
                _logger.LogErr("BorderModule.Deactivate: exception " + e.ToString());
            }
            finally
            {
                borderModuleItemsToBeDeactivated.Clear();
            }
        }

        #region Expire
        /// <summary>
        /// Save the modules in a list for second cut approach. Due to limitations with calls to sp_executesql that do 
        /// not seem to return successfully under certain conditions, we have to wait until the entire 
        /// module operation (ie a call in a series of activates or deactivates) is complete before 
        /// we can process them all as a group.
        /// </summary>
        /// <param name="mi"></param>
        /// <param name="bReboot"></param>
        protected override void InternalExpire(ModuleItem mi, out bool bReboot)
        {
            bReboot = false;
            if (borderModuleItemsToBeExpired != null && !borderModuleItemsToBeExpired.Contains(mi))
            {
                borderModuleItemsToBeExpired.Add(mi);
            }
        }

        public override bool TryExpire(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (borderModuleItemsToBeExpired == null)
                {
                    borderModuleItemsToBeExpired = new List<ModuleItem>();
                }
                borderModuleItemsToBeExpired.Clear();

                string mid = ModuleData.MID;
                string mUIName = string.IsNullOrWhiteSpace(ModuleData.InstallMediaName) ? ModuleData.UIName : ModuleData.InstallMediaName;
                string moduleFolderIAmIn = ModuleData.QualifiedFolderIAmIn;

                if (base.TryExpire(out bReboot))
                { 
                    DeleteTheBorders(borderModuleItemsToBeExpired, mid);
                    RemoveOfDenoteBorderModuleMedia(mUIName, false);
                    RunExpirationScripts(moduleFolderIAmIn);
                }
                return true;
            }
            catch (System.Exception e)
            {
                _logger.LogErr("BorderModule.TryExpire: exception " + e.ToString());
                return false;
            }
            finally
            {
                borderModuleItemsToBeExpired.Clear();
            }
        }

        /// <summary>
        /// Call this when TryExpire is never called. When module is deleted, it calls only Expire.
        /// </summary>
        /// <param name="bReboot"></param>
        public override void Expire(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (borderModuleItemsToBeExpired == null)
                {
                    borderModuleItemsToBeExpired = new List<ModuleItem>();
                }
                borderModuleItemsToBeExpired.Clear();

                string mid = ModuleData.MID;
                string mUIName = string.IsNullOrWhiteSpace(ModuleData.InstallMediaName) ? ModuleData.UIName : ModuleData.InstallMediaName;
                string moduleFolderIAmIn = ModuleData.QualifiedFolderIAmIn;

                base.Expire(out bReboot);

                DeleteTheBorders(borderModuleItemsToBeExpired, mid);
                RemoveOfDenoteBorderModuleMedia(mUIName, true);
                RunExpirationScripts(moduleFolderIAmIn);
            }
            catch (System.Exception e)
            {
                _logger.LogErr("BorderModule.Expire: exception " + e.ToString());
            }
            finally
            {
                borderModuleItemsToBeExpired.Clear();
            }
        }

        /// <summary>
        /// Do we have to run any FSTs before expiring the modules?
        /// </summary>
        /// <param name="moduleFolderIAmIn"></param>
        private void RunExpirationScripts(string moduleFolderIAmIn)
        {
            if (BorderModHelper.HasExpirationBatchFiles)
            {
                int numToRun = BorderModHelper.ExpirationBatchFile().Length;
                string[] expireBatch = BorderModHelper.ExpirationBatchFile();
                for (int i = 0; i < numToRun; i++)
                {
                    string fullPath = Path.Combine(moduleFolderIAmIn, expireBatch[i]);
                    ModuleHelper.Instance.execute(fullPath, null);
                }
            }
        }

        /// <summary>
        /// Remote call on Module from Service Center via Administration :: AdvancedOptions :: Expire Available
        /// </summary>
        /// <returns>List of modules that truly should be expired</returns>
        protected internal override List<ModuleItem> ModuleItemsToBeExpired()
        {
                bool firstInstallation = mModuleData.FirstActivatedOnDate.HasValue;
                if (firstInstallation)
                {
                    List<string> itemsThatExistOnSystem = GetItemsThatExistOnSystemChunck();
                    if (itemsThatExistOnSystem == null)
                    {
                        return base.ModuleItemsToBeExpired();
                    }

                    _logger.LogInfo(String.Format("ModuleItemsToBeExpired: There are " + ModuleData.ModuleItems.Count + " ModuleData items and " + itemsThatExistOnSystem.Count + " in CreativeCollection"));
                    if (itemsThatExistOnSystem.Count < ModuleData.ModuleItems.Count)
                    {
                        try
                        {
                            // Stop the Sys  Maint Auto Save so that we dont
                            // refresh the promoexpiredate (Ie lock time stamp) while 
                            // we are reviewing and updating this info.
                            CfgSendCommand(mModuleData.CfgKey, "SuspendAutoSave");

                            foreach (ModuleItem mi in ModuleData.ModuleItems)
                            {
                                // 1. Skip over any modItems that are already in the expired state in my 
                                // ModuleData.xml.
                                if (!(mi.State == SharedModuleStatics.State.Expired))
                                {
                                    // 2. Check if the current ModuleData promo id exists in the CreativeCollection.
                                    string miid = mi.MIID;
                                    if (!itemsThatExistOnSystem.Contains(miid))
                                    {
                                        // 3. Change it to expire immediately.
                                        mi.ScheduleItem.ExpirationAction = SharedModuleStatics.ModuleActionType.Expire;
                                        mi.ScheduleItem.ExpirationDateStr = System.DateTime.Now.ToString();
                                    }
                                }
                            }
                        }
                        finally
                        {
                            CfgSendCommand(mModuleData.CfgKey, "ResumeAutoSave");
                        }
                    }
                }

                List<ModuleItem> returnMe = base.ModuleItemsToBeExpired();
                return returnMe;
        }
        #endregion

        /// <summary>
        /// Call this when expire is about to be finished.
        /// </summary>
        /// <param name="bReboot"></param>
        public override void Delete(out bool bReboot)
        {
            bReboot = false;
            try
            {
                if (borderModuleItemsToBeExpired == null)
                {
                    borderModuleItemsToBeExpired = new List<ModuleItem>();
                }
                borderModuleItemsToBeExpired.Clear();

                string mid = ModuleData.MID;
                string mUIName = string.IsNullOrWhiteSpace(ModuleData.InstallMediaName) ? ModuleData.UIName : ModuleData.InstallMediaName;
                string moduleFolderIAmIn = ModuleData.QualifiedFolderIAmIn;

                // First run any expire scripts, because to run it afterwords we would have to 
                // remember several fields value. Simpler to just do it here.
                RunExpirationScripts(moduleFolderIAmIn);

                base.Delete(out bReboot);
                
                // Remove bulk of the borders, do not take existing CD into account. SC will fail if 
                // no CD is in the tray.
                DeleteTheBorders(borderModuleItemsToBeExpired, mid);
                RemoveOfDenoteBorderModuleMedia(mUIName, true);
            }
            catch (System.Exception e)
            {
                _logger.LogErr("BorderModule.Delete: exception " + e.InnerException + " " + e.ToString());
            }
        }

        /////////////////////////////////////////////////
        //
        // INSTALL or Delete the BORDERS
        //
        ////////////////////////////////////////////////

        private bool InstallTheBorders(string installFromDir)
        {
            ModuleHelper mhelper = ModuleHelper.Instance;
            String execDir = "{kiosk-dlls}\\InstallPromoBorders.exe";

            // Install (-u) the borders (-n) but don't show them.
            if (mhelper.execute(execDir, BorderModHelper.InstallCmdLineParameters +
                                            " \"" + installFromDir + "\" " +
                                            BorderModHelper.InstallAdditionalCmdLineParameters + " " +
                                            BorderModuleConfigHelper.INSTALL_AS_HIDDEN ))
            {

                DenoteBorderModuleMedia();

                RemoveBorderModuleStagedContent();
                return true;
            }
            _logger.LogErr("Install of borders from " + installFromDir + " failed!");
            return false;
        }

        private bool RemoveBorderModuleStagedContent()
        {
            bool returnVal = true;

            try
            {
                string staged    = ModuleData.QualifiedFolderIAmIn;

                // OPTION: If operating on the laptop change the attributes on the mdb file
                String[] imagemdb = Directory.GetFiles(staged, "*.mdb");
                bool bIsReadOnly  = true;
                foreach (string mdb in imagemdb)
                {
                    bIsReadOnly = (File.GetAttributes(mdb) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                    if (bIsReadOnly)
                    {
                        File.SetAttributes(mdb, FileAttributes.Normal);
                    }
                    File.Delete(mdb);
                }

                if (Directory.Exists(Path.Combine(staged, BordersKey)))
                {
                    DeleteFileSystemInfo(new DirectoryInfo(Path.Combine(staged, BordersKey)));
                }
            }
            catch (System.Exception x)
            {
                _logger.LogWarn("Attempt to delete Border source files failed :" + x.ToString());
            }
            return returnVal;
        }

        /// <summary>
        /// Recursive delete of folder function
        /// </summary>
        /// <param name="fsi"></param>
        private void DeleteFileSystemInfo(FileSystemInfo fsi) 
        {
            fsi.Attributes = FileAttributes.Normal;

            // Iterate Each File in the Directory and Remove Dependencies
            DirectoryInfo di = fsi as DirectoryInfo;
            if (di != null)
            {
                foreach (FileSystemInfo loop in di.GetFileSystemInfos()) 
                { 
                    DeleteFileSystemInfo(loop); 
                }
            }

            fsi.Delete();
        }


        private void DeleteTheBorders(List<ModuleItem> moduleItemsToBeExpired, string moduleDataMID)
        {
            if (moduleItemsToBeExpired == null || moduleItemsToBeExpired.Count <= 0)
            {
                _logger.LogWarn("DeleteTheBorders: Nothing to delete. ");
                return;
            }

            try
            {
                _logger.LogInfo("Deleting " + moduleItemsToBeExpired.Count + " borders for module " + moduleDataMID);

                // Remove the remainder (-d) of the borders.
                if (MarkRowsToUpdateChunkIt(moduleItemsToBeExpired, "delBorder"))
                {
                    ModuleHelper mhelper = ModuleHelper.Instance;
                    String execDir = "{kiosk-dlls}\\InstallPromoBorders.exe";

                    mhelper.execute(execDir, "delBorder" + " -d" +
                                                    " -nomanifest " +
                                                    BorderModHelper.DeleteCmdLineParameters);
                }
            }
            catch (System.Exception x)
            {
                _logger.LogErr("DeleteTheBorders: Exception deleting borders for " + moduleItemsToBeExpired.Count + " border items. " + x.ToString());
            }

        }

        /// <summary>
        /// This is to chunk it up because if there are an excessive amount of modules it will spin
        /// you out of control with the sql statement and the search as it is doing strings the whole time.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="show"></param>
        protected void ShowHideBordersChunkIt(List<ModuleItem> items, bool show)
        {
            if (items == null)
            {
                _logger.LogInfo("BorderModule: No items to make visible.");
                return;
            }

            int chunkSize = CHUNK_SIZE;
            int start = 0;
            int end = 0;
            int cnt = 0;
            IBOFactory factory = new BOFactory();
            try
            {
                while (start < items.Count)
                {
                    end = start + chunkSize - 1;
                    if (end >= items.Count)
                    {
                        end = items.Count - 1;
                    }
                    cnt = end - start + 1;
                    List<ModuleItem> subList = items.GetRange(start, cnt);
                    ShowHideBorders(factory, subList, show);
                    start = start + chunkSize;
                }
            }
            catch (System.Exception)
            {
                _logger.LogErr("Exception show/hide (" + show + ") borders for " + items.Count + " border items. start=" + start + " end=" + end + " cnt=" + cnt);
            }

        }

        private void ShowHideBorders(IBOFactory factory, List<ModuleItem> items, bool show)
        {
            if (items == null)
            {
                _logger.LogInfo("BorderModule: No items to make visible.");
                return;
            }

            string filter = "";
            try
            {
                IRowCollection BorderCol = factory.GetBO("ProductInfoCollection", true) as IRowCollection;
                filter = GetFilterString(items, "ProductIdentifier");
                IRow[] matchingObjs = BorderCol.GetRows(true, filter);

                if (matchingObjs != null && matchingObjs.Length > 0)
                {
                    // These are unique.
                    foreach (IRow modRow in matchingObjs)
                    {
                        if (show)
                        {
                            modRow["IsHidden"] = false;
                        }
                        else
                        {
                            modRow["IsHidden"] = true;
                        }
                    }
                    BorderCol.Update();
                }
            }
            catch (System.Exception)
            {
                _logger.LogErr("Exception show/hide (" + show + ") borders for " + items.Count + " border items. Filter =" + filter);
            }
        }

        /// <summary>
        /// This is to batch up records in the table to be deleted if the transaction fails or the service stops
        /// on this module.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private bool MarkRowsToUpdateChunkIt(List<ModuleItem> items, String delString)
        {
            if (items == null)
            {
                _logger.LogInfo("BorderModule: No items to mark '" + delString + "'.");
                return false;
            }

            int chunkSize = CHUNK_SIZE;
            int start = 0;
            int end = 0;
            int cnt = 0;

            // To minimize time to grab all the rows matching the given modules 
            // we attempt to reduce the calls to 'FindRows' (internal to
            // MarkRowsToUpdate) by pre-selecting the sublist of rows here.
            IBOFactory factory = new BOFactory();
            IRowCollection BorderCol = factory.GetBO("ProductInfoCollection", true) as IRowCollection;
            string filter = "";
            IRow[] matchingObjs = null;
            bool bMarkAnItem = false;

            try
            {
                while (start < items.Count)
                {
                    end = start + chunkSize - 1;
                    if (end >= items.Count)
                    {
                        end = items.Count - 1;
                    }
                    cnt = end - start + 1;
                    List<ModuleItem> subList = items.GetRange(start, cnt);
                    filter = GetFilterString(subList, "ProductIdentifier");
                    matchingObjs = BorderCol.GetRows(true, filter);

                    if (matchingObjs != null && matchingObjs.Length > 0)
                    {
                        bool bRet = MarkRowsToUpdate(BorderCol, "delBorder");
                        bMarkAnItem = bMarkAnItem ? true : bRet;
                    }
                    start = start + chunkSize;
                }
            }
            catch(System.Exception exc)
            {
                _logger.LogErr("BorderModule: MarkRowsToUpdateChunkIt exception :" + exc.ToString());
            }
            return bMarkAnItem;
        }

        private bool MarkRowsToUpdate(IRowCollection col, String delString)
        {
            bool bAtLeastOneMarked = false;
            try
            {
                IRow[] matchingObjs = col.FindRows();
                foreach (IRow modRow in matchingObjs)
                {
                    modRow["UsageUIName"] = delString;
                    bAtLeastOneMarked = true;
                }
                // This will also save changes made to any Row in this collection.
                col.Update();
            }
            catch (System.Exception e)
            {
                _logger.LogErr("Exception marking rows for " + delString + " " + e.ToString());
            }
            return bAtLeastOneMarked;
        }

        /// <summary>
        /// Method to get a filter based on ModuleItems
        /// </summary>
        /// <param name="moduleItems"></param>
        /// <returns></returns>
        private string GetFilterString(List<ModuleItem> moduleItems, String identifier)
        {
            if (moduleItems == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (ModuleItem mi in moduleItems)
            {
                sb.Append(" (" + identifier + "='" + EscapeFilterValue(mi.MIID) + "') OR ");
            }
            if (sb.Length > 3)
            {
                sb.Remove(sb.Length - 3, 3);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted filter literal.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        private List<string> GetItemsThatExistOnSystemChunck()
        {
            List<string> allItems = new List<string>();

            int chunkSize = CHUNK_SIZE;
            int start = 0;
            int end = 0;
            int cnt = 0;
            
            IBOFactory factory = new BOFactory();

            try
            {
                while (start < ModuleData.ModuleItems.Count)
                {
                    end = start + chunkSize - 1;
                    if (end >= ModuleData.ModuleItems.Count)
                    {
                       end = ModuleData.ModuleItems.Count - 1;
                    }
                    cnt = end - start + 1;
               
                    List<ModuleItem> subList = ModuleData.ModuleItems.GetRange(start, cnt);
                    List<String> list = GetItemsThatExistOnSystemFromList(factory, subList);
                    if (list != null)
                    {
                        allItems.AddRange(list);
                    }
                    start = start + chunkSize;
                }
            }
            catch (System.Exception exc)
            {
                _logger.LogErr("BorderModule: GetItemsThatExistOnSystemChunck exception :" + exc.ToString());
                return null;
            }
            _logger.LogInfo("BorderModule: List of actual borders on system = =" + allItems.Count);
            return allItems;
        }

        private List<string> GetItemsThatExistOnSystemFromList(IBOFactory ifactory, List<ModuleItem> subList)
        {
            // To save performance, consolidate these findrows. Use a RowCollection instead of a 
            // Collection so we dont keep instantiating new collections we are actually getting back
            // a 500 item list.

            List<string>ret = new List<string>();
            if (subList == null)
            {
                return ret;
            }

            IRowCollectionBase BorderCol = null;

            BorderCol = (IRowCollectionBase)ifactory.GetBO("CreativeCollection", true);

            try
            {
                string filter = "(ProductFamily = 28) AND (" + GetFilterString(subList, "ProductIdentifier") + ")";

                IRow[] matchingObjs = BorderCol.GetRows(true, filter, "ProductIdentifier, SortValue");

                string curKey;
                foreach (IRow curRow in matchingObjs)
                {
                    curKey = (string)curRow["ProductIdentifier"];
                    if (!ret.Contains(curKey))
                    {
                        ret.Add(curKey);
                    }
                }
            }
            catch (System.Exception exc)
            {
                _logger.LogErr("BorderModule: GetItemsThatExistOnSystemFromList :exception=" + exc.ToString());
                throw;
            }
            _logger.LogInfo("BorderModule: sublist of actual borders on system =" + ret.Count);
            return ret;
        }

        protected void DenoteBorderModuleMedia()
        {
            try
            {
                IBOFactory ifactory = new BOFactory();
                IRowCollection workingCol = null;

                // 5.0.11.?. Insert manifest item + CategoryItemXRefCollection
                // entry for fastdata to be able to detect when this package is installed.
                // These tables are sort of related to the categorization of the promotions.
                workingCol = (IRowCollection)ifactory.GetBO("CategoryCollection", true);
                IRow[] catRowsExist = workingCol.GetRows(true, "CategoryName='" + MODULE_BORDER_MEDIA + "'");

                IRow catRowToAdd;
                if (null == catRowsExist || (catRowsExist != null && catRowsExist.Length <= 0))
                {
                    // To add one
                    catRowToAdd = workingCol.AddRow();

                    catRowToAdd["CategoryName"] = MODULE_BORDER_MEDIA;
                    catRowToAdd["UIName"] = "Module Border CD";
                    catRowToAdd["sortvalue"] = 0;
                    catRowToAdd["IsVelnetoInstalled"] = 0;
                    catRowToAdd.Update();
                }

                workingCol = (IRowCollection)ifactory.GetBO("CategoryItemXRefCollection", true);
                String InstallMediaName = ModuleData.InstallMediaName;
                if (string.IsNullOrWhiteSpace(InstallMediaName)) 
                {
                    InstallMediaName = ModuleData.UIName;
                    _logger.LogErr("Border Module Creation Error (Manifest Integrity): Border modules should be installed with valid InstallMediaName and should match CDName in Borders.txt file.");
                }

                string filter = "(CategoryName='" + MODULE_BORDER_MEDIA + "') and (itemname='" + EscapeFilterValue(InstallMediaName) + "')";
                catRowsExist = workingCol.GetRows(true, filter);

                if (catRowsExist.Length <= 0)
                {
                    catRowToAdd = workingCol.AddRow();
                    catRowToAdd["CategoryName"] = MODULE_BORDER_MEDIA;
                    catRowToAdd["ItemName"] = InstallMediaName;
                    catRowToAdd.Update();
                }
            }
            catch (System.Exception e)
            {
                _logger.LogWarn("BorderModule: Could not denote border module media name for manifest. " + e.ToString());
            }
        }



        private void RemoveOfDenoteBorderModuleMedia(String moduleDataUIName, bool force)
        {
            List<string> items = null;
            try
            {
                if (!force)
                {
                    items = GetItemsThatExistOnSystemChunck();
                }

                if (force || (items != null && items.Count <= 0))
                {
                    IBOFactory ifactory = new BOFactory();
                    IRowCollection workingCol = null;

                    // Insert manifest item + CategoryItemXRefCollection
                    // entry for fastdata to be able to detect when this package is installed.
                    // These tables are sort of related to the categorization of the promotions.
                    workingCol = (IRowCollection)ifactory.GetBO("CategoryItemXRefCollection", true);
                    string filter = "(CategoryName='" + MODULE_BORDER_MEDIA + "') and (itemname='" + EscapeFilterValue(moduleDataUIName) + "')";
                    IRow[] catRowsExist = workingCol.GetRows(true, filter);

                    if (catRowsExist.Length > 0)
                    {
                        // This should remove the whole row not just the item in it because item name is the key field to the table.
                        workingCol.DeleteRow(0);
                    }
                }
            }
            catch (System.Exception e)
            {
                _logger.LogWarn("BorderModule: Could not remove notation of border module media name for manifest. " + e.ToString());
            }
        }

        #region Module Specific Helpers

        /// <summary>
        /// Method to get this module's specific config helper interface.
        /// </summary>
        public BorderModuleConfigHelper BorderModHelper
        {
            get
            {
                if (mHelper == null)
                {
                    mHelper = new BorderModuleConfigHelper(mModuleData.QualifiedFolderIAmIn);
                }
                return mHelper;
            }
        }


        /// <summary>
        /// Method to send config set command.
        /// </summary>
        /// <param name="configSetName">ConfigSet name</param>
        /// <param name="CommandID">Command to send</param>
        /// <returns>true on success</returns>
        private bool CfgSendCommand(string configSetName, string CommandID)
        {
            bool bRet = true;
            ConfigSetCommand command = new ConfigSetCommand(CommandID);
            Cfg.CfgMgr.SendConfigSetCommand(configSetName, command);

            switch (command.Result)
            {
                case ConfigSetCommandResult.NotImplemented:
                case ConfigSetCommandResult.Failure:
                    {
                        bRet = false;
                    } break;
            }
            if (!bRet)
            {
                _logger.LogWarn("CfgSendCommand failed: " + command.FailureMessage);
            }
            return bRet;
        }

        #endregion
    }
}
