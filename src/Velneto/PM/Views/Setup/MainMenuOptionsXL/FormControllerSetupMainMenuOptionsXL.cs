/*
 * Backs the main-menu options setup form with one setting, the default main menu view, kept in a
 * private Settings object that is created and loaded on first use. Calling EnteringForm drops that
 * object, so the next access reloads the stored value. Setting a different view marks the settings
 * as changed, and SaveSettings writes the value back and clears that mark.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.Setup.MainMenuOptionsXL;
using DefaultMainMenuView=Velneto.PM.Views.Setup.MainMenuOptionsXL.FormSetupMainMenuOptionsXL.DefaultMainMenuView;

namespace Velneto.PM.Views.Setup.MainMenuOptionsXL
{
	public class FormControllerSetupMainMenuOptionsXL : SetupKioskFormController, FormSetupMainMenuOptionsXL.IController
    {
        #region Fields

        /// <summary>
        /// Cached settings; null means the next MySettings access reloads them from configuration.
        /// </summary>
        private Settings _settings;

        #endregion

        #region Constructors

        ///<summary>
        /// Constructor for the FormControllerSetupMainMenuOptionsXL.
        ///</summary>
        ///<param name="navigator">Navigator object that will be used to create the Views, and Controllers of the Navigation Stack.</param>
		public FormControllerSetupMainMenuOptionsXL(Navigator navigator)
			:base(navigator)
		{
		}

        #endregion

        #region Properties

        public DefaultMainMenuView DefaultView
        {
            get { return MySettings.DefaultView; }
            set { MySettings.DefaultView = value; }
        }

        public bool SettingsChanged
        {
            get { return MySettings.SettingsChanged; }
        }

        #endregion

        #region Public Operations

        public void SaveSettings()
        {
            MySettings.SaveSettings();
        }

        public void EnteringForm()
        {
            // Dropping the cache discards any unsaved view change, so each visit to the form
            // starts from the stored value.
            _settings = null;
        }

        public void LeavingForm()
        {
        }

        #endregion

        #region Internal Operations

        /// <summary>
        /// GetSettings runs right after construction, so DefaultView is never read before the
        /// stored value is loaded.
        /// </summary>
        private Settings MySettings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new Settings();

                    _settings.GetSettings();
                }

                return _settings;
            }
        }

        private class Settings
        {
            #region Interal Fields

            private const string MENUOPT_SETTINGS_PATH = "MainMenuSettings\\";
            private const string DEFAULT_VIEW_KEY = "MenuMode";

            private DefaultMainMenuView _defaultView;
            private bool _settingsChanged;

            #endregion

            #region Properties

            public DefaultMainMenuView DefaultView
            {
                get { return _defaultView; }
                set
                {
                    // Assigning the current value returns here, so SettingsChanged stays false;
                    // for example, reassigning the loaded view does not mark the form as changed.
                    if (_defaultView == value)
                    {   
                        return;
                    }

                    _defaultView = value;
                    _settingsChanged = true;
                }
            }

            public bool SettingsChanged
            {
                get { return _settingsChanged; }
            }

            #endregion

            #region Public Operations

            public void GetSettings()
            {
                // Reads the stored integer with 2 given as the default, then casts it straight to
                // the enum.
                int val = Cfg.GetInt(MENUOPT_SETTINGS_PATH, DEFAULT_VIEW_KEY, 2);

                _defaultView = (DefaultMainMenuView)val;

                // Loading resets the flag, since the value in memory now matches configuration.
                _settingsChanged = false;
            }

            public void SaveSettings()
            {
                // Writes the enum's integer value under the same section and key that GetSettings
                // reads.
                Cfg.SetInt(MENUOPT_SETTINGS_PATH, DEFAULT_VIEW_KEY, (int)_defaultView);
              
                // Clearing the flag here means SettingsChanged reports only edits made since the
                // last load or save.
                _settingsChanged = false;
            }

            #endregion
        }

        #endregion
    }
}
