/*
 * Pads multi-page products in an order: when a configured product's part list has an odd count,
 * one extra part is added so the count becomes even. Configuration is read lazily, once per
 * instance, from product property rows. Each row maps a product-and-destination key to the product
 * info whose dimensions the extra part uses. DoWork fetches the order's fulfilled BundleSpec
 * products and matches each against that map. For a match with an odd count, it adds a row that
 * copies most fulfillment fields from the last existing part. That row's spec file is either the
 * configured one or a newly written blank CTS file, which is registered as an external file
 * reference on the new row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;

namespace RpOrderMassagerWorker
{
    public class MultiPageProductLengthFixer : IMassageOrders
    {
        /// <summary>
        /// Both DoWork and FetchMultiPageProductsToFix build keys with this format so that lookups
        /// line up, e.g. product "BOOK1" at destination "LabA" gives "BOOK1-LabA".
        /// </summary>
        private const string PROD_DEST_KEY_FORMAT = "{0}-{1}";

        /// <summary>
        /// Falls back to a default ProductFinder, so only the logger must be supplied.
        /// </summary>
        public MultiPageProductLengthFixer(ILoggingHelper logger)
            : this(logger, new ProductFinder())
        {
        }

        public MultiPageProductLengthFixer(ILoggingHelper logger, IProductFinder productFinder)
        {
            Logger = logger;
            ProductFinder = productFinder;
        }

        #region IMassageOrders Members

        public void DoWork(int orderId)
        {
            // Reading MultiPageProductsToFix triggers the one-time configuration load; with no
            // configured products the order is never queried.
            if (MultiPageProductsToFix.Count == 0)
            {
                // There are no multi-page products so there is nothing to do
                return;
            }

            // Find all fulfilled BundleSpec products
            var systemMultiPageProductCollection = ProductFinder.FindProductsIFulfill(orderId, new[] { ProductFinder.With("FactoryId", "BundleSpec") });

            // The foreach cast throws InvalidCastException if any returned row does not implement
            // IBundleSpecProduct.
            foreach (IBundleSpecProduct systemMultiPageProduct in systemMultiPageProductCollection.FindRows())
            {
                // Uses the fulfilled identifier and destination; the dictionary compares keys
                // case-insensitively.
                string prodDestKey = string.Format(PROD_DEST_KEY_FORMAT, systemMultiPageProduct["FulfilledProductIdentifier"], systemMultiPageProduct["FulfilledDestination"]);
                if (MultiPageProductsToFix.ContainsKey(prodDestKey))
                {
                    // See if the number of MultiPageParts (IBundleSpecProduct's really) for this MultiPageGroupNumber are odd.
                    // If odd, then this group needs to "add some leading space".  We do this by adding another part of full leading
                    // space dimensions and give it the same MultiPageGroupNumber as the other pages in the multi-page product.
                    List<IRow> multiPageProductParts = systemMultiPageProduct.MultiPageProductParts;
                    // Three parts give a remainder of 1, so one part is added; four parts give 0
                    // and nothing changes.
                    if (multiPageProductParts.Count % 2 != 0)
                    {
                        ProductInfoData fixedMultiPageProductInfo = MultiPageProductsToFix[prodDestKey];

                        // The existing product we ultimately want to emulate the size vitals of (because it is a MultiPageProduct the size
                        // vitals may have been scaled/shrunk to fit in the footprint.
                        IRow lastProduct = multiPageProductParts.Last();

                        // Add the new leadingSpaceProduct to the list of productsToFulfilledNow
                        IRow leadingSpaceProduct = systemMultiPageProductCollection.AddRow(fixedMultiPageProductInfo.BOFactoryId);
                        // The new part is added to the same collection, so it is not visited by
                        // this loop's enumeration of the earlier FindRows result.
                        leadingSpaceProduct["NumberOfCopies"] = lastProduct["NumberOfCopies"];
                        leadingSpaceProduct["OrderedProductIdentifier"] = fixedMultiPageProductInfo.ProductIdentifier;
                        leadingSpaceProduct["FulfilledProductIdentifier"] = fixedMultiPageProductInfo.ProductIdentifier;
                        leadingSpaceProduct["SystemOrdered"] = true;
                        // CTSFile needs the new row to exist because it may attach an external
                        // file reference to it; on failure it returns null, leaving SpecFileName
                        // null.
                        leadingSpaceProduct["SpecFileName"] = CTSFile(fixedMultiPageProductInfo, lastProduct, leadingSpaceProduct);
                        leadingSpaceProduct["OriginalDestination"] = lastProduct["OriginalDestination"];
                        leadingSpaceProduct["FulfilledDestination"] = lastProduct["FulfilledDestination"];
                        leadingSpaceProduct["LabOrderId"] = lastProduct["LabOrderId"];
                        // RelatedId is cleared rather than copied, unlike the surrounding fields.
                        leadingSpaceProduct["RelatedId"] = null;
                        leadingSpaceProduct["MultiPageGroupNumber"] = lastProduct["MultiPageGroupNumber"];
                        leadingSpaceProduct["ServiceLevel"] = lastProduct["ServiceLevel"];
                        leadingSpaceProduct["SlotWhereFulfilled"] = lastProduct["SlotWhereFulfilled"];
                        leadingSpaceProduct["OmitFromInvoice"] = true;
                        // The new part's Yellable is the inverse of the last part's; the cast
                        // throws if that value is null or not a bool.
                        leadingSpaceProduct["Yellable"] = !(bool)lastProduct["Yellable"];
                        leadingSpaceProduct["DateFulfilled"] = lastProduct["DateFulfilled"];
                        leadingSpaceProduct["NumberFulfilled"] = lastProduct["NumberFulfilled"];
                        leadingSpaceProduct["Printer"] = lastProduct["Printer"];
                        leadingSpaceProduct["CompletionStatus"] = lastProduct["CompletionStatus"];
                        leadingSpaceProduct["Format"] = lastProduct["Format"];
                        leadingSpaceProduct["AspectRatio"] = lastProduct["AspectRatio"];
                        leadingSpaceProduct["LogicalOutputDevice"] = lastProduct["LogicalOutputDevice"];

                        // Persists the new part only after every field, including the spec file,
                        // has been set.
                        leadingSpaceProduct.Update();
                    }
                }
            }
        }

        /// <summary>
        /// No configuration is read here; setup comes from product property rows via
        /// MultiPageProductsToFix.
        /// </summary>
        public void LoadTaskConfiguration(string keyPath)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Built on first read and cached for the instance's lifetime, so later configuration
        /// changes are not seen.
        /// </summary>
        public Dictionary<string, ProductInfoData> MultiPageProductsToFix
        {
            get { return mMultiPageProductsToFix ?? (mMultiPageProductsToFix = FetchMultiPageProductsToFix()); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the configured spec file when one is set. Otherwise it writes a blank CTS file
        /// sized to the configured page width and height, in the same directory as the last part's
        /// spec file. Any exception is logged and null is returned.
        /// </summary>
        private string CTSFile(ProductInfoData productInfoData, IRow lastProduct, IRow newProduct)
        {
            try
            {
                if (!productInfoData.SpecFileName.IsNullOrEmpty())
                {
                    return productInfoData.SpecFileName;
                }

                var cfgFile = Velneto.RetailPlatform.Imaging.Common.CTS.CTSFile.CreateBlank(productInfoData.PageWidth, productInfoData.PageHeight);

                // The name is the last part's spec directory, a separator, a new GUID and ".xml",
                // so each call writes a distinct file.
                string fileName = string.Concat(System.IO.Path.GetDirectoryName((string)lastProduct["SpecFileName"]), System.IO.Path.DirectorySeparatorChar, Guid.NewGuid().ToString().Replace("{", "").Replace("}", ""), ".xml");

                // The DTD path is fixed and the file is written as UTF-8.
                Velneto.RetailPlatform.Imaging.Common.SimpleCTSWriter.WriteCTSFile(cfgFile, fileName, "\\CTS\\DTD\\CTS.DTD", System.Text.Encoding.UTF8);

                // Track CTS in the order so it doesn't get removed
                var externalFileRefCollection = (IRowCollection)newProduct.GetChild("ExternalFileRefCollection");
                IRow systemPageCtsExternalFileRef = externalFileRefCollection.AddRow();
                systemPageCtsExternalFileRef["FullFileName"] = fileName;
                systemPageCtsExternalFileRef.Update();

                return fileName;
            }
            catch (Exception e)
            {
                Logger.LogErr("Exception caught in MultiPageProductLengthFixer.CTSFile: {0}", e);
            }

            return null;
        }

        /// <summary>
        /// Created on first use and reused for both collection lookups.
        /// </summary>
        private IBOFactory Factory
        {
            get { return mFactory ?? (mFactory = new BOFactory()); }
        }

        /// <summary>Fetches a dictionary of all MultiPageProduct Identifiers and their matching (non multi-page) identifiers from the ProductInfoCollection - where this Product Identifier is configured.</summary>
        /// <returns>Returns a dictionary of all MultiPageProducts and the corresponding non-multi-page product they should be fixed to mimic.</returns>
        private Dictionary<string, ProductInfoData> FetchMultiPageProductsToFix()
        {
            // Assigns the field directly, so the property getter's own assignment stores the same
            // instance.
            mMultiPageProductsToFix = new Dictionary<string, ProductInfoData>(StringComparer.OrdinalIgnoreCase);

            var productPropertyCollection = Factory.GetBO("ProductPropertyCollection") as IRowCollectionBase;
            var productInfoCollection = Factory.GetBO("ProductInfoCollection") as IRowCollectionBase;
            // Only rows whose PropertyName marks a multi-page length fix are read; PropertyValue
            // names the product to emulate.
            IRow[] productPropertyRows = productPropertyCollection.GetRows(true, @"PropertyName = 'ProductIdentifierToFixMultiPageProductLength'");
            foreach (IRow productPropertyRow in productPropertyRows)
            {
                // The value in this row should be the "mother" (i.e. this multi-page product's
                // "is a" product type)
                string productIdentifier = (string)productPropertyRow["PropertyValue"];

                // Single quotes are doubled for the filter string, e.g. O'Neil becomes 'O''Neil',
                // and a null value becomes an empty string.
                IRow[] fixedProductInfoRows = productInfoCollection.GetRows(false, string.Format("ProductIdentifier = '{0}'", (productIdentifier ?? string.Empty).Replace("'", "''")));
                // Exactly one ProductInfo match is required; zero or several matches are logged
                // and that configuration row is skipped.
                if (fixedProductInfoRows.Length == 1)
                {
                    string productDestinationKey = string.Format(PROD_DEST_KEY_FORMAT, productPropertyRow["ProductIdentifier"], productPropertyRow["Destination"]);
                    // A later property row with the same key overwrites an earlier one.
                    mMultiPageProductsToFix[productDestinationKey] = ProductInfoData.CreateFromProductInfoRow(fixedProductInfoRows[0]);
                }
                else
                {
                    Logger.LogErr("MultiPageProductLengthFixer.FetchBundlesRequiringPageCountFix --> Product '{0}' has property 'ProductIdentifierToFixMultiPageProductLength' with a value of '{1}', but this value is not found in the ProductInfo table.  This configuration is ignored and no \"page count fixing\" will be done.", productPropertyRow["ProductIdentifier"], productPropertyRow["PropertyValue"]);
                }
            }

            return mMultiPageProductsToFix;
        }
        #endregion

        #region Data memebers

        private ILoggingHelper Logger { get; set; }
        private IProductFinder ProductFinder { get; set; }

        private Dictionary<string, ProductInfoData> mMultiPageProductsToFix;
        private IBOFactory mFactory;

        #endregion
    }
}
