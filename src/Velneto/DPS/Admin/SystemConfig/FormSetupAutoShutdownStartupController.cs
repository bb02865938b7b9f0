/*
 * Edits the automatic shutdown and startup schedule and the sleep mode flag through local copies
 * of the shared AutoShutdownStartupSettings. EnteringForm copies the settings into fields and
 * clears the change flag, the property setters update the copies and raise the flag, and
 * SaveBtnClicked writes the copies back only when the flag is set, then pushes them to the BIOS
 * where capable and refreshes the scheduler job. CancelBtnClicked leaves the shared settings
 * untouched by only navigating back.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Setup;

namespace Velneto.DPS.Admin.SystemConfig
{
    class FormSetupAutoShutdownStartupController : KioskFormController, FormSetupAutoShutdownStartup.IController
    {
        /// <summary>
        /// Set by every property setter, even when the new value equals the old one, and read by
        /// EnableSaveBtn and SaveBtnClicked.
        /// </summary>
        private bool _bSettingsChanged = false;
        private bool _bEnabledAutoShutdownStartup = false;
        private bool _bEnabledSleepMode = false;
        private int _nShutdownHour = 0;
        private int _nShutdownMinute = 0;
        private int _nStartupHour = 0;
        private int _nStartupMinute = 0;
        private LoggingHelper _log = new LoggingHelper("FormSetupAutoShutdownStartup");

        public FormSetupAutoShutdownStartupController(Navigator navigator)
            : base(navigator)
        {
        }

        #region IController Members

        public void EnteringForm()
        {
            try
            {
                // Cleared before the reads, so if a read throws the flag is still false while the
                // fields hold a mix of fresh and earlier values.
                _bSettingsChanged = false;

                _nStartupHour = AutoShutdownStartupSettings.StartupHour;
                _nStartupMinute = AutoShutdownStartupSettings.StartupMinute;
                _nShutdownHour = AutoShutdownStartupSettings.ShutdownHour;
                _nShutdownMinute = AutoShutdownStartupSettings.ShutdownMinute;
                _bEnabledAutoShutdownStartup = AutoShutdownStartupSettings.AutoShutdownEnabled;
                // The sleep mode copy comes from OutputOnlyEnabled, and SaveBtnClicked writes it
                // back to that same setting.
                _bEnabledSleepMode = AutoShutdownStartupSettings.OutputOnlyEnabled;
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while initializing the form. {0}", exc.ToString());
            }
        }

        public void SaveBtnClicked()
        {
            try
            {
                // With no change nothing is written, so the BIOS and the scheduler job are left as
                // they were.
                if (_bSettingsChanged)
                {
                    AutoShutdownStartupSettings.StartupHour = _nStartupHour;
                    AutoShutdownStartupSettings.StartupMinute = _nStartupMinute;
                    AutoShutdownStartupSettings.ShutdownHour = _nShutdownHour;
                    AutoShutdownStartupSettings.ShutdownMinute = _nShutdownMinute;
                    AutoShutdownStartupSettings.AutoShutdownEnabled = _bEnabledAutoShutdownStartup;
                    AutoShutdownStartupSettings.OutputOnlyEnabled = _bEnabledSleepMode;
                    // All six settings are assigned before this call and the scheduler update, so
                    // both act on the new values.
                    AutoShutdownStartupSettings.SaveToBIOSIfCapable();
                    AutoShutdownStartupHelper.updateJobInScheduler();
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while saving configuration settings. {0}", exc.ToString());
            }

            // Runs whether the save succeeded, was skipped or threw, so the form closes in each
            // case.
            HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            HandlePrevious();
        }

        public bool EnableSaveBtn
        {
            get
            {
                return _bSettingsChanged;
            }
        }

        public bool EnableAutoShutdownStartup
        {
            get
            {
                return _bEnabledAutoShutdownStartup;
            }
            set
            {
                _bEnabledAutoShutdownStartup = value;
                _bSettingsChanged = true;
            }
        }

        public int ShutdownHour
        {
            get
            {
                return _nShutdownHour;
            }
            // Stores the value as given, with no range check in this class; setting 25, for
            // example, keeps 25 and marks the settings changed.
            set
            {
                _nShutdownHour = value;
                _bSettingsChanged = true;
            }
        }

        public int ShutdownMinute
        {
            get
            {
                return _nShutdownMinute;
            }
            set
            {
                _nShutdownMinute = value;
                _bSettingsChanged = true;
            }
        }

        public int StartupHour
        {
            get
            {
                return _nStartupHour;
            }
            set
            {
                _nStartupHour = value;
                _bSettingsChanged = true;
            }
        }

        public int StartupMinute
        {
            get
            {
                return _nStartupMinute;
            }
            set
            {
                _nStartupMinute = value;
                _bSettingsChanged = true;
            }
        }

        public bool EnableSleepMode
        {
            get
            {
                return _bEnabledSleepMode;
            }
            set
            {
                _bEnabledSleepMode = value;
                _bSettingsChanged = true;
            }
        }

        #endregion
    }
}
