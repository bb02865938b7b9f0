/*
 * When the kiosk activates this view, a new thread shows a modal progress dialog that is given the
 * view settings passed to the constructor. The dialog's result picks the controller's next node:
 * "continue" on OK and "badSettingsCD" otherwise. After the dialog closes, WrapUp tells the
 * controller the form is exiting, marshalled back to the form's thread when needed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Setup
{
	public class FormFindSettingsGroupsXL : SetupKioskFormBaseXL, IKioskViewTransition
	{
        private DialogFindSettingsGroupsXL progressDialog;
        private ViewSettings m_vs;


		private System.ComponentModel.Container components = null;

		public FormFindSettingsGroupsXL(ViewSettings viewSettings) : base(viewSettings)
		{		    
            m_vs = viewSettings;
			this.InitializeComponent();
			this.Init();
		}

        private void Init()
        {
           
        }


        #region IKioskViewTransition Members

        public void showTheDialog()
        {
          
            progressDialog = new DialogFindSettingsGroupsXL();
            progressDialog.SetMessageLabel("FormGenericSaveLoadSetupInfo.FindSettingsGroups");
			progressDialog.SetDialogButtonLabel("Common.Cancel");
            progressDialog.MyController.SetViewSettings(m_vs);
            
            // ShowDialog blocks the worker thread started in KioskViewActivated, not the form's UI
            // thread.
            DialogResult result = progressDialog.ShowDialog();

            // Any result other than OK, including a press of the cancel-labelled button, leads to
            // "badSettingsCD".
            if (result == DialogResult.OK)
            {
                MyController.SetNextNode("continue");
            }
            else
            {
                MyController.SetNextNode("badSettingsCD");
            }

            progressDialog.Close();
           
            // The next node is already set at this point, before the controller is told the form
            // is exiting. Off the UI thread, BeginInvoke queues WrapUp on the form's thread
            // without waiting for it.
            if (InvokeRequired)
            {
                ExitFormDelegate del = new ExitFormDelegate(this.WrapUp);

                this.BeginInvoke(del);
            }
            else
                WrapUp();
           
        }

        private delegate void ExitFormDelegate();
        // tell controller that it is done
        private void WrapUp()
        {
            this.MyController.ExitingForm();
        }


        #endregion

        /// <summary>
        /// Yields null when Controller does not implement FormFindSettingsGroups.IController.
        /// </summary>
        private FormFindSettingsGroups.IController MyController
		{
			get
			{
				return this.Controller as FormFindSettingsGroups.IController;
			}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FormFindSettingsGroupsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.MessageText = " ";
			this.Name = "FormFindSettingsGroupsXL";
			this.Text = "FormFindSettingsGroups";
			this.ResumeLayout(false);
		}

		#endregion

		#region Controller Implementation of Member
		/// <summary>
		/// Returning false hides the action control on this view; the two overrides below do the
		/// same for previous and start over.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return false;
			}
		}

		
		public override bool PreviousVisible
		{
			get
			{
				return false;
			}
		}


		public override bool StartOverVisible
		{
			get
			{
				return false;
			}
		}
		#region IKioskViewTransition Members

		public void KioskViewActivated()
		{
            
            
            // Running showTheDialog on its own thread lets activation return at once instead of
            // blocking while the dialog is open.
            System.Threading.Thread thread = new System.Threading.Thread(showTheDialog);


            thread.Start();

		}

        
		#endregion

		#endregion
	}
}
