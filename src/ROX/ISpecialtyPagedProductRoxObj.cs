/*
 * Adds the members of paged specialty products to the common ones. These cover the special pages
 * (cover, inside cover, title, inside back cover, back cover) with their file names and overrides,
 * the border and drop-shadow switches, and UnassignedProductInputImage. PhotoBook implements it,
 * so code can read and set these members without knowing the concrete type.
 */
namespace ROX
{
    /// <summary>
    /// What the ROX (retail order XML) paged specialty products (photo books, calendars) hold in common.
    /// </summary>
    public interface ISpecialtyPagedProductRoxObj : ISpecialtyProductRoxObj
    {
        string BackCoverPageDestOverride { get; set; }
        string BackCoverPageFileName { get; set; }
        string BackCoverPageProdIDOverride { get; set; }
        string CoverPageDestOverride { get; set; }
        string CoverPageFileName { get; set; }
        string CoverPageProdIDOverride { get; set; }
        bool EnableBorders { get; set; }
        /// <summary>
        /// Each ...Specified flag pairs with the bool before it. PhotoBook marks these flags
        /// XmlIgnore and writes the value only while its flag is true, so setting EnableBorders
        /// alone does not put it in the XML.
        /// </summary>
        bool EnableBordersSpecified { get; set; }
        bool EnableDropShadows { get; set; }
        bool EnableDropShadowsSpecified { get; set; }
        string FulfillmentOnlyLastPageFileName { get; set; }
        string FulfillmentOnlySecondToLastPageFileName { get; set; }
        bool HasBackCoverPage { get; set; }
        bool HasBackCoverPageSpecified { get; set; }
        bool HasCoverPage { get; set; }
        bool HasCoverPageSpecified { get; set; }
        bool HasInsideBackCoverPage { get; set; }
        bool HasInsideBackCoverPageSpecified { get; set; }
        bool HasInsideCoverPage { get; set; }
        bool HasInsideCoverPageSpecified { get; set; }
        bool HasTitlePage { get; set; }
        bool HasTitlePageSpecified { get; set; }
        string InsideBackCoverPageFileName { get; set; }
        string InsideCoverPageFileName { get; set; }
        string TitlePageDestOverride { get; set; }
        string TitlePageFileName { get; set; }
        ProductInputImage[] UnassignedProductInputImage { get; set; }
    }
}
