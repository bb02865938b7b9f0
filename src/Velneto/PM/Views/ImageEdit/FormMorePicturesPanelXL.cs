/*
 * Shows the current product items as thumbnails, two per row, in a smooth scroll box on a kiosk
 * side panel, and lets the user drag a still image onto the page preview or page scroller. Each
 * constructor stores the controller and item list, builds the controls, pins the form to the right
 * edge of the primary screen, reads button settings from config and then sets up the pseudo-rows.
 * The scroll box then calls back into GetControl, ImageRenderable and ImageReady to create cells
 * and fill in their pictures. A mouse down on a selectable still-image cell opens a
 * half-transparent DragWindow and sets addingPicture. WasLetGo routes the drop to the controller
 * by screen position and clears that flag. Video cells expand instead, and their extract button
 * passes the item index to the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;


using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Serves as both the control provider and the render provider for _smoother, which receives
    /// this instance twice in UsePsuedoRows, and as the target of the DragWindow it opens.
    /// </summary>
    public class FormMorePicturesPanelXL : KioskPanelBaseXL,
        IProvideScrollingControls, IDragWindowTarget,
        IProvideIRenderables4
    {
        #region Fields

        /// <summary>
        /// Only read and written through IsEditing; nothing in this class acts on it.
        /// </summary>
        private bool _isEditing;
        private IContainer components;
        private LoggingHelper _logger;

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton[] panelButtons;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] panelLabels;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox _smoother;
        private IMorePicturesPanel _controller;
        /// <summary>
        /// Indexed by product item index and sized to the item count in SetupThumbnails. A slot
        /// stays null until the scroll box asks GetControl for that index, which is why the loops
        /// over it check for null.
        /// </summary>
        private TNScrollImageCellSimple[] _TNScrollImageCellSimples;
        /// <summary>
        /// Makes SetupThumbnails a one-time step; it becomes true only after the pseudo-rows are
        /// set up without an exception.
        /// </summary>
        private bool _inited;
        private List<IProductItem> _currentProductItems = null;


        private DragWindow _dragWindow;
        /// <summary>
        /// The drag window's top-left corner in screen coordinates, not the cursor position. Mouse
        /// down sets it, Position can replace it, and WasLetGo tests it and then resets it to
        /// (0,0).
        /// </summary>
        private Point _dropPosition = new Point();
        /// <summary>
        /// True from the start of a drag until WasLetGo, so further mouse downs on cells are
        /// ignored while a picture is in flight.
        /// </summary>
        private bool addingPicture = false;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel changeInput;

        /// <summary>
        /// Win32 call that fills lpPoint with the cursor position in screen coordinates.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Point lpPoint);
        /// <summary>
        /// Config section names under "EditPanelButtons". CreateButtonLists appends one entry per
        /// name to each of the next three lists, so index i in every list belongs to
        /// _buttonNames[i].
        /// </summary>
        private ArrayList _buttonNames = new ArrayList();
        private ArrayList _buttonLabelNames = new ArrayList();
        private ArrayList _buttonDatabaseNames = new ArrayList();
        private ArrayList _buttonUserModes = new ArrayList();

        #endregion

        #region Constructors

        /// <summary>
        /// Fields are assigned before InitializeComponent because the later steps depend on them.
        /// CreateButtonLists needs changeInput to exist, and SetupThumbnails needs both _smoother
        /// and _currentProductItems.
        /// </summary>
        public FormMorePicturesPanelXL(IMorePicturesPanel controller, List<IProductItem> currentProductItems)
        {
            _currentProductItems = currentProductItems;
            _controller = controller;
            _buttonNames.Add("ChangeLocation");
            _logger = new LoggingHelper("FormMorePicturesPanel");
            InitializeComponent();
            // Right-aligns the form 89 pixels from the top. On a 1920-pixel-wide screen with a
            // 438-pixel-wide form, X is 1482. This overrides the (0,0) set in InitializeComponent.
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 89);

            CreateButtonLists();

            SetupThumbnails();

            this.setTitle = "EditPanel.MorePictures";

        }

        /// <summary>
        /// Overloaded constructor that includes a starting row to scroll to.
        /// </summary>
        /// <param name="controller">panel's controller</param>
        /// <param name="currentProductItems">list of product items currently being used</param>
        /// <param name="startingScrollRow">row to scroll to</param>
        public FormMorePicturesPanelXL(IMorePicturesPanel controller, List<IProductItem> currentProductItems, int startingScrollRow)
        {
            _currentProductItems = currentProductItems;
            _controller = controller;
            _buttonNames.Add("ChangeLocation");
            _logger = new LoggingHelper("FormMorePicturesPanel");
            InitializeComponent();
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 89);

            CreateButtonLists();

            SetupThumbnails();

            // Runs after SetupThumbnails so that the rows already exist when the scroller is moved
            // to startingScrollRow.
            _smoother.ScrollUntilRowAtTopSync(startingScrollRow);

            this.setTitle = "EditPanel.MorePictures";

        }

        /// <summary>
        /// Uses the caller's list object directly rather than a copy. It must not be null, because
        /// CreateButtonLists reads its Count outside any try block.
        /// </summary>
        public FormMorePicturesPanelXL(IMorePicturesPanel controller, ArrayList ButtonNames, List<IProductItem> currentProductItems)
        {
            _controller = controller;
            _currentProductItems = currentProductItems;
            _buttonNames = ButtonNames;
            _logger = new LoggingHelper("FormMorePicturesPanel");
            InitializeComponent();
            this.Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width, 89);

            CreateButtonLists();

            SetupThumbnails();

            this.setTitle = "EditPanel.MorePictures";

        }



        #endregion

        #region Properties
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

        /// <summary>
        /// Replacing the list after construction does not reconfigure changeInput, because
        /// CreateButtonLists runs only from the constructors.
        /// </summary>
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

        #endregion


        #region GetUI Components

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Event handlers are unhooked before the rows are removed, so disposed cells keep no
            // references back to this form.
            if (disposing)
            {
                if (changeInput != null)
                {
                    changeInput.Click -= new EventHandler(changeInput_Click);
                }
                if (components != null)
                {
                    components.Dispose();
                }
                // Skips the cell cleanup when the scroller holds no controls. RemoveAllRows(true)
                // then drops the rows, and the field is nulled so this block cannot run twice.
                if (_smoother != null && _smoother.Controls.Count > 0)
                {
                    for (int i = 0, count = _TNScrollImageCellSimples.Length; i < count; i++)
                    {
                        try
                        {
                            if (_TNScrollImageCellSimples[i] != null)
                            {
                                _TNScrollImageCellSimples[i].ExtractVideoButtonClicked -= new EventHandler(_TNScrollImageCellSimple_ExtractVideoButtonClicked);
                                _TNScrollImageCellSimples[i].MouseDown -= new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.LogErr("Error unregistering events on smooth scroller controls : {0}", ex.ToString());
                        }
                    }

                    _smoother.RemoveAllRows(true);
                    _smoother = null;
                }
            }
            base.Dispose(disposing);
        }

        public int NumberOfThumbnails
        {
            get
            {
                // Gives the same result as Count; a null list makes this throw.
                if (_currentProductItems.Count > 0)
                    return _currentProductItems.Count;
                else
                    return 0;
            }
        }

        #endregion	

        /// <summary>
        /// Returns true if the panel is in the process of being edited.
        /// Used to determine if we want to allow content changes without losing the panel.
        /// </summary>
        public bool IsEditing
        {
            get { return _isEditing; }
            set { _isEditing = value; }
        }
        /// <summary>
        /// Add button names to scroll browser
        /// </summary>
        private void CreateButtonLists()
        {
            // changeInput is the only button in panelButtons.
            panelButtons = new Velneto.RetailPlatform.Gui.WinForm.ImageButton[]
            {
              this.changeInput
            };
            // For the name "ChangeLocation", this reads the LabelTextKey, DatabaseKey and UserMode
            // keys from section "EditPanelButtons\ChangeLocation", with "" as the default for
            // each.
            for (int i = 0; i < _buttonNames.Count; i++)
            {
                _buttonLabelNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "LabelTextKey", ""));
                _buttonDatabaseNames.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "DatabaseKey", ""));
                _buttonUserModes.Add(Cfg.GetString("EditPanelButtons\\" + _buttonNames[i].ToString(), "UserMode", ""));
            }
            // Only index 0 configures changeInput. When _buttonNames is empty, indexing throws and
            // the empty catch keeps the designer keys.
            try
            {
                this.changeInput.DatabaseKey = _buttonDatabaseNames[0].ToString();
                this.changeInput.TextDatabaseKey = _buttonLabelNames[0].ToString();
            }
            catch (Exception)
            {
            }
        }

        #region Private Methods
        /// <summary>
        /// Initializes component
        /// </summary>
        private void InitializeComponent()
        {
            this._smoother = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.changeInput = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // _smoother
            // 
            this._smoother.AllowDeselection = true;
            this._smoother.AllowScrollWrap = true;
            this._smoother.AllowSlideScrolling = false;
            this._smoother.BackColor = System.Drawing.Color.Black;
            this._smoother.BackgroundImageKey = "FontSelectionDialog.ScrollerBackground";
            this._smoother.BorderAroundScrollList = 0;
            this._smoother.BorderBetweenControls = 10;
            this._smoother.BorderBetweenRows = 6;
            this._smoother.BorderSize = 0;
            this._smoother.DownButtonImageKey = "Common.ScrollArrowDown";
            this._smoother.EnhanceSlideScrollingControl = 0;
            this._smoother.HideScrollBar = false;
            this._smoother.HorizontalBuffer = 10;
            this._smoother.ImageKeyBackground = "FontSelectionDialog.ScrollerBackground";
            this._smoother.ImageKeyDivider = "";
            this._smoother.ImageKeyDownButton = "Common.ScrollArrowDown";
            this._smoother.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
            this._smoother.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            this._smoother.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this._smoother.ImageKeyUpButton = "Common.ScrollArrowUp";
            this._smoother.LeftMargin = 0;
            this._smoother.Location = new System.Drawing.Point(72, 182);
            this._smoother.Name = "_smoother";
            this._smoother.NumberOfSelectedRow = -1;
            this._smoother.PauseLayoutRedrawing = false;
            this._smoother.PauseUpdating = false;
            this._smoother.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Style2;
            this._smoother.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this._smoother.ScrollingAmount = 4;
            this._smoother.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Style2;
            this._smoother.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this._smoother.ScrollingSpeed = 10;
            this._smoother.ScrollingSteps = 10;
            this._smoother.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
            this._smoother.SelectedRow = -1;
            this._smoother.SelectionAlwaysVisible = false;
            this._smoother.ShowSelectedRow = false;
            this._smoother.Size = new System.Drawing.Size(289, 565);
            this._smoother.TabIndex = 78;
            this._smoother.TopMargin = 0;
            this._smoother.TopRowAlwaysSelected = false;
            this._smoother.UpButtonImageKey = "Common.ScrollArrowUp";
            this._smoother.UseDeselection = true;
            this._smoother.UseDividers = false;
            this._smoother.UseScrollWrap = true;
            this._smoother.UseSelectedRow = false;
            this._smoother.UseSelectionAlwaysVisible = false;
            this._smoother.UseSlideScrolling = false;
            this._smoother.UseSnapToGrid = true;
            this._smoother.UseTopRowAlwaysSelected = false;
            this._smoother.UseVerticalDivider = false;
            this._smoother.VerticalBuffer = 6;
            this._smoother.VerticalDividerImageKey = "";
            // 
            // changeInput
            // 
            this.changeInput.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeInput.Checked = false;
            this.changeInput.DatabaseKey = "EditPanel.GetMorePictures";
            this.changeInput.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelButtonLabels;
            this.changeInput.Hilighted = false;
            this.changeInput.IdentifierForControl = null;
            this.changeInput.Location = new System.Drawing.Point(109, 798);
            this.changeInput.Name = "changeInput";
            this.changeInput.SecureLogging = false;
            this.changeInput.Size = new System.Drawing.Size(191, 173);
            this.changeInput.StaticContentControl = true;
            this.changeInput.TabIndex = 103;
            this.changeInput.Tag = "changeInput";
            this.changeInput.Text = "changeInput";
            this.changeInput.TextAlignLocked = false;
            this.changeInput.TextColorKey = "Dialog.ButtonText";
            this.changeInput.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            this.changeInput.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PanelButtonLabels;
            this.changeInput.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeInput.TextMargin = 0;
            this.changeInput.TextOpacity = 255;
            this.changeInput.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeInput.TextUseParentText = false;
            this.changeInput.Trimming = System.Drawing.StringTrimming.Word;
            this.changeInput.Click += new System.EventHandler(this.changeInput_Click);
            // 
            // FormEditsPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(438, 981);
            this.ControlBox = false;
            this.Controls.Add(this.changeInput);
            this.Controls.Add(this._smoother);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FormMorePicturesPanelXL";
            this.Text = "FormEditsPanel";
            this.TopMost = true;
            this.Controls.SetChildIndex(this._smoother, 0);
            this.Controls.SetChildIndex(this.changeInput, 0);
            this.ResumeLayout(false);

        }

        #endregion

        #region src buttons event handlers

        private void changeInput_Click(object sender, EventArgs e)
        {
            // Passes the button's Tag, set to "changeInput" in InitializeComponent, as the name of
            // the clicked button.
            _controller.morePicturesButtonClick(((Velneto.RetailPlatform.Gui.WinForm.ImageButton)sender).Tag.ToString());
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Hides the panel, clears the controller's visibility flag and reports the form's Name,
        /// "FormMorePicturesPanelXL", as closed.
        /// </summary>
        public override void okButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            _controller.MorePicturesPanelVisible = false;
            _controller.editPanelClosedNamed(this.Name.ToString());
        }

        private void _TNScrollImageCellSimple_MouseDown(object sender, MouseEventArgs e)
        {
            if (((TNScrollImageCellSimple)sender).Tag == null || addingPicture)   //do nothing if a picture mouse down
                return;

            // Cells that have no picture yet are not Selectable, so they are ignored here unless
            // they are video cells.
            if (!((TNScrollImageCellSimple)sender).Selectable && !((TNScrollImageCellSimple)sender).VideoMode)
                return;

            // Collapses every other video cell first, so at most one cell is expanded at a time.
            CollapseAllVideoCells();

            // The Tag is the product item index that GetControl boxed, and it indexes
            // _TNScrollImageCellSimples.
            int num = ((int)((TNScrollImageCellSimple)sender).Tag);

            if (_TNScrollImageCellSimples[num].VideoMode)
            {
                if (!_TNScrollImageCellSimples[num].Expanded)
                    _TNScrollImageCellSimples[num].Expanded = true;
            }
            else
            {
                //Begin the journey...
                try
                {
                    // Set before the window is built, so a second mouse down during setup is
                    // already blocked.
                    addingPicture = true;
                    _dragWindow = new DragWindow();
                    _dragWindow.Opacity = 0.5;
                    _dragWindow.Image = ((TNScrollImageCellSimple)sender).Picture;
                    Point newDragLocation = new Point();
                    GetCursorPos(ref newDragLocation);
                    // Centres the image on the cursor. With the cursor at (500,300) and a 106x80
                    // image, the location is (447,260), using integer division.
                    _dragWindow.Location = new Point(newDragLocation.X - _dragWindow.Image.Width / 2, newDragLocation.Y - _dragWindow.Image.Height / 2);
                    _dropPosition = _dragWindow.Location;

                    // Carries the item index through to WasLetGo.
                    _dragWindow.Tag = ((TNScrollImageCellSimple)sender).Tag;
                    _dragWindow.TopMost = true;
                    _dragWindow.Show();
                    _dragWindow.Width = ((TNScrollImageCellSimple)sender).Picture.Width;
                    _dragWindow.Height = ((TNScrollImageCellSimple)sender).Picture.Height;
                    _dragWindow.BringToFront();
                    // Passes this panel as the IDragWindowTarget that is told of the drop.
                    _dragWindow.StartDragging(this);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("FormEditPagePanel: Error making the drag window for Top Left Image!" + ex + ex.StackTrace);
                }
            }
        }

        private void SetupThumbnails()
        {

            try
            {
                if (_inited) return;

                // Clears any existing cells before the rows are rebuilt.
                _smoother.ResetControlList(true);

                _TNScrollImageCellSimples = new TNScrollImageCellSimple[NumberOfThumbnails];
                int nRows;
                // Rounds up to fit two cells per row: 5 items give 2 + 1 = 3 rows and 4 items give
                // 2 rows.
                if ((NumberOfThumbnails % 2) == 0)
                {
                    nRows = NumberOfThumbnails / 2;
                }
                else
                {
                    nRows = (NumberOfThumbnails / 2) + 1;
                }

                // GetControl(0) is called here with an empty item list too, and then the indexing
                // throws. The catch logs it and _inited stays false.
                _smoother.UsePsuedoRows(0, nRows, 2, GetControl(0), this, this);
                _inited = true;
            }

            catch (Exception ex)
            {
                _logger.LogErr("Problem setting up the form's smooth scroller.", ex);
            }
        }

        #endregion

        #region IProvideContolsInterface

        /// <summary>
        /// Disposes a cell the scroller has released; the slot in _TNScrollImageCellSimples still
        /// points to it.
        /// </summary>
        public void DoneWithControl(Control control, int controlnum)
        {
            control.Dispose();
        }

        /// <summary>
        /// controlnum is the product item index. It names the cell (for example "imageCell3"),
        /// becomes its Tag and chooses its array slot.
        /// </summary>
        public Control GetControl(int controlnum)
        {
            TNScrollImageCellSimple tNScrollImageCellSimple = new TNScrollImageCellSimple();
            tNScrollImageCellSimple.Name = "imageCell" + controlnum;
            tNScrollImageCellSimple.Size = new System.Drawing.Size(106, 106);
            tNScrollImageCellSimple.Filename = this.CurrentProductItems[controlnum].InputSource.Source.OriginalFileName;
            tNScrollImageCellSimple.setImageBoxBackground = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            tNScrollImageCellSimple.MouseDown += new MouseEventHandler(_TNScrollImageCellSimple_MouseDown);
            tNScrollImageCellSimple.Tag = controlnum;
            tNScrollImageCellSimple.ExtractVideoButtonClicked += new EventHandler(_TNScrollImageCellSimple_ExtractVideoButtonClicked);
            // Needs the Tag to be set first, because SetVideoMode reads the index from it.
            SetVideoMode(tNScrollImageCellSimple);
            _TNScrollImageCellSimples[controlnum] = tNScrollImageCellSimple;
            return tNScrollImageCellSimple;
        }

        private void SetVideoMode(TNScrollImageCellSimple simpleCell)
        {
            IBatchSelectionImageCell3 c = (IBatchSelectionImageCell3)simpleCell;

            if (this._controller.IsVideoSource((int)simpleCell.Tag))
            {
                UserModeSettings.UserModeSetting vidExtractUserMode = new UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                // A hidden or disabled video-extraction user mode switches the cell to minimized
                // selection.
                if (vidExtractUserMode.Hidden || !vidExtractUserMode.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    c.MinimizedSelection = true;

                c.ShowVideoTimeLabel = true;
                c.VideoMode = true;
                c.VideoSelectable = this._controller.IsVideoSelectable;
                c.VideoTime = this._controller.VideoTime((int)simpleCell.Tag);
                c.ShowVideoGlyph = this._controller.IsVideoFrameExtractionSupported((int)simpleCell.Tag);
            }
            else
            {
                c.ShowVideoTimeLabel = false;
                c.VideoMode = false;
                c.VideoSelectable = true;
                c.VideoTime = "";
                c.ShowVideoGlyph = false;
            }
        }

        private void _TNScrollImageCellSimple_ImageCellTouched(object sender, EventArgs e)
        {
        }

        protected void CollapseAllVideoCells()
        {
            for (int i = 0, count = this._TNScrollImageCellSimples.Length; i < count; i++)
            {
                // Skips cells that have not been created or are not visible.
                if (this._TNScrollImageCellSimples[i] != null && this._TNScrollImageCellSimples[i].Visible)
                {
                    if (this._TNScrollImageCellSimples[i].VideoMode)
                    {
                        this._TNScrollImageCellSimples[i].Expanded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the clicked cell's item index to the controller for frame extraction.
        /// </summary>
        private void _TNScrollImageCellSimple_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            int num = ((int)((TNScrollImageCellSimple)sender).Tag);
            _controller.ExtractVideoThumbnailClicked(num);
        }

        /// <summary>
        /// Write-only. It lets the drag window update the drop point that WasLetGo tests.
        /// </summary>
        public Point Position
        {
            set
            {
                _dropPosition = value;
            }
        }

        /// <summary>
        /// Video items are never added, and ok stays true for them. Otherwise the previewer bounds
        /// are checked first, then the scroller bounds, and otherwise a drop onto the dragged
        /// item's own thumbnail also adds it to the large preview. All tests use the window's
        /// top-left corner.
        /// </summary>
        public void WasLetGo(Velneto.PM.GUIComponents.DragWindow dw)
        {
            bool ok = true;

            if (!this._controller.IsVideoSource((int)dw.Tag))
            {
                ImaViewer imgViewer = new ImaViewer();

                //the drop position is in pure screen amounts:
                if (_controller.previewerBounds.Contains(_dropPosition))
                {
                    ok = _controller.AddNewPictureToPageLargePreview(int.Parse(dw.Tag.ToString()), _dropPosition);
                }
                else if (_controller.scrollerBounds.Contains(_dropPosition))
                {
                    ok = _controller.AddNewPictureToPageOnSmoothScroller(int.Parse(dw.Tag.ToString()), _dropPosition);
                }
                else
                {
                    // Converts the screen point into _smoother client coordinates, because
                    // GetControlAtPoint looks up cells in that space.
                    Point point = _smoother.PointToClient(_dropPosition);
                    Control thec = _smoother.GetControlAtPoint(point);
                    if (thec != null)
                    {
                        if (thec is TNScrollImageCellSimple)
                        {
                            int? thectag = thec.Tag as int?;
                            // A drop that lands on a different cell's thumbnail does nothing.
                            if (thectag.HasValue && thectag.Value == int.Parse(dw.Tag.ToString()))
                            {
                                ok = _controller.AddNewPictureToPageLargePreview(int.Parse(dw.Tag.ToString()), _dropPosition);
                            }
                        }
                    }
                }
            }

            _dropPosition = new Point(0, 0);

            if (dw != null)
            {
                dw.Dispose();
                dw = null;
            }

            // The controller's add calls return false when a picture cannot be added, and then the
            // maximum-pictures warning is shown.
            if (!ok)
            {
                _controller.ShowMaxPicturesPerPageWarning(this);
            }
            // Allows the next drag to begin.
            addingPicture = false;
        }

        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            // Render results can arrive off the UI thread. They are sent to the UI thread without
            // waiting, and the call returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
            }
            else
            {
                try
                {
                    // The lock is static, so picture updates from every instance of this panel are
                    // serialized.
                    lock (_renderLock)
                    {
                        if (control is TNScrollImageCellSimple)
                        {
                            ((TNScrollImageCellSimple)control).Picture = img;
                            ((TNScrollImageCellSimple)control).Selectable = !(img == null);

                            if (this._controller.IsVideoSource(controlnum))
                                ((TNScrollImageCellSimple)control).VideoTime = this._controller.VideoTime(controlnum);
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        #endregion

        #region IProvideIRenderables2 Interface

        //Never customize the number of renders
        public int NumberofRenders(Control control, int controlnum)
        {
            // Each cell shows exactly one image.
            return 1;
        }

        public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            IRenderable renderable = null;

            try
            {
                // The product's rendered image is used first. If it is null, the raw input source
                // is used when the item is valid for output, and otherwise null is returned.
                // Exceptions are logged and also yield null.
                renderable = CurrentProductItems[controlnum].RenderProductImage();

                //if no render product image, try just using the input source
                if (renderable == null)
                {
                    IProductItem productItem = CurrentProductItems[controlnum];
                    if (productItem != null && productItem.ItemIsValidForOutput)
                    {
                        renderable = productItem.InputSource.Source as IRenderable;
                    }
                }
            }
            catch (Exception)
            {
                this._logger.LogErr("Error getting IRenderable : controlnum {0}, imagenum {1} ", controlnum, imagenum);
            }
            return renderable;
        }

        public List<IProductItem> CurrentProductItems
        {
            get { return _currentProductItems; }
        }

        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            // Matches the 106x106 cell size set in GetControl.
            return 106;
        }

        public ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.Thumbnail;
        }

        public bool RenderImagesByControl(Control control, int controlnum)
        {
            return true;
        }

        #endregion

        #region IProvideIRenderables3 Interface

        /// <summary>
        /// A fixed value reported to the scroll box through IProvideIRenderables3.
        /// </summary>
        public int NumOutstandingRendersToQueue()
        {
            return 2;
        }
        #endregion

        private static object _renderLock = new Object();
    }
}
