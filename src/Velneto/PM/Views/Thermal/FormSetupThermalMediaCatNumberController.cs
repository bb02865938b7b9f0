using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
    /// Controller for the FormSetupThermalMediaCatNumber form.
	/// </summary>
    public class FormSetupThermalMediaCatNumberController : SetupKioskFormController, FormSetupThermalMediaCatNumber.IController
	{
        private LoggingHelper _logger;

		#region Constructors
		/// <summary>
		/// Calls the base class constructor.
		/// </summary>
		/// <param name="navigator">IMS Navigator for form transitions.</param>
        public FormSetupThermalMediaCatNumberController(Navigator navigator)
			: base(navigator) 
		{
            _logger = new LoggingHelper("FormSetupThermalMediaCatNumberController");
		}

		#endregion
		#region Methods (setting related)

		/// <summary>
		/// Called from EnteringForm in the code behind for the FormSetupThermalMediaCatNumber Panel.
		/// </summary>
        public virtual void EnteringForm()
        {
		}

        public string getCode(int type)
        {
            return ThermalSettings.Instance.getMediaCatCode(type);       
        }

        public void setCode(int type, string val)
        {
            ThermalSettings.Instance.setMediaCatCode(type, val);
        }

        public string getPhoneNumber()
        {
            return ThermalSettings.Instance.getPhoneNumber();
        }

        public void setPhoneNumber(string val)
        {
            ThermalSettings.Instance.setPhoneNumber(val);
        }

        public void saveAllSettings()
        {

        }

        public bool IsPrinterEnabled(string printerName)
        {
            return EnablerManager.IsDeviceEnabled(printerName);
        }

		#endregion
	}
}
