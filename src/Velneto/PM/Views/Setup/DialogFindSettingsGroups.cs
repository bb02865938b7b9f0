using System;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Progress dialog that finds a SettingsGroup on a CD or USB drive and copies
	/// its data to the kiosk.
	/// </summary>
	public class DialogFindSettingsGroups : DialogProgress
	{
        public interface IController
        {
            string LoadMedia { get; set; }
        }

        private System.ComponentModel.Container components;
        public Boolean ProgressAbortIndicator = false;

		public DialogFindSettingsGroups()
		{
			InitializeComponent();
			this.MyController.ProgressAbort = false;
            ProgressAbortIndicator = false;
            this.DisableProgressButton();
		}

		#region Dispose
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Text = "FindSettingsGroups";
		}
		#endregion
		
        private DialogFindSettingsGroupsController display;
		// IDialogProgressController
		public override IDialogProgressController MyController
		{
			get 
			{
                if (display == null)
                    display = new DialogFindSettingsGroupsController(this);
                return (IDialogProgressController)display;
			}
		}

		protected override void cancelButton_Click(object sender, System.EventArgs e)
		{
			ProgressAbortIndicator = true;
			this.MyController.ProgressAbort = true;
			this.Close();
		}

    }
}
