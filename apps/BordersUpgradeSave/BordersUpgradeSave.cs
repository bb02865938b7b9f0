/*
 * Backs up border-related configuration rows to XML files in a fixed work directory, then copies a
 * blank database there and has LocalContentManager fill it. Main first reads category group
 * cross-reference rows for group BORDER and turns their category names into OR-joined equality
 * filters for CreateInfoList. If any of those categories have products, it saves product, price,
 * destination and virtual-product rows through CreateInfoListEx, using subquery filters. Main sets
 * the shared static logger before anything else, because the helpers' catch blocks log through it.
 * Each helper catches and logs its own errors, so one failed save does not stop the later ones.
 */
using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.SaveLoadSettings;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


namespace BordersUpgradeSave
{
    class BordersUpgradeSave
    {
        #region variables
        /// <summary>
        /// Shared by every method; only CallBackupData checks it for null before use, so Main must
        /// assign it first.
        /// </summary>
        static Velneto.RetailPlatform.Logging.LoggingHelper _log = null;

        /// <summary>
        /// The trailing backslash matters: the database destination is built by plain concatenation
        /// with BorderSaveDatabase, not Path.Combine.
        /// </summary>
        static readonly string BorderSaveDirectory = @"c:\temp\work\BorderSettings\";
        static readonly string BorderSaveDatabase = @"BorderSaveDatabase.mdb";
        /// <summary>
        /// Looked up in the folder that PathAccessor resolves for "{borders-root}" and copied to
        /// BorderSaveDatabase.
        /// </summary>
        static readonly string BlankDatabase = @"BlankGreetings.mdb";
        #endregion

        #region cat grp

        /// <summary>
        /// Get the category group rows that belong to the border group
        /// </summary>
        public static IRow[] GetCategoryForBorders()
        {
            // Stays null if the factory or the query throws, and Main then fails on Length and
            // skips the whole per-table block.
            Velneto.RetailPlatform.BusinessObjects.IRow[] retrieved = null;
            try
            {
                IBOFactory factory = new BOFactory();
                Velneto.RetailPlatform.BusinessObjects.IRowCollection catRowColl = (Velneto.RetailPlatform.BusinessObjects.IRowCollection)(factory.GetBO("CategoryGroupXrefCollection", true));
                string categoryBorder = "groupname = 'BORDER'";
                retrieved = catRowColl.GetRows(true, categoryBorder);
            }
            catch (System.Exception ex)
            {
                _log.LogEvent(EventSeverity.Error, "Border update GetCategoryGroupXRef error /r/n" + ex.Message);
            }

            return retrieved;
        }


        #endregion cat grp
        #region cat

        /// <summary>
        /// Get the category to product rows for the given categories
        /// </summary>
        public static IRow[] GetCategoryToProductXRef(string[] catList)
        {
            // Null on failure, as in GetCategoryForBorders.
            Velneto.RetailPlatform.BusinessObjects.IRow[] retrieved = null;
            try
            {
                IBOFactory factory = new BOFactory();
                Velneto.RetailPlatform.BusinessObjects.IRowCollection categoryGrpRowColl = (Velneto.RetailPlatform.BusinessObjects.IRowCollection)(factory.GetBO("CategoryToProductXrefCollection", true));

                // For {"A", "O'B"} this builds CategoryName = 'A' OR CategoryName = 'O''B'; quotes
                // are doubled and null entries become ''.
                string catClause = "CategoryName = ";
                for (int i = 0; i < catList.Length; i++)
                {
                    string categoryBorder = "'" + (catList[i] ?? string.Empty).Replace("'", "''") + "'";
                    catClause += categoryBorder;
                    if ((i + 1) < catList.Length)
                    {
                        catClause += " OR CategoryName = ";
                    }
                }
                retrieved = categoryGrpRowColl.GetRows(true, catClause);
            }
            catch (System.Exception ex)
            {
                _log.LogEvent(EventSeverity.Error, "GetCategory border upgrade error /r/n" + ex.Message);
            }
            return retrieved;
        }

        #endregion cat

