/*
 * Declares the contracts for a photo book page, the enums for a page's role and layout kind, and
 * extension methods that convert these enums to and from PartType and PartLayoutType.
 * IPhotoBookPage exposes read-only access to the owning book, page type, layout type and
 * identifier. IPhotoBookPageInternal re-declares the first three with setters. Page types convert
 * through explicit switches, with unmatched values becoming Standard, while layout types convert
 * by a plain numeric cast.
 */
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
using Velneto.RetailPlatform.Input;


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

        System.Guid PageIdentifier
        {
            get;
        }
    }
    
    #region Interfaces for internal use
    /// <summary>
    /// The members here are declared with new, so they hide the getter-only ones of IPhotoBookPage,
    /// and only callers holding this interface see the setters. PageIdentifier is not re-declared,
    /// so neither interface offers a setter for it.
    /// </summary>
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
        /// <summary>
        /// Cover through BackCover take the implicit values 0 to 7 in declared order.
        /// </summary>
        Cover,
        InsideCover,
        Title,
        Standard,
        FulfillmentOnlySecondToLast,
        FulfillmentOnlyLast,
        InsideBackCover,
        BackCover,
        /// <summary>
        /// DuplexFiller is set to 9, so no member has the value 8.
        /// </summary>
        DuplexFiller = 9,
        // the spellings of the kiosk's photo book product (107 PhotoBookProductInstance)
        FrontCover = Cover,
        InsideFront = InsideCover,
        InsideBack = InsideBackCover,
        // the spellings of the photo book's composition and cover screens (034, 068, 222)
        PhotoBookCover = Cover,
        HardCoverFrontCover = Cover,
        SingleOrFirst = Cover,
        TitlePage = Title,
        /// <summary>
        /// These aliases all equal Standard, so a value compares equal to any of them, and ToString
        /// or a switch cannot tell them apart.
        /// </summary>
        PhotoBook = Standard,
        ContentPage = Standard,
        ContentUnspecified = Standard,
        BackPage = BackCover,
        HardCoverBackCover = BackCover,
        TrueBlankPage = DuplexFiller
    }

    /// <summary>
    /// The type to indicate what layout type the page is associated with
    /// </summary>
    public enum PhotoBookPageLayoutType
    {
        /// <summary>
        /// These have the implicit values 0 to 3, and the cast conversions below rely on those
        /// positions.
        /// </summary>
        Fixed,
        Auto,
        FreeForm,
        None
    }
    #endregion

    /// <summary>
    /// The photo book's page types and layout types under the specialty framework's names (PartType, PartLayoutType),
    /// which the photo book's pages keep in their SpecialtyProductPart base and the page factory creates pages by
    /// </summary>
    public static class PhotoBookPageTypeConversion
    {
        /// <summary>
        /// Each named member maps to the PartType of the same name. Aliases share their target's
        /// value, so TrueBlankPage takes the DuplexFiller case. Standard and any unnamed value,
        /// such as 8, reach the default branch and give PartType.Standard.
        /// </summary>
        public static PartType ToPartType(this PhotoBookPageType pageType)
        {
            switch (pageType)
            {
                case PhotoBookPageType.Cover: return PartType.Cover;
                case PhotoBookPageType.InsideCover: return PartType.InsideCover;
                case PhotoBookPageType.Title: return PartType.Title;
                case PhotoBookPageType.FulfillmentOnlySecondToLast: return PartType.FulfillmentOnlySecondToLast;
                case PhotoBookPageType.FulfillmentOnlyLast: return PartType.FulfillmentOnlyLast;
                case PhotoBookPageType.InsideBackCover: return PartType.InsideBackCover;
                case PhotoBookPageType.BackCover: return PartType.BackCover;
                case PhotoBookPageType.DuplexFiller: return PartType.DuplexFiller;
                default: return PartType.Standard;
            }
        }

        /// <summary>
        /// A null input stays null rather than becoming Standard.
        /// </summary>
        public static PartType? ToPartType(this PhotoBookPageType? pageType)
        {
            return pageType.HasValue ? pageType.Value.ToPartType() : (PartType?)null;
        }

        /// <summary>
        /// Any PartType member without a case here, Standard included, comes back as
        /// PhotoBookPageType.Standard.
        /// </summary>
        public static PhotoBookPageType ToPhotoBookPageType(this PartType partType)
        {
            switch (partType)
            {
                case PartType.Cover: return PhotoBookPageType.Cover;
                case PartType.InsideCover: return PhotoBookPageType.InsideCover;
                case PartType.Title: return PhotoBookPageType.Title;
                case PartType.FulfillmentOnlySecondToLast: return PhotoBookPageType.FulfillmentOnlySecondToLast;
                case PartType.FulfillmentOnlyLast: return PhotoBookPageType.FulfillmentOnlyLast;
                case PartType.InsideBackCover: return PhotoBookPageType.InsideBackCover;
                case PartType.BackCover: return PhotoBookPageType.BackCover;
                case PartType.DuplexFiller: return PhotoBookPageType.DuplexFiller;
                default: return PhotoBookPageType.Standard;
            }
        }

        // the layout types have the same values in the same order
        public static PartLayoutType ToPartLayoutType(this PhotoBookPageLayoutType layoutType)
        {
            // The cast copies the numeric value without checking it, so a value with no matching
            // member passes through unnamed instead of failing.
            return (PartLayoutType)layoutType;
        }

        public static PhotoBookPageLayoutType ToPhotoBookPageLayoutType(this PartLayoutType layoutType)
        {
            // This is the same unchecked numeric cast in the other direction, so it is only
            // correct while both enums keep the same order.
            return (PhotoBookPageLayoutType)layoutType;
        }
    }

}
