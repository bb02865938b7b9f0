/*
 * Provides one thumbnail cell for a kiosk image grid: a background panel, a file-name label, an
 * image viewer, a hidden error icon and a quantity label. The cell's look depends on two flags,
 * Selected and Accepted. StateChanged maps each of the four flag combinations to one of four
 * background database keys and assigns it to the background panel. Clicks on the background, the
 * label or the viewer all go to RaiseImageCellTouched, which raises ImageCellTouched only while
 * Selectable is true. OnSizeChanged stretches the background and places the two labels whenever
 * the cell is resized.
 */
using Velneto.DPS.Preview2;

namespace Velneto.DPS.SimplePassports
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Gui.WinForm;

    public class SimpleLabImageCell : KioskUserControlBase,
            IAutomatedTestingSupport, ITopLevelKioskWindow
    {
        BorderPanel _imageBoxBackground;
        TransparentLabel _labelIdentifier;
        Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer _imaViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgErrorIcon;
        /// <summary>
        /// The four background keys start as null, and StateChanged passes whichever one matches
        /// the current flags straight to the panel, so a combination whose key was never set gets a
        /// null DatabaseKey.
        /// </summary>
        string _selectAndAcceptBackgroundDBKey = null;
        string _selectAndRejectBackgroundDBKey = null;
        string _deselectAndAcceptBackgroundDBKey = null;
        string _deselectAndRejectBackgroundDBKey = null;
        bool _accepted = false;
        bool _selected = false;
        bool _pictureVisible = true;
        int _cellIndex = 0;
        /// <summary>
        /// Only read by RaiseImageCellTouched; a false value suppresses touch events but leaves
        /// clicks and visuals unchanged.
        /// </summary>
        bool _selectable = true;
        private TransparentLabel lblProductQuantity;
        private System.ComponentModel.Container components = null;

        public SimpleLabImageCell()
        {
            InitializeComponent();
            // These overwrite the designer values set in InitializeComponent (crop box shown and
            // movable, red line of width 3), so a new cell starts with the crop box hidden and a
            // thin white line.
            _imaViewer.ShowCropBox = false;
            _imaViewer.AllowCropBoxMovement = false;
            _imaViewer.CropLineColor = Color.White;
            _imaViewer.CropLineWidth = 1;
            // Connect the child events to indicate when our font rects need updating
            _imaViewer.ImageChanged += _labelIdentifier.UnderlyingImageChangedHandler;
            _imageBoxBackground.ImageChanged += _labelIdentifier.UnderlyingImageChangedHandler;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control child in this.Controls)
                {
                    if (child != null) child.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _imageBoxBackground = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            _labelIdentifier = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            _imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.imgErrorIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblProductQuantity = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // _imageBoxBackground
            // 
            this._imageBoxBackground.DatabaseKey = "SimpleLabImageCell.imageCellMed";
            this._imageBoxBackground.Location = new System.Drawing.Point(0, 0);
            this._imageBoxBackground.Name = "_imageBoxBackground";
            this._imageBoxBackground.Size = new System.Drawing.Size(179, 220);
            this._imageBoxBackground.TabIndex = 0;
            this._imageBoxBackground.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // _labelIdentifier
            // 
            this._labelIdentifier.DatabaseKey = null;
            this._labelIdentifier.Font = new System.Drawing.Font("Arial", 8F);
            this._labelIdentifier.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GENERAL;
            this._labelIdentifier.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this._labelIdentifier.IdentifierForControl = null;
            this._labelIdentifier.Location = new System.Drawing.Point(7, 6);
            this._labelIdentifier.Name = "_labelIdentifier";
            this._labelIdentifier.Size = new System.Drawing.Size(170, 15);
            this._labelIdentifier.StaticContentControl = true;
            this._labelIdentifier.TabIndex = 9;
            this._labelIdentifier.Text = "transparentLabel1isjusttoolongtodisplayornot????!";
            this._labelIdentifier.TextAlignLocked = true;
            this._labelIdentifier.TextColorKey = "Text.SimpleHeaders";
            this._labelIdentifier.TextDatabaseKey = null;
            this._labelIdentifier.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GENERAL;
            this._labelIdentifier.TextMargin = 0;
            this._labelIdentifier.TextOpacity = ((byte)(255));
            this._labelIdentifier.TextTrimming = System.Drawing.StringTrimming.EllipsisPath;
            this._labelIdentifier.TextUseParentText = true;
            this._labelIdentifier.Trimming = System.Drawing.StringTrimming.EllipsisPath;
            this._labelIdentifier.UseMnemonic = false;
            this._labelIdentifier.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // _imaViewer
            // 
            this._imaViewer.AllowCropBoxMovement = true;
            this._imaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this._imaViewer.CropHeight = 1;
            this._imaViewer.CropLineColor = System.Drawing.Color.Red;
            this._imaViewer.CropLineWidth = 3;
            this._imaViewer.CropMaxHeight = 1;
            this._imaViewer.CropMaxWidth = 1;
            this._imaViewer.CropMinHeight = 0;
            this._imaViewer.CropMinWidth = 0;
            this._imaViewer.CropWidth = 1;
            this._imaViewer.CropX = 0;
            this._imaViewer.CropY = 0;
            this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._imaViewer.ForeColor = System.Drawing.Color.White;
            this._imaViewer.Location = new System.Drawing.Point(22, 42);
            this._imaViewer.MaintainAspectRatio = true;
            this._imaViewer.Name = "_imaViewer";
            this._imaViewer.ProcessMouseClicks = true;
            this._imaViewer.ShadeAlpha = 150;
            this._imaViewer.ShadeColor = System.Drawing.Color.Gray;
            this._imaViewer.ShowCropBox = true;
            this._imaViewer.Size = new System.Drawing.Size(135, 135);
            this._imaViewer.TabIndex = 11;
            this._imaViewer.Click += new System.EventHandler(this.imaViewer_Click);
            // 
            // imgErrorIcon
            // 
            this.imgErrorIcon.DatabaseKey = "FormManageAlarms.FatalAlarmTabIcon";
            this.imgErrorIcon.IdentifierForControl = "FormManageAlarms.FatalAlarmTabIcon";
            this.imgErrorIcon.Location = new System.Drawing.Point(9, 20);
            this.imgErrorIcon.Name = "imgErrorIcon";
            this.imgErrorIcon.Size = new System.Drawing.Size(25, 25);
            this.imgErrorIcon.StaticContentControl = false;
            this.imgErrorIcon.TabIndex = 24;
            this.imgErrorIcon.Visible = false;
            // 
            // lblProductQuantity
            // 
            this.lblProductQuantity.DatabaseKey = null;
            this.lblProductQuantity.Font = new System.Drawing.Font("Arial", 8F);
            this.lblProductQuantity.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GENERAL;
            this.lblProductQuantity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblProductQuantity.IdentifierForControl = null;
            this.lblProductQuantity.Location = new System.Drawing.Point(160, 205);
            this.lblProductQuantity.Margin = new System.Windows.Forms.Padding(0);
            this.lblProductQuantity.Name = "lblProductQuantity";
            this.lblProductQuantity.Size = new System.Drawing.Size(15, 15);
            this.lblProductQuantity.StaticContentControl = true;
            this.lblProductQuantity.TabIndex = 25;
            this.lblProductQuantity.Text = "xx";
            this.lblProductQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblProductQuantity.TextAlignLocked = true;
            this.lblProductQuantity.TextColorKey = "Text.SimpleHeaders";
            this.lblProductQuantity.TextDatabaseKey = null;
            this.lblProductQuantity.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GENERAL;
            this.lblProductQuantity.TextMargin = 0;
            this.lblProductQuantity.TextOpacity = ((byte)(255));
            this.lblProductQuantity.TextTrimming = System.Drawing.StringTrimming.None;
            this.lblProductQuantity.TextUseParentText = true;
            this.lblProductQuantity.Trimming = System.Drawing.StringTrimming.None;
            this.lblProductQuantity.UseMnemonic = false;
            this.Controls.Add(this.lblProductQuantity);
            this.Controls.Add(this.imgErrorIcon);
            this.Controls.Add(this._imaViewer);
            this.Controls.Add(this._labelIdentifier);
            this.Controls.Add(this._imageBoxBackground);
            this.Name = "SimpleLabImageCell";
            this.Size = new System.Drawing.Size(179, 220);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public methods and properties

        public TransparentLabel controlFileNameLabel
        {
            get { return _labelIdentifier; }
        }

        /// <summary>
        /// Hidden by default, since InitializeComponent sets the icon's Visible to false.
        /// </summary>
        public bool ShowErrorIcon
        {
            get
            {
                return imgErrorIcon.Visible;
            }
            set
            {
                imgErrorIcon.Visible = value;
            }
        }

        //Need a method that sets the region of interest for the image viewer of a thumbnail
        public void SetImaViewerRegion(System.Drawing.Point location, System.Drawing.Size size)
        {
            _imaViewer.Location = location;
            _imaViewer.Size = size;
        }
        //Method that resets the ima viewer - clears it out
        // So errant image isn't there while we are updating
        public void ResetImaViewerImage()
        {
            _imaViewer.ClearImage();
        }

        //Member that sets the ROI for the cropped image if it's cropped
        //A rect with zero width or height is ignored
        public DoubleRect SetCropROI
        {
            set
            {
                // Only CropY uses the setter without the NoRedraw suffix, and it is assigned last,
                // after height, width and x are already in place.
                if (value.height != 0 && value.width != 0)
                {
                    _imaViewer.CropHeightNoRedraw = value.height;
                    _imaViewer.CropWidthNoRedraw = value.width;
                    _imaViewer.CropXNoRedraw = value.x;
                    _imaViewer.CropY = value.y;
                }
            }
        }


        public void SetPrintFullImageOn(string productid)
        {
            _imaViewer.EnablePrintFullImage(productid);
        }
        public void SetPrintFullImageOff()
        {
            _imaViewer.DisablePrintFullImage();
        }

        /// <summary>
        /// Gets or sets the databasekey for the background image when the image is selected and accepted
        /// </summary>
        public string SelectedAndAcceptedBackgroundDatabaseKey
        {
            get { return _selectAndAcceptBackgroundDBKey; }
            set
            {
                _selectAndAcceptBackgroundDBKey = value;

                // Every key setter re-runs StateChanged, so the panel always shows the key for the
                // current flags; it redraws only when the key just set is the active one. Example:
                // with Selected true and Accepted false, setting this key calls
                // StateChanged(false), which assigns the select-and-reject key and skips the label
                // refresh.
                if (_selected && _accepted) StateChanged();
                else StateChanged(false);
            }
        }

        /// <summary>
        /// Gets or sets the databasekey for the background image when the image is selected and not accepted
        /// </summary>
        public string SelectedAndRejectedBackgroundDatabaseKey
        {
            get { return _selectAndRejectBackgroundDBKey; }
            set
            {
                _selectAndRejectBackgroundDBKey = value;

                if (_selected && !_accepted) StateChanged();
                else StateChanged(false);
            }
        }

        /// <summary>
        /// Gets or sets the databasekey for the background image when the image is not selected and not accepted
        /// </summary>
        public string DeselectedAndRejectedBackgroundDatabaseKey
        {
            get { return _deselectAndRejectBackgroundDBKey; }
            set
            {
                _deselectAndRejectBackgroundDBKey = value;

                if (!_selected && !_accepted) StateChanged();
                else StateChanged(false);
            }
        }

        /// <summary>
        /// Gets or sets the databasekey for the background image when the image is not selected and accepted
        /// </summary>
        public string DeselectedAndAcceptedBackgroundDatabaseKey
        {
            get { return _deselectAndAcceptBackgroundDBKey; }
            set
            {
                _deselectAndAcceptBackgroundDBKey = value;

                if (!_selected && _accepted) StateChanged();
                else StateChanged(false);
            }
        }
        /// <summary>
        /// The accepted state for this image
        /// </summary>
        public bool Accepted
        {
            get { return _accepted; }
            set
            {
                // Assigning the current value does nothing, so repeated sets cause no redraw.
                if (value != _accepted)
                {
                    _accepted = value;
                    StateChanged();
                }
            }
        }

        /// <summary>
        /// Get or set the cell's position in the cell collection.  This index is useful when the click event is raised
        /// </summary>
        public int CellIndex
        {
            // Only stored here; the touch event passes the cell itself as sender, so a handler can
            // read this index from it.
            get { return _cellIndex; }
            set { _cellIndex = value; }
        }

        /// <summary>
        /// Let the client call us if they want to display a picture.
        /// </summary>
        public bool PictureVisible
        {
            get { return _pictureVisible; }
            set
            {
                // Hides only the viewer; the background and labels stay visible.
                _pictureVisible = value;
                _imaViewer.Visible = _pictureVisible;
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Same rule as Accepted: a redraw happens only on an actual change.
                if (value != _selected)
                {
                    _selected = value;
                    StateChanged();
                }
            }
        }


        /// <summary>
        /// Set or unset the handles for dynamic cropping
        /// </summary>
        public bool IsCropVisible
        {
            get
            {
                return _imaViewer.ShowCropBox;
            }

            set
            {
                _imaViewer.ShowCropBox = value;
            }
        }

        public Image Picture
        {
            set
            {
                // Write-only; the image is handed to the viewer as an already rendered source.
                _imaViewer.PreRenderedImageSource = value;
            }
        }

        public bool Selectable
        {
            get { return _selectable; }
            set { _selectable = value; }
        }

        public string TextIdentifier
        {
            set
            {
                try
                {
                    // Strips any directory part, so "C:\\photos\\a.jpg" shows as "a.jpg".
                    _labelIdentifier.Text = System.IO.Path.GetFileName(value);
                }
                catch (Exception)  // If we cannot get a filename, we'll just output the passed string.
                {
                    _labelIdentifier.Text = value;
                }
            }
        }

        public string ProductQuantity
        {
            set
            {
                this.lblProductQuantity.Text = value;
            }
        }

        #endregion

        #region Private methods and functions

        /// <summary>
        /// Raised with null event arguments, so handlers must use the sender to identify the cell.
        /// </summary>
        public event EventHandler ImageCellTouched;

        // Required because we cant derive from Kioskcontrol base, nor use a VSCCP wizard template,
        // which is what kiosk control requires.
        public string Name
        {
            // Hides the base Name; setting it also sets Text, which IdentifierForControl returns,
            // so both identifiers stay equal unless one is set separately.
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
                this.Text = value;
            }
        }

        private Bitmap GetBitmapImage(IMediaSupport support, string dbKey)
        {
            // A null key returns null without calling the media support object.
            if (dbKey == null)
            {
                return null;
            }
            else
                return support.GetBitmap(dbKey);
        }

        private void RaiseImageCellTouched()
        {
            // Checked before the null test, so an unselectable cell never raises the event,
            // whether or not handlers are attached.
            if (!Selectable) return;

            if (ImageCellTouched != null) ImageCellTouched(this, null);
        }

        protected virtual void StateChanged()
        {
            StateChanged(true);
        }

        /// <summary>
        /// The four branches cover every combination of the two flags. With redraw true, both
        /// labels refresh their backgrounds and Update repaints invalidated areas at once; with
        /// false, only the panel key changes.
        /// </summary>
        protected virtual void StateChanged(bool redraw)
        {
            if (_selected && _accepted)
            {
                _imageBoxBackground.DatabaseKey = _selectAndAcceptBackgroundDBKey;
            }
            else if (_selected && !_accepted)
            {
                _imageBoxBackground.DatabaseKey = _selectAndRejectBackgroundDBKey;
            }
            else if (!_selected && _accepted)
            {
                _imageBoxBackground.DatabaseKey = _deselectAndAcceptBackgroundDBKey;
            }
            else if (!_selected && !_accepted)
            {
                _imageBoxBackground.DatabaseKey = _deselectAndRejectBackgroundDBKey;
            }
            else
            {
                throw new Exception(
                    string.Format("StateChanged --> The cell background could not be set, the cell has an unknown state.   Selected: {0}.   Accepted: {1}   ",
                                    _selected, _accepted));
            }
            if (redraw)
            {
                _labelIdentifier.RefreshBackground();
                lblProductQuantity.RefreshBackground();
                Update();
            }
        }


        /// <summary>
        /// Wired to the background, the label and the viewer, so a click on any of them counts as
        /// touching the cell.
        /// </summary>
        private void imaViewer_Click(object sender, EventArgs e)
        {
            RaiseImageCellTouched();
        }

        /// <summary>
        /// Keeps the panel the same size as the cell and places the quantity label 5 pixels from
        /// the right edge, flush with the bottom. Example: at the default 179x220 with a 15x15
        /// label, it goes to (159, 205) and the name label becomes 151 wide.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            _imageBoxBackground.Size = Size;
            // Because the control width is set smaller and has to display a label and a count.
            // Set a larger distance to make label and count not traspose.
            _labelIdentifier.Width = Size.Width - 28;

            this.lblProductQuantity.Location = new Point(Size.Width - this.lblProductQuantity.Width - 5, Size.Height - this.lblProductQuantity.Height);
        }
        #endregion
        #region Velneto.RetailPlatform.Gui.WinForm.ITopLevelKioskWindow
        /// <summary>
        /// Required by ITopLevelKioskWindow, a Kiosk Form doesn't have a UserControl Name
        /// </summary>
        public string IdentifierForControl
        {
            // Shares Text with the Name setter, so setting either changes what the other reads
            // back.
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }

        public bool StaticContentControl
        {
            // Always reports false; the setter discards any value.
            get
            {
                return false;
            }
            set
            {
                ;
            }
        }
        #endregion
    }

}
