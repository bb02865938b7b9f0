using System.Windows.Forms;
using System.Drawing;
using Velneto.PM.ModuleSupport.BorderModule;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using System.Net.NetworkInformation;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Screen for selecting the available borders to install.
	/// </summary>
	public class FormSelectBordersToInstall : SelectBordersFormBase, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region [FormSelectBordersToInstall]
		/// <summary>
		/// FormSelectBordersToInstall
		/// </summary>
		/// <param name="viewSettings">ViewSettings</param>
		public FormSelectBordersToInstall(ViewSettings viewSettings): base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region [KioskViewActivated]
		/// <summary>
		/// KioskViewActivated
		/// </summary>
		public override void KioskViewActivated()
		{
			MyController.CheckBorderInstance();
			base.KioskViewActivated();
		}
		#endregion

		#region [HandleAction]

		/// <summary>
		/// HandleAction
		/// </summary>
		public override void HandleAction()
		{
            KioskMessageBox _kioskMessageBox = new KioskMessageBox();
            _kioskMessageBox.TextColor = Color.White;
            _kioskMessageBox.LabelDatabaseKeys = "Common.OK";
            _kioskMessageBox.ButtonDatabaseKeys = "Common.SmallDone";
            _kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            _kioskMessageBox.AutoDismissSeconds = 20;

            if (!hasDataChanged()) //there is no change
            {

                _kioskMessageBox.MessageDatabaseKey = "FormSelectBordersToInstall.SelectNoneBorderToInstall";
                _kioskMessageBox.ShowDialog();
                return;
            }

            if (!checkCanInstall) //space exceed
            {
                _kioskMessageBox.MessageDatabaseKey = "FormSelectBordersToInstall.NoSpaceToInstall";
                _kioskMessageBox.ShowDialog();
                return;
                   
            }

            //pop up a progressBar to install border with success message
            MyController.DoBeforeAction();
            ProgressDialogInstallCDBorders _progressDialog = new ProgressDialogInstallCDBorders();
            DialogResult _installResult = _progressDialog.ShowDialog();
            if (_installResult == DialogResult.OK)
            {
                _kioskMessageBox.MessageDatabaseKey = "FormSelectBordersToInstall.SuccessMessage";//install success
                _kioskMessageBox.ShowDialog();

                base.HandleAction();
            }
          
		}


		#endregion

		#region [InitLocalizationMessage]
		/// <summary>
		/// InitLocalizationMessage
		/// </summary>
		protected override void InitLocalizationMessage()
		{
			MessageTextKey = "FormSelectBordersToInstall.Message";
		}
		#endregion

		#region [getBorderLanguageText]
		/// <summary>
		/// getBorderLanguageText
		/// </summary>
		/// <param name="_borderbaseInstance">BorderBase</param>
		/// <returns>string</returns>
		protected override string getBorderLanguageText(BorderBase _borderbaseInstance)
		{
			try
			{
				return _borderbaseInstance.SubBorders[0].LangMessage[Languages.Current].ToString();     //show the language in the border.
			}
			catch
			{
				return _mm.GetTextString(_borderbaseInstance.Name, Languages.Current);
			}
		}
		#endregion

		#region [SyscharnizeData]
		/// <summary>
		/// SyscharnizeData
		/// </summary>
		protected virtual void SyscharnizeData()
		{

		}
		#endregion

		#region [Dispose]
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region [IKioskActionSettings]

		/// <summary>
		/// ActionVisible
		/// </summary>
		public bool ActionVisible
		{
			get { return true; }
		}

		/// <summary>
		/// ActionGraphicKey
		/// </summary>
		public string ActionGraphicKey
		{
			get {return "Common.Install";}
		}

		/// <summary>
		/// ActionTextKey
		/// </summary>
		public string ActionTextKey
		{
			get { return "Setup.Install"; }
		}

        #endregion

        #region [InitializeComponent]
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(300, 300);
			this.Text = "FormSelectBordersToInstall";
		}
        #endregion
    }
}
