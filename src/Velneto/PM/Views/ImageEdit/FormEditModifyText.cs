/*
 * Kiosk screen that previews the image being edited and offers three text actions: add new text,
 * edit existing text, or delete all text. Each button handler works through the controller
 * returned by MyController. Add and edit set StartNewTextEdit and then call Next. Delete calls
 * DeleteAllText directly. On activation the view loads a preview sized to the viewer, may hide the
 * add button and its label based on a navigator attribute, and then plays audio.
 */
namespace Velneto.PM.Views.ImageEdit
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.Logging;

	public  class FormEditModifyText : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition
	{
		private ImageButton			mBtnAddText;
		private ImageButton			mBtnEditText;
		private ImageButton			mBtnDelText;
		private TransparentLabel	mLblAddText;
		private TransparentLabel	mLblEditText;
		private TransparentLabel	mLblDelText;

		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer1;

		private System.ComponentModel.IContainer components = null;	

		private FormEditAddTextWithPreview.DummyController _dummy = null;

		private ImageBox previewBackground;
		private ImageBox editButtonPlatform;
		private LoggingHelper _logger;
		private ViewSettings _viewSettings;
			

		public FormEditModifyText(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormEditModifyText");	
			this._viewSettings = viewSettings;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mBtnAddText = new ImageButton();
			this.mBtnEditText = new ImageButton();
			this.mBtnDelText = new ImageButton();
			this.mLblAddText = new TransparentLabel();
			this.mLblEditText = new TransparentLabel();
			this.mLblDelText = new TransparentLabel();
			this.imaViewer1 = new ImaViewer();
			this.previewBackground = new ImageBox();
			this.editButtonPlatform = new ImageBox();
			this.SuspendLayout();
			// 
			// mBtnAddText
			// 
			this.mBtnAddText.DatabaseKey = "Edit.AddText";
			this.mBtnAddText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionHeader;
			this.mBtnAddText.Hilighted = false;
			this.mBtnAddText.IdentifierForControl = null;
			this.mBtnAddText.Location = new System.Drawing.Point(901, 248);
			this.mBtnAddText.Name = "mBtnAddText";
			this.mBtnAddText.Size = new System.Drawing.Size(79, 79);
			this.mBtnAddText.StaticContentControl = true;
			this.mBtnAddText.TabIndex = 4;
			this.mBtnAddText.Text = "addText";
			this.mBtnAddText.TextAlignLocked = false;
			this.mBtnAddText.TextColorKey = null;
			this.mBtnAddText.TextDatabaseKey = null;
			this.mBtnAddText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionHeader;
			this.mBtnAddText.TextMargin = 0;
			this.mBtnAddText.TextOpacity = 255;
			this.mBtnAddText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mBtnAddText.TextUseParentText = false;
			this.mBtnAddText.Trimming = System.Drawing.StringTrimming.Word;
			this.mBtnAddText.Click += new System.EventHandler(this.mBtnAddText_Click);
			// 
			// mBtnEditText
			// 
			this.mBtnEditText.DatabaseKey = "TED.Button";
			this.mBtnEditText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionHeader;
			this.mBtnEditText.Hilighted = false;
			this.mBtnEditText.IdentifierForControl = null;
			this.mBtnEditText.Location = new System.Drawing.Point(756, 248);
			this.mBtnEditText.Name = "mBtnEditText";
			this.mBtnEditText.Size = new System.Drawing.Size(79, 79);
			this.mBtnEditText.StaticContentControl = true;
			this.mBtnEditText.TabIndex = 5;
			this.mBtnEditText.Text = "editText";
			this.mBtnEditText.TextAlignLocked = false;
			this.mBtnEditText.TextColorKey = null;
			this.mBtnEditText.TextDatabaseKey = null;
			this.mBtnEditText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionHeader;
			this.mBtnEditText.TextMargin = 0;
			this.mBtnEditText.TextOpacity = 255;
			this.mBtnEditText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mBtnEditText.TextUseParentText = false;
			this.mBtnEditText.Trimming = System.Drawing.StringTrimming.Word;
			this.mBtnEditText.Click += new System.EventHandler(this.mBtnEditText_Click);
			// 
			// mBtnDelText
			// 
			this.mBtnDelText.DatabaseKey = "Edit.DeleteAllText";
			this.mBtnDelText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionHeader;
			this.mBtnDelText.Hilighted = false;
			this.mBtnDelText.IdentifierForControl = null;
			this.mBtnDelText.Location = new System.Drawing.Point(756, 376);
			this.mBtnDelText.Name = "mBtnDelText";
			this.mBtnDelText.Size = new System.Drawing.Size(79, 79);
			this.mBtnDelText.StaticContentControl = true;
			this.mBtnDelText.TabIndex = 6;
			this.mBtnDelText.Text = "deleteText";
			this.mBtnDelText.TextAlignLocked = false;
			this.mBtnDelText.TextColorKey = null;
			this.mBtnDelText.TextDatabaseKey = null;
			this.mBtnDelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionHeader;
			this.mBtnDelText.TextMargin = 0;
			this.mBtnDelText.TextOpacity = 255;
			this.mBtnDelText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mBtnDelText.TextUseParentText = false;
			this.mBtnDelText.Trimming = System.Drawing.StringTrimming.Word;
			this.mBtnDelText.Click += new System.EventHandler(this.mBtnDelText_Click);
			// 
			// mLblAddText
			// 
			this.mLblAddText.DatabaseKey = "Edit.AddMoreText";
			this.mLblAddText.Font = new System.Drawing.Font("Arial", 10F);
			this.mLblAddText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionText;
			this.mLblAddText.ForeColor = System.Drawing.Color.White;
			this.mLblAddText.IdentifierForControl = null;
			this.mLblAddText.Location = new System.Drawing.Point(872, 328);
			this.mLblAddText.Name = "mLblAddText";
			this.mLblAddText.Size = new System.Drawing.Size(136, 48);
			this.mLblAddText.StaticContentControl = true;
			this.mLblAddText.TabIndex = 7;
			this.mLblAddText.Text = "label";
			this.mLblAddText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLblAddText.TextAlignLocked = false;
			this.mLblAddText.TextColorKey = null;
			this.mLblAddText.TextDatabaseKey = "Edit.AddMoreText";
			this.mLblAddText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionText;
			this.mLblAddText.TextMargin = 0;
			this.mLblAddText.TextOpacity = 255;
			this.mLblAddText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mLblAddText.TextUseParentText = true;
			this.mLblAddText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mLblEditText
			// 
			this.mLblEditText.DatabaseKey = "Edit.EditLastText";
			this.mLblEditText.Font = new System.Drawing.Font("Arial", 10F);
			this.mLblEditText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionText;
			this.mLblEditText.ForeColor = System.Drawing.Color.White;
			this.mLblEditText.IdentifierForControl = null;
			this.mLblEditText.Location = new System.Drawing.Point(728, 328);
			this.mLblEditText.Name = "mLblEditText";
			this.mLblEditText.Size = new System.Drawing.Size(136, 48);
			this.mLblEditText.StaticContentControl = true;
			this.mLblEditText.TabIndex = 8;
			this.mLblEditText.Text = "label";
			this.mLblEditText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLblEditText.TextAlignLocked = false;
			this.mLblEditText.TextColorKey = null;
			this.mLblEditText.TextDatabaseKey = "Edit.EditLastText";
			this.mLblEditText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionText;
			this.mLblEditText.TextMargin = 0;
			this.mLblEditText.TextOpacity = 255;
			this.mLblEditText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mLblEditText.TextUseParentText = true;
			this.mLblEditText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mLblDelText
			// 
			this.mLblDelText.DatabaseKey = "Edit.DeleteAllText";
			this.mLblDelText.Font = new System.Drawing.Font("Arial", 10F);
			this.mLblDelText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionText;
			this.mLblDelText.ForeColor = System.Drawing.Color.White;
			this.mLblDelText.IdentifierForControl = null;
			this.mLblDelText.Location = new System.Drawing.Point(728, 456);
			this.mLblDelText.Name = "mLblDelText";
			this.mLblDelText.Size = new System.Drawing.Size(136, 48);
			this.mLblDelText.StaticContentControl = true;
			this.mLblDelText.TabIndex = 9;
			this.mLblDelText.Text = "label";
			this.mLblDelText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.mLblDelText.TextAlignLocked = false;
			this.mLblDelText.TextColorKey = null;
			this.mLblDelText.TextDatabaseKey = "Edit.DeleteAllText";
			this.mLblDelText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CaptionText;
			this.mLblDelText.TextMargin = 0;
			this.mLblDelText.TextOpacity = 255;
			this.mLblDelText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.mLblDelText.TextUseParentText = true;
			this.mLblDelText.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imaViewer1
			// 
			this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
			this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imaViewer1.ForeColor = System.Drawing.Color.White;
			this.imaViewer1.Location = new System.Drawing.Point(36, 98);
			this.imaViewer1.Name = "imaViewer1";
			this.imaViewer1.Size = new System.Drawing.Size(644, 644);
			this.imaViewer1.TabIndex = 11;
			// 
			// previewBackground
			// 
			this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
			this.previewBackground.Location = new System.Drawing.Point(0, 81);
			this.previewBackground.Name = "previewBackground";
			this.previewBackground.Size = new System.Drawing.Size(702, 679);
			this.previewBackground.TabIndex = 12;
			// 
			// editButtonPlatform
			// 
			this.editButtonPlatform.DatabaseKey = "FormEditModifyText.EditButtonPlatform";
			this.editButtonPlatform.Location = new System.Drawing.Point(704, 241);
			this.editButtonPlatform.Name = "editButtonPlatform";
			this.editButtonPlatform.Size = new System.Drawing.Size(320, 520);
			this.editButtonPlatform.TabIndex = 13;
			// 
			// FormEditModifyText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.mLblEditText);
			this.Controls.Add(this.mLblDelText);
			this.Controls.Add(this.mLblAddText);
			this.Controls.Add(this.mBtnEditText);
			this.Controls.Add(this.mBtnDelText);
			this.Controls.Add(this.mBtnAddText);
			this.Controls.Add(this.editButtonPlatform);
			this.Controls.Add(this.imaViewer1);
			this.Controls.Add(this.previewBackground);
			this.MessageTextKey = "FormEditModifyText.Message";
			this.Name = "FormEditModifyText";
			this.Controls.SetChildIndex(this.previewBackground, 0);
			this.Controls.SetChildIndex(this.imaViewer1, 0);
			this.Controls.SetChildIndex(this.editButtonPlatform, 0);
			this.Controls.SetChildIndex(this.mBtnAddText, 0);
			this.Controls.SetChildIndex(this.mBtnDelText, 0);
			this.Controls.SetChildIndex(this.mBtnEditText, 0);
			this.Controls.SetChildIndex(this.mLblAddText, 0);
			this.Controls.SetChildIndex(this.mLblDelText, 0);
			this.Controls.SetChildIndex(this.mLblEditText, 0);
			this.ResumeLayout(false);

		}

		#region IKioskActionSettings Members
		public bool ActionVisible
		{
			get { return false; }
		}
		#endregion
		
		#region IKioskActionSettings Members
		public string ActionGraphicKey
		{
			get	{ return "ICE_SAVE"; }
		}
		#endregion
		
		#region IKioskActionSettings Members
		public string ActionTextKey
		{
			get	{ return "ICE_SAVE";		}
		}
		#endregion

		#region IKioskViewTransition Members
		public void KioskViewActivated()
		{
			int maxSize;
			Image showImg = null;
			try
			{
				// Bounds the preview by the viewer's larger side, so the 644x644 viewer gives a
				// maxSize of 644.
				maxSize = imaViewer1.Width > imaViewer1.Height ? imaViewer1.Width : imaViewer1.Height;
				showImg = this.MyController.GetPreviewImage(maxSize);				
				imaViewer1.PreRenderedImageSource = showImg;

				if (showImg != null)
				{
					showImg.Dispose();
					showImg = null;
				}
			}
			catch(Exception ex)
			{
				// A preview failure is only logged, so the button-visibility check and the audio
				// below still run.
				this._logger.LogErr("Exception occurred in FormEditModifyText.KioskViewActivated() : {0}.", ex.Message);
			}
			
			
			// ToLower makes the match case-insensitive, so "True" also hides the add controls. Any
			// other value, including the empty default, leaves them visible.
			string hideAddButton = this._viewSettings.Navigator.GetAttribute("HideAddTextButton", "");
			if(hideAddButton.ToLower().Equals("true"))
			{
				this.mBtnAddText.Visible = false;
				this.mLblAddText.Visible = false;
			}			
			this.PlayAudio();
		}
		#endregion
                
		/// <summary>
		/// A lazily created DummyController is used only when no controller is attached and
		/// DebugMode is on. Otherwise the as-cast yields null if Controller does not implement
		/// IController.
		/// </summary>
		private FormEditAddTextWithPreview.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
						_dummy = new FormEditAddTextWithPreview.DummyController(null);

					return _dummy as FormEditAddTextWithPreview.IController;
				}
				return Controller as FormEditAddTextWithPreview.IController;
			}
		}

		private void mBtnEditText_Click(object sender, System.EventArgs e)
		{
			// The flag is set before BeginEditing and Next, so the following step reworks the
			// existing text instead of starting new text.
			MyController.StartNewTextEdit = false;
			MyController.BeginEditing();
			MyController.Next();
		}

		private void mBtnAddText_Click(object sender, System.EventArgs e)
		{
			MyController.StartNewTextEdit = true;
			MyController.Next();
		}

		private void mBtnDelText_Click(object sender, System.EventArgs e)
		{
			MyController.DeleteAllText();
		}

	}
}
