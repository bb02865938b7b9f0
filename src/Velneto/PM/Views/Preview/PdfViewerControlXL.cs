/*
 * Shows a PDF one page at a time in an embedded preview control, with buttons for paging and
 * zooming. SetupPDFViewer has to run first: it stores the page count the caller passes, goes back
 * to page one, loads the file and applies the current zoom. After that, the click handlers move
 * only within pages 1 to that count and keep the zoom between 25 and 400 percent. The page number
 * and zoom are kept here rather than read back from the preview, so navigation depends on the
 * caller's page count being right. Failures in setup and clearing are logged, not thrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// The document review's PDF viewer without Adobe Reader (the counterpart of AdobeReaderControlXL): the pages are
	/// rasterized one at a time by the PdfPreviewControl (PdfManager2), with page up/down and zoom buttons.
	/// </summary>
	public class PdfViewerControlXL : KioskUserControlBase
	{
		protected LoggingHelper _logger;

        const float ZOOM_INCREMENT = 5f;
        const float MIN_ZOOM = 25f;
        const float MAX_ZOOM = 400f;

        /// <summary>
        /// Not reset by SetupPDFViewer, so a zoom chosen for one document carries over to the next
        /// one loaded.
        /// </summary>
        float _zoomPercent = 56.2f;
		private int _currentPageNumber = 1;
        /// <summary>
        /// Taken from the caller unchecked; with 0 or 1, page down never advances.
        /// </summary>
        private int _numberOfPages = 1;

		private System.ComponentModel.IContainer components = null;
		private PdfPreviewControl pdfPreview;
        private ImageButton pageUpBtn;
        private ImageButton pageDownBtn;
        private ImageButton zoomOutBtn;
        private ImageButton zoomInBtn;
        private TransparentLabel pgNum_Label;
        private ImageBox pgNum_ImageBox;

		public PdfViewerControlXL()
		{
			InitializeComponent();

            _logger = new LoggingHelper("PdfViewerControlXL");
		}

		public bool SetupPDFViewer(string fileName, string pdfPassword, int pages)
		{
			bool bval = true;
            this._logger.LogInfo(string.Format("SetupPDFViewer [ENTER] file: {0} number of pages: {1}", fileName, pages));

			try
			{
                _numberOfPages = pages;

                _currentPageNumber = 1;
                pgNum_Label.Text = _currentPageNumber.ToString();

				// An exception from loading skips the remaining steps and makes the method return
				// false.
				pdfPreview.LoadFile(fileName, pdfPassword);
                pdfPreview.SetZoom(_zoomPercent);
                // The result of setup is whatever GotoPage reports for the first page.
                bval = pdfPreview.GotoPage(_currentPageNumber);
                pdfPreview.Visible = true;
			}
			catch ( Exception ex )
			{
                this._logger.LogErr("SetupPDFViewer: exception: " + ex.Message);
				bval = false;
			}

            this._logger.LogInfo("SetupPDFViewer [LEAVING]");
			return bval;
		}

		public void ClearPDFViewer()
		{
            try
            {
                pdfPreview.Clear();
            }
            catch (Exception ex)
            {
                this._logger.LogErr("ClearPDFViewer: exception: " + ex.Message);
            }
		}

		[Category("Kiosk")]
		[Description("Color used for background of this control")]
		public Color Background
		{
			get { return this.BackColor; }
			set 
			{ 
				this.BackColor = value;
                // Only the preview and the four buttons follow the colour; the page-number label
                // and image box keep their own.
                pdfPreview.BackColor = value;
                pageDownBtn.BackColor = value;
                pageUpBtn.BackColor = value;
                zoomInBtn.BackColor = value;
                zoomOutBtn.BackColor = value;
			}
		}

        private void pageUpBtn_Click(object sender, EventArgs e)
        {
            if (_currentPageNumber > 1)
            {
                _currentPageNumber--;
                pdfPreview.GotoPage(_currentPageNumber);
                pgNum_Label.Text = _currentPageNumber.ToString();
            }
        }

        private void pageDownBtn_Click(object sender, EventArgs e)
        {
            if (_currentPageNumber < _numberOfPages)
            {
                _currentPageNumber++;
                pdfPreview.GotoPage(_currentPageNumber);
                pgNum_Label.Text = _currentPageNumber.ToString();
            }
        }

        private void zoomOutBtn_Click(object sender, EventArgs e)
        {
            // Starting from 56.2, six presses give 26.2; the seventh gives 21.2, which is raised
            // to 25.
            _zoomPercent -= ZOOM_INCREMENT;
            if (_zoomPercent < MIN_ZOOM)
                _zoomPercent = MIN_ZOOM;
            pdfPreview.SetZoom(_zoomPercent);
        }

        private void zoomInBtn_Click(object sender, EventArgs e)
        {
            // Clamped the same way: 396.2 plus 5 gives 401.2, which is cut to 400.
            _zoomPercent += ZOOM_INCREMENT;
            if (_zoomPercent > MAX_ZOOM)
                _zoomPercent = MAX_ZOOM;
            pdfPreview.SetZoom(_zoomPercent);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null) 
				{
					components.Dispose();
				}

                // The loaded document is cleared before the control is disposed, and the field is
                // nulled so a repeated Dispose skips this block.
                if (pdfPreview != null)
                {
                    pdfPreview.Clear();
                    pdfPreview.Dispose();
                    this.pdfPreview = null;
                }
			}

            base.Dispose(disposing);
		}

		#region Designer generated code
		private void InitializeComponent()
		{
            this.pageUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pageDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomOutBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomInBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pdfPreview = new PdfPreviewControl();
            this.pgNum_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.pgNum_ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // pageUpBtn
            // 
            this.pageUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.pageUpBtn.BorderVisible = false;
            this.pageUpBtn.DatabaseKey = "ScrollCentered.Up";
            this.pageUpBtn.Location = new System.Drawing.Point(984, -8);
            this.pageUpBtn.Name = "pageUpBtn";
            this.pageUpBtn.Size = new System.Drawing.Size(64, 53);
            this.pageUpBtn.StaticContentControl = true;
            this.pageUpBtn.TabIndex = 10;
            this.pageUpBtn.Click += new System.EventHandler(this.pageUpBtn_Click);
            // 
            // pageDownBtn
            // 
            this.pageDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.pageDownBtn.BorderVisible = false;
            this.pageDownBtn.DatabaseKey = "ScrollCentered.Down";
            this.pageDownBtn.Location = new System.Drawing.Point(984, 702);
            this.pageDownBtn.Name = "pageDownBtn";
            this.pageDownBtn.Size = new System.Drawing.Size(64, 53);
            this.pageDownBtn.StaticContentControl = true;
            this.pageDownBtn.TabIndex = 11;
            this.pageDownBtn.Click += new System.EventHandler(this.pageDownBtn_Click);
            // 
            // zoomOutBtn
            // 
            this.zoomOutBtn.BackColor = System.Drawing.Color.Transparent;
            this.zoomOutBtn.BorderVisible = false;
            this.zoomOutBtn.DatabaseKey = "FormEditRedEye.ZoomOut";
            this.zoomOutBtn.Location = new System.Drawing.Point(300, 740);
            this.zoomOutBtn.Name = "zoomOutBtn";
            this.zoomOutBtn.Size = new System.Drawing.Size(79, 79);
            this.zoomOutBtn.StaticContentControl = true;
            this.zoomOutBtn.TabIndex = 12;
            this.zoomOutBtn.Click += new System.EventHandler(this.zoomOutBtn_Click);
            // 
            // zoomInBtn
            // 
            this.zoomInBtn.BackColor = System.Drawing.Color.Transparent;
            this.zoomInBtn.BorderVisible = false;
            this.zoomInBtn.DatabaseKey = "FormEditRedEye.ZoomIn";
            this.zoomInBtn.Location = new System.Drawing.Point(586, 740);
            this.zoomInBtn.Name = "zoomInBtn";
            this.zoomInBtn.Size = new System.Drawing.Size(79, 79);
            this.zoomInBtn.StaticContentControl = true;
            this.zoomInBtn.TabIndex = 13;
            this.zoomInBtn.Click += new System.EventHandler(this.zoomInBtn_Click);
            // 
            // pdfPreview
            // 
            this.pdfPreview.Location = new System.Drawing.Point(0, 5);
            this.pdfPreview.Name = "pdfPreview";
            this.pdfPreview.Size = new System.Drawing.Size(965, 733);
            this.pdfPreview.TabIndex = 9;
            // 
            // pgNum_Label
            // 
            this.pgNum_Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.pgNum_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardFamily_Bold;
            this.pgNum_Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.pgNum_Label.Location = new System.Drawing.Point(902, 754);
            this.pgNum_Label.Name = "pgNum_Label";
            this.pgNum_Label.Size = new System.Drawing.Size(61, 57);
            this.pgNum_Label.StaticContentControl = true;
            this.pgNum_Label.TabIndex = 34;
            this.pgNum_Label.Text = "1";
            this.pgNum_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pgNum_Label.TextColorKey = "Common.White";
            this.pgNum_Label.TextUseParentText = true;
            // 
            // pgNum_ImageBox
            // 
            this.pgNum_ImageBox.DatabaseKey = "AdobeReaderControl.PageNumber";
            this.pgNum_ImageBox.IdentifierForControl = "AdobeReaderControl.PageNumber";
            this.pgNum_ImageBox.Location = new System.Drawing.Point(893, 742);
            this.pgNum_ImageBox.Name = "pgNum_ImageBox";
            this.pgNum_ImageBox.Size = new System.Drawing.Size(80, 80);
            this.pgNum_ImageBox.TabIndex = 79;
            // 
            // PdfViewerControlXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pgNum_Label);
            this.Controls.Add(this.pgNum_ImageBox);
            this.Controls.Add(this.zoomInBtn);
            this.Controls.Add(this.zoomOutBtn);
            this.Controls.Add(this.pageDownBtn);
            this.Controls.Add(this.pageUpBtn);
            this.Controls.Add(this.pdfPreview);
            this.Name = "PdfViewerControlXL";
            this.Size = new System.Drawing.Size(1050, 834);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
