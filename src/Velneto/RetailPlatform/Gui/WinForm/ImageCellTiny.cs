/*
 * Shows one product as a cell: an ImaViewer with the product image sits on a background ImageBox,
 * with a resolution-warning icon and a label showing quantity and product name. Selecting the cell
 * swaps the background key and the cell size, and both sizes are measured from MediaSupport
 * bitmaps in the constructor. Clicks on any child are relayed as ImageCellClicked, and viewer
 * render errors as ImageRenderFailed. Image setters pass straight through to the ImaViewer, and
 * its ImageChanged event, like the background's, tells the label to redraw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// Summary description for ImageCellTiny.
    /// </summary>
    public class ImageCellTiny : KioskUserControlBase, ITopLevelKioskWindow
    {
        #region Member Variables

        private ImageBox backgroundImageBox;
        private ImaViewer imaViewer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private ImageBox resolutionWarnIcon;
        private TransparentLabel prodNameLabel;
        /// <summary>
        /// The viewer width as laid out by InitializeComponent, reported by MaxImageSize. Later
        /// resizing of the viewer to fit an image does not change it.
        /// </summary>
        private UInt32 originalViewerSize;

        private bool _selected = false;
        /// <summary>
        /// Kept within 0.._maxProdQty by ValidateProdQtyRange whenever ProductQuantity is set.
        /// </summary>
        private int _productQty = 0;
        private bool _showProductName = true;
        private bool _showResolutionWarn = true;
        private string _productNameText = "";
        private int _maxProdQty = 999;
        /// <summary>
        /// The constructor reads the bitmaps behind these two keys to get the selected and
        /// unselected cell sizes.
        /// </summary>
        private string _selectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND";
        private string _unSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND";

        /// <summary>
        /// These defaults are replaced in the constructor by the sizes of the background bitmaps.
        /// </summary>
        private System.Drawing.Size _selectedCellSize = new System.Drawing.Size(94, 112);
        private System.Drawing.Size _unSelectedCellSize = new System.Drawing.Size(94, 112);
        private string _resWarnIconKey = "IMAGECELLTINY_RESWARN_ICON";

        #endregion  //  end Member Variables   ===========================================

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because the steps below use the child controls. The
        /// cell sizes must also be read before UpdateImageCellTinyDisplay applies one of them.
        /// </summary>
        public ImageCellTiny() 
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();


            originalViewerSize = (UInt32)this.imaViewer.Width;

            // Uses the keys as they are now, so later changes to SelectedBgBitmapKey or
            // UnSelectedBgBitmapKey change the background but not the cell size.
            System.Drawing.Image image = MediaSupport.Instance.GetBitmap(_selectedBgBitmapKey);
            _selectedCellSize = image.Size;
            image = MediaSupport.Instance.GetBitmap(_unSelectedBgBitmapKey);
            _unSelectedCellSize = image.Size;

            // Both the viewer and the background tell the label when their image changes, so the
            // label redraws over the new picture.
            this.imaViewer.ImageChanged += this.prodNameLabel.UnderlyingImageChangedHandler;
            this.imaViewer.EventError += OnImaViewerRenderError;

            this.backgroundImageBox.ImageChanged +=
                   this.prodNameLabel.UnderlyingImageChangedHandler;

            UpdateImageCellTinyDisplay();
        }

        #endregion  //  end Constructor   ===========================================

        #region Member Handling

        /// <summary>
        /// Removes every handler added here and in InitializeComponent before disposing components.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (imaViewer != null)
                {
                    this.imaViewer.ImageChanged -=
                           this.prodNameLabel.UnderlyingImageChangedHandler;
                    imaViewer.EventError -= OnImaViewerRenderError;
                    this.imaViewer.Click -=new System.EventHandler(this.backgroundImageBox_Click);
                }
                this.backgroundImageBox.ImageChanged -=
                       this.prodNameLabel.UnderlyingImageChangedHandler;
                this.backgroundImageBox.Click -= new System.EventHandler(this.backgroundImageBox_Click);
                this.resolutionWarnIcon.Click -= new System.EventHandler(this.backgroundImageBox_Click);
                this.prodNameLabel.Click -= new System.EventHandler(this.backgroundImageBox_Click);
                this.Resize -= new System.EventHandler(this.ImageCellTiny_Resize);

                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Nothing is erased here; the background ImageBox is resized to cover the whole cell.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            // Ignore the background.
        }


        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                if (!DesignMode)
                {
                    //    Stay in synch with the Forms designer screen.
                    this.Text = value;
                }

                base.Name = value;
            }
        }
        #endregion  //  end Member Handling   ===========================================

        #region Form Designer code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundImageBox = new ImageBox();
            this.resolutionWarnIcon = new ImageBox();
            this.imaViewer = new ImaViewer();
            this.prodNameLabel = new TransparentLabel();
            this.SuspendLayout();
            // 
            // backgroundImageBox
            // 
            this.backgroundImageBox.DatabaseKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            this.backgroundImageBox.Location = new System.Drawing.Point(0, 0);
            this.backgroundImageBox.Name = "backgroundImageBox";
            this.backgroundImageBox.Size = new System.Drawing.Size(96, 111);
            this.backgroundImageBox.TabIndex = 0;
            this.backgroundImageBox.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // resolutionWarnIcon
            // 
            this.resolutionWarnIcon.DatabaseKey = "IMAGECELLTINY_RESWARN_ICON";
            this.resolutionWarnIcon.Location = new System.Drawing.Point(74, 8);
            this.resolutionWarnIcon.Name = "resolutionWarnIcon";
            this.resolutionWarnIcon.Size = new System.Drawing.Size(14, 13);
            this.resolutionWarnIcon.TabIndex = 1;
            this.resolutionWarnIcon.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // imaViewer
            // 
            this.imaViewer.BackColor = System.Drawing.Color.SlateGray;
            this.imaViewer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer.ForeColor = System.Drawing.Color.White;
            this.imaViewer.Location = new System.Drawing.Point(8, 8);
            this.imaViewer.Name = "imaViewer";
            this.imaViewer.Text = "imaViewer";
            this.imaViewer.Size = new System.Drawing.Size(80, 80);
            this.imaViewer.TabIndex = 3;
            this.imaViewer.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // prodNameLabel
            // 
            this.prodNameLabel.DatabaseKey = "";
            this.prodNameLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.prodNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Product;
            this.prodNameLabel.ForeColor = System.Drawing.Color.White;
            this.prodNameLabel.Location = new System.Drawing.Point(2, 90);
            this.prodNameLabel.Name = "prodNameLabel";
            this.prodNameLabel.Size = new System.Drawing.Size(90, 16);
            this.prodNameLabel.TabIndex = 4;
            this.prodNameLabel.Text = "label";
            this.prodNameLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.prodNameLabel.TextAlignLocked = false;
            this.prodNameLabel.TextColorKey = "ImageCell1.Product";
            this.prodNameLabel.TextDatabaseKey = "";
            this.prodNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Product;
            this.prodNameLabel.TextMargin = 0;
            this.prodNameLabel.TextOpacity = 255;
            this.prodNameLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.prodNameLabel.TextUseParentText = true;
            this.prodNameLabel.Trimming = System.Drawing.StringTrimming.None;
            this.prodNameLabel.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // ImageCellTiny
            // 
            this.Controls.Add(this.prodNameLabel);
            this.Controls.Add(this.resolutionWarnIcon);
            this.Controls.Add(this.imaViewer);
            this.Controls.Add(this.backgroundImageBox);
            this.Name = "ImageCellTiny";
            this.Size = new System.Drawing.Size(96, 111);
            this.Resize += new System.EventHandler(this.ImageCellTiny_Resize);
            this.ResumeLayout(false);

        }
        #endregion


        #region Events
        public event System.EventHandler QuantityChanged;
        /// <summary>
        /// Raised for clicks on any child, with this cell as the sender and null args.
        /// </summary>
        public event System.EventHandler ImageCellClicked;
        /// <summary>
        /// Relays the viewer's EventError with this cell as the sender.
        /// </summary>
        public event System.EventHandler ImageRenderFailed;

        #endregion  //  end Events    ========================================

        #region Public Methods

        /// <summary>
        /// Forwards to the viewer, which fits the result into its own base box, and returns the
        /// viewer's success flag.
        /// </summary>
        [CLSCompliant(false)]
        public bool Render(String submitterID, Velneto.RetailPlatform.Input.IRenderable renderable,
            Velneto.RetailPlatform.Imaging.Common.ImageSize sourceRes,
            String editExclusions)
        {
            return imaViewer.Render(submitterID, renderable, sourceRes, editExclusions);
        }

        /// <summary>
        /// Write-only. Null or empty shows the viewer's error image through PreRenderedImageSource
        /// instead of being ignored, which is what the viewer's own ImageSource does.
        /// </summary>
        public string ImageSource
        {
            set
            {
                if (value == null || value.Length == 0)
                {
                    this.imaViewer.PreRenderedImageSource = null;
                    return;
                }
                this.imaViewer.ImageSource = value;
            }
        }
        /// <summary>
        /// The viewer stores a scaled copy, so the caller keeps ownership of the image.
        /// </summary>
        public System.Drawing.Image PreRenderedImageSource
        {
            set
            {
                this.imaViewer.PreRenderedImageSource = value;
            }
        }

        /// <summary>
        /// Returns the viewer width captured in the constructor, before any image could resize the
        /// viewer.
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
        /// UpdateProductNameDisplay reapplies this visibility every time the label text changes.
        /// </summary>
        public bool ShowProductName
        {
            get
            {
                return _showProductName;
            }

            set
            {
                _showProductName = value;
                prodNameLabel.Visible = _showProductName;
            }
        }

        /// <summary>
        /// Only this setter changes the icon's visibility.
        /// </summary>
        public bool ShowResolutionWarning
        {
            get
            {
                return _showResolutionWarn;
            }

            set
            {
                _showResolutionWarn = value;
                resolutionWarnIcon.Visible = _showResolutionWarn;
            }
        }

        /// <summary>
        /// Applied to the background at once only while the cell is selected. Otherwise it takes
        /// effect at the next selection change.
        /// </summary>
        public string SelectedBgBitmapKey
        {
            get
            {
                return _selectedBgBitmapKey;
            }

            set
            {
                _selectedBgBitmapKey = value;
                if (Selected)
                {
                    backgroundImageBox.DatabaseKey = _selectedBgBitmapKey;
                }
            }
        }

        public string UnSelectedBgBitmapKey
        {
            get
            {
                return _unSelectedBgBitmapKey;
            }

            set
            {
                _unSelectedBgBitmapKey = value;
                if (!Selected)
                {
                    backgroundImageBox.DatabaseKey = _unSelectedBgBitmapKey;
                }
            }
        }

        /// <summary>
        /// Applied to the icon immediately.
        /// </summary>
        public string ResWarnIconKey
        {
            get
            {
                return _resWarnIconKey;
            }

            set
            {
                _resWarnIconKey = value;
                resolutionWarnIcon.DatabaseKey = _resWarnIconKey;
            }
        }

        /// <summary>
        /// Only a real change updates the display, so setting the same value again does nothing.
        /// </summary>
        public bool Selected
        {
            get
            {
                return _selected;
            }

            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    UpdateImageCellTinyDisplay();
                }
            }
        }

        /// <summary>
        /// Shown after the quantity on the label.
        /// </summary>
        public string ProductNameLabel
        {
            get
            {
                return _productNameText;
            }

            set
            {
                _productNameText = value;
                UpdateProductNameDisplay();
            }
        }

        /// <summary>
        /// Clamps the value, then refreshes the label. With the default maximum, 1200 becomes 999
        /// and -3 becomes 0. QuantityChanged is not raised.
        /// </summary>
        public int ProductQuantity
        {
            get
            {
                return _productQty;
            }

            set
            {
                _productQty = value;
                ValidateProdQtyRange();
                UpdateProductNameDisplay();
            }
        }

        /// <summary>
        /// The sound plays whenever requested, even if clamping or an unchanged value leaves the
        /// quantity as it was.
        /// </summary>
        public void SetProductQuantity( int newQty, bool bPlaySound )
        {
            this.ProductQuantity = newQty;

            if( bPlaySound )
            {
                Velneto.RetailPlatform.Media.MediaSupport.Instance.PlayAudio(
                    "ImageCellTiny.QuantityChanged",
                    Velneto.RetailPlatform.Media.AudioCategory.TouchFeedback );
            }
        }

        /// <summary>
        /// Lowering the maximum does not clamp the current quantity until ProductQuantity is next
        /// set.
        /// </summary>
        public int MaxProductQuantity
        {
            get
            {
                return _maxProdQty;
            }

            set
            {
                _maxProdQty = value;
            }
        }

        #endregion  //  end Public Methods  =======================================

        #region Private Methods

        /// <summary>
        /// Changing the cell size fires ImageCellTiny_Resize, which stretches the background to
        /// match.
        /// </summary>
        private void UpdateImageCellTinyDisplay()
        {
            if (_selected)
            {
                backgroundImageBox.DatabaseKey = _selectedBgBitmapKey;
                this.Size = _selectedCellSize;
            }
            else
            {
                backgroundImageBox.DatabaseKey = _unSelectedBgBitmapKey;
                this.Size = _unSelectedCellSize;
            }

            UpdateProductNameDisplay();
        }

        /// <summary>
        /// For example, quantity 3 with the name "Mug" shows "3 - Mug", and an empty name shows
        /// just "3".
        /// </summary>
        private void UpdateProductNameDisplay()
        {
            if (_productNameText.Length > 0)
            {
                this.prodNameLabel.Text = _productQty.ToString() + " - " + _productNameText;
            }
            else
            {
                this.prodNameLabel.Text = _productQty.ToString();
            }
            this.prodNameLabel.Visible = _showProductName;
        }

        private void OnProductQtyChanged()      // Internal only
        {
            ValidateProdQtyRange();

            if (QuantityChanged != null)
            {
                QuantityChanged(this, null);
            }
        }

        /// <summary>
        /// The lower bound is checked first and returns early, so a negative quantity always
        /// becomes 0.
        /// </summary>
        private void ValidateProdQtyRange()     // Internal only
        {
            if (_productQty < 0)
            {
                _productQty = 0;
                return;
            }

            if (_productQty > this._maxProdQty)
            {
                _productQty = this._maxProdQty;
            }
        }

        #endregion  //  end Private Methods  =======================================

        #region Resize Handling
        /// <summary>
        /// Keeps the background covering the whole cell after a size change.
        /// </summary>
        private void ImageCellTiny_Resize(object sender, System.EventArgs e)
        {
            this.backgroundImageBox.Size = this.Size;
        }

        #endregion  //  end Resize Handling ================================================

        #region Click Handling

        /// <summary>
        /// Shared by the background, the viewer, the icon and the label, so a click anywhere in the
        /// cell raises one event.
        /// </summary>
        private void backgroundImageBox_Click(object sender, EventArgs e)
        {
            if (ImageCellClicked != null)
            {
                //  Relay the event for my parent object (a ProductGrid).
                ImageCellClicked(this, null);
            }
        }

        #endregion  //  end Click Handling =========================================================

        #region Private Methods, Event Handling
        /// <summary>
        /// Subscribed to the viewer's EventError in the constructor and removed in Dispose.
        /// </summary>
        private void OnImaViewerRenderError(object obj, EventArgs args)
        {
            if (ImageRenderFailed != null)
                ImageRenderFailed(this, null);
        }
        #endregion Private Methods, Event Handling

    }
}
