/*
 * Declares the setup form for thermal media catalogue numbers and the controller contract it uses
 * to read and write codes and a phone number, and to query printer enablement.
 */
using System;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views;

namespace Velneto.PM.Views.Thermal
{
	/// <summary>
	/// Setup form for the thermal media catalogue numbers.
	/// </summary>
    public class FormSetupThermalMediaCatNumber : SetupKioskFormBase
	{
		#region IController interface

		public interface IController
		{
			void EnteringForm();

            string getCode(int type);
            void setCode(int type, string val);
            string getPhoneNumber();
            void setPhoneNumber(string val);
            void saveAllSettings();
            bool IsPrinterEnabled(String printerName);
		}

		#endregion

		/// <summary>
		/// Yields null when the attached controller does not implement this interface, so callers
		/// must check before use.
		/// </summary>
		private IController MyController       {get {return Controller as IController;}}

	}
}
