/*
 * Hosts an AcroPDF ActiveX viewer in a kiosk user control and drives it from four image buttons
 * and a page-number label. SetupPDFViewer must run first: it loads the file, hides the viewer's
 * toolbar and panes, goes to page one and stores the page count that bounds the on-screen counter.
 * The page buttons move the viewer and keep their own count in _currentPageNumber, while the zoom
 * buttons step _zoomPercent within fixed limits. ClearPDFViewer and Dispose release the document
 * and the ActiveX control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;

using AxAcroPDFLib;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	public class AdobeReaderControlXL : KioskUserControlBase
	{
		protected LoggingHelper _logger;

        /// <summary>
        /// Each zoom press changes the zoom by 5 percent, clamped to 25..400; starting at 56.2,
        /// seven zoom-out presses would reach 21.2 and are held at 25.
        /// </summary>
        const float ZOOM_INCREMENT = 5f;
        const float MIN_ZOOM = 25f;
        const float MAX_ZOOM = 400f;

        float _zoomPercent = 56.2f;
		/// <summary>
		/// Page number shown in pgNum_Label, kept here rather than read back from the viewer and
		/// held within 1.._numberOfPages.
		/// </summary>
		private int _currentPageNumber = 1;
        private int _numberOfPages = 1;
		
		private System.ComponentModel.IContainer components = null;
		private AxAcroPDF adobePDFreader;
        private ImageButton pageUpBtn;
        private ImageButton pageDownBtn;
        private ImageButton zoomOutBtn;
        private ImageButton zoomInBtn;
        private TransparentLabel pgNum_Label;
        private ImageBox pgNum_ImageBox;

		public AdobeReaderControlXL()
		{
			InitializeComponent();

            _logger = new LoggingHelper("AdobeReaderControlXL");
		}

		public bool SetupPDFViewer(string fileName, int pages)
		{
			bool bval = true;
            this._logger.LogInfo(string.Format("SetupPDFViewer [ENTER] file: {0} number of pages: {1}", fileName, pages));

			try
			{
				// Check if the fake exception should be induced.
				if (fileName.Contains("!induce!fake!exception!"))
				{
					throw new Exception("Fake exception was induced via file " + fileName);
				}

                _numberOfPages = pages;

                _currentPageNumber = 1;
                pgNum_Label.Text = _currentPageNumber.ToString();

				adobePDFreader.LoadFile(fileName);

                string realname = fileName;
				// Open parameters are appended only when the name has no fragment yet, so a
				// caller-supplied '#...' part is kept as is.
				if(!realname.Contains("#"))
					realname = realname + "#toolbar=0&navpanes=0&scrollbar=0";
                
                adobePDFreader.src = realname;
                adobePDFreader.setView("Fit");

                adobePDFreader.setLayoutMode("SinglePage");
                adobePDFreader.setPageMode("none");
                adobePDFreader.setShowScrollbars(true);
                adobePDFreader.setShowToolbar(false);
                adobePDFreader.gotoFirstPage();
                adobePDFreader.Visible = true;
			}
			catch ( Exception ex )
			{
                this._logger.LogErr("SetupPDFViewer: exception: " + ex.Message);
				bval = false;
			}

            this._logger.LogInfo("SetupPDFViewer [LEAVING]");
			return bval;
		}

		/// <summary>
		/// Drops the shown document by loading a placeholder name and clearing src; any failure is
		/// logged and swallowed, so callers get no result.
		/// </summary>
		public void ClearPDFViewer()
		{
            try
            {
                adobePDFreader.LoadFile("foo.pdf");
                adobePDFreader.src = null;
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
			// Also pushes the color to the four buttons; the page label and its image box keep
			// their own colors.
			set 
			{ 
				this.BackColor = value;
                pageDownBtn.BackColor = value;
                pageUpBtn.BackColor = value;
                zoomInBtn.BackColor = value;
                zoomOutBtn.BackColor = value;
			}
		}

        private void pageUpBtn_Click(object sender, EventArgs e)
        {
            adobePDFreader.gotoPreviousPage();
            // The viewer is asked to move even on page one; only the displayed number is held at
            // 1.
            if (_currentPageNumber > 1)
            {
                _currentPageNumber--;
                pgNum_Label.Text = _currentPageNumber.ToString();
            }
        }

        private void pageDownBtn_Click(object sender, EventArgs e)
        {
            adobePDFreader.gotoNextPage();
            // The displayed number stops at the page count passed to SetupPDFViewer, whatever the
            // viewer's own position.
            if (_currentPageNumber < _numberOfPages)
            {
                _currentPageNumber++;
                pgNum_Label.Text = _currentPageNumber.ToString();
            }
        }

        private void zoomOutBtn_Click(object sender, EventArgs e)
        {
            _zoomPercent -= ZOOM_INCREMENT;
            if (_zoomPercent < MIN_ZOOM)
                _zoomPercent = MIN_ZOOM;
            adobePDFreader.setZoom(_zoomPercent);
        }

        private void zoomInBtn_Click(object sender, EventArgs e)
        {
            _zoomPercent += ZOOM_INCREMENT;
            if (_zoomPercent > MAX_ZOOM)
                _zoomPercent = MAX_ZOOM;
            adobePDFreader.setZoom(_zoomPercent);
        }

		protected override void Dispose( bool disposing )
		{
            // Dispose of this control's contents
			if( disposing )
			{
                if (components != null) 
				{
					components.Dispose();
				}

                // The ActiveX viewer is disposed explicitly and the field is set to null, so a
                // later Dispose call skips it.
                if (adobePDFreader != null)
                {
                    adobePDFreader.Dispose();
                    this.adobePDFreader = null;
                }
			}
			
			// Propagate up the chain to dispose of anything up the tree
            base.Dispose(disposing);
		}

		#region Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdobeReaderControlXL));
            this.pageUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pageDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomOutBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomInBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.adobePDFreader = new AxAcroPDFLib.AxAcroPDF();
            this.pgNum_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.pgNum_ImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.adobePDFreader)).BeginInit();
            this.SuspendLayout();

            this.pageUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.pageUpBtn.BorderColor = System.Drawing.Color.Red;
            this.pageUpBtn.BorderVisible = false;
            this.pageUpBtn.BorderWidth = 1;
            this.pageUpBtn.DatabaseKey = "ScrollCentered.Up";
            this.pageUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.pageUpBtn.Hilighted = false;
            this.pageUpBtn.IdentifierForControl = null;
            this.pageUpBtn.Location = new System.Drawing.Point(984, -8);
            this.pageUpBtn.Name = "pageUpBtn";
            this.pageUpBtn.SecureLogging = false;
            this.pageUpBtn.Size = new System.Drawing.Size(64, 53);
            this.pageUpBtn.StaticContentControl = true;
            this.pageUpBtn.TabIndex = 10;
            this.pageUpBtn.Text = "pageUpBtn";
            this.pageUpBtn.TextAlignLocked = false;
            this.pageUpBtn.TextColorKey = null;
            this.pageUpBtn.TextDatabaseKey = null;
            this.pageUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.pageUpBtn.TextMargin = 0;
            this.pageUpBtn.TextOpacity = ((byte)(255));
            this.pageUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pageUpBtn.TextUseParentText = false;
            this.pageUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.pageUpBtn.UseVisualStyleBackColor = true;
            this.pageUpBtn.Click += new System.EventHandler(this.pageUpBtn_Click);
            // 
            // pageDownBtn
            // 
            this.pageDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.pageDownBtn.BorderColor = System.Drawing.Color.Red;
            this.pageDownBtn.BorderVisible = false;
            this.pageDownBtn.BorderWidth = 1;
            this.pageDownBtn.DatabaseKey = "ScrollCentered.Down";
            this.pageDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.pageDownBtn.Hilighted = false;
            this.pageDownBtn.IdentifierForControl = null;
            this.pageDownBtn.Location = new System.Drawing.Point(984, 702);
            this.pageDownBtn.Name = "pageDownBtn";
            this.pageDownBtn.SecureLogging = false;
            this.pageDownBtn.Size = new System.Drawing.Size(64, 53);
            this.pageDownBtn.StaticContentControl = true;
            this.pageDownBtn.TabIndex = 11;
            this.pageDownBtn.Text = "pageDownBtn";
            this.pageDownBtn.TextAlignLocked = false;
            this.pageDownBtn.TextColorKey = null;
            this.pageDownBtn.TextDatabaseKey = null;
            this.pageDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.pageDownBtn.TextMargin = 0;
            this.pageDownBtn.TextOpacity = ((byte)(255));
            this.pageDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pageDownBtn.TextUseParentText = false;
            this.pageDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.pageDownBtn.UseVisualStyleBackColor = false;
            this.pageDownBtn.Click += new System.EventHandler(this.pageDownBtn_Click);
            // 
            // zoomOutBtn
            // 
            this.zoomOutBtn.BackColor = System.Drawing.Color.Transparent;
            this.zoomOutBtn.BorderColor = System.Drawing.Color.Red;
            this.zoomOutBtn.BorderVisible = false;
            this.zoomOutBtn.BorderWidth = 1;
            this.zoomOutBtn.DatabaseKey = "FormEditRedEye.ZoomOut";
            this.zoomOutBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.zoomOutBtn.Hilighted = false;
            this.zoomOutBtn.IdentifierForControl = null;
            this.zoomOutBtn.Location = new System.Drawing.Point(300, 740);
            this.zoomOutBtn.Name = "zoomOutBtn";
            this.zoomOutBtn.SecureLogging = false;
            this.zoomOutBtn.Size = new System.Drawing.Size(79, 79);
            this.zoomOutBtn.StaticContentControl = true;
            this.zoomOutBtn.TabIndex = 12;
            this.zoomOutBtn.Text = "zoomOutBtn";
            this.zoomOutBtn.TextAlignLocked = false;
            this.zoomOutBtn.TextColorKey = null;
            this.zoomOutBtn.TextDatabaseKey = null;
            this.zoomOutBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.zoomOutBtn.TextMargin = 0;
            this.zoomOutBtn.TextOpacity = ((byte)(255));
            this.zoomOutBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOutBtn.TextUseParentText = false;
            this.zoomOutBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOutBtn.UseVisualStyleBackColor = false;
            this.zoomOutBtn.Click += new System.EventHandler(this.zoomOutBtn_Click);
            // 
            // zoomInBtn
            // 
            this.zoomInBtn.BackColor = System.Drawing.Color.Transparent;
            this.zoomInBtn.BorderColor = System.Drawing.Color.Red;
            this.zoomInBtn.BorderVisible = false;
            this.zoomInBtn.BorderWidth = 1;
            this.zoomInBtn.DatabaseKey = "FormEditRedEye.ZoomIn";
            this.zoomInBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.zoomInBtn.Hilighted = false;
            this.zoomInBtn.IdentifierForControl = null;
            this.zoomInBtn.Location = new System.Drawing.Point(586, 740);
            this.zoomInBtn.Name = "zoomInBtn";
            this.zoomInBtn.SecureLogging = false;
            this.zoomInBtn.Size = new System.Drawing.Size(79, 79);
            this.zoomInBtn.StaticContentControl = true;
            this.zoomInBtn.TabIndex = 13;
            this.zoomInBtn.Text = "imageButton1";
            this.zoomInBtn.TextAlignLocked = false;
            this.zoomInBtn.TextColorKey = null;
            this.zoomInBtn.TextDatabaseKey = null;
            this.zoomInBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.System;
            this.zoomInBtn.TextMargin = 0;
            this.zoomInBtn.TextOpacity = ((byte)(255));
            this.zoomInBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomInBtn.TextUseParentText = false;
            this.zoomInBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomInBtn.UseVisualStyleBackColor = false;
            this.zoomInBtn.Click += new System.EventHandler(this.zoomInBtn_Click);


			// 
			// adobePDFreader
			// 
			this.adobePDFreader.Enabled = true;
			this.adobePDFreader.Location = new System.Drawing.Point(0, 5);
			this.adobePDFreader.Name = "adobePDFreader";
			this.adobePDFreader.OcxState = ((System.Windows.Forms.AxHost.State) (resources.GetObject("adobePDFreader.OcxState")));
			this.adobePDFreader.Size = new System.Drawing.Size(965, 733);
			this.adobePDFreader.TabIndex = 9;

            // 
            // pgNum_Label
            // 
            this.pgNum_Label.DatabaseKey = "";
            this.pgNum_Label.Font = new System.Drawing.Font("Verdana", 22.5F);
            this.pgNum_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardFamily_Bold;
            this.pgNum_Label.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.pgNum_Label.IdentifierForControl = null;
            this.pgNum_Label.Location = new System.Drawing.Point(902, 754);
            this.pgNum_Label.Name = "pgNum_Label";
            this.pgNum_Label.Size = new System.Drawing.Size(61, 57);
            this.pgNum_Label.StaticContentControl = true;
            this.pgNum_Label.TabIndex = 34;
            this.pgNum_Label.Text = "1";
            this.pgNum_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pgNum_Label.TextAlignLocked = false;
            this.pgNum_Label.TextColorKey = "Common.White";
            this.pgNum_Label.TextDatabaseKey = "";
            this.pgNum_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StandardFamily_Bold;
            this.pgNum_Label.TextMargin = 0;
            this.pgNum_Label.TextOpacity = ((byte)(255));
            this.pgNum_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pgNum_Label.TextUseParentText = true;
            this.pgNum_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pgNum_ImageBox
            // 
            this.pgNum_ImageBox.DatabaseKey = "AdobeReaderControl.PageNumber";
            this.pgNum_ImageBox.IdentifierForControl = "AdobeReaderControl.PageNumber";
            this.pgNum_ImageBox.ImageFilePath = null;
            this.pgNum_ImageBox.Location = new System.Drawing.Point(893, 742);
            this.pgNum_ImageBox.Name = "pgNum_ImageBox";
            this.pgNum_ImageBox.Size = new System.Drawing.Size(80, 80);
            this.pgNum_ImageBox.StaticContentControl = false;
            this.pgNum_ImageBox.TabIndex = 79;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pgNum_Label);
            this.Controls.Add(this.pgNum_ImageBox);
            this.Controls.Add(this.zoomInBtn);
            this.Controls.Add(this.zoomOutBtn);
            this.Controls.Add(this.pageDownBtn);
            this.Controls.Add(this.pageUpBtn);
            this.Controls.Add(this.adobePDFreader);
            this.Name = "AdobeReaderControlXL";
            this.Size = new System.Drawing.Size(1050, 834);
            ((System.ComponentModel.ISupportInitialize)(this.adobePDFreader)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
