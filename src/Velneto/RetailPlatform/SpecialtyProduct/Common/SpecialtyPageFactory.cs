using System;
using System.Linq;
using System.Security.Permissions;
using System.Xml.Serialization;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// Class for Creating pages.  It is meant to create pages without regard to the specialty product it is in.
    /// Page number settings and Mask settings will be setup so that they reflect the specialty poduct it is in.
    /// </summary>
    [Serializable]
    public abstract class SpecialtyPageFactory : SpecialtyPageFactoryBase, ISpecialtyPageFactory
    {
        #region member variables

        [NonSerialized]
        private IRowCollectionBase mProductBundleCollection;
        private string mAdditionalPageProductIdentifier;

        #endregion 

        #region constructor

        public SpecialtyPageFactory(INGLULayoutSelector ngluLayoutSelector, IProductInfo20 bundleProductInfo, IBOFactory boFactory, IRowCollectionBase productBundleCollection, bool bIsDuplex,
            int? maxNumInputsPerPage = null, ICTSLayoutSelector ctsLayoutSelector = null, int numSpecialBackPages = 0) :
            base(ngluLayoutSelector, boFactory, maxNumInputsPerPage, ctsLayoutSelector)
        {
            ProductBundleCollection = productBundleCollection;

            IRow[] productBundleRows = ProductBundleCollection.GetRows(true, string.Format("[BundleName] = '{0}' AND [Destination] = '{1}'", bundleProductInfo.ProductTag, bundleProductInfo.ProductDestinationTag));
            if (productBundleRows.Length != 1)
            {
                throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has to have exactly one record in the ProductBundle table but there are {2}", bundleProductInfo.ProductTag, bundleProductInfo.ProductDestinationTag, productBundleRows.Length.ToString()),
                    "bundleProductInfo-missing ProductBundle row");
            }

            if (productBundleRows[0]["ProductIdentifier"] == null)
            {
                throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null ProductIdentifier", bundleProductInfo.ProductTag, bundleProductInfo.ProductDestinationTag),
                    "bundleProductInfo-ProductBundle missing ProductIdentifier");
            }

            if (productBundleRows[0]["BundleGroupId"] == null)
            {
                throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null BundleGroupId", bundleProductInfo.ProductTag, bundleProductInfo.ProductDestinationTag),
                    "bundleProductInfo- ProductBundle missing BundleGroupId");
            }

            PageProductIdentifier = (string)productBundleRows[0]["ProductIdentifier"];
            NumSpecialBackPages = numSpecialBackPages;

            NumPagesDefinedForBook = ((int)productBundleRows[0]["Quantity"]);
            BundleProductInfo = bundleProductInfo;
            BundleProductInfo.BundleGroupId = ((int)productBundleRows[0]["BundleGroupId"]);
            IsDuplex = bIsDuplex;

            Margin = Margin.Load(BundleProductInfo.ProductTag,
                           ProductDestinationTag,
                           Factory,
                           IsDuplex);  

            PrinterMargin = DestinationDeviceMargin.Load(BundleProductInfo.ProductTag,
                                                         ProductDestinationTag,
                                                         Factory);

            PageNumberConfig = SpecialtyPageNumberConfig.Load(BundleProductInfo.ProductTag, ProductDestinationTag, Factory, IsDuplex, SpecialtyProductCfgKey);
        }
        #endregion
  
        #region Properties

        private IProductInfo20 BundleProductInfo
        {
            get
            {
                return base.SpecialtyProductInfo;
            }
            set
            {
                base.SpecialtyProductInfo = value;
            }
        }

        public bool IsDuplex { get; protected set; }

       IRowCollectionBase ProductBundleCollection
        {
            get
            {
                if (mProductBundleCollection == null)
                {
                    mProductBundleCollection = Factory.GetBO("ProductBundleCollection") as IRowCollectionBase;
                }
                return mProductBundleCollection;
            }
            set
            {
                mProductBundleCollection = value;
            }
        }

        /// <summary>
        /// This is the total number of pages that were setup in the ProductBundle table.  This might not be
        /// the total number of pages that are in the whole book since some packages that use this SpecialtyPageFactory
        /// might let the user add more pages.  For	example Collage
        /// </summary>
        public int NumPagesDefinedForBook { get; protected set; }

        /// <summary>
        /// This is the number of pages that will appear at the end of the book.  This number is related to NumPagesDefinedForBook in that NumPagesDefinedForBook - 
        /// NumSpecialBackPages will need to be equal to or greater then 0.
        /// </summary>
        public int NumSpecialBackPages { get; set; }

        /// <summary>
        /// This will be the first additional page in the book and all following pages will be additional pages.  
        /// </summary>
        int IndexOfFirstAdditionalPage
        {
            get
            {
                return NumPagesDefinedForBook - NumSpecialBackPages; 
            }
        }

        /// <summary>
        /// This is the ProductIdentifier that additional pages are created with.
        /// If this is not setup in the ProductPropertyCollection then an exception
        /// will be thrown.
        /// </summary>
        public string AdditionalPageProductIdentifier
        {
            get
            {
                if (mAdditionalPageProductIdentifier == null)
                {
                    IRowCollectionBase propColl =  Factory.GetBO("ProductPropertyCollection") as IRowCollectionBase;

                    IRow[] rows = propColl.GetRows(false, string.Format("[ProductIdentifier] = '{0}' AND [Destination] = '{1}' AND [PropertyName] = 'AdditionalPageProductIdentifier'",
                                                                        BundleProductInfo.ProductTag,
                                                                        ProductDestinationTag));
                    if (rows.Length == 0)
                    {
                        rows = propColl.GetRows (false, string.Format("ProductIdentifier = '{0}' AND [Destination] IS NULL AND PropertyName = 'AdditionalPageProductIdentifier'",
                                                                       BundleProductInfo.ProductTag)); 
                    }


                    if (rows.Length == 0)
                    {
                        throw new Exception(string.Format("BundleIdentifier ({0}) has no ProductProperty row with PropertyName = 'AdditionalPageProductIdentifier'", BundleProductInfo.ProductTag));
                    }

                    if (rows[0]["PropertyValue"] == null || string.IsNullOrEmpty((string)rows[0]["PropertyValue"]))
                    {
                        throw new Exception(string.Format("BundleIdentifier ({0}) has null or empty PropertyValue for row with PropertyName = 'AdditionalPageProductIdentifier'", BundleProductInfo.ProductTag));
                    }

                    mAdditionalPageProductIdentifier = (string)rows[0]["PropertyValue"];
                }
                return mAdditionalPageProductIdentifier;
            }
            set
            {
                mAdditionalPageProductIdentifier = value;
            }

        }
       #endregion

        #region Protected/Private/Internal methods/properties
        /// <summary>  This is here because only the derived classes know which class to create </summary>
        protected abstract ISpecialtyPageInternal SpecializedCreatePreRenderedPage(int pageIndex, string imageFileName);

        #endregion

        #region ISpecialtyPageFactory methods / Properties

        /// <summary>
        /// Creates a page whose contents are already rendered to the imageFileName.
        /// </summary>
        /// <param name="pageIndex">The page index to use for where this page will be at in the book</param>
        public ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex,  string imageFileName)
        {
            return CreatePage(productIdentifierOverride, pageIndex, imageFileName, null, 0);
        }

        public ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex,  string imageFileName, PartType? pageType, int productFrontCoverCount)
        {
            ISpecialtyPageInternal page = SpecializedCreatePreRenderedPage(pageIndex, imageFileName);
            if (pageType != null)
                page.PartType = (PartType)pageType;

            page.ProductFrontCoverPageCount = productFrontCoverCount;

            if (!string.IsNullOrEmpty(productIdentifierOverride))
                page.PageProductIdentifierOverride = productIdentifierOverride;

            return page;
        }


        /// <summary>
        /// This is the main interface that will be used to create pages.  This interface acts like a factory for pages
        /// but it also adds the pages added to it to its product structure -- if there is one.
        /// 
        /// </summary>
        /// <param name="pageIndex">The page index to use for where this page will be at in the book</param>
        /// <param name="inputs">Inputs that are already sized and have their A numbers</param>
        public ISpecialtyPageInternal CreatePage (int pageIndex, int curNumParts = 0, params IProductCompoundInput[] inputs)
        {
            return CreatePage (pageIndex, (string)null, curNumParts, inputs);
        }


        /// <summary>
        /// This is the main interface that will be used to create pages.  This interface acts like a factory for pages
        /// but it also adds the pages added to it to its product structure -- if there is one.
        /// 
        /// </summary>
        /// <param name="pageIndex">The page index to use for where this page will be at in the book</param>
        /// <param name="inputs">Inputs that are already sized and have their A numbers</param>
        public ISpecialtyPageInternal CreatePage(int pageIndex, string ctsFileName, int curNumParts = 0, params IProductCompoundInput[] inputs)
        {
            return CreatePage(null, pageIndex, ctsFileName, curNumParts, inputs);
        }


        public ISpecialtyPageInternal CreatePage(int pageIndex, IBackground background, int curNumParts = 0)
        {
             return CreatePage(pageIndex, null, 0, background, curNumParts);
        }

        public ISpecialtyPageInternal CreatePage(int pageIndex, PartType? partType, int productFrontCoverCount, IBackground background, int curNumParts = 0)
        {
            if (!NGLULayoutSelector.InsertPage(new IProductCompoundInput[] { }, pageIndex))
                throw new Exception("NGLULayoutSelector.InsertPage failed");

            return CreatePage(null, pageIndex, true, partType, null, null, productFrontCoverCount, background, curNumParts);
        }



        /// <summary>
        /// Creates a new SpecialtyPage in this SpecialtyPageFactory.  The new SpecialtyPage will be created at the pageIndex and have its contents 
        /// rendered to the imageFileName.  All pega holes will be created regardless of NumSpecialBackPages.  If the page is one of the AdditionalPageIndexes then
        /// AdditionalPages will be created instead of SpecialtyPages.  No inputs will be added to the page
        /// </summary>
        public ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex, bool createPageHoles, string ctsFileName, int curNumParts = 0)
        {
            return CreatePage(productIdentifierOverride, pageIndex, createPageHoles, null, null, ctsFileName, 0, null, curNumParts);
        }



        /// <summary>
        /// Creates a new SpecialtyPage in this SpecialtyPageFactory.  The new SpecialtyPage will be created at the pageIndex and have its contents 
        /// rendered to the imageFileName.  All pega holes will be created regardless of NumSpecialBackPages.  If the page is one of the AdditionalPageIndexes then
        /// AdditionalPages will be created instead of SpecialtyPages
        /// </summary>
        public ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex, string ctsFileName, int curNumParts = 0, params IProductCompoundInput[] inputs)
        {
            return CreatePage(productIdentifierOverride, pageIndex, ctsFileName, null, 0, curNumParts, inputs);
        }


        public ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex, string ctsFileName, PartType? partType, int productFrontCoverCount, int curNumParts = 0, params IProductCompoundInput[] inputs)
        {
            if (inputs == null)
                inputs = new IProductCompoundInput[] { };

            if (string.IsNullOrEmpty (ctsFileName))
            {
                // Only call the NGLU to create a page when there is no ContentServices Theme... because if there is a Theme, then we will be 
                // using that to determine the layout...
                if (NGLULayoutSelector == null)
                {
                    throw new Exception("Can't call NGLULayoutSelector.InsertPage because NGLULayoutSelector is null"); 
                }
                if (!NGLULayoutSelector.InsertPage (inputs, pageIndex))
                {
                    throw new Exception("NGLULayoutSelector.InsertPage failed");
                }
            }

            return CreatePage(productIdentifierOverride, pageIndex, true, partType, null, ctsFileName, productFrontCoverCount, null, curNumParts);
        }

        /// <summary>
        /// Creates a new SpecialtyPage in this SpecialtyPageFactory.  The new SpecialtyPage will be created at the pageIndex and have its contents 
        /// rendered to the imageFileName.  If the page is one of the AdditionalPageIndexes then
        /// AdditionalPages will be created instead of SpecialtyPages
        /// </summary>
        public ISpecialtyPageInternal CreatePage(string productIdentifierOverride, int pageIndex, bool createPageHoles, PartType? partType, PartLayoutType? partLayoutType,  string ctsFileName = null, int productFrontCoverCount = 0, IBackground background = null, int curNumParts = 0)
        {
            ISpecialtyPageInternal page = null;

            bool bPageIsInBundleBecauseOfType = (partType == PartType.FulfillmentOnlyLast 
                || partType == PartType.FulfillmentOnlySecondToLast 
                || partType == PartType.DuplexFiller);

            int compensatedNumParts = curNumParts +  1 - NumSpecialBackPages;
            bool bCreateAsAdditionalPageBecauseOfIndex = (pageIndex >= IndexOfFirstAdditionalPage && pageIndex < compensatedNumParts); 
            bool bPageIsInTheBundle = (bPageIsInBundleBecauseOfType || !bCreateAsAdditionalPageBecauseOfIndex);

            string productIdentifier = !string.IsNullOrEmpty (productIdentifierOverride) ? productIdentifierOverride : bPageIsInTheBundle ? PageProductIdentifier : AdditionalPageProductIdentifier;

            if ((partLayoutType != null && partLayoutType == PartLayoutType.Auto) || (partLayoutType == null && string.IsNullOrEmpty (ctsFileName)))
            {
                page = SpecializedCreateNGLUPage(pageIndex, createPageHoles, productIdentifier);
            }
            else if ((partLayoutType != null && partLayoutType == PartLayoutType.LayoutFromBook) || (partLayoutType == null && !string.IsNullOrEmpty(ctsFileName)))
            {
                page = SpecializedCreateCTSPage(pageIndex, createPageHoles, ctsFileName, productIdentifier);
            }
            else if (partLayoutType != null && partLayoutType == PartLayoutType.FreeForm)
            {
                page = SpecializedCreateFFPage(pageIndex, productIdentifier);
            }
            else
            {
                throw new InvalidOperationException("SpecialtyPageFactory.CreatePage() called for an invalid pageLayoutType, " + (partLayoutType != null ? partLayoutType.Value.ToString() : "null"));
            }
    
            //Since we default the productIdentifier to PageProductIdentifier in certain cases we need to
            // override it this way since SpecializedCreateNGLUPage etc don't take a page's product identifier...
            if (!string.IsNullOrEmpty(productIdentifierOverride))
                page.PageProductIdentifierOverride = productIdentifierOverride;

            if (partType != null)
                page.PartType = (PartType)partType;

            page.ProductFrontCoverPageCount = productFrontCoverCount;


            SetupPageProductInfo(page.ProductInfo, bPageIsInTheBundle);

            page.ChangingMarginShouldTriggerPageHolesToBeRecreated = createPageHoles;

            page.Margin = Margin;
            page.PrinterMargin = PrinterMargin;  
            page.SetUpPageNumberData(PageNumberConfig, PageNumberEnabledOverride, createPageHoles);

            page.ProductMaxNumInputsPerPage = MaxNumInputsPerPage;
            page.UseGDIForPreviewImages = this.UseGDIForPreviewImages;

            if (background != null)
                page.Background = background;

            return page;
        }
       
        
        /// <summary>
        /// This method is used when updating a book.  It will create a new ProductInfo if one is required or just return the same one if one is not 
        /// required.  It will also take care of adjusting the parts in the BundleProductInfo so the TotalNumber of parts remains constant -- make
        /// sure you don't add page manually to BundleProductInfo.
        /// 
        /// If a new ProductInfo is returned then the book needs to replace the origParameter in the ArrayOfSpecialtyPartInfoOrCoverProductInfo with
        /// the new value that is returned.  This is necessary because then the page might want us to hook into it calls AfterAsyncThumbnailIsSetupAllCallback 
        /// and SetImageRootUsedByAppForThumbnails will be called on it.
        /// </summary>
        public IProductInfo20 MakeReplacementProductInfoAndAdjustBundle(
            IProductInfo20 origProductInfo, int pageIndex, string pageProductIdentifierOverride, int curNumParts, PartType partType)
        {
            bool bOriginalIsInBundle = origProductInfo.BundleIBelongTo != null;
            int compensatedNumParts = curNumParts - NumSpecialBackPages;

            bool bPageShouldBeInTheBundle = (pageIndex < IndexOfFirstAdditionalPage || pageIndex >= compensatedNumParts) || partType == PartType.DuplexFiller
                || partType == PartType.FulfillmentOnlyLast || partType == PartType.FulfillmentOnlySecondToLast; 

            // The page index and the ProductIdentifierOverride might dictate
            // that we need to create the wrong kind of page based on the ProductInfo's
            // former type
            string productIdentifier = string.IsNullOrEmpty (pageProductIdentifierOverride) ?
                bPageShouldBeInTheBundle ? PageProductIdentifier : AdditionalPageProductIdentifier : 
                pageProductIdentifierOverride;

            bool bProductIdentifierIsCorrect = origProductInfo.ProductTag == productIdentifier;
            bool bPartTypeIsCorrect = bOriginalIsInBundle == bPageShouldBeInTheBundle;
            bool bOriginalHadDestination = !string.IsNullOrEmpty (origProductInfo.ProductDestinationTag);

            if (bProductIdentifierIsCorrect && bPartTypeIsCorrect && bOriginalHadDestination)
            {
                return null; // We do not need to create a replacement for this page
            }

            if (!bPartTypeIsCorrect || !bProductIdentifierIsCorrect)
            {
                // This ProductInfo needs to be adjusted so it will be able 
                // to deliver that page we need based on the pageIndex
                if (origProductInfo.BundleIBelongTo != null)
                {
                    origProductInfo.BundleIBelongTo.RemoveBundleParts(new IProductInfo2[] { origProductInfo });
                }
            }

            IProductInfo20 newProdInfo = bProductIdentifierIsCorrect ? origProductInfo : new ProductInfo(productIdentifier);

            IProductInfo20 prodInfoToCopyFrom = !object.ReferenceEquals(origProductInfo, newProdInfo) ? origProductInfo : null;
            SetupPageProductInfo(newProdInfo, bPageShouldBeInTheBundle, prodInfoToCopyFrom);

            if (!object.ReferenceEquals(origProductInfo, newProdInfo))
            {
                return newProdInfo;
            }

            return null;
        }

        void SetupPageProductInfo(IProductInfo20 productInfoToSetup, bool pageShouldBeInTheBundle, IProductInfo20 prodInfoToCopyFrom = null)
        {
            productInfoToSetup.MultiPageGroupNumber = MultiPageGroupNumber;
            productInfoToSetup.NumberOfCopies = NumberOfCopies;
            productInfoToSetup.ProductDestinationTag = ProductDestinationTag;
            productInfoToSetup.SetAttribute("servicelevel", ServiceLevel);
            if (PartAttributes != null)
            {
                foreach (string key in PartAttributes.Keys)
                {
                    productInfoToSetup.SetAttribute(key, PartAttributes[key]);
                }
            }

            if (prodInfoToCopyFrom != null)
            {
                foreach (string attName in prodInfoToCopyFrom.GetAttributeNames())
                {
                    if (!string.IsNullOrEmpty(attName))
                        productInfoToSetup.SetAttribute(attName, prodInfoToCopyFrom.GetAttribute(attName));
                }
            }

            if (pageShouldBeInTheBundle)
            {
                BundleProductInfo.AddBundleParts(new IProductInfo2[] { productInfoToSetup });
            }

            // This page price comes from the bundle so the part shouldn't have any modifiers
            productInfoToSetup.RemoveAllModifiers();

            if (productInfoToSetup.BundleIBelongTo == null)
            {
                // Modifiers are on the part only if the part isn't in a bundle
                foreach (string modString in BundleProductInfo.Modifiers)
                {
                    productInfoToSetup.AddModifier(modString);
                }
            }

            if (prodInfoToCopyFrom != null)
            {
                IHaveMetadataOnImageItems prodInfoToCopyFromAsTellMe = prodInfoToCopyFrom as IHaveMetadataOnImageItems;
                if (prodInfoToCopyFromAsTellMe == null)
                {
                    throw new Exception("ProductInfo to copy from does not implement IHaveMetadataOnImageItems");
                }
                if (prodInfoToCopyFromAsTellMe.MetadataOnImageItems.Count > 0)
                {
                    var prodInfoToSetupAsTellMe = productInfoToSetup as IHaveMetadataOnImageItems;
                    if (prodInfoToSetupAsTellMe == null)
                    {
                        throw new Exception("ProductInfo to setup does not implement IHaveMetadataOnImageItems");
                    }
                    prodInfoToSetupAsTellMe.MetadataOnImageItems.Clear();
                    foreach (var entry in prodInfoToCopyFromAsTellMe.MetadataOnImageItems)
                    {
                        prodInfoToSetupAsTellMe.MetadataOnImageItems.Add(entry);
                    }
                    ((ProductInfo)productInfoToSetup).Dirty = true;
                }
            }

        }
        #endregion

        #region Page Superset of properties

        public SpecialtyPageNumberConfig PageNumberConfig { get; private set; }
        public bool? PageNumberEnabledOverride { get; set; }

        int MultiPageGroupNumber { get { return BundleProductInfo.MultiPageGroupNumber; } }

        public override string ProductDestinationTag
        {
            get
            {
                return BundleProductInfo.ProductDestinationTag;
            }
            protected set
            {
                IRow[] productBundleRows = ProductBundleCollection.GetRows(true, string.Format("[BundleName] = '{0}' AND [Destination] = '{1}'", BundleProductInfo.ProductTag, value));
                if (productBundleRows.Length != 1)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) to have exactly one record in the ProductBundle table", BundleProductInfo.ProductTag, value));
                }

                if (productBundleRows[0]["BundleGroupId"] == null)
                {
                    throw new ArgumentException(string.Format("BundleName ({0}) with Destination ({1}) has a row in the ProductBundle table with a null BundleGroupId", BundleProductInfo.ProductTag, value));
                }

                BundleProductInfo.ProductDestinationTag = value;
                BundleProductInfo.BundleGroupId = ((int)productBundleRows[0]["BundleGroupId"]);
                PageProductIdentifier = (string) productBundleRows[0]["ProductIdentifier"];

                NumPagesDefinedForBook = ((int)productBundleRows[0]["Quantity"]);

                Margin = Margin.Load(BundleProductInfo.ProductTag,
                               value, // use the new destination here
                               Factory,
                               IsDuplex);  

                PrinterMargin = DestinationDeviceMargin.Load(BundleProductInfo.ProductTag,
                                                             value, // use the new destination here
                                                             Factory);

                PageNumberConfig = SpecialtyPageNumberConfig.Load(BundleProductInfo.ProductTag, value, Factory, IsDuplex, SpecialtyProductCfgKey);

                AdditionalPageProductIdentifier = null;
            }
        }


        public override void SetProductDestinationTag(string newDestination, ISpecialtyProduct productToUpdate)
        {
            string oldProductIdentifier = null;
            string oldAdditionalPageProductIdentifier = null;
            int oldNumPagesDefinedForBook = 0;

            if (productToUpdate != null)
            {
                oldProductIdentifier = PageProductIdentifier;
                oldAdditionalPageProductIdentifier = AdditionalPageProductIdentifier;
                oldNumPagesDefinedForBook = NumPagesDefinedForBook;
            }

            Margin oldMargin = Margin;

            ProductDestinationTag = newDestination;

            if ((Margin != oldMargin) && (NGLULayoutSelector != null))
            {
                NGLULayoutSelector.Margin = Margin.ValueForNGLU(BundleProductInfo.Definition.PageWidth);
            }

            if (productToUpdate != null)
            {
                // This loop lets us go through the entire product and update the page specific settings for pages in our SpecialtyPageFactory
                bool bNeedsToRearrangePages = ((oldProductIdentifier != PageProductIdentifier) ||
                    (oldAdditionalPageProductIdentifier != AdditionalPageProductIdentifier) ||
                    (oldNumPagesDefinedForBook != NumPagesDefinedForBook)) ? true : false;
                
                for (int i = 0; i < productToUpdate.NumberOfParts; i++)
                {
                    ISpecialtyPageInternal page = productToUpdate.GetPart(i) as ISpecialtyPageInternal;
                    if (page != null)
                    {
                        // This page might not be in our SpecialtyPageFactory
                        page.Margin = Margin;
                        page.PrinterMargin = PrinterMargin;
                        page.PageNumberConfig = PageNumberConfig;

                        if (bNeedsToRearrangePages)
                        {
                            page.ResetProductInfoAndBundleness(this, i); // The productIdentifier to use might have changed
                        }
                    }
                }
            }
        }
        #endregion
    }

}
