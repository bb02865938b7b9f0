/*
 * Holds the fields of a ROX calendar order as plain settable properties for XML serialization,
 * with no logic of its own. Each bool or int member has a companion flag with the Specified
 * suffix, marked XmlIgnore. By the XmlSerializer convention, a value is written only when its flag
 * is true, and reading XML sets the flag when the element is present. String, array and object
 * members have no flag and are left out while null.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Calendar.
    /// </summary>
    [Serializable]
    public class Calendar : LabeledObject<Calendar>, ISpecialtyPagedProductRoxObj
    {
        /// <summary>
        /// Setting this value alone does not set AutoSelectBackgroundUserImageSpecified; without
        /// that flag, even a true value is not written.
        /// </summary>
        public bool AutoSelectBackgroundUserImage { get; set; }
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; it only controls whether the property
        /// above is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool AutoSelectBackgroundUserImageSpecified { get; set; }
        public string BackCoverPageDestOverride { get; set; }
        public string BackCoverPageFileName { get; set; }
        public string BackCoverPageProdIDOverride { get; set; }
        public int BackgroundUserImageColorEffect { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool BackgroundUserImageColorEffectSpecified { get; set; }
        public UserSuppliedText[] BookUserSuppliedTextEntries { get; set; }
        public string BundleIdentifier { get; set; }
        public AttributeList BundleProductInfoAttributes { get; set; }
        public CTSTheme CTSTheme { get; set; }
        public int CalendarType { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool CalendarTypeSpecified { get; set; }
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
        public int FirstDayOfWeek { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool FirstDayOfWeekSpecified { get; set; }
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
        public string Language { get; set; }
        public int MultiPageGroupNumber { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool MultiPageGroupNumberSpecified { get; set; }
        /// <summary>
        /// After reading, NumberOfCopiesSpecified being false means the element was absent, and the
        /// 0 here is only the default. Set the flag to send an explicit value.
        /// </summary>
        public int NumberOfCopies { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool NumberOfCopiesSpecified { get; set; }
        public int NumberOfMonths { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool NumberOfMonthsSpecified { get; set; }
        /// <summary>
        /// A null array is left out of the XML, while an empty array is written as an empty
        /// element.
        /// </summary>
        public SpecialtyPage[] Page { get; set; }
        public AttributeList PartProductInfoAttributes { get; set; }
        public string ProductDestinationTag { get; set; }
        public int ServiceLevel { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool ServiceLevelSpecified { get; set; }
        /// <summary>
        /// StartMonth and StartYear are plain ints with no range check here; any value is stored,
        /// and it is written as given when its flag is set.
        /// </summary>
        public int StartMonth { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool StartMonthSpecified { get; set; }
        public int StartYear { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool StartYearSpecified { get; set; }
        public CalendarTheme Theme { get; set; }
        public string TitlePageDestOverride { get; set; }
        public string TitlePageFileName { get; set; }
        public ProductInputImage[] UnassignedProductInputImage { get; set; }
    }
}
