using System;
using System.Collections.Generic;
using System.Linq;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.BusinessObjects;

namespace RpOrderMassagerWorker
{
    public class ProductLengthMultipleOfFourFixer : IMassageOrders
    {

        #region Private Const

        private const string VPRINTPROD_DEST_KEY_FORMAT = "{0}-{1}";
        #endregion

        #region Private members

        private Dictionary<string, ProductInfoData> mProductsToFix;
        private IBOFactory mFactory;
        private Dictionary<string, List<BundleProdInfo>> mBundleProdToFix = new Dictionary<string, List<BundleProdInfo>>();

        #endregion Private members

        #region Constructor

        public ProductLengthMultipleOfFourFixer(ILoggingHelper logger)
            :this(logger, new ProductFinder())
        {
        }

        public ProductLengthMultipleOfFourFixer(ILoggingHelper logger, IProductFinder productFinder)
        {            
            Logger = logger;
            ProductFinder = productFinder;
        }

        #endregion Constructor

        #region Public methods

        public void DoWork(int orderId)
        {
            if (ProductsToFix.Count == 0)
            {
                return;
            }

            mBundleProdToFix.Clear();
            IProductCollection productsCollection = ProductFinder.FindProductsIFulfill(orderId, ProductFinder.With("FactoryId", "BundleSpec"));
            foreach(IRow iRow in productsCollection.FindRows())
            {
                IBundleSpecProduct bundleProd = (IBundleSpecProduct) iRow;                
                BundleProdInfo bundleProdInfo = new BundleProdInfo(Logger, Factory, bundleProd);
                string prodDestKey = string.Format(VPRINTPROD_DEST_KEY_FORMAT, bundleProdInfo.VPrintToUse, bundleProdInfo.Destination);
                // This bundle might need to be fixed.
                if (ProductsToFix.ContainsKey(prodDestKey) )
                {                    
                    if (!bundleProdInfo.GroupWithSameVPrintToUse) 
                    {
                        // This bundle does not want to be grouped with others.  Skip it and continue on.
                        Logger.LogErr("DoWork - OrderId:{0}    bundleProduct:{1} is not configured for GroupWithSameVPrintToUse. Skip this bundle. Key:{2}",
                            orderId.ToString(), (string)bundleProd["OrderedProductIdentifier"], prodDestKey);
                        continue;
                    }

                    // Save the bundle products that we want to group by their product and destination.
                    // We will check to see if we need to fix the group later.
                    if (!mBundleProdToFix.ContainsKey(prodDestKey))
                    {
                        mBundleProdToFix[prodDestKey] = new List<BundleProdInfo>();
                    }
                    mBundleProdToFix[prodDestKey].Add(bundleProdInfo);
                    Logger.LogInfo("DoWork - OrderId:{0}    Found the bundleProductNeedsToBeFixed:{1}   Key:{2}", orderId.ToString(), (string)bundleProd["OrderedProductIdentifier"], prodDestKey);
                }
            }

            // Init a group ID value.  Group numbers are required in multiple page products.  The +1000 just
            // gives it some context of where it came from when viewing in the DB.
            int multiPageGroupNumber = orderId + 1000;

            // Process the bundle products that we have grouped.  The number of prints in each group
            // must be a multiple of four.  If they are not, then we need to add one prints.  
            foreach(string key in mBundleProdToFix.Keys)
            {
                List<BundleProdInfo> bundleProdInfoList = mBundleProdToFix[key];
                // Add up the bundle prints
                int totalCopyCount = 0;
                foreach(BundleProdInfo bundleProdInfo in bundleProdInfoList)
                {
                    totalCopyCount += bundleProdInfo.PartsCount * bundleProdInfo.CopyCount;
                }
                
                // Check to see if the copy count is a multiple of four
                if (totalCopyCount % 4 != 0) 
                {
                    if (totalCopyCount % 2 != 0)
                    {
                        Logger.LogErr("DoWork - Found uneven number of products. Products will not be fixed. DictionaryKey:{0} PartsCount{1}", key, totalCopyCount.ToString());
                        continue;
                    }
                    
                    BundleProdInfo lastBundleProd = bundleProdInfoList[bundleProdInfoList.Count - 1];

                    // Pull the data we want to add a product with from the ProductInfo file obtained from the VprintToUse property
                    string prodDestKey = string.Format(VPRINTPROD_DEST_KEY_FORMAT, lastBundleProd.VPrintToUse, lastBundleProd.Destination); ;
                    if (!ProductsToFix.ContainsKey(prodDestKey))
                    {
                        Logger.LogErr("DoWork - While fixing products, could not find ProductsToFixKey{0}.", prodDestKey);
                        continue;
                    }

                    Logger.LogInfo("DoWork - Adding product bundle with retailer content...");
                    ProductInfoData productInfo = ProductsToFix[prodDestKey];                    

                    // Get the last product in the bundle group.  That is the one we want to duplicate with our product and needs to
                    // become a parent.
                    IRow lastBundleProduct = lastBundleProd.LastProdInBundle;

                    // Create a new product being sure to add it to the same Order collection
                    IRow newProduct = productsCollection.AddRow(productInfo.BOFactoryId);

                    // Copy over everything we need.
                    newProduct["NumberOfCopies"] = 1; // For now just adding one Zoo.
                    newProduct["OrderedProductIdentifier"] = productInfo.ProductIdentifier;
                    newProduct["FulfilledProductIdentifier"] = productInfo.ProductIdentifier;
                    newProduct["SystemOrdered"] = true;
                    newProduct["SpecFileName"] = "";
                    newProduct["OriginalDestination"] = lastBundleProduct["OriginalDestination"];
                    newProduct["FulfilledDestination"] = lastBundleProduct["FulfilledDestination"];
                    newProduct["LabOrderId"] = lastBundleProduct["LabOrderId"];
                    newProduct["RelatedId"] = GetBundleGroupId(productInfo.ProductIdentifier);                    
                    newProduct["MultiPageGroupNumber"] = multiPageGroupNumber;
                    newProduct["ServiceLevel"] = lastBundleProduct["ServiceLevel"];                    
                    newProduct["SlotWhereFulfilled"] = lastBundleProduct["SlotWhereFulfilled"];
                    newProduct["OmitFromInvoice"] = true;
                    newProduct["Yellable"] = !(bool)lastBundleProduct["Yellable"];
                    newProduct["DateFulfilled"] = lastBundleProduct["DateFulfilled"];
                    newProduct["NumberFulfilled"] = 1;
                    newProduct["Printer"] = lastBundleProduct["Printer"];
                    newProduct["CompletionStatus"] = CompletionStatus.Dispatched;
                    newProduct["Format"] = lastBundleProduct["Format"];
                    newProduct["AspectRatio"] = lastBundleProduct["AspectRatio"];
                    newProduct["LogicalOutputDevice"] = lastBundleProduct["LogicalOutputDevice"];

                    newProduct.Update();

                    // Save off the product bundle collection and the Product Info file.  We need these to retrieve the
                    // other products in the bundle.
                    IRowCollectionBase productBundleCollection = (IRowCollectionBase) Factory.GetBO("ProductBundleCollection");
                    IRowCollectionBase productInfoCollection = Factory.GetBO("ProductInfoCollection") as IRowCollectionBase;
                    
                    // There could be more than one product bundle, so loop through them
                    IRow[] productBundleRows = productBundleCollection.GetRows(true, string.Format("bundleName = '{0}' AND destination = '{1}'", EscapeFilterValue(productInfo.ProductIdentifier), EscapeFilterValue(lastBundleProduct["FulfilledDestination"])), "ProductBundleIndex");
                    foreach(IRow row in productBundleRows)                    
                    {
                        IRow[] productInfoRows = productInfoCollection.GetRows(false, string.Format("ProductIdentifier = '{0}'", EscapeFilterValue(row["ProductIdentifier"])));
                        
                        // If we find this product in the ProductInfo file, then add it to the order
                        if (productInfoRows.Length == 1)
                        {
                            IRow productInfoRow = productInfoRows[0];
                            
                            // Create a new product being sure to add it to the same Order collection
                            IRow productPartRow = productsCollection.AddRow((string)productInfoRow["BOFactoryId"]);

                            // Copy over everything we need.
                            productPartRow["NumberOfCopies"] = 1; // For now just adding one Zoo
                            productPartRow["OrderedProductIdentifier"] = productInfoRow["ProductIdentifier"];
                            productPartRow["FulfilledProductIdentifier"] = productInfoRow["ProductIdentifier"];
                            productPartRow["SystemOrdered"] = true;
                            productPartRow["SpecFileName"] = (string)productInfoRow["SpecFileName"];
                            productPartRow["OriginalDestination"] = lastBundleProduct["OriginalDestination"];
                            productPartRow["FulfilledDestination"] = lastBundleProduct["FulfilledDestination"];
                            productPartRow["LabOrderId"] = lastBundleProduct["LabOrderId"];
                            productPartRow["RelatedId"] = newProduct["ProductId"];
                            productPartRow["MultiPageGroupNumber"] = multiPageGroupNumber;
                            productPartRow["ServiceLevel"] = lastBundleProduct["ServiceLevel"];
                            productPartRow["SlotWhereFulfilled"] = lastBundleProduct["SlotWhereFulfilled"];
                            productPartRow["OmitFromInvoice"] = true;
                            productPartRow["Yellable"] = !(bool)lastBundleProduct["Yellable"];
                            productPartRow["DateFulfilled"] = lastBundleProduct["DateFulfilled"];
                            productPartRow["NumberFulfilled"] = lastBundleProduct["NumberFulfilled"];
                            productPartRow["Printer"] = lastBundleProduct["Printer"];
                            productPartRow["CompletionStatus"] = lastBundleProduct["CompletionStatus"];
                            productPartRow["Format"] = lastBundleProduct["Format"];
                            productPartRow["AspectRatio"] = lastBundleProduct["AspectRatio"];
                            productPartRow["LogicalOutputDevice"] = lastBundleProduct["LogicalOutputDevice"];

                            productPartRow.Update();
                        }
                        else
                        {
                            Logger.LogErr("ProductLengthMultipleOfFourFixer.DoWork --> Product bundle '{0}' does not have valid product parts in ProductInfo table. Product part is not being added to the order.",
                                          productInfo.ProductIdentifier);
                        }
                    }

                    // Increment the multi-page group number so that the next fixed up bundle is in a different group.
                    multiPageGroupNumber++;
                }
            }

        }

