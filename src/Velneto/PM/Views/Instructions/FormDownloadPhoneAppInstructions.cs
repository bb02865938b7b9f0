/*
 * Shows a kiosk screen telling the customer how to get the phone app for the model the controller
 * reports. When the view is activated, the form fills the heading and two option labels with
 * translated text that carries that model's app name and store name. It also encodes the
 * controller's download URL as a QR code, places it under the first option and points the image
 * box at a model-specific icon. Clicking the icon or the show-me-how button opens a help pop-up,
 * and confirming that pop-up calls HandleAction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Instructions
{
	public class FormDownloadPhoneAppInstructions : KioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>
		/// Contract the form reads through MyController; EnteringForm is called before any property
		/// is read on activation.
		/// </summary>
		public interface IController
		{
			void EnteringForm();

			String PhoneModel { get; }
			String AppDownloadURL { get; }
            String[] WifiStringSubsts { get; }

        }
		protected ViewSettings _viewSettings;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Null when the base form's controller does not implement IController, so activation and
		/// the pop-up would throw.
		/// </summary>
		private IController MyController { get { return Controller as IController; } }

		private LoggingHelper _logger;
		private TransparentLabel chooseLabel;
		private TransparentLabel optionLabel1;
		private TransparentLabel optionLabel2;
		private ImageBox imageBox2;
		private TransparentLabel orLabel;
		private PictureBox pictureBox1;
		private ImageButtonWithLabel showMeHowButton;
		private TransparentLabel afterLabel;

		public FormDownloadPhoneAppInstructions(ViewSettings viewSettings) : base(viewSettings)
		{
			this.InitializeComponent();
			_logger = new LoggingHelper("FormDownloadPhoneAppInstructions");
			_viewSettings = viewSettings;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chooseLabel = new TransparentLabel();
			this.optionLabel1 = new TransparentLabel();
			this.optionLabel2 = new TransparentLabel();
			this.imageBox2 = new ImageBox();
			this.orLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.afterLabel = new TransparentLabel();
			this.showMeHowButton = new ImageButtonWithLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// chooseLabel
			// 
            this.chooseLabel.DatabaseKey = "FormDownloadPhoneAppInstructions.Choose";
			this.chooseLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.chooseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextInstructions;
			this.chooseLabel.ForeColor = System.Drawing.Color.White;
			this.chooseLabel.IdentifierForControl = null;
			this.chooseLabel.Location = new System.Drawing.Point(16, 96);
			this.chooseLabel.Name = "chooseLabel";
			this.chooseLabel.Size = new System.Drawing.Size(712, 72);
			this.chooseLabel.StaticContentControl = true;
			this.chooseLabel.TabIndex = 8;
			this.chooseLabel.TextAlignLocked = false;
			this.chooseLabel.TextColorKey = null;
            this.chooseLabel.TextDatabaseKey = "FormDownloadPhoneAppInstructions.Choose";
			this.chooseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextInstructions;
			this.chooseLabel.TextMargin = 0;
			this.chooseLabel.TextOpacity = 255;
			this.chooseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.chooseLabel.TextUseParentText = true;
			this.chooseLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// optionLabel1
			// 
			this.optionLabel1.DatabaseKey = "";
			this.optionLabel1.Font = new System.Drawing.Font("Arial", 10F);
			this.optionLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DirectionTitles;
			this.optionLabel1.ForeColor = System.Drawing.Color.White;
			this.optionLabel1.IdentifierForControl = null;
			this.optionLabel1.Location = new System.Drawing.Point(534, 164);
			this.optionLabel1.Name = "optionLabel1";
			this.optionLabel1.Size = new System.Drawing.Size(174, 78);
			this.optionLabel1.StaticContentControl = true;
			this.optionLabel1.TabIndex = 9;
			this.optionLabel1.Text = "label";
			this.optionLabel1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.optionLabel1.TextAlignLocked = false;
			this.optionLabel1.TextColorKey = null;
			this.optionLabel1.TextDatabaseKey = "";
			this.optionLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DirectionTitles;
			this.optionLabel1.TextMargin = 0;
			this.optionLabel1.TextOpacity = 255;
			this.optionLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.optionLabel1.TextUseParentText = true;
			this.optionLabel1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// optionLabel2
			// 
			this.optionLabel2.DatabaseKey = "";
			this.optionLabel2.Font = new System.Drawing.Font("Arial", 10F);
			this.optionLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DirectionTitles;
			this.optionLabel2.ForeColor = System.Drawing.Color.White;
			this.optionLabel2.IdentifierForControl = null;
			this.optionLabel2.Location = new System.Drawing.Point(19, 170);
			this.optionLabel2.Name = "optionLabel2";
			this.optionLabel2.Size = new System.Drawing.Size(272, 72);
			this.optionLabel2.StaticContentControl = true;
			this.optionLabel2.TabIndex = 10;
			this.optionLabel2.Text = "label";
			this.optionLabel2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.optionLabel2.TextAlignLocked = false;
			this.optionLabel2.TextColorKey = null;
			this.optionLabel2.TextDatabaseKey = "";
			this.optionLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DirectionTitles;
			this.optionLabel2.TextMargin = 0;
			this.optionLabel2.TextOpacity = 255;
			this.optionLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.optionLabel2.TextUseParentText = true;
			this.optionLabel2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox2
			// 
			this.imageBox2.DatabaseKey = null;
			this.imageBox2.IdentifierForControl = null;
			this.imageBox2.Location = new System.Drawing.Point(19, 247);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(272, 212);
			this.imageBox2.StaticContentControl = false;
			this.imageBox2.TabIndex = 12;
			this.imageBox2.Click += new System.EventHandler(this.imageBox2_click);
			// 
			// orLabel
			// 
            this.orLabel.DatabaseKey = "FormDownloadPhoneAppInstructions.Or";
			this.orLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.orLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextInstructionSteps;
			this.orLabel.ForeColor = System.Drawing.Color.White;
			this.orLabel.IdentifierForControl = null;
			this.orLabel.Location = new System.Drawing.Point(295, 333);
			this.orLabel.Name = "orLabel";
			this.orLabel.Size = new System.Drawing.Size(222, 40);
			this.orLabel.StaticContentControl = true;
			this.orLabel.TabIndex = 15;
			this.orLabel.Text = "label";
			this.orLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.orLabel.TextAlignLocked = false;
			this.orLabel.TextColorKey = null;
            this.orLabel.TextDatabaseKey = "FormDownloadPhoneAppInstructions.Or";
			this.orLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextInstructionSteps;
			this.orLabel.TextMargin = 0;
			this.orLabel.TextOpacity = 255;
			this.orLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.orLabel.TextUseParentText = true;
			this.orLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(521, 247);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(200, 200);
			this.pictureBox1.TabIndex = 16;
			this.pictureBox1.TabStop = false;
			// 
			// afterLabel
			// 
            this.afterLabel.DatabaseKey = "FormDownloadPhoneAppInstructions.After";
			this.afterLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextInstructions;
			this.afterLabel.ForeColor = System.Drawing.Color.White;
			this.afterLabel.IdentifierForControl = null;
			this.afterLabel.Location = new System.Drawing.Point(16, 604);
			this.afterLabel.Name = "afterLabel";
			this.afterLabel.Size = new System.Drawing.Size(712, 139);
			this.afterLabel.StaticContentControl = true;
			this.afterLabel.TabIndex = 17;
			this.afterLabel.Text = "label";
			this.afterLabel.TextAlignLocked = false;
			this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "FormDownloadPhoneAppInstructions.After";
			this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextInstructions;
			this.afterLabel.TextMargin = 0;
			this.afterLabel.TextOpacity = 255;
			this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.afterLabel.TextUseParentText = true;
			this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// showMeHowButton
			// 
			this.showMeHowButton.ButtonSize = new System.Drawing.Size(77, 77);
			this.showMeHowButton.Checked = false;
			this.showMeHowButton.DatabaseKey = "Common.SmallHelp";
			this.showMeHowButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTextSmall;
			this.showMeHowButton.Hilighted = false;
			this.showMeHowButton.IdentifierForControl = null;
			this.showMeHowButton.Location = new System.Drawing.Point(19, 465);
			this.showMeHowButton.Name = "showMeHowButton";
			this.showMeHowButton.SecureLogging = false;
			this.showMeHowButton.Size = new System.Drawing.Size(150, 128);
			this.showMeHowButton.StaticContentControl = true;
			this.showMeHowButton.TabIndex = 18;
			this.showMeHowButton.Text = null;
			this.showMeHowButton.TextAlignLocked = false;
			this.showMeHowButton.TextColorKey = null;
			this.showMeHowButton.TextDatabaseKey = "OmFed.ShowMeHow";
			this.showMeHowButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTextSmall;
			this.showMeHowButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.showMeHowButton.TextMargin = 0;
			this.showMeHowButton.TextOpacity = 255;
			this.showMeHowButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.showMeHowButton.TextUseParentText = false;
			this.showMeHowButton.Trimming = System.Drawing.StringTrimming.Word;
			this.showMeHowButton.UseVisualStyleBackColor = true;
			this.showMeHowButton.Click += new System.EventHandler(this.imageBox2_click);
			// 
			// FormDownloadPhoneAppInstructions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ButtonPlatformVisible = false;
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.showMeHowButton);
			this.Controls.Add(this.afterLabel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.orLabel);
			this.Controls.Add(this.imageBox2);
			this.Controls.Add(this.optionLabel2);
			this.Controls.Add(this.optionLabel1);
			this.Controls.Add(this.chooseLabel);
			this.Name = "FormDownloadPhoneAppInstructions";
			this.ShowInTaskbar = false;
			this.Text = "FormDownloadPhoneAppInstructions";
			this.Controls.SetChildIndex(this.chooseLabel, 0);
			this.Controls.SetChildIndex(this.optionLabel1, 0);
			this.Controls.SetChildIndex(this.optionLabel2, 0);
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.orLabel, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.afterLabel, 0);
			this.Controls.SetChildIndex(this.showMeHowButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

        }
		#endregion

		public void KioskViewActivated()
		{
			MyController.EnteringForm();

			// Both keys end in the model name; for model "Foo" they are "Wifi.AppName.Foo" and
			// "FormDownloadWifiApp.FooStore".
			string appNameKey = "Wifi.AppName." + MyController.PhoneModel;
			string appStoreKey = "FormDownloadWifiApp." + MyController.PhoneModel + "Store";
			// The navigator's "Instructions" attribute is itself used as the text key for the
			// heading.
			string text = TranslateAndBrand(_viewSettings.Navigator.GetAttribute("Instructions", ""), appNameKey, appStoreKey);
			MessageText = text;
			text = TranslateAndBrand("FormDownloadPhoneAppInstructions.Option1", appNameKey, appStoreKey);
			optionLabel1.Text = text;
			text = TranslateAndBrand("FormDownloadPhoneAppInstructions.Option2", appNameKey, appStoreKey);
			optionLabel2.Text = text;

			String QRStr = MyController.AppDownloadURL;
			ThoughtWorks.QRCode.Codec.QRCodeEncoder encoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
			encoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
			encoder.QRCodeScale = 4;
			encoder.QRCodeVersion = 0;
			encoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
			Bitmap bmp = encoder.Encode(QRStr);
			// The bitmap's size depends on the URL and the scale, so the box takes the bitmap's
			// size rather than the designer's 200x200.
			pictureBox1.Size = bmp.Size;
			pictureBox1.Image = bmp;
			// The QR code is centred horizontally on optionLabel1 and vertically on imageBox2.
			// With the designer values, cy = 247 + 106 = 353 and cx = 534 + 87 = 621, so a 132x132
			// bitmap lands at (555, 287).
			int cy = imageBox2.Location.Y + (imageBox2.Height / 2);
			int cx = optionLabel1.Location.X + (optionLabel1.Width / 2);
			pictureBox1.Location = new System.Drawing.Point(cx - pictureBox1.Width / 2, cy - pictureBox1.Height / 2);
			// This must run after the QR code is placed, since it reads its new Y. The label's
			// bottom is put 20 px above the code: 287 - 20 - 78 gives Y = 189.
			optionLabel1.Location = new System.Drawing.Point(optionLabel1.Location.X, pictureBox1.Location.Y - 20 - optionLabel1.Height);
			imageBox2.DatabaseKey = "WifiApp.Icon." + MyController.PhoneModel + "2";

			PlayAudio();
		}

		#region IKioskActionSettings Members

		/// <summary>
		/// The action button is always shown, with the Done graphic and the "got app" text.
		/// </summary>
		public bool ActionVisible { get { return true; } }

		public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }

		public string ActionTextKey { get { return "FormDownloadPhoneAppInstructions.GotApp"; } }

		#endregion

		private void confirmButton_Click(object sender, EventArgs e)
		{
			HandleAction();
		}

		/// <summary>
		/// Looks up the key's text and substitutes the app name and store name into it as the first
		/// and second values.
		/// </summary>
		private String TranslateAndBrand(String key, String appNameKey, String appStoreKey)
		{
			return MediaSupport.Instance.GetTextStringSubst(key, new string[] {
				MediaSupport.Instance.GetTextString(appNameKey),
				MediaSupport.Instance.GetTextString(appStoreKey)
			});
		}



		/// <summary>
		/// Handles clicks from both imageBox2 and showMeHowButton. The pop-up is disposed as soon
		/// as it closes. Only an OK result continues to HandleAction; Close leaves the form as it
		/// is.
		/// </summary>
		private void imageBox2_click(object sender, EventArgs e)
		{
			PopUpHelp ph = new PopUpHelp(
					"WIFI" + MyController.PhoneModel,
					1995,
					MyController.WifiStringSubsts);

			ph.ButtonLabelKey = "FormDownloadPhoneAppInstructions.GotApp";
			ph.BackgroundKey = "Dialog.PopUpHelpDialog.BigImage";
			ph.ImageHeight = 385;
			ph.ButtonLocation = new System.Drawing.Point(773, 22);
			ph.CancelButtonLocation = new System.Drawing.Point(773, 163);
			ph.CancelButtonKey = "Common.SmallCancelYellow2";
			ph.ButtonLabelLocation = new System.Drawing.Point(760, 108);
			ph.ButtonLabelSize = new System.Drawing.Size(105, 50);
			ph.CancelButtonLabelLocation = new System.Drawing.Point(760, 249);
			ph.CancelButtonLabelSize = new System.Drawing.Size(105, 50);
			ph.CancelButtonLabelKey = "Common.Close";
			ph.CancelButtonVisible = true;

			ph.AlignTextWithImage();
			DialogResult res = ph.ShowDialog(this);
			ph.Dispose();
			ph = null;
			if (res == DialogResult.OK)
			{
				HandleAction();
			}

		}


	}
}
