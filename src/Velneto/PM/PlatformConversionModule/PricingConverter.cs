/*
 * Builds the target pricing XML from three sources and saves it. First it loads a lookup file that
 * maps source price category names to target item ids. Next it reads the source rowset into
 * PriceBands grouped by category and minimum quantity. For each mapped category it then writes
 * PriceableItem and Price nodes, and finally it adds tax and fee entries read from the registry.
 * The converter is a lazily created singleton. Initialize fixes the three file paths from the
 * first config it sees, and ConvertPriceSettings returns null on success or an error document when
 * an input file can't be loaded.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;

namespace Velneto.PM.PlatformConversionModule
{
    public class PricingConverter
    {
        /// <summary>
        /// Created at most once by Instance and shared by every caller afterwards.
        /// </summary>
        private static PricingConverter priceConv = null;

        // Define a small class to prevent false lock contention 
        // from class-wide objects.
        private static readonly ConversionSupport.Padlock padlock =
            new ConversionSupport.Padlock();

        public static PricingConverter Instance
        {
            get
            {
                // Lazy initialization with locking
                lock (padlock)
                {
                    // The check and the creation both happen under the lock, so concurrent first
                    // calls still create only one instance.
                    if (priceConv == null)
                    {
                        priceConv = new PricingConverter();
                    }
                }
                return priceConv;
            }
        }

        // local vars for pricing
        private string _pricingFilename;
        private string _pricingSourceFile;
        private string _pricingLUT;

        public static string PRICING_TAG = "Pricing";


        /// <summary>
        /// Once set, later Initialize calls keep the first paths. A second ConvertPriceSettings
        /// with a different config still reads and writes the files named by the first one.
        /// </summary>
        private bool m_Initialized = false;
        public void Initialize(XmlDocument configFile)
        {
            if (!m_Initialized)
            {
                // The output file is TargetPath combined with PricingFilename, while both inputs
                // are resolved under SourcePath.
                _pricingFilename = Path.Combine(ConversionSupport.ConfigFind(configFile, "TargetPath"),
                                ConversionSupport.ConfigFind(configFile, "PricingFilename"));
                _pricingSourceFile = Path.Combine(ConversionSupport.ConfigFind(configFile, "SourcePath"),
                                ConversionSupport.ConfigFind(configFile, "PricingSourceFile"));
                _pricingLUT = Path.Combine(ConversionSupport.ConfigFind(configFile, "SourcePath"),
                                ConversionSupport.ConfigFind(configFile, "PricingLUT"));
                m_Initialized = true;
            }
        }






        /* Conversion of pricing settings works as follows:
         * using the lut file, find Value Name(String on KPH):Velneto Element Name (MCS Service Center/custom lookup)
         * using the lut, tell the kphPricingData loader to look for the associated velneto element name, then build the XML PriceableItem Node
         * using the velneto name the lut, find the associated service center's price pricing.xml table
         * using the kphPricingData loader for that velneto element (using the minqty as the key) build the XML Price
         * */
        public XmlDocument ConvertPriceSettings(XmlDocument configFile)
        {
            XmlDocument lutDoc = null;
        
            Initialize(configFile);

            // If the lookup file is missing or fails to parse, nothing is written and an error
            // document naming the path is returned.
            if (!LoadPricingXMLDoc(_pricingLUT, ref lutDoc))
            {
                return ConversionSupport.createErrorDoc("Error loading Pricing LUT doc", _pricingLUT);
            }
            
            XmlElement lutElement = lutDoc.DocumentElement;
            // GetElementsByTagName matches Value elements at any depth under the root, not only
            // direct children.
            XmlNodeList dataNodes = lutElement.GetElementsByTagName("Value");
            Hashtable priceItemIdTable = new Hashtable();
            ArrayList  kphHashKeys = new ArrayList();

            for (int i = 0; i < dataNodes.Count; i++)
            {

                XmlAttributeCollection attributes = dataNodes[i].Attributes;
                // Hashtable.Add throws on a repeated Name. Because this loop runs before the try
                // block, that exception reaches the caller. A Value without a Name attribute fails
                // the same way.
                priceItemIdTable.Add(attributes["Name"].InnerText, dataNodes[i].InnerText);
                // The names are also kept in a list because Hashtable enumeration order is
                // unspecified. Walking this list makes the output follow the lookup file's order.
                kphHashKeys.Add(attributes["Name"].InnerText);
               
            }

            //Main price node
            XmlDocument mainPriceDoc = new XmlDocument();
            // The root must exist before any PriceNodes call, since those helpers append under
            // doc.FirstChild.
            mainPriceDoc.AppendChild(mainPriceDoc.CreateElement(PRICING_TAG));

            //pricing database for new pricing
            XmlDocument pricingDoc = null;

            if (!LoadPricingXMLDoc(_pricingSourceFile, ref pricingDoc))
            {
                return ConversionSupport.createErrorDoc("Error loading 5.2 pricing xml document", _pricingSourceFile);
            }

            try
            {
                lutElement = pricingDoc.DocumentElement;
                
                // "z:row" is matched as a qualified name, so the source rows must use exactly that
                // prefix.
                XmlNodeList pricingDocNodes = lutElement.GetElementsByTagName("z:row");
                System.Collections.IEnumerator pricingNodeEnumerator = pricingDocNodes.GetEnumerator();
                Hashtable priceBandTable = new Hashtable();

              
                
                while (pricingNodeEnumerator.MoveNext())
                {
                    XmlNode currentNode = (XmlNode)pricingNodeEnumerator.Current;
                    XmlAttributeCollection attributes = currentNode.Attributes;

                    // The rows form a two-level table: PriceCategory maps to a table of
                    // LowQtyLimit, which maps to a PriceBand. Only the first row for each category
                    // and limit pair is kept. For example, rows (A,1), (A,1), (A,5) give category
                    // A two bands, keyed "1" and "5".
                    if (priceBandTable.ContainsKey(attributes["PriceCategory"].InnerText))
                    {
                        Hashtable minPriceLevelTable = priceBandTable[attributes["PriceCategory"].InnerText] as Hashtable;

                        if (!minPriceLevelTable.ContainsKey(attributes["LowQtyLimit"].InnerText))
                        {
                            // FlatPrice fills both band-price fields and UnitPrice fills both
                            // sole-price fields, so the Units and Moolah values written later are
                            // identical.
                            PriceBand priceband = new PriceBand(attributes["LowQtyLimit"].InnerText, attributes["FlatPrice"].InnerText, attributes["UnitPrice"].InnerText, attributes["FlatPrice"].InnerText, attributes["UnitPrice"].InnerText);
                            minPriceLevelTable.Add(attributes["LowQtyLimit"].InnerText, priceband);
                        }
                    }
                    else
                    {
                        Hashtable minPriceLevelTable = new Hashtable();

                        PriceBand priceband = new PriceBand(attributes["LowQtyLimit"].InnerText, attributes["FlatPrice"].InnerText, attributes["UnitPrice"].InnerText, attributes["FlatPrice"].InnerText, attributes["UnitPrice"].InnerText);
                        minPriceLevelTable.Add(attributes["LowQtyLimit"].InnerText, priceband);
                        priceBandTable.Add(attributes["PriceCategory"].InnerText, minPriceLevelTable);
                    }

                }






                System.Collections.IEnumerator kphEnumerator = kphHashKeys.GetEnumerator();
                String kphKey = null, velnetoElement = null;
               

                while (kphEnumerator.MoveNext())
                {
                    kphKey = kphEnumerator.Current as String;

                    // The lookup key is the source category name, and the value is the target item
                    // id written into PriceableItemId.
                    velnetoElement = priceItemIdTable[kphKey] as String;

                    // Lookup entries with empty text are skipped, so those categories produce no
                    // output.
                    if (velnetoElement != null && !velnetoElement.Equals(""))
                    {

                        // The lookup Name doubles as the PriceCategory key. A mapped name with no
                        // source rows yields null here and writes nothing.
                        Hashtable minPriceLevelTable = priceBandTable[kphKey] as Hashtable;
                        if (minPriceLevelTable != null)
                        {

                            bool needPricableElement = false;

                            // A PriceableItem is written when the category has several bands, or
                            // when its single band has a value other than "0". With several bands
                            // the item is written even if every band is all "0", and then no Price
                            // nodes follow it.
                            if (minPriceLevelTable.Count > 1)
                            {
                                needPricableElement = true;
                            }
                            else if (minPriceLevelTable.Count == 1)
                            {
                                IDictionaryEnumerator minLevels = minPriceLevelTable.GetEnumerator();
                                while (minLevels.MoveNext())
                                {
                                    PriceBand currentMin = minLevels.Value as PriceBand;
                                    if (currentMin.PriceValuesDefined())
                                    {
                                        needPricableElement = true;
                                    }
                                }
                            }

                            if (needPricableElement)
                            {
                                PriceNodes.GetPriceableItemNode(mainPriceDoc, velnetoElement, false, false, "");
                            }


                            // Only bands with a value other than "0" get a Price node. Hashtable
                            // order is unspecified, so Price nodes for one item are not guaranteed
                            // to be sorted by MinQty.
                            IDictionaryEnumerator minLevelEntries = minPriceLevelTable.GetEnumerator();
                            while (minLevelEntries.MoveNext())
                            {
                                PriceBand currentMin = minLevelEntries.Value as PriceBand;
                                if (currentMin.PriceValuesDefined())
                                {

                                    PriceNodes.GetPriceNode(mainPriceDoc, velnetoElement, currentMin);
                                }
                            }
                        }
                    }
                }

                string registryPath, value, strVal;

                // -------------------
                // taxes
                //
                registryPath = @"Setup\Platform\Pricing\Taxes";
                value = RegistryAccessor.GetValue(registryPath, "tax1CustomName");
                // The registry integer is divided by 1000 to get the rate, for example 7250
                // becomes 7.25. ToString uses the current culture's decimal separator and never
                // returns null, so whether the Tax node is written depends on the custom name
                // alone.
                strVal = (RegistryAccessor.GetInt(registryPath, "percentTax") / 1000d).ToString();
                if (value != null && strVal != null)
                {
                    PriceNodes.GetTaxItemNode(mainPriceDoc, "Tax1", value, strVal);
                }

                value = RegistryAccessor.GetValue(registryPath, "tax2CustomName");
                strVal = (RegistryAccessor.GetInt(registryPath, "percentTax2") / 1000d).ToString();
                if (value != null && strVal != null)
                {
                    PriceNodes.GetTaxItemNode(mainPriceDoc, "Tax2", value, strVal);
                }

                // -------------------
                // fees
                //
                registryPath = @"Setup\Platform\Pricing\Fees";
                // The fee's name and amount are read separately. The PriceableItem depends only on
                // the name and the Price only on the amount, so either can appear without the
                // other.
                value = RegistryAccessor.GetValue(registryPath, "Fee1CustomName");
                if (value != null)
                {
                    PriceNodes.GetPriceableItemNode(mainPriceDoc, "Fee1", true, false, value);
                }
                strVal = RegistryAccessor.GetValue(registryPath, "Fee1");
                if (strVal != null)
                {
                    // A fee becomes a single band at MinQty "0", with the amount in both
                    // band-price fields and "0" in both sole-price fields.
                    PriceNodes.GetPriceNode(mainPriceDoc, "Fee1", new PriceBand("0", strVal, "0", strVal, "0"));
                }

                value = RegistryAccessor.GetValue(registryPath, "Fee2CustomName");
                if (value != null)
                {
                    PriceNodes.GetPriceableItemNode(mainPriceDoc, "Fee2", true, false, value);
                }
                strVal = RegistryAccessor.GetValue(registryPath, "Fee2");
                if (strVal != null)
                {
                    PriceNodes.GetPriceNode(mainPriceDoc, "Fee2", new PriceBand("0", strVal, "0", strVal, "0"));
                }

                registryPath = @"Setup\Platform\Pricing\Fees\AppSpecific";
                value = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_0"), "CustomName");
                strVal = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_0"), "Amount");
                // For the AppSpecific fees only Amount decides whether anything is written.
                // CustomName may be null and is still passed as UIname.
                if (strVal != null)
                {
                    PriceNodes.GetPriceableItemNode(mainPriceDoc, "PSSProcessingFee", false, true, value);
                    PriceNodes.GetPriceNode(mainPriceDoc, "PSSProcessingFee", new PriceBand("0", strVal, "0", strVal, "0"));
                }


                value = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_1"), "CustomName");
                strVal = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_1"), "Amount");
                if (strVal != null)
                {
                    // FEE_0 and FEE_1 both map to PSSProcessingFee, so when both have amounts the
                    // output holds two PriceableItem and two Price nodes with that id.
                    PriceNodes.GetPriceableItemNode(mainPriceDoc, "PSSProcessingFee", false, true, value);
                    PriceNodes.GetPriceNode(mainPriceDoc, "PSSProcessingFee", new PriceBand("0", strVal, "0", strVal, "0"));
                }

                value = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_2"), "CustomName");
                strVal = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_2"), "Amount");
                if (strVal != null)
                {
                    // FEE_2 maps to LabCharge and FEE_3 to ThermalCharge, both typed as charges.
                    PriceNodes.GetPriceableItemNode(mainPriceDoc, "LabCharge", false, true, value);
                    PriceNodes.GetPriceNode(mainPriceDoc, "LabCharge", new PriceBand("0", strVal, "0", strVal, "0"));
                }


                value = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_3"), "CustomName");
                strVal = RegistryAccessor.GetValue(Path.Combine(registryPath, "FEE_3"), "Amount");
                if (strVal != null)
                {
                    PriceNodes.GetPriceableItemNode(mainPriceDoc, "ThermalCharge", false, true, value);
                    PriceNodes.GetPriceNode(mainPriceDoc, "ThermalCharge", new PriceBand("0", strVal, "0", strVal, "0"));
                }

            }
            catch (Exception e)
            {
                // An exception here, for example a row missing an attribute, is only printed. The
                // nodes built so far are still saved below, and the call still returns null.
                System.Console.WriteLine(e.ToString());
            }

            // Exceptions from Save are not caught and reach the caller.
            mainPriceDoc.Save(_pricingFilename);

            // A null return means success; only the two load failures above return an error
            // document.
            return null;
        }





        /* Loads an XML document and returns an XmlElement for the document's 
         * top node */
        private bool LoadPricingXMLDoc(string filename, ref XmlDocument doc)
        {
            // The caller's variable is replaced with a new empty document even when loading then
            // fails.
            doc = null;
            doc = new XmlDocument();
            // With no resolver, external resources such as DTDs referenced by the file are not
            // fetched.
            doc.XmlResolver = null;
  

            if (File.Exists(filename))
            {
                try
                {
                    doc.Load(filename);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("Exception loading pricing XML document: " + e.ToString());
                    return false;
                } 
                      
                return true;
            }
            else
            {
                // A missing file returns false without printing anything, unlike a parse failure.
                return false;
            }
        }
    }
}
