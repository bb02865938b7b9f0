/*
 * Builds PhotoBook page objects on top of SpecialtyPageFactory. The three constructors chain from
 * fewest to most arguments and end in the base constructor. Each protected override returns a
 * PhotoBook-specific page (pre-rendered, FF, CTS or NGLU) built from the factory's Folder and
 * layout selectors.
 */
using System;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.NGLU;

namespace Velneto.RetailPlatform.PhotoBook
{
    [Serializable()]
    public class PhotoBookPageFactory : SpecialtyPageFactory
    {
        /// <summary>
        /// Looks up the bundle collection through boFactory under the name ProductBundleCollection.
        /// The as cast gives null when the returned object is not an IRowCollectionBase. No special
        /// back pages are requested.
        /// </summary>
        public PhotoBookPageFactory( INGLULayoutSelector ngluLayoutSelector, IProductInfo20 bundleProductInfo, IBOFactory boFactory, ICTSLayoutSelector CTSLayoutSelector = null )
            : this( ngluLayoutSelector, bundleProductInfo, boFactory, boFactory.GetBO("ProductBundleCollection") as IRowCollectionBase, CTSLayoutSelector, 0 )
        {
        }

        /// <summary>
        /// Fixes the book as not duplex and leaves the per-page input limit unset (null), then
        /// passes everything else through.
        /// </summary>
        public PhotoBookPageFactory( INGLULayoutSelector ngluLayoutSelector, IProductInfo20 bundleProductInfo, IBOFactory boFactory, IRowCollectionBase productBundleCollection, 
            ICTSLayoutSelector CTSLayoutSelector = null, int numSpecialBackPages = 0 )
            : this( ngluLayoutSelector, bundleProductInfo, boFactory, productBundleCollection, false, null, CTSLayoutSelector, numSpecialBackPages )
        {
        }

        /// <summary>
        /// Forwards every argument unchanged to the base, so this factory adds no state of its own.
        /// </summary>
        public PhotoBookPageFactory( INGLULayoutSelector ngluLayoutSelector, IProductInfo20 bundleProductInfo, IBOFactory boFactory, IRowCollectionBase productBundleCollection, bool bIsDuplex,
            int? maxNumInputsPerPage=null, ICTSLayoutSelector CTSLayoutSelector = null, int numSpecialBackPages = 0 )
            : base( ngluLayoutSelector, bundleProductInfo, boFactory, productBundleCollection, bIsDuplex, maxNumInputsPerPage, CTSLayoutSelector, numSpecialBackPages )
        {
        }

        /// <summary>
        /// The configuration section for this product type, always the literal PhotoBook.
        /// </summary>
        protected override string SpecialtyProductCfgKey
        {
            get { return "PhotoBook"; }
        }

        protected override ISpecialtyPageInternal SpecializedCreatePreRenderedPage(int pageIndex, string imageFileName)
        {
            return new PhotoBookPreRenderedPage(imageFileName, pageIndex, null);
        }

        protected override ISpecialtyPageInternal SpecializedCreateFFPage(int pageIndex, string productIdentifier)
        {
            return new PhotoBookFFPage(new ShoppingCart.ProductInfo(productIdentifier), pageIndex, this.Folder);
        }

        protected override ISpecialtyPageInternal SpecializedCreateFFPage(ISpecialtyPageInternal origPage)
        {
            // Rebuilds an FF page from an existing one, keeping its product info and page index
            // but placing it in this factory's Folder.
            return new PhotoBookFFPage( origPage.ProductInfo, origPage.PageIndex, this.Folder, true );
        }

        protected override ISpecialtyPageInternal SpecializedCreateCTSPage(int pageIndex, bool createPageHoles, string ctsFileName, string productIdentifier)
        {
            return new PhotoBookCTSPage( productIdentifier, ctsFileName, pageIndex, this.Folder, createPageHoles, CTSLayoutSelector );
        }

        protected override ISpecialtyPageInternal SpecializedCreateNGLUPage( int pageIndex, bool createPageHoles, string productIdentifier )
        {
            return new PhotoBookNGLUPage( productIdentifier, NGLULayoutSelector, pageIndex, this.Folder, createPageHoles );
        }

        protected override ISpecialtyPageInternal SpecializedCreateNGLUPage(ISpecialtyPageInternal origPage, int pageIndex)
        {
            // Keeps the product info of origPage but takes the page index from the argument, so
            // the new page can sit at a different position.
            return new PhotoBookNGLUPage( origPage.ProductInfo, this.NGLULayoutSelector, pageIndex, this.Folder );
        }
    }
}
