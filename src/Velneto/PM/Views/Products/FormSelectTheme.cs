/*
 * Lets the user pick a theme from categorized lists, or a My Pictures color style, on a kiosk
 * screen with category tabs, a 2x2 grid of theme cells and paging controls. All data and selection
 * state live in an IController reached through MyController, which falls back to a DummyController
 * in debug mode. KioskViewActivated sizes the controller's thumbnail limits, builds the tabs
 * through SetInitialView, subscribes to ThumbnailReady and shows page 0. ShowPage gives each cell
 * a category-wide theme index and asks the controller to cache that page, and thumbnails then
 * arrive asynchronously and are moved onto the UI thread into the matching cell. The exit
 * overrides clear _formActive and call Unhook to stop caching and unsubscribe, the start-over path
 * only when the base accepts it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Implements IKioskViewTransition through KioskViewActivated and IKioskActionSettings through
    /// the three Action properties; the nested IController and DummyController define and fill in
    /// the data source it reads.
    /// </summary>
    public class FormSelectTheme
        : KioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
        /// <summary>
        /// Resolves the controller on each access. In debug mode with no controller attached, it
        /// lazily creates one DummyController and reuses it; otherwise it casts base.Controller,
        /// which gives null when that controller is not an IController, the case HandleAction
        /// checks for.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((base.Controller == null) && base.DebugMode)
                {
                    if (_dummy == null) _dummy = new DummyController(null);
                    return _dummy;
                }
                return base.Controller as IController;
            }
        }

        #region Designer Variables

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private ImageButton prevThemesBtn;
        private ImageButton nextThemesBtn;
        private TransparentLabel errorLabel;
        private KioskTrackBar trackBar;
        /// <summary>
        /// The four cells form a 2x2 grid: cells 1 and 2 on the top row, 3 and 4 below. The
        /// constructor puts them into _themeCells in that order, so array position is the cell's
        /// slot on a page.
        /// </summary>
        private ThemeCell themeCell1;
        private ThemeCell themeCell2;
        private ThemeCell themeCell3;
        private ThemeCell themeCell4;
        /// <summary>
        /// Nine tabs are stacked down the right edge with tab1 at the top. SetInitialView fills the
        /// first ones with categories and the next one with the My Pictures tab.
        /// </summary>
        private CreativeTab tab9;
        private CreativeTab tab8;
        private CreativeTab tab7;
        private CreativeTab tab6;
        private CreativeTab tab5;
        private CreativeTab tab4;
        private CreativeTab tab3;
        private CreativeTab tab2;
        private CreativeTab tab1;
        private ImageButton saveButton;
        private ImageButton startOverButton;
        private TransparentLabel startOverLabel;
        private ImageButton previousButton;
        private TransparentLabel previousLabel;
        private TransparentLabel saveLabel;
        private ImageBox navigationBackground;
        private ImageBox blueReflection1;
        private ImageBox blueReflection2;
        private ImageBox yellowReflect;
        private TransparentLabel myPicturesDescription;
        private ImageBox samplePhotobook;
        private ImageToggleButton softColorButton;
        private TransparentLabel softColorLabel;
        private ImageToggleButton sepiaButton;
        private TransparentLabel sepiaLabel;
        private ImageToggleButton blackWhiteButton;
        private TransparentLabel blackWhiteLabel;
        private TransparentLabel myPicturesThemeChoicesLabel;
        private ImageBox themeBackground;
        #endregion

        private LoggingHelper _logger;
        private DummyController _dummy;
        private bool _formActive;
        /// <summary>
        /// Serves both as the text key for the My Pictures tab label and as that tab's
        /// IdentifierForControl, which tab_Click compares against to enter My Pictures mode.
        /// </summary>
        private const string MY_PICTURES = "FormSelectTheme.MyPictures";
		
        /// <summary>
        /// Name of the category whose themes are shown. Every theme-count and theme-name lookup on
        /// the controller is keyed by it, so it must be set before UpdatePagingControls, LastPage
        /// or ShowPage run.
        /// </summary>
        private string _currentCategory;
        /// <summary>
        /// Page-position format text, fetched on first use by trackBar_PositionTextNeeded and
        /// reused afterwards.
        /// </summary>
        private string _positionText;
        private IMediaSupport _mm = MediaSupport.Instance;
        private ThemeCell[] _themeCells;
        private CreativeTab[] _tabs;
        /// <summary>
        /// Page currently shown, or -1 when none is. ShowPage skips a request for the page already
        /// in _page, so resetting it to -1 forces a redraw.
        /// </summary>
        private int _page = -1;
        private ViewSettings _viewSettings;

        public FormSelectTheme(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormSelectTheme");
            // Array order sets slot numbers: slot i on page p shows theme p * 4 + i.
            _themeCells = new ThemeCell[] { themeCell1, themeCell2, themeCell3, themeCell4 };
            // Array index must equal category index, because tab_Click deselects
            // _tabs[CurrentCategoryIndex].
            _tabs = new CreativeTab[] { tab1, tab2, tab3, tab4, tab5, tab6, tab7, tab8, tab9 };
            _viewSettings = viewSettings;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.prevThemesBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.nextThemesBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.errorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.themeBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.myPicturesDescription = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.samplePhotobook = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.softColorButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.softColorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.sepiaButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.sepiaLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.blackWhiteButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.blackWhiteLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.myPicturesThemeChoicesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.themeCell4 = new Velneto.PM.Views.Products.ThemeCell();
            this.themeCell3 = new Velneto.PM.Views.Products.ThemeCell();
            this.themeCell2 = new Velneto.PM.Views.Products.ThemeCell();
            this.themeCell1 = new Velneto.PM.Views.Products.ThemeCell();
            this.tab9 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab8 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab7 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab6 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab5 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab4 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab3 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab2 = new Velneto.PM.Views.Products.CreativeTab();
            this.tab1 = new Velneto.PM.Views.Products.CreativeTab();
            this.SuspendLayout();
            // 
            // prevThemesBtn
            // 
            this.prevThemesBtn.DatabaseKey = "Common.ScrollArrowPrev";
            this.prevThemesBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.prevThemesBtn.Hilighted = false;
            this.prevThemesBtn.IdentifierForControl = null;
            this.prevThemesBtn.Location = new System.Drawing.Point(27, 665);
            this.prevThemesBtn.Name = "prevThemesBtn";
            this.prevThemesBtn.Size = new System.Drawing.Size(53, 76);
            this.prevThemesBtn.StaticContentControl = true;
            this.prevThemesBtn.TabIndex = 8;
            this.prevThemesBtn.Text = "prevThemesBtn";
            this.prevThemesBtn.TextAlignLocked = false;
            this.prevThemesBtn.TextColorKey = null;
            this.prevThemesBtn.TextDatabaseKey = null;
            this.prevThemesBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.prevThemesBtn.TextMargin = 0;
            this.prevThemesBtn.TextOpacity = 255;
            this.prevThemesBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.prevThemesBtn.TextUseParentText = false;
            this.prevThemesBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.prevThemesBtn.Click += new System.EventHandler(this.prevThemesBtn_Click);
            // 
            // nextThemesBtn
            // 
            this.nextThemesBtn.DatabaseKey = "Common.ScrollArrowNext";
            this.nextThemesBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.nextThemesBtn.Hilighted = false;
            this.nextThemesBtn.IdentifierForControl = null;
            this.nextThemesBtn.Location = new System.Drawing.Point(636, 665);
            this.nextThemesBtn.Name = "nextThemesBtn";
            this.nextThemesBtn.Size = new System.Drawing.Size(53, 76);
            this.nextThemesBtn.StaticContentControl = true;
            this.nextThemesBtn.TabIndex = 9;
            this.nextThemesBtn.Text = "nextThemesBtn";
            this.nextThemesBtn.TextAlignLocked = false;
            this.nextThemesBtn.TextColorKey = null;
            this.nextThemesBtn.TextDatabaseKey = null;
            this.nextThemesBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.nextThemesBtn.TextMargin = 0;
            this.nextThemesBtn.TextOpacity = 255;
            this.nextThemesBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextThemesBtn.TextUseParentText = false;
            this.nextThemesBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextThemesBtn.Click += new System.EventHandler(this.nextThemesBtn_Click);
            // 
            // errorLabel
            // 
            this.errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.errorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructionP2;
            this.errorLabel.ForeColor = System.Drawing.Color.White;
            this.errorLabel.IdentifierForControl = null;
            this.errorLabel.Location = new System.Drawing.Point(20, 373);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(675, 61);
            this.errorLabel.StaticContentControl = true;
            this.errorLabel.TabIndex = 7;
            this.errorLabel.Text = "label";
            this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.errorLabel.TextAlignLocked = false;
            this.errorLabel.TextColorKey = null;
            this.errorLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructionP2;
            this.errorLabel.TextMargin = 0;
            this.errorLabel.TextOpacity = 255;
            this.errorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.errorLabel.TextUseParentText = true;
            this.errorLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // trackBar
            // 
            this.trackBar.BackColor = System.Drawing.Color.White;
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(81, 660);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(554, 76);
            this.trackBar.TabIndex = 21;
            this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP1;
            this.trackBar.Value = 50;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            // 
            // themeBackground
            // 
            this.themeBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.themeBackground.DatabaseKey = "FormSelectTheme.ThemeBackground";
            this.themeBackground.Location = new System.Drawing.Point(0, 79);
            this.themeBackground.Name = "themeBackground";
            this.themeBackground.Size = new System.Drawing.Size(756, 682);
            this.themeBackground.TabIndex = 30;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.FormNavigate;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 44;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = 255;
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.FormNavigate;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 49;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = 255;
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP1;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(906, 452);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(104, 48);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 50;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP1;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = 255;
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.FormNavigate;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 47;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = 255;
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP1;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(902, 320);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 48;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP1;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = 255;
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormH2;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(904, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 45;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormH2;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 255;
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "Edit.NavigationPanel";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 441);
            this.navigationBackground.TabIndex = 46;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 51;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.TabIndex = 52;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 53;
            // 
            // myPicturesDescription
            // 
            this.myPicturesDescription.DatabaseKey = "FormSelectTheme.MyPicturesDescription";
            this.myPicturesDescription.Font = new System.Drawing.Font("Arial", 10F);
            this.myPicturesDescription.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.myPicturesDescription.ForeColor = System.Drawing.Color.White;
            this.myPicturesDescription.IdentifierForControl = null;
            this.myPicturesDescription.Location = new System.Drawing.Point(21, 156);
            this.myPicturesDescription.Name = "myPicturesDescription";
            this.myPicturesDescription.Size = new System.Drawing.Size(672, 151);
            this.myPicturesDescription.StaticContentControl = true;
            this.myPicturesDescription.TabIndex = 54;
            this.myPicturesDescription.Text = "myPicturesDescription";
            this.myPicturesDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myPicturesDescription.TextAlignLocked = false;
            this.myPicturesDescription.TextColorKey = null;
            this.myPicturesDescription.TextDatabaseKey = "FormSelectTheme.MyPicturesDescription";
            this.myPicturesDescription.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.myPicturesDescription.TextMargin = 0;
            this.myPicturesDescription.TextOpacity = 255;
            this.myPicturesDescription.TextTrimming = System.Drawing.StringTrimming.Word;
            this.myPicturesDescription.TextUseParentText = true;
            this.myPicturesDescription.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // samplePhotobook
            // 
            this.samplePhotobook.DatabaseKey = null;
            this.samplePhotobook.Location = new System.Drawing.Point(387, 320);
            this.samplePhotobook.Name = "samplePhotobook";
            this.samplePhotobook.Size = new System.Drawing.Size(280, 280);
            this.samplePhotobook.TabIndex = 55;
            // 
            // softColorButton
            // 
            this.softColorButton.Checked = true;
            this.softColorButton.DatabaseKey = "Common.Radio";
            this.softColorButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.softColorButton.Hilighted = true;
            this.softColorButton.IdentifierForControl = null;
            this.softColorButton.Location = new System.Drawing.Point(42, 389);
            this.softColorButton.Name = "softColorButton";
            this.softColorButton.Size = new System.Drawing.Size(62, 62);
            this.softColorButton.StaticContentControl = true;
            this.softColorButton.TabIndex = 56;
            this.softColorButton.Text = null;
            this.softColorButton.TextAlignLocked = false;
            this.softColorButton.TextColorKey = null;
            this.softColorButton.TextDatabaseKey = null;
            this.softColorButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.softColorButton.TextMargin = 0;
            this.softColorButton.TextOpacity = 255;
            this.softColorButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.softColorButton.TextUseParentText = false;
            this.softColorButton.Trimming = System.Drawing.StringTrimming.Word;
            this.softColorButton.Click += new System.EventHandler(this.softColorButton_Click);
            // 
            // softColorLabel
            // 
            this.softColorLabel.DatabaseKey = "MyPictures.SoftColor";
            this.softColorLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.softColorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.softColorLabel.ForeColor = System.Drawing.Color.White;
            this.softColorLabel.IdentifierForControl = null;
            this.softColorLabel.Location = new System.Drawing.Point(108, 397);
            this.softColorLabel.Name = "softColorLabel";
            this.softColorLabel.Size = new System.Drawing.Size(245, 47);
            this.softColorLabel.StaticContentControl = true;
            this.softColorLabel.TabIndex = 57;
            this.softColorLabel.Text = "softColorLabel";
            this.softColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.softColorLabel.TextAlignLocked = false;
            this.softColorLabel.TextColorKey = null;
            this.softColorLabel.TextDatabaseKey = "MyPictures.SoftColor";
            this.softColorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.softColorLabel.TextMargin = 0;
            this.softColorLabel.TextOpacity = 255;
            this.softColorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.softColorLabel.TextUseParentText = true;
            this.softColorLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // sepiaButton
            // 
            this.sepiaButton.Checked = false;
            this.sepiaButton.DatabaseKey = "Common.Radio";
            this.sepiaButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.sepiaButton.Hilighted = false;
            this.sepiaButton.IdentifierForControl = null;
            this.sepiaButton.Location = new System.Drawing.Point(42, 446);
            this.sepiaButton.Name = "sepiaButton";
            this.sepiaButton.Size = new System.Drawing.Size(62, 62);
            this.sepiaButton.StaticContentControl = true;
            this.sepiaButton.TabIndex = 58;
            this.sepiaButton.Text = null;
            this.sepiaButton.TextAlignLocked = false;
            this.sepiaButton.TextColorKey = null;
            this.sepiaButton.TextDatabaseKey = null;
            this.sepiaButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.sepiaButton.TextMargin = 0;
            this.sepiaButton.TextOpacity = 255;
            this.sepiaButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sepiaButton.TextUseParentText = false;
            this.sepiaButton.Trimming = System.Drawing.StringTrimming.Word;
            this.sepiaButton.Click += new System.EventHandler(this.sepiaButton_Click);
            // 
            // sepiaLabel
            // 
            this.sepiaLabel.DatabaseKey = "MyPictures.Sepia";
            this.sepiaLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.sepiaLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.sepiaLabel.ForeColor = System.Drawing.Color.White;
            this.sepiaLabel.IdentifierForControl = null;
            this.sepiaLabel.Location = new System.Drawing.Point(108, 454);
            this.sepiaLabel.Name = "sepiaLabel";
            this.sepiaLabel.Size = new System.Drawing.Size(245, 47);
            this.sepiaLabel.StaticContentControl = true;
            this.sepiaLabel.TabIndex = 59;
            this.sepiaLabel.Text = "sepiaLabel";
            this.sepiaLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sepiaLabel.TextAlignLocked = false;
            this.sepiaLabel.TextColorKey = null;
            this.sepiaLabel.TextDatabaseKey = "MyPictures.Sepia";
            this.sepiaLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.sepiaLabel.TextMargin = 0;
            this.sepiaLabel.TextOpacity = 255;
            this.sepiaLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sepiaLabel.TextUseParentText = true;
            this.sepiaLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // blackWhiteButton
            // 
            this.blackWhiteButton.Checked = false;
            this.blackWhiteButton.DatabaseKey = "Common.Radio";
            this.blackWhiteButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.blackWhiteButton.Hilighted = false;
            this.blackWhiteButton.IdentifierForControl = null;
            this.blackWhiteButton.Location = new System.Drawing.Point(42, 501);
            this.blackWhiteButton.Name = "blackWhiteButton";
            this.blackWhiteButton.Size = new System.Drawing.Size(62, 62);
            this.blackWhiteButton.StaticContentControl = true;
            this.blackWhiteButton.TabIndex = 60;
            this.blackWhiteButton.Text = null;
            this.blackWhiteButton.TextAlignLocked = false;
            this.blackWhiteButton.TextColorKey = null;
            this.blackWhiteButton.TextDatabaseKey = null;
            this.blackWhiteButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP2;
            this.blackWhiteButton.TextMargin = 0;
            this.blackWhiteButton.TextOpacity = 255;
            this.blackWhiteButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.blackWhiteButton.TextUseParentText = false;
            this.blackWhiteButton.Trimming = System.Drawing.StringTrimming.Word;
            this.blackWhiteButton.Click += new System.EventHandler(this.blackWhiteButton_Click);
            // 
            // blackWhiteLabel
            // 
            this.blackWhiteLabel.DatabaseKey = "MyPictures.BlackWhite";
            this.blackWhiteLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.blackWhiteLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.blackWhiteLabel.ForeColor = System.Drawing.Color.White;
            this.blackWhiteLabel.IdentifierForControl = null;
            this.blackWhiteLabel.Location = new System.Drawing.Point(108, 509);
            this.blackWhiteLabel.Name = "blackWhiteLabel";
            this.blackWhiteLabel.Size = new System.Drawing.Size(245, 47);
            this.blackWhiteLabel.StaticContentControl = true;
            this.blackWhiteLabel.TabIndex = 61;
            this.blackWhiteLabel.Text = "blackWhiteLabel";
            this.blackWhiteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.blackWhiteLabel.TextAlignLocked = false;
            this.blackWhiteLabel.TextColorKey = null;
            this.blackWhiteLabel.TextDatabaseKey = "MyPictures.BlackWhite";
            this.blackWhiteLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.blackWhiteLabel.TextMargin = 0;
            this.blackWhiteLabel.TextOpacity = 255;
            this.blackWhiteLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.blackWhiteLabel.TextUseParentText = true;
            this.blackWhiteLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // myPicturesThemeChoicesLabel
            // 
            this.myPicturesThemeChoicesLabel.DatabaseKey = "FormSelectTheme.MyPicturesChoices";
            this.myPicturesThemeChoicesLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.myPicturesThemeChoicesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.myPicturesThemeChoicesLabel.ForeColor = System.Drawing.Color.White;
            this.myPicturesThemeChoicesLabel.IdentifierForControl = null;
            this.myPicturesThemeChoicesLabel.Location = new System.Drawing.Point(39, 337);
            this.myPicturesThemeChoicesLabel.Name = "myPicturesThemeChoicesLabel";
            this.myPicturesThemeChoicesLabel.Size = new System.Drawing.Size(302, 41);
            this.myPicturesThemeChoicesLabel.StaticContentControl = true;
            this.myPicturesThemeChoicesLabel.TabIndex = 62;
            this.myPicturesThemeChoicesLabel.Text = "myPicturesThemeChoicesLabel";
            this.myPicturesThemeChoicesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.myPicturesThemeChoicesLabel.TextAlignLocked = false;
            this.myPicturesThemeChoicesLabel.TextColorKey = null;
            this.myPicturesThemeChoicesLabel.TextDatabaseKey = "FormSelectTheme.MyPicturesChoices";
            this.myPicturesThemeChoicesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormP3;
            this.myPicturesThemeChoicesLabel.TextMargin = 0;
            this.myPicturesThemeChoicesLabel.TextOpacity = 255;
            this.myPicturesThemeChoicesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.myPicturesThemeChoicesLabel.TextUseParentText = true;
            this.myPicturesThemeChoicesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // themeCell4
            // 
            this.themeCell4.CellIndex = 0;
            this.themeCell4.IdentifierForControl = "";
            this.themeCell4.LocalizedCoordsLanguage = "";
            this.themeCell4.Location = new System.Drawing.Point(355, 367);
            this.themeCell4.Name = "themeCell4";
            this.themeCell4.NumberOfDesigns = 0;
            this.themeCell4.PageImages = null;
            this.themeCell4.Selected = false;
            this.themeCell4.Size = new System.Drawing.Size(340, 272);
            this.themeCell4.StaticContentControl = false;
            this.themeCell4.TabIndex = 34;
            this.themeCell4.ThemeCellClicked += new System.EventHandler(this.themeCell_ThemeCellClicked);
            // 
            // themeCell3
            // 
            this.themeCell3.CellIndex = 0;
            this.themeCell3.IdentifierForControl = "";
            this.themeCell3.LocalizedCoordsLanguage = "";
            this.themeCell3.Location = new System.Drawing.Point(20, 367);
            this.themeCell3.Name = "themeCell3";
            this.themeCell3.NumberOfDesigns = 0;
            this.themeCell3.PageImages = null;
            this.themeCell3.Selected = false;
            this.themeCell3.Size = new System.Drawing.Size(340, 272);
            this.themeCell3.StaticContentControl = false;
            this.themeCell3.TabIndex = 33;
            this.themeCell3.ThemeCellClicked += new System.EventHandler(this.themeCell_ThemeCellClicked);
            // 
            // themeCell2
            // 
            this.themeCell2.CellIndex = 0;
            this.themeCell2.IdentifierForControl = "";
            this.themeCell2.LocalizedCoordsLanguage = "";
            this.themeCell2.Location = new System.Drawing.Point(355, 98);
            this.themeCell2.Name = "themeCell2";
            this.themeCell2.NumberOfDesigns = 0;
            this.themeCell2.PageImages = null;
            this.themeCell2.Selected = false;
            this.themeCell2.Size = new System.Drawing.Size(340, 272);
            this.themeCell2.StaticContentControl = false;
            this.themeCell2.TabIndex = 32;
            this.themeCell2.ThemeCellClicked += new System.EventHandler(this.themeCell_ThemeCellClicked);
            // 
            // themeCell1
            // 
            this.themeCell1.CellIndex = 0;
            this.themeCell1.IdentifierForControl = "";
            this.themeCell1.LocalizedCoordsLanguage = "";
            this.themeCell1.Location = new System.Drawing.Point(20, 98);
            this.themeCell1.Name = "themeCell1";
            this.themeCell1.NumberOfDesigns = 0;
            this.themeCell1.PageImages = null;
            this.themeCell1.Selected = false;
            this.themeCell1.Size = new System.Drawing.Size(340, 272);
            this.themeCell1.StaticContentControl = false;
            this.themeCell1.TabIndex = 31;
            this.themeCell1.ThemeCellClicked += new System.EventHandler(this.themeCell_ThemeCellClicked);
            // 
            // tab9
            // 
            this.tab9.CreativeTabDatabaseKey = null;
            this.tab9.IdentifierForControl = "";
            this.tab9.LocalizedCoordsLanguage = "";
            this.tab9.Location = new System.Drawing.Point(738, 674);
            this.tab9.Name = "tab9";
            this.tab9.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab9.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab9.Size = new System.Drawing.Size(151, 71);
            this.tab9.StaticContentControl = false;
            this.tab9.TabIndex = 35;
            this.tab9.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab8
            // 
            this.tab8.CreativeTabDatabaseKey = null;
            this.tab8.IdentifierForControl = "";
            this.tab8.LocalizedCoordsLanguage = "";
            this.tab8.Location = new System.Drawing.Point(738, 601);
            this.tab8.Name = "tab8";
            this.tab8.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab8.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab8.Size = new System.Drawing.Size(151, 71);
            this.tab8.StaticContentControl = false;
            this.tab8.TabIndex = 36;
            this.tab8.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab7
            // 
            this.tab7.CreativeTabDatabaseKey = null;
            this.tab7.IdentifierForControl = "";
            this.tab7.LocalizedCoordsLanguage = "";
            this.tab7.Location = new System.Drawing.Point(738, 528);
            this.tab7.Name = "tab7";
            this.tab7.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab7.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab7.Size = new System.Drawing.Size(151, 71);
            this.tab7.StaticContentControl = false;
            this.tab7.TabIndex = 37;
            this.tab7.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab6
            // 
            this.tab6.CreativeTabDatabaseKey = null;
            this.tab6.IdentifierForControl = "";
            this.tab6.LocalizedCoordsLanguage = "";
            this.tab6.Location = new System.Drawing.Point(738, 455);
            this.tab6.Name = "tab6";
            this.tab6.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab6.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab6.Size = new System.Drawing.Size(151, 71);
            this.tab6.StaticContentControl = false;
            this.tab6.TabIndex = 38;
            this.tab6.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab5
            // 
            this.tab5.CreativeTabDatabaseKey = null;
            this.tab5.IdentifierForControl = "";
            this.tab5.LocalizedCoordsLanguage = "";
            this.tab5.Location = new System.Drawing.Point(738, 382);
            this.tab5.Name = "tab5";
            this.tab5.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab5.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab5.Size = new System.Drawing.Size(151, 71);
            this.tab5.StaticContentControl = false;
            this.tab5.TabIndex = 39;
            this.tab5.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab4
            // 
            this.tab4.CreativeTabDatabaseKey = null;
            this.tab4.IdentifierForControl = "";
            this.tab4.LocalizedCoordsLanguage = "";
            this.tab4.Location = new System.Drawing.Point(738, 309);
            this.tab4.Name = "tab4";
            this.tab4.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab4.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab4.Size = new System.Drawing.Size(151, 71);
            this.tab4.StaticContentControl = false;
            this.tab4.TabIndex = 40;
            this.tab4.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab3
            // 
            this.tab3.CreativeTabDatabaseKey = null;
            this.tab3.IdentifierForControl = "";
            this.tab3.LocalizedCoordsLanguage = "";
            this.tab3.Location = new System.Drawing.Point(738, 236);
            this.tab3.Name = "tab3";
            this.tab3.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab3.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab3.Size = new System.Drawing.Size(151, 71);
            this.tab3.StaticContentControl = false;
            this.tab3.TabIndex = 41;
            this.tab3.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab2
            // 
            this.tab2.CreativeTabDatabaseKey = null;
            this.tab2.IdentifierForControl = "";
            this.tab2.LocalizedCoordsLanguage = "";
            this.tab2.Location = new System.Drawing.Point(738, 163);
            this.tab2.Name = "tab2";
            this.tab2.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab2.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab2.Size = new System.Drawing.Size(151, 71);
            this.tab2.StaticContentControl = false;
            this.tab2.TabIndex = 42;
            this.tab2.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // tab1
            // 
            this.tab1.CreativeTabDatabaseKey = null;
            this.tab1.IdentifierForControl = "";
            this.tab1.LocalizedCoordsLanguage = "";
            this.tab1.Location = new System.Drawing.Point(738, 90);
            this.tab1.Name = "tab1";
            this.tab1.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab1.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab1.Size = new System.Drawing.Size(151, 71);
            this.tab1.StaticContentControl = false;
            this.tab1.TabIndex = 43;
            this.tab1.TabClicked += new System.EventHandler(this.tab_Click);
            // 
            // FormSelectTheme
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.themeCell4);
            this.Controls.Add(this.themeCell3);
            this.Controls.Add(this.themeCell2);
            this.Controls.Add(this.themeCell1);
            this.Controls.Add(this.myPicturesThemeChoicesLabel);
            this.Controls.Add(this.blackWhiteButton);
            this.Controls.Add(this.blackWhiteLabel);
            this.Controls.Add(this.sepiaButton);
            this.Controls.Add(this.sepiaLabel);
            this.Controls.Add(this.softColorButton);
            this.Controls.Add(this.softColorLabel);
            this.Controls.Add(this.samplePhotobook);
            this.Controls.Add(this.myPicturesDescription);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.tab9);
            this.Controls.Add(this.tab8);
            this.Controls.Add(this.tab7);
            this.Controls.Add(this.tab6);
            this.Controls.Add(this.tab5);
            this.Controls.Add(this.tab4);
            this.Controls.Add(this.tab3);
            this.Controls.Add(this.tab2);
            this.Controls.Add(this.tab1);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.nextThemesBtn);
            this.Controls.Add(this.prevThemesBtn);
            this.Controls.Add(this.themeBackground);
            this.MessageTextKey = "FormSelectTheme.Message";
            this.Name = "FormSelectTheme";
            this.ShowInTaskbar = false;
            this.Text = "FormSelectTheme";
            this.Controls.SetChildIndex(this.themeBackground, 0);
            this.Controls.SetChildIndex(this.prevThemesBtn, 0);
            this.Controls.SetChildIndex(this.nextThemesBtn, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.errorLabel, 0);
            this.Controls.SetChildIndex(this.tab1, 0);
            this.Controls.SetChildIndex(this.tab2, 0);
            this.Controls.SetChildIndex(this.tab3, 0);
            this.Controls.SetChildIndex(this.tab4, 0);
            this.Controls.SetChildIndex(this.tab5, 0);
            this.Controls.SetChildIndex(this.tab6, 0);
            this.Controls.SetChildIndex(this.tab7, 0);
            this.Controls.SetChildIndex(this.tab8, 0);
            this.Controls.SetChildIndex(this.tab9, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.myPicturesDescription, 0);
            this.Controls.SetChildIndex(this.samplePhotobook, 0);
            this.Controls.SetChildIndex(this.softColorLabel, 0);
            this.Controls.SetChildIndex(this.softColorButton, 0);
            this.Controls.SetChildIndex(this.sepiaLabel, 0);
            this.Controls.SetChildIndex(this.sepiaButton, 0);
            this.Controls.SetChildIndex(this.blackWhiteLabel, 0);
            this.Controls.SetChildIndex(this.blackWhiteButton, 0);
            this.Controls.SetChildIndex(this.myPicturesThemeChoicesLabel, 0);
            this.Controls.SetChildIndex(this.themeCell1, 0);
            this.Controls.SetChildIndex(this.themeCell2, 0);
            this.Controls.SetChildIndex(this.themeCell3, 0);
            this.Controls.SetChildIndex(this.themeCell4, 0);
            this.ResumeLayout(false);
        }

        #endregion

       
        #region IKioskViewTransition implementation

        /// <summary>
        /// Runs each time the screen is shown: resets page state, configures the controller's
        /// limits from the cell layout, builds the tabs and shows the first page.
        /// </summary>
        public void KioskViewActivated()
        {
            _formActive = true;
            _page = -1;

            this.MessageTextKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            // The limits derive from the grid. For example, if each cell shows 7 pages, a screen
            // page holds 7 * 4 = 28 thumbnails, 7 per theme and 4 themes. DoThumbnailProcessing
            // later divides by MaxThumbsPerTheme, so it must not be zero.
            MyController.MaxThumbsPerPage = themeCell1.MaxPagesDisplayed * _themeCells.Length;
            MyController.MaxThumbsPerTheme = themeCell1.MaxPagesDisplayed;
            MyController.MaxThemesPerPage = _themeCells.Length;

            // EnteringForm is called before SetInitialView, which then reads the category count,
            // category names and stored selection from the controller.
            MyController.EnteringForm();

            // Configuring Themes view - simple
            for (int i = 0; i < _themeCells.Length; i++)
            {
                ThemeCell tc = _themeCells[i];
                tc.BackGroundDatabaseKeyUnSelected = this.MyController.ThemeBackGroundOverride;
                tc.BackGroundDatabaseKeySelected = this.MyController.ThemeBackGroundSelectedOverride;
            }

            SetInitialView();

            // With no categories, SetInitialView has already switched to My Pictures mode, so
            // audio, the thumbnail subscription and page display are skipped.
            if (MyController.NumberOfCategories == 0)
                return;

            PlayAudio();

            // Removing before adding keeps a single subscription when the screen is activated
            // again without an Unhook in between; removing a handler that isn't attached does
            // nothing.
            this.MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            this.MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);

            // In My Pictures mode ShowPage only records the page and draws no cells.
            ForceShowPage(0);
        }

        #endregion

        #region IKioskActionSettings implementation

        /// <summary>
        /// Reports the action as hidden; the form's own saveButton calls HandleAction.
        /// </summary>
        public bool ActionVisible { get { return false; } }

        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }

        public string ActionTextKey { get { return "FormBatchSelectTN.ActionLabel"; } }

        #endregion

        /// <summary>
        /// Both flags are false; the form's own previousButton and startOverButton call
        /// HandlePrevious and HandleStartOver.
        /// </summary>
        public override bool PreviousVisible { get { return false; } }
        public override bool StartOverVisible { get { return false; } }

        /// <summary>
        /// Marks the clicked cell as the selection. CellIndex is the theme's index within the
        /// category, not the slot, so the stored SelectedThemeIndex stays valid across pages. A
        /// click on the already-selected theme of the current category changes nothing.
        /// </summary>
        private void themeCell_ThemeCellClicked(object sender, EventArgs e)
        {
            ThemeCell tc = sender as ThemeCell;
            if (tc.CellIndex == MyController.SelectedThemeIndex &&
                MyController.CurrentCategoryIndex == MyController.SelectedCategoryIndex)
                return;

            // Only one visible cell is highlighted at a time. A selection on another page is kept
            // as an index, and ShowPage highlights it again when its page returns.
            foreach (ThemeCell cell in _themeCells)
                cell.Selected = false;

            tc.Selected = true;
            MyController.SelectedThemeIndex = tc.CellIndex;
            MyController.SelectedCategoryIndex = MyController.CurrentCategoryIndex;
        }

        /// <summary>
        /// Switches category. The Tag holds the tab's category index set in SetInitialView, and
        /// clicking the current tab does nothing.
        /// </summary>
        private void tab_Click(object sender, EventArgs e)
        {
            CreativeTab tab = sender as CreativeTab;
            int nextIndex = (int)tab.Tag;
            if (nextIndex != MyController.CurrentCategoryIndex)
            {
                // Caching for the old category is stopped before the current index changes.
                MyController.StopCaching();
                _tabs[MyController.CurrentCategoryIndex].SelectedMode = false;
                tab.SelectedMode = true;
                MyController.CurrentCategoryIndex = nextIndex;
                if (tab.IdentifierForControl == MY_PICTURES)
                {
                    // In My Pictures mode the radio buttons show while the theme cells and paging
                    // controls hide; the stored theme selection is left as it was.
                    ShowMyPicturesControls(true);
                    HideControls();
                }
                else
                {
                    // Choosing a category clears any My Pictures choice. The My Pictures controls
                    // are hidden before ForceShowPage because ShowPage draws nothing while
                    // myPicturesDescription is visible.
                    MyController.MyPicturesTheme = MyPicturesThemeChoice.NoThemeSelected;
                    ShowMyPicturesControls(false);
                    // _currentCategory must change before paging is recomputed, since
                    // UpdatePagingControls and LastPage count themes by it.
                    _currentCategory = MyController.GetCategoryName(nextIndex);
                    UpdatePagingControls();
                    ForceShowPage(0);
                }
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            HandleAction();
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            HandlePrevious();
        }

        private void startOverButton_Click(object sender, EventArgs e)
        {
            HandleStartOver();
        }

        /// <summary>
        /// Rebuilds the tabs from the controller. Categories fill tabs from the top, eight at most
        /// because the last tab is kept for My Pictures, and the My Pictures tab goes right after
        /// them. For example, with 3 categories, tabs 0-2 hold categories and tab 3 is My Pictures
        /// with Tag 3.
        /// </summary>
        private void SetInitialView()
        {
            int index = 0;
            _page = -1;
            HideControls();
            HideTabs();
            ShowMyPicturesControls(false);
            if (MyController.NumberOfCategories > 0)
            {
                // A negative stored selection, meaning nothing has been chosen yet, defaults to
                // the first category.
                int previousCategorySelected = MyController.SelectedCategoryIndex;
                if (previousCategorySelected < 0)
                    previousCategorySelected = 0;

                for (index = 0; index < MyController.NumberOfCategories && index < _tabs.Length - 1; index++)
                {
                    _tabs[index].TabLabelText = _mm.GetTextString(MyController.GetCategoryName(index));
                    _tabs[index].IdentifierForControl = MyController.GetCategoryName(index);
                    _tabs[index].Tag = index;
                    _tabs[index].Show();
                    // A category tab is highlighted only when no My Pictures choice is stored;
                    // otherwise the My Pictures tab is highlighted below instead.
                    if (index == previousCategorySelected && MyController.MyPicturesTheme == MyPicturesThemeChoice.NoThemeSelected)
                    {
                        _tabs[index].SelectedMode = true;
                        MyController.CurrentCategoryIndex = index;
                        _currentCategory = MyController.GetCategoryName(index);
                    }
                    else
                    {
                        _tabs[index].SelectedMode = false;
                    }
                }
            }
            // After the loop, index is the number of category tabs filled and therefore the slot
            // for the My Pictures tab. With 12 categories the loop stops at 8, the ninth tab.
            if (index > 0)
            {
                _tabs[index].TabLabelText = _mm.GetTextString(MY_PICTURES);
                _tabs[index].IdentifierForControl = MY_PICTURES;
                _tabs[index].Tag = index;
                if (MyController.MyPicturesTheme != MyPicturesThemeChoice.NoThemeSelected)
                {
                    _tabs[index].SelectedMode = true;
                    ShowMyPicturesControls(true);
                }
                else
                {
                    _tabs[index].SelectedMode = false;
                    ShowMyPicturesControls(false);
                }
                _tabs[index].Show();
                UpdatePagingControls();
            }
            else if (index == 0)
            {
                // With no categories, the screen opens straight into My Pictures mode and no tab
                // is shown, since HideTabs hid them all.
                MyController.CurrentCategoryIndex = 0;
                _currentCategory = MY_PICTURES;
                ShowMyPicturesControls(true);
            }
        }

        /// <summary>
        /// Shows or hides the My Pictures controls. When showing, it first sets the radio buttons
        /// from the controller's stored choice, and any value other than SoftColor or Sepia checks
        /// black and white. With no stored choice, the buttons keep their current state. The
        /// visibility of myPicturesDescription doubles as the My Pictures mode flag read by
        /// ShowPage and HandleAction.
        /// </summary>
        private void ShowMyPicturesControls(bool showThem)
        {
            if (showThem && MyController.MyPicturesTheme != MyPicturesThemeChoice.NoThemeSelected)
            {
                if (MyController.MyPicturesTheme == MyPicturesThemeChoice.SoftColor)
                {
                    softColorButton.Checked = true;
                    sepiaButton.Checked = blackWhiteButton.Checked = false;
                }
                else if (MyController.MyPicturesTheme == MyPicturesThemeChoice.Sepia)
                {
                    sepiaButton.Checked = true;
                    softColorButton.Checked = blackWhiteButton.Checked = false;
                }
                else
                {
                    blackWhiteButton.Checked = true;
                    softColorButton.Checked = sepiaButton.Checked = false;
                }
            }
            myPicturesDescription.Visible = showThem;
			softColorButton.Visible = softColorLabel.Visible = showThem;
			sepiaButton.Visible = sepiaLabel.Visible = showThem;
			blackWhiteButton.Visible = blackWhiteLabel.Visible = showThem;
			if (showThem)
            {
				// The sample key follows whichever radio is checked, but the sample image is
				// hidden right after.
				if (softColorButton.Checked)
					samplePhotobook.DatabaseKey = "FormSelectTheme.SoftColorBook";
				else if (sepiaButton.Checked)
					samplePhotobook.DatabaseKey = "FormSelectTheme.SepiaBook";
				else
					samplePhotobook.DatabaseKey = "FormSelectTheme.BlackWhiteBook";
            }
            samplePhotobook.Visible = false; // this looks better - don't show this
        }

        /// <summary>
        /// Paging controls appear only when the category has more themes than the four cells. For
        /// example, 10 themes give a track bar range of 0 to 2, while 4 or fewer themes hide the
        /// arrows and track bar.
        /// </summary>
        private void UpdatePagingControls()
        {
            int numberOfThemesInSelectedCategory = MyController.GetNumberOfThemesInCategory(_currentCategory);
            if (numberOfThemesInSelectedCategory > _themeCells.Length)
            {
                this.trackBar.Minimum = 0;
                this.trackBar.Maximum = LastPage;
                nextThemesBtn.Visible = prevThemesBtn.Visible = trackBar.Visible = true;
            }
            else
            {
                // hide scroll controls
                nextThemesBtn.Visible = prevThemesBtn.Visible = trackBar.Visible = false;
            }
        }

        /// <summary>
        /// Hides every theme cell, the paging controls and the error label, and leaves the tabs
        /// alone.
        /// </summary>
        private void HideControls()
        {
            foreach (ThemeCell cell in _themeCells)
                cell.Hide();
            this.nextThemesBtn.Visible = this.prevThemesBtn.Visible = this.trackBar.Visible = false;
            this.errorLabel.Visible = false;
        }
        private void HideTabs()
        {
            foreach (CreativeTab tab in _tabs)
                tab.Hide();
        }

        /// <summary>
        /// Zero-based index of the last page: the theme count divided by four and rounded up, minus
        /// one. With 10 themes, 10 / 4 = 2, and 10 &gt; 8 adds a page, giving 3 pages and LastPage
        /// 2. Eight themes give 1, and 0 themes give -1.
        /// </summary>
        private int LastPage
        {
            get
            {
                int numberOfThemes = MyController.GetNumberOfThemesInCategory(_currentCategory);

                int numberOfPages = numberOfThemes / _themeCells.Length;
                if (numberOfThemes > numberOfPages * _themeCells.Length)
                    numberOfPages += 1;
                return numberOfPages - 1;
            }
        }

        /// <summary>
        /// Resets _page so ShowPage's same-page guard can't skip the redraw, which is needed after
        /// activation and category switches, where the cell contents change even if the page number
        /// doesn't.
        /// </summary>
        private void ForceShowPage(int page)
        {
            _page = -1;
            ShowPage(page);
        }
        /// <summary>
        /// Fills the four cells for one page of the current category and tells the controller which
        /// page to cache. In My Pictures mode only _page is recorded.
        /// </summary>
        private void ShowPage(int page)
        {
            if (_page == page)
                return;

            // _page is set before the track bar is moved, so if setting Value raises
            // ValueModified, the nested ShowPage call returns at the guard.
            _page = page;

            if (!myPicturesDescription.Visible)
            {
                // The enabled state of the arrows is set here, while their click handlers wrap
                // from the first page to the last and back.
                prevThemesBtn.Enabled = _page > 0;
                nextThemesBtn.Enabled = _page != LastPage;

                trackBar.Value = _page;

                // Determine which theme thumb nails go on this new page and then find out if
                // they have already been rendered and cached.  If not, render them async.
                int numberOfThemes = MyController.GetNumberOfThemesInCategory(_currentCategory);

                // With no themes, the cells are not touched and PageChanged is not called.
                if (numberOfThemes > 0)
                {
                    errorLabel.Visible = false;
                    for (int cellIndex = 0; cellIndex < _themeCells.Length; cellIndex++)
                    {
                        ThemeCell cell = _themeCells[cellIndex];
                        try
                        {
                            // Old thumbnails are dropped so the cell waits for its new theme's
                            // images; a failure here is logged and the cell is still refilled.
                            if (cell.PageImages != null)
                            {
                                cell.PageImages.Clear();
                                cell.PageImages = null;
                            }
                        }
                        catch (Exception exc)
                        {
                            _logger.LogWarn("ShowPage:  Error clearing page images of theme cell: " + exc.ToString());
                        }
                        // Slot to theme: page 2, slot 1 gives 2 * 4 + 1 = 9. With 10 themes, page
                        // 2 shows only slots 0 and 1, themes 8 and 9.
                        cell.CellIndex = _page * _themeCells.Length + cellIndex;
                        cell.Visible = cell.CellIndex < numberOfThemes;
                        if (cell.Visible)
                        {
                            cell.ThemeName = _mm.GetTextString(MyController.GetThemeNameInCategory(_currentCategory, cell.CellIndex));
                            cell.IdentifierForControl = "creativeCell" + cell.CellIndex + "," + MyController.GetThemeNameInCategory(_currentCategory, cell.CellIndex);
                            cell.NumberOfDesigns = MyController.GetNumberOfBackgroundsForTheme(_currentCategory, cell.CellIndex);
                            // The cell is highlighted only if this theme is the stored selection
                            // and that selection belongs to the category on screen.
                            if (cell.CellIndex == MyController.SelectedThemeIndex &&
                                MyController.SelectedCategoryIndex == MyController.CurrentCategoryIndex)
                            {
                                cell.Selected = true;
                            }
                            else
                            {
                                cell.Selected = false;
                            }
                        }
                        cell.Update();
                    }
                    // ... Update the cache ...
                    MyController.PageChanged(_page);
                    // Repaints the form at once instead of waiting for the next paint message.
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Goes back one page, wrapping from page 0 to LastPage.
        /// </summary>
        private void prevThemesBtn_Click(object sender, EventArgs e)
        {
            int newPage;
            if (_page == 0)
                newPage = LastPage;
            else
                newPage = _page - 1;
            ShowPage(newPage);
        }

        /// <summary>
        /// Goes forward one page, wrapping from LastPage to page 0.
        /// </summary>
        private void nextThemesBtn_Click(object sender, EventArgs e)
        {
            int newPage;
            if (_page == LastPage)
                newPage = 0;
            else
                newPage = _page + 1;
            ShowPage(newPage);
        }

        /// <summary>
        /// Moving the track bar shows that page; ShowPage ignores a value that is already shown.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            ShowPage(trackBar.Value);
        }

        /// <summary>
        /// Builds the position label from the track bar's current value rather than the position
        /// argument, and passes 1-based numbers: value 1 with LastPage 2 gives the arguments 2 and
        /// 3.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int page = trackBar.Value;
            if (_positionText == null)
                _positionText = MediaSupport.Instance.GetTextString("PhotoBook.PageNofX");
            return string.Format(_positionText, page + 1, LastPage + 1);
        }

        #region Sample photobook

        /// <summary>
        /// The three radio handlers keep exactly one checked and set the matching sample key; the
        /// choice reaches the controller only in HandleAction.
        /// </summary>
        private void softColorButton_Click(object sender, EventArgs e)
        {
            softColorButton.Checked = true;
            sepiaButton.Checked = false;
            blackWhiteButton.Checked = false;
            samplePhotobook.DatabaseKey = "FormSelectTheme.SoftColorBook";
        }

        private void sepiaButton_Click(object sender, EventArgs e)
        {
            sepiaButton.Checked = true;
            softColorButton.Checked = false;
            blackWhiteButton.Checked = false;
            samplePhotobook.DatabaseKey = "FormSelectTheme.SepiaBook";
        }

        private void blackWhiteButton_Click(object sender, EventArgs e)
        {
            blackWhiteButton.Checked = true;
            sepiaButton.Checked = false;
            softColorButton.Checked = false;
            samplePhotobook.DatabaseKey = "FormSelectTheme.BlackWhiteBook";
        }

        #endregion

        #region Async thumbnail handling

        /// <summary>
        /// Signature of the controller's ThumbnailReady event: a thumbnail number and its image.
        /// </summary>
        public delegate void ThumbNailReadyHandler(int index, Image img);

        /// <summary>
        /// Drops events once the form has been left. Otherwise it moves processing onto the UI
        /// thread when the event arrives from another thread.
        /// </summary>
        private void MyController_ThumbnailReady(int index, Image img)
        {
            if (!_formActive)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                ThumbNailReadyHandler d = new ThumbNailReadyHandler(DoThumbnailProcessing);
                this.BeginInvoke(d, new object[] { index, img });
            }
            else
                DoThumbnailProcessing(index, img);
        }

        /// <summary>
        /// Routes one thumbnail to its cell. index counts thumbnails across the category's themes,
        /// MaxThumbsPerTheme for each theme. With 7 per theme, index 30 gives 30 / 7 = 4 for the
        /// theme and 30 % 7 = 2 for its position in that theme's list.
        /// </summary>
        private void DoThumbnailProcessing(int index, Image img)
        {
            // Find out which page this image is for
            int pageIndex = index / MyController.MaxThumbsPerTheme;
            // Values below the first cell's index, or more than four past it, return early; the
            // loop then needs an exact match with a visible cell.
            if (pageIndex < _themeCells[0].CellIndex || pageIndex > _themeCells[0].CellIndex + _themeCells.Length)
                return;
            // Tell that cell
            foreach (ThemeCell cell in _themeCells)
            {
                if (cell.Visible && pageIndex == cell.CellIndex)
                {
                    int innerIndex = index % MyController.MaxThumbsPerTheme;
                    List<Image> images = cell.PageImages;
                    // A cell cleared by ShowPage has no list yet, so one is started here.
                    if (images == null)
                        images = new List<Image>(cell.MaxPagesDisplayed);
                    // deal with index error checking
                    if (img != null)
                    {
                        // Clamping keeps Insert in range when thumbnails arrive out of order.
                        // Position 2 going into an empty list lands at 0, so the list then follows
                        // arrival order rather than position order.
                        if (innerIndex > images.Count)
                            innerIndex = images.Count;
                        images.Insert(innerIndex, img);
                    }
                    // The list is assigned back even when img is null, and an exception from the
                    // cell is logged instead of thrown.
                    try
                    {
                        cell.PageImages = images;
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarn("DoThumbnailProcessing: Error setting theme cell pages.  Image index = {0}, Theme index = {1}, Exception: {2}", index.ToString(), pageIndex.ToString(), e.ToString());
                    }
                    // Each thumbnail goes to at most one cell.
                    break;
                }
            }
        }

        #endregion
        
        #region Ending and Unsubscription

        /// <summary>
        /// Stops caching and detaches the thumbnail handler; each exit override calls it right
        /// after clearing _formActive.
        /// </summary>
        private void Unhook()
        {
            MyController.StopCaching();
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
        }

        /// <summary>
        /// Commits the choice and moves on. In My Pictures mode, the checked radio becomes the
        /// controller's choice. Otherwise, if both the selected category and the selected theme are
        /// negative, an alert dialog is shown, the My Pictures choice is reset and the form stays
        /// open.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController == null) return;
            // Tell the controller what happened
            if (myPicturesDescription.Visible)
            {
                if (softColorButton.Checked)
                    MyController.MyPicturesTheme = MyPicturesThemeChoice.SoftColor;
                else if (sepiaButton.Checked)
                    MyController.MyPicturesTheme = MyPicturesThemeChoice.Sepia;
                else
                    MyController.MyPicturesTheme = MyPicturesThemeChoice.BlackWhite;
            }
            else if (MyController.SelectedCategoryIndex < 0 && MyController.SelectedThemeIndex < 0)
            {
                KioskMessageBox dlg = new KioskMessageBox();
                dlg.TextColor = Color.White;
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Dialog.Button.Continue";
                dlg.MessageDatabaseKey = _viewSettings.Navigator.GetAttribute("ErrorDialogTextKey", "");
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                // The dialog closes on its own after 120 seconds.
                dlg.AutoDismissSeconds = 120;
                dlg.AutoDismissButtonIndex = -1;
                dlg.ShowDialog();
                MyController.MyPicturesTheme = MyPicturesThemeChoice.NoThemeSelected;  // default
                return;
            }
            // The form is deactivated and unhooked only after a choice passes the check, before
            // the base navigation runs.
            _formActive = false;
            Unhook();
            base.HandleAction();
        }

        /// <summary>
        /// Leaving is unconditional here, so deactivation and unhooking come first.
        /// </summary>
        public override void HandlePrevious()
        {
            _formActive = false;
            Unhook();
            base.HandlePrevious();
        }

        /// <summary>
        /// Unhooks only if the base start-over went ahead; a false result leaves the form active
        /// with its subscription in place.
        /// </summary>
        public override bool HandleStartOver()
        {
            bool status = base.HandleStartOver();
            if (status)
            {
                _formActive = false;
                Unhook();
            }
            return status;
        }

        /// <summary>
        /// Both timeout paths leave the screen, so each one deactivates and unhooks before the base
        /// handling.
        /// </summary>
        public override void TimeoutDialogTimedOut()
        {
            _formActive = false;
            Unhook();
            base.TimeoutDialogTimedOut();
        }

        public override void TimeoutDialogStartOver()
        {
            _formActive = false;
            Unhook();
            base.TimeoutDialogStartOver();
        }

        #endregion
        /// <summary>
        /// Data and selection source for the form: category and theme lookups by name and index,
        /// the selection state kept between visits, thumbnail caching with its ThumbnailReady
        /// event, and background keys for the theme cells.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            int GetNumberOfThemesInCategory(string categoryName);
            string GetCategoryName(int index);
            string GetThemeNameInCategory(string categoryName, int themeIndex);
            int GetNumberOfBackgroundsForTheme(string categoryName, int themeIndex);
            void PageChanged(int pageIndex);
            event ThumbNailReadyHandler ThumbnailReady;

            int CurrentCategoryIndex { get; set; }
            int SelectedCategoryIndex { get; set; }
            int SelectedThemeIndex { get; set; }
            int MaxThumbsPerPage { get; set; }
            int MaxThumbsPerTheme { get; set; }
            int MaxThemesPerPage { get; set; }
            MyPicturesThemeChoice MyPicturesTheme { get; set; }
            int ThumbnailSize { get; set; }
            int NumberOfCategories { get; }
            void StartCaching(int firstImage);
            void StopCaching();
            string ThemeBackGroundOverride { get; }
            string ThemeBackGroundSelectedOverride { get; }
        }

        /// <summary>
        /// Fixed-value controller used by MyController in debug mode: one category, one theme with
        /// one background, empty names, and limits of 7 thumbs per theme and 4 themes per page, 28
        /// per page. Its setters discard values, so what KioskViewActivated assigns has no effect,
        /// and nothing here raises ThumbnailReady.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public event ThumbNailReadyHandler ThumbnailReady;

            public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator) { }

            public void EnteringForm() { }
            public int GetNumberOfThemesInCategory(string categoryName) { return 1; }
            public string GetCategoryName(int index)
            {
                return "";
            }
            public string GetThemeNameInCategory(string categoryName, int themeIndex)
            {
                return "";
            }
            public int GetNumberOfBackgroundsForTheme(string categoryName, int themeIndex)
            {
                return 1;
            }
            public void PageChanged(int pageIndex) { }

            public int CurrentCategoryIndex { get { return 0; } set { } }
            public int SelectedCategoryIndex { get { return 0; } set { } }
            public int SelectedThemeIndex { get { return 0; } set { } }
            public int MaxThumbsPerPage { get { return 28; } set { } }
            public int MaxThumbsPerTheme { get { return 7; } set { } }
            public int MaxThemesPerPage { get { return 4; } set { } }
            /// <summary>
            /// Reports SoftColor, so in debug mode SetInitialView highlights the My Pictures tab
            /// rather than the category tab, and ShowPage draws no cells.
            /// </summary>
            public MyPicturesThemeChoice MyPicturesTheme { get { return MyPicturesThemeChoice.SoftColor; } set { } }
            public int ThumbnailSize { get { return 98; } set { } }
            public int NumberOfCategories { get { return 1; } }
            public void StartCaching(int firstImage) { }
            public void StopCaching() { }
            public string ThemeBackGroundOverride
            {
                get { return ""; }
            }
            public string ThemeBackGroundSelectedOverride
            {
                get { return ""; }
            }
        }
    }
}
