/*
 * Kiosk main-menu screen with a column of up to nine tab buttons on the left. The right-hand area
 * shows a welcome panel, promotional top-screen controls, or a grid of application tiles for the
 * chosen tab. The constructor reads navigator attributes for the start menu and for the left and
 * right utility-button modes. Each activation subscribes to top-screen clicks, resets paging and
 * calls ShowMenu, which hides everything before DisplayMenu fills the tab column one page at a
 * time. Clicking a tab either launches a lone item directly or lays out that tab's applications as
 * tiles. All menu data, launch checks and cart data come through the controller cast as
 * MyController.
 */
namespace Velneto.PM.Views.SelroTor
{
    #region namespaces
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Device;
    using Velneto.PM.KioskMenuManagement;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.Logging;
    using Velneto.PM.Common.Session;
    using Velneto.PM.ModuleSupport.TopScreenModule;
    #endregion namespace

    /// <summary>
    /// Implements both transition interfaces: suspending unsubscribes from top-screen events, and
    /// reactivating re-runs the full activation path, so the menu is rebuilt each time the view
    /// returns.
    /// </summary>
    public class FormKioskMainMenu2 : KioskFormBase, IKioskViewTransition, IKioskViewTransition2
    {
        #region Fields
        /// <summary>
        /// Properties determine what Kiosk Invokes on this form transitions.
        /// We Want to Invoke Start Over and Previous
        /// </summary>
        private string _leftButtonMode = "language";
        /// <summary>
        /// Lower-cased mode for the right utility button; "setup" routes HandleStartOver to the
        /// setup flow, and any other value goes to the controller's start-over action.
        /// </summary>
        private string _rightButtonMode = "setup";
        /// <summary>
        /// Tag value that marks a tab as the paging control; menuButton_Click compares each clicked
        /// tab's Tag against it.
        /// </summary>
        private string _moreproductsstring = "moreproducts";
        /// <summary>
        /// Refreshed from the controller in ShowMenu. It hides the setup, hidden-setup and KKC
        /// buttons, shows the cart summary, and switches the welcome bitmap and the timeout
        /// handling.
        /// </summary>
        private bool _moreShoppingMode = false;
        /// <summary>
        /// Text key for the left button when it is not in language mode. The constructor swaps it
        /// to the previous label, and HandlePrevious overwrites it with the controller's language
        /// label.
        /// </summary>
        private string _previousLabelKey = "Language";
        /// <summary>
        /// Text key for the right button, returned by StartOverTextKey; it is replaced with the
        /// start-over label when the right mode is not "setup".
        /// </summary>
        private string _startOverLabelKey = "MenuItem.Setup";
        #endregion

        #region Controls
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The nine single-height tabs are stacked 73 pixels apart starting at y 85, so button1 is
        /// the top slot and button9 the bottom one.
        /// </summary>
        private Velneto.PM.Views.SelroTor.TopScreenTab button1;
        private Velneto.PM.Views.SelroTor.TopScreenTab button2;
        private Velneto.PM.Views.SelroTor.TopScreenTab button3;
        private Velneto.PM.Views.SelroTor.TopScreenTab button4;
        private Velneto.PM.Views.SelroTor.TopScreenTab button5;
        private Velneto.PM.Views.SelroTor.TopScreenTab button6;
        private Velneto.PM.Views.SelroTor.TopScreenTab button7;
        private Velneto.PM.Views.SelroTor.TopScreenTab button8;
        private Velneto.PM.Views.SelroTor.TopScreenTab button9;
        /// <summary>
        /// Double-height tab drawn over the area of button1 and button2 (y 114 to 226). DisplayMenu
        /// uses it in place of those two on the first page when the controller reports a
        /// double-button app.
        /// </summary>
        private Velneto.PM.Views.SelroTor.TopScreenTab doubleButton1;
        /// <summary>
        /// DoubleControl1 covers the top half of the right-hand area and DoubleControl2 the bottom
        /// half; each is the width of two quadrants.
        /// </summary>
        private Velneto.PM.Views.SelroTor.AppDoubleQuadrantControl DoubleControl1;
        private Velneto.PM.Views.SelroTor.AppDoubleQuadrantControl DoubleControl2;
        /// <summary>
        /// Promotional controls: TopControl1 spans the whole right-hand area and TopControl2 sits
        /// on the bottom-right quadrant; both raise TopScreenClicked.
        /// </summary>
        private Velneto.PM.Views.SelroTor.AppTopLevelControl TopControl1;
        private Velneto.PM.Views.SelroTor.AppQuadTopLevelControl TopControl2;
        /// <summary>
        /// QuadControl1 to QuadControl4 form a 2 by 2 grid, in the order top-left, top-right,
        /// bottom-left, bottom-right.
        /// </summary>
        private Velneto.PM.Views.SelroTor.AppQuadrantControl QuadControl1;
        private Velneto.PM.Views.SelroTor.AppQuadrantControl QuadControl2;
        private Velneto.PM.Views.SelroTor.AppQuadrantControl QuadControl3;
        private Velneto.PM.Views.SelroTor.AppQuadrantControl QuadControl4;

        /// <summary>
        /// Shown only in more-shopping mode, with the cart count and total; see
        /// SetupCurrentOrderIndicator.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel currentOrderIndicator;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton setupButton;
        /// <summary>
        /// Label in the top-left corner that triggers the same start-over path as setupButton.
        /// DisplayMenu shows it instead of setupButton when the controller reports setup as hidden.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel hiddenSetupButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton languageButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton languageSelectionButton;
        /// <summary>
        /// Visible only when the controller allows it and the form is not in more-shopping mode;
        /// clicks go straight to the controller.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton KKCButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox TopScreenBG;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox WelcomePanel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox BottomPanel;

        // Helper lists for configuration of the buttons
        private TopScreenTab[] _buttons;
        /// <summary>
        /// Holds every tab, including doubleButton1, so they can all be reset and disposed.
        /// _buttons instead holds the current page's slot order and is rebuilt by DisplayMenu.
        /// </summary>
        private TopScreenTab[] _allButtons;
        /// <summary>
        /// Tiles for the current layout, indexed by application order; DetermineAppButtonLayout
        /// replaces this array before each tab's tiles are filled.
        /// </summary>
        private IQuadControl[] _appbuttons;
        /// <summary>
        /// Every quadrant and double control, so hiding and disposing reach all of them whatever
        /// layout is active.
        /// </summary>
        private IQuadControl[] _allAppbuttons;

        #endregion

        #region PR_980_SkewedContent
        /// <summary>
        /// Okay, this is great, but who stores it? This needs to move to a logical property bag
        /// </summary>
        private string _menuName;
        /// <summary>
        /// Zero-based page of the tab column. It is reset on each activation, advanced by the
        /// more-products tab, and wrapped back to 0 by DisplayMenu when no items remain for the
        /// next page.
        /// </summary>
        private int _currentmenupage;
        #endregion

        #region Logging
        /// <summary>
        /// Logger named after the form; used for launch, layout and top-screen diagnostics.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        #endregion

        #region Construction
        /// <summary>
        /// InitializeComponent must run first, because the slot arrays built below capture the
        /// control references it creates.
        /// </summary>
        public FormKioskMainMenu2(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormKioskMainMenu2");

            #region PR_980_SkewedContent
            //  consume parameter settings
            string moreShoppingMode = viewSettings.Navigator.GetAttribute("MoreShoppingMode", "");
            // Menu whose items fill the tab column; ShowMenu and the paging tab pass it to
            // EnteringForm.
            _menuName = viewSettings.Navigator.GetAttribute("StartMenu", "");

            // Default StartMenu value to Root Menu.
            // Not sure what the use case is for not wanting to start at root - there is already a chain that will default 
            // to root if the requested menu isn't found, so the fall back is already root if something whacky is passed.
            if (_menuName == null || _menuName.Length == 0 ||
                (_menuName != null && _menuName.ToLower().Contains("root")))
            {
                // An empty name, or any name containing "root" in any letter case, is replaced by
                // the manager's root menu; for example "MainRoot" becomes RootMenu.
                _menuName = KioskMenuManager.Mgr.RootMenu;
            }

            // The local variable is reused to read each mode attribute; a blank or whitespace-only
            // value keeps the field's default.
            moreShoppingMode = viewSettings.Navigator.GetAttribute("LeftButtonMode", "");
            if (moreShoppingMode != null && moreShoppingMode.Trim().Length > 0)
            {
                // Trimmed and lower-cased because every later check compares against the
                // lower-case literals "language" and "setup".
                _leftButtonMode = moreShoppingMode.Trim().ToLower();
            }
            moreShoppingMode = viewSettings.Navigator.GetAttribute("RightButtonMode", "");
            if (moreShoppingMode != null && moreShoppingMode.Trim().Length > 0)
            {
                _rightButtonMode = moreShoppingMode.Trim().ToLower();
            }

            // Lame little "bit arrays"
            _buttons = new TopScreenTab[] { 
                button1, button2, button3, button4, button5, button6, button7, button8, button9 
            };

            _allButtons = new TopScreenTab[] { 
                doubleButton1, button1, button2, button3, button4, button5, button6, button7, button8, button9 
            };

            _appbuttons = new IQuadControl[] {
                QuadControl1, QuadControl2, QuadControl3, QuadControl4
            };

            _allAppbuttons = new IQuadControl[] {
                QuadControl1, QuadControl2, QuadControl3, QuadControl4, DoubleControl1, DoubleControl2
            };

            // Label keys follow the modes: any right mode other than setup shows the start-over
            // label, and any left mode other than language shows the previous label.
            if (_rightButtonMode.Equals("setup") == false)
            {
                _startOverLabelKey = "ICE_BTN_STARTOVER";  //  "Start Over"
            }
            if (_leftButtonMode.Equals("language") == false)
            {
                _previousLabelKey = "ICE_BTN_PREVIOUS"; // "Previous"
            }
            #endregion
        }
        #endregion

