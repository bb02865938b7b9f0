using System.Collections.Generic;

namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// An enumeration of the categories indicating what category the manifest entry may belong to.
    /// </summary>
    public enum Category
    {
        UNDEFINED,
        APPLICATION,
        PATCH,
        ENABLER,
        MODULE,
        BORDER,
        MUSIC,
        PHOTO_GIFTING_CATALOG,
        NET2RETAIL_CATALOG,
        THIRD_PARTY_SW,
        CMS_SETTINGS,
        OTHER,
        Platform,               // the platform software, whose DisplayNameOverride names the kiosk type (174 KpkSoftware)
        ContentService          // the content service's search starters (135 CategorizedContentSearchStarterPkgInstaller)
    } 

    /// <summary>
    ///  <para>
    ///     An enumeration of the different mechanisms in which the software can be installed onto the controller.
    ///  </para>
    /// </summary>
    public enum InstallMechanism
    {
        UNDEFINED,
        RBM,                    // i.e. remote backup
        REMOVEABLE,             // i.e. flash drive, CD-ROM, etc
        DYNAMIC_DISCOVERY,
        INTERNET,
        NETWORK,
        scheduleinstaller,      // installed by the module schedule installer (131 ModuleHelper)
        IntoNearline,           // unpacked into the nearline store (124 MusicModule)
        // how the software of the safe manifest is reinstalled, as the manifest alert lists it (047 FormManifestSWAlertController)
        RobustCD,
        Bulletin,
        ServerUpdate,
        Patch,
        // the module install screens' mechanisms (026 InstallHelper, FormInstallModulesController)
        MECHANISM_SM3,
        Startup,
        MSI,                    // the content service's search starters (135 CategorizedContentSearchStarterPkgInstaller)
    }

    /// <summary>
    /// This is an abstraction of a Manifest entry as described by the product's software in support software. This
    /// abstracts the various type and granularity of a version of software or data into a single format which
    /// allows for ease of reporting and upgrade capabilities. This interface should be implemented within a
    /// logical encapsulation of the above detail.
    /// </summary>
    public interface IManifestEntry
    {
        Dictionary<string, string> AssociatedData { get; set; }
        Category Category { get; set; }
        InstallMechanism InstallMechanism { get; set; }
        string InstallMediaName { get; set; }
        ISoftwareID ISoftwareID { get; set; }
        bool RetainOnUpgrade { get; set; }

        string DevHistoryLogString { get; }
    }
}
