// Description: Creative PageBase Form

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// Shows a paged grid of six creative thumbnails, with up to nine side tabs, and gets all of
	/// its content from a controller that implements IController. On activation the view pushes the
	/// media state to the controller, calls EnteringForm, builds the tabs from NumberOfTabs and
	/// NameOfTabs, subscribes to ThumbnailReady and opens tab 0. Tab clicks, the arrows and the
	/// track bar all lead to ShowPage, which fills the cells with labels and identifiers and tells
	/// the controller the page changed. Pictures arrive later through ThumbnailReady and are placed
	/// into the matching visible cell. Clicking a rendered cell, going back, starting over or
	/// timing out all unhook the event, so later thumbnails are ignored.
	/// </summary>
	public class FormCreatives : KioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
        /// <summary>
        /// Represents the interface that a controller of this class must implement in order to work with this class
        /// </summary>
        public interface IController
        {
            #region methods
            void EnteringForm();
            /// <summary>
            /// Returns the number of creatives in the tab at this index; paging, cell visibility
            /// and the track bar label are all computed from it.
            /// </summary>
            int NumberOfCreativesInTab(int index);
            /// <summary>
            /// Returns the ID of the creative at an absolute index within the tab, not within the
            /// page; the form also uses the ID as a text-string key for the cell label.
            /// </summary>
            string GetCreativeID(int tab, int index);
            bool IsDuplexGreeting();
            int NumberOfTabs();
            string NameOfTabs(int index);
            /// <summary>
            /// Called at the end of every ShowPage that actually changes the page, with the new
            /// zero-based page number.
            /// </summary>
            void PageChanged(int page);
            #endregion
            #region properties
            /// <summary>
            /// Set once per activation from the "MediaState" navigator attribute, before
            /// EnteringForm is called.
            /// </summary>
            string MediaState {set;}
            /// <summary>
            /// Set whenever a tab is activated, before the first page of that tab is shown.
            /// </summary>
            int    ActiveTab{set;}
            #endregion
            #region events
            /// <summary>
            /// Raised with an absolute creative index and its image; the form maps it onto a cell
            /// of the current page and ignores indexes that fall outside that page.
            /// </summary>
            event ThumbNailReadyHandler ThumbnailReady;
            #endregion
            /// <summary>
            /// Invoked when a cell showing a picture is clicked, with the active tab and the cell's
            /// absolute creative index.
            /// </summary>
            void HandleAction(int tab, int index);
            string GetProductID(int tab, int index);
        }
        
        /// <summary>
        /// A dummy controller so the UI designer does not crash
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            /// <summary>
            /// Created with a null navigator by MyController when no real controller is attached in
            /// debug mode; it reports eight tabs of eight creatives each and never raises
            /// ThumbnailReady.
            /// </summary>
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region IController Members
            public void EnteringForm()
            {
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.Ok;
            }

            public int NumberOfCreativesInTab(int index)
            {
                return 8;
            }

            public string GetCreativeID(int tab, int index)
            {
                return "BorderA";
            }

            public bool IsDuplexGreeting()
            {
                return false;
            }
            public int NumberOfTabs()
            {
                return 8;
            }

            public string NameOfTabs(int index)
            {
                return index.ToString();
            }

            public void PageChanged(int newPageNumber)
            {
            }

            public string MediaState
            {
                set { }
            }

            public int ActiveTab
            {
                set { }
            }


            public event ThumbNailReadyHandler ThumbnailReady;

            #endregion

            public void HandleAction(int tab, int index)
            {
            }

            public string GetProductID(int tab, int index)
            {
                return @"4L1234test";
            }
        }

        #region constants
        private const int bottomRowStartsAt = 3;  //index of the first cell of the bottom row
        #endregion
        #region private variables
        private System.ComponentModel.Container components = null;
        private LoggingHelper    _logger = null;

        private RetailPlatform.Gui.WinForm.ImageBox backPlatform;
		private RetailPlatform.Gui.WinForm.ImageButton arrowPrev;
		private RetailPlatform.Gui.WinForm.ImageButton arrowNext;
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
        private DummyController _dummy = null;
        private IMediaSupport _mm = MediaSupport.Instance;
        private string _positionText = null; //cache the display text, change when locale changes
        private int _page = -1;  //the displayed page, -1 means unintialized
        /// <summary>
        /// Starts true and becomes false only after KioskViewActivated subscribes to
        /// ThumbnailReady; Unhook sets it back so that queued thumbnail callbacks are dropped.
        /// </summary>
        private bool _unhooked = true;
        /// <summary>
        /// Holds the six cells in page order, top row first; position i on page p shows creative p
        /// * 6 + i.
        /// </summary>
        private CreativeThumb[] _imageCells = null;
        /// <summary>
        /// Holds the nine tabs; SetUpTabs stores each array position in the tab's TabIndex, and
        /// tab_tabTouched reads it back to pick the tab.
        /// </summary>
        private CreativeTab[] _tabs = null;
        #endregion
        #region private methods


        /// <summary>
        /// Returns the attached controller cast to IController, which is null if the controller
        /// does not implement it; only when no controller is attached and DebugMode is set does it
        /// create and reuse a DummyController.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((Controller == null) && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                return Controller as IController;
            }
        }
        #endregion

		/// <summary>
		/// The cell and tab arrays must be built after InitializeComponent, since before it the
		/// control fields are still null.
		/// </summary>
		public FormCreatives(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
            _logger = new LoggingHelper("FormCreatives");
            _imageCells = new CreativeThumb[] {imageCell1, imageCell2, imageCell3, 
                                               imageCell4, imageCell5, imageCell6};
            _tabs = new CreativeTab[] {tab1, tab2, tab3, tab4, tab5, tab6, tab7, tab8, tab9};

            // Falls back to an empty string if the navigator has no "MediaState" attribute; the
            // value is passed to the controller on each activation.
            _MediaState = viewSettings.Navigator.GetAttribute("MediaState", "");

			// Both no-tab keys fall back to default keys when the attribute is empty or when
			// reading it throws, so KioskViewActivated always has keys to use.
			try
			{
                _noTabAudio = viewSettings.Navigator.GetAttribute("NoTabsAudioKey", "");
                if (_noTabAudio.Equals(""))
                    _noTabAudio = "FormCreatives.NoTabs";
                _noTabString = viewSettings.Navigator.GetAttribute("NoTabsMessageTextKey", "");
                if (_noTabString.Equals(""))
                    _noTabString = "FormCreatives.MessageNoTabs";
			}
			catch (Exception ex)
			{
				_logger.LogWarn("Exceptoin getting database string keys - defaults used: " + ex.ToString());
				_noTabAudio = "FormCreatives.NoTabs";
                _noTabString = "FormCreatives.MessageNoTabs";
			}
			// The wait box is created once here; clicking a cell disposes it, which is why the
			// show and hide methods check it for null.
			InitPleaseWait();

			// Forwards track bar image changes to both arrow buttons.
			trackBar.ImageChanged +=new EventHandler(arrowPrev.UnderlyingImageChangedHandler);
			trackBar.ImageChanged +=new EventHandler(arrowNext.UnderlyingImageChangedHandler);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            backPlatform = new RetailPlatform.Gui.WinForm.ImageBox();
			arrowPrev = new RetailPlatform.Gui.WinForm.ImageButton();
			arrowNext = new RetailPlatform.Gui.WinForm.ImageButton();
			imageCell1 = new CreativeThumb();
			imageCell2 = new CreativeThumb();
			imageCell3 = new CreativeThumb();
			imageCell4 = new CreativeThumb();
			imageCell5 = new CreativeThumb();
			imageCell6 = new CreativeThumb();
			tab1 = new CreativeTab();
			tab2 = new CreativeTab();
			tab3 = new CreativeTab();
			tab4 = new CreativeTab();
			tab5 = new CreativeTab();
			tab6 = new CreativeTab();
			tab7 = new CreativeTab();
			tab8 = new CreativeTab();
			tab9 = new CreativeTab();
			errorLabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
			trackBar = new RetailPlatform.Gui.WinForm.KioskTrackBar();
			SuspendLayout();
			// 
			// backPlatform
			// 
			backPlatform.DatabaseKey = "FormCreatives.BackPlatformNoTab";
			backPlatform.Location = new System.Drawing.Point(0, 79);
			backPlatform.Name = "backPlatform";
			backPlatform.Size = new System.Drawing.Size(690, 682);
			backPlatform.TabIndex = 7;
			// 
			// arrowPrev
			// 
			arrowPrev.DatabaseKey = "FormBatchSelectTN.PageLeft";
			arrowPrev.FontCategory = TextCategory.FormActionButton;
			arrowPrev.Hilighted = false;
			arrowPrev.IdentifierForControl = null;
			arrowPrev.Location = new System.Drawing.Point(20, 665);
			arrowPrev.Name = "arrowPrev";
			arrowPrev.Size = new System.Drawing.Size(53, 76);
			arrowPrev.StaticContentControl = true;
			arrowPrev.TabIndex = 8;
			arrowPrev.Text = "imageButton1";
			arrowPrev.TextAlignLocked = false;
			arrowPrev.TextColorKey = null;
			arrowPrev.TextDatabaseKey = null;
			arrowPrev.TextFontCategory = TextCategory.FormActionButton;
			arrowPrev.TextMargin = 0;
			arrowPrev.TextOpacity = 255;
			arrowPrev.TextTrimming = StringTrimming.Word;
			arrowPrev.TextUseParentText = false;
			arrowPrev.Trimming = StringTrimming.Word;
			arrowPrev.Click += new EventHandler(arrowPrev_Click);
			arrowPrev.AutoClick += new EventHandler(arrowPrev_Click);
			// 
			// arrowNext
			// 
			arrowNext.DatabaseKey = "FormBatchSelectTN.PageRight";
			arrowNext.FontCategory = TextCategory.FormActionButton;
			arrowNext.Hilighted = false;
			arrowNext.IdentifierForControl = null;
			arrowNext.Location = new System.Drawing.Point(615, 665);
			arrowNext.Name = "arrowNext";
			arrowNext.Size = new System.Drawing.Size(53, 76);
			arrowNext.StaticContentControl = true;
			arrowNext.TabIndex = 9;
			arrowNext.Text = "imageButton1";
			arrowNext.TextAlignLocked = false;
			arrowNext.TextColorKey = null;
			arrowNext.TextDatabaseKey = null;
			arrowNext.TextFontCategory = TextCategory.FormActionButton;
			arrowNext.TextMargin = 0;
			arrowNext.TextOpacity = 255;
			arrowNext.TextTrimming = StringTrimming.Word;
			arrowNext.TextUseParentText = false;
			arrowNext.Trimming = StringTrimming.Word;
			arrowNext.Click += new EventHandler(arrowNext_Click);
			arrowNext.AutoClick += new EventHandler(arrowNext_Click);
	
			// 
			// imageCell1
			// 

            imageCell1.AdditionalInfoText = "label";
            imageCell1.AdditionalInfoVisible = true;
			imageCell1.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			imageCell1.CellSize = new Size(214, 254);
			imageCell1.CreativeLabelColorKey = null;
			imageCell1.CreativeLabelDatabaseKey = null;
			imageCell1.ExtraCreativeDBKey = null;
			imageCell1.IdentifierForControl = "";
			imageCell1.LabelLocation = new Point(12, 12);
			imageCell1.LabelSize = new Size(190, 30);
			imageCell1.LocalizedCoordsLanguage = "";
			imageCell1.Location = new System.Drawing.Point(18, 105);
			imageCell1.Name = "imageCell1";
			imageCell1.Size = new System.Drawing.Size(214,254);
			imageCell1.StaticContentControl = false;
			imageCell1.TabIndex = 18;
			imageCell1.ViewLocation = new Point(12, 49);
			imageCell1.ViewSize = new Size(190, 190);
			imageCell1.CreativeClicked += new EventHandler(imageCell_ImageCellTouched);
			// 
			// imageCell2
			// 

            imageCell2.AdditionalInfoText = "label";
            imageCell2.AdditionalInfoVisible = true;
			imageCell2.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			imageCell2.CellSize = new Size(214, 254);
			imageCell2.CreativeLabelColorKey = null;
			imageCell2.CreativeLabelDatabaseKey = null;
			imageCell2.ExtraCreativeDBKey = null;
			imageCell2.IdentifierForControl = "";
			imageCell2.LabelLocation = new Point(12, 12);
			imageCell2.LabelSize = new Size(190, 30);
			imageCell2.LocalizedCoordsLanguage = "";
			imageCell2.Location = new System.Drawing.Point(237, 105);
			imageCell2.Name = "imageCell2";
			imageCell2.Size = new System.Drawing.Size(214, 254);
			imageCell2.StaticContentControl = false;
			imageCell2.TabIndex = 18;
			imageCell2.ViewLocation = new Point(12, 49);
			imageCell2.ViewSize = new Size(190, 190);
			imageCell2.CreativeClicked += new EventHandler(imageCell_ImageCellTouched);
			// 
			// imageCell3
			// 

            imageCell3.AdditionalInfoText = "label";
            imageCell3.AdditionalInfoVisible = true;
			imageCell3.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			imageCell3.CellSize = new Size(214, 254);
			imageCell3.CreativeLabelColorKey = null;
			imageCell3.CreativeLabelDatabaseKey = null;
			imageCell3.ExtraCreativeDBKey = null;
			imageCell3.IdentifierForControl = "";
			imageCell3.LabelLocation = new Point(12, 12);
			imageCell3.LabelSize = new Size(190, 30);
			imageCell3.LocalizedCoordsLanguage = "";
			imageCell3.Location = new System.Drawing.Point(456, 105);
			imageCell3.Name = "imageCell3";
			imageCell3.Size = new System.Drawing.Size(214, 254);
			imageCell3.StaticContentControl = false;
			imageCell3.TabIndex = 18;
			imageCell3.ViewLocation = new Point(12, 49);
			imageCell3.ViewSize = new Size(190, 190);
			imageCell3.CreativeClicked += new EventHandler(imageCell_ImageCellTouched);
			// 
			// imageCell4
			// 

            imageCell4.AdditionalInfoText = "label";
            imageCell4.AdditionalInfoVisible = true;
			imageCell4.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			imageCell4.CellSize = new Size(214, 254);
			imageCell4.CreativeLabelColorKey = null;
			imageCell4.CreativeLabelDatabaseKey = null;
			imageCell4.ExtraCreativeDBKey = null;
			imageCell4.IdentifierForControl = "";
			imageCell4.LabelLocation = new Point(12, 12);
			imageCell4.LabelSize = new Size(190, 30);
			imageCell4.LocalizedCoordsLanguage = "";
			imageCell4.Location = new System.Drawing.Point(18, 394);
			imageCell4.Name = "imageCell4";
			imageCell4.Size = new System.Drawing.Size(214, 254);
			imageCell4.StaticContentControl = false;
			imageCell4.TabIndex = 18;
			imageCell4.ViewLocation = new Point(12, 49);
			imageCell4.ViewSize = new Size(190, 190);
			imageCell4.CreativeClicked += new EventHandler(imageCell_ImageCellTouched);
			// 
			// imageCell5
			// 

            imageCell5.AdditionalInfoText = "label";
            imageCell5.AdditionalInfoVisible = true;
			imageCell5.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			imageCell5.CellSize = new Size(214, 254);
			imageCell5.CreativeLabelColorKey = null;
			imageCell5.CreativeLabelDatabaseKey = null;
			imageCell5.ExtraCreativeDBKey = null;
			imageCell5.IdentifierForControl = "";
			imageCell5.LabelLocation = new Point(12, 12);
			imageCell5.LabelSize = new Size(190, 30);
			imageCell5.LocalizedCoordsLanguage = "";
			imageCell5.Location = new System.Drawing.Point(237, 394);
			imageCell5.Name = "imageCell5";
			imageCell5.Size = new System.Drawing.Size(214, 254);
			imageCell5.StaticContentControl = false;
			imageCell5.TabIndex = 18;
			imageCell5.ViewLocation = new Point(12, 49);
			imageCell5.ViewSize = new Size(190, 190);
			imageCell5.CreativeClicked += new EventHandler(imageCell_ImageCellTouched);
			// 
			// imageCell6
			// 

            imageCell6.AdditionalInfoText = "label";
            imageCell6.AdditionalInfoVisible = true;
			imageCell6.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			imageCell6.CellSize = new Size(214, 254);
			imageCell6.CreativeLabelColorKey = null;
			imageCell6.CreativeLabelDatabaseKey = null;
			imageCell6.ExtraCreativeDBKey = null;
			imageCell6.IdentifierForControl = "";
			imageCell6.LabelLocation = new Point(12, 12);
			imageCell6.LabelSize = new Size(190, 30);
			imageCell6.LocalizedCoordsLanguage = "";
			imageCell6.Location = new System.Drawing.Point(456, 394);
			imageCell6.Name = "imageCell6";
			imageCell6.Size = new System.Drawing.Size(214, 254);
			imageCell6.StaticContentControl = false;
			imageCell6.TabIndex = 18;
			imageCell6.ViewLocation = new Point(12, 49);
			imageCell6.ViewSize = new Size(190, 190);
			imageCell6.CreativeClicked += new EventHandler(imageCell_ImageCellTouched);
			// 
			// tab1
			// 
			tab1.CreativeTabDatabaseKey = null;
			tab1.IdentifierForControl = "";
			tab1.LocalizedCoordsLanguage = "";
			tab1.Location = new System.Drawing.Point(671, 91);
			tab1.Name = "tab1";
			tab1.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab1.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab1.Size = new System.Drawing.Size(151, 71);
			tab1.StaticContentControl = false;
			tab1.TabIndex = 15;
			tab1.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab2
			// 
			tab2.CreativeTabDatabaseKey = null;
			tab2.IdentifierForControl = "";
			tab2.LocalizedCoordsLanguage = "";
			tab2.Location = new System.Drawing.Point(671, 164);
			tab2.Name = "tab2";
			tab2.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab2.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab2.Size = new System.Drawing.Size(151, 71);
			tab2.StaticContentControl = false;
			tab2.TabIndex = 14;
			tab2.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab3
			// 
			tab3.CreativeTabDatabaseKey = null;
			tab3.IdentifierForControl = "";
			tab3.LocalizedCoordsLanguage = "";
			tab3.Location = new System.Drawing.Point(671, 237);
			tab3.Name = "tab3";
			tab3.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab3.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab3.Size = new System.Drawing.Size(151, 71);
			tab3.StaticContentControl = false;
			tab3.TabIndex = 13;
			tab3.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab4
			// 
			tab4.CreativeTabDatabaseKey = null;
			tab4.IdentifierForControl = "";
			tab4.LocalizedCoordsLanguage = "";
			tab4.Location = new System.Drawing.Point(671, 310);
			tab4.Name = "tab4";
			tab4.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab4.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab4.Size = new System.Drawing.Size(151, 71);
			tab4.StaticContentControl = false;
			tab4.TabIndex = 12;
			tab4.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab5
			// 
			tab5.CreativeTabDatabaseKey = null;
			tab5.IdentifierForControl = "";
			tab5.LocalizedCoordsLanguage = "";
			tab5.Location = new System.Drawing.Point(671, 383);
			tab5.Name = "tab5";
			tab5.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab5.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab5.Size = new System.Drawing.Size(151, 71);
			tab5.StaticContentControl = false;
			tab5.TabIndex = 11;
			tab5.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab6
			// 
			tab6.CreativeTabDatabaseKey = null;
			tab6.IdentifierForControl = "";
			tab6.LocalizedCoordsLanguage = "";
			tab6.Location = new System.Drawing.Point(671, 456);
			tab6.Name = "tab6";
			tab6.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab6.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab6.Size = new System.Drawing.Size(151, 71);
			tab6.StaticContentControl = false;
			tab6.TabIndex = 10;
			tab6.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab7
			// 
			tab7.CreativeTabDatabaseKey = null;
			tab7.IdentifierForControl = "";
			tab7.LocalizedCoordsLanguage = "";
			tab7.Location = new System.Drawing.Point(671, 529);
			tab7.Name = "tab7";
			tab7.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab7.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab7.Size = new System.Drawing.Size(151, 71);
			tab7.StaticContentControl = false;
			tab7.TabIndex = 9;
			tab7.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab8
			// 
			tab8.CreativeTabDatabaseKey = null;
			tab8.IdentifierForControl = "";
			tab8.LocalizedCoordsLanguage = "";
			tab8.Location = new System.Drawing.Point(671, 602);
			tab8.Name = "tab8";
			tab8.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab8.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab8.Size = new System.Drawing.Size(151, 71);
			tab8.StaticContentControl = false;
			tab8.TabIndex = 8;
			tab8.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// tab9
			// 
			tab9.CreativeTabDatabaseKey = null;
			tab9.IdentifierForControl = "";
			tab9.LocalizedCoordsLanguage = "";
			tab9.Location = new System.Drawing.Point(671, 675);
			tab9.Name = "tab9";
			tab9.RegularBackgroundDatabaseKey = "FormCreatives.TabUnSelected";
			tab9.SelectedBackgroundDatabaseKey = "FormCreatives.TabSelected";
			tab9.Size = new System.Drawing.Size(151, 71);
			tab9.StaticContentControl = false;
			tab9.TabIndex = 7;
			tab9.TabClicked += new EventHandler(tab_tabTouched);
			// 
			// errorLabel
			// 
			errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
			errorLabel.Font = new System.Drawing.Font("Arial", 10F);
			errorLabel.FontCategory = TextCategory.Heading;
			errorLabel.ForeColor = System.Drawing.Color.White;
			errorLabel.IdentifierForControl = null;
			errorLabel.Location = new System.Drawing.Point(64, 264);
			errorLabel.Name = "errorLabel";
			errorLabel.Size = new System.Drawing.Size(536, 80);
			errorLabel.StaticContentControl = true;
			errorLabel.TabIndex = 19;
			errorLabel.Text = "There are no borders available.";
			errorLabel.TextAlign = ContentAlignment.MiddleCenter;
			errorLabel.TextAlignLocked = false;
			errorLabel.TextColorKey = null;
			errorLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
			errorLabel.TextFontCategory = TextCategory.Heading;
			errorLabel.TextMargin = 0;
			errorLabel.TextOpacity = 255;
			errorLabel.TextTrimming = StringTrimming.Word;
			errorLabel.TextUseParentText = true;
			errorLabel.Trimming = StringTrimming.Word;
			// 
			// trackBar
			// 
			trackBar.BackColor = Color.White;
			trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
			trackBar.DrawBarToWidth = true;
			trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
			trackBar.LocalizedCoordsLanguage = "";
			trackBar.Location = new Point(74, 660);
			trackBar.Maximum = 100;
			trackBar.Minimum = 0;
			trackBar.Name = "trackBar";
			trackBar.PositionTextBackgroundVisible = true;
			trackBar.PositionTextBorderVisible = true;
			trackBar.Size = new Size(540, 76);
			trackBar.TabIndex = 20;
			trackBar.TextFontCategory = TextCategory.Body;
			trackBar.Value = 100;
			trackBar.ValueModified += new EventHandler(trackBar_ValueModified);
			trackBar.PositionTextNeeded += new RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(trackBar_PositionTextNeeded);
			// 
			// FormCreatives
			// 
			AutoScaleBaseSize = new Size(5, 13);
			ButtonPlatformVisible = false;
			ClientSize = new Size(1024, 768);
			Controls.Add(trackBar);
			Controls.Add(arrowPrev);
			Controls.Add(arrowNext);
			Controls.Add(errorLabel);
			Controls.Add(tab9);
			Controls.Add(tab8);
			Controls.Add(tab7);
			Controls.Add(tab6);
			Controls.Add(tab5);
			Controls.Add(tab4);
			Controls.Add(tab3);
			Controls.Add(tab2);
			Controls.Add(tab1);
			Controls.Add(imageCell6);
			Controls.Add(imageCell5);
			Controls.Add(imageCell4);
			Controls.Add(imageCell3);
			Controls.Add(imageCell2);
			Controls.Add(imageCell1);
			Controls.Add(backPlatform);
			Name = "FormCreatives";
			ShowInTaskbar = false;
			Text = "FormCreatives";

			Controls.SetChildIndex(backPlatform, 0);
            Controls.SetChildIndex(imageCell1, 0);
            Controls.SetChildIndex(imageCell2, 0);
            Controls.SetChildIndex(imageCell3, 0);
            Controls.SetChildIndex(imageCell4, 0);
            Controls.SetChildIndex(imageCell5, 0);
            Controls.SetChildIndex(imageCell6, 0);
            Controls.SetChildIndex(tab1, 0);
            Controls.SetChildIndex(tab2, 0);
			Controls.SetChildIndex(tab3, 0);
			Controls.SetChildIndex(tab4, 0);
			Controls.SetChildIndex(tab5, 0);
			Controls.SetChildIndex(tab6, 0);
			Controls.SetChildIndex(tab7, 0);
			Controls.SetChildIndex(tab8, 0);
			Controls.SetChildIndex(tab9, 0);
			Controls.SetChildIndex(errorLabel, 0);
			Controls.SetChildIndex(arrowNext, 0);
			Controls.SetChildIndex(arrowPrev, 0);
			Controls.SetChildIndex(trackBar, 0);
			ResumeLayout(false);
		}
       #endregion
        #region IKioskViewTransition Members

        #region fields

        /// <summary>
        /// True when the tab has at least a full page of creatives; it controls whether the arrows
        /// and the track bar are shown.
        /// </summary>
        private bool m_PageWrappingEnabled;

		#endregion fields

        /// <summary>
        /// Set when a rendered cell is clicked, and reset on each activation; it blocks further
        /// clicks and any late thumbnail updates.
        /// </summary>
        bool _cellClicked = false;
        /// <summary>
        /// Absolute index of the first creative on the current page, for example 12 on page 2.
        /// </summary>
        int _initialImage = 0;
        private string _MediaState;
        private string _noTabString;
        private string _noTabAudio;
        /// <summary>
        /// Tab count as reported by the controller on activation; TabCount is the fixed number of
        /// tab controls.
        /// </summary>
        private int _TabCount;
        private TransparentLabel errorLabel;
        private KioskTrackBar trackBar;
        private int _CreativeCount    = 0;
        
        /// <summary>
        /// notify the controller to clean up and such...
        /// </summary>
        private void Unhook()
        {
            // The flag is set before the handler is removed so that a callback already queued
            // through BeginInvoke still returns without touching the cells.
            _unhooked = true;
            // Removing through a new delegate works because delegates compare equal by target and
            // method.
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
        }

        /// <summary>
        /// This and the next three overrides all unhook before handing control to the base class,
        /// so thumbnails cannot land on a form that is being left.
        /// </summary>
        public override void HandlePrevious()
        {
            Unhook();
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            Unhook();
            return base.HandleStartOver();
        }

        public override void TimeoutDialogTimedOut()
        {
            Unhook();
            base.TimeoutDialogTimedOut();
        }

        public override void TimeoutDialogStartOver()
        {
            Unhook();
            base.TimeoutDialogStartOver();
        }

		public void KioskViewActivated()
		{
            showPleaseWait();
            _cellClicked = false;
            MyController.MediaState = _MediaState;
            MyController.EnteringForm();
            _TabCount = MyController.NumberOfTabs();
            // With two or more tabs the tabbed background is used; otherwise the no-tab audio and
            // message keys are set, before PlayAudio reads them.
            if (_TabCount > 1)
            {
                backPlatform.DatabaseKey = "FormCreatives.BackPlatform";
            }
            else
            {
                AudioKey = _noTabAudio;
                MessageTextKey = _noTabString;
            }
            SetUpTabs();
            PlayAudio();
            
            // For duplex greetings every cell's picture area shrinks from 190x190 to 140x140,
            // which leaves room for the card offsets applied in MyController_ThumbnailReady.
            if (MyController.IsDuplexGreeting())
            {
                for (int i = 0; i < _imageCells.Length; i++)
                {
                    _imageCells[i].ViewSize = new Size(140, 140);
                }
            }
            // Removing before adding keeps a single subscription when the view is activated
            // repeatedly.
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
            _unhooked = false;
            // Activation always opens the first tab on its first page.
            ActivateTab(0);
            hidePleaseWait();
            
		}

        protected void showPleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.BringToFront(); 
                pleaseWaitBox.Visible = true;
                pleaseWaitBox.Update();
            }
        }

        /// <summary>
        /// The box is shown but kept hidden and behind the form, so showPleaseWait only has to
        /// bring it forward.
        /// </summary>
        protected void InitPleaseWait()
        {
            pleaseWaitBox = new KioskMessageBox();
            pleaseWaitBox.TextColor = Color.White;
            pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
            pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            pleaseWaitBox.SendToBack();
            pleaseWaitBox.Visible = false;
            pleaseWaitBox.Show();  //show this to make media play...
            pleaseWaitBox.Update();
        }

        protected KioskMessageBox pleaseWaitBox;

        protected void hidePleaseWait()
        {
            if (pleaseWaitBox != null)
            {
                pleaseWaitBox.SendToBack();
                pleaseWaitBox.Visible = false;
                // Re-enables the form whenever the box is hidden.
                Enabled = true;
            }
        }

		#endregion

		#region IKioskActionSettings Members

		/// <summary>
		/// The action button is never shown for this view, so the graphic and text keys below are
		/// only returned, not used here.
		/// </summary>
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
				return @"FormBatchSelectTN.ActionLabel";
			}
		}

		#endregion
		/// <summary>
		/// when the form is showing, must call EndInvoke after BeginInvoke completes...
		/// </summary>
		/// <param name="result"></param>
		private void RenderSubmitsFinished(IAsyncResult result)
		{
			// AsyncState must be the same EventHandler that started the BeginInvoke, since
			// EndInvoke has to be called on that delegate.
			EventHandler del = (EventHandler)result.AsyncState;
			del.EndInvoke(result);
		}

        /// <summary>
        /// Clicking on an image to see details on the full size image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageCell_ImageCellTouched (object sender, EventArgs e)
        {
            CreativeThumb imageThumb = sender as CreativeThumb;
            if (imageThumb == null) return;
            // Only the first click on a rendered cell counts until the next activation clears the
            // flag.
            if (_cellClicked) return; // don't allow multiple clicks
            if (imageThumb.Picture != null)
            {     
                _cellClicked = true;
                Unhook();

                // The wait box is disposed and cleared, so later show or hide calls skip it.
                if (pleaseWaitBox != null)
                {
                    pleaseWaitBox.Dispose();
                    pleaseWaitBox = null;
                }

                // The cell's absolute creative index is passed, not its position on the page.
                MyController.HandleAction(_tabIndex, imageThumb.CellIndex);
                // Do not OMSILOG here because this function handles PREVIEW (and not just NAVIGATION)
            }
            else
            {
                // A cell with no picture yet shows a modal alert that closes itself after 20
                // seconds, and the click is not counted.
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Common.SmallDone";
                messageBox.MessageDatabaseKey = "This Border has failed to Render, please select a different border"; 
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.AutoDismissSeconds = 20;
                messageBox.TopMost = true;
                messageBox.StartPosition = FormStartPosition.CenterScreen;
                messageBox.ShowDialog();
            }

        }

        /// <summary>
        /// The track bar value is a page number, because ShowPage sets its range from 0 to
        /// LastPage.
        /// </summary>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
	        ShowPage(trackBar.Value);
        }

		private void arrowPrev_Click(object sender, EventArgs e)
		{
            int prevPage;
            // Paging wraps around: going back from page 0 goes to the last page.
            if (_page == 0)
                prevPage = LastPage;
            else
                prevPage = _page - 1;
            ShowPage(prevPage);
		}

		private void arrowNext_Click(object sender, EventArgs e)
		{
            int nextPage;
            // Going forward from the last page returns to page 0.
            if (_page == LastPage)
                nextPage = 0;
            else
                nextPage = _page + 1;
            ShowPage(nextPage);
		}

		/// <summary>
		/// provide gladiator localization string for the trackbar label(e.g. $n of $m, or $n von $m)
		/// where $n and $m are not localized and will be replaced by page number and total number of pages.
		/// </summary>
		private string trackBar_PositionTextNeeded(object sender, int position)
		{
			// The label shows a range of creative numbers and not page numbers; it is read from
			// the current value, not from the position argument.
			int selectedIndex = trackBar.Value;
			string topNum;
			string bottomNum;


			// First number on the page, 1-based: page 1 gives 1 * 6 + 1 = 7.
			topNum = (selectedIndex * ImageCellCount + 1).ToString();

			// Full pages end at (page + 1) * 6; the last page ends at the creative count, for
			// example 13 creatives on page 2 gives the range 13 to 13.
			if(selectedIndex<LastPage)
			{
				bottomNum = (selectedIndex * ImageCellCount+ImageCellCount).ToString();
			}
			else
			{
				bottomNum = MyController.NumberOfCreativesInTab(_tabIndex).ToString() ; 
			}
		
		
			// A range holding a single creative is shown as just that number, for example "13".
			if (bottomNum.Equals(topNum))
			{
				return bottomNum;
			}

			// The format string is read once and cached in _positionText.
			if (_positionText == null)
			{
				//format should be $n of $m, where $n and $m are not localized.
				_positionText = RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
			}

            return string.Format(_positionText, topNum, bottomNum);
		}

        private void tab_tabTouched(object sender, EventArgs e)
        {
            CreativeTab tab = sender as CreativeTab;
            if (tab == null) return;
            // TabIndex holds the tab's array position, set in SetUpTabs.
            ActivateTab(tab.TabIndex);
        }

        #region other methods

        private void SetUpTabs()
        {
            //read tabs from id/string list
            for (int i = 0; i < TabCount; i++)
            {
                CreativeTab tab = _tabs[i];
                // TabIndex is overwritten with the array position so the click handler can map a
                // tab back to its slot.
                tab.TabIndex = i;
                tab.Visible = false;
                // Tabs beyond the controller's count stay hidden; only the first _TabCount tabs
                // get a label and an identifier.
                if (i < _TabCount)
                {
                    tab.Visible = true;
                    tab.TabLabelText = _mm.GetTextString(MyController.NameOfTabs(i));
                    tab.IdentifierForControl = MyController.NameOfTabs(i);
                }
                tab.Update();
            }
            // A single tab is hidden too, so the form shows only the grid.
            if (_TabCount <= 1)
            {
                _tabs[0].Visible = false;
            }
        }

        /// <summary>
        /// Zero-based last page, rounding up: 13 creatives give 13 / 6 = 2 pages, plus one for the
        /// remainder, so 3 pages and a LastPage of 2; 12 creatives give exactly 2 pages and a
        /// LastPage of 1.
        /// </summary>
        private int LastPage
        {
            get
            {
                int count = MyController.NumberOfCreativesInTab(_tabIndex);
                int pages = count / ImageCellCount;
                if (count > pages * ImageCellCount)
                    pages++;
                return pages - 1;
            }
        }

	    private void ActivateTab(int index)
        {
            // _tabIndex is -1 before the first activation, so there is no previous tab to
            // deselect.
            if (_tabIndex >= 0)
            {
                _tabs[_tabIndex].SelectedMode = false;
            }
            _tabIndex = index;
            _tabs[_tabIndex].SelectedMode = true;
            MyController.ActiveTab = _tabIndex;
            // The forced show makes sure the first page is redrawn even when the new tab is also
            // on page 0.
            ForceShowPage(0);
        }

        private void ForceShowPage(int page)
        {
            // Resetting _page to -1 defeats the early return in ShowPage.
            _page = -1;

            _CreativeCount = MyController.NumberOfCreativesInTab(_tabIndex);
            // Six or more creatives show the arrows and the track bar; exactly six shows them, but
            // ShowPage disables them because LastPage is 0.
            if (_CreativeCount >= ImageCellCount)
            {
                this.m_PageWrappingEnabled = true;
            }
            else
            {
                this.m_PageWrappingEnabled = false;
            }

            arrowPrev.Visible = m_PageWrappingEnabled;
            arrowNext.Visible = m_PageWrappingEnabled;
            trackBar.Visible = m_PageWrappingEnabled;

            ShowPage(page);
        }

        /// <summary>
        /// Must match the length of _imageCells.
        /// </summary>
        private int ImageCellCount = 6;
        private int _tabIndex = -1;
        /// <summary>
        /// Must match the length of _tabs; SetUpTabs loops this many times.
        /// </summary>
        private int TabCount = 9;
        private void ShowPage(int page)
        {
            // This early return also stops any re-entry if setting trackBar.Value below raises
            // ValueModified again.
            if (_page == page)
            {
                return;
            }
            _page = page;

            //get page of images and update arrows and trackbar
            _initialImage = _page * ImageCellCount;

            // Navigation is enabled whenever there is more than one page.
            bool enableNavigator = LastPage != 0;

            arrowPrev.Enabled = enableNavigator;
            arrowNext.Enabled = enableNavigator;
            if (enableNavigator)
            {
                trackBar.Enabled = true;
                trackBar.Minimum = 0;
                trackBar.Maximum = LastPage;
                // The range is set before the value, so the page number always falls within it.
                trackBar.Value = page;
            }
            else
            {
                trackBar.Enabled = false;
            }
            int count = MyController.NumberOfCreativesInTab(_tabIndex);
			for (int i = 0; i < ImageCellCount; i++)
			{
                CreativeThumb cell = _imageCells[i];
				cell.PleaseWaitVisible = false;
                // Cells past the end of the tab are hidden; with 13 creatives, page 2 shows only
                // its first cell, index 12.
                cell.CellIndex = _page*ImageCellCount + i;
                cell.Visible = cell.CellIndex < count;
                if (cell.Visible)
                {
                    cell.PictureVisible = false;
                    cell.CreativeLabelText = _mm.GetTextString(MyController.GetCreativeID(_tabIndex, cell.CellIndex));
                    // The identifier joins the creative ID, its label text and the product ID with
                    // commas.
                    cell.IdentifierForControl = MyController.GetCreativeID(_tabIndex, cell.CellIndex) + "," + cell.CreativeLabelText + "," + MyController.GetProductID(_tabIndex, cell.CellIndex);
                    cell.AdditionalInfoVisible = false;
                }
			}

            // The error label appears only when the active tab has no creatives.
            if (count == 0)
            {
                errorLabel.Visible = true;
            }
            else
            {
                errorLabel.Visible = false;
            }

            // The controller is notified even when the page was forced by a tab change.
            MyController.PageChanged(page);
            Update();
        }


        private void MyController_ThumbnailReady(int index, Image img)
        {
            // Late thumbnails are dropped once a cell has been clicked or the view has been
            // unhooked.
            if (_cellClicked || _unhooked) return;  // we have clicked, do not change the image
            // Callbacks from another thread are posted back to the UI thread and rechecked there.
            if (InvokeRequired)
            {
                ThumbNailReadyHandler handler = MyController_ThumbnailReady;
                //Begininvoke/EndInvoke enables calls to fire and forget
                BeginInvoke(handler, new object[] { index, img });
            }
            else
            {
                // Maps the absolute index onto the page: index 8 on page 1 gives cell 2, while
                // index 3 on page 1 gives -3 and is ignored.
                int i = index - _page * ImageCellCount;
                if (i >= 0 && i < ImageCellCount)
                {

                    //adjust the display position of duplex greetings based on picture orientation
                    CreativeThumb cell = _imageCells[i];
                    if (MyController.IsDuplexGreeting())
                    {
                        // Wider-than-tall images get the landscape card background and offset; all
                        // others get the portrait ones.
                        if (img.Width > img.Height)
                        {
                            cell.ViewLocation = new Point(37, 63);
                            cell.ExtraCreativeDBKey = "FormCreatives.LandscapeCardBgd";
                        }
                        else
                        {
                            cell.ViewLocation = new Point(37, 68);
                            cell.ExtraCreativeDBKey = "FormCreatives.PortraitCardBgd";
                        }
                    }
                    cell.Picture = img;
                    cell.PictureVisible = true;
                    cell.PleaseWaitVisible = false;
                }
            }
        }

        #endregion
    }
}
