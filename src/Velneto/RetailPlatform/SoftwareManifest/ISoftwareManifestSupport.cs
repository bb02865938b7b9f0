using System.Collections.Generic;

namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// An enumeration of the different manifest types that are supported.
    /// </summary>
    public enum ManifestType
    {
        // spellings of the module support code (116, 124, 131)
        Expected = Reference, // the software a kiosk is expected to have (TopScreenModule)
        installable = Current,  // the entry of an installed module that the module support code updates (131 ModuleHelper, 124 MusicModule)
        MustReload = Current,
        Available = Current,    // the software on the kiosk now, compared with the safe manifest (047 FormManifestSWAlertController)
        APPLICATION = Current,  // the manifest of the kiosk's application entry (217 FormSetupPrintProductsXL ChkGenesisSystem)
        Installed = Current,    // the installed software (174 KpkSoftware.GetSoftwareManifestVersion)
        INSTALLED_SOFTWARE = Current, // the entry the price downloader (294) keeps of the cloud prices it loaded
        Current = 0,
        Safe,

        Reference,
        External
    }

    /// <summary>
    /// The interface to be implemented for SW Manifest support
    /// </summary>
    public interface ISoftwareManifestSupport
    {
        /// <summary>
        /// A property which allows clients to enable or disable the component.
        /// </summary>
        bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether an upgrade is currently in progress.
        /// </summary>
        bool IsUpgradeInProgress
        {
            get;
        }

        /// <summary>
        /// This method will export the specified manifest type into a XML file which will be written to the
        /// specified path provided by the client.
        /// </summary>
        void Export(ManifestType manifestType, string exportXMLFileName);

        /// <summary>
        /// The list of entries of the specified manifest type which match the category filter applied.
        /// </summary>
        List<IManifestEntry> GetEntriesByCategory(ManifestType manifestType, List<Category> catgIncludeFilter);

        /// <summary>
        /// This method will return a specific manifest entry from the specified manifest type.
        /// </summary>
        IManifestEntry GetEntry(ManifestType manifestType, string title);

        /// <summary>
        /// This method will return a list of differences between two manifest types, along with the entries
        /// found only in either manifest.
        /// </summary>
        List<IManifestEntryDifference> GetDifferences(ManifestType manifestA, ManifestType manifestB,
                                                        out List<IManifestEntry> AOnlyEntries, out List<IManifestEntry> BOnlyEntries);

        /// <summary>
        /// This method will return a list of differences between a manifest loaded from the specified path
        /// and a manifest type B, along with the entries found only in either manifest.
        /// </summary>
        List<IManifestEntryDifference> GetDifferences(string manifestAPath, ManifestType manifestB,
                                                        out List<IManifestEntry> AOnlyEntries, out List<IManifestEntry> BOnlyEntries);

        /// <summary>
        /// This method will return true if the specified manifest type exists.
        /// </summary>
        bool ManifestExists(ManifestType manifestType);

        /// <summary>
        /// This method will merge the differences of the source manifest into the target manifest type,
        /// excluding the categories in the filter.
        /// </summary>
        void MergeDifferences(List<Category> catgExcludeFilter,
                                        ManifestType sourceManifest, ManifestType targetManifestType);

        /// <summary>
        /// This method will merge the differences of the manifest at the source path into the target manifest type,
        /// excluding the categories in the filter.
        /// </summary>
        void MergeDifferences(List<Category> catgExcludeFilter, string sourceManifestPath,
                                                ManifestType targetManifestType);

        /// <summary>
        /// This method is to be called (typically by an upgrade process) before modifications are made to the system.
        /// </summary>
        void PrepareForUpgrade();

        /// <summary>
        /// This method is designed to remove the entries of the given category, except the titles in the exclude filter.
        /// </summary>
        void RemoveEntriesByCategory(Category category, List<string> titleExcludeFilter);

        /// <summary>
        /// Removes the indicated entry.
        /// </summary>
        void RemoveEntry(string title);

        /// <summary>
        /// Replaces the target manifest type with the given manifest type.
        /// </summary>
        /// <param name="fmManifest">The manifest type to copy from</param>
        void ReplaceManifest(ManifestType fmManifest, ManifestType toManifestType);

        void ReplaceManifest(string fmManifestPath, ManifestType toManifestType);

        /// <summary>
        /// This method must be called after the system has been upgraded, or the upgrade was cancelled.
        /// </summary>
        void UpgradeComplete(bool bUgradeCancelled);

        /// <summary>
        /// This method will update an existing entry.
        /// </summary>
        void UpdateEntry(IManifestEntry entry);
    }
}
