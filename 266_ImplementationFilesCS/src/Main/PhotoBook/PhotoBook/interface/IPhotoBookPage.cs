using System.Runtime.Serialization.Formatters.Binary;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.Styles;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.RalteVan;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.ConfigUtilCart;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects.Utility;


namespace Velneto.RetailPlatform.PhotoBook
{
    public interface IPhotoBookPage : ISpecialtyPage, IRenderable
    {
        IPhotoBook MyBook
        {
            get;
        }

        PhotoBookPageType PageType
        {
            get;
        }

        PhotoBookPageLayoutType LayoutType
        {
            get;
        }
    }
    
    #region Interfaces for internal use
    public interface IPhotoBookPageInternal : IPhotoBookPage, ISpecialtyPageInternal
    {
        #region IPhotoBookPageInternal

        new IPhotoBook MyBook
        {
            get;
            set;
        }

        new PhotoBookPageType PageType
        {
            get;
            set;
        }

        new PhotoBookPageLayoutType LayoutType
        {
            get;
            set;
        }

        #endregion

    }
    #endregion

    #region Enumerations

    public enum PhotoBookPageType
    {
        Cover,
        InsideCover,
        Title,
        Standard,
        FulfillmentOnlySecondToLast,
        FulfillmentOnlyLast,
        InsideBackCover,
        BackCover,
        DuplexFiller = 9,
        // the spellings of the kiosk's photo book product (107 PhotoBookProductInstance)
        FrontCover = Cover,
        InsideFront = InsideCover,
        InsideBack = InsideBackCover
    }

    /// <summary>
    /// The type to indicate what layout type the page is associated with
    /// </summary>
    public enum PhotoBookPageLayoutType
    {
        Fixed,
        Auto,
        FreeForm,
        None
    }
    #endregion

}
