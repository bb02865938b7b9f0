/*
 * Shows a modal alert when the view becomes active, then moves the kiosk flow on depending on
 * whether the user pressed OK or the alert timed out. Activation queues ShowPOSDialog through
 * BeginInvoke. The controller supplies the alert's message key and builds the initial view change.
 * Previous and Start Over are hidden.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.MainScreen
{
	public class FormPOSDialogXL : Velneto.PM.GUIComponents.KioskFormBaseXL, IKioskViewTransition
    {
  
        #region initializing methods
        private System.ComponentModel.IContainer components;
        ViewSettings _vs;

        public FormPOSDialogXL(ViewSettings viewSettings) : base(viewSettings)
		{
            _vs = viewSettings;
            InitializeComponent();
		}

        public void KioskViewActivated()
        {
            // BeginInvoke posts the dialog to the form's message queue, so activation returns
            // before the modal window blocks.
            BeginInvoke(new EventHandler(ShowPOSDialog), new object[] { this, null });
        }

        /// <summary>
        /// Seconds before the message window dismisses itself, so 120 means two minutes.
        /// </summary>
        readonly int POS_DLG_TIMEOUT = 120;
        public void ShowPOSDialog(object sender, EventArgs args)
        {
      		Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL msgWin = new RetailPlatform.Gui.WPF.KioskMessageWindowXL();
            msgWin.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgWin.LabelDatabaseKeys = "Common.OK";
            msgWin.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgWin.MessageDatabaseKey = MyController.GetMessageKey();
            msgWin.AutoDismissSeconds = POS_DLG_TIMEOUT;
            msgWin.ShowDialog();
            // Auto-dismiss reports its own button index, so a match means nobody pressed OK and
            // the flow leaves by "timeout-exit"; any other button returns to "previous".
            if (msgWin.ButtonPressed == msgWin.AutoDismissButtonIndex)
            {
                MyController.FlowToWhere("timeout-exit");
            }
            else
                MyController.FlowToWhere("previous");
            msgWin = null;
        }

        public override ViewChange InitializeKioskFormView()
		{
			return MyController.InitializeKioskFormView();
		}

		/// <summary>
		/// Casts the base Controller on every access, so an attached controller of another type
		/// throws InvalidCastException here.
		/// </summary>
		private FormPOSDialog.IController MyController
		{
			get { return (FormPOSDialog.IController)Controller; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

     
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormPOSDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            MessageText = "";
            this.Name = "FormPOSDialogXL";
            this.ResumeLayout(false);

        }
        #endregion initializing methods
        public override bool PreviousVisible
        {

            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }
    }
}
