/*
 * Shows a kiosk menu as a fixed grid of up to twelve icon buttons or, when allowed, as a centred
 * row of tall price buttons built at runtime. On activation it reads the more-shopping state from
 * the controller, tells the controller which menu is being entered, decides whether every item has
 * the starting-price data tall buttons need, and then draws the menu. Each button stores its item
 * index in Tag, so one click handler serves both kinds and hands that index to the controller.
 * ViewBusy is raised at the start of each handler, and DisplayMenu lowers it once drawing is done.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using Velneto.PM.GUIComponents;
using Velneto.PM.KioskMenuManagement;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Summary description for FormKioskMenuXL.
    /// </summary>
    public class FormKioskMenuXL : KioskFormBaseXL, IKioskViewTransition
    {
        #region State Variables

        /// <summary>
        /// Set from the controller on each activation and used by HandleTimeout to choose between
        /// base and controller timeout handling.
        /// </summary>
        private bool _moreShoppingMode = false;
        /// <summary>
        /// Comes from the view's "Tall" attribute; stays false when the attribute is missing or
        /// does not parse as a boolean.
        /// </summary>
        private bool viewAllowsTallButtons = false;
        /// <summary>
        /// Recomputed on every activation and read by DisplayMenu to pick the button layout.
        /// </summary>
        private bool useTallButtons = false;
        private string _menuName;
        private LoggingHelper _logger;

        #endregion

        #region Layout

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds the designer buttons in order 1 to 12, so array index i is button i+1 and matches
        /// the controller's item index i.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel[] _buttons;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button3;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button4;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button8;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button7;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button6;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button5;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button12;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button11;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button10;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel button9;
        /// <summary>
        /// Null whenever the icon grid is in use; otherwise rebuilt from scratch by each
        /// DisplayMenu call.
        /// </summary>
        private TallServiceLevelButton[] _tallButtons;

        /// <summary>
        /// The `as` cast yields null when the controller does not implement this interface.
        /// </summary>
        private FormKioskMenu.IController MyController
        {
            get { return Controller as FormKioskMenu.IController; }
        }
        private FormKioskMenu.IController2 MyController2
        {
            get { return Controller as FormKioskMenu.IController2; }
        }
        #endregion

        #region Constructor/Destructor
        public FormKioskMenuXL(ViewSettings viewSettings) : base(viewSettings)
        {
            // This call is needed by the Window Forms Designer.
            InitializeComponent();

            _logger = new LoggingHelper("FormKioskMenuXL");

            // Both a missing attribute (empty default) and an empty value fall back to the root
            // menu.
            _menuName = viewSettings.Navigator.GetAttribute("StartMenu", String.Empty);
            if (_menuName == null  ||  _menuName.Length == 0)
            {
                _menuName = KioskMenuManager.Mgr.RootMenu;
            }

            bool.TryParse(viewSettings.Navigator.GetAttribute("Tall", String.Empty), out viewAllowsTallButtons);

            // Must come after InitializeComponent, because the button fields are null until the
            // designer code creates them.
            _buttons = new ImageButtonWithLabel[]
                {
                    button1, button2, button3, button4, button5, button6,
                    button7, button8, button9, button10, button11, button12
                };
        }

        protected override void Dispose(bool disposing)
        {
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
        /// Lays out three rows of four buttons at x 114, 440, 759, 1085 and y 164, 460, 756 on a
        /// 1920x1080 client area. Every button shares menuButton_Click, and Tag is left unset here
        /// until SetupMenuButton assigns it.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button8 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button12 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button11 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button10 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.button9 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            //
            // button1
            //
            this.button1.ButtonSize = new System.Drawing.Size(180, 180);
            this.button1.Checked = false;
            this.button1.DatabaseKey = "FormKioskMenu.Blank";
            this.button1.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button1.Hilighted = false;
            this.button1.IdentifierForControl = null;
            this.button1.Location = new System.Drawing.Point(114, 164);
            this.button1.Name = "button1";
            this.button1.SecureLogging = false;
            this.button1.Size = new System.Drawing.Size(280, 260);
            this.button1.StaticContentControl = false;
            this.button1.TabIndex = 8;
            this.button1.Text = "label";
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = "MainMenu.NUpText";
            this.button1.TextDatabaseKey = null;
            this.button1.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button1.TextMargin = 0;
            this.button1.TextOpacity = ((byte)(255));
            this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1.TextUseParentText = false;
            this.button1.Trimming = System.Drawing.StringTrimming.Word;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button2
            //
            this.button2.ButtonSize = new System.Drawing.Size(180, 180);
            this.button2.Checked = false;
            this.button2.DatabaseKey = "FormKioskMenu.Blank";
            this.button2.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button2.Hilighted = false;
            this.button2.IdentifierForControl = null;
            this.button2.Location = new System.Drawing.Point(440, 164);
            this.button2.Name = "button2";
            this.button2.SecureLogging = false;
            this.button2.Size = new System.Drawing.Size(280, 260);
            this.button2.StaticContentControl = false;
            this.button2.TabIndex = 9;
            this.button2.Text = "label";
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = "MainMenu.NUpText";
            this.button2.TextDatabaseKey = null;
            this.button2.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = ((byte)(255));
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button3
            //
            this.button3.ButtonSize = new System.Drawing.Size(180, 180);
            this.button3.Checked = false;
            this.button3.DatabaseKey = "FormKioskMenu.Blank";
            this.button3.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button3.Hilighted = false;
            this.button3.IdentifierForControl = null;
            this.button3.Location = new System.Drawing.Point(759, 164);
            this.button3.Name = "button3";
            this.button3.SecureLogging = false;
            this.button3.Size = new System.Drawing.Size(280, 260);
            this.button3.StaticContentControl = false;
            this.button3.TabIndex = 10;
            this.button3.Text = "label";
            this.button3.TextAlignLocked = false;
            this.button3.TextColorKey = "MainMenu.NUpText";
            this.button3.TextDatabaseKey = null;
            this.button3.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button3.TextMargin = 0;
            this.button3.TextOpacity = ((byte)(255));
            this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button3.TextUseParentText = false;
            this.button3.Trimming = System.Drawing.StringTrimming.Word;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button4
            //
            this.button4.ButtonSize = new System.Drawing.Size(180, 180);
            this.button4.Checked = false;
            this.button4.DatabaseKey = "FormKioskMenu.Blank";
            this.button4.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button4.Hilighted = false;
            this.button4.IdentifierForControl = null;
            this.button4.Location = new System.Drawing.Point(1085, 164);
            this.button4.Name = "button4";
            this.button4.SecureLogging = false;
            this.button4.Size = new System.Drawing.Size(280, 260);
            this.button4.StaticContentControl = false;
            this.button4.TabIndex = 11;
            this.button4.Text = "label";
            this.button4.TextAlignLocked = false;
            this.button4.TextColorKey = "MainMenu.NUpText";
            this.button4.TextDatabaseKey = null;
            this.button4.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button4.TextMargin = 0;
            this.button4.TextOpacity = ((byte)(255));
            this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button4.TextUseParentText = false;
            this.button4.Trimming = System.Drawing.StringTrimming.Word;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button8
            //
            this.button8.ButtonSize = new System.Drawing.Size(180, 180);
            this.button8.Checked = false;
            this.button8.DatabaseKey = "FormKioskMenu.Blank";
            this.button8.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button8.Hilighted = false;
            this.button8.IdentifierForControl = null;
            this.button8.Location = new System.Drawing.Point(1085, 460);
            this.button8.Name = "button8";
            this.button8.SecureLogging = false;
            this.button8.Size = new System.Drawing.Size(280, 260);
            this.button8.StaticContentControl = false;
            this.button8.TabIndex = 15;
            this.button8.Text = "label";
            this.button8.TextAlignLocked = false;
            this.button8.TextColorKey = "MainMenu.NUpText";
            this.button8.TextDatabaseKey = null;
            this.button8.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button8.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button8.TextMargin = 0;
            this.button8.TextOpacity = ((byte)(255));
            this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button8.TextUseParentText = false;
            this.button8.Trimming = System.Drawing.StringTrimming.Word;
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button7
            //
            this.button7.ButtonSize = new System.Drawing.Size(180, 180);
            this.button7.Checked = false;
            this.button7.DatabaseKey = "FormKioskMenu.Blank";
            this.button7.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button7.Hilighted = false;
            this.button7.IdentifierForControl = null;
            this.button7.Location = new System.Drawing.Point(759, 460);
            this.button7.Name = "button7";
            this.button7.SecureLogging = false;
            this.button7.Size = new System.Drawing.Size(280, 260);
            this.button7.StaticContentControl = false;
            this.button7.TabIndex = 14;
            this.button7.Text = "label";
            this.button7.TextAlignLocked = false;
            this.button7.TextColorKey = "MainMenu.NUpText";
            this.button7.TextDatabaseKey = null;
            this.button7.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button7.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button7.TextMargin = 0;
            this.button7.TextOpacity = ((byte)(255));
            this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button7.TextUseParentText = false;
            this.button7.Trimming = System.Drawing.StringTrimming.Word;
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button6
            //
            this.button6.ButtonSize = new System.Drawing.Size(180, 180);
            this.button6.Checked = false;
            this.button6.DatabaseKey = "FormKioskMenu.Blank";
            this.button6.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button6.Hilighted = false;
            this.button6.IdentifierForControl = null;
            this.button6.Location = new System.Drawing.Point(440, 460);
            this.button6.Name = "button6";
            this.button6.SecureLogging = false;
            this.button6.Size = new System.Drawing.Size(280, 260);
            this.button6.StaticContentControl = false;
            this.button6.TabIndex = 13;
            this.button6.Text = "label";
            this.button6.TextAlignLocked = false;
            this.button6.TextColorKey = "MainMenu.NUpText";
            this.button6.TextDatabaseKey = null;
            this.button6.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button6.TextMargin = 0;
            this.button6.TextOpacity = ((byte)(255));
            this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button6.TextUseParentText = false;
            this.button6.Trimming = System.Drawing.StringTrimming.Word;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button5
            //
            this.button5.ButtonSize = new System.Drawing.Size(180, 180);
            this.button5.Checked = false;
            this.button5.DatabaseKey = "FormKioskMenu.Blank";
            this.button5.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button5.Hilighted = false;
            this.button5.IdentifierForControl = null;
            this.button5.Location = new System.Drawing.Point(114, 460);
            this.button5.Name = "button5";
            this.button5.SecureLogging = false;
            this.button5.Size = new System.Drawing.Size(280, 260);
            this.button5.StaticContentControl = false;
            this.button5.TabIndex = 12;
            this.button5.Text = "label";
            this.button5.TextAlignLocked = false;
            this.button5.TextColorKey = "MainMenu.NUpText";
            this.button5.TextDatabaseKey = null;
            this.button5.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button5.TextMargin = 0;
            this.button5.TextOpacity = ((byte)(255));
            this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button5.TextUseParentText = false;
            this.button5.Trimming = System.Drawing.StringTrimming.Word;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button12
            //
            this.button12.ButtonSize = new System.Drawing.Size(180, 180);
            this.button12.Checked = false;
            this.button12.DatabaseKey = "FormKioskMenu.Blank";
            this.button12.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button12.Hilighted = false;
            this.button12.IdentifierForControl = null;
            this.button12.Location = new System.Drawing.Point(1085, 756);
            this.button12.Name = "button12";
            this.button12.SecureLogging = false;
            this.button12.Size = new System.Drawing.Size(280, 260);
            this.button12.StaticContentControl = false;
            this.button12.TabIndex = 19;
            this.button12.Text = "label";
            this.button12.TextAlignLocked = false;
            this.button12.TextColorKey = "MainMenu.NUpText";
            this.button12.TextDatabaseKey = null;
            this.button12.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button12.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button12.TextMargin = 0;
            this.button12.TextOpacity = ((byte)(255));
            this.button12.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button12.TextUseParentText = false;
            this.button12.Trimming = System.Drawing.StringTrimming.Word;
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button11
            //
            this.button11.ButtonSize = new System.Drawing.Size(180, 180);
            this.button11.Checked = false;
            this.button11.DatabaseKey = "FormKioskMenu.Blank";
            this.button11.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button11.Hilighted = false;
            this.button11.IdentifierForControl = null;
            this.button11.Location = new System.Drawing.Point(759, 756);
            this.button11.Name = "button11";
            this.button11.SecureLogging = false;
            this.button11.Size = new System.Drawing.Size(280, 260);
            this.button11.StaticContentControl = false;
            this.button11.TabIndex = 18;
            this.button11.Text = "label";
            this.button11.TextAlignLocked = false;
            this.button11.TextColorKey = "MainMenu.NUpText";
            this.button11.TextDatabaseKey = null;
            this.button11.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button11.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button11.TextMargin = 0;
            this.button11.TextOpacity = ((byte)(255));
            this.button11.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button11.TextUseParentText = false;
            this.button11.Trimming = System.Drawing.StringTrimming.Word;
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button10
            //
            this.button10.ButtonSize = new System.Drawing.Size(180, 180);
            this.button10.Checked = false;
            this.button10.DatabaseKey = "FormKioskMenu.Blank";
            this.button10.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button10.Hilighted = false;
            this.button10.IdentifierForControl = null;
            this.button10.Location = new System.Drawing.Point(440, 756);
            this.button10.Name = "button10";
            this.button10.SecureLogging = false;
            this.button10.Size = new System.Drawing.Size(280, 260);
            this.button10.StaticContentControl = false;
            this.button10.TabIndex = 17;
            this.button10.Text = "label";
            this.button10.TextAlignLocked = false;
            this.button10.TextColorKey = "MainMenu.NUpText";
            this.button10.TextDatabaseKey = null;
            this.button10.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button10.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button10.TextMargin = 0;
            this.button10.TextOpacity = ((byte)(255));
            this.button10.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button10.TextUseParentText = false;
            this.button10.Trimming = System.Drawing.StringTrimming.Word;
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.menuButton_Click);
            //
            // button9
            //
            this.button9.ButtonSize = new System.Drawing.Size(180, 180);
            this.button9.Checked = false;
            this.button9.DatabaseKey = "FormKioskMenu.Blank";
            this.button9.FontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button9.Hilighted = false;
            this.button9.IdentifierForControl = null;
            this.button9.Location = new System.Drawing.Point(114, 756);
            this.button9.Name = "button9";
            this.button9.SecureLogging = false;
            this.button9.Size = new System.Drawing.Size(280, 260);
            this.button9.StaticContentControl = false;
            this.button9.TabIndex = 16;
            this.button9.Text = "label";
            this.button9.TextAlignLocked = false;
            this.button9.TextColorKey = "MainMenu.NUpText";
            this.button9.TextDatabaseKey = null;
            this.button9.TextFontCategory = ((Velneto.RetailPlatform.Media.TextCategory)(1));
            this.button9.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.button9.TextMargin = 0;
            this.button9.TextOpacity = ((byte)(255));
            this.button9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button9.TextUseParentText = false;
            this.button9.Trimming = System.Drawing.StringTrimming.Word;
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.menuButton_Click);
            //
            // FormKioskMenuXL
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.button12);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.MessageTextKey = "FormKioskMenu.Message";
            this.Name = "FormKioskMenuXL";
            this.ShowInTaskbar = false;
            this.Text = "FormKioskMenu";
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.button3, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.button5, 0);
            this.Controls.SetChildIndex(this.button6, 0);
            this.Controls.SetChildIndex(this.button7, 0);
            this.Controls.SetChildIndex(this.button8, 0);
            this.Controls.SetChildIndex(this.button9, 0);
            this.Controls.SetChildIndex(this.button10, 0);
            this.Controls.SetChildIndex(this.button11, 0);
            this.Controls.SetChildIndex(this.button12, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Implementation

        public void KioskViewActivated()
        {
            ViewBusy = true;

            // Read before EnteringForm because that call receives the flag.
            MoreShoppingMode = MyController.IsMoreShopping();

            MyController.EnteringForm(_menuName, MoreShoppingMode);

            SetupCurrentOrderIndicator();

            // Tall buttons need both the view attribute and the application-wide starting-price
            // option.
            useTallButtons = viewAllowsTallButtons && Velneto.MITETEC.Helpers.AdditionalAppOptionsHelper.Instance.ShowSlideInMenuStartingPrices;

            if (useTallButtons)
            {
                // The loop ends at the first item that fails, and one failing item switches the
                // whole menu to icons. For example, with three items where the second lacks
                // FormattedStartingPrice, the loop stops after index 1 and the grid is shown.
                for (int i = 0; useTallButtons && i < MyController.MenuItemCount; ++i)
                {
                    IAdditionalAppOptions itemOptions = AdditionalAppOptionsHelper.Instance[MyController2.MenuItemName(i)];
                    if (itemOptions == null)
                    {
                        _logger.LogWarn("Null IAdditionalAppOptions for {0}, not using tall buttons", MyController2.MenuItemName(i));
                        useTallButtons = false;
                    }
                    else if (string.IsNullOrWhiteSpace(itemOptions.StartingPriceProductID) ||
                            string.IsNullOrWhiteSpace(itemOptions.FormattedStartingPrice) ||
                            string.IsNullOrWhiteSpace(itemOptions.StartingPriceServiceLevelTag))
                    {
                        _logger.LogWarn("Something missing in IAdditionalAppOptions for {0}, not using tall buttons", MyController2.MenuItemName(i));
                        useTallButtons = false;
                    }
                }
            
            }

            // Also clears ViewBusy, which was set at the top of this method.
            DisplayMenu();
        }

        #endregion

        #region Event Handlers

        private void menuButton_Click(object sender, System.EventArgs e)
        {
            ViewBusy = true;

            // Unboxes the index stored in Tag by SetupMenuButton or SetupTallMenuButton.
            int button = (int)((Control)sender).Tag;

            // Redraws only when the controller returns true; on false there is no redraw and this
            // method does not clear ViewBusy.
            if (MyController.MenuButtonPressed(button))
            {
                DisplayMenu();
            }
        }

        #endregion

        #region Overriden Members

        public override bool QueueManagerButtonVisible
        {
            get { return true; }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return true; }
        }

        public override void HandleTimeout()
        {
            ViewBusy = true;

            // In more-shopping mode the base timeout runs; otherwise the controller handles it
            // only if it implements IKioskTimeoutHandler, and nothing happens if it does not.
            if (MoreShoppingMode)
            {
                base.HandleTimeout();
            }
            else
            {
                IKioskTimeoutHandler timeoutHandler = Controller as IKioskTimeoutHandler;
                if (timeoutHandler != null)
                {
                    timeoutHandler.HandleTimeout();
                }
            }

            ViewBusy = false;
        }

        public override void HandlePrevious()
        {
            ViewBusy = true;

            MyController.PreviousClicked();

            ViewBusy = false;
        }

        public override bool HandleStartOver()
        {
            ViewBusy = true;

            MyController.StartOverClicked();

            ViewBusy = false;

            return true;
        }

        #endregion

        #region Private Members

        private void DisplayMenu()
        {
            MessageTextKey = MyController.MenuInstructionsKey;

            // Old tall buttons are removed and disposed before rebuilding, so repeated redraws do
            // not stack controls or leak them.
            if (_tallButtons != null)
            {
                for (int i = 0; i < _tallButtons.Length; ++i)
                {
                    this.Controls.Remove(_tallButtons[i]);
                    _tallButtons[i].Dispose();
                }
                _tallButtons = null;
            }

            int count = MyController.MenuItemCount;
            // The first count grid buttons are filled and the rest hidden; items past the twelfth
            // get no button.
            if (!useTallButtons)
            {
                for (int i = 0; i < _buttons.Length; ++i)
                {
                    if (i < count)
                    {
                        SetupMenuButton(i);
                    }
                    else
                    {
                        ShowMenuButton(i, false);
                    }
                }
            }
            else
            {
                // hide icon buttons, since we'll show tall buttons instead
                for (int i = 0; i < _buttons.Length; ++i)
                {
                    ShowMenuButton(i, false);
                }
                _tallButtons = new TallServiceLevelButton[count];
                // tall button positioning
                int buttonWidth = 0;
                int buttonY = 241;
                int buttonX = 0;
                int buttonGapX = 20;
                for (int i = 0; i < count; ++i)
                {
                    SetupTallMenuButton(i);
                    this.Controls.Add(_tallButtons[i]);
                    if (buttonWidth == 0) // calc once
                    {
                        // Uses the first button's width for the whole row, then centres the row on
                        // x 741. With 3 buttons 300 wide and a 20 gap, the row is 940 wide, so the
                        // buttons start at x 271, 591 and 911.
                        buttonWidth = _tallButtons[0].Width * count + buttonGapX * (count - 1);
                        buttonX = 741 - (buttonWidth / 2); // center of screen
                    }
                    _tallButtons[i].Location = new Point(buttonX, buttonY);
                    // Keeps the runtime buttons above the hidden grid buttons and any other
                    // overlapping controls.
                    _tallButtons[i].BringToFront();

                    buttonX += _tallButtons[i].Width + buttonGapX;
                }
            }

            ViewBusy = false;
        }

        /// <summary>
        /// Image and label are resolved from database keys the controller supplies for the item.
        /// </summary>
        private void SetupMenuButton(int index)
        {
            _buttons[index].DatabaseKey = MyController.ButtonDatabaseKey(index);
            _buttons[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
            _buttons[index].Tag = index;

            ShowMenuButton(index, true);
        }

        private void ShowMenuButton(int index, bool show)
        {
            _buttons[index].Visible = show;
        }

        /// <summary>
        /// Each price field is copied only when present. ServiceLevel depends on
        /// StartingPriceServiceLevelValue, which the activation check does not test (it tests the
        /// tag string).
        /// </summary>
        private void SetupTallMenuButton(int index)
        {
            TallServiceLevelButton newButton = new TallServiceLevelButton();
            IAdditionalAppOptions itemOptions = AdditionalAppOptionsHelper.Instance[MyController2.MenuItemName(index)];
            if (itemOptions != null)
            {
                if (!string.IsNullOrWhiteSpace(itemOptions.StartingPriceProductID))
                {
                    newButton.DefaultProductID = itemOptions.StartingPriceProductID;
                }
                if (!string.IsNullOrWhiteSpace(itemOptions.FormattedStartingPrice))
                {
                    newButton.Price = itemOptions.FormattedStartingPrice;
                }
                if (itemOptions.StartingPriceServiceLevelValue.HasValue)
                {
                    newButton.ServiceLevel = itemOptions.StartingPriceServiceLevelValue.Value;
                }
            }
            newButton.Tag = index;
            // The button is detached from the form and disposed on the next DisplayMenu, together
            // with the rest of the row.
            newButton.Click += new EventHandler(menuButton_Click);
            _tallButtons[index] = newButton;
        }

        private bool MoreShoppingMode
        {
            get { return _moreShoppingMode; }
            set { _moreShoppingMode = value; }
        }

        private void SetupCurrentOrderIndicator()
        {
            String currentOrderText = MyController.CurrentOrderMessage;
        }

        #endregion
    }
}
