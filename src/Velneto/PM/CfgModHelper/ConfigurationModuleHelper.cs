using System;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;

namespace Velneto.PM.CfgModHelper
{
    /// <summary>
    /// The configuration module: a small drive in the kiosk (its volume label VolumeLabel, at DriveLetter) that keeps a
    /// copy of the kiosk's verifiable settings (those SaveLoadSettingsMgr keeps under {SafeLocation}\SettingsManifest\
    /// VerifiableSettings) and of its software manifest, so that a kiosk whose hard drive was replaced gets its settings
    /// back. The health checks (FormHealthChecksXL) find the module among the drives, fill an empty one
    /// (SaveFilesToCfgModule, CopySWManifestToCfgMod) and load from it when the kiosk has no settings of its own
    /// (ShouldLoadFromCfgMod, LoadFilesFromCfgMod). Settings: ConfigurationModule VolumeLabel, DriveLetter.
    /// </summary>
    public sealed class ConfigurationModuleHelper
    {
        private const string ConfigKey = "ConfigurationModule";
        private const string SettingsFolderName = "VerifiableSettings";
        private const string ManifestFileName = "SWManifest.xml";
        private const string VerifiableSettingsLocation = @"{SafeLocation}\SettingsManifest\VerifiableSettings";

        private static readonly ConfigurationModuleHelper _instance = new ConfigurationModuleHelper();
        private readonly LoggingHelper _log = new LoggingHelper("ConfigurationModuleHelper");

        private ConfigurationModuleHelper()
        {
        }

        public static ConfigurationModuleHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>The volume label by which the module is told from the other drives.</summary>
        public string VolumeLabel
        {
            get { return Cfg.GetString(ConfigKey, "VolumeLabel", "CFGMOD"); }
        }

        /// <summary>The drive the module is taken to be at until it has been found (D).</summary>
        public string DefaultDriveLetter
        {
            get { return @"D:\"; }
        }

        /// <summary>The root of the drive where the module was last found.</summary>
        public string DriveLetter
        {
            get { return Cfg.GetString(ConfigKey, "DriveLetter", DefaultDriveLetter); }
            set { Cfg.SetString(ConfigKey, "DriveLetter", value); }
        }

        private string ModuleSettingsFolder
        {
            get { return Path.Combine(DriveLetter, SettingsFolderName); }
        }

        /// <summary>Copies the settings under 'sourcePath' (each settings group a folder) onto the module.</summary>
        public void SaveFilesToCfgModule(string sourcePath)
        {
            try
            {
                CopyFolder(sourcePath, ModuleSettingsFolder);
            }
            catch (Exception ex)
            {
                _log.LogErr("SaveFilesToCfgModule: " + ex.Message);
            }
        }

        /// <summary>Puts the kiosk's software manifest (the installed software) onto the module.</summary>
        public void CopySWManifestToCfgMod()
        {
            try
            {
                new SoftwareManifestManager().Export(ManifestType.Current, Path.Combine(DriveLetter, ManifestFileName));
            }
            catch (Exception ex)
            {
                _log.LogErr("CopySWManifestToCfgMod: " + ex.Message);
            }
        }

        /// <summary>True when the module holds settings and the kiosk has none of its own (a new hard drive).</summary>
        public bool ShouldLoadFromCfgMod()
        {
            string local = PathAccessor.Qualify(VerifiableSettingsLocation);
            bool moduleHasSettings = Directory.Exists(ModuleSettingsFolder) && Directory.GetDirectories(ModuleSettingsFolder).Length > 0;
            bool kioskHasSettings = Directory.Exists(local) && Directory.GetDirectories(local).Length > 0;
            return moduleHasSettings && !kioskHasSettings;
        }

        /// <summary>Copies the module's settings back to where SaveLoadSettingsMgr loads verifiable settings from.</summary>
        public void LoadFilesFromCfgMod()
        {
            try
            {
                CopyFolder(ModuleSettingsFolder, PathAccessor.Qualify(VerifiableSettingsLocation));
            }
            catch (Exception ex)
            {
                _log.LogErr("LoadFilesFromCfgMod: " + ex.Message);
            }
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }
    }
}
