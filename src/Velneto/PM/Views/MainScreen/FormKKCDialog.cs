using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;


namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// This is a form that tells the user that photos on the phone could be transferred using KKC
    /// </summary>
    public class FormKKCDialog : KioskFormBase, IKioskViewTransition
    {
        private System.ComponentModel.IContainer components;
        private ViewSettings _vs;
        private readonly int KKC_DLG_TIMEOUT = 120;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewSettings">ViewSettings</param>
        public FormKKCDialog(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            _vs = viewSettings;
            InitializeComponent();
        }

        /// <summary>
        /// Interface method
        /// </summary>
        public void KioskViewActivated()
        {
            // Post a message to show the dialog
            BeginInvoke(new EventHandler(this.ShowKKCDialog), new object[] { this, null });
        }//KioskViewActivated

        /// <summary>
        /// Shows the KKC question dialog
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="args">Event Arguments</param>
        public void ShowKKCDialog(object sender, System.EventArgs args)
        {

            // Show Process status on top
            KioskMessageBox mbx = new KioskMessageBox();
            mbx.BackgroundDatabaseKey = "Dialog.Background.Question";
            mbx.LabelDatabaseKeys = "Common.Yes,Common.No";
            mbx.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
            mbx.MessageDatabaseKey = "FormKKCDialog.Message";

            mbx.AutoDismissSeconds = KKC_DLG_TIMEOUT;

            // Is Phone Transfer allowed?
            mbx.ShowDialog();

            if (mbx.ButtonPressed == mbx.AutoDismissButtonIndex)
            {
                MyController.FlowToWhere("timeout-exit");
            }
            else
            {
                MyController.SaveResults(mbx.ButtonPressed == 0);
                MyController.FlowToWhere("continue");
            }
        }

        /// <summary>
        /// Delegate
        /// </summary>
        /// <returns>ViewChange</returns>
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.InitializeKioskFormView();
        }

        #region IController Definition

        /// <summary>
        /// Defines the functions the controller must support for this View
        /// </summary>
        public interface IController
        {
            #region Required methods
            // Initialize the view of this window.
            ViewChange InitializeKioskFormView();
            #endregion

            void SaveResults(bool usingKKC);
            void FlowToWhere(string next);

        }//interface IController


        #endregion


        private FormKKCDialog.IController MyController
        {
            get { return (FormKKCDialog.IController)Controller; }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer created code
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // form
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.MessageText = "";
            this.MessageTextKey = null;
            this.Name = "FormKKCDialog";
            
            this.ButtonPlatformVisible = false;
            this.ResumeLayout(false);
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }
    }
}
