/*
 * Contract for managing locally installed content: full and delta installs from an install path
 * and media name, deletion by identifier, backup and restore against a content database path, and
 * remodelling content and designs into product cross-references. Progress is reported through
 * CurrentProgress, and the list properties expose what is currently installed.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentService;

namespace Velneto.RetailPlatform.LocalContentManager
{
    public interface IManageLocalContent
    {
        string InstallPath        { get; set; }
        string InstallMediaName   { get; set; }

        bool   UpdateContentIsSelected { get; set; }

        bool   InstallVendorPackage { get; set; }

        void Install(string optionalLanguage);
        void DeltaInstall(string optionalLanguage, bool preserveExistingContent);
        void DeleteContent(params string[] contentIdentifiers);
        void DeleteContent(bool removeContentFiles, params string[] contentIdentifiers);

        List<string> InstalledContentInfoIdentifiers { get; }
        List<string> InstalledVendorNames { get; }
        List<string> InstalledDesignerNames { get; }
        List<string> InstalledGroupIdentifiers { get; }
        List<Translation> InstalledGroupTranslations { get; }

        void BackupData(string contentDBPath, List<string> contentIdentifiersToBackup = null);
        void BackupAssets(string contentDBPath, List<string> contentIdentifiersToBackup = null);
        void RestoreData(string contentDBPath, params string[] optionalLanguages);

        int RemodelContentCount { get;  }
        int RemodelDesignsCount { get; }

        /// <summary>
        /// These calls work in batches given by an offset and a batch size. The number actually
        /// processed comes back through the out parameter, so a caller can advance the offset by
        /// it.
        /// </summary>
        void RemodelContentToProducts(int startingOffset, int numberToRemodel, out int numberRemodeled);
        void RemodelDesignsToProducts(int startingOffset, int numberToRemodel, out int numberRemodeled);
        void RecalculateContentNumberOfPhotoHoles();

        List<string> RetailSiteIds { get; }

        bool BackgroundFileCopyEnabled { get; set; }

        event EventHandler<LCMProgressEventArgs> CurrentProgress;
    }
}
