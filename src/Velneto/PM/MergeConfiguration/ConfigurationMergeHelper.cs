using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using static Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Media;
using Velneto.PM.EnablerManagement;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.Views.Setup;

/// <summary>
/// Namespace that contains classes for merging G3 and upgrade configuration data into G4-R.
/// </summary>
namespace Velneto.PM.MergeConfiguration
{
    /// <summary>
    /// Merges G3 and upgrade configuration data into G4-S.
    /// </summary>
    public class UpgradeSettingsMgr
    {
        private XmlDocument _doc;
        private static LoggingHelper _log;
        private XmlDocument _errorFile;

        private string _setupPassword;
        private string _printPassword;

        private string _settingsLUT;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UpgradeSettingsMgr()
        {
            _log = new LoggingHelper("UpgradeSettingsMgr");
        }

        /// <summary>
        /// Gets or sets the path for the Setup Password.
        /// </summary>
        public string SetupPassword
        {
            get { return _setupPassword; }
            set { _setupPassword = value; }
        }

        /// <summary>
        /// Gets or sets the path for the print password.
        /// </summary>
        public string PrintPassword
        {
            get { return _printPassword; }
            set { _printPassword = value; }
        }

        /// <summary>
        /// Gets or sets the path for the setting LUT.
        /// </summary>
        public string SettingLUT
        {
            get { return _settingsLUT; }
            set { _settingsLUT = value; }
        }

        /// <summary>
        /// Restore settings in the given directory to the application.
        /// </summary>
        /// <param name="debugMode">Flag to write details to the log.</param>
        /// <param name="dir">A string path.</param>
        /// <returns>XmlDocument containing a list of errors on the merge operation. </returns>
        public XmlDocument RestoreSettings(bool debugMode, string dir)
        {

            // Sanity check
            if (!Directory.Exists(dir))
            {
                _log.LogErr("Directory Path does not exist: " + dir);
                appendToErrorFile("Fatal", "Directory Path does not exist: " + dir);
                return _errorFile;
            }

            string versionPath = Path.Combine(dir, "Version.txt");
            if (!File.Exists(versionPath))
            {
                _log.LogErr("Version file does not exist");
                appendToErrorFile("Fatal", "No Version.txt file exist in the path: " + versionPath);
                return _errorFile;
            }

            // Determine Version
            // if G4 - then read version.txt to get version
            double versionNumber = getVersionNumber(versionPath);
            if (versionNumber == -1)
            {
                appendToErrorFile("Fatal", "The version could not be read from: " + versionPath);
                return _errorFile;
            }

            if (versionNumber > 0)      // Triumph 2.0+
            {
                MergeG4Settings(dir);
            }
            else
            {
                string[] files = null;
                files = Directory.GetFiles(dir, "*.xml");
                foreach (string file in files)
                {
                    PlatformConversionMerge(file);
                }
                DoPostConversionWork();
            }

            return _errorFile;
        }

        /// <summary>
        /// After everything has been done execute any post conversion clean up / checks.
        /// This function is used to execute plaform conversion restore specific tasks.
        /// </summary>
        private void DoPostConversionWork()
        {
            PostBarcodeConversion();
            PostValidateDefaultSizeEnabled();
        }

