/*
 * Declares the wide-format options setup form and the controller contract it depends on: entering
 * the form, getting and setting the type of service and print limit, reading a maximum limit, a
 * changes flag, and saving all settings.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Thermal;

namespace Velneto.PM.Views.Btc
{
	public class FormBtcSetupWideFormatOptions : SetupKioskFormBase
	{

        #region IController interface
        public interface IController
		{
			void EnteringForm();

            string getWideFormatOptionTypeOfService();
			void setWideFormatOptionTypeOfService( string newVal );
            int getPrintLimit();
			void setPrintLimit(int newLimit);
            int getMaxPrintLimit();

			bool saveAllSettings();
			
			bool ChangesMade
			{ get; set; }

            bool ShouldShowControlGroup(FormSetupThermalOptions.SettingType settingGroup);
		} 
        #endregion

		/// <summary>
		/// Uses as, so it yields null when the controller does not implement this interface.
		/// </summary>
		private IController MyController
		{ get { return this.Controller as IController; } }
	}
}
