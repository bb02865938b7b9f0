using System;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.Calendar
{
    /// <summary>CalendarPageFactory is used to create CalendarPageis.</summary>
    [Serializable]
    public class CalendarPageFactory : SpecialtyPageFactory
    {
        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="CalendarPageFactory"/> class.</summary>
        /// <param name="ngluLayoutSelector">The NGLU layout selector.</param>
        /// <param name="bundleProductInfo">The bundle product info.</param>
        /// <param name="boFactory">The bo factory.</param>
        public CalendarPageFactory(INGLULayoutSelector ngluLayoutSelector, IProductInfo20 bundleProductInfo, IBOFactory boFactory)
            : this(ngluLayoutSelector, bundleProductInfo, boFactory, boFactory.GetBO("ProductBundleCollection") as IRowCollectionBase)
        {
        }


        /// <summary>Initializes a new instance of the <see cref="CalendarPageFactory"/> class.</summary>
        /// <param name="ngluLayoutSelector">The XYNLayoutSelector.</param>
        /// <param name="bundleProductInfo">The bundle product info.</param>
        /// <param name="boFactory">The bo factory.</param>
        /// <param name="productBundleCollection">The product bundle collection.</param>
        public CalendarPageFactory(INGLULayoutSelector ngluLayoutSelector, IProductInfo20 bundleProductInfo, IBOFactory boFactory, IRowCollectionBase productBundleCollection)
            : this(ngluLayoutSelector, bundleProductInfo, boFactory, productBundleCollection, false,null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="CalendarPageFactory"/> class.</summary>
        /// <param name="ngluLayoutSelector">The NGLU layout selector.</param>
        /// <param name="bundleProductInfo">The bundle product info.</param>
        /// <param name="boFactory">The bo factory.</param>
        /// <param name="productBundleCollection">The product bundle collection.</param>
        /// <param name="bIsDuplex">if set to <c>true</c> the pages are duplex.</param>
        /// <param name="maxNumInputsPerPage">The maximum number of inputs per page.</param>
        public CalendarPageFactory(INGLULayoutSelector ngluLayoutSelector, IProductInfo20 bundleProductInfo, IBOFactory boFactory, IRowCollectionBase productBundleCollection, bool bIsDuplex, int? maxNumInputsPerPage = null)
            : base(ngluLayoutSelector, bundleProductInfo, boFactory, productBundleCollection, bIsDuplex, maxNumInputsPerPage, null, 0)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// The product identifier
        /// </summary>
        public const string ProductCfgKey = "Calendar";
        /// <summary>
        /// Can be set to to override the page width set in the CTS file.
        /// </summary>
        /// <value>Nullable, in inches.</value>
        internal double? PageWidthOverride { get; set; }

        /// <summary>
        /// Can be set to to override the page height set in the CTS file.
        /// </summary>
        /// <value>Nullable, in inches.</value>
        internal double? PageHeightOverride { get; set; }

        /// <summary>
        /// The key in the product catatlog used to identify this specialty product type.
        /// </summary>
        /// <value>The specialty product CFG key.</value>
        protected override string SpecialtyProductCfgKey => ProductCfgKey;
        #endregion
              
        #region Specialized Create Methods

        /// <summary>
        /// Creates a CalendarPreRenderedPage
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="imageFileName">Name of the image file.</param>
        /// <returns>A CalendarPreRenderedPage</returns>
        protected override ISpecialtyPageInternal SpecializedCreatePreRenderedPage(int pageIndex, string imageFileName)
        {
            return new CalendarPreRenderedPage(imageFileName, pageIndex, null);
        }

        /// <summary>
        /// Creates a CalendarFFPage
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="productIdentifier">The product identifier.</param>
        /// <returns>A CalendarFFPage</returns>
        protected override ISpecialtyPageInternal SpecializedCreateFFPage(int pageIndex, string productIdentifier)
        {
            return new CalendarFFPage(new ProductInfo(productIdentifier), pageIndex, Folder);
        }


        /// <summary>
        /// Creates a free-form page which contains the same pageInputs as the orignial page. The free-form part
        /// cannot be associated with a project template, doesn't update on reorder, and the inputs can potentially be
        /// removed or changed without losing the design or any inputs on the page.
        /// </summary>
        /// <param name="origPage">Original page to create the free-form page from</param>
        /// <returns>The created free-form page which contains the same pageInputs as the orignial page.</returns>
        protected override ISpecialtyPageInternal SpecializedCreateFFPage(ISpecialtyPageInternal origPage)
        {
            return new CalendarFFPage(origPage.ProductInfo, origPage.PageIndex, Folder, true, new HoleDescriptor[0]);
        }

        /// <summary>
        /// Creates a CalendarCTSPage
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="createPageHoles">if set to <c>true</c> [create page holes].</param>
        /// <param name="ctsFileName">Name of the CTS file.</param>
        /// <param name="productIdentifier">The product identifier.</param>
        /// <returns></returns>
        protected override ISpecialtyPageInternal SpecializedCreateCTSPage(int pageIndex, bool createPageHoles, string ctsFileName, string productIdentifier)
        {
            return new CalendarCTSPage(new ProductInfo(productIdentifier), ctsFileName, pageIndex, Folder,
                createPageHoles, PageWidthOverride, PageHeightOverride);
        }

        /// <summary>
        /// Creates a CalendarNGLUPage
        /// </summary>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="createPageHoles">if set to <c>true</c> [create page holes].</param>
        /// <param name="productIdentifier">The product identifier</param>
        /// <returns></returns>
        protected override ISpecialtyPageInternal SpecializedCreateNGLUPage(int pageIndex, bool createPageHoles, string productIdentifier)
        {
            return new CalendarNGLUPage(productIdentifier, NGLULayoutSelector, pageIndex, Folder, createPageHoles);
        }

        /// <summary>
        /// Creates a CalendarNGLUPage
        /// </summary>
        /// <param name="origPage">Original page to create the NGLU page from</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns>Created Calendar NGLU page</returns>
        protected override ISpecialtyPageInternal SpecializedCreateNGLUPage(
            ISpecialtyPageInternal origPage, int pageIndex)
        {
            return new CalendarNGLUPage(origPage.ProductInfo, NGLULayoutSelector, pageIndex, Folder);
        }

        #endregion
    }
}
