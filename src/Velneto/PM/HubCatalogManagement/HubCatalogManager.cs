/*
 * Moves the Hub catalog between a satellite and the Hub as XML files in one folder, and applies it
 * to or removes it from the Hub database. ExportData saves a manifest with a new sequence number,
 * then writes the IncomingProductMap read from the DPS server, the local BTC-tier
 * ProductDestination rows and the Price table, then config data. ImportData checks the manifest
 * and files, loads them into DataSets, and runs the IncomingProductMap, ProductDestination,
 * ServiceLevel, price and config steps in that order, each only after the earlier ones succeed.
 * PurgeData reverses an import, and GetOPMCandidates links Hub products to catalog rows through
 * the OutgoingProductMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.PM.AppObjects;

namespace Velneto.PM.HubCatalogManagement
{
    /// <summary>
    /// Implements the export/import functioality used for manaing the Hub Catalog.
    /// When a Satellite publishes it exports 3 files to the catalog folder
    ///     IncomingProductMap.xml - contains subset of the Apex IPM, where originator = 'Net2Retail' and contentType = '0'
    ///     ProductDestination.xml - contains subset of Satellite's ProductDestination, where tier contains 'BTC'
    ///     Price.xml - contains entier Price table
    ///         
    /// When the Hub imports it's Hub DB records that are not part of the Catalog are retained
    /// All records that are part of the Hub catalog are completely replaced
    /// </summary>
    public class HubCatalogManager
    {
        /// <summary>
        /// Most methods catch their exceptions, log them here and report failure through their
        /// return value instead of throwing.
        /// </summary>
        private static LoggingHelper _log = null;

        /// <summary>
        /// Names of the files inside the catalog folder. Export writes under these names and import
        /// looks for the same ones.
        /// </summary>
        static string CAT_PROD_DEST_FILE = "ProductDestination.xml";
        static string CAT_INCOMING_PROD_MAP_FILE = "IncomingProductMap.xml";
        static string CAT_PRICE_FILE = "Price.xml";

        /// <summary>
        /// Category under which UpdatePrices lists the Hub's priceable items and from which
        /// PurgeCategoryPriceableItemXref removes them.
        /// </summary>
        static string PGRP_HUB_NAME = "PGRP_HUB";   //Name of Hub Product Group.
        /// <summary>
        /// Stored as the originator of every imported IncomingProductMap row. It is also the
        /// destination used to select the Hub's ProductDestination, ServiceLevel,
        /// OutgoingProductMap and ProductProperty rows, so purges and lookups find catalog data by
        /// it.
        /// </summary>
        static string _HUB = "HUB";                   //Originator.

        /// <summary>
        /// Shared business-object factory; every table touched here is reached through a collection
        /// it returns by name.
        /// </summary>
        static IBOFactory mFactory = new BOFactory();              

        // The connection string templates take the host name as their only parameter.
        static string _defaultConnectStringTemplate = "Initial Catalog=DLX;Data Source={0};Integrated Security=SSPI";
        /// <summary>
        /// Picked by GetTable only when the host is the literal "local". Both templates put the
        /// host into Data Source and use Windows authentication.
        /// </summary>
        static string _defaultLocalConnectStringTemplate = "Initial Catalog=DLX;Data Source={0};Integrated Security=SSPI";

        public static string DEFAULT_OUTPUT_FOLDER = "C:\\Temp\\HubExport\\";

        /// <summary>
        /// Static ctor, initialize LoggingHelper.
        /// </summary>
        static HubCatalogManager()
        {
            // Runs before any static member is used, so _log is set before the first call can log.
            _log = new LoggingHelper("HubCatalogManager");
        }

        /// <summary>
        /// VersionSequenceNumber - returns the sequence number from the Catalog's manifest
        /// </summary>
        /// <remarks>
        /// </remarks>
        public static HcmErrorCode VersionSequenceNumber(string catPath, out string catVersionSeqNum)
        {
            // Success is assumed and replaced by the first check that fails. The out value stays
            // empty unless the manifest loads.
            HcmErrorCode retVal = HcmErrorCode.SUCCESS;
            catVersionSeqNum = "";
            try
            {
                if (Directory.Exists(catPath))
                {
                    CatalogManifest cm = new CatalogManifest(catPath);
                    // A manifest that fails to load is reported as a missing file, and one that
                    // loads without a sequence number is reported as bad data.
                    if (cm.Load())
                    {
                        catVersionSeqNum = cm.ManifestSequenceNumber;
                        if (string.IsNullOrEmpty(catVersionSeqNum))
                            retVal = HcmErrorCode.IMPORT_BAD_DATA;
                    }
                    else
                        retVal = HcmErrorCode.IMPORT_MISSING_FILE;
                }
                else
                    retVal = HcmErrorCode.IMPORT_FOLDER_NOT_FOUND;
            }
            catch (Exception ex)
            {
                // Exceptions turn into FAILURE, so callers get an error code rather than an
                // exception.
                _log.LogErr("VersionSequenceNumber: {0}", ex.Message);
                retVal = HcmErrorCode.FAILURE;
            }
            return retVal;
        }

        /// <summary>
        /// Import
        /// </summary>
        /// <remarks>
        /// When a Satellite publishes it exports 3 files to the catalog folder
        ///     IncomingProductMap.xml - contains subset of the Apex IPM, where originator = 'Net2Retail' and contentType = '0'
        ///     ProductDestination.xml - contains subset of Satellite's ProductDestination, where tier contains 'BTC'
        ///     Price.xml - contains entier Price table
        ///         
        /// When the Hub imports it's Hub DB records that are not part of the Catalog are retained
        /// All records that are part of the Hub catalog are completely replaced
        /// </remarks>
        public static HcmErrorCode ImportData(string outputPath)
        {
            // Starts as FAILURE, which is what a manifest that does not load returns.
            HcmErrorCode retVal = HcmErrorCode.FAILURE;

            try
            {
                // Check if output folder exists, if not return error
                if (Directory.Exists(outputPath))
                {
                    // Check if Catalog Manifest is there and get date/time from it
                    CatalogManifest cm = new CatalogManifest(outputPath);
                    // The manifest is checked before any catalog file, so a folder without a
                    // loadable manifest changes nothing in the database.
                    if (!cm.Load())
                    {
                        // CatalogManifest.Load will _log.LogErr any issue
                        return retVal;
                    }

                    // Kept until the end and stored as DateOfLastImport only if every step
                    // succeeds.
                    string catVersionSeqNum = cm.ManifestSequenceNumber;

                    // Check if expected files are there
                    // Load files into DataSets
                    // delete all records in DB pertaining to Catalog
                    // insert all records from DataSets

                    // Check for CAT_INCOMING_PROD_MAP_FILE
                    string filename = Path.Combine(outputPath, CAT_INCOMING_PROD_MAP_FILE);
                    // Both map files are required. All file checks run before anything is loaded
                    // or changed, so a missing file leaves the database untouched.
                    if (!File.Exists(filename))
                    {
                        _log.LogErr("ImportData: MISSING CATALOG FILE {0}", filename);
                        retVal = HcmErrorCode.IMPORT_MISSING_FILE;
                        return retVal;
                    }

                    string filenameProdDest = Path.Combine(outputPath, CAT_PROD_DEST_FILE);
                    if (!File.Exists(filenameProdDest))
                    {
                        _log.LogErr("ImportData: MISSING CATALOG FILE {0}", filenameProdDest);
                        retVal = HcmErrorCode.IMPORT_MISSING_FILE;
                        return retVal;
                    }

                    string filenamePrice = null;
                    // Price.xml is required only when the manifest says pricing is supported.
                    // Otherwise filenamePrice stays null and no price step runs.
                    if (cm.IsPricingSupported())
                    {
                        filenamePrice = Path.Combine(outputPath, CAT_PRICE_FILE);
                        if (!File.Exists(filenamePrice))
                        {
                            _log.LogErr("ImportData: MISSING CATALOG FILE {0}", filenamePrice);
                            retVal = HcmErrorCode.IMPORT_MISSING_FILE;
                            return retVal;
                        }
                    }

                    //Load CAT_INCOMING_PROD_MAP_FILE into catIpmData DataSet
                    DataSet catIpmData = ImportTable(filename);
                    // ImportTable returns null both for a missing file and for XML it cannot read.
                    // Either case ends the import here, still before the database is touched.
                    if (catIpmData == null)
                    {
                        _log.LogErr("ImportData: UNABLE TO LOAD CAT FILE {0}", filename);
                        retVal = HcmErrorCode.IMPORT_LOAD_DATA_FAILED;
                        return retVal;
                    }

                    //Load CAT_PROD_DEST_FILE into catProdDestData DataSet
                    DataSet catProdDestData = ImportTable(filenameProdDest);
                    if (catProdDestData == null)
                    {
                        _log.LogErr("ImportData: UNABLE TO LOAD CAT FILE {0}", filenameProdDest);
                        retVal = HcmErrorCode.IMPORT_LOAD_DATA_FAILED;
                        return retVal;
                    }

                    //Load CAT_PRICE_FILE into catPriceData DataSet
                    DataSet catPriceData = null;        // it's OK if there is no Price (pics pass thru)
                    // A null price DataSet means the catalog carries no prices, and the Hub's
                    // price tables are then left as they are.
                    if (filenamePrice != null)
                    {
                        catPriceData = ImportTable(filenamePrice);
                        if (catPriceData == null)
                        {
                            _log.LogErr("ImportData: UNABLE TO LOAD CAT FILE {0}", filenamePrice);
                            retVal = HcmErrorCode.IMPORT_LOAD_DATA_FAILED;
                            return retVal;
                        }
                    }

                    // insert catIpmData (incoming from a Satellite, now served on Hub)
                    retVal = ImportIncomingProductMap(catIpmData);

                    // insert/update catPdData (incoming from a Satellite, now served on Hub)
                    // and remove records for Products
                    if (retVal == HcmErrorCode.SUCCESS)
                    {
                        // Reads the catalog map DataSet, not the database, to decide for each HUB
                        // ProductDestination row whether it is installed and buyable.
                        retVal = UpdateProductDestinationTable(catIpmData, catProdDestData);
                    }

                    // update ServiceLevelTable
                    if (retVal == HcmErrorCode.SUCCESS)
                    {
                        // Uses the same catalog map DataSet. This step only ever switches the HUB
                        // finishes on.
                        retVal = UpdateServiceLevelTable(catIpmData);
                    }

                    // insert catPriceData (incoming from a Satellite, now served on Hub)
                    // and remove records for Products
                    if (retVal == HcmErrorCode.SUCCESS && catPriceData != null)
                    {
                        // Must follow the ProductDestination update, because UpdatePrices picks
                        // Hub products by IsVelnetoInstalled = 1, which that step has just set or
                        // cleared.
                        retVal = UpdatePrices(catPriceData, catProdDestData);
                    }

                    if (retVal == HcmErrorCode.SUCCESS) //Import ConfigData table
                    {
                        // ConfigDataManager is given the catalog folder and its Load is called.
                        // Its result is not checked, so it does not change retVal.
                        ConfigDataManager cfgMgr = new ConfigDataManager(outputPath);
                        cfgMgr.Load();
                    }

                    // if if we got this far, all should be well
                    if (retVal == HcmErrorCode.SUCCESS)
                    {
                        // record the catalog version that was imported
                        HubSettings.Instance.DateOfLastImport = catVersionSeqNum;
                        // Appends an IMPORT line to PlatformVer.txt when that file exists.
                        UpdatePlatformVer("IMPORT");
                    }
                }
                else
                {
                    // A missing catalog folder is reported without reading a manifest or touching
                    // the database.
                    retVal = HcmErrorCode.IMPORT_FOLDER_NOT_FOUND;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ImportData: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// ImportTable loads an xml catalog file into a DataSet
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static DataSet ImportTable(string tableFileName)
        {
            DataSet retVal = null;

            try
            {
                // A missing file yields null without an exception. ReadXml also reads the schema
                // that export wrote with XmlWriteMode.WriteSchema, so the columns come back typed
                // for the later Field<T> reads.
                if (File.Exists(tableFileName))
                {
                    retVal = new DataSet();
                    retVal.ReadXml(tableFileName);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ImportTable: {0}", ex.Message);
                // A partly read DataSet is dropped, so callers see either null or a fully read
                // set.
                retVal = null;
            }
            return retVal;
        }

        /// <summary>
        /// ImportIncomingProductMap imports the catalog's IncomingProductMap.xml as IncomingProductMap records with originator HUB.
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static HcmErrorCode ImportIncomingProductMap(DataSet data)
        {
            // Only a DataSet with at least one table turns this into SUCCESS.
            HcmErrorCode retVal = HcmErrorCode.IMPORT_UPDATE_DB_FAILED;

            try
            {
                // delete all records pertaining to Catalog
                PurgeIncomingProductMapRecords();

                // insert all records from DataSets
                IRowCollection ipmCol = mFactory.GetBO("IncomingProductMapCollection") as IRowCollection;
                // The purge above has already removed every HUB IncomingProductMap row. A catalog
                // DataSet without tables therefore leaves the Hub with none and returns
                // IMPORT_UPDATE_DB_FAILED.
                if (data.Tables.Count > 0)
                {
                    // Older catalogs lack the available column, and for them the new rows'
                    // available field is not set here.
                    bool containsAvailable = data.Tables[0].Columns.Contains("available");
                    foreach (DataRow record in data.Tables[0].Rows)
                    {
                        IRow ipmRow = ipmCol.AddRow();
                        ipmRow["externalProductName"] = record["externalProductName"];
                        // Every imported row is stamped with originator HUB, whatever the file
                        // says; purges and lookups later find catalog rows by this value.
                        ipmRow["originator"] = _HUB;
                        ipmRow["productIdentifier"] = record["productIdentifier"];
                        ipmRow["contentType"] = record["contentType"];
                        ipmRow["enabled"] = record["enabled"];
                        ipmRow["serviceLevel"] = record["serviceLevel"];
                        ipmRow["mediasurface"] = record["mediasurface"];
                        ipmRow["hasBorder"] = record["hasBorder"];
                        if (containsAvailable)
                            ipmRow["available"] = record["available"];
                        ipmRow.Update();
                    }
                    retVal = HcmErrorCode.SUCCESS;
                }
                else
                    _log.LogErr("ImportIncomingProductMap: Empty DataSet");
            }
            catch (Exception ex)
            {
                _log.LogErr("ImportIncomingProductMap: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// UpdateServiceLevelTable - if any enabled product supports matte then turn on matte for finish level Satin.
        /// </summary>
        /// <remarks>
        /// This is currently how we support adding Matte to ServiceLevel.
        /// </remarks>
        private static HcmErrorCode UpdateServiceLevelTable(DataSet data)
        {
            // Only a run that reaches the end without an exception returns SUCCESS.
            HcmErrorCode retVal = HcmErrorCode.IMPORT_UPDATE_DB_FAILED;

            try
            {
                // if any enabled product supports matte then turn on matte surface available

                int cnt = 0;

                // if the "available" column is missing assume no LFPs in this inventory
                if (data.Tables[0].Columns.Contains("available"))
                {
                    // With the available column, a row counts only if it is enabled, available and
                    // has mediasurface 1; without the column, enabled and mediasurface 1 are
                    // enough. Example: the rows (enabled, available, surface) = (true, false, 1)
                    // and (true, true, 2) give cnt 0, while the first row without an available
                    // column gives cnt 1.
                    var recs = (from record in data.Tables[0].AsEnumerable()
                                where record.Field<bool>("enabled") == true
                                   && record.Field<bool>("available") == true
                                   && record.Field<int>("mediasurface") == 1
                                select record).ToList();
                    if (recs != null)
                        cnt = recs.Count;
                }
                else
                {
                    var recs = (from record in data.Tables[0].AsEnumerable()
                                where record.Field<bool>("enabled") == true
                                   && record.Field<int>("mediasurface") == 1
                                select record).ToList();
                    if (recs != null)
                        cnt = recs.Count;
                }

                // With no qualifying row nothing changes; the finishes are switched off only by
                // PurgeServiceLevelTable, never here.
                if (cnt > 0)
                {
                    IRowCollection serviceLevelCol = mFactory.GetBO("ServiceLevelCollection") as IRowCollection;
                    IRow[] rows = serviceLevelCol.GetRows(true, String.Format("destination = '{0}'", _HUB));
                    foreach (IRow row in rows)
                    {
                        // The chained assignment sets both SatinFinish and MatteFinish to true on
                        // every HUB service level row.
                        row["MatteFinish"] = row["SatinFinish"] = true;
                        row.Update();
                    }
                }

                // Also SUCCESS when cnt is 0.
                retVal = HcmErrorCode.SUCCESS;
            }
            catch (Exception ex)
            {
                _log.LogErr("UpdateServiceLevelTable: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// UpdateProductDestinationTable updates the Hub's ProductDestination records from the catalog's ProductDestination.xml.
        /// For each Hub product the OutgoingProductMap candidates are looked up in the catalog's IncomingProductMap
        /// to decide whether the product is installed and purchasable on the Hub.
        /// NOTE: We are turning the HUB widget on/off via this update.
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static HcmErrorCode UpdateProductDestinationTable(DataSet catIpmData, DataSet catProdDestData)
        {
            HcmErrorCode retVal = HcmErrorCode.IMPORT_UPDATE_DB_FAILED;

            try
            {
                // Read once per import. It only matters for products whose Hub ID differs from the
                // mapped ID (see okToBuySpoke2).
                bool autoEnableNewProducts = HubSettings.Instance.AutoEnableNewHubProducts;

                bool hasAvailableIpmColumn = catIpmData.Tables[0].Columns.Contains("available");
                // Without the available column, a candidate counts as on a spoke when it is merely
                // enabled, which is what the warning reports.
                if (!hasAvailableIpmColumn)
                    _log.LogWarn("The Hub Catalog's Incoming Product Map is an old format which does not have an \"available\" column so some Spoke products will be avaialle when they should not be.");

                // Used only for the summary log line at the end.
                List<string> productsAdded = new List<string>();
                List<string> productsRemoved = new List<string>();

                IRowCollection pdCol = mFactory.GetBO("ProductDestinationCollection") as IRowCollection;
                // Every HUB ProductDestination row is visited, whether or not the catalog mentions
                // it, and rows the catalog does not support end up switched off.
                IRow[] rows = pdCol.GetRows(true, String.Format("destination = '{0}'", _HUB));
                foreach (IRow pdRow in rows)
                {
                    string pdProdId = (string)pdRow["ProductId"];
                    string opmProdId;
                    // isEnabled holds the row's current IsVelnetoInstalled value. The branches
                    // below use it to tell newly added products from removed ones.
                    bool isEnabled = (bool)pdRow["IsVelnetoInstalled"];
                    bool isVelnetoPrevInstalled = false;
                    bool isVelnetoInstalled = false;
                    bool isVelnetoBtcCapable = false;

                    // opmProdId is the ID to look for in the catalog's ProductDestination. It is
                    // the product's own ID, or the mapped parent ID when the OutgoingProductMap
                    // gives the candidates one level down (see GetOPMCandidates).
                    List<string> opmCandidateIds = GetOPMCandidates(pdProdId, out opmProdId);
                    if (opmCandidateIds.Count > 0)
                    {
                        foreach (string candidate in opmCandidateIds)
                        {
                            bool prodOnSpoke = false;

                            if (hasAvailableIpmColumn)
                                prodOnSpoke = (from record in catIpmData.Tables[0].AsEnumerable()
                                              where record.Field<string>("externalProductName") == candidate
                                                 && record.Field<bool>("enabled") == true
                                                 && record.Field<bool>("available") == true
                                              select record).ToList().Count > 0;
                            else
                                prodOnSpoke = (from record in catIpmData.Tables[0].AsEnumerable()
                                              where record.Field<string>("externalProductName") == candidate
                                                 && record.Field<bool>("enabled") == true
                                              select record).ToList().Count > 0;

                            // One matching candidate is enough. The loop stops at the first
                            // candidate found enabled in the catalog map, and also available when
                            // that column exists.
                            if (prodOnSpoke) {
                                isVelnetoBtcCapable = true;
                                break;      // a LFP is BTC capable if ANY of it's parts are !!
                            }
                        }
                    }
                    // A product with no candidates, or with none found in the catalog map, falls
                    // to the else branch and is switched off completely.
                    if (isVelnetoBtcCapable)
                    {
                        // Installed means the catalog's ProductDestination has a TierBTC row for
                        // opmProdId with IsBTCEnabled true. When the IDs differ, the Hub's own ID
                        // is checked the same way.
                        isVelnetoInstalled = FoundInSet(catProdDestData, opmProdId);
                        if (pdProdId != opmProdId)
                            isVelnetoPrevInstalled = FoundInSet(catProdDestData, pdProdId); // may be more than one version in DB

                        // Make OK to buy for product if required
                        bool okToBuySpoke1 = isVelnetoBtcCapable && isVelnetoInstalled;
                        // okToBuySpoke2 is false only when auto-enable is on, the IDs differ and
                        // the Hub's own ID is not BTC-enabled in the catalog. Example: pdProdId A
                        // maps to parent B, auto-enable is on, and the catalog enables B but not
                        // A; A is then installed but stays unbuyable.
                        bool okToBuySpoke2 = (autoEnableNewProducts && pdProdId != opmProdId) ? isVelnetoPrevInstalled : true;

                        // if product is on spoke's widget we install it on the Hub, buy depends on the spoke(s)
                        if (okToBuySpoke1)
                        {
                            // Only rows not yet installed change here. An already installed row
                            // keeps whatever isenabled and isBTCEnabled values it had.
                            if (!isEnabled)
                            {
                                pdRow["IsVelnetoInstalled"] = true;
                                // The chained assignment gives isBTCEnabled and isenabled the same
                                // value.
                                pdRow["isenabled"] = pdRow["isBTCEnabled"] = okToBuySpoke2;
                                productsAdded.Add(pdProdId);
                            }
                        }
                        else if (isEnabled)    // turn off Hub's buy if not enabled on Spoke
                        {                     
                            // The product is installed on the Hub but no longer installed in the
                            // catalog, so all three flags go off and it is logged as removed.
                            pdRow["isenabled"] = pdRow["isBTCEnabled"] = pdRow["IsVelnetoInstalled"] = false;
                            productsRemoved.Add(pdProdId);
                        }
                        else
                        {
                            // The product is installed neither in the catalog nor on the Hub: the
                            // buy flags are forced off and IsVelnetoInstalled stays false.
                            pdRow["isenabled"] = pdRow["isBTCEnabled"] = false;
                        }
                    }
                    else    // Hub has product enabled that is no longer in OPM on spokes so turn off buy
                    {       
                        // Logged as removed only if it was installed; the flags are cleared either
                        // way.
                        if (isEnabled)
                            productsRemoved.Add(pdProdId);
                        pdRow["isenabled"] = pdRow["isBTCEnabled"] = pdRow["IsVelnetoInstalled"] = false;
                    }
                    // Every visited row is written back, whether or not it changed.
                    pdRow.Update();
                }

                // SUCCESS is set only after all rows have been processed; an exception leaves
                // IMPORT_UPDATE_DB_FAILED.
                retVal = HcmErrorCode.SUCCESS;

                // {0} is the newline, so the added and removed IDs appear as comma-separated lists
                // on their own lines.
                _log.LogInfo("UpdateProductDestinationTable:{0}{0}Products Added:{1}{0}{0}Products Removed:{2}",
                    Environment.NewLine,
                    string.Join(",", productsAdded),
                    string.Join(",", productsRemoved)
                    );
            }
            catch (Exception ex)
            {
                _log.LogErr("UpdateProductDestinationTable: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// UpdatePrices imports the catalog's Price.xml into the Hub's Price table.
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static HcmErrorCode UpdatePrices(DataSet catPriceData, DataSet catProductDestData)
        {
            // Stays IMPORT_UPDATE_DB_FAILED unless the loop over all priceable items finishes
            // without an exception.
            HcmErrorCode retVal = HcmErrorCode.IMPORT_UPDATE_DB_FAILED;

            // Collects one line per priceable item whose prices were copied. It is logged after
            // the try, even when an exception cut the loop short.
            StringBuilder status = new StringBuilder();
            int updateCount = 0;
            try
            {
                // delete all records pertaining to Hub menu so we are not left with stale prices
                PurgeCategoryPriceableItemXref();

                // gather the set of price related productIds
                Dictionary<string, string> priceableItemIds = new Dictionary<string, string>();

                IRowCollection pdCol = mFactory.GetBO("ProductDestinationCollection") as IRowCollection;
                // Only Hub products that the ProductDestination step left installed get prices,
                // which is why this step runs after that one.
                IRow[] rows = pdCol.GetRows(true, String.Format("destination = '{0}' and IsVelnetoInstalled = 1", _HUB));

                IRowCollection propsCol = mFactory.GetBO("ProductPropertyCollection") as IRowCollection;

                foreach (IRow row in rows)
                {
                    string productId = (string)row["ProductId"];
                    string priceableItem = (string)row["PriceableItemId"];
                    // Each priceable item is kept once, mapped to the first product seen with it,
                    // and its price lookup uses that product's catalog rows.
                    if (priceableItem != null && !priceableItemIds.ContainsKey(priceableItem))
                    {
                        priceableItemIds.Add(priceableItem, productId);
                    }

                    // Special for calendars: add additional page product
                    IRow[] propRows = propsCol.GetRows(true, String.Format("destination = '{0}' and ProductIdentifier = '{1}' and propertyName = 'AdditionalPageProductIdentifier'", _HUB, productId));
                    // A product with an AdditionalPageProductIdentifier property also brings in
                    // the priceable item of that extra-page product. That item is found by its own
                    // HUB ProductDestination row, whether or not it is installed.
                    if (propRows.Count() > 0)
                    {
                        string duenId = (string)propRows[0]["propertyValue"];
                        rows = pdCol.GetRows(true, String.Format("destination = '{0}' and ProductId = '{1}'", _HUB, duenId));
                        if (rows.Count() > 0)
                        {
                            string duenPriceableItem = (string)rows[0]["PriceableItemId"];
                            if (duenPriceableItem != null && !priceableItemIds.ContainsKey(duenPriceableItem))
                            {
                                priceableItemIds.Add(duenPriceableItem, duenId);
                            }
                        }
                    }
                }

                //foreach PriceableItemId 
                foreach (string priceableItemId in priceableItemIds.Keys)
                {
                    // prodId is the product the item was first collected from. Its TierBTC row in
                    // the catalog's ProductDestination gives the catalog's own PriceableItemId,
                    // which can differ from the Hub's.
                    string prodId = priceableItemIds[priceableItemId];

                    //Get the Matrix Id

                    var query = from record in catProductDestData.Tables[0].AsEnumerable()
                                where record.Field<string>("ProductID") == prodId
                                    && record.Field<string>("tier") == "TierBTC"     // there can be more than one record
                                select record;      

                    var records = query.ToList();
                    // Items whose product has no TierBTC row in the catalog get neither prices nor
                    // a PGRP_HUB entry.
                    if (records.Count() > 0)
                    {
                        // Only the first TierBTC record is used when there are several.
                        string catPriceableItem = records[0].Field<string>("PriceableItemId");

                        //Get the Price records for the catalog's PriceableItemId

                        var priceQuery = from record in catPriceData.Tables[0].AsEnumerable()
                                         where record.Field<string>("PriceableItemId") == catPriceableItem
                                         select record;

                        var priceRecords = priceQuery.ToList();
                        if (priceRecords != null)
                        {
                            // With catalog pricing off, the Hub's existing Price rows are left
                            // alone, but the item is still added to the price group below.
                            if (HubSettings.Instance.UseCatalogPricing)
                            {
                                //if more than one record in Price xml replace everything in Apex
                                if (priceRecords.Count > 1 || (priceRecords.Count == 1 && priceRecords[0].Field<decimal>("SolePriceInMoolah") > 0))
                                {
                                    // A single record whose SolePriceInMoolah is 0 is not copied,
                                    // while several records (price bands) are copied as they are.
                                    // The status line is Hub item, catalog item, then either the
                                    // band count (for example "3 bands") or the single sole price
                                    // followed by "moolah".
                                    status.Append(String.Format("{1},{2},{3}{0}", Environment.NewLine, priceableItemId, catPriceableItem, priceRecords.Count > 1 ? priceRecords.Count + " bands" : priceRecords[0].Field<decimal>("solepriceinmoolah") + " moolah"));
                                    IRowCollection priceCol = mFactory.GetBO("PriceCollection") as IRowCollection;

                                    // there may be status for this oroduct on Hub thru testing, clear data
                                    IRow[] existingRecords = priceCol.GetRows(true, String.Format("PriceableItemId = '{0}'", priceableItemId));
                                    // Every existing Price row for the Hub's priceable item is
                                    // deleted before the catalog rows are added, so the Hub ends
                                    // with exactly the catalog's records.
                                    foreach (IRow existingRecord in existingRecords)
                                        priceCol.DeleteRow(existingRecord);

                                    //for each record in Xml add to Hub Price table
                                    foreach (var record in priceRecords)
                                    {
                                        IRow newPriceRow = priceCol.AddRow();
                                        // Rows are stored under the Hub's priceable item ID, not
                                        // the catalog's, and all five price columns are copied.
                                        newPriceRow["PriceableItemId"] = priceableItemId;
                                        newPriceRow["IsVelnetoInstalled"] = true;
                                        newPriceRow["minqty"] = record.Field<int>("minqty");
                                        newPriceRow["bandpriceinunits"] = record.Field<decimal>("bandpriceinunits");
                                        newPriceRow["solepriceinunits"] = record.Field<decimal>("solepriceinunits");
                                        newPriceRow["bandpriceinmoolah"] = record.Field<decimal>("bandpriceinmoolah");
                                        newPriceRow["solepriceinmoolah"] = record.Field<decimal>("solepriceinmoolah");
                                        newPriceRow.Update();
                                        // Counts rows, not items; any nonzero count triggers the
                                        // price calculator refresh.
                                        updateCount++;
                                    }

                                }
                            }

                            // Make sure this priceable item ID is in the price group
                            IRowCollection catPriceCol = mFactory.GetBO("CategoryPriceableItemXrefCollection") as IRowCollection;
                            // A cross-reference row is added for every item that reaches this
                            // point. The purge at the start of the method clears the old ones, and
                            // the dictionary keys keep the items unique.
                            IRow catPriceRow = catPriceCol.AddRow();
                            catPriceRow["CategoryName"] = PGRP_HUB_NAME;
                            catPriceRow["PriceableItemId"] = priceableItemId;
                            catPriceRow.Update();
                        }
                    }

                }

                retVal = HcmErrorCode.SUCCESS;

                //Refresh Price Calculator with new prices
                if (updateCount > 0)
                {
                    _log.LogInfo(String.Format("Update Prices: {0} Price records updated. Now call PricingCalculator.Refresh()", updateCount));
                    try
                    {
                        // A refresh failure is logged but does not change the SUCCESS already set.
                        var pc = new PricingCalculator();
                        pc.Refresh();
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("UpdatePrices: PricingCalculator.Refresh() failed: {0}", ex.Message);
                    }
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("UpdatePrices: {0}", ex.Message);
            }

            if (status != null && status.Length > 0)
            {
                // The per-item summary is written once, after all items have been handled.
                _log.LogInfo(String.Format("Update Prices:{0}{1}", Environment.NewLine, status.ToString()));
            }

            return retVal;
        }

        /// <summary>
        /// FoundInSet - simply returns true if id is in the given DataSet.
        /// </summary>
        private static bool FoundInSet(DataSet myset, string id) {
            // ProductId, the TierBTC tier and IsBTCEnabled true must all match. A row in another
            // tier, or with buying off, does not count.
            var query = from record in myset.Tables[0].AsEnumerable()
                        where record.Field<string>("ProductId") == id
                        && record.Field<string>("tier") == "TierBTC"
                        && record.Field<bool>("IsBTCEnabled") == true
                        select record;
            bool retVal = query.ToList().Count > 0;
            return retVal;
        }

        /// <summary>
        /// ExportData writes the catalog xml files to outputPath
        /// </summary>
        /// <remarks>
        /// </remarks>
        public static HcmErrorCode ExportData(string outputPath)
        {
            // Stays FAILURE when the manifest cannot be saved or an exception occurs.
            HcmErrorCode retVal = HcmErrorCode.FAILURE;

            try
            {
                // create outputPath if it does not exist
                if (!Directory.Exists(outputPath))
                    Directory.CreateDirectory(outputPath);

                CatalogManifest cm = new CatalogManifest(outputPath);
                // A new sequence number is created and the manifest saved before any table file is
                // written, so a failed save returns FAILURE with no table files written.
                cm.CreateNewManifestSequenceNumber();
                if (!cm.Save())
                {
                    // CatalogManifest.Save will _log.LogErr any issue
                    return retVal;
                }

                // The IncomingProductMap comes from the DPS server, not the local database,
                // filtered to one originator and contentType 0. Each later file is written only if
                // the previous one succeeded.
                retVal = ExportApexTable("IncomingProductMap", "WHERE originator = 'Net2Retail' AND contentType=0", Path.Combine(outputPath, CAT_INCOMING_PROD_MAP_FILE));
                if (retVal == HcmErrorCode.SUCCESS)
                {
                    // Only ProductDestination rows whose tier contains BTC are exported;
                    // ImportData later looks for tier TierBTC among them.
                    retVal = ExportLocalTable("ProductDestination", "WHERE tier LIKE '%BTC%'", Path.Combine(outputPath, CAT_PROD_DEST_FILE));
                }
                if (retVal == HcmErrorCode.SUCCESS)
                {
                    // The whole Price table is exported. An empty table makes ExportLocalTable
                    // fail and ends the export here.
                    retVal = ExportLocalTable("Price", "", Path.Combine(outputPath, CAT_PRICE_FILE));
                }

                // if we got this far, all should be well
                if (retVal == HcmErrorCode.SUCCESS)
                {
                    ConfigDataManager cfgMgr = new ConfigDataManager(outputPath);
                    // ConfigDataManager.Save is given the same folder, and its result is not
                    // checked.
                    cfgMgr.Save();
                }

                // if we got this far, all should be well
                if (retVal == HcmErrorCode.SUCCESS)
                {
                    // DateOfLastExport holds the sequence number of the manifest just saved, the
                    // same value ImportData records as DateOfLastImport on the Hub.
                    HubSettings.Instance.DateOfLastExport = cm.ManifestSequenceNumber;
                    UpdatePlatformVer("EXPORT");
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ExportData: {0}", ex.Message);
                retVal = HcmErrorCode.FAILURE;
            }
            return retVal;
        }

        /// <summary>
        /// ExportEnablers copies EnablerList.xml to outputPath
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static HcmErrorCode ExportEnablers(string outputPath)
        {
            HcmErrorCode retVal = HcmErrorCode.FAILURE;
            try
            {
                String enablerListPath = PathAccessor.Qualify("{config}\\Settings\\EnablerList.xml");
                // FAILURE also when EnablerList.xml does not exist; an existing copy in the output
                // folder is overwritten.
                if (File.Exists(enablerListPath))
                {
                    File.Copy(enablerListPath, Path.Combine(outputPath, "EnablerList.xml"), true);
                    retVal = HcmErrorCode.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ExportEnablers: {0}", ex.Message);
                retVal = HcmErrorCode.FAILURE;
            }
            return retVal;
        }

        /// <summary>
        /// ExportLocalTable
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static HcmErrorCode ExportLocalTable(string tableName, string whereClause, string outFileName)
        {
            HcmErrorCode retVal = HcmErrorCode.FAILURE;
            try
            {
                // Reads from the SQL server named after this machine. GetTable returns an empty
                // DataSet on error, so a query failure and an empty table both end as FAILURE.
                DataSet table = GetTable(Dns.GetHostName(), tableName, whereClause);
                if (table != null && table.Tables.Count > 0 && table.Tables[0].Rows.Count > 0)
                {
                    // WriteSchema puts the schema into the file, and ImportTable relies on it to
                    // read typed columns.
                    table.WriteXml(outFileName, XmlWriteMode.WriteSchema);
                    retVal = HcmErrorCode.SUCCESS;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ExportLocalTable: {0}", ex.Message);
                retVal = HcmErrorCode.FAILURE;
            }

            return retVal;
        }

        /// <summary>
        /// ExportApexTable from the Satellite's Apex server
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static HcmErrorCode ExportApexTable(string tableName, string whereClause, string outFileName)
        {
            HcmErrorCode retVal = HcmErrorCode.FAILURE;
            try
            {
                // The checks run in order, each with its own code: not a satellite gives
                // NOT_SATELLITE, no DPS name gives NOT_SATELLITE_TO_APEX, no ping answer gives
                // CANT_CONNECT_TO_APEX, and an empty result gives NO_N2R_CATALOG_AT_APEX.
                if (MultiheadHelper.IsSatellite)
                {
                    string hub = MultiheadHelper.DPSName;
                    if (!string.IsNullOrWhiteSpace(hub))
                    {
                        Pinger p = new Pinger(hub);
                        if (p.PingServer())
                        {
                            DataSet table = GetTable(hub, tableName, whereClause);
                            if (table != null && table.Tables.Count > 0 && table.Tables[0].Rows.Count > 0)
                            {
                                table.WriteXml(outFileName, XmlWriteMode.WriteSchema);
                                retVal = HcmErrorCode.SUCCESS;
                            }
                            else
                            {
                                retVal = HcmErrorCode.NO_N2R_CATALOG_AT_APEX;
                            }
                        }
                        else
                        {
                            retVal = HcmErrorCode.CANT_CONNECT_TO_APEX;
                        }
                    }
                    else
                    {
                        retVal = HcmErrorCode.NOT_SATELLITE_TO_APEX;
                    }
                }
                else
                {
                    retVal = HcmErrorCode.NOT_SATELLITE;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("ExportApexTable: {0}", ex.Message);
                retVal = HcmErrorCode.FAILURE;
            }

            // Every outcome other than success, including an exception, is logged with both its
            // numeric and its named code.
            if (retVal != HcmErrorCode.SUCCESS)
                _log.LogErr("ExportApexTable: error code: {0} {1}", (int)retVal, retVal);

            return retVal;
        }

        /// <summary>
        /// GetTable
        ///     -> We need a separate connection to get at Apex server table values
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static DataSet GetTable(string host, string tableName, string wherePhrase)
        {
            // Starts as an empty DataSet and is returned as such when the connection or query
            // fails, so callers test for rows rather than for null.
            DataSet retVal = new DataSet();

            try
            {
                // Only the literal host "local" selects the local template; a machine name, such
                // as the one ExportLocalTable passes, uses the default template.
                string connStr = (host == "local") ? _defaultLocalConnectStringTemplate : _defaultConnectStringTemplate;

                // build a SELECT command that returns the selected table
                using (SqlConnection connection = new SqlConnection(String.Format(connStr, host)))
                using (SqlCommand command = new SqlCommand(String.Format("SELECT * FROM [{0}]{1}", tableName, wherePhrase), connection))
                using (SqlDataAdapter adapter = new SqlDataAdapter())
                {
                    adapter.SelectCommand = command;
                    // Fill opens and closes the connection itself, and names the loaded table
                    // after tableName.
                    adapter.Fill(retVal, tableName);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("GetTable: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// This is used to purge the Hub Catalog records from the DB. 
        /// </summary>
        /// <remarks>
        /// </remarks>
        public static HcmErrorCode PurgeData()
        {
            HcmErrorCode retVal = HcmErrorCode.FAILURE;

            try
            {
                // Each purge catches and logs its own exceptions, so a failing step does not stop
                // the ones after it and the result is still SUCCESS.
                PurgeIncomingProductMapRecords();
                PurgeProductDestRecords();
                PurgeServiceLevelTable();
                PurgeCategoryPriceableItemXref();
                PurgePrices();
                // The recorded import sequence number is cleared to an empty string.
                HubSettings.Instance.DateOfLastImport = "";
                UpdatePlatformVer("PURGE");

                retVal = HcmErrorCode.SUCCESS;
            }
            catch (Exception ex)
            {
                _log.LogErr("PurgeData: {0}", ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Delete the records from production that are related to the Hub Catalog
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static void PurgeIncomingProductMapRecords()
        {
            try
            {
                IRowCollection ipmCol = mFactory.GetBO("IncomingProductMapCollection") as IRowCollection;
                // Removes every IncomingProductMap row with originator HUB, which covers every row
                // ImportIncomingProductMap wrote; rows from other originators stay.
                IRow[] ipmArray = ipmCol.GetRows(true, String.Format("Originator = '{0}'", _HUB));
                foreach (IRow row in ipmArray)
                {
                    ipmCol.DeleteRow(row);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("PurgeIncomingProductMapRecords: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Disable all records from production that are related to the Hub Catalog
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static bool PurgeProductDestRecords() 
        {
            bool retVal = false;

            try
            {
                IRowCollection pdCol = mFactory.GetBO("ProductDestinationCollection") as IRowCollection;
                // HUB rows are switched off, not deleted, so a later import can turn them back on.
                IRow[] rows = pdCol.GetRows(true, String.Format("destination = '{0}'", _HUB));
                foreach (IRow row in rows)
                {
                    row["isenabled"] = false;
                    row["isBTCEnabled"] = false;
                    row["IsVelnetoInstalled"] = false;
                    row.Update();
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("PurgeProductDestRecords: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// ServiceLevel turn off Matte option if it was on for the Catalog.
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static bool PurgeServiceLevelTable()
        {
            bool retVal = false;

            try
            {
                IRowCollection serviceLevelCol = mFactory.GetBO("ServiceLevelCollection") as IRowCollection;
                IRow[] rows = serviceLevelCol.GetRows(true, String.Format("destination = '{0}'", _HUB));
                foreach (IRow row in rows)
                {
                    // Clears both finishes that UpdateServiceLevelTable sets on HUB rows.
                    row["MatteFinish"] = row["SatinFinish"] = false;
                    row.Update();
                }
                retVal = true;
            }
            catch (Exception ex)
            {
                _log.LogErr("PurgeServiceLevelTable: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// PurgeCategoryPriceableItemXref delete all records pertaining to Hub Catalog
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static void PurgeCategoryPriceableItemXref()
        {
            try
            {
                IRowCollection catXrefCol = mFactory.GetBO("CategoryPriceableItemXrefCollection") as IRowCollection;
                // Deletes only the PGRP_HUB category's cross-references. UpdatePrices adds them
                // back for items that still have catalog records.
                IRow[] catXrefArray = catXrefCol.GetRows(true, String.Format("categoryName = '{0}'", PGRP_HUB_NAME));
                foreach (IRow row in catXrefArray)
                    catXrefCol.DeleteRow(row);
            }
            catch (Exception ex)
            {
                _log.LogErr("PurgeCategoryPriceableItemXref: {0}", ex.Message);
            }
        }

        /// <summary>
        /// This will purge all of the Price info related to the Hub's products
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static void PurgePrices()
        {
            try
            {
                bool doRefresh = false;

                //Gather the set of price related productIds
                List<string> priceableItemIds = new List<string>();

                IRowCollection pdCol = mFactory.GetBO("ProductDestinationCollection") as IRowCollection;
                // Unlike UpdatePrices, this takes every HUB ProductDestination row, installed or
                // not.
                IRow[] rows = pdCol.GetRows(true, String.Format("destination = '{0}'", _HUB));
                foreach (IRow row in rows)
                {
                    string priceableItem = (string)row["PriceableItemId"];
                    if (priceableItem != null && !priceableItemIds.Contains(priceableItem))
                    {
                        priceableItemIds.Add(priceableItem);
                    }
                }

                //foreach PriceableItemId 
                IRowCollection priceCol = mFactory.GetBO("PriceCollection") as IRowCollection;
                foreach (string priceableItemId in priceableItemIds)
                {
                    //Get the Price records for this PriceableItemId

                    rows = priceCol.GetRows(true, String.Format("PriceableItemId = '{0}'", priceableItemId));
                    if (rows.Count() > 0)
                    {
                        decimal zero = Convert.ToDecimal(0);
                        // The first Price row of each item is kept but zeroed and marked not
                        // installed, and the rest are deleted. Example: an item with three band
                        // rows keeps the first at minqty 0 with all prices 0 and loses the other
                        // two.
                        rows[0]["IsVelnetoInstalled"] = false;
                        rows[0]["minqty"] = 0;
                        rows[0]["bandpriceinunits"] = zero;
                        rows[0]["solepriceinunits"] = zero;
                        rows[0]["bandpriceinmoolah"] = zero;
                        rows[0]["solepriceinmoolah"] = zero;                        
                        rows[0].Update();

                        // PricingCalculator.Refresh() is called below
                        doRefresh = true;
                    }

                    //if more than one record remove the extra records from the Hub Price table
                    if (rows.Count() > 1)
                    {
                        for (int i = 1; i < rows.Count(); i++)
                        {
                            _log.LogInfo("PurgePrices: Duplicate Price record found and removed (probably a price band) : {0}", rows[i]["PriceableItemId"]);
                            priceCol.DeleteRow(rows[i]);
                        }
                    }
                }

                
                //Refresh Price Calculator with new prices
                if (doRefresh)
                {
                    // The refresh runs only if some row was zeroed. A failure is logged without
                    // affecting the rest of the purge.
                    try
                    {
                        var pc = new PricingCalculator();
                        pc.Refresh();
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("PurgePrices: PricingCalculator.Refresh() failed: {0}", ex.Message);
                    }
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("PurgePrices: {0}", ex.Message);
            }
        }

        /// <summary>
        /// ProductMediaSurfacesAvailble
        /// </summary>
        /// <remarks>
        /// This is show what mediasurface this product supports (Glossy, Satin or Matte).
        /// If a candidate allows any surface the product's MediaSurfaceDontCareOverride property is used.
        /// </remarks>
        public static List<string> ProductMediaSurfacesAvailble(string productId)
        {

            var retVal = new List<string>();
            try
            {
                string opmProdId;
                bool ignoreMediaSurfaceDontCareOverride = false;
                // Candidates come from GetOPMCandidates, and for each one only the first HUB
                // IncomingProductMap row with that name is read.
                List<string> opmCandidateIds = GetOPMCandidates(productId, out opmProdId);
                if (opmCandidateIds != null && opmCandidateIds.Count > 0)
                {
                    IRowCollection incomingProductMapCol = mFactory.GetBO("IncomingProductMapCollection") as IRowCollection;
                    foreach (var candidate in opmCandidateIds)
                    {
                        IRow[] rows = incomingProductMapCol.GetRows(true, string.Format("originator = '{0}' AND externalProductName = '{1}'", _HUB, candidate));
                        if (rows.Count() > 0)
                        {
                            object obj = rows[0]["mediasurface"];
                            if (obj != null)
                            {
                                // Each surface is added at most once, in the order first met. Any
                                // adds nothing but allows the override below.
                                MediaSurface ms = (MediaSurface)obj;
                                if (ms == MediaSurface.Satin && !retVal.Contains("Satin"))
                                    retVal.Add("Satin");
                                else if (ms == MediaSurface.Matte && !retVal.Contains("Matte"))
                                    retVal.Add("Matte");
                                else if (ms == MediaSurface.Glossy && !retVal.Contains("Glossy"))
                                    retVal.Add("Glossy");
                                else if (ms == MediaSurface.Any)
                                    ignoreMediaSurfaceDontCareOverride = true;
                            }
                        }
                    }
                }

                // The override is read only when no candidate named a concrete surface and at
                // least one said Any. Example: candidates with Any and Matte give ["Matte"] and
                // the override is never read; candidates with only Any give the property's value,
                // matched case-insensitively, or an empty list.
                if (retVal.Count == 0)
                {
                    if (ignoreMediaSurfaceDontCareOverride)
                    {
                        IRowCollection prodPropsCol = mFactory.GetBO("ProductPropertyCollection") as IRowCollection;
                        IRow[] rows = prodPropsCol.GetRows(true, string.Format("productidentifier = '{0}' AND destination = '{1}' AND propertyName = 'MediaSurfaceDontCareOverride'",
                            productId,_HUB));
                        if (rows.Count() > 0)
                        {
                            string MediaSurfaceDontCareOverride = (string)rows[0]["propertyValue"];
                            if (MediaSurfaceDontCareOverride.Equals("Satin", StringComparison.OrdinalIgnoreCase))
                                retVal.Add("Satin");
                            else if (MediaSurfaceDontCareOverride.Equals("Matte", StringComparison.OrdinalIgnoreCase))
                                retVal.Add("Matte");
                            else if (MediaSurfaceDontCareOverride.Equals("Glossy", StringComparison.OrdinalIgnoreCase))
                                retVal.Add("Glossy");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _log.LogErr("ProductMediaSurfacesAvailble: {0}", ex.Message);
            }
            // An exception returns whatever surfaces were collected before it.
            return retVal;
        }

        /// <summary>
        /// Returns true as soon as the first HUB IncomingProductMap row of any candidate has
        /// MediaSurface.Satin. It returns false with no candidates, with no matching rows, or on an
        /// exception.
        /// </summary>
        public static bool IsProductMatteCapable(string productId)
        {
            var retVal = false;
            try
            {
                string opmProdId;
                List<string> opmCandidateIds = GetOPMCandidates(productId, out opmProdId);
                if (opmCandidateIds != null && opmCandidateIds.Count > 0)
                {
                    IRowCollection incomingProductMapCol = mFactory.GetBO("IncomingProductMapCollection") as IRowCollection;
                    foreach (var candidate in opmCandidateIds)
                    {
                        IRow[] rows = incomingProductMapCol.GetRows(true, string.Format("originator = '{0}' AND externalProductName = '{1}'", _HUB, candidate));
                        if (rows.Count() > 0)
                        {
                            object obj = rows[0]["mediasurface"];
                            if (obj != null)
                            {
                                MediaSurface ms = (MediaSurface)obj;
                                if (ms == MediaSurface.Satin)
                                {
                                    retVal = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("IsProductMatteCapable: {0}", ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Prints to the console which HUB products map through the OutgoingProductMap and, when
        /// asked, which of those also appear in the imported catalog map. Unlike the other public
        /// methods, it does not catch exceptions.
        /// </summary>
        public static void DumpProductInfo(bool checkIncomingProdcutMap)
        {
            List<string> notInOPM = new List<string>();
            List<string> notInIPM = new List<string>();
            List<string> goodList = new List<string>();

            IRowCollection pdCol = mFactory.GetBO("ProductDestinationCollection") as IRowCollection;
            IRow[] rows = pdCol.GetRows(true, String.Format("destination = '{0}'", _HUB));
            foreach (IRow pdRow in rows)
            {
                string pdProdId = pdRow["ProductId"] as string;

                string opmProdId;
                List<string> opmCandidateIds = GetOPMCandidates(pdProdId, out opmProdId);
                // A product with no candidate is listed as not in the OPM and skips the catalog
                // check.
                if (opmCandidateIds.Count == 0)
                {
                    notInOPM.Add(pdProdId);
                    continue;
                }
                if (checkIncomingProdcutMap)
                {
                    IRowCollection ipmCol = mFactory.GetBO("IncomingProductMapCollection") as IRowCollection;
                    // The catalog rows are fetched again for each product. If there are none at
                    // all, the report stops at the first product that gets this far and prints
                    // only "No catalog loaded".
                    IRow[] ipmArray = ipmCol.GetRows(true, string.Format("originator = '{0}'", _HUB));
                    if (ipmArray.Count() == 0)
                    {
                        Console.WriteLine("No catalog loaded");
                        return;
                    }

                    // Counts matches of any candidate against any catalog row; zero lists the
                    // product under not found in the incoming map.
                    int foundInIPMCount = 0;
                    foreach (var candidate in opmCandidateIds)
                    {
                        foreach (IRow ipmRow in ipmArray)
                        {
                            if ((string)ipmRow["externalProductName"] == candidate)
                                foundInIPMCount++;
                        }
                    }
                    if (foundInIPMCount == 0)
                    {
                        notInIPM.Add(pdProdId);
                        continue;
                    }
                }

                goodList.Add(pdProdId);
            }
            Console.WriteLine("");
            Console.WriteLine("SUPPORTED: {0}", goodList.Count);
            foreach (var v in goodList)
            {
                Console.WriteLine(v);
            }

            if (checkIncomingProdcutMap)
            {
                Console.WriteLine("");
                Console.WriteLine("NOT FOUND IN INCOMING PRODUCT MAP: {0}", notInIPM.Count);
                foreach (var v in notInIPM)
                {
                    Console.WriteLine(v);
                }
            }
            Console.WriteLine("");
            Console.WriteLine("NOT FOUND IN OUTGOING PRODUCT MAP: {0}", notInOPM.Count);
            foreach (var v in notInOPM)
            {
                Console.WriteLine(v);
            }
        }

        /// <summary>
        /// Maps a Hub product, through the HUB OutgoingProductMap, to the externalProductName
        /// values to look for in the catalog's IncomingProductMap. It also sets opmProdId to the ID
        /// to look for in the catalog's ProductDestination.
        /// </summary>
        private static List<string> GetOPMCandidates(string prodId, out string opmProdId)
        {
            List<string> candidateIds = new List<string>();

            // opmProdId defaults to prodId and changes only in the two-level case below.
            opmProdId = prodId;
            try
            {
                string testProdId = prodId;

                IRowCollection opmCol = mFactory.GetBO("OutgoingProductMapCollection") as IRowCollection;
                IRow[] rows1 = opmCol.GetRows(true, string.Format("destination = '{0}' AND productidentifier = '{1}'", _HUB, testProdId));
                // With exactly one map row, its externalProductName is looked up again as a
                // product identifier. Example: A maps to B, and B maps to C and D, so the
                // candidates are C and D and opmProdId becomes B; if B maps to nothing, the only
                // candidate is B and opmProdId stays A.
                if (rows1 != null && rows1.Length == 1)
                {
                    IRow[] rows2 = opmCol.GetRows(true, string.Format("destination = '{0}' AND productidentifier = '{1}'", _HUB, (string)rows1[0]["externalProductName"]));
                    if (rows2 == null || rows2.Length == 0)
                    {
                        // no context products found, the mapped name is the only candidate
                        candidateIds.Add((string)rows1[0]["externalProductName"]);
                    }
                    else
                    {
                        // by convention we use the parent productId as returned ABOVE as we will have to find a productId
                        // that maps to OPM::externalProductName for a match in IncomingProductMap.externalProductName
                        opmProdId = (string)rows1[0]["externalProductName"];
                        foreach (IRow row in rows2)
                        {
                            candidateIds.Add((string)row["externalProductName"]);
                        }
                    }
                }
                else if (rows1 != null && rows1.Length > 1)
                {
                    // With several map rows, each externalProductName is a candidate and opmProdId
                    // stays prodId; with no rows, the list is empty.
                    foreach (IRow row in rows1)
                    {
                        candidateIds.Add((string)row["externalProductName"]);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("UpdateProductDestinationTable: {0}", ex.Message);
            }
            // On an exception, the candidates found so far are returned.
            return candidateIds;
        }

        /// <summary>
        /// UpdatePlatformVer appends to PlatformVer.txt to notify of last import/publish 
        /// </summary>
        /// <remarks>
        /// </remarks>
        private static void UpdatePlatformVer(string msg)
        {
            try
            {
                // The entry is "Hub Catalog ", the message, " on " and the local time formatted as
                // yyyy-MM-dd HH:mm.
                string entry = String.Format("Hub Catalog {0} on {1}", msg, DateTime.Now.ToString("yyyy-MM-dd HH:mm"));

                String pathFile = PathAccessor.Qualify(@"{config}\PlatformVer.txt");
                // The file is only appended to, never created, so a missing file means no entry.
                if (File.Exists(pathFile))
                {
                    // Attributes are reset to Normal first so that a read-only file can still be
                    // appended to.
                    File.SetAttributes(pathFile, FileAttributes.Normal);
                    using (StreamWriter sw = File.AppendText(pathFile))
                    {
                        sw.WriteLine(entry);
                        sw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("UpdatePlatformVer: {0}", ex.Message);
            }
        }

    }
}
