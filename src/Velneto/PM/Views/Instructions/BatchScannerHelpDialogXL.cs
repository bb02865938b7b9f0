using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Instructions
{
    using System.Collections.Generic;
    using System.Drawing;
    using Velneto.PM.EnablerManagement;
    using Velneto.RetailPlatform.Gui.Web;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Media;

    /// <summary>
	/// This form controls the display of the help dialog for BatchScaning.
	/// </summary>
	public class BatchScannerHelpDialogXL : GUIComponents.KioskFormBaseXL,
		                                 IKioskActionSettings,
		                                 IKioskViewTransition,
										 IKioskQueueManagerButtonSettings
	{
		 /// <summary>
     /// The logging object for this dialog
     /// </summary>
     private LoggingHelper _logger;
     /// <summary>
     /// Border Panel for the dialog background
     /// </summary>
     private BorderPanel dlgBkgnd;
     /// <summary>
     /// The Flash Viewer
     /// </summary>
     private AxShockwaveFlashObjects.AxShockwaveFlash animationViewer;
     /// <summary>
     /// The message label
     /// </summary>
     private TransparentLabel transparentLabel1;
     /// <summary>
     /// The Ok button.
     /// </summary>
       private ImageButtonWithLabel okButton;
     /// <summary>
     /// The dummy controller associated with this form
     /// </summary>
     /// <remarks>This is only used if the application is started in debugmode</remarks>
     private DummyController _dummy;
     Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

		/// <summary>
		/// Creates a new instance of BatchScannerHelpDialog class.
		/// </summary>
		/// <param name="viewSettings">The kiosk view settings.</param>
		public BatchScannerHelpDialogXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Create the logger object
			_logger = new LoggingHelper("BatchScannerHelpDialogXL");

			// We control the text that is displayed. Set the base message to empty
			// and hide the platform.
			this.MessageText = "";

			this.ButtonPlatformVisible = false;

			// set the flash movie and main controller
            this.animationViewer.Movie = FlashVars.GetMultiMedia(this._mm, "FormInputInstructions.FixJamBatchScanner");

			// To scale the movie.
            this.animationViewer.ScaleMode = 2;

			FlashVars.SetFlashVars(this.animationViewer);

            this.animationViewer.Play();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{

                if (this.animationViewer != null)
                {
                    this.animationViewer.Stop();
                    this.animationViewer.Movie = "";
                    this.animationViewer.Visible = false;
                    this.Controls.Remove(this.animationViewer);
                    this.animationViewer.Dispose();
                    this.animationViewer = null;
                }
                this.okButton.Click -= new System.EventHandler(this.okButton_Click_1);
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Gets the controller for this form. 
		/// If no controller has been specified and debug mode is on the dummy controller will be returned.
		/// </summary>
		/// <value>Returns the specified controller if one has been specified.
		/// Returns the dummy controller if debug mode is on and no controller has been specified.
		/// Returns null if debug mode is off and no controller has been specified.</value>
		private BatchScannerHelpDialog.IController MyController
		{
			get
			{
				if(Controller==null && base.DebugMode)
				{
					if(_dummy==null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				return Controller as BatchScannerHelpDialog.IController;
			}
		}

		
		/// <summary>
		/// Gets the ActionVisible flag.
		/// </summary>
		/// <value>True if the action controls should be visible.
		/// False if the action controls should be hidden (default behavior).
		/// </value>
		public bool ActionVisible
		{
			get {return false;}
		}

		/// <summary>
		/// Gets the graphic key used for the checkmark image button in the kiosk header.
		/// </summary>
		/// <value>The database key in the media table for the image to use.</value>
		public string ActionGraphicKey
		{
			get {return "";}
		}

		/// <summary>
		/// Gets the database key for the instructions text to display when the check mark button is active.
		/// </summary>
		/// <value>The database key in the media table for the text to display.</value>
		public string ActionTextKey
		{
			get {return "";}
		}

		/// <summary>
		/// When the current view is attach, perform any updates to the form such as suspending the layout.
		/// </summary>
		public void KioskViewActivated()
		{

			this.SuspendLayout();

			this.ResumeLayout();
		}

		/// <summary>
		/// Gets the PreviousVisible flag.
		/// </summary>
		/// <value>True if the Previous Button should be visible.
		/// False if the Previous button should be hidden (default).
		/// This overrides the base class in order to not allow a Previous
		/// action when using this form as a queue manager local screen.</value>
		public override bool PreviousVisible
		{
			get{return false;}
		}

		/// <summary>
		/// Gets the StartOverVisible flag.
		/// </summary>
		/// <value>True if the Start Over Button should be visible.
		/// False if the Start Over button should be hidden (default).
		/// This overrides the base class in order to not allow a Start Over
		/// action when using this form as a queue manager local screen.</value>
		public override bool StartOverVisible
		{
			get{return false;}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchScannerHelpDialogXL));
            this.dlgBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.animationViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.okButton = new ImageButtonWithLabel();

            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // dlgBkgnd
            // 
            this.dlgBkgnd.DatabaseKey = "Dialog.Background.LargeAlert";
            this.dlgBkgnd.Location = new System.Drawing.Point(281, 112);
            this.dlgBkgnd.Name = "dlgBkgnd";
            this.dlgBkgnd.Size = new System.Drawing.Size(917, 946);
            this.dlgBkgnd.TabIndex = 7;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "BatchScannerHelpDialog.Message";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)((Velneto.RetailPlatform.Media.TextCategory.Button)));
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(438, 168);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(601, 62);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 74;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "BatchScannerHelpDialog.Message";
            this.transparentLabel1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)((Velneto.RetailPlatform.Media.TextCategory.Button)));
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;

            // 
            // animationViewer
            // 
            this.animationViewer.Enabled = true;
            this.animationViewer.Location = new System.Drawing.Point(428, 275);
            this.animationViewer.Name = "animationViewer";
            this.animationViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("animationViewer.OcxState")));
            this.animationViewer.Size = new System.Drawing.Size(598, 539);
            this.animationViewer.TabIndex = 73;

            // 
            // okButton
            // 

            this.okButton.ButtonSize = new System.Drawing.Size(128, 128);
            this.okButton.Checked = false;
            this.okButton.DatabaseKey = "Common.CheckMarkLg";
            this.okButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Footer;
            this.okButton.Hilighted = false;
            this.okButton.IdentifierForControl = null;
            this.okButton.Location = new System.Drawing.Point(664, 875);
            this.okButton.Name = "okButton";
            this.okButton.SecureLogging = false;
            this.okButton.Size = new System.Drawing.Size(150, 150);
            this.okButton.StaticContentControl = true;
            this.okButton.TabIndex = 106;
            this.okButton.Text = "imageButtonWithLabel1";
            this.okButton.TextAlignLocked = false;
            this.okButton.TextColorKey = "Dialog.ButtonText";
            this.okButton.TextDatabaseKey = "Common.OK";
            this.okButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Footer;
            this.okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.okButton.TextMargin = 0;
            this.okButton.TextOpacity = 255;
            this.okButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.okButton.TextUseParentText = false;
            this.okButton.Trimming = System.Drawing.StringTrimming.Word;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click_1);

            // 
            // BatchScannerHelpDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.animationViewer);
            this.Controls.Add(this.dlgBkgnd);
            this.Name = "BatchScannerHelpDialogXL";
            this.ShowInTaskbar = false;
            this.Text = "BatchScannerHelpDialogXL";
            this.Controls.SetChildIndex(this.dlgBkgnd, 0);
            this.Controls.SetChildIndex(this.animationViewer, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void okButton_Click_1(object sender, EventArgs e)
        {
            MyController.Continue();
        }

        /// <summary>
        /// Background dummy thread controller
        /// </summary>
        public class DummyController : KioskFormController, BatchScannerHelpDialog.IController
        {

            /// <summary>
            /// Initializes a new instance of the DummyController class.
            /// </summary>
            /// <param name="navigator">The kiosk application navigator.</param>
            public DummyController(Navigator navigator) : base(navigator)
            {
                // do nothing
            }

            /// <summary>
            /// Continue processing.
            /// </summary>
            public void Continue()
            {
                // Do nothing
            }

        }

    }
}