        /// <summary>
        /// Save the Category and related info
        /// </summary>
        /// <param name="clauseString"></param>
        /// <param name="collectionName"></param>
        /// <param name="list"></param>
        public static void CreateInfoList(string clauseString, string collectionName, string[] list)
        {
            try
            {
                // Every save method creates the directory itself, so they can run in any order.
                if (!Directory.Exists(BorderSaveDirectory))
                {
                    System.IO.Directory.CreateDirectory(BorderSaveDirectory);
                }

                // clauseString is repeated before each value, so for "groupname = " and {"BORDER"}
                // the filter is groupname = 'BORDER'. Callers must include the operator and any
                // spacing in it.
                String whereClause = clauseString;
                for (int i = 0; i < list.Length; i++)
                {
                    whereClause += "'" + (list[i] ?? string.Empty).Replace("'", "''") + "'";
                    if ((i + 1) < list.Length)
                    {
                        whereClause += " OR " + clauseString;
                    }

                }

                // Name sets the output file, for example CategoryGroupXRef.xml in the save
                // directory, and the collection is Name plus "Collection". Only Collection and
                // Filter reach BackupBOData below.
                SettingType settingType = new SettingType();
                settingType.Name = collectionName;
                settingType.Collection = collectionName + "Collection";
                settingType.Filter = whereClause;
                settingType.ImportExportObj = "CfgImportExport";

                // Single-entry arrays hold one collection and its filter in the two lists
                // BackupBOData takes.
                string[] categoryFilters = { settingType.Collection };
                string[] categoryGrpFilters = { settingType.Filter };
                IBOFactory factory = new BOFactory();
                factory.BackupBOData(Path.Combine(BorderSaveDirectory, settingType.Name + ".xml"), categoryFilters, categoryGrpFilters);
            }
            catch (System.Exception ex)
            {
                // Errors are logged but not rethrown, so Main continues with the next table.
                _log.LogEvent(EventSeverity.Error, collectionName + " border upgrade error /r/n" + ex.Message);
            }
        }

        /// <summary>
        /// Save the Category and related info
        /// </summary>
        /// <param name="collectionName"></param>
        /// <param name="whereClause"></param>
        public static void CreateInfoListEx(string collectionName, string whereClause)
        {
            try
            {
                if (!Directory.Exists(BorderSaveDirectory))
                {
                    System.IO.Directory.CreateDirectory(BorderSaveDirectory);
                }

                SettingType settingType = new SettingType();
                settingType.Name = collectionName;
                settingType.Collection = collectionName + "Collection";
                settingType.Filter = whereClause;
                settingType.ImportExportObj = "CfgImportExport";

                string[] categoryBOFilters = { settingType.Collection };
                string[] categoryWhereFilters = { settingType.Filter };
                IBOFactory factory = new BOFactory();
                // Unlike CreateInfoList, the backup runs only when the factory returns an
                // IRowCollectionBase for the collection; otherwise nothing is written and nothing
                // is logged.
                IRowCollectionBase collectionBase = factory.GetBO(settingType.Collection, false) as IRowCollectionBase;
                if (collectionBase != null)
                {
                    factory.BackupBOData(Path.Combine(BorderSaveDirectory, settingType.Name + ".xml"), categoryBOFilters, categoryWhereFilters);
                }
            }
            catch (System.Exception ex)
            {
                _log.LogEvent(EventSeverity.Error, collectionName + " border upgrade error /r/n" + ex.Message);
            }
        }

