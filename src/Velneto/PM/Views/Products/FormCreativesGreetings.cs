/*
 * Shows a kiosk screen with a paged grid of six creative thumbnails and up to nine side tabs, in
 * two stages: a theme screen, then a detail (design) screen reached by touching a theme thumbnail.
 * The controller drives the form through GreetingsDataReady, and the form reads GetCurrentState to
 * decide what to do: build tabs for TAB_DEFS and DETAIL_DEFS, or draw a page for TAB_CONTENT and
 * DETAIL_CONTENT. Thumbnails arrive through ThumbnailReady, possibly off the UI thread, and are
 * matched to cells by absolute creative index. Tab and page positions are written back into the
 * controller's properties so that HandlePrevious can restore the theme screen. KioskViewActivated
 * attaches the handlers, and Unhook or KioskViewRemoved detaches them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// This form for the Product Manager presents a variety of creatives for greetings card designs so the customer can see how they approapriate for a greetings card and also as part of a 'make a greeting card' kiosk.
    /// </summary>
    public class FormCreativesGreetings
        : KioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskViewTransition3
    {
        #region Public Interface

        /// <summary>
        /// Interface to the FormCreativesGreetings controller.  This needs to be passed to the controller class in the constructor.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called when the operator enters this form from either an incoming forward transition that is not to the previous form.
            /// </summary>
            void EnteringForm();

            /// <summary>
            /// Method that returns how many product creatives in a given tab, zero is returned if there are no products in the tab.
            /// </summary>
            /// <param name="index">Index of the tab to get a creative.  This value can range from 0 to numberOfTabs - 1.</param>
            /// <returns>Number of creatives available in the tab.</returns>
            int NumberOfCreativesInTab(int index);


            /// <summary>
            /// Method that returns the creative ID for the given tab and given index creative.
            /// </summary>
            /// <param name="tab">Index of the tab to get a creative.  This value can range from 0 to numberOfTabs - 1.</param>
            /// <param name="index">Index of the creative to get.  If showing 6 creatives at a time this will range from 0 to 5, those two relationships applied to this, page and tab, is:
            /// creativeIndex = page * 6 + i, where i goes from 0 to 5.</param>
            string GetCreativeID(int tab, int index);

            /// <summary>
            /// Applies to greeting creatives in which the controller determines whether or not the greeting is duplex (4 panels) or triplex (6 panels)
            /// </summary>
            /// <returns>true if the greeting is duplex.  False if triplex.</returns>
            bool IsDuplexGreeting();
            /// <summary>
            /// The form compares this count against the nine tab buttons to decide whether a "more"
            /// button is needed. At one or fewer tabs, no tab buttons are shown at all.
            /// </summary>
            int NumberOfTabs();
            /// <summary>
            /// The returned name serves two purposes: it is a text key resolved through
            /// GetTextString for the visible label, and it is stored raw as the button's
            /// IdentifierForControl and Tag.
            /// </summary>
            string NameOfTabs(int index);
            /// <summary>
            /// Receives the absolute tab index, not the button position, from both
            /// SetCurrentActiveTab and ActivateTab.
            /// </summary>
            int ActiveTab { set; }

            /// <summary>
            /// Carries the absolute creative index and its image. The handler checks
            /// InvokeRequired, so it is prepared for the event to be raised on a worker thread.
            /// </summary>
            event ThumbNailReadyHandler_Greetings ThumbnailReady;
            /// <summary>
            /// Has no arguments, so the form calls GetCurrentState on each notification to learn
            /// which of the four greetings states it is in.
            /// </summary>
            event GreetingsDataReadyHandler GreetingsDataReady;

            /// <summary>
            /// Tell the controller that the creative at the given indices have been chosen.  The controller might need this for tracking a footprint.
            /// </summary>
            /// <param name="tab">the current tab page</param>
            /// <param name="index">the creative index within the tab page.</param>
            void HandleAction(int tab, int index);

            /// <summary>
            /// Combined with the creative ID and its resolved label into a comma-separated
            /// IdentifierForControl on each cell.
            /// </summary>
            string GetProductID(int tab, int index);

            /// <summary>
            /// The form calls this right after activating a tab. It draws pages when
            /// GreetingsDataReady then reports TAB_CONTENT or DETAIL_CONTENT.
            /// </summary>
            void GetTabData();

            /// <summary>
            /// Receives the absolute index of the theme thumbnail that was touched.
            /// </summary>
            void GetDetailTabsDefinition(int index);
            /// <summary>
            /// Decides which set of page and tab properties the form writes: the Detail ones when
            /// true, the Theme ones otherwise.
            /// </summary>
            bool IsDetailScreen();

            /// <summary>
            /// When this returns false, a tab touch is ignored entirely and the screen is left
            /// unchanged.
            /// </summary>
            bool AcceptTab();

            /// <summary>
            /// Called at the end of every ShowPage redraw, with the zero-based page just put on
            /// screen.
            /// </summary>
            void PageChanged(int page);

            FormCreativesGreetingsController.GreetingsState GetCurrentState();

            /// <summary>
            /// Consulted by HandlePrevious. True means detach from the controller and reset the tab
            /// state; false means go back to the theme screen at its stored positions.
            /// </summary>
            bool ShouldUnhook();

            #region tabber stuff
            //first screen
            int CurrentThemePage { get; set; }
            /// <summary>
            /// The tab page properties count groups of tab buttons (eight tabs plus a "more" button
            /// once paging is needed). The plain page properties count pages of six thumbnails.
            /// </summary>
            int CurrentThemeTab { get; set; }
            int CurrentThemeTabPage { get; set; }

            //second screen
            int CurrentDetailPage { get; set; }
            int CurrentDetailTab { get; set; }
            int CurrentDetailTabPage { get; set; }

            //data for tabs
            string NavTabCategoryName { get; set; }
            /// <summary>
            /// Filled with NameOfTabs results when a tab is activated, and with the touched
            /// thumbnail's label text when a cell is chosen.
            /// </summary>
            string NavTabCategoryChoice { get; set; }
            string NavTabDetailName { get; set; }
            string NavTabDetailChoice { get; set; }

            #endregion
        }
        #endregion

        #region Property definitions

        /// <summary>
        /// An "as" cast, so it is null when the base controller does not implement IController.
        /// Every member access in this form would then throw NullReferenceException.
        /// </summary>
        private IController MyController
        {
            get { return base.Controller as IController; }
        }
        #endregion
        #region Private Methods

        private const int bottomRowStartsAt = 3;

        private System.ComponentModel.Container components;
        private LoggingHelper _logger;
        private ImageBox backPlatform;
        private ImageButton arrowPrev;
        private ImageButton arrowNext;
        private CreativeThumb imageCell1;
        private CreativeThumb imageCell2;
        private CreativeThumb imageCell3;
        private CreativeThumb imageCell4;
        private CreativeThumb imageCell5;
        private CreativeThumb imageCell6;
        private CreativeTab tab1;
        private CreativeTab tab2;
        private CreativeTab tab3;
        private CreativeTab tab4;
        private CreativeTab tab5;
        private CreativeTab tab6;
        private CreativeTab tab7;
        private CreativeTab tab8;
        private CreativeTab tab9;
        /// <summary>
        /// Shared media support, used to resolve text keys into display strings for tab labels,
        /// cell labels and the track bar position text.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// -1 means no page is on screen yet, so the first ShowPage call always redraws.
        /// ForceShowPage resets it to -1 for the same reason.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// While true, ThumbnailReady notifications are dropped. It stays true until
        /// KioskViewActivated has attached the handlers.
        /// </summary>
        private bool _unhooked = true;

        #region Constructor and Dispose

        public FormCreativesGreetings(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support 
            //
            InitializeComponent();
            _logger = new LoggingHelper("FormCreativesGreetings");
            // Cell order is row-major: cells one to three form the top row and four to six the
            // bottom row. Array position i on page p shows the creative at p * 6 + i.
            _imageCells = new CreativeThumb[] {imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6};
            // Tabs are ordered top to bottom on the right edge. The array position is the button
            // position that ActivateTab highlights.
            _tabs = new CreativeTab[] { tab1, tab2, tab3, tab4, tab5, tab6, tab7, tab8, tab9 };
            // Both page arrows subscribe to the track bar's image changes, so their artwork
            // follows the bar's current image.
            trackBar.ImageChanged += arrowPrev.UnderlyingImageChangedHandler;
            trackBar.ImageChanged += arrowNext.UnderlyingImageChangedHandler;
        }

        /// <summary>
        /// The handlers are removed with fresh delegate instances. This works because delegate
        /// removal matches on target object and method, not on instance identity.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                trackBar.ImageChanged -= arrowPrev.UnderlyingImageChangedHandler;
                trackBar.ImageChanged -= arrowNext.UnderlyingImageChangedHandler;
                MyController.GreetingsDataReady -= new GreetingsDataReadyHandler(MyController_GreetingsDataReady);
                MyController.ThumbnailReady -= new ThumbNailReadyHandler_Greetings(MyController_ThumbnailReady);

                foreach (CreativeThumb cell in _imageCells)
                {
                    cell.Dispose();
                }

                foreach (CreativeTab tab in _tabs)
                {
                    tab.Dispose();
                }

                //Dispose image controls
                this.trackBar.Dispose();

                // backPlatform is disposed explicitly alongside the cells, tabs and track bar,
                // before the designer components container.
                this.backPlatform.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Designer Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.backPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.arrowPrev = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.errorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.tab9 = new CreativeTab();
            this.tab8 = new CreativeTab();
            this.tab7 = new CreativeTab();
            this.tab6 = new CreativeTab();
            this.tab5 = new CreativeTab();
            this.tab4 = new CreativeTab();
            this.tab3 = new CreativeTab();
            this.tab2 = new CreativeTab();
            this.tab1 = new CreativeTab();
            this.imageCell6 = new CreativeThumb();
            this.imageCell5 = new CreativeThumb();
            this.imageCell4 = new CreativeThumb();
            this.imageCell3 = new CreativeThumb();
            this.imageCell2 = new CreativeThumb();
            this.imageCell1 = new CreativeThumb();
            this.SuspendLayout();
            // 
            // backPlatform
            // 
            this.backPlatform.DatabaseKey = "FormCreatives.BackPlatformNoTab";
            this.backPlatform.Location = new System.Drawing.Point(0, 79);
            this.backPlatform.Name = "backPlatform";
            this.backPlatform.Size = new System.Drawing.Size(690, 682);
            this.backPlatform.TabIndex = 7;
            // 
            // arrowPrev
            // 
            this.arrowPrev.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.arrowPrev.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.arrowPrev.Hilighted = false;
            this.arrowPrev.IdentifierForControl = null;
            this.arrowPrev.Location = new System.Drawing.Point(20, 665);
            this.arrowPrev.Name = "arrowPrev";
            this.arrowPrev.Size = new System.Drawing.Size(53, 76);
            this.arrowPrev.StaticContentControl = true;
            this.arrowPrev.TabIndex = 8;
            this.arrowPrev.Text = "imageButton1";
            this.arrowPrev.TextAlignLocked = false;
            this.arrowPrev.TextColorKey = null;
            this.arrowPrev.TextDatabaseKey = null;
            this.arrowPrev.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.arrowPrev.TextMargin = 0;
            this.arrowPrev.TextOpacity = ((byte)(255));
            this.arrowPrev.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowPrev.TextUseParentText = false;
            this.arrowPrev.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowPrev.Click += new System.EventHandler(this.arrowPrev_Click);
            this.arrowPrev.AutoClick += new System.EventHandler(this.arrowPrev_Click);
            // 
            // arrowNext
            // 
            this.arrowNext.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.arrowNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.arrowNext.Hilighted = false;
            this.arrowNext.IdentifierForControl = null;
            this.arrowNext.Location = new System.Drawing.Point(615, 665);
            this.arrowNext.Name = "arrowNext";
            this.arrowNext.Size = new System.Drawing.Size(53, 76);
            this.arrowNext.StaticContentControl = true;
            this.arrowNext.TabIndex = 9;
            this.arrowNext.Text = "imageButton1";
            this.arrowNext.TextAlignLocked = false;
            this.arrowNext.TextColorKey = null;
            this.arrowNext.TextDatabaseKey = null;
            this.arrowNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.arrowNext.TextMargin = 0;
            this.arrowNext.TextOpacity = ((byte)(255));
            this.arrowNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowNext.TextUseParentText = false;
            this.arrowNext.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowNext.Click += new System.EventHandler(this.arrowNext_Click);
            this.arrowNext.AutoClick += new System.EventHandler(this.arrowNext_Click);
            // 
            // errorLabel
            // 
            this.errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.errorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Noncritical;
            this.errorLabel.ForeColor = System.Drawing.Color.White;
            this.errorLabel.IdentifierForControl = null;
            this.errorLabel.Location = new System.Drawing.Point(64, 264);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(536, 80);
            this.errorLabel.StaticContentControl = true;
            this.errorLabel.TabIndex = 19;
            this.errorLabel.Text = "There are no borders available.";
            this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.errorLabel.TextAlignLocked = false;
            this.errorLabel.TextColorKey = null;
            this.errorLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Noncritical;
            this.errorLabel.TextMargin = 0;
            this.errorLabel.TextOpacity = ((byte)(255));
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
            this.trackBar.Location = new System.Drawing.Point(74, 660);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(540, 76);
            this.trackBar.TabIndex = 20;
            this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.trackBar.Value = 100;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            // 
            // tab9
            // 
            this.tab9.CreativeTabDatabaseKey = null;
            this.tab9.IdentifierForControl = "";
            this.tab9.LocalizedCoordsLanguage = "";
            this.tab9.Location = new System.Drawing.Point(671, 675);
            this.tab9.Name = "tab9";
            this.tab9.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab9.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab9.Size = new System.Drawing.Size(151, 71);
            this.tab9.StaticContentControl = false;
            this.tab9.TabIndex = 7;
            this.tab9.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab8
            // 
            this.tab8.CreativeTabDatabaseKey = null;
            this.tab8.IdentifierForControl = "";
            this.tab8.LocalizedCoordsLanguage = "";
            this.tab8.Location = new System.Drawing.Point(671, 602);
            this.tab8.Name = "tab8";
            this.tab8.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab8.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab8.Size = new System.Drawing.Size(151, 71);
            this.tab8.StaticContentControl = false;
            this.tab8.TabIndex = 8;
            this.tab8.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab7
            // 
            this.tab7.CreativeTabDatabaseKey = null;
            this.tab7.IdentifierForControl = "";
            this.tab7.LocalizedCoordsLanguage = "";
            this.tab7.Location = new System.Drawing.Point(671, 529);
            this.tab7.Name = "tab7";
            this.tab7.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab7.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab7.Size = new System.Drawing.Size(151, 71);
            this.tab7.StaticContentControl = false;
            this.tab7.TabIndex = 9;
            this.tab7.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab6
            // 
            this.tab6.CreativeTabDatabaseKey = null;
            this.tab6.IdentifierForControl = "";
            this.tab6.LocalizedCoordsLanguage = "";
            this.tab6.Location = new System.Drawing.Point(671, 456);
            this.tab6.Name = "tab6";
            this.tab6.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab6.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab6.Size = new System.Drawing.Size(151, 71);
            this.tab6.StaticContentControl = false;
            this.tab6.TabIndex = 10;
            this.tab6.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab5
            // 
            this.tab5.CreativeTabDatabaseKey = null;
            this.tab5.IdentifierForControl = "";
            this.tab5.LocalizedCoordsLanguage = "";
            this.tab5.Location = new System.Drawing.Point(671, 383);
            this.tab5.Name = "tab5";
            this.tab5.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab5.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab5.Size = new System.Drawing.Size(151, 71);
            this.tab5.StaticContentControl = false;
            this.tab5.TabIndex = 11;
            this.tab5.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab4
            // 
            this.tab4.CreativeTabDatabaseKey = null;
            this.tab4.IdentifierForControl = "";
            this.tab4.LocalizedCoordsLanguage = "";
            this.tab4.Location = new System.Drawing.Point(671, 310);
            this.tab4.Name = "tab4";
            this.tab4.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab4.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab4.Size = new System.Drawing.Size(151, 71);
            this.tab4.StaticContentControl = false;
            this.tab4.TabIndex = 12;
            this.tab4.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab3
            // 
            this.tab3.CreativeTabDatabaseKey = null;
            this.tab3.IdentifierForControl = "";
            this.tab3.LocalizedCoordsLanguage = "";
            this.tab3.Location = new System.Drawing.Point(671, 237);
            this.tab3.Name = "tab3";
            this.tab3.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab3.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab3.Size = new System.Drawing.Size(151, 71);
            this.tab3.StaticContentControl = false;
            this.tab3.TabIndex = 13;
            this.tab3.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab2
            // 
            this.tab2.CreativeTabDatabaseKey = null;
            this.tab2.IdentifierForControl = "";
            this.tab2.LocalizedCoordsLanguage = "";
            this.tab2.Location = new System.Drawing.Point(671, 164);
            this.tab2.Name = "tab2";
            this.tab2.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab2.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab2.Size = new System.Drawing.Size(151, 71);
            this.tab2.StaticContentControl = false;
            this.tab2.TabIndex = 14;
            this.tab2.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // tab1
            // 
            this.tab1.CreativeTabDatabaseKey = null;
            this.tab1.IdentifierForControl = "";
            this.tab1.LocalizedCoordsLanguage = "";
            this.tab1.Location = new System.Drawing.Point(671, 91);
            this.tab1.Name = "tab1";
            this.tab1.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
            this.tab1.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
            this.tab1.Size = new System.Drawing.Size(151, 71);
            this.tab1.StaticContentControl = false;
            this.tab1.TabIndex = 15;
            this.tab1.TabClicked += new System.EventHandler(this.tab_tabTouched);
            // 
            // imageCell6
            // 
            this.imageCell6.AdditionalInfoText = "label";
            this.imageCell6.AdditionalInfoVisible = true;
            this.imageCell6.BackgroundDBKey = "FormCreatives.ThumbPlatform2";
            this.imageCell6.CellSize = new System.Drawing.Size(214, 272);
            this.imageCell6.CreativeLabelColorKey = null;
            this.imageCell6.CreativeLabelDatabaseKey = null;
            this.imageCell6.ExtraCreativeDBKey = null;
            this.imageCell6.IdentifierForControl = "";
            this.imageCell6.LabelLocation = new System.Drawing.Point(7, 208);
            this.imageCell6.LabelSize = new System.Drawing.Size(200, 60);
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(456, 390);
            this.imageCell6.Name = "imageCell6";
            this.imageCell6.Size = new System.Drawing.Size(214, 272);
            this.imageCell6.StaticContentControl = false;
            this.imageCell6.TabIndex = 18;
            this.imageCell6.ViewLocation = new System.Drawing.Point(10, 10);
            this.imageCell6.ViewSize = new System.Drawing.Size(196, 196);
            this.imageCell6.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell5
            // 
            this.imageCell5.AdditionalInfoText = "label";
            this.imageCell5.AdditionalInfoVisible = true;
            this.imageCell5.BackgroundDBKey = "FormCreatives.ThumbPlatform2";
            this.imageCell5.CellSize = new System.Drawing.Size(214, 272);
            this.imageCell5.CreativeLabelColorKey = null;
            this.imageCell5.CreativeLabelDatabaseKey = null;
            this.imageCell5.ExtraCreativeDBKey = null;
            this.imageCell5.IdentifierForControl = "";
            this.imageCell5.LabelLocation = new System.Drawing.Point(7, 208);
            this.imageCell5.LabelSize = new System.Drawing.Size(200, 60);
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(237, 390);
            this.imageCell5.Name = "imageCell5";
            this.imageCell5.Size = new System.Drawing.Size(214, 272);
            this.imageCell5.StaticContentControl = false;
            this.imageCell5.TabIndex = 18;
            this.imageCell5.ViewLocation = new System.Drawing.Point(10, 10);
            this.imageCell5.ViewSize = new System.Drawing.Size(196, 196);
            this.imageCell5.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell4
            // 
            this.imageCell4.AdditionalInfoText = "label";
            this.imageCell4.AdditionalInfoVisible = true;
            this.imageCell4.BackgroundDBKey = "FormCreatives.ThumbPlatform2";
            this.imageCell4.CellSize = new System.Drawing.Size(214, 272);
            this.imageCell4.CreativeLabelColorKey = null;
            this.imageCell4.CreativeLabelDatabaseKey = null;
            this.imageCell4.ExtraCreativeDBKey = null;
            this.imageCell4.IdentifierForControl = "";
            this.imageCell4.LabelLocation = new System.Drawing.Point(7, 208);
            this.imageCell4.LabelSize = new System.Drawing.Size(190, 60);
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(18, 390);
            this.imageCell4.Name = "imageCell4";
            this.imageCell4.Size = new System.Drawing.Size(214, 272);
            this.imageCell4.StaticContentControl = false;
            this.imageCell4.TabIndex = 18;
            this.imageCell4.ViewLocation = new System.Drawing.Point(10, 10);
            this.imageCell4.ViewSize = new System.Drawing.Size(196, 196);
            this.imageCell4.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell3
            // 
            this.imageCell3.AdditionalInfoText = "label";
            this.imageCell3.AdditionalInfoVisible = true;
            this.imageCell3.BackgroundDBKey = "FormCreatives.ThumbPlatform2";
            this.imageCell3.CellSize = new System.Drawing.Size(214, 272);
            this.imageCell3.CreativeLabelColorKey = null;
            this.imageCell3.CreativeLabelDatabaseKey = null;
            this.imageCell3.ExtraCreativeDBKey = null;
            this.imageCell3.IdentifierForControl = "";
            this.imageCell3.LabelLocation = new System.Drawing.Point(7, 208);
            this.imageCell3.LabelSize = new System.Drawing.Size(200, 60);
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(456, 101);
            this.imageCell3.Name = "imageCell3";
            this.imageCell3.Size = new System.Drawing.Size(214, 272);
            this.imageCell3.StaticContentControl = false;
            this.imageCell3.TabIndex = 18;
            this.imageCell3.ViewLocation = new System.Drawing.Point(10, 10);
            this.imageCell3.ViewSize = new System.Drawing.Size(196, 196);
            this.imageCell3.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell2
            // 
            this.imageCell2.AdditionalInfoText = "label";
            this.imageCell2.AdditionalInfoVisible = true;
            this.imageCell2.BackgroundDBKey = "FormCreatives.ThumbPlatform2";
            this.imageCell2.CellSize = new System.Drawing.Size(214, 272);
            this.imageCell2.CreativeLabelColorKey = null;
            this.imageCell2.CreativeLabelDatabaseKey = null;
            this.imageCell2.ExtraCreativeDBKey = null;
            this.imageCell2.IdentifierForControl = "";
            this.imageCell2.LabelLocation = new System.Drawing.Point(7, 208);
            this.imageCell2.LabelSize = new System.Drawing.Size(200, 60);
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(237, 101);
            this.imageCell2.Name = "imageCell2";
            this.imageCell2.Size = new System.Drawing.Size(214, 272);
            this.imageCell2.StaticContentControl = false;
            this.imageCell2.TabIndex = 18;
            this.imageCell2.ViewLocation = new System.Drawing.Point(10, 10);
            this.imageCell2.ViewSize = new System.Drawing.Size(196, 196);
            this.imageCell2.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell1
            // 
            this.imageCell1.AdditionalInfoText = "label";
            this.imageCell1.AdditionalInfoVisible = true;
            this.imageCell1.BackgroundDBKey = "FormCreatives.ThumbPlatform2";
            this.imageCell1.CellSize = new System.Drawing.Size(214, 272);
            this.imageCell1.CreativeLabelColorKey = null;
            this.imageCell1.CreativeLabelDatabaseKey = null;
            this.imageCell1.ExtraCreativeDBKey = null;
            this.imageCell1.IdentifierForControl = "";
            this.imageCell1.LabelLocation = new System.Drawing.Point(7, 208);
            this.imageCell1.LabelSize = new System.Drawing.Size(200, 60);
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(18, 101);
            this.imageCell1.Name = "imageCell1";
            this.imageCell1.Size = new System.Drawing.Size(214, 272);
            this.imageCell1.StaticContentControl = false;
            this.imageCell1.TabIndex = 18;
            this.imageCell1.ViewLocation = new System.Drawing.Point(10, 10);
            this.imageCell1.ViewSize = new System.Drawing.Size(196, 196);
            this.imageCell1.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // FormCreativesGreetings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.arrowPrev);
            this.Controls.Add(this.arrowNext);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.tab9);
            this.Controls.Add(this.tab8);
            this.Controls.Add(this.tab7);
            this.Controls.Add(this.tab6);
            this.Controls.Add(this.tab5);
            this.Controls.Add(this.tab4);
            this.Controls.Add(this.tab3);
            this.Controls.Add(this.tab2);
            this.Controls.Add(this.tab1);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.backPlatform);
            this.Name = "FormCreativesGreetings";
            this.ShowInTaskbar = false;
            this.Text = "FormCreativesGreetings";
            this.Controls.SetChildIndex(this.backPlatform, 0);
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.tab1, 0);
            this.Controls.SetChildIndex(this.tab2, 0);
            this.Controls.SetChildIndex(this.tab3, 0);
            this.Controls.SetChildIndex(this.tab4, 0);
            this.Controls.SetChildIndex(this.tab5, 0);
            this.Controls.SetChildIndex(this.tab6, 0);
            this.Controls.SetChildIndex(this.tab7, 0);
            this.Controls.SetChildIndex(this.tab8, 0);
            this.Controls.SetChildIndex(this.tab9, 0);
            this.Controls.SetChildIndex(this.errorLabel, 0);
            this.Controls.SetChildIndex(this.arrowNext, 0);
            this.Controls.SetChildIndex(this.arrowPrev, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Protected Methods

        #region KioskViewActivated
        /// <summary>
        /// Called when the view is shown. It resets all controls to the please-wait state, attaches
        /// to the controller, and then asks the controller to begin with EnteringForm.
        /// </summary>
        public void KioskViewActivated()
        {
            // Needs to be the first thing - so all state variables are reset.
            InitView();
            //reset this variable so initialized so as to know if a cell was clicked
            _cellClicked = false;
            // Set the text to display for this kiosk.
            // Setting this property will change both the visible text
            // displayed in the form the audio key used for the voice guidance/instructions.
            MessageTextKey = "FormCreativesGreetings.CatTheme.Message";
            AudioKey = "FormCreativesGreetingTheme.Audio";
            // Removing before adding keeps exactly one subscription per event if the view is
            // activated again without having been removed.
            MyController.GreetingsDataReady -= new GreetingsDataReadyHandler(MyController_GreetingsDataReady);
            MyController.GreetingsDataReady += new GreetingsDataReadyHandler(MyController_GreetingsDataReady);
            MyController.ThumbnailReady -= new ThumbNailReadyHandler_Greetings(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new ThumbNailReadyHandler_Greetings(MyController_ThumbnailReady);
            // Called only after both handlers are attached, so data notifications raised in
            // response reach this form.
            MyController.EnteringForm();
            _unhooked = false;
        }

        /// <summary>
        /// Hides every tab, cell, arrow and the track bar, and reuses errorLabel to show the
        /// please-wait text until data arrives.
        /// </summary>
        private void InitView()
        {
            foreach (CreativeTab tab in _tabs)
            {
                tab.Visible = false;
            }

            foreach (CreativeThumb cell in _imageCells)
            {
                cell.Visible = false;
            }

            arrowPrev.Visible = false;
            arrowNext.Visible = false;
            trackBar.Visible = false;
            errorLabel.DatabaseKey = "Dialog.PleaseWait";
            errorLabel.Visible = true;
        }
        /// <summary>
        /// Dispatches on the controller state. Any exception is logged with its message only and
        /// not rethrown, so the screen stays as it was.
        /// </summary>
        public void MyController_GreetingsDataReady()
        {
            try
            {
                FormCreativesGreetingsController.GreetingsState currentState = MyController.GetCurrentState();

                //update the tab structure as warranted
                switch (currentState)
                {
                    // Theme tab definitions have arrived. The first page of content is requested
                    // through GetTabData once the tabs are built.
                    case FormCreativesGreetingsController.GreetingsState.TAB_DEFS:
                        _unhooked = false;
                        _TabCount = MyController.NumberOfTabs();
                        // With two or more tabs, the background switches to the tabbed artwork.
                        // Otherwise it keeps the no-tab background key set in the designer code.
                        if (_TabCount > 1)
                        {
                            backPlatform.DatabaseKey = "FormCreatives.BackPlatform";
                        }

                        // Zero tabs replaces the please-wait text with the no-borders message and
                        // leaves the tabs, arrows and track bar hidden.
                        if (_TabCount == 0)
                        {
                            //no workflows, put up error and allow this form to be escaped easily.
                            errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
                            errorLabel.Visible = true;
                            arrowPrev.Visible = false;
                            arrowNext.Visible = false;
                            trackBar.Visible = false;
                        }
                        else
                        {
                            SetUpTabs();
                            AudioKey = "FormCreativesGreetingTheme.Audio";
                            PlayAudio();
                            // _currentTab is 0 on a fresh form, or the stored CurrentThemeTab
                            // after HandlePrevious has restored it.
                            ActivateTab(_currentTab);
                            MyController.GetTabData();
                        }
                        break;
                    // Theme thumbnails are ready; ForceShowPage redraws even if the same page
                    // number is already shown.
                    case FormCreativesGreetingsController.GreetingsState.TAB_CONTENT: 
                        //get the content
                        ForceShowPage(MyController.CurrentThemePage);
                        break;
                    // Detail tab definitions have arrived after a theme thumbnail was chosen.
                    case FormCreativesGreetingsController.GreetingsState.DETAIL_DEFS:
                        //Even if the page not change, image cell may display error images if thumbnail failed to generate, 
                        //before set ImageCell's Picture property to new object, call image's dispose method to release memory
                        foreach (CreativeThumb cell in _imageCells)
                        {
                            if (cell.Visible)
                            {
                                cell.PictureVisible = false;
                                cell.CreativeLabelText = "";
                                cell.AdditionalInfoVisible = false;
                            }
                        }

                        _TabCount = MyController.NumberOfTabs();
                        if (_TabCount > 1)
                        { 
                            backPlatform.DatabaseKey = "FormCreatives.BackPlatform";
                        }

                        SetUpTabs();
                        AudioKey = "FormCreativesGreetingDesign.Audio";
                        PlayAudio();
                        // Starts on the controller's stored detail tab rather than the theme
                        // screen's _currentTab.
                        ActivateTab(MyController.CurrentDetailTab);
                        MyController.GetTabData();
                        break;
                    // Detail thumbnails are ready; the stored detail page is drawn.
                    case FormCreativesGreetingsController.GreetingsState.DETAIL_CONTENT:
                        ForceShowPage(MyController.CurrentDetailPage);
                        break;
                }
            }
            catch (Exception err)
            {
                _logger.LogErr("Exception thrown in MyController_GreetingsDataReady.  error:{0}", err.Message);
            }
        }
        #endregion

        #endregion

        #region Public Methods

        #region KioskActionViewSettings member

        public bool ActionVisible
        {
            get
            {
                return false;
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
                return "FormBatchSelectTN.ActionLabel";
            }
        }


        /// <summary>
        /// Callback called when all of the asynchronous submits are completed.
        /// Effectively the callback called when showAssetPanels have completed.
        /// It must do an endInvoke to clean up the ActitaniousCallback delegate used.
        /// </summary>
        private void RenderSubmitsFinished(IAsyncResult result)
        {
            // Expects AsyncState to hold the EventHandler whose BeginInvoke produced result, so
            // that EndInvoke completes that call.
            EventHandler callback = (EventHandler)result.AsyncState;
            callback.EndInvoke(result);
        }

        #endregion

        #region Public Methods

        #region Begin of Event Handlers

        /// <summary>
        /// Only cells whose Picture is set act on a touch. A cell without a picture gets an alert
        /// dialog instead.
        /// </summary>
        private void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            CreativeThumb thumb = sender as CreativeThumb;
            if (thumb == null)
            {
                return;
            }

            // Coming from the theme screen, the detail page is reset so the detail screen opens on
            // its first page.
            if (!MyController.IsDetailScreen())
            {
                MyController.CurrentDetailPage = 0;
            }

            //If a thumb's Picture is null means the thumbnail generated failed
            if (thumb.Picture != null)
            {
                // The meaning of a touch depends on the state. On the theme screen it requests the
                // detail tabs for that creative; on the detail screen it is the final choice
                // handed to HandleAction.
                switch (MyController.GetCurrentState())
                {
                    case FormCreativesGreetingsController.GreetingsState.TAB_CONTENT:
                        MyController.NavTabCategoryChoice = thumb.CreativeLabelText;
                        CleanUpArrows();
                        CleanUpCells();
                        errorLabel.DatabaseKey = "Dialog.PleaseWait";
                        errorLabel.Visible = true;
                        CleanUpTabs();
                        MessageTextKey = "FormCreativesGreetings.Design.Message";
                        AudioKey = "FormCreativesGreetingDesign.Audio";
                        MyController.GetDetailTabsDefinition(thumb.CellIndex);
                        _cellClicked = true;
                        break;
                    case FormCreativesGreetingsController.GreetingsState.DETAIL_CONTENT:
                        _cellClicked = true;
                        // Detaching first means thumbnails or data notifications raised while the
                        // choice is processed no longer touch this form.
                        Unhook();
                        MyController.NavTabDetailChoice = thumb.CreativeLabelText;
                        // Passes the absolute tab index and the absolute creative index (page * 6
                        // + cell position).
                        MyController.HandleAction(_tabIndex, thumb.CellIndex);
                        break;
                    default:
                        break;
                }

                return;
            }

            // The dialog is modal, closes itself after 20 seconds, and is disposed once ShowDialog
            // returns.
            KioskMessageBox message = new KioskMessageBox();
            message.LabelDatabaseKeys = "Common.OK";
            message.ButtonDatabaseKeys = "Common.SmallDone";
            message.MessageDatabaseKey = "This Border has failed to Render, please select a different border";
            message.BackgroundDatabaseKey = "Dialog.Background.Alert";
            message.AutoDismissSeconds = 20;
            message.TopMost = true;
            message.StartPosition = FormStartPosition.CenterScreen;
            message.ShowDialog();
            message.Dispose();
        }

        /// <summary>
        /// Shows the page the slider points at. Unlike the arrow handlers, it does not write that
        /// page back to the controller's page properties.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            ShowPage(trackBar.Value);
        }

        /// <summary>
        /// Builds the "first to last" caption for the slider. For example, with 10 creatives on
        /// page 1, first is 7 and last is 10, because page 1 is the last page. With 13 creatives on
        /// page 2, first and last are both 13, so only "13" is returned.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int val = trackBar.Value;
            string first = (val * ImageCellCount + 1).ToString();
            string last;

            if (val < LastPage)
            {
                last = (val * ImageCellCount + ImageCellCount).ToString();
            }
            else
            {
                last = MyController.NumberOfCreativesInTab(_tabIndex).ToString();
            }

            if (last.Equals(first))
            {
                return last;
            }

            // Get our string if we don't have it yet.
            if (_positionText == null)
            {
                // The format string is fetched once and cached, then filled with the first and
                // last creative numbers.
                _positionText = _mm.GetTextString("FormBatchSelectTN.ScrollPosition");
            }

            return string.Format(_positionText, first, last);
        }

        /// <summary>
        /// Clears the grid, shows please-wait, and resets the current screen's thumbnail page to 0.
        /// It then either pages the tab buttons ("more") or activates the touched tab, and asks for
        /// that tab's data.
        /// </summary>
        private void tab_tabTouched(object sender, EventArgs e)
        {

            if (!MyController.AcceptTab())
            {
                return;
            }

            CleanUpArrows();
            CleanUpCells();
            errorLabel.DatabaseKey = "Dialog.PleaseWait";
            errorLabel.Visible = true;

            object id = ((Control)sender).Tag;

            if (MyController.IsDetailScreen())
            {
                MyController.CurrentDetailPage = 0;
            }
            else
            {
                MyController.CurrentThemePage = 0;
            }

            if (id.ToString() == _moreproductsstring)
            {

                //set current page to 0 then increment until more products appear
                int tabPageIncrement = 0;


                // This pages through the tab groups with wraparound. For example, with 20 tabs and
                // 8 usable buttons, the groups start at tabs 0, 8 and 16. From the group starting
                // at 16, (2 + 1) * 8 = 24 is not below 20, so the next group is 0.
                if (((_currentTabPage + 1) * numUsableButtons) < _TabCount)
                {
                    tabPageIncrement = _currentTabPage + 1;
                }
                SetCurrentTabPage(tabPageIncrement);

                SetUpTabs();

                //select the first tab after "more" is selected.
                ActivateTab(_currentTabPage * numUsableButtons);
                MyController.GetTabData();
                return;
            }

            CreativeTab creativeTab = sender as CreativeTab;
            if (creativeTab == null)
            {
                return;
            }
            // SetUpTabs overwrites each button's TabIndex with the absolute tab index it shows. So
            // this is the tab number, not the designer tab order.
            ActivateTab(creativeTab.TabIndex);
            MyController.GetTabData();
        }

        #endregion

        /// <summary>
        /// Sets the flag before removing the handlers, so a thumbnail already queued by BeginInvoke
        /// is dropped when it runs.
        /// </summary>
        private void Unhook()
        {
            _unhooked = true;
            MyController.ThumbnailReady -= new ThumbNailReadyHandler_Greetings(MyController_ThumbnailReady);
            MyController.GreetingsDataReady -= new GreetingsDataReadyHandler(MyController_GreetingsDataReady);
        }

        /// <summary>
        /// Either leaves the form fully detached with tab state reset, or prepares a return to the
        /// theme screen at the controller's stored theme tab and tab page. In both cases the base
        /// class then performs the navigation.
        /// </summary>
        public override void HandlePrevious()
        {
            if (MyController.ShouldUnhook())
            {
                Unhook();
                CleanUpCells();
                CleanUpTabs();
                CleanUpArrows();
                _currentTabPage = 0;
                _currentTab = 0;
            }
            else
            {
                CleanUpCells();
                CleanUpTabs();
                CleanUpArrows();
                _currentTabPage = MyController.CurrentThemeTabPage;
                _currentTab = MyController.CurrentThemeTab;

                MessageTextKey = "FormCreativesGreetings.CatTheme.Message";
                AudioKey = "FormCreativesGreetingTheme.Audio";


                PlayAudio();
            }

            base.HandlePrevious();
        }
        #endregion

        /// <summary>
        /// Keeps the local tab page and the controller's screen-specific tab page in step, so the
        /// tab group can be restored later.
        /// </summary>
        private void SetCurrentTabPage(int page)
        {
            if (MyController.IsDetailScreen())
            {
                MyController.CurrentDetailTabPage = page;
            }
            else
            {
                MyController.CurrentThemeTabPage = page;
            }

            _currentTabPage = page;
        }

        /// <summary>
        /// Records the absolute active tab locally, in ActiveTab, and in whichever screen-specific
        /// tab property applies.
        /// </summary>
        private void SetCurrentActiveTab(int tab)
        {
            MyController.ActiveTab = tab;
            _currentTab = tab;

            if (MyController.IsDetailScreen())
            {
                MyController.CurrentDetailTab = tab;
            }
            else
            {
                MyController.CurrentThemeTab = tab;
            }
        }

        #region Private Methods

        /// <summary>
        /// Lays out the tab buttons for the current tab page. Nine tabs or fewer on tab page 0 use
        /// all nine buttons. Otherwise one button becomes "more" and eight remain for tabs.
        /// </summary>
        private void SetUpTabs()
        {
            numUsableButtons = _tabs.Length;
            //Note: this loop will create the unused tabs to allow for the "more" button if there is not enough room for all tabs at the top.
            int tabCount = MyController.NumberOfTabs();

            for (int tabIndex = 0; tabIndex < _tabs.Length; tabIndex++)
            {
                _tabs[tabIndex].Visible = false;
            }

            int tabPosition;
            // The "more" button stays while on a later tab page, so the user can always cycle back
            // to the first group.
            if ((tabCount > _tabs.Length) || (_currentTabPage > 0))
            {
                //this is the more button
                numUsableButtons--;

                //if there are not enough tabs left to fill in numUsableButtons # of tabs, then reset
                if (tabCount <= (numUsableButtons * _currentTabPage))
                {
                    SetCurrentTabPage(0);
                }

                tabPosition = _tabs.Length - 1;
                // This places "more" directly after the last real tab on a short final group. For
                // example, with 12 tabs on tab page 1, tabs 8 to 11 fill buttons 0 to 3 and "more"
                // goes on button 4 (12 - 8).
                if (tabCount < (numUsableButtons * (_currentTabPage + 1)))
                {
                    tabPosition = tabCount - (numUsableButtons * _currentTabPage);
                }

                _tabs[tabPosition].TabLabelText = MediaSupport.Instance.GetTextString("SCTED_MORE_CHOICES");
                _tabs[tabPosition].IdentifierForControl = "SCTED_MORE_CHOICES";
                _tabs[tabPosition].Tag = this._moreproductsstring;
                _tabs[tabPosition].Visible = true;
            }

            //This loop is just to create the tabs.
            int tabsExcludedCount = 0;
            int tabsIncludedCount = 0;

            for (int tabIndex = 0; tabIndex < numUsableButtons; tabIndex++)
            {
                int frmIndx = tabIndex + (_currentTabPage * numUsableButtons);

                // With one or fewer tabs, no button is shown, matching the single-tab background.
                if (MyController.NumberOfTabs() <= 1)
                {
                    _tabs[0].Visible = false;
                }
                else if (frmIndx < tabCount)
                {

                    // Stores the absolute tab index here so that tab_tabTouched can read it back
                    // from the button.
                    _tabs[tabIndex].TabIndex = frmIndx;
                    _tabs[tabIndex].Visible = true;
                    _tabs[tabIndex].TabLabelText = _mm.GetTextString(MyController.NameOfTabs(frmIndx));
                    _tabs[tabIndex].IdentifierForControl = MyController.NameOfTabs(frmIndx);
                    _tabs[tabIndex].Tag = MyController.NameOfTabs(frmIndx);
                }
                else
                {
                    break;
                }

                tabsExcludedCount++;
                tabsIncludedCount++;
            }
        }

        /// <summary>
        /// Zero-based index of the last thumbnail page, computed as a rounded-up division. For
        /// example, 13 creatives gives 13 / 6 = 2, and 13 &gt; 12 bumps that to 3 pages, so it
        /// returns 2. Zero creatives gives -1.
        /// </summary>
        int LastPage
        {
            get
            {
                int m_CreativeCount = MyController.NumberOfCreativesInTab(_tabIndex);
                int numberOfPages = m_CreativeCount / ImageCellCount;
                if (m_CreativeCount > numberOfPages * ImageCellCount)
                {
                    numberOfPages++;
                }
                //return zero based - will return 0 if m_creative count less than or equal to ImageCellCount
                return numberOfPages - 1;
            }
        }

        /// <summary>
        /// Selects a tab by absolute index. The highlighted button is index mod numUsableButtons;
        /// for example, tab 10 with 8 usable buttons highlights button 2. This relies on SetUpTabs
        /// having run for the current group.
        /// </summary>
        private void ActivateTab(int index)
        {
            try
            {
                SetCurrentActiveTab(index);

                // Clears the previous highlight first, so only one button is in selected mode.
                if (_selectedTabButton >= 0)
                {
                    _tabs[_selectedTabButton].SelectedMode = false;
                }
                int quotient;
                int remainder;
                quotient = Math.DivRem(index, numUsableButtons, out remainder);
                _selectedTabButton = remainder;
                _tabIndex = index;
                _tabs[_selectedTabButton].SelectedMode = true;

                // The tab's name goes to the detail or the category navigation name, depending on
                // which screen is showing.
                if (MyController.IsDetailScreen())
                {
                    MyController.NavTabDetailName = MyController.NameOfTabs(index);
                }
                else
                {
                    MyController.NavTabCategoryName = MyController.NameOfTabs(index);
                }

                MyController.ActiveTab = _tabIndex;
            }
            catch (Exception exp)
            {
                // Failures such as an out-of-range button position are logged with the index and
                // not rethrown.
                _logger.LogErr("Exception thrown in ActivateTab. index:{0} error:{1}", index, exp.Message);
            }
        }

        /// <summary>
        /// Put the requested page to the screen.  This should take care of going back
        /// and forward.
        /// </summary>
        /// <param name="page">Which page of images to put on the screen.</param>
        private void ForceShowPage(int page)
        {
            // Draws a page even if it has the same number as the one shown, which matters after a
            // tab change because the content differs.
            _page = -1; //make sure ShowPage will update.
            _CreativeCount = MyController.NumberOfCreativesInTab(_tabIndex);

            //if the creative count is greater than or equal to the imagecell count, we wrap.
            if (_CreativeCount >= ImageCellCount)
            {
                m_PageWrappingEnabled = true;
            }
            else
            {
                m_PageWrappingEnabled = false;
            }

            arrowPrev.Visible = m_PageWrappingEnabled;
            arrowNext.Visible = m_PageWrappingEnabled;
            trackBar.Visible = m_PageWrappingEnabled;

            ShowPage(page);
        }

        /// <summary>
        /// Resets only visible cells, returning them to hidden, unlabelled and unselectable.
        /// </summary>
        private void CleanUpCells()
        {
            for (int i = 0; i < ImageCellCount; ++i)
            {
                CreativeThumb cell = _imageCells[i];
                if (cell.Visible)
                {
                    cell.PictureVisible = false;
                    cell.CreativeLabelText = "";
                    cell.IdentifierForControl = "";
                    cell.AdditionalInfoVisible = false;
                    cell.Selectable = false;
                    cell.Visible = false;
                }
            }
        }

        private void CleanUpArrows()
        {
            arrowPrev.Visible = false;
            arrowNext.Visible = false;
            trackBar.Visible = false;
        }

        private void CleanUpTabs()
        {
            foreach (CreativeTab tab in _tabs)
            {
                tab.Visible = false;
            }
        }
        /// <summary>
        /// Fills the six cells for a page with labels and placeholders; pictures arrive later
        /// through ThumbnailReady. A repeated request for the page already shown only hides the
        /// please-wait text.
        /// </summary>
        private void ShowPage(int page)
        {
            if (errorLabel.Visible)
            {
                errorLabel.Visible = false;
            }

            if (_page == page)
            {
                return;
            }

            // _page is updated before trackBar.Value is assigned. If that assignment raises
            // ValueModified, the nested ShowPage call returns at the equality check.
            _page = page;
            _initialImage = _page * ImageCellCount;
            // The arrows and slider are enabled only when there is more than one page (LastPage
            // not 0).
            bool visible = (LastPage == 0) ? false : true;
            arrowPrev.Enabled = visible;
            arrowNext.Enabled = visible;

            if (visible)
            {
                trackBar.Enabled = true;
                trackBar.Minimum = 0;
                trackBar.Maximum = LastPage;
                trackBar.Value = page;
            }
            else
            {
                trackBar.Enabled = false;
            }

            int m_CreativeCount = MyController.NumberOfCreativesInTab(_tabIndex);

            for (int i = 0; i < ImageCellCount; ++i)
            {
                CreativeThumb cell = _imageCells[i];
                // Only the first cell starts with its please-wait indicator on. On the theme
                // screen, ThumbnailReady moves the indicator to each following cell.
                if( 0 == i )
                    cell.PleaseWaitVisible = true;
                // CellIndex is the absolute creative index. Cells past the tab's creative count
                // are hidden, so a last page of 13 creatives shows only the first cell.
                cell.CellIndex = _page * ImageCellCount + i;
                cell.Visible = (cell.CellIndex < m_CreativeCount);

                if (cell.Visible)
                {
                    cell.PictureVisible = false;
                    cell.CreativeLabelText = _mm.GetTextString(MyController.GetCreativeID(_tabIndex, cell.CellIndex));
                    cell.IdentifierForControl = MyController.GetCreativeID(_tabIndex, cell.CellIndex)
                        + "," + cell.CreativeLabelText + ","
                        + MyController.GetProductID(_tabIndex, cell.CellIndex);
                    // A cell stays unselectable until its thumbnail arrives.
                    cell.AdditionalInfoVisible = false;
                    cell.Selectable = false;
                }
            }

            //  Display a message if no creatives are found.
            if (m_CreativeCount == 0)
            {
                this.errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
                this.errorLabel.Visible = true;
            }
            else
                this.errorLabel.Visible = false;

            // The controller is told after the cells are prepared. Update then repaints the form
            // synchronously instead of waiting for the message loop.
            MyController.PageChanged(page);
            this.Update();
        }

        /// <summary>
        /// Goes back one page, wrapping from page 0 to LastPage; for example, with 13 creatives it
        /// goes from 0 to 2. The target page is stored in the current screen's page property before
        /// drawing.
        /// </summary>
        private void arrowPrev_Click(object sender, EventArgs e)
        {
            int tempPageValue;
            if (_page == 0)
            {
                tempPageValue = LastPage;
            }
            else
            {
                tempPageValue = _page - 1;
            }

            if (MyController.IsDetailScreen())
            {
                MyController.CurrentDetailPage = tempPageValue;
            }
            else
            {
                MyController.CurrentThemePage = tempPageValue;
            }

            ShowPage(tempPageValue);

        }

        /// <summary>
        /// Goes forward one page, wrapping from LastPage to page 0, and stores the target page
        /// before drawing.
        /// </summary>
        private void arrowNext_Click(object sender, EventArgs e)
        {
            int tempPageValue;
            if (_page == LastPage)
            {
                tempPageValue = 0;
            }
            else
            {
                tempPageValue = _page + 1;
            }

            if (MyController.IsDetailScreen())
            {
                MyController.CurrentDetailPage = tempPageValue;
            }
            else
            {
                MyController.CurrentThemePage = tempPageValue;
            }


            ShowPage(tempPageValue);
        }
        /// <summary>
        /// Places an arriving thumbnail into its cell. The absolute index is converted to a cell
        /// position; for example, index 14 on page 2 gives 14 - 12 = 2, the third cell. Indices
        /// outside the shown page are ignored, which discards thumbnails for pages the user has
        /// already left.
        /// </summary>
        private void MyController_ThumbnailReady(int index, Image img)
        {
            if (_unhooked)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                ThumbNailReadyHandler_Greetings d = new ThumbNailReadyHandler_Greetings(MyController_ThumbnailReady);
                // Re-posts the same call onto the UI thread, where the _unhooked check and page
                // mapping run again against the state at that time.
                this.BeginInvoke(d, new object[] { index, img });
            }
            else
            {
                int imageCellIndex = index - _page * ImageCellCount;
                if (imageCellIndex < 0 ||
                    imageCellIndex >= ImageCellCount)
                {
                    return;
                }

                CreativeThumb target = _imageCells[imageCellIndex];

                #region Make the next thumb visible supposing the next image is coming
                //Except the last round, make the next image cell's panel visible
                if (false == MyController.IsDetailScreen())
                {
                    //getting the index of the cell to which it is moving next
                    int cellIndex = imageCellIndex + 1;
                    // The next cell wraps from the sixth back to the first.
                    if (cellIndex >= _imageCells.Length)
                    {
                        cellIndex = 0;
                    }

                    //if the next thumb is not visible, show it.
                    if (false == _imageCells[cellIndex].PictureVisible)
                        _imageCells[cellIndex].PleaseWaitVisible = true;
                }
                #endregion

                try
                {
                    target.Picture = img;
                    target.PictureVisible = true;
                    target.PleaseWaitVisible = false;
                    //Note: Currently after the creatives screen is entered the first time, the thumb is set correct, but the underlying media type for creatives
                    //does not call into MyController so the replaced error isn't filled in with GetTextString
                    target.CreativeLabelText = _mm.GetTextString(MyController.GetCreativeID(_tabIndex, target.CellIndex));
                    target.IdentifierForControl = MyController.GetCreativeID(_tabIndex, target.CellIndex)
                        + "," + target.CreativeLabelText + ","
                        + MyController.GetProductID(_tabIndex, target.CellIndex);
                    target.AdditionalInfoVisible = false;
                    // Becomes selectable only once its picture is set. If setting the picture or
                    // label throws, the cell stays unselectable and shows "Image Error" instead.
                    target.Selectable = true;
                }
                catch
                {
                    target.Selectable = false;
                    target.AdditionalInfoText = "Image Error";
                }
            }
        }
        /// <summary>
        /// Hides everything and detaches from the controller when the view leaves the screen.
        /// </summary>
        public void KioskViewRemoved()
        {
            CleanUpArrows();
            CleanUpCells();
            CleanUpTabs();
            Unhook();
        }

        #endregion

        //Stuff to handle the backgrounds of the tabs

        private CreativeTab[] _tabs;

        /// <summary>
        /// True when the tab has at least six creatives. ForceShowPage uses it to show or hide the
        /// arrows and track bar.
        /// </summary>
        private bool m_PageWrappingEnabled;
        /// <summary>
        /// Cleared on activation and set once a cell touch has been acted on.
        /// </summary>
        private bool _cellClicked;

        #region private data members

        //First Screen controls
        private CreativeThumb[] _imageCells;
        /// <summary>
        /// Absolute index of the first creative on the shown page (page * 6).
        /// </summary>
        private int _initialImage;
        /// <summary>
        /// Must not exceed the length of _imageCells, which ShowPage, CleanUpCells and
        /// ThumbnailReady index up to this count.
        /// </summary>
        private int ImageCellCount = 6;
        private int _TabCount;
        /// <summary>
        /// Absolute index of the active tab, used for every creative lookup; -1 before any tab is
        /// activated.
        /// </summary>
        private int _tabIndex = -1;
        /// <summary>
        /// Button position currently highlighted, or -1 when none has been.
        /// </summary>
        private int _selectedTabButton = -1;
        #endregion

        #region private data members for a pretty display
        /// <summary>
        /// Tag value that marks the "more" button. Tab touches compare a button's Tag against it,
        /// so a tab named the same would be treated as "more".
        /// </summary>
        private string _moreproductsstring = "moreproducts";
        TransparentLabel errorLabel;
        private KioskTrackBar trackBar;
        private int _CreativeCount;
        /// <summary>
        /// Which group of tab buttons is showing; restored from the controller by HandlePrevious.
        /// </summary>
        private int _currentTabPage;

        /// <summary>
        /// Absolute tab to activate when theme tab definitions arrive.
        /// </summary>
        private int _currentTab;

        /// <summary>
        /// Reset to the full button count by every SetUpTabs call, and lowered by one when a "more"
        /// button is shown. ActivateTab divides by it.
        /// </summary>
        private int numUsableButtons = 9; //default to using 9 buttons always

        /// <summary>
        /// Cached position format string; null until the first caption is built.
        /// </summary>
        private string _positionText;
        #endregion


    }

    #endregion
}
