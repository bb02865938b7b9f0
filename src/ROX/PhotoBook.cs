/*
 * Holds a photo book as a labeled ROX object and implements ISpecialtyPagedProductRoxObj, so code
 * written against both interfaces can read and set its members directly. Beyond those members it
 * has its own pages in PhotoBookPage, a cover identifier and a ContentTheme. Every int or bool is
 * paired with an XmlIgnore ...Specified flag that XmlSerializer checks. The value is written only
 * while the flag is true, and reading the element sets the flag, so code that assigns a value must
 * also set its flag.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) PhotoBook.
    /// </summary>
    [Serializable]
    public class PhotoBook : LabeledObject<PhotoBook>, ISpecialtyPagedProductRoxObj
    {
        public bool AutoSelectBackgroundUserImage { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool AutoSelectBackgroundUserImageSpecified { get; set; }
        /// <summary>
        /// The cover, title and back cover pages each have a file name and a ...DestOverride
        /// string, and the cover and back cover also take a ...ProdIDOverride. The inside pages and
        /// the fulfillment-only pages have file names only.
        /// </summary>
        public string BackCoverPageDestOverride { get; set; }
        public string BackCoverPageFileName { get; set; }
        public string BackCoverPageProdIDOverride { get; set; }
        public int BackgroundUserImageColorEffect { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool BackgroundUserImageColorEffectSpecified { get; set; }
        public string BookCoverIdentifier { get; set; }
        public UserSuppliedText[] BookUserSuppliedTextEntries { get; set; }
        public string BundleIdentifier { get; set; }
        public AttributeList BundleProductInfoAttributes { get; set; }
        public CTSTheme CTSTheme { get; set; }
        public string CoverPageDestOverride { get; set; }
        public string CoverPageFileName { get; set; }
        public string CoverPageProdIDOverride { get; set; }
        public ProductInputImage DefaultAutoSelectedBackgroundUserImage { get; set; }
        public bool EnableBorders { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool EnableBordersSpecified { get; set; }
        public bool EnableDropShadows { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool EnableDropShadowsSpecified { get; set; }
        public string FulfillmentOnlyLastPageFileName { get; set; }
        public string FulfillmentOnlySecondToLastPageFileName { get; set; }
        public bool HasBackCoverPage { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool HasBackCoverPageSpecified { get; set; }
        public bool HasCoverPage { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool HasCoverPageSpecified { get; set; }
        public bool HasInsideBackCoverPage { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool HasInsideBackCoverPageSpecified { get; set; }
        public bool HasInsideCoverPage { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool HasInsideCoverPageSpecified { get; set; }
        public bool HasTitlePage { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool HasTitlePageSpecified { get; set; }
        public string InsideBackCoverPageFileName { get; set; }
        public string InsideCoverPageFileName { get; set; }
        public int MultiPageGroupNumber { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool MultiPageGroupNumberSpecified { get; set; }
        public int NumberOfCopies { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool NumberOfCopiesSpecified { get; set; }
        public AttributeList PartProductInfoAttributes { get; set; }
        /// <summary>
        /// Holds the book's pages as SpecialtyPage objects. The interfaces do not declare this
        /// member, so code that works only through ISpecialtyPagedProductRoxObj cannot reach it.
        /// </summary>
        public SpecialtyPage[] PhotoBookPage { get; set; }
        public string ProductDestinationTag { get; set; }
        public int ServiceLevel { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool ServiceLevelSpecified { get; set; }
        /// <summary>
        /// This is a ContentTheme, separate from the CTSTheme that ISpecialtyProductRoxObj
        /// requires.
        /// </summary>
        public ContentTheme Theme { get; set; }
        public string TitlePageDestOverride { get; set; }
        public string TitlePageFileName { get; set; }
        public ProductInputImage[] UnassignedProductInputImage { get; set; }
    }
}
