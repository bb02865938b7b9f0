/*
 * A full-screen 1920x1080 kiosk page that shows two numbered steps, each a panel with a label and
 * pictures. The layout is built by the designer method. When the page becomes active,
 * KioskViewActivated tells the controller the form is entered, fills in branded text and the
 * phone-specific app icon, and then hands off to the controller to wait for the phone.
 * KioskViewRemoved reports the exit back to the same controller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Instructions
{
    public class FormLaunchPhoneAppInstructionsXL : KioskFormBaseXL, 
                                                    IKioskViewTransition, 
                                                    IKioskViewTransition3, 
                                                    IKioskActionSettings
    {

        /// <summary>
        /// Uses an `as` cast, so it yields null when Controller does not implement this interface,
        /// and every call made through it would then fail.
        /// </summary>
        private FormLaunchPhoneAppInstructions.IController MyController
        {
            get { return Controller as FormLaunchPhoneAppInstructions.IController; }
        }

        /// <summary>
        /// Kept so that activation can read the navigator's "Instructions" attribute.
        /// </summary>
        protected ViewSettings _viewSettings;
		private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        private TransparentLabel step1Label;
        private ImageBox numberBox1;
        private TransparentLabel action1Label;
        private ImageBox appIconImage;
        private ImageBox step1Panel;
        private TransparentLabel step2Label;
        private ImageBox numberBox2;
        private TransparentLabel action2Label;
        private ImageBox kioskImage;
        private ImageBox step2Panel;
        private ImageBox launchImage3;
        private ImageBox launchImage2;
        private TransparentLabel launchLabel;

        public FormLaunchPhoneAppInstructionsXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
            InitializeComponent();

            _logger = new LoggingHelper("FormLaunchPhoneAppInstructions");

            _viewSettings = viewSettings;
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.launchLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.numberBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.action1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.appIconImage = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step1Panel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.numberBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.action2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.kioskImage = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step2Panel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.launchImage3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.launchImage2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // launchLabel
            // 
            this.launchLabel.DatabaseKey = "FormLaunchPhoneAppInstructionsXL.StartAndSelect";
            this.launchLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.launchLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence;
            this.launchLabel.ForeColor = System.Drawing.Color.White;
            this.launchLabel.IdentifierForControl = null;
            this.launchLabel.Location = new System.Drawing.Point(94, 138);
            this.launchLabel.Name = "launchLabel";
            this.launchLabel.Size = new System.Drawing.Size(629, 36);
            this.launchLabel.StaticContentControl = true;
            this.launchLabel.TabIndex = 8;
            this.launchLabel.Text = "label";
            this.launchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.launchLabel.TextAlignLocked = false;
            this.launchLabel.TextColorKey = null;
            this.launchLabel.TextDatabaseKey = "FormLaunchPhoneAppInstructionsXL.StartAndSelect";
            this.launchLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence;
            this.launchLabel.TextMargin = 0;
            this.launchLabel.TextOpacity = 255;
            this.launchLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.launchLabel.TextUseParentText = true;
            this.launchLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // step1Label
            // 
            this.step1Label.DatabaseKey = "WifiXL.Step1";
            this.step1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.step1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.step1Label.ForeColor = System.Drawing.Color.White;
            this.step1Label.IdentifierForControl = null;
            this.step1Label.Location = new System.Drawing.Point(239, 200);
            this.step1Label.Name = "step1Label";
            this.step1Label.Size = new System.Drawing.Size(39, 60);
            this.step1Label.StaticContentControl = true;
            this.step1Label.TabIndex = 38;
            this.step1Label.Text = "label";
            this.step1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step1Label.TextAlignLocked = false;
            this.step1Label.TextColorKey = "Dialog.TitleText";
            this.step1Label.TextDatabaseKey = "WifiXL.Step1";
            this.step1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.step1Label.TextMargin = 0;
            this.step1Label.TextOpacity = 255;
            this.step1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step1Label.TextUseParentText = true;
            this.step1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // numberBox1
            // 
            this.numberBox1.DatabaseKey = "Wifi.NumberBox";
            this.numberBox1.IdentifierForControl = "Wifi.NumberBox";
            this.numberBox1.Location = new System.Drawing.Point(238, 195);
            this.numberBox1.Name = "numberBox1";
            this.numberBox1.Size = new System.Drawing.Size(42, 42);
            this.numberBox1.StaticContentControl = false;
            this.numberBox1.TabIndex = 37;
            // 
            // action1Label
            // 
            this.action1Label.DatabaseKey = "";
            this.action1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.action1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.action1Label.ForeColor = System.Drawing.Color.White;
            this.action1Label.IdentifierForControl = null;
            this.action1Label.Location = new System.Drawing.Point(325, 200);
            this.action1Label.Name = "action1Label";
            this.action1Label.Size = new System.Drawing.Size(900, 63);
            this.action1Label.StaticContentControl = true;
            this.action1Label.TabIndex = 36;
            this.action1Label.Text = "Start app";
            this.action1Label.TextAlignLocked = false;
            this.action1Label.TextColorKey = "Dialog.TitleText";
            this.action1Label.TextDatabaseKey = "";
            this.action1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.action1Label.TextMargin = 0;
            this.action1Label.TextOpacity = 255;
            this.action1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.action1Label.TextUseParentText = true;
            this.action1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // appIconImage
            // 
            this.appIconImage.DatabaseKey = "WifiApp.Icon.Apple";
            this.appIconImage.IdentifierForControl = "WifiApp.Icon.Apple";
            this.appIconImage.Location = new System.Drawing.Point(315, 267);
            this.appIconImage.Name = "appIconImage";
            this.appIconImage.Size = new System.Drawing.Size(180, 180);
            this.appIconImage.StaticContentControl = false;
            this.appIconImage.TabIndex = 34;
            // 
            // step1Panel
            // 
            this.step1Panel.DatabaseKey = "FormDownloadPhoneAppInstructions.Panel";
            this.step1Panel.IdentifierForControl = "FormDownloadPhoneAppInstructions.Panel";
            this.step1Panel.Location = new System.Drawing.Point(232, 188);
            this.step1Panel.Name = "step1Panel";
            this.step1Panel.Size = new System.Drawing.Size(1016, 275);
            this.step1Panel.StaticContentControl = false;
            this.step1Panel.TabIndex = 35;
            // 
            // step2Label
            // 
            this.step2Label.DatabaseKey = "WifiXL.Step2";
            this.step2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.step2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.step2Label.ForeColor = System.Drawing.Color.White;
            this.step2Label.IdentifierForControl = null;
            this.step2Label.Location = new System.Drawing.Point(239, 496);
            this.step2Label.Name = "step2Label";
            this.step2Label.Size = new System.Drawing.Size(39, 60);
            this.step2Label.StaticContentControl = true;
            this.step2Label.TabIndex = 44;
            this.step2Label.Text = "label";
            this.step2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step2Label.TextAlignLocked = false;
            this.step2Label.TextColorKey = "Dialog.TitleText";
            this.step2Label.TextDatabaseKey = "WifiXL.Step2";
            this.step2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.step2Label.TextMargin = 0;
            this.step2Label.TextOpacity = 255;
            this.step2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step2Label.TextUseParentText = true;
            this.step2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // numberBox2
            // 
            this.numberBox2.DatabaseKey = "Wifi.NumberBox";
            this.numberBox2.IdentifierForControl = "Wifi.NumberBox";
            this.numberBox2.Location = new System.Drawing.Point(238, 491);
            this.numberBox2.Name = "numberBox2";
            this.numberBox2.Size = new System.Drawing.Size(42, 42);
            this.numberBox2.StaticContentControl = false;
            this.numberBox2.TabIndex = 43;
            // 
            // action2Label
            // 
            this.action2Label.DatabaseKey = "FormLaunchPhoneAppInstructionsXL.SelectYourPictures";
            this.action2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.action2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.action2Label.ForeColor = System.Drawing.Color.White;
            this.action2Label.IdentifierForControl = null;
            this.action2Label.Location = new System.Drawing.Point(325, 496);
            this.action2Label.Name = "action2Label";
            this.action2Label.Size = new System.Drawing.Size(900, 63);
            this.action2Label.StaticContentControl = true;
            this.action2Label.TabIndex = 42;
            this.action2Label.Text = "label";
            this.action2Label.TextAlignLocked = false;
            this.action2Label.TextColorKey = "Dialog.TitleText";
            this.action2Label.TextDatabaseKey = "FormLaunchPhoneAppInstructionsXL.SelectYourPictures";
            this.action2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large_Dialog_Sentence_Centered;
            this.action2Label.TextMargin = 0;
            this.action2Label.TextOpacity = 255;
            this.action2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.action2Label.TextUseParentText = true;
            this.action2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // kioskImage
            // 
            this.kioskImage.DatabaseKey = "Wifi.KioskImage";
            this.kioskImage.IdentifierForControl = "Wifi.KioskImage";
            this.kioskImage.Location = new System.Drawing.Point(315, 563);
            this.kioskImage.Name = "kioskImage";
            this.kioskImage.Size = new System.Drawing.Size(180, 180);
            this.kioskImage.StaticContentControl = false;
            this.kioskImage.TabIndex = 40;
            // 
            // step2Panel
            // 
            this.step2Panel.DatabaseKey = "FormDownloadPhoneAppInstructions.Panel";
            this.step2Panel.IdentifierForControl = "FormDownloadPhoneAppInstructions.Panel";
            this.step2Panel.Location = new System.Drawing.Point(232, 485);
            this.step2Panel.Name = "step2Panel";
            this.step2Panel.Size = new System.Drawing.Size(1016, 275);
            this.step2Panel.StaticContentControl = false;
            this.step2Panel.TabIndex = 41;
            // 
            // launchImage3
            // 
            this.launchImage3.DatabaseKey = "FormLaunchPhoneAppInstructions.App";
            this.launchImage3.IdentifierForControl = "FormLaunchPhoneAppInstructions.App";
            this.launchImage3.Location = new System.Drawing.Point(875, 267);
            this.launchImage3.Name = "launchImage3";
            this.launchImage3.Size = new System.Drawing.Size(300, 180);
            this.launchImage3.StaticContentControl = false;
            this.launchImage3.TabIndex = 46;
            // 
            // launchImage2
            // 
            this.launchImage2.DatabaseKey = "FormLaunchPhoneAppInstructions.Arrow";
            this.launchImage2.IdentifierForControl = "FormLaunchPhoneAppInstructions.Arrow";
            this.launchImage2.Location = new System.Drawing.Point(643, 310);
            this.launchImage2.Name = "launchImage2";
            this.launchImage2.Size = new System.Drawing.Size(111, 91);
            this.launchImage2.StaticContentControl = false;
            this.launchImage2.TabIndex = 45;
            // 
            // FormLaunchPhoneAppInstructionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.launchImage3);
            this.Controls.Add(this.launchImage2);
            this.Controls.Add(this.step2Label);
            this.Controls.Add(this.numberBox2);
            this.Controls.Add(this.action2Label);
            this.Controls.Add(this.kioskImage);
            this.Controls.Add(this.step2Panel);
            this.Controls.Add(this.step1Label);
            this.Controls.Add(this.numberBox1);
            this.Controls.Add(this.action1Label);
            this.Controls.Add(this.appIconImage);
            this.Controls.Add(this.step1Panel);
            this.Controls.Add(this.launchLabel);
            this.Name = "FormLaunchPhoneAppInstructionsXL";
            this.ShowInTaskbar = false;
            this.Text = "FormLaunchPhoneAppInstructions";
            this.Controls.SetChildIndex(this.launchLabel, 0);
            this.Controls.SetChildIndex(this.step1Panel, 0);
            this.Controls.SetChildIndex(this.appIconImage, 0);
            this.Controls.SetChildIndex(this.action1Label, 0);
            this.Controls.SetChildIndex(this.numberBox1, 0);
            this.Controls.SetChildIndex(this.step1Label, 0);
            this.Controls.SetChildIndex(this.step2Panel, 0);
            this.Controls.SetChildIndex(this.kioskImage, 0);
            this.Controls.SetChildIndex(this.action2Label, 0);
            this.Controls.SetChildIndex(this.numberBox2, 0);
            this.Controls.SetChildIndex(this.step2Label, 0);
            this.Controls.SetChildIndex(this.launchImage2, 0);
            this.Controls.SetChildIndex(this.launchImage3, 0);
            this.ResumeLayout(false);

        }
		#endregion

        #region IKioskViewTransition Members (Transition In)

        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            // The key is cleared before Text is set. This replaces the designer's "Start app"
            // placeholder with the translated and branded string.
            action1Label.TextDatabaseKey = null;
            action1Label.Text = TranslateAndBrand("FormLaunchPhoneAppInstructionsXL.StartApp");

            // The icon key is built from the phone model. For example, a model of "Apple" gives
            // "WifiApp.Icon.Apple", which is the designer default.
            string appIconKey = "WifiApp.Icon." + MyController.PhoneModel;
            appIconImage.DatabaseKey = appIconKey;

            // The navigator attribute is itself a text key. An empty string is passed on when the
            // attribute is absent.
            string instructions = TranslateAndBrand(_viewSettings.Navigator.GetAttribute(
                "Instructions", ""));
            MessageText = instructions;

            // Called last, after all screen text and images are assigned.
            MyController.WaitForPhone();
        }

        #endregion

        #region IKioskViewTransition3 Members (Transition Out)
        public bool ActionVisible
        {
            get
            {
                return false;
            }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Continue"; }
        }

        /// <summary>
        /// Looks up the text for a key through the MediaSupport singleton, applying the
        /// controller's WifiStringSubsts substitutions.
        /// </summary>
        string TranslateAndBrand(string key)
        {
            return MediaSupport.Instance.GetTextStringSubst(key, MyController.WifiStringSubsts);
        }

        /// <summary>
        /// Pairs with the EnteringForm call made on activation.
        /// </summary>
        public void KioskViewRemoved()
        {
            MyController.LeavingForm();
        }
        #endregion
    }
}
