/*
 * Shows a kiosk screen telling the shopper how to join the kiosk's Wi-Fi. It loads
 * phone-model-specific pictures, then fills in the network name and password that the controller
 * supplies. Activation hands its work off through a one-shot timer and two BeginInvoke hops to the
 * UI thread. When configured, a "turning on" dialog stays up while the controller waits for the
 * access point. Going back logs out and may warn with a modal dialog, and removing the view tells
 * the controller it is leaving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using System.Timers;

namespace Velneto.PM.Views.Instructions
{
    public class FormConnectWifiInstructions : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
    {
        /// <summary>
        /// Contract the view relies on: EnteringForm is called before SSID and Password are read.
        /// When the wait dialog is used, the dialog is only disposed after
        /// WaitUntilAccessPointReady returns.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            string PhoneModel
            {
                get;
            }

            string SSID
            {
                get;
            }
            string Password
            {
                get;
            }
            string Security
            {
                get;
            }
            int NumberOfClients
            {
                get;
            }
            void Logout();
            void WaitUntilAccessPointReady();
            void LeavingForm();
            bool IsBranded { get; }
            string GetBrandedKey();
        }

        protected ViewSettings _viewSettings;

        private System.ComponentModel.Container components = null;

        private LoggingHelper _logger;

        private System.Timers.Timer _kickme;
        private KioskMessageBox _turnOnDialog;

        /// <summary>
        /// True makes activation show the turning-on dialog and wait for the access point before
        /// showing SSID and password. It stays false when the attribute is absent or not a boolean.
        /// </summary>
        private bool ShowWaitDialog { get; set; }

        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        public FormConnectWifiInstructions(ViewSettings viewSettings)
            :
            base(viewSettings)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            _logger = new LoggingHelper("FormConnectWifiInstructions");

            _viewSettings = viewSettings;

            this.MessageTextKey = viewSettings.Navigator.GetAttribute("Instructions", "");

            // Boolean.Parse throws on anything but "true" or "false", including the empty default.
            // The empty catch then leaves ShowWaitDialog false.
            try
            {
                string showWaitDialog = _viewSettings.Navigator.GetAttribute("ShowWaitDialog", "");
                if (showWaitDialog != null)
                {
                    ShowWaitDialog = Boolean.Parse(showWaitDialog);
                }
            }
            catch
            {
            }


            // TryParse lets an unparsable value leave OmitStep2 false without throwing.
            string omitStep2 = viewSettings.Navigator.GetAttribute("OmitStep2", "");
            bool omitStep2Value;
            if (omitStep2 != null &&
                Boolean.TryParse(omitStep2, out omitStep2Value))
            {
                OmitStep2 = omitStep2Value;
            }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
        /// This method is required for Windows Form Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsMenuLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.selectLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssidHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.passwordHeaderLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.password = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssidLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.instrLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.instrLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // settingsMenuLabel
            // 
            this.settingsMenuLabel.DatabaseKey = "FormConnectWifiInstructions.Settings";
            this.settingsMenuLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.settingsMenuLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextEntryLocalizationKeys;
            this.settingsMenuLabel.ForeColor = System.Drawing.Color.White;
            this.settingsMenuLabel.IdentifierForControl = null;
            this.settingsMenuLabel.Location = new System.Drawing.Point(16, 104);
            this.settingsMenuLabel.Name = "settingsMenuLabel";
            this.settingsMenuLabel.Size = new System.Drawing.Size(712, 62);
            this.settingsMenuLabel.StaticContentControl = true;
            this.settingsMenuLabel.TabIndex = 8;
            this.settingsMenuLabel.Text = "label";
            this.settingsMenuLabel.TextAlignLocked = false;
            this.settingsMenuLabel.TextColorKey = null;
            this.settingsMenuLabel.TextDatabaseKey = "FormConnectWifiInstructions.Settings";
            this.settingsMenuLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextEntryLocalizationKeys;
            this.settingsMenuLabel.TextMargin = 0;
            this.settingsMenuLabel.TextOpacity = 255;
            this.settingsMenuLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.settingsMenuLabel.TextUseParentText = true;
            this.settingsMenuLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormConnectWifiInstructions.Settings";
            this.imageBox1.IdentifierForControl = "FormConnectWifiInstructions.Settings";
            this.imageBox1.Location = new System.Drawing.Point(90, 179);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(122, 122);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 9;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = "FormConnectWifiInstructions.Wifi";
            this.imageBox2.IdentifierForControl = "FormConnectWifiInstructions.Wifi";
            this.imageBox2.Location = new System.Drawing.Point(377, 179);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(122, 122);
            this.imageBox2.StaticContentControl = false;
            this.imageBox2.TabIndex = 10;
            // 
            // selectLabel
            // 
            this.selectLabel.DatabaseKey = "";
            this.selectLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.selectLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TextEntryLocalizationKeys;
            this.selectLabel.ForeColor = System.Drawing.Color.White;
            this.selectLabel.IdentifierForControl = null;
            this.selectLabel.Location = new System.Drawing.Point(16, 405);
            this.selectLabel.Name = "selectLabel";
            this.selectLabel.Size = new System.Drawing.Size(712, 76);
            this.selectLabel.StaticContentControl = true;
            this.selectLabel.TabIndex = 11;
            this.selectLabel.Text = "";
            this.selectLabel.TextAlignLocked = false;
            this.selectLabel.TextColorKey = null;
            this.selectLabel.TextDatabaseKey = "";
            this.selectLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TextEntryLocalizationKeys;
            this.selectLabel.TextMargin = 0;
            this.selectLabel.TextOpacity = 255;
            this.selectLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.selectLabel.TextUseParentText = true;
            this.selectLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssidHeaderLabel
            // 
            this.ssidHeaderLabel.DatabaseKey = "FormConnectWifi.SSID";
            this.ssidHeaderLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ssidHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
            this.ssidHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.ssidHeaderLabel.IdentifierForControl = null;
            this.ssidHeaderLabel.Location = new System.Drawing.Point(90, 514);
            this.ssidHeaderLabel.Name = "ssidHeaderLabel";
            this.ssidHeaderLabel.Size = new System.Drawing.Size(330, 22);
            this.ssidHeaderLabel.StaticContentControl = true;
            this.ssidHeaderLabel.TabIndex = 13;
            this.ssidHeaderLabel.Text = "label";
            this.ssidHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ssidHeaderLabel.TextAlignLocked = false;
            this.ssidHeaderLabel.TextColorKey = null;
            this.ssidHeaderLabel.TextDatabaseKey = "FormConnectWifi.SSID";
            this.ssidHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
            this.ssidHeaderLabel.TextMargin = 0;
            this.ssidHeaderLabel.TextOpacity = 255;
            this.ssidHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssidHeaderLabel.TextUseParentText = true;
            this.ssidHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // passwordHeaderLabel
            // 
            this.passwordHeaderLabel.DatabaseKey = "FormConnectWifi.Password";
            this.passwordHeaderLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.passwordHeaderLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
            this.passwordHeaderLabel.ForeColor = System.Drawing.Color.White;
            this.passwordHeaderLabel.IdentifierForControl = null;
            this.passwordHeaderLabel.Location = new System.Drawing.Point(90, 604);
            this.passwordHeaderLabel.Name = "passwordHeaderLabel";
            this.passwordHeaderLabel.Size = new System.Drawing.Size(330, 22);
            this.passwordHeaderLabel.StaticContentControl = true;
            this.passwordHeaderLabel.TabIndex = 14;
            this.passwordHeaderLabel.Text = "label";
            this.passwordHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.passwordHeaderLabel.TextAlignLocked = false;
            this.passwordHeaderLabel.TextColorKey = null;
            this.passwordHeaderLabel.TextDatabaseKey = "FormConnectWifi.Password";
            this.passwordHeaderLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
            this.passwordHeaderLabel.TextMargin = 0;
            this.passwordHeaderLabel.TextOpacity = 255;
            this.passwordHeaderLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.passwordHeaderLabel.TextUseParentText = true;
            this.passwordHeaderLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // password
            // 
            this.password.DatabaseKey = "";
            this.password.Font = new System.Drawing.Font("Arial", 10F);
            this.password.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StatusInformationSecondary;
            this.password.ForeColor = System.Drawing.Color.White;
            this.password.IdentifierForControl = null;
            this.password.Location = new System.Drawing.Point(90, 634);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(330, 28);
            this.password.StaticContentControl = true;
            this.password.TabIndex = 15;
            this.password.Text = "label";
            this.password.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.password.TextAlignLocked = false;
            this.password.TextColorKey = null;
            this.password.TextDatabaseKey = "";
            this.password.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StatusInformationSecondary;
            this.password.TextMargin = 0;
            this.password.TextOpacity = 255;
            this.password.TextTrimming = System.Drawing.StringTrimming.Word;
            this.password.TextUseParentText = true;
            this.password.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ssidLabel
            // 
            this.ssidLabel.DatabaseKey = "";
            this.ssidLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ssidLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StatusInformationSecondary;
            this.ssidLabel.ForeColor = System.Drawing.Color.White;
            this.ssidLabel.IdentifierForControl = null;
            this.ssidLabel.Location = new System.Drawing.Point(90, 544);
            this.ssidLabel.Name = "ssidLabel";
            this.ssidLabel.Size = new System.Drawing.Size(330, 28);
            this.ssidLabel.StaticContentControl = true;
            this.ssidLabel.TabIndex = 16;
            this.ssidLabel.Text = "label";
            this.ssidLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ssidLabel.TextAlignLocked = false;
            this.ssidLabel.TextColorKey = null;
            this.ssidLabel.TextDatabaseKey = "";
            this.ssidLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StatusInformationSecondary;
            this.ssidLabel.TextMargin = 0;
            this.ssidLabel.TextOpacity = 255;
            this.ssidLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssidLabel.TextUseParentText = true;
            this.ssidLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // instrLabel1
            // 
            this.instrLabel1.DatabaseKey = "FormConnectWifiInstructions.Instr.1";
            this.instrLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.instrLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
            this.instrLabel1.ForeColor = System.Drawing.Color.White;
            this.instrLabel1.IdentifierForControl = null;
            this.instrLabel1.Location = new System.Drawing.Point(80, 312);
            this.instrLabel1.Name = "instrLabel1";
            this.instrLabel1.Size = new System.Drawing.Size(142, 54);
            this.instrLabel1.StaticContentControl = true;
            this.instrLabel1.TabIndex = 17;
            this.instrLabel1.Text = "label";
            this.instrLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.instrLabel1.TextAlignLocked = false;
            this.instrLabel1.TextColorKey = null;
            this.instrLabel1.TextDatabaseKey = "FormConnectWifiInstructions.Instr.1";
            this.instrLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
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
            this.instrLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
            this.instrLabel2.ForeColor = System.Drawing.Color.White;
            this.instrLabel2.IdentifierForControl = null;
            this.instrLabel2.Location = new System.Drawing.Point(367, 312);
            this.instrLabel2.Name = "instrLabel2";
            this.instrLabel2.Size = new System.Drawing.Size(142, 54);
            this.instrLabel2.StaticContentControl = true;
            this.instrLabel2.TabIndex = 18;
            this.instrLabel2.Text = "label";
            this.instrLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.instrLabel2.TextAlignLocked = false;
            this.instrLabel2.TextColorKey = null;
            this.instrLabel2.TextDatabaseKey = "FormConnectWifiInstructions.Instr.2";
            this.instrLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructional;
            this.instrLabel2.TextMargin = 0;
            this.instrLabel2.TextOpacity = 255;
            this.instrLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.instrLabel2.TextUseParentText = true;
            this.instrLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormConnectWifiInstructions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.instrLabel2);
            this.Controls.Add(this.instrLabel1);
            this.Controls.Add(this.ssidLabel);
            this.Controls.Add(this.password);
            this.Controls.Add(this.passwordHeaderLabel);
            this.Controls.Add(this.ssidHeaderLabel);
            this.Controls.Add(this.selectLabel);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.settingsMenuLabel);
            this.Name = "FormConnectWifiInstructions";
            this.ShowInTaskbar = false;
            this.Text = "FormConnectWifiInstructions";
            this.Controls.SetChildIndex(this.settingsMenuLabel, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.selectLabel, 0);
            this.Controls.SetChildIndex(this.ssidHeaderLabel, 0);
            this.Controls.SetChildIndex(this.passwordHeaderLabel, 0);
            this.Controls.SetChildIndex(this.password, 0);
            this.Controls.SetChildIndex(this.ssidLabel, 0);
            this.Controls.SetChildIndex(this.instrLabel1, 0);
            this.Controls.SetChildIndex(this.instrLabel2, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// When true, activation hides the second picture and instruction, widens the first
        /// instruction label and gives it its own text key.
        /// </summary>
        protected Boolean OmitStep2 { get; set; }

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // make sure there is nothing there
            ssidLabel.Text = " ";
            password.Text = " ";

            string phoneModel = this.MyController.PhoneModel;
            // The picture keys append the phone model, so model "X1" yields
            // "FormConnectWifiInstructions.Settings.X1".
            string phoneSettingsKey = "FormConnectWifiInstructions.Settings" + "." + phoneModel;
            imageBox1.DatabaseKey = phoneSettingsKey;

            string phoneWirelessKey = "FormConnectWifiInstructions.Wireless" + "." + this.MyController.PhoneModel;
            imageBox2.DatabaseKey = phoneWirelessKey;


            if (OmitStep2)
            {
                imageBox2.Visible = false;
                instrLabel2.Visible = false;
                instrLabel1.Width = 200;
                instrLabel1.TextDatabaseKey = "FormConnectWifiInstructions.Instr.1.OmitStep2";
            }

            // Runs once, because AutoReset is false. The delay is 500 ms with the wait dialog and
            // 1 ms without, so KioskViewActivated returns before the slower steps run.
            _kickme = new System.Timers.Timer();
            _kickme.AutoReset = false;
            _kickme.Interval = ShowWaitDialog ? 500 : 1;
            _kickme.Elapsed += new ElapsedEventHandler(_kickme_Elapsed);
            _kickme.Start();
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread, so the next step is marshalled to the UI
        /// thread with BeginInvoke. Clearing _kickme first makes any later call do nothing.
        /// </summary>
        void _kickme_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_kickme != null)
            {
                _kickme.Stop();
                _kickme.Dispose();
                _kickme = null;
                BeginInvoke(new InvokeDelegate(this.MoreKioskViewActivated));
            }
        }

        /// <summary>
        /// The rest of activation is queued as a separate UI message, so the non-modal dialog is
        /// shown and painted before the controller calls in the next step run.
        /// </summary>
        void MoreKioskViewActivated()
        {
            if (ShowWaitDialog)
            {
                _turnOnDialog = ShowTurningOnWifiDialog();
            }
            BeginInvoke(new InvokeDelegate(this.EvenMoreKioskViewActivated));
        }

        /// <summary>
        /// EnteringForm always comes first. Without the wait dialog, the details are shown right
        /// away. With it, the access point is awaited, the dialog is disposed, and only then are
        /// the details shown.
        /// </summary>
        void EvenMoreKioskViewActivated()
        {
            _logger.LogInfo("EvenMoreKioskViewActivated - enter");

            MyController.EnteringForm();
            if (!ShowWaitDialog)
            {
                ShowSSIDAndPassword();
            }
            else
            {
                MyController.WaitUntilAccessPointReady();
            }

            if (_turnOnDialog != null)
            {
                _turnOnDialog.Dispose();
                _turnOnDialog = null;
            }

            if (ShowWaitDialog)
            {
                ShowSSIDAndPassword();
            }
            _logger.LogInfo("EvenMoreKioskViewActivated - exit");
        }

        /// <summary>
        /// Password must not be null, since its Length is read. An empty password selects the
        /// NoPassword prompt and hides the password header, while the value label keeps the blank
        /// set on activation. The prompt audio plays after the labels are filled.
        /// </summary>
        private void ShowSSIDAndPassword()
        {
            ssidLabel.Text = MyController.SSID;

            string thePassword = MyController.Password;
            if (thePassword.Length > 0)
            {
                selectLabel.TextDatabaseKey = "FormConnectWifiInstructions.Select";
                password.Text = thePassword;
            }
            else
            {
                selectLabel.TextDatabaseKey = "FormConnectWifiInstructions.Select.NoPassword";
                passwordHeaderLabel.Visible = false;
            }
            PlayAudio();
        }

        /// <summary>
        /// The Continue action appears only while the controller reports at least one client.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return MyController.NumberOfClients > 0;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Continue";
            }
        }

        /// <summary>
        /// Logout runs before NumberOfClients is read. If clients remain afterwards, the modal
        /// warning blocks until dismissed, and then the base class navigates back.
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
        /// ShowDialog blocks until the shopper presses OK, so the box can be disposed straight
        /// after.
        /// </summary>
        protected void ShowLogoutDialog()
        {
            KioskMessageBox messageBox = new KioskMessageBox();

            messageBox.TextColor = System.Drawing.Color.White;
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.MessageDatabaseKey = "Logout.IPR.Dialog.Message.IPR-WIFI";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

            messageBox.ShowDialog();
            messageBox.Dispose();
            messageBox = null;
        }

        /// <summary>
        /// Shown non-modally and returned still open. The caller owns it and must dispose it, as
        /// EvenMoreKioskViewActivated does.
        /// </summary>
        protected KioskMessageBox ShowTurningOnWifiDialog()
        {
            KioskMessageBox messageBox = new KioskMessageBox();

            messageBox.TextColor = System.Drawing.Color.White;
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.MessageDatabaseKey = "Wifi.TurningOn";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Info";

            messageBox.Show();
            messageBox.BringToFront();
            messageBox.Update();
            return messageBox;
        }

        /// <summary>
        /// Lets the controller undo whatever EnteringForm started when this view leaves.
        /// </summary>
        public void KioskViewRemoved()
        {
            MyController.LeavingForm();
        }

        #endregion

        private TransparentLabel settingsMenuLabel;
        private ImageBox imageBox1;
        private ImageBox imageBox2;
        private TransparentLabel selectLabel;
        private TransparentLabel ssidHeaderLabel;
        private TransparentLabel passwordHeaderLabel;
        private TransparentLabel password;
        private TransparentLabel instrLabel1;
        private TransparentLabel instrLabel2;
        private TransparentLabel ssidLabel;


        /// <summary>
        /// Parameterless signature used to queue the activation steps with BeginInvoke.
        /// </summary>
        public delegate void InvokeDelegate();
    }
}
