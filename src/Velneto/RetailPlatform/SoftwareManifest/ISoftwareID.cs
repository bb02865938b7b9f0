namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// An enumeration of the different version types that can be specified for a particular version detail.
    /// </summary>
    public enum VersionType
    {
        NA,
        String,
        Decimal,
        DateTime
    }


    /// <summary>
    /// This is an abstraction of a Software ID as described by the product's software. This
    /// abstracts the various type and granularity of a version of software or data into a single format which
    /// allows for ease of reporting and upgrade capabilities. This interface should be implemented within a
    /// logical encapsulation of the above detail.
    /// </summary>
    public interface ISoftwareID
    {
        string Title { get; set; }
        object Version { get; set; }
        VersionType VersionType { get; }
        string VersionStr { get; set; }
        string DisplayableName { get; }
        string DevHistoryLogString { get; }

        /// <summary>
        /// Display Name Override - this is to be used when displaying to the user any component information,
        /// if this property is set it will override the "DisplayableName" property.
        /// </summary>

        string DisplayNameOverride { get; set; }

        /// <summary>
        /// Classification property
        /// This is an informational field to provide an indication of some characteristic of a particular manifest entry.
        /// </summary>
        string Classification { get; set; }

    }

}
