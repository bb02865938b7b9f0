/*
 * Lists the members that ROX specialty products share: copies, service level, theme, bundle data,
 * text entries and background image choices. Converters can handle implementers such as PhotoBook
 * through this one type.
 */
namespace ROX
{
    /// <summary>
    /// What the ROX (retail order XML) specialty products (photo books, calendars) hold in common.
    /// </summary>
    public interface ISpecialtyProductRoxObj
    {
        bool AutoSelectBackgroundUserImage { get; set; }
        bool AutoSelectBackgroundUserImageSpecified { get; set; }
        /// <summary>
        /// In PhotoBook, each int or bool here is written only while its ...Specified flag is true.
        /// Arrays and references are left out of the XML when null.
        /// </summary>
        int BackgroundUserImageColorEffect { get; set; }
        bool BackgroundUserImageColorEffectSpecified { get; set; }
        UserSuppliedText[] BookUserSuppliedTextEntries { get; set; }
        string BundleIdentifier { get; set; }
        AttributeList BundleProductInfoAttributes { get; set; }
        CTSTheme CTSTheme { get; set; }
        ProductInputImage DefaultAutoSelectedBackgroundUserImage { get; set; }
        int MultiPageGroupNumber { get; set; }
        bool MultiPageGroupNumberSpecified { get; set; }
        int NumberOfCopies { get; set; }
        bool NumberOfCopiesSpecified { get; set; }
        AttributeList PartProductInfoAttributes { get; set; }
        string ProductDestinationTag { get; set; }
        /// <summary>
        /// This is an int here, unlike the ServiceLevel type that Product uses for its member of
        /// the same name.
        /// </summary>
        int ServiceLevel { get; set; }
        bool ServiceLevelSpecified { get; set; }
    }
}
