using System;

using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.Views.HubAndSpoke
{
    /// <summary>
    /// Collaborates with FormHubAndSpokeThermalOptions.
    /// </summary>
    internal class FormHubAndSpokeThermalOptionsController : SetupKioskFormController,
            FormHubAndSpokeThermalOptions.IController
    {
        #region Fields
        private const string hubDestination = "Hub";
        private const int hubServiceLevel = 1;
        private Settings _settings;
        private LoggingHelper _logger;
        #endregion


        #region Construction
        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="navigator">Session controller.</param>
        public FormHubAndSpokeThermalOptionsController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormHubAndSpokeThermalOptionsController");
        }
        #endregion


        #region FormSthermalOptions.IController Implementation
        /// <summary>
        /// Print finishing value.
        /// </summary>
        public string PrintFinishing
        {
            get { return MySettings.PrintFinish; }
            set { MySettings.PrintFinish = value; }
        }

        /// <summary>
        /// White border value.
        /// </summary>
        public string WhiteBorder
        {
            get { return MySettings.WhiteBorder; }
            set { MySettings.WhiteBorder = value; }
        }

        /// <summary>
        /// Determines if the control group for the specified setting should
        /// be shown on the form.
        /// </summary>
        /// <param name="settingGroup">Setting in question.</param>
        /// <returns>True to show the control group; false, to hide or remove it.</returns>
        public bool ShouldShowControlGroup(FormHubAndSpokeThermalOptions.SettingType settingGroup)
        {
            bool show = false;

            switch (settingGroup)
            {
                case FormHubAndSpokeThermalOptions.SettingType.PrintFinish:
                    show = HubSupportsMatte() || HubSupportsSatin();
                    break;

                case FormHubAndSpokeThermalOptions.SettingType.WhiteBorder:
                    show = HubSettings.Instance.ShowWhiteBorders;
                    break;

                default:
                    show = false;
                    break;
            }

            return show;
        }

        /// <summary>
        /// Determines if the settings have changed.
        /// </summary>
        public bool SettingsChanged
        {
            get { return MySettings.SettingsChanged; }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        public void SaveSettings()
        {
            MySettings.SaveSettings();
        }
        #endregion


        #region FormOptions.IController Implementation
        /// <summary>
        /// Prepares this controller for a new session.
        /// </summary>
        public void EnteringForm()
        {
            _settings = null;
        }

        /// <summary>
        /// Cleans up after a session.
        /// </summary>
        public void LeavingForm()
        {
        }
        #endregion


        #region Private Properties
        /// <summary>
        /// Contains the user-settings.
        /// </summary>
        private Settings MySettings
        {
            get
            {
                if(_settings == null)
                {
                    _settings = new Settings();
                    _settings.GetSettings();
                }

                return _settings;
            }
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// Determines if the Hub printer supports Satin paper.
        /// </summary>
        /// <returns>True if supports; false, otherwise.</returns>
        private bool HubSupportsSatin()
        {
            bool flag = false;

            try
            {
                object isEnabled = DestinationMgr.Mgr.GetServiceLevelField(hubServiceLevel, hubDestination, "IsEnabled");

                if (  isEnabled != null && isEnabled is bool && (bool)isEnabled )
                {
                    object satinSupported = DestinationMgr.Mgr.GetServiceLevelField(hubServiceLevel, hubDestination, "SatinFinish");
                    flag = satinSupported != null && satinSupported is bool && (bool)satinSupported;
                    _logger.LogInfo("ServiceLevelSupportsGlossyAndSatin --> service level '{0}'\ndestination '{1}'\nglossy and satin supported '{2}'", hubServiceLevel, hubDestination, flag);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("ServiceLevelSupportsGlossyAndSatin --> Caught an exception.\nservice level '{0}'\ndestination '{1}'\n{2}", hubServiceLevel, hubDestination, ex.ToString());
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// Determines if the Hub printer supports the Matte paper.
        /// </summary>
        /// <returns>True if supports; false, otherwise.</returns>
        private bool HubSupportsMatte()
        {
            bool flag = false;

            try
            {
                object isEnabled = DestinationMgr.Mgr.GetServiceLevelField(hubServiceLevel, hubDestination, "IsEnabled");

                if (  isEnabled != null && isEnabled is bool && (bool)isEnabled )
                {
                    object matteSupported = DestinationMgr.Mgr.GetServiceLevelField(hubServiceLevel, hubDestination, "MatteFinish");
                    flag = matteSupported != null && matteSupported is bool && (bool)matteSupported;
                    _logger.LogInfo("HubSupportsMatte --> service level '{0}'\ndestination '{1}'\nmatte supported '{2}'", hubServiceLevel, hubDestination, flag);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("HubSupportsMatte --> Caught an exception.\nservice level '{0}'\ndestination '{1}'\n{2}", hubServiceLevel, hubDestination, ex.ToString());
                flag = false;
            }

            return flag;
        }
        #endregion


        /// <summary>
        /// Nested class for settings.
        /// </summary>
        private class Settings
        {
            #region Private Fields
            private string _printFinish = string.Empty;
            private string _whiteBorder = string.Empty;
            private bool _settingsChanged = false;
            #endregion


            #region Public Properties
            /// <summary>
            /// Determines if the settings changed.
            /// </summary>
            public bool SettingsChanged
            {
                get { return _settingsChanged; }
            }

            /// <summary>
            /// Print finish.
            /// </summary>
            public string PrintFinish
            {
                get { return _printFinish; }
                set 
                {
                    if ( _printFinish == value )
                    {
                        return; // no change
                    }

                    _printFinish = value;
                    _settingsChanged = true;
                }
            }

            /// <summary>
            /// White border setting value.
            /// </summary>
            public string WhiteBorder
            {
                get { return _whiteBorder; }
                set
                {
                    if ( _whiteBorder == value )
                    {
                        return; // no change
                    }

                    _whiteBorder = value;
                    _settingsChanged = true;
                }
            }
            #endregion


            #region Public Methods
            /// <summary>
            /// Gets the print options settings.
            /// </summary>
            public void GetSettings()
            {
                _printFinish = HubSettings.Instance.PrintFinish;
                _whiteBorder = HubSettings.Instance.WhiteBorder;
                _settingsChanged = false;
            }

            /// <summary>
            /// Saves the print options settings.
            /// </summary>
            public void SaveSettings()
            {
                HubSettings.Instance.PrintFinish = _printFinish;
                HubSettings.Instance.WhiteBorder = _whiteBorder;
                _settingsChanged = false;
            }
            #endregion
        }
    }
}
