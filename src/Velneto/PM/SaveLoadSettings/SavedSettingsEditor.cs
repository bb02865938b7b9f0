using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.SaveLoadSettings
{
    public class FourByEightDefaultChannelEditor : SettingsEditorBase
    {
        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            bool ok = true;  

            if (!doc.BaseURI.Contains("Matte"))
            {
                //txm174478
                UpdateProductChannel(doc, "AddKey[@Name='PrintChannelValues\\Glossy']");            
            }             

            if (!doc.BaseURI.Contains("Glossy"))
            {
                //txm174478
                UpdateProductChannel(doc, "AddKey[@Name='PrintChannelValues\\Matte']");                  
            }              

            return ok;
        }

        private void UpdateProductChannel(XmlDocument doc, String keypath)
        {
            String value = "";
            bool has1 = false;
            bool has4 = false;
            bool has4Inner = false;

            XmlNode node = doc.DocumentElement.SelectSingleNode(keypath);
         
            foreach (XmlNode subNode in node.ChildNodes)
            {
                if (subNode.OuterXml.IndexOf("1@Greeting Cards") >= 0)
                {
                    if (subNode.InnerText != null && subNode.InnerText.Length > 0)
                    {
                        has1 = true;
                        value = subNode.InnerText;
                    }
                }
                else if (subNode.OuterXml.IndexOf("4x8") >= 0 && subNode.OuterXml.IndexOf("Invitations4x8") <= 0)
                {                    
                    has4 = true;
                    if (subNode.InnerText != null && subNode.InnerText.Length > 0)
                    {
                        has4Inner = true;
                    }
                }
            }

            if (has1)
            {
                if (!has4)
                {
                    XmlElement newElem = doc.CreateElement("AddValue");
                    newElem.SetAttribute("Name", "4x8");
                    newElem.InnerText = value;
                    node.AppendChild(newElem);
                }
                else if (!has4Inner)
                {
                    foreach (XmlNode subNode in node.ChildNodes)
                    {
                        //make sure this one is the 4x8 (not Invitation4x8)
                        if (subNode.OuterXml.IndexOf("4x8") >= 0 && subNode.OuterXml.IndexOf("Invitations4x8") <= 0)
                        {
                            subNode.InnerText = value;
                        }
                    }
                }
            }
        }
    }

    public class SOLMETORSettingsEditorUMOne : SettingsEditorBase
    {
        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            if (EnablerManager.IsDeviceEnabled("SOLMETOR"))
            {
                XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='UserModeRuntime\\Settings\\one']");
                if (node != null)
                {
                    foreach (XmlNode subNode in node.ChildNodes)
                    {
                        if (subNode.OuterXml.IndexOf("UM_RETAILER_CD_OUTPUT_ENABLED") >= 0)
                        {
                            subNode.InnerText = "true";
                        }
                    }
                }
            }

            return true;
        }
    }

    public class ProductBundleSettingsEditor : SettingsEditorBase
    {
        // txm157630, make DuplexGreetingCard the default bundle.
        // The edit modifies the first DuplexGreeting5x7 bundle to have a quantity of 4
        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            XmlNode selectedNode = null;  // always use the first of the possibly multiple nodes

            // Use XPath to find all the bundles
            XmlNodeList nodelist = doc.DocumentElement.SelectNodes("ProductBundle");
            
            foreach (XmlNode bundle in nodelist)
            {
                bool found = false;

                if (bundle.OuterXml.Contains("DuplexGreeting5x7") )
                {
                    selectedNode = bundle;              
                    found = true;
                    break;  
                }

                if (found)
                {
                    break;
                }

            }
            // Update Quantity node in isolated BundleComponent Node
            if (selectedNode != null)
            {
                foreach (XmlNode subNode in selectedNode.ChildNodes)
                {
                    if (subNode.OuterXml.Contains("Quantity"))
                    {
                        subNode.InnerText = "4";
                    }

                }

                // Then update the Saved Settings Version to 1.1...
                XmlNode probableSavedSettingsVersion = doc.DocumentElement.SelectSingleNode("SaveSettingsVersion");
                if (probableSavedSettingsVersion != null)
                {
                    foreach (XmlNode versionNode in probableSavedSettingsVersion.ChildNodes)
                    {
                        versionNode.InnerText = "1.1";  
                    }

                }

            }       

            return true;
        }
    }

    public class RPZenriTiaSettingsEditor : SettingsEditorBase
    {
        private const string REST_TEST_OrderServiceURL = "https://ws.test.photoorders.example/vasp2/rest/order";
        private const string REST_PROD_OrderServiceURL = "https://ws.photoorders.example/vasp2/rest/order";

        public RPZenriTiaSettingsEditor()
        { }

        // Setup RPG RTAgent settings 
        // Set the Device country code, language code for the device
        // Update the REST server settings based on the service URL
        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            bool ok = false;

            try
            {
                StringBuilder strBuilder = new StringBuilder();

                //txm205040 - Setup Device Country Code
                string deviceCountryCode = string.Empty;
                XmlNode deviceCountryCodeNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RPZenriTia']/AddValue[@Name='DeviceCountryCode']");
                if (deviceCountryCodeNode != null && !String.IsNullOrEmpty(deviceCountryCodeNode.InnerText))
                { deviceCountryCode = deviceCountryCodeNode.InnerText; }
                strBuilder.AppendFormat("{1}DeviceCountryCode={0}{1}", deviceCountryCode, Environment.NewLine);

                // Setup Device Country 2 char code
                XmlNode deviceCountry2CodeNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RPZenriTia']/AddValue[@Name='DeviceCountry2Code']");
                if (deviceCountry2CodeNode != null && String.IsNullOrEmpty(deviceCountry2CodeNode.InnerText))
                {
                    string retCountryCode = deviceCountryCode.Length > 0 ? deviceCountryCode : RetailerSettings.LookUpRetailerDefinition("CountryCode").CurrentValue;
                    if (retCountryCode.Length > 0)
                    {
                        deviceCountry2CodeNode.InnerText = Cfg.GetString("CountryCodeMap", retCountryCode);
                        ok = true; // need to save setting file
                        strBuilder.AppendFormat("DeviceCountry2Code={0}{1}", deviceCountry2CodeNode.InnerText, Environment.NewLine);
                    }
                }

                // Setup Device Language Code
                XmlNode deviceLanuageCode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RPZenriTia']/AddValue[@Name='DeviceLanguage2Code']");
                if (deviceLanuageCode != null && String.IsNullOrEmpty(deviceLanuageCode.InnerText))
                {
                    deviceLanuageCode.InnerText = EIAHelper.PrimaryCultureCodePrefix;
                    ok = true; // need to save setting file
                    strBuilder.AppendFormat("DeviceLanguage2Code={0}{1}", deviceLanuageCode.InnerText, Environment.NewLine);
                }

                // (txm213294 - Update REST settings in case they didn't get updated during BNBOSS-72 )
                XmlNode deviceServiceURLNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RPZenriTia']/AddValue[@Name='DeviceServiceURL']");
                if (deviceServiceURLNode != null && deviceServiceURLNode.InnerText != null && deviceServiceURLNode.InnerText.Contains(".test."))
                {
                    XmlNode orderService2RESTServerNode = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RPZenriTia']/AddValue[@Name='OrderService2RESTServer']");
                    if (orderService2RESTServerNode != null && orderService2RESTServerNode.InnerText != null && (orderService2RESTServerNode.InnerText != "TEST"))
                    {
                        orderService2RESTServerNode.InnerText = "TEST";
                        ok = true; // need to save setting file
                        strBuilder.AppendFormat("OrderService2RESTServer=TEST{0}", Environment.NewLine);
                    }
                }

                XmlNode orderService2RESTURLNode_TEST = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RPZenriTia']/AddValue[@Name='OrderService2RESTURL.TEST']");
                if (orderService2RESTURLNode_TEST != null && orderService2RESTURLNode_TEST.InnerText != null && String.IsNullOrEmpty(orderService2RESTURLNode_TEST.InnerText))
                {
                    orderService2RESTURLNode_TEST.InnerText = REST_TEST_OrderServiceURL;
                    ok = true; // need to save setting file
                    strBuilder.AppendFormat("OrderService2RESTURL.TEST={0}{1}", orderService2RESTURLNode_TEST.InnerText, Environment.NewLine);

                }

                XmlNode orderService2RESTURLNode_PROD = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RPZenriTia']/AddValue[@Name='OrderService2RESTURL.PROD']");
                if (orderService2RESTURLNode_PROD != null && orderService2RESTURLNode_PROD.InnerText != null && String.IsNullOrEmpty(orderService2RESTURLNode_PROD.InnerText))
                {
                    orderService2RESTURLNode_PROD.InnerText = REST_PROD_OrderServiceURL;
                    ok = true; // need to save setting file
                    strBuilder.AppendFormat("OrderService2RESTURL.PROD={0}{1}", orderService2RESTURLNode_PROD.InnerText, Environment.NewLine);
                }

                Logger.LogInfo("RPZenriTiaSettingsEditor: UpdateSettings: {0}", strBuilder);
            }

            catch (Exception ex)
            {
                ok = false;
                Logger.LogErr("RPZenriTiaSettingsEditor: UpdateSettings exception: {0}", ex.Message);

            }
            return ok;
        }

    }

    public class ThermalFavoritesSettingsEditor : SettingsEditorBase
    {
        private XmlDocument _savedSettings;

        public ThermalFavoritesSettingsEditor()
        {
        }

        /// <summary>
        /// Have to get this information from the default settings instead of the machine settings because the default settings 
        /// sets the enlargement based on what the default sizes are in the RetailerSizes.config file, but we need the machine defaults.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="fav1"></param>
        /// <param name="fav2"></param>        
        /// <returns></returns>
        public bool UpdateFavoriteEnlargements(XmlDocument doc, string fav1, string fav2)
        {
            bool fav1None = false;
            bool fav2None = false;

            // Update default favorites in Thermal as well.
            XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='ThermalSettingsValues']");
            if (node != null)
            {
                foreach (XmlNode subNode in node.ChildNodes)
                {
                    if ((subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite1")) && (subNode.InnerText.ToLower().Equals("none")))
                    {
                        fav1None = true;
                    }
                    if ((subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite2")) && (subNode.InnerText.ToLower().Equals("none")))
                    {
                        fav2None = true;
                    }
                }
            }

            if (fav1None)
            {
                if (fav2None)
                {
                    node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='ThermalSettingsValues']");
                    if (node != null)
                    {
                        foreach (XmlNode subNode in node.ChildNodes)
                        {
                            if (subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite1"))
                            {
                                subNode.InnerText = fav1;
                            }
                            if (subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite2"))
                            {
                                subNode.InnerText = fav2;
                            }
                        }
                    }
                }
            }
            return true;
        }

        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            bool ok = false;

            _savedSettings = doc;

            ok = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");

            return ok;
        }
    }

    public class OrderManSettingsEditor : SettingsEditorBase
    {
        public OrderManSettingsEditor()
        {
        }

        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='OrderManSettingsValues\\ViewCompletedOrders']");
            foreach (XmlNode subNode in node.ChildNodes)
            {
                if (subNode.OuterXml.IndexOf("Enabled") >= 0)
                {
                    subNode.InnerText = "True";
                }
            }

            node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='OrderManSettingsValues\\CribReleasePrintReceipt']");
            foreach (XmlNode subNode in node.ChildNodes)
            {
                if (subNode.OuterXml.IndexOf("Enabled") >= 0)
                {
                    subNode.InnerText = "True";
                }
            }

            node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='OrderManSettingsValues\\ViewImportQueue']");
            foreach (XmlNode subNode in node.ChildNodes)
            {
                if (subNode.OuterXml.IndexOf("Enabled") >= 0)
                {
                    subNode.InnerText = "True";
                }
            }

            return true;
        }
    }

    public class CfgSettingsEditor : SettingsEditorBase
    {

        public CfgSettingsEditor()
        {
        }

        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='Localization\\Language']");
            foreach (XmlNode subNode in node.ChildNodes)
            {  
                if (subNode.InnerText.Equals("Japanese"))
                {
                    subNode.InnerText = "English - US";
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Settings editor for Sheet Pricing in Retailers Settings.
    /// </summary>
    public class SheetPricingSettingsEditor : SettingsEditorBase, ISettingsEditor2 {

        const string CopyPricesKey = "PricingSettingsPrivate\\Upgrade\\CopyPrices";

        public SheetPricingSettingsEditor() { }

        public bool UpdateSettings(XmlDocument doc, string loadVersion, double fileVersion)
        {
            bool needTo1To11Upgrade = fileVersion < 1.1; // THERMAL_SHEET_A4 and SCANNED_THERMAL_SHEET_A4
            bool needTo11To12Upgrade = fileVersion < 1.2; // Everything

            int lastPriceId = 0; // we will find the last Price ID in the file

            // Upgrade 1.0 - XML to 1.1
            if (needTo11To12Upgrade) {
                // find all the existing pricing nodes
                XmlNodeList priceList = doc.DocumentElement.SelectNodes("Price");

                // store a reference to the Thermal and Scanned nodes, we need these as parent nodes when creating new ones
                var thermalA4Nodes = new List<XmlNode>();
                var thermalA4BtcNodes = new List<XmlNode>();
                var scannedThermalA4Nodes = new List<XmlNode>();
                var scannedThermalA4BtcNodes = new List<XmlNode>();

                string priceId = null; // track last known priceId

                // iterate over pricing nodes
                foreach (XmlNode priceNode in priceList)
                {
                    // iterate over node childeren
                    XmlNodeList nodeList = priceNode.ChildNodes;
                    foreach (XmlNode childNode in nodeList)
                    {
                        // find the PriceableItemId nodes that match our rule
                        if (needTo1To11Upgrade && childNode.Name.Equals("PriceableItemId"))
                        {
                            if (childNode.InnerText.Equals("THERMAL_SHEET_A4"))
                            {
                                thermalA4Nodes.Add(priceNode); // store away the parent price node for Thermal A4...
                            }
                            else if (childNode.InnerText.Equals("THERMAL_SHEET_A4_BTC"))
                            {
                                thermalA4BtcNodes.Add(priceNode); // store away the parent price node for Thermal A4 BTC...
                            }
                            else if (childNode.InnerText.Equals("SCANNED_THERMAL_SHEET_A4"))
                            {
                                scannedThermalA4Nodes.Add(priceNode); // store away the parent price node for Scanned Thermal A4...
                            }
                            else if (childNode.InnerText.Equals("SCANNED_THERMAL_SHEET_A4_BTC"))
                            {
                                scannedThermalA4BtcNodes.Add(priceNode); // store away the parent price node for Scanned Thermal A4 BTC...
                            }
                        }
                        // see if we need to look for the highest priceId
                        if (childNode.Name.Equals("PriceID"))
                        {
                            priceId = childNode.InnerText;
                        }

                        lastPriceId = DetermineLastPriceId(lastPriceId, priceId);
                    }
                }

                lastPriceId++; // increment id for new nodes

                // If needed, create the new nodes based on what we found, and append it to the list
                if (needTo1To11Upgrade)
                {
                    // Add thermal nodes
                    foreach (XmlNode node in thermalA4Nodes)
                    {
                        doc.DocumentElement.AppendChild(GetNewNode(node, "THERMAL_SHEET_8X12", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "THERMAL_SHEET_WALLETS", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "THERMAL_SHEET_A4_PACKAGES", lastPriceId++));
                    }

                    // Add thermal BTC nodes
                    foreach (XmlNode node in thermalA4BtcNodes)
                    {
                        doc.DocumentElement.AppendChild(GetNewNode(node, "THERMAL_SHEET_8X12_BTC", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "THERMAL_SHEET_WALLETS_BTC", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "THERMAL_SHEET_A4_PACKAGES_BTC", lastPriceId++));
                    }

                    // Add scanned thermal nodes
                    foreach (XmlNode node in scannedThermalA4Nodes)
                    {
                        doc.DocumentElement.AppendChild(GetNewNode(node, "SCANNED_THERMAL_SHEET_8X12", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "SCANNED_THERMAL_SHEET_WALLETS", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "SCANNED_THERMAL_A4_PACKAGES", lastPriceId++));
                    }

                    // Add scanned thermal BTC nodes
                    foreach (XmlNode node in scannedThermalA4BtcNodes)
                    {
                        doc.DocumentElement.AppendChild(GetNewNode(node, "SCANNED_THERMAL_SHEET_8X12_BTC", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "SCANNED_THERMAL_SHEET_WALLETS_BTC", lastPriceId++));
                        doc.DocumentElement.AppendChild(GetNewNode(node, "SCANNED_THERMAL_A4_PACKAGES_BTC", lastPriceId++));
                    }
                }
            }

            // Upgrade 1.1 - XML to 1.2
            if (needTo11To12Upgrade)
            {
                // copy prices per Cfg file CopyPricesKey
                foreach (string id in Cfg.GetValueNames(CopyPricesKey))
                {
                    string xpathQuery = string.Format("//PriceableItemId[text()='{0}']", id);
                    XmlNodeList pricings = doc.DocumentElement.SelectNodes(xpathQuery);

                    if (null != pricings && 0 < pricings.Count)
                    {
                        string[] items = Cfg.GetString(CopyPricesKey, id).Split(',');
                        foreach (XmlNode pricing in pricings)
                        {
                            // for each new matching PriceableItemId
                            foreach (string item in items)
                            {
                                // append new copied price node
                                doc.DocumentElement.AppendChild(GetNewNode(pricing.ParentNode, item, lastPriceId++));
                            }
                        }
                    }
                    else
                    {
                        // if copying without finding pricing, log out a warning
                        new Velneto.RetailPlatform.Logging.LoggingHelper("SavedSettingsEditor").LogWarn("Did not find PriceableItemId {0} in saved XML file", id);
                    }
                }
            }

            // Upgrade 1.1 - XML to 1.2
            if (needTo11To12Upgrade)
            {
                // Copy prices to new priceable items (e.g., ...MATTE).
                CopyPricesToMattePriceableItems(doc, "MattePriceableItems1.2", ref lastPriceId);
            }

            // Update version of file
            // Then update the Saved Settings Version to ...
            XmlNode probableSavedSettingsVersion = doc.DocumentElement.SelectSingleNode("SaveSettingsVersion");
            if (probableSavedSettingsVersion != null) {
                foreach (XmlNode versionNode in probableSavedSettingsVersion.ChildNodes) {
                    versionNode.InnerText = "1.2";
                }
            }

            return true;
        }

        private int DetermineLastPriceId(int lastPrice, string currentPriceID) {
            int currentPrice = 0;

            currentPrice = Convert.ToInt32(currentPriceID);

            // see if the price Id variable should be updated...
            if (lastPrice > currentPrice) {
                currentPrice = lastPrice;
            }

            return currentPrice;
        }

        /// <summary>
        /// Copy existing prices to new priceable items, and use them as the new default prices.  (This was
        /// introduced for BNBOSS-96, matte paper prices).
        /// </summary>
        /// <param name="doc">Saved XML document from which to find existing prices.</param>
        /// <param name="key">e.g., "MattePriceableItems1.2" - must be found in "PricingSettingsPrivate\Upgrade".</param>
        /// <param name="lastPriceId">Priceable item ID </param>
        private void CopyPricesToMattePriceableItems(XmlDocument doc, string key, ref int lastPriceId) {
            string pathKey = ConfigUtil.PathCombine("PricingSettingsPrivate\\Upgrade", key);
            string[] ids = Cfg.GetValueNames(pathKey); // The file keys, e.g., LABPCS_4x6_MATTE
            foreach (string id in ids) {
                if (!id.EndsWith("_MATTE")) {
                    Logger.LogWarn("Id [{0}] from {1} does not end with _MATTE; product skipped.", id, pathKey);
                    continue;
                }
                string idWithoutMatte = id.Substring(0, id.Length - "_MATTE".Length); // LABPCS_4x6_MATTE becomes LABPCS_4x6            

                string xpathQuery = string.Format("//Price/PriceableItemId[text()='{0}']", idWithoutMatte);
                XmlNodeList pricings = doc.DocumentElement.SelectNodes(xpathQuery);
                if (null != pricings && 0 < pricings.Count) {
                    foreach (XmlNode pricing in pricings) {
                        // for each new matching PriceableItemId - create a new node, then append it
                        XmlNode newNode = GetNewNode(pricing.ParentNode, id, lastPriceId++);
                        doc.DocumentElement.AppendChild(newNode);
                    }
                }
                else {
                    Logger.LogWarn("Did not find PriceableItemId {0} in saved XML file; no price to copy to {1}.", idWithoutMatte, id);
                }
            }
        }

        /// <summary>
        /// Mimic an existing node, but override two sub-elements in that node
        /// </summary>
        /// <param name="existingNode">The existing node</param>
        /// <param name="priceItemId"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        private XmlNode GetNewNode(XmlNode existingNode, string priceItemId, int ID) {
            // we need to clone the node because if we just change the nodes and it's the same
            // parent as the existing nodes it will just overwrite them
            XmlNode clone = existingNode.Clone();

            // copy the parent
            XmlNodeList nodelist = clone.ChildNodes;
            foreach (XmlNode childNode in nodelist) {
                if (childNode.Name.Equals("PriceID")) {
                    childNode.InnerText = Convert.ToString(ID);
                }
                else if (childNode.Name.Equals("PriceableItemId")) {
                    childNode.InnerText = priceItemId;
                }
            }

            return clone;
        }
    }

    public class RBMCfgSettingsEditor : SettingsEditorBase
    {
        public RBMCfgSettingsEditor()
        {
        }

        /// <summary>
        /// <AddKey Name="RemoteMgrSettingsPrivate\RemoteBusinessManager">
        /// <AddValue Name="enabled">false</AddValue>
        /// <AddValue Name="rbmLocationKeyLab">test</AddValue>
        /// <AddValue Name="rbmLocationKeyKiosk">test</AddValue>
        /// <AddValue Name="rbmLocationKeyRPG">test</AddValue>
        /// <AddValue Name="rbmLocationKeyLMP">test</AddValue>
        /// <AddValue Name="schedule1Time">60</AddValue>
        /// <AddValue Name="schedule2Time">90</AddValue>
        /// <AddValue Name="schedule3Time">1440</AddValue>
        /// <AddValue Name="schedule1Data">BIT</AddValue>
        /// <AddValue Name="schedule2Data">LIFE</AddValue>
        /// <AddValue Name="schedule3Data">SERVICE</AddValue>
        /// <AddValue Name="healthDataEnabled">true</AddValue>
        /// <AddValue Name="businessDataEnabled">true</AddValue>
        /// <AddValue Name="configurationDataEnabled">true</AddValue>
        /// <AddValue Name="serviceAlertsEnabled">false</AddValue>
        /// <AddValue Name="businessDataLastMined">20110518091200</AddValue>
        /// <AddValue Name="genServiceAlert">false</AddValue>
        /// <AddValue Name="serviceAlertUSERinvResolved">false</AddValue>
        /// <AddValue Name="serviceAlertRetailerSettings">false</AddValue>
        /// <AddValue Name="serviceAlertJTFFileMissing">true</AddValue>
        /// </AddKey>
        /// 
        /// <AddKey Name="RemoteMgrSettingsPrivate\RemoteBusinessManager">
        /// <AddValue Name="enabled">true</AddValue>
        /// <AddValue Name="rbmLocationKeyLab">00000001</AddValue>
        /// <AddValue Name="rbmLocationKeyKiosk">none</AddValue>
        /// <AddValue Name="rbmLocationKeyRPG">none</AddValue>
        /// <AddValue Name="rbmLocationKeyLMP">none</AddValue>
        /// <AddValue Name="schedule1Time">60</AddValue>
        /// <AddValue Name="schedule2Time">90</AddValue>
        /// <AddValue Name="schedule3Time">1440</AddValue>
        /// <AddValue Name="schedule5Time">15</AddValue>
        /// <AddValue Name="schedule1Data">BIT</AddValue>
        /// <AddValue Name="schedule2Data">LIFE</AddValue>
        /// <AddValue Name="schedule3Data">SERVICE</AddValue>
        /// <AddValue Name="schedule5Data">LIFE</AddValue>
        /// <AddValue Name="healthDataEnabled">true</AddValue>
        /// <AddValue Name="businessDataEnabled">true</AddValue>
        /// <AddValue Name="configurationDataEnabled">false</AddValue>
        /// <AddValue Name="serviceAlertsEnabled">true</AddValue>
        /// <AddValue Name="businessDataLastMined">20110720185319</AddValue>
        /// <AddValue Name="genServiceAlert">false</AddValue>
        /// <AddValue Name="serviceAlertUSERinvResolved">false</AddValue>
        /// <AddValue Name="serviceAlertRetailerSettings">false</AddValue>
        /// <AddValue Name="serviceAlertJTFFileMissing">true</AddValue>
        /// </AddKey>
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="loadVersion"></param>
        /// <returns></returns>       
        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            //// old key
            try
            {
                XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RemoteMgrSettingsPrivate\\RemoteBusinessManager']");
                if (node != null)
                {
                    XmlNode valueNode = node.SelectSingleNode("AddValue[@Name='enabled']");
                    if (valueNode.InnerText.Equals("true") || valueNode.InnerText.Equals("True"))
                    {
                        RBMHelper.Enabled = true;
                        RBMHelper.EnableRBMAlarmMonitor();
                        // auto enabler for RBM diag
                        EnablerManager.EnableThis("RBMWanted");
                    }
                    node.RemoveChild(valueNode);
                    
                    valueNode = node.SelectSingleNode("AddValue[@Name='businessDataLastMined']");
                    RBMHelper.BusinessDataLastMined = valueNode.InnerText;
                    node.RemoveChild(valueNode);

                    valueNode = node.SelectSingleNode("AddValue[@Name='genDiagBusinessData']");
                    if (valueNode.InnerText.Equals("true") || valueNode.InnerText.Equals("True"))
                    {
                        RBMHelper.IncludeTLOGinRBMDiag = true;
                    }
                    node.RemoveChild(valueNode);

                    // remove unused keys
                    valueNode = node.SelectSingleNode("AddValue[@Name='healthDataEnabled']");
                    if (valueNode != null)
                    {
                        node.RemoveChild(valueNode);
                    }

                    valueNode = node.SelectSingleNode("AddValue[@Name='configurationDataEnabled']");
                    if (valueNode != null)
                    {
                        node.RemoveChild(valueNode);
                    }
                    
                    valueNode = node.SelectSingleNode("AddValue[@Name='serviceAlertsEnabled']");
                    if (valueNode != null)
                    {
                        node.RemoveChild(valueNode);
                    }                    

                    valueNode = node.SelectSingleNode("AddValue[@Name='businessDataEnabled']");
                    if (valueNode != null)
                    {
                        node.RemoveChild(valueNode);
                    }
                }
            }

            catch (Exception ex)
            {
                ex = ex; // Debugging
             }

            // new key
            try
            {
                XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='RBMPrivate\\RemoteBusinessManager']");
                if (node != null)
                {
                    XmlNode valueNode = node.SelectSingleNode("AddValue[@Name='enabled']");
                    if (valueNode != null && Boolean.Parse(valueNode.InnerText))
                    {
                        RBMHelper.Enabled = true;
                        RBMHelper.EnableRBMAlarmMonitor();
                        // auto enabler for RBM diag
                        EnablerManager.EnableThis("RBMWanted");
                    }
                }
            }

            catch (Exception ex)
            {
                ex = ex; // Debugging
            }

            return true;
        }
    }

    public class LabFavoritesSettingsEditor : SettingsEditorBase
    {
        private XmlDocument _savedSettings;

        public LabFavoritesSettingsEditor()
        {
        }

        /// <summary>
        /// Have to get this information from the default settings instead of the machine settings because the default settings 
        /// sets the enlargement based on what the default sizes are in the RetailerSizes.config file, but we need the machine defaults.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="fav1"></param>
        /// <param name="fav2"></param>        
        /// <returns></returns>
        public bool UpdateFavoriteEnlargements(XmlDocument doc, string fav1, string fav2)
        {
            bool fav1None = false;
            bool fav2None = false;

            // Update default favorites in Lab as well.
            XmlNode node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='LabSettingsValues']");
            if (node != null)
            {
                foreach (XmlNode subNode in node.ChildNodes)
                {
                    if ((subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite1")) && (subNode.InnerText.ToLower().Equals("none")))
                    {
                        fav1None = true;
                    }
                    if ((subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite2")) && (subNode.InnerText.ToLower().Equals("none")))
                    {
                        fav2None = true;
                    }
                }
            }

            if (fav1None)
            {
                if (fav2None)
                {
                    node = doc.DocumentElement.SelectSingleNode("AddKey[@Name='LabSettingsValues']");

                    if (node != null)
                    {
                        foreach (XmlNode subNode in node.ChildNodes)
                        {
                            if (subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite1"))
                            {
                                subNode.InnerText = fav1;
                            }
                            if (subNode.OuterXml.Contains("PrintProductsStandardSizeFavorite2"))
                            {
                                subNode.InnerText = fav2;
                            }
                        }
                    }
                }
            }

            return true;
        }

        public override bool UpdateSettings(XmlDocument doc, string loadVersion)
        {
            bool ok = false;

            _savedSettings = doc;

            if (EnablerManager.IsDeviceEnabled("AnyLabExceptMWFamily"))
            {
                ok = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");
            }
            else if (EnablerManager.IsDeviceEnabled("AnyMasterworld"))
            {
                ok = true;
                //defect 20420, no need to update.
            }
            else if (EnablerManager.IsDeviceEnabled("MFD"))
            {
                ok = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x12");
            }
            else
            {
                ok = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");
            }


            return ok;
        }
    }

    public class ThermalBTCProductsSettingsEditor : SettingsEditorBase, ISettingsEditor3 {
        private XmlDocument _savedSettings;

        public ThermalBTCProductsSettingsEditor() { }

        private bool UpdateFavoriteEnlargementsSetting() {
            bool ok = false;
            bool somethingDone = true;

            if (somethingDone)
            {
                if (EnablerManager.IsDeviceEnabled("AnyThermalBTC"))
                {
                    ok = UpdateFavoriteEnlargements(_savedSettings, "5x7", "8x10");
                }
            }

            return ok;
        }

        private bool UpdateFavoriteEnlargements(XmlDocument doc, string fav1, string fav2) {
            string favoriteSize1 = "none";
            string favoriteSize2 = "none";

            favoriteSize1 = Cfg.GetString("BtcSettingsValues\\Thermal\\", "PrintProductsStandardSizeFavorite1", "none");
            favoriteSize2 = Cfg.GetString("BtcSettingsValues\\Thermal\\", "PrintProductsStandardSizeFavorite2", "none");

            XmlNodeList list = doc.DocumentElement.SelectNodes("ProductDestination");
            if (list != null) {
                foreach (XmlNode productItemNode in list) {
                    foreach (XmlNode node in productItemNode) {
                        if (node.LocalName.Equals("ProductId")) {
                            if ((node.InnerText.ToLower().Equals(favoriteSize1)) || (node.InnerText.ToLower().Equals(favoriteSize2))) {
                                foreach (XmlNode productNode in productItemNode) {
                                    if (productNode.LocalName.Equals("Destination")) {
                                        if ((productNode.InnerText.Equals("8XXXLP")) || (productNode.InnerText.Equals("68XXLP"))) {
                                            foreach (XmlNode value in productItemNode) {
                                                if (value.LocalName.ToLower().Equals("isbtcenabled")) {
                                                    value.InnerText = "true";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //Update Saved Settings Version
                XmlNode probableSavedSettingsVersion = doc.DocumentElement.SelectSingleNode("SaveSettingsVersion");
                if (probableSavedSettingsVersion != null) {
                    foreach (XmlNode node in probableSavedSettingsVersion.ChildNodes) {
                        node.InnerText = "1.3";  //Update to..
                    }
                }
            }
            return true;
        }

        public bool UpdateSettings(XmlDocument doc, string loadVersion, double fileVersion) {
            return UpdateSettings(doc, loadVersion, fileVersion, null);
        }

        /// <summary>
        /// Look for product/destinations in the the incoming(priorif new isn't there) version that match the criteria for BTC tier and
        /// set the new Product/destination based on that.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="loadVersion"></param>
        /// <param name="fileVersion"></param>
        /// <param name="filter">something to apply to limit to only a few products </param>
        /// <returns></returns>
        public bool UpdateSettings(XmlDocument doc, string loadVersion, double fileVersion, string filter) {
            bool ok = false;

            _savedSettings = doc;

            //turn on BTC enabled for any products that had a BTC (8x12 destination) that was in the BTC(just destination).
            PropogateBTCProductEnablementToNewServiceLevels(doc, fileVersion, filter);

            ok = UpdateFavoriteEnlargementsSetting();

            _savedSettings = null; //!!!! Caution do not update yet! InitializeSettings will load it's settings automatically calling recompute process.
            return ok;
        }

        private void PropogateBTCProductEnablementToNewServiceLevels(XmlDocument doc, double fileVersion, string filter) {
            //Fix for defect 8358
            if (fileVersion < 1.3) {
                IBOFactory bOFactory = new BOFactory();
                IRowCollection DestProductSetCollection = (IRowCollection)bOFactory.GetBO("ProductDestinationCollection", true);

                string query = "ProductDestination";
                if (null != filter && 0 < filter.Length) {
                    query += "[" + filter + "]";
                }
                XmlNodeList list = doc.DocumentElement.SelectNodes(query);
                if (list != null) {
                    foreach (XmlNode productItemNode in list) {
                        try {
                            XmlElement tierNode = productItemNode["tier"];
                            if (null != tierNode) {
                                string tier = tierNode.InnerText;
                                if (fileVersion < 1.2) { //only partially fix for BTC3REQ release - skipping for the sake of time.
                                    if (tier == "TierBTC") {
                                        string isBTCEnabled = productItemNode["IsBTCEnabled"].InnerText;
                                        bool isEnabled = bool.Parse(isBTCEnabled);

                                        string productId = productItemNode["ProductId"].InnerText;
                                        string destination = productItemNode["Destination"].InnerText;

                                        foreach (IRow destProductSetRow in ((IRowCollectionBase)DestProductSetCollection).FindRows("productid='" + productId.Replace("'", "''") + "' AND destination='" + destination.Replace("'", "''") + "' AND tier in ('TierBTC2','TierR2 (Scanned/Thermal/BTC2)')")) {
                                            destProductSetRow["IsBTCEnabled"] = isEnabled;
                                            ((IBusinessObj)destProductSetRow).Update(false);
                                        }
                                    }
                                }
                            }
                            else {
                                if (fileVersion < 1.3) {
                                    //we have killed in select some destinations so we are missing some of the bTCEnable flag...
                                    string localFilter = "ProductDestination[ProductId='" + productItemNode["ProductId"].InnerText + "'";
                                    if (null != filter && 0 < filter.Length) {
                                        localFilter += " and " + filter;
                                    }
                                    localFilter += "]";
                                    XmlNodeList dests = doc.DocumentElement.SelectNodes(localFilter);
                                    foreach (XmlNode dest in dests) {
                                        if (null != (tierNode = dest["tier"])) {
                                            string tier = tierNode.InnerText;
                                            if ((tier == "TierBTC") || (tier == "TierBTC2") || (tier == "TierBTC5")) {
                                                dest["IsBTCEnabled"].InnerText = productItemNode["IsBTCEnabled"].InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }


                ((IBusinessObj)DestProductSetCollection).Dispose(); //We are done with it.-
            }
        }
    }
}
