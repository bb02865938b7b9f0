/*
 * A kiosk message box that shows a status-update preview under the inherited question text: name,
 * caption and description labels, plus a thumbnail picture and a vertical divider, all over a
 * border panel. Callers fill it through write-only properties. Setting the picture URL downloads
 * the image, and only a successful download reveals the thumbnail and divider, which the
 * constructor hides. StatusUpdateVisible toggles all six preview controls together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Checkout
{
    /// <summary>
    /// Summary description for UpdateOnlineStatusDialog
    /// </summary>
    public class UpdateOnlineStatusDialogXL : Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL
    {

        private System.ComponentModel.IContainer components = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel statusUpdateCaptionLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel statusUpdateNameLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel statusUpdateDescriptionLabel;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel statusUpdateBorderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer statusUpdatePictureThumbnailViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox virtBar;

        public UpdateOnlineStatusDialogXL()
        {
            InitializeComponent();

            this.messageLabel.Text = " ";
            // The picture and divider start hidden, so a dialog with no loadable picture shows
            // only the text preview.
            this.statusUpdatePictureThumbnailViewer.Visible = false;
            this.virtBar.Visible = false;
        }

        /// <summary>
        /// Show the social networking status
        /// </summary>
        public bool StatusUpdateVisible
        {
            // Passing true also shows the thumbnail and divider even when no picture was loaded.
            // Passing false leaves only the inherited message and buttons.
            set
            {
                this.statusUpdateNameLabel.Visible = value;
                this.statusUpdateCaptionLabel.Visible = value;
                this.statusUpdateDescriptionLabel.Visible = value;
                this.statusUpdatePictureThumbnailViewer.Visible = value;
                this.virtBar.Visible = value;
                this.statusUpdateBorderPanel.Visible = value;
            }
        }

        /// <summary>
        /// Status update name from SocialNetworkingStatusUpdate.Name
        /// </summary>
        public string StatusUpdateName
        {
            set
            {
                this.statusUpdateNameLabel.Text = value;
            }
        }

        /// <summary>
        /// Status update caption from SocialNetworkingStatusUpdate.Caption
        /// </summary>
        public string StatusUpdateCaption
        {
            set
            {
                this.statusUpdateCaptionLabel.Text = value;
            }
        }

        /// <summary>
        /// Status update description from SocialNetworkingStatusUpdate.Message
        /// </summary>
        public string StatusUpdateDescription
        {
            set
            {
                this.statusUpdateDescriptionLabel.Text = value;
            }
        }

        /// <summary>
        /// Status update picture from SocialNetworkingStatusUpdate.PictureUrl
        /// </summary>
        public string StatusUpdatePictureUrl
        {
            set
            {
                // BitmapFromWeb returns null on any failure, including a null or malformed URL, so
                // a failed download simply leaves the thumbnail hidden.
                Bitmap bmpPicture = BitmapFromWeb(value);
                if (bmpPicture != null)
                {
                    this.statusUpdatePictureThumbnailViewer.Visible = true;
                    this.virtBar.Visible = true;
                    this.statusUpdatePictureThumbnailViewer.PreRenderedImageSource = bmpPicture;

                    bmpPicture.Dispose();
                    bmpPicture = null;
                }
            }
        }

        /// <summary>
        /// Fetches the URL with a GET request and returns an independent Bitmap copy. It returns
        /// null if any step throws, such as a bad URL, a network error or data that is not an
        /// image.
        /// </summary>
        public static Bitmap BitmapFromWeb(string URL)
        {
            try
            {
                // Create web request
                System.Net.HttpWebRequest httpWebRequest = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(URL);

                // set parameters
                httpWebRequest.Method = "GET";
                // NoCacheNoStore makes every call go to the server and keeps the image out of the
                // local HTTP cache.
                httpWebRequest.CachePolicy =
                    new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

                // Get and open response
                System.Net.HttpWebResponse httpwebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();

                // Create a bitmap based on web content
                Bitmap bmpPicture;
                // A GDI+ bitmap built from a stream needs that stream kept open. Copying it into a
                // new Bitmap lets the source bitmap be disposed and the response closed while the
                // copy stays usable.
                using (Bitmap bmpSource = new Bitmap(httpwebResponse.GetResponseStream()))
                {
                    bmpPicture = new Bitmap(bmpSource);
                }
                httpwebResponse.Close();

                return bmpPicture;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// The thumbnail viewer is disposed before the designer container and the base box. Setting
        /// the field to null afterwards keeps a repeated Dispose call from disposing the viewer
        /// twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.statusUpdatePictureThumbnailViewer != null)
                {
                    this.statusUpdatePictureThumbnailViewer.Dispose();
                    this.statusUpdatePictureThumbnailViewer = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.statusUpdateCaptionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.statusUpdateNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.statusUpdateDescriptionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.statusUpdateBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.statusUpdatePictureThumbnailViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.virtBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();

            this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogText;
            this.messageLabel.Location = new System.Drawing.Point(109,20);
            this.messageLabel.Size = new System.Drawing.Size(1105, 71);
            this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogText;

            this.statusUpdateCaptionLabel.DatabaseKey = "";
            this.statusUpdateCaptionLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.statusUpdateCaptionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this.statusUpdateCaptionLabel.ForeColor = System.Drawing.Color.White;
            this.statusUpdateCaptionLabel.IdentifierForControl = null;
            this.statusUpdateCaptionLabel.Location = new System.Drawing.Point(400, 161);
            this.statusUpdateCaptionLabel.Name = "statusUpdateCaptionLabel";
            this.statusUpdateCaptionLabel.Size = new System.Drawing.Size(427, 23);
            this.statusUpdateCaptionLabel.StaticContentControl = true;
            this.statusUpdateCaptionLabel.TabIndex = 27;
            this.statusUpdateCaptionLabel.Text = "www.photokiosk.example";
            this.statusUpdateCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusUpdateCaptionLabel.TextAlignLocked = false;
            this.statusUpdateCaptionLabel.TextColorKey = null;
            this.statusUpdateCaptionLabel.TextDatabaseKey = "";
            this.statusUpdateCaptionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyText;
            this.statusUpdateCaptionLabel.TextMargin = 0;
            this.statusUpdateCaptionLabel.TextOpacity = 255;
            this.statusUpdateCaptionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusUpdateCaptionLabel.TextUseParentText = true;
            this.statusUpdateCaptionLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.statusUpdateNameLabel.DatabaseKey = null;
            this.statusUpdateNameLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.statusUpdateNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Hyperlink;
            this.statusUpdateNameLabel.ForeColor = System.Drawing.Color.White;
            this.statusUpdateNameLabel.IdentifierForControl = null;
            this.statusUpdateNameLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusUpdateNameLabel.Location = new System.Drawing.Point(400, 139);
            this.statusUpdateNameLabel.Name = "statusUpdateNameLabel";
            this.statusUpdateNameLabel.Size = new System.Drawing.Size(427, 22);
            this.statusUpdateNameLabel.StaticContentControl = true;
            this.statusUpdateNameLabel.TabIndex = 28;
            this.statusUpdateNameLabel.Text = "VELNETO Picture KiosK";
            this.statusUpdateNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusUpdateNameLabel.TextAlignLocked = false;
            this.statusUpdateNameLabel.TextColorKey = null;
            this.statusUpdateNameLabel.TextDatabaseKey = null;
            this.statusUpdateNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Hyperlink;
            this.statusUpdateNameLabel.TextMargin = 0;
            this.statusUpdateNameLabel.TextOpacity = 255;
            this.statusUpdateNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusUpdateNameLabel.TextUseParentText = true;
            this.statusUpdateNameLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.statusUpdateDescriptionLabel.DatabaseKey = "";
            this.statusUpdateDescriptionLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.statusUpdateDescriptionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Question;
            this.statusUpdateDescriptionLabel.ForeColor = System.Drawing.Color.White;
            this.statusUpdateDescriptionLabel.IdentifierForControl = null;
            this.statusUpdateDescriptionLabel.Location = new System.Drawing.Point(400, 184);
            this.statusUpdateDescriptionLabel.Name = "statusUpdateDescriptionLabel";
            this.statusUpdateDescriptionLabel.Size = new System.Drawing.Size(731, 64);
            this.statusUpdateDescriptionLabel.StaticContentControl = true;
            this.statusUpdateDescriptionLabel.TabIndex = 29;
            this.statusUpdateDescriptionLabel.Text = "I just made a prinT ...";
            this.statusUpdateDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusUpdateDescriptionLabel.TextAlignLocked = false;
            this.statusUpdateDescriptionLabel.TextColorKey = null;
            this.statusUpdateDescriptionLabel.TextDatabaseKey = "";
            this.statusUpdateDescriptionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Question;
            this.statusUpdateDescriptionLabel.TextMargin = 0;
            this.statusUpdateDescriptionLabel.TextOpacity = 255;
            this.statusUpdateDescriptionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.statusUpdateDescriptionLabel.TextUseParentText = true;
            this.statusUpdateDescriptionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // statusUpdateBorderPanel
            // 
            this.statusUpdateBorderPanel.DatabaseKey = "TN10InputInstructions.NoteTextBox";
            this.statusUpdateBorderPanel.Location = new System.Drawing.Point(111, 100);
            this.statusUpdateBorderPanel.Name = "statusUpdateBorderPanel";
            this.statusUpdateBorderPanel.Size = new System.Drawing.Size(1100, 194);
            this.statusUpdateBorderPanel.TabIndex = 30;
            // 
            // statusUpdatePictureThumbnailViewer
            // 
            this.statusUpdatePictureThumbnailViewer.BackColor = System.Drawing.Color.LightGray;
            this.statusUpdatePictureThumbnailViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.statusUpdatePictureThumbnailViewer.ForeColor = System.Drawing.Color.LightGray;
            this.statusUpdatePictureThumbnailViewer.Location = new System.Drawing.Point(128, 116);
            this.statusUpdatePictureThumbnailViewer.Name = "statusUpdatePictureThumbnailViewer";
            this.statusUpdatePictureThumbnailViewer.Size = new System.Drawing.Size(245, 160);
            this.statusUpdatePictureThumbnailViewer.TabIndex = 32;
            // 
            // virtBar
            // 
            this.virtBar.DatabaseKey = "Setup.VerticalLine";
            this.virtBar.IdentifierForControl = "Setup.VerticalLine";
            this.virtBar.Location = new System.Drawing.Point(385, 116);
            this.virtBar.Name = "virtBar";
            this.virtBar.Size = new System.Drawing.Size(3, 160);
            this.virtBar.StaticContentControl = false;
            this.virtBar.TabIndex = 39;
            // 
            // UpdateOnlineStatusDialogXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1330, 452);
            this.Controls.Add(this.virtBar);
            this.Controls.Add(this.statusUpdatePictureThumbnailViewer);
            this.Controls.Add(this.statusUpdateDescriptionLabel);
            this.Controls.Add(this.statusUpdateCaptionLabel);
            this.Controls.Add(this.statusUpdateNameLabel);
            this.Controls.Add(this.statusUpdateBorderPanel);
            this.Name = "UpdateOnlineStatusDialogXL";
            this.Text = "UpdateOnlineStatusDialog";
            this.Controls.SetChildIndex(this.messageLabel, 0);
            this.Controls.SetChildIndex(this.statusUpdateBorderPanel, 0);
            this.Controls.SetChildIndex(this.statusUpdateNameLabel, 0);
            this.Controls.SetChildIndex(this.statusUpdateCaptionLabel, 0);
            this.Controls.SetChildIndex(this.statusUpdateDescriptionLabel, 0);
            this.Controls.SetChildIndex(this.statusUpdatePictureThumbnailViewer, 0);
            this.Controls.SetChildIndex(this.virtBar, 0);
            this.ResumeLayout(false);

        }
    }
}
