/*
 * Determines the kiosk software type from a command-line override, otherwise from the installed
 * platform's manifest display name, otherwise from the configured platform version string. Nothing
 * is cached, so every read of KpkType reruns these lookups.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SoftwareManifest;
using System;
using System.Collections.Generic;

namespace Velneto.PM.CloudConfiguration.Tasks.Applications
{
    internal class KpkSoftware
    {
        public const string KPKType = "KPK";
        public const string KPKXLType = "KPK+";

        private static string PlatformVersion => Cfg.GetString("PlatformVer", "0");

        /// <summary>
        /// Returns null when the manifest is disabled or lists no installed Platform entry;
        /// otherwise it returns the first entry's display name.
        /// </summary>
        private static string GetSoftwareManifestVersion()
        {
            SoftwareManifestManager softwareManifestManager = new SoftwareManifestManager();
            if (!softwareManifestManager.Enabled)
                return (string)null;
            List<IManifestEntry> entriesByCategory = softwareManifestManager.GetEntriesByCategory(ManifestType.Installed, new List<Category>()
      {
        Category.Platform
      });
            if (entriesByCategory == null || entriesByCategory.Count < 1)
                return (string)null;
            return entriesByCategory[0].ISoftwareID.DisplayNameOverride;
        }

        public static string KpkType
        {
            get
            {
                string[] commandLineArgs = Environment.GetCommandLineArgs();
                int num = Array.IndexOf<string>(commandLineArgs, "-fs_kiosk");
                // Takes the argument after "-fs_kiosk" verbatim; a trailing flag with no value
                // falls through to the lookups.
                if (0 <= num && num + 1 < commandLineArgs.Length)
                    return commandLineArgs[num + 1];
                string str = KpkSoftware.GetSoftwareManifestVersion();
                if (string.IsNullOrWhiteSpace(str))
                    str = KpkSoftware.PlatformVersion;
                // At least two space-separated tokens are required, so the fallback "0" yields
                // null. "KPK 5.1" gives "KPK", and any string containing "xl" in any case gives
                // "KPK+".
                string[] strArray = str.Split(' ');
                if (strArray == null || strArray.Length < 2)
                    return (string)null;
                string kpkType = strArray[0];
                if (str.ToLower().Contains("xl"))
                    kpkType = "KPK+";
                return kpkType;
            }
        }
    }
}
