namespace Velneto.PM.Views.Preview
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Velneto.MITETEC.Helpers;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// This custom user control uses the PdfProcessorCSharp library to rasterize a PDF file page by page
    /// and shows the current page in a panning picture box.
    /// This control also handles the "Zoom To Fit" and an explicit zoom percentage. The last zoom level is
    /// kept by this control and applied when switching to a new page.
    /// </summary>
    public class PdfPreviewControl : UserControl
    {
        /// <summary> Instance of the PDF manager to retrieve the pages </summary>
        private PdfManager2 _pdfManager = new PdfManager2();
        
        /// <summary> The PDF processor client used to query the page information, given a password. </summary>
        private PdfProcessorCSharp.PdfProcessor _pdfProcessor = new PdfProcessorCSharp.PdfProcessor();

        /// <summary> Thread-safe logger. </summary>
        private LoggingHelper _logger;

        /// <summary> Configuration path for the whole previewer </summary>
        private const string CONFIG_PATH_PREVIEWER = "DocumentPrintSettingsPrivate\\Previewer";

        /// <summary> Default DPI value, should QueryPdfInfoResult fail to be populated when it is needed. </summary>
        private const int FALLBACK_PREVIEW_DPI = 72;

        /// <summary> Maintain the current PDF path </summary>
        private string _pdfPath;

        /// <summary> The PDF path the page information was last queried for </summary>
        private string _tempPath = null;

        /// <summary> Maintain the current PDF password </summary>
        private string _password = null;

        /// <summary> Total page count for navigation </summary>
        private int _totalPageCount;

        /// <summary> Last zoom percent value, applied when a new page is shown </summary>
        private double _lastZoomPercent;

        /// <summary> Maintain the resolution to be used for rasterization of the pages at hand </summary>
        private int _resolution;

        /// <summary> Page information of the current PDF file </summary>
        private PdfProcessorCSharp.QueryPdfInfoResult _pdfInfoResult = null;

        /// <summary> Maximum zoom percentage </summary>
        private double _maxZoomPercent;

        /// <summary> Maximum zoom factor </summary>
        private double _maxZoomFactor;

        /// <summary> Aspect ratio of the control itself </summary>
        private double _aspectRatioControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Panel to contain the picture box.
        /// </summary>
        private System.Windows.Forms.Panel panelImage;

        /// <summary>
        /// pictureBox
        /// </summary>
        private PictureBoxWithPanning pictureBoxWithPanning;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPreviewControl"/> class.
        /// </summary>
        public PdfPreviewControl()
        {
            // Initializes the components
            this.InitializeComponent();

            // Create a thread-safe logger for future use
            this._logger = new LoggingHelper("PdfPreviewControl");

            // Enable proper panning
            pictureBoxWithPanning.SetScrollContainer(panelImage);
            pictureBoxWithPanning.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // Setup max. zoom percent
            this._maxZoomPercent = Cfg.GetDouble(PdfPreviewControl.CONFIG_PATH_PREVIEWER, "MAX_ZOOM", 150);
            this._maxZoomFactor = _maxZoomPercent / 100;
            this._aspectRatioControl = (double)this.Size.Width / this.Size.Height;
        }

        /// <summary>
        /// Sets the view mode. Has no effect in this control.
        /// </summary>
        /// <param name="value">The view mode.</param>
        public void SetView(string value) { }

        /// <summary>
        /// Sets the layout mode. Has no effect in this control.
        /// </summary>
        /// <param name="value">The layout mode.</param>
        public void SetLayoutMode(string value) { }

        /// <summary>
        /// Sets the page mode. Has no effect in this control.
        /// </summary>
        /// <param name="value">The page mode.</param>
        public void SetPageMode(string value) { }

        /// <summary>
        /// Sets whether scroll bars are shown. Has no effect in this control.
        /// </summary>
        /// <param name="value">The show scroll bar setting.</param>
        public void SetShowScrollbars(bool value) { }

        /// <summary>
        /// Loads the file.
        /// </summary>
        /// <param name="pdfPath">The PDF path.</param>
        /// <param name="password">The password.  (Can be null)</param>
        public void LoadFile(string pdfPath, string password)
        {
            this._pdfPath = pdfPath;
            this._password = password;
            this._totalPageCount = this._pdfManager.GetNumberOfPages2(pdfPath, password);
        }

        /// <summary>
        /// Drawing surface for the new preview image.
        /// </summary>
        /// <param name="image">The image.</param>
        public void DisposeAndReassignPreviewImage(Image image)
        {
            if (this.pictureBoxWithPanning.Image != null)
            {
                this.pictureBoxWithPanning.Image.Dispose();
            }

            this.pictureBoxWithPanning.Image = image;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this.DisposeAndReassignPreviewImage(null);
        }

        /// <summary>
        /// Sets the zoom.
        /// </summary>
        /// <param name="zoomPercent">The zoom percent.</param>
        public void SetZoom(double zoomPercent)
        {
            this._ResizeImageToZoom(this.pictureBoxWithPanning.Image, zoomPercent);
        }
            
        /// <summary>
        /// Gotoes the page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns>true if successful, false if not.</returns>
        public bool GotoPage(int page)
        {
            if (page < 1)
            {
                page = 1;
            }

            if (page > _totalPageCount)
            {
                page = _totalPageCount;
            }

            if (page < 1)
            {
                return false;
            }
                
            return this._LoadAndShowPage(page);
        }

        /// <summary>
        /// Operates on the local _pdfManager object to rasterize the particular PDF page and show it at the last zoom level.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <returns>true if successful, false if not.</returns>
        private bool _LoadAndShowPage(int page)
        {
            bool isSuccess = true;

            //-----------------------------------------------------------------
            // Calculate the DPI resolution to use based on the maximum zoom
            //-----------------------------------------------------------------
            string thePath = "";
            
            PdfProcessorCSharp.QueryOptions queryOptions = new PdfProcessorCSharp.QueryOptions();
            queryOptions.password = this._password;

            if (this._pdfInfoResult == null || this._tempPath != this._pdfPath)
            {
                _pdfInfoResult = this._pdfProcessor.QueryPdfInfo(queryOptions, this._pdfPath, null);
            }

            this._tempPath = this._pdfPath;

            this._resolution = PdfPreviewControl.FALLBACK_PREVIEW_DPI; // Fallback DPI in case of error conditions

            if (_pdfInfoResult != null && page <= _pdfInfoResult.pageDimensions.Count)
            {
                _resolution = (int)this._ComputeOptimumDpiForMaxZoom(_pdfInfoResult.pageDimensions[page - 1]);
            }

            thePath = this._pdfManager.RasterizePdfPageForPreview(this._pdfPath, this._password, page, this._resolution, false);

            if (!string.IsNullOrEmpty(thePath))
            {
                try
                {
                    Image theNewImage = Image.FromFile(thePath);
                    this._ResizeImageToZoom(theNewImage, this._lastZoomPercent);
                    this.DisposeAndReassignPreviewImage(theNewImage);
                }
                catch (Exception e)
                {
                    _logger.LogErr("PdfPreviewControl: Could not access preview image file: " + e.Message);
                    isSuccess = false;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Internal method to resize the picture box according to the zoom percentage specified.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="zoomPercent">The new zoom percentage value.</param>
        /// <remarks>
        /// This method makes use of the ZoomMathHelper.GetZoomedImageRect() static method. If the zoom percentage
        /// happens to be the same as the _maxZoomPercent value from the configuration file, then -1 is provided
        /// as the zoom percentage argument. Otherwise, the <paramref name="zoomPercent"/> argument is passed on.
        /// </remarks>
        /// <seealso cref="Velneto.KPKXL.Helpers.ZoomMathHelper.GetZoomedImageRect(System.Drawing.Size, System.Drawing.Size, double)"/>
        private void _ResizeImageToZoom(Image image, double zoomPercent)
        {
            this._lastZoomPercent = zoomPercent;

            if (image != null)
            {
                Rectangle zoomedRect = ZoomMathHelper.GetZoomedImageRect(this.panelImage.Size, image.Size, zoomPercent != this._maxZoomPercent ? zoomPercent : -1);

                // Check for negative values
                if (zoomedRect.X < 0)
                {
                    zoomedRect.X = 0;
                    this.panelImage.HorizontalScroll.Value = 0;
                }

                if (zoomedRect.Y < 0)
                {
                    zoomedRect.Y = 0;
                    this.panelImage.VerticalScroll.Value = 0;
                }

                DrawingControl.SuspendDrawing(this);
                this.pictureBoxWithPanning.Location = zoomedRect.Location;
                this.pictureBoxWithPanning.Size = zoomedRect.Size;
                DrawingControl.ResumeDrawing(this);
            }
        }

        /// <summary>
        /// Given the <paramref name="pageDimension"/> of the particular PDF page, compares the aspect ratio
        /// of the page against the aspect ratio of the control, and computes the DPI at which the limiting
        /// side of the page fills the control at the maximum zoom factor.
        /// </summary>
        /// <param name="pageDimension">The page dimension info.</param>
        /// <returns>The dots per inch (DPI) value to use for rasterization.</returns>
        private double _ComputeOptimumDpiForMaxZoom(PdfProcessorCSharp.PageDimension pageDimension)
        {
            double theDpiToUse;

            // -----------------------------------------------------------------
            // The page dimensions are given in 1/72 inch units. Whichever side of the page
            // limits the fit into the control determines the DPI used to rasterize.
            // -----------------------------------------------------------------
            double pdfPageAspectRatio = pageDimension.width_1_72_Inch / pageDimension.height_1_72_Inch;

            if (pdfPageAspectRatio < this._aspectRatioControl)
            {
                theDpiToUse = PdfPreviewControl.FALLBACK_PREVIEW_DPI * (this.Size.Height * this._maxZoomFactor) / pageDimension.height_1_72_Inch;
            }
            else
            {
                theDpiToUse = PdfPreviewControl.FALLBACK_PREVIEW_DPI * (this.Size.Width * this._maxZoomFactor) / pageDimension.width_1_72_Inch;
            }

            return theDpiToUse;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            this.pictureBoxWithPanning.Image = null; // Release external cached resource reference.
            this._pdfManager.DisposeCachedImages(); // Release our cached preview images
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelImage = new System.Windows.Forms.Panel();
            this.pictureBoxWithPanning = new Velneto.PM.Views.Preview.PictureBoxWithPanning();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWithPanning)).BeginInit();
            this.SuspendLayout();
            // 
            // panelImage
            // 
            this.panelImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelImage.AutoScroll = true;
            this.panelImage.Controls.Add(this.pictureBoxWithPanning);
            this.panelImage.Location = new System.Drawing.Point(3, 3);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(144, 147);
            this.panelImage.TabIndex = 0;
            // 
            // pictureBox
            // 
            this.pictureBoxWithPanning.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxWithPanning.Name = "pictureBox";
            this.pictureBoxWithPanning.Size = new System.Drawing.Size(99, 98);
            this.pictureBoxWithPanning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWithPanning.TabIndex = 0;
            this.pictureBoxWithPanning.TabStop = false;
            // 
            // PdfPreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelImage);
            this.Name = "PdfPreviewControl";
            this.panelImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWithPanning)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
