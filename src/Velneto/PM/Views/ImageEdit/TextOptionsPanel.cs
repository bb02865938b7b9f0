/*
 * Shows a kiosk side panel of buttons for styling text on an image: size up and down, color, font,
 * position and alignment, plus add, edit and delete buttons that appear only when requested. Every
 * wired button click goes through one handler, which passes the button's Tag string to the
 * controller, so the controller decides what each action does. The controller also supplies each
 * button's enabled state through UpdateButtons, while SetButtonState lets a caller toggle a single
 * button by a short name. Pressing OK reports the panel's name to the controller and then hides
 * the panel.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.ImageEdit
{
    public class TextOptionsPanel : KioskPanelBase
    {
		/// <summary>
		/// Only stored and returned through IsEditing; nothing else in this class reads it.
		/// </summary>
		private bool _isEditing = false;
		private System.ComponentModel.IContainer components;
        private LoggingHelper _logger;

        protected ImageButton mBtnPosition;
        protected ImageButton mBtnLarger;
        protected TransparentLabel arrowLabel;
        protected TransparentLabel mLblAlignment;
        protected TransparentLabel mLblPosition;
        protected ImageButton mBtnAlignment;
        protected ImageButton mBtnNextFont;
        protected TransparentLabel mLblNextFont;
        protected TransparentLabel mLblNextColor;
        protected ImageButton mBtnNextColor;
        private System.Windows.Forms.Timer timer1;
        protected ImageButton mBtnAddText;
        protected TransparentLabel AddTextLbl;
        protected TransparentLabel EditTextLbl;
        protected ImageButton mBtnEditText;
        protected ImageButton mBtnDeleteText;
        protected TransparentLabel DeleteTextLbl;
        private System.Windows.Forms.Timer timer2;
        protected ImageButton mBtnSmaller;
        /// <summary>
        /// Stays false in the single-argument constructor, so the add, edit and delete buttons and
        /// their labels start hidden there.
        /// </summary>
        private bool _showAddTextBtns = false;

        private ITextEditPanel _controller;

        /// <summary>
        /// InitializeComponent must run before the visibility lines, because the controls do not
        /// exist until it creates them.
        /// </summary>
        public TextOptionsPanel(ITextEditPanel controller)
        {
            _controller = controller;
            _logger = new LoggingHelper("TextOptionsPanel");

            InitializeComponent();
            mBtnEditText.Visible = _showAddTextBtns;
            EditTextLbl.Visible = _showAddTextBtns;
            mBtnAddText.Visible = _showAddTextBtns;
            AddTextLbl.Visible = _showAddTextBtns;
            mBtnDeleteText.Visible = _showAddTextBtns;
            DeleteTextLbl.Visible = _showAddTextBtns;
            
            // Runs after InitializeComponent, so it replaces the designer location with one flush
            // to the primary screen's right edge at y 81. For example, a 320-pixel-wide panel on a
            // 1280-pixel screen gets x = 960.
            Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 81);

            setTitle = "FormEditAddTextMyGreetings.TextOptions";
            setBackground = "TextPanel.Background";
            setLabelAlignment = ContentAlignment.MiddleCenter;

        }



        /// <summary>
        /// _showAddTextBtns must be assigned before InitializeComponent and the visibility lines,
        /// which read it.
        /// </summary>
        public TextOptionsPanel(ITextEditPanel controller, bool showAddTextBtns)
        {
            _controller = controller;
            _showAddTextBtns = showAddTextBtns;

            _logger = new LoggingHelper("TextOptionsPanel");

            InitializeComponent();
            mBtnEditText.Visible = _showAddTextBtns;
            EditTextLbl.Visible = _showAddTextBtns;
            mBtnAddText.Visible = _showAddTextBtns;
            AddTextLbl.Visible = _showAddTextBtns;
            mBtnDeleteText.Visible = _showAddTextBtns;
            DeleteTextLbl.Visible = _showAddTextBtns;

            Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 81);

            setTitle = "FormEditAddTextMyGreetings.TextOptions";
            setBackground = "TextPanel.Background";
            setLabelAlignment = ContentAlignment.MiddleCenter;

        }
		
		/// <summary>
		/// The components container owns both timers, so disposing it releases them.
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

		public bool IsEditing
		{
			set
			{
				_isEditing = value;
			}
			get
			{
				return _isEditing;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Each control is moved to child index 0 in turn, so the last one moved, mBtnDeleteText,
		/// ends up frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.mBtnPosition = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnLarger = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.arrowLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mLblAlignment = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mLblPosition = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mBtnAlignment = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnNextFont = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mLblNextFont = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mLblNextColor = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mBtnNextColor = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnSmaller = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnAddText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.AddTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.EditTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mBtnEditText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.mBtnDeleteText = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.DeleteTextLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 5;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Interval = 5;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// mBtnPosition
			// 
			this.mBtnPosition.DatabaseKey = "TED.Position";
			this.mBtnPosition.FontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnPosition.Hilighted = false;
			this.mBtnPosition.IdentifierForControl = null;
			this.mBtnPosition.Location = new System.Drawing.Point(40, 413);
			this.mBtnPosition.Name = "mBtnPosition";
			this.mBtnPosition.SecureLogging = false;
			this.mBtnPosition.Size = new System.Drawing.Size(75, 75);
			this.mBtnPosition.StaticContentControl = true;
			this.mBtnPosition.TabIndex = 85;
			this.mBtnPosition.Tag = "textPosition";
			this.mBtnPosition.Text = null;
			this.mBtnPosition.TextAlignLocked = false;
			this.mBtnPosition.TextColorKey = null;
			this.mBtnPosition.TextDatabaseKey = null;
			this.mBtnPosition.TextFontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnPosition.TextMargin = 0;
			this.mBtnPosition.TextOpacity = 255;
			this.mBtnPosition.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mBtnPosition.TextUseParentText = false;
			this.mBtnPosition.Trimming = System.Drawing.StringTrimming.Word;
			this.mBtnPosition.Click += new System.EventHandler(this.any_button_Click);
			// 
			// mBtnLarger
			// 
			this.mBtnLarger.AutoClickEnabled = true;
			this.mBtnLarger.AutoClicksPerSecond = 10F;
			this.mBtnLarger.DatabaseKey = "Common.SmallArrowUp";
			this.mBtnLarger.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnLarger.Hilighted = false;
			this.mBtnLarger.IdentifierForControl = null;
			this.mBtnLarger.Location = new System.Drawing.Point(201, 146);
			this.mBtnLarger.Name = "mBtnLarger";
			this.mBtnLarger.SecureLogging = false;
			this.mBtnLarger.Size = new System.Drawing.Size(75, 43);
			this.mBtnLarger.StaticContentControl = true;
			this.mBtnLarger.TabIndex = 88;
			this.mBtnLarger.TabStop = false;
			this.mBtnLarger.Tag = "textLarger";
			this.mBtnLarger.Text = null;
			this.mBtnLarger.TextAlignLocked = false;
			this.mBtnLarger.TextColorKey = null;
			this.mBtnLarger.TextDatabaseKey = null;
			this.mBtnLarger.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnLarger.TextMargin = 0;
			this.mBtnLarger.TextOpacity = 255;
			this.mBtnLarger.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mBtnLarger.TextUseParentText = false;
			this.mBtnLarger.Trimming = System.Drawing.StringTrimming.Word;
			this.mBtnLarger.Click += new System.EventHandler(this.any_button_Click);
			// 
			// arrowLabel
			// 
			this.arrowLabel.DatabaseKey = "Edit.TextSize";
			this.arrowLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.arrowLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.arrowLabel.ForeColor = System.Drawing.Color.White;
			this.arrowLabel.IdentifierForControl = null;
			this.arrowLabel.Location = new System.Drawing.Point(198, 228);
			this.arrowLabel.Name = "arrowLabel";
			this.arrowLabel.Size = new System.Drawing.Size(85, 48);
			this.arrowLabel.StaticContentControl = true;
			this.arrowLabel.TabIndex = 94;
			this.arrowLabel.Text = "textSizeLabel";
			this.arrowLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.arrowLabel.TextAlignLocked = false;
			this.arrowLabel.TextColorKey = null;
			this.arrowLabel.TextDatabaseKey = "Edit.TextSize";
			this.arrowLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.arrowLabel.TextMargin = 0;
			this.arrowLabel.TextOpacity = 255;
			this.arrowLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.arrowLabel.TextUseParentText = true;
			this.arrowLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mLblAlignment
			// 
			this.mLblAlignment.DatabaseKey = "Edit.AlignmentLabel";
			this.mLblAlignment.Font = new System.Drawing.Font("Arial", 10F);
			this.mLblAlignment.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblAlignment.ForeColor = System.Drawing.Color.White;
			this.mLblAlignment.IdentifierForControl = null;
			this.mLblAlignment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.mLblAlignment.Location = new System.Drawing.Point(193, 491);
			this.mLblAlignment.Name = "mLblAlignment";
			this.mLblAlignment.Size = new System.Drawing.Size(95, 58);
			this.mLblAlignment.StaticContentControl = true;
			this.mLblAlignment.TabIndex = 87;
			this.mLblAlignment.Text = "label";
			this.mLblAlignment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLblAlignment.TextAlignLocked = false;
			this.mLblAlignment.TextColorKey = null;
			this.mLblAlignment.TextDatabaseKey = "Edit.AlignmentLabel";
			this.mLblAlignment.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblAlignment.TextMargin = 0;
			this.mLblAlignment.TextOpacity = 255;
			this.mLblAlignment.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mLblAlignment.TextUseParentText = true;
			this.mLblAlignment.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mLblPosition
			// 
			this.mLblPosition.DatabaseKey = "Edit.PositionLabel";
			this.mLblPosition.Font = new System.Drawing.Font("Arial", 10F);
			this.mLblPosition.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblPosition.ForeColor = System.Drawing.Color.White;
			this.mLblPosition.IdentifierForControl = null;
			this.mLblPosition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.mLblPosition.Location = new System.Drawing.Point(34, 491);
			this.mLblPosition.Name = "mLblPosition";
			this.mLblPosition.Size = new System.Drawing.Size(95, 58);
			this.mLblPosition.StaticContentControl = true;
			this.mLblPosition.TabIndex = 86;
			this.mLblPosition.Text = "label";
			this.mLblPosition.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLblPosition.TextAlignLocked = false;
			this.mLblPosition.TextColorKey = null;
			this.mLblPosition.TextDatabaseKey = "Edit.PositionLabel";
			this.mLblPosition.TextFontCategory =Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblPosition.TextMargin = 0;
			this.mLblPosition.TextOpacity = 255;
			this.mLblPosition.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mLblPosition.TextUseParentText = true;
			this.mLblPosition.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mBtnAlignment
			// 
			this.mBtnAlignment.DatabaseKey = "TED.Alignment";
			this.mBtnAlignment.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnAlignment.Hilighted = false;
			this.mBtnAlignment.IdentifierForControl = null;
			this.mBtnAlignment.Location = new System.Drawing.Point(201, 413);
			this.mBtnAlignment.Name = "mBtnAlignment";
			this.mBtnAlignment.SecureLogging = false;
			this.mBtnAlignment.Size = new System.Drawing.Size(75, 75);
			this.mBtnAlignment.StaticContentControl = true;
			this.mBtnAlignment.TabIndex = 84;
			this.mBtnAlignment.Tag = "textAlignment";
			this.mBtnAlignment.Text = null;
			this.mBtnAlignment.TextAlignLocked = false;
			this.mBtnAlignment.TextColorKey = null;
			this.mBtnAlignment.TextDatabaseKey = null;
			this.mBtnAlignment.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnAlignment.TextMargin = 0;
			this.mBtnAlignment.TextOpacity = 255;
			this.mBtnAlignment.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mBtnAlignment.TextUseParentText = false;
			this.mBtnAlignment.Trimming = System.Drawing.StringTrimming.Word;
			this.mBtnAlignment.Click += new System.EventHandler(this.any_button_Click);
			// 
			// mBtnNextFont
			// 
			this.mBtnNextFont.DatabaseKey = "Edit.SelectTextStyle";
			this.mBtnNextFont.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnNextFont.Hilighted = false;
			this.mBtnNextFont.IdentifierForControl = null;
			this.mBtnNextFont.Location = new System.Drawing.Point(201, 286);
			this.mBtnNextFont.Name = "mBtnNextFont";
			this.mBtnNextFont.SecureLogging = false;
			this.mBtnNextFont.Size = new System.Drawing.Size(79, 79);
			this.mBtnNextFont.StaticContentControl = true;
			this.mBtnNextFont.TabIndex = 91;
			this.mBtnNextFont.Tag = "textFont";
			this.mBtnNextFont.Text = null;
			this.mBtnNextFont.TextAlignLocked = false;
			this.mBtnNextFont.TextColorKey = null;
			this.mBtnNextFont.TextDatabaseKey = null;
			this.mBtnNextFont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
			this.mBtnNextFont.TextMargin = 0;
			this.mBtnNextFont.TextOpacity = 255;
			this.mBtnNextFont.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mBtnNextFont.TextUseParentText = false;
			this.mBtnNextFont.Trimming = System.Drawing.StringTrimming.Word;
			this.mBtnNextFont.Click += new System.EventHandler(this.any_button_Click);
			// 
			// mLblNextFont
			// 
			this.mLblNextFont.DatabaseKey = "Edit.StyleLabel";
			this.mLblNextFont.Font = new System.Drawing.Font("Arial", 10F);
			this.mLblNextFont.FontCategory =Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblNextFont.ForeColor = System.Drawing.Color.White;
			this.mLblNextFont.IdentifierForControl = null;
			this.mLblNextFont.Location = new System.Drawing.Point(193, 364);
			this.mLblNextFont.Name = "mLblNextFont";
			this.mLblNextFont.Size = new System.Drawing.Size(95, 58);
			this.mLblNextFont.StaticContentControl = true;
			this.mLblNextFont.TabIndex = 90;
			this.mLblNextFont.Text = "label";
			this.mLblNextFont.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLblNextFont.TextAlignLocked = false;
			this.mLblNextFont.TextColorKey = null;
			this.mLblNextFont.TextDatabaseKey = "Edit.StyleLabel";
			this.mLblNextFont.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblNextFont.TextMargin = 0;
			this.mLblNextFont.TextOpacity = 255;
			this.mLblNextFont.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mLblNextFont.TextUseParentText = true;
			this.mLblNextFont.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mLblNextColor
			// 
			this.mLblNextColor.DatabaseKey = "Edit.ColorLabel";
			this.mLblNextColor.Font = new System.Drawing.Font("Arial", 10F);
			this.mLblNextColor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblNextColor.ForeColor = System.Drawing.Color.White;
			this.mLblNextColor.IdentifierForControl = null;
			this.mLblNextColor.Location = new System.Drawing.Point(33, 364);
			this.mLblNextColor.Name = "mLblNextColor";
			this.mLblNextColor.Size = new System.Drawing.Size(95, 58);
			this.mLblNextColor.StaticContentControl = true;
			this.mLblNextColor.TabIndex = 93;
			this.mLblNextColor.Text = "label";
			this.mLblNextColor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLblNextColor.TextAlignLocked = false;
			this.mLblNextColor.TextColorKey = null;
			this.mLblNextColor.TextDatabaseKey = "Edit.ColorLabel";
			this.mLblNextColor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
			this.mLblNextColor.TextMargin = 0;
			this.mLblNextColor.TextOpacity = 255;
			this.mLblNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mLblNextColor.TextUseParentText = true;
            this.mLblNextColor.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnNextColor
            // 
            this.mBtnNextColor.DatabaseKey = "Edit.SelectTextColor";
            this.mBtnNextColor.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnNextColor.Hilighted = false;
            this.mBtnNextColor.IdentifierForControl = null;
            this.mBtnNextColor.Location = new System.Drawing.Point(40, 286);
            this.mBtnNextColor.Name = "mBtnNextColor";
            this.mBtnNextColor.SecureLogging = false;
            this.mBtnNextColor.Size = new System.Drawing.Size(79, 79);
            this.mBtnNextColor.StaticContentControl = true;
            this.mBtnNextColor.TabIndex = 92;
            this.mBtnNextColor.Tag = "textColor";
            this.mBtnNextColor.Text = null;
            this.mBtnNextColor.TextAlignLocked = false;
            this.mBtnNextColor.TextColorKey = null;
            this.mBtnNextColor.TextDatabaseKey = null;
            this.mBtnNextColor.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnNextColor.TextMargin = 0;
            this.mBtnNextColor.TextOpacity = 255;
            this.mBtnNextColor.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.TextUseParentText = false;
            this.mBtnNextColor.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnNextColor.Click += new System.EventHandler(this.any_button_Click);
            // 
            // mBtnSmaller
            // 
            this.mBtnSmaller.AutoClickEnabled = true;
            this.mBtnSmaller.AutoClicksPerSecond = 10F;
            this.mBtnSmaller.DatabaseKey = "Common.SmallArrowDown";
            this.mBtnSmaller.FontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnSmaller.Hilighted = false;
            this.mBtnSmaller.IdentifierForControl = null;
            this.mBtnSmaller.Location = new System.Drawing.Point(201, 195);
            this.mBtnSmaller.Name = "mBtnSmaller";
            this.mBtnSmaller.SecureLogging = false;
            this.mBtnSmaller.Size = new System.Drawing.Size(75, 43);
            this.mBtnSmaller.StaticContentControl = true;
            this.mBtnSmaller.TabIndex = 89;
            this.mBtnSmaller.TabStop = false;
            this.mBtnSmaller.Tag = "textSmaller";
            this.mBtnSmaller.Text = null;
            this.mBtnSmaller.TextAlignLocked = false;
            this.mBtnSmaller.TextColorKey = null;
            this.mBtnSmaller.TextDatabaseKey = null;
            this.mBtnSmaller.TextFontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnSmaller.TextMargin = 0;
            this.mBtnSmaller.TextOpacity = 255;
            this.mBtnSmaller.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.TextUseParentText = false;
            this.mBtnSmaller.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnSmaller.Click += new System.EventHandler(this.any_button_Click);
            // 
            // mBtnAddText
            // 
            this.mBtnAddText.DatabaseKey = "Edit.AddText";
            this.mBtnAddText.FontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnAddText.Hilighted = false;
            this.mBtnAddText.IdentifierForControl = null;
            this.mBtnAddText.Location = new System.Drawing.Point(39, 547);
            this.mBtnAddText.Name = "mBtnAddText";
            this.mBtnAddText.SecureLogging = false;
            this.mBtnAddText.Size = new System.Drawing.Size(75, 75);
            this.mBtnAddText.StaticContentControl = true;
            this.mBtnAddText.TabIndex = 95;
            this.mBtnAddText.Tag = "addText";
            this.mBtnAddText.Text = null;
            this.mBtnAddText.TextAlignLocked = false;
            this.mBtnAddText.TextColorKey = null;
            this.mBtnAddText.TextDatabaseKey = null;
            this.mBtnAddText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnAddText.TextMargin = 0;
            this.mBtnAddText.TextOpacity = 255;
            this.mBtnAddText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnAddText.TextUseParentText = false;
            this.mBtnAddText.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnAddText.Click += new System.EventHandler(this.any_button_Click);
            // 
            // AddTextLbl
            // 
            this.AddTextLbl.DatabaseKey = "Edit.AddMoreText";
            this.AddTextLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.AddTextLbl.FontCategory =Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
            this.AddTextLbl.ForeColor = System.Drawing.Color.White;
            this.AddTextLbl.IdentifierForControl = null;
            this.AddTextLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AddTextLbl.Location = new System.Drawing.Point(32, 625);
            this.AddTextLbl.Name = "AddTextLbl";
            this.AddTextLbl.Size = new System.Drawing.Size(95, 58);
            this.AddTextLbl.StaticContentControl = true;
            this.AddTextLbl.TabIndex = 96;
            this.AddTextLbl.Text = "label";
            this.AddTextLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AddTextLbl.TextAlignLocked = false;
            this.AddTextLbl.TextColorKey = null;
            this.AddTextLbl.TextDatabaseKey = "Edit.AddMoreText";
            this.AddTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
            this.AddTextLbl.TextMargin = 0;
            this.AddTextLbl.TextOpacity = 255;
            this.AddTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AddTextLbl.TextUseParentText = true;
            this.AddTextLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // EditTextLbl
            // 
            this.EditTextLbl.DatabaseKey = "Edit.ChangeText";
            this.EditTextLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.EditTextLbl.FontCategory =Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
            this.EditTextLbl.ForeColor = System.Drawing.Color.White;
            this.EditTextLbl.IdentifierForControl = null;
            this.EditTextLbl.Location = new System.Drawing.Point(33, 228);
            this.EditTextLbl.Name = "EditTextLbl";
            this.EditTextLbl.Size = new System.Drawing.Size(95, 58);
            this.EditTextLbl.StaticContentControl = true;
            this.EditTextLbl.TabIndex = 98;
            this.EditTextLbl.Text = "label";
            this.EditTextLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.EditTextLbl.TextAlignLocked = false;
            this.EditTextLbl.TextColorKey = null;
            this.EditTextLbl.TextDatabaseKey = "Edit.ChangeText";
            this.EditTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
            this.EditTextLbl.TextMargin = 0;
            this.EditTextLbl.TextOpacity = 255;
            this.EditTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.EditTextLbl.TextUseParentText = true;
            this.EditTextLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // mBtnEditText
            // 
            this.mBtnEditText.DatabaseKey = "Edit.AddText";
            this.mBtnEditText.FontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnEditText.Hilighted = false;
            this.mBtnEditText.IdentifierForControl = null;
            this.mBtnEditText.Location = new System.Drawing.Point(40, 146);
            this.mBtnEditText.Name = "mBtnEditText";
            this.mBtnEditText.SecureLogging = false;
            this.mBtnEditText.Size = new System.Drawing.Size(79, 79);
            this.mBtnEditText.StaticContentControl = true;
            this.mBtnEditText.TabIndex = 97;
            this.mBtnEditText.Tag = "editText";
            this.mBtnEditText.Text = null;
            this.mBtnEditText.TextAlignLocked = false;
            this.mBtnEditText.TextColorKey = null;
            this.mBtnEditText.TextDatabaseKey = null;
            this.mBtnEditText.TextFontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnEditText.TextMargin = 0;
            this.mBtnEditText.TextOpacity = 255;
            this.mBtnEditText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnEditText.TextUseParentText = false;
            this.mBtnEditText.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnEditText.Click += new System.EventHandler(this.any_button_Click);
            // 
            // mBtnDeleteText
            // 
            this.mBtnDeleteText.DatabaseKey = "PhotoBook.DeletePicture";
            this.mBtnDeleteText.FontCategory =Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnDeleteText.Hilighted = false;
            this.mBtnDeleteText.IdentifierForControl = null;
            this.mBtnDeleteText.Location = new System.Drawing.Point(200, 547);
            this.mBtnDeleteText.Name = "mBtnDeleteText";
            this.mBtnDeleteText.SecureLogging = false;
            this.mBtnDeleteText.Size = new System.Drawing.Size(75, 75);
            this.mBtnDeleteText.StaticContentControl = true;
            this.mBtnDeleteText.TabIndex = 99;
            this.mBtnDeleteText.Tag = "deleteText";
            this.mBtnDeleteText.Text = null;
            this.mBtnDeleteText.TextAlignLocked = false;
            this.mBtnDeleteText.TextColorKey = null;
            this.mBtnDeleteText.TextDatabaseKey = null;
            this.mBtnDeleteText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BUTTONS;
            this.mBtnDeleteText.TextMargin = 0;
            this.mBtnDeleteText.TextOpacity = 255;
            this.mBtnDeleteText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnDeleteText.TextUseParentText = false;
            this.mBtnDeleteText.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnDeleteText.Click += new System.EventHandler(this.any_button_Click);
            // 
            // DeleteTextLbl
            // 
            this.DeleteTextLbl.DatabaseKey = "Edit.DeleteText";
            this.DeleteTextLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.DeleteTextLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
            this.DeleteTextLbl.ForeColor = System.Drawing.Color.White;
            this.DeleteTextLbl.IdentifierForControl = null;
            this.DeleteTextLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DeleteTextLbl.Location = new System.Drawing.Point(192, 625);
            this.DeleteTextLbl.Name = "DeleteTextLbl";
            this.DeleteTextLbl.Size = new System.Drawing.Size(95, 58);
            this.DeleteTextLbl.StaticContentControl = true;
            this.DeleteTextLbl.TabIndex = 100;
            this.DeleteTextLbl.Text = "label";
            this.DeleteTextLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.DeleteTextLbl.TextAlignLocked = false;
            this.DeleteTextLbl.TextColorKey = null;
            this.DeleteTextLbl.TextDatabaseKey = "Edit.DeleteText";
            this.DeleteTextLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SUBTITLE;
            this.DeleteTextLbl.TextMargin = 0;
            this.DeleteTextLbl.TextOpacity = 255;
            this.DeleteTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DeleteTextLbl.TextUseParentText = true;
            this.DeleteTextLbl.Trimming = System.Drawing.StringTrimming.Word;
                        // 
            // TextOptionsPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(320, 689);
            this.ControlBox = false;
            this.Controls.Add(this.mBtnDeleteText);
            this.Controls.Add(this.DeleteTextLbl);
            this.Controls.Add(this.mBtnAddText);
            this.Controls.Add(this.AddTextLbl);
            this.Controls.Add(this.EditTextLbl);
            this.Controls.Add(this.mBtnEditText);
            this.Controls.Add(this.mBtnPosition);
            this.Controls.Add(this.mBtnLarger);
            this.Controls.Add(this.arrowLabel);
            this.Controls.Add(this.mLblAlignment);
            this.Controls.Add(this.mLblPosition);
            this.Controls.Add(this.mBtnAlignment);
            this.Controls.Add(this.mBtnNextFont);
            this.Controls.Add(this.mLblNextFont);
            this.Controls.Add(this.mLblNextColor);
            this.Controls.Add(this.mBtnNextColor);
            this.Controls.Add(this.mBtnSmaller);
            this.Location = new System.Drawing.Point(704, 79);
            this.Name = "TextOptionsPanel";
            this.Text = "TextOptionsPanel";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.FormEditPagePanel_Activated);
            this.Controls.SetChildIndex(this.mBtnSmaller, 0);
            this.Controls.SetChildIndex(this.mBtnNextColor, 0);
            this.Controls.SetChildIndex(this.mLblNextColor, 0);
            this.Controls.SetChildIndex(this.mLblNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnNextFont, 0);
            this.Controls.SetChildIndex(this.mBtnAlignment, 0);
            this.Controls.SetChildIndex(this.mLblPosition, 0);
            this.Controls.SetChildIndex(this.mLblAlignment, 0);
            this.Controls.SetChildIndex(this.arrowLabel, 0);
            this.Controls.SetChildIndex(this.mBtnLarger, 0);
            this.Controls.SetChildIndex(this.mBtnPosition, 0);
            this.Controls.SetChildIndex(this.mBtnEditText, 0);
            this.Controls.SetChildIndex(this.EditTextLbl, 0);
            this.Controls.SetChildIndex(this.AddTextLbl, 0);
            this.Controls.SetChildIndex(this.mBtnAddText, 0);
            this.Controls.SetChildIndex(this.DeleteTextLbl, 0);
            this.Controls.SetChildIndex(this.mBtnDeleteText, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region FORM EVENT HANDLERS

		private void timer2_Tick(object sender, System.EventArgs e)
		{
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
		}

        #endregion

        #region OK/Cancel event handlers
        /// <summary>
        /// Name is "TextOptionsPanel", as set in InitializeComponent, so the controller is notified
        /// under that name before the panel hides.
        /// </summary>
        public override void okButton_Click(System.Object sender, System.EventArgs e)
        {
            _controller.editPanelClosedNamed(base.Name);
            Visible = false;
            return;
        }
        #endregion

        #region WINDOWS EVENT HANDLERS
        private void FormEditPagePanel_Activated(System.Object sender, System.EventArgs e)
		{

		}
        #endregion

        #region Custom methods
        /// <summary>
        /// Copies each enabled flag from the controller, so call it after the controller's state
        /// changes to keep the buttons in step.
        /// </summary>
        public void UpdateButtons()
        {
            mBtnLarger.Enabled = _controller.sizeUpEnabled;
            mBtnSmaller.Enabled = _controller.sizeDownEnabled;
            mBtnNextColor.Enabled = _controller.colorEnabled;
            mBtnNextFont.Enabled = _controller.fontEnabled;
            mBtnPosition.Enabled = _controller.positionEnabled;
            mBtnAlignment.Enabled = _controller.alignmentEnabled;
            mBtnAddText.Enabled = _controller.addTextEnabled;
            mBtnEditText.Enabled = _controller.editTextEnabled;
            mBtnDeleteText.Enabled = _controller.deleteTextEnabled;
            return;
        }

        /// <summary>
        /// Names are matched case-sensitively and are not the Tag strings: "nextfont" is all
        /// lowercase while "nextColor" is camel case. An unknown name matches no case and changes
        /// nothing.
        /// </summary>
        public void SetButtonState(string name, bool state)
        {
            try
            {
                switch (name)
                {
                    case "position":
                        mBtnPosition.Enabled = state;
                        break;
                    case "larger":
                        mBtnLarger.Enabled = state;
                        break;
                    case "smaller":
                        mBtnSmaller.Enabled = state;
                        break;
                    case "alignment":
                        mBtnAlignment.Enabled = state;
                        break;
                    case "nextfont":
                        mBtnNextFont.Enabled = state;
                        break;
                    case "nextColor":
                        mBtnNextColor.Enabled = state;
                        break;
                    case "addText":
                        mBtnAddText.Enabled = state;
                        break;
                    case "editText":
                        mBtnEditText.Enabled = state;
                        break;
                    case "deleteText":
                        mBtnDeleteText.Enabled = state;
                        break;
                }
            }
            catch (Exception e)
            {
                // A failure is logged with the button name and exception text instead of being
                // rethrown, so the caller continues.
                _logger.LogErr("Problem disabling button {0}, {1}", name, e.ToString());
            }
            return;
        }

        /// <summary>
        /// Expects sender to be an ImageButton with a Tag. Every button wired here has one, such as
        /// "textLarger" or "deleteText", and that string is what the controller receives.
        /// </summary>
        protected virtual void any_button_Click(System.Object sender, System.EventArgs e)
        {
            _controller.anybuttonclicked(((ImageButton)sender).Tag.ToString());
            return;
        }
        #endregion
	}



}
