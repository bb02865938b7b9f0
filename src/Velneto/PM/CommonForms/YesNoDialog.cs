/*
 * A borderless, top-most dialog, centered on screen at a fixed 666x417, that shows one localized
 * message and a single image button with a caption over a background image. Callers set the
 * message and caption by text ID through the Set methods, which look the strings up through the
 * shared media support, and can swap the button image key or the message font category before
 * showing the form. Dispose unhooks the button handler and frees the background image box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using System.Drawing.Text;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// Summary description for YesNoDialog.
	/// </summary>
	/// 
	    
	public class YesNoDialog : Form
	{
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel label1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton cancelButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel cancelButtonLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent must run first, since the Set methods and Dispose dereference the
        /// controls it creates.
        /// </summary>
        public YesNoDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // This causes the form to be on top of owner.
            this.BringToFront();
		}

        public const int SEARCHING_STATUS = 0;
        public const int FOUND_STATUS = 1;
        public const int ERROR_STATUS = 2;

        private static Color StatusSearchingColor = Color.Yellow;
        private static Color StatusErrorColor = Color.Red;
        private static Color StatusFoundColor = Color.Green;

        /// <summary>
        /// Both text setters resolve their IDs through this shared instance.
        /// </summary>
        IMediaSupport _mm = MediaSupport.Instance;

        #region Set Labels, Colors and Form Type

        /// <summary>
        /// Replaces the designer's placeholder text; the label trims at word boundaries, so text
        /// too long for its 580x128 area is cut at a word.
        /// </summary>
        public void SetMessageLabel(String textID)
        {
            label1.Text = _mm.GetTextString(textID);
        }

        public void SetDialogButtonLabel(String textID)
        {
            cancelButtonLabel.Text = _mm.GetTextString(textID);
        }

        /// <summary>
        /// Unlike the text setters, the key is stored as given rather than looked up, replacing the
        /// button's designer image key.
        /// </summary>
        public void SetDialogButtonDatabaseKey(String textID)
        {
            cancelButton.DatabaseKey = textID;
        }

        public void SetLabelFontCategory(TextCategory fontCategory)
        {
            label1.TextFontCategory = fontCategory;
        }

        #endregion

        private void cancelButton_Click(object sender, EventArgs e)
        {
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the handler that InitializeComponent attached.
                this.cancelButton.Click -= new EventHandler(this.cancelButton_Click);

                // components is never assigned in this form, so the background box is disposed
                // here on its own and nulled so a repeat Dispose skips it.
                if (imageBox1 != null)
                {
                    imageBox1.Dispose();
                    imageBox1 = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.cancelButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.cancelButtonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.DatabaseKey = null;
            this.label1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBody;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(32, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(580, 128);
            this.label1.TabIndex = 0;
            this.label1.Text = "label";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.TextAlignLocked = false;
            this.label1.TextColorKey = null;
            this.label1.TextDatabaseKey = null;
            this.label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBody;
            this.label1.TextMargin = 0;
            this.label1.TextOpacity = 255;
            this.label1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.label1.TextUseParentText = true;
            this.label1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // cancelButton
            // 
            this.cancelButton.DatabaseKey = "Common.SmallCancelYellow";
            this.cancelButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
            this.cancelButton.Hilighted = false;
            this.cancelButton.Location = new System.Drawing.Point(304, 296);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(77, 77);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "cancelButton";
            this.cancelButton.TextAlignLocked = false;
            this.cancelButton.TextColorKey = null;
            this.cancelButton.TextDatabaseKey = null;
            this.cancelButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
            this.cancelButton.TextMargin = 0;
            this.cancelButton.TextOpacity = 255;
            this.cancelButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cancelButton.TextUseParentText = false;
            this.cancelButton.Trimming = System.Drawing.StringTrimming.Word;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // cancelButtonLabel
            // 
            this.cancelButtonLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cancelButtonLabel.DatabaseKey = null;
            this.cancelButtonLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.cancelButtonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBody;
            this.cancelButtonLabel.ForeColor = System.Drawing.Color.White;
            this.cancelButtonLabel.Location = new System.Drawing.Point(288, 368);
            this.cancelButtonLabel.Name = "cancelButtonLabel";
            this.cancelButtonLabel.Size = new System.Drawing.Size(104, 32);
            this.cancelButtonLabel.TabIndex = 11;
            this.cancelButtonLabel.Text = "label";
            this.cancelButtonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cancelButtonLabel.TextAlignLocked = false;
            this.cancelButtonLabel.TextColorKey = null;
            this.cancelButtonLabel.TextDatabaseKey = null;
            this.cancelButtonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogBody;
            this.cancelButtonLabel.TextMargin = 0;
            this.cancelButtonLabel.TextOpacity = 255;
            this.cancelButtonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cancelButtonLabel.TextUseParentText = true;
            this.cancelButtonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Dialog.Background.Alert";
            this.imageBox1.Location = new System.Drawing.Point(0, 0);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(666, 417);
            this.imageBox1.TabIndex = 12;
            // 
            // YesNoDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(666, 417);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButtonLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.imageBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YesNoDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ErrorDialog";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
		#endregion
	}
}