        /// <summary>
        /// Main function called to backup the Border info
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        static void Main(string[] args)
        {
            // Must come first, because every helper's error path writes through _log.
            _log = new LoggingHelper("BordersUpgradeSave");
            IRow[] retrieved = null;
            try
            {
                retrieved = GetCategoryForBorders();

                string[] borderList = new string[] { "BORDER" };
                // If retrieved is null this throws, and control jumps to the catch at the end of
                // this block, skipping all table saves but not the database step.
                int totalProductsFound = retrieved.Length;
                if (totalProductsFound > 0)
                {
                    // Saves the group cross-reference rows themselves, filtered on the literal
                    // BORDER.
                    CreateInfoList("groupname = ", "CategoryGroupXRef", borderList);
                    string[] arrCatList = new string[totalProductsFound];
                    for (int i = 0; i < totalProductsFound; i++)
                    {
                        // Each group row supplies one category name, so arrCatList has one entry
                        // per retrieved row.
                        arrCatList[i] = retrieved[i]["categoryname"].ToString();
                    }

                    _log.LogInfo("Saving CategoryItemXRef where CategoryName = 'Module_Border_Media'");
                    // A single fixed category, independent of the border group rows.
                    CreateInfoList("CategoryName = ", "CategoryItemXref", new string[] { "Module_Border_Media" });

                    // The prefix has no trailing space, giving filters like CategoryName ='X'.
                    CreateInfoList("CategoryName =", "Category", arrCatList);

                    // These rows are used only for their count. The rows saved next come from the
                    // filter, not from this array.
                    retrieved = GetCategoryToProductXRef(arrCatList);
                    CreateInfoList("CategoryName = ", "CategoryToProductXref", arrCatList);

                    totalProductsFound = retrieved.Length;
                    if (totalProductsFound > 0)
                    {
                        // The product-level tables are filtered by subqueries over the same two
                        // cross-reference tables, not by the category list built above.
                        string whereClauseValue = "productidentifier in (select ProductIdentifier from categorytoproductxref where categoryname in (select categoryname from categorygroupxref where groupname='Border'))";
                        _log.LogInfo("Saving ProductInfo with whereClause: " + whereClauseValue);
                        CreateInfoListEx("ProductInfo", whereClauseValue);

                        // Price and PriceableItem share this filter on PriceableItemId.
                        whereClauseValue = "PriceableItemId in (select ProductIdentifier from categorytoproductxref where categoryname in (select categoryname from categorygroupxref where groupname='Border'))";
                        _log.LogInfo("Saving Price with whereClause: "+whereClauseValue);
                        CreateInfoListEx("Price", whereClauseValue);

                        whereClauseValue = "PriceableItemId in (select ProductIdentifier from categorytoproductxref where categoryname in (select categoryname from categorygroupxref where groupname='Border'))";
                        _log.LogInfo("Saving PriceableItem with whereClause: " + whereClauseValue);
                        CreateInfoListEx("PriceableItem", whereClauseValue);

                        whereClauseValue = "ProductId in (select ProductIdentifier from categorytoproductxref where categoryname in (select categoryname from categorygroupxref where groupname='Border'))";
                        _log.LogInfo("Saving ProductDestination with whereClause: " + whereClauseValue);
                        CreateInfoListEx("ProductDestination", whereClauseValue);

                        whereClauseValue = "VirtualProductIdentifier in (select ProductIdentifier from categorytoproductxref where categoryname in (select categoryname from categorygroupxref where groupname='Border'))";
                        _log.LogInfo("Saving VirtualToRepresentedProductXRef with whereClause: " + whereClauseValue);
                        CreateInfoListEx("VirtualToRepresentedProductXRef", whereClauseValue);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.LogEvent(EventSeverity.Error, "Upgrade Border error /r/n" + ex.Message);
            }

            try
            {
                // The database step runs whether or not the per-table saves succeeded, and only
                // when the blank database exists.
                string sourceFile = PathAccessor.Qualify("{borders-root}") + @"\" + BlankDatabase;
                if (File.Exists(sourceFile))
                {
                    // make sure we have blank greeting
                    string destFile = BorderSaveDirectory + BorderSaveDatabase;
                    if (!Directory.Exists(BorderSaveDirectory))
                    {
                        System.IO.Directory.CreateDirectory(BorderSaveDirectory);
                    }
                    // Overwrites any copy left by an earlier run.
                    File.Copy(sourceFile, destFile, true);
                    // Remove read-only attribute set by File.Copy
                    File.SetAttributes(destFile, FileAttributes.Normal);
                    // then backup the data into the temp database
                    Velneto.RetailPlatform.LocalContentManager.LocalContentManager localmanager = new Velneto.RetailPlatform.LocalContentManager.LocalContentManager();
                    // A separate try gives reflection failures their own log message; any other
                    // failure in this block is logged at the outer catch.
                    try
                    {
                        // Backup all the available data to destFile
                        CallBackupData(localmanager, destFile);
                    }
                    catch (System.Exception ex)
                    {
                        _log.LogEvent(EventSeverity.Error, "LocalContentManager reflection Error for BackupData /r/n" + ex.Message);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.LogEvent(EventSeverity.Error, "Upgrade Border Database error /r/n" + ex.Message);
            }

            // Finally this one 
            _log.LogInfo("Saving VirtualCreativeProperties ...");
            // Runs last, outside any try in Main; errors are caught inside CreateInfoListEx. The
            // null filter is passed unchanged to BackupBOData.
            CreateInfoListEx("VirtualCreativeProperties",null);

        }

        /// <summary>
        /// Calls BackupData on the manager through reflection. It prefers the overload that takes
        /// only a file name and falls back to (string, List&lt;string&gt;) with a null list. If
        /// neither public overload exists, nothing happens and nothing is logged.
        /// </summary>
        public static void CallBackupData(Velneto.RetailPlatform.LocalContentManager.LocalContentManager localmanager, string argument)
        {
            Type localmanagerType = localmanager.GetType();
            if (localmanagerType != null)
            {
                // Matches on the exact parameter types, so an overload with other parameters is
                // not picked up here.
                MethodInfo miRun = localmanagerType.GetMethod("BackupData", new Type[] {typeof(string)});
                if (miRun != null)
                {
                    if (_log != null)
                    {
                        _log.LogInfo("LocalContentManager reflection using BackupData(dbFileName) /r/n");
                    }
                    // Exceptions thrown by BackupData reach the caller wrapped in
                    // TargetInvocationException, and Main's catch logs only that wrapper's
                    // message.
                    miRun.Invoke(localmanager, new Object[] { argument});
                }
                else
                {
                    miRun = localmanagerType.GetMethod("BackupData", new Type[] { typeof(String), typeof(List<String>) });
                    if (miRun != null)
                    {
                        if (_log != null)
                        {
                            _log.LogInfo("LocalContentManager reflection using BackupData(dbFileName, null) /r/n");                      
                        }                        
                        // The list argument is passed as null, and the manager decides what that
                        // means.
                        miRun.Invoke(localmanager, new Object[] { argument, null});
                    }
                }
            }
        }
    }
}
