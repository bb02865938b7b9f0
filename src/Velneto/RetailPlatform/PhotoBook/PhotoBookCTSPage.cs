/*
 * A photo book page built from a CTS file, which hands each constructor argument to
 * SpecialtyCTSPage unchanged and shows the base's specialty product, part type and layout type in
 * photo book terms. MyBook, PageType and LayoutType keep no state of their own. Each get and set
 * converts to or from the matching base member, so a change made through the base shows up here at
 * once.
 */
using System;
using System.Resources;

using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.RetailPlatform.PhotoBook;

namespace Velneto.RetailPlatform.PhotoBook
{
    [Serializable()]
    public class PhotoBookCTSPage : SpecialtyCTSPage, IPhotoBookPageInternal
    {
        #region Constructors

        public PhotoBookCTSPage(string pageProductIdentifier, string ctsFileName, int pageIndex, string folder, ICTSLayoutSelector CTSLayoutSelector = null)
            : base(pageProductIdentifier, ctsFileName, pageIndex, folder, CTSLayoutSelector)
        { }

        /// <summary>
        /// createPageHoles is passed to the base along with the rest and is not kept here.
        /// </summary>
        public PhotoBookCTSPage(string pageProductIdentifier, string ctsFileName, int pageIndex, string folder, bool createPageHoles, ICTSLayoutSelector CTSLayoutSelector = null)
            : base(pageProductIdentifier, ctsFileName, pageIndex, folder, createPageHoles, CTSLayoutSelector)
        { }

        public PhotoBookCTSPage(IProductInfo20 productInfo, string ctsFileName, int pageIndex, string folder, ICTSLayoutSelector CTSLayoutSelector = null)
            : base(productInfo, ctsFileName, pageIndex, folder, CTSLayoutSelector)
        { }
        #endregion

        /// <summary>
        /// ClassName and SpecialtyProductCfgKey both return "PhotoBook", while StorageName returns
        /// "PhotoBookPage", so the three names are not interchangeable.
        /// </summary>
        protected override string ClassName
        {
            get { return "PhotoBook"; }
        }

        public override string SpecialtyProductCfgKey
        {
            get { return "PhotoBook"; }
        }

        public override string StorageName { get { return "PhotoBookPage"; } }

        public IPhotoBook MyBook
        {
            get
            {
                // A null specialty product reads as null. A product that does not implement
                // IPhotoBook throws InvalidCastException here, not when it was set.
                return (IPhotoBook)MySpecialtyProduct;
            }

            set
            {
                // The value must also implement ISpecialtyProduct, or the cast throws
                // InvalidCastException before the base is changed.
                MySpecialtyProduct = (ISpecialtyProduct)value;
            }
        }

        public PhotoBookPageType PageType 
        {
            get
            {
                // Converted on every read, so the value always follows base.PartType.
                return base.PartType.ToPhotoBookPageType();
            }
            set
            {
                base.PartType = value.ToPartType();
            }
        }
        public PhotoBookPageLayoutType LayoutType
        {
            get
            {
                return base.PartLayoutType.ToPhotoBookPageLayoutType();
            }
            set
            {
                // A set followed by a get gives back the same value only if ToPartLayoutType and
                // ToPhotoBookPageLayoutType map each other's values back.
                base.PartLayoutType = value.ToPartLayoutType();
            }
        }
    }
}