        #region Destruction
        /// <summary>
        /// Top-screen handlers are detached before the controls are disposed, so no click handler
        /// runs against disposed controls; components and then the base form are disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopListeningForEvents();

                foreach (TopScreenTab tst in _allButtons)
                {
                    tst.Dispose();
                }

                foreach (IQuadControl iqc in _allAppbuttons)
                {
                    iqc.Dispose();
                }

                TopScreenBG.Dispose();
                WelcomePanel.Dispose();
                BottomPanel.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.currentOrderIndicator = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.setupButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.hiddenSetupButton = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.languageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.languageSelectionButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.KKCButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.TopScreenBG = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.WelcomePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.BottomPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.QuadControl4 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
            this.QuadControl3 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
            this.QuadControl2 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
            this.QuadControl1 = new Velneto.PM.Views.SelroTor.AppQuadrantControl();
            this.TopControl1 = new Velneto.PM.Views.SelroTor.AppTopLevelControl();
            this.TopControl2 = new Velneto.PM.Views.SelroTor.AppQuadTopLevelControl();
            this.DoubleControl2 = new Velneto.PM.Views.SelroTor.AppDoubleQuadrantControl();
            this.DoubleControl1 = new Velneto.PM.Views.SelroTor.AppDoubleQuadrantControl();
            this.doubleButton1 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button9 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button8 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button7 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button6 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button5 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button4 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button3 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button2 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.button1 = new Velneto.PM.Views.SelroTor.TopScreenTab();
            this.SuspendLayout();
            // 
            // currentOrderIndicator
            // 
            this.currentOrderIndicator.DatabaseKey = "FormKioskMainMenu.CurrentOrderTextSingle";
            this.currentOrderIndicator.Font = new System.Drawing.Font("Arial", 10F);
            this.currentOrderIndicator.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
            this.currentOrderIndicator.ForeColor = System.Drawing.Color.Black;
            this.currentOrderIndicator.IdentifierForControl = null;
            this.currentOrderIndicator.Location = new System.Drawing.Point(558, 82);
            this.currentOrderIndicator.Name = "currentOrderIndicator";
            this.currentOrderIndicator.Size = new System.Drawing.Size(460, 26);
            this.currentOrderIndicator.StaticContentControl = true;
            this.currentOrderIndicator.TabIndex = 55;
            this.currentOrderIndicator.Text = "label";
            this.currentOrderIndicator.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.currentOrderIndicator.TextAlignLocked = false;
            this.currentOrderIndicator.TextColorKey = null;
            this.currentOrderIndicator.TextDatabaseKey = "FormKioskMainMenu.CurrentOrderTextSingle";
            this.currentOrderIndicator.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
            this.currentOrderIndicator.TextMargin = 0;
            this.currentOrderIndicator.TextOpacity = ((byte)(255));
            this.currentOrderIndicator.TextTrimming = System.Drawing.StringTrimming.Word;
            this.currentOrderIndicator.TextUseParentText = true;
            this.currentOrderIndicator.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // setupButton
            // 
            this.setupButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.setupButton.DatabaseKey = "TabbedTopScreen.SetupButton";
            this.setupButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.setupButton.Hilighted = false;
            this.setupButton.IdentifierForControl = null;
            this.setupButton.Location = new System.Drawing.Point(336, 707);
            this.setupButton.Name = "setupButton";
            this.setupButton.Size = new System.Drawing.Size(139, 49);
            this.setupButton.StaticContentControl = true;
            this.setupButton.TabIndex = 49;
            this.setupButton.Text = "setupButton";
            this.setupButton.TextAlignLocked = false;
            this.setupButton.TextColorKey = null;
            this.setupButton.TextDatabaseKey = "";
            this.setupButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.setupButton.TextMargin = 0;
            this.setupButton.TextOpacity = ((byte)(255));
            this.setupButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.setupButton.TextUseParentText = false;
            this.setupButton.Trimming = System.Drawing.StringTrimming.Word;
            this.setupButton.Click += new System.EventHandler(this.setupButton_Click);
            // 
            // hiddenSetupButton
            // 
            this.hiddenSetupButton.DatabaseKey = " ";
            this.hiddenSetupButton.Font = new System.Drawing.Font("Arial", 10F);
            this.hiddenSetupButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Footer;
            this.hiddenSetupButton.ForeColor = System.Drawing.Color.Black;
            this.hiddenSetupButton.IdentifierForControl = null;
            this.hiddenSetupButton.Location = new System.Drawing.Point(0, 0);
            this.hiddenSetupButton.Name = "hiddenSetupButton";
            this.hiddenSetupButton.Size = new System.Drawing.Size(115, 72);
            this.hiddenSetupButton.StaticContentControl = true;
            this.hiddenSetupButton.TabIndex = 74;
            this.hiddenSetupButton.Text = "label";
            this.hiddenSetupButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.hiddenSetupButton.TextAlignLocked = false;
            this.hiddenSetupButton.TextColorKey = null;
            this.hiddenSetupButton.TextDatabaseKey = " ";
            this.hiddenSetupButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Footer;
            this.hiddenSetupButton.TextMargin = 0;
            this.hiddenSetupButton.TextOpacity = ((byte)(255));
            this.hiddenSetupButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.hiddenSetupButton.TextUseParentText = true;
            this.hiddenSetupButton.Trimming = System.Drawing.StringTrimming.Word;
            this.hiddenSetupButton.Click += new System.EventHandler(this.hiddenSetupButton_Click);
            // 
            // languageButton
            // 
            this.languageButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.languageButton.DatabaseKey = "TabbedTopScreen.LanguageButton";
            this.languageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonSmall;
            this.languageButton.Hilighted = false;
            this.languageButton.IdentifierForControl = null;
            this.languageButton.Location = new System.Drawing.Point(481, 707);
            this.languageButton.Name = "languageButton";
            this.languageButton.Size = new System.Drawing.Size(139, 49);
            this.languageButton.StaticContentControl = true;
            this.languageButton.TabIndex = 50;
            this.languageButton.Text = "KKCButton";
            this.languageButton.TextAlignLocked = false;
            this.languageButton.TextColorKey = null;
            this.languageButton.TextDatabaseKey = "";
            this.languageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonSmall;
            this.languageButton.TextMargin = 0;
            this.languageButton.TextOpacity = ((byte)(255));
            this.languageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.languageButton.TextUseParentText = false;
            this.languageButton.Trimming = System.Drawing.StringTrimming.Word;
            this.languageButton.Click += new System.EventHandler(this.languageButton_Click);
            // 
            // languageSelectionButton
            // 
            this.languageSelectionButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.languageSelectionButton.DatabaseKey = "TabbedTopScreen.LanguageButton";
            this.languageSelectionButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonSmall;
            this.languageSelectionButton.Hilighted = false;
            this.languageSelectionButton.IdentifierForControl = null;
            this.languageSelectionButton.Location = new System.Drawing.Point(626, 707);
            this.languageSelectionButton.Name = "languageSelectionButton";
            this.languageSelectionButton.Size = new System.Drawing.Size(139, 49);
            this.languageSelectionButton.StaticContentControl = true;
            this.languageSelectionButton.TabIndex = 50;
            this.languageSelectionButton.Text = "LanguageSelectButton";
            this.languageSelectionButton.TextAlignLocked = false;
            this.languageSelectionButton.TextColorKey = null;
            this.languageSelectionButton.TextDatabaseKey = "LANGUAGE_SELECTION_BUTTON_LABEL";
            this.languageSelectionButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonSmall;
            this.languageSelectionButton.TextMargin = 0;
            this.languageSelectionButton.TextOpacity = ((byte)(255));
            this.languageSelectionButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.languageSelectionButton.TextUseParentText = false;
            this.languageSelectionButton.Trimming = System.Drawing.StringTrimming.Word;
            this.languageSelectionButton.Click += new System.EventHandler(this.languageSelectionButton_Click);
            // 
            // KKCButton
            // 
            this.KKCButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.KKCButton.DatabaseKey = "TabbedTopScreen.KKCButton";
            this.KKCButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.KKCButton.Hilighted = false;
            this.KKCButton.IdentifierForControl = null;
            this.KKCButton.Location = new System.Drawing.Point(771, 707);
            this.KKCButton.Name = "KKCButton";
            this.KKCButton.Size = new System.Drawing.Size(139, 49);
            this.KKCButton.StaticContentControl = false;
            this.KKCButton.TabIndex = 49;
            this.KKCButton.Text = "KKCButton";
            this.KKCButton.TextAlignLocked = false;
            this.KKCButton.TextColorKey = null;
            this.KKCButton.TextDatabaseKey = "FormKioskMainMenu.KKC";
            this.KKCButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.KKCButton.TextMargin = 0;
            this.KKCButton.TextOpacity = ((byte)(255));
            this.KKCButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.KKCButton.TextUseParentText = false;
            this.KKCButton.Trimming = System.Drawing.StringTrimming.Word;
            this.KKCButton.Click += new System.EventHandler(this.KKCButton_Click);
            // 
            // TopScreenBG
            // 
            this.TopScreenBG.DatabaseKey = "FormTabbedTopScreen.BGImage";
            this.TopScreenBG.Location = new System.Drawing.Point(0, 79);
            this.TopScreenBG.Name = "TopScreenBG";
            this.TopScreenBG.Size = new System.Drawing.Size(1024, 689);
            this.TopScreenBG.TabIndex = 58;
            // 
            // WelcomePanel
            // 
            this.WelcomePanel.DatabaseKey = "FormTabbedTopScreen.WelcomeScreen";
            this.WelcomePanel.Location = new System.Drawing.Point(333, 109);
            this.WelcomePanel.Name = "WelcomePanel";
            this.WelcomePanel.Size = new System.Drawing.Size(692, 587);
            this.WelcomePanel.TabIndex = 59;
            // 
            // BottomPanel
            // 
            this.BottomPanel.DatabaseKey = "MainMenu.2UpPanel";
            this.BottomPanel.Location = new System.Drawing.Point(333, 402);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(692, 293);
            this.BottomPanel.TabIndex = 60;
            // 
            // QuadControl4
            // 
            this.QuadControl4.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl4.IdentifierForControl = "imageButton1";
            this.QuadControl4.Location = new System.Drawing.Point(679, 403);
            this.QuadControl4.Name = "QuadControl4";
            this.QuadControl4.Size = new System.Drawing.Size(345, 293);
            this.QuadControl4.StaticContentControl = true;
            this.QuadControl4.TabIndex = 54;
            this.QuadControl4.Click += new System.EventHandler(this.appButton_Click);
            // 
            // QuadControl3
            // 
            this.QuadControl3.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl3.IdentifierForControl = "imageButton1";
            this.QuadControl3.Location = new System.Drawing.Point(333, 403);
            this.QuadControl3.Name = "QuadControl3";
            this.QuadControl3.Size = new System.Drawing.Size(345, 293);
            this.QuadControl3.StaticContentControl = true;
            this.QuadControl3.TabIndex = 53;
            this.QuadControl3.Click += new System.EventHandler(this.appButton_Click);
            // 
            // QuadControl2
            // 
            this.QuadControl2.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl2.IdentifierForControl = "imageButton1";
            this.QuadControl2.Location = new System.Drawing.Point(679, 109);
            this.QuadControl2.Name = "QuadControl2";
            this.QuadControl2.Size = new System.Drawing.Size(345, 293);
            this.QuadControl2.StaticContentControl = true;
            this.QuadControl2.TabIndex = 52;
            this.QuadControl2.Click += new System.EventHandler(this.appButton_Click);
            // 
            // QuadControl1
            // 
            this.QuadControl1.BackColor = System.Drawing.SystemColors.Control;
            this.QuadControl1.IdentifierForControl = "imageButton1";
            this.QuadControl1.Location = new System.Drawing.Point(333, 109);
            this.QuadControl1.Name = "QuadControl1";
            this.QuadControl1.Size = new System.Drawing.Size(345, 293);
            this.QuadControl1.StaticContentControl = true;
            this.QuadControl1.TabIndex = 51;
            this.QuadControl1.Click += new System.EventHandler(this.appButton_Click);
            // 
            // TopControl1
            // 
            this.TopControl1.BackColor = System.Drawing.SystemColors.Control;
            this.TopControl1.IdentifierForControl = "";
            this.TopControl1.Location = new System.Drawing.Point(333, 109);
            this.TopControl1.Name = "TopControl1";
            this.TopControl1.Size = new System.Drawing.Size(692, 588);
            this.TopControl1.StaticContentControl = true;
            this.TopControl1.TabIndex = 61;
            // 
            // TopControl2
            // 
            this.TopControl2.BackColor = System.Drawing.SystemColors.Control;
            this.TopControl2.IdentifierForControl = "";
            this.TopControl2.Location = new System.Drawing.Point(679, 403);
            this.TopControl2.Name = "TopControl2";
            this.TopControl2.Size = new System.Drawing.Size(345, 293);
            this.TopControl2.StaticContentControl = true;
            this.TopControl2.TabIndex = 51;
            // 
            // DoubleControl2
            // 
            this.DoubleControl2.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleControl2.IdentifierForControl = "applicationButton1";
            this.DoubleControl2.Location = new System.Drawing.Point(333, 402);
            this.DoubleControl2.Name = "DoubleControl2";
            this.DoubleControl2.Size = new System.Drawing.Size(692, 293);
            this.DoubleControl2.StaticContentControl = true;
            this.DoubleControl2.TabIndex = 62;
            this.DoubleControl2.Click += new System.EventHandler(this.appButton_Click);
            // 
            // DoubleControl1
            // 
            this.DoubleControl1.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleControl1.IdentifierForControl = "applicationButton1";
            this.DoubleControl1.Location = new System.Drawing.Point(333, 109);
            this.DoubleControl1.Name = "DoubleControl1";
            this.DoubleControl1.Size = new System.Drawing.Size(692, 293);
            this.DoubleControl1.StaticContentControl = true;
            this.DoubleControl1.TabIndex = 61;
            this.DoubleControl1.Click += new System.EventHandler(this.appButton_Click);
            // 
            // doubleButton1
            // 
            this.doubleButton1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.doubleButton1.Checked = false;
            this.doubleButton1.DatabaseKey = "TabbedTopScreen.TabPrintsAndEnlarge";
            this.doubleButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.doubleButton1.Hilighted = false;
            this.doubleButton1.IdentifierForControl = null;
            this.doubleButton1.Location = new System.Drawing.Point(0, 114);
            this.doubleButton1.Name = "doubleButton1";
            this.doubleButton1.Size = new System.Drawing.Size(332, 112);
            this.doubleButton1.StaticContentControl = false;
            this.doubleButton1.TabIndex = 13;
            this.doubleButton1.Text = "DoubleButton";
            this.doubleButton1.TextAlignLocked = false;
            this.doubleButton1.TextColorKey = null;
            this.doubleButton1.TextDatabaseKey = null;
            this.doubleButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.doubleButton1.TextMargin = 0;
            this.doubleButton1.TextOpacity = ((byte)(255));
            this.doubleButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.doubleButton1.TextUseParentText = false;
            this.doubleButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.doubleButton1.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button9
            // 
            this.button9.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button9.Checked = false;
            this.button9.DatabaseKey = "TabbedTopScreen.TabMoreProducts";
            this.button9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button9.Hilighted = false;
            this.button9.IdentifierForControl = null;
            this.button9.Location = new System.Drawing.Point(0, 669);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(332, 73);
            this.button9.StaticContentControl = false;
            this.button9.TabIndex = 21;
            this.button9.Text = "imageButton8";
            this.button9.TextAlignLocked = false;
            this.button9.TextColorKey = null;
            this.button9.TextDatabaseKey = null;
            this.button9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button9.TextMargin = 0;
            this.button9.TextOpacity = ((byte)(255));
            this.button9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button9.TextUseParentText = false;
            this.button9.Trimming = System.Drawing.StringTrimming.Word;
            this.button9.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button8
            // 
            this.button8.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button8.Checked = false;
            this.button8.DatabaseKey = "TabbedTopScreen.TabCalenderPrints";
            this.button8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button8.Hilighted = false;
            this.button8.IdentifierForControl = null;
            this.button8.Location = new System.Drawing.Point(0, 596);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(332, 73);
            this.button8.StaticContentControl = false;
            this.button8.TabIndex = 20;
            this.button8.Text = "imageButton7";
            this.button8.TextAlignLocked = false;
            this.button8.TextColorKey = null;
            this.button8.TextDatabaseKey = null;
            this.button8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button8.TextMargin = 0;
            this.button8.TextOpacity = ((byte)(255));
            this.button8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button8.TextUseParentText = false;
            this.button8.Trimming = System.Drawing.StringTrimming.Word;
            this.button8.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button7
            // 
            this.button7.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button7.Checked = false;
            this.button7.DatabaseKey = "TabbedTopScreen.TabCardsInvites";
            this.button7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button7.Hilighted = false;
            this.button7.IdentifierForControl = null;
            this.button7.Location = new System.Drawing.Point(0, 523);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(332, 73);
            this.button7.StaticContentControl = false;
            this.button7.TabIndex = 19;
            this.button7.Text = "imageButton6";
            this.button7.TextAlignLocked = false;
            this.button7.TextColorKey = null;
            this.button7.TextDatabaseKey = null;
            this.button7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button7.TextMargin = 0;
            this.button7.TextOpacity = ((byte)(255));
            this.button7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button7.TextUseParentText = false;
            this.button7.Trimming = System.Drawing.StringTrimming.Word;
            this.button7.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button6
            // 
            this.button6.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button6.Checked = false;
            this.button6.DatabaseKey = "TabbedTopScreen.TabCollage";
            this.button6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button6.Hilighted = false;
            this.button6.IdentifierForControl = null;
            this.button6.Location = new System.Drawing.Point(0, 450);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(332, 73);
            this.button6.StaticContentControl = false;
            this.button6.TabIndex = 18;
            this.button6.Text = "imageButton5";
            this.button6.TextAlignLocked = false;
            this.button6.TextColorKey = null;
            this.button6.TextDatabaseKey = null;
            this.button6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button6.TextMargin = 0;
            this.button6.TextOpacity = ((byte)(255));
            this.button6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button6.TextUseParentText = false;
            this.button6.Trimming = System.Drawing.StringTrimming.Word;
            this.button6.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button5
            // 
            this.button5.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button5.Checked = false;
            this.button5.DatabaseKey = "TabbedTopScreen.TabSavePictures";
            this.button5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button5.Hilighted = false;
            this.button5.IdentifierForControl = null;
            this.button5.Location = new System.Drawing.Point(0, 377);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(332, 73);
            this.button5.StaticContentControl = false;
            this.button5.TabIndex = 17;
            this.button5.Text = "imageButton4";
            this.button5.TextAlignLocked = false;
            this.button5.TextColorKey = null;
            this.button5.TextDatabaseKey = null;
            this.button5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button5.TextMargin = 0;
            this.button5.TextOpacity = ((byte)(255));
            this.button5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button5.TextUseParentText = false;
            this.button5.Trimming = System.Drawing.StringTrimming.Word;
            this.button5.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button4
            // 
            this.button4.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button4.Checked = false;
            this.button4.DatabaseKey = "TabbedTopScreen.TabMovieDVD";
            this.button4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button4.Hilighted = false;
            this.button4.IdentifierForControl = null;
            this.button4.Location = new System.Drawing.Point(0, 304);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(332, 73);
            this.button4.StaticContentControl = false;
            this.button4.TabIndex = 16;
            this.button4.Text = "imageButton3";
            this.button4.TextAlignLocked = false;
            this.button4.TextColorKey = null;
            this.button4.TextDatabaseKey = null;
            this.button4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button4.TextMargin = 0;
            this.button4.TextOpacity = ((byte)(255));
            this.button4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button4.TextUseParentText = false;
            this.button4.Trimming = System.Drawing.StringTrimming.Word;
            this.button4.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button3
            // 
            this.button3.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button3.Checked = false;
            this.button3.DatabaseKey = "TabbedTopScreen.TabCyteraPrints";
            this.button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button3.Hilighted = false;
            this.button3.IdentifierForControl = null;
            this.button3.Location = new System.Drawing.Point(0, 231);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(332, 73);
            this.button3.StaticContentControl = false;
            this.button3.TabIndex = 15;
            this.button3.Text = "imageButton2";
            this.button3.TextAlignLocked = false;
            this.button3.TextColorKey = null;
            this.button3.TextDatabaseKey = null;
            this.button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button3.TextMargin = 0;
            this.button3.TextOpacity = ((byte)(255));
            this.button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button3.TextUseParentText = false;
            this.button3.Trimming = System.Drawing.StringTrimming.Word;
            this.button3.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button2
            // 
            this.button2.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button2.Checked = false;
            this.button2.DatabaseKey = "TabbedTopScreen.TabSpecialDeals";
            this.button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button2.Hilighted = false;
            this.button2.IdentifierForControl = null;
            this.button2.Location = new System.Drawing.Point(0, 158);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(332, 73);
            this.button2.StaticContentControl = false;
            this.button2.TabIndex = 14;
            this.button2.Text = "button2";
            this.button2.TextAlignLocked = false;
            this.button2.TextColorKey = null;
            this.button2.TextDatabaseKey = null;
            this.button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button2.TextMargin = 0;
            this.button2.TextOpacity = ((byte)(255));
            this.button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button2.TextUseParentText = false;
            this.button2.Trimming = System.Drawing.StringTrimming.Word;
            this.button2.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // button1
            // 
            this.button1.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Audio_UI;
            this.button1.Checked = false;
            this.button1.DatabaseKey = "TabbedTopScreen.TabPrintsAndEnlarge";
            this.button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button1.Hilighted = false;
            this.button1.IdentifierForControl = null;
            this.button1.Location = new System.Drawing.Point(0, 85);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(332, 73);
            this.button1.StaticContentControl = false;
            this.button1.TabIndex = 13;
            this.button1.Text = "button1";
            this.button1.TextAlignLocked = false;
            this.button1.TextColorKey = null;
            this.button1.TextDatabaseKey = null;
            this.button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.button1.TextMargin = 0;
            this.button1.TextOpacity = ((byte)(255));
            this.button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1.TextUseParentText = false;
            this.button1.Trimming = System.Drawing.StringTrimming.Word;
            this.button1.Click += new System.EventHandler(this.menuButton_Click);
            // 
            // FormKioskMainMenu2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.currentOrderIndicator);
            this.Controls.Add(this.WelcomePanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.QuadControl4);
            this.Controls.Add(this.QuadControl3);
            this.Controls.Add(this.QuadControl2);
            this.Controls.Add(this.QuadControl1);
            this.Controls.Add(this.TopControl1);
            this.Controls.Add(this.TopControl2);
            this.Controls.Add(this.DoubleControl2);
            this.Controls.Add(this.DoubleControl1);
            this.Controls.Add(this.languageSelectionButton);
            this.Controls.Add(this.languageButton);
            this.Controls.Add(this.hiddenSetupButton);
            this.Controls.Add(this.KKCButton);
            this.Controls.Add(this.setupButton);
            this.Controls.Add(this.doubleButton1);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.TopScreenBG);
            this.MessageTextKey = "";
            this.Name = "FormKioskMainMenu2";
            this.ShowInTaskbar = false;
            this.Text = "FormKioskMenu";
            this.Controls.SetChildIndex(this.TopScreenBG, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.button2, 0);
            this.Controls.SetChildIndex(this.button3, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.button5, 0);
            this.Controls.SetChildIndex(this.button6, 0);
            this.Controls.SetChildIndex(this.button7, 0);
            this.Controls.SetChildIndex(this.button8, 0);
            this.Controls.SetChildIndex(this.button9, 0);
            this.Controls.SetChildIndex(this.doubleButton1, 0);
            this.Controls.SetChildIndex(this.setupButton, 0);
            this.Controls.SetChildIndex(this.KKCButton, 0);
            this.Controls.SetChildIndex(this.hiddenSetupButton, 0);
            this.Controls.SetChildIndex(this.languageButton, 0);
            this.Controls.SetChildIndex(this.languageSelectionButton, 0);
            this.Controls.SetChildIndex(this.DoubleControl1, 0);
            this.Controls.SetChildIndex(this.DoubleControl2, 0);
            this.Controls.SetChildIndex(this.TopControl2, 0);
            this.Controls.SetChildIndex(this.TopControl1, 0);
            this.Controls.SetChildIndex(this.QuadControl1, 0);
            this.Controls.SetChildIndex(this.QuadControl2, 0);
            this.Controls.SetChildIndex(this.QuadControl3, 0);
            this.Controls.SetChildIndex(this.QuadControl4, 0);
            this.Controls.SetChildIndex(this.BottomPanel, 0);
            this.Controls.SetChildIndex(this.WelcomePanel, 0);
            this.Controls.SetChildIndex(this.currentOrderIndicator, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition2
        /// <summary>
        /// Runs the same path as the first activation, so paging resets to page 0 and the menu is
        /// rebuilt from the controller.
        /// </summary>
        public void KioskViewReActivated()
        {
            KioskViewActivated();
        }
        /// <summary>
        /// Only detaches the top-screen handlers; the controls keep their state until the next
        /// activation rebuilds them.
        /// </summary>
        public void KioskViewSuspended()
        {
            StopListeningForEvents();
        }
        #endregion

        #region IKioskViewTransition
        /// <summary>
        /// Event-handler-shaped wrapper around KioskViewActivated.
        /// </summary>
        private void DoKioskViewActivated(object sender, EventArgs args)
        {
            KioskViewActivated();
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// The flag stops a repeated activation from adding the handler twice, which would make one
        /// top-screen click launch twice.
        /// </summary>
        private void ListenForEvents()
        {
            if (!listeningForTopScreen)
            {
                TopControl1.TopScreenClicked += new TopScreenEventHandler(OnTopScreenClicked);
                TopControl2.TopScreenClicked += new TopScreenEventHandler(OnTopScreenClicked);
                listeningForTopScreen = true;
            }
        }

        /// <summary>
        /// Removing a new delegate instance works because delegates compare equal by target and
        /// method. The flag is cleared so the next ListenForEvents subscribes again.
        /// </summary>
        private void StopListeningForEvents()
        {
            listeningForTopScreen = false;

            TopControl1.TopScreenClicked -= new TopScreenEventHandler(OnTopScreenClicked);
            TopControl2.TopScreenClicked -= new TopScreenEventHandler(OnTopScreenClicked);
        }

        /// <summary>
        /// Returns the tab's single item for a direct launch, or null when the tab should open as a
        /// page of tiles. The menu named by the tab tag is accepted only if it holds exactly one
        /// entry, that entry is not a submenu, and its LaunchIfOnlyItem attribute parses as true.
        /// </summary>
        private KioskMenuItem LaunchFromTab(string tabName)
        {
            if (string.IsNullOrWhiteSpace(tabName))
            {
                return null;
            }

            KioskMenuItem kmi = null;
            try
            {
                KioskMenu km = KioskMenuManager.Mgr.MakeMenu(tabName);

                // must be one item, it must be an item not a menu and LaunchIfOnlyItem must be set to true
                if (km.Count != 1 || km[0].IsMenu)
                {
                    return null;
                }

                // Boolean.TryParse accepts "true" or "True" with any casing; other text such as
                // "yes" or "1" leaves the tab to open normally.
                string ss = km[0]["LaunchIfOnlyItem"];
                if (string.IsNullOrWhiteSpace(ss))
                {
                    return null;
                }

                bool sb;
                if (!Boolean.TryParse(ss, out sb) || !sb)
                {
                    return null;
                }

                kmi = km[0];
            }
            catch (Exception e)
            {
                // Any failure while building or reading the menu is logged at info level and
                // treated as not launchable.
                _logger.LogInfo("LaunchFromTab - exception." + Environment.NewLine + e.ToString());
                kmi = null;
            }

            return kmi;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handlers are attached and the page reset before the recovery check. So when recovery
        /// takes over, the events stay subscribed but the menu is neither drawn nor announced with
        /// audio.
        /// </summary>
        public void KioskViewActivated()
        {
            ListenForEvents();
            _currentmenupage = 0;

            if (MyController.StartedRecoveryTask())
            {
                _logger.LogWarn("Started the crash recovery task");
                return;
            }

            ShowMenu();
            PlayAudio();
        }

        /// <summary>
        /// Handles a click on either promotional control. It builds the requested menu, picks the
        /// first item that has a controller (or the last item if none has one), and launches it
        /// with the control's one-time settings.
        /// </summary>
        private void OnTopScreenClicked(
            string appMenuName,
            Dictionary<string, object> oneTimeSettings)
        {
            if (appMenuName != null && appMenuName.Length > 0)
            {
                // Get the Menu Item
                KioskMenu tsappmenu = KioskMenuManager.Mgr.MakeMenu(appMenuName);

                if (tsappmenu.Count > 0)
                {
                    KioskMenuItem usemenuitem = tsappmenu[0];
                    // Example: items [A without a controller, B with one, C] selects B. If no item
                    // has a controller, the loop ends on the last item and the type check below
                    // rejects it.
                    for (int i = 0; i < tsappmenu.Count; i++)
                    {
                        usemenuitem = tsappmenu[i];
                        if (usemenuitem.Controller != null)
                        {
                            break;
                        }
                    }

                    if (usemenuitem.Controller is IOneTimeSettingsSource)
                    {
                        // The one-time settings are assigned only after OKtoLaunch passes, so a
                        // refused launch shows the error dialog without assigning them.
                        if (MyController.OKtoLaunch)
                        {
                            ((IOneTimeSettingsSource)usemenuitem.Controller).OneTimeStateData = oneTimeSettings;
                            MyController.MenuButtonPressed(usemenuitem);
                        }
                        else // Then we can't do it
                        {
                            OktoLaunchError();
                        }
                    }
                    else
                    {
                        // Also reached when the chosen item's controller is null or does not
                        // accept one-time settings.
                        _logger.LogErr("OnTopScreenClicked but no valid application found for " + usemenuitem.ToString());
                    }
                }
            }
        }
        #endregion

        #region Helper methods for initializing and setting up the controls

        /// <summary>
        /// Rebuilds the whole screen. It labels the utility buttons from the mode-dependent key
        /// properties, hides every control, shows the welcome panel, refreshes the more-shopping
        /// flag and enters the configured menu before DisplayMenu fills it. The wait cursor covers
        /// these controller calls.
        /// </summary>
        private void ShowMenu()
        {
            Cursor.Current = Cursors.WaitCursor;
            setupButton.TextDatabaseKey = StartOverTextKey;
            setupButton.DatabaseKey = StartOverBtnKey;
            languageButton.TextDatabaseKey = PreviousTextKey;
            languageButton.DatabaseKey = PreviousBtnKey;

            HideAllControls();

            // Show the title panel
            WelcomePanel.BringToFront();
            WelcomePanel.Visible = true;
            Invalidate(true);

            // Must be read before EnteringForm and DisplayMenu, because both depend on the
            // more-shopping flag.
            MoreShoppingMode = MyController.IsMoreShopping();
            MyController.EnteringForm(_menuName, MoreShoppingMode);

            DisplayMenu();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Resets to a blank screen: every tab hidden and unchecked, every tile and both
        /// promotional controls hidden, and the setup, KKC, bottom panel and order indicator
        /// hidden. languageButton and languageSelectionButton are left for DisplayMenu to set.
        /// </summary>
        private void HideAllControls()
        {
            // Hide all buttons
            foreach (TopScreenTab tst in _allButtons)
            {
                tst.Visible = false;
            }
            // Unpress all buttons
            foreach (TopScreenTab tst in _allButtons)
            {
                tst.Checked = false;
            }
            foreach (IQuadControl iqc in _allAppbuttons)
            {
                iqc.HideQuadrant();
            }

            currentOrderIndicator.Visible = false;

            // Hide Utility Buttons
            setupButton.Visible = false;
            KKCButton.Visible = false;

            // Hide Bottom Panel
            BottomPanel.Visible = false;

            hiddenSetupButton.Visible = false;

            TopControl1.HideQuadrant();
            TopControl2.HideQuadrant();
        }

        /// <summary>
        /// Sets _appbuttons to the appropriate group
        /// Based off the amount of applications, checks if there is space to
        /// use them as a double control
        /// </summary>
        /// <param name="numApps"> Number of applications</param>
        private void DetermineAppButtonLayout(int numApps)
        {
            // The result depends on the controller's double-app flags. Two apps, both double:
            // appsFound goes 2, 3, 4 and lastIsDouble stays false, giving two doubles. Three apps
            // with the first double: lastIsDouble starts true, giving DoubleControl1 plus
            // QuadControl3 and QuadControl4. Two apps with only the first double: the else branch
            // sets lastIsDouble, giving the same three-tile layout. No double at index 0 keeps
            // four quadrants.
            int index = 0;
            int appsFound = numApps;
            bool doubleButton = false;
            bool lastIsDouble = false;

            if (numApps > 2)
            {
                lastIsDouble = true;
            }
            // appsFound counts the quadrant slots in use, with each double app taking two. The
            // loop stops once four slots are filled or at the first non-double app.
            while (appsFound < 4 && index < numApps)
            {
                // if there's an app that takes the double quad
                if (MyController.DoubleQuadAppExists(index))
                {
                    appsFound++;
                    doubleButton = true;
                }
                else // make sure we can't check for more.
                {
                    // Setting index to numApps ends the loop after the increment below.
                    index = numApps;
                    lastIsDouble = true;
                }
                index++;
            }

            // Tiles are filled in array order, so app 0 always goes to the first entry: the
            // top-left quadrant or the top double control.
            if (doubleButton == false)
            {
                _appbuttons = new IQuadControl[] {
                QuadControl1, QuadControl2, QuadControl3, QuadControl4
            };
            }
            else if (doubleButton != false && lastIsDouble != false)
            {
                _appbuttons = new IQuadControl[] {
                DoubleControl1, QuadControl3, QuadControl4
            };
            }
            else// doubleButton is true.
            {
                _appbuttons = new IQuadControl[] {
                DoubleControl1, DoubleControl2
            };
            }
        }

        /// <summary>
        /// Handles any tab click. It checks only the clicked tab in the current slot array and
        /// clears the tiles, then either pages, launches directly, or lays out the tab's
        /// applications on the right.
        /// </summary>
        private void menuButton_Click(
            object sender, 
            EventArgs e)
        {
            TopScreenTab clickedbutton = sender as TopScreenTab;
            BottomPanel.Visible = false;
            int i;
            // Only the clicked tab ends up checked; the match is by reference within the current
            // _buttons array.
            for (i = 0; i < _buttons.Length; i++)
            {
                if (clickedbutton != _buttons[i])
                {
                    if (_buttons[i].Checked)
                    {
                        _buttons[i].Checked = false;
                    }
                }
                else
                {
                    _buttons[i].Checked = true;
                }
            }
            HideAppButtons();

            // The Tag is set by SetupMenuButton from the controller, or by DisplayMenu for the
            // paging tab; it names the tab's menu.
            object menuitembuttontag = ((Control)sender).Tag;
            if (menuitembuttontag.ToString() == _moreproductsstring)
            {
                // The paging tab is not left checked. The page counter advances and the original
                // menu is re-entered, so DisplayMenu draws the next slice, or wraps to page 0 when
                // it runs out.
                clickedbutton.Checked = false;
                _currentmenupage++;
                MyController.EnteringForm(_menuName, MoreShoppingMode);
                DisplayMenu();
            }
            else
            {
                KioskMenuItem tab = LaunchFromTab(menuitembuttontag.ToString());

                // A lone launchable item starts only when OKtoLaunch allows it; otherwise the tab
                // falls through and opens as a normal page of tiles.
                if ((tab != null) && MyController.OKtoLaunch)
                {
                    MyController.MenuButtonPressed(tab);
                    return;
                }
                else
                {
                    // Entering the tab's menu makes the controller's item counts and per-item
                    // accessors refer to this tab, so it must come before the counts and
                    // SetupAppButton.
                    MyController.EnteringForm(menuitembuttontag.ToString(), MoreShoppingMode);

                    // The application count is the sum of the controller's top and bottom item
                    // counts for the entered tab.
                    int numOfApps = MyController.TopMenuItemCount + MyController.BottomMenuItemCount;
                    DetermineAppButtonLayout(numOfApps);

                    try
                    {
                        // Item j goes to tile j. With more applications than the chosen layout has
                        // tiles, the index runs past the array; the exception stops the loop and
                        // the remaining apps are only logged.
                        for (int j = 0; j < numOfApps; j++)
                        {
                            SetupAppButton(j, j);
                        }
                    }
                    catch (Exception saie)
                    {
                        _logger.LogWarn("Not all Apps have been shown. Is there more than the max amount allowed? Number Of Apps: "
                            + numOfApps + " Exception: " + saie.ToString());
                    }

                    // A single application brings the bottom panel to the front, below its tile;
                    // with more applications the panel is sent behind the tiles.
                    if (numOfApps == 1)
                    {
                        BottomPanel.Visible = true;
                        BottomPanel.BringToFront();
                    }
                    else
                    {
                        BottomPanel.SendToBack();
                    }

                    WelcomePanel.Visible = false;
                    currentOrderIndicator.Visible = false;
                }
            }
        }

        /// <summary>
        /// Passes the tile's Tag to the controller as the item to launch, or shows the refusal
        /// dialog when OKtoLaunch is false.
        /// </summary>
        private void appButton_Click(object sender, EventArgs e)
        {
            object buttontag = ((Control)sender).Tag;
            if (MyController.OKtoLaunch)
            {
                MyController.MenuButtonPressed(buttontag);
            }
            else
            {
                OktoLaunchError();
            }
        }

        /// <summary>
        /// Modal alert whose message key comes from the controller; it is disposed as soon as
        /// ShowDialog returns.
        /// </summary>
        private void OktoLaunchError()
        {
            // Can't launch this menu item... pop up an error
            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.TextColor = MediaSupport.Instance.GetColor(
                "Common.DialogText",
                Color.White);
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.MessageDatabaseKey = MyController.OKtoLaunchErrorMsg;

            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.ShowDialog();
            messageBox.Dispose();
            messageBox = null;
        }

        private void KKCButton_Click(object sender, EventArgs e)
        {
            MyController.KKCButtonPressed();
        }

        private void setupButton_Click(object sender, EventArgs e)
        {
            HandleStartOver();
        }

        /// <summary>
        /// The visible setup button and the hidden corner label take the same start-over path,
        /// including any password prompt.
        /// </summary>
        private void hiddenSetupButton_Click(object sender, EventArgs e)
        {
            HandleStartOver();
        }

        /// <summary>
        /// Runs HandlePrevious, whose action depends on _leftButtonMode.
        /// </summary>
        private void languageButton_Click(object sender, EventArgs e)
        {
            HandlePrevious();
        }

        /// <summary>
        /// Separate from languageButton: this opens the controller's language selection instead of
        /// cycling the language.
        /// </summary>
        private void languageSelectionButton_Click(object sender, EventArgs e)
        {
            MyController.LanguageSelectionClicked();
        }
        #endregion Control Event handlers

        #region IKioskForm Members

        /// <summary>
        /// Bitmap key for the right utility button: the setup image in setup mode, the start-over
        /// image otherwise.
        /// </summary>
        public override string StartOverBtnKey
        {
            get
            {
                string key = "KioskButton.DefaultLit.Bitmap";
                if (_rightButtonMode.Equals("setup"))
                {
                    key = "TabbedTopScreen.SetupButton";
                }
                else
                {
                    key = "TabbedTopScreen.StartoverButton";
                }
                return key;
            }
        }

        public override string StartOverTextKey
        {
            get
            {
                return _startOverLabelKey;
            }

        }

        /// <summary>
        /// Bitmap key for the left utility button, chosen by _leftButtonMode in the same way
        /// StartOverBtnKey uses the right mode.
        /// </summary>
        public override string PreviousBtnKey
        {
            get
            {
                string key = "KioskButton.DefaultLit.Bitmap";
                {
                    if (_leftButtonMode.Equals("language"))
                    {
                        key = "TabbedTopScreen.LanguageButton";
                    }
                    else
                    {
                        key = "TabbedTopScreen.PreviousButton";
                    }
                }
                return key;
            }
        }

        /// <summary>
        /// In language mode the label comes from the controller so it names the current language;
        /// otherwise it is _previousLabelKey.
        /// </summary>
        public override string PreviousTextKey
        {
            get
            {
                string key = "Keyboard.Prev.EnglishText"; //"Previous"
                if (_leftButtonMode.Equals("language"))
                {
                    // get language from profile
                    key = MyController.LanguageButtonLabelKey;
                }
                else
                {
                    key = _previousLabelKey;
                }
                return key;
            }
        }

        /// <summary>
        /// Both base-form buttons are reported hidden; this screen shows its own languageButton and
        /// setupButton, which ShowMenu labels from the key properties above.
        /// </summary>
        public override bool PreviousVisible
        {
            //this could be derived based on profile or the information stored on 
            // the session object
            get 
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            //this could be derived based on profile or the information stored on 
            // the session object
            get
            {
                return false;
            }
        }

        public override bool QueueManagerButtonVisible
        {
            get { return true; }
        }

        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get { return true; }
        }


        /// <summary>
        /// In more-shopping mode the base timeout handling applies. Otherwise the controller
        /// handles it if it implements IKioskTimeoutHandler, and nothing happens if it does not.
        /// </summary>
        public override void HandleTimeout()
        {

            if (MoreShoppingMode)
            {
                base.HandleTimeout();
            }
            else
            {
                IKioskTimeoutHandler itimeout = Controller as IKioskTimeoutHandler;
                if (itimeout != null)
                {
                    itimeout.HandleTimeout();
                }
            }
        }

        /// <summary>
        /// PR 950 Tab only.
        /// for tabs we always do a previous of language
        /// Integar add more shopping support
        /// </summary>
        public override void HandlePrevious()
        {
            // In language mode the click cycles the language through the controller. It then
            // reloads the container elements and relabels languageButton with the new language key
            // before repainting and replaying the screen audio. Other modes use the base previous
            // action.
            if (_leftButtonMode.Equals("language"))
            {
                MyController.LanguageClicked();
                _previousLabelKey = MyController.LanguageButtonLabelKey;
                ConfigureContainerGuiElements();
                languageButton.TextDatabaseKey = _previousLabelKey;
                Invalidate(true);
                PlayAudio();
            }
            else
            {
                base.HandlePrevious();
            }
        }

        /// <summary>
        /// Setup mode runs an optional numeric password prompt, then an optional CMS notice, then
        /// the controller's setup action; other modes call the controller's start-over. Every path
        /// returns false.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_rightButtonMode.Equals("setup"))
            {
                //Support for setuppassword.
                if (MyController.SetupPasswordRequired)
                {
                    bool doLoop = true;
                    string titleKey = "Keyboard.SetupPasswordPrompt";
                    // Keeps prompting until the typed text equals the controller's setup password;
                    // after the first failure the title switches to the invalid-password key.
                    // Cancel returns false without running setup.
                    while (doLoop)
                    {
                        Keyboards.NumericKeyboard pwdDialog = new Keyboards.NumericKeyboard();
                        pwdDialog.SetPasswordMode(true);
                        pwdDialog.TitleDatabaseKey = titleKey;
                        pwdDialog.ShowDialog();
                        if (pwdDialog.DialogResult == DialogResult.Cancel)
                        {
                            pwdDialog.Dispose();
                            pwdDialog = null;
                            return false;
                        }
                        if (pwdDialog.GetPlainText().Equals(MyController.SetupPassword))
                        {
                            doLoop = false;
                        }
                        titleKey = "Keyboard.InvalidSetupPassword";
                        pwdDialog.Dispose();
                        pwdDialog = null;
                    }
                }

                if (MyController.CMSEnabled)
                {
                    string resKey = "Dialog.SystemUnderCMSLocked";

                    // Message choice: when unlocked, the days-remaining value is substituted into
                    // the unlocked template and the resolved text becomes the message. When locked
                    // and not visible, the not-visible key is used; otherwise the locked key.
                    if (MyController.CMSLocked == false)
                    {
                        string substValue = MyController.CMSDaysRemaining;
                        resKey = MediaSupport.Instance.GetTextStringSubst(
                            "Dialog.SystemUnderCMSUnlocked",
                            new string[] { substValue });
                    }
                    else if (MyController.CMSGUIVisible == false)
                    {
                        resKey = "Dialog.SystemUnderCMSLockedNotVisible";
                    }

                    KioskMessageBox messageBox = new KioskMessageBox();
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.AutoDismissButtonIndex = 0;
                    messageBox.AutoDismissSeconds = 0;
                    messageBox.MessageDatabaseKey = resKey;
                    messageBox.Owner = this;
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";
                    messageBox.ShowDialog();
                    messageBox.Dispose();
                    messageBox = null;
                }
                MyController.SetupClicked();
            }
            else
            {
                MyController.StartOverClicked();
            }

            return false;
        }

        /// <summary>
        /// Fills the tab column for _currentmenupage of the menu last entered through EnteringForm
        /// and places the paging tab when needed. It then sets the utility buttons and welcome
        /// bitmap, and finally lets the promotional controls replace the welcome panel.
        /// </summary>
        private void DisplayMenu()
        {
            WelcomePanel.Visible = true;

            if (MyController.ShowLanguageSelectionButton())
            {
                languageSelectionButton.Visible = true;
            }
            else
            {
                languageSelectionButton.Visible = false;
            }

            MessageTextKey = MyController.MenuInstructionsKey;

            SetupCurrentOrderIndicator();

            // Hides the slots of the previous arrangement before _buttons is rebuilt, so a tab
            // from the other layout (for example button1 under doubleButton1) is not left showing.
            for (int i = 0; i < _buttons.Length; i++)
            {
                ShowMenuButton(i, false);
            }

            // The double tab replaces button1 and button2 only on page 0, leaving eight slots;
            // later pages use all nine single tabs.
            if (_currentmenupage == 0 && MyController.DoubleButtonAppExists())
            {
                _buttons = new TopScreenTab[] {
                    doubleButton1, button3, button4, button5, button6, button7, button8, button9 
                }; ;
            }
            else
            {
                _buttons = new TopScreenTab[] { 
                    button1, button2, button3, button4, button5, button6, button7, button8, button9 
                };
            }

            int menuButtonCountForPage = _buttons.Length;

            // Total items in the entered menu, compared with the slot count to decide on paging;
            // for example, 9 items fit exactly in nine single slots with no paging tab on page 0.
            int totalMenuItems = MyController.TopMenuItemCount + MyController.BottomMenuItemCount;

            // hide and show "more products" button for more than 9 menu items and there's no apps.
            if (totalMenuItems > _buttons.Length || _currentmenupage > 0)
            {
                // One slot is reserved for the paging tab whenever the items overflow the column
                // or a later page is showing.
                menuButtonCountForPage--;

                // Wrap-around test. Example without a double app: 12 items use 8 item slots per
                // page, and page 1 shows items 8 to 11. On page 2 the test 12 <= 16 holds, so the
                // page resets to 0.
                if (totalMenuItems <= menuButtonCountForPage * _currentmenupage - (MyController.DoubleButtonAppExists() ? 1 : 0))
                {
                    //If there aren't enough menuItems to scroll to the next page, go back to page 1.
                    _currentmenupage = 0;

                    // After the reset, page 0 with a double app again uses the eight-slot
                    // arrangement, and one more slot is dropped for the paging tab.
                    if (MyController.DoubleButtonAppExists())
                    {
                        _buttons = new TopScreenTab[] { 
                        doubleButton1, button3, button4, button5, button6, button7, button8, button9 
                    };
                        menuButtonCountForPage--;
                    }
                }

                // By default the paging tab takes the bottom slot. On a partly filled last page it
                // moves up to sit just after the last item; for example, page 1 of 12 items puts
                // it at slot 12 - 8 = 4.
                int indexMoreBtn = _buttons.Length - 1;

                //show "More products" button
                if (totalMenuItems < menuButtonCountForPage * (_currentmenupage + 1))
                {
                    if (MyController.DoubleButtonAppExists())
                    {
                        // Ranking is irrelavent every program that has been included this app has been the last button.
                        // Unsure which app should go 2nd if there are more than two doubles. rather it's reversed or not.
                        // Ie, it is the 2nd button,but it's setup as the 1st, and everything else is incremeneted by 1.
                        // So it's actually index = (numelements - menuButtonCountForPage * (_currentmenupage + 1));
                        indexMoreBtn = totalMenuItems - menuButtonCountForPage * _currentmenupage + 1;
                    }
                    else
                    {
                        indexMoreBtn = totalMenuItems - menuButtonCountForPage * _currentmenupage;
                    }
                }

                // The paging tab gets fixed bitmap and label keys, plus the _moreproductsstring
                // tag that menuButton_Click recognises.
                _buttons[indexMoreBtn].DatabaseKey = "TabbedTopScreen.TabMoreProducts";
                _buttons[indexMoreBtn].TextDatabaseKey = "TabbedTopScreen.Tab.MoreProducts";
                _buttons[indexMoreBtn].Tag = _moreproductsstring;
                ShowMenuButton(indexMoreBtn, true);
            }

            int index = 0;
            int mindex = 0;
            // Maps slot i to item i + page * itemsPerPage; with a double app, pages after the
            // first step back by one item. The loop stops at the first index past the item count,
            // leaving the remaining slots hidden.
            for (int i = 0; i < menuButtonCountForPage; i++)
            {
                int j = i + _currentmenupage * menuButtonCountForPage;

                // If there are more menu items than apps on the first page, then the index is marginally less in
                // comparison to how many apps there are, or should I say, how many less numbers need
                // To occur because the last index will never be an item.
                if (MyController.DoubleButtonAppExists())
                {
                    if (_currentmenupage > 0)
                    {
                        j--;
                    }
                }

                if (j >= totalMenuItems)
                {
                    break;
                }

                SetupMenuButton(index, j);

                index++;
                mindex++;
            }
            #region hide/show utility buttons
            //Hide the Setup button if back or setup button is hidden, 
            //and means the setback needs to be hidden as well.

            //we show the hidden back button 
            if (MyController.SetupHidden())
            {
                // At most one of hiddenSetupButton and setupButton is made visible here, and
                // neither in more-shopping mode.
                if (MoreShoppingMode == false)
                {
                    hiddenSetupButton.Visible = true;
                }
                else
                {
                    hiddenSetupButton.Visible = false;
                }

            }
            //Setback can only appear when he back button is visible.
            //so this should only appear if back button is not hidden
            else
            {
                if (MoreShoppingMode == false)
                {
                    setupButton.Visible = true;
                }
                else
                {
                    setupButton.Visible = false;
                }
            }

            // Don't Show KKC button in more shopping mode.
            if (MyController.ShowKKCButton() && !MoreShoppingMode)
            {
                KKCButton.Visible = true;
            }
            else
            {
                KKCButton.Visible = false;
            }
            #endregion
            #region Attract Screen Setup

            // Attract mode is parameterized.
            // This means that the only that should determine if only the attract screen is displayed or the more info screen should be determined if in cases
            // where the parameter is not specified.  Otherwise, we need a change that says in more shopping mode, always akes the moreshoppingsegment, else use default paramterized.
            // This them would negate the need to overwrite this within the main menu configuration params
            if (!MoreShoppingMode)
            {
                // The welcome bitmap comes from the controller and switches to the more-shopping
                // variant in that mode.
                WelcomePanel.DatabaseKey = MyController.PanelBitmap;
            }
            else
            {
                WelcomePanel.DatabaseKey = MyController.PanelMoreBitmap;
            }

            // languageButton stays visible in more-shopping mode even when the controller hides
            // language; when it is hidden, its label key is cleared.
            if (!MyController.LanguageVisible && !MoreShoppingMode)
            {
                languageButton.Visible = false;
                languageButton.TextDatabaseKey = "";
            }
            else
            {
                languageButton.Visible = true;
            }

            // After everything is hidden and set up as "proper," we start checking for 
            // duplicate quads.
            if (WelcomePanel.Visible)
            {

                // ShowQuadrant's return value decides visibility, so a control with nothing to
                // show stays hidden; a shown control covers the welcome panel.
                this.TopControl1.Visible = TopControl1.ShowQuadrant(
                    "seq",
                    3,
                    "textdb",
                    "market",
                    "marketCon",
                    2);

                if (TopControl1.Visible == true && TopControl1 != null)
                {
                    WelcomePanel.Visible = false;
                    // The hot spot is enabled only when the requested menu yields an item whose
                    // controller accepts one-time settings, the same check OnTopScreenClicked
                    // makes before launching. An empty request or an empty menu disables it; a
                    // non-null controller of another type leaves it as it was.
                    TopControl1.GetTopScreenInformation(out string reqappmenu, out Dictionary<string, object> reqappdata);
                    if (reqappmenu != null && reqappmenu.Length > 0)
                    {
                        _logger.LogInfo("Upper TopScreen promotion requests application menu " + reqappmenu);

                        // Note the title and menus are in microsoftic clothing
                        KioskMenu tsappmenu = KioskMenuManager.Mgr.MakeMenu(reqappmenu);

                        _logger.LogInfo("Upper TopScreen promotion application menu specifies " + tsappmenu.Count + " items.");

                        if (tsappmenu.Count > 0)
                        {
                            // Same selection as OnTopScreenClicked: the first item with a
                            // controller, otherwise the last item.
                            KioskMenuItem usemenuitem = tsappmenu[0];
                            for (int i = 0; i < tsappmenu.Count; i++)
                            {
                                usemenuitem = tsappmenu[i];
                                if (usemenuitem.Controller != null)
                                {
                                    break;
                                }
                            }

                            _logger.LogInfo("Upper TopScreen promotion selected application  "
                                + usemenuitem + " " + usemenuitem.ToString());

                            if (usemenuitem.Controller is IOneTimeSettingsSource)
                            {
                                TopControl1.SetTopScreenHotSpotVisible(true);
                                _logger.LogInfo("Upper TopScreen promotion visible  =true");
                            }
                            else
                            {
                                if (usemenuitem.Controller == null)
                                {
                                    _logger.LogErr("TopScreen configuration does not specify a valid application to launch. No application available. ");
                                    TopControl1.SetTopScreenHotSpotVisible(false);
                                }
                            }

                        }
                        else
                        {
                            TopControl1.SetTopScreenHotSpotVisible(false);
                        }
                    }
                    else
                    {
                        TopControl1.SetTopScreenHotSpotVisible(false);
                    }
                }
                // The lower control repeats the same steps on its own, so both promotions can be
                // visible and either one can hide the welcome panel.
                this.TopControl2.Visible = TopControl2.ShowQuadrant(
                    "seq",
                    3,
                    "textdb",
                    "market",
                    "marketCon",
                    2);
                if (TopControl2.Visible == true && TopControl2 != null)
                {
                    WelcomePanel.Visible = false;

                    TopControl2.GetTopScreenInformation(
                        out string reqappmenu, 
                        out Dictionary<string, object> reqappdata);
                    if (reqappmenu != null && reqappmenu.Length > 0)
                    {
                        _logger.LogInfo("Lower TopScreen promotion requests application menu " + reqappmenu);

                        // Note the title and menus are in microsoftic clothing
                        KioskMenu tsappmenu = KioskMenuManager.Mgr.MakeMenu(reqappmenu);

                        _logger.LogInfo("Lower TopScreen promotion application menu specifies "
                            + tsappmenu.Count + " items.");

                        if (tsappmenu.Count > 0)
                        {
                            KioskMenuItem usemenuitem = tsappmenu[0];
                            for (int i = 0; i < tsappmenu.Count; i++)
                            {
                                usemenuitem = tsappmenu[i];
                                if (usemenuitem.Controller != null)
                                {
                                    break;
                                }
                            }

                            _logger.LogInfo("Lower TopScreen promotion selected application  "
                                + usemenuitem + " " + usemenuitem.ToString());

                            if (usemenuitem.Controller is IOneTimeSettingsSource)
                            {
                                TopControl2.SetTopScreenHotSpotVisible(true);
                                _logger.LogInfo("Lower TopScreen promotion visible  =true");
                            }
                            else
                            {
                                if (usemenuitem.Controller == null)
                                {
                                    _logger.LogErr("TopScreen configuration does not specify a valid application to launch. No application available. ");
                                    TopControl2.SetTopScreenHotSpotVisible(false);
                                }
                            }
                        }
                        else
                        {
                            TopControl2.SetTopScreenHotSpotVisible(false);
                        }
                    }
                    else
                    {
                        TopControl2.SetTopScreenHotSpotVisible(false);
                    }
                }
            }

            #endregion Attract Screen Setup
        }

        /// <summary>
        /// Fills one slot from the controller's item data; the Tag set here is what
        /// menuButton_Click later uses as the menu name.
        /// </summary>
        private void SetupMenuButton(int buttonIndex, int menuItemIndex)
        {
            _buttons[buttonIndex].DatabaseKey = MyController.ButtonDatabaseKey(menuItemIndex);
            _buttons[buttonIndex].TextDatabaseKey = MyController.LabelDatabaseKey(menuItemIndex);
            _buttons[buttonIndex].Tag = MyController.ButtonTag(menuItemIndex);

            ShowMenuButton(buttonIndex, true);
        }

        /// <summary>
        /// The slot index refers to the current _buttons array, so the same index can mean button1
        /// or doubleButton1 depending on the page.
        /// </summary>
        private void ShowMenuButton(int index, bool show)
        {
            _buttons[index].Visible = show;
        }



        /// <summary>
        /// Both indexes are equal in every call here. The tile index selects from the layout chosen
        /// by DetermineAppButtonLayout, and the last argument is the item's button tag, the same
        /// value SetupMenuButton puts on tabs.
        /// </summary>
        private void SetupAppButton(int buttonIndex, int menuItemIndex)
        {
            _appbuttons[buttonIndex].ShowQuadrant(
                MyController.SlideShowKey(menuItemIndex),
                MyController.SlideShowRate(menuItemIndex),
                MyController.LabelDatabaseKey(menuItemIndex),
                MyController.MarketingText(menuItemIndex),
                MyController.MarketingTextContent(menuItemIndex),
                MyController.ButtonTag(menuItemIndex));
        }

        /// <summary>
        /// Hides every tile and both promotional controls whatever the active layout, so a previous
        /// tab's tiles do not linger.
        /// </summary>
        private void HideAppButtons()
        {
            foreach (IQuadControl iqc in _allAppbuttons)
            {
                iqc.HideQuadrant();
            }

            TopControl1.HideQuadrant();
            TopControl2.HideQuadrant();
        }
        #endregion Button helper methods

        #region Properties

        /// <summary>
        /// The controller cast to the main-menu controller interface; every menu, launch and cart
        /// call in this form goes through it.
        /// </summary>
        private Velneto.PM.Views.MainScreen.FormKioskMainMenu.IController MyController
        {
            get { return this.Controller as Velneto.PM.Views.MainScreen.FormKioskMainMenu.IController; }
        }

        private bool MoreShoppingMode
        {
            get { return _moreShoppingMode; }
            set { _moreShoppingMode = value; }
        }

        /// <summary>
        /// Example: 1 item with price string P uses the single template with substitutions "1" and
        /// P; any other count, including 0, uses the multiple template. The title plus this text is
        /// placed directly in TextDatabaseKey, and the substituted part is stored on the
        /// controller.
        /// </summary>
        private void SetupCurrentOrderIndicator()
        {
            if (MoreShoppingMode)
            {
                int itemCount = 0;
                string totalItemsPriceString = "";
                MyController.GetCartData(ref itemCount, ref totalItemsPriceString);
                String subst = "";
                string templateKey = "FormKioskMainMenu.CurrentOrderTextMultiple";
                if (itemCount == 1)
                {
                    templateKey = "FormKioskMainMenu.CurrentOrderTextSingle";
                }
                IMediaSupport ms = MediaSupport.Instance;
                string[] substitutions = { String.Format("{0}", itemCount), totalItemsPriceString };
                subst = ms.GetTextStringSubst(templateKey, substitutions);

                string currentOrderStr = MediaSupport.Instance.GetTextString("FormKioskMainMenu.CurrentOrderTitle");
                currentOrderIndicator.TextDatabaseKey = currentOrderStr + " " + subst;
                MyController.CurrentOrderMessage = subst;
                currentOrderIndicator.Visible = true;
            }
            else
            {
                currentOrderIndicator.Visible = false;
            }

        }
        #endregion

        /// <summary>
        /// Guards ListenForEvents against a second subscription; cleared by StopListeningForEvents.
        /// </summary>
        private bool listeningForTopScreen = false;

        private delegate void StartTemplatePhotoBookAppTaskDelegate();
    }

}
