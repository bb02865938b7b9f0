/*
 * Handles a button press on the clear-activity-log dialog. The next view comes from the
 * navigator's comma-separated NavigationValues, indexed by the button number. If that same
 * button's label key is "Common.OK", activity records are cleared, and on success the time of
 * clearing is stored in the configuration. Navigation then happens in every case.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.ActivityReport;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupClearActivityLogController.
	/// </summary>
	public class FormSetupClearActivityLogController : FormDialogController
	{
        /// <summary>
        /// Our logger for debug mods
        /// </summary>
        private LoggingHelper _logger;

        /// <summary>
        /// The BatchConfigurationHelper helper to access batch configuration.
        /// </summary>
        private BatchConfigurationHelper _batchConfiguration;

		/// <summary>
		/// Construction...
		/// </summary>
		public FormSetupClearActivityLogController(Navigator navigator) : base(navigator)
		{
            _logger = new LoggingHelper("FormSetupClearActivityLogDController");
            _batchConfiguration = new BatchConfigurationHelper();
		}

        /// <summary>
        /// Determines where to go and processes some actions...
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="buttonpressed">an int telling which button was pressed</param>
		public override void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
		{
			string navigationvalues = settings.Navigator.GetAttribute("NavigationValues", "");
			string nextview;
            string[] navValues;
			string[] labelDatabaseKeys;

			// With an empty NavigationValues the next view falls back to "continue"; otherwise,
			// for example, "back,continue" with button 1 yields "continue", and a button number
			// past the end of the list throws.
			if ((navigationvalues != null) && (navigationvalues.Length > 0))
			{
				navValues = navigationvalues.Split(',');
				nextview = (string)navValues[(buttonpressed)];
			}
			else
				nextview = "continue";

			// Label keys are split and indexed by the same button number, so both attributes must
			// list their buttons in the same order.
			labelDatabaseKeys = settings.Navigator.GetAttribute("LabelDatabaseKeys", "").Split(',');

			if(labelDatabaseKeys[buttonpressed].Equals("Common.OK"))
			{
				ActivityReport.ActivityReport _activityReport = new ActivityReport.ActivityReport();
				// The timestamp is written only when clearing reports success; on false the
				// previously stored value stays.
				if(_activityReport.ClearDBActivity())
				{
					string timestampkey = Velneto.RetailPlatform.Config.Cfg.GetString("TimeStampPrivateValues", "ActivityLogCleared");
					DateTime now = DateTime.Now;
					// The invariant culture with the "G" format keeps the stored text the same
					// whatever the machine's locale.
					System.Globalization.DateTimeFormatInfo dateTimeFormat = System.Globalization.DateTimeFormatInfo.InvariantInfo;	
					string sTimeStamp = now.ToString("G", dateTimeFormat);
					Velneto.RetailPlatform.Config.Cfg.SetString("TimeStampPrivateValues", "ActivityLogCleared", sTimeStamp);
				}
			}
            
			Navigate(nextview);
		}
	}
}
