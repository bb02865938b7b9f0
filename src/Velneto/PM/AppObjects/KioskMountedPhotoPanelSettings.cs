namespace Velneto.PM.AppObjects
{
    using Velneto.RetailPlatform.Config;

    /// <summary>
    /// this class is meant to help manage the configurable fields.
    /// Each property reads its value from the central configuration and writes changes back to it.
    /// </summary>
    public class KioskMountedPhotoPanelSettings
    {
        private const string settingsValueKey = @"KioskMountedPhotoPanelSettings\";
        private const string mountedPhotoPanelsSettingsValuesKey = @"KioskMountedPhotoPanelSettings\MountedPhotoPanels\";

        /// <summary>
        /// Property to help set/get the type of the panel.
        /// </summary>
        public string MountedPhotoPanelsServiceLevelType
        {
            get
            {
                return Cfg.GetString(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.MountedPhotoPanelsServiceLevelString, MultiPanelHelper.DefaultMountedPhotoPanelsServiceLevelString);
            }
            set
            {
                Cfg.SetString(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.MountedPhotoPanelsServiceLevelString, value);
            }
        }

        /// <summary>
        /// Property to get/set the trim amount
        /// </summary>
        public double MountedPhotoPanelsTrimAmount
        {
            get
            {
                return Cfg.GetDouble(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.MountedPhotoPanelsTrimAmountString, MultiPanelHelper.DefaultMountedPhotoPanelsTrimAmount);
            }
            set
            {
                Cfg.SetDouble(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.MountedPhotoPanelsTrimAmountString, value);
            }
        }

        /// <summary>
        /// Property to get/set the enabling of the textures
        /// </summary>
        public bool EnableTextures
        {
            get
            {
                return Cfg.GetBool(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.EnableTexturesString, MultiPanelHelper.DefaultEnableTextures);
            }
            set
            {
                Cfg.SetBool(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.EnableTexturesString, value);
            }
        }

        /// <summary>
        /// Property to get/set the enabling textures only for the wood type mounted panels
        /// </summary>
        public bool EnableTexturesOnlyForWoodPanel
        {
            get
            {
                return Cfg.GetBool(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.EnableTexturesOnlyForWoodPanelString, MultiPanelHelper.DefaultEnableTexturesOnlyForWoodPanel);
            }
            set
            {
                Cfg.SetBool(mountedPhotoPanelsSettingsValuesKey, MultiPanelHelper.EnableTexturesOnlyForWoodPanelString, value);
            }
        }

        /** Singleton implementation **/
        private static KioskMountedPhotoPanelSettings _kioskMountedPhotoPanelSettings;

        /// <summary>
        /// Create a instance of the class "KioskMountedPhotoPanelSettings" if it wasnt created before.
        /// </summary>
        public static KioskMountedPhotoPanelSettings Instance
        {
            get
            {
                if (_kioskMountedPhotoPanelSettings == null)
                {
                    _kioskMountedPhotoPanelSettings = new KioskMountedPhotoPanelSettings();
                }
                return _kioskMountedPhotoPanelSettings;
            }
        }       
    }
}
