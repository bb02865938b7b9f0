using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Checkout
{
	public class UpdateOnlineStatusDialog : KioskMessageBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private global::Velneto.RetailPlatform.Gui.WinForm.TransparentLabel statusUpdateCaptionLabel;
		private global::Velneto.RetailPlatform.Gui.WinForm.TransparentLabel statusUpdateNameLabel;
		private global::Velneto.RetailPlatform.Gui.WinForm.TransparentLabel statusUpdateDescriptionLabel;
		private global::Velneto.RetailPlatform.Gui.WinForm.BorderPanel statusUpdateBorderPanel;
		private global::Velneto.RetailPlatform.Gui.WinForm.BorderPanel statusUpdatePictureBorderPanel;
		private global::Velneto.RetailPlatform.Gui.WinForm.ImaViewer statusUpdatePictureThumbnailViewer;

		public UpdateOnlineStatusDialog()
		{
			InitializeComponent();
			statusUpdatePictureThumbnailViewer.Visible = false;
			statusUpdatePictureBorderPanel.Visible = false;
		}

		public bool StatusUpdateVisible
		{
			set
			{
				statusUpdateNameLabel.Visible = value;
				statusUpdateCaptionLabel.Visible = value;
				statusUpdateDescriptionLabel.Visible = value;
				statusUpdatePictureThumbnailViewer.Visible = value;
				statusUpdatePictureBorderPanel.Visible = value;
				statusUpdateBorderPanel.Visible = value;
			}
		}

		public string StatusUpdateName
		{
			set { statusUpdateNameLabel.Text = value; }
		}

		public string StatusUpdateCaption
		{
			set
			{
				statusUpdateCaptionLabel.Text = value;
			}
		}

		public string StatusUpdateDescription
		{
			set
			{
				statusUpdateDescriptionLabel.Text = value;
			}
		}

		public string StatusUpdatePictureUrl
		{
			set
			{
				System.Drawing.Bitmap picture = BitmapFromWeb(value);
				if(picture != null)
				{
					statusUpdatePictureThumbnailViewer.Visible = true;
					statusUpdatePictureBorderPanel.Visible = true;
					statusUpdatePictureThumbnailViewer.PreRenderedImageSource = picture;
					picture.Dispose();
					picture = null;
				}
			}
		}

		public static System.Drawing.Bitmap BitmapFromWeb(string URL)
		{
			try
			{
				System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
				request.Method = "GET";
				request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
				System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
				System.Drawing.Bitmap bmp;
				using (System.Drawing.Bitmap source = new System.Drawing.Bitmap(response.GetResponseStream()))
				{
					bmp = new System.Drawing.Bitmap(source);
				}
				response.Close();
				return bmp;
			}
			catch(System.Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(statusUpdatePictureThumbnailViewer != null)
				{
					statusUpdatePictureThumbnailViewer.Dispose();
					statusUpdatePictureThumbnailViewer = null;
				}
			
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.statusUpdateCaptionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.statusUpdateNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.statusUpdateDescriptionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.statusUpdateBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.statusUpdatePictureBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.statusUpdatePictureThumbnailViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			this.messageLabel.Location = new System.Drawing.Point(97, 20);
			this.messageLabel.Size = new System.Drawing.Size(541, 71);
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
			// 
			// statusUpdateCaptionLabel
			// 
			this.statusUpdateCaptionLabel.DatabaseKey = "";
			this.statusUpdateCaptionLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.statusUpdateCaptionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallBody;
			this.statusUpdateCaptionLabel.ForeColor = System.Drawing.Color.White;
			this.statusUpdateCaptionLabel.IdentifierForControl = null;
			this.statusUpdateCaptionLabel.Location = new System.Drawing.Point(200, 131);
			this.statusUpdateCaptionLabel.Name = "statusUpdateCaptionLabel";
			this.statusUpdateCaptionLabel.Size = new System.Drawing.Size(427, 17);
			this.statusUpdateCaptionLabel.StaticContentControl = true;
			this.statusUpdateCaptionLabel.TabIndex = 27;
			this.statusUpdateCaptionLabel.Text = "www.photokiosk.example";
			this.statusUpdateCaptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusUpdateCaptionLabel.TextAlignLocked = false;
			this.statusUpdateCaptionLabel.TextColorKey = null;
			this.statusUpdateCaptionLabel.TextDatabaseKey = "";
			this.statusUpdateCaptionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallBody;
			this.statusUpdateCaptionLabel.TextMargin = 0;
			this.statusUpdateCaptionLabel.TextOpacity = 255;
			this.statusUpdateCaptionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.statusUpdateCaptionLabel.TextUseParentText = true;
			this.statusUpdateCaptionLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// statusUpdateNameLabel
			// 
			this.statusUpdateNameLabel.DatabaseKey = null;
			this.statusUpdateNameLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.statusUpdateNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ProductSelection_SubHeadLine;
			this.statusUpdateNameLabel.ForeColor = System.Drawing.Color.White;
			this.statusUpdateNameLabel.IdentifierForControl = null;
			this.statusUpdateNameLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusUpdateNameLabel.Location = new System.Drawing.Point(200, 112);
			this.statusUpdateNameLabel.Name = "statusUpdateNameLabel";
			this.statusUpdateNameLabel.Size = new System.Drawing.Size(427, 22);
			this.statusUpdateNameLabel.StaticContentControl = true;
			this.statusUpdateNameLabel.TabIndex = 28;
			this.statusUpdateNameLabel.Text = "VELNETO Picture KiosK";
			this.statusUpdateNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.statusUpdateNameLabel.TextAlignLocked = false;
			this.statusUpdateNameLabel.TextColorKey = null;
			this.statusUpdateNameLabel.TextDatabaseKey = null;
			this.statusUpdateNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ProductSelection_SubHeadLine;
			this.statusUpdateNameLabel.TextMargin = 0;
			this.statusUpdateNameLabel.TextOpacity = 255;
			this.statusUpdateNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.statusUpdateNameLabel.TextUseParentText = true;
			this.statusUpdateNameLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// statusUpdateDescriptionLabel
			// 
			this.statusUpdateDescriptionLabel.DatabaseKey = "";
			this.statusUpdateDescriptionLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.statusUpdateDescriptionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Specification_Text_Small;
			this.statusUpdateDescriptionLabel.ForeColor = System.Drawing.Color.White;
			this.statusUpdateDescriptionLabel.IdentifierForControl = null;
			this.statusUpdateDescriptionLabel.Location = new System.Drawing.Point(200, 163);
			this.statusUpdateDescriptionLabel.Name = "statusUpdateDescriptionLabel";
			this.statusUpdateDescriptionLabel.Size = new System.Drawing.Size(427, 80);
			this.statusUpdateDescriptionLabel.StaticContentControl = true;
			this.statusUpdateDescriptionLabel.TabIndex = 29;
			this.statusUpdateDescriptionLabel.Text = "I just made a print ...";
			this.statusUpdateDescriptionLabel.TextAlignLocked = false;
			this.statusUpdateDescriptionLabel.TextColorKey = null;
			this.statusUpdateDescriptionLabel.TextDatabaseKey = "";
			this.statusUpdateDescriptionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Specification_Text_Small;
			this.statusUpdateDescriptionLabel.TextMargin = 0;
			this.statusUpdateDescriptionLabel.TextOpacity = 255;
			this.statusUpdateDescriptionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.statusUpdateDescriptionLabel.TextUseParentText = true;
			this.statusUpdateDescriptionLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// statusUpdateBorderPanel
			// 
			this.statusUpdateBorderPanel.DatabaseKey = "TN10InputInstructions.NoteTextBox";
			this.statusUpdateBorderPanel.Location = new System.Drawing.Point(23, 93);
			this.statusUpdateBorderPanel.Name = "statusUpdateBorderPanel";
			this.statusUpdateBorderPanel.Size = new System.Drawing.Size(620, 168);
			this.statusUpdateBorderPanel.TabIndex = 30;
			// 
			// statusUpdatePictureBorderPanel
			// 
			this.statusUpdatePictureBorderPanel.DatabaseKey = "TN10InputInstructions.ThumbBackground4";
			this.statusUpdatePictureBorderPanel.Location = new System.Drawing.Point(46, 116);
			this.statusUpdatePictureBorderPanel.Name = "statusUpdatePictureBorderPanel";
			this.statusUpdatePictureBorderPanel.Size = new System.Drawing.Size(115, 115);
			this.statusUpdatePictureBorderPanel.TabIndex = 31;
			// 
			// statusUpdatePictureThumbnailViewer
			// 
			this.statusUpdatePictureThumbnailViewer.BackColor = System.Drawing.Color.LightGray;
			this.statusUpdatePictureThumbnailViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.statusUpdatePictureThumbnailViewer.ForeColor = System.Drawing.Color.LightGray;
			this.statusUpdatePictureThumbnailViewer.Location = new System.Drawing.Point(52, 122);
			this.statusUpdatePictureThumbnailViewer.Name = "statusUpdatePictureThumbnailViewer";
			this.statusUpdatePictureThumbnailViewer.Size = new System.Drawing.Size(103, 103);
			this.statusUpdatePictureThumbnailViewer.TabIndex = 32;
			// 
			// UpdateOnlineStatusDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(666, 416);
			this.Controls.Add(this.statusUpdatePictureThumbnailViewer);
			this.Controls.Add(this.statusUpdatePictureBorderPanel);
			this.Controls.Add(this.statusUpdateDescriptionLabel);
			this.Controls.Add(this.statusUpdateCaptionLabel);
			this.Controls.Add(this.statusUpdateNameLabel);
			this.Controls.Add(this.statusUpdateBorderPanel);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "UpdateOnlineStatusDialog";
			this.Text = "UpdateOnlineStatusDialog";
			this.Controls.SetChildIndex(this.messageLabel, 0);
			this.Controls.SetChildIndex(this.statusUpdateBorderPanel, 0);
			this.Controls.SetChildIndex(this.statusUpdateNameLabel, 0);
			this.Controls.SetChildIndex(this.statusUpdateCaptionLabel, 0);
			this.Controls.SetChildIndex(this.statusUpdateDescriptionLabel, 0);
			this.Controls.SetChildIndex(this.statusUpdatePictureBorderPanel, 0);
			this.Controls.SetChildIndex(this.statusUpdatePictureThumbnailViewer, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
