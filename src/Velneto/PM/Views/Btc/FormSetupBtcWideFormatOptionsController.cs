/*
 * Backs the wide-format options setup form by keeping the service-level type in a local copy while
 * print-limit reads and writes go straight to the shared BTC settings. EnteringForm loads the
 * cached values and clears the dirty flag. A new service type reaches the settings only when
 * saveAllSettings runs, but setPrintLimit changes them at once.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Thermal;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Btc
{
	public class FormSetupBtcWideFormatOptionsController : SetupKioskFormController, FormBtcSetupWideFormatOptions.IController
	{
        private LoggingHelper _logger;

        private string wideFormatOptionTypeOfService;
        private int printLimit;
        private int maxPrintLimit;

		private bool _dirty;

		public FormSetupBtcWideFormatOptionsController(Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("FormSetupBtcWideFormatOptionsController");
		}


		/// <summary>
		/// Call this before the getters, since the service type and maximum limit are returned from
		/// these cached copies and are not read again.
		/// </summary>
		virtual public void EnteringForm()
		{
			wideFormatOptionTypeOfService = BtcSettings.Instance.WideFormatServiceLevelType;
			printLimit = BtcSettings.Instance.WideFormatPrintLimit;
            maxPrintLimit = BtcSettings.Instance.WideFormatPrintLimitMaximum;
			_dirty = false;
		}

	    virtual public string getWideFormatOptionTypeOfService()
		{
			return wideFormatOptionTypeOfService;
		}

		virtual public void  setWideFormatOptionTypeOfService(string newVal)
		{
            this.wideFormatOptionTypeOfService = newVal;
        }

		/// <summary>
		/// Reads the live setting rather than a cached copy, so a value passed to setPrintLimit
		/// shows here at once, even before saveAllSettings runs.
		/// </summary>
		virtual public int getPrintLimit()
		{
			return AppObjects.BtcSettings.Instance.WideFormatPrintLimit;
		}

		virtual public int getMaxPrintLimit()
		{
            return this.maxPrintLimit;
		}

		virtual public void  setPrintLimit(int newLimit)
		{
			AppObjects.BtcSettings.Instance.WideFormatPrintLimit = newLimit;
		}
		
		/// <summary>
		/// Writes only the service type, returns true in every case, and leaves the dirty flag
		/// unchanged.
		/// </summary>
		virtual public bool saveAllSettings()
		{
            AppObjects.BtcSettings.Instance.WideFormatServiceLevelType = wideFormatOptionTypeOfService;
			return true;
		}

		 virtual public bool ChangesMade
		{
			get { return _dirty; }

			set { _dirty = value; }
		}

        public bool ShouldShowControlGroup(FormSetupThermalOptions.SettingType settingGroup)
        {
            bool retVal = true;
            // Distribution-of-service controls are hidden when the multiple service levels user
            // mode is enabled; every other group is shown.
            if (settingGroup == FormSetupThermalOptions.SettingType.DistOfService)
            {
                retVal = (!UserModeSettings.IsEnabled("UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS"));
            }
            else
            {
                retVal = true;
            }
            return retVal;
        }
    }
}
