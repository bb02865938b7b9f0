using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using EPXPRODUCTMGRLib;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for ProgressDialogInstallBorders.
	/// </summary>
	public class ProgressDialogInstallBorders : DialogProgress
	{
		private System.ComponentModel.Container components = null;

        public bool ProgressAbortIndicator = false;
        #region Localization
        IMediaSupport _mm = MediaSupport.Instance;
        #endregion

		public ProgressDialogInstallBorders()
		{
			// Uses the INITIALIZED Controller object, the default.
			//   InitializeComponent() must therefore be called in the constructor
			InitializeComponent();

            // Initialize the Abort flag.
            MyController.ProgressAbort = false;
            ProgressAbortIndicator = false;

			TopMost = false ;
            DisableProgressButton();
            SetMessageLabel (_mm.GetTextString("ProgressDialogInstallBorders.PleaseWait"));
            Location = new Point(0, 0);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            components = new System.ComponentModel.Container();
            this.Text = "InstallBordersProgress";
		}
		#endregion

        /// <summary>
        /// Create the Controller object
        /// </summary>
        public override IDialogProgressController MyController
        {
            get {ProgressDialogInstallBordersController m_Controller = new ProgressDialogInstallBordersController(this );  return m_Controller; }

        }

        #region Events and Event Handlers

        /// <summary>
        /// Self-explanatory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void cancelButton_Click(object sender, EventArgs e)
        {
            ProgressAbortIndicator = true;
        }

        #endregion
     }
            public class ProgressDialogInstallCDBorders : ProgressDialogInstallBorders
        {
            public ProgressDialogInstallCDBorders()
                : base()
            {
            }
            public override IDialogProgressController MyController
            {
                get { ProgressDialogInstallCDBordersController m_Controller = new ProgressDialogInstallCDBordersController(this); return m_Controller; }

            }
           
        }

}
