/*
 * Lets the user pick media sources by group. A grouper from the controller sorts the sources into
 * a tree of groups, which is flattened into _groupArray and painted four rows at a time; each row
 * is either a group bar or seven thumbnail cells of an opened group. Activation resets state and
 * queues StartGrouping, which either runs the grouper and waits for its CompletedEvent or reuses
 * an existing root group. ProcessGroupComplete may then hand over to group-all or ask which
 * grouping to use; otherwise it builds the group array and the per-page start contexts and shows
 * page 0. Thumbnails arrive through the controller's ThumbnailReady event, possibly off the UI
 * thread, and are ignored once _formActive is false. Selection is kept as a "selected" attribute
 * on each source, and the limit check, the running total and the bar counts are recomputed from
 * those attributes after every change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.PM.GUIComponents;

using Microsoft.ApplicationBlocks.UIProcess;
using static Velneto.RetailPlatform.Config.UserModeSettings;


namespace Velneto.PM.Views.Selection
{
	public class FormSelectInputsByGroupChoices2XL : KpkFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition3

	{
		/// <summary>
		/// MyController and MyController2 use 'as', so each is null when the controller lacks that
		/// interface. IPRController uses a cast and throws InvalidCastException instead.
		/// </summary>
		private FormSelectInputsByGroupChoices2.IController MyController   { get { return Controller as FormSelectInputsByGroupChoices2.IController; } }
		private FormSelectInputsByGroupChoices2.IController2 MyController2 { get { return Controller as FormSelectInputsByGroupChoices2.IController2; } }
		protected FormSelectInputsByGroupChoices2.IIPRController IPRController { get { return (FormSelectInputsByGroupChoices2.IIPRController)Controller; } }

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set in InitializeKioskFormView together with _media and the control arrays.
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		private Velneto.RetailPlatform.Gui.WinForm.ImageBox groupBackground;
		/// <summary>
		/// An array containing the group information for the visible groups on any given page.
		/// </summary>
		protected ArrayList _groupArray = new ArrayList();

		/// <summary>
		/// Each group button shares its slot and size with genericTab1-4 at the same index;
		/// ShowControls hides button i whenever it shows tab i.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx   groupButton1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx   groupButton2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx   groupButton3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx   groupButton4;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox        bigBackground;
		/// <summary>
		/// ShowPage sets the range to 0..LastPage and the value to the page index, so a track bar
		/// position is a page number.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx scrollBar;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton     scrollDownBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton     scrollUpBtn;
		private System.Windows.Forms.ProgressBar                 progressBar;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel progressLabel;

		/// <summary>
		/// Each bar covers the same area as one row of seven cells (bar 1 at y 182, cells 1-7 at y
		/// 188, and so on), so a row shows either a bar or cells.
		/// </summary>
		private Velneto.PM.GUIComponents.PictureGroup2XL pictureGroup1;
		private Velneto.PM.GUIComponents.PictureGroup2XL pictureGroup2;
		private Velneto.PM.GUIComponents.PictureGroup2XL pictureGroup3;
		private Velneto.PM.GUIComponents.PictureGroup2XL pictureGroup4;

		/// <summary>
		/// Cells are declared and laid out row by row, seven per row, and _imageCells keeps that
		/// order, so cell index = row * MAX_THUMBS_PER_GROUP + column; e.g. tN32ImageCell16 is
		/// index 15, row 2, column 1.
		/// </summary>
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell1;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell2;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell3;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell4;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell5;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell6;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell7;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell8;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell9;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell10;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell11;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell12;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell13;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell14;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell15;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell16;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell17;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell18;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell19;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell20;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell21;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell22;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell23;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell24;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell25;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell26;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell27;
		private Velneto.PM.GUIComponents.TN32ImageCellXL tN32ImageCell28;

		/// <summary>
		/// ShowControls tags each shown tab with the grouper index it stands for; genericTab_Click
		/// parses that tag.
		/// </summary>
		private Velneto.PM.GUIComponents.GroupTabXL genericTab1;
		private Velneto.PM.GUIComponents.GroupTabXL genericTab2;
		private Velneto.PM.GUIComponents.GroupTabXL genericTab3;
		private Velneto.PM.GUIComponents.GroupTabXL genericTab4;

		/// <summary>
		/// The limit label and box are shown and enabled only when the controller reports a limited
		/// image transfer.
		/// </summary>
		protected TransparentLabel _imageLimitLabel;
		private TextField _imageLimit;
		protected TransparentLabel totalSelectedLabel;
		private TextField totalSelectedBox;

		/// <summary>
		/// Separator lines between the top slots; ShowControls shows one fewer line than visible
		/// tabs and buttons, at most three.
		/// </summary>
		private ImageBox tabLineImageBox1;
		private ImageBox tabLineImageBox2;
		private ImageBox tabLineImageBox3;

		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel cancelButton;

		/// <summary>
		/// Filled in InitializeKioskFormView: 28 cells and four entries in each of the other
		/// arrays. The row and column arithmetic in ShowPage, DoThumbnailReadyProcessing and the
		/// selection helpers depends on those sizes.
		/// </summary>
		protected IBatchSelectionImageCell3[] _imageCells;
		protected GroupTabXL[] _groupTabs;
		protected PictureGroup2XL[] _pictureGroups;
		protected ImageButtonEx[] _groupButtons;
		/// <summary>
		/// Placeholder put into every bar viewer until its thumbnail arrives, and again when the
		/// form is left or regrouped.
		/// </summary>
		private Bitmap GrayBitmap;

		/// <summary>
		/// Taken from the controller on activation and indexed by _curGrouperIndex and by the
		/// parsed tab or button tag.
		/// </summary>
		protected IGroup[] _groupers;
		/// <summary>
		/// The current group displayed by the form.
		/// </summary>
		protected IGroupInfo _currentGroup;

		/// <summary>
		/// Allows the base classes to determine if this is the first time this form
		/// has been displayed during a session.
		/// </summary>
		protected bool _firstTime = true;

		/// <summary>
		/// The names of the groupers that use the Tabbed format.
		/// </summary>
		protected string[] _tabbedGroupers = null;

		/// <summary>
		/// The current page of thumbnails and groups that is displayed.
		/// </summary>
		protected int _page = -1;

		/// <summary>
		/// The root group for all of the groups that will eventually be displayed.
		/// </summary>
		protected IGroupInfo _rootGroup;

		/// <summary>
		/// Contains the information that specifies what page content should be displayed.
		/// </summary>
		protected ArrayList _pageContextArray;

		/// <summary>
		/// Provides access to the media resources.
		/// </summary>
		protected IMediaSupport _media;

		/// <summary>
		/// Determines the text to display on the position slider.
		/// </summary>
		protected string _positionText;

		/// <summary>
		/// Used to check if a form is active or not. This is needed to support canceling
		/// out of loading thumbnails.
		/// </summary>
		protected bool _formActive = false;

		/// <summary>
		/// Indicates that picture loading is in progress.
		/// </summary>
		protected bool _pageChangeInProgress = false;

		/// <summary>
		/// Indicates that grouping is in progress.  Disables all buttons.
		/// </summary>
		protected bool _groupingInProgress = false;

		/// <summary>
		/// Flag to prevent warning form the user they have selected to many images.
		/// </summary>
		protected bool _preventThumbnailSelection = false;

		/// <summary>
		/// Flag used to determine if we have cancelled out of a grouping process.
		/// </summary>
		protected bool _groupingCancelled = false;

		/// <summary>
		/// Indicates the grouper that is inuse.  Corresponds to the index for the _groupBUttons and _groupers
		/// </summary>
		protected int _curGrouperIndex = -1;

		/// <summary>
		/// Indicates what group of pictures are being displayed.
		/// </summary>
		protected int _currentGroupIndex = 0;

		/// <summary>
		/// Indicates what thumbnail we are on.
		/// </summary>
		protected int _currentThumbIndex = 0;

		/// <summary>
		/// The picture group control from which painting of a page starts.
		/// </summary>
		protected int _startingIndex;

		/// <summary>
		/// The minimum number of folder groups needed before grouping by folder is kept.
		/// </summary>
		protected int _groupByFolderThreshold = 2;
		#region Constants

		/// <summary>
		/// The amount of seconds that a dialog will wait for user input (including
		///  no input at all) before automatically choosing a preset answer.
		/// </summary>
		private const int DIALOG_AUTO_DISMISS_TIMEOUT = 60;

		/// <summary>
		/// Defines the maximum number of thumbnails that can be displayed in a page.
		/// </summary>
		private const int MAX_THUMBS_PER_PAGE  = 28;

		/// <summary>
		/// Defines how many thumbnails are visible per group.
		/// </summary>
		private const int MAX_THUMBS_PER_GROUP = 7;
		/// <summary>
		/// Defines how many groups are  visible per page.  
		/// </summary>
		private const int MAX_GROUPS_PER_PAGE  = 4;

		/// <summary>
		/// Defines how many future pages of thumbnails should be pre-cached.
		/// </summary>
		private const int FUTURE_PAGE_CACHE_COUNT = 3;

		/// <summary>
		/// Defines how many past pages of thumbnails should be pre-cached.
		/// </summary>
		private const int PAST_PAGE_CACHE_COUNT = 2;

		/// <summary>
		/// Defines the size of the thumbnail.
		/// </summary>
		private const int THUMBNAIL_SIZE = 106;

		/// <summary>
		/// PAINTING_GROUP means the next row gets a group bar; PAINTING_THUMBS means it gets up to
		/// seven images of the opened group at _currentGroupIndex, starting at _currentThumbIndex.
		/// </summary>
		internal enum PaintingState { PAINTING_GROUP, PAINTING_THUMBS }

		/// <summary>
		/// Uppercase only, so a path starting with a lowercase drive such as "c:" keeps its prefix
		/// in StripLeadingFolders.
		/// </summary>
		private const string DRIVE_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

		#endregion Constants

		/// <summary>
		/// Controls the state of each page that is displayed.
		/// </summary>
		private PaintingState _paintingState = PaintingState.PAINTING_GROUP;

		/// <summary>
		/// Set only by the settings constructor; InitializeKioskFormView reads the Navigator
		/// attributes from it.
		/// </summary>
		private ViewSettings mViewSettings = null;

		/// <summary>
		/// Compared with IGroup.Name to pick the folder, date and album groupers for the first-time
		/// check and the choice dialog.
		/// </summary>
		const string GROUP_BY_FOLDER_NAME = "GroupByFolder";
		const string GROUP_BY_DATE_NAME = "GroupByDate";
		const string GROUP_BY_ALBUM = "GroupByAlbum";

		#region Constructors and Destructors

		/// <summary>
		/// Builds the controls right away, unlike the settings constructor.
		/// </summary>
		public FormSelectInputsByGroupChoices2XL()
		{
		
			InitializeComponent();
		}
		/// <summary>
		/// Does not call InitializeComponent; the controls are created in InitializeKioskFormView,
		/// and only when the controller returns ViewChange.Normal.
		/// </summary>
		public FormSelectInputsByGroupChoices2XL(ViewSettings viewSettings) : base(viewSettings)
		{
			mViewSettings=viewSettings;
		}
		/// <summary>
		/// Detaches both controller events on disposal so the controller no longer calls back into
		/// this form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				MyController.ThumbnailReady -= new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.ThumbNailReadyHandler(MyController_ThumbnailReady);
				MyController.GroupEvent     -= new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.GroupingEventHandler(this.MyController_GroupEvent);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#endregion Constructors and Destructors

		#region Windows Form Designer generated code
		/// <summary>
		/// Lays out a 1920x1080 form: four top slots at y 88, four bars 215 high from y 182, a 4x7
		/// grid of 180x203 cells, the scroll controls at x 1397 and the counters to the right. Each
		/// closing SetChildIndex(x, 0) brings a control to the front, so the last one,
		/// cancelButton, ends on top, then progressBar and progressLabel.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.groupButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
			this.groupButton3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
			this.groupButton4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
			this.bigBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.scrollBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
			this.scrollDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.scrollUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.progressLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.pictureGroup2 = new Velneto.PM.GUIComponents.PictureGroup2XL();
			this.pictureGroup3 = new Velneto.PM.GUIComponents.PictureGroup2XL();
			this.pictureGroup4 = new Velneto.PM.GUIComponents.PictureGroup2XL();
			this.tN32ImageCell1 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell2 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell3 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell4 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell5 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell6 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell7 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell8 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell9 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell10 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell11 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell12 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell13 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell14 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell15 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell16 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell17 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell18 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell19 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell20 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell21 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell22 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell23 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell24 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.genericTab1 = new Velneto.PM.GUIComponents.GroupTabXL();
			this.genericTab2 = new Velneto.PM.GUIComponents.GroupTabXL();
			this.genericTab3 = new Velneto.PM.GUIComponents.GroupTabXL();
			this.genericTab4 = new Velneto.PM.GUIComponents.GroupTabXL();
			this._imageLimit = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this._imageLimitLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.totalSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.totalSelectedBox = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.tN32ImageCell25 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell26 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell27 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.tN32ImageCell28 = new Velneto.PM.GUIComponents.TN32ImageCellXL();
			this.pictureGroup1 = new Velneto.PM.GUIComponents.PictureGroup2XL();
			this.groupButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonEx();
			this.tabLineImageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.tabLineImageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.tabLineImageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// groupBackground
			// 
			this.groupBackground.DatabaseKey = "FormSelectInputsByGroup.TabBackgroundShort";
			this.groupBackground.IdentifierForControl = "FormSelectInputsByGroup.TabBackgroundShort";
			this.groupBackground.Location = new System.Drawing.Point(23, 108);
			this.groupBackground.Name = "groupBackground";
			this.groupBackground.Size = new System.Drawing.Size(1434, 944);
			this.groupBackground.StaticContentControl = false;
			this.groupBackground.TabIndex = 7;
			// 
			// groupButton2
			// 
			this.groupButton2.DatabaseKey = "GroupName.GroupAll";
			this.groupButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton2.Hilighted = false;
			this.groupButton2.IdentifierForControl = null;
			this.groupButton2.Location = new System.Drawing.Point(335, 88);
			this.groupButton2.Name = "groupButton2";
			this.groupButton2.SecureLogging = false;
			this.groupButton2.Size = new System.Drawing.Size(297, 81);
			this.groupButton2.StaticContentControl = false;
			this.groupButton2.TabIndex = 20;
			this.groupButton2.Text = null;
			this.groupButton2.TextAlignLocked = false;
			this.groupButton2.TextColorKey = "Form.Tab.Text";
			this.groupButton2.TextDatabaseKey = null;
			this.groupButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton2.TextMargin = 0;
			this.groupButton2.TextMargins = new System.Drawing.Rectangle(45, 20, 0, 0);
			this.groupButton2.TextOpacity = ((byte)(255));
			this.groupButton2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.groupButton2.TextUseParentText = false;
			this.groupButton2.Trimming = System.Drawing.StringTrimming.Word;
			this.groupButton2.Click += new System.EventHandler(this.groupButton_Click);
			// 
			// groupButton3
			// 
			this.groupButton3.DatabaseKey = "GroupName.GroupAll";
			this.groupButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton3.Hilighted = false;
			this.groupButton3.IdentifierForControl = null;
			this.groupButton3.Location = new System.Drawing.Point(632, 88);
			this.groupButton3.Name = "groupButton3";
			this.groupButton3.SecureLogging = false;
			this.groupButton3.Size = new System.Drawing.Size(297, 81);
			this.groupButton3.StaticContentControl = false;
			this.groupButton3.TabIndex = 21;
			this.groupButton3.Text = null;
			this.groupButton3.TextAlignLocked = false;
			this.groupButton3.TextColorKey = "Form.Tab.Text";
			this.groupButton3.TextDatabaseKey = null;
			this.groupButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton3.TextMargin = 0;
			this.groupButton3.TextMargins = new System.Drawing.Rectangle(45, 20, 0, 0);
			this.groupButton3.TextOpacity = ((byte)(255));
			this.groupButton3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.groupButton3.TextUseParentText = false;
			this.groupButton3.Trimming = System.Drawing.StringTrimming.Word;
			this.groupButton3.Click += new System.EventHandler(this.groupButton_Click);
			// 
			// groupButton4
			// 
			this.groupButton4.DatabaseKey = "GroupName.GroupAll";
			this.groupButton4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton4.Hilighted = false;
			this.groupButton4.IdentifierForControl = null;
			this.groupButton4.Location = new System.Drawing.Point(929, 88);
			this.groupButton4.Name = "groupButton4";
			this.groupButton4.SecureLogging = false;
			this.groupButton4.Size = new System.Drawing.Size(297, 81);
			this.groupButton4.StaticContentControl = false;
			this.groupButton4.TabIndex = 22;
			this.groupButton4.Text = null;
			this.groupButton4.TextAlignLocked = false;
			this.groupButton4.TextColorKey = "Form.Tab.Text";
			this.groupButton4.TextDatabaseKey = null;
			this.groupButton4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton4.TextMargin = 0;
			this.groupButton4.TextMargins = new System.Drawing.Rectangle(45, 20, 0, 0);
			this.groupButton4.TextOpacity = ((byte)(255));
			this.groupButton4.TextTrimming = System.Drawing.StringTrimming.Word;
			this.groupButton4.TextUseParentText = false;
			this.groupButton4.Trimming = System.Drawing.StringTrimming.Word;
			this.groupButton4.Click += new System.EventHandler(this.groupButton_Click);
			// 
			// bigBackground
			// 
			this.bigBackground.DatabaseKey = "FormSelectInputsByGroup.BackgroundBox";
			this.bigBackground.IdentifierForControl = "FormSelectInputsByGroup.BackgroundBox";
			this.bigBackground.Location = new System.Drawing.Point(2, 90);
			this.bigBackground.Name = "bigBackground";
			this.bigBackground.Size = new System.Drawing.Size(1469, 680);
			this.bigBackground.StaticContentControl = false;
			this.bigBackground.TabIndex = 71;
			// 
			// scrollBar
			// 
			this.scrollBar.BarKey = "FormSelectInputsByGroup.VerticalScrollBar2";
			this.scrollBar.DrawBarToLength = true;
			this.scrollBar.FireMouseEvents = false;
			this.scrollBar.HideKnob = false;
			this.scrollBar.IdentifierForControl = null;
			this.scrollBar.KnobKey = "FormBorderComposition.VertTrackKnob";
			this.scrollBar.LocalizedCoordsLanguage = "";
			this.scrollBar.Location = new System.Drawing.Point(1397, 219);
			this.scrollBar.Maximum = 100;
			this.scrollBar.Minimum = 0;
			this.scrollBar.Name = "scrollBar";
			this.scrollBar.OverlapsPeers = true;
			this.scrollBar.PositionTextBackgroundVisible = true;
			this.scrollBar.PositionTextBorderVisible = true;
			this.scrollBar.Size = new System.Drawing.Size(44, 783);
			this.scrollBar.StaticContentControl = true;
			this.scrollBar.TabIndex = 72;
			this.scrollBar.Value = 50;
			this.scrollBar.ValueModified += new System.EventHandler(this.scrollBar_ValueModified);
			this.scrollBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx.StringRequest(this.scrollBar_PositionTextNeeded);
			// 
			// scrollDownBtn
			// 
			this.scrollDownBtn.DatabaseKey = "Common.ScrollArrowDown";
			this.scrollDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationSecondary;
			this.scrollDownBtn.Hilighted = false;
			this.scrollDownBtn.IdentifierForControl = null;
			this.scrollDownBtn.Location = new System.Drawing.Point(1397, 1004);
			this.scrollDownBtn.Name = "scrollDownBtn";
			this.scrollDownBtn.SecureLogging = false;
			this.scrollDownBtn.Size = new System.Drawing.Size(44, 44);
			this.scrollDownBtn.StaticContentControl = true;
			this.scrollDownBtn.TabIndex = 74;
			this.scrollDownBtn.Text = null;
			this.scrollDownBtn.TextAlignLocked = false;
			this.scrollDownBtn.TextColorKey = null;
			this.scrollDownBtn.TextDatabaseKey = null;
			this.scrollDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationSecondary;
			this.scrollDownBtn.TextMargin = 0;
			this.scrollDownBtn.TextOpacity = ((byte)(255));
			this.scrollDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.scrollDownBtn.TextUseParentText = false;
			this.scrollDownBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.scrollDownBtn.Click += new System.EventHandler(this.scrollDownBtn_Click);
			// 
			// scrollUpBtn
			// 
			this.scrollUpBtn.DatabaseKey = "Common.ScrollArrowUp";
			this.scrollUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationSecondary;
			this.scrollUpBtn.Hilighted = false;
			this.scrollUpBtn.IdentifierForControl = null;
			this.scrollUpBtn.Location = new System.Drawing.Point(1397, 175);
			this.scrollUpBtn.Name = "scrollUpBtn";
			this.scrollUpBtn.SecureLogging = false;
			this.scrollUpBtn.Size = new System.Drawing.Size(44, 44);
			this.scrollUpBtn.StaticContentControl = true;
			this.scrollUpBtn.TabIndex = 73;
			this.scrollUpBtn.Text = null;
			this.scrollUpBtn.TextAlignLocked = false;
			this.scrollUpBtn.TextColorKey = null;
			this.scrollUpBtn.TextDatabaseKey = null;
			this.scrollUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationSecondary;
			this.scrollUpBtn.TextMargin = 0;
			this.scrollUpBtn.TextOpacity = ((byte)(255));
			this.scrollUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.scrollUpBtn.TextUseParentText = false;
			this.scrollUpBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.scrollUpBtn.Click += new System.EventHandler(this.scrollUpBtn_Click);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(38, 578);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(1343, 56);
			this.progressBar.TabIndex = 83;
			// 
			// progressLabel
			// 
			this.progressLabel.DatabaseKey = "FormSelectInputByGroupChoices.Sorting";
			this.progressLabel.Font = new Font("Arial", 10);
			this.progressLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskControl;
			this.progressLabel.ForeColor = System.Drawing.Color.White;
			this.progressLabel.IdentifierForControl = null;
			this.progressLabel.Location = new System.Drawing.Point(545, 509);
			this.progressLabel.Name = "progressLabel";
			this.progressLabel.Size = new System.Drawing.Size(352, 32);
			this.progressLabel.StaticContentControl = true;
			this.progressLabel.TabIndex = 84;
			this.progressLabel.Text = "transparentLabel1";
			this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.progressLabel.TextAlignLocked = false;
			this.progressLabel.TextColorKey = null;
			this.progressLabel.TextDatabaseKey = "FormSelectInputByGroupChoices.Sorting";
			this.progressLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskControl;
			this.progressLabel.TextMargin = 0;
			this.progressLabel.TextOpacity = ((byte)(255));
			this.progressLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.progressLabel.TextUseParentText = true;
			this.progressLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// pictureGroup2
			// 
			this.pictureGroup2.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
			this.pictureGroup2.GroupLabelKey = null;
			this.pictureGroup2.GroupLabelText = "groupLabel";
			this.pictureGroup2.GroupNameText = "groupName";
			this.pictureGroup2.GroupOpened = false;
			this.pictureGroup2.GroupSelected = false;
			this.pictureGroup2.IdentifierForControl = "pictureGroup2";
			this.pictureGroup2.LocalizedCoordsLanguage = "";
			this.pictureGroup2.Location = new System.Drawing.Point(0, 397);
			this.pictureGroup2.Name = "pictureGroup2";
			this.pictureGroup2.NumberOfSelectedAudiosInGroup = 0;
			this.pictureGroup2.NumberOfSelectedPicturesInGroup = 0;
			this.pictureGroup2.NumberOfSelectedVideosInGroup = 0;
			this.pictureGroup2.Size = new System.Drawing.Size(1381, 215);
			this.pictureGroup2.StaticContentControl = true;
			this.pictureGroup2.TabIndex = 86;
			this.pictureGroup2.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
			this.pictureGroup2.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
			// 
			// pictureGroup3
			// 
			this.pictureGroup3.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
			this.pictureGroup3.GroupLabelKey = null;
			this.pictureGroup3.GroupLabelText = "groupLabel";
			this.pictureGroup3.GroupNameText = "groupName";
			this.pictureGroup3.GroupOpened = false;
			this.pictureGroup3.GroupSelected = false;
			this.pictureGroup3.IdentifierForControl = "pictureGroup3";
			this.pictureGroup3.LocalizedCoordsLanguage = "";
			this.pictureGroup3.Location = new System.Drawing.Point(0, 612);
			this.pictureGroup3.Name = "pictureGroup3";
			this.pictureGroup3.NumberOfSelectedAudiosInGroup = 0;
			this.pictureGroup3.NumberOfSelectedPicturesInGroup = 0;
			this.pictureGroup3.NumberOfSelectedVideosInGroup = 0;
			this.pictureGroup3.Size = new System.Drawing.Size(1381, 215);
			this.pictureGroup3.StaticContentControl = true;
			this.pictureGroup3.TabIndex = 87;
			this.pictureGroup3.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
			this.pictureGroup3.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
			// 
			// pictureGroup4
			// 
			this.pictureGroup4.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
			this.pictureGroup4.GroupLabelKey = null;
			this.pictureGroup4.GroupLabelText = "groupLabel";
			this.pictureGroup4.GroupNameText = "groupName";
			this.pictureGroup4.GroupOpened = false;
			this.pictureGroup4.GroupSelected = false;
			this.pictureGroup4.IdentifierForControl = "pictureGroup4";
			this.pictureGroup4.LocalizedCoordsLanguage = "";
			this.pictureGroup4.Location = new System.Drawing.Point(0, 827);
			this.pictureGroup4.Name = "pictureGroup4";
			this.pictureGroup4.NumberOfSelectedAudiosInGroup = 0;
			this.pictureGroup4.NumberOfSelectedPicturesInGroup = 0;
			this.pictureGroup4.NumberOfSelectedVideosInGroup = 0;
			this.pictureGroup4.Size = new System.Drawing.Size(1381, 215);
			this.pictureGroup4.StaticContentControl = true;
			this.pictureGroup4.TabIndex = 88;
			this.pictureGroup4.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
			this.pictureGroup4.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
			// 
			// tN32ImageCell1
			// 
			this.tN32ImageCell1.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell1.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell1.IdentifierForControl = null;
			this.tN32ImageCell1.LocalizedCoordsLanguage = "";
			this.tN32ImageCell1.Location = new System.Drawing.Point(55, 188);
			this.tN32ImageCell1.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell1.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell1.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell1.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell1.StaticContentControl = true;
			this.tN32ImageCell1.TabIndex = 89;
			this.tN32ImageCell1.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell1.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell2
			// 
			this.tN32ImageCell2.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell2.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell2.IdentifierForControl = null;
			this.tN32ImageCell2.LocalizedCoordsLanguage = "";
			this.tN32ImageCell2.Location = new System.Drawing.Point(244, 188);
			this.tN32ImageCell2.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell2.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell2.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell2.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell2.StaticContentControl = true;
			this.tN32ImageCell2.TabIndex = 90;
			this.tN32ImageCell2.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell2.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell3
			// 
			this.tN32ImageCell3.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell3.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell3.IdentifierForControl = null;
			this.tN32ImageCell3.LocalizedCoordsLanguage = "";
			this.tN32ImageCell3.Location = new System.Drawing.Point(433, 188);
			this.tN32ImageCell3.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell3.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell3.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell3.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell3.StaticContentControl = true;
			this.tN32ImageCell3.TabIndex = 91;
			this.tN32ImageCell3.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell3.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell4
			// 
			this.tN32ImageCell4.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell4.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell4.IdentifierForControl = null;
			this.tN32ImageCell4.LocalizedCoordsLanguage = "";
			this.tN32ImageCell4.Location = new System.Drawing.Point(619, 188);
			this.tN32ImageCell4.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell4.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell4.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell4.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell4.StaticContentControl = true;
			this.tN32ImageCell4.TabIndex = 92;
			this.tN32ImageCell4.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell4.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell5
			// 
			this.tN32ImageCell5.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell5.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell5.IdentifierForControl = null;
			this.tN32ImageCell5.LocalizedCoordsLanguage = "";
			this.tN32ImageCell5.Location = new System.Drawing.Point(807, 188);
			this.tN32ImageCell5.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell5.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell5.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell5.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell5.StaticContentControl = true;
			this.tN32ImageCell5.TabIndex = 93;
			this.tN32ImageCell5.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell5.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell6
			// 
			this.tN32ImageCell6.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell6.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell6.IdentifierForControl = null;
			this.tN32ImageCell6.LocalizedCoordsLanguage = "";
			this.tN32ImageCell6.Location = new System.Drawing.Point(995, 188);
			this.tN32ImageCell6.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell6.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell6.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell6.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell6.StaticContentControl = true;
			this.tN32ImageCell6.TabIndex = 94;
			this.tN32ImageCell6.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell6.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell7
			// 
			this.tN32ImageCell7.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell7.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell7.IdentifierForControl = null;
			this.tN32ImageCell7.LocalizedCoordsLanguage = "";
			this.tN32ImageCell7.Location = new System.Drawing.Point(1183, 188);
			this.tN32ImageCell7.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell7.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell7.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell7.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell7.StaticContentControl = true;
			this.tN32ImageCell7.TabIndex = 95;
			this.tN32ImageCell7.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell7.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell8
			// 
			this.tN32ImageCell8.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell8.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell8.IdentifierForControl = null;
			this.tN32ImageCell8.LocalizedCoordsLanguage = "";
			this.tN32ImageCell8.Location = new System.Drawing.Point(55, 402);
			this.tN32ImageCell8.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell8.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell8.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell8.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell8.StaticContentControl = true;
			this.tN32ImageCell8.TabIndex = 96;
			this.tN32ImageCell8.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell8.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell9
			// 
			this.tN32ImageCell9.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell9.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell9.IdentifierForControl = null;
			this.tN32ImageCell9.LocalizedCoordsLanguage = "";
			this.tN32ImageCell9.Location = new System.Drawing.Point(244, 402);
			this.tN32ImageCell9.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell9.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell9.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell9.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell9.StaticContentControl = true;
			this.tN32ImageCell9.TabIndex = 97;
			this.tN32ImageCell9.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell9.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell10
			// 
			this.tN32ImageCell10.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell10.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell10.IdentifierForControl = null;
			this.tN32ImageCell10.LocalizedCoordsLanguage = "";
			this.tN32ImageCell10.Location = new System.Drawing.Point(433, 402);
			this.tN32ImageCell10.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell10.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell10.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell10.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell10.StaticContentControl = true;
			this.tN32ImageCell10.TabIndex = 98;
			this.tN32ImageCell10.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell10.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell11
			// 
			this.tN32ImageCell11.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell11.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell11.IdentifierForControl = null;
			this.tN32ImageCell11.LocalizedCoordsLanguage = "";
			this.tN32ImageCell11.Location = new System.Drawing.Point(619, 402);
			this.tN32ImageCell11.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell11.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell11.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell11.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell11.StaticContentControl = true;
			this.tN32ImageCell11.TabIndex = 99;
			this.tN32ImageCell11.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell11.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell12
			// 
			this.tN32ImageCell12.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell12.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell12.IdentifierForControl = null;
			this.tN32ImageCell12.LocalizedCoordsLanguage = "";
			this.tN32ImageCell12.Location = new System.Drawing.Point(807, 402);
			this.tN32ImageCell12.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell12.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell12.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell12.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell12.StaticContentControl = true;
			this.tN32ImageCell12.TabIndex = 100;
			this.tN32ImageCell12.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell12.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell13
			// 
			this.tN32ImageCell13.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell13.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell13.IdentifierForControl = null;
			this.tN32ImageCell13.LocalizedCoordsLanguage = "";
			this.tN32ImageCell13.Location = new System.Drawing.Point(995, 402);
			this.tN32ImageCell13.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell13.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell13.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell13.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell13.StaticContentControl = true;
			this.tN32ImageCell13.TabIndex = 101;
			this.tN32ImageCell13.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell13.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell14
			// 
			this.tN32ImageCell14.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell14.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell14.IdentifierForControl = null;
			this.tN32ImageCell14.LocalizedCoordsLanguage = "";
			this.tN32ImageCell14.Location = new System.Drawing.Point(1183, 402);
			this.tN32ImageCell14.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell14.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell14.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell14.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell14.StaticContentControl = true;
			this.tN32ImageCell14.TabIndex = 102;
			this.tN32ImageCell14.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell14.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell15
			// 
			this.tN32ImageCell15.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell15.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell15.IdentifierForControl = null;
			this.tN32ImageCell15.LocalizedCoordsLanguage = "";
			this.tN32ImageCell15.Location = new System.Drawing.Point(55, 618);
			this.tN32ImageCell15.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell15.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell15.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell15.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell15.StaticContentControl = true;
			this.tN32ImageCell15.TabIndex = 103;
			this.tN32ImageCell15.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell15.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell16
			// 
			this.tN32ImageCell16.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell16.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell16.IdentifierForControl = null;
			this.tN32ImageCell16.LocalizedCoordsLanguage = "";
			this.tN32ImageCell16.Location = new System.Drawing.Point(244, 618);
			this.tN32ImageCell16.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell16.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell16.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell16.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell16.StaticContentControl = true;
			this.tN32ImageCell16.TabIndex = 104;
			this.tN32ImageCell16.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell16.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell17
			// 
			this.tN32ImageCell17.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell17.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell17.IdentifierForControl = null;
			this.tN32ImageCell17.LocalizedCoordsLanguage = "";
			this.tN32ImageCell17.Location = new System.Drawing.Point(433, 618);
			this.tN32ImageCell17.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell17.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell17.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell17.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell17.StaticContentControl = true;
			this.tN32ImageCell17.TabIndex = 105;
			this.tN32ImageCell17.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell17.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell18
			// 
			this.tN32ImageCell18.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell18.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell18.IdentifierForControl = null;
			this.tN32ImageCell18.LocalizedCoordsLanguage = "";
			this.tN32ImageCell18.Location = new System.Drawing.Point(619, 618);
			this.tN32ImageCell18.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell18.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell18.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell18.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell18.StaticContentControl = true;
			this.tN32ImageCell18.TabIndex = 106;
			this.tN32ImageCell18.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell18.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell19
			// 
			this.tN32ImageCell19.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell19.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell19.IdentifierForControl = null;
			this.tN32ImageCell19.LocalizedCoordsLanguage = "";
			this.tN32ImageCell19.Location = new System.Drawing.Point(807, 618);
			this.tN32ImageCell19.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell19.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell19.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell19.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell19.StaticContentControl = true;
			this.tN32ImageCell19.TabIndex = 107;
			this.tN32ImageCell19.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell19.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell20
			// 
			this.tN32ImageCell20.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell20.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell20.IdentifierForControl = null;
			this.tN32ImageCell20.LocalizedCoordsLanguage = "";
			this.tN32ImageCell20.Location = new System.Drawing.Point(995, 618);
			this.tN32ImageCell20.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell20.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell20.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell20.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell20.StaticContentControl = true;
			this.tN32ImageCell20.TabIndex = 108;
			this.tN32ImageCell20.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell20.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell21
			// 
			this.tN32ImageCell21.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell21.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell21.IdentifierForControl = null;
			this.tN32ImageCell21.LocalizedCoordsLanguage = "";
			this.tN32ImageCell21.Location = new System.Drawing.Point(1183, 618);
			this.tN32ImageCell21.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell21.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell21.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell21.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell21.StaticContentControl = true;
			this.tN32ImageCell21.TabIndex = 109;
			this.tN32ImageCell21.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell21.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell22
			// 
			this.tN32ImageCell22.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell22.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell22.IdentifierForControl = null;
			this.tN32ImageCell22.LocalizedCoordsLanguage = "";
			this.tN32ImageCell22.Location = new System.Drawing.Point(55, 834);
			this.tN32ImageCell22.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell22.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell22.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell22.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell22.StaticContentControl = true;
			this.tN32ImageCell22.TabIndex = 110;
			this.tN32ImageCell22.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell22.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell23
			// 
			this.tN32ImageCell23.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell23.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell23.IdentifierForControl = null;
			this.tN32ImageCell23.LocalizedCoordsLanguage = "";
			this.tN32ImageCell23.Location = new System.Drawing.Point(244, 834);
			this.tN32ImageCell23.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell23.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell23.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell23.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell23.StaticContentControl = true;
			this.tN32ImageCell23.TabIndex = 111;
			this.tN32ImageCell23.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell23.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell24
			// 
			this.tN32ImageCell24.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell24.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell24.IdentifierForControl = null;
			this.tN32ImageCell24.LocalizedCoordsLanguage = "";
			this.tN32ImageCell24.Location = new System.Drawing.Point(433, 834);
			this.tN32ImageCell24.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell24.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell24.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell24.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell24.StaticContentControl = true;
			this.tN32ImageCell24.TabIndex = 112;
			this.tN32ImageCell24.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell24.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// genericTab1
			// 
			this.genericTab1.LocalizedCoordsLanguage = "";
			this.genericTab1.Location = new System.Drawing.Point(38, 88);
			this.genericTab1.Name = "genericTab1";
			this.genericTab1.Size = new System.Drawing.Size(297, 81);
			this.genericTab1.TabIndex = 128;
			this.genericTab1.TabClicked += new System.EventHandler(this.genericTab_Click);
			this.genericTab1.Click += new System.EventHandler(this.genericTab_Click);
			// 
			// genericTab2
			// 
			this.genericTab2.LocalizedCoordsLanguage = "";
			this.genericTab2.Location = new System.Drawing.Point(335, 88);
			this.genericTab2.Name = "genericTab2";
			this.genericTab2.Size = new System.Drawing.Size(297, 81);
			this.genericTab2.TabIndex = 114;
			this.genericTab2.TabClicked += new System.EventHandler(this.genericTab_Click);
			this.genericTab2.Click += new System.EventHandler(this.genericTab_Click);
			// 
			// genericTab3
			// 
			this.genericTab3.LocalizedCoordsLanguage = "";
			this.genericTab3.Location = new System.Drawing.Point(632, 88);
			this.genericTab3.Name = "genericTab3";
			this.genericTab3.Size = new System.Drawing.Size(297, 81);
			this.genericTab3.TabIndex = 115;
			this.genericTab3.TabClicked += new System.EventHandler(this.genericTab_Click);
			this.genericTab3.Click += new System.EventHandler(this.genericTab_Click);
			// 
			// genericTab4
			// 
			this.genericTab4.LocalizedCoordsLanguage = "";
			this.genericTab4.Location = new System.Drawing.Point(929, 88);
			this.genericTab4.Name = "genericTab4";
			this.genericTab4.Size = new System.Drawing.Size(297, 81);
			this.genericTab4.TabIndex = 116;
			this.genericTab4.TabClicked += new System.EventHandler(this.genericTab_Click);
			this.genericTab4.Click += new System.EventHandler(this.genericTab_Click);
			// 
			// _imageLimit
			// 
			this._imageLimit.CaretBackgroundColor = System.Drawing.Color.White;
			this._imageLimit.CaretColor = System.Drawing.Color.Black;
			this._imageLimit.CaretHeight = 20;
			this._imageLimit.CaretPosition = 0;
			this._imageLimit.CaretWidth = 2;
			this._imageLimit.DatabaseKey = "Common.OrderBoxLarge";
			this._imageLimit.ForeColor = System.Drawing.Color.White;
			this._imageLimit.Location = new System.Drawing.Point(1640, 678);
			this._imageLimit.Name = "_imageLimit";
			this._imageLimit.Size = new System.Drawing.Size(134, 27);
			this._imageLimit.SpaceWidth = 6;
			this._imageLimit.TabIndex = 123;
			this._imageLimit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._imageLimit.TextAlignLocked = false;
			this._imageLimit.TextColorKey = "Common.Color.Blue";
			this._imageLimit.TextDatabaseKey = "";
			this._imageLimit.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this._imageLimit.TextMargin = 5;
			this._imageLimit.TextOpacity = ((byte)(255));
			this._imageLimit.TextTrimming = System.Drawing.StringTrimming.Word;
			this._imageLimit.TextUseParentText = true;
			// 
			// _imageLimitLabel
			// 
			this._imageLimitLabel.DatabaseKey = "FormSelectInputsByGroupChoices.ImageLimit";
			this._imageLimitLabel.Font = new Font("Arial", 10);
			this._imageLimitLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this._imageLimitLabel.ForeColor = System.Drawing.Color.White;
			this._imageLimitLabel.IdentifierForControl = null;
			this._imageLimitLabel.Location = new System.Drawing.Point(1549, 602);
			this._imageLimitLabel.Name = "_imageLimitLabel";
			this._imageLimitLabel.Size = new System.Drawing.Size(319, 67);
			this._imageLimitLabel.StaticContentControl = true;
			this._imageLimitLabel.TabIndex = 122;
			this._imageLimitLabel.Text = "selectAllLabel";
			this._imageLimitLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this._imageLimitLabel.TextAlignLocked = false;
			this._imageLimitLabel.TextColorKey = "Dialog.ButtonText";
			this._imageLimitLabel.TextDatabaseKey = "FormSelectInputsByGroupChoices.ImageLimit";
			this._imageLimitLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this._imageLimitLabel.TextMargin = 0;
			this._imageLimitLabel.TextOpacity = ((byte)(255));
			this._imageLimitLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._imageLimitLabel.TextUseParentText = true;
			this._imageLimitLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// totalSelectedLabel
			// 
			this.totalSelectedLabel.DatabaseKey = "FormSelectInputsByGroupChoicesXL.TotalSelected";
			this.totalSelectedLabel.Font = new Font("Arial", 10);
			this.totalSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.totalSelectedLabel.ForeColor = System.Drawing.Color.White;
			this.totalSelectedLabel.IdentifierForControl = null;
			this.totalSelectedLabel.Location = new System.Drawing.Point(1549, 474);
			this.totalSelectedLabel.Name = "totalSelectedLabel";
			this.totalSelectedLabel.Size = new System.Drawing.Size(319, 67);
			this.totalSelectedLabel.StaticContentControl = true;
			this.totalSelectedLabel.TabIndex = 68;
			this.totalSelectedLabel.Text = "selectAllLabel";
			this.totalSelectedLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.totalSelectedLabel.TextAlignLocked = false;
			this.totalSelectedLabel.TextColorKey = "Dialog.ButtonText";
			this.totalSelectedLabel.TextDatabaseKey = "FormSelectInputsByGroupChoicesXL.TotalSelected";
			this.totalSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.totalSelectedLabel.TextMargin = 0;
			this.totalSelectedLabel.TextOpacity = ((byte)(255));
			this.totalSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.totalSelectedLabel.TextUseParentText = true;
			this.totalSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// totalSelectedBox
			// 
			this.totalSelectedBox.CaretBackgroundColor = System.Drawing.Color.White;
			this.totalSelectedBox.CaretColor = System.Drawing.Color.Black;
			this.totalSelectedBox.CaretHeight = 20;
			this.totalSelectedBox.CaretPosition = 0;
			this.totalSelectedBox.CaretWidth = 2;
			this.totalSelectedBox.DatabaseKey = "Common.OrderBoxLarge";
			this.totalSelectedBox.ForeColor = System.Drawing.Color.White;
			this.totalSelectedBox.Location = new System.Drawing.Point(1640, 549);
			this.totalSelectedBox.Name = "totalSelectedBox";
			this.totalSelectedBox.Size = new System.Drawing.Size(134, 27);
			this.totalSelectedBox.SpaceWidth = 6;
			this.totalSelectedBox.TabIndex = 119;
			this.totalSelectedBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.totalSelectedBox.TextAlignLocked = false;
			this.totalSelectedBox.TextColorKey = "Common.Color.Blue";
			this.totalSelectedBox.TextDatabaseKey = "";
			this.totalSelectedBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.totalSelectedBox.TextMargin = 5;
			this.totalSelectedBox.TextOpacity = ((byte)(255));
			this.totalSelectedBox.TextTrimming = System.Drawing.StringTrimming.Word;
			this.totalSelectedBox.TextUseParentText = true;
			// 
			// tN32ImageCell25
			// 
			this.tN32ImageCell25.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell25.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell25.IdentifierForControl = null;
			this.tN32ImageCell25.LocalizedCoordsLanguage = "";
			this.tN32ImageCell25.Location = new System.Drawing.Point(619, 834);
			this.tN32ImageCell25.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell25.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell25.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell25.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell25.StaticContentControl = true;
			this.tN32ImageCell25.TabIndex = 124;
			this.tN32ImageCell25.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell25.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell26
			// 
			this.tN32ImageCell26.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell26.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell26.IdentifierForControl = null;
			this.tN32ImageCell26.LocalizedCoordsLanguage = "";
			this.tN32ImageCell26.Location = new System.Drawing.Point(807, 834);
			this.tN32ImageCell26.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell26.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell26.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell26.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell26.StaticContentControl = true;
			this.tN32ImageCell26.TabIndex = 125;
			this.tN32ImageCell26.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell26.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell27
			// 
			this.tN32ImageCell27.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell27.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell27.IdentifierForControl = null;
			this.tN32ImageCell27.LocalizedCoordsLanguage = "";
			this.tN32ImageCell27.Location = new System.Drawing.Point(995, 834);
			this.tN32ImageCell27.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell27.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell27.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell27.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell27.StaticContentControl = true;
			this.tN32ImageCell27.TabIndex = 126;
			this.tN32ImageCell27.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell27.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// tN32ImageCell28
			// 
			this.tN32ImageCell28.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
			this.tN32ImageCell28.EditsButtonLabelDatabaseKey = null;
			this.tN32ImageCell28.IdentifierForControl = null;
			this.tN32ImageCell28.LocalizedCoordsLanguage = "";
			this.tN32ImageCell28.Location = new System.Drawing.Point(1183, 834);
			this.tN32ImageCell28.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
			this.tN32ImageCell28.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
			this.tN32ImageCell28.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
			this.tN32ImageCell28.Size = new System.Drawing.Size(180, 203);
			this.tN32ImageCell28.StaticContentControl = true;
			this.tN32ImageCell28.TabIndex = 127;
			this.tN32ImageCell28.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.tN32ImageCell28.ImageCellTouched += new System.EventHandler(this.tN32ImageCell1_ImageCellTouched);
			// 
			// pictureGroup1
			// 
			this.pictureGroup1.BackgroundImageKey = "FormSelectInputsByGroup.GroupBarBackground";
			this.pictureGroup1.GroupLabelKey = null;
			this.pictureGroup1.GroupLabelText = "groupLabel";
			this.pictureGroup1.GroupNameText = "groupName";
			this.pictureGroup1.GroupOpened = false;
			this.pictureGroup1.GroupSelected = false;
			this.pictureGroup1.IdentifierForControl = "pictureGroup1";
			this.pictureGroup1.LocalizedCoordsLanguage = "";
			this.pictureGroup1.Location = new System.Drawing.Point(0, 182);
			this.pictureGroup1.Name = "pictureGroup1";
			this.pictureGroup1.NumberOfSelectedAudiosInGroup = 0;
			this.pictureGroup1.NumberOfSelectedPicturesInGroup = 0;
			this.pictureGroup1.NumberOfSelectedVideosInGroup = 0;
			this.pictureGroup1.Size = new System.Drawing.Size(1381, 215);
			this.pictureGroup1.StaticContentControl = true;
			this.pictureGroup1.TabIndex = 85;
			this.pictureGroup1.SelectGroupToggleClicked += new System.EventHandler(this.pictureGroup_UseGroupToggleClicked);
			this.pictureGroup1.OpenGroupToggleClicked += new System.EventHandler(this.pictureGroup_OpenGroupToggleClicked);
			// 
			// groupButton1
			// 
			this.groupButton1.DatabaseKey = "GroupName.GroupAll";
			this.groupButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton1.Hilighted = false;
			this.groupButton1.IdentifierForControl = null;
			this.groupButton1.Location = new System.Drawing.Point(38, 88);
			this.groupButton1.Name = "groupButton1";
			this.groupButton1.SecureLogging = false;
			this.groupButton1.Size = new System.Drawing.Size(297, 81);
			this.groupButton1.StaticContentControl = false;
			this.groupButton1.TabIndex = 129;
			this.groupButton1.Text = null;
			this.groupButton1.TextAlignLocked = false;
			this.groupButton1.TextColorKey = "Form.Tab.Text";
			this.groupButton1.TextDatabaseKey = null;
			this.groupButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormNavigationPrimary;
			this.groupButton1.TextMargin = 0;
			this.groupButton1.TextMargins = new System.Drawing.Rectangle(45, 20, 0, 0);
			this.groupButton1.TextOpacity = ((byte)(255));
			this.groupButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.groupButton1.TextUseParentText = false;
			this.groupButton1.Trimming = System.Drawing.StringTrimming.Word;
			this.groupButton1.Click += new System.EventHandler(this.groupButton_Click);
			// 
			// tabLineImageBox1
			// 
			this.tabLineImageBox1.DatabaseKey = "GroupNameTab.VerticalLine";
			this.tabLineImageBox1.IdentifierForControl = "GroupNameTab.VerticalLine";
			this.tabLineImageBox1.Location = new System.Drawing.Point(335, 108);
			this.tabLineImageBox1.Name = "tabLineImageBox1";
			this.tabLineImageBox1.Size = new System.Drawing.Size(1, 61);
			this.tabLineImageBox1.StaticContentControl = false;
			this.tabLineImageBox1.TabIndex = 130;
			// 
			// tabLineImageBox2
			// 
			this.tabLineImageBox2.DatabaseKey = "GroupNameTab.VerticalLine";
			this.tabLineImageBox2.IdentifierForControl = "GroupNameTab.VerticalLine";
			this.tabLineImageBox2.Location = new System.Drawing.Point(632, 108);
			this.tabLineImageBox2.Name = "tabLineImageBox2";
			this.tabLineImageBox2.Size = new System.Drawing.Size(1, 61);
			this.tabLineImageBox2.StaticContentControl = false;
			this.tabLineImageBox2.TabIndex = 131;
			// 
			// tabLineImageBox3
			// 
			this.tabLineImageBox3.DatabaseKey = "GroupNameTab.VerticalLine";
			this.tabLineImageBox3.IdentifierForControl = "GroupNameTab.VerticalLine";
			this.tabLineImageBox3.Location = new System.Drawing.Point(929, 108);
			this.tabLineImageBox3.Name = "tabLineImageBox3";
			this.tabLineImageBox3.Size = new System.Drawing.Size(1, 61);
			this.tabLineImageBox3.StaticContentControl = false;
			this.tabLineImageBox3.TabIndex = 132;
			// 
			// cancelButton
			// 
			this.cancelButton.ButtonSize = new System.Drawing.Size(128, 128);
			this.cancelButton.Checked = false;
			this.cancelButton.DatabaseKey = "FormCopyright.DoNotAccept";
			this.cancelButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskControl;
			this.cancelButton.Hilighted = false;
			this.cancelButton.IdentifierForControl = null;
			this.cancelButton.Location = new System.Drawing.Point(630, 659);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.SecureLogging = false;
			this.cancelButton.Size = new System.Drawing.Size(183, 187);
			this.cancelButton.StaticContentControl = true;
			this.cancelButton.TabIndex = 133;
			this.cancelButton.Text = "cancelButton";
			this.cancelButton.TextAlignLocked = false;
			this.cancelButton.TextColorKey = null;
			this.cancelButton.TextDatabaseKey = "Common.Cancel";
			this.cancelButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.KioskControl;
			this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.cancelButton.TextMargin = 0;
			this.cancelButton.TextOpacity = ((byte)(255));
			this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.TextUseParentText = false;
			this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// FormSelectInputsByGroupChoices2XL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.progressLabel);
			this.Controls.Add(this.tabLineImageBox3);
			this.Controls.Add(this.tabLineImageBox2);
			this.Controls.Add(this.tabLineImageBox1);
			this.Controls.Add(this.genericTab1);
			this.Controls.Add(this._imageLimit);
			this.Controls.Add(this._imageLimitLabel);
			this.Controls.Add(this.scrollBar);
			this.Controls.Add(this.tN32ImageCell1);
			this.Controls.Add(this.tN32ImageCell2);
			this.Controls.Add(this.tN32ImageCell3);
			this.Controls.Add(this.tN32ImageCell4);
			this.Controls.Add(this.tN32ImageCell5);
			this.Controls.Add(this.tN32ImageCell6);
			this.Controls.Add(this.tN32ImageCell7);
			this.Controls.Add(this.tN32ImageCell8);
			this.Controls.Add(this.tN32ImageCell9);
			this.Controls.Add(this.tN32ImageCell10);
			this.Controls.Add(this.tN32ImageCell11);
			this.Controls.Add(this.tN32ImageCell12);
			this.Controls.Add(this.tN32ImageCell13);
			this.Controls.Add(this.tN32ImageCell14);
			this.Controls.Add(this.tN32ImageCell15);
			this.Controls.Add(this.tN32ImageCell16);
			this.Controls.Add(this.tN32ImageCell17);
			this.Controls.Add(this.tN32ImageCell18);
			this.Controls.Add(this.tN32ImageCell19);
			this.Controls.Add(this.tN32ImageCell20);
			this.Controls.Add(this.tN32ImageCell21);
			this.Controls.Add(this.tN32ImageCell22);
			this.Controls.Add(this.tN32ImageCell23);
			this.Controls.Add(this.tN32ImageCell24);
			this.Controls.Add(this.tN32ImageCell25);
			this.Controls.Add(this.tN32ImageCell26);
			this.Controls.Add(this.tN32ImageCell27);
			this.Controls.Add(this.tN32ImageCell28);
			this.Controls.Add(this.pictureGroup3);
			this.Controls.Add(this.totalSelectedBox);
			this.Controls.Add(this.genericTab4);
			this.Controls.Add(this.genericTab3);
			this.Controls.Add(this.genericTab2);
			this.Controls.Add(this.scrollDownBtn);
			this.Controls.Add(this.scrollUpBtn);
			this.Controls.Add(this.pictureGroup4);
			this.Controls.Add(this.pictureGroup2);
			this.Controls.Add(this.pictureGroup1);
			this.Controls.Add(this.groupButton4);
			this.Controls.Add(this.groupButton3);
			this.Controls.Add(this.groupButton2);
			this.Controls.Add(this.groupBackground);
			this.Controls.Add(this.bigBackground);
			this.Controls.Add(this.totalSelectedLabel);
			this.Controls.Add(this.groupButton1);
			this.MessageTextKey = "FormSelectInputsByGroupChoices.Message";
			this.Name = "FormSelectInputsByGroupChoices2XL";
			this.ShowInTaskbar = false;
			this.Text = "FormSelectInputsByGroupChoices2";
			this.Controls.SetChildIndex(this.groupButton1, 0);
			this.Controls.SetChildIndex(this.totalSelectedLabel, 0);
			this.Controls.SetChildIndex(this.bigBackground, 0);
			this.Controls.SetChildIndex(this.groupBackground, 0);
			this.Controls.SetChildIndex(this.groupButton2, 0);
			this.Controls.SetChildIndex(this.groupButton3, 0);
			this.Controls.SetChildIndex(this.groupButton4, 0);
			this.Controls.SetChildIndex(this.pictureGroup1, 0);
			this.Controls.SetChildIndex(this.pictureGroup2, 0);
			this.Controls.SetChildIndex(this.pictureGroup4, 0);
			this.Controls.SetChildIndex(this.scrollUpBtn, 0);
			this.Controls.SetChildIndex(this.scrollDownBtn, 0);
			this.Controls.SetChildIndex(this.genericTab2, 0);
			this.Controls.SetChildIndex(this.genericTab3, 0);
			this.Controls.SetChildIndex(this.genericTab4, 0);
			this.Controls.SetChildIndex(this.totalSelectedBox, 0);
			this.Controls.SetChildIndex(this.pictureGroup3, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell28, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell27, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell26, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell25, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell24, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell23, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell22, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell21, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell20, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell19, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell18, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell17, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell16, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell15, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell14, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell13, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell12, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell11, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell10, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell9, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell8, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell7, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell6, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell5, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell4, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell3, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell2, 0);
			this.Controls.SetChildIndex(this.tN32ImageCell1, 0);
			this.Controls.SetChildIndex(this.scrollBar, 0);
			this.Controls.SetChildIndex(this._imageLimitLabel, 0);
			this.Controls.SetChildIndex(this._imageLimit, 0);
			this.Controls.SetChildIndex(this.genericTab1, 0);
			this.Controls.SetChildIndex(this.tabLineImageBox1, 0);
			this.Controls.SetChildIndex(this.tabLineImageBox2, 0);
			this.Controls.SetChildIndex(this.tabLineImageBox3, 0);
			this.Controls.SetChildIndex(this.progressLabel, 0);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.ResumeLayout(false);
		}
		#endregion
		#region IKioskViewTransition Members

		/// <summary>
		/// Runs on each activation. _firstTime is reset so ProcessGroupComplete's first-time checks
		/// and choice dialog can run again, and _page becomes -1 so the first ShowPage never takes
		/// its same-page early return.
		/// </summary>
		public void KioskViewActivated()
		{
			// Paired with StopCheckingForMediaGone in KioskViewRemoved.
			StartCheckingForMediaGone();
			_formActive         = true;
			_groupingInProgress = false;
			_firstTime          = true;
			_page               = -1;

			// Make sure the controller knows what the setting is up to.
			MyController.EnteringForm(MAX_THUMBS_PER_PAGE, MAX_THUMBS_PER_GROUP, MAX_GROUPS_PER_PAGE, FUTURE_PAGE_CACHE_COUNT, PAST_PAGE_CACHE_COUNT, THUMBNAIL_SIZE);

			// Grab state info from the controller.
			_curGrouperIndex   = MyController.ActiveGroupIndex;
			// Both values are read after EnteringForm has passed the page geometry to the
			// controller; _curGrouperIndex must index _groupers before StartGrouping runs.
			_groupers          = MyController.AvailableGroupers;

			// Everything stays hidden while grouping runs; StartGrouping shows the progress
			// controls and ShowControls restores the rest.
			HideControls();
			// Removing before adding keeps exactly one subscription across repeated activations;
			// removing a handler that is not attached does nothing.
			MyController.ThumbnailReady -= new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.ThumbNailReadyHandler(MyController_ThumbnailReady);
			MyController.ThumbnailReady += new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.ThumbNailReadyHandler(MyController_ThumbnailReady);

			// Magic to let the Activated event finish processing and fire up the form BEFORE group.
			this.BeginInvoke(new MethodInvoker(this.StartGrouping));
		}

		/// <summary>
		/// Counts selected sources over all listed groups with one shared uniqueness list, so a
		/// source listed under a group and under its subgroup counts once. Returns 0 with no
		/// controller. The limit checks add the requested amount to this total.
		/// </summary>
		private int TotalSourcesSelected
		{
			get
			{
				int total = 0;
				if (this._groupArray == null)
				{
					return 0;
				}
				if (null == this.MyController)
				{
					return 0;
				}
				List<ISource2> uniqueSources = new List<ISource2>();
				foreach (IGroupInfo2 tmpGroupInfo in this._groupArray)
				{
					ArrayList list = this.MyController.ImagesInGroup(tmpGroupInfo.SourceList);
					total += this.GetNumberSelected(list, uniqueSources);
				}
				return total;
			}
		}

		/// <summary>
		/// Hide the controls while the form is loading.
		/// </summary>
		private void HideControls()
		{
			// Hides the progress and cancel controls, the grid, the bars, the tabs and buttons,
			// the separators and all counters.
			progressBar.Visible           = progressLabel.Visible = false;
			cancelButton.Visible = cancelButton.Visible = false;
			
			HideImageCells();
			this.HidePictureGroups();

			GroupTabXL tmpTab;
			for ( int i = 0; i < this._groupTabs.Length; ++i )
			{
				tmpTab         = this._groupTabs[i];
				tmpTab.Visible = false;
			}

			ImageButtonEx tmpButton;
			for ( int i = 0; i < this._groupButtons.Length; ++i )
			{
				tmpButton         = this._groupButtons[i];
				tmpButton.Visible = false;
			}
			
			tabLineImageBox1.Visible = tabLineImageBox2.Visible = tabLineImageBox3.Visible = false;

			scrollBar.Visible                = false;
			scrollUpBtn.Visible = scrollDownBtn.Visible   = false;
			totalSelectedLabel.Visible = totalSelectedBox.Visible = false;
			
			
			_imageLimit.Visible = false;
			_imageLimitLabel.Visible = false;
		}

		/// <summary>
		/// Also clears GroupSelected and puts the gray placeholder back in every viewer, so images
		/// from an earlier grouping or page do not show when bars reappear.
		/// </summary>
		private void HidePictureGroups()
		{
			foreach (PictureGroup2XL tmpPg in this._pictureGroups) {
				tmpPg.Visible = false;
				tmpPg.GroupSelected = false;
				foreach (ImaViewer imaViewer in tmpPg.ImageViewers) {
					imaViewer.PreRenderedImageSource = GrayBitmap;
					imaViewer.Visible = false;
				}
			}
		}

		/// <summary>
		/// Clears ImageID and VideoTime as well as visibility; PAINTING_THUMBS sets them again for
		/// each cell it fills.
		/// </summary>
		private void HideImageCells()
		{
			foreach (IBatchSelectionImageCell3 tmpCell in this._imageCells) {
				tmpCell.PleaseWaitVisible = false;
				tmpCell.PictureVisible = false;
				tmpCell.Visible     = false;
				tmpCell.ImageID = "";
				tmpCell.VideoTime = "";
			}
		}
		/// <summary>
		/// Show the controls that are normally visible after the groups have been filtered.
		/// </summary>
		private void ShowControls()
		{
			// Counts the tabs and the group-all button made visible; the count picks how many
			// separator lines are shown.
			int visible = 0;

			// Show appropriate tabs
			int i;
			// Slot i stands for grouper i. The group-all grouper gets no tab, so its slot keeps
			// the hidden state from HideControls and may hold a button instead.
			for ( i = 0; i < this._groupers.Length && i < this._groupTabs.Length; ++i )
			{
				if ( this._groupers[i].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME )
				{
					continue;
				}
				this._groupTabs[i].CreativeTabDatabaseKey = "GroupName." + this._groupers[i].Name;
				this._groupTabs[i].IdentifierForControl = "GroupName." + this._groupers[i].Name;
				// Grouper-specific tab backgrounds are used only when a "Selected" image exists
				// under that key; otherwise the tab keeps its default backgrounds.
				if ( this._media.GetBitmap("GroupNameTab."+this._groupers[i].Name+"Selected") != null )
				{
					this._groupTabs[i].SelectedBackgroundDatabaseKey = "GroupNameTab."+this._groupers[i].Name+"Selected";
					this._groupTabs[i].RegularBackgroundDatabaseKey = "GroupNameTab."+this._groupers[i].Name+"UnSelected";
				}
				// genericTab_Click parses this tag back as the index into _groupers.
				this._groupTabs[i].Tag = i.ToString();
				if ( i == this._curGrouperIndex )
				{
					this._groupTabs[i].SelectedMode = true;
				}
				else
				{
					this._groupTabs[i].SelectedMode = false;
				}
				this._groupTabs[i].Visible = true;
				visible++;

				// Remove the extra button
				this._groupButtons[i].Visible = false;
			}

			// The empty loop leaves i at the first slot whose tab is hidden, or at 4; the
			// group-all button goes there. E.g. groupers Folder, Date, All: tabs 0 and 1 show, i
			// stops at 2 and button 2 gets the group-all label.
			if ( this.IPRController.IsGroupByAllAllowed )
			{
				// Count how many tabs are visible
				for ( i = 0; i < this._groupButtons.Length && this._groupTabs[i].Visible; ++i )
				{
				}

				// Find the all grouper
				for ( int j = 0; j < this._groupers.Length && this._groupButtons.Length > i; ++j )
				{
					// The button's tag is its slot i, which groupButton_Click uses as an index
					// into _groupers. After placing it, i moves past the slot so the trailing loop
					// hides only the buttons after it.
					if ( this._groupers[j].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME )
					{
						this._groupButtons[i].TextDatabaseKey = "GroupName." + this._groupers[j].Name;
						// The grouper's button graphic is used only when the media has one;
						// otherwise only the text key changes.
						if ( this._media.GetButtonGraphic("GroupName." + this._groupers[j].Name,ButtonGraphicType.Regular) != null )
						{
							this._groupButtons[i].DatabaseKey = "GroupName." + this._groupers[j].Name;
						}
						this._groupButtons[i].Tag = i.ToString();
						if ( i == this._curGrouperIndex )
						{
							this._groupButtons[i].Hilighted = true;
						}
						else
						{
							this._groupButtons[i].Hilighted = false;
						}
						this._groupButtons[i].Visible = true;
						visible++;
						i++;
						break;
					}
				}
			}

			// Hides every button slot after the last one used, including all four when group-all
			// is not allowed and no tabs show.
			for ( ; i < this._groupButtons.Length; ++i )
			{
				this._groupButtons[i].Visible = false;
			}

			// Lines sit between slots: two visible items need one line, three need two, four need
			// three; zero or one needs none.
			switch ( visible )
			{
				case 2:
					this.tabLineImageBox1.Visible = true;
					this.tabLineImageBox2.Visible = this.tabLineImageBox3.Visible = false;
					break;
				case 3:
					this.tabLineImageBox1.Visible = this.tabLineImageBox2.Visible = true;
					this.tabLineImageBox3.Visible = false;
					break;
				case 4:
					this.tabLineImageBox1.Visible = this.tabLineImageBox2.Visible = this.tabLineImageBox3.Visible = true;
					break;
				default:
					this.tabLineImageBox1.Visible = this.tabLineImageBox2.Visible = this.tabLineImageBox3.Visible = false;
					break;
			}
						
			scrollBar.Visible                    = true;
			scrollUpBtn.Visible = scrollDownBtn.Visible       = true;
			totalSelectedLabel.Visible = totalSelectedBox.Visible = true;
			// The limit controls appear only for a limited transfer, but the limit text is filled
			// in either way.
			_imageLimitLabel.Visible = this.IPRController.IsImageTransferLimited;
			_imageLimitLabel.Enabled = this.IPRController.IsImageTransferLimited;
			_imageLimit.Visible = this.IPRController.IsImageTransferLimited;
			_imageLimit.Enabled = this.IPRController.IsImageTransferLimited;
			_imageLimit.Text = this.IPRController.ImageLimit.ToString();
		}

		/// <summary>
		/// Forces the display of a the given thumbnail page.
		/// </summary>
		/// <param name="page">Page to display.</param>
		private void ForceShowPage( int page )
		{
			// Clearing _page defeats ShowPage's same-page check, so the current page is repainted
			// after regrouping or after a bar is opened or closed.
			this._page = -1;
			this.ShowPage( page );
	    }
		/// <summary>
		/// Displays a given thumbnail page.
		/// </summary>
		/// <param name="page">The page to display.</param>
		private void ShowPage( int page )
		{
			// Already showing the page so just return
			if ( this._page == page )
			{
				// Clearing the flag here matters because the scroll handlers set it before
				// calling, and PageChanged, the other place that clears it, is not reached on this
				// path.
				this._pageChangeInProgress = false;
				return;
			}

			// A request past the end is clamped; e.g. page 5 with LastPage 2 shows page 2.
			if ( page > this.LastPage )
			{
				this._page = this.LastPage;
			}
			else
			{
				this._page = page;
			}

			// Set up the scroll controls
			bool scroll = LastPage != 0;
			// With one page (LastPage 0) the arrows and track bar are disabled; otherwise the
			// track bar spans 0..LastPage.
			this.scrollUpBtn.Enabled = this.scrollDownBtn.Enabled = scroll;
			if ( scroll )
			{
				scrollBar.Enabled = true;
				scrollBar.Minimum                                = 0;
				scrollBar.Maximum                                = LastPage;
				scrollBar.Value                                  = this._page;
			}
			else
			{
				scrollBar.Enabled = false;
			}

			// Paint the gray boxes in the thumbnail areas
			int i;
			// Paints rows from _startingIndex until four rows are used or the groups run out. Each
			// pass reads and advances the cursor _currentGroupIndex, _paintingState and
			// _currentThumbIndex, which every caller first loads from _pageContextArray;
			// _startingIndex is nonzero only after a bar toggle, leaving rows above the clicked
			// bar untouched.
			for ( i = this._startingIndex; i < MAX_GROUPS_PER_PAGE && this._currentGroupIndex < this._groupArray.Count; ++i )
			{
				switch ( this._paintingState )
				{
				    case PaintingState.PAINTING_GROUP:
					{

						// A bar covers its row, so that row's seven cells are hidden.
						for ( int j = i * MAX_THUMBS_PER_GROUP; j < (i * MAX_THUMBS_PER_GROUP) + MAX_THUMBS_PER_GROUP; j++ )
						{
							this._imageCells[j].Visible = false;
						}

						PictureGroup2XL pg              = this._pictureGroups[i];
						IGroupInfo2 tmpGi               = this._groupArray[this._currentGroupIndex] as IGroupInfo2;
						ArrayList images                = MyController.ImagesInGroup( tmpGi.SourceList );
						int numberOfPictures            = MyController2.NumberOfFileTypesInGroup( images, "Image" );
						int numberOfVideos              = MyController2.NumberOfFileTypesInGroup( images, "Video" );
						int numberOfAudios              = MyController2.NumberOfFileTypesInGroup( images, "Audio" );
						// Others are whatever the "All" count has beyond pictures, videos and
						// audio.
						int numberOfOthers              = MyController2.NumberOfFileTypesInGroup( images, "All" ) - (numberOfPictures + numberOfVideos + numberOfAudios);

						pg.NumberOfItemsInGroup(numberOfPictures, numberOfVideos, numberOfAudios, numberOfOthers);

						List<ISource2> uniqueSelectedImages = new List<ISource2>();
						// The bar shows as selected only when every image is selected; an empty
						// image list counts as selected because 0 equals 0.
						pg.GroupSelected                = this.GetNumberSelected(images,uniqueSelectedImages) == images.Count;
						
						pg.NumberOfSelectedPicturesInGroup = MyController2.NumberOfSelectedFileTypesInGroup( images, "Image" );
						pg.NumberOfSelectedVideosInGroup   = MyController2.NumberOfSelectedFileTypesInGroup( images, "Video" );
						pg.NumberOfSelectedAudiosInGroup   = MyController2.NumberOfFileTypesInGroup( images, "Audio" );
						
						// The group's own GroupSelected attribute follows what the bar shows.
						if ( pg.GroupSelected == true )
						{
							tmpGi.SetTrampAttribute("GroupSelected",true);
						}
						else
						{
							tmpGi.SetTrampAttribute("GroupSelected",false);
						}

						pg.SetBackgroundOnly( false, false );
						pg.GroupOpened      = this.MyController.GetGroupOpened( tmpGi );
						// Only the last folder of a path-like group name is shown.
						pg.GroupNameText    = this.StripLeadingFolders( tmpGi.Name );
						pg.GroupLabelText   = pg.NumberOfItemsInGroupString;

						// The tag lets the bar's toggle handlers and
						// UpdatePictureGroupSelectedCount find the group, the bar's row and the
						// group's position in _groupArray.
						pg.Tag = new GroupInfoContext( this._groupArray[this._currentGroupIndex] as IGroupInfo2, i, this._currentGroupIndex );

						// Viewers get the gray placeholder until DoThumbnailReadyProcessing
						// replaces it; viewers past the group's image count are hidden along with
						// their video glyphs.
						ImaViewer[] imaViewers = pg.ImageViewers;
						ImageBox[] videoGlyphLabels   = pg.VideoGlyphs;
						for ( int j = 0; j < imaViewers.Length; ++j )
						{
							imaViewers[j].PreRenderedImageSource  = GrayBitmap;
							if ( j < images.Count ) { //Kludge to make sure max of 28 thumbs per page
								imaViewers[j].Visible = true;
								ISource2 tmpSource = images[j] as ISource2;
								if ( this.MyController2.IsVideoSource( tmpSource ) )
								{
									// Video glyph
									videoGlyphLabels[j].Visible = true;
								}
								else
								{
									videoGlyphLabels[j].Visible = false;
								}
							}
							else
							{
								imaViewers[j].Visible = false;
								videoGlyphLabels[j].Visible = false;
								
							}
						}

						pg.Visible = true;
						// An opened bar switches to thumbnail painting so the next row holds its
						// first seven images; a closed bar moves straight on to the next group.
						if ( pg.GroupOpened == true )
						{
							this._paintingState = PaintingState.PAINTING_THUMBS;
							this._currentThumbIndex        = 0;
						}
						else
						{
							this._currentGroupIndex++;
						}
						break;
					}
			    	case PaintingState.PAINTING_THUMBS:
					{
						// The row's bar becomes background-only so the row shows cells;
						// DoThumbnailReadyProcessing checks IsBackgroundOnly to route a ready
						// image to a cell rather than a bar viewer.
						this._pictureGroups[i].SetBackgroundOnly( true, false );

						IGroupInfo2 tmpGi = this._groupArray[this._currentGroupIndex] as IGroupInfo2;
						ArrayList list = MyController.ImagesInGroup( tmpGi.SourceList );

						// Fills cells 7*i to 7*i+6. E.g. a 10-image group opened on row 1: row 2
						// takes images 1-7 in cells 14-20, row 3 takes images 8-10 in cells 21-23,
						// and cells 24-27 are hidden.
						int j = MAX_THUMBS_PER_GROUP * i;
						while ( j < (MAX_THUMBS_PER_GROUP * i) + MAX_THUMBS_PER_GROUP && this._currentThumbIndex < list.Count )
						{
							// ImageID is the one-based position of the image within its group, not
							// within the page.
							int currentImageID                  = this._currentThumbIndex + 1;
							this._imageCells[j].ImageID         = currentImageID.ToString();
							this._imageCells[j].UseAlternateProductText = true;
							ISource2 tmpSource                  = list[this._currentThumbIndex] as ISource2;
							this._imageCells[j].AlternateProductText    = System.IO.Path.GetFileNameWithoutExtension(tmpSource.OriginalFileName);
							// The source stored in Tag is what tN32ImageCell1_ImageCellTouched
							// reads and updates.
							this._imageCells[j].Tag = tmpSource;
							this._imageCells[j].PictureVisible = false;
							// The cell shows selected (Quantity 1) only when the attribute's
							// string is exactly "true".
							object isSelected = tmpSource.GetTrampAttribute("selected");
							if ( isSelected != null && isSelected.ToString() == "true" ) {
								this._imageCells[j].Quantity = 1;
							} else {
								this._imageCells[j].Quantity = 0;
							}
							
							SetVideoMode(tmpSource, _imageCells[j]);

							this._imageCells[j].Visible = true;
							this._imageCells[j].Update();
							j++;
							this._currentThumbIndex++;
						}

						// After the group's last image is placed, painting returns to bars for the
						// next group and the rest of this row's cells are hidden.
						if ( this._currentThumbIndex == list.Count )
						{
							this._paintingState = PaintingState.PAINTING_GROUP;
							this._pictureGroups[i].SetBackgroundOnly( true, true );
						    this._currentGroupIndex++;

						    for ( ; j < (MAX_THUMBS_PER_GROUP * i) + MAX_THUMBS_PER_GROUP; j++ )
						    {
							  this._imageCells[j].Visible = false;
						    }
						}
						break;
					}
				}
			}

			// Make sure the remaining picture group controls are not visible
			for ( ; i < MAX_GROUPS_PER_PAGE; ++i )
			{
				// Rows not reached this time are hidden, bar and cells alike.
				this._pictureGroups[i].Visible     = false;

				for ( int j = MAX_THUMBS_PER_GROUP * i; j < (MAX_THUMBS_PER_GROUP * i) + MAX_THUMBS_PER_GROUP; j++ )
				{
					this._imageCells[j].Visible       = false;
				}
			}

			// _startingIndex applies to one paint only; the next page change starts at row 0
			// again.
			this._startingIndex = 0;
			// The wait indicator goes on the first cell that is still waiting for its picture.
			PleaseWaitNextCell();
			if ( this._firstTime )
			{
				this._firstTime = false;
			}

			// PageChanged reports the page to the controller and clears _pageChangeInProgress. Off
			// the UI thread it is queued with BeginInvoke; on it, an exception is logged rather
			// than passed back to the scroll handler.
			if ( this.InvokeRequired )
			{
                this.BeginInvoke( new EventHandler(this.PageChanged), new object[] {this, null} );
			}
			else
			{
				try
				{
					this.PageChanged( this, null );
				}
				catch (Exception ex)
				{
					this._logger.LogErr( "Error trying to call PageChanged {0}", ex.ToString() );
				}
			}
	    }

		/// <summary>
		/// Shows the wait indicator on one cell at a time: the first visible cell without a
		/// picture. DoThumbnailReadyProcessing calls it again after each filled cell, so the
		/// indicator moves forward through the page.
		/// </summary>
		private void PleaseWaitNextCell()
		{
			foreach (IBatchSelectionImageCell3 tmp in this._imageCells) {
				if ( tmp.Visible && !tmp.PictureVisible )
				{
					tmp.PleaseWaitVisible = true;
					break;
				}
			}
		}

		/// <summary>
		/// Acts only when the controller implements IController2. Video cells become selectable in
		/// video mode with a glyph, and selection is minimized when the UM_VIDEO_EXTRACTION_ENABLED
		/// user-mode setting is hidden or disabled. Non-video cells have all video state and the
		/// time text cleared.
		/// </summary>
		private void SetVideoMode(ISource2 imageSource, IBatchSelectionImageCell3 cell)
		{
			if ( this.Controller is FormSelectInputsByGroupChoices2.IController2 )
			{
				if ( this.MyController2.IsVideoSource( imageSource ) )
				{
					UserModeSetting setting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
					if (setting.Hidden || !setting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED")) {
						cell.MinimizedSelection = true;
					}
					cell.VideoMode = true;
					cell.VideoSelectable = true;
					cell.ShowVideoGlyph = true;
				}
				else
				{
					cell.ShowVideoGlyph = false;
					cell.VideoMode      = false;
					cell.VideoSelectable= false;
					cell.VideoTime      = "";
				}
			}

			cell.Update();
		}


		/// <summary>
		/// Returns true at the first source whose "selected" attribute reads "true", and false for
		/// an empty list. A source whose lookup throws counts as not selected.
		/// </summary>
		private bool SourceIsSelected( ArrayList sources )
		{
			bool selected = false;

			foreach ( ISource2 imageSource in sources )
			{
				try
				{
					if ( imageSource.GetTrampAttribute("selected") != null && imageSource.GetTrampAttribute("selected").ToString() == "true")
					{
						selected = true;
						break;
					}
				}
				catch
				{
				}
			}

			return selected;
		}
		/// <summary>
		/// Counts sources marked "true" that are not yet in uniqueSelectedSources and adds them to
		/// it, so one list passed across several groups counts each source once. With null, a local
		/// list is used and only repeats within sources are skipped. A source whose lookup throws
		/// is skipped.
		/// </summary>
		private int GetNumberSelected( ArrayList sources, List<ISource2> uniqueSelectedSources )
		{
			if (uniqueSelectedSources == null)
			{
				uniqueSelectedSources = new List<ISource2>();
			}

			int total = 0;

			foreach ( ISource2 imageSource in sources )
			{
				try
				{
					if ( imageSource.GetTrampAttribute("selected") != null && imageSource.GetTrampAttribute("selected").ToString() == "true" && !uniqueSelectedSources.Contains(imageSource))
					{
						uniqueSelectedSources.Add(imageSource);
						total++;
					}
				}
				catch
				{
				}
			}

			return total;
		}

		/// <summary>
		/// Records the bar's opened state on the group as its GroupOpened attribute.
		/// </summary>
		private void SetGroupOpened( IGroupInfo2 groupInfo, bool val )
		{
			groupInfo.SetTrampAttribute("GroupOpened",val);
		}

		/// <summary>
		/// Ignored once the form is inactive. Update makes the newly painted controls draw before
		/// the controller hears about the page.
		/// </summary>
		private void PageChanged( object newPage, EventArgs args )
		{
			if (!_formActive)
			{
				return;
			}

			this.Update();
			MyController.PageChanged( _page );
			this._pageChangeInProgress = false;
		}

		/// <summary>
		/// The method that starts the grouping process for the form.
		/// </summary>
		protected virtual void StartGrouping()
		{
			// Requires _curGrouperIndex to index _groupers. A grouper with a null RootGroup has
			// not grouped yet, so grouping runs and its events drive the progress bar until
			// CompletedEvent calls ProcessGroupComplete. A grouper that already has a root is
			// reused and completed at once.
			totalSelectedBox.Text = "0";
			if ( this._groupers[this._curGrouperIndex].RootGroup == null )
			{    // Granularity change requires that the group be recalculated.
				this._groupingInProgress       = true;
				this._groupingCancelled        = false;
				this.progressBar.Value         = 0;
				GuiUtils.SetProgressBarColors(this.progressBar,Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
				this.progressBar.Visible       = progressLabel.Visible      = true;
				// The cancel button appears during grouping only when group-all is allowed.
				cancelButton.Visible = cancelButton.Visible = this.IPRController.IsGroupByAllAllowed;
				// Subscribed before BeginGrouping so no event is missed; ProcessGroupComplete
				// removes the handler.
				MyController.GroupEvent       += new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.GroupingEventHandler(this.MyController_GroupEvent);
				MyController.BeginGrouping( this._curGrouperIndex );
			}    // No need to re-calc group
			else
			{
				// On the reuse path the controller is told which grouper is active, since no
				// grouping call does it here.
				MyController.ActiveGroupIndex = this._curGrouperIndex;
				this.ProcessGroupComplete();
			}
		}

		/// <summary>
		/// Ensures the onscreen progress bar is in-sync with the actual grouping progress.  It also handles
		/// the case for the grouping process being cancelled.
		/// </summary>
		/// <param name="args">Contains the current state, progress, and error messages regarding the grouping process.</param>
		protected virtual void MyController_GroupEvent( Velneto.RetailPlatform.Input.Grouping.GroupEventArgs args )
		{
			// Events can come from the grouping thread; the handler re-queues itself on the UI
			// thread and handles the event there. Any exception, including a progress value
			// outside the bar's range, is logged and not rethrown.
			try
			{
				// Don't use this.Invoke, this.BeginInvoke or this.EndInvoke.  None of these will
				// perform satisfactorily when a modal form is open.
				if ( this.InvokeRequired )
				{
					this.BeginInvoke( new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.GroupingEventHandler( this.MyController_GroupEvent ), new object[] { args } );
				}
				else
				{
					if ( args._groupEventType == Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.StartEvent )
					{    // Group Started
						this._logger.LogInfo( "Group - Start event" );
					}
					else if ( args._groupEventType == Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.ErrorEvent )
					{
						this._logger.LogErr( "Group - Error event = " + args._error );
					}
					else if ( args._groupEventType == Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.ProgressEvent )
					{
						this.progressBar.Value = args._progress;
						this._logger.LogDebug( "Group - Progress event = " + args._progress.ToString() );
					}
					else if ( args._groupEventType == Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.CancelEvent )
					{    // Group Cancelled before complete
						this._logger.LogInfo( "Group - Cancel event" );
						// Cancel only sets the flag; VerifyStartOver reads it to skip confirmation
						// when group-all is not allowed.
						this._groupingCancelled = true;
					}
					else if ( args._groupEventType == Velneto.RetailPlatform.Input.Grouping.GroupEventArgs.GroupEventType.CompletedEvent )
					{    // Group Complete
						// Completion is handled on the UI thread, so ProcessGroupComplete can
						// touch controls.
						this.ProcessGroupComplete();
					}
					else
					{
						this._logger.LogWarn( "MyController_GroupEvent args parameter was not of type GroupEventArgs." );
					}
				}
			}
			catch ( Exception exc )
			{
				this._logger.LogErr( "MyController_GroupEvent caught an exception : " + exc );
			}
		}

		/// <summary>
		/// Ensures the onscreen progress bar is in-sync with the actual grouping progress.  It also handles
		/// the case for the grouping process being cancelled.
		/// </summary>
		protected void ProcessGroupComplete()
		{
			// Removing the handler is harmless on the reuse path from StartGrouping, where none
			// was attached.
			this.progressBar.Value = 100;
			MyController.GroupEvent -= new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.GroupingEventHandler( this.MyController_GroupEvent );
			this._groupingInProgress   = false;
			this.progressBar.Visible   = progressLabel.Visible = false;
			this.cancelButton.Visible  = this.cancelButton.Visible = false;
			this._logger.LogInfo( "Group - Done event" );
			// Both fields become the grouper's root; CreateGroupArray walks _currentGroup and
			// CreateAllGroupsArray walks _rootGroup.
			this._currentGroup         = this._rootGroup       = this._groupers[this._curGrouperIndex].RootGroup;

			// No root: with group-all allowed the form leaves and hands control to group-all;
			// otherwise it starts over.
			if ( this._rootGroup == null )
			{
				if ( this.IPRController.IsGroupByAllAllowed )
				{
					// Group all has been selected so let the Form know about it
					this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;
					this.LeavingForm();
					MyController.GroupAllPressed( true );
					return;
				}

				// If we get here the Form is in a bad state because a grouper rejected all of images so just go back to start over.
				this.HandleStartOver();
				return;
			}

			// First display only: folder or album grouping with fewer groups than
			// _groupByFolderThreshold, fewer sources than the controller's ImageThreshold, and
			// group-all allowed skips this form for group-all. E.g. threshold 2 and a single
			// folder group gives 1 < 2.
			if ( this._firstTime )
			{
				if ( this._groupers[this._curGrouperIndex].Name == GROUP_BY_FOLDER_NAME || this._groupers[this._curGrouperIndex].Name == GROUP_BY_ALBUM )
				{
					int groupCount = this.CreateAllGroupsArray().Count;
					if ( groupCount < this._groupByFolderThreshold && MyController.TotalImageSources < MyController.ImageThreshold && this.IPRController.IsGroupByAllAllowed )
					{
						// Folders has been selected so let the Form know about it
						this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;
						this.LeavingForm();
						MyController.GroupAllPressed( true );
						return;
					}
				}
			}

			// If the dialog choice should be shown and this is the first time the form will be displayed then show the dialog.
			if ( MyController.ShowChoiceDialog && this._firstTime )
			{
				// The choice dialog is offered only when the active grouper is by folder or by
				// album.
				if ( this._groupers[this._curGrouperIndex].Name == GROUP_BY_FOLDER_NAME || this._groupers[this._curGrouperIndex].Name == GROUP_BY_ALBUM )
				{
					// Determine if the dialog is allowed to be shown.
					ArrayList titleArray = new ArrayList();

					// include Group By Folder button only if there are 2 or more folders
					int groupCount = this.CreateAllGroupsArray().Count;
					// Options keep grouper order. Folder needs at least _groupByFolderThreshold
					// groups; date is always offered; group-all only when allowed; album only when
					// the controller allows it.
					for ( int i = 0; i < this._groupers.Length; ++i )
					{
						if ( this.IPRController.IsGroupByAllAllowed == false && this._groupers[i].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME )
						{
							continue;
						}
						else if (
							( this._groupers[i].Name == GROUP_BY_FOLDER_NAME && groupCount >= this._groupByFolderThreshold ) ||
							this._groupers[i].Name == GROUP_BY_DATE_NAME     ||
							this._groupers[i].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME || ( this._groupers[i].Name == GROUP_BY_ALBUM && this.IPRController.IsGroupByAlbumAllowed ) )
						{    // Create the list of dialog options...
							titleArray.Add( this._groupers[i].Name );
						}
					}

					// Builds matching comma-separated key lists; e.g. GroupByFolder and
					// GroupByDate give "ViewByButton.GroupByFolder,ViewByButton.GroupByDate" and
					// "GroupName.GroupByFolder,GroupName.GroupByDate".
					StringBuilder builderButton = new StringBuilder();
					StringBuilder builderLabel  = new StringBuilder();
					for ( int i = 0; i < titleArray.Count; ++i )
					{
						if ( i > 0 )
						{
							builderButton.Append( ',' );
							builderLabel.Append( ',' );
						}
						builderButton.Append( "ViewByButton." + titleArray[i] );
						builderLabel.Append( "GroupName." + titleArray[i] );
					}

					// Construct the dialog
					KioskMessageBoxXL kmbViewBy   = new KioskMessageBoxXL();
					kmbViewBy.ButtonDatabaseKeys  = builderButton.ToString();
					kmbViewBy.LabelDatabaseKeys   = builderLabel.ToString();
					// The folder-specific message is used when folder is the first option.
					if ( titleArray[0].ToString() == GROUP_BY_FOLDER_NAME )
					{
						kmbViewBy.MessageDatabaseKey   = "ViewByDialogMessageFolders";
					}
					else
					{
						kmbViewBy.MessageDatabaseKey   = "ViewByDialogMessage";
					}
					kmbViewBy.Owner               = this;
					// Left alone for DIALOG_AUTO_DISMISS_TIMEOUT seconds, the dialog answers with
					// button 0, the first option.
					kmbViewBy.AutoDismissSeconds  = DIALOG_AUTO_DISMISS_TIMEOUT;
					kmbViewBy.AutoDismissButtonIndex   = 0;
					kmbViewBy.ShowDialog();

					// Mark the selected group
					if ( titleArray[kmbViewBy.ButtonPressed].ToString() == GROUP_BY_DATE_NAME )
					{
						// Choosing date regroups with the date grouper: the highlight moves to its
						// button and StartGrouping is queued, so this pass stops and a new
						// completion follows.
						kmbViewBy.Dispose();

						// Force outselves to switch to the GroupByDate grouper
						for ( int i = 0; i < this._groupers.Length; ++i )
						{
							if ( this._groupers[i].Name == GROUP_BY_DATE_NAME )
							{
								// Let the Form know it as well
								this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;

								// Only the buttons' highlight changes here; tabs are not updated
								// on this path.
								this._groupButtons[this._curGrouperIndex].Hilighted    = false;
								this._curGrouperIndex = i;
								this._groupButtons[this._curGrouperIndex].Hilighted    = true;
								this.BeginInvoke( new MethodInvoker( this.StartGrouping ) );
								return;
							}
						}
					}
					else if ( titleArray[kmbViewBy.ButtonPressed].ToString() == GroupSortAlgBase.ALL_GROUPER_ALG_NAME )
					{
						// Choosing group-all leaves the form; any other choice falls through and
						// shows the current grouping.
						kmbViewBy.Dispose();
						this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;
						this.LeavingForm();
						MyController.GroupAllPressed( true );
						return;
					}
				}
			}

			// Restores the form's message key after the grouping phase.
			this.MessageTextKey                = "FormSelectInputsByGroupChoices.Message";

			// Order matters: CreateGroupArray fills _groupArray and builds _pageContextArray,
			// which the controller and the page 0 lookup below need.
			this.ShowControls();

			// Make sure the thumbnails are cached so we can quickly display them
			this.CreateGroupArray();

			MyController.ActiveGroupArray = this._groupArray;

			// Page 0's stored start is loaded into the paint cursor, as every ShowPage caller must
			// do.
			PageContext pgContext                  = this._pageContextArray[0] as PageContext;
			this._currentGroupIndex                = pgContext._startGroupIndex;
			this._paintingState                    = pgContext._initialPagePaintingState;
			this._currentThumbIndex                = pgContext._startThumbIndex;

			this.UpdateTotalPicturesSelected();

			this.ForceShowPage( 0 );
		}

		/// <summary>
		/// Update the total number of pictures selected.
		/// </summary>
		protected void UpdateTotalPicturesSelected()
		{
			// One uniqueness list spans all groups, so a source listed under a group and its
			// subgroup is counted once.
			int total = 0;
			List<ISource2> uniqueSelectedImages = new List<ISource2>();
			for ( int i = 0; i < this._groupArray.Count; ++i )
			{
				IGroupInfo2 tmpGroupInfo = this._groupArray[i] as IGroupInfo2;
				ArrayList list           = this.MyController.ImagesInGroup( tmpGroupInfo.SourceList );
				total += this.GetNumberSelected( list, uniqueSelectedImages );
			}

			totalSelectedBox.Text = total.ToString();
		}
		/// <summary>
		/// Fills the group array with the valid groups.
		/// </summary>
		protected void CreateGroupArray()
		{
			// Refills _groupArray from _currentGroup, then rebuilds the page contexts, which
			// depend on it.
			this._groupArray.Clear();

			this.AddGroupToArray(this._currentGroup, _groupArray);

			this.CreatePageContextArray();
		}
		/// <summary>
		/// Create the array for all groups (corresponds to no filtering).
		/// </summary>
		/// <returns>ArrayList containg all of the groups.</returns>
		protected ArrayList CreateAllGroupsArray()
		{
			// Returns a new list from _rootGroup without touching _groupArray; used to count
			// groups and to look for any selection.
			ArrayList allGroups = new ArrayList();
			this.AddGroupToArray (this._rootGroup, allGroups);
			return allGroups;
		}
		/// <summary>
		/// Adds all of the groups that have categorized pictures to the given array.
		/// </summary>
		/// <param name="groupInfo">Contains the categorization information for the grouping chosen.</param>
		/// <param name="groupArray">The ArrayList to add the valid groups to.</param>
		protected void AddGroupToArray( IGroupInfo groupInfo, ArrayList groupArray )
		{
			// Depth-first walk with each group before its subgroups. A group is listed when it has
			// sources and the controller says they include desired sources; subgroups are walked
			// either way, so a parent and child can both be listed. An exception is logged and
			// ends the walk of that subtree.
			if(groupInfo != null && MyController != null )
			{
				try
				{
					if ( groupInfo.NumberOfSources > 0 && MyController.GroupContainsDesiredSources( groupInfo.SourceList ) ) {
						groupArray.Add( groupInfo );
					}

					foreach ( IGroupInfo tmpGroup in groupInfo.SubGroups )
					{
						this.AddGroupToArray( tmpGroup, groupArray );
					}
				}
				catch ( Exception ex )
				{
					this._logger.LogErr( "AddGroupToArray - groupInfo or MyController was invalid. {0}", ex.ToString() );
				}
			}
			else
			{
				this._logger.LogErr( "AddGroupToArray - groupInfo or MyController was invalid. Could be due to Memory Corruption." );
			}
		}

		/// <summary>
		/// Creates an array that maps pages with the necessary context for how they should be displayed.
		/// Pages with "context" includes:  Starting display group, and initial state (displaying group bars or displaying contents).
		/// </summary>
		protected void CreatePageContextArray()
		{
			// Runs ShowPage's row logic without drawing to record where each page starts. Per page
			// it stores the cursor, then spends up to four rows: a closed bar moves to the next
			// group, an opened bar switches to thumbnails, and each thumbnail row moves seven
			// images on until the group is done.
			if ( this._pageContextArray != null )
			{
				this._pageContextArray.Clear();
			}

			// Capacity is one context per page, 0..LastPage.
			this._pageContextArray           = new ArrayList( this.LastPage + 1 );

			int       startGI                = 0;
			int       startTI                = 0;
			PaintingState pState                 = PaintingState.PAINTING_GROUP;

			// E.g. groups A closed, B opened with 10 images, C closed: page 0 starts (bar, 0, 0)
			// and uses rows A, B's bar, images 1-7, images 8-10; page 1 starts (bar, 2, 14) and
			// shows C. In bar state the leftover thumb index is not read.
			for ( int pageNum = 0; pageNum < (this.LastPage + 1); pageNum++ )
			{
				this._pageContextArray.Insert( pageNum, new PageContext( pState, startGI, startTI ) );

				for ( int groupPos = 0; groupPos < MAX_GROUPS_PER_PAGE && startGI < this._groupArray.Count; groupPos++ )
				{
					IGroupInfo2 tmpGi;
					if ( pState == PaintingState.PAINTING_GROUP )
					{
						tmpGi          = this._groupArray[startGI] as IGroupInfo2;

						if ( this.MyController.GetGroupOpened( tmpGi ) == true )
						{
							pState = PaintingState.PAINTING_THUMBS;
							startTI        = 0;
						}
						else
						{
							startGI++;
						}
					}
					else
					{
						tmpGi = this._groupArray[startGI] as IGroupInfo2;

						ArrayList list  = this.MyController.ImagesInGroup( tmpGi.SourceList );
						startTI        += MAX_THUMBS_PER_GROUP;
						if ( startTI >= list.Count )
						{
							pState = PaintingState.PAINTING_GROUP;
							startGI++;
						}
					}
				}
			}
		}
		#endregion

		#region MyController_ThumbnailReady
		/// <summary>
		/// Is triggered when the thumbnail thread has another picture ready for viewing. 
		/// </summary>
		/// <param name="index">Index of thumbnail.</param>
		/// <param name="img">The image generated.</param>
		private void MyController_ThumbnailReady( int index, Image img )
		{
			// May arrive on another thread; ignored once the form is inactive, otherwise handled
			// on the UI thread.
			if (!this._formActive)
			{
				return;
			}

			if ( this.InvokeRequired )
			{
				this.BeginInvoke( new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.ThumbNailReadyHandler( this.DoThumbnailReadyProcessing ), new object[] { index, img } );
			}
			else
			{
				this.DoThumbnailReadyProcessing( index, img );
			}
		}
		/// <summary>
		/// Assigns a ready thumbnail to its picture group viewer or image cell.
		/// </summary>
		/// <param name="index">Index of thumbnail.</param>
		private void DoThumbnailReadyProcessing( int index, Image img )
		{
			// Checked again because a queued call can run after LeavingForm.
			if (!this._formActive) {
				return;
			}

			// Ensure the thumbnail is visible on the current page.
			int tPage = index - this._page * MAX_THUMBS_PER_PAGE;
			if ( tPage < 0 || tPage >= MAX_THUMBS_PER_PAGE )
			{    // Current Thumbnail not visible,
				return;
			}
			// Rework the index in case we started off the page.
			int pictureGroupControlIndex = (index / MAX_THUMBS_PER_GROUP) % this._pictureGroups.Length;
			int imageViewerIndex         = index % MAX_THUMBS_PER_GROUP;
			PictureGroup2XL pg           = this._pictureGroups[pictureGroupControlIndex];
			try 
			{
				// A normal bar shows the image in one of its viewers; a background-only bar means
				// its row holds cells, so the image goes to cell tPage.
				if ( pg.IsBackgroundOnly == false )
				{
					// Index only applies to the picture group first in the 28 picture group
					if ( imageViewerIndex + 1 > pg.ImageViewers.Length )
					{
						return;
					}
					ImaViewer tmpIV = pg.ImageViewers[imageViewerIndex];
					if ( tmpIV.Visible == false )
					{
						return;
					}
					Bitmap resized = null;
					// Make thumbnail shown in picture group a square
					if ( imageViewerIndex == 0 )
					{
						// Only the first viewer gets a centred square crop sized to its width; the
						// others take the image as it comes.
						resized = GetSquareImage( img, tmpIV.Width );
					}
					if ( resized == null )
					{
						tmpIV.PreRenderedImageSource = img;
					}
					else
					{
						tmpIV.PreRenderedImageSource = resized;
						resized.Dispose();
					}
				}
				else
				{
					// A bar whose row holds cells is made visible if it was hidden.
					if ( pg.Visible == false )    // Happens if a group is not visible.
					{
						pg.Visible = true;
					}

					// A hidden cell is left alone; a visible one drops its wait indicator and
					// shows the picture.
					if ( this._imageCells[tPage].Visible )
					{
						this._imageCells[tPage].PleaseWaitVisible = false;

						this._imageCells[tPage].Picture           = img;
						this._imageCells[tPage].PictureVisible    = true;
						this._imageCells[tPage].Update();
					}
				}
			}
			catch( Exception ex )
			{
				_logger.LogWarn("Problem trying to assign image to viewer or image cell.  Image may have been disposed due to picture group being collapsed and images being removed from cache.\n" + ex.ToString());
			}

			// After a slot is served, the wait indicator moves on if the next cell is visible.
			int nextIndex = tPage + 1;
			if ( nextIndex < this._imageCells.Length && this._imageCells[nextIndex].Visible )
			{
				PleaseWaitNextCell();
			}
		}

		/// <summary>
		/// Crops the largest centred square, one pixel short, and scales it into a new 24-bit
		/// bitmap of outputSize square that the caller owns. E.g. 160x120 with outputSize 100: side
		/// 119, corner (20, 0), so the 119x119 centre is drawn at 100x100.
		/// </summary>
		public Bitmap GetSquareImage( Image thumbnail, int outputSize )
		{
			// Create a new bitmap out of the large image...
			Bitmap resized = new Bitmap( outputSize, outputSize, System.Drawing.Imaging.PixelFormat.Format24bppRgb );

			// ...and create a graphics object from it
			using ( Graphics gr = Graphics.FromImage( resized ) )
			{    // Determine the maximum size we can be for whatever is the smallest dimension in the input thumbnail
				int thumbnailSize             = Math.Min( thumbnail.Width, thumbnail.Height ) - 1;
				int thumbnailHeight           = thumbnailSize;
				int thumbnailWidth            = thumbnailSize;

				// Determine the starting corner for the portion of the input thumbnail we will grab
				int xBegins                   = (thumbnail.Width - thumbnailSize) / 2;
				int yBegins                   = (thumbnail.Height - thumbnailHeight) / 2;

				// Define values for input and output thumbnail sizes and then do the translation
				Rectangle sourceRect          = new Rectangle( xBegins, yBegins, thumbnailWidth, thumbnailHeight );
				Rectangle destRect            = new Rectangle( 0, 0, outputSize, outputSize );
				gr.DrawImage( thumbnail, destRect, sourceRect, GraphicsUnit.Pixel );
			}

			return resized;
		}

		#endregion MyController_ThumbnailReady

		/// <summary>
		/// Validates that the form is ended in a known state.  If miss-used may cause a system
		/// hang or crash.
		/// </summary>
		protected void LeavingForm()
		{
			// Clearing _formActive first makes queued thumbnail and page callbacks return early;
			// every viewer then goes back to the gray placeholder.
			this._formActive = false;
			this.MyController.ThumbnailReady -= new Velneto.PM.Views.Selection.FormSelectInputsByGroupChoices2.ThumbNailReadyHandler(this.MyController_ThumbnailReady);

            foreach (PictureGroup2XL tmpPG in this._pictureGroups)
            {
                foreach (ImaViewer iv in tmpPG.ImageViewers)
                {
                    iv.PreRenderedImageSource = GrayBitmap;
                }
            }
		}
		/// <summary>
		/// Open a dialog box allowing the user to decide if they really want to leave this page or not.
		/// </summary>
		/// <returns>True if the user chooses to leave the page, otherwise false.</returns>
		protected bool ShowDiscardChangesWarning()
		{
			// Button 0 is the auto-dismiss choice, so a dialog left alone returns false and the
			// user stays.
			KioskMessageBoxXL kmb         = new KioskMessageBoxXL();
			kmb.ButtonDatabaseKeys        = "Dialog.Button.Cancel,Dialog.Button.Continue";
			kmb.LabelDatabaseKeys         = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
			kmb.AutoDismissButtonIndex    = 0;
			kmb.AutoDismissSeconds        = DIALOG_AUTO_DISMISS_TIMEOUT;
			kmb.MessageDatabaseKey        = "FormBatchSelectTN.BackupMessage";
			kmb.BackgroundDatabaseKey     = "Dialog.Background.Alert";
			kmb.Owner                     = this;
			kmb.ShowDialog();

			// Index 1 is the "Yes" button
			bool tResult                  = (kmb.ButtonPressed == 1);
			kmb.Dispose();

			return tResult;
		}

		/// <summary>
		/// Marks a thumbnail as being selected or not selected.
		/// </summary>
		/// <param name="selected">True to mark the thumbnail as selected, false to mark it as not selected.</param>
		/// <param name="pictureGroupControlIndex">The picture group that the thumbnail is in.</param>
		protected void UpdateThumbnailSelections( bool selected, int pictureGroupControlIndex )
		{
			// Cells under a bar start on the next row, so a bar on the last row has none on this
			// page. E.g. bar row 1 marks cells 14 onward and stops at the first hidden cell, where
			// the next group's bar row or the page's end begins.
			if ( pictureGroupControlIndex+1 == MAX_GROUPS_PER_PAGE )
			{    // Last group on page so no more thumbs to mark
				return;
			}

			int cellIndex = (pictureGroupControlIndex + 1) * MAX_THUMBS_PER_GROUP;
			for ( int i = cellIndex; i < this._imageCells.Length && this._imageCells[i].Visible; i++ )
			{
				if ( selected )
				{
					this._imageCells[i].Quantity = 1;
				}
				else
				{
					this._imageCells[i].Quantity = 0;
				}
			}
		}
		/// <summary>
		/// A cell's group is the nearest visible, non-background bar above its row, and that bar's
		/// counts are recomputed from its group's sources. E.g. cell 16 (row 2) checks bar 1, then
		/// bar 0.
		/// </summary>
		protected void UpdatePictureGroupSelectedCount( int cellIndex )
		{
			if (cellIndex >= 0 && cellIndex < 7)
			{
				//no need to update since state was just changed
				return;
			}
			for ( int i = cellIndex / MAX_THUMBS_PER_GROUP - 1; i >= 0; i-- )
			{    // Update the group bar whose thumbnails were changed....
				if ( this._pictureGroups[i].Visible == true && this._pictureGroups[i].IsBackgroundOnly == false )
				{
					ArrayList list = ((this._pictureGroups[i].Tag as GroupInfoContext)._groupInfo as IGroupInfo).SourceList;

					this._pictureGroups[i].NumberOfSelectedPicturesInGroup = MyController2.NumberOfSelectedFileTypesInGroup( list, "Image" );
					this._pictureGroups[i].NumberOfSelectedVideosInGroup   = MyController2.NumberOfSelectedFileTypesInGroup( list, "Video" );
					this._pictureGroups[i].NumberOfSelectedAudiosInGroup   = MyController2.NumberOfFileTypesInGroup( list, "Audio" ); // Audio group files can only be selected as a group
					break;
				}
			}
		}

		/// <summary>
		/// Cleans/parses the folder name for display.
		/// </summary>
		/// <param name="path">The string to clean.</param>
		/// <returns>Cleaned version of the incoming string.</returns>
		private string StripLeadingFolders( string path)
		{
			// Null or one-character input comes back unchanged.
			if ( path == null || path.Length < 2)
			{
				return path;
			}

			// E.g. C:\Photos\Trip gives Trip; a backslash only at position 0 is not treated as a
			// separator.
			int index = path.LastIndexOf("\\");

			if ( index > 0 )
			{
				return path.Substring( index + 1);
			}

			// Ignore first : for paths that start with "C:" etc.
			if ( DRIVE_LETTERS.IndexOf(path[0]) >= 0 && path[1] == ':' )
			{
				// "C:" alone becomes empty and "D:Pics" becomes "Pics"; other strings pass through
				// unchanged.
				if ( path.Length == 2 )
				{
					return "";
				}
				return path.Substring( 2);
			}

			return path;
		}

		/// <summary>
		/// Inform the user that there were no groups selected.
		/// </summary>
		private void ShowNoGroupsSelectedWarning()
		{
			// A single OK button that is also the auto-dismiss choice.
			KioskMessageBoxXL kmb = new KioskMessageBoxXL();
			kmb.ButtonDatabaseKeys             = "Dialog.Button.OK";
			kmb.LabelDatabaseKeys              = "Common.OK";
			kmb.AutoDismissButtonIndex = 0;
			kmb.AutoDismissSeconds = DIALOG_AUTO_DISMISS_TIMEOUT;
			kmb.MessageDatabaseKey             = "FormSelectInputsByGroupChoices.MustSelectGroup";
			kmb.BackgroundDatabaseKey          = "Dialog.Background.Info";
			kmb.Owner                          = this;
			kmb.ShowDialog();
			kmb.Dispose();
		}
		/// <summary>
		/// Returns the last page number.
		/// </summary>
		private int LastPage
		{
			get
			{
				// Counts rows: one bar per listed group plus, for each opened group of n images,
				// ceil(n/7) thumbnail rows (none when n is 0), then returns ceil(rows/4) - 1. E.g.
				// three groups with one opened holding 10 images: 3 + 2 = 5 rows, 2 pages, result
				// 1. With no groups the result is -1.
				int numberOfGroupsPossiblyNeedingContents = this._groupArray.Count;
				foreach ( IGroupInfo2 tmpGi in this._groupArray )
				{
					if ( this.MyController.GetGroupOpened( tmpGi ) == true )
					{
						int submissionSize = this.MyController.ImagesInGroup( tmpGi.SourceList ).Count;
						numberOfGroupsPossiblyNeedingContents += submissionSize / MAX_THUMBS_PER_GROUP + 1;
						if ( submissionSize % MAX_THUMBS_PER_GROUP == 0 )
						{
							numberOfGroupsPossiblyNeedingContents--;
						}
					}
				}
				int lp                        = numberOfGroupsPossiblyNeedingContents / _pictureGroups.Length;
				if ( numberOfGroupsPossiblyNeedingContents > lp * _pictureGroups.Length )
				{
					lp++;
				}

				return lp - 1;
			}
		}

		#region Custom Infrastructure

		/// <summary>
		/// The controller decides here, before activation, whether the form is shown; controls,
		/// logger, media and settings are set up only for ViewChange.Normal.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			// Must be called at Initialize so the controller can make the correct decision at the Activate time.
			ViewChange tChange = this.MyController.ShouldShowForm();

			if ( tChange == ViewChange.Normal)
			{
				InitializeComponent();

				scrollBar.Text	                  = "scrollBar";

				this._logger                      = new Velneto.RetailPlatform.Logging.LoggingHelper( "FormSelectInputsByGroupChoices2" );
				this._media                       = Velneto.RetailPlatform.Media.MediaSupport.Instance;

				// TabbedGroupers is split on commas into at most five parts.
				// GroupByFolderThreshold and PreventThumbnailSelection replace their defaults when
				// present, and Int32.Parse and Boolean.Parse throw if the text does not parse.
				string tBucketList = mViewSettings.Navigator.GetAttribute("TabbedGroupers","");
				if ( tBucketList != null && tBucketList.Length > 0 )
				{
					this._tabbedGroupers = tBucketList.Split(new char[]{','},5);
				}

				tBucketList = mViewSettings.Navigator.GetAttribute("GroupByFolderThreshold","");
				if ( tBucketList != null && tBucketList.Length > 0 )
				{
					this._groupByFolderThreshold = Int32.Parse(tBucketList);
				}

				tBucketList = mViewSettings.Navigator.GetAttribute("PreventThumbnailSelection", "");
				if (tBucketList != null && tBucketList.Length > 0) {
					this._preventThumbnailSelection = Boolean.Parse(tBucketList);
				}

				// Array order is screen order, which the row and column arithmetic elsewhere
				// relies on.
				this._groupTabs                   = new GroupTabXL[] { this.genericTab1, this.genericTab2, this.genericTab3, this.genericTab4 };
				this._pictureGroups               = new PictureGroup2XL[] { this.pictureGroup1, this.pictureGroup2, this.pictureGroup3, this.pictureGroup4 };
				this._groupButtons                = new ImageButtonEx[] { this.groupButton1, this.groupButton2, this.groupButton3, this.groupButton4 };
				this._imageCells                  = new IBatchSelectionImageCell3[] { 
														this.tN32ImageCell1, this.tN32ImageCell2, this.tN32ImageCell3, this.tN32ImageCell4, this.tN32ImageCell5, this.tN32ImageCell6, this.tN32ImageCell7,
														this.tN32ImageCell8, this.tN32ImageCell9, this.tN32ImageCell10, this.tN32ImageCell11, this.tN32ImageCell12, this.tN32ImageCell13, this.tN32ImageCell14,
														this.tN32ImageCell15, this.tN32ImageCell16, this.tN32ImageCell17, this.tN32ImageCell18, this.tN32ImageCell19, this.tN32ImageCell20, this.tN32ImageCell21,
														this.tN32ImageCell22, this.tN32ImageCell23, this.tN32ImageCell24, this.tN32ImageCell25, this.tN32ImageCell26, this.tN32ImageCell27, this.tN32ImageCell28 };
				// Each cell allows at most one, so Quantity is used only as a 0 or 1 selection
				// flag, and CellIndex gives the touch handler the cell's slot.
				for ( int i = 0; i < this._imageCells.Length; ++i )
				{
					((TN32ImageCellXL)this._imageCells[i]).RegularBackgroundDatabaseKey = "FormSelectInputsByGroup.TN20Background";
					this._imageCells[i].MaximumQuantity                                            = 1;
					this._imageCells[i].WarningVisible                                             = false;
					this._imageCells[i].Selectable                                                 = true;
					this._imageCells[i].ShowFrame                                                  = true;
					this._imageCells[i].EditsButtonVisible = false;
					this._imageCells[i].ToggleMode                                                 = false;
					this._imageCells[i].Expanded                                                   = false;
					this._imageCells[i].UseAlternateProductText                                    = true;
					this._imageCells[i].CellIndex                                                  = i;
					TN32ImageCellXL cast                                                = this._imageCells[i] as TN32ImageCellXL;
					if ( cast != null )
					{
						cast.Name = "imageCell" + i.ToString();
					}
				}

				// Placeholder shown while thumbnails load.
				GrayBitmap = this._media.GetBitmap("PictureGroup2.BuildingPicture");

			}
			return tChange;
		}

		/// <summary>
		/// Looks through every group from the root, not only the listed ones, for a selected
		/// source; allSourcesNotSelected turns true once one is found. With none the user is warned
		/// and stays; otherwise the form is left and the base action runs.
		/// </summary>
		public override void HandleAction()
		{
			// Step 1 - Find a source that has been selected
			ArrayList allGroups        = this.CreateAllGroupsArray();
			bool allSourcesNotSelected = false;
			foreach ( IGroupInfo groupInfo in allGroups )
			{
				ArrayList list = groupInfo.SourceList;
				ArrayList images = this.MyController.ImagesInGroup( list );
				if ( this.SourceIsSelected( images ) == true )
				{
					allSourcesNotSelected = true;
					break;
				}
			}

			// Step 2 - For failed selection process appropriately
			if ( allSourcesNotSelected == false )
			{
				this.ShowNoGroupsSelectedWarning();
				return;
			}

			// Step 3 - Fall through to passing along the action
			this.LeavingForm();
			base.HandleAction();
		}

		public override void HandlePrevious()
		{
			// Baseclass should update empty controller and pass along control to next form.
			base.HandlePrevious();
		}

		/// <summary>
		/// A confirmed back leaves the form; a refused one keeps it as it is.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			bool ok = this.ShowDiscardChangesWarning();
			if ( ok == true )
			{
				this.LeavingForm();
			}
			return ok;
		}

		public override bool HandleStartOver()
		{
			// Baseclass should update empty controller and pass along control to next form.
			return base.HandleStartOver();
		}

		/// <summary>
		/// With group-all allowed, the base confirmation decides and a confirmed start-over leaves
		/// the form. Otherwise a cancelled grouping starts over without asking, and other cases
		/// defer to the base without calling LeavingForm.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			if ( this.IPRController.IsGroupByAllAllowed )
			{
				bool ok = base.VerifyStartOver();
				if ( ok == true )
				{
					this.LeavingForm();
				}
				return ok;
			}
			else
			{
				if ( this._groupingCancelled )
				{
					return true;
				}
				return base.VerifyStartOver();
			}
		}

		public override void HandleTimeout()
		{
			// Baseclass should update empty controller and pass along control to next form.
			base.HandleTimeout();
		}

		public override void TimeoutDialogStartOver()
		{
			// Both timeout outcomes leave the form first so late thumbnail callbacks are ignored.
			this.LeavingForm();
			base.TimeoutDialogStartOver();
		}

		public override void TimeoutDialogTimedOut()
		{
			this.LeavingForm();
			base.TimeoutDialogTimedOut();
		}
		#endregion Custom Infrastructure

		#region Handlers
		/// <summary>
		/// Handler for done button being clicked.
		/// </summary>
		/// <param name="sender">The object that fired the event.</param>
		/// <param name="e">Arguments containing info about the event.</param>
		private void doneButton_Click(object sender, EventArgs e)
		{
			// Ignore all input if grouping still in progress.
			if ( _groupingInProgress )
			{
				return;
			}
			this.HandleAction();
		}
		/// <summary>
		/// Handler for previous(back) button being clicked.
		/// </summary>
		/// <param name="sender">The object that fired the event.</param>
		/// <param name="e">Arguments containing info about the event.</param>
		private void previousButton_Click(object sender, EventArgs e)
		{
			// Ignore all input if grouping still in progress.
			if ( _groupingInProgress )
			{
				return;
			}
			this.HandlePrevious();
		}
		/// <summary>
		/// Handler for startOver button being clicked.
		/// </summary>
		/// <param name="sender">The object that fired the event.</param>
		/// <param name="e">Arguments containing info about the event.</param>
		private void startOverButton_Click(object sender, EventArgs e)
		{
			// Ignore all input if grouping still in progress.
			if ( _groupingInProgress )
			{
				return;
			}
			this.HandleStartOver();
		}

		/// <summary>
		/// Handles clicks for buttons that are not tabs at the top of the form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void groupButton_Click( object sender, EventArgs e )
		{
			// Ignore all input if grouping still in progress.
			if ( _groupingInProgress )
			{
				return;
			}

			// The tag set in ShowControls indexes _groupers. Group-all stops caching and leaves;
			// another grouper stops caching, moves the highlight, clears every selection and
			// regroups at once; the current grouper does nothing.
			int tSelectedTab = int.Parse(((ImageButtonEx)sender).Tag.ToString());
			if ( this._groupers[tSelectedTab].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME )
			{
				MyController.StopCaching();
				this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;
				this.LeavingForm();
				MyController.GroupAllPressed( false );
			}
			else if ( this._curGrouperIndex != tSelectedTab )
			{
				MyController.StopCaching();
				this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;
				this._groupButtons[this._curGrouperIndex].Hilighted  = false;
				this._curGrouperIndex = tSelectedTab;
				this._groupButtons[this._curGrouperIndex].Hilighted  = true;
				this.HidePictureGroups();
				this.HideImageCells();
				this.MyController.DeselectAllSources();
				this.StartGrouping();
			}
		}
		/// <summary>
		/// Handles clicks for buttons placed at the top of the form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void genericTab_Click( object sender, EventArgs e )
		{
			// Ignore all input if grouping still in progress.
			if ( _groupingInProgress )
			{
				return;
			}

			// Same flow as groupButton_Click, with tab SelectedMode in place of the button
			// highlight. TabClicked and Click are both wired here, and a click on the current tab
			// does nothing.
			int tSelectedTab = int.Parse(((GroupTabXL)sender).Tag.ToString());
			if ( this._groupers[tSelectedTab].Name == GroupSortAlgBase.ALL_GROUPER_ALG_NAME )
			{
				MyController.StopCaching();
				this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;
				this.LeavingForm();
				MyController.GroupAllPressed( false );
			}
			else if ( this._curGrouperIndex != tSelectedTab )
			{
				MyController.StopCaching();
				this.scrollBar.Enabled = this.scrollDownBtn.Enabled = this.scrollUpBtn.Enabled = false;
				this._groupTabs[this._curGrouperIndex].SelectedMode  = false;
				this._curGrouperIndex = tSelectedTab;
				this._groupTabs[this._curGrouperIndex].SelectedMode  = true;
				this.HidePictureGroups();
				this.HideImageCells();
				this.MyController.DeselectAllSources();
				this.StartGrouping();
			}
		}

		/// <summary>
		/// Handles the up scrolling button being pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void scrollUpBtn_Click( object sender, EventArgs e )
		{
			// _pageChangeInProgress blocks further page requests until ShowPage or PageChanged
			// clears it. Up from page 0 wraps to LastPage.
			if ( this._pageChangeInProgress )
			{
				return;
			}

			this._pageChangeInProgress = true;

			int tNewPage;
			if ( this._page == 0 )
			{
				tNewPage = this.LastPage;
			}
			else
			{
				tNewPage = this._page - 1;
			}

			// The page's stored start is loaded into the paint cursor before ShowPage.
			PageContext pgContext = this._pageContextArray[tNewPage] as PageContext;

			this._currentGroupIndex  = pgContext._startGroupIndex;
			this._paintingState      = pgContext._initialPagePaintingState;
			this._currentThumbIndex  = pgContext._startThumbIndex;

			this.ShowPage( tNewPage );
		}
		/// <summary>
		/// Handles the down scrolling button being pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void scrollDownBtn_Click( object sender, EventArgs e )
		{
			if ( this._pageChangeInProgress )
			{
				return;
			}

			this._pageChangeInProgress = true;

			int tNewPage;
			// Down from the last page wraps to 0; with a single page this is page 0 again and
			// ShowPage returns at once.
			if ( this._page == this.LastPage )
			{
				tNewPage = 0;
			}
			else
			{
				tNewPage = this._page + 1;
			}

			PageContext pgContext = this._pageContextArray[tNewPage] as PageContext;

			this._currentGroupIndex  = pgContext._startGroupIndex;
			this._paintingState      = pgContext._initialPagePaintingState;
			this._currentThumbIndex  = pgContext._startThumbIndex;

			this.ShowPage( tNewPage );
		}

		/// <summary>
		/// Handles the toggling of the group selected button (the checkbox).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pictureGroup_UseGroupToggleClicked(object sender, EventArgs e )
		{
			// pg.GroupSelected is read as the state to apply to the whole group.
			PictureGroup2XL pg          = sender as PictureGroup2XL;
			GroupInfoContext giContext  = pg.Tag as GroupInfoContext;
			if ( giContext != null && giContext._groupInfo != null )
			{
				ArrayList submission    = giContext._groupInfo.SourceList;

				// Set the selected attributes on the images
				if (submission.Count > 0)
				{
					// Selecting is refused when the controller says the current total plus the
					// group's full source count exceeds the limit; the checkbox is reset and a
					// message auto-dismisses after DIALOG_AUTO_DISMISS_TIMEOUT seconds.
					if (pg.GroupSelected && this.IPRController.NumberSourcesSelectedExceedsImageLimit(this.TotalSourcesSelected + submission.Count))
					{
						pg.GroupSelected = false;
						string shwText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("XL_PictureGroup.ShowGroup");
						string exceedsText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormSelectInputsByGroupChoices.ImageLimitExceededWarningGroup", this.IPRController.ImageLimit.ToString(), shwText);

						KioskMessageBoxXL kmsXL = new KioskMessageBoxXL();
						kmsXL.AutoDismissSeconds = DIALOG_AUTO_DISMISS_TIMEOUT;
						kmsXL.AutoDismissButtonIndex = 0;
						kmsXL.TextColor = Color.White;
						kmsXL.LabelDatabaseKeys = "Common.OK";
						kmsXL.ButtonDatabaseKeys = "Dialog.Button.OK";
						kmsXL.MessageText = exceedsText;
						kmsXL.BackgroundDatabaseKey = "Dialog.Background.Alert";
						kmsXL.ShowDialog();
						kmsXL.Dispose();

						return;
					}

					// Every source in the group is marked; the bar counts, the group's
					// GroupSelected attribute, the cells below and the total then follow.
					foreach (ISource2 src in submission)
					{
						if (pg.GroupSelected)
						{
							src.SetTrampAttribute("selected", "true");
						}
						else
						{
							src.SetTrampAttribute("selected", "false");
						}
					}
					if (pg.GroupSelected)
					{
						pg.NumberOfSelectedPicturesInGroup = MyController2.NumberOfSelectedFileTypesInGroup(submission, "Image");
						pg.NumberOfSelectedVideosInGroup   = MyController2.NumberOfSelectedFileTypesInGroup(submission, "Video");
						pg.NumberOfSelectedAudiosInGroup   = MyController2.NumberOfFileTypesInGroup(submission, "Audio"); // Audio group files can only be selected as a group

						giContext._groupInfo.SetTrampAttribute("GroupSelected",true);
					}
					else
					{
						pg.NumberOfSelectedPicturesInGroup = 0;
						pg.NumberOfSelectedVideosInGroup   = 0;
						pg.NumberOfSelectedAudiosInGroup   = 0;

						giContext._groupInfo.SetTrampAttribute("GroupSelected",false);
					}

					this.UpdateThumbnailSelections( pg.GroupSelected, giContext._pictureGroupControlIndex );
					this.UpdateTotalPicturesSelected();
				}
			}
			else if ( giContext == null )
			{
				this._logger.LogWarn( "pictureGroup_UseGroupToggleClicked:  groupInfoContext == null" );
			}
			else
			{
				this._logger.LogWarn( "pictureGroup_UseGroupToggleClicked:  groupInfoContext._groupInfo == null" );
			}
		}
		/// <summary>
		/// Handles the toggle of the group open button (the plus/minus).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pictureGroup_OpenGroupToggleClicked(object sender, EventArgs e )
		{
			// pg.GroupOpened already holds the new state. Caching stops, the state is stored on
			// the group, and the page is repainted from the clicked row with the cursor on that
			// group as a bar.
			MyController.StopCaching();
			PictureGroup2XL pg               = sender as PictureGroup2XL;
			GroupInfoContext giContext       = pg.Tag as GroupInfoContext;
			this.SetGroupOpened( giContext._groupInfo, pg.GroupOpened );
			this._startingIndex              = giContext._pictureGroupControlIndex;
			this._currentGroupIndex          = giContext._currentGroupIndex;
			this._paintingState              = PaintingState.PAINTING_GROUP;
			// index is the page-wide thumbnail index of the first cell below the bar; e.g. row 1
			// on page 2 gives 2*7 + 2*28 = 70.
			int index                        = (this._startingIndex + 1) * MAX_THUMBS_PER_GROUP + (this._page * MAX_THUMBS_PER_PAGE);
			this.MyController.OpenGroupClicked( giContext._groupInfo, index );
			// Contexts are rebuilt because opening or closing a group changes how many rows and
			// pages exist; caching restarts on the current page.
			this.CreatePageContextArray();
			this.ForceShowPage( this._page );
			MyController.StartCaching( this._page );
			// A bar opened on the last row has no room below it for its images, so the view moves
			// on one page.
			if ( giContext._pictureGroupControlIndex == 3 && pg.GroupOpened == true )
			{
				this.scrollDownBtn_Click( null, null );
			}
		}

		/// <summary>
		/// Displays the page specified by the trackbar.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void scrollBar_ValueModified(object sender, EventArgs e )
		{
			// The track bar value is the page index, kept within 0..LastPage by ShowPage.
			if ( this._pageChangeInProgress )
			{
				return;
			}

			this._pageChangeInProgress = true;
			PageContext pgContext = this._pageContextArray[scrollBar.Value] as PageContext;

			this._currentGroupIndex                        = pgContext._startGroupIndex;
			this._paintingState                            = pgContext._initialPagePaintingState;
			this._currentThumbIndex                        = pgContext._startThumbIndex;

			// The scrollBar.Value is the same as the page index value.
			this.ShowPage( scrollBar.Value );
		}
		/// <summary>
		/// Generates the sting for the tool tip in the track bar.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="position"></param>
		/// <returns></returns>
		private string scrollBar_PositionTextNeeded( object sender, int position )
		{
			// Shown one-based: value 2 with maximum 4 passes "3" and "5" as the two format
			// arguments. The format text is fetched once and cached.
			int currentPage                        = scrollBar.Value + 1;
			int lastPage                           = scrollBar.Maximum + 1;
			if ( this._positionText == null )
				this._positionText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString( "PhotoBook.PageNofX" );
			return String.Format( this._positionText, currentPage.ToString(), lastPage.ToString() );
		}

		/// <summary>
		/// Handles a thumnail image being touched.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tN32ImageCell1_ImageCellTouched( object sender, EventArgs e )
		{
			// Shared by all 28 cells. The cell's Tag holds the source set in ShowPage; a touch
			// flips its "selected" attribute and Quantity. Selecting first asks whether one more
			// would exceed the limit and, if so, shows a message and leaves the cell unselected.
			IBatchSelectionImageCell3 tmpCell = sender as IBatchSelectionImageCell3;
			ISource2 tmpSource                = (sender as Control).Tag as ISource2;
			string isSelected                 = tmpSource.GetTrampAttribute("selected") as string;
			if ( isSelected != null && isSelected == "true" )
			{
				tmpCell.Quantity      = 0;
				tmpSource.SetTrampAttribute("selected","false");
			}
			else
			{
				if (this.IPRController.NumberSourcesSelectedExceedsImageLimit(this.TotalSourcesSelected + 1))
				{
					string exceedsText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormSelectInputsByGroupChoices.ImageLimitExceededWarning", this.IPRController.ImageLimit.ToString());

					KioskMessageBoxXL kmsXL = new KioskMessageBoxXL();
					kmsXL.TextColor = Color.White;
					kmsXL.LabelDatabaseKeys = "Common.OK";
					kmsXL.ButtonDatabaseKeys = "Dialog.Button.OK";
					kmsXL.MessageText = exceedsText;
					kmsXL.BackgroundDatabaseKey = "Dialog.Background.Alert";
					kmsXL.ShowDialog();
					kmsXL.Dispose();
				}
				else
				{
					tmpCell.Quantity           = 1;
					tmpSource.SetTrampAttribute("selected", "true");
				}
			}

			// The bar above the cell and the page total are refreshed after either outcome.
			this.UpdatePictureGroupSelectedCount( tmpCell.CellIndex );
			this.UpdateTotalPicturesSelected();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Acts only while grouping runs; the grouper reports back with a CancelEvent that sets
			// _groupingCancelled.
			if ( this._groupingInProgress && this._groupers != null && this._groupers[this._curGrouperIndex] != null )
			{
				this._groupers[this._curGrouperIndex].CancelGrouping();
			}
		}
		#endregion Handlers

		#region IKioskActionSettings Members

		/// <summary>
		/// The Done action is always visible and uses fixed media keys.
		/// </summary>
		public bool ActionVisible {
			get {
				return true;
			}
		}

		public string ActionGraphicKey {
			get {
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey {
			get {
				return "Navigate.Done";
			}
		}

		#endregion IKioskActionSettings Members

		#region IKioskViewTransition Members

		/// <summary>
		/// Stops the media checks started in KioskViewActivated and marks the form inactive so
		/// queued callbacks return early.
		/// </summary>
		public virtual void KioskViewRemoved()
		{
			// Make sure media bins are reset.
			StopCheckingForMediaGone();
			this._formActive     = false;
		}

		#endregion IKioskViewTransition Members

		#region Overides

		/// <summary>
		/// Hides the queue manager button when this form is active
		/// </summary>
		public override bool QueueManagerButtonVisible {
			get { return false; }
		}

		/// <summary>
		/// Hides the queue manager button when this form is active
		/// </summary>
		public override bool QueueManagerButtonVisibleWhenIdle {
			get { return false; }
		}

		#endregion Overides

		#region InnerClasses
		/// <summary>
		/// Holds the state data for a given group.  This is used to hold the positioning and display information about a group.
		/// </summary>
		internal class GroupInfoContext
		{
			/// <summary>
			/// _pictureGroupControlIndex is the bar's row, 0-3; _currentGroupIndex is the group's
			/// position in _groupArray and is where the repaint starts when the bar is toggled.
			/// </summary>
			public IGroupInfo2 _groupInfo;
			public int _pictureGroupControlIndex;
			public int _currentGroupIndex;
			public GroupInfoContext( IGroupInfo2 groupInfo, int pictureGroupControlIndex, int currentGroupIndex )
			{
				this._groupInfo                  = groupInfo;
				this._pictureGroupControlIndex   = pictureGroupControlIndex;
				this._currentGroupIndex          = currentGroupIndex;
			}
		}
		/// <summary>
		/// Holds the context for a given thumbnail page.  This includes information such as whether the groups are collapsed
		/// or not on a given page, what the ending group and thumbnail positions are.
		/// </summary>
		internal class PageContext
		{
			/// <summary>
			/// _pageContextArray[k] holds the cursor at the top of page k; _startThumbIndex matters
			/// only when the page starts in PAINTING_THUMBS.
			/// </summary>
			public PaintingState _initialPagePaintingState;
			public int _startGroupIndex;
			public int _startThumbIndex;
			public PageContext( PaintingState initialPagePaintingState, int startGroupIndex, int startThumbIndex )
			{
				this._initialPagePaintingState = initialPagePaintingState;
				this._startGroupIndex          = startGroupIndex;
				this._startThumbIndex          = startThumbIndex;
			}
		}
		#endregion
	}
}
