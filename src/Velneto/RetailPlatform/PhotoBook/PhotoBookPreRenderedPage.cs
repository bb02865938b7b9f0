/*
 * Represents a photo book page built from an image file name, by way of SpecialtyPreRenderedPage.
 * It shares the "PhotoBook" names and "PhotoBookPage" storage name with the other page types, and
 * maps MyBook and the type enums onto the base members. The class is internal, so only this
 * assembly can construct it.
 */
using System;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.RetailPlatform.PhotoBook
{
    [Serializable()]
    internal class PhotoBookPreRenderedPage : SpecialtyPreRenderedPage, IPhotoBookPageInternal
    {
        public PhotoBookPreRenderedPage(string imageFileName, int pageIndex, string folder )
            : base(imageFileName, pageIndex, folder )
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
            // The as cast yields null when the owning product is not an IPhotoBook.
            get { return MySpecialtyProduct as IPhotoBook; }
            set { MySpecialtyProduct = value; }
        }

        public PhotoBookPageType PageType
        {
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
