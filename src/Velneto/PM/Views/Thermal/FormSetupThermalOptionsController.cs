/*
 * Backs the thermal options setup form by proxying its properties to a lazily loaded snapshot of
 * ThermalSettings.Instance, tracking edits, and deciding which option groups are visible.
 * EnteringForm drops the snapshot, the first property read or write then reloads it through
 * MySettings, and SaveSettings writes it back and refreshes the destination customer-info
 * requirement. The expected order is EnteringForm, then reads and edits, then SaveSettings.
 * Nothing reaches ThermalSettings until SaveSettings runs.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
	/// Controller for the FormSetupOptions form.
	/// </summary>
	public class FormSetupThermalOptionsController : SetupKioskFormController, FormSetupThermalOptions.IController
	{
		/// <summary>
		/// Cached snapshot of the thermal settings; null until first read through MySettings and
		/// reset to null by EnteringForm.
		/// </summary>
		private Settings _settings;

		/// <summary>
		/// Holds editable copies of the thermal options so the form can change them without
		/// touching ThermalSettings. _settingsChanged records whether a tracked setter was given a
		/// new value since the last load or save.
		/// </summary>
		private class Settings
		{
            private bool _useSeparatorPrint;
            private bool _usePrintEjector;
            private bool _settingsChanged;
            private string _printFinish = "";
            private string _clearCaption = "";
            private string _whiteBorder = "";            

			public bool UseSeparatorPrint
			{
				get {return _useSeparatorPrint;}
				set
				{
					// Assigning the current value is ignored, so re-applying the same choice from
					// the form does not flag a change; setting a value back to its original still
					// leaves the flag set.
					if( _useSeparatorPrint == value )
						return;
					_useSeparatorPrint = value;
					_settingsChanged = true;
				}
			}

            public bool UsePrintEjector
            {
                get { return _usePrintEjector; }
                set
                {
                    if (_usePrintEjector == value)
                        return;
                    _usePrintEjector = value;
                }
            }


			public bool SettingsChanged
			{
				get {return _settingsChanged;}
			}

			public String PrintFinish
			{
				get {return _printFinish;}
				set
				{
					if( _printFinish == value )
						return;
					_printFinish = value;
					_settingsChanged = true;
				}
			}
            public String WhiteBorder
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

            public String ClearCaption
            {
                get { return _clearCaption; }
                set
                {
                    if (_clearCaption == value)
                        return;
                    _clearCaption = value;
                    _settingsChanged = true;
                }
            }

			/// <summary>
			/// Loads all five fields from ThermalSettings.Instance and clears the change flag, so a
			/// fresh snapshot reports no changes.
			/// </summary>
			public void GetSettings()
			{
                _useSeparatorPrint = ThermalSettings.Instance.ThermalSeparatorPrintNeeded;
                _printFinish = ThermalSettings.Instance.PrintFinish;
                _clearCaption = ThermalSettings.Instance.ClearCaption;
                _whiteBorder = ThermalSettings.Instance.WhiteBorder;
                _usePrintEjector = ThermalSettings.Instance.UsePrintEjector;
				_settingsChanged = false;
			}

			/// <summary>
			/// Writes the separator, finish, caption and white border values back to
			/// ThermalSettings.Instance, then clears the change flag so SettingsChanged reports
			/// false until the next edit.
			/// </summary>
			public void SaveSettings()
			{
                ThermalSettings.Instance.ThermalSeparatorPrintNeeded = _useSeparatorPrint;
                ThermalSettings.Instance.PrintFinish = _printFinish;
                ThermalSettings.Instance.ClearCaption = _clearCaption;
                ThermalSettings.Instance.WhiteBorder = _whiteBorder;
				_settingsChanged = false;
			}
		}

		#region Constructors
		/// <summary>
		/// Calls the base class constructor.
		/// </summary>
		/// <param name="navigator">IMS Navigator for form transitions.</param>
        public FormSetupThermalOptionsController(Navigator navigator)
			: base(navigator) 
		{
		}


		#endregion


		#region Methods (setting related)

        /// <summary>
        /// Each form-facing property goes through MySettings, so the first access after
        /// EnteringForm loads the snapshot.
        /// </summary>
        public String ClearCaption
        {
            get { return MySettings.ClearCaption; }
            set { MySettings.ClearCaption = value; }
        }

        public String PrintFinishing
        {
            get { return MySettings.PrintFinish; }
            set { MySettings.PrintFinish = value; }
        }

        public bool UseSeparatorPrint
        {
            get { return MySettings.UseSeparatorPrint; }
            set { MySettings.UseSeparatorPrint = value; }
        }

        public bool UsePrintEjector
        {
            get { return MySettings.UsePrintEjector; }
            set { MySettings.UsePrintEjector = value; }
        }

        /// <summary>
        /// ServiceType is not backed by any setting: it always reads as empty and ignores
        /// assignments.
        /// </summary>
        public String ServiceType
        {
            get { return ""; }
            set { }
        }

        public String WhiteBorder
        {
            get { return MySettings.WhiteBorder; }
            set { MySettings.WhiteBorder = value; }
        }

        /// <summary>
        /// Decides visibility per option group: OrderSummary is always shown; ClearCaption,
        /// ServiceType, PrintEjector and unknown groups are hidden; PrintFinish and WhiteBorder
        /// depend on destination or device enablement.
        /// </summary>
        public bool ShouldShowControlGroup(FormSetupThermalOptions.SettingType settingGroup)
        {
            bool shouldShowControl = false;

            String[] destinations;

            switch (settingGroup)
            {
                case FormSetupThermalOptions.SettingType.OrderSummary:
                    shouldShowControl = true;
                    break;

                case FormSetupThermalOptions.SettingType.PrintFinish:

                    // PrintFinish is shown only when both queries return true, one for
                    // destinations offering the WhiteBorder feature and one for CaptionText, with
                    // the same level argument. The returned destination lists are discarded.
                    bool serviceLevelEnabled = DestinationMgr.Mgr.GetEnabledThermalDestinationsByServiceLevelAndFeature(out destinations, 1, eServiceLevelFeatures.WhiteBorder.ToString());
                    bool destinationEnabled = DestinationMgr.Mgr.GetEnabledThermalDestinationsByServiceLevelAndFeature(out destinations, 1, eServiceLevelFeatures.CaptionText.ToString()); 
                    shouldShowControl = destinationEnabled && serviceLevelEnabled;
                    break;

                case FormSetupThermalOptions.SettingType.ClearCaption:
                    shouldShowControl = false;
                    break;

                case FormSetupThermalOptions.SettingType.ServiceType:
                    shouldShowControl = false;
                    break;

                case FormSetupThermalOptions.SettingType.WhiteBorder:
                    // Shown only when the enabler reports as enabled the device for white-border
                    // support on any thermal printer.
                    shouldShowControl = EnablerManager.IsDeviceEnabled(EnablerManager.LOCAL_WHITEBORDER_SUPPORTING_ANY_THERMAL_PRINTER);
                    break;

                case FormSetupThermalOptions.SettingType.PrintEjector:
                    shouldShowControl = false;
                    break;

                default:
                    shouldShowControl = false;
                    break;
            }

            return shouldShowControl;
        }

		/// <summary>
		/// Reading this loads the snapshot if needed, so it is false right after EnteringForm.
		/// </summary>
		public bool SettingsChanged
		{
			get
			{
				return MySettings.SettingsChanged;
			}
		}

		/// <summary>
		/// Called from the form to have the settings saved.
		/// </summary>
		public void SaveSettings()
		{
			// Saves the snapshot and then refreshes the destination customer-info requirement;
			// both run on every call, even when nothing changed.
			MySettings.SaveSettings();

			// make sure if customer is configured based on any selected destination criteria
			CustomerInfoHelper.UpdateDestCustomerInfoRequiredProperty();
		}

		/// <summary>
		/// Called from EnteringForm in the code behind.
		/// </summary>
		public void EnteringForm()
		{
             _settings = null; // The GUI is allowed to read the settings first only after we switch to state idle.
		}

        public void LeavingForm()
        {
        }

		/// <summary>
		/// Lazily creates and loads the snapshot on first use, so reads and edits within one visit
		/// share the same values.
		/// </summary>
		private Settings MySettings
		{
			get
			{
				if( _settings == null )
				{
					// Get the settings and initialize our settings data members.
					_settings = new Settings();
					_settings.GetSettings();
				}
				return _settings;
			}
		}

		#endregion
	}
}
