using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Velneto.PM.Common;
using Velneto.PM.Common.Session;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Media;

using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Form that tells the user the POS or the pricing service is not ready.
    /// </summary>
    public class FormPOSDialog : KioskFormBase, IKioskViewTransition
    {
        public interface IController
        {
            // You'll need to have a method in your Controller for the forms PreInitializeKioskFormView() method i.e.
            ViewChange InitializeKioskFormView();
            string GetMessageKey();
            void FlowToWhere(string next);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required by the view for OnStartKioskViewTransition
        /// </summary>
        private ViewSettings _vs;

        private readonly int POS_DLG_TIMEOUT = 120;  // 2 minutes

        public FormPOSDialog(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _vs = viewSettings;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region code for keeping timeout count if the form is pre-empted

        /// <summary>
        ///  KioskViewActivated is a good time to start the next dialog because all the transitions are complete at this time.
        /// </summary>
        public void KioskViewActivated()
        {
            BeginInvoke(new EventHandler(ShowPOSDialog), new object[] { this, null });
        }

        /// <summary>
        /// Displays the dialog which tells the user either the POS or the CPS is not ready to process requests.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void ShowPOSDialog(object sender, EventArgs args)
        {
            KioskMessageBox dialog = new KioskMessageBox();

            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.MessageDatabaseKey = MyController.GetMessageKey();
            dialog.AutoDismissSeconds = POS_DLG_TIMEOUT;


            dialog.ShowDialog();

            if (dialog.ButtonPressed == dialog.AutoDismissButtonIndex) // Timeout.
            {
                MyController.FlowToWhere("timeout-exit");
                return;
            }

            MyController.FlowToWhere("previous");
        }

        /// <summary>
        /// Lets the controller decide whether this view is displayed.
        /// </summary>
        /// <returns>Indicates whether to flow next or display the view</returns>
        public override ViewChange InitializeKioskFormView()
        {

            return MyController.InitializeKioskFormView();
        }

        /// <summary>
        /// Handles the data handling controller component backing this view.
        /// </summary>
        private IController MyController
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return (IController)Controller;
            }
        }
        #endregion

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // base
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.MessageText = "";
            this.MessageTextKey = null;
            this.Name = "FormPOSDialog";
            this.ButtonPlatformVisible = false;
            this.ResumeLayout(false);
            
        }
        #endregion

        #region Button and Widget Visibility
        /// <summary>
        /// ReadOnly property to show or not show the "Previous" button.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// ReadOnly property to show or not show the "Start Over" button.
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}
