/*
 * Shows a paged kiosk panel of picture-edit buttons and passes each press to an IEditPicturePanel
 * controller as the button's tag. The button names come from a fixed comma list or from the
 * caller. CreateButtonLists reads each name's label key, image key and user mode from config into
 * parallel lists, and buttonsToDisplay then drops entries whose user mode is set but not enabled.
 * findTotalNumPages works out the page count from the entries that remain, and ShowHideButtons
 * maps entries onto the eight fixed buttons for the current page. Page 1 also shows four arrow
 * buttons, and with more than one page button8 becomes a pager that cycles through the pages.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormEditPicturePanelXL : KioskPanelBaseXL
    {
        // Fields
        protected bool LabelToTheRight;
        /// <summary>
        /// -1 means no page has been chosen yet; the constructors turn it into 1, and pages count
        /// from 1.
        /// </summary>
        private int _currentPanelPage = -1;
        private bool _isEditing;
        private bool _moveDownEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;
        private bool _moveUpEnabled = true;
        private int _numPanelPages;
        private bool _zoomInEnabled = true;
        private bool _zoomOutEnabled = true;
        private const int numberButtonsFirstPage = 6;
        private const int numberButtonsPerPage = 7;
        /// <summary>
        /// These four lists run in parallel, so entry i of each describes the same button; the name
        /// also becomes the button's tag, which is sent to the controller.
        /// </summary>
        private ArrayList _buttonDatabaseNames = new ArrayList();
        private ArrayList _buttonLabelNames = new ArrayList();
        private ArrayList _buttonNames = new ArrayList();
        private ArrayList _buttonUserModes = new ArrayList();
        private IEditPicturePanel _controller;
        private LoggingHelper _logger;
        /// <summary>
        /// Slots 0 to 7 hold button1 to button8 in order; page 1 fills slots 2 to 7, later pages
        /// fill slots 0 to 6, and slot 7 is the pager when there are several pages.
        /// </summary>
        private ImageButton[] panelButtons;
        private const char CommaSeparator = ',';

        protected int ButtonHeight = 0x4f;
        protected int ButtonsPerRow = 3;
        protected int ButtonWidth = 0x4f;
        protected int FirstButtonX = 0x2c;
        protected int FirstButtonY = 0x13f;
        protected int HorizButtonSpacing = 150;
        protected int LabelHeight = 0x2e;
        protected TextCategory LabelFont = TextCategory.ButtonSmall;
        protected int LabelWidth = 0x89;
        protected int VerticalButtonSpacing = 150;
        private IContainer components = null;
        private ImageButton moveDown;
        private ImageButton moveLeft;
        private ImageButton moveRight;
        private ImageButton moveUp;
        private ImageButtonWithLabel button1;
        private ImageButtonWithLabel button2;
        private ImageButtonWithLabel button4;
        private ImageButtonWithLabel button3;
        private ImageButtonWithLabel button6;
        private ImageButtonWithLabel button5;
        private ImageButtonWithLabel button8;
        private ImageButtonWithLabel button7;

        // Methods
        public FormEditPicturePanelXL(IEditPicturePanel controller)
        {
            // Each name is also a config section under EditPanelButtons, read by
            // CreateButtonLists.
            string panelTitles = "ZoomIn,ZoomOut,Rotate,Enhancement,ZoomCropEditButton,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,AddTextEditButton,SepiaEditButton," +
                "BritContEditButton,VibrancyEditButton,ColorAdjustEditButton";
            string[] titles = panelTitles.Split(CommaSeparator);
            this._controller = controller;
            this._logger = new LoggingHelper("FormEditPicturePanel");
            for (int i = 0; i < titles.Length; i++)
            {
                this._buttonNames.Add(titles[i].ToString());
            }
            this.InitializeComponent();
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            // Puts the panel against the right edge of the primary screen at y 0x51, replacing the
            // location set in InitializeComponent.
            base.Location = new Point(bounds.Width - base.Width, 0x51);
            // The order matters: the parallel lists must be filled before buttonsToDisplay filters
            // them, and the page count must use only the entries that survive the filter.
            this.CreateButtonLists();
            this.buttonsToDisplay();
            this.findTotalNumPages();
            // The field starts at -1 here, so the first page shown is 1.
            if (this.CurrentPagePanel == -1)
            {
                this.CurrentPagePanel = 1;
            }
            else if (this.CurrentPagePanel > this.NumPagePanel)
            {
                this.CurrentPagePanel = this.NumPagePanel;
            }
            if (this.NumPagePanel > 1)
            {
                this.setPageLabel();
            }
            FormEditPicturePanelXL form = this;

            ImageButton[] buttons = new ImageButton[] { 
                this.button1, 
                this.button2, 
                this.button3, 
                this.button4, 
                this.button5, 
                this.button6, 
                this.button7, 
                this.button8
            };

            // panelButtons must be set before ShowHideButtons, which indexes into it; setPageLabel
            // uses button8 directly, so it can run earlier.
            form.panelButtons = buttons;
            this.ShowHideButtons();
            base.setTitle = "EditPanel.EditPictures";
        }

        public FormEditPicturePanelXL(IEditPicturePanel controller, ArrayList ButtonNames)
        {
            this._controller = controller;
            this._logger = new LoggingHelper("FormEditPicturePanel");
            // The caller's list is kept by reference, so the removals in buttonsToDisplay also
            // shrink the list the caller holds.
            this._buttonNames = ButtonNames;
            this.InitializeComponent();
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            base.Location = new Point(bounds.Width - base.Width, 0x51);
            this.CreateButtonLists();
            this.buttonsToDisplay();
            this.findTotalNumPages();
            if (this.CurrentPagePanel == -1)
            {
                this.CurrentPagePanel = 1;
            }
            else if (this.CurrentPagePanel > this.NumPagePanel)
            {
                this.CurrentPagePanel = this.NumPagePanel;
            }
            if (this.NumPagePanel > 1)
            {
                this.setPageLabel();
            }
            FormEditPicturePanelXL form = this;

            ImageButton[] buttons = new ImageButton[] { 
                this.button1, 
                this.button2, 
                this.button3, 
                this.button4, 
                this.button5, 
                this.button6, 
                this.button7, 
                this.button8
            };

            form.panelButtons = buttons;
            this.ShowHideButtons();
            base.setTitle = "EditPanel.EditPictures";
        }

        /// <summary>
        /// i walks the user-mode list, which is never shortened here, while index tracks the same
        /// entry's position in the three lists that shrink. Example: the modes are empty, disabled
        /// and empty. i=0 keeps the entry (index becomes 1), i=1 removes position 1, and i=2 keeps
        /// the former third entry, which now sits at position 1 (index becomes 2).
        /// </summary>
        protected void buttonsToDisplay()
        {
            // The count is taken before the loop, so removals inside it do not cut the walk short.
            int count = this.buttonNames.Count;
            int index = 0;
            for (int i = 0; i < count; i++)
            {
                // An empty user mode means the button is always kept.
                if ((UserModeSettings.IsEnabled(this.buttonUserModes[i].ToString()) == true) || (this.buttonUserModes[i].ToString().Equals("") == true))
                {
                    index++;
                }
                else
                {
                    this.buttonNames.RemoveAt(index);
                    this.buttonLabelNames.RemoveAt(index);
                    this.buttonDatabaseNames.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Reads three values per name from the config section EditPanelButtons\&lt;name&gt;, each
        /// defaulting to an empty string.
        /// </summary>
        protected void CreateButtonLists()
        {
            for (int i = 0; i < this._buttonNames.Count; i++)
            {
                this._buttonLabelNames.Add(Velneto.RetailPlatform.Config.Cfg.GetString("EditPanelButtons\\" + this._buttonNames[i].ToString(), "LabelTextKey", ""));
                this._buttonDatabaseNames.Add(Velneto.RetailPlatform.Config.Cfg.GetString("EditPanelButtons\\" + this._buttonNames[i].ToString(), "DatabaseKey", ""));
                this._buttonUserModes.Add(Velneto.RetailPlatform.Config.Cfg.GetString("EditPanelButtons\\" + this._buttonNames[i].ToString(), "UserMode", ""));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every button is wired to this handler, including the arrows' auto-repeat clicks while
        /// they are held.
        /// </summary>
        protected virtual void any_button_Click(object sender, EventArgs e)
        {
            ImageButton button = (ImageButton)sender;
            if ((button.Tag.ToString() == "MoreEditsPaging"))
            {
                if ((this.CurrentPagePanel < this.NumPagePanel))
                {
                    this.CurrentPagePanel++;
                }
                else if ((this.CurrentPagePanel >= this.NumPagePanel))
                {
                    // Wraps from the last page back to the first. Example with 3 pages: (3 + 1) %
                    // 3 = 1.
                    this.CurrentPagePanel = ((this.CurrentPagePanel + 1) % this.NumPagePanel);
                }
            }
            else
            {
                // Arrows and edit buttons alike reach the controller only through their tag
                // string.
                this._controller.anyButtonClick(((Control)sender).Tag.ToString());
            }
            // Redraws after every press so that enable flags changed by the controller show at
            // once.
            this.ShowHideButtons();
        }

        public ArrayList buttonDatabaseNames
        {
            get
            {
                return this._buttonDatabaseNames;
            }
            set
            {
                this._buttonDatabaseNames = (ArrayList)value;
            }
        }

        public ArrayList buttonLabelNames
        {
            get
            {
                return this._buttonLabelNames;
            }
            set
            {
                this._buttonLabelNames = value;
            }
        }

        public ArrayList buttonNames
        {
            get
            {
                return this._buttonNames;
            }
            set
            {
                this._buttonNames = value;
            }
        }

        public ArrayList buttonUserModes
        {
            get
            {
                return this._buttonUserModes;
            }
            set
            {
                this._buttonUserModes = value;
            }
        }

        public int CurrentPagePanel
        {
            get
            {
                return this._currentPanelPage;
            }
            set
            {
                this._currentPanelPage = value;
            }
        }

        public void findTotalNumPages()
        {
            // Up to 6 entries fit on page 1 when there is no pager.
            if (this.buttonDatabaseNames.Count > 6)
            {
                // When paging, page 1 holds 5 entries because button8 becomes the pager, and each
                // later page holds 7. Example: 13 entries give 8/7 ≈ 1.14, plus 1 is 2.14, rounded
                // up to 3 pages holding 5, 7 and 1.
                double remaining = ((double)this.buttonDatabaseNames.Count) - 5d;
                double extraPages = remaining / 7d;
                double totalPages = extraPages + 1d;
                this.NumPagePanel = int.Parse(Math.Ceiling(totalPages).ToString());
            }
            else
            {
                this.NumPagePanel = 1;
            }
        }

        /// <summary>
        /// Builds four arrow buttons that repeat 10 clicks per second while held, and eight
        /// labelled buttons in two columns of four rows, odd numbers on the left at x 20 and even
        /// numbers on the right at x 0xe3. The arrows sit over the button1/button2 row, which is
        /// why page 1 hides those two.
        /// </summary>
        private void InitializeComponent()
        {
            this.moveLeft = new ImageButton();
            this.moveDown = new ImageButton();
            this.moveRight = new ImageButton();
            this.moveUp = new ImageButton();
            this.button1 = new ImageButtonWithLabel();
            this.button2 = new ImageButtonWithLabel();
            this.button4 = new ImageButtonWithLabel();
            this.button3 = new ImageButtonWithLabel();
            this.button6 = new ImageButtonWithLabel();
            this.button5 = new ImageButtonWithLabel();
            this.button8 = new ImageButtonWithLabel();
            this.button7 = new ImageButtonWithLabel();
            base.SuspendLayout();
            this.moveLeft.AutoClickEnabled = true;
            this.moveLeft.AutoClicksPerSecond = 10f;
            this.moveLeft.DatabaseKey = "Common.SmallArrowPrev";
            this.moveLeft.FontCategory = TextCategory.Button;
            this.moveLeft.Hilighted = false;
            this.moveLeft.IdentifierForControl = null;
            this.moveLeft.Location = new Point(0x6f, 230);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.SecureLogging = false;
            this.moveLeft.Size = new Size(0x2e, 0x47);
            this.moveLeft.StaticContentControl = true;
            this.moveLeft.TabIndex = 0x59;
            this.moveLeft.Tag = "moveLeft";
            this.moveLeft.Text = null;
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = TextCategory.Button;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = 0xff;
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.AutoClick += new EventHandler(this.any_button_Click);
            this.moveLeft.Click += new EventHandler(this.any_button_Click);
            this.moveDown.AutoClickEnabled = true;
            this.moveDown.AutoClicksPerSecond = 10f;
            this.moveDown.DatabaseKey = "Common.SmallArrowDown";
            this.moveDown.FontCategory = TextCategory.Button;
            this.moveDown.Hilighted = false;
            this.moveDown.IdentifierForControl = null;
            this.moveDown.Location = new Point(0xbf, 0x137);
            this.moveDown.Name = "moveDown";
            this.moveDown.SecureLogging = false;
            this.moveDown.Size = new Size(0x37, 0x2e);
            this.moveDown.StaticContentControl = true;
            this.moveDown.TabIndex = 0x5c;
            this.moveDown.Tag = "moveDown";
            this.moveDown.Text = null;
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = TextCategory.Button;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = 0xff;
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.AutoClick += new EventHandler(this.any_button_Click);
            this.moveDown.Click += new EventHandler(this.any_button_Click);
            this.moveRight.AutoClickEnabled = true;
            this.moveRight.AutoClicksPerSecond = 10f;
            this.moveRight.DatabaseKey = "Common.SmallArrowNext";
            this.moveRight.FontCategory = TextCategory.Button;
            this.moveRight.Hilighted = false;
            this.moveRight.IdentifierForControl = null;
            this.moveRight.Location = new Point(0x115, 230);
            this.moveRight.Name = "moveRight";
            this.moveRight.SecureLogging = false;
            this.moveRight.Size = new Size(0x2e, 0x47);
            this.moveRight.StaticContentControl = true;
            this.moveRight.TabIndex = 90;
            this.moveRight.Tag = "moveRight";
            this.moveRight.Text = null;
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = TextCategory.Button;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = 0xff;
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.AutoClick += new EventHandler(this.any_button_Click);
            this.moveRight.Click += new EventHandler(this.any_button_Click);
            this.moveUp.AutoClickEnabled = true;
            this.moveUp.AutoClicksPerSecond = 10f;
            this.moveUp.DatabaseKey = "Common.SmallArrowUp";
            this.moveUp.FontCategory = TextCategory.Button;
            this.moveUp.Hilighted = false;
            this.moveUp.IdentifierForControl = null;
            this.moveUp.Location = new Point(0xbf, 0xae);
            this.moveUp.Name = "moveUp";
            this.moveUp.SecureLogging = false;
            this.moveUp.Size = new Size(0x37, 0x2e);
            this.moveUp.StaticContentControl = true;
            this.moveUp.TabIndex = 0x5b;
            this.moveUp.Tag = "moveUp";
            this.moveUp.Text = null;
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = TextCategory.Button;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = 0xff;
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.AutoClick += new EventHandler(this.any_button_Click);
            this.moveUp.Click += new EventHandler(this.any_button_Click);
            this.button1.ButtonSize = new Size(0x6f, 0x5b);
            this.button1.Checked = false;
            this.button1.DatabaseKey = "";
            this.button1.FontCategory = TextCategory.ButtonSmall;
            this.button1.Hilighted = false;
            this.button1.IdentifierForControl = null;
            this.button1.Location = new Point(20, 190);
            this.button1.Name = "button1";
            this.button1.SecureLogging = false;
            this.button1.Size = new Size(0xbf, 0xaf);
            this.button1.StaticContentControl = true;
            this.button1.TabIndex = 0x5d;
            this.button1.Text = "button1";
            this.button1.TextAlign = ContentAlignment.TopCenter;
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = "Form.SmallButtonLabel";
            this.button1.TextDatabaseKey = "";
            this.button1.TextFontCategory = TextCategory.ButtonSmall;
            this.button1.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button1.TextMargin = 0;
            this.button1.TextOpacity = 0xff;
            this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1.TextUseParentText = false;
            this.button1.Trimming = System.Drawing.StringTrimming.Word;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.any_button_Click);
            this.button2.ButtonSize = new Size(0x6f, 0x5b);
            this.button2.Checked = false;
            this.button2.DatabaseKey = "";
            this.button2.FontCategory = TextCategory.ButtonSmall;
            this.button2.Hilighted = false;
            this.button2.IdentifierForControl = null;
            this.button2.Location = new Point(0xe3, 190);
            this.button2.Name = "button2";
            this.button2.SecureLogging = false;
            this.button2.Size = new Size(0xbf, 0xaf);
            this.button2.StaticContentControl = true;
            this.button2.TabIndex = 0x5e;
            this.button2.Text = "button2";
            this.button2.TextAlign = ContentAlignment.TopCenter;
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = "Form.SmallButtonLabel";
            this.button2.TextDatabaseKey = "";
            this.button2.TextFontCategory = TextCategory.ButtonSmall;
            this.button2.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = 0xff;
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.any_button_Click);
            this.button4.ButtonSize = new Size(0x6f, 0x5b);
            this.button4.Checked = false;
            this.button4.DatabaseKey = "";
            this.button4.FontCategory = TextCategory.ButtonSmall;
            this.button4.Hilighted = false;
            this.button4.IdentifierForControl = null;
            this.button4.Location = new Point(0xe3, 0x17e);
            this.button4.Name = "button4";
            this.button4.SecureLogging = false;
            this.button4.Size = new Size(0xbf, 0xaf);
            this.button4.StaticContentControl = true;
            this.button4.TabIndex = 0x60;
            this.button4.Text = "button4";
            this.button4.TextAlign = ContentAlignment.TopCenter;
            this.button4.TextAlignLocked = false;
            this.button4.TextColorKey = "Form.SmallButtonLabel";
            this.button4.TextDatabaseKey = "";
            this.button4.TextFontCategory = TextCategory.ButtonSmall;
            this.button4.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button4.TextMargin = 0;
            this.button4.TextOpacity = 0xff;
            this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button4.TextUseParentText = false;
            this.button4.Trimming = System.Drawing.StringTrimming.Word;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.any_button_Click);
            this.button3.ButtonSize = new Size(0x6f, 0x5b);
            this.button3.Checked = false;
            this.button3.DatabaseKey = "";
            this.button3.FontCategory = TextCategory.ButtonSmall;
            this.button3.Hilighted = false;
            this.button3.IdentifierForControl = null;
            this.button3.Location = new Point(20, 0x17e);
            this.button3.Name = "button3";
            this.button3.SecureLogging = false;
            this.button3.Size = new Size(0xbf, 0xaf);
            this.button3.StaticContentControl = true;
            this.button3.TabIndex = 0x5f;
            this.button3.Text = "button3";
            this.button3.TextAlign = ContentAlignment.TopCenter;
            this.button3.TextAlignLocked = false;
            this.button3.TextColorKey = "Form.SmallButtonLabel";
            this.button3.TextDatabaseKey = "";
            this.button3.TextFontCategory = TextCategory.ButtonSmall;
            this.button3.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button3.TextMargin = 0;
            this.button3.TextOpacity = 0xff;
            this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button3.TextUseParentText = false;
            this.button3.Trimming = System.Drawing.StringTrimming.Word;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.any_button_Click);
            this.button6.ButtonSize = new Size(0x6f, 0x5b);
            this.button6.Checked = false;
            this.button6.DatabaseKey = "";
            this.button6.FontCategory = TextCategory.ButtonSmall;
            this.button6.Hilighted = false;
            this.button6.IdentifierForControl = null;
            this.button6.Location = new Point(0xe3, 0x23e);
            this.button6.Name = "button6";
            this.button6.SecureLogging = false;
            this.button6.Size = new Size(0xbf, 0xaf);
            this.button6.StaticContentControl = true;
            this.button6.TabIndex = 0x62;
            this.button6.Text = "button6";
            this.button6.TextAlign = ContentAlignment.TopCenter;
            this.button6.TextAlignLocked = false;
            this.button6.TextColorKey = "Form.SmallButtonLabel";
            this.button6.TextDatabaseKey = "";
            this.button6.TextFontCategory = TextCategory.ButtonSmall;
            this.button6.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button6.TextMargin = 0;
            this.button6.TextOpacity = 0xff;
            this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button6.TextUseParentText = false;
            this.button6.Trimming = System.Drawing.StringTrimming.Word;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.any_button_Click);
            this.button5.ButtonSize = new Size(0x6f, 0x5b);
            this.button5.Checked = false;
            this.button5.DatabaseKey = "";
            this.button5.FontCategory = TextCategory.ButtonSmall;
            this.button5.Hilighted = false;
            this.button5.IdentifierForControl = null;
            this.button5.Location = new Point(20, 0x23e);
            this.button5.Name = "button5";
            this.button5.SecureLogging = false;
            this.button5.Size = new Size(0xbf, 0xaf);
            this.button5.StaticContentControl = true;
            this.button5.TabIndex = 0x61;
            this.button5.Text = "button5";
            this.button5.TextAlign = ContentAlignment.TopCenter;
            this.button5.TextAlignLocked = false;
            this.button5.TextColorKey = "Form.SmallButtonLabel";
            this.button5.TextDatabaseKey = "";
            this.button5.TextFontCategory = TextCategory.ButtonSmall;
            this.button5.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button5.TextMargin = 0;
            this.button5.TextOpacity = 0xff;
            this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button5.TextUseParentText = false;
            this.button5.Trimming = System.Drawing.StringTrimming.Word;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.any_button_Click);
            this.button8.ButtonSize = new Size(0x6f, 0x5b);
            this.button8.Checked = false;
            this.button8.DatabaseKey = "";
            this.button8.FontCategory = TextCategory.ButtonSmall;
            this.button8.Hilighted = false;
            this.button8.IdentifierForControl = null;
            this.button8.Location = new Point(0xe3, 0x2fe);
            this.button8.Name = "button8";
            this.button8.SecureLogging = false;
            this.button8.Size = new Size(0xbf, 0xaf);
            this.button8.StaticContentControl = true;
            this.button8.TabIndex = 100;
            this.button8.Text = "button8";
            this.button8.TextAlign = ContentAlignment.TopCenter;
            this.button8.TextAlignLocked = false;
            this.button8.TextColorKey = "Form.SmallButtonLabel";
            this.button8.TextDatabaseKey = "";
            this.button8.TextFontCategory = TextCategory.ButtonSmall;
            this.button8.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button8.TextMargin = 0;
            this.button8.TextOpacity = 0xff;
            this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button8.TextUseParentText = false;
            this.button8.Trimming = System.Drawing.StringTrimming.Word;
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.any_button_Click);
            this.button7.ButtonSize = new Size(0x6f, 0x5b);
            this.button7.Checked = false;
            this.button7.DatabaseKey = "";
            this.button7.FontCategory = TextCategory.ButtonSmall;
            this.button7.Hilighted = false;
            this.button7.IdentifierForControl = null;
            this.button7.Location = new Point(20, 0x2fe);
            this.button7.Name = "button7";
            this.button7.SecureLogging = false;
            this.button7.Size = new Size(0xbf, 0xaf);
            this.button7.StaticContentControl = true;
            this.button7.TabIndex = 0x63;
            this.button7.Text = "button7";
            this.button7.TextAlign = ContentAlignment.TopCenter;
            this.button7.TextAlignLocked = false;
            this.button7.TextColorKey = "Form.SmallButtonLabel";
            this.button7.TextDatabaseKey = "";
            this.button7.TextFontCategory = TextCategory.ButtonSmall;
            this.button7.TextImageRelation = TextImageRelation.ImageAboveText;
            this.button7.TextMargin = 0;
            this.button7.TextOpacity = 0xff;
            this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button7.TextUseParentText = false;
            this.button7.Trimming = System.Drawing.StringTrimming.Word;
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new EventHandler(this.any_button_Click);
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            base.ClientSize = new Size(0x1b6, 0x3d5);
            base.ControlBox = false;
            base.Controls.Add(this.button1);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button4);
            base.Controls.Add(this.button5);
            base.Controls.Add(this.button6);
            base.Controls.Add(this.button7);
            base.Controls.Add(this.button8);
            base.Controls.Add(this.moveRight);
            base.Controls.Add(this.moveLeft);
            base.Controls.Add(this.moveUp);
            base.Controls.Add(this.moveDown);
            base.Location = new Point(0x2ce, 0x51);
            base.Name = "FormEditPicturePanelXL";
            this.Text = "FormEditPicturePanel";
            base.TopMost = true;
            base.Controls.SetChildIndex(this.moveDown, 0);
            base.Controls.SetChildIndex(this.moveUp, 0);
            base.Controls.SetChildIndex(this.moveLeft, 0);
            base.Controls.SetChildIndex(this.moveRight, 0);
            base.Controls.SetChildIndex(this.button8, 0);
            base.Controls.SetChildIndex(this.button7, 0);
            base.Controls.SetChildIndex(this.button6, 0);
            base.Controls.SetChildIndex(this.button5, 0);
            base.Controls.SetChildIndex(this.button4, 0);
            base.Controls.SetChildIndex(this.button3, 0);
            base.Controls.SetChildIndex(this.button2, 0);
            base.Controls.SetChildIndex(this.button1, 0);
            base.ResumeLayout(false);
        }

        public bool IsEditing
        {
            get
            {
                return this._isEditing;
            }
            set
            {
                this._isEditing = value;
            }
        }

        public bool moveDownEnabled
        {
            get
            {
                return this._moveDownEnabled;
            }
            set
            {
                this._moveDownEnabled = value;
            }
        }

        public bool moveLeftEnabled
        {
            get
            {
                return this._moveLeftEnabled;
            }
            set
            {
                this._moveLeftEnabled = value;
            }
        }

        public bool moveRightEnabled
        {
            get
            {
                return this._moveRightEnabled;
            }
            set
            {
                this._moveRightEnabled = value;
            }
        }

        public bool moveUpEnabled
        {
            get
            {
                return this._moveUpEnabled;
            }
            set
            {
                this._moveUpEnabled = value;
            }
        }

        /// <summary>
        /// Only hides the panel and flags the controller; the instance keeps its page and lists, so
        /// it can be shown again.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            this._controller.editPanelClosed = true;
            base.Visible = false;
        }

        public int NumPagePanel
        {
            get
            {
                return this._numPanelPages;
            }
            set
            {
                this._numPanelPages = value;
            }
        }

        /// <summary>
        /// Searches slot 2 upward, using the same slot count as page 1 of ShowHideButtons, and
        /// matches on tag. The next redraw sets Enabled again for ZoomIn, ZoomOut and Rotate on
        /// page 1, and for every slot on later pages.
        /// </summary>
        public void SetButtonState(string name, bool state)
        {
            try
            {
                int count;
                int i;
                if (this.buttonNames.Count < 6)
                {
                    count = this.buttonNames.Count;

                }
                else if (this.NumPagePanel > 1)
                {
                    count = 5;

                }
                else
                {
                    count = 6;
                }
                for (i = 0; i < count; i++)
                {
                    ImageButton button = this.panelButtons[i + 2];
                    if (((Control)button).Tag.Equals(name))
                    {
                        ((Control)button).Enabled = state;

                    }
                }

            }
            catch (Exception exception)
            {
                // Any exception is logged with the button name and is not rethrown.
                this._logger.LogErr("Problem disabling button {0}, {1}", new object[] { name, exception.ToString() });
            }
        }

        private void ShowHideButtons()
        {
            int index = 0;
            if ((this.CurrentPagePanel == 1))
            {
                // The arrow states come from the controller's flags, not from this panel's own
                // move properties.
                this.moveUp.Enabled = this._controller.moveUpEnabled;
                this.moveDown.Enabled = this._controller.moveDownEnabled;
                this.moveLeft.Enabled = this._controller.moveLeftEnabled;
                this.moveRight.Enabled = this._controller.moveRightEnabled;
                this.moveDown.Visible = true;
                this.moveUp.Visible = true;
                this.moveLeft.Visible = true;
                this.moveRight.Visible = true;
                // The arrows occupy the top row, so its two buttons stay hidden on page 1.
                this.button1.Visible = false;
                this.button2.Visible = false;
                // Fewer than 6 entries shows them all; with several pages 5 are shown, leaving
                // button8 for the pager; otherwise 6 are shown.
                if ((this.buttonNames.Count < 6))
                {
                    index = this.buttonNames.Count;

                }
                else if ((this.NumPagePanel > 1))
                {
                    index = 5;

                }
                else
                {
                    index = 6;
                }
                for (int i = 0; i < index; i++)
                {
                    // Entry i goes into slot i + 2, so entries fill button3 through button8.
                    ImageButton button = this.panelButtons[(i + 2)];
                    button.Visible = true;
                    button.Name = this.buttonNames[i].ToString();
                    button.Tag = button.Name.ToString();
                    button.TextUseParentText = false;
                    button.DatabaseKey = this.buttonDatabaseNames[i].ToString();
                    button.TextDatabaseKey = this.buttonLabelNames[i].ToString();
                    // Only these three tags take their enabled state from the controller; other
                    // buttons keep whatever Enabled they already have.
                    if (button.Tag.Equals("ZoomIn"))
                    {
                        button.Enabled = this._controller.zoomInEnabled;
                    }
                    else if (button.Tag.Equals("ZoomOut"))
                    {
                        button.Enabled = this._controller.zoomOutEnabled;
                    }
                    else if (button.Tag.Equals("Rotate"))
                    {
                        button.Enabled = this._controller.rotateEnabled;
                    }
                }
                if ((this.NumPagePanel <= 1))
                {
                    // With a single page, the unused slots are hidden from the end down. Example:
                    // 4 entries hide slots 7 and 6.
                    for (int j = 7; j >= (index + 2); j--)
                    {
                        this.panelButtons[j].Visible = false;
                    }
                }
            }
            else
            {
                this.moveDown.Visible = false;
                this.moveUp.Visible = false;
                this.moveLeft.Visible = false;
                this.moveRight.Visible = false;
                // Counts the entries left after page 1's 5 and 7 for each earlier later page.
                // Example: 13 entries on page 3 give 13 - 5 - 7 = 1, shown from list position 12
                // in button1.
                index = ((this.buttonNames.Count - 5) - ((this.CurrentPagePanel - 2) * 7));
                int pageCount = index;
                if ((pageCount > 7))
                {
                    pageCount = 7;
                }
                for (int k = 0; k < pageCount; k++)
                {
                    ImageButton pageButton = this.panelButtons[k];
                    pageButton.Visible = true;
                    int nameIndex = (5 + ((this.CurrentPagePanel - 2) * 7)) + k;
                    pageButton.Name = this.buttonNames[nameIndex].ToString();
                    pageButton.Tag = pageButton.Name.ToString();
                    pageButton.DatabaseKey = this.buttonDatabaseNames[nameIndex].ToString();
                    pageButton.TextUseParentText = false;
                    pageButton.TextDatabaseKey = this.buttonLabelNames[nameIndex].ToString();
                    // Later-page buttons are always enabled when drawn.
                    pageButton.Enabled = true;
                }
                // Hides slots 6 down to pageCount; slot 7 is left alone because it is the pager.
                for (int m = 6; m >= pageCount; m--)
                {
                    this.panelButtons[m].Visible = false;
                }
            }
            if ((this.NumPagePanel > 1))
            {
                this.setPageLabel();
            }
        }

        /// <summary>
        /// Turns button8 into the pager. Its text comes from the Common.MoreEditsNofX string with
        /// the current and total page numbers substituted, and its MoreEditsPaging tag is what
        /// any_button_Click checks.
        /// </summary>
        protected void setPageLabel()
        {
            int currentPagePanel = this.CurrentPagePanel;
            int numPagePanel = this.NumPagePanel;

            string[] textParam = new string[2];

            textParam[0] = currentPagePanel.ToString();
            textParam[1] = numPagePanel.ToString();
            this.button8.TextUseParentText = true;
            this.button8.Text = MediaSupport.Instance.GetTextStringSubst("Common.MoreEditsNofX", textParam);
            this.button8.TextDatabaseKey = null;
            this.button8.Tag = "MoreEditsPaging";
            this.button8.DatabaseKey = "FormBatchCustomSelect2.MoreEdits";
        }

        /// <summary>
        /// Caps the page at NumPagePanel; a lower value is stored as given.
        /// </summary>
        public void setCurrentPagePanel(int page)
        {
            this.CurrentPagePanel = page;
            if ((this.CurrentPagePanel > this.NumPagePanel))
            {
                this.CurrentPagePanel = this.NumPagePanel;
            }
            if ((this.NumPagePanel > 1))
            {
                this.setPageLabel();
            }
            this.ShowHideButtons();
        }

        /// <summary>
        /// Lets the controller push changed zoom, rotate and arrow flags onto the buttons by
        /// redrawing the current page.
        /// </summary>
        public void UpdateButtons()
        {
            this.ShowHideButtons();
        }

        public bool zoomInEnabled
        {
            get
            {
                return this._zoomInEnabled;
            }
            set
            {
                this._zoomInEnabled = value;
            }
        }

        public bool zoomOutEnabled
        {
            get
            {
                return this._zoomOutEnabled;
            }
            set
            {
                this._zoomOutEnabled = value;
            }
        }
        // Nested Types
        private delegate void AutoEnhanceDelegate();
        private delegate void MoreEditsDelegate();
        public delegate void ZoomPanPropertiesReadyHandler();
    }
}
