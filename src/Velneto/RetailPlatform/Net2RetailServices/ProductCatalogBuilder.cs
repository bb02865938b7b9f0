/*
 * Builds the product catalog from IncomingProductMap rows and writes each row's availability back.
 * FindProducts reads the rows for the configured originator in sorted order and handles them in
 * groups of the same product identifier, service level and media surface. For each external
 * product name it records one status: active, disabled manually or disabled automatically.
 * HasDestination decides availability by asking the product support manager for destinations, then
 * narrowing them by the fulfilled-location table and by destinations with fatal printer alarms.
 * When the SPS delegation adjustment is enabled, FindProducts first fills the per-service-level
 * dictionary that HasDestination reads, and may rewrite a row's service level.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Instrumentation;

using Velneto.RetailPlatform.DestinationSupport;

using System.Linq;
using Velneto.RetailPlatform.Alarm;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class ProductCatalogBuilder
    {
        #region private fields

        private IProductSupportMgr mProductSupportMgr;
        private ITraceLoggingHelper mLog;

        #endregion

        #region testing support

        /// <summary>
        /// On first read with nothing assigned, this falls back to the shared ProductSupportMgr.Mgr
        /// instance; once a value is assigned it is returned as is.
        /// </summary>
        internal IProductSupportMgr ProdSupportMgr
        {
            get
            {
                if (mProductSupportMgr == null)
                {
                    mProductSupportMgr = ProductSupportMgr.Mgr; // Static singleton
                }
                return mProductSupportMgr;
            }
            set { mProductSupportMgr = value; }
        }

        /// <summary>
        /// Creates a Logger with the class prefix on first use unless one was assigned.
        /// </summary>
        internal ITraceLoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new Logger("ProductCatalogBuilder: ");
                }
                return mLog;
            }
            set { mLog = value; }
        }

        #endregion

        /// <summary>
        /// Returns one ProductDetail per external product name within each group; a name that
        /// appears again in a later group gets another entry. Each processed row is saved through
        /// row.Update(), together with any identifier override or service-level rewrite.
        /// </summary>
        public virtual List<ProductDetail> FindProducts()
        {                       
            Log.LogInfo("Find Products");
            // Clearing first means the destination lookups in this run are not answered from
            // earlier cached results.
            ClearDestinationCache();
            IBOFactory bof = new BOFactory();            

            // Both levels come from the same config section; with the defaults, the SPS level is 1
            // and the APEX level is 3. They are used only when the adjustment flag below is on.
            int serveLevelFromAPEX273 = Cfg.GetInt("Net2RetailStatic\\ServiceLevelAdjustmentForSPSDelegation", "SPSServiceLevel", 1);
            int serviceLevelFromAPEX272 = Cfg.GetInt("Net2RetailStatic\\ServiceLevelAdjustmentForSPSDelegation", "APEXServiceLevel", 3);

            if (Cfg.GetBool("Net2RetailStatic\\ServiceLevelAdjustmentForSPSDelegation", "Enabled", false))
            {
                Log.LogInfo("Service level adjustments are being made for APEX 2.1 S+");

                // The dictionary is rebuilt on each enabled run and holds keys 1 through 6, each
                // with the destinations from fulfilled-location rows at that level. If the
                // collection is null, the dictionary stays empty. If an exception interrupts the
                // build, it stays partly filled; HasDestination then fails on the missing key and
                // reports no destination.
                dictDestinationsByServiceLevel = new Dictionary<int, List<string>>();
                try
                {
                    IRowCollection fullCollection = (IRowCollection)bof.GetBO("FulfilledLocationCollection", false);
                    if (fullCollection != null)
                    {
                        for (int i=1; i<=6; ++i)
                        {
                            IRow[] servicelevelrow = fullCollection.GetRows(true, string.Format("servicelevel={0}", i));

                            List<string> destinations = new List<string>();
                            if (servicelevelrow != null && servicelevelrow.Length > 0)
                            {
                                foreach (IRow fulfilledlocationrow in servicelevelrow)
                                {
                                    string destination = (string)fulfilledlocationrow["destination"];
                                    destinations.Add(destination);
                                }
                            }

                            dictDestinationsByServiceLevel.Add(i, destinations);
                        }
                    }
                }
                catch ( Exception ex)
                {
                    Log.LogErr("Exception occurred while building a list of fulfilledLocation table entries by service level and destination.", ex.ToString() );
                }
            }

            // Read once per run, so every HasDestination call in this run uses the same list. It
            // is null when the feature is off or loading fails.
            List<string> filterOutDestinations = FilterOutFatalPrinterAlarmDestinations;
            if (filterOutDestinations != null && filterOutDestinations.Count > 0)
            {
                Log.LogInfo("FindProducts: FatalAlarmsCanFilterOutDestinations is enabled. Destinations to filter out: {0}", string.Join(",", filterOutDestinations) );
            }

            // Selects rows whose originator matches the configured value (default Net2Retail) and
            // whose contentType is null or 0.
            StringBuilder statement = new StringBuilder();
            statement.Append("originator = '");
            statement.Append( Cfg.GetString(@"Net2RetailStatic", "IncomingProductMapOriginator", "Net2Retail"));
            statement.Append("' AND ((contentType IS NULL) OR (contentType = 0))");
            
            // Order by clause below is tied to expected behavior in the if statements inside the main loop of this function
            IRow[] rowsToProcess = ((IRowCollection)bof.GetBO("IncomingProductMapCollection")).GetRows(true, statement.ToString(), "productIdentifier, serviceLevel, mediasurface");

            // These hold the key of the current group and the last status, carried from row to
            // row. The empty identifier makes the first row always start a new group.
            string lastProductIdentifier = "";
            int lastServiceLevel = 0;
            MediaSurface lastMediaSurface = MediaSurface.Unknown;
            ProductStatus lastProdStatus = ProductStatus.ACTIVE;

            // Despite its name, this list holds the external product names already given a status
            // in the current group.
            List<string> excludedDestinations = new List<string>();
            List<ProductDetail> detailList = new List<ProductDetail>();
            bool hasDestinations = false;

			Net2RetailConfigData n2rConfigData = new Net2RetailConfigData();
			
			//loop through the rows searching for unique products
            foreach (IRow row in rowsToProcess)
            {
                string productIdentifier = (string)row["ProductIdentifier"];

                //OVERRIDE MAPPING
                string productIdentifierOverride = n2rConfigData.OverrideCatalogProductIdentifier(productIdentifier);

                if (productIdentifierOverride != productIdentifier)  
                {
                    // The override is also written into the row, so the saved row carries the
                    // mapped identifier.
                    productIdentifier = productIdentifierOverride;
                    row["ProductIdentifier"] = productIdentifierOverride;
                }

                // A null service level counts as 0 and a null media surface counts as Glossy when
                // forming the group key.
                int serviceLevel = 0;
                object objserviceLevel = row["ServiceLevel"];
                if (objserviceLevel != null)
                {
                    serviceLevel = (int)objserviceLevel;
                }

                MediaSurface mediaSurface = MediaSurface.Glossy;
                object objmediaSurface = row["MediaSurface"];
                if (objmediaSurface != null)
                {
                    mediaSurface = (MediaSurface)objmediaSurface;
                }

                //the external product name is the unique id that MarketSpace uses to identify products
                string externalProductName = (string)row["ExternalProductName"];



                // HasDestination is called once per group, and the list of handled names is
                // cleared so each name gets a fresh status in the new group.
                if ((productIdentifier != lastProductIdentifier) || (serviceLevel != lastServiceLevel) || (mediaSurface != lastMediaSurface))
                {
                    // this kicks in when the product code changes in the IPM. we must do a one time recalculation on
                    // availability of this product based on destinations being non-dynamically disabled due to service level.
                    hasDestinations = HasDestination(filterOutDestinations, productIdentifier, serviceLevel, mediaSurface);
                    excludedDestinations.Clear();

                    lastProductIdentifier = productIdentifier;
                    lastServiceLevel = serviceLevel;
                    lastMediaSurface = mediaSurface;
                }

                // Status order: a disabled or null Enabled value wins; otherwise the group's
                // destinations decide; only without them does the SPS delegation logic run.
                if (!excludedDestinations.Contains(externalProductName))
                {
                    //products without any destinations at all are disabled
                    if ((row["Enabled"] != null ? (bool)row["Enabled"] : false) == false)
                        lastProdStatus = ProductStatus.DISABLED_MANUALLY;
                    else
                        if (!hasDestinations)
                        {
                            // SPS Delegation must adjust service level on certain products without impact to display in APEX
                            // To accomplish this, we adjust the service level on the fly when it has an SPS delegation destination.

                            if (Cfg.GetBool("Net2RetailStatic\\ServiceLevelAdjustmentForSPSDelegation", "Enabled", false))
                            {
                                // Example with the defaults SPS=1 and APEX=3: a level-1 row with
                                // no level-1 destination but a level-4 destination is ACTIVE and
                                // is rewritten to level 3. A level-3 row with no destination at
                                // levels 2 to 6 but one at level 1 is ACTIVE and is rewritten to
                                // level 1.
                                bool isSPSEnabled = HasDestination(filterOutDestinations, productIdentifier, serveLevelFromAPEX273, mediaSurface);
                                bool isAPEXEnabled = ( HasDestination(filterOutDestinations, productIdentifier, 2, mediaSurface)
                                                        || HasDestination(filterOutDestinations, productIdentifier, 3, mediaSurface)
                                                        || HasDestination(filterOutDestinations, productIdentifier, 4, mediaSurface)
                                                        || HasDestination(filterOutDestinations, productIdentifier, 5, mediaSurface)
                                                        || HasDestination(filterOutDestinations, productIdentifier, 6, mediaSurface) );


                                if (isAPEXEnabled)
                                {
                                    lastProdStatus = ProductStatus.ACTIVE;
                                    if (serviceLevel == serveLevelFromAPEX273)
                                    {
                                        row["ServiceLevel"] = serviceLevelFromAPEX272;
                                        Log.LogInfo("Service level adjustments are being made for APEX 2.1 S+: service level of {0} changed to {1}.", productIdentifier, serviceLevelFromAPEX272.ToString() ) ; 
                                    }
                                        
                                }
                                else if (isSPSEnabled)
                                {
                                    lastProdStatus = ProductStatus.ACTIVE;
                                    row["ServiceLevel"] = serveLevelFromAPEX273;
                                    Log.LogInfo("Service level adjustments are being made for APEX 2.1 S+: service level of {0} changed to {1}.", productIdentifier, serveLevelFromAPEX273.ToString());

                                }
                                else
                                {
                                    lastProdStatus = ProductStatus.DISABLED_AUTOMATICALLY;
                                }
                            }
                            else
                            {
                                lastProdStatus = ProductStatus.DISABLED_AUTOMATICALLY;
                            }
                        }
                        else
                            lastProdStatus = ProductStatus.ACTIVE;

                    detailList.Add(new ProductDetail(externalProductName, productIdentifier, lastProdStatus));
                    // Recording the name makes later rows with the same name in this group reuse
                    // this status rather than add a duplicate entry.
                    excludedDestinations.Add(externalProductName);
                }
                else
                {
                    //this product was already handled, reuse its status
                    lastProdStatus = detailList.First(x => x.CatalogProductCode == externalProductName).ProductDetailStatus;
                }

                // Only ACTIVE counts as available; both disabled states store false.
                row["Available"] = lastProdStatus == ProductStatus.ACTIVE;

                row.Update();
            }

            return detailList;
        }

        /// <summary>
        /// Returns true only when the manager reports destinations and at least one is left after
        /// the optional service-level and fatal-alarm filters. For example, destinations {A,B} with
        /// the filter {A,B} give false.
        /// </summary>
        private bool HasDestination( List<string> filterOutDestinations, string productIdentifier, int serviceLevel, MediaSurface mediaSurface )
        {
            string[] destinations = null;
            // The destinations array is filled through the ref argument; IncludeBTC is read again
            // on every call.
            bool hasDestination = ProdSupportMgr.GetProductDestinationsAvailableByMediaSurfaceAlt(productIdentifier, serviceLevel, mediaSurface, true, ref destinations, IncludeBTC);

            if (hasDestination && Cfg.GetBool("Net2RetailStatic\\ServiceLevelAdjustmentForSPSDelegation", "Enabled", false) == true && dictDestinationsByServiceLevel != null)
            {
                string destination = "";
                try
                {
                    // With the adjustment on, a reported destination counts only if the
                    // fulfilled-location table lists it for this service level. The flag is reset
                    // first, so an exception (such as a missing key or a null array) leaves the
                    // result false.
                    hasDestination = false;
                    foreach (string str in destinations)
                    {
                        if (dictDestinationsByServiceLevel[serviceLevel].Contains(str))
                        {
                            hasDestination = true;
                            break;
                        }
                    }

                }
                catch (Exception ex)
                {
                    // The destination variable is never assigned in the loop, so this message
                    // always shows it empty.
                    Log.LogErr("Exception occurred while validating the service level of product {0} for destination {1}, service level = {2}. {3}", productIdentifier, destination, serviceLevel.ToString(), ex.ToString() );
                }
            }

            if (hasDestination && destinations != null && destinations.Length > 0)
            {
                if (filterOutDestinations != null && filterOutDestinations.Count > 0)
                {
                    // The filter works on a copy; Remove drops one occurrence for each filtered
                    // name.
                    List<string> filteredDestinations = destinations.ToList();

                    foreach (string filterOutDestination in filterOutDestinations)
                    {
                        if (filteredDestinations.Contains(filterOutDestination))
                        {
                            filteredDestinations.Remove(filterOutDestination);
                        }
                    }

                    destinations = filteredDestinations.ToArray();
                }
            }

            bool hasDestination2 = hasDestination && destinations != null && destinations.Length > 0;
            return hasDestination2;
        }

        /// <summary>
        /// Passes a null filter, so no fatal-alarm destinations are removed.
        /// </summary>
        private bool HasDestination(string productIdentifier, int serviceLevel, MediaSurface mediaSurface)
        {
            return HasDestination(null, productIdentifier, serviceLevel, mediaSurface);
        }

        /// <summary>
        /// Returns null when FatalAlarmsCanFilterOutDestinations is off or loading throws;
        /// otherwise it returns what AlarmPrinterFatalHelper.Load gives.
        /// </summary>
        private List<string> FilterOutFatalPrinterAlarmDestinations
        {
            get
            {
                List<string> destinations = null;
                try
                {
                    bool filterFatalPrinterAlarms = Cfg.GetBool(@"Net2RetailDynamic\ProductCatalog", "FatalAlarmsCanFilterOutDestinations", false);
                    if (filterFatalPrinterAlarms)
                    {
                        AlarmPrinterFatalHelper helper = new AlarmPrinterFatalHelper();
                        destinations = helper.Load();
                    }
                }
                catch (Exception ex)
                {
                    Log.LogException(ex, "Exception when calling FilterOutFatalPrinterAlarmDestinations");
                }

                return destinations;
            }
        }

        /// <summary>
        /// Clear destination cache to ensure we're using the latest logic to determine product availability
        /// </summary>
        private void ClearDestinationCache()
        {
            // Failures are only logged, so the catalog build goes on with whatever the cache
            // holds.
            try
            {
                DestinationMgr.Mgr.ClearDestinationCache();
            }
            catch (Exception ex)
            {
                Log.LogException(ex, "Exception when calling DestinationMgr.Mgr.ClearDestinationCache");
            }
        }

        /// <summary>
        /// True only when PrintTower\Multihead2 ConfigType reads exactly 3; a failed read counts as
        /// false.
        /// </summary>
        private bool IncludeBTC
        {
            get
            {
                bool flag = false;

                try
                {
                    // BTC puts its service in the printtower, config type 3
                    flag = Cfg.GetInt("PrintTower\\Multihead2", "ConfigType", 0) == 3;
                }
                catch
                {
                }

                return flag;
            }
        }
        /// <summary>
        /// Null until a FindProducts run with the adjustment enabled. HasDestination skips the
        /// service-level check while it is null.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, List<string>> dictDestinationsByServiceLevel = null;

    }
}