        public void LoadTaskConfiguration(string keyPath)
        {
        }
      
        #endregion Public methods

        #region Public Properties

        private ILoggingHelper Logger { get ; set; }

        public Dictionary<string, ProductInfoData> ProductsToFix
        {
            get
            {
                if (mProductsToFix == null)
                {
                    mProductsToFix = FetchProductsToFix();
                }
                return mProductsToFix;
            }
        }

        private IBOFactory Factory 
        { 
            get 
            {
                if (mFactory == null)
                {
                    mFactory = new BOFactory();
                }
                return mFactory;
            }
        }        

        private IProductFinder ProductFinder { get; set; }
        #endregion Public Properties

        #region Private methods

        // Reads this information from the product properties collection.
        //
        // Products that need this fixing have a product property with the following format:
        // ProductIdentifierToFixProductLengthMultipleOfFour 8913573 Retailer Print        
        private Dictionary<string, ProductInfoData> FetchProductsToFix()
        {
            mProductsToFix = new Dictionary<string, ProductInfoData>(StringComparer.OrdinalIgnoreCase);
            IRowCollectionBase productPropertyCollection = Factory.GetBO("ProductPropertyCollection") as IRowCollectionBase;
            IRowCollectionBase productInfoCollection = Factory.GetBO("ProductInfoCollection") as IRowCollectionBase;
            IRow[] productPropertyRows = productPropertyCollection.GetRows(true, "PropertyName = 'ProductIdentifierToFixProductLengthMultipleOfFour'");                        
            foreach (IRow productPropertyRow in productPropertyRows)
            {
                string retailerProductIdentifier = (string)productPropertyRow["PropertyValue"];
                IRow[] productInfoRows = productInfoCollection.GetRows(false, string.Format("ProductIdentifier = '{0}'", EscapeFilterValue(retailerProductIdentifier)));
                if (productInfoRows.Length == 1)
                {
                    string prodDestKey = string.Format(VPRINTPROD_DEST_KEY_FORMAT, (string)productPropertyRow["ProductIdentifier"], (string)productPropertyRow["Destination"]);
                    mProductsToFix[prodDestKey] = ProductInfoData.CreateFromProductInfoRow(productInfoRows[0]);
                }
                else
                {
                    Logger.LogErr("ProductLengthMultipleOfFourFixer.FetchProductsToFix --> Product '{0}' has property 'ProductIdentifierToFixProductLengthMultipleOfFour' with a value of '{1}', but this value is not found in the ProductInfo table.  This configuration is ignored and no \"page count fixing\" will be done.",
                                  productPropertyRow["ProductIdentifier"], productPropertyRow["PropertyValue"]);
                }                
            }
            return mProductsToFix;
        }

