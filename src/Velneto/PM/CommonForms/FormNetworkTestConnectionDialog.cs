using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.CommonForms
{
    /// <summary>
    /// The dialog that setup shows while it tests the connection to a fulfillment server or registers the kiosk there
    /// (photo-gifting routing tier setup): the server's label and data, its status (testing, connected or failed) and one
    /// button, which the connection thread turns into OK when the test ends. Cancel while testing, OK after.
    /// </summary>
    public class FormNetworkTestConnectionDialog : Form, INetworkTestConnectionDialog
    {
        private readonly Label _serverLabel = new Label();
        private readonly Label _serverData = new Label();
        private readonly Label _serverStatus = new Label();
        private readonly Button _button = new Button();

        public FormNetworkTestConnectionDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(460, 200);
            _serverLabel.SetBounds(20, 20, 420, 25);
            _serverData.SetBounds(20, 50, 420, 25);
            _serverStatus.SetBounds(20, 85, 420, 30);
            _serverStatus.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            _button.SetBounds(330, 145, 110, 35);
            _button.Click += delegate { DialogResult = _button.DialogResult; };
            Controls.AddRange(new Control[] { _serverLabel, _serverData, _serverStatus, _button });
            ResetStatus();
        }

        /// <summary>Back to the start of a test: status "testing", the button cancels.</summary>
        public void ResetStatus()
        {
            _serverStatus.Text = Text("FormNetworkTestConnectionDialog.Testing", "...");
            _serverStatus.ForeColor = SystemColors.ControlText;
            _button.DialogResult = DialogResult.Cancel;
            _button.Text = Text("Common.Cancel", "Cancel");
        }

        public void SetDialogButtonLabel(string key)
        {
            _button.Text = Text(key, key);
            _button.DialogResult = DialogResult.OK;
        }

        public void SetDialogButtonIcon(string key)
        {
            _button.Tag = key;
        }

        public void SetFulfillServerStatus(bool status)
        {
            _serverStatus.Text = status ? Text("FormNetworkTestConnectionDialog.Connected", "OK")
                                        : Text("FormNetworkTestConnectionDialog.Failed", "Failed");
            _serverStatus.ForeColor = status ? Color.Green : Color.Red;
        }

        public void SetFulfillServerData(string data)
        {
            _serverData.Text = data;
        }

        public void SetFulfillServerLabel(string key)
        {
            _serverLabel.Text = Text(key, key);
        }

        private static string Text(string key, string fallback)
        {
            string text = null;
            try { text = MediaSupport.Instance.GetTextString(key); } catch (Exception) { }
            return string.IsNullOrEmpty(text) ? fallback : text;
        }
    }
}
