/*
 * Shows a panel of background thumbnails at the right edge of the screen and reports the user's
 * choice to an IChangeBackgroundPanel controller. The thumbnails are product creatives, collage
 * graphic files or the customer's own input pictures, depending on which constructor runs. Each
 * constructor builds the controls, docks the panel and sizes the per-item arrays, then calls one
 * setup method. The setup either adds ready-made cells or hands the SmoothScrollBox this object as
 * the cell and image provider. Tapping a cell applies it at once; pressing starts a DragWindow
 * whose drop WasLetGo resolves against the previewer, the scroller or the cell it started from.
 * The addingPicture flag blocks further taps and drags until WasLetGo clears it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;


using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ProductSupport;

using System.Resources;
using System.Linq;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// It is passed to DragWindow.StartDragging as the drop target, and to the SmoothScrollBox as
    /// the source of cells (GetControl) and of their thumbnails (ImageRenderable, ImageReady).
    /// </summary>
    public class FormChangeBackgroundPanel : KioskPanelBase, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables2
	{
		/// <summary>
		/// The drag window being shown, or null; the MouseDown handlers create it and WasLetGo
		/// disposes it.
		/// </summary>
		private DragWindow _dragWindow;
		/// <summary>
		/// Screen point of the last drop, written only by the Position setter and read by WasLetGo
		/// to decide where the dragged background lands.
		/// </summary>
		private System.Drawing.Point _dropPosition;

		public delegate void ZoomPanPropertiesReadyHandler();

		private delegate void AutoEnhanceDelegate();
		private delegate void MoreEditsDelegate();
        private IChangeBackgroundPanel _controller = null;
        IInputSource[] _inputSources;
        /// <summary>
        /// Set when a tap or drag starts so that further presses are ignored; it is cleared in
        /// WasLetGo and when creating the drag window throws.
        /// </summary>
        bool addingPicture = false;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Sized to the item count, but its elements are never filled here; SetupSmoothScroller
		/// uses its length and its null last slot as the condition for building cells.
		/// </summary>
		private ImaViewer[] _imaViewers;
		/// <summary>
		/// Cells indexed by item position and filled by GetControl, GetWideControl or
		/// SetupSmoothScroller; it must be allocated before the scroller asks for cells.
		/// </summary>
		private TNScrollImageCellSimple[] _TNScrollImageCellSimples;

        // Logging Helper
        private LoggingHelper _logger = null;
        private TransparentLabel useMyPictureLbl;
        private TransparentLabel changeThemeLbl;
        private TNScrollImageCellSimple _TNScrollImageCellSimple;
        /// <summary>
        /// True in the input-picture constructors, where it switches taps, drops and
        /// ImageRenderable to the Picture variants of the controller calls.
        /// </summary>
        private bool _myPicturesTheme;
        private ImageButton useMyPicture;
        private ImageButton changeTheme;
        private ArrayList _collageGraphicList;
        /// <summary>
        /// Stays null in the collage constructors, and that null is what routes taps and drops to
        /// ApplyGraphicBackgroundToLargePreview.
        /// </summary>
        private Velneto.RetailPlatform.ProductSupport.ProductSelectionList _creativeList;
        /// <summary>
        /// Filled by CreateButtonLists in the order changeTheme, useMyPicture, matching the first
        /// two configured button names.
        /// </summary>
        private ImageButton[] panelButtons;
        private TransparentLabel[] panelLabels;
        private SmoothScrollBox smoothScrollBox;

		/// <summary>
		/// Returns the cursor position in screen coordinates, which is used to centre the drag
		/// window under the finger.
		/// </summary>
		[ DllImport("user32.dll") ]
		static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);

		/// <summary>
		/// These lists run in parallel: entry i of the label, database and user-mode lists comes
		/// from the config section for _buttonNames[i].
		/// </summary>
		private System.Collections.ArrayList _buttonLabelNames = new System.Collections.ArrayList();
		private System.Collections.ArrayList _buttonDatabaseNames = new System.Collections.ArrayList();
        private System.Collections.ArrayList _buttonUserModes = new System.Collections.ArrayList();
        private System.Collections.ArrayList _buttonNames = new System.Collections.ArrayList();

		public System.Collections.ArrayList buttonDatabaseNames
		{   get {return _buttonDatabaseNames;}
			set {_buttonDatabaseNames = value;}
		}

		public System.Collections.ArrayList buttonUserModes
		{
			get {return _buttonUserModes;}
			set {_buttonUserModes = value;}
		}

		public System.Collections.ArrayList buttonLabelNames
		{   get {return _buttonLabelNames;}
			set {_buttonLabelNames = value;}
		}

        public System.Collections.ArrayList buttonNames
        {
            get { return _buttonNames; }
            set { _buttonNames = value; }
        }

		/// <summary>
		/// Set once a setup method has built the scroller, so any later setup call returns without
		/// rebuilding.
		/// </summary>
		private bool _inited = false;
		
		/// <summary>
		/// Must run after InitializeComponent, because it copies the created buttons and labels
		/// into arrays; called earlier, the arrays would hold nulls.
		/// </summary>
		private void CreateButtonLists()
		{

            panelLabels = new TransparentLabel[] { changeThemeLbl, useMyPictureLbl };
            panelButtons = new ImageButton[] { changeTheme, useMyPicture };
				
			for (int i=0; i < _buttonNames.Count; i++)
			{
				// Each value is read from the section EditPanelButtons\<name> and defaults to an
				// empty string when the key is missing; for a name Foo it reads LabelTextKey,
				// DatabaseKey and UserMode under EditPanelButtons\Foo.
				_buttonLabelNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "LabelTextKey", ""));
				_buttonDatabaseNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "DatabaseKey", ""));
				_buttonUserModes.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "UserMode", ""));
				
				
			}

            // Button i takes the keys of configured name i. With fewer than two names the index
            // throws, the catch swallows it and that button keeps its initial keys, so a single
            // name styles only changeTheme.
            for (int i = 0; i < panelButtons.Length; i++)
            {
                try
                {
                    panelButtons[i].DatabaseKey = _buttonDatabaseNames[i].ToString();
                    panelLabels[i].TextDatabaseKey = _buttonLabelNames[i].ToString();
                    panelButtons[i].Name = _buttonDatabaseNames[i].ToString(); // used for doing logging on what the user pressed. We want to change it to the metadata keyname
                }
                catch (Exception)
                {
                }
            }
		}

		/// <summary>
		/// Creative-list mode: thumbnails come from product spec files and taps apply product
		/// backgrounds.
		/// </summary>
		public FormChangeBackgroundPanel(IChangeBackgroundPanel controller, ProductSelectionList creativeList)
		{
			_controller = controller;
            _creativeList = creativeList;
            _myPicturesTheme = false;
            // Create a logger for use in this class
            _logger = new LoggingHelper("FormChangeBackgroundPanel");
			InitializeComponent();
			// Places the panel flush against the right edge of the primary screen at y 81,
			// overriding the Location set in InitializeComponent.
			this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81); 
			
			try
			{
				// One slot per creative; SetupSmoothScroller relies on the last slot still being
				// null to build its cells.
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
        /// Customer-picture mode: one cell per input source, with rows built by the scroller on
        /// demand from GetControl and ImageRenderable.
        /// </summary>
        public FormChangeBackgroundPanel(IChangeBackgroundPanel controller, IInputSource[] inputSources)
        {
            _inputSources = inputSources;
            _controller = controller;
            _myPicturesTheme = true;
            // Create a logger for use in this class
            _logger = new LoggingHelper("FormChangeBackgroundPanel");
            InitializeComponent();
            this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);

            try
            {
                _imaViewers = new ImaViewer[inputSources.Length];
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
            }
            setTitle = "EditPanel.ChangeBackground";

            // Repurposes the second button as change-input. Its Tag is what any_button_Click sends
            // to the controller, so the controller receives changeInput rather than useMyPicture.
            this.useMyPicture.Name = "changeInput";
            this.useMyPicture.Tag = this.useMyPicture.Name;
            this.useMyPicture.DatabaseKey = "Common.ChangeLocation";
            this.useMyPictureLbl.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            SetupSmoothScrollerWithPictures();
        }

		/// <summary>
		/// Same as the creative-list constructor, but it first restyles the two buttons from the
		/// configured ButtonNames.
		/// </summary>
		public FormChangeBackgroundPanel(IChangeBackgroundPanel controller, ProductSelectionList creativeList, ArrayList ButtonNames)
		{
			_controller = controller;
            _creativeList = creativeList;
            _myPicturesTheme = false;
            // Create a logger for use in this class
            _logger = new LoggingHelper("FormChangeBackgroundPanel");
			_buttonNames = ButtonNames;
			InitializeComponent();
			
			// Called after InitializeComponent, so the button and label fields exist when they are
			// copied into the arrays.
			CreateButtonLists();
			
			this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);
			
			_imaViewers = new ImaViewer[_creativeList.Count];
			setTitle = "EditPanel.ChangeBackground";
            SetupSmoothScroller();
		}

        /// <summary>
        /// Customer-picture mode with configured button keys.
        /// </summary>
        public FormChangeBackgroundPanel(IChangeBackgroundPanel controller, IInputSource[] inputSources, ArrayList ButtonNames)
        {
            _inputSources = inputSources;
            _controller = controller;
            _myPicturesTheme = true;
            // Create a logger for use in this class
            _logger = new LoggingHelper("FormChangeBackgroundPanel");
            _buttonNames = ButtonNames;
            InitializeComponent();

            CreateButtonLists();

            this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);

            _imaViewers = new ImaViewer[inputSources.Length];
            setTitle = "EditPanel.ChangeBackground";

            // These assignments follow CreateButtonLists, so they win over whatever keys the
            // config gave the second button.
            this.useMyPicture.Name = "changeInput";
            this.useMyPicture.Tag = this.useMyPicture.Name;
            this.useMyPicture.DatabaseKey = "Common.ChangeLocation";
            this.useMyPictureLbl.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            SetupSmoothScrollerWithPictures();
        }

        /// <summary>
        /// Collage-graphic mode with the buttons shown: each list entry is read as an image file
        /// path, laid out two square cells per row.
        /// </summary>
        public FormChangeBackgroundPanel(IChangeBackgroundPanel controller, ArrayList collageGraphicList)
        {
            _collageGraphicList = collageGraphicList;
            _controller = controller;
            _myPicturesTheme = false;
            // Create a logger for use in this class
            _logger = new LoggingHelper("FormChangeBackgroundPanel");
            InitializeComponent();
            this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);

            try
            {
                _imaViewers = new ImaViewer[_collageGraphicList.Count];

            }
            catch (Exception ex)
            {
                _logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
            }
            setTitle = "EditPanel.ChangeBackground";

            this.useMyPicture.Name = "changeInput";
            this.useMyPicture.Tag = this.useMyPicture.Name;
            this.useMyPicture.DatabaseKey = "Common.ChangeLocation";
            this.useMyPictureLbl.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            // Two columns of 106-pixel cells; for example, 7 graphics give 7 / 2 + 1 = 4 rows.
            SetupSmoothScrollerWithBackgroundImages(2);
        }

        /// <summary>
        /// Collage-graphic mode with the theme and picture buttons hidden and one column of wide
        /// 212 by 106 cells.
        /// </summary>
        public FormChangeBackgroundPanel(IChangeBackgroundPanel controller, ArrayList collageGraphicList, bool noButtons)
        {
            _collageGraphicList = collageGraphicList;
            _controller = controller;
            _myPicturesTheme = false;
            // Create a logger for use in this class
            _logger = new LoggingHelper("FormChangeBackgroundPanel");
            InitializeComponent();
            this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);

            try
            {
                _imaViewers = new ImaViewer[_collageGraphicList.Count];

            }
            catch (Exception ex)
            {
                _logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
            }
            setTitle = "EditPanel.ChangeBackground";

            this.useMyPicture.Visible = false;
            this.useMyPictureLbl.Visible = false;
            this.changeTheme.Visible = false;
            this.changeThemeLbl.Visible = false;
            SetupSmoothScrollerWithWideBackgroundImages(1);
        }

        /// <summary>
        /// Collage-graphic mode where the caller chooses both the button visibility and the layout.
        /// </summary>
        public FormChangeBackgroundPanel(IChangeBackgroundPanel controller, ArrayList collageGraphicList, bool noButtons, bool showDouble)
        {
            _collageGraphicList = collageGraphicList;
            _controller = controller;
            _myPicturesTheme = false;
            // Create a logger for use in this class
            _logger = new LoggingHelper("FormChangeBackgroundPanel");
            InitializeComponent();
            this.Location = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - this.Width, 81);

            try
            {
                _imaViewers = new ImaViewer[_collageGraphicList.Count];

            }
            catch (Exception ex)
            {
                _logger.LogErr("FormChangeBackgroundPanel: Error setting up the imaViewers with the creative list:" + ex + ex.StackTrace);
            }
            setTitle = "EditPanel.ChangeBackground";

            this.useMyPicture.Visible = !noButtons;
            this.useMyPictureLbl.Visible = !noButtons;
            this.changeTheme.Visible = !noButtons;
            this.changeThemeLbl.Visible = !noButtons;

            // When showDouble is true the layout uses two square columns; otherwise it uses one
            // wide column per row.
            if (showDouble)
            {
                SetupSmoothScrollerWithBackgroundImages(2);
            }
            else
            {
                SetupSmoothScrollerWithWideBackgroundImages(1);
            }
        }
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Sets the scroller up for customer pictures as pseudo rows of two, so it creates cells on
        /// demand through GetControl and fetches images through ImageRenderable; _inputSources must
        /// already be set.
        /// </summary>
        public void SetupSmoothScrollerWithPictures()
        {
            if (_inited)
            {
                return;
            }
            this.smoothScrollBox.ResetControlList(true);
            _TNScrollImageCellSimples = new TNScrollImageCellSimple[_inputSources.Length];
            int numRows = 0;
            // Rounds up to whole rows: 5 pictures give 5 / 2 + 1 = 3 rows, while 4 give 2.
            if (_inputSources.Length % 2 == 0)
            {
                numRows = _inputSources.Length / 2;
            }
            else
            {
                numRows = (_inputSources.Length / 2) + 1;
            }
            // GetControl(0) is evaluated here, so _TNScrollImageCellSimples must already be
            // allocated; the call also builds and stores the cell for index 0.
            this.smoothScrollBox.UsePsuedoRows(0, numRows, 2, GetControl(0), this, this);

            _inited = true;
            // With fewer than five rows the scroll bar is turned off; for example, 3 rows hide it
            // and 5 keep it.
            if (numRows < 5)
            {
                this.smoothScrollBox.ScrollBarAppearance = ScrollBarType.None;
            }
        }


        /// <summary>
        /// Column count for collage graphics; columns must be above zero, or the modulo throws a
        /// DivideByZeroException.
        /// </summary>
        public void SetupSmoothScrollerWithBackgroundImages(int columns)
        {
            if (_inited)
            {
                return;
            }
            this.smoothScrollBox.RemoveAllRows(true);
            _TNScrollImageCellSimples = new TNScrollImageCellSimple[_collageGraphicList.Count];
            int numRows = 0;
            // Ceiling division: 7 graphics in 2 columns need 4 rows, and 6 need 3.
            if (_collageGraphicList.Count % columns == 0)
            {
                numRows = _collageGraphicList.Count / columns;
            }
            else
            {
                numRows = (_collageGraphicList.Count / columns) + 1;
            }
            this.smoothScrollBox.UsePsuedoRows(0, numRows, columns, GetControl(0), this, this);

            _inited = true;
            if (numRows < 5)
            {
                this.smoothScrollBox.ScrollingAppearance = ScrollBarType.None;
            }
        }

        /// <summary>
        /// Same as the square variant, except that GetWideControl supplies cells 212 pixels wide,
        /// which suits a single column.
        /// </summary>
        public void SetupSmoothScrollerWithWideBackgroundImages(int columns)
        {
            if (_inited)
            {
                return;
            }
            this.smoothScrollBox.RemoveAllRows(true);
            _TNScrollImageCellSimples = new TNScrollImageCellSimple[_collageGraphicList.Count];
            int numRows = 0;
            if (_collageGraphicList.Count % columns == 0)
            {
                numRows = _collageGraphicList.Count / columns;
            }
            else
            {
                numRows = (_collageGraphicList.Count / columns) + 1;
            }
            this.smoothScrollBox.UsePsuedoRows(0, numRows, columns, GetWideControl(0), this, this);

            _inited = true;
            if (numRows < 5)
            {
                this.smoothScrollBox.ScrollingAppearance = ScrollBarType.None;
            }
        }
		
		/// <summary>
		/// Builds the creative-list cells eagerly, two per row, each with its spec-derived file
		/// path, instead of going through pseudo rows.
		/// </summary>
		public void SetupSmoothScroller()
		{
            int paddedRows = 0;

			if (_inited)
			{
				return;
			}
            this.smoothScrollBox.ResetControlList(true);
			
			_TNScrollImageCellSimples = new TNScrollImageCellSimple[_creativeList.Count];
			int numRows = 0;
			if (_creativeList.Count % 2 == 0)
			{
				//we have an even number of packages
				numRows = _creativeList.Count / 2;
			}
			else
			{
				//we have an odd number of packages
				numRows = (_creativeList.Count / 2) + 1;
			}
			// The constructor never fills _imaViewers, so this holds whenever there is at least
			// one creative; an empty list adds no rows and leaves _inited false.
			if ((_imaViewers.Length > 0) && _imaViewers[_imaViewers.Length-1]==null)
			{
				// paddedRows is the count rounded up to even, so paddedRows / 2 equals numRows; 5
				// creatives give 6, which is three rows.
				if (_creativeList.Count % 2 == 0)
				{
					//we have an even number of packages
					paddedRows = _creativeList.Count + 0;
				}
				else
				{
					//we have an odd number of packages
					paddedRows = (_creativeList.Count + 0) + 1;
				}

				for (int rownum=0; rownum < (paddedRows / 2); rownum ++)
				{
					ArrayList tempControlList = new ArrayList();
					for (int colnum=0; colnum < 2; colnum ++)
					{
						// Skips the empty slot of an odd last row: with 5 creatives, row 2 column
						// 1 would be index 5, so it is left out.
						if (((rownum * 2) + colnum) < _creativeList.Count)
						{
							TNScrollImageCellSimple imgCell = new TNScrollImageCellSimple();
							// The name uses the row number, so both cells of a row share it.
							imgCell.Name = "imageCell" + rownum;
							imgCell.Size = new System.Drawing.Size(106, 106);
							// ImageID is 1-based while Tag and the array index are 0-based: row 1
							// column 0 gets ImageID 3 and Tag 2.
							imgCell.ImageID = ((rownum*2)+colnum+1).ToString();
                            imgCell.setImageBoxBackground = "PhotoBook.ScrollerThumbnailBackgroundSimple";
							imgCell.Filename = GetCreativePath((rownum*2)+colnum);
							imgCell.ImageCellTouched +=new EventHandler(_TNScrollImageCellSimple_ImageCellTouched);
							imgCell.MouseDown +=new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
							// The Tag carries the zero-based item index that taps, drags and
							// WasLetGo parse and pass to the controller.
							imgCell.Tag = (rownum*2)+colnum;
							_TNScrollImageCellSimples[(rownum*2)+colnum] = imgCell;
							tempControlList.Add(imgCell);
						}
					}
                    
                    // Adds one row of one or two cells to the scroller.
                    this.smoothScrollBox.AddControls(tempControlList, 10000, this);
				}
                _inited = true;
			}

            if (numRows < 5)
            {
                this.smoothScrollBox.ScrollBarAppearance = ScrollBarType.None;
            }

		}
		
		/// <summary>
		/// Starts a drag of a loaded thumbnail. Cells without a Picture, meaning ImageReady has not
		/// yet delivered one, are ignored, as are presses while a drag is already in progress.
		/// </summary>
		private void _TNScrollImageCellSimple_MouseDown( object sender, MouseEventArgs e )
		{
			if (((TNScrollImageCellSimple)sender).Tag == null || ((TNScrollImageCellSimple)sender).Picture == null || addingPicture) 
				return;

			try
			{
				addingPicture = true;
				_dragWindow = new DragWindow();
				_dragWindow.Opacity = .5;
				_dragWindow.Image = ((TNScrollImageCellSimple)sender).Picture;
				
				Point p;
				p=new Point();
				GetCursorPos(ref p);

				// Centres the drag window on the cursor: with a 106-wide image and the cursor at x
				// 500, the window starts at x 447.
				_dragWindow.Location = new System.Drawing.Point(p.X-(_dragWindow.Image.Width/2), p.Y-(_dragWindow.Image.Height/2));
				
				
				// The drag window carries the cell's index so that WasLetGo knows which background
				// was dragged.
				_dragWindow.Tag = ((TNScrollImageCellSimple)sender).Tag;
                _dragWindow.TopMost = true;
				_dragWindow.Show();
				_dragWindow.Width = ((TNScrollImageCellSimple)sender).Picture.Width;
				_dragWindow.Height = ((TNScrollImageCellSimple)sender).Picture.Height;

				_dragWindow.BringToFront();
				
				// Passes this panel to the drag window as the drop target; WasLetGo finishes the
				// drop and also clears addingPicture.
				_dragWindow.StartDragging(this);
			}
			catch( System.Exception ex )
			{
				// Clearing the flag here keeps a failed drag from blocking every later press.
				addingPicture = false;
				this._logger.LogErr( "FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace );
			}
		}
        
        /// <summary>
        /// Applies the touched background to the large preview at once; which controller method
        /// runs depends on the mode and on whether a creative list exists.
        /// </summary>
        private void _TNScrollImageCellSimple_ImageCellTouched(object sender, EventArgs e)
        {
            if (!addingPicture)
            {
                // The flag is set here but not cleared; only WasLetGo or a failed MouseDown resets
                // it.
                addingPicture = true;
                if (!_myPicturesTheme)
                {
                    if (_creativeList != null)
                        _controller.ApplyBackgroundToLargePreview(Int32.Parse(((TNScrollImageCellSimple)sender).Tag.ToString()));
                    else
                        _controller.ApplyGraphicBackgroundToLargePreview(Int32.Parse(((TNScrollImageCellSimple)sender).Tag.ToString()));
                }
                else
                {
                    _controller.ApplyPictureBackgroundToLargePreview(Int32.Parse(((TNScrollImageCellSimple)sender).Tag.ToString()));
                }
            }
        }
		
        /// <summary>
        /// Variant of the cell MouseDown that sizes the window before positioning it and centres on
        /// the window's size; it neither checks nor sets addingPicture.
        /// </summary>
        private void _imaViewer_MouseDown(object sender, MouseEventArgs e)
        {
            if (((TNScrollImageCellSimple)sender).Tag == null || ((TNScrollImageCellSimple)sender).Picture == null)
                return;

            try
            {
                _dragWindow = new DragWindow();
                _dragWindow.Opacity = .5;

                _dragWindow.Image = ((TNScrollImageCellSimple)sender).Picture;

                _dragWindow.Width = ((TNScrollImageCellSimple)sender).Picture.Width;
                _dragWindow.Height = ((TNScrollImageCellSimple)sender).Picture.Height;

                Point p;
                p = new Point();
                GetCursorPos(ref p);

                _dragWindow.Location = new System.Drawing.Point(p.X - (_dragWindow.Width / 2), p.Y - (_dragWindow.Height / 2));
                _dragWindow.Tag = ((TNScrollImageCellSimple)sender).Tag;
                _dragWindow.TopMost = true;
                _dragWindow.Show();

                _dragWindow.BringToFront();

                _dragWindow.StartDragging(this);
            }
            catch (System.Exception ex)
            {
                this._logger.LogErr("FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace);
            }
        }

        private void _imaViewer_Click(object sender, System.EventArgs e)
        {
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.useMyPictureLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.changeThemeLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.useMyPicture = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.changeTheme = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.smoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
			this.SuspendLayout();
			// 
			// useMyPictureLbl
			// 
			this.useMyPictureLbl.DatabaseKey = "EditPanel.UseMyPicture";
			this.useMyPictureLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.useMyPictureLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralBold;
			this.useMyPictureLbl.ForeColor = System.Drawing.Color.White;
			this.useMyPictureLbl.IdentifierForControl = null;
			this.useMyPictureLbl.Location = new System.Drawing.Point(168, 646);
			this.useMyPictureLbl.Name = "useMyPictureLbl";
			this.useMyPictureLbl.Size = new System.Drawing.Size(152, 34);
			this.useMyPictureLbl.StaticContentControl = true;
			this.useMyPictureLbl.TabIndex = 68;
			this.useMyPictureLbl.Text = "useMyPictureLbl";
			this.useMyPictureLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.useMyPictureLbl.TextAlignLocked = false;
			this.useMyPictureLbl.TextColorKey = null;
			this.useMyPictureLbl.TextDatabaseKey = "EditPanel.UseMyPicture";
			this.useMyPictureLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralBold;
			this.useMyPictureLbl.TextMargin = 0;
			this.useMyPictureLbl.TextOpacity = 255;
			this.useMyPictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.useMyPictureLbl.TextUseParentText = true;
			this.useMyPictureLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// changeThemeLbl
			// 
			this.changeThemeLbl.DatabaseKey = "EditPanel.ChangeTheme";
			this.changeThemeLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.changeThemeLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralBold;
			this.changeThemeLbl.ForeColor = System.Drawing.Color.White;
			this.changeThemeLbl.IdentifierForControl = null;
			this.changeThemeLbl.Location = new System.Drawing.Point(10, 646);
			this.changeThemeLbl.Name = "changeThemeLbl";
			this.changeThemeLbl.Size = new System.Drawing.Size(152, 34);
			this.changeThemeLbl.StaticContentControl = true;
			this.changeThemeLbl.TabIndex = 67;
			this.changeThemeLbl.Text = "changeThemeLbl";
			this.changeThemeLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.changeThemeLbl.TextAlignLocked = false;
			this.changeThemeLbl.TextColorKey = null;
			this.changeThemeLbl.TextDatabaseKey = "EditPanel.ChangeTheme";
			this.changeThemeLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralBold;
			this.changeThemeLbl.TextMargin = 0;
			this.changeThemeLbl.TextOpacity = 255;
			this.changeThemeLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeThemeLbl.TextUseParentText = true;
			this.changeThemeLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// useMyPicture
			// 
			this.useMyPicture.DatabaseKey = "EditPanel.UsePicture";
			this.useMyPicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.useMyPicture.Hilighted = false;
			this.useMyPicture.IdentifierForControl = null;
			this.useMyPicture.Location = new System.Drawing.Point(205, 564);
			this.useMyPicture.Name = "useMyPicture";
            this.useMyPicture.SecureLogging = false;
			this.useMyPicture.Size = new System.Drawing.Size(79, 79);
			this.useMyPicture.StaticContentControl = true;
			this.useMyPicture.TabIndex = 66;
			this.useMyPicture.Tag = "useMyPicture";
			this.useMyPicture.Text = "useMyPicture";
			this.useMyPicture.TextAlignLocked = false;
			this.useMyPicture.TextColorKey = null;
			this.useMyPicture.TextDatabaseKey = "";
			this.useMyPicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.useMyPicture.TextMargin = 0;
			this.useMyPicture.TextOpacity = 255;
			this.useMyPicture.TextTrimming = System.Drawing.StringTrimming.Word;
			this.useMyPicture.TextUseParentText = false;
			this.useMyPicture.Trimming = System.Drawing.StringTrimming.Word;
			this.useMyPicture.Click += new System.EventHandler(this.any_button_Click);
			// 
			// changeTheme
			// 
			this.changeTheme.DatabaseKey = "EditPanel.ChangeDesign";
			this.changeTheme.FontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.changeTheme.Hilighted = false;
			this.changeTheme.IdentifierForControl = null;
			this.changeTheme.Location = new System.Drawing.Point(50, 564);
			this.changeTheme.Name = "changeTheme";
            this.changeTheme.SecureLogging = false;
			this.changeTheme.Size = new System.Drawing.Size(79, 79);
			this.changeTheme.StaticContentControl = true;
			this.changeTheme.TabIndex = 65;
			this.changeTheme.Tag = "changeTheme";
			this.changeTheme.Text = "ChangeDesign";
			this.changeTheme.TextAlignLocked = false;
			this.changeTheme.TextColorKey = null;
			this.changeTheme.TextDatabaseKey = null;
			this.changeTheme.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.General;
			this.changeTheme.TextMargin = 0;
			this.changeTheme.TextOpacity = 255;
			this.changeTheme.TextTrimming = System.Drawing.StringTrimming.Word;
			this.changeTheme.TextUseParentText = false;
			this.changeTheme.Trimming = System.Drawing.StringTrimming.Word;
			this.changeTheme.Click += new System.EventHandler(this.any_button_Click);
			// 
			// smoothScrollBox
			// 
			this.smoothScrollBox.AllowDeselection = true;
			this.smoothScrollBox.AllowScrollWrap = false;
			this.smoothScrollBox.AllowSlideScrolling = false;
			this.smoothScrollBox.BackgroundImageKey = "EditPanel.ScrollerBackground";
			this.smoothScrollBox.BorderAroundScrollList = 1;
			this.smoothScrollBox.BorderBetweenRows = 4;
			this.smoothScrollBox.BorderSize = 1;
			this.smoothScrollBox.DownButtonImageKey = "Common.SmoothScrollDownButton";
			this.smoothScrollBox.EnhanceSlideScrollingControl = 0;
			this.smoothScrollBox.HideScrollBar = false;
			this.smoothScrollBox.HorizontalBuffer = 4;
			this.smoothScrollBox.ImageKeyBackground = "EditPanel.ScrollerBackground";
			this.smoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
			this.smoothScrollBox.ImageKeyDownButton = "Common.SmoothScrollDownButton";
			this.smoothScrollBox.ImageKeyScrollBar = "FormNHCScrollBar.VerticalBackground";
			this.smoothScrollBox.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
			this.smoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
			this.smoothScrollBox.ImageKeyUpButton = "Common.SmoothScrollUpButton";
			this.smoothScrollBox.LeftMargin = 0;
			this.smoothScrollBox.Location = new System.Drawing.Point(12, 132);
			this.smoothScrollBox.Name = "smoothScrollBox";
			this.smoothScrollBox.NumberOfSelectedRow = -1;
			this.smoothScrollBox.PauseLayoutRedrawing = false;
			this.smoothScrollBox.PauseUpdating = false;
			this.smoothScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Always;
			this.smoothScrollBox.ScrollBarImageKey = "FormNHCScrollBar.VerticalBackground";
			this.smoothScrollBox.ScrollingAmount = 4;
			this.smoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Always;
			this.smoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
			this.smoothScrollBox.ScrollingSpeed = 10;
			this.smoothScrollBox.ScrollingSteps = 10;
			this.smoothScrollBox.ScrollKnobImageKey = "Common.SmoothScrollVerticalKnob";
			this.smoothScrollBox.SelectedRow = -1;
			this.smoothScrollBox.SelectionAlwaysVisible = false;
			this.smoothScrollBox.ShowSelectedRow = false;
			this.smoothScrollBox.Size = new System.Drawing.Size(302, 445);
			this.smoothScrollBox.TabIndex = 79;
			this.smoothScrollBox.TopMargin = 0;
			this.smoothScrollBox.TopRowAlwaysSelected = false;
			this.smoothScrollBox.UpButtonImageKey = "Common.SmoothScrollUpButton";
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
			// FormChangeBackgroundPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.ClientSize = new System.Drawing.Size(320, 689);
			this.ControlBox = false;
			this.Controls.Add(this.smoothScrollBox);
			this.Controls.Add(this.useMyPicture);
			this.Controls.Add(this.changeTheme);
			this.Controls.Add(this.useMyPictureLbl);
			this.Controls.Add(this.changeThemeLbl);
			this.Location = new System.Drawing.Point(704, 79);
			this.Name = "FormChangeBackgroundPanel";
			this.Text = "FormChangeBackgroundPanel";
			this.TopMost = true;
			this.Controls.SetChildIndex(this.changeThemeLbl, 0);
			this.Controls.SetChildIndex(this.useMyPictureLbl, 0);
			this.Controls.SetChildIndex(this.changeTheme, 0);
			this.Controls.SetChildIndex(this.useMyPicture, 0);
			this.Controls.SetChildIndex(this.smoothScrollBox, 0);
			this.ResumeLayout(false);
		}


		/// <summary>
		/// Maps a creative index to its thumbnail file, which is the qualified spec path with its
		/// extension replaced by .101. It returns null when there is no list or the index is past
		/// the end.
		/// </summary>
		private string GetCreativePath( int index )
		{
			if ( _creativeList == null || _creativeList.Count <= index )
				return null;

			string path = null;

			try
			{
                path = _creativeList.Item( index ).SpecFileName;
				path = PathAccessor.Qualify( path );
				// For example, a qualified path ending in beach.xml becomes beach.101. With no
				// dot, LastIndexOf gives -1, Substring throws, and the qualified path is returned
				// unchanged.
				path = path.Substring( 0, path.LastIndexOf( "." ) ) + ".101";
			}
			catch( System.Exception )
			{
				// fall thru
			}

			return path;
		}

        private void smoothScrollBox1_ScrollEvent(int rownum)
        {
            
        }

		private void smoothScrollBox1_ClickEvent( int rownum )
        {
		}
	
		/// <summary>
		/// Forwards the button's Tag rather than its Name, so the controller receives changeTheme,
		/// useMyPicture or changeInput.
		/// </summary>
		protected virtual void any_button_Click(object sender, System.EventArgs e)
		{
			_controller.changeBackgroundButtonClick(((ImageButton)sender).Tag.ToString());
		}

		/// <summary>
		/// Hides the panel and tells the controller that it is no longer visible.
		/// </summary>
		public override void okButton_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			_controller.ChangeBackgroundPanelVisible = false;
		}

		/// <summary>
		/// Write-only property that stores the drop point; it is in screen coordinates, as its use
		/// with PointToClient below shows.
		/// </summary>
		public System.Drawing.Point Position
		{
			set { this._dropPosition = value;}
		}

        /// <summary>
        /// Resolves a finished drag by where it was dropped. A drop on the large previewer applies
        /// the background there, and a drop within the controller's scroller bounds applies it at
        /// the drop point. Anywhere else counts only if it lands back on the same thumbnail, which
        /// is handled like a tap.
        /// </summary>
        public void WasLetGo(DragWindow dw)
		{
            if (!_myPicturesTheme)
            {
                // The previewer is checked first, so a point inside both the previewer and the
                // scroller bounds goes to the previewer.
                if (_controller.previewerBounds.Contains(_dropPosition))
                {
                    if (_creativeList != null)
                        _controller.ApplyBackgroundToLargePreview(Int32.Parse(dw.Tag.ToString()));
                    else
                        _controller.ApplyGraphicBackgroundToLargePreview(Int32.Parse(dw.Tag.ToString()));
                }
                else if (_controller.scrollerBounds.Contains(_dropPosition))
                {
                    _controller.ApplyBackgroundToSmoothScroller(Int32.Parse(dw.Tag.ToString()), _dropPosition);
                }
                else
                {
                    try
                    {
                        // Converts the screen drop point into scroll-box coordinates to find the
                        // cell under it.
                        System.Drawing.Point _formPoint = this.smoothScrollBox.PointToClient(_dropPosition);
                        Control _tscCtrl = this.smoothScrollBox.GetControlAtPoint(_formPoint);
                        if (_tscCtrl != null && _tscCtrl is TNScrollImageCellSimple)
                        {
                            // Cell Tags are boxed ints set by GetControl or SetupSmoothScroller,
                            // so the as-cast yields the index; any other kind of tag gives null
                            // and nothing is applied.
                            int? _ctrlTag = _tscCtrl.Tag as int?;
                            // Only a drop onto the cell the drag began from is applied; for
                            // example, dragging cell 3 and releasing it on cell 4 does nothing.
                            if (_ctrlTag.HasValue == true && _ctrlTag.Value == Int32.Parse(dw.Tag.ToString()))
                            {
                                if (_creativeList != null)
                                    _controller.ApplyBackgroundToLargePreview(Int32.Parse(dw.Tag.ToString()));
                                else
                                    _controller.ApplyGraphicBackgroundToLargePreview(Int32.Parse(dw.Tag.ToString()));
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                // Same decision tree for customer pictures, using the Picture variants of the
                // controller calls.
                if (_controller.previewerBounds.Contains(_dropPosition))
                {
                    _controller.ApplyPictureBackgroundToLargePreview(Int32.Parse(dw.Tag.ToString()));
                }
                else if (_controller.scrollerBounds.Contains(_dropPosition))
                {
                    _controller.ApplyPictureBackgroundToSmoothScroller(Int32.Parse(dw.Tag.ToString()), _dropPosition);
                }
                else
                {
                    try
                    {
                        System.Drawing.Point _formPoint = this.smoothScrollBox.PointToClient(_dropPosition);
                        Control _tscCtrl = this.smoothScrollBox.GetControlAtPoint(_formPoint);
                        if (_tscCtrl != null && _tscCtrl is TNScrollImageCellSimple)
                        {
                            int? _ctrlTag = _tscCtrl.Tag as int?;
                            if (_ctrlTag.HasValue == true && _ctrlTag.Value == Int32.Parse(dw.Tag.ToString()))
                            {
                                _controller.ApplyPictureBackgroundToLargePreview(Int32.Parse(dw.Tag.ToString()));
                            }
                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Tears down the drag window and clears addingPicture so that the next press can start
            // a tap or drag.
            if (_dragWindow != null)
            {
				_dragWindow.Dispose();
				_dragWindow = null;
			}
			if ( dw != null )
			{
				dw.Dispose();
				dw = null;
			}
			this.addingPicture = false;
        }

		#endregion

		#region IProvideIRenderables Members

		/// <summary>
		/// Called with a rendered thumbnail. It re-posts itself to the UI thread with BeginInvoke
		/// when needed, then sets the cell's Picture, which MouseDown requires before a drag can
		/// start.
		/// </summary>
		public void ImageReady(Image img, Control control, int controlnum, int imagenum)
		{
			if ( this.InvokeRequired )
			{
				this.BeginInvoke( (IProvideIRenderablesReadyHandler)this.ImageReady, new object[] {img, control, controlnum, imagenum } );
				return;
			}

			try
			{
				TNScrollImageCellSimple tscc = control as TNScrollImageCellSimple;
				if ( tscc != null )
				{
					tscc.Picture = img;
				}
			}
			catch ( Exception err )
			{
				_logger.LogErr("Image Ready threw an error. " + err.Message + err.StackTrace);
			}
		}

		/// <summary>
		/// Supplies the source image for cell controlnum. In picture mode this is the input source
		/// itself, or null past the end; otherwise it is a FileImageSource for the creative's .101
		/// file or for the collage path string.
		/// </summary>
		public Velneto.RetailPlatform.Input.IRenderable ImageRenderable( Control control, int controlnum, int imagenum )
		{
			if ( _myPicturesTheme == true )
			{
				Velneto.RetailPlatform.Input.IRenderable rend = null;

				try
				{
					if ( controlnum < _inputSources.Length )
						rend = (Velneto.RetailPlatform.Input.IRenderable)_inputSources[controlnum].Source;
				}
				catch ( Exception err )
				{
					_logger.LogErr("FormChangeBackgroundPanel: Error getting ImageRenderable for smooth scroller from Customer Images!" + err + err.StackTrace);
				}

				return rend;
			}

			FileImageSource fis = null;

			try
			{
				// A null creative list means collage mode, where each entry is taken as a file
				// path; a non-string entry passes a null path.
				if (_creativeList != null)
					fis = new FileImageSource(GetCreativePath(_creativeList.Item(controlnum)), "KioskFile");
				else
					fis = new FileImageSource(_collageGraphicList[controlnum] as string);

			}
			catch ( Exception err )
			{
				_logger.LogErr( "FormChangeBackgroundPanel: Error getting ImageRenderable for smooth scroller from PhotoBook Backgrounds!" + err + err.StackTrace );
				fis = null;
			}

			return fis;

		}

		/// <summary>
		/// Applies the same .101 mapping as the index overload, but to an item already fetched.
		/// </summary>
		private string GetCreativePath( ProductSelectionItem item )
		{
			string path = null;

			try
			{
				path = item.SpecFileName;
				path = PathAccessor.Qualify( path );
				path = path.Substring( 0, path.LastIndexOf( "." ) ) + ".101";
			}
			catch( System.Exception )
			{
				// fall thru
			}

			return path;
		}

		/// <summary>
		/// Equal to the 106-pixel edge of a square cell.
		/// </summary>
		public int MaxDimension(System.Windows.Forms.Control control, int controlnum, int imagenum)
		{
			return 106;
		}

		public int NumberofRenders(Control control, int controlnum)
		{
			return 1;
		}

		public ImageSize ImageSize(Control control, int controlnum, int imagenum)
		{
			return Velneto.RetailPlatform.Imaging.Common.ImageSize.Smallest;
		}

		/// <summary>
		/// Disposes a cell the scroller no longer needs; its slot in _TNScrollImageCellSimples
		/// still holds the reference.
		/// </summary>
		public void DoneWithControl(Control control, int controlnum)
		{
			control.Dispose();
		}

		/// <summary>
		/// Factory for square 106 by 106 cells with Tag set to controlnum, wired to the tap and
		/// drag handlers and stored at its index; controlnum must be below the array length set by
		/// the setup method.
		/// </summary>
		public Control GetControl(int controlnum)
		{
            TNScrollImageCellSimple imgCell = new TNScrollImageCellSimple();
            imgCell.Name = "imageCell" + controlnum;
            imgCell.Size = new System.Drawing.Size(106, 106);
            imgCell.setImageBoxBackground = "PhotoBook.ScrollerThumbnailBackgroundSimple";
            imgCell.ImageCellTouched += new EventHandler(_TNScrollImageCellSimple_ImageCellTouched);
            imgCell.MouseDown += new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
            imgCell.Tag = controlnum;
            _TNScrollImageCellSimples[controlnum] = imgCell;
            return imgCell;
		}

        /// <summary>
        /// Wide variant, 212 by 106 and without the thumbnail background key, used for
        /// single-column collage layouts.
        /// </summary>
        public Control GetWideControl(int controlnum)
        {
            TNScrollImageCellSimple imgCell = new TNScrollImageCellSimple();
            imgCell.Name = "imageCell" + controlnum;
            imgCell.Size = new System.Drawing.Size(212, 106);
            imgCell.ImageCellTouched += new EventHandler(_TNScrollImageCellSimple_ImageCellTouched);
            imgCell.MouseDown += new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
            imgCell.Tag = controlnum;
            _TNScrollImageCellSimples[controlnum] = imgCell;
            return imgCell;
        }
		#endregion
	}
}
