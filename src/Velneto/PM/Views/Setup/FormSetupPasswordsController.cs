/*
 * Stages password settings for the setup screen. The constructor copies each value from
 * PasswordSettings into fields, the getters and setters touch only those fields, and
 * saveAllSettings writes them all back. Changes made through the setters are lost unless
 * saveAllSettings runs. Later changes that other code makes to PasswordSettings are not seen by an
 * existing instance.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupPasswordsController.
	/// </summary>
	public class FormSetupPasswordsController : SetupKioskFormController, FormSetupPasswords.IController
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Snapshots of the stored passwords taken in the constructor. They may hold null, which
		/// the getters turn into empty strings.
		/// </summary>
		private string setupPassword;
		private string printPassword;

		private bool   setupPasswordEnabled;
		private bool   printPasswordEnabled;
		private bool   printLabPasswordEnabled;
		private bool   printKioskPasswordEnabled;
		private bool   printQueueMgrPasswordEnabled;
		private bool   printThresholdsBySLPasswordEnabled;


		public FormSetupPasswordsController(Navigator navigator) : base(navigator)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Read once per controller instance, so the screen starts from the stored values and
			// not from field defaults.
			setupPassword = PasswordSettings.SetupPassword;
			printPassword = PasswordSettings.PrintPassword;

			setupPasswordEnabled       = PasswordSettings.SetupPasswordEnabled;
			printPasswordEnabled       = PasswordSettings.PrintPasswordEnabled;
			printLabPasswordEnabled    = PasswordSettings.PrintLabPasswordEnabled;
			printKioskPasswordEnabled  = PasswordSettings.PrintKioskPasswordEnabled;
			printQueueMgrPasswordEnabled = PasswordSettings.PrintQueueMgrPasswordEnabled;
			printThresholdsBySLPasswordEnabled = PasswordSettings.PrintThresholdBySLPasswordEnabled;
		}

		#region Controller methods

		public virtual string getSetupPassword()
		{
			// Null becomes an empty string so callers can treat the result as text. A missing
			// password and an empty one look the same here.
			if (setupPassword== null)
				return("");
			return (setupPassword);
		}


		public virtual string getPrintPassword()
		{
			if (printPassword== null)
				return("");
			return (printPassword);
		}

		public virtual bool getSetupPasswordEnabled()
		{
			return (setupPasswordEnabled);
		}

		public virtual bool getPrintPasswordEnabled()
		{
			return (printPasswordEnabled);
		}

		public virtual bool getPrintLabPasswordEnabled()
		{
			return (printLabPasswordEnabled);
		}

		public virtual bool getPrintKioskPasswordEnabled()
		{
			return (printKioskPasswordEnabled);
		}

		public virtual bool getPrintQueueMgrPasswordEnabled()
		{
			return (printQueueMgrPasswordEnabled);
		}

		public virtual bool getPrintThresholdBySLPasswordEnabled()
		{
			return (printThresholdsBySLPasswordEnabled);
		}

		public virtual void setSetupPassword(string pwd)
		{
			// Stored as given, null or empty included, with no check. It reaches PasswordSettings
			// only in saveAllSettings.
			setupPassword = pwd;
		}

		public virtual void setPrintPassword(string pwd)
		{
			printPassword = pwd;
		}

		public virtual void setSetupPasswordEnabled(bool newState)
		{
			setupPasswordEnabled = newState;
		}

		public virtual void setPrintPasswordEnabled(bool newState)
		{
			printPasswordEnabled = newState;
		}

		public virtual void setPrintLabPasswordEnabled(bool newState)
		{
			printLabPasswordEnabled = newState;
		}

		public virtual void setPrintKioskPasswordEnabled(bool newState)
		{
			printKioskPasswordEnabled = newState;
		}

		public virtual void setPrintQueueMgrPasswordEnabled(bool newState)
		{
			printQueueMgrPasswordEnabled = newState;
		}

		public virtual void setPrintThresholdBySLPasswordEnabled(bool newState)
		{
			printThresholdsBySLPasswordEnabled = newState;
		}

		public virtual bool saveAllSettings()
		{

			// All fields are written back whether they changed or not. A null passed to
			// setSetupPassword or setPrintPassword is written as null, not as the empty string the
			// getters return.
			PasswordSettings.SetupPassword   = setupPassword;
			PasswordSettings.PrintPassword   = printPassword;

			PasswordSettings.SetupPasswordEnabled  = setupPasswordEnabled;
			PasswordSettings.PrintPasswordEnabled  = printPasswordEnabled;

			PasswordSettings.PrintLabPasswordEnabled    = printLabPasswordEnabled;
			PasswordSettings.PrintKioskPasswordEnabled  =  printKioskPasswordEnabled;
			PasswordSettings.PrintQueueMgrPasswordEnabled = printQueueMgrPasswordEnabled;
			PasswordSettings.PrintThresholdBySLPasswordEnabled = printThresholdsBySLPasswordEnabled;

			// Runs only after every setting above has been written, and only when
			// SpeLaunchInfoEnabled is set on the touchless helper.
			if (TouchlessHelper.Instance.SpeLaunchInfoEnabled)
			{
				TouchlessHelper.Instance.UpdateAutoFillOfOrder();
				
			}
			
			// Returns true on every path that completes; an exception from a settings write
			// propagates instead.
			return true;
			
		}

		#endregion


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
 

	}
}
