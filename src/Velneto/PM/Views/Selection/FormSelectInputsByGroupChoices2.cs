/*
 * Shows a touch-screen page where media sources are grouped (by folder, date, album or all
 * together) and the user picks which ones to use. KioskViewActivated initialises the controller
 * and posts StartGrouping to the message loop. StartGrouping either lets the controller group in
 * the background, with progress arriving through GroupEvent and marshalled onto the UI thread, or
 * reuses a tree already built. ProcessGroupComplete may redirect the workflow or ask the user for
 * a grouping, then flattens the tree into _groupArray, records the starting paint state of each
 * page in _pageContextArray, and paints page 0. Each page has four rows; each row is either a
 * group header or six thumbnails of an opened group. Selection is kept as a "selected" attribute
 * on each source and counts are recomputed by scanning those attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using Microsoft.ApplicationBlocks.UIProcess;


using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Selection
{
	/// <summary>
	/// Summary description for FormSelectInputsByGroupChoices2.
	/// </summary>
	public class FormSelectInputsByGroupChoices2 : KioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskViewTransition3
	{
        #region Constants
        /// <summary>
        /// Seconds before a dialog dismisses itself; every dialog that sets this also sets
        /// AutoDismissButtonIndex to 0, so a timeout acts like pressing the first button.
        /// </summary>
        private const int DIALOG_AUTO_DISMISS_TIMEOUT = 60;
        /// <summary>
        /// Equals MAX_GROUPS_PER_PAGE rows times MAX_THUMBS_PER_GROUP columns. It is also the
        /// stride that turns an absolute thumbnail index into a cell on the current page: index 31
        /// on page 1 is cell 31 - 24 = 7.
        /// </summary>
        private const int MAX_THUMBS_PER_PAGE = 24;
        /// <summary>
        /// Columns per row. An opened group's thumbnails wrap every six cells, and the cells of row
        /// r are _imageCells[6r] to _imageCells[6r+5].
        /// </summary>
        private const int MAX_THUMBS_PER_GROUP = 6;
        /// <summary>
        /// Rows per page. Each row holds either a picture group header or one row of an opened
        /// group's thumbnails, and LastPage divides its row count by the same number of picture
        /// group controls.
        /// </summary>
        private const int MAX_GROUPS_PER_PAGE = 4;
        /// <summary>
        /// This value and PAST_PAGE_CACHE_COUNT are only passed to the controller in EnteringForm;
        /// the form itself never reads them.
        /// </summary>
        private const int FUTURE_PAGE_CACHE_COUNT = 3;
        private const int PAST_PAGE_CACHE_COUNT = 2;
        /// <summary>
        /// Thumbnail edge length handed to the controller in EnteringForm.
        /// </summary>
        private const int THUMBNAIL_SIZE = 106;
        /// <summary>
        /// StripLeadingFolders only recognises an uppercase letter followed by a colon as a drive
        /// prefix, so "c:" is left as it is.
        /// </summary>
        private const string DRIVE_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// These three names are compared with IGroup.Name to decide the first-visit redirect and
        /// which choices the grouping dialog offers.
        /// </summary>
        private const string GROUP_BY_FOLDER_NAME = "GroupByFolder";
        private const string GROUP_BY_DATE_NAME = "GroupByDate";
        private const string GROUP_BY_ALBUM = "GroupByAlbum";
        #endregion

        #region Controls
		private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;

        private ImageBox groupBackground;
        private ImageButtonEx groupButton1;
        private ImageButtonEx groupButton2;
        private ImageButtonEx groupButton3;
        private ImageButtonEx groupButton4;
        private ImageButtonEx groupButton5;
        private ImageButton startOverButton;
        private ImageButton previousButton;
        private TransparentLabel startOverLabel;
        private TransparentLabel previousLabel;
        private ImageBox navigationBackground;
        private ImageBox yellowReflect;
        private ImageBox blueReflection1;
        private ImageBox blueReflection2;
        protected TransparentLabel totalSelectedLabel;
        private ImageButton doneButton;
        private TransparentLabel doneLabel;
        private ImageBox bigBackground;
        private KioskTrackBarEx scrollBar;
        private ImageButton scrollDownBtn;
        private ImageButton scrollUpBtn;
        private ProgressBar progressBar;
        private TransparentLabel progressLabel;
        private ImageButton cancelButton;
        private TransparentLabel cancelLabel;

        private PictureGroup2 pictureGroup1;
        private PictureGroup2 pictureGroup2;
        private PictureGroup2 pictureGroup3;
        private PictureGroup2 pictureGroup4;
        private TN20TransparentImageCell tN20ImageCell1;
        private TN20TransparentImageCell tN20ImageCell2;
        private TN20TransparentImageCell tN20ImageCell3;
        private TN20TransparentImageCell tN20ImageCell4;
        private TN20TransparentImageCell tN20ImageCell5;
        private TN20TransparentImageCell tN20ImageCell6;
        private TN20TransparentImageCell tN20ImageCell7;
        private TN20TransparentImageCell tN20ImageCell8;
        private TN20TransparentImageCell tN20ImageCell9;
        private TN20TransparentImageCell tN20ImageCell10;
        private TN20TransparentImageCell tN20ImageCell11;
        private TN20TransparentImageCell tN20ImageCell12;
        private TN20TransparentImageCell tN20ImageCell13;
        private TN20TransparentImageCell tN20ImageCell14;
        private TN20TransparentImageCell tN20ImageCell15;
        private TN20TransparentImageCell tN20ImageCell16;
        private TN20TransparentImageCell tN20ImageCell17;
        private TN20TransparentImageCell tN20ImageCell18;
        private TN20TransparentImageCell tN20ImageCell19;
        private TN20TransparentImageCell tN20ImageCell20;
        private TN20TransparentImageCell tN20ImageCell21;
        private TN20TransparentImageCell tN20ImageCell22;
        private TN20TransparentImageCell tN20ImageCell23;
        private TN20TransparentImageCell tN20ImageCell24;

        private GroupTab genericTab1;
        private GroupTab genericTab2;
        private GroupTab genericTab3;
        private GroupTab genericTab4;
        private TextField totalSelectedBox;
        protected TransparentLabel _imageLimitLabel;
        private TextField _imageLimit;

        /// <summary>
        /// Created lazily by MyController, and only when there is no controller and the base form
        /// is in debug mode.
        /// </summary>
        private DummyController _dummy;

        // Grouping of controls
        private GroupTab[] _groupTabs;
        /// <summary>
        /// The three arrays below and _groupTabs are filled in InitializeKioskFormView. Their order
        /// matters: _pictureGroups[r] is row r, and _imageCells[k] sits in row k / 6, column k % 6.
        /// </summary>
        private PictureGroup2[] _pictureGroups;
        private ImageButtonEx[] _groupButtons;
        private IBatchSelectionImageCell3[] _imageCells;
        /// <summary>
        /// Placeholder image put into picture group viewers while they wait for a thumbnail and
        /// when the form is left.
        /// </summary>
        private System.Drawing.Bitmap GrayBitmap;
        #endregion

        #region Instance variables
        /// <summary>
        /// Groupers come from the controller's AvailableGroupers. Positions in this array are the
        /// values stored in tab Tags and held in _curGrouperIndex.
        /// </summary>
        protected IGroup[] _groupers;
        protected IGroupInfo _currentGroup;
        /// <summary>
        /// Root of the active grouper's tree. ProcessGroupComplete also sets _currentGroup to it,
        /// and CreateGroupArray flattens from _currentGroup.
        /// </summary>
        protected IGroupInfo _rootGroup;
        /// <summary>
        /// One PageContext per page, indexed by page number and rebuilt by CreatePageContextArray
        /// whenever the layout changes.
        /// </summary>
        protected ArrayList _pageContextArray;

        protected IMediaSupport _media;
        protected string[] _tabbedGroupers;
        /// <summary>
        /// Page position format text, fetched once and reused by scrollBar_PositionTextNeeded.
        /// </summary>
        protected string _positionText; 

        /// <summary>
        /// True from activation until LeavingForm or KioskViewRemoved. While it is false, thumbnail
        /// deliveries and PageChanged do nothing.
        /// </summary>
        protected bool _formActive = false;
        /// <summary>
        /// Set by the scroll handlers before a page change and cleared once ShowPage finishes or
        /// finds nothing to do. Scroll requests that arrive in between are dropped.
        /// </summary>
        protected bool _pageChangeInProgress;
        /// <summary>
        /// True while the controller is grouping. The navigation, grouper and tab handlers ignore
        /// clicks, and the cancel button only acts, while it is set.
        /// </summary>
        protected bool _groupingInProgress;
        protected bool _preventThumbnailSelection;
        /// <summary>
        /// Set by a Cancel grouping event. When group-by-all is not allowed, VerifyStartOver uses
        /// it to skip the confirmation.
        /// </summary>
        protected bool _groupingCancelled;

        protected int _curGrouperIndex;
        /// <summary>
        /// Paint cursors used by ShowPage and restored from a PageContext: _currentGroupIndex
        /// indexes _groupArray, _currentThumbIndex indexes the opened group's images, and
        /// _startingIndex is the first row to repaint.
        /// </summary>
        protected int _currentGroupIndex;
        protected int _currentThumbIndex;
        protected int _startingIndex;

        /// <summary>
        /// Flattened depth-first list of the groups shown, built by AddGroupToArray starting from
        /// _currentGroup.
        /// </summary>
        protected ArrayList _groupArray = new ArrayList();
        /// <summary>
        /// True from activation until the first ShowPage. While it is set, the audio plays and
        /// ProcessGroupComplete may redirect or show the grouping choice dialog.
        /// </summary>
        protected bool _firstTime = true;
        /// <summary>
        /// -1 means no page is painted, so the next ShowPage always repaints.
        /// </summary>
        protected int _page = -1;
        /// <summary>
        /// Minimum number of folder or album groups needed to stay on this form on the first visit.
        /// The navigator attribute GroupByFolderThreshold can override it.
        /// </summary>
        protected int _groupByFolderThreshold = 2;

        private PaintingState _paintingState;
        private ViewSettings mViewSettings;

        /// <summary>
        /// Row-painting state. A header row can switch it to PAINTING_THUMBS, and the following
        /// rows then paint that group's thumbnails until they run out.
        /// </summary>
        internal enum PaintingState
        {
            PAINTING_GROUP, // painting controls for group
            PAINTING_THUMBS // painting thumb controls for group
        }
        #endregion

        /// <summary>
        /// Only keeps the settings; controls are created later in InitializeKioskFormView, and only
        /// when the controller lets the form show.
        /// </summary>
        public FormSelectInputsByGroupChoices2(ViewSettings viewSettings) : base(viewSettings) {
            mViewSettings = viewSettings;
        }

        #region Destructor
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
		{
			// Removing a freshly created delegate works because delegate equality compares target
			// and method, so the controller's events drop this form's handlers.
			if( disposing )
			{
                MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
                MyController.GroupEvent -= new GroupingEventHandler(MyController_GroupEvent);
				if(components != null)
				{
					components.Dispose();
				}
            }
            base.Dispose (disposing);
		}
        #endregion

        #region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
   this.groupBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
   this.groupButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
   this.groupButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
   this.groupButton3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
   this.groupButton4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
   this.groupButton5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
   this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
   this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
   this.doneButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
   this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
   this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
   this.doneLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
   this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
   this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
   this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
   this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
   this.totalSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
   this.bigBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
   this.scrollBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
   this.scrollDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
   this.scrollUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
   this.progressBar = new System.Windows.Forms.ProgressBar();
   this.progressLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
   this.pictureGroup1 = new Velneto.PM.GUIComponents.PictureGroup2();
   this.pictureGroup2 = new Velneto.PM.GUIComponents.PictureGroup2();
   this.pictureGroup3 = new Velneto.PM.GUIComponents.PictureGroup2();
   this.pictureGroup4 = new Velneto.PM.GUIComponents.PictureGroup2();
   this.tN20ImageCell1 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell2 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell3 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell4 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell5 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell6 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell7 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell8 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell9 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell10 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell11 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell12 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell13 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell14 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell15 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell16 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell17 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell18 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell19 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell20 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell21 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell22 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell23 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.tN20ImageCell24 = new Velneto.PM.GUIComponents.TN20TransparentImageCell();
   this.genericTab1 = new Velneto.PM.GUIComponents.GroupTab();
   this.genericTab2 = new Velneto.PM.GUIComponents.GroupTab();
   this.genericTab3 = new Velneto.PM.GUIComponents.GroupTab();
   this.genericTab4 = new Velneto.PM.GUIComponents.GroupTab();
   this.totalSelectedBox = new Velneto.RetailPlatform.Gui.WinForm.TextField();
   this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
   this.cancelLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
   this._imageLimitLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
   this._imageLimit = new Velneto.RetailPlatform.Gui.WinForm.TextField();
   this.SuspendLayout();
   // 
   // groupBackground
   // 
   this.groupBackground.DatabaseKey = "FormSelectInputsByGroup.TabBackgroundShort";
   this.groupBackground.Location = new System.Drawing.Point(9, 143);
   this.groupBackground.Name = "groupBackground";
   this.groupBackground.Size = new System.Drawing.Size(872, 617);
   this.groupBackground.TabIndex = 7;
   // 
   // groupButton1
   // 
   this.groupButton1.DatabaseKey = "FormSelectInputsByGroup.GroupButton";
   this.groupButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton1.Hilighted = false;
   this.groupButton1.IdentifierForControl = null;
   this.groupButton1.Location = new System.Drawing.Point(24, 96);
   this.groupButton1.Name = "groupButton1";
   this.groupButton1.Size = new System.Drawing.Size(150, 55);
   this.groupButton1.StaticContentControl = false;
   this.groupButton1.TabIndex = 19;
   this.groupButton1.Text = null;
   this.groupButton1.TextAlignLocked = false;
   this.groupButton1.TextColorKey = null;
   this.groupButton1.TextDatabaseKey = null;
   this.groupButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton1.TextMargin = 0;
   this.groupButton1.TextMargins = new System.Drawing.Rectangle(45, 0, 0, 0);
   this.groupButton1.TextOpacity = 255;
   this.groupButton1.TextTrimming = System.Drawing.StringTrimming.Word;
   this.groupButton1.TextUseParentText = false;
   this.groupButton1.Trimming = System.Drawing.StringTrimming.Word;
   this.groupButton1.Click += new System.EventHandler(this.groupButton_Click);
   // 
   // groupButton2
   // 
   this.groupButton2.DatabaseKey = "FormSelectInputsByGroup.GroupButton";
   this.groupButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton2.Hilighted = false;
   this.groupButton2.IdentifierForControl = null;
   this.groupButton2.Location = new System.Drawing.Point(179, 96);
   this.groupButton2.Name = "groupButton2";
   this.groupButton2.Size = new System.Drawing.Size(150, 55);
   this.groupButton2.StaticContentControl = false;
   this.groupButton2.TabIndex = 20;
   this.groupButton2.Text = null;
   this.groupButton2.TextAlignLocked = false;
   this.groupButton2.TextColorKey = null;
   this.groupButton2.TextDatabaseKey = null;
   this.groupButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton2.TextMargin = 0;
   this.groupButton2.TextMargins = new System.Drawing.Rectangle(45, 0, 0, 0);
   this.groupButton2.TextOpacity = 255;
   this.groupButton2.TextTrimming = System.Drawing.StringTrimming.Word;
   this.groupButton2.TextUseParentText = false;
   this.groupButton2.Trimming = System.Drawing.StringTrimming.Word;
   this.groupButton2.Click += new System.EventHandler(this.groupButton_Click);
   // 
   // groupButton3
   // 
   this.groupButton3.DatabaseKey = "FormSelectInputsByGroup.GroupButton";
   this.groupButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton3.Hilighted = false;
   this.groupButton3.IdentifierForControl = null;
   this.groupButton3.Location = new System.Drawing.Point(334, 96);
   this.groupButton3.Name = "groupButton3";
   this.groupButton3.Size = new System.Drawing.Size(150, 55);
   this.groupButton3.StaticContentControl = false;
   this.groupButton3.TabIndex = 21;
   this.groupButton3.Text = null;
   this.groupButton3.TextAlignLocked = false;
   this.groupButton3.TextColorKey = null;
   this.groupButton3.TextDatabaseKey = null;
   this.groupButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton3.TextMargin = 0;
   this.groupButton3.TextMargins = new System.Drawing.Rectangle(45, 0, 0, 0);
   this.groupButton3.TextOpacity = 255;
   this.groupButton3.TextTrimming = System.Drawing.StringTrimming.Word;
   this.groupButton3.TextUseParentText = false;
   this.groupButton3.Trimming = System.Drawing.StringTrimming.Word;
   this.groupButton3.Click += new System.EventHandler(this.groupButton_Click);
   // 
   // groupButton4
   // 
   this.groupButton4.DatabaseKey = "FormSelectInputsByGroup.GroupButton";
   this.groupButton4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton4.Hilighted = false;
   this.groupButton4.IdentifierForControl = null;
   this.groupButton4.Location = new System.Drawing.Point(489, 96);
   this.groupButton4.Name = "groupButton4";
   this.groupButton4.Size = new System.Drawing.Size(150, 55);
   this.groupButton4.StaticContentControl = false;
   this.groupButton4.TabIndex = 22;
   this.groupButton4.Text = null;
   this.groupButton4.TextAlignLocked = false;
   this.groupButton4.TextColorKey = null;
   this.groupButton4.TextDatabaseKey = null;
   this.groupButton4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton4.TextMargin = 0;
   this.groupButton4.TextMargins = new System.Drawing.Rectangle(45, 0, 0, 0);
   this.groupButton4.TextOpacity = 255;
   this.groupButton4.TextTrimming = System.Drawing.StringTrimming.Word;
   this.groupButton4.TextUseParentText = false;
   this.groupButton4.Trimming = System.Drawing.StringTrimming.Word;
   this.groupButton4.Click += new System.EventHandler(this.groupButton_Click);
   // 
   // groupButton5
   // 
   this.groupButton5.DatabaseKey = "FormSelectInputsByGroup.GroupButton";
   this.groupButton5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton5.Hilighted = false;
   this.groupButton5.IdentifierForControl = null;
   this.groupButton5.Location = new System.Drawing.Point(644, 96);
   this.groupButton5.Name = "groupButton5";
   this.groupButton5.Size = new System.Drawing.Size(150, 55);
   this.groupButton5.StaticContentControl = false;
   this.groupButton5.TabIndex = 23;
   this.groupButton5.Text = null;
   this.groupButton5.TextAlignLocked = false;
   this.groupButton5.TextColorKey = null;
   this.groupButton5.TextDatabaseKey = null;
   this.groupButton5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.groupButton5.TextMargin = 0;
   this.groupButton5.TextMargins = new System.Drawing.Rectangle(45, 0, 0, 0);
   this.groupButton5.TextOpacity = 255;
   this.groupButton5.TextTrimming = System.Drawing.StringTrimming.Word;
   this.groupButton5.TextUseParentText = false;
   this.groupButton5.Trimming = System.Drawing.StringTrimming.Word;
   this.groupButton5.Click += new System.EventHandler(this.groupButton_Click);
   // 
   // startOverButton
   // 
   this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.navigation;
   this.startOverButton.DatabaseKey = "Navigate.StartOver";
   this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.startOverButton.Hilighted = false;
   this.startOverButton.IdentifierForControl = null;
   this.startOverButton.Location = new System.Drawing.Point(919, 342);
   this.startOverButton.Name = "startOverButton";
   this.startOverButton.Size = new System.Drawing.Size(77, 77);
   this.startOverButton.StaticContentControl = false;
   this.startOverButton.TabIndex = 62;
   this.startOverButton.Text = "startOverButton";
   this.startOverButton.TextAlignLocked = false;
   this.startOverButton.TextColorKey = null;
   this.startOverButton.TextDatabaseKey = null;
   this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.startOverButton.TextMargin = 0;
   this.startOverButton.TextOpacity = 255;
   this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
   this.startOverButton.TextUseParentText = false;
   this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
   this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
   // 
   // previousButton
   // 
   this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.navigation;
   this.previousButton.DatabaseKey = "Navigate.Previous";
   this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.previousButton.Hilighted = false;
   this.previousButton.IdentifierForControl = null;
   this.previousButton.Location = new System.Drawing.Point(919, 225);
   this.previousButton.Name = "previousButton";
   this.previousButton.Size = new System.Drawing.Size(77, 77);
   this.previousButton.StaticContentControl = false;
   this.previousButton.TabIndex = 60;
   this.previousButton.Text = "previousButton";
   this.previousButton.TextAlignLocked = false;
   this.previousButton.TextColorKey = null;
   this.previousButton.TextDatabaseKey = null;
   this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.previousButton.TextMargin = 0;
   this.previousButton.TextOpacity = 255;
   this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
   this.previousButton.TextUseParentText = false;
   this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
   this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
   // 
   // doneButton
   // 
   this.doneButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.navigation;
   this.doneButton.DatabaseKey = "Navigate.Action.Done";
   this.doneButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.doneButton.Hilighted = false;
   this.doneButton.IdentifierForControl = null;
   this.doneButton.Location = new System.Drawing.Point(905, 83);
   this.doneButton.Name = "doneButton";
   this.doneButton.Size = new System.Drawing.Size(104, 104);
   this.doneButton.StaticContentControl = false;
   this.doneButton.TabIndex = 57;
   this.doneButton.Text = "Navigate.Action.Done";
   this.doneButton.TextAlignLocked = false;
   this.doneButton.TextColorKey = null;
   this.doneButton.TextDatabaseKey = null;
   this.doneButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.doneButton.TextMargin = 0;
   this.doneButton.TextOpacity = 255;
   this.doneButton.TextTrimming = System.Drawing.StringTrimming.Word;
   this.doneButton.TextUseParentText = false;
   this.doneButton.Trimming = System.Drawing.StringTrimming.Word;
   this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
   // 
   // startOverLabel
   // 
   this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
   this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
   this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.startOverLabel.ForeColor = System.Drawing.Color.White;
   this.startOverLabel.IdentifierForControl = null;
   this.startOverLabel.Location = new System.Drawing.Point(906, 420);
   this.startOverLabel.Name = "startOverLabel";
   this.startOverLabel.Size = new System.Drawing.Size(104, 48);
   this.startOverLabel.StaticContentControl = true;
   this.startOverLabel.TabIndex = 63;
   this.startOverLabel.Text = "Reset";
   this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
   this.startOverLabel.TextAlignLocked = false;
   this.startOverLabel.TextColorKey = null;
   this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
   this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.startOverLabel.TextMargin = 0;
   this.startOverLabel.TextOpacity = 255;
   this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
   this.startOverLabel.TextUseParentText = true;
   this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
   // 
   // previousLabel
   // 
   this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
   this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
   this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.previousLabel.ForeColor = System.Drawing.Color.White;
   this.previousLabel.IdentifierForControl = null;
   this.previousLabel.Location = new System.Drawing.Point(902, 304);
   this.previousLabel.Name = "previousLabel";
   this.previousLabel.Size = new System.Drawing.Size(112, 40);
   this.previousLabel.StaticContentControl = true;
   this.previousLabel.TabIndex = 61;
   this.previousLabel.Text = "Reset";
   this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
   this.previousLabel.TextAlignLocked = false;
   this.previousLabel.TextColorKey = null;
   this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
   this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.previousLabel.TextMargin = 0;
   this.previousLabel.TextOpacity = 255;
   this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
   this.previousLabel.TextUseParentText = true;
   this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
   // 
   // doneLabel
   // 
   this.doneLabel.DatabaseKey = "Common.Done";
   this.doneLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
   this.doneLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardBody;
   this.doneLabel.ForeColor = System.Drawing.Color.White;
   this.doneLabel.IdentifierForControl = null;
   this.doneLabel.Location = new System.Drawing.Point(904, 186);
   this.doneLabel.Name = "doneLabel";
   this.doneLabel.Size = new System.Drawing.Size(106, 40);
   this.doneLabel.StaticContentControl = true;
   this.doneLabel.TabIndex = 58;
   this.doneLabel.Text = "Save";
   this.doneLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
   this.doneLabel.TextAlignLocked = false;
   this.doneLabel.TextColorKey = null;
   this.doneLabel.TextDatabaseKey = "Common.Done";
   this.doneLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardBody;
   this.doneLabel.TextMargin = 0;
   this.doneLabel.TextOpacity = 255;
   this.doneLabel.TextTrimming = System.Drawing.StringTrimming.Word;
   this.doneLabel.TextUseParentText = true;
   this.doneLabel.Trimming = System.Drawing.StringTrimming.Word;
   // 
   // navigationBackground
   // 
   this.navigationBackground.DatabaseKey = "FormSelectInputsByGroup.NarrowNavPanelLong";
   this.navigationBackground.Location = new System.Drawing.Point(887, 79);
   this.navigationBackground.Name = "navigationBackground";
   this.navigationBackground.Size = new System.Drawing.Size(137, 680);
   this.navigationBackground.TabIndex = 59;
   // 
   // yellowReflect
   // 
   this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
   this.yellowReflect.Location = new System.Drawing.Point(910, 182);
   this.yellowReflect.Name = "yellowReflect";
   this.yellowReflect.Size = new System.Drawing.Size(94, 29);
   this.yellowReflect.TabIndex = 64;
   // 
   // blueReflection1
   // 
   this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
   this.blueReflection1.Location = new System.Drawing.Point(924, 297);
   this.blueReflection1.Name = "blueReflection1";
   this.blueReflection1.Size = new System.Drawing.Size(67, 29);
   this.blueReflection1.TabIndex = 65;
   // 
   // blueReflection2
   // 
   this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
   this.blueReflection2.Location = new System.Drawing.Point(924, 414);
   this.blueReflection2.Name = "blueReflection2";
   this.blueReflection2.Size = new System.Drawing.Size(67, 29);
   this.blueReflection2.TabIndex = 66;
   // 
   // totalSelectedLabel
   // 
   this.totalSelectedLabel.DatabaseKey = "FormSelectInputsByGroupChoices.TotalSelected";
   this.totalSelectedLabel.Font = new System.Drawing.Font("Arial", 10F);
   this.totalSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.totalSelectedLabel.ForeColor = System.Drawing.Color.White;
   this.totalSelectedLabel.IdentifierForControl = null;
   this.totalSelectedLabel.Location = new System.Drawing.Point(897, 468);
   this.totalSelectedLabel.Name = "totalSelectedLabel";
   this.totalSelectedLabel.Size = new System.Drawing.Size(121, 67);
   this.totalSelectedLabel.StaticContentControl = true;
   this.totalSelectedLabel.TabIndex = 68;
   this.totalSelectedLabel.Text = "selectAllLabel";
   this.totalSelectedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
   this.totalSelectedLabel.TextAlignLocked = false;
   this.totalSelectedLabel.TextColorKey = null;
   this.totalSelectedLabel.TextDatabaseKey = "FormSelectInputsByGroupChoices.TotalSelected";
   this.totalSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.totalSelectedLabel.TextMargin = 0;
   this.totalSelectedLabel.TextOpacity = 255;
   this.totalSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
   this.totalSelectedLabel.TextUseParentText = true;
   this.totalSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
   // 
   // bigBackground
   // 
   this.bigBackground.DatabaseKey = "FormSelectInputsByGroup.BackgroundBox";
   this.bigBackground.Location = new System.Drawing.Point(2, 79);
   this.bigBackground.Name = "bigBackground";
   this.bigBackground.Size = new System.Drawing.Size(887, 680);
   this.bigBackground.TabIndex = 71;
   // 
   // scrollBar
   // 
   this.scrollBar.BarKey = "FormSelectInputsByGroup.VerticalScrollBar2";
   this.scrollBar.DrawBarToLength = true;
   this.scrollBar.FireMouseEvents = false;
   this.scrollBar.HideKnob = false;
   this.scrollBar.KnobKey = "FormBorderComposition.VertTrackKnob";
   this.scrollBar.LocalizedCoordsLanguage = "";
   this.scrollBar.Location = new System.Drawing.Point(793, 215);
   this.scrollBar.Maximum = 100;
   this.scrollBar.Minimum = 0;
   this.scrollBar.Name = "scrollBar";
   this.scrollBar.OverlapsPeers = true;
   this.scrollBar.PositionTextBackgroundVisible = true;
   this.scrollBar.PositionTextBorderVisible = true;
   this.scrollBar.Size = new System.Drawing.Size(72, 464);
   this.scrollBar.TabIndex = 72;
   this.scrollBar.Value = 50;
   this.scrollBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this.scrollBar_PositionTextNeeded);
   this.scrollBar.ValueModified += new System.EventHandler(this.scrollBar_ValueModified);
   // 
   // scrollDownBtn
   // 
   this.scrollDownBtn.DatabaseKey = "Common.ScrollArrowDown";
   this.scrollDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.scrollDownBtn.Hilighted = false;
   this.scrollDownBtn.IdentifierForControl = null;
   this.scrollDownBtn.Location = new System.Drawing.Point(797, 679);
   this.scrollDownBtn.Name = "scrollDownBtn";
   this.scrollDownBtn.Size = new System.Drawing.Size(76, 53);
   this.scrollDownBtn.StaticContentControl = true;
   this.scrollDownBtn.TabIndex = 74;
   this.scrollDownBtn.Text = "scrollDownBtn";
   this.scrollDownBtn.TextAlignLocked = false;
   this.scrollDownBtn.TextColorKey = null;
   this.scrollDownBtn.TextDatabaseKey = null;
   this.scrollDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.scrollDownBtn.TextMargin = 0;
   this.scrollDownBtn.TextOpacity = 255;
   this.scrollDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
   this.scrollDownBtn.TextUseParentText = false;
   this.scrollDownBtn.Trimming = System.Drawing.StringTrimming.Word;
   this.scrollDownBtn.Click += new System.EventHandler(this.scrollDownBtn_Click);
   // 
   // scrollUpBtn
   // 
   this.scrollUpBtn.DatabaseKey = "Common.ScrollArrowUp";
   this.scrollUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.scrollUpBtn.Hilighted = false;
   this.scrollUpBtn.IdentifierForControl = null;
   this.scrollUpBtn.Location = new System.Drawing.Point(796, 161);
   this.scrollUpBtn.Name = "scrollUpBtn";
   this.scrollUpBtn.Size = new System.Drawing.Size(75, 53);
   this.scrollUpBtn.StaticContentControl = true;
   this.scrollUpBtn.TabIndex = 73;
   this.scrollUpBtn.Text = "scrollUpBtn";
   this.scrollUpBtn.TextAlignLocked = false;
   this.scrollUpBtn.TextColorKey = null;
   this.scrollUpBtn.TextDatabaseKey = null;
   this.scrollUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.scrollUpBtn.TextMargin = 0;
   this.scrollUpBtn.TextOpacity = 255;
   this.scrollUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
   this.scrollUpBtn.TextUseParentText = false;
   this.scrollUpBtn.Trimming = System.Drawing.StringTrimming.Word;
   this.scrollUpBtn.Click += new System.EventHandler(this.scrollUpBtn_Click);
   // 
   // progressBar
   // 
   this.progressBar.Location = new System.Drawing.Point(24, 444);
   this.progressBar.Name = "progressBar";
   this.progressBar.Size = new System.Drawing.Size(841, 32);
   this.progressBar.TabIndex = 83;
   // 
   // progressLabel
   // 
   this.progressLabel.DatabaseKey = "FormSelectInputByGroupChoices.Sorting";
   this.progressLabel.Font = new System.Drawing.Font("Arial", 10F);
   this.progressLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardDetail;
   this.progressLabel.ForeColor = System.Drawing.Color.White;
   this.progressLabel.IdentifierForControl = null;
   this.progressLabel.Location = new System.Drawing.Point(272, 400);
   this.progressLabel.Name = "progressLabel";
   this.progressLabel.Size = new System.Drawing.Size(352, 32);
   this.progressLabel.StaticContentControl = true;
   this.progressLabel.TabIndex = 84;
   this.progressLabel.Text = "transparentLabel1";
   this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   this.progressLabel.TextAlignLocked = false;
   this.progressLabel.TextColorKey = null;
   this.progressLabel.TextDatabaseKey = "FormSelectInputByGroupChoices.Sorting";
   this.progressLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardDetail;
   this.progressLabel.TextMargin = 0;
   this.progressLabel.TextOpacity = 255;
   this.progressLabel.TextTrimming = System.Drawing.StringTrimming.Word;
   this.progressLabel.TextUseParentText = true;
   this.progressLabel.Trimming = System.Drawing.StringTrimming.Word;
   // 
   // pictureGroup1
   // 
   this.pictureGroup1.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
   this.pictureGroup1.GroupLabelKey = null;
   this.pictureGroup1.GroupLabelText = "groupLabel";
   this.pictureGroup1.GroupOpened = false;
   this.pictureGroup1.GroupSelected = false;
   this.pictureGroup1.IdentifierForControl = "pictureGroup1";
   this.pictureGroup1.LocalizedCoordsLanguage = "";
   this.pictureGroup1.Location = new System.Drawing.Point(0, 155);
   this.pictureGroup1.Name = "pictureGroup1";
   this.pictureGroup1.NumberOfSelectedPicturesInGroup = 0;
   this.pictureGroup1.Size = new System.Drawing.Size(800, 147);
   this.pictureGroup1.StaticContentControl = true;
   this.pictureGroup1.SwitchOpenGroupToggleToButton = false;
   this.pictureGroup1.TabIndex = 85;
   this.pictureGroup1.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
   this.pictureGroup1.ViewGroupButtonClicked += new System.EventHandler(this.pictureGroup_ViewGroupButtonClicked);
   this.pictureGroup1.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
   // 
   // pictureGroup2
   // 
   this.pictureGroup2.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
   this.pictureGroup2.GroupLabelKey = null;
   this.pictureGroup2.GroupLabelText = "groupLabel";
   this.pictureGroup2.GroupOpened = false;
   this.pictureGroup2.GroupSelected = false;
   this.pictureGroup2.IdentifierForControl = "pictureGroup2";
   this.pictureGroup2.LocalizedCoordsLanguage = "";
   this.pictureGroup2.Location = new System.Drawing.Point(0, 302);
   this.pictureGroup2.Name = "pictureGroup2";
   this.pictureGroup2.NumberOfSelectedPicturesInGroup = 0;
   this.pictureGroup2.Size = new System.Drawing.Size(800, 147);
   this.pictureGroup2.StaticContentControl = true;
   this.pictureGroup2.SwitchOpenGroupToggleToButton = false;
   this.pictureGroup2.TabIndex = 86;
   this.pictureGroup2.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
   this.pictureGroup2.ViewGroupButtonClicked += new System.EventHandler(this.pictureGroup_ViewGroupButtonClicked);
   this.pictureGroup2.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
   // 
   // pictureGroup3
   // 
   this.pictureGroup3.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
   this.pictureGroup3.GroupLabelKey = null;
   this.pictureGroup3.GroupLabelText = "groupLabel";
   this.pictureGroup3.GroupOpened = false;
   this.pictureGroup3.GroupSelected = false;
   this.pictureGroup3.IdentifierForControl = "pictureGroup3";
   this.pictureGroup3.LocalizedCoordsLanguage = "";
   this.pictureGroup3.Location = new System.Drawing.Point(0, 449);
   this.pictureGroup3.Name = "pictureGroup3";
   this.pictureGroup3.NumberOfSelectedPicturesInGroup = 0;
   this.pictureGroup3.Size = new System.Drawing.Size(800, 147);
   this.pictureGroup3.StaticContentControl = true;
   this.pictureGroup3.SwitchOpenGroupToggleToButton = false;
   this.pictureGroup3.TabIndex = 87;
   this.pictureGroup3.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
   this.pictureGroup3.ViewGroupButtonClicked += new System.EventHandler(this.pictureGroup_ViewGroupButtonClicked);
   this.pictureGroup3.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
   // 
   // pictureGroup4
   // 
   this.pictureGroup4.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
   this.pictureGroup4.GroupLabelKey = null;
   this.pictureGroup4.GroupLabelText = "groupLabel";
   this.pictureGroup4.GroupOpened = false;
   this.pictureGroup4.GroupSelected = false;
   this.pictureGroup4.IdentifierForControl = "pictureGroup4";
   this.pictureGroup4.LocalizedCoordsLanguage = "";
   this.pictureGroup4.Location = new System.Drawing.Point(0, 596);
   this.pictureGroup4.Name = "pictureGroup4";
   this.pictureGroup4.NumberOfSelectedPicturesInGroup = 0;
   this.pictureGroup4.Size = new System.Drawing.Size(800, 147);
   this.pictureGroup4.StaticContentControl = true;
   this.pictureGroup4.SwitchOpenGroupToggleToButton = false;
   this.pictureGroup4.TabIndex = 88;
   this.pictureGroup4.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
   this.pictureGroup4.ViewGroupButtonClicked += new System.EventHandler(this.pictureGroup_ViewGroupButtonClicked);
   this.pictureGroup4.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
   // 
   // tN20ImageCell1
   // 
   this.tN20ImageCell1.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell1.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell1.LocalizedCoordsLanguage = "";
   this.tN20ImageCell1.Location = new System.Drawing.Point(23, 153);
   this.tN20ImageCell1.RegularBackgroundDatabaseKey = "PictureGroup1.ThumbnailBackground";
   this.tN20ImageCell1.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell1.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell1.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell1.TabIndex = 89;
   this.tN20ImageCell1.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell1.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell2
   // 
   this.tN20ImageCell2.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell2.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell2.LocalizedCoordsLanguage = "";
   this.tN20ImageCell2.Location = new System.Drawing.Point(150, 153);
   this.tN20ImageCell2.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell2.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell2.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell2.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell2.TabIndex = 90;
   this.tN20ImageCell2.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell2.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell3
   // 
   this.tN20ImageCell3.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell3.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell3.LocalizedCoordsLanguage = "";
   this.tN20ImageCell3.Location = new System.Drawing.Point(277, 153);
   this.tN20ImageCell3.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell3.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell3.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell3.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell3.TabIndex = 91;
   this.tN20ImageCell3.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell3.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell4
   // 
   this.tN20ImageCell4.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell4.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell4.LocalizedCoordsLanguage = "";
   this.tN20ImageCell4.Location = new System.Drawing.Point(404, 153);
   this.tN20ImageCell4.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell4.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell4.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell4.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell4.TabIndex = 92;
   this.tN20ImageCell4.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell4.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell5
   // 
   this.tN20ImageCell5.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell5.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell5.LocalizedCoordsLanguage = "";
   this.tN20ImageCell5.Location = new System.Drawing.Point(531, 153);
   this.tN20ImageCell5.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell5.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell5.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell5.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell5.TabIndex = 93;
   this.tN20ImageCell5.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell5.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell6
   // 
   this.tN20ImageCell6.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell6.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell6.LocalizedCoordsLanguage = "";
   this.tN20ImageCell6.Location = new System.Drawing.Point(658, 153);
   this.tN20ImageCell6.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell6.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell6.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell6.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell6.TabIndex = 94;
   this.tN20ImageCell6.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell6.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell7
   // 
   this.tN20ImageCell7.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell7.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell7.LocalizedCoordsLanguage = "";
   this.tN20ImageCell7.Location = new System.Drawing.Point(23, 299);
   this.tN20ImageCell7.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell7.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell7.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell7.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell7.TabIndex = 95;
   this.tN20ImageCell7.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell7.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell8
   // 
   this.tN20ImageCell8.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell8.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell8.LocalizedCoordsLanguage = "";
   this.tN20ImageCell8.Location = new System.Drawing.Point(150, 299);
   this.tN20ImageCell8.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell8.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell8.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell8.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell8.TabIndex = 96;
   this.tN20ImageCell8.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell8.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell9
   // 
   this.tN20ImageCell9.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell9.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell9.LocalizedCoordsLanguage = "";
   this.tN20ImageCell9.Location = new System.Drawing.Point(277, 299);
   this.tN20ImageCell9.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell9.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell9.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell9.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell9.TabIndex = 97;
   this.tN20ImageCell9.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell9.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell10
   // 
   this.tN20ImageCell10.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell10.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell10.LocalizedCoordsLanguage = "";
   this.tN20ImageCell10.Location = new System.Drawing.Point(404, 299);
   this.tN20ImageCell10.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell10.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell10.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell10.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell10.TabIndex = 98;
   this.tN20ImageCell10.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell10.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell11
   // 
   this.tN20ImageCell11.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell11.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell11.LocalizedCoordsLanguage = "";
   this.tN20ImageCell11.Location = new System.Drawing.Point(531, 299);
   this.tN20ImageCell11.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell11.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell11.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell11.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell11.TabIndex = 99;
   this.tN20ImageCell11.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell11.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell12
   // 
   this.tN20ImageCell12.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell12.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell12.LocalizedCoordsLanguage = "";
   this.tN20ImageCell12.Location = new System.Drawing.Point(658, 299);
   this.tN20ImageCell12.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell12.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell12.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell12.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell12.TabIndex = 100;
   this.tN20ImageCell12.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell12.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell13
   // 
   this.tN20ImageCell13.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell13.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell13.LocalizedCoordsLanguage = "";
   this.tN20ImageCell13.Location = new System.Drawing.Point(23, 445);
   this.tN20ImageCell13.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell13.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell13.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell13.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell13.TabIndex = 101;
   this.tN20ImageCell13.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell13.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell14
   // 
   this.tN20ImageCell14.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell14.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell14.LocalizedCoordsLanguage = "";
   this.tN20ImageCell14.Location = new System.Drawing.Point(150, 445);
   this.tN20ImageCell14.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell14.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell14.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell14.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell14.TabIndex = 102;
   this.tN20ImageCell14.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell14.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell15
   // 
   this.tN20ImageCell15.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell15.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell15.LocalizedCoordsLanguage = "";
   this.tN20ImageCell15.Location = new System.Drawing.Point(277, 445);
   this.tN20ImageCell15.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell15.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell15.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell15.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell15.TabIndex = 103;
   this.tN20ImageCell15.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell15.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell16
   // 
   this.tN20ImageCell16.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell16.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell16.LocalizedCoordsLanguage = "";
   this.tN20ImageCell16.Location = new System.Drawing.Point(404, 445);
   this.tN20ImageCell16.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell16.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell16.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell16.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell16.TabIndex = 104;
   this.tN20ImageCell16.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell16.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell17
   // 
   this.tN20ImageCell17.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell17.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell17.LocalizedCoordsLanguage = "";
   this.tN20ImageCell17.Location = new System.Drawing.Point(531, 445);
   this.tN20ImageCell17.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell17.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell17.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell17.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell17.TabIndex = 105;
   this.tN20ImageCell17.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell17.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell18
   // 
   this.tN20ImageCell18.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell18.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell18.LocalizedCoordsLanguage = "";
   this.tN20ImageCell18.Location = new System.Drawing.Point(658, 445);
   this.tN20ImageCell18.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell18.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell18.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell18.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell18.TabIndex = 106;
   this.tN20ImageCell18.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell18.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell19
   // 
   this.tN20ImageCell19.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell19.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell19.LocalizedCoordsLanguage = "";
   this.tN20ImageCell19.Location = new System.Drawing.Point(23, 591);
   this.tN20ImageCell19.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell19.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell19.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell19.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell19.TabIndex = 107;
   this.tN20ImageCell19.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell19.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell20
   // 
   this.tN20ImageCell20.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell20.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell20.LocalizedCoordsLanguage = "";
   this.tN20ImageCell20.Location = new System.Drawing.Point(150, 591);
   this.tN20ImageCell20.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell20.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell20.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell20.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell20.TabIndex = 108;
   this.tN20ImageCell20.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell20.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell21
   // 
   this.tN20ImageCell21.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell21.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell21.LocalizedCoordsLanguage = "";
   this.tN20ImageCell21.Location = new System.Drawing.Point(277, 591);
   this.tN20ImageCell21.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell21.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell21.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell21.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell21.TabIndex = 109;
   this.tN20ImageCell21.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell21.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell22
   // 
   this.tN20ImageCell22.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell22.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell22.LocalizedCoordsLanguage = "";
   this.tN20ImageCell22.Location = new System.Drawing.Point(404, 591);
   this.tN20ImageCell22.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell22.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell22.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell22.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell22.TabIndex = 110;
   this.tN20ImageCell22.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell22.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell23
   // 
   this.tN20ImageCell23.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell23.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell23.LocalizedCoordsLanguage = "";
   this.tN20ImageCell23.Location = new System.Drawing.Point(531, 591);
   this.tN20ImageCell23.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell23.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell23.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell23.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell23.TabIndex = 111;
   this.tN20ImageCell23.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell23.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // tN20ImageCell24
   // 
   this.tN20ImageCell24.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
   this.tN20ImageCell24.EditsButtonLabelDatabaseKey = null;
   this.tN20ImageCell24.LocalizedCoordsLanguage = "";
   this.tN20ImageCell24.Location = new System.Drawing.Point(658, 591);
   this.tN20ImageCell24.RegularBackgroundDatabaseKey = "TN20ImageCell.RegularBackground";
   this.tN20ImageCell24.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnSelectedIcon";
   this.tN20ImageCell24.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
   this.tN20ImageCell24.Size = new System.Drawing.Size(127, 145);
   this.tN20ImageCell24.TabIndex = 112;
   this.tN20ImageCell24.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
   this.tN20ImageCell24.ImageCellTouched += new System.EventHandler(this.tN20ImageCell1_ImageCellTouched);
   // 
   // genericTab1
   // 
   this.genericTab1.LocalizedCoordsLanguage = "";
   this.genericTab1.Location = new System.Drawing.Point(24, 90);
   this.genericTab1.Name = "genericTab1";
   this.genericTab1.Size = new System.Drawing.Size(150, 60);
   this.genericTab1.TabIndex = 113;
   this.genericTab1.Click += new System.EventHandler(this.genericTab_Click);
   this.genericTab1.TabClicked += new System.EventHandler(this.genericTab_Click);
   // 
   // genericTab2
   // 
   this.genericTab2.LocalizedCoordsLanguage = "";
   this.genericTab2.Location = new System.Drawing.Point(179, 90);
   this.genericTab2.Name = "genericTab2";
   this.genericTab2.Size = new System.Drawing.Size(150, 60);
   this.genericTab2.TabIndex = 114;
   this.genericTab2.Click += new System.EventHandler(this.genericTab_Click);
   this.genericTab2.TabClicked += new System.EventHandler(this.genericTab_Click);
   // 
   // genericTab3
   // 
   this.genericTab3.LocalizedCoordsLanguage = "";
   this.genericTab3.Location = new System.Drawing.Point(334, 90);
   this.genericTab3.Name = "genericTab3";
   this.genericTab3.Size = new System.Drawing.Size(150, 60);
   this.genericTab3.TabIndex = 115;
   this.genericTab3.Click += new System.EventHandler(this.genericTab_Click);
   this.genericTab3.TabClicked += new System.EventHandler(this.genericTab_Click);
   // 
   // genericTab4
   // 
   this.genericTab4.LocalizedCoordsLanguage = "";
   this.genericTab4.Location = new System.Drawing.Point(489, 90);
   this.genericTab4.Name = "genericTab4";
   this.genericTab4.Size = new System.Drawing.Size(150, 60);
   this.genericTab4.TabIndex = 116;
   this.genericTab4.Click += new System.EventHandler(this.genericTab_Click);
   this.genericTab4.TabClicked += new System.EventHandler(this.genericTab_Click);
   // 
   // totalSelectedBox
   // 
   this.totalSelectedBox.DatabaseKey = "Common.OrderAmountBox";
   this.totalSelectedBox.ForeColor = System.Drawing.Color.White;
   this.totalSelectedBox.Location = new System.Drawing.Point(899, 543);
   this.totalSelectedBox.Name = "totalSelectedBox";
   this.totalSelectedBox.Size = new System.Drawing.Size(117, 40);
   this.totalSelectedBox.TabIndex = 119;
   this.totalSelectedBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   this.totalSelectedBox.TextAlignLocked = false;
   this.totalSelectedBox.TextColorKey = null;
   this.totalSelectedBox.TextDatabaseKey = "";
   this.totalSelectedBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardDetail;
   this.totalSelectedBox.TextMargin = 5;
   this.totalSelectedBox.TextOpacity = 255;
   this.totalSelectedBox.TextTrimming = System.Drawing.StringTrimming.Word;
   this.totalSelectedBox.TextUseParentText = true;
   // 
   // cancelButton
   // 
   this.cancelButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.navigation;
   this.cancelButton.DatabaseKey = "Dialog.Button.Cancel";
   this.cancelButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.cancelButton.Hilighted = false;
   this.cancelButton.IdentifierForControl = null;
   this.cancelButton.Location = new System.Drawing.Point(406, 494);
   this.cancelButton.Name = "cancelButton";
   this.cancelButton.Size = new System.Drawing.Size(77, 77);
   this.cancelButton.StaticContentControl = true;
   this.cancelButton.TabIndex = 120;
   this.cancelButton.Text = null;
   this.cancelButton.TextAlignLocked = false;
   this.cancelButton.TextColorKey = null;
   this.cancelButton.TextDatabaseKey = null;
   this.cancelButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.velnetoHelveticaBoldCaption;
   this.cancelButton.TextMargin = 0;
   this.cancelButton.TextOpacity = 255;
   this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
   this.cancelButton.TextUseParentText = false;
   this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
   this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
   // 
   // cancelLabel
   // 
   this.cancelLabel.DatabaseKey = "Common.Cancel";
   this.cancelLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
   this.cancelLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.cancelLabel.ForeColor = System.Drawing.Color.White;
   this.cancelLabel.IdentifierForControl = null;
   this.cancelLabel.Location = new System.Drawing.Point(393, 572);
   this.cancelLabel.Name = "cancelLabel";
   this.cancelLabel.Size = new System.Drawing.Size(104, 48);
   this.cancelLabel.StaticContentControl = true;
   this.cancelLabel.TabIndex = 121;
   this.cancelLabel.Text = "Reset";
   this.cancelLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
   this.cancelLabel.TextAlignLocked = false;
   this.cancelLabel.TextColorKey = null;
   this.cancelLabel.TextDatabaseKey = "Common.Cancel";
   this.cancelLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this.cancelLabel.TextMargin = 0;
   this.cancelLabel.TextOpacity = 255;
   this.cancelLabel.TextTrimming = System.Drawing.StringTrimming.Word;
   this.cancelLabel.TextUseParentText = true;
   this.cancelLabel.Trimming = System.Drawing.StringTrimming.Word;
   // 
   // _imageLimitLabel
   // 
   this._imageLimitLabel.DatabaseKey = "FormSelectInputsByGroupChoices.ImageLimit";
   this._imageLimitLabel.Font = new System.Drawing.Font("Arial", 10F);
   this._imageLimitLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this._imageLimitLabel.ForeColor = System.Drawing.Color.White;
   this._imageLimitLabel.IdentifierForControl = null;
   this._imageLimitLabel.Location = new System.Drawing.Point(897, 596);
   this._imageLimitLabel.Name = "_imageLimitLabel";
   this._imageLimitLabel.Size = new System.Drawing.Size(121, 67);
   this._imageLimitLabel.StaticContentControl = true;
   this._imageLimitLabel.TabIndex = 122;
   this._imageLimitLabel.Text = "selectAllLabel";
   this._imageLimitLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
   this._imageLimitLabel.TextAlignLocked = false;
   this._imageLimitLabel.TextColorKey = null;
   this._imageLimitLabel.TextDatabaseKey = "FormSelectInputsByGroupChoices.ImageLimit";
   this._imageLimitLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardCaption;
   this._imageLimitLabel.TextMargin = 0;
   this._imageLimitLabel.TextOpacity = 255;
   this._imageLimitLabel.TextTrimming = System.Drawing.StringTrimming.Word;
   this._imageLimitLabel.TextUseParentText = true;
   this._imageLimitLabel.Trimming = System.Drawing.StringTrimming.Word;
   // 
   // _imageLimit
   // 
   this._imageLimit.DatabaseKey = "Common.OrderAmountBox";
   this._imageLimit.ForeColor = System.Drawing.Color.White;
   this._imageLimit.Location = new System.Drawing.Point(899, 672);
   this._imageLimit.Name = "_imageLimit";
   this._imageLimit.Size = new System.Drawing.Size(117, 40);
   this._imageLimit.TabIndex = 123;
   this._imageLimit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
   this._imageLimit.TextAlignLocked = false;
   this._imageLimit.TextColorKey = null;
   this._imageLimit.TextDatabaseKey = "";
   this._imageLimit.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.standardDetail;
   this._imageLimit.TextMargin = 5;
   this._imageLimit.TextOpacity = 255;
   this._imageLimit.TextTrimming = System.Drawing.StringTrimming.Word;
   this._imageLimit.TextUseParentText = true;
   // 
   // FormSelectInputsByGroupChoices2
   // 
   this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
   this.ButtonPlatformVisible = false;
   this.ClientSize = new System.Drawing.Size(1024, 768);
   this.Controls.Add(this._imageLimit);
   this.Controls.Add(this._imageLimitLabel);
   this.Controls.Add(this.scrollBar);
   this.Controls.Add(this.tN20ImageCell1);
   this.Controls.Add(this.tN20ImageCell2);
   this.Controls.Add(this.tN20ImageCell3);
   this.Controls.Add(this.tN20ImageCell4);
   this.Controls.Add(this.tN20ImageCell5);
   this.Controls.Add(this.tN20ImageCell6);
   this.Controls.Add(this.tN20ImageCell7);
   this.Controls.Add(this.tN20ImageCell8);
   this.Controls.Add(this.tN20ImageCell9);
   this.Controls.Add(this.tN20ImageCell10);
   this.Controls.Add(this.tN20ImageCell11);
   this.Controls.Add(this.tN20ImageCell12);
   this.Controls.Add(this.tN20ImageCell13);
   this.Controls.Add(this.tN20ImageCell14);
   this.Controls.Add(this.tN20ImageCell15);
   this.Controls.Add(this.tN20ImageCell16);
   this.Controls.Add(this.tN20ImageCell17);
   this.Controls.Add(this.tN20ImageCell18);
   this.Controls.Add(this.tN20ImageCell19);
   this.Controls.Add(this.tN20ImageCell20);
   this.Controls.Add(this.tN20ImageCell21);
   this.Controls.Add(this.tN20ImageCell22);
   this.Controls.Add(this.tN20ImageCell23);
   this.Controls.Add(this.tN20ImageCell24);
   this.Controls.Add(this.pictureGroup3);
   this.Controls.Add(this.cancelButton);
   this.Controls.Add(this.cancelLabel);
   this.Controls.Add(this.totalSelectedBox);
   this.Controls.Add(this.genericTab4);
   this.Controls.Add(this.genericTab3);
   this.Controls.Add(this.genericTab2);
   this.Controls.Add(this.genericTab1);
   this.Controls.Add(this.scrollDownBtn);
   this.Controls.Add(this.scrollUpBtn);
   this.Controls.Add(this.pictureGroup4);
   this.Controls.Add(this.pictureGroup2);
   this.Controls.Add(this.pictureGroup1);
   this.Controls.Add(this.progressLabel);
   this.Controls.Add(this.progressBar);
   this.Controls.Add(this.groupButton5);
   this.Controls.Add(this.groupButton4);
   this.Controls.Add(this.groupButton3);
   this.Controls.Add(this.groupButton2);
   this.Controls.Add(this.groupButton1);
   this.Controls.Add(this.groupBackground);
   this.Controls.Add(this.bigBackground);
   this.Controls.Add(this.totalSelectedLabel);
   this.Controls.Add(this.startOverButton);
   this.Controls.Add(this.previousButton);
   this.Controls.Add(this.doneButton);
   this.Controls.Add(this.startOverLabel);
   this.Controls.Add(this.blueReflection2);
   this.Controls.Add(this.previousLabel);
   this.Controls.Add(this.blueReflection1);
   this.Controls.Add(this.doneLabel);
   this.Controls.Add(this.yellowReflect);
   this.Controls.Add(this.navigationBackground);
   this.MessageTextKey = "FormSelectInputsByGroupChoices.Message";
   this.Name = "FormSelectInputsByGroupChoices2";
   this.ShowInTaskbar = false;
   this.Text = "FormSelectInputsByGroupChoices2";
   this.Controls.SetChildIndex(this.navigationBackground, 0);
   this.Controls.SetChildIndex(this.yellowReflect, 0);
   this.Controls.SetChildIndex(this.doneLabel, 0);
   this.Controls.SetChildIndex(this.blueReflection1, 0);
   this.Controls.SetChildIndex(this.previousLabel, 0);
   this.Controls.SetChildIndex(this.blueReflection2, 0);
   this.Controls.SetChildIndex(this.startOverLabel, 0);
   this.Controls.SetChildIndex(this.doneButton, 0);
   this.Controls.SetChildIndex(this.previousButton, 0);
   this.Controls.SetChildIndex(this.startOverButton, 0);
   this.Controls.SetChildIndex(this.totalSelectedLabel, 0);
   this.Controls.SetChildIndex(this.bigBackground, 0);
   this.Controls.SetChildIndex(this.groupBackground, 0);
   this.Controls.SetChildIndex(this.groupButton1, 0);
   this.Controls.SetChildIndex(this.groupButton2, 0);
   this.Controls.SetChildIndex(this.groupButton3, 0);
   this.Controls.SetChildIndex(this.groupButton4, 0);
   this.Controls.SetChildIndex(this.groupButton5, 0);
   this.Controls.SetChildIndex(this.progressBar, 0);
   this.Controls.SetChildIndex(this.progressLabel, 0);
   this.Controls.SetChildIndex(this.pictureGroup1, 0);
   this.Controls.SetChildIndex(this.pictureGroup2, 0);
   this.Controls.SetChildIndex(this.pictureGroup4, 0);
   this.Controls.SetChildIndex(this.scrollUpBtn, 0);
   this.Controls.SetChildIndex(this.scrollDownBtn, 0);
   this.Controls.SetChildIndex(this.genericTab1, 0);
   this.Controls.SetChildIndex(this.genericTab2, 0);
   this.Controls.SetChildIndex(this.genericTab3, 0);
   this.Controls.SetChildIndex(this.genericTab4, 0);
   this.Controls.SetChildIndex(this.totalSelectedBox, 0);
   this.Controls.SetChildIndex(this.cancelLabel, 0);
   this.Controls.SetChildIndex(this.cancelButton, 0);
   this.Controls.SetChildIndex(this.pictureGroup3, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell24, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell23, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell22, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell21, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell20, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell19, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell18, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell17, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell16, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell15, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell14, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell13, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell12, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell11, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell10, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell9, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell8, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell7, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell6, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell5, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell4, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell3, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell2, 0);
   this.Controls.SetChildIndex(this.tN20ImageCell1, 0);
   this.Controls.SetChildIndex(this.scrollBar, 0);
   this.Controls.SetChildIndex(this._imageLimitLabel, 0);
   this.Controls.SetChildIndex(this._imageLimit, 0);
   this.ResumeLayout(false);

}
		#endregion

        #region IKioskViewTransition and related properties
        /// <summary>
        /// Resets per-visit state. _page = -1 forces the first ShowPage to paint, and _firstTime
        /// re-enables the audio and the first-visit grouping decisions.
        /// </summary>
        public void KioskViewActivated() {
            base.MessageTextKey = "";
            base.MessageText = " ";
            _formActive = true;
            _groupingInProgress = false;
            _firstTime = true;
            _page = -1;
            // initialize the controller
            MyController.EnteringForm(MAX_THUMBS_PER_PAGE, MAX_THUMBS_PER_GROUP, MAX_GROUPS_PER_PAGE, FUTURE_PAGE_CACHE_COUNT, PAST_PAGE_CACHE_COUNT, THUMBNAIL_SIZE);
            _curGrouperIndex = MyController.ActiveGroupIndex;
            _groupers = MyController.AvailableGroupers;

            // clean up controls in the view
            HideControls();
            // get notified about thumbnails as they are retrieved from the controller
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            // Removing the handler first keeps a single subscription when the view is activated
            // more than once; removing a handler that is not subscribed has no effect.
            MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
            // strategy to get the ui to show up and not block, once the ui is showing kicks off the regrouping activity
            BeginInvoke(new MethodInvoker(StartGrouping));
        }

        /// <summary>
        /// Counts selected sources over every displayed group using one shared list, so a source
        /// that appears in several groups is counted once. Returns 0 when there is no controller,
        /// and the image-limit checks add to this count.
        /// </summary>
        private int TotalSourcesSelected {
            get {
                int selectedCount = 0;
                if (_groupArray == null) return 0;
                if (MyController == null) return 0;
                List<ISource2> uniqueSelectedSources = new List<ISource2>();
                foreach (IGroupInfo2 groupInfo in _groupArray) {
                    ArrayList sources = MyController.ImagesInGroup(groupInfo.SourceList);
                    selectedCount += GetNumberSelected(sources, uniqueSelectedSources);
                }
                return selectedCount;
            }
        }

        /// <summary>
        /// Hide all controls on the form
        /// </summary>
        private void HideControls() {
            // progress bar controls
            progressBar.Visible = progressLabel.Visible = false;
            // cancel group operation controls (this is the one that switches the progress bar off)
            cancelButton.Visible = cancelLabel.Visible = false;
            // thumbnail cells
            HideImageCells();
            // picture group background controls    
            HidePictureGroups();    
            // tabbed groupers
            foreach(GroupTab tab in _groupTabs) {
                // The All grouper never gets a tab in ShowControls, so its tab stays hidden from
                // here on.
                tab.Visible = false;
            }
            // non-tabbed groupers
            foreach(ImageButtonEx button in _groupButtons) {
                button.Visible = false;
            }
            // scroll bar and up/down buttons
            scrollBar.Visible = false; scrollUpBtn.Visible = scrollDownBtn.Visible = false;
            // five nav controls
            doneButton.Visible = doneLabel.Visible = yellowReflect.Visible = false;
            previousButton.Visible = previousLabel.Visible = blueReflection1.Visible = false;
            startOverButton.Visible = startOverLabel.Visible = blueReflection2.Visible = false;
            // totalSelected
            totalSelectedBox.Visible = totalSelectedLabel.Visible = false;
            // image limit
            _imageLimit.Visible = false;
            _imageLimitLabel.Visible = false;
        }

        /// <summary>
        /// Hide the picture group controls
        /// </summary>
        private void HidePictureGroups() {
            // Clearing GroupSelected and putting the gray placeholder into every viewer stops
            // thumbnails from an earlier grouping showing through before the next paint.
            foreach(PictureGroup2 group in _pictureGroups) {
                group.Visible = false;
                group.GroupSelected = false;
                ImaViewer[] viewers = group.ImageViewers;
                foreach(ImaViewer viewer in viewers) {
                    viewer.PreRenderedImageSource = GrayBitmap;
                    viewer.Visible = false;
                }
            }
        }

        /// <summary>
        /// Hide the thumbnail controls
        /// </summary>
        private void HideImageCells() {
            // Clearing ImageID and VideoTime makes a reused cell start blank, since ShowPage only
            // writes the cells it fills.
            foreach(IBatchSelectionImageCell3 cell in _imageCells) {
                cell.PleaseWaitVisible = false;
                cell.PictureVisible = false;
                cell.Visible = false;
                cell.ImageID = "";
                cell.VideoTime = "";
            }
        }

        /// <summary>
        /// Show controls needed for initial display of grouping
        /// </summary>
        private void ShowControls() {
            // tabs with names
            int i;
            // Tab i stands for grouper i, up to four tabs. The All grouper is skipped, so its tab
            // keeps the hidden state set by HideControls.
            for(i = 0; i < _groupers.Length && i < _groupTabs.Length; i++) {
                if(_groupers[i].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME) continue;
                // The creative key may be swapped for a phone-specific variant; the identifier
                // always uses the plain key.
                _groupTabs[i].CreativeTabDatabaseKey = PhoneSpecificKeyIfTranslationExists("GroupName." + _groupers[i].Name);
                _groupTabs[i].IdentifierForControl = "GroupName." + _groupers[i].Name;
                // Custom selected and unselected backgrounds are set only when the selected bitmap
                // exists; otherwise the tab keeps its default backgrounds.
                Bitmap bmp = _media.GetBitmap("GroupNameTab." + _groupers[i].Name + "Selected");
                if(bmp != null) {
                    _groupTabs[i].SelectedBackgroundDatabaseKey = "GroupNameTab." + _groupers[i].Name + "Selected";
                    _groupTabs[i].RegularBackgroundDatabaseKey = "GroupNameTab." + _groupers[i].Name + "UnSelected";
                }
                // genericTab_Click parses this Tag back into a grouper index.
                _groupTabs[i].Tag = i.ToString();
                if(i == _curGrouperIndex) {
                    _groupTabs[i].SelectedMode = true;
                }
                else {
                    _groupTabs[i].SelectedMode = false;
                }
                _groupTabs[i].Visible = true;
                _groupButtons[i].Visible = false;
            }
            // non-tab buttons
            if(IPRController.IsGroupByAllAllowed) {
                // The empty loop moves i past the leading visible tabs. For groupers Folder, Date,
                // All it stops at 2, and the All button then takes button slot 2.
                for(i = 0; i < _groupButtons.Length && i < _groupTabs.Length && _groupTabs[i].Visible; i++) {
                    // no code needed here
                }
                // set up all-images group in last empty 3rd row button
                for(int j = 0; j < _groupers.Length && i < _groupButtons.Length; j++) {
                    // Only the first All grouper found is placed, and i is advanced past its
                    // button so the loop below hides the rest.
                    if(_groupers[j].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME) {
                        _groupButtons[i].TextDatabaseKey = "GroupName." + _groupers[j].Name;
                        // The button graphic key is set only if an enabled graphic exists; the
                        // text key is set either way.
                        Bitmap bmp = _media.GetButtonGraphic("GroupName." + _groupers[j].Name, ButtonGraphicType.Enabled);
                        if(bmp != null) {
                            _groupButtons[i].DatabaseKey = "GroupName." + _groupers[j].Name;
                        }
                        _groupButtons[i].Tag = i.ToString();
                        if(i == _curGrouperIndex) {
                            _groupButtons[i].Hilighted = true;
                        }
                        else {
                            _groupButtons[i].Hilighted = false;
                        }
                        _groupButtons[i].Visible = true;
                        i++;
                        break;
                    }
                }
            }
            // turn off any leftover buttons
            for(; i < _groupButtons.Length;i++) {
                _groupButtons[i].Visible = false;
            }
            // turn on or off any controls as required..
            scrollBar.Visible = true; scrollUpBtn.Visible = scrollDownBtn.Visible = true;
            doneButton.Visible = doneLabel.Visible = yellowReflect.Visible = true;
            previousButton.Visible = previousLabel.Visible = blueReflection1.Visible = true;
            startOverButton.Visible = startOverLabel.Visible = blueReflection2.Visible = true;
            totalSelectedBox.Visible = totalSelectedLabel.Visible = true;

            // The limit label and box are shown and enabled only when transfers are limited, but
            // the limit text is written in every case.
            _imageLimitLabel.Visible = IPRController.IsImageTransferLimited;
            _imageLimitLabel.Enabled = IPRController.IsImageTransferLimited;
            _imageLimit.Visible = IPRController.IsImageTransferLimited;
            _imageLimit.Enabled = IPRController.IsImageTransferLimited;

            _imageLimit.Text = IPRController.ImageLimit.ToString();
        }

        /// <summary>
        /// Tries using a key extended with the phone number string for special phone-specific translations.  For example, receive,yourOrder with phone type 3
        /// would translate to receive,yourOrder.3 if it exists otherwise receive,yourOrder.  This allows the translation strings to be used without
        /// the software having to know what every translation is.
        /// The phone number must come in as a "PhoneType" state variable in the Controller.
        /// </summary>
        /// <param name="key">Key to be translated.</param>
        /// <returns>Phone-specific key if found or original key.</returns>
        private string PhoneSpecificKeyIfTranslationExists(string key) {
            // The "Phone" state value is read once per form instance. LookedForPhoneYet stays true
            // across later activations, so a phone value set afterwards is not seen.
            if(!LookedForPhoneYet) {
                if(Controller.State.Contains("Phone"))
                    Phone = (string)Controller.State["Phone"];
                LookedForPhoneYet = true;
            }
            if(Phone != null) {
                // For "GroupName.GroupByDate" with phone "7" this tries "GroupName.GroupByDate.7".
                // A lookup that returns the key itself counts as missing, and then the plain key
                // is kept.
                string phoneKey = key + "." + Phone;
                // if its any other key, just return it
                if(_media.GetTextString(phoneKey) != phoneKey) {
                    key = phoneKey;
                }
            }
            return key;
        }

        private string Phone {
            get;
            set;
        }

        private bool LookedForPhoneYet {
            get;
            set;
        }
        /// <summary>
        /// Forces rerendering of current page.
        /// </summary>
        /// <param name="page">Page to show.</param>
        private void ForceShowPage(int page) {
            // ShowPage returns at once when asked for the page already showing, so clearing _page
            // here forces the current page to repaint after a relayout.
            _page = -1;
            ShowPage(page);
        }

        /// <summary>
        /// Shows or "paints" thumbnails and picture group rows.
        /// </summary>
        /// <param name="page">Page containing thumbnails and picture groups for 
        /// up to 4 picture groups starting with the necessary group on display.</param>
        private void ShowPage(int page) {
            // Nothing is repainted, but the guard has to be cleared here because PageChanged,
            // which normally clears it, is not reached.
            if(_page == page) {
                // fix 2.12.2005
                _pageChangeInProgress = false;
                return;
            }
            // A request past the end is clamped to LastPage, so after groups close, a page number
            // that no longer exists lands on the last page.
            if(page > LastPage) {
                _page = LastPage;
            }
            else {
                _page = page;
            }
            // Scrolling is enabled only when there is more than one page. Because LastPage is
            // 0-based, the bar runs from 0 to LastPage and its value is the page number.
            bool enabled = ((LastPage == 0 ? false : true));
            scrollUpBtn.Enabled = enabled; scrollDownBtn.Enabled = enabled;
            if(enabled) {
                scrollBar.Enabled = true;
                scrollBar.Minimum = 0;
                scrollBar.Maximum = LastPage;
                scrollBar.Value = _page;
            }
            else {
                scrollBar.Enabled = false;
            }

            // step through picture groups and images and paint or "show" them on screen
            int i;
            // Each pass paints one row i, starting from the cursors the caller restored from a
            // PageContext. It stops after four rows or when _groupArray runs out, and any rows
            // left over are hidden below.
            for(i = _startingIndex; i < MAX_GROUPS_PER_PAGE && _currentGroupIndex < _groupArray.Count; i++) {
                switch(_paintingState) {
                    case PaintingState.PAINTING_GROUP: {
                            // paint picture group control
                            // put thumbnail cells to sleep
                            for(int j = MAX_THUMBS_PER_GROUP * i; j < MAX_THUMBS_PER_GROUP * i + MAX_THUMBS_PER_GROUP; j++) {
                                _imageCells[j].Visible = false;
                            }
                            // A header row hides its six cells first, because the row is taken by
                            // the picture group control.
                            PictureGroup2 group = _pictureGroups[i];
                            IGroupInfo2 groupInfo = _groupArray[_currentGroupIndex] as IGroupInfo2;
                            ArrayList sources = MyController.ImagesInGroup(groupInfo.SourceList);
                            // Anything not counted as image, video or audio is shown as the fourth
                            // count. For example, All 10, Image 6, Video 2 and Audio 1 leaves 1.
                            int imageCount = MyController2.NumberOfFileTypesInGroup(sources, "Image");
                            int videoCount = MyController2.NumberOfFileTypesInGroup(sources, "Video");
                            int audioCount = MyController2.NumberOfFileTypesInGroup(sources, "Audio");
                            int allCount = MyController2.NumberOfFileTypesInGroup(sources, "All");
                            int xmlCount = allCount - (imageCount + videoCount + audioCount);
                            group.NumberOfItemsInGroup(imageCount, videoCount, audioCount, xmlCount);
                            List<ISource2> uniqueSelectedSources = new List<ISource2>();
                            // The group shows as selected when every displayed image is selected;
                            // an empty list also counts as selected because 0 == 0. Each count
                            // gets a fresh list because GetNumberSelected skips anything already
                            // in the list it is given.
                            group.GroupSelected = GetNumberSelected(sources, uniqueSelectedSources) == sources.Count;
                            uniqueSelectedSources = new List<ISource2>();
                            group.NumberOfSelectedPicturesInGroup = GetNumberSelected(sources, uniqueSelectedSources);
                            if(group.GroupSelected) {
                                groupInfo.SetTrampAttribute("GroupSelected", true);
                            }
                            else {
                                groupInfo.SetTrampAttribute("GroupSelected", false);
                            }
                            group.SetBackgroundOnly(false, false);
                            group.GroupOpened = MyController.GetGroupOpened(groupInfo);
                            group.GroupLabelText = StripLeadingFolders(groupInfo.Name);
                            // Tag records the group, its row and its position in _groupArray. The
                            // toggle handlers read it back to update counts and to relayout from
                            // this row.
                            group.Tag = new GroupInfoContext(groupInfo, i, _currentGroupIndex);
                            // fill in viewers in group with page content data
                            ImaViewer[] viewers = group.ImageViewers;
                            ImageBox[] videoGlyphs = group.VideoGlyphs;
                            // Each viewer starts gray until ThumbnailReady fills it, and only
                            // viewers with an image behind them are visible. A video glyph needs
                            // both a video source and frame extraction support.
                            for(int viewerIndex = 0; viewerIndex < viewers.Length; viewerIndex++) {
                                viewers[viewerIndex].PreRenderedImageSource = GrayBitmap;
                                // check if there is still more thumbnails left
                                if(viewerIndex < sources.Count) {
                                    viewers[viewerIndex].Visible = true;
                                    ISource2 imageSource = sources[viewerIndex] as ISource2;
                                    if(MyController2.IsVideoSource(imageSource) && MyController2.IsVideoFrameExtractionSupported(imageSource)) {
                                        videoGlyphs[viewerIndex].Visible = true;
                                    }
                                    else {
                                        videoGlyphs[viewerIndex].Visible = false;
                                    }
                                }
                                else {
                                    viewers[viewerIndex].Visible = false;
                                    videoGlyphs[viewerIndex].Visible = false;
                                }
                            }
                            group.Visible = true;
                            // if open, next state is to draw thumbnails
                            if(group.GroupOpened) {
                                // For an opened group the next pass, on the next row, paints its
                                // thumbnails from the first image. A closed group simply moves on
                                // to the next group.
                                _paintingState = PaintingState.PAINTING_THUMBS;
                                _currentThumbIndex = 0;
                            }
                            else {
                                _currentGroupIndex++;
                            }
                            break;
                        }
                    case PaintingState.PAINTING_THUMBS: {
                            // paint image cell controls
                            _pictureGroups[i].SetBackgroundOnly(true, false);
                            // This row shows the opened group's thumbnails in cells instead of
                            // header viewers.
                            IGroupInfo2 groupInfo = _groupArray[_currentGroupIndex] as IGroupInfo2;
                            ArrayList sources2 = MyController.ImagesInGroup(groupInfo.SourceList);
                            int j;
                            // Fills up to six cells of row i, continuing from _currentThumbIndex.
                            // With 13 images the header is followed by rows holding images 1–6,
                            // 7–12 and 13, and those rows may run onto the next page.
                            for(j = MAX_THUMBS_PER_GROUP * i; j < MAX_THUMBS_PER_GROUP * i + MAX_THUMBS_PER_GROUP && _currentThumbIndex < sources2.Count; j++) {
                                // The cell number is the 1-based position inside the group, not
                                // inside the page.
                                int number = _currentThumbIndex + 1;
                                _imageCells[j].ImageID = number.ToString();
                                _imageCells[j].UseAlternateProductText = true;
                                ISource2 img = sources2[_currentThumbIndex] as ISource2;
                                _imageCells[j].AlternateProductText = Path.GetFileNameWithoutExtension((img as ISource).OriginalFileName);
                                (_imageCells[j] as Control).Tag = img;
                                _imageCells[j].PictureVisible = false;
                                // The attribute counts as selected only when its text is "true",
                                // and Quantity 1 shows the cell as selected.
                                object selected = img.GetTrampAttribute("selected");
                                if(selected != null && selected.ToString() == "true") {
                                    _imageCells[j].Quantity = 1;
                                }
                                else {
                                    _imageCells[j].Quantity = 0;
                                }
                                SetVideoMode(img, _imageCells[j]);
                                _imageCells[j].Visible = true;
                                _currentThumbIndex++;
                            }
                            // check and see if this picture group is done thumb painting
                            // and set up for next transition to next picture group
                            if(_currentThumbIndex == sources2.Count) {
                                _paintingState = PaintingState.PAINTING_GROUP;
                                _pictureGroups[i].SetBackgroundOnly(true, true);
                                _currentGroupIndex++;
                                // hide any other thumbnails assigned to this picture group
                                for(; j < MAX_THUMBS_PER_GROUP * i + MAX_THUMBS_PER_GROUP; j++) {
                                    _imageCells[j].Visible = false;
                                }
                            }
                            break;
                        }
                }
            }

            // hide the rest of the picture groups on this page
            for(; i < MAX_GROUPS_PER_PAGE; i++) {
                _pictureGroups[i].Visible = false;
                for(int j = MAX_THUMBS_PER_GROUP * i; j < MAX_THUMBS_PER_GROUP * i + MAX_THUMBS_PER_GROUP; j++) {
                    _imageCells[j].Visible = false;
                }
            }

            // reset to first group on the page for next page change
            _startingIndex = 0;

            // paint "Building" picture to let users know something is still loading
            PleaseWaitNextCell();

            // The audio plays once per activation because _firstTime stays false until
            // KioskViewActivated resets it.
            if(_firstTime) {
                // play audio once
                PlayAudio();
                _firstTime = false;
            }
            // PageChanged must run on the UI thread. A direct call is wrapped so that an exception
            // from the controller is logged and does not break painting.
            if(InvokeRequired) {
                BeginInvoke(new EventHandler(PageChanged), new object[] { this, null });
            }
            else {
                try {
                    PageChanged(this, null);
                }
                catch(Exception e) {
                    _logger.LogErr("Error trying to call PageChanged {0}", e.ToString());
                }
            }
        }

        /// <summary>
        /// Only the first visible cell still waiting for its picture gets the waiting indicator.
        /// DoThumbnailReadyProcessing calls this again after each delivery, so the indicator moves
        /// ahead one cell at a time.
        /// </summary>
        private void PleaseWaitNextCell() {
            foreach(IBatchSelectionImageCell3 cell in _imageCells) {
                if(cell.Visible && !cell.PictureVisible) {
                    cell.PleaseWaitVisible = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the image cell into video mode probably based on some trampstamp extension being present.  This needs to be extendable to other media types.
        /// This may also be a place to set up the actual image or video file depending on how the architecture goes once inputs are made "live" and so
        /// are not persisted in memory.
        /// </summary>
        /// <param name="imageSource">Image source being built for display in thumbnail.</param>
        /// <param name="cell">Thumbnail cell where the image is ready for display.</param>
        private void SetVideoMode(ISource2 imageSource, IBatchSelectionImageCell3 cell) {
            // Nothing changes on the cell unless the controller implements IController2.
            if(Controller is IController2) {
                if(MyController2.IsVideoSource(imageSource)) {
                    UserModeSettings.UserModeSetting videoExtractionModeSetting = new UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    // Frame selection is minimised when the video extraction user mode is hidden
                    // or disabled; the cell stays in video mode either way.
                    if(videoExtractionModeSetting.Hidden || !videoExtractionModeSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED")) {
                        // hide frame selection control for video extraction
                        cell.MinimizedSelection = true;
                    }
                    cell.VideoMode = true;
                    cell.VideoSelectable = true;
                }
                else {
                    cell.VideoMode = false;
                    cell.VideoSelectable = false;
                    cell.VideoTime = "";
                }
            }
        }

        /// <summary>
        /// Despite the local's name, this returns true as soon as any one source has "selected" set
        /// to "true". An empty list gives false, and a source whose attribute read throws is
        /// skipped.
        /// </summary>
        private bool SourceIsSelected(ArrayList sources) {
            bool allSelected = false;
            foreach(ISource2 imageSource in sources) {
                try {
                    if(imageSource.GetTrampAttribute("selected") != null) {
                        string val = imageSource.GetTrampAttribute("selected").ToString();
                        if(val == "true") {
                            allSelected = true;
                            break;
                        }
                    }
                }
                catch { }
            }
            return allSelected;
        }

        /// <summary>
        /// Counts only selected sources not already in the list and adds them to it, so a shared
        /// list removes duplicates across groups. With groups {s1,s2} and {s2,s3} all selected, the
        /// counts are 2 and then 1. A null list only gets a local replacement.
        /// </summary>
        private int GetNumberSelected(ArrayList sources, List<ISource2> uniqueSelectedSources) {
            if(uniqueSelectedSources == null) uniqueSelectedSources = new List<ISource2>();
            int selectedCount = 0;
            foreach(ISource2 imageSource in sources) {
                try {
                    if(imageSource.GetTrampAttribute("selected") != null) {
                        string val = imageSource.GetTrampAttribute("selected").ToString();
                        if(val == "true") {
                            if(!uniqueSelectedSources.Contains(imageSource)){
                                uniqueSelectedSources.Add(imageSource);
                                selectedCount++;
                            }
                        }
                    }
                }
                catch { }
            }
            return selectedCount;
        }

        /// <summary>
        /// Stores the open state as the group's "GroupOpened" attribute; layout reads open state
        /// through the controller's GetGroupOpened.
        /// </summary>
        private void SetGroupOpened(IGroupInfo2 groupInfo, bool val) {
            groupInfo.SetTrampAttribute("GroupOpened", val);
        }

        /// <summary>
        /// Does nothing after the form has been left. Update paints pending invalidations
        /// synchronously before the controller is told the page number, and then the scroll guard
        /// is released.
        /// </summary>
        private void PageChanged(object newPage, EventArgs args) {
            if(!_formActive) return;
            Update();
            MyController.PageChanged(_page);
            _pageChangeInProgress = false;
        }
        #endregion
    
        #region Data sharing with business logic
        /// <summary>
        /// Without a controller in debug mode, a shared DummyController stands in. Otherwise the
        /// "as" cast gives null when the controller is not an IController.
        /// </summary>
        private IController MyController {
            get {
                // try to violate the ability to make it if required.. phyloxenia
                if(Controller == null && base.DebugMode == true) {
                    if(_dummy == null) {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                else {
                    return Controller as IController;
                }
            }
        }

        /// <summary>
        /// The "as" cast gives null when the controller does not implement the video interface.
        /// </summary>
        private IController2 MyController2 {
            get {
                return Controller as IController2;
            }
        }

        /// <summary>
        /// A direct cast, so a non-null controller that lacks this interface throws
        /// InvalidCastException.
        /// </summary>
        protected IIPRController IPRController {
            get {
                return (IIPRController) Controller;
            }
        }

        /// <summary>Interface to the class implementing business logic for this form</summary>
        public interface IController {
            /// <summary>
            /// Asked in InitializeKioskFormView; the controls are built only when it returns
            /// Forward.
            /// </summary>
            ViewChange ShouldShowForm();
            /// <summary>
            /// Receives the form's layout and cache constants on every activation.
            /// </summary>
            void EnteringForm(int maxThumbsPerPage, int maxThumbsPerGroup, int maxGroupsPerPage, int futurePageCacheCount, int pastPageCacheCount, int thumbnailSize);            
            void SelectAllSources();
            void DeselectAllSources();
            void GroupAllPressed(bool redirect);
            void StopCaching();
            void StartCaching(int page);

            /// <summary>
            /// Starts grouping with the given grouper index. The form waits for a GroupEvent of
            /// type Done before it reads the grouper's RootGroup.
            /// </summary>
            void BeginGrouping(int groupIndex);
            void PageChanged(int newPageNumber);
            /// <summary>
            /// insertAtIndex is the absolute thumbnail index just after the clicked header row; see
            /// pictureGroup_OpenGroupToggleClicked.
            /// </summary>
            void OpenGroupClicked(IGroupInfo2 groupInfo, int insertAtIndex);
            /// <summary>
            /// Used as the filter in AddGroupToArray: groups that fail it are not listed, but their
            /// children are still visited.
            /// </summary>
            bool GroupContainsDesiredSources(ArrayList sources);
            bool GetGroupOpened(IGroupInfo2 groupInfo);
            
            bool ShowChoiceDialog { get ;}
            /// <summary>
            /// Turns a group's source list into the list the form displays and counts.
            /// </summary>
            ArrayList ImagesInGroup(ArrayList sources);
            event GroupingEventHandler GroupEvent;
            /// <summary>
            /// Delivers thumbnails by absolute index across pages; DoThumbnailReadyProcessing maps
            /// that index to a row and column.
            /// </summary>
            event ThumbNailReadyHandler ThumbnailReady;
            IGroup[] AvailableGroupers { get; }
            ArrayList ActiveGroupArray { get; set; }
            int ActiveTabIndex { get; set; }
            int ActiveGroupIndex { get; set; }
            /// <summary>
            /// TotalImageSources and ImageThreshold are compared in the first-visit redirect to
            /// group-by-all.
            /// </summary>
            int TotalImageSources { get; }
            int ImageThreshold { get; }	    
        }

        /// <summary>Interface to the class implementing business logic for this form (video handling)</summary>
        public interface IController2 {
            /// <summary>
            /// NumberOfFileTypesInGroup is called with "Image", "Video", "Audio" and "All" when a
            /// header row is painted.
            /// </summary>
            bool IsVideoSource(ISource2 imageSource);
            string VideoTime(ISource2 imageSource);
            int NumberOfFileTypesInGroup(ArrayList sources, string fileType);
            int NumberOfSelectedFileTypesInGroup(ArrayList sources, string fileType);
            bool IsVideoFrameExtractionSupported(ISource2 imageSource);
        }

        /// <summary>Interface to the class implementing business logic for this form.  Restrictions implemented through the IPR service.</summary>
        public interface IIPRController {
            /// <summary>
            /// Gates the All button, the cancel button during grouping, the group-by-all redirects
            /// and whether All is offered in the choice dialog.
            /// </summary>
            bool IsGroupByAllAllowed { get; }
            bool IsImageTransferLimited { get; }
            bool IsGroupByAlbumAllowed { get; }
            int ImageLimit { get; }
            /// <summary>
            /// Called with the count that would result from the user's action, for example the
            /// current total plus 1 for a single thumbnail.
            /// </summary>
            bool NumberSourcesSelectedExceedsImageLimit(int selectedCount);
        }

        /// <summary>Event raised for each group found during grouping operation</summary>
        public delegate void GroupingEventHandler(GroupEventArgs args);

        /// <summary>Event raised when a thumbnail has been retrieved</summary>
        public delegate void ThumbNailReadyHandler(int index, Image img);
        #endregion

        #region Debugger helper
        public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, IController, IController2 {
            private GroupingEventHandler _groupEvent;
            private ThumbNailReadyHandler _thumbnailReady;

            public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator) {
            }
            public ViewChange ShouldShowForm() {
                return ViewChange.Forward;
            }
            public void EnteringForm(int maxThumbsPerPage, int maxThumbsPerGroup, int maxGroupsPerPage, int futurePageCacheCount, int pastPageCacheCount, int thumbnailSize) {
            }
            public void SelectAllSources() {
            }
            public void DeselectAllSources() {
            }
            public void GroupAllPressed(bool redirect) {
            }
            public void StopCaching() {
            }
            public void StartCaching(int page) {
            }
            public void BeginGrouping(int groupIndex) {
            }
            public void PageChanged(int newPageNumber) {
            }
            public void OpenGroupClicked(IGroupInfo2 groupInfo, int insertAtIndex) {
            }
            public bool GroupContainsDesiredSources(ArrayList sources) {
                return true;
            }
            public bool GetGroupOpened(IGroupInfo2 groupInfo) {
                return false;
            }

            public bool ShowChoiceDialog {get {return true;}}

            public ArrayList ImagesInGroup(ArrayList sources){
                return new ArrayList();
            }

            /// <summary>
            /// Lock-free add: read the delegate, build the combined one, and store it only if the
            /// field still holds what was read; otherwise retry with the newer value. Remove uses
            /// the same loop.
            /// </summary>
            public event GroupingEventHandler GroupEvent {
                add {
                    GroupingEventHandler dummy, current = _groupEvent;
                    do {
                        dummy = current;
                        GroupingEventHandler newEvent = (GroupingEventHandler)System.Delegate.Combine(dummy, value);
                        current = System.Threading.Interlocked.CompareExchange<GroupingEventHandler>(
                            ref _groupEvent, newEvent, dummy);
                    } while(current != dummy);
                }
                remove {
                    GroupingEventHandler dummy, current = _groupEvent;
                    do {
                        dummy = current;
                        GroupingEventHandler newEvent = (GroupingEventHandler)System.Delegate.Remove(dummy, value);
                        current = System.Threading.Interlocked.CompareExchange<GroupingEventHandler>(
                            ref _groupEvent, newEvent, dummy);
                    } while(current != dummy);
                }
            }

            /// <summary>
            /// Same compare-and-retry pattern as GroupEvent, applied to the thumbnail delegate.
            /// </summary>
            public event ThumbNailReadyHandler ThumbnailReady {
                add {
                    ThumbNailReadyHandler dummy, current = _thumbnailReady;
                    do {
                        dummy = current;
                        ThumbNailReadyHandler newEvent = (ThumbNailReadyHandler)System.Delegate.Combine(dummy, value);
                        current = System.Threading.Interlocked.CompareExchange<ThumbNailReadyHandler>(
                            ref _thumbnailReady, newEvent, dummy);
                    } while(current != dummy);
                }
                remove {
                    ThumbNailReadyHandler dummy, current = _thumbnailReady;
                    do {
                        dummy = current;
                        ThumbNailReadyHandler newEvent = (ThumbNailReadyHandler)System.Delegate.Remove(dummy, value);
                        current = System.Threading.Interlocked.CompareExchange<ThumbNailReadyHandler>(
                            ref _thumbnailReady, newEvent, dummy);
                    } while(current != dummy);
                }
            }

            public ArrayList ActiveGroupArray {
                get {
                    return null;
                }
                set {
                }
            }

            public int ActiveTabIndex {
                get {
                    return 0;
                }
                set {
                }
            }

            public int ActiveGroupIndex {
                get {
                    return 0;
                }
                set {
                }
            }

            public IGroup[] AvailableGroupers {
                get {
                    return null;
                }
            }

            public int TotalImageSources {
                get {
                    return 100;
                }
            }

            public int ImageThreshold {
                get {
                    return 100;
                }
            }

            public bool IsVideoSource(ISource2 imageSource) {
                return false;
            }

            public string VideoTime(ISource2 imageSource) {
                return "";
            }

            public int NumberOfFileTypesInGroup(ArrayList sources, string fileType) {
                return 0;
            }

            public int NumberOfSelectedFileTypesInGroup(ArrayList sources, string fileType) {
                return 0;
            }

            public bool IsVideoFrameExtractionSupported(ISource2 imageSource) {
                return false;
            }
        }
        #endregion

        #region Protected helper classes
        /// <summary>State data during form creation.</summary>
        internal class PageContext {
            /// <summary>
            /// The cursor values ShowPage needs to start the first row of a page. A page that opens
            /// in the middle of a group's thumbnails holds PAINTING_THUMBS with a thumb index such
            /// as 12.
            /// </summary>
            public PaintingState _initialPagePaintingState;
            public int _startGroupIndex;
            public int _startThumbIndex;

            public PageContext(PaintingState initialPagePaintingState, int startGroupIndex, int startThumbIndex) {
                _initialPagePaintingState = initialPagePaintingState;
                _startGroupIndex = startGroupIndex;
                _startThumbIndex = startThumbIndex;
            }
        }

        /// <summary>Associated picture group control data used for updates/redraws.</summary>
        internal class GroupInfoContext {
            /// <summary>
            /// _pictureGroupControlIndex is the row (0–3) of the header control, and
            /// _currentGroupIndex is the group's position in _groupArray.
            /// </summary>
            public IGroupInfo2 _groupInfo;
            public int _pictureGroupControlIndex;
            public int _currentGroupIndex;

            public GroupInfoContext(IGroupInfo2 groupInfo, int pictureGroupControlIndex, int currentGroupIndex) {
                _groupInfo = groupInfo;
                _pictureGroupControlIndex = pictureGroupControlIndex;
                _currentGroupIndex = currentGroupIndex;
            }
        }
        #endregion

        #region Page navigation
        //Used to prevent selection of thumbnails in the current functionality.
        //All folders must be opened, all images are automatically selected
        public bool ActionVisible {
            get { return false; }
        }
        public string ActionGraphicKey {
            get { return null; }
        }
        public string ActionTextKey {
            get { return null; }
        }

        /// <summary>
        /// Only stops thumbnail and page handling; the ThumbnailReady subscription is removed only
        /// by LeavingForm.
        /// </summary>
        public virtual void KioskViewRemoved() {
            _formActive = false;
        }

        public override bool PreviousVisible {
            get { return false; }
        }

        public override bool StartOverVisible {
            get { return false; }
        }

        /// <summary>
        /// Checks every group under the root, not only the displayed ones, and stops at the first
        /// selected source. With none selected a warning is shown and the form stays.
        /// </summary>
        public override void HandleAction() {
            // get to see if at least one item selected from the leaf
            // nodes - that is it should have
            ArrayList allGroupsArray = CreateAllGroupsArray();
            bool someSelected = false;
            foreach(IGroupInfo groupInfo in allGroupsArray) {
                ArrayList sources = groupInfo.SourceList;
                ArrayList images = MyController.ImagesInGroup(sources);
                if(SourceIsSelected(images)) {
                    someSelected = true;
                    break;
                }
            }
            if(!someSelected) {
                ShowNoGroupsSelectedWarning();
                return;
            }
            LeavingForm();
            base.HandleAction();
        }

        public override void HandlePrevious() {
            base.HandlePrevious();
        }

        /// <summary>
        /// Only button index 1 (Continue) confirms. An auto-dismiss presses index 0, which keeps
        /// the user on the form.
        /// </summary>
        protected override bool VerifyPrevious() {
            bool verify = ShowDiscardChangesWarning();
            if(verify) {
                LeavingForm();
            }
            return verify;
        }

        public override bool HandleStartOver() {
            return base.HandleStartOver();
        }

        /// <summary>
        /// When group-by-all is allowed, a confirmed start over also leaves the form. Otherwise a
        /// cancelled grouping skips the prompt and returns true without calling LeavingForm.
        /// </summary>
        protected override bool VerifyStartOver() {
            // hack to stop warning on going to the main menu
            if(IPRController.IsGroupByAllAllowed) {
                bool verify = base.VerifyStartOver();
                if(verify) {
                    LeavingForm();
                }
                return verify;
            }
            else {
                if(_groupingCancelled) {
                    return true;
                }
                else {
                    return base.VerifyStartOver();
                }
            }
        }

        public override void HandleTimeout() {
            base.HandleTimeout();
        }

        /// <summary>
        /// LeavingForm runs before the base navigation in both timeout paths, so thumbnail updates
        /// stop first.
        /// </summary>
        public override void TimeoutDialogStartOver() {
            LeavingForm();
            base.TimeoutDialogStartOver();
        }

        public override void TimeoutDialogTimedOut() {
            LeavingForm();
            base.TimeoutDialogTimedOut();
        }
        #endregion

        #region Event handlers       
        /// <summary>
        /// All three navigation buttons are ignored while grouping runs.
        /// </summary>
        private void doneButton_Click(object sender, EventArgs e) {
            if(_groupingInProgress) return;
            HandleAction();
        }
        private void previousButton_Click(object sender, EventArgs e) {
            if(_groupingInProgress) return;
            HandlePrevious();
        }
        private void startOverButton_Click(object sender, EventArgs e) {
            if(_groupingInProgress) return;
            HandleStartOver();
        }

        /// <summary>
        /// Tag is parsed as an index into _groupers. The All grouper hands control to the
        /// controller and leaves the form; a different grouper regroups; the current grouper does
        /// nothing.
        /// </summary>
        private void groupButton_Click(object sender, EventArgs e) {
            if(_groupingInProgress) return;
            ImageButtonEx button = sender as ImageButtonEx;
            int groupIndex = int.Parse(button.Tag.ToString());
            if(_groupers[groupIndex].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME) {
                MyController.StopCaching();
                scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;
                LeavingForm();
                MyController.GroupAllPressed(false);
            }
            else if(_curGrouperIndex != groupIndex) {
                MyController.StopCaching();
                scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;

                _groupButtons[_curGrouperIndex].Hilighted = false;
                _curGrouperIndex = groupIndex;
                _groupButtons[_curGrouperIndex].Hilighted = true;

                HidePictureGroups();
                HideImageCells();

                // Switching grouping clears every selection before the new grouping starts.
                MyController.DeselectAllSources();

                StartGrouping();
            }
        }

        /// <summary>
        /// Mirrors groupButton_Click but marks the selection on tabs with SelectedMode.
        /// </summary>
        private void genericTab_Click(object sender, EventArgs e) {
            if(_groupingInProgress) return;
            GroupTab tab = sender as GroupTab;
            int groupIndex = int.Parse(tab.Tag.ToString());
            if(_groupers[groupIndex].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME) {
                MyController.StopCaching();
                scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;
                LeavingForm();
                MyController.GroupAllPressed(false);
            }
            else if(_curGrouperIndex != groupIndex) {
                MyController.StopCaching();
                scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;

                _groupTabs[_curGrouperIndex].SelectedMode = false;
                _curGrouperIndex = groupIndex;
                _groupTabs[_curGrouperIndex].SelectedMode = true;

                HidePictureGroups();
                HideImageCells();

                MyController.DeselectAllSources();

                StartGrouping();
            }
        }

        /// <summary>
        /// Wraps from page 0 to LastPage. The cursors are restored from that page's context before
        /// ShowPage, because ShowPage paints from them. With LastPage 2, page 0 goes to page 2.
        /// </summary>
        private void scrollUpBtn_Click(object sender, EventArgs e) {

            if (_pageChangeInProgress)
                return;

            _pageChangeInProgress = true;

            int newPage;

            if (_page == 0) {
                newPage = LastPage;
            }
            else {
                newPage = _page - 1;
            }

            PageContext pageContext = _pageContextArray[newPage] as PageContext;

            _currentGroupIndex = pageContext._startGroupIndex;
            _paintingState = pageContext._initialPagePaintingState;
            _currentThumbIndex = pageContext._startThumbIndex;

            ShowPage(newPage);
        }

        /// <summary>
        /// Wraps from LastPage back to page 0, restoring that page's paint cursors the same way as
        /// scrollUpBtn_Click.
        /// </summary>
        private void scrollDownBtn_Click(object sender, EventArgs e) {

            if (_pageChangeInProgress)
                return;

            _pageChangeInProgress = true;

            int newPage;

            if (_page == LastPage) {
                newPage = 0;
            }
            else {
                newPage = _page + 1;
            }

            PageContext pageContext = _pageContextArray[newPage] as PageContext;

            _currentGroupIndex = pageContext._startGroupIndex;
            _paintingState = pageContext._initialPagePaintingState;
            _currentThumbIndex = pageContext._startThumbIndex;

            ShowPage(newPage);
        }

        /// <summary>
        /// Reads group.GroupSelected as the state the user asked for. With a limit of 50, 45
        /// already selected and a group of 10, the total of 55 is over the limit, so the toggle is
        /// reverted and a warning shown.
        /// </summary>
        private void pictureGroup_UseGroupToggleClicked(object sender, EventArgs e) {
            PictureGroup2 group = sender as PictureGroup2;
            GroupInfoContext context = group.Tag as GroupInfoContext;
            if(context == null || context._groupInfo == null) {
                if(context == null) {
                    _logger.LogWarn("pictureGroup_UseGroupToggleClicked:  groupInfoContext == null");
                }
                else if(context._groupInfo == null) {
                    _logger.LogWarn("pictureGroup_UseGroupToggleClicked:  groupInfoContext._groupInfo == null");
                }
                return;
            }
            ArrayList sources = context._groupInfo.SourceList;
            if(sources.Count > 0) {
                if (group.GroupSelected && IPRController.NumberSourcesSelectedExceedsImageLimit(TotalSourcesSelected + sources.Count)) {
                    group.GroupSelected = false;
                    string groupLabel = MediaSupport.Instance.GetTextString("PictureGroup.ShowGroup");
                    string message = MediaSupport.Instance.GetTextStringSubst("FormSelectInputsByGroupChoices.ImageLimitExceededWarningGroup",
                                           IPRController.ImageLimit.ToString(), groupLabel);
                    KioskMessageBox box = new KioskMessageBox();
                    box.AutoDismissSeconds = DIALOG_AUTO_DISMISS_TIMEOUT;
                    box.AutoDismissButtonIndex = 0;
                    box.TextColor = Color.White;
                    box.LabelDatabaseKeys = "Common.OK";
                    box.ButtonDatabaseKeys = "Dialog.Button.OK";
                    box.MessageText = message;
                    box.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    box.ShowDialog();
                    box.Dispose();
                    box = null;
                }
                else {
                    // The attribute is written on every entry of SourceList, while the count shown
                    // uses ImagesInGroup.
                    foreach(ISource2 imageSource in sources) {
                        if(group.GroupSelected) {
                            imageSource.SetTrampAttribute("selected", "true");
                        }
                        else {
                            imageSource.SetTrampAttribute("selected", "false");
                        }
                    }
                    if(group.GroupSelected) {
                        group.NumberOfSelectedPicturesInGroup = MyController.ImagesInGroup(sources).Count;
                        context._groupInfo.SetTrampAttribute("GroupSelected", true);
                    }
                    else {
                        group.NumberOfSelectedPicturesInGroup = 0;
                        context._groupInfo.SetTrampAttribute("GroupSelected", false);
                    }
                    // Updates the thumbnail cells below this header and then the total box.
                    UpdateThumbnailSelections(group.GroupSelected, context._pictureGroupControlIndex);
                    // update # of pics selected for all pics in group
                    UpdateTotalPicturesSelected();
                }
            }
        }

        /// <summary>
        /// Responsible for  displaying groups as expanded or collapsed and 
        /// updating multi image button (thumbnails cells) count of groups 
        /// selected as seen here </summary>
        private void pictureGroup_OpenGroupToggleClicked(object sender, EventArgs e) {
            // Caching pauses while the layout changes. Page contexts are rebuilt and the page is
            // repainted from the clicked row; rows above it keep their content.
            MyController.StopCaching();
            // relayout of the form
            PictureGroup2 pictureGroup = sender as PictureGroup2;
            GroupInfoContext context = pictureGroup.Tag as GroupInfoContext;
            
            // Update open/close of the group into the Card File
            SetGroupOpened(context._groupInfo, pictureGroup.GroupOpened);

            // set controller/form state variables for relayout
            _startingIndex = context._pictureGroupControlIndex;
            _currentGroupIndex = context._currentGroupIndex;
            _paintingState = PaintingState.PAINTING_GROUP;
            // takes 6 thumbnail spaces in the other group rows up and 
            // frees offset when collapsed... wanted to start threads for thumb caching at new index
            int insertAtIndex = ((_startingIndex + 1) * MAX_THUMBS_PER_GROUP) + (_page * MAX_THUMBS_PER_PAGE); 
            // For the header in row 1 on page 2 this is (1 + 1) × 6 + 2 × 24 = 60, the first cell
            // after the header.
            MyController.OpenGroupClicked(context._groupInfo, insertAtIndex);
            
            // rerender the form
            CreatePageContextArray();
            ForceShowPage(_page);

            // fire up more caching threads
            MyController.StartCaching(_page);
            
            // handle move down on open group - ignore up
            if (context._pictureGroupControlIndex == 3 && pictureGroup.GroupOpened) {
                // Opening the header in the last row puts its thumbnails on the next page, so the
                // view moves there; collapsing it does not move the view.
                scrollDownBtn_Click(null, null);
            }
        }

        /// <summary> Responsible for  displaying thumbnails in a dialog for a single group </summary>
        private void pictureGroup_ViewGroupButtonClicked(object sender, EventArgs e) {
            // Caching pauses while the modal preview is open and restarts for the same page
            // afterwards.
            MyController.StopCaching();
            // relayout of the form
            PictureGroup2 pictureGroup = sender as PictureGroup2;
            GroupInfoContext context = pictureGroup.Tag as GroupInfoContext;
            ArrayList sources = MyController.ImagesInGroup(context._groupInfo.SourceList);
            ThumbnailPreviewDialog dialog = new ThumbnailPreviewDialog(sources);
            dialog.ShowDialog();
            // give image viewers in PictureGroup2 back to user
            dialog.Dispose();
            // fire up caching
            MyController.StartCaching(_page);
        }

        /// <summary> Handles changes to scrollBar position by either changing the current group
        /// to top of folders for date and folders or to group with current image for projects 
        /// and event.  This is required as we do the grouping only once - preferring to do 
        /// our own scrolling with artificial pagination.</summary>
        private void scrollBar_ValueModified(object sender, EventArgs e) {

            // The bar's value is the page number because ShowPage sets its range to 0–LastPage.
            if (_pageChangeInProgress)
                return;

            _pageChangeInProgress = true;

            PageContext pageContext = _pageContextArray[scrollBar.Value] as PageContext;

            _currentGroupIndex = pageContext._startGroupIndex;
            _paintingState = pageContext._initialPagePaintingState;
            _currentThumbIndex = pageContext._startThumbIndex;
            
            ShowPage(scrollBar.Value);
        }

        /// <summary>
        /// Passes 1-based page numbers to the cached format: value 0 with maximum 4 gives "1" and
        /// "5".
        /// </summary>
        private string scrollBar_PositionTextNeeded(object sender, int position) {
            int pageDisplay = scrollBar.Value + 1;
            int totalPages = scrollBar.Maximum + 1;
            if(_positionText == null) {
                _positionText = MediaSupport.Instance.GetTextString("PhotoBook.PageNofX");
            }
            return String.Format(_positionText, pageDisplay.ToString(), totalPages.ToString());
        }

        /// <summary>
        /// Deselecting is never blocked; selecting first checks the total plus one against the
        /// limit. The attribute is read "as string", so a non-string value counts as not selected.
        /// </summary>
        private void tN20ImageCell1_ImageCellTouched(object sender, EventArgs e) {
            IBatchSelectionImageCell3 imageCell = sender as IBatchSelectionImageCell3;
            Control ctrl = sender as Control;
            ISource2 imageSource = ctrl.Tag as ISource2;
            string selected = imageSource.GetTrampAttribute("selected") as string;
            if(selected != null && selected == "true") {
                imageCell.Quantity = 0;
                imageSource.SetTrampAttribute("selected", "false");
            }
            else {
                if(IPRController.NumberSourcesSelectedExceedsImageLimit(TotalSourcesSelected + 1)) {
                    string message = MediaSupport.Instance.GetTextStringSubst("FormSelectInputsByGroupChoices.ImageLimitExceededWarning",
                                           IPRController.ImageLimit.ToString());
                    KioskMessageBox box = new KioskMessageBox();
                    box.TextColor = Color.White;
                    box.LabelDatabaseKeys = "Common.OK";
                    box.ButtonDatabaseKeys = "Dialog.Button.OK";
                    box.MessageText = message;
                    box.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    box.ShowDialog();
                    box.Dispose();
                    box = null;
                }
                else {
                    imageCell.Quantity = 1;
                    imageSource.SetTrampAttribute("selected", "true");
                }
            }
            // Both refreshes run even when the limit warning kept the state unchanged.
            UpdatePictureGroupSelectedCount(imageCell.CellIndex);
            UpdateTotalPicturesSelected();
        }

        /// <summary>
        /// Only acts during grouping. _groupingCancelled is set only when a Cancel event reaches
        /// MyController_GroupEvent.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e) {
            if(_groupingInProgress) {
                if(_groupers != null && _groupers[_curGrouperIndex] != null) {
                    _groupers[_curGrouperIndex].CancelGrouping();
                }
            }
        }
        #endregion

        #region Grouping operation methods
        public override bool QueueManagerButtonVisible {
            get {
                return false;
            }
        }
        
        public override bool QueueManagerButtonVisibleWhenIdle {
            get {
                return false;
            }
        }
        
        /// <summary> Handle calling of grouping method and then switch to f 
        /// finished processing for also allowing cancel</summary>
        protected virtual void StartGrouping() {
            // reset detail text
            totalSelectedBox.Text = "0";
            // already grouped once
            if(_groupers[_curGrouperIndex].RootGroup == null) {
                // A grouper with no RootGroup has to run. The handler is subscribed just before
                // BeginGrouping, and ProcessGroupComplete removes it.
                _groupingInProgress = true;
                _groupingCancelled = false;
                // initialize and switch on progress bar
                progressBar.Value = 0;
                GuiUtils.SetProgressBarColors(progressBar, MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                    MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
                progressBar.Visible = progressLabel.Visible = true;
                // switch on cancel group operation button
                cancelButton.Visible = cancelLabel.Visible = IPRController.IsGroupByAllAllowed;

                // Set up a grouping event listener for progress bar update
                MyController.GroupEvent += new GroupingEventHandler(MyController_GroupEvent); 
                // Do the grouping operation
                MyController.BeginGrouping(_curGrouperIndex);
            }
            else {
                // Reuse path: the controller is told the grouper index and completion runs
                // synchronously without a progress bar.
                MyController.ActiveGroupIndex = _curGrouperIndex;
                ProcessGroupComplete();
            }
        }

        /// <summary>Event that MyController raises when groupit() completes for each group found</summary>
        protected virtual void MyController_GroupEvent(GroupEventArgs args) {
            // Grouping events can arrive from another thread, so they are re-posted to the UI
            // thread before any control is touched.
            try {
                if(InvokeRequired) {
                    GroupingEventHandler method = new GroupingEventHandler(MyController_GroupEvent);
                    BeginInvoke(method, new object[] { args });
                }
                else {
                    // handle event appropriately ... up progress bar value per end of folder
                    if(args._groupEventType == GroupEventArgs.GroupEventType.Start) {
                        _logger.LogInfo("Group - Start event");
                    }
                    else if(args._groupEventType == GroupEventArgs.GroupEventType.Error) {
                        _logger.LogErr("Group - Error event = " + args._error);
                    }
                    else if(args._groupEventType == GroupEventArgs.GroupEventType.Progress) {
                        // ProgressBar throws ArgumentOutOfRangeException for a value outside
                        // 0–100; the catch below logs it.
                        progressBar.Value = args._progress;
                        _logger.LogDebug("Group - Progress event = " + args._progress.ToString());
                    }
                    else if(args._groupEventType == GroupEventArgs.GroupEventType.Cancel) {
                        _logger.LogInfo("Group - Cancel event");
                        _groupingCancelled = true;
                    }
                    else if(args._groupEventType == GroupEventArgs.GroupEventType.Done) {
                        // after last group found is parsed, processes newly created or sorted groups
                        ProcessGroupComplete();
                    }
                    else {
                        _logger.LogWarn("MyController_GroupEvent args parameter was not of type GroupEventArgs.");
                    }
                }
            }
            catch(Exception ex) {
                _logger.LogErr("MyController_GroupEvent caught an exception : " + ex.ToString());
            }
        }

        /// <summary> Handles showing response to grouping completion
        /// including : 
        /// 1. cleanup of UI elements 
        /// 2. handling choice dialog for group by all based on user
        ///    or artist modes
        /// 3. placing choices in button array 
        /// 4. initial rendering of picture group controls and thumbnails </summary>
        protected void ProcessGroupComplete() {
            // hide group operations controls
            progressBar.Value = 100;
            // clean up grouping event listner
            MyController.GroupEvent -= new GroupingEventHandler(MyController_GroupEvent);
            // reset grouping in progress flag
            _groupingInProgress = false;
            // hide unused controls
            progressBar.Visible = progressLabel.Visible = false;
            // switch off cancel group operation button
            cancelButton.Visible = cancelLabel.Visible = false;
            // grouping is finished
            _logger.LogInfo("Group - Done event");
            // initial folder opened is root of returned tree
            _currentGroup = _rootGroup = _groupers[_curGrouperIndex].RootGroup;
            // there is no root group 
            if(_rootGroup == null) {
                // With no tree, the form either hands over to group-by-all or starts over,
                // depending on whether group-by-all is allowed.
                if(IPRController.IsGroupByAllAllowed) {
                    scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;
                    LeavingForm();
                    MyController.GroupAllPressed(true);
                    return;
                }
                else {
                    HandleStartOver();
                    return;
                }
            }
            ////////////////////////////
            // Produce choices dialog //
            ////////////////////////////
            // Task 23223
            // If the folder level count is only 2 folders deep we need to redirect the workflow to group by all functionality only if the grouping by Folder option
            // is invoked from the splash screen. The second time when the user presses top level ALL tab, user should see grouping options dialog box.
            // Task 42156 : group by album is considered same as folders as far as picking up if there are 2 folders or not. 
            if(_firstTime) {
                // First visit with the threshold at 2: a single listed folder group, fewer images
                // than the controller's threshold and group-by-all allowed together send the user
                // straight to group-by-all.
                if(_groupers[_curGrouperIndex].Name == GROUP_BY_FOLDER_NAME || _groupers[_curGrouperIndex].Name == GROUP_BY_ALBUM) {
                    int folderLevelCount = CreateAllGroupsArray().Count;
                    if(folderLevelCount < _groupByFolderThreshold && MyController.TotalImageSources < MyController.ImageThreshold && IPRController.IsGroupByAllAllowed) {
                        scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;
                        LeavingForm();
                        MyController.GroupAllPressed(true);
                        return;
                    }
                }
            }
            // Shown at most once per visit, because _firstTime is cleared by the first ShowPage,
            // and only for folder or album grouping.
            if(MyController.ShowChoiceDialog && _firstTime) {
                // since display "1 folder only" redirect when folders are 2 or less
                if(_groupers[_curGrouperIndex].Name == GROUP_BY_FOLDER_NAME || _groupers[_curGrouperIndex].Name == GROUP_BY_ALBUM) {
                    ArrayList choices = new ArrayList();
                    int folderLevelCount = CreateAllGroupsArray().Count;
                    // Show the choice dialog to user for all other cases.. albums and artist views and scan modes
                    for(int groupIndex = 0; groupIndex < _groupers.Length; groupIndex++) {
                        // Task 16925 - finish broken fix
                        if(IPRController.IsGroupByAllAllowed || _groupers[groupIndex].Name != Velneto.RetailPlatform.Input.GroupSortAlgBase.ALL_GROUPER_ALG_NAME) {
                            // Folder is offered only with at least threshold groups; Date is
                            // always offered; All is offered when the outer check allows it; Album
                            // is offered when allowed.
                            if((_groupers[groupIndex].Name == GROUP_BY_FOLDER_NAME && folderLevelCount >= _groupByFolderThreshold) || _groupers[groupIndex].Name == GROUP_BY_DATE_NAME ||
                                // Always show All tab for albums search path - big nono if they select images from albums and the others don't have any folder extensions
                                _groupers[groupIndex].Name == Velneto.RetailPlatform.Input.GroupSortAlgBase.ALL_GROUPER_ALG_NAME || (_groupers[groupIndex].Name == GROUP_BY_ALBUM && IPRController.IsGroupByAlbumAllowed)) {
                                choices.Add(_groupers[groupIndex].Name);
                            }
                        }
                    }

                    // create a kioskmessagebox and populate it
                    StringBuilder buttonKeys = new StringBuilder();
                    StringBuilder labelKeys = new StringBuilder();
                    // Keys are joined with commas in choice order, so ButtonPressed indexes
                    // choices directly.
                    for(int i = 0; i < choices.Count; i++) {
                        if(i > 0) {
                            buttonKeys.Append(",");
                            labelKeys.Append(",");
                        }
                        buttonKeys.Append("ViewByButton." + choices[i].ToString());
                        labelKeys.Append("GroupName." + choices[i].ToString());
                    }
                    KioskMessageBox choicesDlg = new KioskMessageBox();
                    choicesDlg.ButtonDatabaseKeys = buttonKeys.ToString(); // box goes down not across
                    choicesDlg.LabelDatabaseKeys = labelKeys.ToString(); // format appropriately
                    // The message changes only when Folder is the first choice.
                    if(choices[0].ToString() == GROUP_BY_FOLDER_NAME) {
                        choicesDlg.MessageDatabaseKey = "ViewByDialogMessageFolders"; // change the message if folders is the mode
                    }
                    else {
                        choicesDlg.MessageDatabaseKey = "ViewByDialogMessage";
                    }
                    choicesDlg.Owner = this;
                    choicesDlg.AutoDismissSeconds = DIALOG_AUTO_DISMISS_TIMEOUT;
                    choicesDlg.AutoDismissButtonIndex = 0;
                    choicesDlg.ShowDialog();
                    // Logic here for choice selection based on index into choices array of choice names
                    // Patch for defect 21977 : case of grouping by folder 2 layers deep when no images found in first level
                    // split the grouping choices dialog box patch for album and folder is reverted as we always show date tab only when GROUP_BY_FOLDER_NAME or GROUP_BY_ALBUM is being shown on top.
                    if(choices[choicesDlg.ButtonPressed].ToString() == GROUP_BY_DATE_NAME) {
                        // Choosing Date switches grouper and regroups through BeginInvoke. Because
                        // Date is neither folder nor album, the dialog is not shown again on that
                        // pass.
                        choicesDlg.Dispose();
                        // Activate GroupByDate
                        for(int groupIndex = 0; groupIndex < _groupers.Length; groupIndex++) {
                            if(_groupers[groupIndex].Name == GROUP_BY_DATE_NAME) {
                                scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;
                                // Deselect current grouper button
                                _groupButtons[_curGrouperIndex].Hilighted = false;
                                // Set index to this new grouper at index groupIndex
                                _curGrouperIndex = groupIndex;
                                // Selected by date grouper
                                _groupButtons[_curGrouperIndex].Hilighted = true;
                                // Restart the starting thread
                                BeginInvoke(new MethodInvoker(StartGrouping));
                                return;
                            }
                        }
                    }
                    else if(choices[choicesDlg.ButtonPressed].ToString() == Velneto.RetailPlatform.Input.GroupSortAlgBase.ALL_GROUPER_ALG_NAME) {
                        // Choosing All leaves the form and hands over to the controller. Any other
                        // choice keeps the current grouping and falls through to display it.
                        choicesDlg.Dispose();
                        // Activate GroupAll
                        scrollBar.Enabled = scrollDownBtn.Enabled = scrollUpBtn.Enabled = false;
                        LeavingForm();
                        MyController.GroupAllPressed(true);
                        return;
                    }
                }
            }
            // From here on the grouping is displayed.
            MessageTextKey = "FormSelectInputsByGroupChoices.Message";
            // Enable the controls
            ShowControls();
            ////////////////////////////////////////////////////////
            // Create the array of groups that will be displayed  //
            // This uses the group that user has choosen as the head of the list.
            // Since the group can be opened, the entire list of info must continue to
            // be cached by the controller
            ////////////////////////////////////////////////////////
            CreateGroupArray();
            // Cache the data in the controller */
            MyController.ActiveGroupArray = _groupArray;
            // Page 0 starts at the first group's header; the cursors have to be set before
            // ForceShowPage paints.
            PageContext context = _pageContextArray[0] as PageContext;
            _currentGroupIndex = context._startGroupIndex;
            _paintingState = context._initialPagePaintingState;
            _currentThumbIndex = context._startThumbIndex;
 
            UpdateTotalPicturesSelected();
            // Display rendering phase of controls until state is somehow flipped in pageContextArray to begin gui controls creation
            ForceShowPage(0);
        }

        /// <summary>
        /// Uses the same shared de-duplicating list as TotalSourcesSelected and writes the result
        /// to the total box.
        /// </summary>
        protected void UpdateTotalPicturesSelected() {
            int selectedCount = 0;
            List<ISource2> uniqueSelectedSources = new List<ISource2>();
            for(int i = 0; i < _groupArray.Count; i++) {
                IGroupInfo2 groupInfo = _groupArray[i] as IGroupInfo2;
                ArrayList sources = MyController.ImagesInGroup(groupInfo.SourceList);
                selectedCount += GetNumberSelected(sources, uniqueSelectedSources);
            }
            totalSelectedBox.Text = selectedCount.ToString();
        }

        /// <summary>
        /// Page contexts depend on _groupArray, so they are rebuilt straight after flattening.
        /// </summary>
        protected void CreateGroupArray() {
            _groupArray.Clear();
            AddGroupToArray(_currentGroup, _groupArray);
            CreatePageContextArray();
        }

        /// <summary>
        /// Builds a separate list from the root, so it does not disturb the displayed _groupArray.
        /// </summary>
        protected ArrayList CreateAllGroupsArray() {
            ArrayList arrayList = new ArrayList();
            AddGroupToArray(_rootGroup, arrayList);
            return arrayList;
        }

        /// <summary>
        /// Pre-order walk: a parent is listed before its children. A group with no sources or
        /// failing the controller filter is left out, but its subgroups are still visited.
        /// </summary>
        protected void AddGroupToArray(IGroupInfo groupInfo, ArrayList groupArray) {
            if(groupInfo.NumberOfSources > 0 &&  MyController.GroupContainsDesiredSources(groupInfo.SourceList)) {
                groupArray.Add(groupInfo);
            }
            ArrayList children = groupInfo.SubGroups; 
            foreach(IGroupInfo childInfo in children) {
                AddGroupToArray(childInfo, groupArray);
            }
        }

        /// <summary>
        /// Runs ShowPage's row state machine without painting and records the cursors at the start
        /// of each page. Groups G0 closed, G1 opened with 13 images, G2 and G3 closed give page 0
        /// rows G0, G1, 1–6, 7–12, and page 1 starts as (PAINTING_THUMBS, 1, 12).
        /// </summary>
        protected void CreatePageContextArray() {

            if(_pageContextArray != null)
                _pageContextArray.Clear();

            _pageContextArray = new ArrayList(LastPage + 1);

            int nextGroupIndex = 0;
            int nextThumbIndex = 0;

            PaintingState paintingState = PaintingState.PAINTING_GROUP;


            for(int i = 0; i < LastPage + 1; i++) {

                _pageContextArray.Insert(i, new PageContext(paintingState, nextGroupIndex, nextThumbIndex));

                // Each pass stands for one row, as in ShowPage, and stops at four rows or when the
                // groups run out.
                for(int j = 0; j < MAX_GROUPS_PER_PAGE && nextGroupIndex < _groupArray.Count; j++) {

                    IGroupInfo2 groupInfo;
                    ArrayList sources;
                    switch(paintingState) {
                        case PaintingState.PAINTING_GROUP: {
                                groupInfo = _groupArray[nextGroupIndex] as IGroupInfo2;
                                if(MyController.GetGroupOpened(groupInfo)) {
                                    paintingState = PaintingState.PAINTING_THUMBS;
                                    nextThumbIndex = 0;
                                }
                                else {
                                    nextGroupIndex++;
                                }
                                break;
                            }
                        case PaintingState.PAINTING_THUMBS: {
                                groupInfo = _groupArray[nextGroupIndex] as IGroupInfo2;
                                sources = MyController.ImagesInGroup(groupInfo.SourceList);
                                // One thumbnail row uses six images; once the index reaches the
                                // image count, the next row is the next group's header.
                                nextThumbIndex += MAX_THUMBS_PER_GROUP;
                                if(nextThumbIndex >= sources.Count) {
                                    paintingState = PaintingState.PAINTING_GROUP;
                                    nextGroupIndex++;
                                }
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>Event that MyController raises when a thumbnail has been retrieved</summary>
        private void MyController_ThumbnailReady(int index, Image img) {
            // Ignored once the form has been left; otherwise the call is moved onto the UI thread.
            if(!_formActive) return;
            if(InvokeRequired) {
                BeginInvoke(new ThumbNailReadyHandler(DoThumbnailReadyProcessing), new object[] { index, img });
            }
            else {
                DoThumbnailReadyProcessing(index, img);
            }
        }

        /// <summary>Puts a retrieved thumbnail into the picture group viewer or thumbnail cell showing it</summary>
        private void DoThumbnailReadyProcessing(int index, Image img) {
            if(!_formActive) return;
            // Index 31 on page 1 gives cell 7, row 31 / 6 % 4 = 1 and viewer 31 % 6 = 1. Indexes
            // that fall outside the current page are dropped.
            int cellIndex = index - _page * MAX_THUMBS_PER_PAGE;
            if(cellIndex < 0 || cellIndex >= MAX_THUMBS_PER_PAGE) return;
            int groupIndex = index / MAX_THUMBS_PER_GROUP % _pictureGroups.Length;
            int viewerIndex = index % MAX_THUMBS_PER_GROUP;
            PictureGroup2 group = _pictureGroups[groupIndex];
            try {
                // In a header row the image goes into the matching viewer; in a thumbnail row it
                // goes into the cell and clears the waiting indicator.
                if(!group.IsBackgroundOnly) {
                    ImaViewer viewer = group.ImageViewers[viewerIndex];
                    if(!viewer.Visible) return;
                    viewer.PreRenderedImageSource = img;
                }
                else {
                    if(!group.Visible) {
                        group.Visible = true;
                    }
                    if(_imageCells[cellIndex].Visible) {
                        _imageCells[cellIndex].PleaseWaitVisible = false;
                        _imageCells[cellIndex].Picture = img;
                        _imageCells[cellIndex].PictureVisible = true;
                    }
                }
            }
            catch(Exception ex) {
                _logger.LogWarn("Problem trying to assign image to viewer or image cell.  Image may have been disposed due to picture group being collapsed and images being removed from cache.\n" + ex.ToString());
            }
            // The waiting indicator moves on only when the following cell is visible.
            int nextCellIndex = cellIndex + 1;
            if(nextCellIndex < _imageCells.Length && _imageCells[nextCellIndex].Visible) {
                PleaseWaitNextCell();
            }
        }

        /// <summary>Stops thumbnail updates and releases the images shown in the picture groups</summary>
        protected void LeavingForm() {
            // Clearing _formActive makes both thumbnail handlers return early. The viewers go back
            // to the gray placeholder so they stop showing delivered images.
            _formActive = false;
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            foreach(PictureGroup2 group in _pictureGroups) {
                ImaViewer[] viewers = group.ImageViewers;
                foreach(ImaViewer viewer in viewers) {
                    viewer.PreRenderedImageSource = GrayBitmap;
                }
            }
        }

        protected void UpdateThumbnailSelections(bool selected, int pictureGroupControlIndex) {
            // Thumbnails of a header in row 3 are on the next page, so nothing is updated.
            // Otherwise the walk runs from the next row through consecutive visible cells; every
            // header row hides its cells, so the walk stops at the next group.
            if(pictureGroupControlIndex + 1 == MAX_GROUPS_PER_PAGE) {
                return;
            }
            for(int i = (pictureGroupControlIndex + 1) * MAX_THUMBS_PER_GROUP; 
                    i < _imageCells.Length && ((_imageCells[i] as Control).Visible == true); i++) {
                if(selected) {
                    _imageCells[i].Quantity = 1;
                }
                else {
                    _imageCells[i].Quantity = 0;
                }
            }
        }

        /// <summary>
        /// A cell in row 0 has no header above it on this page. Cell 14 is in row 2, so rows 1 and
        /// then 0 are searched for the nearest visible header, and its selected count is
        /// recomputed.
        /// </summary>
        protected void UpdatePictureGroupSelectedCount(int cellIndex) {
            // don't need to update if in first row
            if(cellIndex >= 0 && cellIndex < MAX_THUMBS_PER_GROUP) { 
                return;
            }
            // search for previous visible row
            // must be on a row thereby 
            for(int i = (cellIndex / MAX_THUMBS_PER_GROUP) - 1; i >= 0; i--) {
                if((_pictureGroups[i] as Control).Visible == true && _pictureGroups[i].IsBackgroundOnly == false) {
                    GroupInfoContext context = (_pictureGroups[i] as Control).Tag as GroupInfoContext;
                    ArrayList sources = context._groupInfo.SourceList;
                    List<ISource2> uniqueSelectedSources = new List<ISource2>(); 
                    _pictureGroups[i].NumberOfSelectedPicturesInGroup = GetNumberSelected(sources, uniqueSelectedSources);
                    return;
                }
            }
        }

        /// <summary>
        /// "C:\Photos\Trip" gives "Trip", "D:" gives "", "D:Trip" gives "Trip". A backslash at
        /// position 0 is not stripped, and null or one-character input is returned unchanged.
        /// </summary>
        private string StripLeadingFolders(string path) {

            if(path == null || path.Length < 2)
                return path;

            int slash;
            slash = path.LastIndexOf("\\");
            if(slash > 0)
                return path.Substring(slash + 1);

            if(DRIVE_LETTERS.IndexOf(path[0]) >= 0 && path[1] == ':') {
                if(path.Length == 2)
                    return ("");
                else
                    return path.Substring(2);
            }

            return path;
        }

        /// <summary>
        /// True only for button index 1 (Continue); an auto-dismiss presses index 0 and gives
        /// false.
        /// </summary>
        protected bool ShowDiscardChangesWarning() {
            KioskMessageBox box = new KioskMessageBox();            
            box.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            box.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            box.AutoDismissButtonIndex = 0;
            box.AutoDismissSeconds = DIALOG_AUTO_DISMISS_TIMEOUT;
            box.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            box.BackgroundDatabaseKey = "Dialog.Background.Alert";
            box.Owner = this;
            box.ShowDialog();
            bool verify = box.ButtonPressed == 1;
            box.Dispose();
            return verify;
        }

        /// <summary>
        /// Informational and modal; it closes itself after DIALOG_AUTO_DISMISS_TIMEOUT seconds.
        /// </summary>
        private void ShowNoGroupsSelectedWarning() {
            KioskMessageBox box = new KioskMessageBox();
            box.ButtonDatabaseKeys = "Dialog.Button.OK";
            box.LabelDatabaseKeys = "Common.OK";
            box.AutoDismissButtonIndex = 0;
            box.AutoDismissSeconds = DIALOG_AUTO_DISMISS_TIMEOUT;
            box.MessageDatabaseKey = "FormSelectInputsByGroupChoices.MustSelectGroup";
            box.BackgroundDatabaseKey = "Dialog.Background.Info";
            box.Owner = this;
            box.ShowDialog();
            box.Dispose();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Counts rows: one per group, plus ceil(n / 6) for each opened group with n images (13
        /// gives 2 + 1 = 3, 12 gives 2 + 1 − 1 = 2). Five groups with one opened of 13 give 8 rows,
        /// 2 pages, LastPage 1. An empty list gives −1.
        /// </summary>
        private int LastPage {
            get {
                int numberOfImages = _groupArray.Count;
                foreach(IGroupInfo2 group in _groupArray) {
                    if(MyController.GetGroupOpened(group)) {
                        int nextNumberOfImages = MyController.ImagesInGroup(group.SourceList).Count;
                        numberOfImages += nextNumberOfImages / MAX_THUMBS_PER_GROUP + 1;
                        if(nextNumberOfImages % MAX_THUMBS_PER_GROUP == 0) {
                            numberOfImages--;
                        }
                    }
                }
                int numberOfPages = numberOfImages / _pictureGroups.Length;
                if(numberOfImages > numberOfPages * _pictureGroups.Length) {
                    numberOfPages++;
                }
                return numberOfPages - 1;
            }
        }
        #endregion

        #region KioskFormBase overrides
        /// <summary>
        /// Controls and settings are built only when the controller returns Forward; any other
        /// result is passed back unchanged.
        /// </summary>
        public override ViewChange InitializeKioskFormView() {
            ViewChange formVisible = MyController.ShouldShowForm();
            if(formVisible == ViewChange.Forward) {
                InitializeComponent();
                this.scrollBar.Text = "scrollBar";

                _logger = new LoggingHelper("FormSelectInputsByGroupChoices2");
                _media = MediaSupport.Instance;

                // get value for tabbed groupers
                string temp = mViewSettings.Navigator.GetAttribute("TabbedGroupers", "");
                if(temp != null && temp.Length > 0) {
                    // The split keeps at most five parts.
                    _tabbedGroupers = temp.Split(new char[] { ',' }, 5);
                }
                temp = mViewSettings.Navigator.GetAttribute("GroupByFolderThreshold", "");
                if(temp != null && temp.Length > 0) {
                    // int.Parse and bool.Parse throw FormatException on a malformed attribute
                    // value.
                    _groupByFolderThreshold = int.Parse(temp);
                }
                temp = mViewSettings.Navigator.GetAttribute("PreventThumbnailSelection", "");
                if(temp != null && temp.Length > 0) {
                    _preventThumbnailSelection = bool.Parse(temp);
                }
                // load up control arrays 
                _groupTabs = new GroupTab[] { genericTab1, genericTab2, genericTab3, genericTab4 };
                // The array order sets the row and column mapping used by every paint and
                // thumbnail method.
                _pictureGroups = new PictureGroup2[] { pictureGroup1, pictureGroup2, pictureGroup3, pictureGroup4 };
                _groupButtons = new ImageButtonEx[] { groupButton1, groupButton2, groupButton3, groupButton4, groupButton5 };
                _imageCells = new IBatchSelectionImageCell3[] { tN20ImageCell1, tN20ImageCell2, tN20ImageCell3, tN20ImageCell4,
                                                                tN20ImageCell5, tN20ImageCell6, tN20ImageCell7, tN20ImageCell8,
                                                                tN20ImageCell9, tN20ImageCell10, tN20ImageCell11, tN20ImageCell12,
                                                                tN20ImageCell13, tN20ImageCell14, tN20ImageCell15, tN20ImageCell16,
                                                                tN20ImageCell17, tN20ImageCell18, tN20ImageCell19, tN20ImageCell20,
                                                                tN20ImageCell21, tN20ImageCell22, tN20ImageCell23, tN20ImageCell24 };
                // Every cell takes a single-selection quantity, the group background key and its
                // own position as CellIndex, which UpdatePictureGroupSelectedCount relies on.
                for(int i = 0; i < _imageCells.Length; i++) {
                    ((TN20TransparentImageCell)_imageCells[i]).RegularBackgroundDatabaseKey = "FormSelectInputsByGroup.TN20Background";
                    _imageCells[i].MaximumQuantity = 1;
                    _imageCells[i].WarningVisible = false;
                    _imageCells[i].Selectable = true;
                    (_imageCells[i] as IBatchSelectionImageCell2).ShowFrame = true;
                    _imageCells[i].EditsButtonVisible = false;
                    _imageCells[i].ToggleMode = false;
                    _imageCells[i].Expanded = false;
                    _imageCells[i].UseAlternateProductText = true;
                    _imageCells[i].CellIndex = i;
                    TN20TransparentImageCell cell = _imageCells[i] as TN20TransparentImageCell;
                    if(cell != null) {
                        cell.Name = "imageCell" + i;
                    }
                }

                for(int i = 0; i < _pictureGroups.Length; i++) {
                    // The navigator flag decides whether each picture group shows its open toggle
                    // as a button.
                    _pictureGroups[i].SwitchOpenGroupToggleToButton = _preventThumbnailSelection;
                }

                // Loaded once per form build and reused as the placeholder in every viewer.
                GrayBitmap = _media.GetBitmap("PictureGroup2.BuildingPicture");
            }
            return formVisible;
        }
        #endregion
    }
}
