using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for ProgressDialogDeleteBorders.
	/// </summary>
	public class ProgressDialogDeleteBorders : DialogProgress
	{
        private System.ComponentModel.Container components=null;

		private IMediaSupport _mm = MediaSupport.Instance;
		public bool ProgressAbortIndicator ;

		public ProgressDialogDeleteBorders()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            MyController.ProgressAbort = false;
            ProgressAbortIndicator = false;

			TopMost = false;
            DisableProgressButton();
			SetMessageLabel(_mm.GetTextString("ProgressDialogInstallBorders.PleaseWait")); //PleaseWait

			Location = new Point(0, 0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.Text = "InstallBordersProgress";
		}
		#endregion
	

		public override IDialogProgressController MyController
		{
			get
			{
				ProgressDialogDeleteBordersController pdb = new ProgressDialogDeleteBordersController(this);				
				return pdb;
			}
		}
		protected override void cancelButton_Click(object sender, EventArgs e)
        {
            ProgressAbortIndicator = true;
 		}
	}
}
