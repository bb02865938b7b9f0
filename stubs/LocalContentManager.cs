// Stand-in for the local content manager (Velneto.RetailPlatform.LocalContentManager, 135 IManageLocalContent): the
// engine that installs, deletes and backs up the content of the DLX content database through the DLX model (Entity
// Framework; DLXEntities runs here), whose install media's content database (IInstallContentDBAccessor, ContentSetInfo)
// the tree lacks. It keeps the install media it is given and refuses an install path that is no folder; it installs,
// deletes and backs up no content.
using System.Collections.Generic;
using System.IO;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.LocalContentManager
{
    public class LocalContentManager
    {
        private readonly LoggingHelper _log = new LoggingHelper("LocalContentManager");

        public string InstallPath { get; set; }

        public string InstallMediaName { get; set; }

        public void Install(string optionalLanguage)
        {
            if (string.IsNullOrEmpty(InstallMediaName))
            {
                throw new LocalContentManagerException(LocalContentManagerError.INVALID_INVALID_INSTALL_MEDIA_NAME,
                    "InstallMediaName was null or empty when Install was called.");
            }
            if (string.IsNullOrEmpty(InstallPath) || !Directory.Exists(InstallPath))
            {
                throw new LocalContentManagerException(LocalContentManagerError.INVALID_INSTALL_PATH,
                    "InstallPath '" + InstallPath + "' is no folder.");
            }
            _log.LogInfo("No content database here: the content of '" + InstallMediaName + "' is not installed.");
        }

        public void DeleteContent(params string[] contentIdentifiers)
        {
            _log.LogInfo("No content database here: " + contentIdentifiers.Length + " content items not deleted.");
        }

        public void BackupData(string contentDBPath, List<string> contentIdentifiersToBackup = null)
        {
            _log.LogInfo("No content database here: nothing backed up to '" + contentDBPath + "'.");
        }
    }
}
