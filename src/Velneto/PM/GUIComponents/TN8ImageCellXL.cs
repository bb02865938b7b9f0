/*
 * A touch-screen thumbnail cell that shows one picture with its filename and ID labels, a frame
 * background, a selection icon, a warning glyph, a quantity picker, buttons for edits, rotate and
 * video extraction, and a blinking "please wait" label. Most public properties store a flag or key
 * in a private field and then push it into the child controls. ExpandedStateChanged recomputes the
 * cell size and child visibility from all the flags together. SetQuantityControls and
 * UpdateProductInfoField refresh the quantity display. Clicks on child buttons are re-raised as
 * the cell's own events, with all but QuantityChanged suppressed when the cell is not selectable.
 * Bitmaps and texts are resolved by key through MediaSupport.Instance, and a WinForms timer drives
 * the please-wait blink.
 */
using Velneto.RetailPlatform.Media;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents {
    /// <summary>
    /// TN8ImageCell - a thumbnail image cell for use on the image/batch selection screens.
    /// </summary>
    public partial class TN8ImageCellXL : Velneto.RetailPlatform.Gui.WinForm.KioskUserControlBase, IBatchSelectionImageCell3, IBatchSelectionImageCell2, IBatchSelectionImageCell, IBatchSelectionImageCell4, IBatchSelectionImageCell5 {

        #region Private members
        /// <summary>
        /// Selected count, where 0 means the image is not selected. The Quantity and
        /// MaximumQuantity setters only clamp it from above, and the down-arrow handler is what
        /// snaps it back to 0.
        /// </summary>
        private int _quantity;
        /// <summary>
        /// Starts true, and the Expanded setter ignores a value equal to the current one. So
        /// setting Expanded to true on a fresh cell does not run ExpandedStateChanged; one of the
        /// other layout properties has to trigger it.
        /// </summary>
        private bool _expanded = true;
        /// <summary>
        /// -1 is the "no limit" sentinel; every comparison against the maximum checks for it first.
        /// </summary>
        private int _maximumQuantity = -1;
        private bool _editsVisible = true;
        private bool _warningVisible;
        private bool _pictureVisible = true;
        private bool _quantityControlsVisible = true;
        private bool _selectable = true;
        /// <summary>
        /// The key or raw text handed to MediaSupport.GetTextString when the product label is
        /// built. The ProductInfo getter returns the built label text, not this field.
        /// </summary>
        private string _productInfo = "4x6";
        private int _cellIndex;
        private bool _toggleMode;
        private bool _useAlternateProductText;
        private string _alternateProductText = "";
        /// <summary>
        /// Created lazily by ShowPleaseWaitNotification, then stopped, disposed and set back to
        /// null by HidePleaseWaitNotification. Null means no blink is running.
        /// </summary>
        private Timer _pleaseWaitTimer;
        /// <summary>
        /// When set, the expanded layout keeps the current background and size and hides the
        /// quantity, product and edit/rotate controls.
        /// </summary>
        private bool _minimizedSelection;
        private bool _videoMode;
        private bool _videoSelectable = true;
        private bool _showProductLabel = true;
        private bool _showVideoTimeLabel = true;
        private bool _showVideoGlyph = true;
        /// <summary>
        /// The quantity the up arrow jumps to from 0, and the floor below which the down arrow
        /// drops straight to 0. The increment below is the step size for both arrows once the
        /// quantity is above 0.
        /// </summary>
        private int _initialQuantity = 1;
        private int _incrementQuantity = 1;
        #endregion

        /// <summary>
        /// Timer intervals in milliseconds. The first tick comes after INITIAL_DELAY. The tick
        /// handler recognises that interval and switches to BLINK_DELAY for every later toggle.
        /// </summary>
        protected int INITIAL_DELAY = 1000;
        protected int BLINK_DELAY = 250;

        #region Private database key storage
        /// <summary>
        /// Default media keys. Each is resolved by MediaSupport or by a child control's DatabaseKey
        /// when the matching setter or ExpandedStateChanged applies it.
        /// </summary>
        private string _expandedBackgroundDatabaseKey = "TN8ImageCellXL.ExpandedBackground";
        private string _regularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
        private string _selectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
        private string _selectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnselectedIcon";
        private string _warningGlyphDatabaseKey = "N8ImageCellXL.WarningGlyph";
        private string _quantityTextFieldDatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
        private string _productTextFieldDatabaseKey = "TN8ImageCellXL.ProductFieldbackground";
        private string _editsButtonDatabaseKey = "TN8ImageCellXL.EditsEnlargements";
        private string _editsButtonLabelDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
        #endregion

        #region Events
        /// <summary>
        /// Each event is raised with this cell as sender and null EventArgs. QuantityChanged can
        /// fire more than once for a single arrow press, from the setter clamp, the click handler
        /// and the MouseUp handler.
        /// </summary>
        public event EventHandler QuantityChanged;
        public event EventHandler EditsButtonClicked;
        public event EventHandler ExtractVideoButtonClicked;
        public event EventHandler RotateButtonClicked;
        public event EventHandler ImageCellTouched;
        #endregion

        /// <summary>
        /// The designer builds the children first. The label texts are then reset so the cell shows
        /// quantity "0", which matches the _quantity default, and empty product and video-time text
        /// until the properties are set.
        /// </summary>
        public TN8ImageCellXL() {
            InitializeComponent();

            this.textFieldQuantity.Text = "0";
            this.transparentLabelProduct.Text = "";
            this.transparentLabelVideoTime.Text = "";

            /// The image cell contains 3 transparent labels -- and any one control 
            /// (normally the imaViewer) may hold a reference to one of them getting
            /// changed, which prevents the GC from cleaning up the cell.  So add ...changed
            /// event handlers in each component that the cell is (implicitly) going to
            /// be holding a reference to
            this.imaViewer.ImageChanged += this.imageBoxSelectionBox.UnderlyingImageChangedHandler;
            this.imaViewer.ImageChanged += this.transparentLabelFilename.UnderlyingImageChangedHandler;
            this.imaViewer.ImageChanged += this.transparentLabelID.UnderlyingImageChangedHandler;
        }

        /// <summary>
        /// Forwards the key straight to the edits button, so the new graphic applies whether or not
        /// the button is currently visible.
        /// </summary>
        public string EditsButtonDatabaseKey {
            get { return _editsButtonDatabaseKey; }
            set {
                _editsButtonDatabaseKey = value;
                this.imageButtonEdits.DatabaseKey = _editsButtonDatabaseKey;
            }
        }

        public string EditsButtonLabelDatabaseKey {
            get { return _editsButtonLabelDatabaseKey; }
            set {
                _editsButtonLabelDatabaseKey = value;
                this.imageButtonEdits.TextDatabaseKey = _editsButtonLabelDatabaseKey;
            }
        }

        /// <summary>
        /// Changing the expanded background re-lays out the cell immediately only while expanded.
        /// Otherwise the key is picked up the next time the cell expands.
        /// </summary>
        public string ExpandedBackgroundDatabaseKey {
            get {
                return _expandedBackgroundDatabaseKey;
            }
            set {
                _expandedBackgroundDatabaseKey = value;
                Velneto.RetailPlatform.Media.MediaSupport media = Velneto.RetailPlatform.Media.MediaSupport.Instance;
                media.GetBitmap(_expandedBackgroundDatabaseKey);

                if (_expanded) {
                    ExpandedStateChanged();
                }
            }
        }

        /// <summary>
        /// Mirror of ExpandedBackgroundDatabaseKey: applied immediately only while collapsed, since
        /// the collapsed branch of ExpandedStateChanged reads this key for both the background and
        /// the cell size.
        /// </summary>
        public string RegularBackgroundDatabaseKey {
            get {
                return _regularBackgroundDatabaseKey;
            }
            set {
                _regularBackgroundDatabaseKey = value;
                if (!_expanded) {
                    ExpandedStateChanged();
                }
            }
        }

        /// <summary>
        /// The icon is swapped at once only if the current quantity puts the cell in the "selected"
        /// state. Otherwise SetQuantityControls applies it when the quantity next becomes positive.
        /// </summary>
        public string SelectionIconSelectedDatabaseKey {
            get {
                return _selectionIconSelectedDatabaseKey;
            }
            set {
                _selectionIconSelectedDatabaseKey = value;
                if (_quantity > 0) {
                    this.imageBoxSelectionBox.DatabaseKey = _selectionIconSelectedDatabaseKey;
                }
            }
        }

        /// <summary>
        /// Counterpart of the selected-icon key, applied at once only while the quantity is 0 or
        /// less.
        /// </summary>
        public string SelectionIconNotSelectedDatabaseKey {
            get {
                return _selectionIconNotSelectedDatabaseKey;
            }
            set {
                _selectionIconNotSelectedDatabaseKey = value;
                if (_quantity <= 0) {
                    this.imageBoxSelectionBox.DatabaseKey = _selectionIconNotSelectedDatabaseKey;
                }
            }
        }

        /// <summary>
        /// Passed straight to the quantity text field, which redraws its own background.
        /// </summary>
        public string QuantityTextFieldDatabaseKey {
            get {
                return _quantityTextFieldDatabaseKey;
            }
            set {
                _quantityTextFieldDatabaseKey = value;
                this.textFieldQuantity.DatabaseKey = _quantityTextFieldDatabaseKey;
            }
        }

        public string ProductTextFieldDatabaseKey {
            get {
                return _productTextFieldDatabaseKey;
            }
            set {
            }
        }

        public string WarningGlyphDatabaseKey {
            get {
                return _warningGlyphDatabaseKey;
            }
            set {
                _warningGlyphDatabaseKey = value;
                if (!WarningVisible) {
                    this.imageBoxWarning.DatabaseKey = _warningGlyphDatabaseKey;
                }
            }
        }

        #region Properties
        /// <summary>
        /// Title property
        /// </summary>
        public string Title {
            // Title and Filename read and write the same label. Whichever was set last wins, and
            // Title keeps any extension while Filename strips it.
            get {
                return this.transparentLabelFilename.Text;
            }
            set {
                this.transparentLabelFilename.Text = value;
            }
        }

        /// <summary>
        /// InitialQuantity property
        /// </summary>
        /// 
        public int InitialQuantity {
            get {
                return _initialQuantity;
            }
            set {
                _initialQuantity = value;
            }
        }

        /// <summary>
        /// IncrementQuantity property
        /// </summary>
        public int IncrementQuantity {
            get {
                return _incrementQuantity;
            }
            set {
                _incrementQuantity = value;
            }
        }

        /// <summary>
        /// Hides the label and restarts the timer from INITIAL_DELAY. Calling it again while
        /// blinking resets the cycle rather than starting a second timer. The Tick handler is
        /// attached only when the timer is first created, so it is never doubled.
        /// </summary>
        private void ShowPleaseWaitNotification() {
            this.transparentLabelPleaseWait.Visible = false;
            if (_pleaseWaitTimer != null) {
                _pleaseWaitTimer.Stop();
            }

            if (_pleaseWaitTimer == null) {
                _pleaseWaitTimer = new Timer();
                _pleaseWaitTimer.Tick += new EventHandler(_pleaseWaitTimer_Tick);
            }
            // Reset on every show, because the tick handler switched a reused timer to
            // BLINK_DELAY.
            _pleaseWaitTimer.Interval = INITIAL_DELAY;
            _pleaseWaitTimer.Start();
        }

        /// <summary>
        /// Hides the label and fully tears down the timer, so the next show builds a fresh one.
        /// Removing the handler with a new delegate works because delegates compare equal by target
        /// and method.
        /// </summary>
        private void HidePleaseWaitNotification() {
            this.transparentLabelPleaseWait.Visible = false;
            if (_pleaseWaitTimer != null) {
                try {
                    _pleaseWaitTimer.Stop();
                    _pleaseWaitTimer.Tick -= new EventHandler(_pleaseWaitTimer_Tick);
                    _pleaseWaitTimer.Dispose();
                    _pleaseWaitTimer = null;
                } catch (NullReferenceException) {
                    /// The timer instance already got garbage-collected
                }
            }
        }

        /// <summary>
        /// Write-only switch: true starts the delayed blink and false stops it and hides the label.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool PleaseWaitVisible {
            set {
                if (value) {
                    ShowPleaseWaitNotification();
                } else {
                    HidePleaseWaitNotification();
                }
            }
        }

        /// <summary>
        /// Toggle mode
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ToggleMode {
            get {
                return _toggleMode;
            }
            // Re-runs the full layout even when collapsed, where it also resets the cell size from
            // the regular background. In the expanded layout, toggle mode hides the quantity
            // controls and product label and shows the rotate button.
            set {
                _toggleMode = value;
                ExpandedStateChanged();
            }
        }

        /// <summary>
        /// Use the alternate product text (hide the quantity)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseAlternateProductText {
            get {
                return _useAlternateProductText;
            }
            set {
                _useAlternateProductText = value;
                UpdateProductInfoField();
            }
        }

        /// <summary>
        /// Alternate product text to use when quantity is hidden
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AlternateProductText {
            get {
                return _alternateProductText;
            }
            set {
                _alternateProductText = value;
                UpdateProductInfoField();
            }
        }

        /// <summary>
        /// Show or hide the quantity up/down buttons and quantity selector
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool QuantityControlsVisible {
            get {
                return _quantityControlsVisible;
            }
            // Besides the expanded-layout visibility, this flag changes the product label format.
            // With the controls visible the label shows the product text alone; otherwise it shows
            // the quantity and product together.
            set {
                _quantityControlsVisible = value;
                ExpandedStateChanged();
            }
        }

        /// <summary>
        /// Index of this cell
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int CellIndex {
            // Only stored here, for callers to tell cells apart; nothing in this class reads it.
            get {
                return _cellIndex;
            }
            set {
                _cellIndex = value;
            }
        }

        /// <summary>
        /// Hide/show the image (usually hidden until we have a high-res renderer)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PictureVisible {
            get {
                return _pictureVisible;
            }
            // Toggles the viewer and ties the extract-video button's enabled state to it. The
            // video glyph is only refreshed here; its visibility is recomputed by VideoMode and
            // ExpandedStateChanged.
            set {
                _pictureVisible = value;
                this.imaViewer.Visible = _pictureVisible;
                this.imageBoxVideoGlyph.RefreshBackground();

                if (_pictureVisible) // If _pictureVisible is false, user cannot touch the button
                {
                    this.imageButtonExtractVideo.Enabled = true;
                    this.imageButtonExtractVideo.RefreshBackground();
                } else {
                    this.imageButtonExtractVideo.Enabled = false;
                    this.imageButtonExtractVideo.RefreshBackground();
                }
            }
        }

        /// <summary>
        /// Expanded or collapsed state (size of cell, whether buttons are visible)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Expanded {
            get {
                return _expanded;
            }
            // The equality check skips the relatively costly re-layout when the state does not
            // change.
            set {
                if (_expanded == value)
                    return;

                _expanded = value;
                ExpandedStateChanged();
            }
        }

        /// <summary>
        /// Warning glyph visible
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool WarningVisible {
            get {
                return _warningVisible;
            }
            // The glyph shows only when the warning is on and the cell is selectable. Selectable
            // recomputes the same expression, so either order of setting works.
            set {
                _warningVisible = value;
                this.imageBoxWarning.Visible = _warningVisible && _selectable;
            }
        }

        /// <summary>
        /// Quantity selected
        /// </summary>
        /// <example>
        /// <code>
        ///   TN8ImageCell cell = new TN8ImageCell();
        ///   cell.QuantityChanged += new EventHandler( MyDialog_QuantityChanged );
        ///
        ///   private void MyDialog_QuantityChanged( object sender, EventArgs e ) {
        ///     int newQuantity = cell.Quantity; /// Do something with the quantity
        ///   }
        /// </code>        
        /// </example>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Quantity {
            get {
                return _quantity;
            }
            // Stores the value and clamps it to a non-sentinel maximum, raising QuantityChanged
            // only when that clamp happens, then redraws the quantity controls. Example: with a
            // maximum of 3, setting 5 stores 3 and raises the event; setting 2 raises nothing from
            // here.
            set {
                _quantity = value;
                if (_maximumQuantity != -1 && _quantity > _maximumQuantity) {
                    _quantity = _maximumQuantity;
                    RaiseQuantityChanged();
                }
                SetQuantityControls();
            }
        }

        /// <summary>
        /// Show or hide the Edits & Enlargements button
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool EditsButtonVisible {
            get {
                return _editsVisible;
            }
            // Applied to the button only while expanded. A collapsed cell keeps the button hidden,
            // and the stored flag is used when ExpandedStateChanged next runs in the expanded
            // state.
            set {
                _editsVisible = value;
                if (Expanded)
                    this.imageButtonEdits.Visible = _editsVisible;
            }
        }

        /// <summary>
        /// Product information label (e.g. "8x10")
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ProductInfo {
            get {
                return this.transparentLabelProduct.Text;
            }
            // The getter returns the label text built by UpdateProductInfoField. When the cell is
            // collapsed or the quantity controls are hidden, that text includes the quantity, so
            // it can differ from the value set.
            set {
                _productInfo = value;
                UpdateProductInfoField();
            }
        }

        /// <summary>
        /// Filename
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Filename {
            get {
                return this.transparentLabelFilename.Text;
            }
            // Keeps only the bare name, so "folder\IMG_01.jpg" is displayed as "IMG_01".
            set {
                string filename = System.IO.Path.GetFileNameWithoutExtension(value);
                this.transparentLabelFilename.Text = filename;
            }
        }

        /// <summary>
        /// Image ID (e.g. 22033A)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ImageID {
            get {
                return this.transparentLabelID.Text;
            }
            set {
                this.transparentLabelID.Text = value;
            }
        }

        /// <summary>
        /// Pre-rendered image shown in the cell.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image Picture {
            // Write-only; the image goes to the viewer as its pre-rendered source.
            set {
                this.imaViewer.PreRenderedImageSource = value;
            }
        }

        /// <summary>
        /// Is this cell selectable?  Non-selectable cells have their 
        /// buttons disabled, and do not respond to taps like selectable cells do.
        /// </summary>
        /// <example>
        /// <code>
        ///   TN8ImageCell cell = new TN8ImageCell();
        ///   cell.Selectable = false;
        /// </code>        
        /// </example>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool Selectable {
            get {
                return _selectable;
            }

            // Updates the edits button, selection box and warning glyph at once. The quantity
            // arrows' enabled state also depends on this flag but is recomputed only by
            // SetQuantityControls, which runs when Quantity or MaximumQuantity is set.
            set {
                _selectable = value;
                this.imageButtonEdits.Enabled = _selectable;
                this.imageBoxSelectionBox.Visible = _videoSelectable && _selectable;
                this.imageBoxWarning.Visible = _warningVisible && _selectable;
            }
        }

        /// <summary>
        /// Maximum amount the user is allowed to set as the Quantity
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int MaximumQuantity {
            get {
                return _maximumQuantity;
            }
            // Setting -1 removes the limit. Lowering the maximum below the current quantity clamps
            // it and raises QuantityChanged; for example, quantity 5 with a new maximum of 2
            // becomes 2. The controls are then redrawn so the up arrow reflects the new limit.
            set {
                _maximumQuantity = value;
                if (_maximumQuantity != -1 && _quantity > _maximumQuantity) {
                    _quantity = _maximumQuantity;
                    RaiseQuantityChanged();
                }
                SetQuantityControls();
            }
        }

        /// <summary>
        /// Show the minimized graphics and minimize the touch area size for this cell when not selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MinimizedSelection {
            get {
                return _minimizedSelection;
            }
            // Re-runs the layout. In the expanded state a minimized cell skips the background and
            // size change, and most controls are hidden.
            set {
                _minimizedSelection = value;
                ExpandedStateChanged();
            }
        }

        /// <summary>
        /// Overrides the Name property to check if the DesignMode is Present. Then assigns
        /// the name to the text field too. This enables the Name value that is present in 
        /// the xml file, getting assigned to the controls Name Property at RunTime.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Name {
            get {
                return base.Name;
            }
            // At run time the name is also copied into Text. In the designer only base.Name is
            // changed.
            set {
                if (!DesignMode) {
                    this.Text = value;
                }
                base.Name = value;
            }
        }

        /// <summary>
        /// Video mode, will display video cells if true. If false when in toggle mode, still video cells
        /// Different then Toggle mode in that you cannot rotate photo's
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool VideoMode {
            get {
                return _videoMode;
            }
            // Hides the selection box in video mode and shows the glyph only if video mode,
            // ShowVideoGlyph and PictureVisible are all true. The expanded-layout controls follow
            // only after ExpandedStateChanged runs again.
            set {
                _videoMode = value;
                this.imageBoxSelectionBox.Visible = !_videoMode;
                this.imageBoxVideoGlyph.Visible = _videoMode && _showVideoGlyph && _pictureVisible;
                this.imageBoxVideoGlyph.RefreshBackground();
            }
        }

        /// <summary>
        /// Turn on and off visibility of the video selection button
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool VideoSelectable {
            get {
                return _videoSelectable;
            }
            // Drives the selection box directly. Selectable later combines this flag with its own
            // when it recomputes the box.
            set {
                _videoSelectable = value;
                this.imageBoxSelectionBox.Visible = _videoSelectable;
            }
        }

        /// <summary>
        /// Video Time of The duration of the video
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string VideoTime {
            get {
                return this.transparentLabelVideoTime.Text;
            }
            // An empty string hides the time label through ShowVideoTimeLabel, and any other text
            // shows it. The stored flag is also what the layout uses for video cells.
            set {
                this.transparentLabelVideoTime.Text = value;
                if (transparentLabelVideoTime.Text.Equals("")) {
                    ShowVideoTimeLabel = false;
                } else {
                    ShowVideoTimeLabel = true;
                }
            }
        }

        /// <summary>
        /// Show the product label i.e. the "XxY" info. Will not be displayed if in ToggleMode
        /// as it could possibly interfere with the ImageEnhanceBar
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowProductLabel {
            get {
                return _showProductLabel;
            }
            // Sets visibility at once. The expanded layout later combines this flag with video,
            // toggle and minimized state, so in toggle mode the label stays hidden after the next
            // re-layout.
            set {
                _showProductLabel = value;
                this.transparentLabelProduct.Visible = value;
            }
        }

        /// <summary>
        /// Show the video glyph
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowVideoGlyph {
            get {
                return _showVideoGlyph;
            }
            // Shows or hides the glyph directly, regardless of video mode. VideoMode and
            // ExpandedStateChanged recompute it from all three flags.
            set {
                _showVideoGlyph = value;
                this.imageBoxVideoGlyph.Visible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowVideoTimeLabel {
            get {
                return _showVideoTimeLabel;
            }
            // Direct visibility switch, also driven by the VideoTime setter; the layout adds the
            // video-mode condition.
            set {
                _showVideoTimeLabel = value;
                this.transparentLabelVideoTime.Visible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowFrame {
            get {
                return this.imageBoxBackground.Visible;
            }
            // Shows or hides the frame and selection box together. It also switches the ID label
            // between the "ImageCell.ID" colour key and "default" so the text stays readable
            // against either background.
            set {
                if (value) {
                    this.imageBoxBackground.Visible = true;
                    this.imageBoxSelectionBox.Visible = true;
                    this.transparentLabelID.TextColorKey = "ImageCell.ID";
                    this.transparentLabelID.RefreshBackground();
                } else {
                    this.imageBoxBackground.Visible = false;
                    this.imageBoxSelectionBox.Visible = false;
                    this.transparentLabelID.TextColorKey = "default";
                    this.transparentLabelID.RefreshBackground();
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Tick event handler for "please wait" notification
        /// </summary>
        private void _pleaseWaitTimer_Tick(object sender, EventArgs e) {
            // Ticks that arrive after HidePleaseWaitNotification has cleared the timer do nothing.
            if (_pleaseWaitTimer == null) {
                return;
            }
            try {
                // The first tick is detected by its interval. Example with the defaults: the label
                // appears at 1000 ms, hides at 1250 ms, and reappears at 1500 ms.
                if (_pleaseWaitTimer.Interval == INITIAL_DELAY) {
                    _pleaseWaitTimer.Interval = BLINK_DELAY;
                }
                this.transparentLabelPleaseWait.Visible = !this.transparentLabelPleaseWait.Visible;
            } catch (NullReferenceException ex) {
                /// The timer instance already got garbage-collected.
                if (_pleaseWaitTimer != null) {
                    throw ex; //only if we thought the _pleaseWaitTimer still existed.
                }
            }
        }

        /// <summary>
        /// Set the display state of the quantity controls, Quantity property, and filename label
        /// </summary>
        private void SetQuantityControls() {
            // Redraws the quantity field, then enables the arrows. Down needs a positive quantity;
            // up needs room below a non-sentinel maximum. Both need a selectable cell. Example:
            // maximum 3 and quantity 3 disables up; maximum -1 always leaves up enabled.
            this.textFieldQuantity.Text = _quantity.ToString();
            this.textFieldQuantity.RefreshBackground();
            this.imageButtonQuantityDown.Enabled = (_quantity > 0 && _selectable);

            this.imageButtonQuantityUp.Enabled = ((_quantity < _maximumQuantity || _maximumQuantity == -1) && _selectable);

            // The selection icon follows the quantity, so any positive count shows the "selected"
            // graphic.
            if (_quantity > 0) {
                this.imageBoxSelectionBox.DatabaseKey = _selectionIconSelectedDatabaseKey;
            } else {
                this.imageBoxSelectionBox.DatabaseKey = _selectionIconNotSelectedDatabaseKey;
            }

            UpdateProductInfoField();
        }

        /// <summary>
        /// Update the product info string based on the quantity and quantity controls visibility
        /// </summary>
        private void UpdateProductInfoField() {
            // The product text is resolved first. When expanded with visible quantity controls it
            // is shown alone, because the quantity already has its own field.
            string productInfo = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(_productInfo);
            if (_expanded && _quantityControlsVisible) {
                this.transparentLabelProduct.Text = productInfo;
                return;
            }

            // Otherwise the "TN6ImageCell.QuantityProduct" text template is filled with the
            // quantity and product text, in that order, so a collapsed cell still shows how many
            // were chosen.
            string quantity = _quantity.ToString();
            this.transparentLabelProduct.Text = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("TN6ImageCell.QuantityProduct", new string[] { quantity, productInfo });
        }

        /// <summary>
        /// Does nothing when there are no subscribers and passes no EventArgs, so handlers must
        /// read the Quantity property.
        /// </summary>
        private void RaiseQuantityChanged() {
            if (this.QuantityChanged != null)
                this.QuantityChanged(this, null);
        }

        /// <summary>
        /// This and the other Raise methods drop the event when the cell is not selectable, even if
        /// the button is still visible and clickable.
        /// </summary>
        private void RaiseEditsButtonClicked() {
            if (!Selectable)
                return;
            if (this.EditsButtonClicked != null)
                this.EditsButtonClicked(this, null);
        }

        private void RaiseExtractVideoButtonClicked() {
            if (!Selectable)
                return;
            if (this.ExtractVideoButtonClicked != null)
                ExtractVideoButtonClicked(this, null);
        }

        private void RaiseRotateButtonClicked() {
            if (!Selectable)
                return;
            if (this.RotateButtonClicked != null)
                this.RotateButtonClicked(this, null);
        }

        private void RaiseImageCellTouched() {
            if (!Selectable)
                return;
            if (this.ImageCellTouched != null)
                this.ImageCellTouched(this, null);
        }

        /// <summary>
        /// Recomputes size and visibility from every layout flag. In the expanded branch, a
        /// non-minimized cell takes the expanded background and sizes itself to that bitmap. Each
        /// control's visibility is the AND of its flags. Example: toggle mode without video mode
        /// hides the quantity field, arrows and product label, shows rotate, and shows edits only
        /// if EditsButtonVisible is set.
        /// </summary>
        private void ExpandedStateChanged() {
            if (this._expanded) {
                if (!_minimizedSelection) {
                    this.imageBoxBackground.DatabaseKey = _expandedBackgroundDatabaseKey;
                    // Depends on the key resolving to a loaded image; the cell size is copied from
                    // it on the next line.
                    this.imageBoxBackground.Size = this.imageBoxBackground.LoadedImage.Size;
                    this.Size = this.imageBoxBackground.Size;
                }
                this.imageBoxBackground.RefreshBackground();

                this.textFieldQuantity.Visible = !_videoMode && !_toggleMode && _quantityControlsVisible && !_minimizedSelection;
                this.textFieldQuantity.RefreshBackground();
                this.imageButtonQuantityUp.Visible = !_videoMode && !_toggleMode && _quantityControlsVisible && !_minimizedSelection;
                this.imageButtonQuantityUp.RefreshBackground();
                this.imageButtonQuantityDown.Visible = !_videoMode && !_toggleMode && _quantityControlsVisible && !_minimizedSelection;
                this.imageButtonQuantityDown.RefreshBackground();
                this.transparentLabelProduct.Visible = !_videoMode && !_toggleMode && !_minimizedSelection && _showProductLabel;
                this.transparentLabelProduct.RefreshBackground();
                // Edits stays available in toggle mode, unlike the quantity controls; only video
                // mode, the edits flag or minimized selection hide it.
                this.imageButtonEdits.Visible = !_videoMode && _editsVisible && !_minimizedSelection;
                this.imageButtonEdits.RefreshBackground();
                this.imageButtonRotate.Visible = !_videoMode && _toggleMode && !_minimizedSelection;
                this.imageButtonRotate.RefreshBackground();
                this.imageButtonExtractVideo.Visible = _videoMode;
                this.imageButtonExtractVideo.RefreshBackground();
                this.imageBoxVideoGlyph.Visible = _videoMode && _showVideoGlyph && _pictureVisible;
                this.imageBoxVideoGlyph.RefreshBackground();
                this.transparentLabelVideoTime.Visible = _videoMode && _showVideoTimeLabel;
                this.transparentLabelVideoTime.RefreshBackground();

                this.transparentLabelFilename.RefreshBackground();
                this.transparentLabelID.RefreshBackground();
                this.imageBoxSelectionBox.RefreshBackground();

                UpdateProductInfoField();
            } else {
                /// The regular size of the expanded background is what we use
                /// for the size of the TN8ImageCell when it's collapsed.
                Size = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetBitmap(_regularBackgroundDatabaseKey).Size;

                // The background control uses the same regular bitmap, so the frame fills the
                // resized cell exactly.
                this.imageBoxBackground.DatabaseKey = _regularBackgroundDatabaseKey;
                this.imageBoxBackground.Size = this.imageBoxBackground.LoadedImage.Size;
                this.imageBoxBackground.RefreshBackground();

                // Collapsed cells hide every button regardless of their flags. The product label
                // depends only on toggle and video mode, ignoring ShowProductLabel and
                // MinimizedSelection.
                this.textFieldQuantity.Visible = false;
                this.imageButtonQuantityUp.Visible = false;
                this.imageButtonQuantityDown.Visible = false;
                this.imageButtonEdits.Visible = false;
                this.imageButtonRotate.Visible = false;
                this.imageButtonExtractVideo.Visible = false;
                this.imageBoxVideoGlyph.Visible = _videoMode && _showVideoGlyph && _pictureVisible;
                this.transparentLabelVideoTime.Visible = _videoMode && _showVideoTimeLabel;
                this.transparentLabelProduct.Visible = !_toggleMode && !_videoMode;

                this.transparentLabelFilename.RefreshBackground();
                this.transparentLabelID.RefreshBackground();
                this.imageBoxSelectionBox.RefreshBackground();
                this.transparentLabelProduct.RefreshBackground();
                this.imageBoxVideoGlyph.RefreshBackground();

                this.imageBoxBackground.RefreshBackground();

                UpdateProductInfoField();

            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// User touched the quantity up arrow
        /// </summary>
        private void imageButtonQuantityUp_Click(object sender, EventArgs e) {
            // From 0 the count jumps to InitialQuantity; otherwise it grows by IncrementQuantity,
            // and the Quantity setter clamps it. Example with initial 1, increment 2 and maximum
            // 4: presses give 1, 3, then 5, which is clamped to 4.
            if (Quantity == 0) {
                Quantity = _initialQuantity;
            } else {
                Quantity += _incrementQuantity;
            }

            // Reaching the maximum raises QuantityChanged here, in addition to any clamp event
            // from the setter and the MouseUp event.
            if (Quantity == _maximumQuantity)  {
                RaiseQuantityChanged();
            }
        }

        /// <summary>
        /// User touched the quantity down arrow
        /// </summary>
        private void imageButtonQuantityDown_Click(object sender, EventArgs e) {
            // Steps down by the increment and snaps to 0 once below InitialQuantity. Example with
            // initial 2 and increment 1: 3 becomes 2, and 2 becomes 1, which is below 2, so it is
            // set to 0.
            Quantity -= _incrementQuantity;
            if (Quantity < _initialQuantity) {
                Quantity = 0;
            }

            if (Quantity == 0) {
                RaiseQuantityChanged();
            }
        }

        /// <summary>
        /// User clicked edits button
        /// </summary>
        private void imageButtonEdits_Click(object sender, EventArgs e) {
            RaiseEditsButtonClicked();
        }

        /// <summary>
        /// User clicks extract video button
        /// </summary>
        private void imageButtonExtractVideo_Click(object sender, EventArgs e) {
            RaiseExtractVideoButtonClicked();
        }

        /// <summary>
        /// User clicked rotate button
        /// </summary>
        private void imageButtonRotate_Click(object sender, EventArgs e) {
            RaiseRotateButtonClicked();
        }

        /// <summary>
        /// User touched the image cell
        /// </summary>
        private void imaViewer_Click(object sender, EventArgs e) {
            RaiseImageCellTouched();
        }

        /// <summary>
        /// Every press on either arrow ends with a QuantityChanged from MouseUp, so subscribers see
        /// the change even when the click handlers did not raise one.
        /// </summary>
        private void imageButtonQuantityUp_MouseUp(object sender, MouseEventArgs e) {
            RaiseQuantityChanged();
        }

        private void imageButtonQuantityDown_MouseUp(object sender, MouseEventArgs e) {
            RaiseQuantityChanged();
        }
        #endregion

        /// <summary>
        /// The explicit interface members forward to the base control's Update and Visible, so
        /// callers using the interface get normal control behaviour.
        /// </summary>
        void Velneto.PM.GUIComponents.IBatchSelectionImageCell.Update() {
            base.Update();
        }

        bool Velneto.PM.GUIComponents.IBatchSelectionImageCell.Visible {
            get {
                return base.Visible;
            }
            set {
                base.Visible = value;
            }
        }

    }
}
