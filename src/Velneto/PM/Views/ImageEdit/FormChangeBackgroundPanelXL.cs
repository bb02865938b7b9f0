/*
 * Shows a kiosk side panel with a scrolling grid of thumbnails and lets the user tap or drag one
 * to set it as the background. The thumbnails come from one of three sources: product creatives, a
 * list of collage graphic file paths, or customer input sources. Each constructor picks the source
 * and sets `_myPicturesTheme`, then calls one setup method. That method sizes the scroller's rows
 * and either builds every cell up front or passes this panel to the scroll box as the provider of
 * cells and images. Pressing a cell opens a `DragWindow`, and `WasLetGo` reads the drop point to
 * choose which controller call to make. The `addingPicture` flag blocks new presses and touches
 * until `WasLetGo` clears it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormChangeBackgroundPanelXL : KioskPanelBaseXL, IDragWindowTarget, IProvideIRenderables2, IProvideScrollingControls
	{
		#region member varables
		/// <summary>
		/// The drag window from the last press that built one; `WasLetGo` disposes it and sets it
		/// to null.
		/// </summary>
		DragWindow _dragWindow;
		/// <summary>
		/// Screen point tested by `WasLetGo`. A press sets it to the drag window's starting
		/// top-left corner, and the `Position` setter can replace it.
		/// </summary>
		Point _dropPosition;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Sized to the item count in the constructors; `SetupSmoothScroller` treats a null last
		/// slot as the condition for building its cells.
		/// </summary>
		private ImaViewer[] _imaViewers;
		/// <summary>
		/// Cells indexed by item number, filled by `SetupSmoothScroller`, `GetControl` or
		/// `GetWideControl`.
		/// </summary>
		private TNScrollImageCellSimple[] _TNScrollImageCellSimples;
		private LoggingHelper _logger;
		private ImageButton[] panelButtons;
		private TransparentLabel[] panelLabels;
		private SmoothScrollBox smoothScrollBox;
		/// <summary>
		/// The cell most recently created; it is reused as a working variable by each method that
		/// builds cells.
		/// </summary>
		TNScrollImageCellSimple _TNScrollImageCellSimple;
		/// <summary>
		/// True only when built from input sources. It selects the `ApplyPicture...` controller
		/// calls and the input-source renderables.
		/// </summary>
		bool _myPicturesTheme;
		IChangeBackgroundPanel _controller;
		IInputSource[] _inputSources;
		/// <summary>
		/// Set when a press or touch starts. `WasLetGo` clears it, and so does a failed drag-window
		/// build; while it is set, `_TNScrollImageCellSimple_MouseDown` and
		/// `_TNScrollImageCellSimple_ImageCellTouched` return at once.
		/// </summary>
		bool addingPicture = false;
		private ImageButtonWithLabel changeTheme;
		private ImageButtonWithLabel useMyPicture;
		/// <summary>
		/// Entries are cast to string and opened as files by `ImageRenderable` whenever
		/// `_creativeList` is null.
		/// </summary>
		private ArrayList _collageGraphicList;
		/// <summary>
		/// Set once rows are laid out; every setup method returns early after that.
		/// </summary>
		bool _inited = false;
		ProductSelectionList _creativeList = null;
		/// <summary>
		/// Index i of the three lists below holds config values read for the name at index i of
		/// this list.
		/// </summary>
		private ArrayList _buttonNames = new ArrayList();
		private ArrayList _buttonLabelNames = new ArrayList();
		private ArrayList _buttonDatabaseNames = new ArrayList();
		private ArrayList _buttonUserModes = new ArrayList();

		/// <summary>
		/// Gives the cursor position in screen coordinates; the drag window is centred on it.
		/// </summary>
		[DllImport("user32.dll")]
		static extern bool GetCursorPos(ref Point lpPoint);
        #endregion member varables
        #region Initialization
        /// <summary>
        /// Reads three keys for each name from config section `EditPanelButtons\&lt;name&gt;`, with
        /// empty string as the default. It then applies the first two entries to `changeTheme` and
        /// `useMyPicture`, in that order. With fewer than two names the list indexer throws, and
        /// the catch leaves that button with its designer keys. Names past the second are read but
        /// not applied to any button.
        /// </summary>
        private void CreateButtonLists()
        {
            // The buttons exist only after `InitializeComponent`, so this method has to run after
            // it, as the constructors do.
            panelButtons = new ImageButton[] { changeTheme, useMyPicture };

            for (int index = 0; index < _buttonNames.Count; index++)
            {
                _buttonLabelNames.Add(Cfg.GetString(@"EditPanelButtons\" + _buttonNames[index].ToString(), "LabelTextKey", ""));
                _buttonDatabaseNames.Add(Cfg.GetString(@"EditPanelButtons\" + _buttonNames[index].ToString(), "DatabaseKey", ""));
                _buttonUserModes.Add(Cfg.GetString(@"EditPanelButtons\" + _buttonNames[index].ToString(), "UserMode", ""));
            }

            for (int index = 0; index < panelButtons.Length; index++)
            {
                try
                {
                    panelButtons[index].DatabaseKey = _buttonDatabaseNames[index].ToString();
                    panelButtons[index].TextDatabaseKey = _buttonLabelNames[index].ToString();
                    panelButtons[index].Name = _buttonDatabaseNames[index].ToString();
                }
                catch (Exception)
                {
                }
            }
        }
		/// <summary>
		/// Creative-list mode: a two-column grid whose cells are all built at once by
		/// `SetupSmoothScroller`.
		/// </summary>
		public FormChangeBackgroundPanelXL(IChangeBackgroundPanel controller, ProductSelectionList creativeList)
		{
			_controller = controller;
			_creativeList = creativeList;
			_myPicturesTheme = false;

			//Logger
			_logger = new LoggingHelper("FormChangeBackgroundPanel");

			InitializeComponent();
			// Places the panel's right edge on the primary screen's right edge, 89 pixels from the
			// top; `Width` is only known after `InitializeComponent`.
			Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 89);

			//Create the image viewers
			try
			{
				// A null `creativeList` throws here and is only logged.
				_imaViewers = new ImaViewer[_creativeList.Count];
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
			}
            
			setTitle = "EditPanel.ChangeBackground";
			SetupSmoothScroller();
		}

		/// <summary>
		/// Customer-pictures mode. It turns `useMyPicture` into a change-input button whose tag
		/// "changeInput" reaches the controller through `any_button_Click`.
		/// </summary>
		public FormChangeBackgroundPanelXL(IChangeBackgroundPanel controller, IInputSource[] inputSources)
		{
			_inputSources = inputSources;
			_controller = controller;
			_myPicturesTheme = true;

			//Logger
			_logger = new LoggingHelper("FormChangeBackgroundPanel");
			InitializeComponent();

			Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 89);
			try
			{
				_imaViewers = new ImaViewer[inputSources.Length];
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
			}
			setTitle = "EditPanel.ChangeBackground";

			//Turn the use picture button into a change input button
			useMyPicture.Name = "changeInput";
			// Copies the new `Name` into `Tag`, because `any_button_Click` sends the `Tag` value,
			// not the `Name`.
			useMyPicture.Tag = useMyPicture.Name;
			useMyPicture.DatabaseKey = "Common.ChangeLocation";
			useMyPicture.TextDatabaseKey = "FormBorderComposition.ChangeInput";

			// Lays out the rows without building the cells; cells are obtained through
			// `GetControl`.
			SetupSmoothScrollerWithPictures();
		}
		/// <summary>
		/// Same as the first creative constructor, but button keys come from config. Here the
		/// viewer array is created without a try, so a null list throws out of the constructor.
		/// </summary>
		public FormChangeBackgroundPanelXL(IChangeBackgroundPanel controller, ProductSelectionList creativeList, ArrayList ButtonNames)
		{
			_controller = controller;
			_creativeList = creativeList;
			_myPicturesTheme = false;

			_logger = new LoggingHelper("FormChangeBackgroundPanel");

			InitializeComponent();
			Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 89);

			// Replaces the empty default list, and must come before `CreateButtonLists`.
			_buttonNames = ButtonNames;
			CreateButtonLists();

			//Create the image viewers
			_imaViewers = new ImaViewer[_creativeList.Count];
			setTitle = "EditPanel.ChangeBackground";
			SetupSmoothScroller();
		}

		/// <summary>
		/// Customer-pictures mode with button keys read from config.
		/// </summary>
		public FormChangeBackgroundPanelXL(IChangeBackgroundPanel controller, IInputSource[] inputSources, ArrayList ButtonNames)
		{
			_inputSources = inputSources;
			_controller = controller;
			_myPicturesTheme = true;
			//Logger
			_logger = new LoggingHelper("FormChangeBackgroundPanel");
			InitializeComponent();

			Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 89);

			_buttonNames = ButtonNames;
			CreateButtonLists();

			//Create the image viewers
			_imaViewers = new ImaViewer[inputSources.Length];
			setTitle = "EditPanel.ChangeBackground";

			//Turn the use picture button into a change input button
			useMyPicture.Name = "changeInput";
			useMyPicture.Tag = useMyPicture.Name;
			useMyPicture.DatabaseKey = "Common.ChangeLocation";
			useMyPicture.TextDatabaseKey = "FormBorderComposition.ChangeInput";

			SetupSmoothScrollerWithPictures();
		}

		/// <summary>
		/// Collage mode in two columns, with the second button turned into "changeInput".
		/// </summary>
		public FormChangeBackgroundPanelXL(IChangeBackgroundPanel controller, ArrayList collageGraphicList)
		{
			_collageGraphicList = collageGraphicList;
			_controller = controller;
			_myPicturesTheme = false;

			//Logger
			_logger = new LoggingHelper("FormChangeBackgroundPanel");

			InitializeComponent();
			Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 89);

			//Create the image viewers
			try
			{
				_imaViewers = new ImaViewer[_collageGraphicList.Count];
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
			}
			setTitle = "EditPanel.ChangeBackground";

			//Turn the use picture button into a change input button
			useMyPicture.Name = "changeInput";
			useMyPicture.Tag = useMyPicture.Name;
			useMyPicture.DatabaseKey = "Common.ChangeLocation";
			useMyPicture.TextDatabaseKey = "FormBorderComposition.ChangeInput";


			//Make sure this is the double column one that got initialized
			SetupSmoothScrollerWithBackgroundImages(2);
		}
        /// <summary>
        /// Collage mode with both buttons hidden and a single column of wide cells.
        /// </summary>
        public FormChangeBackgroundPanelXL(IChangeBackgroundPanel controller, ArrayList collageGraphicList,
                bool noButtons)
        {
			_collageGraphicList = collageGraphicList;
			_controller = controller;
			_myPicturesTheme = false;

			//Logger
			_logger = new LoggingHelper("FormChangeBackgroundPanel");

			InitializeComponent();
			Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 89);
			//Create the image viewers
			try
			{
				_imaViewers = new ImaViewer[_collageGraphicList.Count];
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
			}
			setTitle = "EditPanel.ChangeBackground";

			//Hide the buttons
			useMyPicture.Visible = false;
			changeTheme.Visible = false;

			//Make sure this is the single column one that got initialized
			SetupSmoothScrollerWithWideBackgroundImages(1);
		}

		/// <summary>
		/// Collage mode where `noButtons` hides the buttons and `showDouble` chooses two square
		/// columns or one wide column. The panel top sits at 81 instead of 89.
		/// </summary>
		public FormChangeBackgroundPanelXL(IChangeBackgroundPanel controller, ArrayList collageGraphicList,
            bool noButtons, bool showDouble)
        {
			_collageGraphicList = collageGraphicList;
			_controller = controller;
			_myPicturesTheme = false;

			//Logger
			_logger = new LoggingHelper("FormChangeBackgroundPanel");

			InitializeComponent();
			Location = new Point(Screen.PrimaryScreen.Bounds.Width - Width, 81);
			//Create the image viewers
			try
			{
				_imaViewers = new ImaViewer[_collageGraphicList.Count];
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
			}
			setTitle = "EditPanel.ChangeBackground";

			//Hide the buttons if asked to
			useMyPicture.Visible = !noButtons;
			changeTheme.Visible = !noButtons;

			if (showDouble)
			{
				//Make sure this is the double one that got initialized
				SetupSmoothScrollerWithBackgroundImages(2);
			}
			else
			{
				//Make sure this is the single column one that got initialized
				SetupSmoothScrollerWithWideBackgroundImages(1);
			}
		}
		#endregion Initialization
		/// <summary>
		/// Clean up any resources being used.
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

		#region Smooth Scroller Functions
		/// <summary>
		/// Rows are the input count divided by two, rounded up. For example, 7 sources gives 7/2 =
		/// 3 with remainder 1, so 4 rows.
		/// </summary>
		public void SetupSmoothScrollerWithPictures()
		{
			if (_inited == true)
				return;

			smoothScrollBox.ResetControlList(true);

			_TNScrollImageCellSimples = new TNScrollImageCellSimple[_inputSources.Length];
			int row = 0;

			if ((_inputSources.Length % 2) == 0)
			{
				row = _inputSources.Length / 2;
			}
			else
			{
				row = (_inputSources.Length / 2) + 1;
			}

			// `GetControl(0)` writes into `_TNScrollImageCellSimples`, so that array has to be
			// created first; this panel is passed in so the scroll box can reach the provider
			// methods.
			smoothScrollBox.UsePsuedoRows(0, row, 2, GetControl(0), this, this);
			_inited = true;

			// For example, 8 sources gives 4 rows, which hides the scroll bar; 9 sources gives 5
			// rows and keeps it.
			if (row < 5)
			{
				smoothScrollBox.ScrollBarAppearance = ScrollBarType.DoesntExist;
			}
		}

		/// <summary>
		/// Rows are the count divided by `columns`, rounded up, so `columns` must not be zero (the
		/// callers pass 1 or 2). For example, 5 graphics in 2 columns gives 3 rows.
		/// </summary>
		public void SetupSmoothScrollerWithBackgroundImages(int columns)
		{
			if (_inited == true)
				return;

			smoothScrollBox.RemoveAllRows(true);

			_TNScrollImageCellSimples = new TNScrollImageCellSimple[_collageGraphicList.Count];
			int row = 0;

			if ((_collageGraphicList.Count % columns) == 0)
			{
				row = _collageGraphicList.Count / columns;
			}
			else
			{
				row = (_collageGraphicList.Count / columns) + 1;
			}

			smoothScrollBox.UsePsuedoRows(0, row, columns, GetControl(0), this, this);
			_inited = true;

			if (row < 5)
			{
				smoothScrollBox.ScrollingAppearance = ScrollBarType.DoesntExist;
			}
		}

		/// <summary>
		/// Same row calculation, but the first cell comes from `GetWideControl` (212x106). For
		/// example, 3 graphics in 1 column gives 3 rows, so no scroll bar.
		/// </summary>
		public void SetupSmoothScrollerWithWideBackgroundImages(int columns)
		{
			if (_inited == true)
				return;

			smoothScrollBox.RemoveAllRows(true);

			_TNScrollImageCellSimples = new TNScrollImageCellSimple[_collageGraphicList.Count];
			int row = 0;

			if ((_collageGraphicList.Count % columns) == 0)
			{
				row = _collageGraphicList.Count / columns;
			}
			else
			{
				row = (_collageGraphicList.Count / columns) + 1;
			}

			smoothScrollBox.UsePsuedoRows(0, row, columns, GetWideControl(0), this, this);
			_inited = true;

			if (row < 5)
			{
				smoothScrollBox.ScrollingAppearance = ScrollBarType.DoesntExist;
			}
		}
		/// <summary>
		/// Builds every creative cell itself instead of leaving that to the scroll box. It runs
		/// only if `_imaViewers` is non-empty and its last slot is null, so an empty list adds no
		/// rows.
		/// </summary>
		public void SetupSmoothScroller()
		{
			int numberOfImages = 0;
			if (_inited == true)
				return;
			
			smoothScrollBox.ResetControlList(true);
 
			_TNScrollImageCellSimples = new TNScrollImageCellSimple[_creativeList.Count];
			int row = 0;

			if ((_creativeList.Count % 2) == 0)
			{
				row = _creativeList.Count / 2;
			}
			else
			{
				row = (_creativeList.Count / 2) + 1;
			}

			if (_imaViewers.Length > 0 && _imaViewers[_imaViewers.Length - 1] == null)
			{
				// Rounds the count up to an even number so the loop also covers a partial last
				// row. For example, 5 creatives becomes 6, which is 3 rows; index 5 is skipped, so
				// the last row has one cell.
				if ((_creativeList.Count % 2) == 0)
				{
					numberOfImages = _creativeList.Count;
				}
				else
				{
					numberOfImages = _creativeList.Count + 1;
				}
				//Loop through the number of creatives
				for (int rowIndex = 0; rowIndex < (numberOfImages / 2); rowIndex++)
				{
					ArrayList myList = new ArrayList();
					for (int columnIndex = 0; columnIndex < 2; columnIndex++)
					{

						if ((rowIndex * 2) + columnIndex < _creativeList.Count)
						{
							_TNScrollImageCellSimple = new TNScrollImageCellSimple();
							_TNScrollImageCellSimple.Name = "imageCell" + rowIndex.ToString();
							_TNScrollImageCellSimple.Size = new Size(106, 106);


							// `ImageID` is 1-based and `Tag` is 0-based; row 1, column 0 gives
							// `ImageID` "3" and `Tag` 2. The handlers parse the `Tag` value as the
							// item index.
							_TNScrollImageCellSimple.ImageID = (((rowIndex) * 2) +
								columnIndex + 1).ToString();

							_TNScrollImageCellSimple.setImageBoxBackground = "PhotoBook.ScrollerThumbnailBackgroundSimple";

                            // The path is null when the spec cannot be resolved.
                            _TNScrollImageCellSimple.Filename = GetCreativePath(rowIndex * 2 + columnIndex);
							_TNScrollImageCellSimple.ImageCellTouched += new EventHandler(_TNScrollImageCellSimple_ImageCellTouched);
							_TNScrollImageCellSimple.MouseDown += new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
							_TNScrollImageCellSimple.Tag = ((rowIndex) * 2) + columnIndex;
							_TNScrollImageCellSimples[(rowIndex * 2) + columnIndex] = _TNScrollImageCellSimple;

							myList.Add(_TNScrollImageCellSimple);
						}
					}
					smoothScrollBox.AddControls(myList, 10000, this);
				}
				_inited = true;

			}

			if (row < 5)
			{
				smoothScrollBox.ScrollBarAppearance = ScrollBarType.DoesntExist;
			}
		}

		/// <summary>
		/// Starts a drag from a cell. The drag window is centred on the cursor using the image
		/// size, so a cell whose `Picture` has not arrived yet throws here. That lands in the
		/// catch, which logs the error and clears `addingPicture`.
		/// </summary>
		private void _TNScrollImageCellSimple_MouseDown(object sender, MouseEventArgs e)
		{
			if (((TNScrollImageCellSimple)sender).Tag == null)
				return;

			if (addingPicture == true)
				return;

			try
			{
				addingPicture = true;
				_dragWindow = new DragWindow();
				_dragWindow.Opacity = 0.5;

				_dragWindow.Image = ((TNScrollImageCellSimple)sender).Picture;
				Point p = new Point();
				GetCursorPos(ref p);
				// For example, with the cursor at (500,300) and a 106x106 image, the window's
				// top-left is (447,247).
				_dragWindow.Location = new Point(p.X - (_dragWindow.Image.Width / 2), p.Y - (_dragWindow.Image.Height / 2));
				_dropPosition = _dragWindow.Location;
				_dragWindow.Tag = ((TNScrollImageCellSimple)sender).Tag;
				_dragWindow.TopMost = true;
				_dragWindow.Show();
				_dragWindow.Width = ((TNScrollImageCellSimple)sender).Picture.Width;
				_dragWindow.Height = ((TNScrollImageCellSimple)sender).Picture.Height;
				_dragWindow.BringToFront();
				_dragWindow.StartDragging(this);
			}
			catch (Exception ex)
			{
				addingPicture = false;
				_logger.LogErr("FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace);
			}
		}

		/// <summary>
		/// Applies the touched item straight to the large preview. It sets `addingPicture`, which
		/// blocks further presses and touches until `WasLetGo` clears it.
		/// </summary>
		private void _TNScrollImageCellSimple_ImageCellTouched(object sender, EventArgs e)
		{
			if (addingPicture == true)
				return;

			addingPicture = true;
			// Creatives call `ApplyBackground`, collage graphics (no creative list) call
			// `ApplyGraphicBackground`, and customer pictures call `ApplyPictureBackground`; all
			// of them pass the cell's `Tag` index.
			if (_myPicturesTheme == false)
			{
				if (_creativeList != null)
				{
					_controller.ApplyBackgroundToLargePreview(int.Parse(((TNScrollImageCellSimple)sender).Tag.ToString()));
				}
				else 
				{
					_controller.ApplyGraphicBackgroundToLargePreview(int.Parse(((TNScrollImageCellSimple)sender).Tag.ToString()));
				}
			}
			else
			{
				_controller.ApplyPictureBackgroundToLargePreview(int.Parse(((TNScrollImageCellSimple)sender).Tag.ToString()));
			}

		}

		/// <summary>
		/// A drag start like the one above, but without the `addingPicture` gate. It sets the
		/// window size before positioning, so the centring uses the window size.
		/// </summary>
		private void _imaViewer_MouseDown(object sender, MouseEventArgs e)
		{
			if (((TNScrollImageCellSimple)sender).Tag == null)
				return;

			if (((TNScrollImageCellSimple)sender).Picture == null)
				return;

			try
			{
				_dragWindow = new DragWindow();
				_dragWindow.Opacity = 0.5;
				_dragWindow.Image = ((TNScrollImageCellSimple)sender).Picture;
				_dragWindow.Width = ((TNScrollImageCellSimple)sender).Picture.Width;
				_dragWindow.Height = ((TNScrollImageCellSimple)sender).Picture.Height;
				Point p = new Point();
				GetCursorPos(ref p);
				_dragWindow.Location = new Point(p.X - (_dragWindow.Width / 2), p.Y - (_dragWindow.Height / 2));
				_dropPosition = _dragWindow.Location;
				_dragWindow.Tag = ((TNScrollImageCellSimple)sender).Tag;
				_dragWindow.TopMost = true;
				_dragWindow.Show();
				_dragWindow.BringToFront();
				_dragWindow.StartDragging(this);
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace);
			}
		}

		private void _imaViewer_Click(object sender, EventArgs e)
		{

		}


		#endregion Smooth Scroller Functions

		/// <summary>
		/// Changing these lists after construction does not rerun `CreateButtonLists`, so the
		/// buttons keep the keys they already have.
		/// </summary>
		public ArrayList buttonDatabaseNames
		{
			get
			{
				return _buttonDatabaseNames;
			}
			set
			{
				_buttonDatabaseNames = value;
			}
		}
		public ArrayList buttonUserModes
		{
			get
			{
				return _buttonUserModes;
			}
			set
			{
				_buttonUserModes = value;
			}
		}
		public ArrayList buttonLabelNames
		{
			get
			{
				return _buttonLabelNames;
			}
			set
			{
				_buttonLabelNames = value;
			}
		}
		public ArrayList buttonNames
		{
			get
			{
				return _buttonNames;
			}
			set
			{
				_buttonNames = value;
			}
		}

		/// <summary>
		/// Creates the scroll box and the two buttons. Both buttons send clicks to
		/// `any_button_Click`, which forwards each button's `Tag`.
		/// </summary>
		private void InitializeComponent()
		{
			this.smoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
			this.changeTheme = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.useMyPicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// smoothScrollBox
			// 
			this.smoothScrollBox.AllowDeselection = true;
			this.smoothScrollBox.AllowScrollWrap = false;
			this.smoothScrollBox.AllowSlideScrolling = false;
			this.smoothScrollBox.BackgroundImageKey = "FontSelectionDialog.ScrollerBackground";
			this.smoothScrollBox.BorderAroundScrollList = 1;
			this.smoothScrollBox.BorderBetweenControls = 4;
			this.smoothScrollBox.BorderBetweenRows = 4;
			this.smoothScrollBox.BorderSize = 1;
			this.smoothScrollBox.DownButtonImageKey = "Common.ScrollArrowDown";
			this.smoothScrollBox.EnhanceSlideScrollingControl = 0;
			this.smoothScrollBox.HideScrollBar = false;
			this.smoothScrollBox.HorizontalBuffer = 4;
			this.smoothScrollBox.ImageKeyBackground = "FontSelectionDialog.ScrollerBackground";
			this.smoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
			this.smoothScrollBox.ImageKeyDownButton = "Common.ScrollArrowDown";
			this.smoothScrollBox.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
			this.smoothScrollBox.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
			this.smoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
			this.smoothScrollBox.ImageKeyUpButton = "Common.ScrollArrowUp";
			this.smoothScrollBox.LeftMargin = 0;
			this.smoothScrollBox.Location = new System.Drawing.Point(72, 182);
			this.smoothScrollBox.Name = "smoothScrollBox";
			this.smoothScrollBox.NumberOfSelectedRow = -1;
			this.smoothScrollBox.PauseLayoutRedrawing = false;
			this.smoothScrollBox.PauseUpdating = false;
			this.smoothScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Vertical;
			this.smoothScrollBox.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
			this.smoothScrollBox.ScrollingAmount = 4;
			this.smoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Vertical;
			this.smoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Both;
			this.smoothScrollBox.ScrollingSpeed = 10;
			this.smoothScrollBox.ScrollingSteps = 10;
			this.smoothScrollBox.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
			this.smoothScrollBox.SelectedRow = -1;
			this.smoothScrollBox.SelectionAlwaysVisible = false;
			this.smoothScrollBox.ShowSelectedRow = false;
			this.smoothScrollBox.Size = new System.Drawing.Size(289, 565);
			this.smoothScrollBox.TabIndex = 79;
			this.smoothScrollBox.TopMargin = 0;
			this.smoothScrollBox.TopRowAlwaysSelected = false;
			this.smoothScrollBox.UpButtonImageKey = "Common.ScrollArrowUp";
			this.smoothScrollBox.UseDeselection = true;
			this.smoothScrollBox.UseDividers = false;
			this.smoothScrollBox.UseScrollWrap = false;
			this.smoothScrollBox.UseSelectedRow = false;
			this.smoothScrollBox.UseSelectionAlwaysVisible = false;
			this.smoothScrollBox.UseSlideScrolling = false;
			this.smoothScrollBox.UseSnapToGrid = true;
			this.smoothScrollBox.UseTopRowAlwaysSelected = false;
			this.smoothScrollBox.UseVerticalDivider = false;
			this.smoothScrollBox.VerticalBuffer = 4;
			this.smoothScrollBox.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
			this.smoothScrollBox.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(this.smoothScrollBox1_ClickEvent);
			this.smoothScrollBox.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
			// 
			// changeTheme
			// 
			this.changeTheme.ButtonSize = new System.Drawing.Size(111, 91);
			this.changeTheme.Checked = false;
			this.changeTheme.DatabaseKey = "EditPanel.ChangeDesign";
			this.changeTheme.FontCategory = Velneto.RetailPlatform.Media.TextCategory.button;
			this.changeTheme.Hilighted = false;
			this.changeTheme.IdentifierForControl = null;
			this.changeTheme.Location = new System.Drawing.Point(16, 805);
			this.changeTheme.Name = "changeTheme";
			this.changeTheme.SecureLogging = false;
			this.changeTheme.Size = new System.Drawing.Size(191, 173);
			this.changeTheme.StaticContentControl = true;
			this.changeTheme.TabIndex = 104;
			this.changeTheme.Tag = "changeTheme";
			this.changeTheme.Text = "changeTheme";
			this.changeTheme.TextAlignLocked = false;
			this.changeTheme.TextColorKey = "Dialog.ButtonText";
			this.changeTheme.TextDatabaseKey = "EditPanel.ChangeTheme";
			this.changeTheme.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.button;
			this.changeTheme.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.changeTheme.TextMargin = 0;
			this.changeTheme.TextOpacity = ((byte)(255));
			this.changeTheme.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeTheme.TextUseParentText = false;
			this.changeTheme.Trimming = System.Drawing.StringTrimming.Word;
			this.changeTheme.Click += new System.EventHandler(this.any_button_Click);
			// 
			// useMyPicture
			// 
			this.useMyPicture.ButtonSize = new System.Drawing.Size(111, 91);
			this.useMyPicture.Checked = false;
			this.useMyPicture.DatabaseKey = "EditPanel.UsePicture";
			this.useMyPicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.button;
			this.useMyPicture.Hilighted = false;
			this.useMyPicture.IdentifierForControl = null;
			this.useMyPicture.Location = new System.Drawing.Point(220, 805);
			this.useMyPicture.Name = "useMyPicture";
			this.useMyPicture.SecureLogging = false;
			this.useMyPicture.Size = new System.Drawing.Size(191, 173);
			this.useMyPicture.StaticContentControl = true;
			this.useMyPicture.TabIndex = 105;
			this.useMyPicture.Tag = "useMyPicture";
			this.useMyPicture.Text = "useMyPicture";
			this.useMyPicture.TextAlignLocked = false;
			this.useMyPicture.TextColorKey = "Dialog.ButtonText";
			this.useMyPicture.TextDatabaseKey = "EditPanel.UseMyPicture";
			this.useMyPicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.button;
			this.useMyPicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.useMyPicture.TextMargin = 0;
			this.useMyPicture.TextOpacity = ((byte)(255));
			this.useMyPicture.TextTrimming = System.Drawing.StringTrimming.Word;
			this.useMyPicture.TextUseParentText = false;
			this.useMyPicture.Trimming = System.Drawing.StringTrimming.Word;
			this.useMyPicture.Click += new System.EventHandler(this.any_button_Click);
			// 
			// FormChangeBackgroundPanelXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.ClientSize = new System.Drawing.Size(438, 981);
			this.ControlBox = false;
			this.Controls.Add(this.smoothScrollBox);
			this.Controls.Add(this.useMyPicture);
			this.Controls.Add(this.changeTheme);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FormChangeBackgroundPanelXL";
			this.Text = "FormChangeBackgroundPanel";
			this.TopMost = true;
			this.Controls.SetChildIndex(this.changeTheme, 0);
			this.Controls.SetChildIndex(this.useMyPicture, 0);
			this.Controls.SetChildIndex(this.smoothScrollBox, 0);
			this.ResumeLayout(false);

		}
		#region Event Handlers
		/// <summary>
		/// Return the creative spec path for the given index or null
		/// if the file cannot be located.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private string GetCreativePath(int index)
		{
            // Returns null when there is no list or the index is past its end. Otherwise it swaps
            // the qualified spec's extension after the last dot for ".101", so "card.xml" becomes
            // "card.101". A path with no dot makes `Substring` throw after `spec` already holds
            // the qualified path, so that path is returned unchanged.
            if (null == _creativeList || _creativeList.Count <= index)
                return null;

            string spec = null;

            try
            {
                spec = _creativeList.Item(index).SpecFileName;
                spec = PathAccessor.Qualify(spec);
                spec = spec.Substring(0, spec.LastIndexOf(".")) + ".101";
            }
            catch
            {
                ;
            }

			return spec;
		}

		delegate void AutoEnhanceDelegate();
		delegate void MoreEditsDelegate();
		public delegate void ZoomPanPropertiesReadyHandler();

		private void smoothScrollBox1_ScrollEvent(int rownum)
		{
		}
		private void smoothScrollBox1_ClickEvent(int rownum)
		{
		}
		/// <summary>
		/// Sends the button's `Tag`: "changeTheme", "useMyPicture" or "changeInput".
		/// `CreateButtonLists` changes `Name` but not `Tag`, so the tags stay the same.
		/// </summary>
		protected virtual void any_button_Click(object sender, EventArgs e)
		{
			_controller.changeBackgroundButtonClick(((ImageButton)sender).Tag.ToString());
		}
		/// <summary>
		/// Hides the panel and tells the controller it is hidden.
		/// </summary>
		public override void okButton_Click(object sender, EventArgs e)
		{
			Visible = false;
			_controller.ChangeBackgroundPanelVisible = false;
		}

		/// <summary>
		/// Write-only setter through which the drag updates the drop point that `WasLetGo` tests.
		/// </summary>
		public Point Position
		{
			set { _dropPosition = value; }
		}
		/// <summary>
		/// Decides what a drop means by testing the drop point in order: the preview bounds, then
		/// the scroller bounds, then the cell under the point. If that cell is the one the drag
		/// started from (matching `Tag`), the drop counts as a tap and applies to the preview.
		/// After that it disposes the drag windows and clears `addingPicture`.
		/// </summary>
		public void WasLetGo(DragWindow dw)
		{
			if (_myPicturesTheme == false)
			{
				Rectangle previewerBounds = _controller.previewerBounds;
				if (previewerBounds.Contains(_dropPosition))
				{
					if (_creativeList != null)
					{
						_controller.ApplyBackgroundToLargePreview(int.Parse(dw.Tag.ToString()));
					}
					else
					{
						_controller.ApplyGraphicBackgroundToLargePreview(int.Parse(dw.Tag.ToString()));
					}
				}
				else
				{
					Rectangle smoothBounds = _controller.scrollerBounds;
					if (smoothBounds.Contains(_dropPosition))
					{
						_controller.ApplyBackgroundToSmoothScroller(int.Parse(dw.Tag.ToString()), _dropPosition);
					}
					else
					{
						//Else it might be a double click on the control
						try
						{
							//Convert point for a little bit don't want it to crash
							Point p = smoothScrollBox.PointToClient(_dropPosition);
							Control currentControl = (Control)smoothScrollBox.GetControlAtPoint(p);
							//If we are touching down on the control, then apply to large preview
							if (currentControl != null && currentControl is TNScrollImageCellSimple)
							{
								// Cell tags are boxed ints, so `as int?` gives the index; any
								// other `Tag` gives null and nothing is applied.
								int? s = currentControl.Tag as int?;
								if (s != null && s == int.Parse(dw.Tag.ToString()))
								{
									if (_creativeList != null)
									{
										_controller.ApplyBackgroundToLargePreview(int.Parse(dw.Tag.ToString()));
									}
									else
									{
										_controller.ApplyGraphicBackgroundToLargePreview(int.Parse(dw.Tag.ToString()));
									}
								}
							}
						}
						catch (Exception ex)
						{
						}
					}
				}
			}
			else
			{
				Rectangle previewerBounds = _controller.previewerBounds;
				if (previewerBounds.Contains(_dropPosition))
				{
					_controller.ApplyPictureBackgroundToLargePreview(int.Parse(dw.Tag.ToString()));
				}
				else
					if (_controller.scrollerBounds.Contains(_dropPosition))
					{
						_controller.ApplyPictureBackgroundToSmoothScroller(int.Parse(dw.Tag.ToString()), _dropPosition);
					}
					else
					{
						//Else it might be a double click on the control
						try
						{
							//Convert point for a little bit don't want it to crash
							Point p = smoothScrollBox.PointToClient(_dropPosition);
							Control currentControl = (Control)smoothScrollBox.GetControlAtPoint(p);
							//If we are touching down on the control, then apply to large preview
							if (currentControl != null && currentControl is TNScrollImageCellSimple)
							{
								int? s = currentControl.Tag as int?;
								if (s != null && s == int.Parse(dw.Tag.ToString()))
								{
									_controller.ApplyPictureBackgroundToLargePreview(int.Parse(dw.Tag.ToString()));
								}
							}
						}
						catch (Exception ex)
						{
						}
					}
			}

			// `dw` is normally the same window as `_dragWindow`, so both references are released
			// here.
			if (_dragWindow != null)
			{
				_dragWindow.Dispose();
				_dragWindow = null;
			}

			if (dw != null)
			{
				dw.Dispose();
				dw = null;
			}
			// Lets presses and touches start a new drag.
			addingPicture = false;
		}

		#endregion Event Handlers


		#region IProvideIRenderables Members

		/// <summary>
		/// The callback can arrive off the UI thread, so it re-invokes itself on the UI thread
		/// before setting `Picture`. The drag handlers read that `Picture`.
		/// </summary>
		public void ImageReady(Image img, Control control, int controlnum, int imagenum)
		{
			if (InvokeRequired)
			{
				Invoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
				return;
			}

			try
			{
				TNScrollImageCellSimple scrollcell = control as TNScrollImageCellSimple;
				if (scrollcell != null)
					scrollcell.Picture = img;
			}
			catch (Exception ex)
			{
				_logger.LogErr("Image Ready threw an error. " + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// In customer-pictures mode it casts the input source's `Source` to `IRenderable`,
		/// returning null when the index is out of range or the cast fails. Otherwise it opens the
		/// creative's ".101" file, or the collage path when there is no creative list.
		/// </summary>
		public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
		{
			if (_myPicturesTheme == true)
			{
				IRenderable renderable = null;
				try
				{
					if (controlnum < _inputSources.Length)
					{
						renderable = (IRenderable)_inputSources[controlnum].Source;
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("FormChangeBackgroundPanel: Error getting ImageRenderable for smooth scroller from Customer Images!" + ex + ex.StackTrace);
				}
				return renderable;
			}
			else
			{
				FileImageSource renderable = null;
				try
				{
					if (_creativeList != null)
					{
						renderable = new FileImageSource(GetCreativePath(_creativeList.Item(controlnum)), "KioskFile");
					}
					else
					{
						renderable = new FileImageSource(_collageGraphicList[controlnum] as string);
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr("FormChangeBackgroundPanel: Error getting ImageRenderable for smooth scroller from PhotoBook Backgrounds!" + ex + ex.StackTrace);
					renderable = null;
				}
				return renderable;
			}
		}
		/// <summary>
		/// Same extension swap as the index overload, starting from an item already looked up.
		/// </summary>
		private string GetCreativePath(ProductSelectionItem item)
		{
            string spec = null;

			try
			{
				spec = item.SpecFileName;
				spec = PathAccessor.Qualify(spec);
				spec = spec.Substring(0, spec.LastIndexOf(".")) + ".101";
			}
			catch
			{
				;
			}

			return spec;
		}

		/// <summary>
		/// Matches the 106x106 cell size; wide cells also ask for 106.
		/// </summary>
		public int MaxDimension(Control control, int controlnum, int imagenum)
		{
            return 106;
		}

		/// <summary>
		/// Each cell takes exactly one image.
		/// </summary>
		public int NumberofRenders(Control control, int controlnum)
		{
			return 1;
		}

        public ImageSize ImageSize(Control control, int controlnum, int imagenum)
		{
			return Velneto.RetailPlatform.Imaging.Common.ImageSize.Thumbnail;
		}

		/// <summary>
		/// Disposes cells the scroll box releases; `_TNScrollImageCellSimples` still holds
		/// references to them.
		/// </summary>
		public void DoneWithControl(Control control, int controlnum)
		{
			control.Dispose();
		}

		/// <summary>
		/// Builds a 106x106 cell whose `Tag` is the item index and stores it in the array, which
		/// must be longer than `controlnum`. Unlike `SetupSmoothScroller`, it sets no `Filename`;
		/// the picture arrives through `ImageReady`.
		/// </summary>
		public Control GetControl(int controlnum)
		{
			_TNScrollImageCellSimple = new TNScrollImageCellSimple();
			_TNScrollImageCellSimple.Name = "imageCell" + controlnum.ToString();
			_TNScrollImageCellSimple.Size = new Size(106, 106);

			_TNScrollImageCellSimple.setImageBoxBackground = "PhotoBook.ScrollerThumbnailBackgroundSimple";
			_TNScrollImageCellSimple.ImageCellTouched += new EventHandler(_TNScrollImageCellSimple_ImageCellTouched);
			_TNScrollImageCellSimple.MouseDown += new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
			_TNScrollImageCellSimple.Tag = controlnum;
			_TNScrollImageCellSimples[controlnum] = _TNScrollImageCellSimple;

			return _TNScrollImageCellSimple;
		}
		/// <summary>
		/// Same as `GetControl`, but the cell is 212x106 and has no thumbnail background key.
		/// </summary>
		public Control GetWideControl(int controlnum)
		{
			_TNScrollImageCellSimple = new TNScrollImageCellSimple();
			_TNScrollImageCellSimple.Name = "imageCell" + controlnum.ToString();
			_TNScrollImageCellSimple.Size = new Size(212, 106);

			_TNScrollImageCellSimple.ImageCellTouched += new EventHandler(_TNScrollImageCellSimple_ImageCellTouched);
			_TNScrollImageCellSimple.MouseDown += new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
			_TNScrollImageCellSimple.Tag = controlnum;
			_TNScrollImageCellSimples[controlnum] = _TNScrollImageCellSimple;

			return _TNScrollImageCellSimple;
		}
		#endregion
	}
}
