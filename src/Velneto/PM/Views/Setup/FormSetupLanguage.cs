/*
 * Declares the language setup screen and the contract its controller must meet. The controller
 * supplies the languages offered as primary and secondary choices, the current primary and
 * secondary language, and the metrics display flag, and takes all three choices back in one Save
 * call.
 */
using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.CMSSupport;

//Namespace Cover for Class Items
namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupLanguage.
	/// </summary>
	public class FormSetupLanguage : SetupKioskFormBase
	{

		#region Class Constructor
		public FormSetupLanguage()
		{ }
		#endregion // Class Constructor

		#region Helper Functions
		private IController MyController {
			// The as-cast gives null instead of throwing when the attached controller does not
			// implement IController.
			get { return base.Controller as IController; }
		}
		#endregion // Helper Functions

		#region Interface IController

        public interface IController
        {
            Languages.LanguageDefinition[] GetPrimaryLanguageList();
            Languages.LanguageDefinition[] GetSecondaryLanguageList();
            string GetPrimaryLanguage();
            string GetSecondaryLanguage();
            bool GetMetricsDisplay();
            void Save(bool metrics, string primary, string secondary);
        }

		#endregion // Interface IController
	}
}
