/*
 * Shows a kiosk screen telling the user how to get the phone app for the controller's phone model.
 * On activation it fills the header and two option labels with translated text that has the app
 * name and store name substituted in. It then encodes the controller's download URL as a QR code
 * bitmap and places it on a padded background, vertically centred on imageBox2. The Done action
 * and an OK from the help pop-up both end in HandleAction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// Instructions for downloading the phone app.
	/// </summary>
	public partial class FormDownloadPhoneAppInstructionsXL : KioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
	{
        private LoggingHelper _logger;

        public FormDownloadPhoneAppInstructionsXL(ViewSettings viewSettings) : base (viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            _logger = new LoggingHelper("FormDownloadPhoneAppInstructions");
            // Kept so KioskViewActivated can read the navigator's "Instructions" attribute, which
            // supplies the header text key.
            _viewSettings = viewSettings;
            
		}

        #region IKioskViewTransition
        protected ViewSettings _viewSettings;

        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            // Keys are built from the phone model; for model "X" they are "Wifi.AppName.X" and
            // "FormDownloadWifiApp.XStore".
            string appNameKey = "Wifi.AppName." + MyController.PhoneModel;
            string phoneAppStoreKey = "FormDownloadWifiApp." + MyController.PhoneModel + "Store";

            // set instruction header text
            string message = TranslateAndBrand(_viewSettings.Navigator.GetAttribute("Instructions", ""), appNameKey, phoneAppStoreKey);
            MessageText = message;

            // set instruction body text
            message = TranslateAndBrand("FormDownloadPhoneAppInstructions.Option1", appNameKey, phoneAppStoreKey);
            optionLabel1.Text = message;

            message = TranslateAndBrand("FormDownloadPhoneAppInstructions.Option2", appNameKey, phoneAppStoreKey);
            optionLabel2.Text = message;

            // we point to another phoneAppStoreKey here since we want to use 4x6 variant of the image
            phoneAppStoreKey = "FormDownloadPhoneAppInstructions.More.Store." + MyController.PhoneModel;

            message = TranslateAndBrand("FormDownloadPhoneAppInstructions.More.Option2", appNameKey, phoneAppStoreKey);
           
            // show QR Code
            string url = MyController.AppDownloadURL;
            ThoughtWorks.QRCode.Codec.QRCodeEncoder encoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            encoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            // Each QR module is drawn as a 4 by 4 pixel block, so the bitmap's size grows with the
            // amount of data.
            encoder.QRCodeScale = 4; 
            encoder.QRCodeVersion = 0; 
            // Level M error correction lets the code still be read with roughly 15% of it damaged.
            encoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;

            Bitmap image = encoder.Encode(url);
            // The picture box takes the bitmap's exact size, so the code is shown unscaled.
            pictureBox1.Size = image.Size;
            pictureBox1.Image = image;
            // The background is 32 pixels wider and taller than the code, leaving a 16 pixel
            // margin on each side.
            qrBackground.Size = new Size(pictureBox1.Size.Width + QRBackgroundPadPixels, pictureBox1.Size.Height + QRBackgroundPadPixels );

            {
                // position image based on text labels and boxes
                Point loc = imageBox2.Location;
                int xPos = optionLabel1.Location.X;

                int centerLogo = loc.Y + imageBox2.Height / 2;
                // Centres the code on imageBox2; with imageBox2 at Y=100 and height 200, centre is
                // 200, and a 140 pixel code gets Y=130.
                int yPos = centerLogo - (pictureBox1.Height / 2);

                pictureBox1.Location = new Point(xPos, yPos);
                // Shifting by half the pad keeps the code centred within its background.
                qrBackground.Location = new Point(pictureBox1.Location.X - QRBackgroundPadPixels / 2, pictureBox1.Location.Y - QRBackgroundPadPixels / 2);
            }

            imageBox2.DatabaseKey = "WifiApp.Store." + MyController.PhoneModel;
        }
        #endregion

        #region IKioskActionSettings

        public bool ActionVisible { get { return true; } }
        public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }

        public string ActionTextKey { get { return "FormDownloadPhoneAppInstructions.GotApp"; } }

        #endregion
        private void confirmButton_Click(object sender, System.EventArgs e)
        {
            HandleAction();
        }

        private string TranslateAndBrand(string key, string appNameKey, string appStoreKey)
        {
            // Substitution values are passed in fixed order: translated app name first, then
            // translated store name.
            return MediaSupport.Instance.GetTextStringSubst(key, new string[] { MediaSupport.Instance.GetTextString(appNameKey), MediaSupport.Instance.GetTextString(appStoreKey) });
        }

        private void tipsButton_Click(object sender, System.EventArgs e)
        {
            PlayAudio();
            FormDownloadPhoneAppInstructions.IController controller = MyController;

            DialogResult dr;
            // The using block disposes the pop-up once ShowDialog returns; its result is kept in
            // dr for the check below.
            using (OnlineHelp.PopUpHelpXL formHelp = new OnlineHelp.PopUpHelpXL("WIFI" + MyController.PhoneModel, 1995, controller.WifiStringSubsts))
            {
                formHelp.ButtonLabelKey = "FormDownloadPhoneAppInstructions.GotApp";
                dr = formHelp.ShowDialog(this);
            }

            // Only OK continues; any other result leaves the user on this screen.
            if (dr == DialogResult.OK)
            {
                HandleAction();
            }
        }

        protected override void HandleShowTips()
        {
            // The base class's tips request takes the same path as pressing the tips button.
            tipsButton_Click(this, EventArgs.Empty);
        }

        private FormDownloadPhoneAppInstructions.IController MyController { get { return Controller as FormDownloadPhoneAppInstructions.IController; } }
        /// <summary>
        /// Total padding in pixels, split evenly between opposite sides.
        /// </summary>
        int QRBackgroundPadPixels = 32;
    }
}
