/*
 * A kiosk admin screen steps through a film-processor calibration by handing all decisions to an
 * IController taken from the base form's Controller. Button clicks and batch-number edits go to
 * the controller. After each change the form redraws itself in RefreshView from the controller's
 * state, enable flags and text keys, and keeps no workflow state of its own. Activation subscribes
 * to three controller events and then calls EnteringForm; removal unsubscribes them. Event
 * handlers re-post themselves to the UI thread before touching controls, and the status event is
 * handed straight back to the controller there.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Fx35FilmDensoscan;

namespace Velneto.DPS.Admin.Tools
{
	/// <summary>
	/// Summary description for FormCalibrateFilmProcessor.
	/// </summary>
	public class FormCalibrateFilmProcessor : FormSetupBase, IKioskViewTransition, IKioskViewTransition3
	{
		#region IController

		/// <summary>
		/// Three screen modes drive visibility in RefreshView: batch-entry controls show only in
		/// NEEDBATCHNUMBER, scan and film-move controls only in MANAGESCANNER, and the save/done
		/// button is hidden only in PROCESSING.
		/// </summary>
		public enum FormState
		{
			NEEDBATCHNUMBER,
			PROCESSING,
			MANAGESCANNER
		};

		/// <summary>
		/// Contract the form relies on: it reads every Enable flag, key and state on each
		/// RefreshView, so the implementation must answer them at any time after EnteringForm.
		/// </summary>
		public interface IController
		{
			void EnteringForm();

			/// <summary>
			/// Written on every keystroke of editBatchNumber, which caps input at six characters;
			/// btnSave_Click accepts it only when its length is above zero.
			/// </summary>
			string BatchNumber { get; set; }
			void AcceptBatchNumber();

			bool EnableRetry { get; }
			bool EnableDone { get; }
			bool EnableCancelScan { get; }
			bool EnableBatchNumber { get; }
			bool EnableManualFilmMove { get; }
			/// <summary>
			/// Both keys are assigned to TextDatabaseKey of the instruction labels, so they must
			/// name text entries rather than hold display text.
			/// </summary>
			string InstructionTextKey { get; }
			string InstructionTitleKey { get; }
			/// <summary>
			/// An empty key stops and hides the movie and shows the still picture only if
			/// ShowStaticPicture is true; any other key is looked up through MediaSupport.
			/// </summary>
			string MovieKey { get; }
			/// <summary>
			/// Receives the toggle's Checked value on each click; activation clears the toggle but
			/// does not write this property.
			/// </summary>
			bool RescanReference { get; set; }
			
			void RetryButtonClicked();
			void AdvanceFilmClicked();
			void ReverseFilmClicked();
			void CancelScanButtonClicked();
			void CancelButtonClicked();

			bool ShowStaticPicture { get; }

			FormState CurrentFormState { get; }

			/// <summary>
			/// These events may be raised off the UI thread; the form's handlers marshal with
			/// BeginInvoke before touching controls.
			/// </summary>
			event DensoscanEventHandler StateChanged;
			event DensoscanErrorEventHandler OnError;
			event DensoscanStatusEventhandler DensoStatusChanged;
			/// <summary>
			/// Called by the form on the UI thread with the arguments of each DensoStatusChanged
			/// event.
			/// </summary>
			void Densoscan_Event_Call(DensoscanState state, DensoscanStatus status, DensoscanStateDetail detail); 
		}
		#endregion
		#region data
		/// <summary>
		/// Used only to log exceptions caught during activation and during RefreshView.
		/// </summary>
		Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormCalibrateFilmProcessor");

		private System.ComponentModel.IContainer components;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtInstructionTitle;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtInstructions;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox InstructionBox;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox sidePanel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox txtBatchNumber;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblBatchNumber;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCancelScan;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancelScan;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRetry;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRetry;
		protected AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox staticPictureBox;
		private System.Windows.Forms.TextBox editBatchNumber;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblReverseFilm;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblAdvanceFilm;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnAdvanceFilm;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnReverseFilm;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRescan;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnRescan;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblKNumber;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCountryCode;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtKNumber;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtCountryCode;
		#endregion

		public FormCalibrateFilmProcessor(ViewSettings viewSettings): base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
                components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Initialization

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalibrateFilmProcessor));
            this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.InstructionBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.sidePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtBatchNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblBatchNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCancelScan = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancelScan = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblRetry = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnRetry = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.staticPictureBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editBatchNumber = new System.Windows.Forms.TextBox();
            this.lblReverseFilm = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblAdvanceFilm = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnAdvanceFilm = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnReverseFilm = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblRescan = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnRescan = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblKNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCountryCode = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtKNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtCountryCode = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormCalibrateFilmProcessor.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormCalibrateFilmProcessor.lblTitle";
            // 
            // txtInstructionTitle
            // 
            this.txtInstructionTitle.DatabaseKey = "Common.lblInstructions";
            this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructionTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtInstructionTitle.ForeColor = System.Drawing.Color.Black;
            this.txtInstructionTitle.IdentifierForControl = null;
            this.txtInstructionTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.Location = new System.Drawing.Point(674, 76);
            this.txtInstructionTitle.Name = "txtInstructionTitle";
            this.txtInstructionTitle.Size = new System.Drawing.Size(331, 24);
            this.txtInstructionTitle.StaticContentControl = true;
            this.txtInstructionTitle.TabIndex = 202;
            this.txtInstructionTitle.Text = "label";
            this.txtInstructionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.TextAlignLocked = false;
            this.txtInstructionTitle.TextColorKey = null;
            this.txtInstructionTitle.TextDatabaseKey = "Common.lblInstructions";
            this.txtInstructionTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtInstructionTitle.TextMargin = 0;
            this.txtInstructionTitle.TextOpacity = ((byte)(255));
            this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructionTitle.TextUseParentText = true;
            this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtInstructions
            // 
            this.txtInstructions.DatabaseKey = "FormCalibrateFilmProcessor.EnterBatchNumber";
            this.txtInstructions.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtInstructions.ForeColor = System.Drawing.Color.Black;
            this.txtInstructions.IdentifierForControl = null;
            this.txtInstructions.Location = new System.Drawing.Point(686, 115);
            this.txtInstructions.Name = "txtInstructions";
            this.txtInstructions.Size = new System.Drawing.Size(306, 196);
            this.txtInstructions.StaticContentControl = true;
            this.txtInstructions.TabIndex = 200;
            this.txtInstructions.Text = "label";
            this.txtInstructions.TextAlignLocked = false;
            this.txtInstructions.TextColorKey = null;
            this.txtInstructions.TextDatabaseKey = "FormCalibrateFilmProcessor.EnterBatchNumber";
            this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtInstructions.TextMargin = 0;
            this.txtInstructions.TextOpacity = ((byte)(255));
            this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructions.TextUseParentText = true;
            this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // InstructionBox
            // 
            this.InstructionBox.DatabaseKey = "FormScanFilm.InstructionBox";
            this.InstructionBox.Location = new System.Drawing.Point(673, 108);
            this.InstructionBox.Name = "InstructionBox";
            this.InstructionBox.Size = new System.Drawing.Size(333, 225);
            this.InstructionBox.TabIndex = 201;
            // 
            // sidePanel
            // 
            this.sidePanel.DatabaseKey = "FormScanFilm.TabBase-long";
            this.sidePanel.Location = new System.Drawing.Point(657, 60);
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.Size = new System.Drawing.Size(367, 690);
            this.sidePanel.TabIndex = 203;
            // 
            // txtBatchNumber
            // 
            this.txtBatchNumber.DatabaseKey = "FormManageFilmProcessor.DisplayField";
            this.txtBatchNumber.Location = new System.Drawing.Point(675, 378);
            this.txtBatchNumber.Name = "txtBatchNumber";
            this.txtBatchNumber.Size = new System.Drawing.Size(173, 29);
            this.txtBatchNumber.TabIndex = 204;
            // 
            // lblBatchNumber
            // 
            this.lblBatchNumber.DatabaseKey = "FormCalibrateFilmProcessor.BatchNumber";
            this.lblBatchNumber.Font = new System.Drawing.Font("Arial", 10F);
            this.lblBatchNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.lblBatchNumber.ForeColor = System.Drawing.Color.Black;
            this.lblBatchNumber.IdentifierForControl = null;
            this.lblBatchNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBatchNumber.Location = new System.Drawing.Point(678, 350);
            this.lblBatchNumber.Name = "lblBatchNumber";
            this.lblBatchNumber.Size = new System.Drawing.Size(173, 29);
            this.lblBatchNumber.StaticContentControl = true;
            this.lblBatchNumber.TabIndex = 205;
            this.lblBatchNumber.Text = "label";
            this.lblBatchNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBatchNumber.TextAlignLocked = false;
            this.lblBatchNumber.TextColorKey = null;
            this.lblBatchNumber.TextDatabaseKey = "FormCalibrateFilmProcessor.BatchNumber";
            this.lblBatchNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.lblBatchNumber.TextMargin = 0;
            this.lblBatchNumber.TextOpacity = ((byte)(255));
            this.lblBatchNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblBatchNumber.TextUseParentText = true;
            this.lblBatchNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCancelScan
            // 
            this.lblCancelScan.DatabaseKey = "FormCalibrateFilmProcessor.btnCancelScan";
            this.lblCancelScan.Font = new System.Drawing.Font("Arial", 10F);
            this.lblCancelScan.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblCancelScan.ForeColor = System.Drawing.Color.Black;
            this.lblCancelScan.IdentifierForControl = null;
            this.lblCancelScan.Location = new System.Drawing.Point(793, 462);
            this.lblCancelScan.Name = "lblCancelScan";
            this.lblCancelScan.Size = new System.Drawing.Size(110, 54);
            this.lblCancelScan.StaticContentControl = true;
            this.lblCancelScan.TabIndex = 207;
            this.lblCancelScan.Text = "Cancel Scan";
            this.lblCancelScan.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCancelScan.TextAlignLocked = false;
            this.lblCancelScan.TextColorKey = null;
            this.lblCancelScan.TextDatabaseKey = "FormCalibrateFilmProcessor.btnCancelScan";
            this.lblCancelScan.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblCancelScan.TextMargin = 0;
            this.lblCancelScan.TextOpacity = ((byte)(255));
            this.lblCancelScan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCancelScan.TextUseParentText = true;
            this.lblCancelScan.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCancelScan
            // 
            this.btnCancelScan.DatabaseKey = "FormCalibrateFilmProcessor.btnCancelScan";
            this.btnCancelScan.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnCancelScan.Hilighted = false;
            this.btnCancelScan.IdentifierForControl = null;
            this.btnCancelScan.Location = new System.Drawing.Point(820, 398);
            this.btnCancelScan.Name = "btnCancelScan";
            this.btnCancelScan.Size = new System.Drawing.Size(56, 56);
            this.btnCancelScan.StaticContentControl = true;
            this.btnCancelScan.TabIndex = 206;
            this.btnCancelScan.Text = null;
            this.btnCancelScan.TextAlignLocked = false;
            this.btnCancelScan.TextColorKey = null;
            this.btnCancelScan.TextDatabaseKey = null;
            this.btnCancelScan.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnCancelScan.TextMargin = 0;
            this.btnCancelScan.TextOpacity = ((byte)(255));
            this.btnCancelScan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancelScan.TextUseParentText = false;
            this.btnCancelScan.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancelScan.Click += new System.EventHandler(this.btnCancelScan_Click);
            // 
            // lblRetry
            // 
            this.lblRetry.DatabaseKey = "FormCalibrateFilmProcessor.btnStartScan";
            this.lblRetry.Font = new System.Drawing.Font("Arial", 10F);
            this.lblRetry.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblRetry.ForeColor = System.Drawing.Color.Black;
            this.lblRetry.IdentifierForControl = null;
            this.lblRetry.Location = new System.Drawing.Point(793, 572);
            this.lblRetry.Name = "lblRetry";
            this.lblRetry.Size = new System.Drawing.Size(110, 54);
            this.lblRetry.StaticContentControl = true;
            this.lblRetry.TabIndex = 209;
            this.lblRetry.Text = "Retry";
            this.lblRetry.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRetry.TextAlignLocked = false;
            this.lblRetry.TextColorKey = null;
            this.lblRetry.TextDatabaseKey = "FormCalibrateFilmProcessor.btnStartScan";
            this.lblRetry.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblRetry.TextMargin = 0;
            this.lblRetry.TextOpacity = ((byte)(255));
            this.lblRetry.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRetry.TextUseParentText = true;
            this.lblRetry.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnRetry
            // 
            this.btnRetry.DatabaseKey = "FormCalibrateFilmProcessor.btnStartScan";
            this.btnRetry.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnRetry.Hilighted = false;
            this.btnRetry.IdentifierForControl = null;
            this.btnRetry.Location = new System.Drawing.Point(820, 513);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(56, 56);
            this.btnRetry.StaticContentControl = true;
            this.btnRetry.TabIndex = 208;
            this.btnRetry.Text = null;
            this.btnRetry.TextAlignLocked = false;
            this.btnRetry.TextColorKey = null;
            this.btnRetry.TextDatabaseKey = "";
            this.btnRetry.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnRetry.TextMargin = 0;
            this.btnRetry.TextOpacity = ((byte)(255));
            this.btnRetry.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRetry.TextUseParentText = false;
            this.btnRetry.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // flashViewer
            // 
            this.flashViewer.Enabled = true;
            this.flashViewer.Location = new System.Drawing.Point(28, 67);
            this.flashViewer.Name = "flashViewer";
            this.flashViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flashViewer.OcxState")));
            this.flashViewer.Size = new System.Drawing.Size(611, 608);
            this.flashViewer.TabIndex = 210;
            // 
            // staticPictureBox
            // 
            this.staticPictureBox.DatabaseKey = "FormCalibrateFilmProcessor.ReferenceNumberStill";
            this.staticPictureBox.Location = new System.Drawing.Point(28, 67);
            this.staticPictureBox.Name = "staticPictureBox";
            this.staticPictureBox.Size = new System.Drawing.Size(611, 608);
            this.staticPictureBox.TabIndex = 211;
            // 
            // editBatchNumber
            // 
            this.editBatchNumber.BackColor = System.Drawing.Color.Black;
            this.editBatchNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editBatchNumber.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editBatchNumber.ForeColor = System.Drawing.Color.White;
            this.editBatchNumber.Location = new System.Drawing.Point(683, 382);
            this.editBatchNumber.MaxLength = 6;
            this.editBatchNumber.Name = "editBatchNumber";
            this.editBatchNumber.Size = new System.Drawing.Size(153, 22);
            this.editBatchNumber.TabIndex = 227;
            this.editBatchNumber.TextChanged += new System.EventHandler(this.editBatchNumber_TextChanged);
            // 
            // lblReverseFilm
            // 
            this.lblReverseFilm.DatabaseKey = "FormCalibrateFilmProcessor.btnReverseFilm";
            this.lblReverseFilm.Font = new System.Drawing.Font("Arial", 10F);
            this.lblReverseFilm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblReverseFilm.ForeColor = System.Drawing.Color.Black;
            this.lblReverseFilm.IdentifierForControl = null;
            this.lblReverseFilm.Location = new System.Drawing.Point(685, 467);
            this.lblReverseFilm.Name = "lblReverseFilm";
            this.lblReverseFilm.Size = new System.Drawing.Size(96, 49);
            this.lblReverseFilm.StaticContentControl = true;
            this.lblReverseFilm.TabIndex = 231;
            this.lblReverseFilm.Text = "Reverse Film";
            this.lblReverseFilm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblReverseFilm.TextAlignLocked = false;
            this.lblReverseFilm.TextColorKey = null;
            this.lblReverseFilm.TextDatabaseKey = "FormCalibrateFilmProcessor.btnReverseFilm";
            this.lblReverseFilm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblReverseFilm.TextMargin = 0;
            this.lblReverseFilm.TextOpacity = ((byte)(255));
            this.lblReverseFilm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblReverseFilm.TextUseParentText = true;
            this.lblReverseFilm.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblAdvanceFilm
            // 
            this.lblAdvanceFilm.DatabaseKey = "FormCalibrateFilmProcessor.btnAdvanceFilm";
            this.lblAdvanceFilm.Font = new System.Drawing.Font("Arial", 10F);
            this.lblAdvanceFilm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblAdvanceFilm.ForeColor = System.Drawing.Color.Black;
            this.lblAdvanceFilm.IdentifierForControl = null;
            this.lblAdvanceFilm.Location = new System.Drawing.Point(909, 467);
            this.lblAdvanceFilm.Name = "lblAdvanceFilm";
            this.lblAdvanceFilm.Size = new System.Drawing.Size(96, 49);
            this.lblAdvanceFilm.StaticContentControl = true;
            this.lblAdvanceFilm.TabIndex = 230;
            this.lblAdvanceFilm.Text = "Advance Film ";
            this.lblAdvanceFilm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAdvanceFilm.TextAlignLocked = false;
            this.lblAdvanceFilm.TextColorKey = null;
            this.lblAdvanceFilm.TextDatabaseKey = "FormCalibrateFilmProcessor.btnAdvanceFilm";
            this.lblAdvanceFilm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblAdvanceFilm.TextMargin = 0;
            this.lblAdvanceFilm.TextOpacity = ((byte)(255));
            this.lblAdvanceFilm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblAdvanceFilm.TextUseParentText = true;
            this.lblAdvanceFilm.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnAdvanceFilm
            // 
            this.btnAdvanceFilm.DatabaseKey = "FormCalibrateFilmProcessor.btnRight";
            this.btnAdvanceFilm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnAdvanceFilm.Hilighted = false;
            this.btnAdvanceFilm.IdentifierForControl = null;
            this.btnAdvanceFilm.Location = new System.Drawing.Point(929, 394);
            this.btnAdvanceFilm.Name = "btnAdvanceFilm";
            this.btnAdvanceFilm.Size = new System.Drawing.Size(42, 64);
            this.btnAdvanceFilm.StaticContentControl = true;
            this.btnAdvanceFilm.TabIndex = 229;
            this.btnAdvanceFilm.Text = null;
            this.btnAdvanceFilm.TextAlignLocked = false;
            this.btnAdvanceFilm.TextColorKey = null;
            this.btnAdvanceFilm.TextDatabaseKey = null;
            this.btnAdvanceFilm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnAdvanceFilm.TextMargin = 0;
            this.btnAdvanceFilm.TextOpacity = ((byte)(255));
            this.btnAdvanceFilm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnAdvanceFilm.TextUseParentText = false;
            this.btnAdvanceFilm.Trimming = System.Drawing.StringTrimming.Word;
            this.btnAdvanceFilm.Click += new System.EventHandler(this.btnAdvanceFilm_Click);
            // 
            // btnReverseFilm
            // 
            this.btnReverseFilm.DatabaseKey = "FormCalibrateFilmProcessor.btnLeft";
            this.btnReverseFilm.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnReverseFilm.Hilighted = false;
            this.btnReverseFilm.IdentifierForControl = null;
            this.btnReverseFilm.Location = new System.Drawing.Point(719, 394);
            this.btnReverseFilm.Name = "btnReverseFilm";
            this.btnReverseFilm.Size = new System.Drawing.Size(42, 64);
            this.btnReverseFilm.StaticContentControl = true;
            this.btnReverseFilm.TabIndex = 228;
            this.btnReverseFilm.Text = null;
            this.btnReverseFilm.TextAlignLocked = false;
            this.btnReverseFilm.TextColorKey = null;
            this.btnReverseFilm.TextDatabaseKey = null;
            this.btnReverseFilm.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnReverseFilm.TextMargin = 0;
            this.btnReverseFilm.TextOpacity = ((byte)(255));
            this.btnReverseFilm.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnReverseFilm.TextUseParentText = false;
            this.btnReverseFilm.Trimming = System.Drawing.StringTrimming.Word;
            this.btnReverseFilm.Click += new System.EventHandler(this.btnReverseFilm_Click);
            // 
            // lblRescan
            // 
            this.lblRescan.DatabaseKey = "FormCalibrateFilmProcessor.btnRescan";
            this.lblRescan.Font = new System.Drawing.Font("Arial", 10F);
            this.lblRescan.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblRescan.ForeColor = System.Drawing.Color.Black;
            this.lblRescan.IdentifierForControl = null;
            this.lblRescan.Location = new System.Drawing.Point(876, 426);
            this.lblRescan.Name = "lblRescan";
            this.lblRescan.Size = new System.Drawing.Size(110, 54);
            this.lblRescan.StaticContentControl = true;
            this.lblRescan.TabIndex = 233;
            this.lblRescan.Text = "Cancel Scan";
            this.lblRescan.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRescan.TextAlignLocked = false;
            this.lblRescan.TextColorKey = null;
            this.lblRescan.TextDatabaseKey = "FormCalibrateFilmProcessor.btnRescan";
            this.lblRescan.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lblRescan.TextMargin = 0;
            this.lblRescan.TextOpacity = ((byte)(255));
            this.lblRescan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRescan.TextUseParentText = true;
            this.lblRescan.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnRescan
            // 
            this.btnRescan.Checked = false;
            this.btnRescan.DatabaseKey = "CommonAdminForm.Checkbox";
            this.btnRescan.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnRescan.Hilighted = false;
            this.btnRescan.IdentifierForControl = null;
            this.btnRescan.Location = new System.Drawing.Point(912, 374);
            this.btnRescan.Name = "btnRescan";
            this.btnRescan.Size = new System.Drawing.Size(43, 43);
            this.btnRescan.StaticContentControl = true;
            this.btnRescan.TabIndex = 234;
            this.btnRescan.Text = "btnEnable";
            this.btnRescan.TextAlignLocked = false;
            this.btnRescan.TextColorKey = null;
            this.btnRescan.TextDatabaseKey = null;
            this.btnRescan.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageButton;
            this.btnRescan.TextMargin = 0;
            this.btnRescan.TextOpacity = ((byte)(255));
            this.btnRescan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRescan.TextUseParentText = false;
            this.btnRescan.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRescan.Click += new System.EventHandler(this.btnRescan_Click);
            // 
            // lblKNumber
            // 
            this.lblKNumber.DatabaseKey = "RetailerStoreInfo.lblKNumber";
            this.lblKNumber.Font = new System.Drawing.Font("Arial", 10F);
            this.lblKNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.lblKNumber.ForeColor = System.Drawing.Color.Black;
            this.lblKNumber.IdentifierForControl = null;
            this.lblKNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblKNumber.Location = new System.Drawing.Point(670, 487);
            this.lblKNumber.Name = "lblKNumber";
            this.lblKNumber.Size = new System.Drawing.Size(132, 29);
            this.lblKNumber.StaticContentControl = true;
            this.lblKNumber.TabIndex = 235;
            this.lblKNumber.Text = "label";
            this.lblKNumber.TextAlignLocked = false;
            this.lblKNumber.TextColorKey = null;
            this.lblKNumber.TextDatabaseKey = "RetailerStoreInfo.lblKNumber";
            this.lblKNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.lblKNumber.TextMargin = 0;
            this.lblKNumber.TextOpacity = ((byte)(255));
            this.lblKNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblKNumber.TextUseParentText = true;
            this.lblKNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCountryCode
            // 
            this.lblCountryCode.DatabaseKey = "RetailerStoreInfo.lblCountrycode";
            this.lblCountryCode.Font = new System.Drawing.Font("Arial", 10F);
            this.lblCountryCode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.lblCountryCode.ForeColor = System.Drawing.Color.Black;
            this.lblCountryCode.IdentifierForControl = null;
            this.lblCountryCode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCountryCode.Location = new System.Drawing.Point(670, 527);
            this.lblCountryCode.Name = "lblCountryCode";
            this.lblCountryCode.Size = new System.Drawing.Size(132, 29);
            this.lblCountryCode.StaticContentControl = true;
            this.lblCountryCode.TabIndex = 236;
            this.lblCountryCode.Text = "label";
            this.lblCountryCode.TextAlignLocked = false;
            this.lblCountryCode.TextColorKey = null;
            this.lblCountryCode.TextDatabaseKey = "RetailerStoreInfo.lblCountrycode";
            this.lblCountryCode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.lblCountryCode.TextMargin = 0;
            this.lblCountryCode.TextOpacity = ((byte)(255));
            this.lblCountryCode.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCountryCode.TextUseParentText = true;
            this.lblCountryCode.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtKNumber
            // 
            this.txtKNumber.DatabaseKey = "";
            this.txtKNumber.Font = new System.Drawing.Font("Arial", 10F);
            this.txtKNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtKNumber.ForeColor = System.Drawing.Color.Black;
            this.txtKNumber.IdentifierForControl = null;
            this.txtKNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtKNumber.Location = new System.Drawing.Point(808, 487);
            this.txtKNumber.Name = "txtKNumber";
            this.txtKNumber.Size = new System.Drawing.Size(173, 29);
            this.txtKNumber.StaticContentControl = true;
            this.txtKNumber.TabIndex = 237;
            this.txtKNumber.Text = "label";
            this.txtKNumber.TextAlignLocked = false;
            this.txtKNumber.TextColorKey = null;
            this.txtKNumber.TextDatabaseKey = "";
            this.txtKNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtKNumber.TextMargin = 0;
            this.txtKNumber.TextOpacity = ((byte)(255));
            this.txtKNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtKNumber.TextUseParentText = true;
            this.txtKNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtCountryCode
            // 
            this.txtCountryCode.DatabaseKey = "";
            this.txtCountryCode.Font = new System.Drawing.Font("Arial", 10F);
            this.txtCountryCode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtCountryCode.ForeColor = System.Drawing.Color.Black;
            this.txtCountryCode.IdentifierForControl = null;
            this.txtCountryCode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCountryCode.Location = new System.Drawing.Point(808, 527);
            this.txtCountryCode.Name = "txtCountryCode";
            this.txtCountryCode.Size = new System.Drawing.Size(173, 29);
            this.txtCountryCode.StaticContentControl = true;
            this.txtCountryCode.TabIndex = 238;
            this.txtCountryCode.Text = "label";
            this.txtCountryCode.TextAlignLocked = false;
            this.txtCountryCode.TextColorKey = null;
            this.txtCountryCode.TextDatabaseKey = "";
            this.txtCountryCode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.txtCountryCode.TextMargin = 0;
            this.txtCountryCode.TextOpacity = ((byte)(255));
            this.txtCountryCode.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtCountryCode.TextUseParentText = true;
            this.txtCountryCode.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormCalibrateFilmProcessor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.txtCountryCode);
            this.Controls.Add(this.txtKNumber);
            this.Controls.Add(this.lblCountryCode);
            this.Controls.Add(this.lblKNumber);
            this.Controls.Add(this.btnRescan);
            this.Controls.Add(this.lblRescan);
            this.Controls.Add(this.lblReverseFilm);
            this.Controls.Add(this.lblAdvanceFilm);
            this.Controls.Add(this.btnAdvanceFilm);
            this.Controls.Add(this.btnReverseFilm);
            this.Controls.Add(this.editBatchNumber);
            this.Controls.Add(this.staticPictureBox);
            this.Controls.Add(this.flashViewer);
            this.Controls.Add(this.lblRetry);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.lblCancelScan);
            this.Controls.Add(this.btnCancelScan);
            this.Controls.Add(this.lblBatchNumber);
            this.Controls.Add(this.txtBatchNumber);
            this.Controls.Add(this.txtInstructionTitle);
            this.Controls.Add(this.txtInstructions);
            this.Controls.Add(this.InstructionBox);
            this.Controls.Add(this.sidePanel);
            this.Name = "FormCalibrateFilmProcessor";
            this.Text = "FormCalibrateFilmProcessor";
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.sidePanel, 0);
            this.Controls.SetChildIndex(this.InstructionBox, 0);
            this.Controls.SetChildIndex(this.txtInstructions, 0);
            this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
            this.Controls.SetChildIndex(this.txtBatchNumber, 0);
            this.Controls.SetChildIndex(this.lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.btnCancelScan, 0);
            this.Controls.SetChildIndex(this.lblCancelScan, 0);
            this.Controls.SetChildIndex(this.btnRetry, 0);
            this.Controls.SetChildIndex(this.lblRetry, 0);
            this.Controls.SetChildIndex(this.flashViewer, 0);
            this.Controls.SetChildIndex(this.staticPictureBox, 0);
            this.Controls.SetChildIndex(this.editBatchNumber, 0);
            this.Controls.SetChildIndex(this.btnReverseFilm, 0);
            this.Controls.SetChildIndex(this.btnAdvanceFilm, 0);
            this.Controls.SetChildIndex(this.lblAdvanceFilm, 0);
            this.Controls.SetChildIndex(this.lblReverseFilm, 0);
            this.Controls.SetChildIndex(this.lblRescan, 0);
            this.Controls.SetChildIndex(this.btnRescan, 0);
            this.Controls.SetChildIndex(this.lblKNumber, 0);
            this.Controls.SetChildIndex(this.lblCountryCode, 0);
            this.Controls.SetChildIndex(this.txtKNumber, 0);
            this.Controls.SetChildIndex(this.txtCountryCode, 0);
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// Subscribes before calling EnteringForm, so events the controller raises during
		/// EnteringForm already reach the form. RefreshView sits outside the try, so the screen is
		/// redrawn even when setup throws.
		/// </summary>
		public void KioskViewActivated()
		{
			try
			{
				this.MyController.StateChanged += new DensoscanEventHandler(MyController_StateChanged);
				this.MyController.OnError += new DensoscanErrorEventHandler(MyController_OnError);
				this.MyController.DensoStatusChanged += new DensoscanStatusEventhandler(MyController_OnDensoStatus);
				this.MyController.EnteringForm();
				btnRescan.Checked = false;

				// These two config values are shown only in the NEEDBATCHNUMBER state.
				txtKNumber.Text = Velneto.RetailPlatform.Config.Cfg.GetString("RetailerSettingsValues\\Kiosk\\", "Knumber");
				txtCountryCode.Text = Velneto.RetailPlatform.Config.Cfg.GetString("RetailerSettingsValues\\RetailerInfo\\", "CountryCode");
			}
			catch (System.Exception ex)
			{
				_log.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
			}
			RefreshView();
		}

		/// <summary>
		/// Removing with new delegate instances works because delegates compare by target and
		/// method; each activation needs a matching removal so every event runs its handler only
		/// once.
		/// </summary>
		public void KioskViewRemoved()
		{
			this.MyController.StateChanged -= new DensoscanEventHandler(MyController_StateChanged);
			this.MyController.OnError -= new DensoscanErrorEventHandler(MyController_OnError);
			this.MyController.DensoStatusChanged -= new DensoscanStatusEventhandler(MyController_OnDensoStatus);
		}
		#endregion
		#endregion

		#region UI Events
		/// <summary>
		/// Plays two roles. In NEEDBATCHNUMBER it accepts the batch number, and an empty number,
		/// e.g. "", does nothing. In any other state it acts as Done and calls CancelButtonClicked.
		/// </summary>
		protected override void btnSave_Click(object sender, System.EventArgs e)
		{
			if (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER)
			{
				if (MyController.BatchNumber.Length > 0)
				{
					MyController.AcceptBatchNumber();
					RefreshView();
				}
			}
			else
			{
				MyController.CancelButtonClicked();
			}
		}

		/// <summary>
		/// The Cancel button is visible only in NEEDBATCHNUMBER.
		/// </summary>
		protected override void btnCancel_Click(object sender, System.EventArgs e)
		{
			MyController.CancelButtonClicked();
		}

		private void btnCancelScan_Click(object sender, System.EventArgs e)
		{
			MyController.CancelScanButtonClicked();
		}

		/// <summary>
		/// Copies the toggle state after the click has flipped it.
		/// </summary>
		private void btnRescan_Click(object sender, System.EventArgs e)
		{
			MyController.RescanReference = btnRescan.Checked;
		}

		private void btnRetry_Click(object sender, System.EventArgs e)
		{
			MyController.RetryButtonClicked();
		}

		private void btnReverseFilm_Click(object sender, System.EventArgs e)
		{
			MyController.ReverseFilmClicked();
		}
		private void btnAdvanceFilm_Click(object sender, System.EventArgs e)
		{
			MyController.AdvanceFilmClicked();
		}

		/// <summary>
		/// Every edit goes to the controller and triggers a full redraw, which also re-enables or
		/// disables the rescan toggle.
		/// </summary>
		private void editBatchNumber_TextChanged(object sender, System.EventArgs e)
		{
			MyController.BatchNumber = editBatchNumber.Text;
			RefreshView();
		}
		#endregion
		#region IController communication

		/// <summary>
		/// Off the UI thread, the call is queued to the UI thread and returns at once; the queued
		/// call then finds InvokeRequired false and refreshes.
		/// </summary>
		private void MyController_StateChanged()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new DensoscanEventHandler(MyController_StateChanged));
				return;
			}

			RefreshView();
		}

		private void MyController_OnError(String strError)
		{
			if (this.InvokeRequired)
			{
				// The error text is passed along but not shown; the form only redraws from
				// controller state.
				this.BeginInvoke(new DensoscanErrorEventHandler(MyController_OnError), new object[] { strError });
				return;
			}

			RefreshView();
		}
		
		private void MyController_OnDensoStatus(DensoscanState state, DensoscanStatus status, DensoscanStateDetail detail)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new DensoscanStatusEventhandler(MyController_OnDensoStatus), new object[] {state, status, detail});
				return;
			}

			// The form does not refresh here; only the controller's own events cause later
			// redraws.
			MyController.Densoscan_Event_Call(state, status, detail);
		}

		/// <summary>
		/// A hard cast, so a base Controller that is not an IController throws InvalidCastException
		/// on first use.
		/// </summary>
		private IController MyController
		{
			get
			{
				return (IController)base.Controller;
			}
		}

		/// <summary>
		/// Recomputes every control from the controller on each call. An exception is logged and
		/// leaves later assignments in the block unapplied for this pass.
		/// </summary>
		private void RefreshView()
		{
			try
			{
				this.lblBatchNumber.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.txtBatchNumber.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.editBatchNumber.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.btnCancel.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.lblCancel.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);

				this.btnCancelScan.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);
				this.lblCancelScan.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);
				this.btnRetry.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);
				this.lblRetry.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);
				this.btnRescan.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.lblRescan.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.btnReverseFilm.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);
				this.lblReverseFilm.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);
				this.btnAdvanceFilm.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);
				this.lblAdvanceFilm.Visible = (MyController.CurrentFormState == FormState.MANAGESCANNER);

				this.txtKNumber.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.lblKNumber.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.txtCountryCode.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);
				this.lblCountryCode.Visible = (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER);

				// Visible in both NEEDBATCHNUMBER and MANAGESCANNER.
				this.btnSave.Visible = (MyController.CurrentFormState != FormState.PROCESSING);
				this.lblSave.Visible = (MyController.CurrentFormState != FormState.PROCESSING);

				this.txtInstructions.TextDatabaseKey = MyController.InstructionTextKey;
				this.txtInstructionTitle.TextDatabaseKey = MyController.InstructionTitleKey;

				// The "Setup.Progress" movie gets a 625x469 viewer; any other movie gets 611x608,
				// the same size as staticPictureBox at the same location, so the two overlap
				// exactly.
				string strMovieKey = MyController.MovieKey;
				if (strMovieKey.Length > 0)
				{
					string strMedia = MediaSupport.Instance.GetMultiMedia(strMovieKey);
					if (strMovieKey.Equals("Setup.Progress"))
					{
						flashViewer.Size = new System.Drawing.Size(625, 469);
					}
					else
					{
						flashViewer.Size = new System.Drawing.Size(611, 608);
					}
					this.flashViewer.Visible = true;
					this.flashViewer.Movie = strMedia;
					this.flashViewer.ScaleMode = 2;
					this.flashViewer.Play();
					this.staticPictureBox.Visible = false;
				}
				else
				{
					// Clearing the movie before Stop keeps a hidden viewer from holding the last
					// movie.
					this.flashViewer.Movie = "";
					this.flashViewer.Stop();
					this.flashViewer.Visible = false;
					this.staticPictureBox.Visible = MyController.ShowStaticPicture;
				}

				// btnSave is relabelled by state: next-step keys while a batch number is needed,
				// done keys otherwise; only the enable flags for the visible controls are updated
				// in each branch.
				if (MyController.CurrentFormState == FormState.NEEDBATCHNUMBER)
				{
					this.editBatchNumber.Text = MyController.BatchNumber;
					this.editBatchNumber.Enabled = MyController.EnableBatchNumber;
					btnSave.DatabaseKey = "CommonForm.btnDone";
					lblSave.DatabaseKey = "FormCalibrateFilmProcessor.btnNext";
					this.btnSave.Enabled = MyController.EnableDone;

					// The rescan toggle follows the box text: "" disables it, "123" enables it.
					btnRescan.Enabled = (editBatchNumber.Text.Length > 0);
				}
				else
				{
					btnSave.DatabaseKey = "CommonForm.btnSave";
					lblSave.DatabaseKey = "Common.Done";
					this.btnSave.Enabled = MyController.EnableDone;
					this.btnCancelScan.Enabled = MyController.EnableCancelScan;
					this.btnAdvanceFilm.Enabled = MyController.EnableManualFilmMove;
					this.btnReverseFilm.Enabled = MyController.EnableManualFilmMove;
					this.btnRetry.Enabled = MyController.EnableRetry;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while updating the UI. {0}", ex.ToString());
			}
		}

		#endregion
	}
}
