using System;
using System.Linq;
using Imaging_M = Velneto.RetailPlatform.Imaging.ImageObjects;
using SC_M = Velneto.RetailPlatform.ShoppingCart;
using CS_Client_M = Velneto.RetailPlatform.ContentServiceClient;
using BOAbs_M = Velneto.RetailPlatform.BusinessObjects;
using BOFactory_M = Velneto.RetailPlatform.BusinessObjects.BOFactory;
using NGLU_M = Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.SpecialtyProduct.Common;


namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    /// <summary>
    /// SpecialtyPageFactoryBase derived class to build SinglePageProducts for the platform
    /// </summary>
    [Serializable]
    public abstract class SpecialtySinglePageFactory : SpecialtyPageFactoryBase, ISpecialtySinglePageFactory
    {
        protected abstract ISpecialtyPageInternal SpecializedCreateFFPage(int pageIndex, SC_M.IProductInfo20 productInfo);
        protected abstract ISpecialtyPageInternal SpecializedCreateCTSPage(int pageIndex, string ctsFileName, SC_M.IProductInfo20 productInfo);
        protected abstract ISpecialtyPageInternal SpecializedCreateNGLUPage(int pageIndex, SC_M.IProductInfo20 productInfo);

        /// <summary>
        /// Constructor uses basic parameters expected of all SpecialtyPageFactory implementations.
        ///     Layout control is delivered by ProductInfo argument.  Any default layout control
        ///     provided by ProductDefinition XML can be overridden in ProductInfo.
        /// </summary>
        /// <param name="ngluLayoutSelector">NGLULayoutSelector object initialized for this factory to utilize during AddImage().</param>
        /// <param name="productInfo">ProductInfo object with information necessary to determine layout and other defaults used by PartLayoutFactory.</param>
        /// <param name="boFactory">PlfAbstractBO factory used by DestinationDeviceMarign.load()</param>
        /// <param name="maxNumInputsPerPage">Max number of image inputs allowed on a page.  If not provided, there is no effective max.</param>
        /// <param name="ctsLayoutSelector">Core Template Selector optional argument.  If CTS pages used, this argument must be included.</param>
        public SpecialtySinglePageFactory(NGLU_M.INGLULayoutSelector ngluLayoutSelector, SC_M.IProductInfo20 productInfo, BOAbs_M.IBOFactory boFactory, int? maxNumInputsPerPage = null, ICTSLayoutSelector ctsLayoutSelector = null)
            : base(ngluLayoutSelector, boFactory, maxNumInputsPerPage, ctsLayoutSelector)
        {
            SpecialtyProductInfo = productInfo;
            Margin = Margin.Load(SpecialtyProductInfo.ProductTag, ProductDestinationTag, Factory);
            PrinterMargin = DestinationDeviceMargin.Load(SpecialtyProductInfo.ProductTag, ProductDestinationTag, Factory);
        }

        #region ISpecialtyPageFactory Implementation

        /// <summary>
        /// Gets/sets product destination.
        /// </summary>
        public override string ProductDestinationTag
        {
            get { return SpecialtyProductInfo.ProductDestinationTag; }
            protected set 
            { 
                SpecialtyProductInfo.ProductDestinationTag = value;
                Margin = Margin.Load(SpecialtyProductInfo.ProductTag, ProductDestinationTag, Factory);
                PrinterMargin = DestinationDeviceMargin.Load(SpecialtyProductInfo.ProductTag, ProductDestinationTag, Factory);
            }
        }

        /// <summary>
        /// Simply sets product destination information.
        /// </summary>
        /// <param name="newDestination">product destination</param>
        /// <param name="productToUpdate">product to update</param>
        public override void SetProductDestinationTag(string newDestination, ISpecialtyProduct productToUpdate)
        {
            ProductDestinationTag = newDestination;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Sets up a provided ProductInfo object with values the platform expects to be there after AddPage().
        /// </summary>
        /// <param name="productInfoToSetup">ProductInfo 20 object</param>
        /// <param name="prodInfoToCopyFrom">ProductInfo 20 object to copy values</param>
        protected void SetupPageProductInfo(SC_M.IProductInfo20 productInfoToSetup, SC_M.IProductInfo20 prodInfoToCopyFrom = null)
        {
            productInfoToSetup.NumberOfCopies = NumberOfCopies; // propagate number of copies value to writerprintpart so there will be copies of its pages in newly added pages
            productInfoToSetup.ProductDestinationTag = ProductDestinationTag;
            productInfoToSetup.SetAttribute("servicelevel", ServiceLevel); // a bug if this happens after setting PartAttributes.
            //
            // propagate any part attributes to the newly made order - this means that we can handle what's available
            // in soltutions attributes, and have it behave as if where editing these existing order attributes themselves.
            //
            if (PartAttributes != null)
            {
                foreach (var key in PartAttributes.Keys)
                {
                    productInfoToSetup.SetAttribute(key, PartAttributes[key]);
                }
            }
            //
            // propagate any other nuggets that product tag itself has put in there.
            //
            if (prodInfoToCopyFrom != null)
            {
                foreach (string prodAttrib in prodInfoToCopyFrom.GetAttributeNames())
                {
                    if (!string.IsNullOrEmpty(prodAttrib))
                    {
                        productInfoToSetup.SetAttribute(prodAttrib, prodInfoToCopyFrom.GetAttribute(prodAttrib));
                    }
                }
            }
            #region Propagate image metadata
            //
            // propagate image metadata
            //
            if (prodInfoToCopyFrom != null)
            {
                var copyFromImgMetaData = prodInfoToCopyFrom as SC_M.Conversion.IHaveMetadataOnImageItems;
                if (copyFromImgMetaData == null)
                { throw new Exception("ProductInfo to copy from does not implement IHaveMetadataOnImageItems"); }
                if (copyFromImgMetaData.MetadataOnImageItems.Count > 0)
                {
                    var setupImgMetaData = productInfoToSetup as SC_M.Conversion.IHaveMetadataOnImageItems;
                    if (setupImgMetaData == null)
                    { throw new Exception("ProductInfo to setup does not implement IHaveMetadataOnImageItems"); }
                    setupImgMetaData.MetadataOnImageItems.Clear();
                    foreach (var keyValuePair in copyFromImgMetaData.MetadataOnImageItems)
                    { setupImgMetaData.MetadataOnImageItems.Add(keyValuePair); }

                    ((SC_M.ProductInfo)productInfoToSetup).Dirty = true;
                }
            }
            #endregion Propagate image metadata
        }

        #endregion

        #region ISpecialtyPageFactoryBase Implementation

        /// <summary>
        /// Inserts the new page within the ProductParts. Based on the type specified, it will call the appropriate method.
        /// </summary>
        /// <param name="productIdentifier">product identifier</param>
        /// <param name="ctsFileName">optional CTS Filename (for template-style pages)</param>
        /// <param name="background">background definition, if available</param>
        /// <param name="partLayoutType">The LayoutType to be used for this page, if provided. If not provided, then create the page based on the existence absence of the CTs file name</param>
        /// <returns>Newly inserted page</returns>
        public ISpecialtyPageInternal CreatePage(string productIdentifier, bool createPageHoles, PartLayoutType? partLayoutType, string ctsFileName = null, CS_Client_M.IBackground background = null)
        {
            if (!NGLULayoutSelector.InsertPage(new Imaging_M.IProductCompoundInput[] { }, 0))   // the single page is page 0
            {
                throw new Exception("NGLULayoutSelector.InsertPage failed");
            }

            ISpecialtyPageInternal newPage;

            // Determine which kind of page to create if the pageLayoutType was not provided. If it was provided, use that LayoutType.
            if ((partLayoutType.HasValue && partLayoutType.Value == PartLayoutType.Auto) || (partLayoutType == null && string.IsNullOrEmpty(ctsFileName)))
            {
                newPage = SpecializedCreateNGLUPage(0, createPageHoles, productIdentifier);
            }
            else if ((partLayoutType.HasValue && partLayoutType.Value == PartLayoutType.CTS || (partLayoutType == null && !string.IsNullOrEmpty(ctsFileName))))
            {
                newPage = SpecializedCreateCTSPage(0, createPageHoles, ctsFileName, productIdentifier);
            }
            else if (partLayoutType.HasValue && partLayoutType.Value == PartLayoutType.FreeForm)
            {
                newPage = SpecializedCreateFFPage(0, productIdentifier);
            }
            else
            {
                throw new InvalidOperationException("SpecialtyPageFactory.CreatePage() called for an invalid pageLayoutType, " + (partLayoutType.HasValue ? partLayoutType.Value.ToString() : "null"));
            }
            
            ((ISpecialtyProductPartInternal)newPage).PartType = PartType.Standard;
            newPage.ProductFrontCoverPageCount = 0; // set for standard parts

            SetupPageProductInfo(((ISpecialtyProductPartInternal)newPage).ProductInfo);

            newPage.ChangingMarginShouldTriggerPageHolesToBeRecreated = createPageHoles;
            newPage.Margin = Margin;
            ((ISpecialtyProductPart)newPage).PrinterMargin = PrinterMargin;
            newPage.ProductMaxNumInputsPerPage = MaxNumInputsPerPage;
            newPage.UseGDIForPreviewImages = UseGDIForPreviewImages;
            if (background != null)
            {
                ((IThemeableProductPart)newPage).Background = background;
            }

            return newPage;
        }

        /// <summary>
        /// Inserts the new page within the ProductParts. Based on the type specified, it will call the appropriate method.
        /// </summary>
        /// <param name="productInfo">ProductInfo 20 object</param>
        /// <param name="ctsFileName">optional CTS Filename (for template-style pages)</param>
        /// <param name="background">background definition, if available</param>
        /// <param name="partLayoutType">The LayoutType to be used for this page, if provided. If not provided, then create the page based on the existence absence of the CTs file name</param>
        /// <returns>Newly inserted page</returns>
        public ISpecialtyPageInternal CreatePage(SC_M.IProductInfo20 productInfo, PartLayoutType? partLayoutType, string ctsFileName = null, CS_Client_M.IBackground background = null)
        {
            if (!NGLULayoutSelector.InsertPage(new Imaging_M.IProductCompoundInput[] { }, 0))   // the single page is page 0
            {
                throw new Exception("NGLULayoutSelector.InsertPage failed");
            }

            ISpecialtyPageInternal newPage;

            // Determine which kind of page to create if the pageLayoutType was not provided. If it was provided, use that LayoutType.
            if ((partLayoutType.HasValue && partLayoutType.Value == PartLayoutType.Auto) || (partLayoutType == null && string.IsNullOrEmpty(ctsFileName)))
            {
                newPage = SpecializedCreateNGLUPage(0, productInfo);
            }
            else if ((partLayoutType.HasValue && partLayoutType.Value == PartLayoutType.CTS || (partLayoutType == null && !string.IsNullOrEmpty(ctsFileName))))
            {
                newPage = SpecializedCreateCTSPage(0, ctsFileName, productInfo);
            }
            else if (partLayoutType.HasValue && partLayoutType.Value == PartLayoutType.FreeForm)
            {
                newPage = SpecializedCreateFFPage(0, productInfo);
            }
            else
            {
                throw new InvalidOperationException("SpecialtyPageFactory.CreatePage() called for an invalid pageLayoutType, " + (partLayoutType.HasValue ? partLayoutType.Value.ToString() : "null"));
            }
            
            ((ISpecialtyProductPartInternal)newPage).PartType = PartType.Standard;
            newPage.ProductFrontCoverPageCount = 0; // set for standard parts which have all pages as "before back cover"

            SetupPageProductInfo(((ISpecialtyProductPartInternal)newPage).ProductInfo);

            newPage.ChangingMarginShouldTriggerPageHolesToBeRecreated = true;
            newPage.Margin = Margin;
            ((ISpecialtyProductPart)newPage).PrinterMargin = PrinterMargin;
            newPage.ProductMaxNumInputsPerPage = MaxNumInputsPerPage;
            newPage.UseGDIForPreviewImages = UseGDIForPreviewImages;
            if (background != null)
            {
                ((IThemeableProductPart)newPage).Background = background;
            }

            return newPage;
        }

        #endregion

    }
}
