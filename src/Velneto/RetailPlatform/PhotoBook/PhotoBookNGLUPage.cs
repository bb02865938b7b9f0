/*
 * Gives the photo book a page type backed by SpecialtyNGLUPage, which receives an
 * INGLULayoutSelector. A page is built from either a page product identifier string or an
 * IProductInfo20, and every constructor forwards to the base unchanged. The overrides report
 * "PhotoBook" as the class name and configuration key, and "PhotoBookPage" as the storage name.
 * MyBook, PageType and LayoutType read and write the base MySpecialtyProduct, PartType and
 * PartLayoutType through conversions.
 */
using System;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.PhotoBook
{
    [Serializable()]
    public class PhotoBookNGLUPage : SpecialtyNGLUPage, IPhotoBookPageInternal
    {
        public PhotoBookNGLUPage(string pageProductIdentifier, INGLULayoutSelector ngluLayoutSelector, int pageIndex, string folder)
            : base(pageProductIdentifier, ngluLayoutSelector, pageIndex, folder)
        {
        }

        /// <summary>
        /// Same as the previous constructor, plus the createPageHoles flag passed through to the
        /// base.
        /// </summary>
        public PhotoBookNGLUPage(string pageProductIdentifier, INGLULayoutSelector ngluLayoutSelector, int pageIndex, string folder, bool createPageHoles )
            : base(pageProductIdentifier, ngluLayoutSelector, pageIndex, folder, createPageHoles)
        {
        }

        public PhotoBookNGLUPage( IProductInfo20 productInfo, INGLULayoutSelector ngluLayoutSelector, int pageIndex, string folder )
            : base( productInfo, ngluLayoutSelector, pageIndex, folder )
        {
        }

        protected override string ClassName
        {
            get { return "PhotoBook"; }
        }

        public override string SpecialtyProductCfgKey
        {
            get { return "PhotoBook"; }
        }

        public override string StorageName
        {
            get
            {
                return "PhotoBookPage";
            }
        }

        public IPhotoBook MyBook
        {
            // The as cast returns null when the owning product is unset or is not an IPhotoBook.
            get { return MySpecialtyProduct as IPhotoBook; }
            set { MySpecialtyProduct = value; }
        }

        public PhotoBookPageType PageType
        {
            // The photo book enums are converted on every access rather than stored, so this view
            // and the base PartType cannot drift apart.
            get { return PartType.ToPhotoBookPageType(); }
            set { PartType = value.ToPartType(); }
        }

        public PhotoBookPageLayoutType LayoutType
        {
            get { return PartLayoutType.ToPhotoBookPageLayoutType(); }
            set { PartLayoutType = value.ToPartLayoutType(); }
        }
    }
}
