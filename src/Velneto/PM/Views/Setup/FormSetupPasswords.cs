/*
 * Declares the password setup screen and its controller contract. The contract has get and set
 * pairs for two password strings and six enable flags, plus saveAllSettings. In
 * FormSetupPasswordsController the setters only stage values, and nothing reaches the stored
 * settings until saveAllSettings is called.
 */
using System.Windows;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Setup;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.CMSSupport;

//Namespace Cover for Class Items
namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupPasswords.
	/// </summary>
	public class FormSetupPasswords : SetupKioskFormBase
	{
		
		#region Class Constructor
		public FormSetupPasswords()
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
            /// <summary>
            /// In FormSetupPasswordsController these password getters never return null; a missing
            /// password comes back as an empty string.
            /// </summary>
            string getSetupPassword();
            string getPrintPassword();
			bool getSetupPasswordEnabled();
            bool getPrintPasswordEnabled();
			bool getPrintLabPasswordEnabled();
			bool getPrintKioskPasswordEnabled();
            bool getPrintQueueMgrPasswordEnabled();
			bool getPrintThresholdBySLPasswordEnabled();
            void setSetupPassword(string pwd);
            void setPrintPassword(string pwd);
			void setSetupPasswordEnabled(bool newState);
            void setPrintPasswordEnabled(bool newState);
            void setPrintLabPasswordEnabled(bool newState);
            void setPrintKioskPasswordEnabled(bool newState);
			void setPrintQueueMgrPasswordEnabled(bool newState);
			void setPrintThresholdBySLPasswordEnabled(bool newState);
			bool saveAllSettings();
        }

		#endregion // Interface IController
	}
}