        // Gets the BundleGroupId of the first product bundle row with the given bundle name.
        private int GetBundleGroupId(string bundleName)
        {
            int bundleGroupId = 0;
            IRowCollectionBase productBundleCollection = (IRowCollectionBase)Factory.GetBO("ProductBundleCollection");
            IRow[] productBundles = productBundleCollection.GetRows(true, string.Format("bundleName = '{0}'", EscapeFilterValue(bundleName)));
            if (productBundles != null && productBundles.Length > 0)
            {
                bundleGroupId = (int)productBundles[0]["BundleGroupId"];
            }
            return bundleGroupId;
        }

        // Doubles single quotes so that a value can be placed inside a quoted filter literal.
        private static string EscapeFilterValue(object value)
        {
            string text = Convert.ToString(value);
            return text.Replace("'", "''");
        }
        
        #endregion Private methods

        #region BundleProdInfo
        public class BundleProdInfo
        {
            #region Constructor

            public BundleProdInfo(ILoggingHelper logger, IBOFactory factory, IBundleSpecProduct bundleProd)
            {
                Logger = logger;
                Factory = factory;
                if(bundleProd == null)
                {
                    Logger.LogErr("BundleProdInfo - Null ProductBundle passed in.");
                    return;
                }

                //Initialize variables
                CopyCount = 0;
                PartsCount = 0;
                Destination = null;
                VPrintToUse = null;
                GroupWithSameVPrintToUse = false;
                LastProdInBundle = null;

                try
                {
                    List<IRow> productParts = bundleProd.MultiPageProductParts;
                    
                    PartsCount = productParts.Count();
                    // Make sure we have something to work with.
                    if (PartsCount > 0)
                    {
                        LastProdInBundle = productParts.Last();
                        CopyCount = (int)LastProdInBundle["NumberOfCopies"] - (int) LastProdInBundle["NumberFulfilled"];
                        Destination = (string) LastProdInBundle["FulfilledDestination"];

                        // Get the attribute VPrintToUse to find out the product we want to fix if product length is not multiple of four.
                        IRowCollectionBase productPropertyCollection = Factory.GetBO("ProductPropertyCollection") as IRowCollectionBase;
                        string productPropertyFilter = string.Format("ProductIdentifier = '{0}' AND Destination = '{1}' AND " +
                                                                     "PropertyName = 'VPrintToUse'", EscapeFilterValue((string)LastProdInBundle["FulfilledProductIdentifier"]), EscapeFilterValue(Destination));
                        IRow[] productPropertyRow = productPropertyCollection.GetRows(true, productPropertyFilter);
                        foreach(IRow row in productPropertyRow)
                        {
                            VPrintToUse = (string)row["PropertyValue"];
                        }

                        // Get the attribute GroupWithSameVPrintToUse to see if we want the product length fixed
                        // The value of this attribute should be the same as VPrintToUse; otherwise we will not do the fixing.
                        productPropertyFilter = string.Format("ProductIdentifier = '{0}' AND Destination = '{1}' AND " +
                                                              "PropertyName = 'GroupWithSameVPrintToUse'", EscapeFilterValue(VPrintToUse), EscapeFilterValue(Destination));
                        productPropertyRow = productPropertyCollection.GetRows(true, productPropertyFilter);
                        foreach(IRow row in productPropertyRow)
                        {
                            GroupWithSameVPrintToUse = string.Compare((string)row["PropertyValue"], "true", true) == 0;
                        }
                    }
                    else
                    {
                        Logger.LogErr("BundleProdInfo - ProductBundle:{0} has no parts.", (string)((IRow)bundleProd)["FulfilledProductIdentifier"]);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogErr("BundleProdInfo - Constructor caught exception:{0}", e.ToString());
                }
            }
            #endregion
            private ILoggingHelper Logger { get; set; }
            IBOFactory Factory { get; set; }
            public int CopyCount { get; set; }            
            public int PartsCount { get; set; }            
            public string Destination { get; set; }
            public string VPrintToUse { get; set; }
            public bool GroupWithSameVPrintToUse { get; set; }
            public IRow LastProdInBundle { get; set; } // The last one contains all product info that we want to copy to our new product.
        }
        #endregion BundleProdInfo
    }
}
