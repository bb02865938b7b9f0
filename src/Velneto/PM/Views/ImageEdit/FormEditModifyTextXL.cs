/*
 * Shows a preview of the image being edited, with three buttons to edit the last text, add more
 * text or delete all text. When the view is activated, it asks the controller for a preview sized
 * to the viewer's longer side and hands it to the viewer. The edit handler clears StartNewTextEdit
 * and calls BeginEditing before Next. The add handler sets the flag and calls Next. Delete calls
 * only DeleteAllText, so the screen stays put.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormEditModifyText.
	/// </summary>
	public class FormEditModifyTextXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
	{
		private ImaViewer imaViewer1;
		private ImageBox previewBackground;
		private System.ComponentModel.IContainer components;

		private FormEditAddTextWithPreview.DummyController _dummy = null;
		private ImageButtonWithLabel mBtnEditTextXL;
		private ImageButtonWithLabel mBtnAddTextXL;
		private ImageButtonWithLabel mBtnDelTextXL;

		private LoggingHelper _logger;

		#region Construction/Destruction

		public FormEditModifyTextXL(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormEditModifyText");
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.imaViewer1 = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.mBtnEditTextXL = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnAddTextXL = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.mBtnDelTextXL = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // imaViewer1
            // 
            this.imaViewer1.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer1.ForeColor = System.Drawing.Color.White;
            this.imaViewer1.Location = new System.Drawing.Point(312, 158);
            this.imaViewer1.Name = "imaViewer1";
            this.imaViewer1.Size = new System.Drawing.Size(854, 854);
            this.imaViewer1.TabIndex = 11;
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "Common.LargeBackground";
            this.previewBackground.Location = new System.Drawing.Point(126, 110);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(1225, 950);
            this.previewBackground.TabIndex = 12;
            // 
            // mBtnEditTextXL
            // 
            this.mBtnEditTextXL.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnEditTextXL.Checked = false;
            this.mBtnEditTextXL.DatabaseKey = "Edit.ChangeText";
            this.mBtnEditTextXL.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory4;
            this.mBtnEditTextXL.Hilighted = false;
            this.mBtnEditTextXL.IdentifierForControl = null;
            this.mBtnEditTextXL.Location = new System.Drawing.Point(1509, 248);
            this.mBtnEditTextXL.Name = "mBtnEditTextXL";
            this.mBtnEditTextXL.SecureLogging = false;
            this.mBtnEditTextXL.Size = new System.Drawing.Size(191, 160);
            this.mBtnEditTextXL.StaticContentControl = true;
            this.mBtnEditTextXL.TabIndex = 81;
            this.mBtnEditTextXL.Text = "editText";
            this.mBtnEditTextXL.TextAlignLocked = false;
            this.mBtnEditTextXL.TextColorKey = "Dialog.ButtonText";
            this.mBtnEditTextXL.TextDatabaseKey = "Edit.EditLastText";
            this.mBtnEditTextXL.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory4;
            this.mBtnEditTextXL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnEditTextXL.TextMargin = 0;
            this.mBtnEditTextXL.TextOpacity = 255;
            this.mBtnEditTextXL.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnEditTextXL.TextUseParentText = false;
            this.mBtnEditTextXL.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnEditTextXL.UseVisualStyleBackColor = true;
            this.mBtnEditTextXL.Click += new System.EventHandler(this.mBtnEditText_Click);
            // 
            // mBtnAddTextXL
            // 
            this.mBtnAddTextXL.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnAddTextXL.Checked = false;
            this.mBtnAddTextXL.DatabaseKey = "Edit.AddMoreText";
            this.mBtnAddTextXL.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory4;
            this.mBtnAddTextXL.Hilighted = false;
            this.mBtnAddTextXL.IdentifierForControl = null;
            this.mBtnAddTextXL.Location = new System.Drawing.Point(1714, 248);
            this.mBtnAddTextXL.Name = "mBtnAddTextXL";
            this.mBtnAddTextXL.SecureLogging = false;
            this.mBtnAddTextXL.Size = new System.Drawing.Size(191, 160);
            this.mBtnAddTextXL.StaticContentControl = true;
            this.mBtnAddTextXL.TabIndex = 82;
            this.mBtnAddTextXL.Text = "addText";
            this.mBtnAddTextXL.TextAlignLocked = false;
            this.mBtnAddTextXL.TextColorKey = "Dialog.ButtonText";
            this.mBtnAddTextXL.TextDatabaseKey = "Edit.AddMoreText";
            this.mBtnAddTextXL.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory4;
            this.mBtnAddTextXL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnAddTextXL.TextMargin = 0;
            this.mBtnAddTextXL.TextOpacity = 255;
            this.mBtnAddTextXL.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnAddTextXL.TextUseParentText = false;
            this.mBtnAddTextXL.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnAddTextXL.UseVisualStyleBackColor = true;
            this.mBtnAddTextXL.Click += new System.EventHandler(this.mBtnAddText_Click);
            // 
            // mBtnDelTextXL
            // 
            this.mBtnDelTextXL.ButtonSize = new System.Drawing.Size(111, 91);
            this.mBtnDelTextXL.Checked = false;
            this.mBtnDelTextXL.DatabaseKey = "Edit.DeleteAllText";
            this.mBtnDelTextXL.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory4;
            this.mBtnDelTextXL.Hilighted = false;
            this.mBtnDelTextXL.IdentifierForControl = null;
            this.mBtnDelTextXL.Location = new System.Drawing.Point(1509, 421);
            this.mBtnDelTextXL.Name = "mBtnDelTextXL";
            this.mBtnDelTextXL.SecureLogging = false;
            this.mBtnDelTextXL.Size = new System.Drawing.Size(190, 160);
            this.mBtnDelTextXL.StaticContentControl = true;
            this.mBtnDelTextXL.TabIndex = 83;
            this.mBtnDelTextXL.Text = "deleteText";
            this.mBtnDelTextXL.TextAlignLocked = false;
            this.mBtnDelTextXL.TextColorKey = "Dialog.ButtonText";
            this.mBtnDelTextXL.TextDatabaseKey = "Edit.DeleteAllText";
            this.mBtnDelTextXL.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory4;
            this.mBtnDelTextXL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mBtnDelTextXL.TextMargin = 0;
            this.mBtnDelTextXL.TextOpacity = 255;
            this.mBtnDelTextXL.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mBtnDelTextXL.TextUseParentText = false;
            this.mBtnDelTextXL.Trimming = System.Drawing.StringTrimming.Word;
            this.mBtnDelTextXL.UseVisualStyleBackColor = true;
            this.mBtnDelTextXL.Click += new System.EventHandler(this.mBtnDelText_Click);
            // 
            // FormEditModifyTextXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.mBtnDelTextXL);
            this.Controls.Add(this.mBtnAddTextXL);
            this.Controls.Add(this.mBtnEditTextXL);
            this.Controls.Add(this.imaViewer1);
            this.Controls.Add(this.previewBackground);
            this.MessageTextKey = "FormEditModifyText.Message";
            this.Name = "FormEditModifyTextXL";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.imaViewer1, 0);
            this.Controls.SetChildIndex(this.mBtnEditTextXL, 0);
            this.Controls.SetChildIndex(this.mBtnAddTextXL, 0);
            this.Controls.SetChildIndex(this.mBtnDelTextXL, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region IKioskActionSettings Implementation
		/// <summary>
		/// The action button is hidden, though its graphic and text keys are still given.
		/// </summary>
		public bool ActionVisible { get {return false;} }
		public string ActionGraphicKey { get {return "ICE_SAVE";} }
		public string ActionTextKey { get {return "ICE_SAVE";} }
		#endregion

		#region IKioskViewTransition Implementation
		//This will set the preview image to the last set preview image from
		//The MyController class to the imaViewer
		public void KioskViewActivated()
		{
			try
			{
				System.Drawing.Image previewImage;
				int previewSize;

				// The preview is requested as one square size from the larger dimension; the 854
				// by 854 viewer asks for 854.
				previewSize = (imaViewer1.Width > imaViewer1.Height) ? imaViewer1.Width : imaViewer1.Height;

				previewImage = MyController.GetPreviewImage(previewSize);
				imaViewer1.PreRenderedImageSource = previewImage;
                
				if( previewImage != null )
				{
					previewImage.Dispose();
					previewImage = null;
				}
			}
			catch( Exception ex )
			{
				_logger.LogErr("Exception occurred in FormEditModifyText.KioskViewActivated() : {0}.", ex.Message);
			}
		}
		#endregion

		#region Access
		FormEditAddTextWithPreview.IController MyController
		{
			get 
			{
				// A dummy controller stands in only when no controller is attached and DebugMode
				// is on; it is built once and reused.
				if (Controller == null && DebugMode)
				{
					if(_dummy== null)
					{
						_dummy = new FormEditAddTextWithPreview.DummyController(null);
					}
					return _dummy as FormEditAddTextWithPreview.IController;
				}
				
				// The as cast yields null if the attached controller does not implement
				// IController.
				return Controller as FormEditAddTextWithPreview.IController;
			}
		}
		#endregion
			
		#region Button Click Handlers
		private void mBtnEditText_Click(object sender, System.EventArgs e)
		{
			// The flag is set before BeginEditing and Next.
			MyController.StartNewTextEdit = false;
			MyController.BeginEditing();
			MyController.Next();
		}

		private void mBtnAddText_Click(object sender, System.EventArgs e)
		{
			MyController.StartNewTextEdit = true;
			MyController.Next();
		}

		private void mBtnDelText_Click(object sender, EventArgs e)
		{
			// Delete all text embellishments from the image
			MyController.DeleteAllText();
		}
		#endregion

		private void zoomIn_Click(Object sender, EventArgs e)
		{
		}
	}
}
