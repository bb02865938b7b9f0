/*
 * Kiosk setup screen that shows wifi details from a controller and lets the operator edit the
 * kiosk id, the enabled channels, the region and per-device password flags. KioskViewActivated
 * calls the controller's EnteringForm first, copies its values into the widgets, and builds one
 * checkbox and label per available channel. It then shows or hides each password toggle from view
 * configuration attributes. HandleAction gathers the checked channels and writes the edits back to
 * the controller before handing off to the base class, but only if at least one channel is
 * checked. PromptForVerify compares the same values to report unsaved changes. The channel arrays
 * are created during activation, so HandleAction and PromptForVerify rely on KioskViewActivated
 * having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.Network {
    /// <summary>
    /// Wifi network settings form.
    /// </summary>
    public class FormSetupWifi : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings {
        /// <summary>
        /// Region of the world.
        /// </summary>
        public enum WifiGeoRegion {
            /// <summary>
            /// The values are explicit. HandleAction picks RestOfWorld whenever naButton is
            /// unchecked, so these two are the only values the form ever writes back.
            /// </summary>
            NorthAmerica = 0,
            RestOfWorld = 1
        }

        /// <summary>
        /// This controls the communication between the front-end interface (the UI) 
        /// and the back-end.
        /// </summary>
        public interface IController {
            /// <summary>
            /// KioskViewActivated calls this before it reads any other member, so the property
            /// reads that follow see whatever it sets up.
            /// </summary>
            void EnteringForm();
            /// <summary>
            /// Returns the kiosk's SSID
            /// </summary>
            string SSID { get; }
            /// <summary>
            /// Returns the kiosk's MAC address.
            /// </summary>
            string MAC { get; }
            /// <summary>
            /// Returns the kiosk's IP address.
            /// </summary>
            string IP { get; }
            /// <summary>
            /// Returns the current wifi channel.
            /// </summary>
            int Channel { get; }
            /// <summary>
            /// Kiosk id (to be available after service call).
            /// </summary>
            string KioskID { get; set; }

            /// <summary>
            /// Returns a list of available channels.
            /// </summary>
            List<int> ChannelsAvailable { get; }
            /// <summary>
            /// Returns a list of enabled channels.
            /// </summary>
            List<int> ChannelsEnabled { get; set; }
            /// <summary>
            /// Returns whether the kiosk is using North American or World Wide wifi settings.
            /// </summary>
            WifiGeoRegion Region { get; set; }
            /// <summary>
            /// True if only apple devices require a router password; false otherwise.
            /// </summary>
            bool RequirePasswordApple { get; set; }
            /// <summary>
            /// True if all android devices require a router password; false otherwise.
            /// </summary>
            bool RequirePasswordAndroid { get; set; }
            /// <summary>
            /// True if devices that are not apple or android require a router password; false otherwise.
            /// </summary>
            bool RequirePasswordOther { get; set; }
            /// <summary>
            /// True if the set channel command is supported.
            /// </summary>
            bool CanSetChannel { get; }
            /// <summary>
            /// True if the set power command is supported.
            /// </summary>
            bool CanSetPower { get; }
        }

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private TransparentLabel ssidLabel;
        private TransparentLabel ssid;
        private TransparentLabel mac;
        private TransparentLabel macLabel;
        private TransparentLabel ip;
        private TransparentLabel ipLabel;
        private TransparentLabel channel;
        private TransparentLabel channelLabel;
        private TransparentLabel kioskIdLabel;
        private TextField kioskId;

        /// <summary>
        /// Used only by showKeyboard, to log exceptions from creating or showing the numeric
        /// keyboard.
        /// </summary>
        private LoggingHelper _logger = new LoggingHelper("FormSetupWifi");
        private ImageButton keyboardButton;
        private TransparentLabel channelsAvailableLabel;
        private TransparentLabel regionLabel;
        private ImageToggleButton naButton;
        private TransparentLabel naLabel;
        private TransparentLabel rowLabel;
        private ImageToggleButton rowButton;

        // Holds channel numbers
        private TransparentLabel[] channelNumberLabels;
        // Holds channel number check boxes
        private ImageToggleButton[] channelNumberButtons;

        /// <summary>
        /// The three password toggles start hidden. KioskViewActivated shows each button and its
        /// label from a configuration attribute, and HandleAction writes a flag back only while its
        /// button is visible.
        /// </summary>
        private TransparentLabel reqpwdAppleLabel;
        private ImageToggleButton reqpwdAppleButton;
        private TransparentLabel reqpwdAndroidLabel;
        private ImageToggleButton reqpwdAndroidButton;
        private TransparentLabel reqpwdOtherLabel;
        private ImageToggleButton reqpwdOtherButton;

        /// <summary>
        /// Kept for its Navigator, which KioskViewActivated reads for the ShowRequirePassword
        /// attributes.
        /// </summary>
        ViewSettings _settings = null;
        /// <summary>
        /// Uses an as-cast, so this is null if the base Controller does not implement IController,
        /// and any member access through it then throws NullReferenceException.
        /// </summary>
        private IController MyController {
            get { return (Controller as IController); }
        }

        /// <summary>
        /// Initialize the contained objects.
        /// </summary>
        public FormSetupWifi(ViewSettings viewSettings) : base(viewSettings) {
            InitializeComponent();
            _settings = viewSettings;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when the keyboard button is pressed
        /// </summary>
        private void keyboardButton_Click(object sender, EventArgs e) {
            // Allows at most 3 digits. On cancel or a dialog error the old text comes back
            // unchanged. If the keyboard cannot be created, showKeyboard returns null and that
            // null is assigned here.
            kioskId.Text = showKeyboard(kioskId.Text, 3, false);
            kioskId.Update();
        }

        /// <summary>
        /// Show the numeric keyboard.
        /// </summary>
        /// <param name="inString">Initial value.</param>
        /// <param name="maxLength">Maximum number of digits allowed.</param>
        /// <param name="required">Not used</param>
        /// <returns>The value typed by the user on the keyboard.</returns>
        private string showKeyboard(string inString, int maxLength, bool required) {
            // Returns null if the keyboard cannot be built, inString if the dialog ends with
            // anything but OK, and otherwise the trimmed typed text, with an empty entry turned
            // into "0".
            NumericKeyboard numKeyboard = null;
            // Creates a DialogResult object.
            string result = null;

            // Streams any exceptions to the log file.
            try {
                // Creates the NumericKeyboard object.
                numKeyboard = new NumericKeyboard();
            }
            catch (Exception e) {
                // Logs the error.
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                // Bails out before any dialog is shown, so the caller receives null rather than
                // the original value.
                return null;
            }

            // Sets the text as a space.
            numKeyboard.TitleText = " ";
            // Sets the maximum number of digits allowed to maxLength.
            numKeyboard.MaxDigits = maxLength;
            DialogResult r;

            try {
                // Modal with this form as owner. Execution stays here until the keyboard closes.
                r = numKeyboard.ShowDialog(this);
            }
            // Streams any exceptions to the log file.
            catch (Exception e) {
                // Logs the error.
                _logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                // Abort is treated like any other non-OK result, so the original inString is
                // returned.
                r = DialogResult.Abort;
            }

            // Sets the result to the value in the keyboard text field.
            result = inString;
            if (r == DialogResult.OK) {
                // Sets the result to the value in the keyboard text field.
                result = numKeyboard.GetPlainText();
                // Trim runs before the empty check, so an entry of only spaces also becomes "0".
                // For example, "  7" gives "7" and "   " gives "0".
                result = result.Trim();
                // If the user didn't enter a value, sets the value to 0.
                if (result.Length == 0) {
                    result = "0";
                }
            }
            return result;
        }

        /// <summary>
        /// Enforces at least one checked channel. When the clicked button reads unchecked and no
        /// other channel button is checked, it is set back to checked. HandleAction separately
        /// refuses to save an empty set.
        /// </summary>
        private void channelNumberButton_Click(object sender, EventArgs e) {
            ImageToggleButton b = sender as ImageToggleButton;
            bool newValue = !b.Checked;
            if(newValue) { // Require at least one button to remain checked
                for(int i=0;i<channelNumberButtons.Length;i++) {
                    if(b!=channelNumberButtons[i] && channelNumberButtons[i].Checked) {
                        return; // Another button is still checked
                    }
                }
                
                b.Checked = true; // No other button is checked, so keep this one checked
            }
        }

        #region Designer generated

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ssidLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ssid = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.mac = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.macLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ip = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ipLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.channel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.channelLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.kioskIdLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.kioskId = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.keyboardButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.channelsAvailableLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.regionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.naButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.naLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rowLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rowButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.reqpwdAppleLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.reqpwdAppleButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.reqpwdAndroidLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.reqpwdAndroidButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.reqpwdOtherLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.reqpwdOtherButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.SuspendLayout();
            // 
            // ssidLabel
            // 
            this.ssidLabel.DatabaseKey = "FormSetupWifi.SSID";
            this.ssidLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ssidLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ssidLabel.ForeColor = System.Drawing.Color.White;
            this.ssidLabel.IdentifierForControl = null;
            this.ssidLabel.Location = new System.Drawing.Point(48, 579);
            this.ssidLabel.Name = "ssidLabel";
            this.ssidLabel.Size = new System.Drawing.Size(58, 24);
            this.ssidLabel.StaticContentControl = true;
            this.ssidLabel.TabIndex = 8;
            this.ssidLabel.Text = "transparentLabel1";
            this.ssidLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ssidLabel.TextAlignLocked = false;
            this.ssidLabel.TextColorKey = null;
            this.ssidLabel.TextDatabaseKey = "FormSetupWifi.SSID";
            this.ssidLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ssidLabel.TextMargin = 0;
            this.ssidLabel.TextOpacity = 255;
            this.ssidLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssidLabel.TextUseParentText = true;
            this.ssidLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ssidLabel.Visible = false;
            // 
            // ssid
            // 
            this.ssid.DatabaseKey = null;
            this.ssid.Font = new System.Drawing.Font("Arial", 10F);
            this.ssid.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ssid.ForeColor = System.Drawing.Color.White;
            this.ssid.IdentifierForControl = null;
            this.ssid.Location = new System.Drawing.Point(123, 579);
            this.ssid.Name = "ssid";
            this.ssid.Size = new System.Drawing.Size(184, 24);
            this.ssid.StaticContentControl = true;
            this.ssid.TabIndex = 9;
            this.ssid.Text = "label";
            this.ssid.TextAlignLocked = false;
            this.ssid.TextColorKey = null;
            this.ssid.TextDatabaseKey = null;
            this.ssid.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ssid.TextMargin = 0;
            this.ssid.TextOpacity = 255;
            this.ssid.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ssid.TextUseParentText = true;
            this.ssid.Trimming = System.Drawing.StringTrimming.Word;
            this.ssid.Visible = false;
            // 
            // mac
            // 
            this.mac.DatabaseKey = null;
            this.mac.Font = new System.Drawing.Font("Arial", 10F);
            this.mac.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.mac.ForeColor = System.Drawing.Color.White;
            this.mac.IdentifierForControl = null;
            this.mac.Location = new System.Drawing.Point(267, 104);
            this.mac.Name = "mac";
            this.mac.Size = new System.Drawing.Size(193, 20);
            this.mac.StaticContentControl = true;
            this.mac.TabIndex = 11;
            this.mac.Text = "label";
            this.mac.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mac.TextAlignLocked = false;
            this.mac.TextColorKey = null;
            this.mac.TextDatabaseKey = null;
            this.mac.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.mac.TextMargin = 0;
            this.mac.TextOpacity = 255;
            this.mac.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mac.TextUseParentText = true;
            this.mac.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // macLabel
            // 
            this.macLabel.DatabaseKey = "FormSetupWifi.MAC";
            this.macLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.macLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.macLabel.ForeColor = System.Drawing.Color.White;
            this.macLabel.IdentifierForControl = null;
            this.macLabel.Location = new System.Drawing.Point(157, 104);
            this.macLabel.Name = "macLabel";
            this.macLabel.Size = new System.Drawing.Size(100, 20);
            this.macLabel.StaticContentControl = true;
            this.macLabel.TabIndex = 10;
            this.macLabel.Text = "transparentLabel1";
            this.macLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.macLabel.TextAlignLocked = false;
            this.macLabel.TextColorKey = null;
            this.macLabel.TextDatabaseKey = "FormSetupWifi.MAC";
            this.macLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.macLabel.TextMargin = 0;
            this.macLabel.TextOpacity = 255;
            this.macLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.macLabel.TextUseParentText = true;
            this.macLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ip
            // 
            this.ip.DatabaseKey = null;
            this.ip.Font = new System.Drawing.Font("Arial", 10F);
            this.ip.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ip.ForeColor = System.Drawing.Color.White;
            this.ip.IdentifierForControl = null;
            this.ip.Location = new System.Drawing.Point(267, 135);
            this.ip.Name = "ip";
            this.ip.Size = new System.Drawing.Size(193, 20);
            this.ip.StaticContentControl = true;
            this.ip.TabIndex = 13;
            this.ip.Text = "label";
            this.ip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ip.TextAlignLocked = false;
            this.ip.TextColorKey = null;
            this.ip.TextDatabaseKey = null;
            this.ip.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ip.TextMargin = 0;
            this.ip.TextOpacity = 255;
            this.ip.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ip.TextUseParentText = true;
            this.ip.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ipLabel
            // 
            this.ipLabel.DatabaseKey = "FormSetupWifi.IP";
            this.ipLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ipLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ipLabel.ForeColor = System.Drawing.Color.White;
            this.ipLabel.IdentifierForControl = null;
            this.ipLabel.Location = new System.Drawing.Point(157, 135);
            this.ipLabel.Name = "ipLabel";
            this.ipLabel.Size = new System.Drawing.Size(100, 20);
            this.ipLabel.StaticContentControl = true;
            this.ipLabel.TabIndex = 12;
            this.ipLabel.Text = "transparentLabel1";
            this.ipLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipLabel.TextAlignLocked = false;
            this.ipLabel.TextColorKey = null;
            this.ipLabel.TextDatabaseKey = "FormSetupWifi.IP";
            this.ipLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.ipLabel.TextMargin = 0;
            this.ipLabel.TextOpacity = 255;
            this.ipLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ipLabel.TextUseParentText = true;
            this.ipLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // channel
            // 
            this.channel.DatabaseKey = null;
            this.channel.Font = new System.Drawing.Font("Arial", 10F);
            this.channel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.channel.ForeColor = System.Drawing.Color.White;
            this.channel.IdentifierForControl = null;
            this.channel.Location = new System.Drawing.Point(267, 166);
            this.channel.Name = "channel";
            this.channel.Size = new System.Drawing.Size(193, 20);
            this.channel.StaticContentControl = true;
            this.channel.TabIndex = 15;
            this.channel.Text = "label";
            this.channel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.channel.TextAlignLocked = false;
            this.channel.TextColorKey = null;
            this.channel.TextDatabaseKey = null;
            this.channel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.channel.TextMargin = 0;
            this.channel.TextOpacity = 255;
            this.channel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.channel.TextUseParentText = true;
            this.channel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // channelLabel
            // 
            this.channelLabel.DatabaseKey = "FormSetupWifi.Channel";
            this.channelLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.channelLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.channelLabel.ForeColor = System.Drawing.Color.White;
            this.channelLabel.IdentifierForControl = null;
            this.channelLabel.Location = new System.Drawing.Point(157, 166);
            this.channelLabel.Name = "channelLabel";
            this.channelLabel.Size = new System.Drawing.Size(100, 20);
            this.channelLabel.StaticContentControl = true;
            this.channelLabel.TabIndex = 14;
            this.channelLabel.Text = "transparentLabel1";
            this.channelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.channelLabel.TextAlignLocked = false;
            this.channelLabel.TextColorKey = null;
            this.channelLabel.TextDatabaseKey = "FormSetupWifi.Channel";
            this.channelLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.channelLabel.TextMargin = 0;
            this.channelLabel.TextOpacity = 255;
            this.channelLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.channelLabel.TextUseParentText = true;
            this.channelLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // kioskIdLabel
            // 
            this.kioskIdLabel.DatabaseKey = "FormSetupWifi.KioskId";
            this.kioskIdLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.kioskIdLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.kioskIdLabel.ForeColor = System.Drawing.Color.White;
            this.kioskIdLabel.IdentifierForControl = null;
            this.kioskIdLabel.Location = new System.Drawing.Point(157, 244);
            this.kioskIdLabel.Name = "kioskIdLabel";
            this.kioskIdLabel.Size = new System.Drawing.Size(106, 20);
            this.kioskIdLabel.StaticContentControl = true;
            this.kioskIdLabel.TabIndex = 16;
            this.kioskIdLabel.Text = "transparentLabel1";
            this.kioskIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.kioskIdLabel.TextAlignLocked = false;
            this.kioskIdLabel.TextColorKey = null;
            this.kioskIdLabel.TextDatabaseKey = "FormSetupWifi.KioskId";
            this.kioskIdLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.kioskIdLabel.TextMargin = 0;
            this.kioskIdLabel.TextOpacity = 255;
            this.kioskIdLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.kioskIdLabel.TextUseParentText = true;
            this.kioskIdLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // kioskId
            // 
            this.kioskId.CaretBackgroundColor = System.Drawing.Color.White;
            this.kioskId.CaretColor = System.Drawing.Color.Black;
            this.kioskId.CaretHeight = 20;
            this.kioskId.CaretPosition = 0;
            this.kioskId.CaretWidth = 2;
            this.kioskId.DatabaseKey = "Setup.SingleNumberField";
            this.kioskId.ForeColor = System.Drawing.Color.White;
            this.kioskId.Location = new System.Drawing.Point(267, 232);
            this.kioskId.Name = "kioskId";
            this.kioskId.Size = new System.Drawing.Size(176, 40);
            this.kioskId.SpaceWidth = 6;
            this.kioskId.TabIndex = 17;
            this.kioskId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.kioskId.TextAlignLocked = false;
            this.kioskId.TextColorKey = null;
            this.kioskId.TextDatabaseKey = null;
            this.kioskId.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.kioskId.TextMargin = 5;
            this.kioskId.TextOpacity = 255;
            this.kioskId.TextTrimming = System.Drawing.StringTrimming.Word;
            this.kioskId.TextUseParentText = true;
            // 
            // keyboardButton
            // 
            this.keyboardButton.DatabaseKey = "TED.Button";
            this.keyboardButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.keyboardButton.Hilighted = false;
            this.keyboardButton.IdentifierForControl = null;
            this.keyboardButton.Location = new System.Drawing.Point(487, 204);
            this.keyboardButton.Name = "keyboardButton";
            this.keyboardButton.SecureLogging = false;
            this.keyboardButton.Size = new System.Drawing.Size(79, 79);
            this.keyboardButton.StaticContentControl = true;
            this.keyboardButton.TabIndex = 41;
            this.keyboardButton.TabStop = false;
            this.keyboardButton.Text = null;
            this.keyboardButton.TextAlignLocked = false;
            this.keyboardButton.TextColorKey = null;
            this.keyboardButton.TextDatabaseKey = null;
            this.keyboardButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.keyboardButton.TextMargin = 0;
            this.keyboardButton.TextOpacity = 255;
            this.keyboardButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.TextUseParentText = false;
            this.keyboardButton.Trimming = System.Drawing.StringTrimming.Word;
            this.keyboardButton.Click += new System.EventHandler(this.keyboardButton_Click);
            // 
            // channelsAvailableLabel
            // 
            this.channelsAvailableLabel.DatabaseKey = "FormSetupWifi.ChannelsEnabled";
            this.channelsAvailableLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.channelsAvailableLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.channelsAvailableLabel.ForeColor = System.Drawing.Color.White;
            this.channelsAvailableLabel.IdentifierForControl = null;
            this.channelsAvailableLabel.Location = new System.Drawing.Point(157, 297);
            this.channelsAvailableLabel.Name = "channelsAvailableLabel";
            this.channelsAvailableLabel.Size = new System.Drawing.Size(396, 70);
            this.channelsAvailableLabel.StaticContentControl = true;
            this.channelsAvailableLabel.TabIndex = 42;
            this.channelsAvailableLabel.Text = "transparentLabel1";
            this.channelsAvailableLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.channelsAvailableLabel.TextAlignLocked = false;
            this.channelsAvailableLabel.TextColorKey = null;
            this.channelsAvailableLabel.TextDatabaseKey = "FormSetupWifi.ChannelsEnabled";
            this.channelsAvailableLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.channelsAvailableLabel.TextMargin = 0;
            this.channelsAvailableLabel.TextOpacity = 255;
            this.channelsAvailableLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.channelsAvailableLabel.TextUseParentText = true;
            this.channelsAvailableLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // regionLabel
            // 
            this.regionLabel.DatabaseKey = "FormSetupWifi.Region";
            this.regionLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.regionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.regionLabel.ForeColor = System.Drawing.Color.White;
            this.regionLabel.IdentifierForControl = null;
            this.regionLabel.Location = new System.Drawing.Point(471, 456);
            this.regionLabel.Name = "regionLabel";
            this.regionLabel.Size = new System.Drawing.Size(183, 40);
            this.regionLabel.StaticContentControl = true;
            this.regionLabel.TabIndex = 43;
            this.regionLabel.Text = "transparentLabel1";
            this.regionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.regionLabel.TextAlignLocked = false;
            this.regionLabel.TextColorKey = null;
            this.regionLabel.TextDatabaseKey = "FormSetupWifi.Region";
            this.regionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.regionLabel.TextMargin = 0;
            this.regionLabel.TextOpacity = 255;
            this.regionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.regionLabel.TextUseParentText = true;
            this.regionLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.regionLabel.Visible = false;
            // 
            // naButton
            // 
            this.naButton.Checked = false;
            this.naButton.DatabaseKey = "Setup.CheckboxSmall";
            this.naButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.naButton.Hilighted = false;
            this.naButton.IdentifierForControl = null;
            this.naButton.Location = new System.Drawing.Point(485, 495);
            this.naButton.Name = "naButton";
            this.naButton.SecureLogging = false;
            this.naButton.Size = new System.Drawing.Size(55, 55);
            this.naButton.StaticContentControl = true;
            this.naButton.TabIndex = 44;
            this.naButton.Text = null;
            this.naButton.TextAlignLocked = false;
            this.naButton.TextColorKey = null;
            this.naButton.TextDatabaseKey = null;
            this.naButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.naButton.TextMargin = 0;
            this.naButton.TextOpacity = 255;
            this.naButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.naButton.TextUseParentText = false;
            this.naButton.Trimming = System.Drawing.StringTrimming.Word;
            this.naButton.UseVisualStyleBackColor = true;
            this.naButton.Visible = false;
            // 
            // naLabel
            // 
            this.naLabel.DatabaseKey = "FormSetupWifi.NA";
            this.naLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.naLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.naLabel.ForeColor = System.Drawing.Color.White;
            this.naLabel.IdentifierForControl = null;
            this.naLabel.Location = new System.Drawing.Point(546, 502);
            this.naLabel.Name = "naLabel";
            this.naLabel.Size = new System.Drawing.Size(133, 40);
            this.naLabel.StaticContentControl = true;
            this.naLabel.TabIndex = 45;
            this.naLabel.Text = "transparentLabel1";
            this.naLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.naLabel.TextAlignLocked = false;
            this.naLabel.TextColorKey = null;
            this.naLabel.TextDatabaseKey = "FormSetupWifi.NA";
            this.naLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.naLabel.TextMargin = 0;
            this.naLabel.TextOpacity = 255;
            this.naLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.naLabel.TextUseParentText = true;
            this.naLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.naLabel.Visible = false;
            // 
            // rowLabel
            // 
            this.rowLabel.DatabaseKey = "FormSetupWifi.ROW";
            this.rowLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.rowLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.rowLabel.ForeColor = System.Drawing.Color.White;
            this.rowLabel.IdentifierForControl = null;
            this.rowLabel.Location = new System.Drawing.Point(546, 569);
            this.rowLabel.Name = "rowLabel";
            this.rowLabel.Size = new System.Drawing.Size(133, 40);
            this.rowLabel.StaticContentControl = true;
            this.rowLabel.TabIndex = 47;
            this.rowLabel.Text = "transparentLabel1";
            this.rowLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rowLabel.TextAlignLocked = false;
            this.rowLabel.TextColorKey = null;
            this.rowLabel.TextDatabaseKey = "FormSetupWifi.ROW";
            this.rowLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.rowLabel.TextMargin = 0;
            this.rowLabel.TextOpacity = 255;
            this.rowLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rowLabel.TextUseParentText = true;
            this.rowLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.rowLabel.Visible = false;
            // 
            // rowButton
            // 
            this.rowButton.Checked = false;
            this.rowButton.DatabaseKey = "Setup.CheckboxSmall";
            this.rowButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.rowButton.Hilighted = false;
            this.rowButton.IdentifierForControl = null;
            this.rowButton.Location = new System.Drawing.Point(485, 562);
            this.rowButton.Name = "rowButton";
            this.rowButton.SecureLogging = false;
            this.rowButton.Size = new System.Drawing.Size(55, 55);
            this.rowButton.StaticContentControl = true;
            this.rowButton.TabIndex = 46;
            this.rowButton.Text = null;
            this.rowButton.TextAlignLocked = false;
            this.rowButton.TextColorKey = null;
            this.rowButton.TextDatabaseKey = null;
            this.rowButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.rowButton.TextMargin = 0;
            this.rowButton.TextOpacity = 255;
            this.rowButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rowButton.TextUseParentText = false;
            this.rowButton.Trimming = System.Drawing.StringTrimming.Word;
            this.rowButton.UseVisualStyleBackColor = true;
            this.rowButton.Visible = false;
            // 
            // reqpwdAppleLabel
            // 
            this.reqpwdAppleLabel.DatabaseKey = "FormSetupWifi.RequirePassword.Apple";
            this.reqpwdAppleLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.reqpwdAppleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.reqpwdAppleLabel.ForeColor = System.Drawing.Color.White;
            this.reqpwdAppleLabel.IdentifierForControl = null;
            this.reqpwdAppleLabel.Location = new System.Drawing.Point(212, 641);
            this.reqpwdAppleLabel.Name = "reqpwdAppleLabel";
            this.reqpwdAppleLabel.Size = new System.Drawing.Size(442, 40);
            this.reqpwdAppleLabel.StaticContentControl = true;
            this.reqpwdAppleLabel.TabIndex = 49;
            this.reqpwdAppleLabel.Text = "transparentLabel1";
            this.reqpwdAppleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.reqpwdAppleLabel.TextAlignLocked = false;
            this.reqpwdAppleLabel.TextColorKey = null;
            this.reqpwdAppleLabel.TextDatabaseKey = "FormSetupWifi.RequirePassword.Apple";
            this.reqpwdAppleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.reqpwdAppleLabel.TextMargin = 0;
            this.reqpwdAppleLabel.TextOpacity = 255;
            this.reqpwdAppleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAppleLabel.TextUseParentText = true;
            this.reqpwdAppleLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAppleLabel.Visible = false;
            // 
            // reqpwdAppleButton
            // 
            this.reqpwdAppleButton.Checked = false;
            this.reqpwdAppleButton.DatabaseKey = "Setup.CheckboxSmall";
            this.reqpwdAppleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.reqpwdAppleButton.Hilighted = false;
            this.reqpwdAppleButton.IdentifierForControl = null;
            this.reqpwdAppleButton.Location = new System.Drawing.Point(151, 634);
            this.reqpwdAppleButton.Name = "reqpwdAppleButton";
            this.reqpwdAppleButton.SecureLogging = false;
            this.reqpwdAppleButton.Size = new System.Drawing.Size(55, 55);
            this.reqpwdAppleButton.StaticContentControl = true;
            this.reqpwdAppleButton.TabIndex = 48;
            this.reqpwdAppleButton.Text = null;
            this.reqpwdAppleButton.TextAlignLocked = false;
            this.reqpwdAppleButton.TextColorKey = null;
            this.reqpwdAppleButton.TextDatabaseKey = null;
            this.reqpwdAppleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.reqpwdAppleButton.TextMargin = 0;
            this.reqpwdAppleButton.TextOpacity = 255;
            this.reqpwdAppleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAppleButton.TextUseParentText = false;
            this.reqpwdAppleButton.Trimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAppleButton.UseVisualStyleBackColor = true;
            this.reqpwdAppleButton.Visible = false;
            // 
            // reqpwdAndroidLabel
            // 
            this.reqpwdAndroidLabel.DatabaseKey = "FormSetupWifi.RequirePassword.Android";
            this.reqpwdAndroidLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.reqpwdAndroidLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.reqpwdAndroidLabel.ForeColor = System.Drawing.Color.White;
            this.reqpwdAndroidLabel.IdentifierForControl = null;
            this.reqpwdAndroidLabel.Location = new System.Drawing.Point(212, 702);
            this.reqpwdAndroidLabel.Name = "reqpwdAndroidLabel";
            this.reqpwdAndroidLabel.Size = new System.Drawing.Size(442, 40);
            this.reqpwdAndroidLabel.StaticContentControl = true;
            this.reqpwdAndroidLabel.TabIndex = 51;
            this.reqpwdAndroidLabel.Text = "transparentLabel1";
            this.reqpwdAndroidLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.reqpwdAndroidLabel.TextAlignLocked = false;
            this.reqpwdAndroidLabel.TextColorKey = null;
            this.reqpwdAndroidLabel.TextDatabaseKey = "FormSetupWifi.RequirePassword.Android";
            this.reqpwdAndroidLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.reqpwdAndroidLabel.TextMargin = 0;
            this.reqpwdAndroidLabel.TextOpacity = 255;
            this.reqpwdAndroidLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAndroidLabel.TextUseParentText = true;
            this.reqpwdAndroidLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAndroidLabel.Visible = false;
            // 
            // reqpwdAndroidButton
            // 
            this.reqpwdAndroidButton.Checked = false;
            this.reqpwdAndroidButton.DatabaseKey = "Setup.CheckboxSmall";
            this.reqpwdAndroidButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.reqpwdAndroidButton.Hilighted = false;
            this.reqpwdAndroidButton.IdentifierForControl = null;
            this.reqpwdAndroidButton.Location = new System.Drawing.Point(151, 695);
            this.reqpwdAndroidButton.Name = "reqpwdAndroidButton";
            this.reqpwdAndroidButton.SecureLogging = false;
            this.reqpwdAndroidButton.Size = new System.Drawing.Size(55, 55);
            this.reqpwdAndroidButton.StaticContentControl = true;
            this.reqpwdAndroidButton.TabIndex = 50;
            this.reqpwdAndroidButton.Text = null;
            this.reqpwdAndroidButton.TextAlignLocked = false;
            this.reqpwdAndroidButton.TextColorKey = null;
            this.reqpwdAndroidButton.TextDatabaseKey = null;
            this.reqpwdAndroidButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.reqpwdAndroidButton.TextMargin = 0;
            this.reqpwdAndroidButton.TextOpacity = 255;
            this.reqpwdAndroidButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAndroidButton.TextUseParentText = false;
            this.reqpwdAndroidButton.Trimming = System.Drawing.StringTrimming.Word;
            this.reqpwdAndroidButton.UseVisualStyleBackColor = true;
            this.reqpwdAndroidButton.Visible = false;
            // 
            // reqpwdOtherLabel
            // 
            this.reqpwdOtherLabel.DatabaseKey = "FormSetupWifi.RequirePassword.Other";
            this.reqpwdOtherLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.reqpwdOtherLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.reqpwdOtherLabel.ForeColor = System.Drawing.Color.White;
            this.reqpwdOtherLabel.IdentifierForControl = null;
            this.reqpwdOtherLabel.Location = new System.Drawing.Point(212, 580);
            this.reqpwdOtherLabel.Name = "reqpwdOtherLabel";
            this.reqpwdOtherLabel.Size = new System.Drawing.Size(442, 40);
            this.reqpwdOtherLabel.StaticContentControl = true;
            this.reqpwdOtherLabel.TabIndex = 53;
            this.reqpwdOtherLabel.Text = "transparentLabel1";
            this.reqpwdOtherLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.reqpwdOtherLabel.TextAlignLocked = false;
            this.reqpwdOtherLabel.TextColorKey = null;
            this.reqpwdOtherLabel.TextDatabaseKey = "FormSetupWifi.RequirePassword.Other";
            this.reqpwdOtherLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MainDisplayText;
            this.reqpwdOtherLabel.TextMargin = 0;
            this.reqpwdOtherLabel.TextOpacity = 255;
            this.reqpwdOtherLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reqpwdOtherLabel.TextUseParentText = true;
            this.reqpwdOtherLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.reqpwdOtherLabel.Visible = false;
            // 
            // reqpwdOtherButton
            // 
            this.reqpwdOtherButton.Checked = false;
            this.reqpwdOtherButton.DatabaseKey = "Setup.CheckboxSmall";
            this.reqpwdOtherButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.reqpwdOtherButton.Hilighted = false;
            this.reqpwdOtherButton.IdentifierForControl = null;
            this.reqpwdOtherButton.Location = new System.Drawing.Point(151, 573);
            this.reqpwdOtherButton.Name = "reqpwdOtherButton";
            this.reqpwdOtherButton.SecureLogging = false;
            this.reqpwdOtherButton.Size = new System.Drawing.Size(55, 55);
            this.reqpwdOtherButton.StaticContentControl = true;
            this.reqpwdOtherButton.TabIndex = 52;
            this.reqpwdOtherButton.Text = null;
            this.reqpwdOtherButton.TextAlignLocked = false;
            this.reqpwdOtherButton.TextColorKey = null;
            this.reqpwdOtherButton.TextDatabaseKey = null;
            this.reqpwdOtherButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NavigateTitle;
            this.reqpwdOtherButton.TextMargin = 0;
            this.reqpwdOtherButton.TextOpacity = 255;
            this.reqpwdOtherButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reqpwdOtherButton.TextUseParentText = false;
            this.reqpwdOtherButton.Trimming = System.Drawing.StringTrimming.Word;
            this.reqpwdOtherButton.UseVisualStyleBackColor = true;
            this.reqpwdOtherButton.Visible = false;
            // 
            // FormSetupWifi
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = true;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.reqpwdOtherLabel);
            this.Controls.Add(this.reqpwdOtherButton);
            this.Controls.Add(this.reqpwdAndroidLabel);
            this.Controls.Add(this.reqpwdAndroidButton);
            this.Controls.Add(this.reqpwdAppleLabel);
            this.Controls.Add(this.reqpwdAppleButton);
            this.Controls.Add(this.rowLabel);
            this.Controls.Add(this.rowButton);
            this.Controls.Add(this.naLabel);
            this.Controls.Add(this.naButton);
            this.Controls.Add(this.regionLabel);
            this.Controls.Add(this.channelsAvailableLabel);
            this.Controls.Add(this.keyboardButton);
            this.Controls.Add(this.kioskId);
            this.Controls.Add(this.kioskIdLabel);
            this.Controls.Add(this.channel);
            this.Controls.Add(this.channelLabel);
            this.Controls.Add(this.ip);
            this.Controls.Add(this.ipLabel);
            this.Controls.Add(this.macLabel);
            this.Controls.Add(this.mac);
            this.Controls.Add(this.ssid);
            this.Controls.Add(this.ssidLabel);
            this.Name = "FormSetupWifi";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupWifi";
            this.Controls.SetChildIndex(this.ssidLabel, 0);
            this.Controls.SetChildIndex(this.ssid, 0);
            this.Controls.SetChildIndex(this.mac, 0);
            this.Controls.SetChildIndex(this.macLabel, 0);
            this.Controls.SetChildIndex(this.ipLabel, 0);
            this.Controls.SetChildIndex(this.ip, 0);
            this.Controls.SetChildIndex(this.channelLabel, 0);
            this.Controls.SetChildIndex(this.channel, 0);
            this.Controls.SetChildIndex(this.kioskIdLabel, 0);
            this.Controls.SetChildIndex(this.kioskId, 0);
            this.Controls.SetChildIndex(this.keyboardButton, 0);
            this.Controls.SetChildIndex(this.channelsAvailableLabel, 0);
            this.Controls.SetChildIndex(this.regionLabel, 0);
            this.Controls.SetChildIndex(this.naButton, 0);
            this.Controls.SetChildIndex(this.naLabel, 0);
            this.Controls.SetChildIndex(this.rowButton, 0);
            this.Controls.SetChildIndex(this.rowLabel, 0);
            this.Controls.SetChildIndex(this.reqpwdAppleButton, 0);
            this.Controls.SetChildIndex(this.reqpwdAppleLabel, 0);
            this.Controls.SetChildIndex(this.reqpwdAndroidButton, 0);
            this.Controls.SetChildIndex(this.reqpwdAndroidLabel, 0);
            this.Controls.SetChildIndex(this.reqpwdOtherButton, 0);
            this.Controls.SetChildIndex(this.reqpwdOtherLabel, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Called when the form is about to be displayed.
        /// </summary>
        public void KioskViewActivated() {
            // Must come first, since every line below reads controller state.
            MyController.EnteringForm();

            // bind the data to the widgets...
            ssid.Text = MyController.SSID;
            mac.Text = MyController.MAC;
            ip.Text = MyController.IP;

            // Channel is an int on the controller and is shown as its decimal text.
            channel.Text = MyController.Channel.ToString();

            // Kiosk id
            kioskId.Text = MyController.KioskID;

            // Channels enabled
            WifiGeoRegion myRegion = MyController.Region;
            // Each enum value checks exactly one of the two region buttons, and HandleAction reads
            // back only naButton.
            naButton.Checked = myRegion == WifiGeoRegion.NorthAmerica;
            rowButton.Checked = myRegion == WifiGeoRegion.RestOfWorld;

            // Put up the buttons for the various channels
            LayoutChannelButtons();
            
            // XPathNavigator.GetAttribute returns an empty string when the attribute is missing.
            // bool.TryParse then fails and leaves showReqPw false, so a missing or non-boolean
            // attribute hides the toggle. "true" and "True" both parse.
            string configVal = _settings.Navigator.GetAttribute("ShowRequirePasswordApple", "");
            bool showReqPw = false;
            bool.TryParse(configVal, out showReqPw);
            reqpwdAppleButton.Visible = showReqPw;
            reqpwdAppleLabel.Visible = showReqPw;

            // Reusing showReqPw is fine because TryParse always overwrites its out value, setting
            // false on failure.
            configVal = _settings.Navigator.GetAttribute("ShowRequirePasswordAndroid", "");
            bool.TryParse(configVal, out showReqPw);
            reqpwdAndroidButton.Visible = showReqPw;
            reqpwdAndroidLabel.Visible = showReqPw;

            configVal = _settings.Navigator.GetAttribute("ShowRequirePasswordOther", "");
            bool.TryParse(configVal, out showReqPw);
            reqpwdOtherButton.Visible = showReqPw;
            reqpwdOtherLabel.Visible = showReqPw;

            // Checked states are loaded even for hidden toggles, so PromptForVerify, which
            // compares all three, sees no difference for the ones the user cannot reach.
            reqpwdAppleButton.Checked = MyController.RequirePasswordApple;
            reqpwdAndroidButton.Checked = MyController.RequirePasswordAndroid;
            reqpwdOtherButton.Checked = MyController.RequirePasswordOther;
        }

        /// <summary>
        /// Builds a grid of small toggle buttons, one per entry in ChannelsAvailable, each followed
        /// by a label showing its number. It then checks the buttons whose channel appears in
        /// ChannelsEnabled.
        /// </summary>
        private void LayoutChannelButtons() {
            this.SuspendLayout();
            List<int> availableChannels = MyController.ChannelsAvailable;
            List<int> enabledChannels = MyController.ChannelsEnabled;
            // The arrays are reallocated on every call, with their length equal to the number of
            // available channels.
            channelNumberLabels = new TransparentLabel[availableChannels.Count];
            channelNumberButtons = new ImageToggleButton[availableChannels.Count];

            const int width = 43;
            const int height = width;

            const int labelWidth = 37;
            const int labelHeight = 23;

            // Layout origin. Buttons are 43x43 and labels 37x23.
            const int startX = 225;                 // Points to upper-left corner of a button (absolute location on form=225,385)
            const int startY = 385;
            int useRelYSpace = height + 4;          // Distance from top of one checkbox control to the next
            // Column pitch is 43 + 4 + 37 + 5 = 89, which leaves room for the button, a gap, the
            // label and another gap.
            int relXSpace = width + 4 + labelWidth + 5;       // Distance from left of one checkbox control to the next
            const int MaxX = 500;                   // Maximum X value of the right edge of a button column
            int x = startX;
            int y = startY;
            int i;
            ImageToggleButton button;
            TransparentLabel label;
            for (i = 0; i < availableChannels.Count; i++) {

                // Draw each button
                button = new ImageToggleButton();
                button.DatabaseKey = "Setup.CheckboxSmallest";
   
                button.Size = new System.Drawing.Size(width, width);
                button.Location = new System.Drawing.Point(x, y);
                // The channel number goes in Tag. HandleAction and PromptForVerify unbox it with
                // (int), so it must stay an int.
                button.Tag = availableChannels[i];
                button.Name = "Button" + i;
                button.Click += new EventHandler(channelNumberButton_Click);
                channelNumberButtons[i] = button;

                label = new TransparentLabel();
                label.Name = "Label" + i;
                label.Size = new System.Drawing.Size(labelWidth, labelHeight);
                // The label sits 4 pixels right of the button and is centred vertically: (43 - 23)
                // / 2 = 10 pixels down.
                label.Location = new System.Drawing.Point(x + width + 4, y + (height - labelHeight) / 2);
                label.TextFontCategory = TextCategory.MainDisplayText;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                label.Text = availableChannels[i].ToString();
                label.TextUseParentText = true;
                channelNumberLabels[i] = label;

                x += relXSpace;
                // Wraps when the next column would pass MaxX. From x=225, buttons land at 225, 314
                // and 403, then x=492 and 492+89=581 > 500, so each row holds three, with rows 47
                // pixels apart (385, 432, …).
                if (x + relXSpace > MaxX) {
                    y += useRelYSpace;
                    x = startX;
                }
            }

            int j;
            // Enabled channels not found among the available ones are ignored, and a duplicate
            // only re-checks the same button.
            for(i=0;i<enabledChannels.Count;i++) {
                for(j=0;j<availableChannels.Count;j++) {
                    if(enabledChannels[i]==availableChannels[j]) {
                        channelNumberButtons[j].Checked = true;
                        break;
                    }
                }
            }

            // Adds each new button and label to the form and brings it to the front so it draws
            // above the designer-created controls.
            for (j = 0; j < (this.channelNumberButtons == null ? 0 : this.channelNumberButtons.Length); j++) {
                if (this.channelNumberButtons[j] != null) {
                    this.Controls.Add(this.channelNumberButtons[j]);
                    this.channelNumberButtons[j].BringToFront();
                }

                if (this.channelNumberLabels[j] != null) {
                    this.Controls.Add(this.channelNumberLabels[j]);
                    this.channelNumberLabels[j].BringToFront();
                }
            }
        


            // Resumes the layout suspended at the start, then invalidates and updates so the new
            // controls paint at once.
            this.ResumeLayout();
            this.Invalidate();
            this.Update();
        }

        /// <summary>
        /// These three properties configure the action button: it is always visible, and its
        /// graphic and text come from the Done and Save keys.
        /// </summary>
        public bool ActionVisible {
            get {
                return true;
            }
        }
        public string ActionGraphicKey {
            get {
                return "Navigate.Action.Done";
            }
        }
        public string ActionTextKey {
            get {
                return "Navigate.Save";
            }
        }
        /// <summary>
        /// Saves the form's edits to the controller, then lets the base class continue.
        /// </summary>
        public override void HandleAction() {
            List<int> enabledChannels = new List<int>();
            for(int i=0;i<channelNumberButtons.Length;i++) {
                if (channelNumberButtons[i].Checked) {
                    enabledChannels.Add((int)channelNumberButtons[i].Tag);
                }
            }
            // With no channel checked, returns before any controller write and before
            // base.HandleAction, so nothing is saved.
            if(enabledChannels.Count==0) { // At least one must be checked
                return;
            }

            // Save user changes
            MyController.KioskID = kioskId.Text;
            // Region comes from naButton alone: checked means NorthAmerica, and anything else
            // means RestOfWorld.
            MyController.Region = naButton.Checked ? WifiGeoRegion.NorthAmerica : WifiGeoRegion.RestOfWorld;
            MyController.ChannelsEnabled = enabledChannels;
            // Hidden toggles keep the controller's existing value rather than overwriting it.
            if (reqpwdAppleButton.Visible) {
                MyController.RequirePasswordApple = reqpwdAppleButton.Checked;
            }
            if (reqpwdAndroidButton.Visible) {
                MyController.RequirePasswordAndroid = reqpwdAndroidButton.Checked;
            }
            if (reqpwdOtherButton.Visible) {
                MyController.RequirePasswordOther = reqpwdOtherButton.Checked;
            }
            // Called only after every controller property has been updated.
            base.HandleAction();
        }

        /// <summary>
        /// Should we prompt the user to select discard/commit?
        /// </summary>
        /// <returns>True if there are unsaved changes; false otherwise</returns>
        protected override bool PromptForVerify() {
            // Collects the checked channels from the Tag values, the same way HandleAction does.
            List<int> enabledChannels = new List<int>();
            for (int i = 0; i < channelNumberButtons.Length; i++) {
                if (channelNumberButtons[i].Checked) {
                    enabledChannels.Add((int)channelNumberButtons[i].Tag);
                }
            }

            // Channel lists are sorted before SequenceEqual, so order does not matter but counts
            // do: {6,1} equals {1,6}, while {1,1} differs from {1}. KioskID is compared as a plain
            // string, so null and "" count as different.
            return (MyController.KioskID != kioskId.Text) || MyController.RequirePasswordApple != reqpwdAppleButton.Checked ||
                MyController.RequirePasswordAndroid != reqpwdAndroidButton.Checked || MyController.RequirePasswordOther != reqpwdOtherButton.Checked ||
                !(from i in MyController.ChannelsEnabled orderby i select i).SequenceEqual(from i in enabledChannels orderby i select i);
        }
    }
}
