/*
 * A kiosk screen that walks a phone user through numbered steps for joining the kiosk's Wi-Fi,
 * then shows the network name and password once the controller reports the access point ready.
 * Activation puts the network info into a "preparing" state, picks images for the phone model and
 * can fold step 2 away. A one-shot timer then hands off to two chained BeginInvoke calls on the UI
 * thread. Depending on ShowWaitDialog, the wait for the access point either blocks the UI thread
 * behind a message box or runs on a background thread that marshals the display back with Invoke.
 * The controller gets EnteringForm during activation and LeavingForm on removal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Threading;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Instructions
{
    public class FormConnectWifiInstructionsXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
    {
        protected ViewSettings _viewSettings;

        private System.ComponentModel.Container components = null;

        private LoggingHelper _logger;
        private TransparentLabel settingsMenuLabel;
        private TransparentLabel instrLabel1;
        private TransparentLabel instrLabel2;
        /// <summary>
        /// One-shot timer created on each activation; the Elapsed handler stops, disposes and
        /// clears it before moving on.
        /// </summary>
        private System.Timers.Timer _kickme;
        private TransparentLabel action1Label;
        private ImageBox settingsImage;
        private ImageBox step1Panel;
        private ImageBox numberBox1;
        private TransparentLabel step1Label;
        private TransparentLabel step2Label;
        private ImageBox numberBox2;
        private TransparentLabel action2Label;
        private ImageBox wifiImage;
        private ImageBox step2Panel;
        private TransparentLabel step3Label;
        private ImageBox numberBox3;
        private TransparentLabel password;
        private TransparentLabel passwordHeaderLabel;
        private TransparentLabel ssidLabel;
        private TransparentLabel ssidHeaderLabel;
        private TransparentLabel action3Label;
        private ImageBox step3Panel;
        private BorderPanel networkInfoPanel;
        private TransparentLabel preparingLabel;

        /// <summary>
        /// Non-modal "turning on" box, created only when ShowWaitDialog is true and disposed once
        /// the blocking wait returns.
        /// </summary>
        private KioskMessageBoxXL _turnOnDialog;

        /// <summary>
        /// Chooses between the blocking wait behind a dialog (true) and the background-thread wait
        /// (false, the default).
        /// </summary>
        private bool ShowWaitDialog { get; set; }
        /// <summary>
        /// Uses "as", so this yields null when the controller does not implement
        /// FormConnectWifiInstructions.IController.
        /// </summary>
        private FormConnectWifiInstructions.IController MyController { get { return Controller as FormConnectWifiInstructions.IController; } }

        public FormConnectWifiInstructionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            _logger = new LoggingHelper("FormConnectWifiInstructions");

            _viewSettings = viewSettings;

            MessageTextKey = viewSettings.Navigator.GetAttribute("Instructions", "");

			try {
                // bool.Parse accepts "true" or "false" in any case; text such as "yes" throws
                // FormatException, which the catch swallows, leaving ShowWaitDialog false.
                string text = _viewSettings.Navigator.GetAttribute("ShowWaitDialog", "");
                if (text != null)
                {
                    ShowWaitDialog = bool.Parse(text);
                }
            }
            catch
            {
                // the setting is optional, and we don't care if it isn't present, or if it isn't valid
            }

            // Unlike ShowWaitDialog, this uses TryParse, so missing or invalid text leaves
            // OmitStep2 at false without an exception.
            string val = viewSettings.Navigator.GetAttribute("OmitStep2", "");
            bool temp;
            if (val != null && Boolean.TryParse(val, out temp))
            {
                OmitStep2 = temp;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
            this.settingsMenuLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.instrLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.instrLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.action1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.settingsImage = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step1Panel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.numberBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.numberBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.action2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.wifiImage = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step2Panel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.step3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.numberBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.password = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.passwordHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssidLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssidHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.action3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.step3Panel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.networkInfoPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.preparingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // settingsMenuLabel
            // 
            this.settingsMenuLabel.DatabaseKey = "FormConnectWifiInstructionsXL.AccessNetworkSettings";
            this.settingsMenuLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.settingsMenuLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.settingsMenuLabel.ForeColor = System.Drawing.Color.White;
            this.settingsMenuLabel.IdentifierForControl = null;
            this.settingsMenuLabel.Location = new System.Drawing.Point(94, 138);
            this.settingsMenuLabel.Name = "settingsMenuLabel";
            this.settingsMenuLabel.Size = new System.Drawing.Size(850, 36);
            this.settingsMenuLabel.StaticContentControl = true;
            this.settingsMenuLabel.TabIndex = 8;
            this.settingsMenuLabel.Text = "label";
            this.settingsMenuLabel.TextAlignLocked = false;
            this.settingsMenuLabel.TextColorKey = null;
            this.settingsMenuLabel.TextDatabaseKey = "FormConnectWifiInstructionsXL.AccessNetworkSettings";
            this.settingsMenuLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.settingsMenuLabel.TextMargin = 0;
            this.settingsMenuLabel.TextOpacity = 255;
            this.settingsMenuLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.settingsMenuLabel.TextUseParentText = true;
            this.settingsMenuLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // instrLabel1
            // 
            this.instrLabel1.DatabaseKey = "FormConnectWifiInstructions.Instr.1";
            this.instrLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.instrLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BT;
            this.instrLabel1.ForeColor = System.Drawing.Color.White;
            this.instrLabel1.IdentifierForControl = null;
            this.instrLabel1.Location = new System.Drawing.Point(659, 343);
            this.instrLabel1.Name = "instrLabel1";
            this.instrLabel1.Size = new System.Drawing.Size(142, 54);
            this.instrLabel1.StaticContentControl = true;
            this.instrLabel1.TabIndex = 17;
            this.instrLabel1.Text = "label";
            this.instrLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.instrLabel1.TextAlignLocked = false;
            this.instrLabel1.TextColorKey = null;
            this.instrLabel1.TextDatabaseKey = "FormConnectWifiInstructions.Instr.1";
            this.instrLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BT;
            this.instrLabel1.TextMargin = 0;
            this.instrLabel1.TextOpacity = 255;
            this.instrLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instrLabel1.TextUseParentText = true;
            this.instrLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // instrLabel2
            // 
            this.instrLabel2.DatabaseKey = "FormConnectWifiInstructions.Instr.2";
            this.instrLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.instrLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BT;
            this.instrLabel2.ForeColor = System.Drawing.Color.White;
            this.instrLabel2.IdentifierForControl = null;
            this.instrLabel2.Location = new System.Drawing.Point(946, 343);
            this.instrLabel2.Name = "instrLabel2";
            this.instrLabel2.Size = new System.Drawing.Size(142, 54);
            this.instrLabel2.StaticContentControl = true;
            this.instrLabel2.TabIndex = 18;
            this.instrLabel2.Text = "label";
            this.instrLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.instrLabel2.TextAlignLocked = false;
            this.instrLabel2.TextColorKey = null;
            this.instrLabel2.TextDatabaseKey = "FormConnectWifiInstructions.Instr.2";
            this.instrLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BT;
            this.instrLabel2.TextMargin = 0;
            this.instrLabel2.TextOpacity = 255;
            this.instrLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instrLabel2.TextUseParentText = true;
            this.instrLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // action1Label
            // 
            this.action1Label.DatabaseKey = "FormConnectWifiInstructionsXL.Instr.1";
            this.action1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.action1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.action1Label.ForeColor = System.Drawing.Color.White;
            this.action1Label.IdentifierForControl = null;
            this.action1Label.Location = new System.Drawing.Point(325, 200);
            this.action1Label.Name = "action1Label";
            this.action1Label.Size = new System.Drawing.Size(900, 63);
            this.action1Label.StaticContentControl = true;
            this.action1Label.TabIndex = 31;
            this.action1Label.Text = "label";
            this.action1Label.TextAlignLocked = false;
            this.action1Label.TextColorKey = "Dialog.TitleText";
            this.action1Label.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.1";
            this.action1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.action1Label.TextMargin = 0;
            this.action1Label.TextOpacity = 255;
            this.action1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.action1Label.TextUseParentText = true;
            this.action1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // settingsImage
            // 
            this.settingsImage.DatabaseKey = "FormConnectWifiInstructions.Settings.Apple";
            this.settingsImage.IdentifierForControl = "FormConnectWifiInstructions.Settings.Apple";
            this.settingsImage.Location = new System.Drawing.Point(315, 267);
            this.settingsImage.Name = "settingsImage";
            this.settingsImage.Size = new System.Drawing.Size(180, 180);
            this.settingsImage.StaticContentControl = false;
            this.settingsImage.TabIndex = 29;
            // 
            // step1Panel
            // 
            this.step1Panel.DatabaseKey = "FormDownloadPhoneAppInstructions.Panel";
            this.step1Panel.IdentifierForControl = "FormDownloadPhoneAppInstructions.Panel";
            this.step1Panel.Location = new System.Drawing.Point(232, 188);
            this.step1Panel.Name = "step1Panel";
            this.step1Panel.Size = new System.Drawing.Size(1016, 275);
            this.step1Panel.StaticContentControl = false;
            this.step1Panel.TabIndex = 30;
            // 
            // numberBox1
            // 
            this.numberBox1.DatabaseKey = "Wifi.NumberBox";
            this.numberBox1.IdentifierForControl = "Wifi.NumberBox";
            this.numberBox1.Location = new System.Drawing.Point(238, 195);
            this.numberBox1.Name = "numberBox1";
            this.numberBox1.Size = new System.Drawing.Size(42, 42);
            this.numberBox1.StaticContentControl = false;
            this.numberBox1.TabIndex = 32;
            // 
            // step1Label
            // 
            this.step1Label.DatabaseKey = "WifiXL.Step1";
            this.step1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.step1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.step1Label.ForeColor = System.Drawing.Color.White;
            this.step1Label.IdentifierForControl = null;
            this.step1Label.Location = new System.Drawing.Point(239, 200);
            this.step1Label.Name = "step1Label";
            this.step1Label.Size = new System.Drawing.Size(39, 60);
            this.step1Label.StaticContentControl = true;
            this.step1Label.TabIndex = 33;
            this.step1Label.Text = "label";
            this.step1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step1Label.TextAlignLocked = false;
            this.step1Label.TextColorKey = "Dialog.TitleText";
            this.step1Label.TextDatabaseKey = "WifiXL.Step1";
            this.step1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.step1Label.TextMargin = 0;
            this.step1Label.TextOpacity = 255;
            this.step1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step1Label.TextUseParentText = true;
            this.step1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // step2Label
            // 
            this.step2Label.DatabaseKey = "WifiXL.Step2";
            this.step2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.step2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.step2Label.ForeColor = System.Drawing.Color.White;
            this.step2Label.IdentifierForControl = null;
            this.step2Label.Location = new System.Drawing.Point(239, 496);
            this.step2Label.Name = "step2Label";
            this.step2Label.Size = new System.Drawing.Size(39, 60);
            this.step2Label.StaticContentControl = true;
            this.step2Label.TabIndex = 38;
            this.step2Label.Text = "label";
            this.step2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step2Label.TextAlignLocked = false;
            this.step2Label.TextColorKey = "Dialog.TitleText";
            this.step2Label.TextDatabaseKey = "WifiXL.Step2";
            this.step2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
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
            this.numberBox2.TabIndex = 37;
            // 
            // action2Label
            // 
            this.action2Label.DatabaseKey = "FormConnectWifiInstructionsXL.Instr.2";
            this.action2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.action2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.action2Label.ForeColor = System.Drawing.Color.White;
            this.action2Label.IdentifierForControl = null;
            this.action2Label.Location = new System.Drawing.Point(325, 496);
            this.action2Label.Name = "action2Label";
            this.action2Label.Size = new System.Drawing.Size(900, 63);
            this.action2Label.StaticContentControl = true;
            this.action2Label.TabIndex = 36;
            this.action2Label.Text = "label";
            this.action2Label.TextAlignLocked = false;
            this.action2Label.TextColorKey = "Dialog.TitleText";
            this.action2Label.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.2";
            this.action2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.action2Label.TextMargin = 0;
            this.action2Label.TextOpacity = 255;
            this.action2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.action2Label.TextUseParentText = true;
            this.action2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // wifiImage
            // 
            this.wifiImage.DatabaseKey = "FormConnectWifiInstructions.Wireless.Apple";
            this.wifiImage.IdentifierForControl = "FormConnectWifiInstructions.Wireless.Apple";
            this.wifiImage.Location = new System.Drawing.Point(315, 563);
            this.wifiImage.Name = "wifiImage";
            this.wifiImage.Size = new System.Drawing.Size(180, 180);
            this.wifiImage.StaticContentControl = false;
            this.wifiImage.TabIndex = 34;
            // 
            // step2Panel
            // 
            this.step2Panel.DatabaseKey = "FormDownloadPhoneAppInstructions.Panel";
            this.step2Panel.IdentifierForControl = "FormDownloadPhoneAppInstructions.Panel";
            this.step2Panel.Location = new System.Drawing.Point(232, 485);
            this.step2Panel.Name = "step2Panel";
            this.step2Panel.Size = new System.Drawing.Size(1016, 275);
            this.step2Panel.StaticContentControl = false;
            this.step2Panel.TabIndex = 35;
            // 
            // step3Label
            // 
            this.step3Label.DatabaseKey = "WifiXL.Step3";
            this.step3Label.Font = new System.Drawing.Font("Arial", 10F);
            this.step3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.step3Label.ForeColor = System.Drawing.Color.White;
            this.step3Label.IdentifierForControl = null;
            this.step3Label.Location = new System.Drawing.Point(7, 11);
            this.step3Label.Name = "step3Label";
            this.step3Label.Size = new System.Drawing.Size(39, 60);
            this.step3Label.StaticContentControl = true;
            this.step3Label.TabIndex = 48;
            this.step3Label.Text = "label";
            this.step3Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.step3Label.TextAlignLocked = false;
            this.step3Label.TextColorKey = "Dialog.TitleText";
            this.step3Label.TextDatabaseKey = "WifiXL.Step3";
            this.step3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.step3Label.TextMargin = 0;
            this.step3Label.TextOpacity = 255;
            this.step3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.step3Label.TextUseParentText = true;
            this.step3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // numberBox3
            // 
            this.numberBox3.DatabaseKey = "Wifi.NumberBox";
            this.numberBox3.IdentifierForControl = "Wifi.NumberBox";
            this.numberBox3.Location = new System.Drawing.Point(6, 6);
            this.numberBox3.Name = "numberBox3";
            this.numberBox3.Size = new System.Drawing.Size(42, 42);
            this.numberBox3.StaticContentControl = false;
            this.numberBox3.TabIndex = 47;
            // 
            // password
            // 
            this.password.DatabaseKey = "";
            this.password.Font = new System.Drawing.Font("Arial", 10F);
            this.password.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BB;
            this.password.ForeColor = System.Drawing.Color.White;
            this.password.IdentifierForControl = null;
            this.password.Location = new System.Drawing.Point(124, 212);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(300, 30);
            this.password.StaticContentControl = true;
            this.password.TabIndex = 42;
            this.password.Text = "label";
            this.password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.password.TextAlignLocked = false;
            this.password.TextColorKey = null;
            this.password.TextDatabaseKey = "";
            this.password.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BB;
            this.password.TextMargin = 0;
            this.password.TextOpacity = 255;
            this.password.TextTrimming = System.Drawing.StringTrimming.Word;
            this.password.TextUseParentText = true;
            this.password.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // passwordHeaderLabel
            // 
            this.passwordHeaderLabel.DatabaseKey = "FormConnectWifi.Password";
            this.passwordHeaderLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.passwordHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.passwordHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.passwordHeaderLabel.IdentifierForControl = null;
            this.passwordHeaderLabel.Location = new System.Drawing.Point(124, 182);
            this.passwordHeaderLabel.Name = "passwordHeaderLabel";
            this.passwordHeaderLabel.Size = new System.Drawing.Size(300, 30);
            this.passwordHeaderLabel.StaticContentControl = true;
            this.passwordHeaderLabel.TabIndex = 41;
            this.passwordHeaderLabel.Text = "label";
            this.passwordHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.passwordHeaderLabel.TextAlignLocked = false;
            this.passwordHeaderLabel.TextColorKey = "Dialog.TitleText";
            this.passwordHeaderLabel.TextDatabaseKey = "FormConnectWifi.Password";
            this.passwordHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.passwordHeaderLabel.TextMargin = 0;
            this.passwordHeaderLabel.TextOpacity = 255;
            this.passwordHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.passwordHeaderLabel.TextUseParentText = true;
            this.passwordHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssidLabel
            // 
            this.ssidLabel.DatabaseKey = "";
            this.ssidLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ssidLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BB;
            this.ssidLabel.ForeColor = System.Drawing.Color.White;
            this.ssidLabel.IdentifierForControl = null;
            this.ssidLabel.Location = new System.Drawing.Point(124, 132);
            this.ssidLabel.Name = "ssidLabel";
            this.ssidLabel.Size = new System.Drawing.Size(505, 30);
            this.ssidLabel.StaticContentControl = true;
            this.ssidLabel.TabIndex = 43;
            this.ssidLabel.Text = "label";
            this.ssidLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ssidLabel.TextAlignLocked = false;
            this.ssidLabel.TextColorKey = null;
            this.ssidLabel.TextDatabaseKey = "";
            this.ssidLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal24BB;
            this.ssidLabel.TextMargin = 0;
            this.ssidLabel.TextOpacity = 255;
            this.ssidLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssidLabel.TextUseParentText = true;
            this.ssidLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssidHeaderLabel
            // 
            this.ssidHeaderLabel.DatabaseKey = "FormConnectWifi.SSID";
            this.ssidHeaderLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ssidHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.ssidHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.ssidHeaderLabel.IdentifierForControl = null;
            this.ssidHeaderLabel.Location = new System.Drawing.Point(124, 102);
            this.ssidHeaderLabel.Name = "ssidHeaderLabel";
            this.ssidHeaderLabel.Size = new System.Drawing.Size(300, 30);
            this.ssidHeaderLabel.StaticContentControl = true;
            this.ssidHeaderLabel.TabIndex = 40;
            this.ssidHeaderLabel.Text = "label";
            this.ssidHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ssidHeaderLabel.TextAlignLocked = false;
            this.ssidHeaderLabel.TextColorKey = "Dialog.TitleText";
            this.ssidHeaderLabel.TextDatabaseKey = "FormConnectWifi.SSID";
            this.ssidHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.ssidHeaderLabel.TextMargin = 0;
            this.ssidHeaderLabel.TextOpacity = 255;
            this.ssidHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssidHeaderLabel.TextUseParentText = true;
            this.ssidHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // action3Label
            // 
            this.action3Label.DatabaseKey = "";
            this.action3Label.Font = new System.Drawing.Font("Arial", 10F);
            this.action3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.action3Label.ForeColor = System.Drawing.Color.White;
            this.action3Label.IdentifierForControl = null;
            this.action3Label.Location = new System.Drawing.Point(93, 12);
            this.action3Label.Name = "action3Label";
            this.action3Label.Size = new System.Drawing.Size(900, 63);
            this.action3Label.StaticContentControl = true;
            this.action3Label.TabIndex = 39;
            this.action3Label.Text = "";
            this.action3Label.TextAlignLocked = false;
            this.action3Label.TextColorKey = "Dialog.TitleText";
            this.action3Label.TextDatabaseKey = "";
            this.action3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal40BT;
            this.action3Label.TextMargin = 0;
            this.action3Label.TextOpacity = 255;
            this.action3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.action3Label.TextUseParentText = true;
            this.action3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // step3Panel
            // 
            this.step3Panel.DatabaseKey = "FormDownloadPhoneAppInstructions.Panel";
            this.step3Panel.IdentifierForControl = "FormDownloadPhoneAppInstructions.Panel";
            this.step3Panel.Location = new System.Drawing.Point(232, 780);
            this.step3Panel.Name = "step3Panel";
            this.step3Panel.Size = new System.Drawing.Size(1016, 275);
            this.step3Panel.StaticContentControl = false;
            this.step3Panel.TabIndex = 46;
            // 
            // networkInfoPanel
            // 
            this.networkInfoPanel.DatabaseKey = "Wifi.NetworkInfoPanel";
            this.networkInfoPanel.Location = new System.Drawing.Point(93, 86);
            this.networkInfoPanel.Name = "networkInfoPanel";
            this.networkInfoPanel.Size = new System.Drawing.Size(577, 167);
            this.networkInfoPanel.TabIndex = 49;
            // 
            // preparingLabel
            // 
            this.preparingLabel.DatabaseKey = "Wifi.PreparingAP";
            this.preparingLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.preparingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.preparingLabel.ForeColor = System.Drawing.Color.White;
            this.preparingLabel.IdentifierForControl = null;
            this.preparingLabel.Location = new System.Drawing.Point(0, 65);
            this.preparingLabel.Name = "preparingLabel";
            this.preparingLabel.Size = new System.Drawing.Size(1016, 164);
            this.preparingLabel.StaticContentControl = true;
            this.preparingLabel.TabIndex = 50;
            this.preparingLabel.Text = "label";
            this.preparingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.preparingLabel.TextAlignLocked = false;
            this.preparingLabel.TextColorKey = null;
            this.preparingLabel.TextDatabaseKey = "Wifi.PreparingAP";
            this.preparingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal28BT;
            this.preparingLabel.TextMargin = 0;
            this.preparingLabel.TextOpacity = 255;
            this.preparingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.preparingLabel.TextUseParentText = true;
            this.preparingLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.preparingLabel.Visible = false;
            // 
            // FormConnectWifiInstructionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.step3Panel.Controls.Add(this.preparingLabel);
            this.step3Panel.Controls.Add(this.password);
            this.step3Panel.Controls.Add(this.passwordHeaderLabel);
            this.step3Panel.Controls.Add(this.ssidLabel);
            this.step3Panel.Controls.Add(this.ssidHeaderLabel);
            this.step3Panel.Controls.Add(this.networkInfoPanel);
            this.step3Panel.Controls.Add(this.step3Label);
            this.step3Panel.Controls.Add(this.numberBox3);
            this.step3Panel.Controls.Add(this.action3Label);
            this.Controls.Add(this.step3Panel);
            this.Controls.Add(this.step2Label);
            this.Controls.Add(this.numberBox2);
            this.Controls.Add(this.action2Label);
            this.Controls.Add(this.wifiImage);
            this.Controls.Add(this.step2Panel);
            this.Controls.Add(this.step1Label);
            this.Controls.Add(this.numberBox1);
            this.Controls.Add(this.action1Label);
            this.Controls.Add(this.settingsImage);
            this.Controls.Add(this.step1Panel);
            this.Controls.Add(this.instrLabel2);
            this.Controls.Add(this.instrLabel1);
            this.Controls.Add(this.settingsMenuLabel);
            this.Name = "FormConnectWifiInstructionsXL";
            this.ShowInTaskbar = false;
            this.Text = "FormConnectWifiInstructions";
            this.Controls.SetChildIndex(this.settingsMenuLabel, 0);
            this.Controls.SetChildIndex(this.instrLabel1, 0);
            this.Controls.SetChildIndex(this.instrLabel2, 0);
            this.Controls.SetChildIndex(this.step1Panel, 0);
            this.Controls.SetChildIndex(this.settingsImage, 0);
            this.Controls.SetChildIndex(this.action1Label, 0);
            this.Controls.SetChildIndex(this.numberBox1, 0);
            this.Controls.SetChildIndex(this.step1Label, 0);
            this.Controls.SetChildIndex(this.step2Panel, 0);
            this.Controls.SetChildIndex(this.wifiImage, 0);
            this.Controls.SetChildIndex(this.action2Label, 0);
            this.Controls.SetChildIndex(this.numberBox2, 0);
            this.Controls.SetChildIndex(this.step2Label, 0);
            this.Controls.SetChildIndex(this.step3Panel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Hides the network info and shows the preparing label, so the SSID and password appear
        /// only after ShowSSIDAndPassword runs.
        /// </summary>
        public void KioskViewActivated()
        {
            ssidLabel.Text = "";
            password.Text = " ";

            networkInfoPanel.Visible = false;
            ssidHeaderLabel.Visible = false;
            ssidLabel.Visible = false;
            passwordHeaderLabel.Visible = false;
            password.Visible = false;

            preparingLabel.Visible = true;

            // add phone model to settings & wifi image database keys

            string settingsKey = "FormConnectWifiInstructions.Settings." + MyController.PhoneModel;
            // With PhoneModel "Apple" this gives "FormConnectWifiInstructions.Settings.Apple", the
            // same key the designer sets.
            settingsImage.DatabaseKey = settingsKey;

            string wifiKey = "FormConnectWifiInstructions.Wireless." + MyController.PhoneModel;
            wifiImage.DatabaseKey = wifiKey;

            // if client is an iPod, we don't know if it has an AppStore or not
            // so default to showing step2

            if (OmitStep2)
            {
                // Step 3's panel moves into step 2's slot at (232, 485) and takes step 2's number
                // key, so the visible steps read 1 and 2. Step 1's text switches to its OmitStep2
                // variant.
                step2Panel.Visible = false;

                step3Panel.Location = step2Panel.Location;
                step3Label.TextDatabaseKey = step2Label.TextDatabaseKey;

                action1Label.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.1.OmitStep2";
            }

            _kickme = new System.Timers.Timer();
            _kickme.AutoReset = false;
            // AutoReset is false, so the timer fires once: after 500 ms when the wait dialog is
            // used, otherwise after 1 ms.
            _kickme.Interval = ShowWaitDialog ? 500 : 1;
            _kickme.Elapsed += new System.Timers.ElapsedEventHandler(_kickme_Elapsed);
            _kickme.Start();
        }

        protected bool OmitStep2 { get; set; }

        void _kickme_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread here, so the next step is
            // posted to the UI thread with BeginInvoke.
            if (_kickme != null)
            {
                _kickme.Stop();
                _kickme.Dispose();
                _kickme = null;

                BeginInvoke(new InvokeDelegate(MoreKioskViewActivated));
            }
        }

        public delegate void InvokeDelegate();

        // really?  more?  and even more?  why second-guess the framework, doing the essential work
        // here is a recipie for deadlocks

        private void MoreKioskViewActivated()
        {
            // The dialog is shown first, and the next step is queued, so the dialog can paint
            // before EvenMoreKioskViewActivated blocks on the access point.
            if (ShowWaitDialog)
            {
                _turnOnDialog = ShowTurningOnWifiDialog();
            }

            // the original call to WaitUntilAccessPointReady does not return until the AP is started, 
            // which blocks the UI thread, and exceeds the timing limits for the UI tests
            // so instead, handle the wait (which kicks off asynchronous opertions) and let UI thread continue

            BeginInvoke(new InvokeDelegate(EvenMoreKioskViewActivated));
        }

        private void EvenMoreKioskViewActivated()
        {
            _logger.LogInfo("EvenMoreKioskViewActivated - enter");

            // EnteringForm is called before either kind of wait starts.
            MyController.EnteringForm();

            if (!ShowWaitDialog)
            {
                // The UI thread returns at once. The worker shows the SSID only if the form is
                // still active. An ObjectDisposedException, raised if the form went away during
                // the wait, is logged only at debug level.
                Thread waitForAPthread = new Thread(() =>
                {
                    try
                    {
                        MyController.WaitUntilAccessPointReady();

                        if (this != null && IsActiveForm)
                        {
                            Invoke(new MethodInvoker(() => { ShowSSIDAndPassword(); }));
                        }
                    }
                    catch (ObjectDisposedException ode)
                    {
                        _logger.LogDebug("EvenMoreKioskViewActivated wait thread suppressing exception: {0}", ode.ToString());
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("EvenMoreKioskViewActivated wait thread: {0}", ex.ToString());
                    }
                });

                waitForAPthread.Start();
            }
            else
            {
                // This blocks the UI thread until the access point is ready, while the "turning
                // on" dialog stays visible.
                MyController.WaitUntilAccessPointReady();
            }

            if (_turnOnDialog != null)
            {
                _turnOnDialog.Dispose();
                _turnOnDialog = null;
            }

            if (ShowWaitDialog)
            {
                // Only the blocking path shows the network info here; the background path does it
                // through Invoke.
                ShowSSIDAndPassword();
            }

            _logger.LogInfo("EvenMoreKioskViewActivated - exit");
        }

        /// <summary>
        /// Must run on the UI thread. Clearing the SSID label's database key lets the controller's
        /// SSID text show in place of looked-up text. A non-empty password selects Instr.3 and
        /// shows the password rows; an empty one selects Instr.3.NoPassword and hides them.
        /// </summary>
        private void ShowSSIDAndPassword()
        {
            ssidLabel.TextDatabaseKey = "";
            ssidLabel.Text = MyController.SSID;

            // NOTE: the infrastructure doesn't like to DataBind to an empty string
            // avoid that by choosing a different Instruction when there is no Password
            string newPassword = MyController.Password;
            if( newPassword.Length > 0 )
            {
                action3Label.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.3";
                password.Text = newPassword;

                passwordHeaderLabel.Visible = true;
                password.Visible = true;
            }
            else
            {
                action3Label.TextDatabaseKey = "FormConnectWifiInstructionsXL.Instr.3.NoPassword";

                passwordHeaderLabel.Visible = false;
                password.Visible = false;
            }
            password.Text = MyController.Password;

            networkInfoPanel.Visible = true;
            ssidHeaderLabel.Visible = true;
            ssidLabel.Visible = true;

            preparingLabel.Visible = false;
        }

        public bool ActionVisible
        {
            // Always false, so the action button is hidden on this screen.
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Continue"; }
        }


        #endregion

        #region IKioskActionSettings  Members
        /// <summary>
        /// The controller logs out first. If clients remain afterwards (NumberOfClients &gt; 0), a
        /// modal notice is shown before the base class navigates back.
        /// </summary>
        public override void HandlePrevious()
        {
            MyController.Logout();

            if (MyController.NumberOfClients > 0)
            {
                ShowLogoutDialog();
            }

            base.HandlePrevious();
        }

        /// <summary>
        /// ShowDialog is modal, so the dialog is disposed only after the user closes it.
        /// </summary>
        protected void ShowLogoutDialog()
        {
            KioskMessageBoxXL logoutDialog = new KioskMessageBoxXL();
            logoutDialog.TextColor = Color.White;
            logoutDialog.LabelDatabaseKeys = "Common.OK";
            logoutDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            logoutDialog.MessageDatabaseKey = "Logout.IPR.Dialog.Message.IPR-WIFI";
            logoutDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";  // alert background
            logoutDialog.ShowDialog();
            logoutDialog.Dispose();
            logoutDialog = null;
        }

        /// <summary>
        /// Uses non-modal Show, then BringToFront and Update, so the box paints at once before the
        /// caller blocks the UI thread. The caller owns the returned box and must dispose it.
        /// </summary>
        protected KioskMessageBoxXL ShowTurningOnWifiDialog()
        {
            KioskMessageBoxXL turnOnDialog = new KioskMessageBoxXL();
            turnOnDialog.TextColor = Color.White;
            turnOnDialog.LabelDatabaseKeys = "Common.OK";
            turnOnDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            turnOnDialog.MessageDatabaseKey = "Wifi.TurningOn";
            turnOnDialog.BackgroundDatabaseKey = "Dialog.Background.Info";  // white background
            turnOnDialog.Show();
            turnOnDialog.BringToFront();
            turnOnDialog.Update();
            return turnOnDialog;
        }

        #endregion


        #region IKioskViewTransition3 Members

        public void KioskViewRemoved()
        {
            // Pairs with the EnteringForm call made during activation.
            MyController.LeavingForm();
        }

        #endregion
    }
}
