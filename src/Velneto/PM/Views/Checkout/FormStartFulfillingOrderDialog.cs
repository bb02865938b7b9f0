using Velneto.PM.GUIComponents;
using static Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Checkout
{
    using System;
    using System.ComponentModel;

    using System.Windows.Forms;

    public class FormStartFulfillingOrderDialogXL : KioskFormBaseXL, IKioskViewTransition
    {
        private IContainer components;
        private ViewSettings _vs;


        public FormStartFulfillingOrderDialogXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _vs = viewSettings;
            InitializeComponent();
        }

        public void KioskViewActivated()
        {
            BeginInvoke(new EventHandler(ShowStartFulfillingOrderDialog), this, null);
        }

        public void ShowStartFulfillingOrderDialog (object sender, EventArgs args)
        {
            // Show please wait dialog
            PleaseWaitDialogXL pleaseWaitDlg = new PleaseWaitDialogXL();
            pleaseWaitDlg.Owner = System.Windows.Forms.Form.ActiveForm;
            pleaseWaitDlg.Visible = true;
            pleaseWaitDlg.BringToFront();
            pleaseWaitDlg.SetLabelText("WebApp.FormPlaceOrder.ProgressTextKey");
            pleaseWaitDlg.Update();
            
            if (MyController != null)
            {
                ViewChange viewChange = MyController.ShouldShowView();
                
                //Hide please wait dialog so that you don't see a flash of another dialog when you move on to next dialog. 
                pleaseWaitDlg.Hide();
                pleaseWaitDlg.Dispose();
                if (viewChange == ViewChange.None)
                {
                    ShowErrorDialog();
                }
            }
            else
            {
                //Hide please wait dialog so that you don't see a flash of another dialog if there is an error on next dialog.
                pleaseWaitDlg.Hide();
                pleaseWaitDlg.Dispose();
                ShowErrorDialog();
            }
       }

        public override ViewChange InitializeKioskFormView()
        {
            return ViewChange.None;
        }

        private IController MyController
        {
            get
            {
                return (base.Controller as IController);
            }
        }

        private void ShowErrorDialog()
        {
            var dialog = new KioskMessageWindowXL
            {
                TextColor = System.Drawing.Color.White,
                LabelDatabaseKeys = "Common.OK", 
                ButtonDatabaseKeys = "Dialog.Button.OK",
                AutoDismissButtonIndex = 0,
                AutoDismissSeconds = Convert.ToInt32(30000000000/1000000000), 
                MessageDatabaseKey = "CreateOrderDialog.Failure",
            };

            dialog.ShowDialog();
            Navigator.Navigate("continue");
        }

        #region DistributedApplication
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ButtonPlatformVisible = false;
            this.MessageText = "";
            // 
            // FormStartFulfillingOrderDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Name = "FormStartFulfillingOrderDialogXL";
            this.ResumeLayout(false);
        }
        #endregion

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
            // Do not show back button and start over buttons since you do not want the user to go back to previous dialogue
        }

        #endregion
    }
}