        /// <summary>
        /// After everything has been done execute any post validation - fix defaults.
        /// This function is used to execute plaform conversion restore specific tasks
        /// 
        /// Called out from DoPostConversion.
        /// </summary>
        private void PostValidateDefaultSizeEnabled()
        {
            try
            {
                Hashtable cacheDestMediatype = new Hashtable();
                IBOFactory factory = new BOFactory();
                IRowCollection prodDestCol = (IRowCollection)factory.GetBO("ProductDestinationCollection", true);

                string thermalPhotoSize = Cfg.GetString(@"ThermalSettingsValues\", "PrintProductsStandardSizeDefault");
                if (thermalPhotoSize != null && !thermalPhotoSize.Equals(""))
                {
                    enableThermalSize(prodDestCol, thermalPhotoSize, cacheDestMediatype);
                }

                thermalPhotoSize = Cfg.GetString(@"ThermalSettingsValues\", "PrintProductsPhotoIDSizeDefault");
                if (thermalPhotoSize != null && !thermalPhotoSize.Equals(""))
                {
                    enableThermalSize(prodDestCol, thermalPhotoSize, cacheDestMediatype);
                }
                prodDestCol.Dispose();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception in PostValidateDefaultSizeEnabled: exception " + ex.ToString());
                appendToErrorFile("Error", "Exception enabling default thermal sizes in post converstion.");
            }
        }

        /// <summary>
        /// After everything has been done execute any post conversion clean up / checks.
        /// This is not really validation it is neeeded to make conversion work for platform.
        /// </summary>
        private void PostBarcodeConversion()
        {
            BarcodeFormat mode = ReceiptSettingHelper.BarcodeMode;
            DBUpcUpdater upcUpdater = new DBUpcUpdater();
            try
            {
                upcUpdater.LoadUPCCodeFromDatabase(mode);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception updating UPC codes for new barcode format. " + ex.ToString());
            }
        }


        /// <summary>
        /// Dispatches to platform or app conversion as necessary.
        /// </summary>
        /// <param name="file"></param>
        private void PlatformConversionMerge(string file)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(file);
            }
            catch (Exception)
            {
                _log.LogErr("Merging Configuration Data: Could not load file " + file);
                appendToErrorFile("Fatal", "Could not load " + file);
                return;
            }
            
            switch (doc.DocumentElement.Name)
            {
                case "NewDataSet":
                    IBOFactory factory = new BOFactory();
                    factory.RestoreBOData(file);
                    break;

                case "Pricing":
                    loadPricingToDB(doc);
                    break;

                case "ProductEnablement":
                    loadProductEnabledToDB(doc);
                    break;

                case "SystemConfiguration":
                    MergeG3Settings(doc.DocumentElement.ChildNodes);
                    break;

                case "UserModeSettings":
                case "CfgExport":
                    try
                    {
                        Velneto.RetailPlatform.Config.CfgImporter.ImportConfig(doc);
                    }
                    catch (Exception)
                    {
                        _log.LogErr("Could not merge Usermode Settings back into the system");
                        appendToErrorFile("Error", "Usermode Settings Merge: Failed");
                    }
                    break;

                // Only files coming from the wizard (D table configurations) are named this way
                case "ProductCodes":
                    MergeG3ProductCodes(doc);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Escapes single quotes in a value placed inside a quoted filter literal.
        /// </summary>
        /// <param name="value">The raw value.</param>
        /// <returns>The escaped value, null if the value was null.</returns>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Loads the priceableitem and price collections back into the database.
        /// </summary>
        /// <param name="doc"> the Xml Configuration Document </param>
        private void loadPricingToDB(XmlDocument doc)
        {			
			// Update Prices
            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollection priceableItemsCollection = (IRowCollection)factory.GetBO("PriceableItemCollection", true);
                IRow[] priceableItemRow = priceableItemsCollection.GetRows(true);
                string sqlExpr;

                // Loop thru and update each PERF object
                foreach (IRow pi in priceableItemRow)
                {
                    string id = (string) pi["priceableItemId"];
                    sqlExpr = "//PriceableItem[PriceableItemId='" + id + "']";
                    XmlNode node = doc.SelectSingleNode(sqlExpr);
                   if (node != null)
                    {
                        Console.WriteLine("UPDATE PRICEABLEITEM " + id + " in the database ");

                        XmlNodeList nodeList = node.ChildNodes;
                        System.Collections.IEnumerator x = nodeList.GetEnumerator();

                        // update the PriceableItem Object with pk and described columns
                        while (x.MoveNext())
                        {
                            XmlNode n = (XmlNode)x.Current;
                            if (!n.Name.Equals("PriceableItemID"))
                            {
                                pi[n.Name] = n.InnerText;
                            }
                            Console.WriteLine("updating priceableItem field " + n.Name + " = " + n.InnerText);
                        }

                        IRowCollection prices = (IRowCollection)factory.GetBO("PriceCollection", true);
                        prices.FilterCollection("priceableItemId='" + EscapeFilterValue(id) + "'", true);
                        int cnt = prices.RowCount;

                        // Delete all RowCollection Pieces - these will come back in
                        prices.DeleteRows();
		
                        sqlExpr = "//Price[PriceableItemId='" + id + "']";
                        XmlNodeList priceable = doc.SelectNodes(sqlExpr);
                        System.Collections.IEnumerator py = priceable.GetEnumerator();

		                // Look through all all price nodes that have this perfid
                        while (py.MoveNext())
                        {
                            // get the node data
                            XmlNode p = (XmlNode)py.Current;

                            // Add a new PERF Object
                            IRow priceInfo = prices.AddRow("Price");

                            // Velneto installed is set to false in database - because it's a merge!
                            priceInfo["IsVelnetoInstalled"] = 0;

                            // update the PriceableItem Object with pk and data columns
                            XmlNodeList priceNodeList = p.ChildNodes;
                            System.Collections.IEnumerator a = priceNodeList.GetEnumerator();
                            while (a.MoveNext())
                            {
                                XmlNode n = (XmlNode)a.Current;
                                if (!n.Name.Equals("PriceID"))
                                {
                                    priceInfo[n.Name] = n.InnerText;
                                }
                                Console.WriteLine("updating price field " + n.Name + " = " + n.InnerText);
                            }
                            priceInfo.Update();
                        }
                        pi.Update(true);
                        prices.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Could not merge pricing back into the database. " + e.ToString());
                appendToErrorFile("Error", "Loading pricing to DB: Failed");
            }        

            // Merge Taxes Configuration back in the db. Update TaxInfo table
            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollection taxCollection = (IRowCollection)factory.GetBO("TaxCollection", true);

                string sqlExpr = "//Tax";
                XmlNodeList taxNodeList = doc.SelectNodes(sqlExpr);
                IEnumerator taxList = taxNodeList.GetEnumerator();
               
                // Look through all tax nodes
                while (taxList.MoveNext())
                {
                    XmlNode tax = (XmlNode)taxList.Current;

                    string pItemId = null;
                    string uiName = null;
                    string taxRateStr = null;

                    XmlNodeList nodeList = tax.ChildNodes;
                    IEnumerator taxElements = nodeList.GetEnumerator();
                      while (taxElements.MoveNext())
                      {
                           XmlNode n = (XmlNode)taxElements.Current;
                          if (n.Name.Equals("PriceableItemId"))
                            {
                                pItemId = n.InnerText;
                            }
                            else if (n.Name.Equals("UIName"))
                            {
                                uiName = n.InnerText;
                            }
                            else if (n.Name.Equals("Rate"))
                            {
                                taxRateStr = n.InnerText;
                            }
                        }

                    // Convert decimal tax rate string back to double and update database
                    double taxRate = Convert.ToDouble(taxRateStr) / 100;

                    IRow[] taxInfoRow = taxCollection.FindRows("PriceableItemId='" + EscapeFilterValue(pItemId) + "'");
                    if (taxInfoRow.Length > 0)
                    {
                        taxInfoRow[0]["uiname"] = uiName;
                        taxInfoRow[0]["rate"] = taxRate;
                        taxInfoRow[0].Update();
                    } 
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Could not merge tax pricing values back into the database. " + e.ToString());
                appendToErrorFile("Error", "Loading taxes to DB: Failed");
            }
        }

        /// <summary>
        /// Loads Product Enabled settings back to the database.
        /// </summary>
        /// <param name="doc"> the Xml Configuration Document </param>
        private void loadProductEnabledToDB(XmlDocument doc)
        {
            // Keep a list of known mm, so we don't nedd to hit the DB again and again
            Hashtable cacheDestMediatype = new Hashtable();

            // Update ProductEnablement info including Isenabled flag
            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollection prodDestCol = (IRowCollection)factory.GetBO("ProductDestinationCollection", true);

                // Before everything restored we need to disable thermal photo ID products
                // since they can not be used in G4-S.
                DisableThermalPhotoIDProductsInDB(factory, prodDestCol, cacheDestMediatype);

                string sqlExpr = "//ProductDestination";
                XmlNodeList productDestinationNodes = doc.SelectNodes(sqlExpr);
                System.Collections.IEnumerator pnd = productDestinationNodes.GetEnumerator();
                while (pnd.MoveNext())
                {
                    // get the node data
                    XmlNode pdn = (XmlNode)pnd.Current;

                    string productId = null;
                    string destination = null;
                    string tier = null;
                    string mediaType = null;
                    string isenabled = null;

                    XmlNodeList nodeList = pdn.ChildNodes;
                    System.Collections.IEnumerator x = nodeList.GetEnumerator();
                    Console.WriteLine("UPDATE ProductDestination ");
                    while (x.MoveNext())
                    {
                        XmlNode n = (XmlNode)x.Current;
                        Console.WriteLine("      " + n.Name + " = " + n.InnerText);

                        // update the ProductDestination Object with pk and data columns
                        if (n.Name.Equals("ProductId"))
                        {
                            productId = n.InnerText;
                        }
                        else if (n.Name.Equals("Destination"))
                        {
                            destination = n.InnerText;

                            // Find mediatype attribute on destination node
                            XmlAttributeCollection attrs = n.Attributes;
                            System.Collections.IEnumerator y = attrs.GetEnumerator();
                            while (y.MoveNext())
                            {
                                XmlAttribute attr = (XmlAttribute)y.Current;
                                if (attr.Name.Equals("mediatype"))
                                {
                                    // Valid MediaTypes as @ 12/20/2005:
                                    // PRINTER, THERMAL, INTERNALCD, INTERNALDVD, PHOTOIDDISC
                                    mediaType = attr.InnerText;
                                    Console.WriteLine("      mediatype attr = " + mediaType);
                                }
                            }
                        }
                        else if (n.Name.Equals("Tier"))
                        {
                            tier = n.InnerText;
                        }
                        else if (n.Name.Equals("isenabled"))
                        {
                            isenabled = n.InnerText;
                        }
                    }

                    // Skip if key value is not here
                    if (productId == null || (destination == null && mediaType == null))
                    {
                        _log.LogErr("Skipping ProductDestination node because missing identity fields ");
                        continue;
                    }

                    // Cache the media type matching destinations locally. Both the string for rebuilding a
                    // filter % the destination as a hashtable work for us betting on one. Only number of paper
                    // materials should be small.
                    if (mediaType != null && mediaType.Length > 0)
                    {
                        if (!cacheDestMediatype.Contains(mediaType))
                        {
                            try
                            {
                                eMediaType theMM = (eMediaType)Enum.Parse(typeof(eMediaType), mediaType);
                                Hashtable props = DestinationMgr.Mgr.GetPropertiesForMediaType(theMM);
                                string  matches;     
                                
                                if (!getDestinations(props, out matches))
                                {
                                    _log.LogErr("Could not get destination filter for mediatype of " + mediaType);
                                    continue;
                                }
                                cacheDestMediatype[mediaType] = matches;
                            }
                            catch (Exception e)
                            {
                                _log.LogErr("Could not get destination filter for mediatype of " + mediaType +
                                    ": " + e.ToString());
                                continue;
                            }
                        }
                    }

                    // Construct the Filter for this particular ProductDestination 
                    StringBuilder strMMFilter = new StringBuilder();
                    strMMFilter.Append("ProductId='" + EscapeFilterValue(productId) + "' ");
                    if (mediaType != null && mediaType.Length > 0)
                    {
                        strMMFilter.Append(" AND (" + cacheDestMediatype[mediaType] + ") ");
                    }
                    if (destination != null && destination.Length > 0)
                    {
                        strMMFilter.Append(" AND Destination='" + EscapeFilterValue(destination) + "'");
                    }
                    if (tier != null && tier.Length > 0)
                    {
                        strMMFilter.Append(" AND tier='" + EscapeFilterValue(tier) + "'");
                    }

                    // What Product Destination(s) match criteria, find them and update their Enabled flag.
                    IRow[] prodAttHw = prodDestCol.GetRows(true, strMMFilter.ToString());

                    // all post restore will validate any enabled switches not valid.
                    // any configuration that conains a deprecated media type will fail to restore.
                    if (isenabled == null)
                    {
                        _log.LogErr("Skipping ProductDestination node because isenabled is missing ");
                        continue;
                    }

                    foreach (IRow prow in prodAttHw)
                    {
                        if(isenabled.Equals("true"))
                        {
                            prow["isenabled"] = 1;
                        }
                        else
                        {
                            prow["isenabled"] = 0;
                        }
                        prow.Update();
                    }                    
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Could not merge product enablement back into the database. " + e.ToString());
                appendToErrorFile("Error", "Loading product enablement to DB: Failed");
            }
        }
                
        /// <summary>
        /// Thermal photo ID products are not supported in G4. Any saved configuration would contain a enabled flag for them that
        /// needed to be disabled.
        /// </summary>
        /// <param name="factory">A valid BOFactory passed in</param>
        /// <param name="prodDestCol">A valid ProductDestinationCollection to work on</param>
        /// <param name="cacheDestMediatype">A cached store of destination media types already handled</param>
        private void DisableThermalPhotoIDProductsInDB(IBOFactory factory, IRowCollection prodDestCol, 
            Hashtable cacheDestMediatype)
        {
            // find the thermal photo ID set of destinations
            string thermalDestinations = GetDestinationFilterString("thermal", cacheDestMediatype);
            string null_product_string = null;

            // find the ProductInfos that are photo ID products

                    // filter on current products
            IRowCollection prodInfoCol = (IRowCollection)factory.GetBO("ProductInfoCollection", true);
            prodInfoCol.GetRows(true, "(ProductInfo.ProductUsage = 'ID Photos') ");
                        
            // if nothing to do then were done
            null_product_string = prodInfoCol.BuildFilterFromCollection("ProductId", "ProductIdentifier");
            if (null_product_string == null|| null_product_string.Length <= 0)
            {
                _log.LogWarn("Could not disable photo id products prior to restore. ");
                return;
            }

            // fetch the ProductDestinations that are photo ID products
            IRow[] photoIdAttributes = prodDestCol.GetRows(true,
               "(" + thermalDestinations + ") AND (PriceableItemId IS NOT NULL) AND (PriceableItemId <> 'INDEX_PRINT') AND (" +                           null_product_string + ")");

                    // disable these guys
                    foreach(IRow attribute in photoIdAttributes)
                    {
                attribute["isenabled"] = 0;
                        attribute.Update();
                    }
        }

        /// <summary>
        /// Retrieve the string representation of a destination filter for use in a query on the ProductDestinationCollection
        /// </summary>
        /// <param name="mediatype">A mediatype from the strings representing the enum of media types</param>
        /// <param name="cacheDestMediatype">A cached store of destination media types already handled</param>
        /// <returns>The string destination filter for the designated media type, null on error</returns>
        private string GetDestinationFilterString(string mediatype, Hashtable cacheDestMediatype)
        {
            string matches = null;

            // use the cached entry if available
            if(cacheDestMediatype != null && cacheDestMediatype.Contains(mediatype))
            {
                return (string)cacheDestMediatype[mediatype];
            }

            // otherwise we need to store one
            try
            {
                eMediaType theMM = (eMediaType)Enum.Parse(typeof(eMediaType), mediatype);
                Hashtable props = DestinationMgr.Mgr.GetPropertiesForMediaType(theMM);
                if (!getDestinations(props, out matches))
                {
                    _log.LogErr("Could not get destination filter for mediatype of " + mediatype);
                    return null;
                }

                // store the filter string for future reference by media type
                if (cacheDestMediatype != null)
                {
                    cacheDestMediatype[mediatype] = matches;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Could not get destination filter for mediatype of " + mediatype +
                    ": " + e.ToString());
                return null;
            }
            return matches;
        }

        /// <summary>
        /// Thermal paper sizes must have a default set. In G3 it was possible to not have a enabled flag set fo
        /// the tiger product destination. In G4 we require a default size to be set. In the case where no default was
        /// found we need to look for a saved setting and enable those size.
        /// </summary>
        /// <param name="prodDestCol">A valid ProductDestinationCollection to work on</param>
        /// <param name="defaultSize">A thermal paper size to match with</param>
        /// <param name="cacheDestMediatype">A cached store of destination media types already handled</param>
        private void enableThermalSize(IRowCollection prodDestCol, string defaultSize,
            Hashtable cacheDestMediatype)
        {
            try
            {
                // find the thermal set of destinations - tiger or internal tiger or thermal printer in G4
                string thermalQuery = GetDestinationFilterString("thermal", cacheDestMediatype);

                // set the default size enabled - which really just means it will be allowed 
                IRow[] results = prodDestCol.GetRows(true,
                        "(" + thermalQuery + ") AND (ProductId = '" + EscapeFilterValue(defaultSize) + "') ");

                foreach (IRow theRow in results)
                {
                    theRow["isenabled"] = 1;
                    theRow.Update();
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception enabling thermal default size'" + defaultSize + "' : " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Builds a destination filter string for current properties
        /// </summary>
        /// <param name="listOfProps">keys and values for media types as hashtable</param>
        /// <param name="filterstring">returns the filter string value</param>
        /// <returns>true if filter successfully built, false otherwise</returns>
        private bool getDestinations(Hashtable listOfProps, out string filterstring)
        {
            filterstring = null;
            bool result;

            try
            {
                IBOFactory factory = new BOFactory();
                IRowCollection prodProps = (IRowCollection)factory.GetBO("ProductDestinationPropertyCollection", true);
                StringBuilder filtercmd = new StringBuilder();
                
                filtercmd.Append("PropertyName='enabled'");

                if (listOfProps != null)
                {
                    System.Collections.IDictionaryEnumerator props = listOfProps.GetEnumerator();
                    while (props.MoveNext())
                    {
                        prodProps.GetRows(true);
                        string cmd = "(PropertyName='" + props.Key + "' AND PropertyValue='" + props.Value + "')";
                        prodProps.FilterCollection(cmd, true);


                        string match = prodProps.BuildFilterFromCollection("Destination", "Destination");
                        if (match.Length > 0)
                        {
                            filtercmd.Append(" AND (" + match + ")");
                        }
                    }

                    prodProps.GetRows(true, filtercmd.ToString());
                    filterstring = prodProps.BuildFilterFromCollection("Destination", "Destination");
                }
                result = true;
            }
            catch (Exception e)
            {
                _log.LogErr("Error finding matching destinations: " + e.ToString());
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Merge G3 product code values in there. This is done for the upgrade.
        /// </summary>
        private void MergeG3ProductCodes(XmlDocument doc)
        {
            try
            {            
                IBOFactory factory = new BOFactory();
                IRowCollection prodMap = (IRowCollection)factory.GetBO("OutgoingProductMapCollection", true);
                prodMap.GetRows(true);

                string mm = doc.DocumentElement.FirstChild.Attributes["Name"].Value;

                // Loop thru and update each PERF object
                foreach (XmlNode productCode in doc.DocumentElement.FirstChild.ChildNodes)
                {
                    string id = productCode.Attributes["Name"].Value;
                    string filter = null;

                    if (id.IndexOf("_PREM") != -1)
                    {
                        id = id.Remove(id.Length - 5, 5);
                        filter = "Destination='" + EscapeFilterValue(mm) + "' AND ProductIdentifier='"
                            + EscapeFilterValue(id) + "' AND tier IS NOT NULL";
                    }
                    else
                    {
                        filter = "Destination='" + EscapeFilterValue(mm) + "' AND ProductIdentifier='"
                            + EscapeFilterValue(id) + "' AND tier IS NULL";
                    }
                    
                    string newExternalPName = productCode.InnerText;
                    IRow[] prodMaps = prodMap.FindRows(filter);
                    foreach (IRow pCode in prodMaps)
                    {
                        pCode["externalProductName"] = newExternalPName;
                    }
                }
                prodMap.Update();
            }
            catch (Exception e)
            {
                _log.LogErr("Could not merge product codes back into the database. " + e.ToString());
                appendToErrorFile("Error", "Merging product codes: Failed");
            }
        }

        /// <summary>
        /// Determines the version number.
        /// </summary>
        /// <param name="root">The XmlDocument root node.</param>
        /// <returns>A double representing the doc version.</returns>
        private double getVersionNumber(XmlNode root)
        {
            try
            {
                XmlNode vNode = root.SelectSingleNode("Version");
                if (vNode != null)
                {
                    return Double.Parse(vNode.InnerText);
                }
                else if (root.Name == "NewDataSet")
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Version number is not valid: " + ex.ToString());
            }
            return 1;
        }

        /// <summary>
        /// Determines the version number.
        /// </summary>
        /// <param name="filename">The file path name.</param>
        /// <returns>A double representing the doc version.</returns>
        private double getVersionNumber(string filename)
        {
            XmlDocument doc = new XmlDocument();
            bool result = false;
            try
            {
                doc.Load(filename);
                result = true;
            }
            catch (Exception)
            {
                _log.LogDebug("Version file not an xml");
                result = false;
            }
            
            if (result)
            {
                try
                {
                    if (doc.DocumentElement.Name == "Version")
                    {
                        return Double.Parse(doc.DocumentElement.InnerText);
                    } 
                    return -1;
                }
                catch (Exception)
                {
                    _log.LogDebug("Version Node does not exist in file: " + filename);
                    return -1;
                }

            }
			else
			{
				return 1;
			}
        }

        /// <summary>
        /// Appends an xml document to an existing error logging file.
        /// Creates one if none are found.
        /// </summary>
        /// <param name="source">An XmlDocument source.</param>
        private void appendToErrorFile(XmlDocument source)
        {
            // Initialize
            if (_errorFile == null)
            {
                _errorFile = new XmlDocument();
                XmlElement rootNode = _errorFile.CreateElement("ErrorFile");
                _errorFile.AppendChild(rootNode);
            }
            
            // Append Errors
            foreach (XmlNode tNode in source.ChildNodes)
            {
                XmlNode node = _errorFile.ImportNode(tNode, true);
                _errorFile.DocumentElement.AppendChild(node);
            }
        }

        /// <summary>
        /// Appends to a file carrying a severity such as fatal, error, or warning.
        /// </summary>
        /// <param name="severity">The string representation of the error level.</param>
        /// <param name="text">The text content.</param>
        private void appendToErrorFile(string severity, string text)
        {
            // Initialize
            if (_errorFile == null)
            {
                _errorFile = new XmlDocument();
                XmlElement rootNode = _errorFile.CreateElement("ErrorFile");
                _errorFile.AppendChild(rootNode);
            }

            // Append
            XmlNode node = _errorFile.CreateElement(severity);
            node.InnerText = text;
            _errorFile.DocumentElement.AppendChild(node);
        }

        /// <summary>
        /// Merges G3 device configuration settings.
        /// </summary>
        /// <param name="nodeList">The XmlNodeList to be merged.</param>
        private void MergeG3Settings(XmlNodeList nodeList)
        {
            try
            {
                // Initialize if necessary
                if (_doc == null)
                {
                    _doc = new XmlDocument();
                    XmlElement rootNode = _doc.CreateElement("CfgExport");
                    _doc.AppendChild(rootNode);
                }

                // Move settings into the main document for processing
                // Don't include the Version
                foreach (XmlNode tNode in nodeList)
                {
                    if (!tNode.Name.Equals("Version"))
                    {
                        XmlNode node = _doc.ImportNode(tNode, true);
                        _doc.DocumentElement.AppendChild(node);
                    }
                }

                // Load G3 Lookup data for settings lookup -> given path that resolves into absolute path.
 	            XmlDocument luts = new XmlDocument();
                string path = PathAccessor.Qualify(_settingsLUT);
                if (File.Exists(path))
                {
                    luts.Load(path);

                    // Handle the renaming cases (special cases)
                    // For single key renames, value renames, or single value removals (move on to discrete key/val instead)
                    foreach (XmlNode sys in luts.DocumentElement.ChildNodes)
                    {
                        switch (sys.Name)
                        {
                            case "RenameKey":
                                RenameKey(sys.Attributes["From"].Value, sys.Attributes["To"].Value);
                                break;
                            case "RenameValue":
                                RenameValue(sys.Attributes["KeyPath"].Value, sys.Attributes["From"].Value, sys.Attributes["To"].Value);
                                break;
                            case "RemoveValue":
                                RemoveValue(sys.Attributes["KeyPath"].Value, sys.InnerText);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // To transform volume Settings
                SpecialHandlingOfVolume();

                // Import the new settings earlier to set the language for the log
                Velneto.RetailPlatform.Config.CfgImporter.ImportConfig(_doc);

                SpecialHandlingOfScheduledJobs();
                SpecialHandlingOfLabsettings();
            }
            catch (Exception)
            {
                _log.LogErr("Could not merge G3 settings back into the system.");
                appendToErrorFile("Error", "Could not merge G3 settings back into the system.");
            }
        }

        /// <summary>
        /// Special handling for scheduled jobs
        /// </summary>
        private void SpecialHandlingOfScheduledJobs()
        {
            AutoShutdownStartupHelper.updateJobInScheduler();
        }

        /// <summary>
        /// Special handling for lab settings
        /// </summary>
        private void SpecialHandlingOfLabsettings()
        {
            if (EnablerManager.IsDeviceEnabled("AnyLab"))
            {
                LabSettings.Instance.ResetGUSSchedule();
            }
        }

        /// <summary>
        /// Special handling of password.
        /// </summary>
        private void SpecialHandlingOfPasswords()
        {
            string xpath = "AddKey[@Name='" + Path.GetDirectoryName(_setupPassword) + "']";
            XmlNode k1 = _doc.DocumentElement.SelectSingleNode(xpath);
            xpath = "AddValue[@Name='" + Path.GetFileName(_setupPassword) + "']";
            XmlNode v1 = k1.SelectSingleNode(xpath);
            Velneto.RetailPlatform.Config.Cfg.SetPassword(k1.Attributes["Name"].Value,
                    v1.Attributes["Name"].Value, v1.InnerXml);

            // print
            xpath = "AddKey[@Name='" + Path.GetDirectoryName(_printPassword) + "']";
            XmlNode k2 = _doc.DocumentElement.SelectSingleNode(xpath);
            xpath = "AddValue[@Name='" + Path.GetFileName(_printPassword) + "']";
            XmlNode v2 = k2.SelectSingleNode(xpath);
            Velneto.RetailPlatform.Config.Cfg.SetPassword(k2.Attributes["Name"].Value,
                v2.Attributes["Name"].Value, v2.InnerXml);

            // remove nodes
            k1.RemoveChild(v1);
            k2.RemoveChild(v2);
        }

        /// <summary>
        /// Special handling for Global Adjust settings.
        /// </summary>
        private void SpecialHandlingOfGlobalAdjustSettings()
        {
            XmlNode key = _doc.DocumentElement.SelectSingleNode("AddKey[@Name='GlobalColorAdjustSettings\\6400']");
            if (key != null)
            {
                key.Attributes["Name"].Value = "GlobalColorAdjustSettings\\6400LP";
            }
            key = _doc.DocumentElement.SelectSingleNode("AddKey[@Name='GlobalColorAdjustSettings\\6800']");
            if (key != null)
            {
                key.Attributes["Name"].Value = "GlobalColorAdjustSettings\\68XXLP";
            }
            key = _doc.DocumentElement.SelectSingleNode("AddKey[@Name='GlobalColorAdjustSettings\\8100']");
            if (key != null)
            {
                key.Attributes["Name"].Value = "GlobalColorAdjustSettings\\8XXXLP";
            }
            key = _doc.DocumentElement.SelectSingleNode("AddKey[@Name='GlobalColorAdjustSettings\\8800']");
            if (key != null)
            {
                key.Attributes["Name"].Value = "GlobalColorAdjustSettings\\8XXXLP";
            }
        }

        /// <summary>
        /// Special handling for Volume.
        /// </summary>
        private void SpecialHandlingOfVolume()
        {
            XmlNode val = _doc.DocumentElement.SelectSingleNode("AddValue[@Name='Volume']");
            if (val != null)
            {
                int volume = Int32.Parse(val.InnerXml);
                AudioHelper.SetSystemVolume(volume);
                AudioHelper.SaveSystemVolume();
                _doc.DocumentElement.RemoveChild(val);
            }
        }

        /// <summary>
        /// Renames the key or stores and error.
        /// </summary>
        /// <param name="from">Old name.</param>
        /// <param name="to">New name.</param>
        private void RenameKey(string from, string to)
        {
            try
            {
                foreach (XmlNode key in _doc.FirstChild.ChildNodes)
                {
                    if (key.Attributes["Name"].Value.Equals(from))
                    {
                        key.Attributes["Name"].Value = to;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                _log.LogErr("Could not Rename Key.");
                appendToErrorFile("Error", "Could not Rename Key.");
            }
        }

        /// <summary>
        /// Renames the value or stores and error.
        /// </summary>
        /// <param name="keyPath">Key to look in.</param>
        /// <param name="from">Old name.</param>
        /// <param name="to">New name.</param>
        private void RenameValue(string keyPath, string from, string to)
        {
            try
            {
                foreach (XmlNode key in _doc.FirstChild.ChildNodes)
                {
                    if (key.Attributes["Name"].Value.Equals(keyPath))
                    {
                        foreach (XmlNode val in key.ChildNodes)
                        {
                            if (val.Attributes["Name"].Value.Equals(from))
                            {
                                val.Attributes["Name"].Value = to;
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                _log.LogErr("Could not Rename Value: " + keyPath + @"\" + from);
                appendToErrorFile("Error", "Could not Rename Value: " + keyPath + @"\" + from);
            }
        }

        /// <summary>
        /// Removes the value or stores and error.
        /// </summary>
        /// <param name="keyPath">Key to look in.</param>
        /// <param name="val">Value to remove.</param>
        private void RemoveValue(string keyPath, string val)
        {
            try
            {
                foreach (XmlNode key in _doc.FirstChild.ChildNodes)
                {
                    if (key.Attributes["Name"].Value.Equals(keyPath))
                    {
                        foreach (XmlNode node in key.ChildNodes)
                        {
                            if (node.Attributes["Name"].Value.Equals(val))
                            {
                                node.ParentNode.RemoveChild(node);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                _log.LogErr("Could not Remove Value: " + keyPath + @"\" + val);
                appendToErrorFile("Error", "Could not Remove Value: " + keyPath + @"\" + val);
            }
        }

        private void MergeG4Settings(string dir)
        {
            SaveLoadSettingsMgr.Instance.LoadSettings(dir, SaveLoadSettingsMgr.Instance.GetAllSettingsGroupsForUpgrade(dir), false, true);
        }
    }
}
