/*
 * Backs the thermal print options setup screen with a working copy of four BTC thermal settings.
 * EnteringForm loads them from BtcSettings.Instance and probes enabled destinations for
 * capabilities. The property setters record edits and raise a dirty flag only on a real change,
 * and SaveSettings writes all four back together. ShouldShowControlGroup decides for each setting
 * group whether the screen shows it, using the probe result, a user mode flag or a device enabler.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Thermal;
using Velneto.PM.Views.Setup;

namespace Velneto.PM.Views.Btc
{
    public class ControllerBtcThermalOptionsSetup : SetupKioskFormController, FormSetupThermalOptions.IController
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Set by any setter whose new value differs from the current one, and cleared by
        /// LoadSettings and by a save, so it reflects only edits made since the form was entered or
        /// last saved.
        /// </summary>
        private bool _settingsChanged;

        /// <summary>
        /// Filled by EnteringForm from the destination probe and read by ShouldShowControlGroup for
        /// the PrintFinish group.
        /// </summary>
        private bool _showPrintFinish;
        private bool _showClearCaption;

        private string _printFinish;
        private string _serviceType;
        private string _clearCaption;

        private string _whiteBorder;
        
        public ControllerBtcThermalOptionsSetup(Navigator navigator) : base(navigator)
        {
            _logger= new LoggingHelper("ControllerBtcThermalOptionsSetup");
        }

        public string ClearCaption
        {
            get { return _clearCaption; }
            set
            {
                if (value != _clearCaption)
                {
                    _clearCaption = value;
                    _settingsChanged = true;
                }
            }
        }

        public string PrintFinishing
        {
            get { return _printFinish; }
            set
            {
                if (value != _printFinish)
                {
                    _printFinish = value;
                    _settingsChanged = true;
                }
            }
        }

        public string WhiteBorder
        {
            get { return _whiteBorder; }
            set
            {
                if (_whiteBorder == value)
                    return;
                _whiteBorder = value;
                _settingsChanged = true;
            }
        }

        /// <summary>
        /// Fixed at false for this controller; values assigned by the form are discarded and never
        /// mark the settings as changed.
        /// </summary>
        public bool UseSeparatorPrint { get { return false; } set { } }

        public bool UsePrintEjector { get { return false; } set { } }

        public string ServiceType
        {
            get { return _serviceType; }
            set
            {
                if (value != _serviceType)
                {
                    _serviceType = value;
                    _settingsChanged = true;
                }
            }
        }

        public bool ShouldShowControlGroup(FormSetupThermalOptions.SettingType settingGroup)
        {
            bool shouldShow = false;
            switch (settingGroup)
            {
                case FormSetupThermalOptions.SettingType.Obsolete:
                    shouldShow = false; // obsolete - so don't show
                    break;
                case FormSetupThermalOptions.SettingType.PrintFinish:
                    shouldShow = _showPrintFinish;
                    break;
                // Hidden whatever the ClearCaption probe in EnteringForm found.
                case FormSetupThermalOptions.SettingType.Clear_Caption:
                    shouldShow = false;
                    break;
                // Shown only while the user mode that allows multiple service levels is off.
                case FormSetupThermalOptions.SettingType.ServiceLevelType:
                    shouldShow = !UserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS");
                    break;
                case FormSetupThermalOptions.SettingType.WhiteBorder:
                    shouldShow = EnablerManager.IsDeviceEnabled("AnyThermalPrinterSupportingWhiteborderBTC");
                    break;
                case FormSetupThermalOptions.SettingType.AdditionalTab:
                    shouldShow = false;
                    break;
                default:
                    shouldShow = false;
                    break;
            }
            return shouldShow;
        }

        public bool SettingsChanged
        {
            get { return _settingsChanged; }
        }

        public void SaveSettings()
        {
            // Nothing is written when no setter saw a change; otherwise all four values go back
            // together, unchanged ones included, and the flag is cleared so a second call does
            // nothing.
            if (_settingsChanged)
            {
                BtcSettings.Instance.ThermalPrintFinish = _printFinish;
                BtcSettings.Instance.ThermalServiceLevelType = _serviceType;
                BtcSettings.Instance.ThermalClearCaption = _clearCaption;
                BtcSettings.Instance.ThermalWhiteBorder = _whiteBorder;
                _settingsChanged = false;
            }
        }

        public void EnteringForm()
        {
            // Settings load first, which also clears the dirty flag, and then the capability
            // probes run; a probe can log an error but never throws out of this method.
            LoadSettings();

            _showPrintFinish = DoesApexSupportCapability("SatinFinish");
            _showClearCaption = DoesApexSupportCapability("ClearCaption");
        }

        public void LeavingForm()
        {
        }

        public override void HandleAction()
        {
            base.HandleAction();
        }

        private bool DoesApexSupportCapability(string capability)
        {
            bool support = false;
            try
            {
                string[] destinations;
                // Any enabled destination in the DPS slot counts, and the first one with support
                // ends the search. If the call leaves destinations null, the foreach throws, and
                // the outer catch logs that and reports no support.
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, MultiheadHelper.DPSSlot, out destinations);
                foreach (string destination in destinations)
                {
                    // Service levels 2 through 6 are checked for each destination, and a field
                    // counts as support when it is a bool true or the string "1". Example: the
                    // string "1" fails the bool cast, the inner catch swallows that, and the
                    // string test then succeeds; a bool false or "0" moves on to the next level.
                    for (int i = 2; i <= 6; i++)
                    {
                        object value = DestinationMgr.Mgr.GetServiceLevelField(i, destination, capability);
                        if (value != null)
                        {

                            try
                            {
                                if ((bool)value)
                                {
                                    support = true;
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                                // simply try casting to string since this value may be bool in the destination .ini file.
                            }
                            if ((value is string) && ((string)value == "1"))
                            {
                                support = true;
                                break;
                            }
                        }
                    }
                    // The break above leaves only the level loop, so this one stops the
                    // destination loop.
                    if (support)
                        break;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception in DoesApexSupportCapability: " + e.ToString());
            }
            return support;
        }

        /// <summary>
        /// Clears the dirty flag after copying, so freshly loaded values are not counted as edits.
        /// </summary>
        private void LoadSettings()
        {
            _printFinish = BtcSettings.Instance.ThermalPrintFinish;
            _serviceType = BtcSettings.Instance.ThermalServiceLevelType;
            _clearCaption = BtcSettings.Instance.ThermalClearCaption;
            _whiteBorder = BtcSettings.Instance.ThermalWhiteBorder;
            _settingsChanged = false;
        }
    }
}
