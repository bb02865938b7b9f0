/*
 * A WinForms user control that shows one product image in a framed cell and switches between a
 * short unselected layout and a taller selected layout with a quantity spin control and an action
 * button. The constructor builds the child controls and reads both cell sizes from the background
 * bitmaps. It also forwards image-changed notifications from the viewer and background to the
 * overlaid labels and icons, then applies the first layout. Each state change goes through the
 * private Update methods, which choose bitmap keys and visibility from the shared fields. Spin
 * button presses are clamped, redrawn and reported through QuantityChanged, while ProductQuantity
 * and SetProductQuantity redraw without raising it; SetProductQuantity can also play a timed glow
 * and a sound.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    ///
    /// Displays an image inside an eye candy frame.
    /// The frame is made up of background image, productSelection icon, frame number.
    ///
    /// Each image cell has: a product selection icon on the left,
    /// a frame number of the right, a background eye candy frame,
    ///
    /// When the cell is selected, it shows up to five additional contextual items:
    /// * product name,
    /// * a spin control (label box flanked by up and down buttons) indicating the product quantity,
    /// according to the spec for a particular product,
    /// * an image overlays
    /// * an Action button
    ///
    public class ImageCell : KioskUserControlBase, ITopLevelKioskWindow
    {
        // visible items all the time
        private ImageBox backgroundImageBox;            // always visible
        /// <summary>
        /// Shows the FrameNumberLabel text and is notified of image changes by both the viewer and
        /// the background box.
        /// </summary>
        private TransparentLabel frameNumberLabel;                 // always visible
        /// <summary>
        /// Its bitmap key flips between _prodSelIconKey and _prodUnSelIconKey only when the
        /// quantity crosses zero; its size comes from the selected icon bitmap in the constructor.
        /// </summary>
        private ImageBox prodSelIcon;                    // always visible
        /// <summary>
        /// Receives every image request: Render, ImageSource and PreRenderedImageSource forward to
        /// it, and its errors are re-raised as ImageRenderFailed.
        /// </summary>
        private ImaViewer imaViewer;                   // always visible;

        private ImageBox prodNameUnSelBkgnd;            // visible when image cell not selected
        private TransparentLabel prodNameUnSelLabel;               // visible when image cell not selected

        // visible items when selected
        private ImageBox prodNameSelBkgnd;              // visible when image cell is selected
        private TransparentLabel prodNameSelLabel;                 // visible when image cell is selected
        /// <summary>
        /// Its Click raises ActionBtnClicked, whereas clicks on the label beneath it become a Click
        /// on the cell itself.
        /// </summary>
        private ImageButton actionBtn;                  // visible when image cell is selected and ShowActionButton is true
        private TransparentLabel actionBtnLabel;                   // visible when image cell is selected and ShowActionButton is true

        /// <summary>
        /// Both the Click and AutoClick events of each spin button go to the same handler, so every
        /// auto-repeat step changes the quantity by one, just as a tap does.
        /// </summary>
        private ImageButton spinUpBtn;                  // visible when image cell is selected and ShowSpinCtrl is true
        private ImageButton spinDownBtn;                // visible when image cell is selected and ShowSpinCtrl is true
        /// <summary>
        /// Its bitmap key is swapped frame by frame during the glow animation and set back to
        /// IMAGECELL_SPINCTRL_VALUEBOX when the animation ends.
        /// </summary>
        private ImageBox spinValueBox;                  // visible when image cell is selected and ShowSpinCtrl is true
        /// <summary>
        /// Shows _productQty as text and is rewritten after every clamp, whether the change came
        /// from the spin buttons or from the ProductQuantity setter.
        /// </summary>
        private TransparentLabel spinProdQtyLabel;                 // visible when image cell is selected and ShowSpinCtrl is true

        // data
        private bool showSpin;
        private bool showProductName;
        /// <summary>
        /// Index of the glow bitmap now shown in spinValueBox, appended to the glow key; set to 0
        /// at the start and end of each animation.
        /// </summary>
        private int currGlowFrame;
        /// <summary>
        /// Last valid glow index, GlowFrameCount minus one; a configured count of 0 gives -1, which
        /// stops SetProductQuantity from starting a glow.
        /// </summary>
        private int maxGlowFrame;
        /// <summary>
        /// Timer interval for each glow frame in milliseconds, 50 unless configured otherwise.
        /// </summary>
        private int glowFrameMsecs;
        /// <summary>
        /// Exists only while a glow animation runs and is null otherwise, which is how
        /// SetProductQuantity decides whether to create a timer.
        /// </summary>
        private System.Windows.Forms.Timer GlowTimer;

        private System.ComponentModel.Container components;
        /// <summary>
        /// Viewer width captured right after InitializeComponent and exposed as MaxImageSize;
        /// resizing the viewer later does not change it.
        /// </summary>
        private uint originalViewerSize;

        private bool _selected;
        /// <summary>
        /// Kept within 0.._maxProdQty by ValidateProdQtyRange after each change.
        /// </summary>
        private int _productQty = 0;
        /// <summary>
        /// Quantity seen on the previous call to UpdateProductSelectionIconDisplay, used to detect
        /// when the quantity crosses zero.
        /// </summary>
        private int _prevProdQty = 0;
        /// <summary>
        /// Raw product name; the unselected label shows it after the quantity.
        /// </summary>
        private string _productNameText = "";
        /// <summary>
        /// Upper bound for the quantity; changing it does not re-clamp the current value until the
        /// next quantity change.
        /// </summary>
        private int _maxProdQty = 999;
        private bool _showActionBtn = true;
        /// <summary>
        /// The constructor reads the Size of the bitmaps these keys name, so the cell's two sizes
        /// come from the images rather than from the defaults below.
        /// </summary>
        private string _selectedBgBitmapKey = "IMAGECELL_SELECTED_BACKGROUND";
        private string _unSelectedBgBitmapKey = "IMAGECELL_UNSELECTED_BACKGROUND";

        // The actual selected/unselected cell size is retrieved from the bitmaps in the constructor;
        // these are only the initial default values
        private Size _selectedCellSize = new Size(207, 326);
        private Size _unSelectedCellSize = new Size(207, 251);

        /// <summary>
        /// Icon keys applied when the quantity becomes positive or returns to zero; changing them
        /// does not redraw the icon until the next such crossing.
        /// </summary>
        private string _prodSelIconKey = "IMAGECELL_PRODSELECTED_ICON";
        private string _prodUnSelIconKey = "IMAGECELL_PRODUNSELECTED_ICON";

        /// <summary>
        /// Constructor
        /// </summary>
        public ImageCell()
        {
            // set data member defaults
            showSpin = true;
            showProductName = true;

            // The child controls must exist before the viewer width and the bitmap sizes below are
            // read, and before any handler is attached to them.
            InitializeComponent();

            // Store the default renderer width
            originalViewerSize = (uint)imaViewer.Width;

            // Cell sizes come from the background bitmaps: with a 207x326 selected bitmap and a
            // 207x251 unselected one, Selected switches the cell between those sizes, and
            // ImageCell_Resize stretches the background box to match.
            Image selectedBG = MediaSupport.Instance.GetBitmap(_selectedBgBitmapKey);
            _selectedCellSize = selectedBG.Size;

            Image unSelectedBG = MediaSupport.Instance.GetBitmap(_unSelectedBgBitmapKey);
            _unSelectedCellSize = unSelectedBG.Size;

            // The icon box is sized from the selected-state bitmap only, and that size is kept
            // when the key later flips to the unselected icon.
            Image bSelIcon = MediaSupport.Instance.GetBitmap(_prodSelIconKey);
            prodSelIcon.Size = bSelIcon.Size;

            // Register the underlying-image-changed handlers for controls which need special handling.
            // Prefer ordering which minimizes repositioning children before parent image has been determined.
            // (Currently the imaViewer wants to determine its own image before positioning child ImageBox and
            // TransparentLabel controls, and it provides many resources which are used by this ImageCell; thus it has
            // first choice in priority)
            imaViewer.ImageChanged +=
                prodSelIcon.UnderlyingImageChangedHandler;
            imaViewer.ImageChanged +=
                frameNumberLabel.UnderlyingImageChangedHandler;
            imaViewer.ImageChanged +=
                prodNameUnSelBkgnd.UnderlyingImageChangedHandler;
            imaViewer.ImageChanged +=
                prodNameUnSelLabel.UnderlyingImageChangedHandler;
            imaViewer.EventError += new EventHandler(OnImaViewerRenderError);

            // quantity spin resources are modified later in the parental chain
            backgroundImageBox.ImageChanged +=
                prodSelIcon.UnderlyingImageChangedHandler;
            backgroundImageBox.ImageChanged +=
                frameNumberLabel.UnderlyingImageChangedHandler;
            backgroundImageBox.ImageChanged +=
                prodNameSelBkgnd.UnderlyingImageChangedHandler;
            backgroundImageBox.ImageChanged +=
                prodNameSelLabel.UnderlyingImageChangedHandler;
            backgroundImageBox.ImageChanged +=
                prodNameUnSelBkgnd.UnderlyingImageChangedHandler;
            backgroundImageBox.ImageChanged +=
                prodNameUnSelLabel.UnderlyingImageChangedHandler;
            backgroundImageBox.ImageChanged +=
                actionBtnLabel.UnderlyingImageChangedHandler;
            backgroundImageBox.ImageChanged +=
                spinProdQtyLabel.UnderlyingImageChangedHandler;
            spinValueBox.ImageChanged +=
                spinProdQtyLabel.UnderlyingImageChangedHandler;

            // set up quantity spin buttons
            spinUpBtn.AutoClickEnabled = Cfg.GetBool("ImageCell\\SpinUp", "AutoClickEnabled", true);
            spinUpBtn.AutoClicksPerSecond = Cfg.GetInt("ImageCell\\SpinUp", "AutoClicksPerSecond", 8);
            spinUpBtn.AutoClickDelay = Cfg.GetInt("ImageCell\\SpinUp", "AutoClickDelayMsec", 250);

            spinDownBtn.AutoClickEnabled = Cfg.GetBool("ImageCell\\SpinDown", "AutoClickEnabled", true);
            spinDownBtn.AutoClicksPerSecond = Cfg.GetInt("ImageCell\\SpinDown", "AutoClicksPerSecond", 8);
            spinDownBtn.AutoClickDelay = Cfg.GetInt("ImageCell\\SpinDown", "AutoClickDelayMsec", 250);

            currGlowFrame = 0;
            // With the default count of 10 this is 9, so frames 0 to 9 are shown; see OnGlowTimer
            // for the sequence.
            maxGlowFrame = Cfg.GetInt("ImageCell", "GlowFrameCount", 10) - 1;
            glowFrameMsecs = Cfg.GetInt("ImageCell", "GlowFrameDurationMsecs", 50);
            GlowTimer = null;

            // update image cell and spin controls display
            UpdateImageCellDisplay();
        }

        /// <summary>
        /// Disposes of the resources (other than memory) used by the <see cref="ImageCell"/>.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Detaches each handler that the constructor and InitializeComponent attached.
            // Removing a newly created delegate works because C# delegates compare equal by target
            // and method.
            if (disposing)
            {
                if (imaViewer != null)
                {
                    imaViewer.ImageChanged -=
                        prodSelIcon.UnderlyingImageChangedHandler;
                    imaViewer.ImageChanged -=
                        frameNumberLabel.UnderlyingImageChangedHandler;
                    imaViewer.ImageChanged -=
                        prodNameUnSelBkgnd.UnderlyingImageChangedHandler;
                    imaViewer.ImageChanged -=
                        prodNameUnSelLabel.UnderlyingImageChangedHandler;
                    imaViewer.EventError -= new EventHandler(OnImaViewerRenderError);
                    imaViewer.Click -= new EventHandler(backgroundImageBox_Click);
                }

                backgroundImageBox.ImageChanged -=
                    prodSelIcon.UnderlyingImageChangedHandler;
                backgroundImageBox.ImageChanged -=
                    frameNumberLabel.UnderlyingImageChangedHandler;
                backgroundImageBox.ImageChanged -=
                    prodNameSelBkgnd.UnderlyingImageChangedHandler;
                backgroundImageBox.ImageChanged -=
                    prodNameSelLabel.UnderlyingImageChangedHandler;
                backgroundImageBox.ImageChanged -=
                    prodNameUnSelBkgnd.UnderlyingImageChangedHandler;
                backgroundImageBox.ImageChanged -=
                    prodNameUnSelLabel.UnderlyingImageChangedHandler;
                backgroundImageBox.ImageChanged -=
                    actionBtnLabel.UnderlyingImageChangedHandler;
                backgroundImageBox.ImageChanged -=
                    spinProdQtyLabel.UnderlyingImageChangedHandler;
                spinValueBox.ImageChanged -=
                    spinProdQtyLabel.UnderlyingImageChangedHandler;

                // release data
                backgroundImageBox.Click -= new EventHandler(backgroundImageBox_Click);
                prodSelIcon.Click -= new EventHandler(backgroundImageBox_Click);
                frameNumberLabel.Click -= new EventHandler(backgroundImageBox_Click);
                prodNameUnSelLabel.Click -= new EventHandler(backgroundImageBox_Click);
                prodNameSelLabel.Click -= new EventHandler(backgroundImageBox_Click);
                actionBtn.Click -= new EventHandler(actionBtn_Click);
                actionBtnLabel.Click -= new EventHandler(backgroundImageBox_Click);
                spinUpBtn.Click -= new EventHandler(spinUpBtn_Click);
                spinUpBtn.AutoClick -= new EventHandler(spinUpBtn_Click);
                spinDownBtn.Click -= new EventHandler(spinDownBtn_Click);
                spinDownBtn.AutoClick -= new EventHandler(spinDownBtn_Click);
                this.Resize -= new EventHandler(ImageCell_Resize);

                if (components != null)
                {
                    components.Dispose();
                }
                // A glow animation may still be running; the timer is stopped and its Tick handler
                // detached before disposal, so no further tick reaches a disposed cell.
                if (GlowTimer != null)
                {
                    GlowTimer.Stop();
                    GlowTimer.Tick -= new EventHandler(OnGlowTimer);
                    GlowTimer.Dispose();
                    GlowTimer = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Override the OnPaintBackground to new empty function to avoid screen flash during page transition.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Overrided to do nothing!
        }

        /// <summary>
        /// Overrides the base class implementation of <see cref="Control.Name"/> to synchronize
        /// with the Text property.
        /// </summary>
        public override string Name
        {
            get { return base.Name; }
            set
            {
                // Outside the designer the Name is copied into Text as well, so Text follows Name
                // at run time.
                if (!this.DesignMode)
                {
                    this.Text = value;
                }
                base.Name = value;
            }
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.prodSelIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.frameNumberLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.prodNameUnSelLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.prodNameSelLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.actionBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.actionBtnLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spinUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.spinDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.spinValueBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.spinProdQtyLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.prodNameUnSelBkgnd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.prodNameSelBkgnd = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // backgroundImageBox
            // 
            this.backgroundImageBox.DatabaseKey = "IMAGECELL_UNSELECTED_BACKGROUND";
            this.backgroundImageBox.Location = new System.Drawing.Point(0, 0);
            this.backgroundImageBox.Name = "backgroundImageBox";
            this.backgroundImageBox.Size = new System.Drawing.Size(208, 336);
            this.backgroundImageBox.TabIndex = 0;
            this.backgroundImageBox.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // prodSelIcon
            // 
            this.prodSelIcon.DatabaseKey = "IMAGECELL_PRODUNSELECTED_ICON";
            this.prodSelIcon.Location = new System.Drawing.Point(5, 5);
            this.prodSelIcon.Name = "prodSelIcon";
            this.prodSelIcon.Size = new System.Drawing.Size(26, 28);
            this.prodSelIcon.TabIndex = 1;
            this.prodSelIcon.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // frameNumberLabel
            // 
            this.frameNumberLabel.DatabaseKey = "";
            this.frameNumberLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.frameNumberLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LABEL;
            this.frameNumberLabel.ForeColor = System.Drawing.Color.White;
            this.frameNumberLabel.Location = new System.Drawing.Point(168, 10);
            this.frameNumberLabel.Name = "frameNumberLabel";
            this.frameNumberLabel.Size = new System.Drawing.Size(32, 16);
            this.frameNumberLabel.TabIndex = 2;
            this.frameNumberLabel.Text = "frameNumberLabel";
            this.frameNumberLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.frameNumberLabel.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this.frameNumberLabel.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // imaViewer
            // 
            this.imaViewer.BackColor = System.Drawing.Color.SlateGray;
            this.imaViewer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer.ForeColor = System.Drawing.Color.White;
            this.imaViewer.Location = new System.Drawing.Point(8, 10);
            this.imaViewer.Name = "imaViewer";
            this.imaViewer.Size = new System.Drawing.Size(190, 190);
            this.imaViewer.TabIndex = 3;
            this.imaViewer.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // prodNameUnSelLabel
            // 
            this.prodNameUnSelLabel.DatabaseKey = "";
            this.prodNameUnSelLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.prodNameUnSelLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NORMAL;
            this.prodNameUnSelLabel.ForeColor = System.Drawing.Color.White;
            this.prodNameUnSelLabel.Location = new System.Drawing.Point(32, 215);
            this.prodNameUnSelLabel.Name = "prodNameUnSelLabel";
            this.prodNameUnSelLabel.Size = new System.Drawing.Size(142, 16);
            this.prodNameUnSelLabel.TabIndex = 4;
            this.prodNameUnSelLabel.Text = "prodNameUnSelLabel";
            this.prodNameUnSelLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.prodNameUnSelLabel.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // prodNameSelLabel
            // 
            this.prodNameSelLabel.DatabaseKey = "";
            this.prodNameSelLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.prodNameSelLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NORMAL;
            this.prodNameSelLabel.ForeColor = System.Drawing.Color.White;
            this.prodNameSelLabel.Location = new System.Drawing.Point(40, 189);
            this.prodNameSelLabel.Name = "prodNameSelLabel";
            this.prodNameSelLabel.Size = new System.Drawing.Size(130, 16);
            this.prodNameSelLabel.TabIndex = 5;
            this.prodNameSelLabel.Text = "prodNameSelLabel";
            this.prodNameSelLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.prodNameSelLabel.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // actionBtn
            // 
            this.actionBtn.DatabaseKey = "IMAGECELL_ACTIONBTN";
            this.actionBtn.Hilighted = false;
            this.actionBtn.Location = new System.Drawing.Point(108, 209);
            this.actionBtn.Name = "actionBtn";
            this.actionBtn.Size = new System.Drawing.Size(63, 63);
            this.actionBtn.TabIndex = 6;
            this.actionBtn.Click += new System.EventHandler(this.actionBtn_Click);
            // 
            // actionBtnLabel
            // 
            this.actionBtnLabel.DatabaseKey = "IMAGECELL_ACTIONBTN_LABEL";
            this.actionBtnLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.actionBtnLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NORMAL;
            this.actionBtnLabel.ForeColor = System.Drawing.Color.White;
            this.actionBtnLabel.Location = new System.Drawing.Point(95, 282);
            this.actionBtnLabel.Name = "actionBtnLabel";
            this.actionBtnLabel.Size = new System.Drawing.Size(90, 32);
            this.actionBtnLabel.TabIndex = 7;
            this.actionBtnLabel.Text = "actionBtnLabel";
            this.actionBtnLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.actionBtnLabel.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // spinUpBtn
            // 
            this.spinUpBtn.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
            this.spinUpBtn.Hilighted = false;
            this.spinUpBtn.Location = new System.Drawing.Point(15, 209);
            this.spinUpBtn.Name = "spinUpBtn";
            this.spinUpBtn.Size = new System.Drawing.Size(64, 37);
            this.spinUpBtn.TabIndex = 8;
            this.spinUpBtn.Text = "imageButton1";
            this.spinUpBtn.Click += new System.EventHandler(this.spinUpBtn_Click);
            this.spinUpBtn.AutoClick += new System.EventHandler(this.spinUpBtn_Click);
            // 
            // spinDownBtn
            // 
            this.spinDownBtn.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
            this.spinDownBtn.Hilighted = false;
            this.spinDownBtn.Location = new System.Drawing.Point(15, 278);
            this.spinDownBtn.Name = "spinDownBtn";
            this.spinDownBtn.Size = new System.Drawing.Size(64, 37);
            this.spinDownBtn.TabIndex = 9;
            this.spinDownBtn.Text = "imageButton2";
            this.spinDownBtn.Click += new System.EventHandler(this.spinDownBtn_Click);
            this.spinDownBtn.AutoClick += new System.EventHandler(this.spinDownBtn_Click);
            // 
            // spinValueBox
            // 
            this.spinValueBox.DatabaseKey = "IMAGECELL_SPINCTRL_VALUEBOX";
            this.spinValueBox.Location = new System.Drawing.Point(17, 246);
            this.spinValueBox.Name = "spinValueBox";
            this.spinValueBox.Size = new System.Drawing.Size(59, 32);
            this.spinValueBox.TabIndex = 10;
            // 
            // spinProdQtyLabel
            // 
            this.spinProdQtyLabel.DatabaseKey = null;
            this.spinProdQtyLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.spinProdQtyLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PRICE;
            this.spinProdQtyLabel.ForeColor = System.Drawing.Color.White;
            this.spinProdQtyLabel.Location = new System.Drawing.Point(26, 250);
            this.spinProdQtyLabel.Name = "spinProdQtyLabel";
            this.spinProdQtyLabel.Size = new System.Drawing.Size(40, 16);
            this.spinProdQtyLabel.TabIndex = 11;
            this.spinProdQtyLabel.Text = "spinProdQtyLabel";
            this.spinProdQtyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // prodNameUnSelBkgnd
            // 
            this.prodNameUnSelBkgnd.DatabaseKey = "IMAGECELL_UNSELECTED_PRODNAMEBKGND";
            this.prodNameUnSelBkgnd.Location = new System.Drawing.Point(20, 209);
            this.prodNameUnSelBkgnd.Name = "prodNameUnSelBkgnd";
            this.prodNameUnSelBkgnd.Size = new System.Drawing.Size(165, 27);
            this.prodNameUnSelBkgnd.TabIndex = 12;
            // 
            // prodNameSelBkgnd
            // 
            this.prodNameSelBkgnd.DatabaseKey = "IMAGECELL_SELECTED_PRODNAMEBKGND";
            this.prodNameSelBkgnd.Location = new System.Drawing.Point(36, 189);
            this.prodNameSelBkgnd.Name = "prodNameSelBkgnd";
            this.prodNameSelBkgnd.Size = new System.Drawing.Size(134, 19);
            this.prodNameSelBkgnd.TabIndex = 13;
            // 
            // ImageCell
            // 
            this.Controls.Add(this.prodNameSelLabel);
            this.Controls.Add(this.prodNameSelBkgnd);
            this.Controls.Add(this.prodNameUnSelLabel);
            this.Controls.Add(this.prodNameUnSelBkgnd);
            this.Controls.Add(this.spinProdQtyLabel);
            this.Controls.Add(this.frameNumberLabel);
            this.Controls.Add(this.prodSelIcon);
            this.Controls.Add(this.spinValueBox);
            this.Controls.Add(this.spinDownBtn);
            this.Controls.Add(this.spinUpBtn);
            this.Controls.Add(this.actionBtnLabel);
            this.Controls.Add(this.actionBtn);
            this.Controls.Add(this.imaViewer);
            this.Controls.Add(this.backgroundImageBox);
            this.Name = "ImageCell";
            this.Size = new System.Drawing.Size(208, 336);
            this.Resize += new System.EventHandler(this.ImageCell_Resize);
            this.ResumeLayout(false);

        }

        #region Events

        /// <summary>
        /// Triggered when the product quantity changes.
        /// </summary>
        public event EventHandler QuantityChanged;

        /// <summary>
        /// Triggered when the Action button is clicked.
        /// </summary>
        public event EventHandler ActionBtnClicked;

        public event EventHandler ImageRenderFailed;

        #endregion

        /// <summary>
        /// Used to set the preview image to be displayed.
        /// Renders using a specific renderable.
        /// </summary>
        /// <param name="submitterID">the submitterID object making the rendering request</param>
        /// <param name="renderable">the source image as a renderable</param>
        /// <param name="sourceRes">the source resolution of the renderable</param>
        /// <param name="editExclusions">the edit exclusion string</param>
        /// <returns>
        /// true if rendering complete is successful or
        /// true if the request to start the rendering is successful (when rendering occurs asynchronously
        /// </returns>
        [CLSCompliant(false)]
        public bool Render(string submitterID, IRenderable renderable, ImageSize sourceRes, string editExclusions)
        {
            // Forward to the image viewer for this cell
            return this.imaViewer.Render(submitterID, renderable, sourceRes, editExclusions);
        }

        /// <summary>
        /// Used to load the cell with image data.
        /// </summary>
        public string ImageSource
        {
            set
            {
                // Null or empty clears the viewer's pre-rendered image instead of passing an empty
                // source string to the viewer.
                if ((null == value) || (0 == value.Length))
                {
                    this.imaViewer.PreRenderedImageSource = null;
                }
                else
                {
                    this.imaViewer.ImageSource = value;
                }
            }
        }

        /// <summary>
        /// Sets the pre-rendered image to be displayed.
        /// </summary>
        public Image PreRenderedImageSource
        {
            set { this.imaViewer.PreRenderedImageSource = value; }
        }

        /// <summary>
        /// Cell image display size read-only property
        /// </summary>
        [CLSCompliant(false)]
        public uint MaxImageSize
        {
            get
            {
                return originalViewerSize;
            }
        }

        /// <summary>
        /// Show/hide the product quantity spin control.
        /// </summary>
        public bool ShowQuantitySpin
        {
            get
            {
                return this.showSpin;
            }
            set
            {
                // Spin visibility changes at once only while selected; when unselected the flag is
                // just stored, and UpdateImageCellDisplay applies it on the next selection.
                this.showSpin = value;
                if (_selected)
                {
                    this.spinUpBtn.Visible = this.showSpin;
                    this.spinDownBtn.Visible = this.showSpin;
                    this.spinValueBox.Visible = this.showSpin;
                    this.spinProdQtyLabel.Visible = this.showSpin;
                }
            }
        }

        /// <summary>
        /// Show an overlay with the product name
        /// </summary>
        public bool ShowProductName
        {
            get
            {
                return this.showProductName;
            }
            set
            {
                // Applies the flag to the name pair of the current state right away; later calls
                // to UpdateProductNameDisplay set these controls again by their own rules.
                this.showProductName = value;
                if (_selected)
                {
                    this.prodNameSelBkgnd.Visible = this.showProductName;
                    this.prodNameSelLabel.Visible = this.showProductName;
                }
                else
                {
                    this.prodNameUnSelBkgnd.Visible = this.showProductName;
                    this.prodNameUnSelLabel.Visible = this.showProductName;
                }
            }
        }

        /// <summary>
        /// Set the background image. Reset the backgroundImageBox according to new Key.
        /// </summary>
        public string SelectedBgBitmapKey
        {
            get
            {
                return this._selectedBgBitmapKey;
            }
            set
            {
                // The key is always stored, but the background changes only if the cell is already
                // in the matching state; otherwise the key takes effect on the next state change.
                this._selectedBgBitmapKey = value;
                if (this.Selected)
                {
                    this.backgroundImageBox.DatabaseKey = _selectedBgBitmapKey;
                }
            }
        }

        public string UnSelectedBgBitmapKey
        {
            get
            {
                return this._unSelectedBgBitmapKey;
            }
            set
            {
                this._unSelectedBgBitmapKey = value;
                if (!this.Selected)
                {
                    this.backgroundImageBox.DatabaseKey = _unSelectedBgBitmapKey;
                }
            }
        }

        /// <summary>
        /// The key of the product selection icon at up-left corner shown when a quantity is set.
        /// </summary>
        public string ProdSelIconKey
        {
            get
            {
                return this._prodSelIconKey;
            }
            set
            {
                // Only stored; prodSelIcon picks it up the next time the quantity goes from 0 to a
                // positive value.
                this._prodSelIconKey = value;
            }
        }

        public string ProdUnSelIconKey
        {
            get
            {
                return this._prodUnSelIconKey;
            }
            set
            {
                this._prodUnSelIconKey = value;
            }
        }

        /// <summary>
        /// The "selected" state of the item. Switch the cell appearance when this state is changed.
        /// </summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // The layout is redone only on an actual change, so assigning the same value again
                // neither resizes the cell nor resets visibility.
                if (_selected != value)
                {
                    _selected = value;
                    UpdateImageCellDisplay();
                }
            }
        }

        /// <summary>
        /// Text to be displayed on the frame number label.
        /// </summary>
        public string FrameNumberLabel
        {
            get
            {
                return this.frameNumberLabel.Text;
            }
            set
            {
                this.frameNumberLabel.Text = value;
            }
        }

        /// <summary>
        /// Text to display for the product name label.
        /// </summary>
        public string ProductNameLabel
        {
            get
            {
                return this._productNameText;
            }
            set
            {
                // Redraws the unselected label, which shows this text after the quantity.
                this._productNameText = value;
                UpdateProductNameDisplay();
            }
        }

        /// <summary>
        /// The product quantity value.
        /// Setting a quantity causes a display update.
        /// </summary>
        public int ProductQuantity
        {
            get
            {
                return this._productQty;
            }
            set
            {
                // Programmatic path: it clamps the value and redraws the value label, spin
                // buttons, icon and name, but it does not raise QuantityChanged, which only spin
                // button presses do.
                this._productQty = value;

                // The clamp runs before the text is built, so with a maximum of 999 a value of
                // 1200 shows as 999 and -4 shows as 0.
                ValidateProdQtyRange();
                this.spinProdQtyLabel.Text = this._productQty.ToString();
                UpdateProdQtySpinBtns();
                UpdateProductSelectionIconDisplay();
                UpdateProductNameDisplay();
            }
        }

        /// <summary>
        /// Sets the quantity the way ProductQuantity does, then may start the glow on the value box
        /// and play the interaction sound. If a glow is already running, it restarts at frame 0 on
        /// the existing timer instead of creating a second timer.
        /// </summary>
        public void SetProductQuantity(int newQty, bool bGlow, bool bPlaySound)
        {
            ProductQuantity = newQty;
            if (bGlow && maxGlowFrame >= 0)
            {
                currGlowFrame = 0;
                // The first glow frame is shown at once; the timer advances through the remaining
                // frames.
                this.spinValueBox.DatabaseKey = "IMAGECELL_SPINCTRL_VALUEBOX_GLOW" + currGlowFrame;

                if (GlowTimer == null)
                {
                    GlowTimer = new System.Windows.Forms.Timer();
                    GlowTimer.Tick += new EventHandler(OnGlowTimer);
                    GlowTimer.Interval = glowFrameMsecs;
                    GlowTimer.Start();
                }
            }
            if (bPlaySound)
            {
                MediaSupport.Instance.PlayAudio("ImageCell.QuantityChanged", AudioCategory.INTERACTIVE_ACTION);
            }
        }

        /// <summary>
        /// The maximum product quantity allowed.
        /// Setting this does not have an effect on the display.
        /// </summary>
        public int MaxProductQuantity
        {
            get
            {
                return this._maxProdQty;
            }
            set
            {
                this._maxProdQty = value;
            }
        }

        /// <summary>
        /// Determine whether ActionButton <see cref="ImageButton"/> will be visible for the
        /// <see cref="ImageCell"/>.
        /// </summary>
        public bool ShowActionButton
        {
            get
            {
                return this._showActionBtn;
            }
            set
            {
                this._showActionBtn = value;
                UpdateActionBtnDisplay();
            }
        }

        /// <summary>
        /// Applies _selected by setting the background key, showing the spin controls only when
        /// both selected and showSpin are true, and setting the cell Size, which raises Resize. It
        /// then refreshes the spin buttons, icon, name and action button, which depend on the same
        /// fields.
        /// </summary>
        private void UpdateImageCellDisplay()
        {
            if (_selected)
            {
                backgroundImageBox.DatabaseKey = _selectedBgBitmapKey;
                spinUpBtn.Visible = showSpin;
                spinDownBtn.Visible = showSpin;
                spinValueBox.Visible = showSpin;
                spinProdQtyLabel.Visible = showSpin;
                this.Size = _selectedCellSize;
            }
            else
            {
                backgroundImageBox.DatabaseKey = _unSelectedBgBitmapKey;
                spinUpBtn.Visible = false;
                spinDownBtn.Visible = false;
                spinValueBox.Visible = false;
                spinProdQtyLabel.Visible = false;
                this.Size = _unSelectedCellSize;
            }

            UpdateProdQtySpinBtns();
            UpdateProductSelectionIconDisplay();
            UpdateProductNameDisplay();
            UpdateActionBtnDisplay();
        }

        /// <summary>
        /// Changes the icon key only when the quantity has crossed zero since the last call: 0 to 3
        /// sets _prodSelIconKey, 3 to 0 sets _prodUnSelIconKey, and 3 to 5 leaves the key alone. It
        /// then records the current quantity, so every path that changes the quantity calls it to
        /// keep _prevProdQty current.
        /// </summary>
        private void UpdateProductSelectionIconDisplay()
        {
            if ((_prevProdQty == 0 && _productQty > 0) ||
                (_prevProdQty > 0 && _productQty == 0))
            {
                if (_productQty > 0)
                {
                    this.prodSelIcon.DatabaseKey = _prodSelIconKey;
                }
                else
                {
                    this.prodSelIcon.DatabaseKey = _prodUnSelIconKey;
                }
            }
            _prevProdQty = _productQty;
        }

        /// <summary>
        /// When selected, every name control is hidden and the unselected text is cleared. When
        /// unselected, the selected text is cleared and the unselected label shows the quantity and
        /// name: quantity 2 and name Print give "2 - Print", and an empty name gives empty text. In
        /// that state showProductName decides visibility.
        /// </summary>
        private void UpdateProductNameDisplay()
        {
            if (_selected)
            {
                this.prodNameUnSelLabel.Text = "";
                this.prodNameUnSelLabel.Visible = false;
                this.prodNameUnSelBkgnd.Visible = false;

                this.prodNameSelLabel.Visible = false;
                this.prodNameSelBkgnd.Visible = false;
            }
            else
            {
                this.prodNameSelLabel.Text = "";
                this.prodNameSelLabel.Visible = false;
                this.prodNameSelBkgnd.Visible = false;

                if (_productNameText.Length > 0)
                    this.prodNameUnSelLabel.Text = _productQty.ToString() + " - " + _productNameText;
                else
                {
                    this.prodNameUnSelLabel.Text = "";
                }

                this.prodNameUnSelBkgnd.Visible = showProductName;
                this.prodNameUnSelLabel.Visible = showProductName;
            }
        }

        /// <summary>
        /// The action button and its label are shown only when the cell is selected and
        /// ShowActionButton is true.
        /// </summary>
        private void UpdateActionBtnDisplay()
        {
            if (_selected && _showActionBtn)
            {
                this.actionBtn.Visible = true;
                this.actionBtnLabel.Visible = true;
            }
            else
            {
                this.actionBtn.Visible = false;
                this.actionBtnLabel.Visible = false;
            }
        }

        /// <summary>
        /// Spin button path, run after _productQty has been changed in place. It clamps the value,
        /// refreshes the buttons and icon, rewrites the value label, then raises QuantityChanged
        /// with null event args. The unselected name label is not rebuilt here; that happens when
        /// the cell is deselected.
        /// </summary>
        private void OnProductQtyChanged()
        {
            ValidateProdQtyRange();
            UpdateProdQtySpinBtns();
            UpdateProductSelectionIconDisplay();
            this.spinProdQtyLabel.Text = this._productQty.ToString();

            if (QuantityChanged != null)
            {
                QuantityChanged(this, null);
            }
        }

        /// <summary>
        /// At zero the down button only gets a disabled-looking bitmap and stays enabled, relying
        /// on the check in spinDownBtn_Click. The up button, by contrast, is truly disabled at the
        /// maximum, for example at 999 of 999.
        /// </summary>
        private void UpdateProdQtySpinBtns()
        {
            if (_productQty <= 0)
                this.spinDownBtn.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN_DISABLED";
            else
                this.spinDownBtn.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";

            if (_productQty < _maxProdQty)
            {
                this.spinUpBtn.Enabled = true;
            }
            else
            {
                this.spinUpBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Clamps _productQty into 0.._maxProdQty in place; values already in range are left
        /// untouched.
        /// </summary>
        private void ValidateProdQtyRange()
        {
            if (_productQty < 0)
            {
                _productQty = 0;
            }
            else if (_productQty > _maxProdQty)
            {
                _productQty = _maxProdQty;
            }
        }

        /// <summary>
        /// Each tick shows the next glow frame. With 10 frames at 50 ms, suffixes 1 to 9 follow the
        /// frame 0 set by SetProductQuantity, and the tick that reaches 10 disposes the timer and
        /// restores the normal value box, about 500 ms in all.
        /// </summary>
        private void OnGlowTimer(object myObject, EventArgs myEventArgs)
        {
            currGlowFrame++;
            if (currGlowFrame > maxGlowFrame)
            {
                GlowTimer.Stop();
                GlowTimer.Tick -= new EventHandler(OnGlowTimer);
                GlowTimer.Dispose();
                // Clearing the field lets the next SetProductQuantity create a fresh timer.
                GlowTimer = null;
                currGlowFrame = 0;
                this.spinValueBox.DatabaseKey = "IMAGECELL_SPINCTRL_VALUEBOX";
            }
            else
            {
                this.spinValueBox.DatabaseKey = "IMAGECELL_SPINCTRL_VALUEBOX_GLOW" + currGlowFrame;
            }
        }

        /// <summary>
        /// Handle image cell resize: keeps the background image box the same size as the cell.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageCell_Resize(object sender, EventArgs e)
        {
            // Because Selected changes Size, this keeps the background the same size as the cell
            // in both layouts.
            backgroundImageBox.Size = this.Size;
        }

        #region EventHandlers

        /// <summary>
        /// Clicks on the background, viewer, icon, frame number and labels all become a Click on
        /// the cell itself, raised with null event args.
        /// </summary>
        private void backgroundImageBox_Click(object sender, EventArgs e)
        {
            this.OnClick(null);
        }

        /// <summary>
        /// Re-raised as ActionBtnClicked, with this cell as sender and null args.
        /// </summary>
        private void actionBtn_Click(object sender, EventArgs e)
        {
            if (ActionBtnClicked != null)
            {
                ActionBtnClicked(this, null);
            }
        }

        /// <summary>
        /// Increments by one only while below the maximum, so auto-repeat stops changing the value
        /// at the cap; each step raises QuantityChanged.
        /// </summary>
        private void spinUpBtn_Click(object sender, EventArgs e)
        {
            if (this._productQty < this._maxProdQty)
            {
                this._productQty++;
                OnProductQtyChanged();
            }
        }

        /// <summary>
        /// Decrements only while above zero, which keeps the down button, still enabled at zero,
        /// from making the quantity negative.
        /// </summary>
        private void spinDownBtn_Click(object sender, EventArgs e)
        {
            if (this._productQty > 0)
            {
                this._productQty--;
                OnProductQtyChanged();
            }
        }

        /// <summary>
        /// Turns the viewer's EventError into ImageRenderFailed, with this cell as sender, so
        /// subscribers need not deal with the viewer.
        /// </summary>
        private void OnImaViewerRenderError(object obj, EventArgs args)
        {
            if (ImageRenderFailed != null)
            {
                ImageRenderFailed(this, null);
            }
        }

        #endregion

    }
}
