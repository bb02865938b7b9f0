/*
 * Turns a folder of uploaded files into a priced shopping-cart product. The constructor reads
 * PDF.xml in the folder to get a product code, orientation, page count and channel. It then maps
 * the code to an RTC product through IncomingProductMapCollection and reads that product's bundle
 * row and properties through an IBOFactory. Each result is stored as an attribute on the base
 * ProductInfo, and the order matters: RealProductIdentifier and RealNumberOfPages must be set
 * before GetRealProductInformation reads them. GetPricingProxy then builds a tree of lightweight
 * PricingProxyObj items from those attributes for the price calculator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart
{
    [Serializable]
    public class ZaldanoProductInfo : ProductInfo, IProvidePricingProxy, ICanHaveAdditionalPages
    {

        /// <summary>
        /// Passed to the base constructor as this item's product identifier; the real product codes
        /// are kept separately in the ATTR_ attributes below.
        /// </summary>
        public const string ZALDANO_PRODUCT_IDENTIFIER = "ZaldanoProduct";
        public const string ZALDANO_PRODUCT_DESTINATION = "TBD";

        /// <summary>
        /// Fallback for RealDestination when the RTC product has no "ZaldanoDestination" property;
        /// it is also used as the destination when the bundle row is looked up.
        /// </summary>
        public const string DEFAULT_REALDESTINATION = "EIA";
        public const string DEFAULT_REALSERVICELEVEL = null;  // calling code is expected to deal with a null value

        /// <summary>
        /// Attribute keys under which the Real* properties store their values through the base
        /// GetAttribute/SetAttribute. ATTR_REALADDITIONALPAGEPRODUCTIDENTIFIER is also the property
        /// name queried in ProductPropertyCollection.
        /// </summary>
        public const string ATTR_REALPRODUCTIDENTIFIER = "BundleProductIdentifier";
        public const string ATTR_REALPAGEPRODUCTIDENTIFIER = "PageProductIdentifier";
        public const string ATTR_REALADDITIONALPAGEPRODUCTIDENTIFIER = "AdditionalPageProductIdentifier";
        public const string ATTR_REALDESTINATION = "RealDestination";
        public const string ATTR_REALSERVICELEVEL = "RealServiceLevel";
        public const string ATTR_REALBUNDLEGROUPID = "RealBundleGroupId";
        /// <summary>
        /// Serves both as the attribute key and as the XML element name read from PDF.xml.
        /// </summary>
        public const string ATTR_REALORIENTATION = "Orientation";
        public const string ATTR_NUMPAGES = "TotalNumberOfPages";
        public const string ATTR_NUMADDITIONALPAGES = "NumberOfAdditionalPages";
        public const string ATTR_CHANNELID = "ChannelId";

        /// <summary>
        /// Always looked up directly inside the upload folder; see XmlPath.
        /// </summary>
        private const string XML_FILENAME = "PDF.xml";
        /// <summary>
        /// Written into every IncomingProductMap filter, so only rows whose originator column
        /// equals this value can match.
        /// </summary>
        private const string ORIGINATOR = "Zaldano";

        // For unit test use only
        [NonSerialized]
        internal static BusinessObjects.IBOFactory mBOFactoryStub = null;


        /// <summary>
        /// Create an object for a Zaldano product, which provides an appropriate shopping cart item -- the pricing proxy.
        /// </summary>
        /// <param name="uploadFolder"></param>
        public ZaldanoProductInfo(string uploadFolder)
            : base(ZALDANO_PRODUCT_IDENTIFIER, ZALDANO_PRODUCT_DESTINATION)
        {
            // Checked before qualifying the path, so a null folder fails here rather than inside
            // PathAccessor.Qualify.
            if (uploadFolder == null)
            {
                throw new ArgumentNullException("uploadFolder", "When you construct a ZaldanoProductInfo, you must provide the path to the folder containing the Elviro files");
            }

            // Everything after this point uses the qualified path, both for locating PDF.xml and
            // for SetSpecFileName.
            uploadFolder = Velneto.RetailPlatform.Config.PathAccessor.Qualify(uploadFolder);

            // A single factory is shared by all the lookups below, so a unit-test stub replaces
            // every business-object source at once.
            IBOFactory factory = NewFactory();

            string productCode;
            string orientation;
            int numPages;
            string channelid;
            // Throws if PDF.xml is missing, cannot be parsed, has no ProductID, or yields a page
            // count of zero.
            GetProductCharacteristics(XmlPath(uploadFolder), out productCode, out orientation, out numPages, out channelid);

            // Throws if no single mapping row is found, so the object is never built without an
            // RTC product code.
            string rtcProductCode = LookupIncomingProduct(productCode, orientation, ORIGINATOR, factory);

            (this as ProductInfo).SetSpecFileName(uploadFolder, false);

            // These setters must run before GetRealProductInformation, which reads
            // RealProductIdentifier and RealNumberOfPages back from the attributes.
            ChannelId = channelid;
            RealProductIdentifier = rtcProductCode;
            RealOrientation = orientation;
            RealNumberOfPages = numPages;
            GetRealProductInformation(factory);
        }

        /// <summary>
        /// RTC product identifier that resulted from looking up the product in IncomingProductMap using Elviro's ProductID and Orientation.
        /// See VFile.getProductID in VFile.java of the VTP's vFileAndPrintMRS project, 
        /// and ProcessOneJobDW in VTPServices.java of the VTP's dwLib project.
        /// </summary>
        public string RealProductIdentifier
        {
            get { return (string)GetAttribute(ATTR_REALPRODUCTIDENTIFIER); }
            private set { SetAttribute(ATTR_REALPRODUCTIDENTIFIER, value); }
        }

        /// <summary>
        /// RTC product identifier for the product covering the page description part of the product.
        /// </summary>
        public string RealPageProductIdentifier
        {
            get { return (string)GetAttribute(ATTR_REALPAGEPRODUCTIDENTIFIER); }
            private set { SetAttribute(ATTR_REALPAGEPRODUCTIDENTIFIER, value); }
        }

        /// <summary>
        /// RTC product identifier for the product covering the order's additional pages beyond max, if they exist.  For covered books that's the page descriptions; for normal press prints, it's normal prints.
        /// </summary>
        public string RealAdditionalPageProductIdentifier
        {
            get { return GetAttribute(ATTR_REALADDITIONALPAGEPRODUCTIDENTIFIER) as string; }
            private set { SetAttribute(ATTR_REALADDITIONALPAGEPRODUCTIDENTIFIER, value); }
        }

        /// <summary>
        /// Destination for underlying RTC product.  Typically just "EIA" (a holdover from early days when this was the code at the retailmaster level).  Could be "" (i.e. the empty string).
        /// returns null if ZaldanoProduct doesn't have a "ZaldanoDestination" in ProductPropertyCollection
        /// </summary>
        public string RealDestination
        {
            get { return (string)GetAttribute(ATTR_REALDESTINATION); }
            private set { SetAttribute(ATTR_REALDESTINATION, value); }
        }

        /// <summary>
        /// Service level for underlying RTC product
        /// returns null if ZaldanoProduct doesn't have a "ZaldanoServiceLevel" in ProductPropertyCollection
        /// </summary>
        public int? RealServiceLevel
        {
            // Uses as int? so a missing attribute yields null; the int properties below unbox with
            // a cast and need their attribute set first, which the constructor does.
            get { return GetAttribute(ATTR_REALSERVICELEVEL) as int?; }
            private set { SetAttribute(ATTR_REALSERVICELEVEL, value); }
        }

        /// <summary>
        /// Bundle group identifer that all the part RTC products share.
        /// Unique within a destination, but in practice always the same for all products.
        /// </summary>
        public int RealBundleGroupId
        {
            // Taken from the "bundlegroupid" column of the single ProductBundleCollection row
            // matched in GetRealProductInformation.
            get { return (int)GetAttribute(ATTR_REALBUNDLEGROUPID); }
            private set { SetAttribute(ATTR_REALBUNDLEGROUPID, value); }
        }

        /// <summary>
        /// Overall number of pages in the order, i.e. combining all the bundle pieces.
        /// </summary>
        public int RealNumberOfPages
        {
            // Total from PDF.xml: 4 when IsFoldingCard is "1", otherwise the parsed PagesInJob
            // value.
            get { return (int)GetAttribute(ATTR_NUMPAGES); }
            private set { SetAttribute(ATTR_NUMPAGES, value); }
        }

        /// <summary>
        /// Number of pages associated with RealAdditionalPageProductIdentifier -- those to the "right" of the normal pages for cases where there are more than a product supports.
        /// </summary>
        public int RealNumberOfAdditionalPages
        {
            // Zero when the bundle holds all the pages; otherwise the overflow, for example 26
            // pages against 23 regular bundle pages gives 3.
            get { return (int)GetAttribute(ATTR_NUMADDITIONALPAGES); }
            private set { SetAttribute(ATTR_NUMADDITIONALPAGES, value); }
        }

        /// <summary>
        /// Orientation from Elviro's perspective
        /// </summary>
        public string RealOrientation
        {
            get { return GetAttribute(ATTR_REALORIENTATION) as string; }
            set { SetAttribute(ATTR_REALORIENTATION, value); }
        }

        public string ChannelId
        {
            get { return GetAttribute(ATTR_CHANNELID) as string; }
            private set { SetAttribute(ATTR_CHANNELID, value); }
        }

        // This implements IProvidePricingProxy
        public IShoppingCartItem GetPricingProxy()
        {
            // A single dictionary is handed to all three proxies, and each proxy copies its
            // entries into its own table.
            Dictionary<string, object> attrs = new Dictionary<string, object>();
            // Always present, so every proxy built here gets a non-null attribute table.
            attrs["numberfulfilled"] = 0;

            // When no "ZaldanoServiceLevel" property exists the key is left out entirely rather
            // than stored as null.
            if (RealServiceLevel != null)
            {
                attrs["serviceLevel"] = RealServiceLevel.Value;
            }

            // A fresh, empty charge collection shared by the per-page proxies; only the top-level
            // proxy receives this item's own Charges.
            ChargeCollection charges = new ChargeCollection();

            // One proxy stands for every regular page; it is priced with RealPageProductIdentifier
            // and carries bundle group 0.
            PricingProxyObj mainProxy = new PricingProxyObj(RealPageProductIdentifier, RealDestination, null /*creativeIdentifier*/, NumberOfCopies, -1.0m /*priceOverride*/, false /*omitFromInvoice*/, Modifiers, charges, attrs, null /*containedItems*/, null /*bundleParts*/, 0 /*bundleGroupId*/);
            PricingProxyObj additionalProxy = null;

            // Created only for overflow pages; when there are none it stays null, and the second
            // loop below does not run because both arrays then have the same length.
            if (RealNumberOfAdditionalPages > 0)
            {
                additionalProxy = new PricingProxyObj(RealAdditionalPageProductIdentifier, RealDestination, null /*creativeIdentifier*/, NumberOfCopies, -1.0m /*priceOverride*/, false /*omitFromInvoice*/, Modifiers, charges, attrs, null /*containedItems*/, null /*bundleParts*/, 0 /*bundleGroupId*/);
            }

            // Worked example: 26 pages with 3 additional gives 26 contained items and 23 bundle
            // parts.
            IShoppingCartItem[] containedItems = new IShoppingCartItem[RealNumberOfPages];
            IShoppingCartItem[] bundleParts = new IShoppingCartItem[RealNumberOfPages - RealNumberOfAdditionalPages];

            // Slots 0 to 22 of both arrays point to the same mainProxy object, not to copies.
            for (int i = 0; i < bundleParts.Length; i++)
            {
                containedItems[i] = bundleParts[i] = mainProxy;
            }

            // Slots 23 to 25 of containedItems point to the additional-page proxy; bundleParts
            // never contains it.
            for (int i = bundleParts.Length; i < containedItems.Length; i++)
            {
                containedItems[i] = additionalProxy;
            }

            // The top-level proxy carries RealProductIdentifier and RealBundleGroupId. Its
            // constructor sets the parent link on each bundle part, so the shared mainProxy ends
            // up pointing to this object.
            return new PricingProxyObj(RealProductIdentifier /*productIdentifier*/, RealDestination, null /*creativeIdentifier*/, NumberOfCopies, -1.0m /*priceOverride*/, false /*omitFromInvoice*/, Modifiers, Charges, attrs, containedItems, bundleParts, RealBundleGroupId);
        }

        /// <summary>
        /// Exposes the overflow product for ICanHaveAdditionalPages; null when there are no
        /// additional pages.
        /// </summary>
        public string AdditionalPageProductIdentifier
        {
            get { return RealAdditionalPageProductIdentifier; }
        }

        public int NumberOfAdditionalPages
        {
            get { return RealNumberOfAdditionalPages; }
        }


        /// <summary>
        /// Instantiates, taking into account stubs for unit tests.
        /// </summary>
        private IBOFactory NewFactory()
        {
            // A static stub, when set, is returned for every instance instead of a new BOFactory.
            if (mBOFactoryStub != null) return mBOFactoryStub;

            return new Velneto.RetailPlatform.BusinessObjects.BOFactory();
        }

        private string XmlPath(string uploadFolder)
        {
            // For an empty folder the bare file name is returned, so PDF.xml is then resolved
            // against the process's current directory.
            if (uploadFolder == null || uploadFolder.Length == 0) return XML_FILENAME;

            // Example: folder "up" gives "up" + separator + "PDF.xml", where the separator is the
            // platform's DirectorySeparatorChar.
            return uploadFolder + System.IO.Path.DirectorySeparatorChar + XML_FILENAME;
        }

        /// <summary>
        /// Opens PDF.xml and finds the product code and orientation in the tree structure, then applies logic for determining number of pages.
        /// Logic copied from VTPServices.java ProcessOneJobDW.
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <param name="productCode"></param>
        /// <param name="orientation"></param>
        /// <param name="numPages"></param>
        private void GetProductCharacteristics(string xmlPath, out string productCode, out string orientation, out int numPages, out string channelid)
        {
            // Checked before the try block, so this FileNotFoundException reaches the caller
            // unwrapped.
            if (!File.Exists(xmlPath))
            {
                throw new FileNotFoundException(string.Format("File \"{0}\" does not exist", xmlPath), xmlPath);
            }

            productCode = null;
            orientation = null;
            numPages = 0;
            channelid = null;

            // Only "1" counts as a folding card; any other text, or a missing element, falls
            // through to PagesInJob.
            string isFoldingCardContents = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver set, the document's external references such as DTDs or
                // entities are not fetched while loading.
                doc.XmlResolver = null;

                doc.Load(xmlPath);

                // Each field takes the first non-empty trimmed text among all elements of that
                // name, anywhere in the document.
                productCode = GetInnerText(doc.GetElementsByTagName("ProductID"));
                orientation = GetInnerText(doc.GetElementsByTagName(ATTR_REALORIENTATION));
                isFoldingCardContents = GetInnerText(doc.GetElementsByTagName("IsFoldingCard"));
                channelid = GetInnerText(doc.GetElementsByTagName("ChannelID"));

                if (isFoldingCardContents == "1")
                {
                    // A folding card is fixed at 4 pages regardless of any PagesInJob element.
                    numPages = 4;
                }
                else
                {
                    string pagesInJob = GetInnerText(doc.GetElementsByTagName("PagesInJob"));
                    if (pagesInJob != null)
                    {
                        // int.Parse throws on non-numeric or whitespace-only text; the catch below
                        // then rewraps that exception.
                        numPages = int.Parse(pagesInJob);
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try, including parse errors, becomes a plain Exception
                // whose message holds the path and the original exception text.
                throw new Exception(string.Format("Exception in ZaldanoProductInfo while processing {0}: {1}", xmlPath, e.ToString()));
            }

            // Just be consistent about checking nulls: 
            if (productCode == null)
            {
                // These checks run after the try, so their InvalidOperationExceptions are not
                // rewrapped. Orientation and channel may stay null.
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo did not find ProductID in vendorJobInfo of file: {0}", xmlPath));
            }

            // Normally we would check Orientation, but some folders (cards, maybe others) don't have them.

            if (numPages == 0)
            {
                // Also reached when PagesInJob is present but parses to 0.
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo did not find PagesInJob in vendorJobInfo of file: {0}", xmlPath));
            }
        }

        /// <summary>
        /// Returns the trimmed text of the first node whose text is non-empty. Example: nodes " "
        /// and " 12 " give "12". If every node is blank, the last trimmed value, "", is returned;
        /// null only when there are no nodes.
        /// </summary>
        private string GetInnerText(XmlNodeList nodes)
        {
            string innerText = null;
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    if (node != null)
                    {
                        innerText = node.InnerText;
                        if (innerText != null)
                        {
                            innerText = innerText.Trim();
                            if (innerText.Length > 0) break;
                        }
                    }
                }
            }

            return innerText;
        }

        /// <summary>
        /// Escapes a value so that it can be placed between single quotes in a row filter.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil and cannot end the quoted
            // literal in a row filter. Null passes through unchanged.
            return (value == null) ? value : value.Replace("'", "''");
        }


        /// <summary>
        /// Look up RTC product code based on supplied ZaldanoProductCode and orientation.
        /// Tries with orientation filter first, then without.  (For front-page type products that don't include orientation in the product code).
        /// Throws error if no results at all.  Picks first result when more than one.  Filters all entries to be for the given originator.
        /// See also LookupIncomingProduct in VFile.java of the VTP's vFileAndPrintMRS project.
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="orientation"></param>
        /// <param name="originator"></param>
        /// <param name="factory"></param>
        /// <returns></returns>
        private string LookupIncomingProduct(string productCode, string orientation, string originator, IBOFactory factory)
        {
            // Each filter stays null unless its lookup actually ran; the error messages below
            // report only the filters that were tried.
            string filterWithOrientation = null;
            string filterWithoutOrientation = null;

            string rtcProductCode = null;

            // DItries with orientation in the product code
            if (!string.IsNullOrEmpty(orientation)) rtcProductCode = LookupIncomingProduct(productCode + "." + orientation, originator, factory, out filterWithOrientation);

            // Example: code "ABC" with orientation "L" tries "ABC.L" first and falls back to "ABC"
            // only if that finds nothing. With an empty orientation only "ABC" is tried.
            if (string.IsNullOrEmpty(rtcProductCode))
            {
                // Covers all other products that don't have orientation in the product code
                rtcProductCode = LookupIncomingProduct(productCode, originator, factory, out filterWithoutOrientation);
            }

            // Both attempts failed, so the constructor cannot continue.
            if (string.IsNullOrEmpty(rtcProductCode))
            {
                if (filterWithOrientation != null && filterWithoutOrientation != null)
                {
                    throw new InvalidOperationException(string.Format("ZaldanoProductInfo could not find any entries in IncomingProductMap matching filters: ({0}) or ({1})", filterWithOrientation, filterWithoutOrientation));
                }
                else if (filterWithOrientation != null)
                {
                    throw new InvalidOperationException(string.Format("ZaldanoProductInfo could not find any entries in IncomingProductMap matching filter: {0}", filterWithOrientation));
                }
                else if (filterWithoutOrientation != null)
                {
                    throw new InvalidOperationException(string.Format("ZaldanoProductInfo could not find any entries in IncomingProductMap matching filter: {0}", filterWithoutOrientation));
                }
                else
                {
                    // Reached only if the inner lookup never assigned its filter, which the shown
                    // overload always does before querying.
                    throw new InvalidOperationException(string.Format("ZaldanoProductInfo could not find any entries in IncomingProductMap for product code \"{0}\", orientation \"{1}\", and originator \"{2}\"", productCode, orientation, originator));
                }
            }

            return rtcProductCode;
        }

        /// <summary>
        /// Private version of LookupIncomingProduct which does the work and returns both the result and the "filter" string.
        /// </summary>
        /// <param name="productCode"></param>
        /// <param name="originator"></param>
        /// <param name="factory"></param>
        /// <param name="filter"></param>
        /// <returns> RTC productcode if found, null if not found </returns>
        private string LookupIncomingProduct(string productCode, string originator, IBOFactory factory, out string filter)
        {
            // Queries the collection fresh on every call; the first argument passed to GetRows is
            // the same true for every lookup in this class.
            IRowCollectionBase incomingProductMapCollection = (IRowCollectionBase)factory.GetBO("IncomingProductMapCollection");

            // Example: code "ABC.L" gives externalproductname = 'ABC.L' AND originator =
            // 'Zaldano'.
            filter = "externalproductname = '" + EscapeFilterValue(productCode) + "' AND originator = '" + EscapeFilterValue(originator) + "'";

            IRow[] rows = incomingProductMapCollection.GetRows(true, filter);

            if (rows == null || rows.Length == 0)
            {
                // Null, not an exception, so the caller can retry without orientation.
                return null;
            }


            if (rows.Length > 1)
            {
                // More than one matching row is treated as an error here, not resolved by picking
                // one.
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo found {0} entries in IncomingProductMap matching filter: {1}", rows.Length, filter));
            }

            // The cast throws if the productidentifier column holds a non-string value.
            return (string)rows[0]["productidentifier"];
        }


        /// <summary>
        /// Get a product property if it's defined, else return a designated default.
        /// </summary>
        /// <param name="productIdentifier"></param>
        /// <param name="propertyName"></param>
        /// <param name="defaultValue"></param>
        /// <param name="factory"></param>
        private string GetProductProperty(string productIdentifier, string propertyName, string defaultValue, IBOFactory factory)
        {
            IRowCollectionBase productPropertyCollection = (IRowCollectionBase)factory.GetBO("ProductPropertyCollection");

            // Only rows with a null destination match, so destination-specific property rows are
            // ignored.
            string filter = string.Format("productidentifier = '{0}' AND destination IS NULL AND propertyname = '{1}'", EscapeFilterValue(productIdentifier), EscapeFilterValue(propertyName));

            IRow[] rows = productPropertyCollection.GetRows(true, filter);

            if (rows == null || rows.Length == 0)
            {
                // Only absence falls back to the default; a row that exists is returned even when
                // its value is null.
                return defaultValue;
            }

            if (rows.Length > 1)
            {
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo found {0} entries in ProductPropertyCollection matching filter: {1}", rows.Length, filter));
            }

            return (string)rows[0]["propertyvalue"];
        }

        /// <summary>
        /// Get a product property when its absence would be an error.  For cases where the property is expected to always be there.
        /// </summary>
        /// <param name="productIdentifier"></param>
        /// <param name="propertyName"></param>
        /// <param name="factory"></param>
        private string GetProductProperty(string productIdentifier, string propertyName, IBOFactory factory)
        {
            // Same filter as the overload above, but for properties that must exist: zero rows
            // throws instead of returning a default.
            IRowCollectionBase productPropertyCollection = (IRowCollectionBase)factory.GetBO("ProductPropertyCollection");

            string filter = string.Format("productidentifier = '{0}' AND destination IS NULL AND propertyname = '{1}'", EscapeFilterValue(productIdentifier), EscapeFilterValue(propertyName));

            IRow[] rows = productPropertyCollection.GetRows(true, filter);

            if (rows == null || rows.Length == 0)
            {
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo could not find any entries in ProductPropertyCollection matching filter: {0}", filter));
            }

            if (rows.Length > 1)
            {
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo found {0} entries in ProductPropertyCollection matching filter: {1}", rows.Length, filter));
            }

            return (string)rows[0]["propertyvalue"];
        }

        private IRow GetProductBundleRow(string productIdentifier, string destination, IBOFactory factory)
        {
            IRowCollectionBase productBundleCollection = (IRowCollectionBase)factory.GetBO("ProductBundleCollection");

            // The RTC product identifier is matched against the bundlename column, and the
            // destination must match exactly, including when it is an empty string.
            string filter = "bundlename = '" + EscapeFilterValue(productIdentifier) + "' AND destination = '" + EscapeFilterValue(destination) + "'";

            IRow[] rows = productBundleCollection.GetRows(true, filter);

            if (rows == null || rows.Length == 0)
            {
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo could not find any entries in ProductBundleCollection matching filter: {0}", filter));
            }

            if (rows.Length > 1)
            {
                throw new InvalidOperationException(string.Format("ZaldanoProductInfo found {0} entries in ProductBundleCollection matching filter: {1}", rows.Length, filter));
            }

            return rows[0];
        }


        private void GetRealProductInformation(IBOFactory factory)
        {
            // Destination is resolved first because the bundle lookup below filters on it.
            RealDestination = GetProductProperty(RealProductIdentifier, "ZaldanoDestination", DEFAULT_REALDESTINATION, factory);

            IRow productBundleRow = GetProductBundleRow(RealProductIdentifier, RealDestination, factory);

            RealPageProductIdentifier = (string)productBundleRow["productidentifier"];
            RealBundleGroupId = (int)productBundleRow["bundlegroupid"];

            // Pages the bundle row covers, minus each cover-type page counted by SystemProvided.
            // Example: quantity 24 with one non-template cover page gives 23 regular pages.
            int regularPagesPerPoBundle = (int)productBundleRow["quantity"]
                - SystemProvided("CoverPage", factory)
                - SystemProvided("InsideCoverPage", factory)
                - SystemProvided("InsideBackCoverPage", factory)
                - SystemProvided("BackCoverPage", factory);

            // Example: 26 pages against 23 regular gives 3 additional pages, and the
            // additional-page product property then becomes mandatory.
            if (regularPagesPerPoBundle < RealNumberOfPages)
            {
                RealNumberOfAdditionalPages = RealNumberOfPages - regularPagesPerPoBundle;
                RealAdditionalPageProductIdentifier = GetProductProperty(RealProductIdentifier, ATTR_REALADDITIONALPAGEPRODUCTIDENTIFIER, factory);
            }
            else
            {
                // Both are cleared so GetPricingProxy builds no additional-page proxy.
                RealNumberOfAdditionalPages = 0;
                RealAdditionalPageProductIdentifier = null;
            }

            string realServiceLevel = GetProductProperty(RealProductIdentifier, "ZaldanoServiceLevel", DEFAULT_REALSERVICELEVEL, factory);
            // int.Parse throws on a non-numeric property value; a missing property leaves the
            // service level null.
            RealServiceLevel = (realServiceLevel == null) ? (int?)null : int.Parse(realServiceLevel);
        }

        /// <summary>
        /// Returns how many pages of one cover type the bundle must reserve: 0 when the product
        /// lacks the page, 1 for a page whose file name does not end in ".xml", and for an ".xml"
        /// page 0 unless its CanBePreRenderedByClient property is false.
        /// </summary>
        private int SystemProvided(string pageType, IBOFactory factory)
        {
            // bool.Parse accepts only "true" or "false" in any letter case, so any other stored
            // value throws.
            bool hasPage = bool.Parse(GetProductProperty(RealProductIdentifier, "Has" + pageType, "false", factory));

            if (!hasPage) return 0;

            // A missing file name defaults to "", which does not end in ".xml" and so counts as 1
            // page. Lowercasing first makes ".XML" match too.
            bool isTemplateBasedPage = GetProductProperty(RealProductIdentifier, pageType + "FileName", "", factory).ToLower().EndsWith(".xml");

            if (!isTemplateBasedPage) return 1;

            // A missing property defaults to "true", so template pages are counted as 0 unless the
            // property is explicitly false.
            bool prerenderable = bool.Parse(GetProductProperty(RealProductIdentifier, pageType + "CanBePreRenderedByClient", "true", factory));

            if (!prerenderable) return 1;

            return 0;
        }


        /// <summary>
        /// Lightweight implementation of IShoppingCartItem for use passing pricing inputs to VelnetoProductsPriceCalculator.
        /// </summary>
        private class PricingProxyObj : IShoppingCartItem, Conversion.IConvertObject, Conversion.IPrepareForConversion
        {
            /// <summary>
            /// Holds only the inputs the pricing path reads; the values are assigned once here,
            /// though NumberOfCopies and a few other properties keep public setters.
            /// </summary>
            public PricingProxyObj(string productIdentifier, string destination, string creativeIdentifier, int numCopies, decimal priceOverride, bool omitFromInvoice, ModifierCollection modifiers, ChargeCollection charges, Dictionary<string, object> attributes, IShoppingCartItem[] containedItems, IShoppingCartItem[] bundleParts, int bundleGroupId)
            {
                this.ProductTag = productIdentifier;
                ProductDestinationTag = destination;

                CreativeIdentifier = creativeIdentifier;

                NumberOfCopies = numCopies;

                PriceOverride = priceOverride;
                OmitFromInvoice = omitFromInvoice;

                Modifiers = modifiers;
                Charges = charges;

                ContainedShoppingCartItems = containedItems;

                ShoppingCartItemBundleParts = bundleParts;
                // A proxy counts as a bundle only when it receives at least one part, so the
                // per-page proxies, built with null parts, are never bundles.
                IsABundle = bundleParts != null && bundleParts.Length > 0;

                // Each part must be a PricingProxyObj and not null, or the cast or assignment
                // throws. A part repeated in the array is simply assigned the same parent again.
                if (bundleParts != null)
                {
                    foreach (IShoppingCartItem bundlePart in bundleParts)
                    {
                        ((PricingProxyObj)bundlePart).ShoppingCartItemBundleIBelongTo = this;
                    }
                }

                BundleGroupId = bundleGroupId;
                
                // The dictionary is copied, so later changes to it do not reach this proxy; with
                // no entries the table stays null.
                if (attributes != null && attributes.Count > 0)
                {
                    mAttributes = new Hashtable(new Velneto.RetailPlatform.RpCommonCode.CaseInsensitiveEqualityComparer());
                    foreach (KeyValuePair<string, object> kvp in attributes)
                    {
                        mAttributes[kvp.Key] = kvp.Value;
                    }
                }
            }

            private Hashtable mAttributes;

            #region IShoppingCartItem methods (some stubs; probably not needed for pricing)

            public void AdjustYellableFlags(int productsPerYell, List<IShoppingCartItem> allItems)
            {
                throw new NotImplementedException();
            }

            public void FindProducts(string productIdentifier, string destinationTag, ref System.Collections.ArrayList matchingProducts)
            {
                throw new NotImplementedException();
            }

            public List<string> GetProductDestinationTags()
            {
                throw new NotImplementedException();
            }

            public bool IsABundle { get; private set; }

            public int MultiPageGroupNumber
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public int NumberOfCopies { get; set; }

            public string ProductTag { get; private set; }


            public bool HasModifier(string modifier)
            {
                throw new NotImplementedException();
            }

            public void AddModifier(string modifier)
            {
                throw new NotImplementedException();
            }

            public void RemoveModifier(string modifier)
            {
                throw new NotImplementedException();
            }

            public void RemoveAllModifiers()
            {
                throw new NotImplementedException();
            }

            public string ModifierStartingWith(string prefix)
            {
                throw new NotImplementedException();
            }

            #endregion

            #region IShoppingCartItem properties used by pricing

            public string ProductDestinationTag { get; set; }

            public string CreativeIdentifier {
                get;
                set;
            }

            public string[] GetAttributeNames()
            {
                // Null, not an empty array, when the proxy was built without attributes.
                if (mAttributes == null)
                {
                    return null;
                }

                // Copies the keys into a new array; the cast to string[] holds because the keys
                // come from a Dictionary with string keys.
                string[] attrNames = (string[])(new System.Collections.ArrayList(mAttributes.Keys)).ToArray(typeof(string));

                return attrNames;
            }

            public object GetAttribute(string attrName)
            {
                if (mAttributes == null)
                {
                    return null;
                }

                // A missing key returns null, the same as a stored null value.
                if (!mAttributes.ContainsKey(attrName))
                {
                    return null;
                }

                return mAttributes[attrName];
            }

            public void SetAttribute(string attrName, object attrValue)
            {
                throw new NotImplementedException();
            }

            public bool OmitFromInvoice { get; private set; }

            public IShoppingCartItem ShoppingCartItemBundleIBelongTo { get; set; }

            public int BundleGroupId { get; private set; }

            public IShoppingCartItem[] ShoppingCartItemBundleParts { get; private set; }
            public IShoppingCartItem[] ContainedShoppingCartItems { get; private set; }

            #endregion

            #region Stubbed Properties

            public string Name { get { throw new NotImplementedException(); } }
            public decimal UnitPrice { get { throw new NotImplementedException(); } }
            public decimal TotalPrice { get { throw new NotImplementedException(); } }
            public string UPC { get { throw new NotImplementedException(); } }
            /// <summary>
            /// Counts entries of the collection passed in at construction, with 0 when that
            /// collection is null.
            /// </summary>
            public int NumberOfCharges { get { return (Charges != null) ? Charges.Count : 0; } }
            #endregion

            #region Complete Properties

            public ChargeCollection Charges { get; private set; }
            public ModifierCollection Modifiers { get; private set; }

            public decimal PriceOverride { get; private set; }

            #endregion

            #region Inapplicable Properties

            /// <summary>
            /// A proxy fulfils the same product it is priced as.
            /// </summary>
            public string FulfilledProductTag { get { return ProductTag; } }
            public string KindOfProduct { get { throw new NotImplementedException(); } }

            /// <summary>
            /// Proxies are never packages, so the package members return fixed empty values.
            /// </summary>
            public bool IsAPackage { get { return false; } }
            public IShoppingCartItem ShoppingCartItemPackageIBelongTo { get { return null; } set { throw new NotImplementedException(); } }
            public int PackageGroupId { get { return 0; } }
            public IShoppingCartItem[] ShoppingCartItemPackageParts { get { return null; } }

            #endregion

            #region Stubbed IConvertObject methods

            public BusinessObjects.IBusinessObj AddObjectToOrder(BusinessObjects.IBusinessObj order, BusinessObjects.IBusinessObj relatedObject, Conversion.ICheckConversionCancellation ccc, out Conversion.ConversionErrorType cet)
            {
                throw new NotImplementedException();
            }

            public void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects)
            {
                throw new NotImplementedException();
            }

            public Conversion.ConversionErrorType LastConversionError
            {
                get { throw new NotImplementedException(); }
            }

            public void RemoveObjectFromOrder()
            {
                throw new NotImplementedException();
            }

            public BusinessObjects.IBusinessObj PrepareForConversion(BusinessObjects.IBusinessObj order, Conversion.ICheckConversionCancellation ccc, out Conversion.ConversionErrorType cet)
            {
                throw new NotImplementedException();
            }
            
            #endregion
        }
    }
}
