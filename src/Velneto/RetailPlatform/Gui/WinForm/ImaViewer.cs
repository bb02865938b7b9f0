/*
 * Shows one image inside a WinForms user control, scaled to fit a base box, and sizes and centres
 * the control on that box. Images arrive three ways. Render queues a request on RenderThread and
 * hands the returned bitmap to PreRenderedImageSource, which scales a copy of it. ImageSource
 * renders a source string synchronously through COM imaging objects in RenderImage, and
 * ImageSourceAsync runs the same rendering through a delegate's BeginInvoke and returns to the UI
 * thread to finish. Each path stores its result in InternalImage, then calls SetSizeBasedOnImage
 * and raises ImageChanged, and an image assignment locks the base box until UnlockSize is called.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using System.Runtime.InteropServices;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    /// <summary>
    /// Provides the current image and an ImageChanged notification through
    /// ITransparencyImageProvider, so controls drawn over the viewer can redraw from it.
    /// </summary>
    [CLSCompliant(false)]
    public class ImaViewer : UserControl, ITransparencyImageProvider
    {
        #region Member Variables

        private System.ComponentModel.Container components;

        //------------------- Render Image --------------------
        private string _imageSource;

        //--------------- To Draw the Image ----------------
        private Image _image;

        // ---------------- Base Size and Location ---------
        // - These values define the maximum size of the 
        // - viewer and a base location for layout purposes
        protected Size _baseSize;
        protected Point _baseLocation;
        /// <summary>
        /// Set by every image assignment so that the resizes and moves made by SetSizeBasedOnImage
        /// do not overwrite _baseSize and _baseLocation in OnSizeChanged and OnLocationChanged.
        /// Only UnlockSize clears it.
        /// </summary>
        protected bool _sizeLocked;

        //------------------------------------
        private static LoggingHelper _log = new LoggingHelper("RPImageViewer");
        /// <summary>
        /// When true, CheckForeColor and CheckBackColor look up colours through MediaSupport and
        /// fall back to ForeColor and BackColor.
        /// </summary>
        private bool _lookupForeAndBackColors = true;

        /// <summary>
        /// Set by GetRenderedImage when RenderImage throws. The setters clear it before rendering
        /// and raise EventError afterwards if it was set.
        /// </summary>
        private bool _RenderError = false;

        #region Render Events

        /// <summary>
        /// Raised only at the end of the ImageSourceAsync path, on the UI thread, after the size
        /// and ImageChanged have been updated.
        /// </summary>
        public event EventHandler EventDone;
        void RaiseEventDone() 
        {
            if (EventDone != null)
                EventDone(this, null);
        }

        /// <summary>
        /// Raised from Render when no image comes back, and from the setters or
        /// RenderFinishedCallback when _RenderError was set during rendering.
        /// </summary>
        public event EventHandler EventError;
        void RaiseEventError()
        {
            if (EventError != null)
                EventError(this, null);
        }
        #endregion Render Events

        #region ClickEvent Handling

        /// <summary>
        /// Relays the control's own Click through ImaViewer_Click.
        /// </summary>
        public event EventHandler ClickEvent;
        #endregion  //  end ClickEvent Handling =================================================

        /// <summary>
        /// One COM object shared by every RenderImage call. Its ImageSource is reassigned each
        /// time, and it is passed to the display object's InitView.
        /// </summary>
        IMXNOPOPERATIONCTRLLib.ImxNopOperation _nop = new
            IMXNOPOPERATIONCTRLLib.ImxNopOperationClass();
        #endregion  //  end Member Variables   ===========================================

        #region Constructors
        /// <summary>
        /// InitializeComponent already sets the size while the base box is unlocked, so
        /// OnSizeChanged records it. The two assignments below then capture the designer bounds as
        /// the first base box.
        /// </summary>
        public ImaViewer()
        {
            InitializeComponent();

            _baseSize = this.Size;
            _baseLocation = this.Location;
        }

        #endregion  //  end Constructors   ===========================================

        #region Render Methods

        /// <summary>
        /// Same as the five-argument overload with no roi.
        /// </summary>
        public bool Render(String submitterID, IRenderable renderable, ImageSize sourceRes,
                                                        String editExclusions)
        {
            return Render(submitterID, renderable, sourceRes, editExclusions, null);
        }

        /// <summary>
        /// Returns true only when the render queue hands back an image. On failure, or on an
        /// exception, the viewer shows the error image, EventError is raised, and the method
        /// returns false.
        /// </summary>
        public bool Render(String submitterID, IRenderable renderable, ImageSize sourceRes,
            String editExclusions, Roi roi)
        {
            Image returnedImage = null;

            try
            {
                // A null submitter ID is replaced with a fixed ID so that the request always
                // carries one.
                if (submitterID == null)
                {
                    submitterID = "ImaViewer";
                }

                // The longer side of the base box is passed to the request. For example, a 312x296
                // base gives 312. PreRenderedImageSource then scales the result to fit the box.
                int maxRenderSize = _baseSize.Width;
                if (maxRenderSize < _baseSize.Height)
                {
                    maxRenderSize = _baseSize.Height;
                }
                RenderRequest renderRequest = new RenderRequest(submitterID,
                    renderable, null, (uint)maxRenderSize, sourceRes);
                if (editExclusions != null)
                {
                    renderRequest.EditExclusions = editExclusions;
                }

                if (null != roi)
                {
                    renderRequest.ROI = roi;
                }
                // Takes the image back through the out parameter. A null image counts as failure.
                RenderThread.Queue.AddAndWait(renderRequest, out returnedImage);
                if (returnedImage != null)
                {
                    // The setter keeps only a scaled copy, which is why the returned image can be
                    // disposed in finally.
                    this.PreRenderedImageSource = returnedImage;
                    return true;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception caught in ImaViewer.Render: {0}", ex.ToString());
            }
            finally
            {
                // On success the queue's image is disposed. When no image was returned, including
                // after an exception, the error image is shown and EventError is raised, and any
                // exception from that is swallowed so that Render still returns false.
                if (returnedImage != null)
                {
                    returnedImage.Dispose();
                    returnedImage = null;
                }
                else
                {
                    try
                    {
                        PreRenderedImageSource = null;
                        RaiseEventError();
                    }
                    catch { }
                }
            }
            return false;
        }

        #endregion  // end Render Methods ==========================================================

        #region Properties

        /// <summary>
        /// Setting a non-empty value renders it synchronously on the calling thread. Null or empty
        /// is ignored and the current image stays. Rendering errors show the error image instead of
        /// throwing.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public String ImageSource
        {
            get
            {
                return _imageSource;
            }

            set
            {
                if (value == null || value.Length == 0)
                    return;

                // Locking first keeps the size and move in SetSizeBasedOnImage from becoming the
                // new base box.
                _sizeLocked = true;
                _imageSource = value;
                _RenderError = false;
                InternalImage = GetRenderedImage();
                SetSizeBasedOnImage();
                RaiseImageChanged();

                if (_RenderError)
                    RaiseEventError();
            }
        }

        /// <summary>
        /// Write-only. The viewer stores a scaled copy, so the caller keeps ownership of the image
        /// it passes. Null resets the control to the base bounds and shows the error image, scaled
        /// like any other image.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual Image PreRenderedImageSource
        {
            set
            {
                Image sourceImage = value;

                if (sourceImage == null)
                {
                    ResetToBaseBounds();
                    sourceImage = RenderErrorImage();
                }

                // set the source to null
                _sizeLocked = true;
                // After this, the ImageSource getter returns null while a pre-rendered image is
                // shown.
                _imageSource = null;

                _RenderError = false;
                // GetScaledImage returns null when a side rounds to zero, leaving no image.
                // SetSizeBasedOnImage then does nothing and OnPaint fills with the back colour.
                // For example, a 1000x1 image in a 312x296 box gets height 1*312/1000 = 0.
                InternalImage = GetScaledImage(sourceImage);
                SetSizeBasedOnImage();
                RaiseImageChanged();

                if (_RenderError)
                    RaiseEventError();
            }
        }

        /// <summary>
        /// Unlike ImageSource, an empty string is not ignored here. RenderImageChain stores the
        /// result on the UI thread, and RenderFinishedCallback then resizes the control and raises
        /// the events.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(
             System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public String ImageSourceAsync
        {
            get
            {
                return _imageSource;
            }

            set
            {
                if (value == null)
                    return;

                _sizeLocked = true;
                _imageSource = value;
                // Disposing the old image now means OnPaint draws the back colour until the new
                // image arrives.
                InternalImage = null;
                _RenderError = false;

                EventHandler asyncGetRendered = new EventHandler(RenderImageChain);
                // BeginInvoke runs RenderImageChain on a thread-pool thread. The delegate itself
                // is passed as the state, so RenderFinishedCallback can call EndInvoke on it.
                asyncGetRendered.BeginInvoke(
                   this, null, new AsyncCallback(RenderFinishedCallback), asyncGetRendered);
            }
        }
        #endregion  //  end Properties   ======================================


        #region Internal Properties

        /// <summary>
        /// Owns the displayed image. Assigning disposes the previous image, so a caller must hand
        /// over a new instance and must not reassign the current one. Assigning does not repaint by
        /// itself.
        /// </summary>
        protected Image InternalImage
        {
            get
            {
                return _image;
            }

            set
            {
                Image temp = _image;

                if (temp != null)
                {
                    temp.Dispose();
                    temp = null;
                }

                _image = value;
            }
        }
        #endregion Internal Properties

        #region Delegate Methods

        /// <summary>
        /// Runs on the pool thread, so rendering happens off the UI thread. Only the assignment is
        /// marshalled with Invoke, which blocks until the UI thread has stored the image.
        /// </summary>
        private void RenderImageChain(object sender, EventArgs args)
        {
            Image rendered = GetRenderedImage();
            this.Invoke(new MethodInvoker(delegate { InternalImage = rendered; }));
        }

        //  Separate method from GetImageAsync and the delegation so we can
        // create a  EventHandlder Delegate (custom event object) 
        // and call BeginInvoke on a thread.
        private void RenderFinishedCallback(System.IAsyncResult result)
        {
            // The callback arrives on the pool thread, so it re-posts itself to the UI thread with
            // BeginInvoke and does the rest there.
            if (this.InvokeRequired)
            {
                AsyncCallback target = new AsyncCallback(RenderFinishedCallback);
                this.BeginInvoke(target, new object[] { result });
                return;
            }
            SetSizeBasedOnImage();
            RaiseImageChanged();

            if (_RenderError)
                RaiseEventError();

            // EventDone is raised before EndInvoke is called on the delegate carried in
            // AsyncState, which completes the call started in ImageSourceAsync.
            RaiseEventDone();
            ((EventHandler)result.AsyncState).EndInvoke(result);
        }
        #endregion  // end Delegate Methods ==========================================

        #region Overrides of Control

        /// <summary>
        /// While unlocked, every size change, including the designer's, becomes the new base size.
        /// OnLocationChanged does the same for the base location.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!_sizeLocked)
                _baseSize = this.Size;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (!_sizeLocked)
                _baseLocation = this.Location;
        }

        /// <summary>
        /// Stretches the image to the control size, which SetSizeBasedOnImage keeps equal to the
        /// image size. With no image, it fills the control with the looked-up back colour.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (InternalImage != null)
            {
                e.Graphics.DrawImage(InternalImage, 0, 0, this.Size.Width, this.Size.Height);
            }
            else
            {
                Brush brush = new SolidBrush(CheckBackColor);
                e.Graphics.FillRectangle(brush, 0, 0, this.Size.Width, this.Size.Height);
                brush.Dispose();
            }
        }

        /// <summary>
        /// Both branches of OnPaint cover the whole control, so nothing is erased beforehand.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Ignore the background.
        }
        #endregion  //  end Overrides of Control   ======================================


        #region Classwide Public Methods

        /// <summary>
        /// These rotate the stored image in place through RotateFlip. A quarter turn swaps width
        /// and height, so the control is also resized and recentred.
        /// </summary>
        public void RotateRight()
        {
            RotateFlip(RotateFlipType.Rotate90FlipNone);
        }

        public void RotateLeft()
        {
            RotateFlip(RotateFlipType.Rotate270FlipNone);
        }

        public void Rotate180()
        {
            RotateFlip(RotateFlipType.Rotate180FlipNone);
        }

        /// <summary>
        /// SetSizeBasedOnImage and ResetToBaseBounds hide and show a visible control, so each of
        /// their calls also raises ImageChanged twice through this override.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Handle both cases.
            // -Image Updated while hidden
            // -ImaViewer Display From hidden to visible
            RaiseImageChanged();
        }



        #endregion  //  end Classwide Public Methods   ======================================

        #region Classwide Private Methods

        /// <summary>
        /// Does nothing when there is no image. The rotated image is not rescaled. For example, a
        /// 312x234 image in a 312x296 box becomes 234x312 and, once centred, extends 8 pixels above
        /// and below the box.
        /// </summary>
        public virtual void RotateFlip(RotateFlipType whichWay)
        {
            if (InternalImage == null)
                return;

            InternalImage.RotateFlip(whichWay);

            SetSizeBasedOnImage();
            RaiseImageChanged();
        }

        /// <summary>
        /// Sizes the control to the image and centres it on the base box. For example, a base at
        /// (100,50) of size 312x296 with a 312x234 image gives x = 100+156-156 = 100 and y =
        /// 50+148-117 = 81. A visible control is hidden during the change, so it is not painted at
        /// the in-between bounds.
        /// </summary>
        protected virtual void SetSizeBasedOnImage()
        {
            if (InternalImage == null)
                return;
            bool visible = this.Visible;
            if (this.Visible)
                this.Visible = false;
            this.Size = new Size(InternalImage.Width, InternalImage.Height);

            int x = _baseLocation.X + (_baseSize.Width / 2) - (InternalImage.Width / 2);
            int y = _baseLocation.Y + (_baseSize.Height / 2) - (InternalImage.Height / 2);
            this.Location = new Point(x, y);
            if (visible)
                this.Visible = true;
        }

        /// <summary>
        /// Marshals itself to the UI thread because GetRenderedImage can call it from the
        /// ImageSourceAsync pool thread.
        /// </summary>
        private void ResetToBaseBounds()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(ResetToBaseBounds));
                return;
            }

            bool visible = this.Visible;    // Old code, leaving in to 
                                            // -avoid code cleanup issues.

            if (visible)
                this.Visible = false;

            this.Size = _baseSize;
            this.Location = _baseLocation;

            if (visible)
                this.Visible = true;
        }

        /// <summary>
        /// Disposes the image and returns the control to the base bounds. Does nothing when there
        /// is no image.
        /// </summary>
        public virtual void ClearImage()
        {
            if (this.InternalImage != null)
            {
                this.InternalImage = null;
                ResetToBaseBounds();
            }
        }

        /// <summary>
        /// Takes the control's background from GuiUtils and draws the text MediaSupport returns for
        /// CANNOT_DISPLAY_IMAGE across it, centred, in the ImaViewer.Error colour with ForeColor as
        /// fallback.
        /// </summary>
        private Image RenderErrorImage()
        {
            Image errorImage = GuiUtils.GetBackground(this, true);
            String errorMessage = MediaSupport.Instance.GetTextString("CANNOT_DISPLAY_IMAGE");
            Graphics g = Graphics.FromImage(errorImage);
            StringFormat strFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;
            Brush brush = new SolidBrush(MediaSupport.Instance.GetColor("ImaViewer.Error", this.ForeColor));
            GraphicsUnit graphicsUnit = GraphicsUnit.Pixel;
            RectangleF rectF = errorImage.GetBounds(ref graphicsUnit);
            g.DrawString(errorMessage, this.Font, brush, rectF, strFormat);
            brush.Dispose();
            g.Dispose();
            strFormat.Dispose();
            return errorImage;
        }

        #endregion  //  end Classwide Private Methods   ======================================

        #region Render Methods

        /// <summary>
        /// Catches rendering exceptions. It sets _RenderError, logs the message, resets to the base
        /// bounds and returns the error image. It still returns null when RenderImage returns null
        /// for a zero-sized result.
        /// </summary>
        private Image GetRenderedImage()
        {
            Image renderedImage = null;
            try
            {
                renderedImage = RenderImage();
            }
            catch (Exception e)
            {
                _RenderError = true;
                string err = e.Message;
                _log.LogErr("Render Error: {0}", err);

                ResetToBaseBounds();
                renderedImage = RenderErrorImage();
            }
            return renderedImage;
        }

        /// <summary>
        /// Fits the source inside the base box while keeping its aspect ratio, with integer
        /// division rounding down. For example, a 1000x500 source has ratio 0.5 against 296/312 ≈
        /// 0.949, so its width becomes 312 and its height 500*312/1000 = 156. A relatively taller
        /// 500x1000 source instead gets height 296 and width 500*296/1000 = 148. Returns null if a
        /// side rounds to 0.
        /// </summary>
        protected virtual Image GetScaledImage(Image source)
        {
            int srcHeight = source.Height;
            int srcWidth = source.Width;

            float srcAspectRatio = (float)srcHeight / (float)srcWidth;
            float boundAspectRatio = (float)_baseSize.Height / (float)_baseSize.Width;

            int renderHeight, renderWidth;

            //- Scale the image preserving aspect ratio 
            //- (Use larger of the two ratios, h/w or w/h)
            if (srcAspectRatio > boundAspectRatio)
            {
                //- Use image height  
                renderHeight = _baseSize.Height;
                renderWidth = (srcWidth * _baseSize.Height) / srcHeight;
            }
            else
            {
                //- Use image width
                renderWidth = _baseSize.Width;
                renderHeight = (srcHeight * _baseSize.Width) / srcWidth;
            }

            if (renderWidth == 0 || renderHeight == 0)
                return null;

            Image renderedImage = new Bitmap(renderWidth, renderHeight);

            Graphics g = Graphics.FromImage(renderedImage);
            // Sources whose pixel format has the alpha flag are drawn over a checker pattern in
            // CheckForeColor and CheckBackColor, so transparent areas show as a pattern.
            if ((source.PixelFormat & System.Drawing.Imaging.PixelFormat.Alpha) != 0)
            {
                GuiUtils.FillWithCheckerPattern(g, renderWidth, renderHeight,
                    CheckForeColor, CheckBackColor, 25);
            }
            g.DrawImage(source, new Rectangle(0, 0, renderWidth, renderHeight),
                0, 0, srcWidth, srcHeight, GraphicsUnit.Pixel);
            g.Dispose();

            return renderedImage;
        }

        /// <summary>
        /// Used for the checker pattern, so changing LookupForeAndBackColors only affects images
        /// scaled afterwards.
        /// </summary>
        private Color CheckForeColor
        {
            get
            {
                Color color = this.ForeColor;

                if (this.LookupForeAndBackColors)
                {
                    color = MediaSupport.Instance.GetColor("ImaViewer.ForeColor", ForeColor);
                }
                return color;
            }
        }

        /// <summary>
        /// Used both for the checker pattern and for OnPaint's fill when there is no image.
        /// </summary>
        private Color CheckBackColor
        {
            get
            {
                Color color = this.BackColor;

                if (this.LookupForeAndBackColors)
                {
                    color = MediaSupport.Instance.GetColor("ImaViewer.BackColor", BackColor);
                }
                return color;
            }
        }

        /// <summary>
        /// Setting this invalidates the control, so the empty-state fill picks up the new colour at
        /// once.
        /// </summary>
        [System.ComponentModel.DefaultValue (true)]
        [System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.Repaint)]
        [System.ComponentModel.Description("Whether or not this ImaViewer instance will lookup its ForeColor and BackColor when drawing its background.")]
        public bool LookupForeAndBackColors
        {

            get
            {
                return _lookupForeAndBackColors;
            }

            set 
            {
                _lookupForeAndBackColors = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Renders ImageSource through the COM objects into a 24-bit RGB bitmap. It uses the same
        /// fit-in-box rule as GetScaledImage, but with the dimensions reported by _nop and
        /// truncation to int. Returns null when a side truncates to 0. Exceptions from drawing
        /// propagate to GetRenderedImage after the finally block has run.
        /// </summary>
        protected virtual Image RenderImage()
        {
            _nop.ImageSource = this.ImageSource;
            double imageHeight = _nop.GetHeight(0);
            double imageWidth = _nop.GetWidth(0);

            float srcAspectRatio = (float)(imageHeight / imageWidth);
            float boundAspectRatio = (float)_baseSize.Height / (float)_baseSize.Width;

            int renderHeight, renderWidth;

            //- Scale the image preserving aspect ratio 
            //- (Use larger of the two ratios, h/w or w/h)
            if (srcAspectRatio > boundAspectRatio)
            {
                //- Use image height  
                renderHeight = _baseSize.Height;
                renderWidth = (int)((imageWidth * _baseSize.Height) / imageHeight);
            }
            else
            {
                //- Use image width
                renderWidth = _baseSize.Width;
                renderHeight = (int)((imageHeight * _baseSize.Width) / imageWidth);
            }

            if (renderWidth == 0 || renderHeight == 0)
                return null;

            IMXDISPLAYABLEIMAGECTRLLib.ImxDisplayableImage disp = new
            IMXDISPLAYABLEIMAGECTRLLib.ImxDisplayableImageClass(); 

            disp.InitView(_nop, 0, renderWidth, renderHeight);
            disp.DisplayHeight = renderHeight;
            disp.DisplayWidth = renderWidth;
            disp.OffsetX = 0;
            disp.OffsetY = 0;

            Image renderedImage = new Bitmap(renderWidth, renderHeight,
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            Graphics graphicsHdc = Graphics.FromImage(renderedImage);
            // GetHdc locks the Graphics for GDI drawing until ReleaseHdc. The display object
            // paints straight into the bitmap through this device context.
            IntPtr hdc = graphicsHdc.GetHdc();

            try
            {
                disp.Repaint(hdc.ToInt32(), 0, 0, renderWidth, renderHeight);
            }
            catch (Exception ex)
            {
                throw ex;                                           // Just re-throw for now.
            }
            finally
            {
                graphicsHdc.ReleaseHdc(hdc);

                graphicsHdc.Dispose();
                // ReleaseComObject returns the remaining reference count, so the loop repeats
                // until it reaches 0 and the display object is freed now rather than at garbage
                // collection.
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(disp) > 0)
                { }
            }

            return renderedImage;
        }

        #endregion  //  end Render Methods   ======================================

        #region Member Handling

        /// <summary>
        /// Unhooks the Click handler added in InitializeComponent and disposes the displayed image
        /// through InternalImage.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Click -= new System.EventHandler(this.ImaViewer_Click);
                this.InternalImage = null;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 312x296 size set here arrives while the base box is unlocked, so it becomes the
        /// first base size.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = System.Drawing.Color.SteelBlue;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "ImaViewer";
            this.Size = new System.Drawing.Size(312, 296);
            this.Click += new System.EventHandler(this.ImaViewer_Click);
        }

        /// <summary>
        /// Passes the original event args on to ClickEvent.
        /// </summary>
        protected virtual void ImaViewer_Click(object sender, System.EventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(this, e);
            }
        }
        #endregion Member Handling

        #region IImageProvider members
        /// <summary>
        /// Gets the current image of the ImageViewer.
        /// </summary>
        /// <remarks>Callers should not hold on to references of the Image (their own dispose of it, etc).</remarks>
        public virtual Image Image
        {
            // Returns the stored image itself, not a copy. With no image, it returns a new bitmap
            // of the base size filled with BackColor (not the looked-up colour), and that bitmap
            // belongs to the caller.
            get
            {
                if (this.InternalImage != null)
                {
                    return this.InternalImage;
                }
                else
                {
                    //
                    // Create a blank image. This is certainly less ideal, but it's the way that
                    // WinForms ImagePictureBox works.
                    //
                    Image returnVal = new Bitmap(_baseSize.Width, _baseSize.Height);
                    Graphics g = Graphics.FromImage(returnVal);
                    Brush brush = new SolidBrush(BackColor);
                    g.FillRectangle(brush, 0, 0, returnVal.Width, returnVal.Height);

                    brush.Dispose();
                    g.Dispose();
                    return returnVal;
                }
            }
        }

        /// <summary>
        /// Raised with null args after new images, rotations and visibility changes.
        /// </summary>
        public event EventHandler ImageChanged;

        protected void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, null);
            }
        }

        #endregion

        /// <summary>
        /// Lets the next size or location change redefine the base box. The next image assignment
        /// locks it again.
        /// </summary>
        public void UnlockSize()
        {
            _sizeLocked = false;
        }

        public new String Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                //    Force the Text as well as the Name property.
                this.Text = value;

                base.Name = value;
            }
        }
    }

}
