/*
 * A kiosk screen for placing a text caption on a photo: on-screen buttons, and clicks on the
 * preview, move, resize, rotate, justify, recolor and restyle the caption. Every edit goes through
 * MyController, sets _changesMade and calls RenderImage, which asks the controller for a preview
 * sized to the viewer. The handlers then re-read the controller's limits to enable or disable the
 * arrow, size and justification buttons. The shared _rendering flag is set while a preview is
 * being built, and while it is set most handlers return without doing anything. KioskViewActivated
 * pushes the view settings to the controller before anything else reads controller state. The
 * class also meets a text-panel interface, mostly by forwarding properties to the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;



namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This is the form version of a text panel on the edit screen.
    /// </summary>
    public class FormEditAddTextNoKeyboardXL : Velneto.PM.Views.ImageEdit.KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition, ITextEditPanel
	{
        const int MaxCharacters = 40;
        /// <summary>
        /// Numeric codes compared against TextJustification.Value. Right is 2 and center is 3, so
        /// the numeric order is not the on-screen order left, center, right.
        /// </summary>
        private const int JustifyLeft = 1;
        private const int JustifyRight = 2;
        private const int JustifyCenter = 3;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox previewBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer previewViewer;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel mLblBigger;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel mLblSmaller;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnLarger;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnSmaller;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel textSizeLabel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The shared media-support singleton, taken once when the form is created.
        /// </summary>
        Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox navigationBackground;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel mBtnNextColor;
		
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel mBtnNextFont;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnLeft;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnDown;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnRight;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton mBtnUp;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel mBtnRotateText;
		private System.Windows.Forms.PictureBox divider;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel mBtnChangeText;

		DummyController _dummy;
		LoggingHelper _logger;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousJustifyBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextJustifyBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TextField justificationValue;
        /// <summary>
        /// True only while RenderImage is running. The button handlers and HandleAction check it
        /// and return at once, so clicks that arrive during a render are dropped.
        /// </summary>
        private bool _rendering = false;
        /// <summary>
        /// Key suffixes indexed 0 = left, 1 = center, 2 = right. UpdateJustificationButtons appends
        /// one of them to "Edit.TextJustify_" to choose the label text.
        /// </summary>
        private string[] _justficationValues;
        /// <summary>
        /// Kept from the constructor and handed to the controller each time the view is activated,
        /// not when the form is built.
        /// </summary>
        private ViewSettings _viewSettings;
        private ColorSelectionPanelXL _colorPanel;
		
		public FormEditAddTextNoKeyboardXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			// Must run first so the designer controls exist before anything touches them.
			InitializeComponent();
			_logger = new LoggingHelper("FormEditAddTextNoKeyboard");
            _justficationValues = new string[]{"left", "center", "right"};
            _viewSettings = viewSettings;
        }

		/// <summary>
		/// Resolves the controller for every call in this form. When no controller is attached and
		/// DebugMode is on, one DummyController is created on first use with a null navigator and
		/// reused after that. Otherwise the attached Controller is cast with "as", so a controller
		/// that lacks this interface yields null.
		/// </summary>
		FormEditAddTextNoKeyboard.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController(null as Microsoft.ApplicationBlocks.UIProcess.Navigator);
					}
					return _dummy as FormEditAddTextNoKeyboard.IController;
				}
				return Controller as FormEditAddTextNoKeyboard.IController;
			}
		}

		#region Windows Form Designer generated code


		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not during
			// finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.mLblBigger = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mLblSmaller = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mBtnLarger = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnSmaller = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textSizeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousJustifyBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.nextJustifyBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.justificationValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.mBtnNextColor = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnNextFont = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnRotateText = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.mBtnUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.divider = new System.Windows.Forms.PictureBox();
            this.mBtnChangeText = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            ((System.ComponentModel.ISupportInitialize)(this.divider)).BeginInit();
            this.SuspendLayout();
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormEditAddText.NavPanelShort";
            this.navigationBackground.IdentifierForControl = "FormEditAddText.NavPanelShort";
            this.navigationBackground.Location = new System.Drawing.Point(429, 149);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 294);
            this.navigationBackground.StaticContentControl = false;
            this.navigationBackground.TabIndex = 32;
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "Common.LargeBackGround";
            this.previewBackground.IdentifierForControl = "Common.LargeBackGround";
            this.previewBackground.Location = new System.Drawing.Point(126, 110);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(1226, 950);
            this.previewBackground.StaticContentControl = false;
            this.previewBackground.TabIndex = 4;
            // 
            // previewViewer
            // 
            this.previewViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.previewViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewViewer.ForeColor = System.Drawing.Color.White;
            this.previewViewer.Location = new System.Drawing.Point(312, 158);
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.Size = new System.Drawing.Size(854, 854);
            this.previewViewer.TabIndex = 5;
            this.previewViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.previewViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            // 
            // mLblBigger
            // 
            this.mLblBigger.DatabaseKey = "Edit.TextLarger";
            this.mLblBigger.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblBigger.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.mLblBigger.ForeColor = System.Drawing.Color.White;
            this.mLblBigger.IdentifierForControl = null;
            this.mLblBigger.Location = new System.Drawing.Point(1583, 877);
            this.mLblBigger.Name = "mLblBigger";
            this.mLblBigger.Size = new System.Drawing.Size(142, 24);
            this.mLblBigger.StaticContentControl = true;
            this.mLblBigger.TabIndex = 17;
            this.mLblBigger.Text = "label";
            this.mLblBigger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblBigger.TextAlignLocked = false;
            this.mLblBigger.TextColorKey = "Form.SmallButtonLabel";
            this.mLblBigger.TextDatabaseKey = "Edit.TextLarger";
            this.mLblBigger.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.mLblBigger.TextMargin = ((short)(0));
            this.mLblBigger.TextOpacity = ((short)(255));
            this.mLblBigger.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblBigger.TextUseParentText = true;
            this.mLblBigger.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mLblSmaller
            // 
            this.mLblSmaller.DatabaseKey = "Edit.TextSmaller";
            this.mLblSmaller.Font = new System.Drawing.Font("Arial", 10F);
            this.mLblSmaller.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.mLblSmaller.ForeColor = System.Drawing.Color.White;
            this.mLblSmaller.IdentifierForControl = null;
            this.mLblSmaller.Location = new System.Drawing.Point(1582, 941);
            this.mLblSmaller.Name = "mLblSmaller";
            this.mLblSmaller.Size = new System.Drawing.Size(143, 24);
            this.mLblSmaller.StaticContentControl = true;
            this.mLblSmaller.TabIndex = 18;
            this.mLblSmaller.Text = "label";
            this.mLblSmaller.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLblSmaller.TextAlignLocked = false;
            this.mLblSmaller.TextColorKey = "Form.SmallButtonLabel";
            this.mLblSmaller.TextDatabaseKey = "Edit.TextSmaller";
            this.mLblSmaller.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.mLblSmaller.TextMargin = ((short)(0));
            this.mLblSmaller.TextOpacity = ((short)(255));
            this.mLblSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblSmaller.TextUseParentText = true;
            this.mLblSmaller.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnLarger
            // 
            this.mBtnLarger.AutoClickEnabled = true;
            this.mBtnLarger.AutoClicksPerSecond = 10F;
            this.mBtnLarger.DatabaseKey = "Common.SmallArrowUp";
            this.mBtnLarger.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnLarger.Hilighted = false;
            this.mBtnLarger.IdentifierForControl = null;
            this.mBtnLarger.Location = new System.Drawing.Point(1522, 866);
            this.mBtnLarger.Name = "mBtnLarger";
            this.mBtnLarger.SecureLogging = false;
            this.mBtnLarger.Size = new System.Drawing.Size(55, 46);
            this.mBtnLarger.StaticContentControl = true;
            this.mBtnLarger.TabIndex = 19;
            this.mBtnLarger.Text = null;
            this.mBtnLarger.TextAlignLocked = false;
            this.mBtnLarger.TextColorKey = null;
            this.mBtnLarger.TextDatabaseKey = null;
            this.mBtnLarger.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnLarger.TextMargin = ((short)(0));
            this.mBtnLarger.TextOpacity = ((short)(255));
            this.mBtnLarger.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnLarger.TextUseParentText = false;
            this.mBtnLarger.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnLarger.AutoClick += new System.EventHandler(this.mBtnLarger_Click);
            this.mBtnLarger.Click += new System.EventHandler(this.mBtnLarger_Click);
            // 
            // mBtnSmaller
            // 
            this.mBtnSmaller.AutoClickEnabled = true;
            this.mBtnSmaller.AutoClicksPerSecond = 10F;
            this.mBtnSmaller.DatabaseKey = "Common.SmallArrowDown";
            this.mBtnSmaller.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnSmaller.Hilighted = false;
            this.mBtnSmaller.IdentifierForControl = null;
            this.mBtnSmaller.Location = new System.Drawing.Point(1522, 930);
            this.mBtnSmaller.Name = "mBtnSmaller";
            this.mBtnSmaller.SecureLogging = false;
            this.mBtnSmaller.Size = new System.Drawing.Size(55, 46);
            this.mBtnSmaller.StaticContentControl = true;
            this.mBtnSmaller.TabIndex = 20;
            this.mBtnSmaller.Text = null;
            this.mBtnSmaller.TextAlignLocked = false;
            this.mBtnSmaller.TextColorKey = null;
            this.mBtnSmaller.TextDatabaseKey = null;
            this.mBtnSmaller.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnSmaller.TextMargin = ((short)(0));
            this.mBtnSmaller.TextOpacity = ((short)(255));
            this.mBtnSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.TextUseParentText = false;
            this.mBtnSmaller.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.AutoClick += new System.EventHandler(this.mBtnSmaller_Click);
            this.mBtnSmaller.Click += new System.EventHandler(this.mBtnSmaller_Click);
            // 
            // textSizeLabel
            // 
            this.textSizeLabel.DatabaseKey = "Edit.TextSize";
            this.textSizeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.textSizeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.textSizeLabel.ForeColor = System.Drawing.Color.White;
            this.textSizeLabel.IdentifierForControl = null;
            this.textSizeLabel.Location = new System.Drawing.Point(1516, 1095);
            this.textSizeLabel.Name = "textSizeLabel";
            this.textSizeLabel.Size = new System.Drawing.Size(144, 24);
            this.textSizeLabel.StaticContentControl = true;
            this.textSizeLabel.TabIndex = 31;
            this.textSizeLabel.Text = "textSizeLabel";
            this.textSizeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.textSizeLabel.TextAlignLocked = false;
            this.textSizeLabel.TextColorKey = "Form.SmallButtonLabel";
            this.textSizeLabel.TextDatabaseKey = "Edit.TextSize";
            this.textSizeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.textSizeLabel.TextMargin = ((short)(0));
            this.textSizeLabel.TextOpacity = ((short)(255));
            this.textSizeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textSizeLabel.TextUseParentText = true;
            this.textSizeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousJustifyBtn
            // 
            this.previousJustifyBtn.DatabaseKey = "Common.SmallArrowUp";
            this.previousJustifyBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.previousJustifyBtn.Hilighted = false;
            this.previousJustifyBtn.IdentifierForControl = null;
            this.previousJustifyBtn.Location = new System.Drawing.Point(1776, 861);
            this.previousJustifyBtn.Name = "previousJustifyBtn";
            this.previousJustifyBtn.SecureLogging = false;
            this.previousJustifyBtn.Size = new System.Drawing.Size(55, 46);
            this.previousJustifyBtn.StaticContentControl = true;
            this.previousJustifyBtn.TabIndex = 32;
            this.previousJustifyBtn.Text = null;
            this.previousJustifyBtn.TextAlignLocked = false;
            this.previousJustifyBtn.TextColorKey = null;
            this.previousJustifyBtn.TextDatabaseKey = null;
            this.previousJustifyBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.previousJustifyBtn.TextMargin = ((short)(0));
            this.previousJustifyBtn.TextOpacity = ((short)(255));
            this.previousJustifyBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousJustifyBtn.TextUseParentText = false;
            this.previousJustifyBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousJustifyBtn.Click += new System.EventHandler(this.previousJustifyBtn_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "Edit.TextJustification";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(1708, 1002);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(191, 24);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 34;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = "Form.SmallButtonLabel";
            this.transparentLabel1.TextDatabaseKey = "Edit.TextJustification";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form;
            this.transparentLabel1.TextMargin = ((short)(0));
            this.transparentLabel1.TextOpacity = ((short)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextJustifyBtn
            // 
            this.nextJustifyBtn.DatabaseKey = "Common.SmallArrowDown";
            this.nextJustifyBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.nextJustifyBtn.Hilighted = false;
            this.nextJustifyBtn.IdentifierForControl = null;
            this.nextJustifyBtn.Location = new System.Drawing.Point(1776, 935);
            this.nextJustifyBtn.Name = "nextJustifyBtn";
            this.nextJustifyBtn.SecureLogging = false;
            this.nextJustifyBtn.Size = new System.Drawing.Size(55, 46);
            this.nextJustifyBtn.StaticContentControl = true;
            this.nextJustifyBtn.TabIndex = 33;
            this.nextJustifyBtn.Text = null;
            this.nextJustifyBtn.TextAlignLocked = false;
            this.nextJustifyBtn.TextColorKey = null;
            this.nextJustifyBtn.TextDatabaseKey = null;
            this.nextJustifyBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.nextJustifyBtn.TextMargin = ((short)(0));
            this.nextJustifyBtn.TextOpacity = ((short)(255));
            this.nextJustifyBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextJustifyBtn.TextUseParentText = false;
            this.nextJustifyBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextJustifyBtn.Click += new System.EventHandler(this.nextJustifyBtn_Click);
            // 
            // justificationValue
            // 
            this.justificationValue.DatabaseKey = "Common.OrderBoxLarge";
            this.justificationValue.ForeColor = System.Drawing.Color.White;
            this.justificationValue.Location = new System.Drawing.Point(1736, 908);
            this.justificationValue.Name = "justificationValue";
            this.justificationValue.Size = new System.Drawing.Size(134, 27);
            this.justificationValue.TabIndex = 55;
            this.justificationValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.justificationValue.TextAlignLocked = false;
            this.justificationValue.TextColorKey = "Common.Color.Blue";
            this.justificationValue.TextDatabaseKey = "";
            this.justificationValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.justificationValue.TextMargin = ((short)(5));
            this.justificationValue.TextOpacity = ((short)(255));
            this.justificationValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.justificationValue.TextUseParentText = true;
            // 
            // mBtnNextColor
            // 
            this.mBtnNextColor.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnNextColor.Checked = false;
            this.mBtnNextColor.DatabaseKey = "Edit.AdjustColor";
            this.mBtnNextColor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnNextColor.Hilighted = false;
            this.mBtnNextColor.IdentifierForControl = null;
            this.mBtnNextColor.Location = new System.Drawing.Point(1511, 527);
            this.mBtnNextColor.Name = "mBtnNextColor";
            this.mBtnNextColor.SecureLogging = false;
            this.mBtnNextColor.Size = new System.Drawing.Size(191, 153);
            this.mBtnNextColor.StaticContentControl = true;
            this.mBtnNextColor.TabIndex = 83;
            this.mBtnNextColor.Text = "mBtnNextColor";
            this.mBtnNextColor.TextAlignLocked = false;
            this.mBtnNextColor.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnNextColor.TextDatabaseKey = "Edit.ColorLabel";
            this.mBtnNextColor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnNextColor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnNextColor.TextMargin = ((short)(0));
            this.mBtnNextColor.TextOpacity = ((short)(255));
            this.mBtnNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.TextUseParentText = false;
            this.mBtnNextColor.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.UseVisualStyleBackColor = true;
            this.mBtnNextColor.Click += new System.EventHandler(this.mBtnNextColor_Click);
            // 
            // mBtnNextFont
            // 
            this.mBtnNextFont.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnNextFont.Checked = false;
            this.mBtnNextFont.DatabaseKey = "Edit.SelectTextStyle";
            this.mBtnNextFont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnNextFont.Hilighted = false;
            this.mBtnNextFont.IdentifierForControl = null;
            this.mBtnNextFont.Location = new System.Drawing.Point(1708, 527);
            this.mBtnNextFont.Name = "mBtnNextFont";
            this.mBtnNextFont.SecureLogging = false;
            this.mBtnNextFont.Size = new System.Drawing.Size(191, 153);
            this.mBtnNextFont.StaticContentControl = true;
            this.mBtnNextFont.TabIndex = 85;
            this.mBtnNextFont.Text = "mBtnNextFont";
            this.mBtnNextFont.TextAlignLocked = false;
            this.mBtnNextFont.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnNextFont.TextDatabaseKey = "Edit.StyleLabel";
            this.mBtnNextFont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnNextFont.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnNextFont.TextMargin = ((short)(0));
            this.mBtnNextFont.TextOpacity = ((short)(255));
            this.mBtnNextFont.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextFont.TextUseParentText = false;
            this.mBtnNextFont.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextFont.UseVisualStyleBackColor = true;
            this.mBtnNextFont.Click += new System.EventHandler(this.mBtnNextFont_Click);
            // 
            // mBtnRotateText
            // 
            this.mBtnRotateText.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnRotateText.Checked = false;
            this.mBtnRotateText.DatabaseKey = "Edit.RotateLeft";
            this.mBtnRotateText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnRotateText.Hilighted = false;
            this.mBtnRotateText.IdentifierForControl = null;
            this.mBtnRotateText.Location = new System.Drawing.Point(1508, 686);
            this.mBtnRotateText.Name = "mBtnRotateText";
            this.mBtnRotateText.SecureLogging = false;
            this.mBtnRotateText.Size = new System.Drawing.Size(191, 153);
            this.mBtnRotateText.StaticContentControl = true;
            this.mBtnRotateText.TabIndex = 86;
            this.mBtnRotateText.Text = "mBtnRotateText";
            this.mBtnRotateText.TextAlignLocked = false;
            this.mBtnRotateText.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnRotateText.TextDatabaseKey = "Edit.RotateText";
            this.mBtnRotateText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnRotateText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnRotateText.TextMargin = ((short)(0));
            this.mBtnRotateText.TextOpacity = ((short)(255));
            this.mBtnRotateText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnRotateText.TextUseParentText = false;
            this.mBtnRotateText.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnRotateText.UseVisualStyleBackColor = true;
            this.mBtnRotateText.Click += new System.EventHandler(this.mBtnRotateText_Click);
            // 
            // mBtnLeft
            // 
            this.mBtnLeft.AutoClickEnabled = true;
            this.mBtnLeft.AutoClicksPerSecond = 10F;
            this.mBtnLeft.DatabaseKey = "Common.SmallArrowPrev";
            this.mBtnLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnLeft.Hilighted = false;
            this.mBtnLeft.IdentifierForControl = null;
            this.mBtnLeft.Location = new System.Drawing.Point(1580, 322);
            this.mBtnLeft.Name = "mBtnLeft";
            this.mBtnLeft.SecureLogging = false;
            this.mBtnLeft.Size = new System.Drawing.Size(46, 71);
            this.mBtnLeft.StaticContentControl = true;
            this.mBtnLeft.TabIndex = 87;
            this.mBtnLeft.Text = null;
            this.mBtnLeft.TextAlignLocked = false;
            this.mBtnLeft.TextColorKey = null;
            this.mBtnLeft.TextDatabaseKey = null;
            this.mBtnLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnLeft.TextMargin = ((short)(0));
            this.mBtnLeft.TextOpacity = ((short)(255));
            this.mBtnLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnLeft.TextUseParentText = false;
            this.mBtnLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnLeft.AutoClick += new System.EventHandler(this.mBtnLeft_Click);
            this.mBtnLeft.Click += new System.EventHandler(this.mBtnLeft_Click);
            // 
            // mBtnDown
            // 
            this.mBtnDown.AutoClickEnabled = true;
            this.mBtnDown.AutoClicksPerSecond = 10F;
            this.mBtnDown.DatabaseKey = "Common.SmallArrowDown";
            this.mBtnDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnDown.Hilighted = false;
            this.mBtnDown.IdentifierForControl = null;
            this.mBtnDown.Location = new System.Drawing.Point(1670, 426);
            this.mBtnDown.Name = "mBtnDown";
            this.mBtnDown.SecureLogging = false;
            this.mBtnDown.Size = new System.Drawing.Size(55, 46);
            this.mBtnDown.StaticContentControl = true;
            this.mBtnDown.TabIndex = 90;
            this.mBtnDown.Text = null;
            this.mBtnDown.TextAlignLocked = false;
            this.mBtnDown.TextColorKey = null;
            this.mBtnDown.TextDatabaseKey = null;
            this.mBtnDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnDown.TextMargin = ((short)(0));
            this.mBtnDown.TextOpacity = ((short)(255));
            this.mBtnDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnDown.TextUseParentText = false;
            this.mBtnDown.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnDown.AutoClick += new System.EventHandler(this.mBtnDown_Click);
            this.mBtnDown.Click += new System.EventHandler(this.mBtnDown_Click);
            // 
            // mBtnRight
            // 
            this.mBtnRight.AutoClickEnabled = true;
            this.mBtnRight.AutoClicksPerSecond = 10F;
            this.mBtnRight.DatabaseKey = "Common.SmallArrowNext";
            this.mBtnRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnRight.Hilighted = false;
            this.mBtnRight.IdentifierForControl = null;
            this.mBtnRight.Location = new System.Drawing.Point(1765, 322);
            this.mBtnRight.Name = "mBtnRight";
            this.mBtnRight.SecureLogging = false;
            this.mBtnRight.Size = new System.Drawing.Size(46, 71);
            this.mBtnRight.StaticContentControl = true;
            this.mBtnRight.TabIndex = 88;
            this.mBtnRight.Text = null;
            this.mBtnRight.TextAlignLocked = false;
            this.mBtnRight.TextColorKey = null;
            this.mBtnRight.TextDatabaseKey = null;
            this.mBtnRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnRight.TextMargin = ((short)(0));
            this.mBtnRight.TextOpacity = ((short)(255));
            this.mBtnRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnRight.TextUseParentText = false;
            this.mBtnRight.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnRight.AutoClick += new System.EventHandler(this.mBtnRight_Click);
            this.mBtnRight.Click += new System.EventHandler(this.mBtnRight_Click);
            // 
            // mBtnUp
            // 
            this.mBtnUp.AutoClickEnabled = true;
            this.mBtnUp.AutoClicksPerSecond = 10F;
            this.mBtnUp.DatabaseKey = "Common.SmallArrowUp";
            this.mBtnUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnUp.Hilighted = false;
            this.mBtnUp.IdentifierForControl = null;
            this.mBtnUp.Location = new System.Drawing.Point(1670, 242);
            this.mBtnUp.Name = "mBtnUp";
            this.mBtnUp.SecureLogging = false;
            this.mBtnUp.Size = new System.Drawing.Size(55, 46);
            this.mBtnUp.StaticContentControl = true;
            this.mBtnUp.TabIndex = 89;
            this.mBtnUp.Text = null;
            this.mBtnUp.TextAlignLocked = false;
            this.mBtnUp.TextColorKey = null;
            this.mBtnUp.TextDatabaseKey = null;
            this.mBtnUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.None;
            this.mBtnUp.TextMargin = ((short)(0));
            this.mBtnUp.TextOpacity = ((short)(255));
            this.mBtnUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnUp.TextUseParentText = false;
            this.mBtnUp.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnUp.AutoClick += new System.EventHandler(this.mBtnUp_Click);
            this.mBtnUp.Click += new System.EventHandler(this.mBtnUp_Click);
            // 
            // divider
            // 
            this.divider.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.divider.Location = new System.Drawing.Point(1487, 511);
            this.divider.Name = "divider";
            this.divider.Size = new System.Drawing.Size(421, 1);
            this.divider.TabIndex = 91;
            this.divider.TabStop = false;
            // 
            // mBtnChangeText
            // 
            this.mBtnChangeText.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnChangeText.Checked = false;
            this.mBtnChangeText.DatabaseKey = "Edit.AddMoreText";
            this.mBtnChangeText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnChangeText.Hilighted = false;
            this.mBtnChangeText.IdentifierForControl = null;
            this.mBtnChangeText.Location = new System.Drawing.Point(1708, 686);
            this.mBtnChangeText.Name = "mBtnChangeText";
            this.mBtnChangeText.SecureLogging = false;
            this.mBtnChangeText.Size = new System.Drawing.Size(191, 153);
            this.mBtnChangeText.StaticContentControl = true;
            this.mBtnChangeText.TabIndex = 92;
            this.mBtnChangeText.Text = "mBtnChangeText";
            this.mBtnChangeText.TextAlignLocked = false;
            this.mBtnChangeText.TextColorKey = "Form.SmallButtonLabel";
            this.mBtnChangeText.TextDatabaseKey = "Edit.ChangeText";
            this.mBtnChangeText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.mBtnChangeText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnChangeText.TextMargin = ((short)(0));
            this.mBtnChangeText.TextOpacity = ((short)(255));
            this.mBtnChangeText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnChangeText.TextUseParentText = false;
            this.mBtnChangeText.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnChangeText.UseVisualStyleBackColor = true;
            this.mBtnChangeText.Click += new System.EventHandler(this.mBtnChangeText_Click);
            // 
            // FormEditAddTextNoKeyboardXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.nextJustifyBtn);
            this.Controls.Add(this.previousJustifyBtn);
            this.Controls.Add(this.justificationValue);
            this.Controls.Add(this.mBtnChangeText);
            this.Controls.Add(this.divider);
            this.Controls.Add(this.mBtnLeft);
            this.Controls.Add(this.mBtnDown);
            this.Controls.Add(this.mBtnRight);
            this.Controls.Add(this.mBtnUp);
            this.Controls.Add(this.mBtnRotateText);
            this.Controls.Add(this.mBtnNextFont);
            this.Controls.Add(this.mBtnNextColor);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.mBtnLarger);
            this.Controls.Add(this.textSizeLabel);
            this.Controls.Add(this.mLblSmaller);
            this.Controls.Add(this.mLblBigger);
            this.Controls.Add(this.mBtnSmaller);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.previewBackground);
            this.Controls.Add(this.navigationBackground);
            this.MessageTextKey = "FormEditAddText.TedMessage";
            this.Name = "FormEditAddTextNoKeyboardXL";
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            this.Controls.SetChildIndex(this.mBtnSmaller, 0);
            this.Controls.SetChildIndex(this.mLblBigger, 0);
            this.Controls.SetChildIndex(this.mLblSmaller, 0);
            this.Controls.SetChildIndex(this.textSizeLabel, 0);
            this.Controls.SetChildIndex(this.mBtnLarger, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.Controls.SetChildIndex(this.mBtnNextColor, 0);
            this.Controls.SetChildIndex(this.mBtnNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnRotateText, 0);
            this.Controls.SetChildIndex(this.mBtnUp, 0);
            this.Controls.SetChildIndex(this.mBtnRight, 0);
            this.Controls.SetChildIndex(this.mBtnDown, 0);
            this.Controls.SetChildIndex(this.mBtnLeft, 0);
            this.Controls.SetChildIndex(this.divider, 0);
            this.Controls.SetChildIndex(this.mBtnChangeText, 0);
            this.Controls.SetChildIndex(this.justificationValue, 0);
            this.Controls.SetChildIndex(this.previousJustifyBtn, 0);
            this.Controls.SetChildIndex(this.nextJustifyBtn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.divider)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region IKioskActionSettings Members

		/// <summary>
		/// The action button is always shown, using the Done graphic and text keys below.
		/// </summary>
		public bool ActionVisible
		{
			get { return true; }
		}

        public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		public string ActionTextKey
		{
			get { return "Common.Done"; }
		}

		#endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Resets the rendering and change flags, then hands the stored view settings to the
        /// controller before any controller value is read. After that it renders the preview and
        /// syncs the buttons, because the button states depend on the controller's settings.
        /// </summary>
        public override void KioskViewActivated()
        {
            _rendering = false;
            _changesMade = false;
            MyController.SetViewSettings(_viewSettings);

            // The font button appears only when there is more than one font: Min 0 and Max 0 gives
            // 0 and hides it, while Min 0 and Max 3 shows it.
            bool hasColoredFonts = (MyController.MaxFontNum - MyController.MinFontNum) > 0;
            mBtnNextFont.Visible = hasColoredFonts;

            RenderImage();
            UpdateMoveButtons();
            UpdateJustificationButtons();
            UpdateSizeButtons();
        }

        public virtual void KioskViewRemoved()
        {
        }

        #endregion

        #region Overrides of KioskFormXL
        /// <summary>
        /// This screen hides the queue-manager button but shows Previous and Start Over.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }
        public override bool PreviousVisible { get { return true; } }

        public override bool StartOverVisible { get { return true; } }

        /// <summary>
        /// Ignored while a preview is rendering. Otherwise it clears StartNewTextEdit on the
        /// controller and then navigates along "continue". The change-text button reaches this same
        /// path.
        /// </summary>
        public override void HandleAction()
        {
            if (_rendering)
            {
                return;
            }
            MyController.StartNewTextEdit = false;
            Navigator.Navigate("continue");
        }

        public override void HandlePrevious()
        {
            // The base-class check can cancel going back; in that case neither rollback step runs.
            if (!VerifyPrevious())
            {
                return;
            }

            // Restores the controller's last checkpoint first, then runs the no-text cleanup.
            MyController.RollbackToLastCheckpoint();
            MyController.NoTextCleanUpPrevious(); // get the current editing back to what it was before the last text was entered
        }

        #endregion


        #region Event handlers for our buttons
        /// <summary>
        /// Button for making the caption bigger.
        /// </summary>
        private void mBtnLarger_Click(object sender, EventArgs e)
        {
            // The button auto-repeats about 10 times per second while held, so repeats that arrive
            // during a render are dropped here.
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Any exception from the controller or the render ends the try early and is
                // swallowed. The finally block still re-reads the limits so the buttons match the
                // controller.
                MyController.IncrementSize();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                // Move limits are re-read along with size limits after every size change.
                UpdateSizeButtons();
                UpdateMoveButtons();
                Cursor.Current = oldCursor;
            }
        }
        /// <summary>
        /// Button for making the caption smaller.
        /// </summary>
        private void mBtnSmaller_Click(object sender, EventArgs e)
        {
            // Mirrors mBtnLarger_Click, calling DecrementSize on the controller instead.
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MyController.DecrementSize();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                UpdateSizeButtons();
                UpdateMoveButtons();
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Opens the color panel as a modal dialog at a fixed position over the right-hand
        /// controls. When it closes, the edit is marked changed and re-rendered whatever was
        /// chosen. Unlike the font handler, it does not refresh the button states afterwards.
        /// </summary>
        private void mBtnNextColor_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The panel is kept in _colorPanel, and a new one is built on each click.
                _colorPanel = new ColorSelectionPanelXL(this, MyController.Caption, MyController.SlidingPanels);
                _colorPanel.Location = new Point(1480, 89);
                _colorPanel.Owner = this;
                _colorPanel.ShowDialog();
                _changesMade = true;
                RenderImage();
            }
            catch (System.Exception oops)
            {
                string t = oops.Message;
            }
        }
        /// <summary>
        /// Opens the font panel modally in the same spot as the color panel, then re-renders. It
        /// refreshes the size and move buttons even if the dialog fails.
        /// </summary>
        private void mBtnNextFont_Click(object sender, System.EventArgs e)
        {
            try
            {
                FontSelectionPanelXL s = new FontSelectionPanelXL(this, MyController.Caption
                    , MyController.SlidingPanels);
                s.Location = new Point(1480, 89);
                s.Owner = this;
                s.ShowDialog();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                UpdateSizeButtons();
                UpdateMoveButtons();
            }
        }

        #endregion Event handlers for our buttons

        /// <summary>
        /// Handles both MouseUp and MouseMove on the preview, so dragging with the left button held
        /// repositions the caption over and over. No _rendering check is made here; RenderImage's
        /// own guard skips a render while another is in progress.
        /// </summary>
        private void previewViewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            try
            {
                Velneto.RetailPlatform.Gui.WinForm.ImaViewer theImg = (Velneto.RetailPlatform.Gui.WinForm.ImaViewer)sender;

                Size imageSize = theImg.Size;

                // Converts the pointer position to fractions of the viewer size. On the 854x854
                // viewer, a click at (427, 213) gives 0.5 and about 0.249.
                double xFraction = (double)e.X / (double)imageSize.Width;
                double yFraction = (double)e.Y / (double)imageSize.Height;

                MyController.MoveTo(xFraction, yFraction);

                _changesMade = true;

                RenderImage();

                // Forces an immediate repaint and then marks the viewer invalid for the next paint
                // pass.
                previewViewer.Update();
                previewViewer.Invalidate();
            }
            catch (Exception oops)
            {
                string t = oops.Message;
            }
            finally
            {
                // Only the move buttons are refreshed, because a click changes position and
                // nothing else.
                UpdateMoveButtons();
            }
        }

        #region Move image in place buttons

        /// <summary>
        /// Button for shifting the caption's horizontal position to the left.
        /// </summary>
        private void mBtnLeft_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            // Saves the cursor so the finally block can restore it after the wait cursor, even if
            // the move throws.
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The controller applies one step of PanAmt. UpdateMoveButtons then disables the
                // button once the next step would reach the bound.
                MyController.MoveLeft();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                Cursor.Current = oldCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Button for shifting the caption's vertical position upwards.
        /// </summary>
        private void mBtnUp_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Same pattern as mBtnLeft_Click on the vertical axis.
                MyController.MoveUp();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                Cursor.Current = oldCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Button for shifting the caption's horizontal position to the right.
        /// </summary>
        private void mBtnRight_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Same pattern as mBtnLeft_Click toward MaxX.
                MyController.MoveRight();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                Cursor.Current = oldCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Button for shifting the caption's vertical position downwards.
        /// </summary>
        private void mBtnDown_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Same pattern as mBtnLeft_Click toward MaxY.
                MyController.MoveDown();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                Cursor.Current = oldCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Change text behaves exactly like the Done action: it leaves this screen via "continue".
        /// </summary>
        private void mBtnChangeText_Click(object sender, EventArgs e)
        {
            HandleAction();
        }

        #endregion Move image in place related

        private void mBtnRotateText_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            // Rotation may change the caption's bounds, so the move buttons are re-synced
            // afterwards.
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MyController.RotateText();
                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                Cursor.Current = oldCursor;
                UpdateMoveButtons();
            }
        }

        /// <summary>
        /// Steps justification one place toward the left: center becomes left, right becomes
        /// center, and left stays as it is. The render still runs and _changesMade is still set
        /// when nothing changed.
        /// </summary>
        private void previousJustifyBtn_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            // Controller.Justification must be a TextJustification. This cast and the .Value read
            // below come before the try, so a null result would not be caught here.
            TextJustification curJustification = MyController.Justification as TextJustification;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (curJustification.Value == JustifyCenter)
                {
                    TextJustification textJustification = new TextJustification(JustifyLeft);
                    MyController.Justification = textJustification;
                }
                else if (curJustification.Value == JustifyRight)
                {
                    TextJustification textJustification = new TextJustification(JustifyCenter);
                    MyController.Justification = textJustification;
                }

                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                Cursor.Current = oldCursor;
                UpdateJustificationButtons();
            }
        }

        /// <summary>
        /// Steps justification one place toward the right: left becomes center, center becomes
        /// right, and right stays as it is.
        /// </summary>
        private void nextJustifyBtn_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            TextJustification curJustification = MyController.Justification as TextJustification;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (curJustification.Value == JustifyLeft)
                {
                    TextJustification textJustification = new TextJustification(JustifyCenter);
                    MyController.Justification = textJustification;
                }
                else if (curJustification.Value == JustifyCenter)
                {
                    TextJustification textJustification = new TextJustification(JustifyRight);
                    MyController.Justification = textJustification;
                }

                _changesMade = true;
                RenderImage();
            }
            catch (Exception err)
            {
                string t = err.Message;
            }
            finally
            {
                Cursor.Current = oldCursor;
                UpdateJustificationButtons();
            }
        }

        /// <summary>
        /// Shows or hides the preview viewer, its background and the down arrow together.
        /// </summary>
        private void DisplayGraphicsBelowKeyboard(bool isVisible)
        {
            previewViewer.Visible = isVisible;
            previewBackground.Visible = isVisible;
            mBtnDown.Visible = isVisible;
        }

        #region Button help
        /// <summary>
        /// Larger is disabled once the current size reaches or passes the maximum, and Smaller once
        /// it reaches or goes below the minimum. Example: min 0, max 5, current 5 disables Larger
        /// only.
        /// </summary>
        private void UpdateSizeButtons()
        {
            // big
            if (MyController.CurrentSizeNum >= MyController.MaxSizeNum)
            {
                mBtnLarger.Enabled = false;
            }
            else
            {
                mBtnLarger.Enabled = true;
            }

            // little
            if (MyController.CurrentSizeNum <= MyController.MinSizeNum)
            {
                mBtnSmaller.Enabled = false;
            }
            else
            {
                mBtnSmaller.Enabled = true;
            }
        }

        /// <summary>
        /// Any value other than left or center, including an unknown code, is treated as right: it
        /// shows the right label and disables Next.
        /// </summary>
        private void UpdateJustificationButtons()
        {
            TextJustification curJustification = MyController.Justification as TextJustification;
            if (curJustification.Value == JustifyLeft)
            {
                previousJustifyBtn.Enabled = false;
                nextJustifyBtn.Enabled = true;
                justificationValue.TextDatabaseKey = "Edit.TextJustify_" + _justficationValues[0];
            }
            else if (curJustification.Value == JustifyCenter)
            {
                previousJustifyBtn.Enabled = true;
                nextJustifyBtn.Enabled = true;
                justificationValue.TextDatabaseKey = "Edit.TextJustify_" + _justficationValues[1];
            }
            else
            {
                previousJustifyBtn.Enabled = true;
                nextJustifyBtn.Enabled = false;
                justificationValue.TextDatabaseKey = "Edit.TextJustify_" + _justficationValues[2];
            }
        }

        /// <summary>
        /// Disables a direction when one more PanAmt step would reach or cross the bound, not only
        /// when the caption is already at it. Example: XLoc 80, PanAmt 25, MaxX 100 gives 105 &gt;=
        /// 100, so Right is disabled even though there is 20 of room left.
        /// </summary>
        private void UpdateMoveButtons()
        {
            // right
            if ((MyController.XLoc + MyController.PanAmt) >= MyController.MaxX)
            {
                mBtnRight.Enabled = false;
            }
            else
            {
                mBtnRight.Enabled = true;
            }

            // left
            if ((MyController.XLoc - MyController.PanAmt) <= MyController.MinX)
            {
                mBtnLeft.Enabled = false;
            }
            else
            {
                mBtnLeft.Enabled = true;
            }

            // down
            if ((MyController.YLoc + MyController.PanAmt) >= MyController.MaxY)
            {
                mBtnDown.Enabled = false;
            }
            else
            {
                mBtnDown.Enabled = true;
            }

            // up
            if ((MyController.YLoc - MyController.PanAmt) <= MyController.MinY)
            {
                mBtnUp.Enabled = false;
            }
            else
            {
                mBtnUp.Enabled = true;
            }
        }

        #endregion Button helper


			/// <summary>
			/// Builds a square preview whose side is the larger viewer dimension (854 for the
			/// 854x854 viewer) and hands it to the viewer. Errors are logged, not thrown, and
			/// _rendering is cleared after the catch, so a failed render still leaves the form
			/// usable.
			/// </summary>
			public void  RenderImage()
		        {
		            // Guards against re-entry; a nested call returns at once without rendering.
		            if (_rendering)
		            {
		                return;
		            }
		            try
		            {
		                _rendering = true;
		                int size = (previewViewer.Width > previewViewer.Height ? previewViewer.Width :
		                    previewViewer.Height);
                        System.Drawing.Image image = MyController.GetPreviewImage(size);
		
		                previewViewer.PreRenderedImageSource = image;

                        // The returned image is disposed here right after it is assigned, so the
                        // viewer's setter must not keep using the object it was given.
                        if (image != null)
                        {
                            image.Dispose();
                            image = null;
                        }
		            }
		            catch (Exception ex)
		            {
		                _logger.LogErr("Exception occurred in FormEditAddText.RenderImage() : {0}.", ex.Message);
		            }

		            _rendering = false;
		        }

        #region Implement FormEditAddText.IController AS Renamed To Kioskitem.ITextEditPanel interface
        /// <summary>
        /// Always reports the panel as closed, and writes to it are ignored.
        /// </summary>
        public bool editPanelClosed {get {return true;} set{}}
        public void anybuttonclicked(String tag) { }
        public virtual void editPanelClosedNamed(string tag) { }

        // just fulfill interface requirements for FormEditAddText
        public virtual bool sizeUpEnabled { get { return true; } set { } }
        public virtual bool sizeDownEnabled { get { return true; } set { } }

        /// <summary>
        /// Reads come from the controller. The setter ignores its value, so justification changes
        /// must go through MyController.Justification, as the arrow handlers do.
        /// </summary>
        public IEditParameter Justification { get { return MyController.Justification; } set { } }

        public int MaxColorNum { get { return MyController.MaxColorNum; } }
        public int MinColorNum { get { return MyController.MinColorNum; } }
        /// <summary>
        /// Read-only in effect: assigning CurrentColor does nothing, while CurrentColorNum below
        /// does forward to the controller.
        /// </summary>
        public System.Drawing.Color CurrentColor { get { return MyController.CurrentColor; } set { } }
        public int CurrentColorNum { get { return MyController.CurrentColorNum; } set { MyController.CurrentColorNum = value; } }

        public int MaxFontNum { get { return MyController.MaxFontNum; } }
        public int MinFontNum { get { return MyController.MinFontNum; } }
        public string CurrentFont { get { return MyController.CurrentFont; } set { } }
        public int CurrentFontNum { get { return MyController.CurrentFontNum; } set { MyController.CurrentFontNum = value; } }

        /// <summary>
        /// Like XLoc, the YLoc, MaxX, MinX, MaxY, MinY and PanAmt setters below ignore their
        /// values. The lower-case xLocation, yLocation and min/max Loc properties forward writes to
        /// the controller.
        /// </summary>
        public double XLoc { get { return MyController.XLoc; } set { } }

        public double xLocation { get { return MyController.xLocation; } set { MyController.xLocation = value; } }
        public double yLocation { get { return MyController.yLocation; } set { MyController.yLocation = value; } }
        public double YLoc { get { return MyController.YLoc; } set { } }
        public double MaxX { get { return MyController.MaxX; } set { } }
        public double MinX { get { return MyController.MinX; } set { } }
        public double MaxY { get { return MyController.MaxY; } set { } }
        public double MinY { get { return MyController.MinY; } set { } }
        public double PanAmt { get { return MyController.PanAmt; } set { } }
        public double maxXLoc { get { return MyController.maxXLoc; } set { MyController.maxXLoc = value; } }
        public double minXLoc { get { return MyController.minXLoc; } set { MyController.minXLoc = value; } }
        public double maxYLoc { get { return MyController.maxYLoc; } set { MyController.maxYLoc = value; } }
        public double minYLoc { get { return MyController.minYLoc; } set { MyController.minYLoc = value; } }

        /// <summary>
        /// Caption cannot be set through this interface; only CaptionSoFar forwards writes.
        /// </summary>
        public string Caption { get { return MyController.Caption; } set { } }

        /// <summary>
        /// These forward straight to the controller, without rendering or refreshing buttons as the
        /// click handlers do.
        /// </summary>
        public void MoveDown() { MyController.MoveDown(); }
        public void MoveUp() { MyController.MoveUp(); }
        public void MoveRight() { MyController.MoveRight(); }
        public void MoveLeft() { MyController.MoveLeft(); }

        public string CaptionSoFar { get { return MyController.CaptionSoFar; } set { MyController.CaptionSoFar = value; } }
        public void RotateText() { MyController.RotateText(); }

        #region Other members not used by FormEditAddText
        /// <summary>
        /// Plain stored values that are not forwarded to the controller.
        /// </summary>
        public TextJustification Justification2{ get; set; }
        /// <summary>
        /// With a caption set, this applies the same YLoc/MinY test as UpdateMoveButtons. With a
        /// null caption it tests yLocation against minYLoc instead. The three properties below
        /// follow the same pattern for their own directions.
        /// </summary>
        public virtual bool moveUpEnabled {get {if (MyController.Caption != null) {if ((MyController.YLoc - MyController.PanAmt) <= MyController.MinY) {return false;} return true;}
                if ((MyController.yLocation - MyController.PanAmt) <= MyController.minYLoc) { return false; } return true;}
            set { } }
        public virtual bool moveDownEnabled {get {if (MyController.Caption != null) { if ((MyController.YLoc + MyController.PanAmt) >= MyController.MaxY) { return false; } return true; }
                if ((MyController.yLocation + MyController.PanAmt) >= MyController.maxYLoc) { return false; } return true;}
            set { } }
        public virtual bool moveLeftEnabled {get {if (MyController.Caption != null) {if ((MyController.XLoc - MyController.PanAmt) <= MyController.MinX) {return false;} return true;}
                if ((MyController.xLocation - MyController.PanAmt) <= MyController.minXLoc) { return false; } return true;}
            set { } }
        public virtual bool moveRightEnabled {get {if (MyController.Caption != null) {if ((MyController.XLoc + MyController.PanAmt) >= MyController.MaxX) {return false;} return true;}
                if ((MyController.xLocation + MyController.PanAmt) >= MyController.maxXLoc) { return false; } return true;}
            set { } }
        /// <summary>
        /// Plain auto-properties: they only hold what is assigned and affect no control on this
        /// form.
        /// </summary>
        public bool zoomInEnabled { get; set; }
        public bool zoomOutEnabled { get; set; }
        public bool colorEnabled { get; set; }
        public bool fontEnabled { get; set; }
        public bool alignmentEnabled { get; set; }
        public bool positionEnabled { get; set; }
        public bool addTextEnabled { get; set; }
        public bool editTextEnabled { get; set; }
        public bool deleteTextEnabled { get; set; }
        #endregion
        #endregion


    }
}
