/*
 * A kiosk form that lets the user step the red, green and blue levels of an image up or down one
 * unit at a time, with two preview viewers side by side. Every value, limit and preview bitmap
 * comes from the controller returned by MyController. When no controller is attached in debug
 * mode, DummyController supplies fixed values instead. Activation calls BeginEditing, renders the
 * first viewer, syncs the value labels and arrow states through SetupButtons, then renders the
 * second viewer. Each click changes one channel on the controller and re-renders only the after
 * viewer, and the done action commits through EndEditing(true).
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using System.Globalization;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormEditColorXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
	    private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		/// <summary>
		/// Created lazily on the first MyController read that finds no controller in debug mode,
		/// then reused for the rest of the form's life.
		/// </summary>
		private DummyController _dummy;
		/// <summary>
		/// True only while SetViewerImage is producing a preview. Every click handler and
		/// SetViewerImage itself return at once while it is set, so input that arrives during a
		/// render is dropped, not queued.
		/// </summary>
		private bool _rendering;

		private IMediaSupport _mm = MediaSupport.Instance;
		
		private ImaViewer beforeViewer;
		private ImaViewer afterViewer;
		
		private ImageButton moreRed;
		private ImageButton lessRed;
		private ImageButton moreGreen;
		private ImageButton lessGreen;
		private ImageButton moreBlue;
		private ImageButton lessBlue;
		private ImageButtonWithLabel resetButton;
		
		private TransparentLabel beforeLabel;
		private TransparentLabel afterLabel;
		private TransparentLabel blueLabel;
		private TransparentLabel greenLabel;
		private TransparentLabel redLabel;
		private TextField redValueLabel;
		private TextField greenValueLabel;
		private TextField blueValueLabel;
		
		private ImageBox originalBackground;
		private ImageBox editedBackground;

		// Required designer variable.
		private System.ComponentModel.Container components = null;

		public FormEditColorXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditColorXL");

		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.moreBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lessBlue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lessRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.moreRed = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.moreGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lessGreen = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.blueLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.greenLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.redLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.redValueLabel = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.greenValueLabel = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.blueValueLabel = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// beforeViewer
			// 
			this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.beforeViewer.ForeColor = System.Drawing.Color.White;
			this.beforeViewer.Location = new System.Drawing.Point(89, 122);
			this.beforeViewer.Name = "beforeViewer";
			this.beforeViewer.Size = new System.Drawing.Size(606, 606);
			this.beforeViewer.TabIndex = 5;
			// 
			// afterViewer
			// 
			this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
			this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.afterViewer.ForeColor = System.Drawing.Color.White;
			this.afterViewer.Location = new System.Drawing.Point(786, 122);
			this.afterViewer.Name = "afterViewer";
			this.afterViewer.Size = new System.Drawing.Size(606, 606);
			this.afterViewer.TabIndex = 6;
			// 
			// moreBlue
			// 
			this.moreBlue.DatabaseKey = "Common.SmallArrowUp";
			this.moreBlue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.moreBlue.Hilighted = false;
			this.moreBlue.IdentifierForControl = null;
			this.moreBlue.Location = new System.Drawing.Point(1139, 823);
			this.moreBlue.Name = "moreBlue";
			this.moreBlue.SecureLogging = false;
			this.moreBlue.Size = new System.Drawing.Size(55, 46);
			this.moreBlue.StaticContentControl = true;
			this.moreBlue.TabIndex = 7;
			this.moreBlue.Text = null;
			this.moreBlue.TextAlignLocked = false;
			this.moreBlue.TextColorKey = null;
			this.moreBlue.TextDatabaseKey = null;
			this.moreBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.moreBlue.TextMargin = 0;
			this.moreBlue.TextOpacity = 255;
			this.moreBlue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreBlue.TextUseParentText = false;
			this.moreBlue.Trimming = System.Drawing.StringTrimming.Word;
			this.moreBlue.Click += new System.EventHandler(this.moreBlue_Click);
			// 
			// lessBlue
			// 
			this.lessBlue.DatabaseKey = "Common.SmallArrowDown";
			this.lessBlue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.lessBlue.Hilighted = false;
			this.lessBlue.IdentifierForControl = null;
			this.lessBlue.Location = new System.Drawing.Point(1139, 897);
			this.lessBlue.Name = "lessBlue";
			this.lessBlue.SecureLogging = false;
			this.lessBlue.Size = new System.Drawing.Size(55, 46);
			this.lessBlue.StaticContentControl = true;
			this.lessBlue.TabIndex = 8;
			this.lessBlue.Text = null;
			this.lessBlue.TextAlignLocked = false;
			this.lessBlue.TextColorKey = null;
			this.lessBlue.TextDatabaseKey = null;
			this.lessBlue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.lessBlue.TextMargin = 0;
			this.lessBlue.TextOpacity = 255;
			this.lessBlue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lessBlue.TextUseParentText = false;
			this.lessBlue.Trimming = System.Drawing.StringTrimming.Word;
			this.lessBlue.Click += new System.EventHandler(this.lessBlue_Click);
			// 
			// lessRed
			// 
			this.lessRed.DatabaseKey = "Common.SmallArrowDown";
			this.lessRed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.lessRed.Hilighted = false;
			this.lessRed.IdentifierForControl = null;
			this.lessRed.Location = new System.Drawing.Point(807, 897);
			this.lessRed.Name = "lessRed";
			this.lessRed.SecureLogging = false;
			this.lessRed.Size = new System.Drawing.Size(55, 46);
			this.lessRed.StaticContentControl = true;
			this.lessRed.TabIndex = 9;
			this.lessRed.Text = null;
			this.lessRed.TextAlignLocked = false;
			this.lessRed.TextColorKey = null;
			this.lessRed.TextDatabaseKey = null;
			this.lessRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.lessRed.TextMargin = 0;
			this.lessRed.TextOpacity = 255;
			this.lessRed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lessRed.TextUseParentText = false;
			this.lessRed.Trimming = System.Drawing.StringTrimming.Word;
			this.lessRed.Click += new System.EventHandler(this.lessRed_Click);
			// 
			// moreRed
			// 
			this.moreRed.DatabaseKey = "Common.SmallArrowUp";
			this.moreRed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.moreRed.Hilighted = false;
			this.moreRed.IdentifierForControl = null;
			this.moreRed.Location = new System.Drawing.Point(807, 823);
			this.moreRed.Name = "moreRed";
			this.moreRed.SecureLogging = false;
			this.moreRed.Size = new System.Drawing.Size(55, 46);
			this.moreRed.StaticContentControl = true;
			this.moreRed.TabIndex = 10;
			this.moreRed.Text = null;
			this.moreRed.TextAlignLocked = false;
			this.moreRed.TextColorKey = null;
			this.moreRed.TextDatabaseKey = null;
			this.moreRed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.moreRed.TextMargin = 0;
			this.moreRed.TextOpacity = 255;
			this.moreRed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreRed.TextUseParentText = false;
			this.moreRed.Trimming = System.Drawing.StringTrimming.Word;
			this.moreRed.Click += new System.EventHandler(this.moreRed_Click);
			// 
			// moreGreen
			// 
			this.moreGreen.DatabaseKey = "Common.SmallArrowUp";
			this.moreGreen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.moreGreen.Hilighted = false;
			this.moreGreen.IdentifierForControl = null;
			this.moreGreen.Location = new System.Drawing.Point(972, 823);
			this.moreGreen.Name = "moreGreen";
			this.moreGreen.SecureLogging = false;
			this.moreGreen.Size = new System.Drawing.Size(55, 46);
			this.moreGreen.StaticContentControl = true;
			this.moreGreen.TabIndex = 11;
			this.moreGreen.Text = null;
			this.moreGreen.TextAlignLocked = false;
			this.moreGreen.TextColorKey = null;
			this.moreGreen.TextDatabaseKey = null;
			this.moreGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.moreGreen.TextMargin = 0;
			this.moreGreen.TextOpacity = 255;
			this.moreGreen.TextTrimming = System.Drawing.StringTrimming.Word;
			this.moreGreen.TextUseParentText = false;
			this.moreGreen.Trimming = System.Drawing.StringTrimming.Word;
			this.moreGreen.Click += new System.EventHandler(this.moreGreen_Click);
			// 
			// lessGreen
			// 
			this.lessGreen.DatabaseKey = "Common.SmallArrowDown";
			this.lessGreen.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.lessGreen.Hilighted = false;
			this.lessGreen.IdentifierForControl = null;
			this.lessGreen.Location = new System.Drawing.Point(972, 897);
			this.lessGreen.Name = "lessGreen";
			this.lessGreen.SecureLogging = false;
			this.lessGreen.Size = new System.Drawing.Size(55, 46);
			this.lessGreen.StaticContentControl = true;
			this.lessGreen.TabIndex = 12;
			this.lessGreen.Text = null;
			this.lessGreen.TextAlignLocked = false;
			this.lessGreen.TextColorKey = null;
			this.lessGreen.TextDatabaseKey = null;
			this.lessGreen.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
			this.lessGreen.TextMargin = 0;
			this.lessGreen.TextOpacity = 255;
			this.lessGreen.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lessGreen.TextUseParentText = false;
			this.lessGreen.Trimming = System.Drawing.StringTrimming.Word;
			this.lessGreen.Click += new System.EventHandler(this.lessGreen_Click);
			// 
			// resetButton
			// 
			this.resetButton.ButtonSize = new System.Drawing.Size(111, 91);
			this.resetButton.Checked = false;
			this.resetButton.DatabaseKey = "Edit.Reset";
			this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
			this.resetButton.Hilighted = false;
			this.resetButton.IdentifierForControl = null;
			this.resetButton.Location = new System.Drawing.Point(1236, 832);
			this.resetButton.Name = "resetButton";
			this.resetButton.SecureLogging = false;
			this.resetButton.Size = new System.Drawing.Size(182, 173);
			this.resetButton.StaticContentControl = true;
			this.resetButton.TabIndex = 13;
			this.resetButton.Tag = "";
			this.resetButton.Text = "reseT";
			this.resetButton.TextAlignLocked = false;
			this.resetButton.TextColorKey = "Dialog.ButtonText";
			this.resetButton.TextDatabaseKey = "Edit.Reset";
			this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
			this.resetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.resetButton.TextMargin = 0;
			this.resetButton.TextOpacity = 255;
			this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.resetButton.TextUseParentText = false;
			this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
			this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
			// 
			// beforeLabel
			// 
			this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
			this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
			this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.beforeLabel.ForeColor = System.Drawing.Color.White;
			this.beforeLabel.IdentifierForControl = null;
			this.beforeLabel.Location = new System.Drawing.Point(115, 767);
			this.beforeLabel.Name = "beforeLabel";
			this.beforeLabel.Size = new System.Drawing.Size(477, 42);
			this.beforeLabel.StaticContentControl = true;
			this.beforeLabel.TabIndex = 17;
			this.beforeLabel.Text = "Original Picture";
			this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.beforeLabel.TextAlignLocked = false;
			this.beforeLabel.TextColorKey = null;
			this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
			this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.beforeLabel.TextMargin = 0;
			this.beforeLabel.TextOpacity = 255;
			this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.beforeLabel.TextUseParentText = true;
			this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// afterLabel
			// 
			this.afterLabel.DatabaseKey = "Edit.EditedPicture";
			this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
			this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.afterLabel.ForeColor = System.Drawing.Color.White;
			this.afterLabel.IdentifierForControl = null;
			this.afterLabel.Location = new System.Drawing.Point(811, 767);
			this.afterLabel.Name = "afterLabel";
			this.afterLabel.Size = new System.Drawing.Size(477, 42);
			this.afterLabel.StaticContentControl = true;
			this.afterLabel.TabIndex = 18;
			this.afterLabel.Text = "Edited Picture";
			this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.afterLabel.TextAlignLocked = false;
			this.afterLabel.TextColorKey = null;
			this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
			this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Heading;
			this.afterLabel.TextMargin = 0;
			this.afterLabel.TextOpacity = 255;
			this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.afterLabel.TextUseParentText = true;
			this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// blueLabel
			// 
			this.blueLabel.DatabaseKey = "Edit.Blue";
			this.blueLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.blueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.blueLabel.ForeColor = System.Drawing.Color.White;
			this.blueLabel.IdentifierForControl = null;
			this.blueLabel.Location = new System.Drawing.Point(1102, 948);
			this.blueLabel.Name = "blueLabel";
			this.blueLabel.Size = new System.Drawing.Size(128, 43);
			this.blueLabel.StaticContentControl = true;
			this.blueLabel.TabIndex = 20;
			this.blueLabel.Text = "Blue";
			this.blueLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.blueLabel.TextAlignLocked = false;
			this.blueLabel.TextColorKey = "Dialog.ButtonText";
			this.blueLabel.TextDatabaseKey = "Edit.Blue";
			this.blueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.blueLabel.TextMargin = 0;
			this.blueLabel.TextOpacity = 255;
			this.blueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.blueLabel.TextUseParentText = true;
			this.blueLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// greenLabel
			// 
			this.greenLabel.DatabaseKey = "Edit.Green";
			this.greenLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.greenLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.greenLabel.ForeColor = System.Drawing.Color.White;
			this.greenLabel.IdentifierForControl = null;
			this.greenLabel.Location = new System.Drawing.Point(935, 948);
			this.greenLabel.Name = "greenLabel";
			this.greenLabel.Size = new System.Drawing.Size(128, 43);
			this.greenLabel.StaticContentControl = true;
			this.greenLabel.TabIndex = 21;
			this.greenLabel.Text = "Green";
			this.greenLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.greenLabel.TextAlignLocked = false;
			this.greenLabel.TextColorKey = "Dialog.ButtonText";
			this.greenLabel.TextDatabaseKey = "Edit.Green";
			this.greenLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.greenLabel.TextMargin = 0;
			this.greenLabel.TextOpacity = 255;
			this.greenLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.greenLabel.TextUseParentText = true;
			this.greenLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// redLabel
			// 
			this.redLabel.DatabaseKey = "Edit.Red";
			this.redLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.redLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.redLabel.ForeColor = System.Drawing.Color.White;
			this.redLabel.IdentifierForControl = null;
			this.redLabel.Location = new System.Drawing.Point(770, 948);
			this.redLabel.Name = "redLabel";
			this.redLabel.Size = new System.Drawing.Size(128, 43);
			this.redLabel.StaticContentControl = true;
			this.redLabel.TabIndex = 22;
			this.redLabel.Text = "Red";
			this.redLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.redLabel.TextAlignLocked = false;
			this.redLabel.TextColorKey = "Dialog.ButtonText";
			this.redLabel.TextDatabaseKey = "Edit.Red";
			this.redLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.redLabel.TextMargin = 0;
			this.redLabel.TextOpacity = 255;
			this.redLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.redLabel.TextUseParentText = true;
			this.redLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// redValueLabel
			// 
			this.redValueLabel.DatabaseKey = "Common.QuantityBackground";
			this.redValueLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.redValueLabel.ForeColor = System.Drawing.Color.White;
			this.redValueLabel.Location = new System.Drawing.Point(809, 869);
			this.redValueLabel.Name = "redValueLabel";
			this.redValueLabel.Size = new System.Drawing.Size(51, 24);
			this.redValueLabel.TabIndex = 23;
			this.redValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.redValueLabel.TextAlignLocked = false;
			this.redValueLabel.TextColorKey = "Common.Color.Blue";
			this.redValueLabel.TextDatabaseKey = null;
			this.redValueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Digit;
			this.redValueLabel.TextMargin = 5;
			this.redValueLabel.TextOpacity = 255;
			this.redValueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.redValueLabel.TextUseParentText = true;
			// 
			// greenValueLabel
			// 
			this.greenValueLabel.DatabaseKey = "Common.QuantityBackground";
			this.greenValueLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.greenValueLabel.ForeColor = System.Drawing.Color.White;
			this.greenValueLabel.Location = new System.Drawing.Point(974, 869);
			this.greenValueLabel.Name = "greenValueLabel";
			this.greenValueLabel.Size = new System.Drawing.Size(51, 24);
			this.greenValueLabel.TabIndex = 24;
			this.greenValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.greenValueLabel.TextAlignLocked = false;
			this.greenValueLabel.TextColorKey = "Common.Color.Blue";
			this.greenValueLabel.TextDatabaseKey = null;
			this.greenValueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Digit;
			this.greenValueLabel.TextMargin = 5;
			this.greenValueLabel.TextOpacity = 255;
			this.greenValueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.greenValueLabel.TextUseParentText = true;
			// 
			// blueValueLabel
			// 
			this.blueValueLabel.DatabaseKey = "Common.QuantityBackground";
			this.blueValueLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.blueValueLabel.ForeColor = System.Drawing.Color.White;
			this.blueValueLabel.Location = new System.Drawing.Point(1141, 869);
			this.blueValueLabel.Name = "blueValueLabel";
			this.blueValueLabel.Size = new System.Drawing.Size(51, 24);
			this.blueValueLabel.TabIndex = 25;
			this.blueValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.blueValueLabel.TextAlignLocked = false;
			this.blueValueLabel.TextColorKey = "Common.Color.Blue";
			this.blueValueLabel.TextDatabaseKey = null;
			this.blueValueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Digit;
			this.blueValueLabel.TextMargin = 5;
			this.blueValueLabel.TextOpacity = 255;
			this.blueValueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.blueValueLabel.TextUseParentText = true;
			// 
			// originalBackground
			// 
			this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
			this.originalBackground.IdentifierForControl = "Edit.OriginalBackground";
			this.originalBackground.Location = new System.Drawing.Point(58, 110);
			this.originalBackground.Name = "originalBackground";
			this.originalBackground.Size = new System.Drawing.Size(668, 949);
			this.originalBackground.StaticContentControl = false;
			this.originalBackground.TabIndex = 30;
			// 
			// editedBackground
			// 
			this.editedBackground.DatabaseKey = "Edit.EditedBackground";
			this.editedBackground.IdentifierForControl = "Edit.EditedBackground";
			this.editedBackground.Location = new System.Drawing.Point(754, 110);
			this.editedBackground.Name = "editedBackground";
			this.editedBackground.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.editedBackground.Size = new System.Drawing.Size(668, 949);
			this.editedBackground.StaticContentControl = false;
			this.editedBackground.TabIndex = 31;
			// 
			// FormEditColorXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.blueValueLabel);
			this.Controls.Add(this.blueLabel);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.lessGreen);
			this.Controls.Add(this.moreGreen);
			this.Controls.Add(this.moreRed);
			this.Controls.Add(this.lessRed);
			this.Controls.Add(this.lessBlue);
			this.Controls.Add(this.moreBlue);
			this.Controls.Add(this.greenValueLabel);
			this.Controls.Add(this.redValueLabel);
			this.Controls.Add(this.redLabel);
			this.Controls.Add(this.greenLabel);
			this.Controls.Add(this.afterLabel);
			this.Controls.Add(this.beforeLabel);
			this.Controls.Add(this.beforeViewer);
			this.Controls.Add(this.originalBackground);
			this.Controls.Add(this.afterViewer);
			this.Controls.Add(this.editedBackground);
			this.MessageTextKey = "FormEditColor.Message";
			this.Name = "FormEditColorXL";
			this.Controls.SetChildIndex(this.editedBackground, 0);
			this.Controls.SetChildIndex(this.afterViewer, 0);
			this.Controls.SetChildIndex(this.originalBackground, 0);
			this.Controls.SetChildIndex(this.beforeViewer, 0);
			this.Controls.SetChildIndex(this.beforeLabel, 0);
			this.Controls.SetChildIndex(this.afterLabel, 0);
			this.Controls.SetChildIndex(this.greenLabel, 0);
			this.Controls.SetChildIndex(this.redLabel, 0);
			this.Controls.SetChildIndex(this.redValueLabel, 0);
			this.Controls.SetChildIndex(this.greenValueLabel, 0);
			this.Controls.SetChildIndex(this.moreBlue, 0);
			this.Controls.SetChildIndex(this.lessBlue, 0);
			this.Controls.SetChildIndex(this.lessRed, 0);
			this.Controls.SetChildIndex(this.moreRed, 0);
			this.Controls.SetChildIndex(this.moreGreen, 0);
			this.Controls.SetChildIndex(this.lessGreen, 0);
			this.Controls.SetChildIndex(this.resetButton, 0);
			this.Controls.SetChildIndex(this.blueLabel, 0);
			this.Controls.SetChildIndex(this.blueValueLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Returns the attached Controller cast with "as", so a controller that does not implement
		/// FormEditColor.IController yields null. Only when Controller is null and DebugMode is on
		/// does it return the shared DummyController.
		/// </summary>
		private FormEditColor.IController MyController
		{
			get
			{
				if (Controller == null && this.DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null);
					}
					return _dummy;
				}
				return Controller as FormEditColor.IController;
			}
		}
		
		#region IKioskActionSettings Members
		public bool ActionVisible
		{
			get
			{
				return true;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Common.Done";
			}
		}

		/// <summary>
		/// Commits the edit on the controller before the base handling runs.
		/// </summary>
		public override void HandleAction()
		{
			MyController.EndEditing(true);
			base.HandleAction();
		}
		#endregion
		
		#region IKioskViewTransition Members
		/// <summary>
		/// Clears both flags first, so a render or change left over from an earlier visit cannot
		/// block or mark this one. Both viewers are rendered after BeginEditing with no channel
		/// changed yet. SetupButtons runs between the two renders so the labels and arrows show the
		/// controller's starting values.
		/// </summary>
		public void KioskViewActivated()
		{
			_rendering = false;
			_changesMade = false;
			
			MyController.BeginEditing();
			
			SetViewerImage(beforeViewer);
			
			SetupButtons();
			
			SetViewerImage(afterViewer);
		}
		#endregion
		
		/// <summary>
		/// Goes through HandleAction, so it commits exactly as the done action does.
		/// </summary>
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			this.HandleAction();
		}
		
		/// <summary>
		/// For example, with MaxRed 9 and Red 8, red becomes 9, so moreRed is disabled and the
		/// value is stored and rendered. If Red were already 9, red 10 fails the bound check, so
		/// nothing is stored and only _changesMade is set.
		/// </summary>
		private void moreRed_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		
			// Set before the bound check, so a click that is refused at the limit still marks the
			// edit as changed.
			_changesMade = true;
			
			// Any increase leaves room to decrease again, so the opposite arrow is re-enabled.
			if (!lessRed.Enabled)
			{
				lessRed.Enabled = true;
			}
			
			// Reads the current value back from the controller on each click, so the label is
			// never the source of truth.
			int red = MyController.Red;
			red++;
			
			if (red == MyController.MaxRed)
			{
				moreRed.Enabled = false;
			}
			
			if (red <= MyController.MaxRed)
			{
				MyController.Red = red;
				redValueLabel.Text = red.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			
			Cursor.Current = oldCursor;
		}
		
		/// <summary>
		/// Mirror of moreRed_Click toward the lower limit. With MinRed 0 and Red 1, red becomes 0,
		/// so lessRed is disabled and 0 is stored and rendered.
		/// </summary>
		private void lessRed_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			_changesMade = true;
			
			if (!moreRed.Enabled)
			{
				moreRed.Enabled = true;
			}
			
			int red = MyController.Red;
			red--;
			
			if (red == MyController.MinRed)
			{
				lessRed.Enabled = false;
			}
			
			if (red >= MyController.MinRed)
			{
				MyController.Red = red;
				redValueLabel.Text = red.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			
			Cursor.Current = oldCursor;
		}
		
		/// <summary>
		/// Same steps as moreRed_Click, applied to the green channel and its limits.
		/// </summary>
		private void moreGreen_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			_changesMade = true;
			
			if (!lessGreen.Enabled)
			{
				lessGreen.Enabled = true;
			}
			
			int green = MyController.Green;
			green++;
			
			if (green == MyController.MaxGreen)
			{
				moreGreen.Enabled = false;
			}
			
			if (green <= MyController.MaxGreen)
			{
				MyController.Green = green;
				greenValueLabel.Text = green.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			
			Cursor.Current = oldCursor;
		}
		
		/// <summary>
		/// Same steps as lessRed_Click, applied to the green channel and its limits.
		/// </summary>
		private void lessGreen_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			_changesMade = true;
			
			if (!moreGreen.Enabled)
			{
				moreGreen.Enabled = true;
			}
			
			int green = MyController.Green;
			green--;
			
			if (green == MyController.MinGreen)
			{
				lessGreen.Enabled = false;
			}
			
			if (green >= MyController.MinGreen)
			{
				MyController.Green = green;
				greenValueLabel.Text = green.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			
			Cursor.Current = oldCursor;
		}
		
		/// <summary>
		/// Same steps as moreRed_Click, applied to the blue channel and its limits.
		/// </summary>
		private void moreBlue_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			_changesMade = true;
			
			if (!lessBlue.Enabled)
			{
				lessBlue.Enabled = true;
			}
			
			int blue = MyController.Blue;
			blue++;
			
			if (blue == MyController.MaxBlue)
			{
				moreBlue.Enabled = false;
			}
			
			if (blue <= MyController.MaxBlue)
			{
				MyController.Blue = blue;
				blueValueLabel.Text = blue.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			
			Cursor.Current = oldCursor;
		}
		
		/// <summary>
		/// Same steps as lessRed_Click, applied to the blue channel and its limits.
		/// </summary>
		private void lessBlue_Click(object sender, System.EventArgs e)
		{
			if (_rendering)
			{
				return;
			}
			
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			_changesMade = true;
			
			if (!moreBlue.Enabled)
			{
				moreBlue.Enabled = true;
			}
			
			int blue = MyController.Blue;
			blue--;
			
			if (blue == MyController.MinBlue)
			{
				lessBlue.Enabled = false;
			}
			
			if (blue >= MyController.MinBlue)
			{
				MyController.Blue = blue;
				blueValueLabel.Text = blue.ToString(NumberFormatInfo.InvariantInfo);
				SetViewerImage(afterViewer);
			}
			
			Cursor.Current = oldCursor;
		}
		
		/// <summary>
		/// Clears _changesMade and asks the controller to restore its values. SetupButtons then
		/// re-reads all three channels, so the labels and arrows match whatever the controller
		/// reset to before the after viewer is redrawn.
		/// </summary>
		private void resetButton_Click(object sender, System.EventArgs e)
		{	
			if (_rendering)
			{
				return;
			}
			
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			
			_changesMade = false;
			
			MyController.Reset();
			SetupButtons();
			
			SetViewerImage(afterViewer);
			
			Cursor.Current = oldCursor;
		}
		
		/// <summary>
		/// Requests a preview sized to the viewer's larger side; for the 606 by 606 viewers this
		/// passes 606.
		/// </summary>
		private void SetViewerImage(ImaViewer viewer)
		{
			// Stops a second render from starting while one is already in progress.
			if (_rendering)
			{
				return;
			}
			
			try
			{
				_rendering = true;
				
				int maxDimension = viewer.Width > viewer.Height ? viewer.Width : viewer.Height;
				
				System.Drawing.Image image = MyController.GetPreviewImage(maxDimension);
				viewer.PreRenderedImageSource = image;
				
				if(image != null)
				{
					// The form disposes the returned image right after handing it to the viewer,
					// so code added here must not use image after this point.
					image.Dispose();
					image = null;
				}
			}
			catch(Exception ex)
			{
                // The exception is logged by message only and swallowed. _rendering is cleared
                // after the catch, so a failed render does not block later clicks.
                _logger.LogErr("Exception occurred in FormEditColorXL.SetViewerImage() : {0}.", ex.Message);
			}             
				
		    _rendering = false;
		}
		
		/// <summary>
		/// Each arrow is enabled exactly when its channel is not at the matching limit. Unlike the
		/// click handlers, it sets both states explicitly, so it corrects any arrow state. With
		/// DummyController, Red 0 equals MinRed 0, which disables lessRed, while moreRed is enabled
		/// because 0 differs from 9.
		/// </summary>
		private void SetupButtons()
		{
			redValueLabel.Text = MyController.Red.ToString(NumberFormatInfo.InvariantInfo);
			greenValueLabel.Text = MyController.Green.ToString(NumberFormatInfo.InvariantInfo);
			blueValueLabel.Text = MyController.Blue.ToString(NumberFormatInfo.InvariantInfo);
			
			if (MyController.Red == MyController.MinRed)
			{
				lessRed.Enabled = false;
			}
			else
			{
				lessRed.Enabled = true;
			}
			
			if (MyController.Red == MyController.MaxRed)
			{
				moreRed.Enabled = false;
			}
			else
			{
				moreRed.Enabled = true;
			}
			
			if (MyController.Green == MyController.MinGreen)
			{
				lessGreen.Enabled = false;
			}
			else
			{
				lessGreen.Enabled = true;
			}
			
			if (MyController.Green == MyController.MaxGreen)
			{
				moreGreen.Enabled = false;
			}
			else
			{
				moreGreen.Enabled = true;
			}
			
			if (MyController.Blue == MyController.MinBlue)
			{
				lessBlue.Enabled = false;
			}
			else
			{
				lessBlue.Enabled = true;
			}
			
			if (MyController.Blue == MyController.MaxBlue)
			{
				moreBlue.Enabled = false;
			}
			else
			{
				moreBlue.Enabled = true;
			}
		}
		
		/// <summary>
		/// Hands off to the base class's previous-step handling.
		/// </summary>
		private void previousButton_Click(object sender, System.EventArgs e)
		{
			this.HandlePrevious();
		}
		
		/// <summary>
		/// Hands off to the base class's start-over handling.
		/// </summary>
		private void startOverButton_Click(object sender, System.EventArgs e)
		{
			this.HandleStartOver();
		}
		
		/// <summary>
        /// If true, applicable buttons are shown in the header panel.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// If true, applicable buttons are shown in the header panel.
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Controller used in debug mode when none is attached. Its setters discard values and its
        /// getters return 0 with limits 0 to 9. So a moreRed click computes 1, shows "1", and the
        /// next click computes 1 again. Previews are blank square bitmaps of the requested size.
        /// </summary>
        public class DummyController : KioskFormController, FormEditColor.IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public void EnteringForm()
            {
                
            }

            public void BeginEditing()
            {
                
            }

            public void EndEditing(bool commit)
            {
                
            }

            public void Reset()
            {
                
            }
            
            public System.Drawing.Image GetPreviewImage(int maxDimension)
            {
            	// Returns a new bitmap on each call; SetViewerImage disposes it after use.
            	return new System.Drawing.Bitmap(maxDimension, maxDimension);
            }

            public int MaxRed
            {
                get { return 9; }
            }

            public int MinRed
            {
                get { return 0; }
            }

            public int Red
            {
                 get {return 0; }
                set {  }
            }

            public int MaxGreen
            {
                get { return 9; }
            }

            public int MinGreen
            {
                get { return 0; }
            }

            public int Green
            {
                 get {return 0; }
                   set {  }
            }

            public int MaxBlue
            {
                get { return 9; }
            }

            public int MinBlue
            {
                get { return 0; }
            }

            public int Blue
            {
                 get {return 0; }
                   set {  }
            }

        }
    }
}
