/*
 * Shows a PDF in a dialog through a reader control, alongside labels for the file name and page
 * count. The constructor stores the path and page count and fills the labels. The reader gets the
 * file only when a caller invokes SetupPDFViewer, which queues the real setup on the form's
 * message loop. Unlike the password variant, Dispose also releases the reader control explicitly.
 * The close button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using AxAcroPDFLib;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Preview
{
    public class DocumentPreviewDialog : DialogBaseForm
    {
        private string _fullPathName;
        private System.ComponentModel.IContainer components;
        private AdobeReaderControlXL adobeReaderControl;
        private ImageButtonWithLabel closeButtonWithLabel;
        private TransparentLabel fileLabel;
        private TransparentLabel pagesLabel;
        private TransparentLabel pagesCountLabel;
        private TransparentLabel nameLabel;

        /// <summary>
        /// Starts at 1, but the constructor always replaces it with the caller's count.
        /// </summary>
        private int _numberOfPages = 1;

        #region Constructors & Destructors

        public DocumentPreviewDialog(string fullPathFileName, string fileName, int numberOfPages)
        {
            InitializeComponent();

            this.BackColor = System.Drawing.Color.White;

            fileLabel.Text = fileName;
            pagesCountLabel.Text = numberOfPages.ToString();
            _fullPathName = fullPathFileName;
            _numberOfPages = numberOfPages; 
        }       

        #endregion

        #region SetupPDFViewer

        /// 
        /// Wait until form is loaded
        /// 
        public void SetupPDFViewer()
        {
            // BeginInvoke defers SetupPDFViewer2 until the UI thread drains earlier queued
            // messages. The form's handle must already exist, or BeginInvoke throws.
            BeginInvoke(new MethodInvoker(this.SetupPDFViewer2));
        }
        private void SetupPDFViewer2()
        {
            // Only the path and page count are passed, since this reader takes no password.
            adobeReaderControl.SetupPDFViewer(_fullPathName, _numberOfPages);
        }

        #endregion

        private void closeButtonWithLabel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) 
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                // The reader control is disposed explicitly here, before base.Dispose runs.
                if (adobeReaderControl != null)
                {
                    adobeReaderControl.Dispose();
                    // Setting the field to null makes a second Dispose call skip this block.
                    adobeReaderControl = null;
                }
            }
            
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.closeButtonWithLabel = new ImageButtonWithLabel();
            this.fileLabel = new TransparentLabel();
            this.pagesLabel = new TransparentLabel();
            this.pagesCountLabel = new TransparentLabel();
            this.nameLabel = new TransparentLabel();
            this.adobeReaderControl = new AdobeReaderControlXL();
            this.SuspendLayout();
            // 
            // closeButtonWithLabel
            // 
            this.closeButtonWithLabel.ButtonSize = new System.Drawing.Size(50, 50);
            this.closeButtonWithLabel.Checked = false;
            this.closeButtonWithLabel.DatabaseKey = "Popup.Close";
            this.closeButtonWithLabel.FontCategory = TextCategory.SmallButtonLabel;
            this.closeButtonWithLabel.Hilighted = false;
            this.closeButtonWithLabel.IdentifierForControl = null;
            this.closeButtonWithLabel.Location = new System.Drawing.Point(771, -14);
            this.closeButtonWithLabel.Name = "closeButtonWithLabel";
            this.closeButtonWithLabel.SecureLogging = false;
            this.closeButtonWithLabel.Size = new System.Drawing.Size(303, 91);
            this.closeButtonWithLabel.StaticContentControl = true;
            this.closeButtonWithLabel.TabIndex = 101;
            this.closeButtonWithLabel.Text = "imageButtonWithLabel1";
            this.closeButtonWithLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.closeButtonWithLabel.TextAlignLocked = false;
            this.closeButtonWithLabel.TextColorKey = "Form.SmallButtonLabel";
            this.closeButtonWithLabel.TextDatabaseKey = "Common.Close";
            this.closeButtonWithLabel.TextFontCategory = TextCategory.SmallButtonLabel;
            this.closeButtonWithLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.closeButtonWithLabel.TextMargin = 5;
            this.closeButtonWithLabel.TextOpacity = 255;
            this.closeButtonWithLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.closeButtonWithLabel.TextUseParentText = false;
            this.closeButtonWithLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.closeButtonWithLabel.UseVisualStyleBackColor = true;
            this.closeButtonWithLabel.Click += new System.EventHandler(this.closeButtonWithLabel_Click);
            // 
            // fileLabel
            // 
            this.fileLabel.DatabaseKey = "";
            this.fileLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.fileLabel.FontCategory = TextCategory.FormLabel;
            this.fileLabel.ForeColor = System.Drawing.Color.White;
            this.fileLabel.IdentifierForControl = null;
            this.fileLabel.Location = new System.Drawing.Point(195, 16);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(601, 36);
            this.fileLabel.StaticContentControl = true;
            this.fileLabel.TabIndex = 20;
            this.fileLabel.Text = "1";
            this.fileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fileLabel.TextAlignLocked = false;
            this.fileLabel.TextColorKey = null;
            this.fileLabel.TextDatabaseKey = "";
            this.fileLabel.TextFontCategory = TextCategory.FormLabel;
            this.fileLabel.TextMargin = 0;
            this.fileLabel.TextOpacity = 255;
            this.fileLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.fileLabel.TextUseParentText = true;
            this.fileLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pagesLabel
            // 
            this.pagesLabel.DatabaseKey = "DocumentPreviewDialog.Pages";
            this.pagesLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.pagesLabel.FontCategory = TextCategory.FormLabel;
            this.pagesLabel.ForeColor = System.Drawing.Color.White;
            this.pagesLabel.IdentifierForControl = null;
            this.pagesLabel.Location = new System.Drawing.Point(12, 44);
            this.pagesLabel.Name = "pagesLabel";
            this.pagesLabel.Size = new System.Drawing.Size(174, 36);
            this.pagesLabel.StaticContentControl = true;
            this.pagesLabel.TabIndex = 102;
            this.pagesLabel.Text = "1";
            this.pagesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pagesLabel.TextAlignLocked = false;
            this.pagesLabel.TextColorKey = null;
            this.pagesLabel.TextDatabaseKey = "DocumentPreviewDialog.Pages";
            this.pagesLabel.TextFontCategory = TextCategory.FormLabel;
            this.pagesLabel.TextMargin = 0;
            this.pagesLabel.TextOpacity = 255;
            this.pagesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pagesLabel.TextUseParentText = true;
            this.pagesLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pagesCountLabel
            // 
            this.pagesCountLabel.DatabaseKey = "";
            this.pagesCountLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.pagesCountLabel.FontCategory = TextCategory.FormLabel;
            this.pagesCountLabel.ForeColor = System.Drawing.Color.White;
            this.pagesCountLabel.IdentifierForControl = null;
            this.pagesCountLabel.Location = new System.Drawing.Point(195, 45);
            this.pagesCountLabel.Name = "pagesCountLabel";
            this.pagesCountLabel.Size = new System.Drawing.Size(147, 36);
            this.pagesCountLabel.StaticContentControl = true;
            this.pagesCountLabel.TabIndex = 103;
            this.pagesCountLabel.Text = "1";
            this.pagesCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pagesCountLabel.TextAlignLocked = false;
            this.pagesCountLabel.TextColorKey = null;
            this.pagesCountLabel.TextDatabaseKey = "";
            this.pagesCountLabel.TextFontCategory = TextCategory.FormLabel;
            this.pagesCountLabel.TextMargin = 0;
            this.pagesCountLabel.TextOpacity = 255;
            this.pagesCountLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pagesCountLabel.TextUseParentText = true;
            this.pagesCountLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nameLabel
            // 
            this.nameLabel.DatabaseKey = "DocumentPreviewDialog.Name";
            this.nameLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.nameLabel.FontCategory = TextCategory.FormLabel;
            this.nameLabel.ForeColor = System.Drawing.Color.White;
            this.nameLabel.IdentifierForControl = null;
            this.nameLabel.Location = new System.Drawing.Point(12, 16);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(174, 36);
            this.nameLabel.StaticContentControl = true;
            this.nameLabel.TabIndex = 104;
            this.nameLabel.Text = "1";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nameLabel.TextAlignLocked = false;
            this.nameLabel.TextColorKey = null;
            this.nameLabel.TextDatabaseKey = "DocumentPreviewDialog.Name";
            this.nameLabel.TextFontCategory = TextCategory.FormLabel;
            this.nameLabel.TextMargin = 0;
            this.nameLabel.TextOpacity = 255;
            this.nameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nameLabel.TextUseParentText = true;
            this.nameLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // adobeReaderControl
            // 
            this.adobeReaderControl.BackColor = System.Drawing.Color.White;
            this.adobeReaderControl.IdentifierForControl = null;
            this.adobeReaderControl.LocalizedCoordsLanguage = "";
            this.adobeReaderControl.Location = new System.Drawing.Point(20, 76);
            this.adobeReaderControl.Name = "adobeReaderControl";
            this.adobeReaderControl.Size = new System.Drawing.Size(1050, 834);
            this.adobeReaderControl.StaticContentControl = true;
            this.adobeReaderControl.TabIndex = 9;
            // 
            // DocumentPreviewDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1085, 910);
            this.BackgroundDatabaseKey = "DocumentReview.PopupBackground";
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.pagesCountLabel);
            this.Controls.Add(this.pagesLabel);
            this.Controls.Add(this.adobeReaderControl);
            this.Controls.Add(this.closeButtonWithLabel);
            this.Controls.Add(this.fileLabel);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DocumentPreviewDialog";
            this.Text = "DocumentPreviewDialog";
            this.Controls.SetChildIndex(this.fileLabel, 0);
            this.Controls.SetChildIndex(this.closeButtonWithLabel, 0);
            this.Controls.SetChildIndex(this.adobeReaderControl, 0);
            this.Controls.SetChildIndex(this.pagesLabel, 0);
            this.Controls.SetChildIndex(this.pagesCountLabel, 0);
            this.Controls.SetChildIndex(this.nameLabel, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
