/*
 * A kiosk product thumbnail cell that stacks four child controls: a background image, an image
 * viewer, a resolution warning icon and a name/quantity label. It switches its background and its
 * own size between a selected and an unselected look. The constructor measures both background
 * bitmaps, so toggling Selected resizes the cell to match the bitmap, and the Resize handler then
 * stretches the background box to fill the cell. ProductQuantity clamps its value to the range 0
 * to MaxProductQuantity, refreshes the label text and raises QuantityChanged. Clicks on any of the
 * four children are raised as ImageCellClicked, and viewer errors are raised as ImageRenderFailed,
 * both with the cell as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Size = System.Drawing.Size;

namespace Velneto.PM.GUIComponents
{
    public class ImageCellTinyXL : KioskUserControlBase
    {
        ImageBox backgroundImageBox;
        ImaViewer imaViewer;
        System.ComponentModel.Container components;
        ImageBox resolutionWarnIcon;
        TransparentLabel prodNameLabel;
        /// <summary>
        /// Viewer width as laid out by the designer, captured once in the constructor and exposed
        /// through MaxImageSize.
        /// </summary>
        uint originalViewerSize;

        /// <summary>
        /// Backing delegates for the custom event accessors below; null means nobody is subscribed,
        /// which each raise site checks.
        /// </summary>
        EventHandler newOnQuantityChangedEventHandler = null;
        EventHandler newOnImageCellClickEventHandler = null;
        EventHandler newOnImageRenderFailedEventHandler = null;
        bool _selected = false;
        int _productQty = 0;

        bool _showProductName = true;
        bool _showResolutionWarn = true;
        string _productNameText = "";
        /// <summary>
        /// Upper bound used by ValidateProdQtyRange; the lower bound is fixed at 0.
        /// </summary>
        int _maxProdQty = 999;

        /// <summary>
        /// The constructor measures the bitmaps for these default keys only; setting the key
        /// properties later changes the shown background but not the stored cell sizes.
        /// </summary>
        string _selectedBgBitmapKey = "IMAGECELLTINY_SELECTED_BACKGROUND1";
        string _unSelectedBgBitmapKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
        /// <summary>
        /// Replaced in the constructor by the measured sizes of the two background bitmaps.
        /// </summary>
        Size _selectedCellSize = new Size(133,143);
        Size _unSelectedCellSize = new Size(133,143);
        string _resWarnIconKey = "TN32ImageCellXL.WarningGlyph";

        public ImageCellTinyXL()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Read before UpdateImageCellTinyDisplay changes the cell size, so it holds the
            // designer width of 115.
            originalViewerSize = (uint)imaViewer.Width;

            // get initial images' sizes
            Image selectedBitMap = MediaSupport.Instance.GetBitmap(_selectedBgBitmapKey);
            // The cell later takes on exactly this size whenever it is selected.
            _selectedCellSize = selectedBitMap.Size;

            Image unSelectedBitMap = MediaSupport.Instance.GetBitmap(_unSelectedBgBitmapKey);
            _unSelectedCellSize = unSelectedBitMap.Size;

            // The label's handler is subscribed to image changes of both layers that sit beneath
            // it.
            imaViewer.ImageChanged += prodNameLabel.UnderlyingImageChangedHandler;
            imaViewer.EventError   += new EventHandler(OnImaViewerRenderError);

            backgroundImageBox.ImageChanged += prodNameLabel.UnderlyingImageChangedHandler;

            // Applies the unselected state: unselected key, unselected bitmap size, and label text
            // "0" because the name is still empty.
            UpdateImageCellTinyDisplay();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Removing with a freshly built delegate works because delegate equality compares
            // target and method, not the instance.
            if( disposing )
            {
                if (imaViewer != null)
                {
                    imaViewer.ImageChanged -= prodNameLabel.UnderlyingImageChangedHandler;
                    imaViewer.EventError   -= new EventHandler(OnImaViewerRenderError);
                    imaViewer.Click        -= new EventHandler(backgroundImageBox_Click);
                }
                backgroundImageBox.ImageChanged -= prodNameLabel.UnderlyingImageChangedHandler;
                backgroundImageBox.Click        -= new EventHandler(backgroundImageBox_Click);
                resolutionWarnIcon.Click        -= new EventHandler(backgroundImageBox_Click);
                prodNameLabel.Click             -= new EventHandler(backgroundImageBox_Click);
                this.Resize -= new EventHandler(ImageCellTiny_Resize);
                
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The empty override skips background painting; backgroundImageBox sits at 0,0 and is
        /// resized to cover the whole cell.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // disable this thing
        }

        /// <summary>
        /// This hides the base Name rather than overriding it, so only calls made through this type
        /// run the setter; outside design mode the name is also copied into Text.
        /// </summary>
        public string Name
        {
            get
            {
                return base.Name;
            }

            set 
            {   
                if(!DesignMode){
                              this.Text = value;
                }
                base.Name = value;
           }
        }

        # region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private  void InitializeComponent()
        {
            this.backgroundImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.resolutionWarnIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.prodNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // backgroundImageBox
            // 
            this.backgroundImageBox.DatabaseKey = "IMAGECELLTINY_UNSELECTED_BACKGROUND1";
            this.backgroundImageBox.Location = new System.Drawing.Point(0, 0);
            this.backgroundImageBox.Name = "backgroundImageBox";
            this.backgroundImageBox.Size = new System.Drawing.Size(133, 143);
            this.backgroundImageBox.TabIndex = 0;
            this.backgroundImageBox.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // resolutionWarnIcon
            // 
            this.resolutionWarnIcon.DatabaseKey = "TN32ImageCellXL.WarningGlyph";
            this.resolutionWarnIcon.Location = new System.Drawing.Point(7, 104);
            this.resolutionWarnIcon.Name = "resolutionWarnIcon";
            this.resolutionWarnIcon.Size = new System.Drawing.Size(20, 18);
            this.resolutionWarnIcon.TabIndex = 1;
            this.resolutionWarnIcon.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // imaViewer
            // 
            this.imaViewer.BackColor = System.Drawing.Color.SlateGray;
            this.imaViewer.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer.ForeColor = System.Drawing.Color.White;
            this.imaViewer.Location = new System.Drawing.Point(9, 8);
            this.imaViewer.Name = "imaViewer";
            this.imaViewer.Size = new System.Drawing.Size(115, 115);
            this.imaViewer.TabIndex = 3;
            this.imaViewer.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // prodNameLabel
            // 
            this.prodNameLabel.DatabaseKey = "";
            this.prodNameLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.prodNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SuperSmall;
            this.prodNameLabel.ForeColor = System.Drawing.Color.White;
            this.prodNameLabel.IdentifierForControl = null;
            this.prodNameLabel.Location = new System.Drawing.Point(3, 119);
            this.prodNameLabel.Name = "prodNameLabel";
            this.prodNameLabel.Size = new System.Drawing.Size(127, 21);
            this.prodNameLabel.StaticContentControl = true;
            this.prodNameLabel.TabIndex = 4;
            this.prodNameLabel.Text = "labelg";
            this.prodNameLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.prodNameLabel.TextAlignLocked = false;
            this.prodNameLabel.TextColorKey = "ImageCell1.Product";
            this.prodNameLabel.TextDatabaseKey = "";
            this.prodNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SuperSmall;
            this.prodNameLabel.TextMargin = 0;
            this.prodNameLabel.TextOpacity = ((byte)(255));
            this.prodNameLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.prodNameLabel.TextUseParentText = true;
            this.prodNameLabel.Trimming = System.Drawing.StringTrimming.None;
            this.prodNameLabel.Click += new System.EventHandler(this.backgroundImageBox_Click);
            // 
            // ImageCellTiny
            // 
            this.Controls.Add(this.resolutionWarnIcon);
            this.Controls.Add(this.prodNameLabel);
            this.Controls.Add(this.imaViewer);
            this.Controls.Add(this.backgroundImageBox);
            this.Name = "ImageCellTiny";
            this.Size = new System.Drawing.Size(133, 143);
            this.Resize += new System.EventHandler(this.ImageCellTiny_Resize);
            this.ResumeLayout(false);

        }


    # endregion

        public event EventHandler QuantityChanged
        {
            add
            {
                // Combining with a null field yields just the new handler.
                newOnQuantityChangedEventHandler = (EventHandler)EventHandler.Combine(newOnQuantityChangedEventHandler, value);
            }

            remove
            {
                // Removing the last subscriber leaves the field null again.
                newOnQuantityChangedEventHandler = (EventHandler)EventHandler.Remove(newOnQuantityChangedEventHandler, value);
            }
        }

        /// <summary>
        /// This event is notified when the user clicks on the image or the ImageCellTiny
        /// </summary>
        public event EventHandler ImageCellClicked
        {
            add
            {
                newOnImageCellClickEventHandler = (EventHandler)EventHandler.Combine(newOnImageCellClickEventHandler, value);
            }

            remove
            {
                newOnImageCellClickEventHandler = (EventHandler)EventHandler.Remove(newOnImageCellClickEventHandler, value);
            }
        }

        /// <summary>
        /// This event is notified when the underlying image viewer renders an error.
        /// </summary>
        public event EventHandler ImageRenderFailed
        {
            add
            {
                newOnImageRenderFailedEventHandler = (EventHandler)EventHandler.Combine(newOnImageRenderFailedEventHandler, value);
            }

            remove
            {
                newOnImageRenderFailedEventHandler = (EventHandler)EventHandler.Remove(newOnImageRenderFailedEventHandler, value);
            }
        }

        /// <summary>
        /// Render
        /// </summary>
        /// <param name="submitterID">string for the draw queue submitter ID</param>
        /// <param name="renderable">IRenderable interface type from 'Design' ... a view component</param>
        /// <param name="sourceRes">Native image resolution to help decide which thumbnail to source from</param>
        /// <returns>bool indicating whether this image should/can be displayed with a minor resulution warning</returns>
        [CLSCompliant(false)]
        public bool Render(string submitterID, IRenderable renderable, ImageSize sourceRes, string editExclusions) 
        {
            // Passes every argument straight to the viewer and returns its result unchanged.
            return imaViewer.Render(submitterID, renderable, sourceRes, editExclusions);
        }


        public string ImageSource
        {
            set 
            {
                // A null or empty path clears the viewer's pre-rendered image instead of handing
                // the viewer an empty path.
                if (value == null || value.Length == 0)
                {
                    imaViewer.PreRenderedImageSource = null;
                }
                else
                {
                    imaViewer.ImageSource = value;
                }
            }
        }
        public Image PreRenderedImageSource
        {
            set
            {
                imaViewer.PreRenderedImageSource = value;
            }
        }

        [CLSCompliant(false)]
        public uint MaxImageSize
        {
            get
            {
                // Returns the width captured at construction, not the viewer's current width.
                return originalViewerSize;
            }
        }

        /// <summary>
        /// Setter public for controlling if product name is visible.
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
                // UpdateProductNameDisplay reapplies this flag on every refresh, so later text
                // updates keep the chosen visibility.
                prodNameLabel.Visible = _showProductName;
            }
        }

        /// <summary>
        /// Setter public for controlling if resolution warning icon is visible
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
                // Nothing else in the cell changes this icon's visibility.
                resolutionWarnIcon.Visible = _showResolutionWarn;
            }
        }
        public string SelectedBgBitmapKey
        {
            get
            {
                return _selectedBgBitmapKey;
            }
            set
            {
                _selectedBgBitmapKey = value;
                // The new key is applied to the box only while the matching state is shown;
                // otherwise it is stored and picked up by UpdateImageCellTinyDisplay on the next
                // toggle.
                if(Selected) 
                    backgroundImageBox.DatabaseKey = _selectedBgBitmapKey;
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
                if(!Selected) 
                    backgroundImageBox.DatabaseKey = _unSelectedBgBitmapKey;
            }
        }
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
        public bool Selected
        {
            set
            {
                // Assigning the current value does nothing, which avoids reloading the background
                // and resizing again.
                if (_selected != value)
                {
                    _selected = value;
                    UpdateImageCellTinyDisplay();
                }
            }
            get
            {
                return _selected;
            }
        }
        public string ProductNameLabel
        {
            set
            {
                _productNameText = value;
                UpdateProductNameDisplay();
            }
            get
            {
                return _productNameText;
            }
        }
        public int ProductQuantity
        {
            set
            {
                // The value is clamped before the label refresh, so the label never shows an
                // out-of-range number. With the default maximum of 999, setting 1200 stores 999
                // and shows "999 - Name".
                _productQty = value;
                ValidateProdQtyRange();
                UpdateProductNameDisplay();
                // Listeners are notified on every assignment, even when the clamped value equals
                // the previous one.
                OnProductQtyChanged();
            }
            get 
            {
                return _productQty;
            }
        }

        public void SetProductQuantity(int newQty, bool bPlaySound)
        {
            ProductQuantity = newQty;
            // The sound plays only after the QuantityChanged listeners have already run.
            if (bPlaySound)
            {
                // send notification to broadcast audio
                MediaSupport.Instance.PlayAudio("ImageCellTiny.QuantityChanged", AudioCategory.Navigation);  
            }
        }

        public int MaxProductQuantity
        {
            set
            {
                // Lowering the maximum does not re-clamp the stored quantity; the new bound
                // applies from the next assignment.
                _maxProdQty = value;
            }
            get
            {
                return _maxProdQty;
            }
        }

        private void UpdateImageCellTinyDisplay()
        {
            if (_selected)
            {
                backgroundImageBox.DatabaseKey = _selectedBgBitmapKey;
                // Setting the cell Size raises Resize when the size differs, and
                // ImageCellTiny_Resize then stretches the background box to match.
                Size = _selectedCellSize;
            }
            else
            {
                backgroundImageBox.DatabaseKey = _unSelectedBgBitmapKey;
                Size = _unSelectedCellSize;
            }
            UpdateProductNameDisplay();
        }

        private void UpdateProductNameDisplay()
        {
            // For example, quantity 3 with name "Tea" gives "3 - Tea", and with no name just "3".
            if (_productNameText.Length > 0)
            {
                prodNameLabel.Text = _productQty.ToString()+ " - " + _productNameText;
            }
            else
            {
                prodNameLabel.Text = _productQty.ToString();
            }
            prodNameLabel.Visible = _showProductName;
        }
        /// <summary>
        /// This function notifies the listeners that the product quantity has changed.
        /// </summary>
        private void OnProductQtyChanged()
        {
            ValidateProdQtyRange();

            if (newOnQuantityChangedEventHandler != null)
            {				
                // Sender is the cell and the event args are null, so subscribers must not
                // dereference e.
                newOnQuantityChangedEventHandler(this, null);
            }
        }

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


        private void ImageCellTiny_Resize(object sender, System.EventArgs e)
        {
            // we need to trim the image cell to the size it was rendered at
            backgroundImageBox.Size = this.Size;
            
        }

        /// <summary>
        /// All four child controls share this handler; the event reports the cell as sender, not
        /// the child that was clicked.
        /// </summary>
        private void backgroundImageBox_Click(object sender, System.EventArgs e)
        {
            if (newOnImageCellClickEventHandler != null)
            {
                newOnImageCellClickEventHandler(this, null);
            }
        }

        private void OnImaViewerRenderError(object obj, EventArgs args)
        {
            if (newOnImageRenderFailedEventHandler != null)
            {
                // The viewer's original sender and args are dropped; listeners receive only the
                // cell and null.
                newOnImageRenderFailedEventHandler(this, null);
            }
        }
    }
}
