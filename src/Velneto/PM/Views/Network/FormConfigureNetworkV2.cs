/*
 * Edits one network interface's settings through an IController found in the base class's
 * Controller. On activation it fills the interface and test-command lists and copies the
 * controller's current values into the fields. Picking another interface asks the controller to
 * switch, then reloads every field from it. DHCP greys out the static address fields. A test
 * command runs with the gateway text put in, and its output fills the list. Save writes every
 * editable field back and calls the controller's Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Network
{
    /// <summary>
    /// The kiosk's network configuration screen: the network interface, DHCP or a static address (IP, subnet mask,
    /// gateway, DNS), the computer's name and workgroup, file and printer sharing, and the network test commands
    /// (ControllerConfigureNetworkV2's CommandList, run against the gateway). Save (the action) keeps the changes.
    /// </summary>
    public class FormConfigureNetworkV2 : SetupKioskFormBase, IKioskViewTransition, IKioskActionSettings
    {
        #region IController
        /// <summary>
        /// The form only reads and writes these members; how settings are applied, saved or how
        /// commands run is left to the implementation.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            string[] NetworkInterfaces { get; }
            void SetNetworkInterface(string interfaceToUse);
            bool UseDHCP { get; set; }
            string IPAddress { get; set; }
            string Gateway { get; set; }
            string MAC { get; }
            bool Connected { get; }
            string SystemName { get; set; }
            string Workgroup { get; set; }
            void Save();
            string[] CommandList { get; }
            string Execute(string cmd);
            bool FileSharing { get; set; }
            string SubnetMask { get; set; }
            string DNSServer { get; set; }
            string DNSDomain { get; set; }
            string DNSHostname { get; set; }
        }
        #endregion

        #region Private Members
        private LoggingHelper _logger;
        private ComboBox _interfaces;
        private CheckBox _useDhcp;
        private CheckBox _fileSharing;
        private TextBox _ip;
        private TextBox _subnetMask;
        private TextBox _gateway;
        private TextBox _dnsServer;
        private TextBox _dnsDomain;
        private TextBox _dnsHostname;
        private TextBox _systemName;
        private TextBox _workgroup;
        private TransparentLabel _mac;
        private TransparentLabel _connected;
        private ComboBox _commands;
        private Button _runCommand;
        private ListBox _output;
        /// <summary>
        /// Set while the lists are filled on activation, so selecting the first interface then does
        /// not call SetNetworkInterface and reload the fields.
        /// </summary>
        private bool _loading;
        #endregion

        #region Constructor
        public FormConfigureNetworkV2(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormConfigureNetworkV2");
        }
        #endregion

        /// <summary>
        /// Null when the base Controller does not implement IController, and every use below would
        /// then throw.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        #region Layout
        private TransparentLabel AddLabel(string key, string text, int x, int y, int width)
        {
            TransparentLabel label = new TransparentLabel();
            label.DatabaseKey = key;
            label.Text = text;
            label.ForeColor = Color.White;
            label.Location = new Point(x, y);
            label.Size = new Size(width, 24);
            Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Places a label at x 40 and its text box at x 250 on the same row; rows are 35 pixels
        /// apart.
        /// </summary>
        private TextBox AddField(string key, string text, int y)
        {
            AddLabel(key, text, 40, y, 200);
            TextBox box = new TextBox();
            box.Location = new Point(250, y);
            box.Size = new Size(250, 24);
            Controls.Add(box);
            return box;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddLabel("FormConfigureNetworkV2.Interface", "Network interface", 40, 100, 200);
            _interfaces = new ComboBox();
            _interfaces.DropDownStyle = ComboBoxStyle.DropDownList;
            _interfaces.Location = new Point(250, 100);
            _interfaces.Size = new Size(450, 24);
            _interfaces.SelectedIndexChanged += new EventHandler(Interfaces_SelectedIndexChanged);
            Controls.Add(_interfaces);

            _useDhcp = new CheckBox();
            _useDhcp.Text = "DHCP";
            _useDhcp.ForeColor = Color.White;
            _useDhcp.Location = new Point(250, 135);
            _useDhcp.Size = new Size(250, 24);
            _useDhcp.CheckedChanged += new EventHandler(UseDhcp_CheckedChanged);
            Controls.Add(_useDhcp);

            _ip = AddField("FormConfigureNetworkV2.IPAddress", "IP address", 170);
            _subnetMask = AddField("FormConfigureNetworkV2.SubnetMask", "Subnet mask", 205);
            _gateway = AddField("FormConfigureNetworkV2.Gateway", "Gateway", 240);
            _dnsServer = AddField("FormConfigureNetworkV2.DNSServer", "DNS servers", 275);
            _dnsDomain = AddField("FormConfigureNetworkV2.DNSDomain", "DNS domain", 310);
            _dnsHostname = AddField("FormConfigureNetworkV2.DNSHostname", "DNS host name", 345);
            _systemName = AddField("FormConfigureNetworkV2.SystemName", "Computer name", 380);
            _workgroup = AddField("FormConfigureNetworkV2.Workgroup", "Workgroup", 415);

            _fileSharing = new CheckBox();
            _fileSharing.Text = "File and printer sharing";
            _fileSharing.ForeColor = Color.White;
            _fileSharing.Location = new Point(250, 450);
            _fileSharing.Size = new Size(250, 24);
            Controls.Add(_fileSharing);

            AddLabel("FormConfigureNetworkV2.MAC", "MAC address", 520, 170, 150);
            _mac = AddLabel(null, "", 680, 170, 300);
            AddLabel("FormConfigureNetworkV2.Connected", "Connected", 520, 205, 150);
            _connected = AddLabel(null, "", 680, 205, 300);

            _commands = new ComboBox();
            _commands.DropDownStyle = ComboBoxStyle.DropDownList;
            _commands.Location = new Point(40, 490);
            _commands.Size = new Size(460, 24);
            Controls.Add(_commands);

            _runCommand = new Button();
            _runCommand.Text = "Run";
            _runCommand.Location = new Point(510, 490);
            _runCommand.Size = new Size(90, 24);
            _runCommand.Click += new EventHandler(RunCommand_Click);
            Controls.Add(_runCommand);

            _output = new ListBox();
            _output.Font = new Font("Courier New", 10F);
            _output.HorizontalScrollbar = true;
            _output.Location = new Point(40, 525);
            _output.Size = new Size(660, 200);
            Controls.Add(_output);

            this.ClientSize = new Size(1024, 768);
            this.MessageTextKey = "FormConfigureNetworkV2.Message";
            this.Name = "FormConfigureNetworkV2";
            this.ShowInTaskbar = false;
            this.Text = "FormConfigureNetworkV2";
            this.ResumeLayout(false);
        }
        #endregion

        #region IKioskViewTransition
        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            // From here on, an exception logs a warning and skips the remaining steps, but the
            // flag is still cleared in finally.
            _loading = true;
            try
            {
                _interfaces.Items.Clear();
                _interfaces.Items.AddRange(MyController.NetworkInterfaces);
                // An empty interface or command list makes this index throw, so the fields keep
                // their old values.
                _interfaces.SelectedIndex = 0;
                _commands.Items.Clear();
                _commands.Items.AddRange(MyController.CommandList);
                _commands.SelectedIndex = 0;
                // Shows the controller's current values, which may belong to an interface other
                // than the first one listed, since no switch was made.
                ShowSettings();
            }
            catch (Exception ex)
            {
                _logger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, ex.Message);
            }
            finally
            {
                _loading = false;
            }
        }
        #endregion

        private void ShowSettings()
        {
            _useDhcp.Checked = MyController.UseDHCP;
            _ip.Text = MyController.IPAddress;
            _gateway.Text = MyController.Gateway;
            _mac.Text = MyController.MAC;
            _connected.Text = MyController.Connected.ToString();
            _subnetMask.Text = MyController.SubnetMask;
            _dnsServer.Text = MyController.DNSServer;
            _dnsDomain.Text = MyController.DNSDomain;
            _dnsHostname.Text = MyController.DNSHostname;
            _systemName.Text = MyController.SystemName;
            _workgroup.Text = MyController.Workgroup;
            _fileSharing.Checked = MyController.FileSharing;
            // Recomputes which fields are enabled, because setting Checked to its current value
            // raises no CheckedChanged.
            UpdateStaticFields();
        }

        private void UpdateStaticFields()
        {
            // Only address, mask, gateway and DNS server are locked under DHCP; DNS domain and
            // host name stay editable.
            bool manual = !_useDhcp.Checked;
            _ip.Enabled = manual;
            _subnetMask.Enabled = manual;
            _gateway.Enabled = manual;
            _dnsServer.Enabled = manual;
        }

        private void Interfaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection happens while the list is being cleared.
            if (!_loading && _interfaces.SelectedItem != null)
            {
                MyController.SetNetworkInterface((string)_interfaces.SelectedItem);
                ShowSettings();
            }
        }

        private void UseDhcp_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStaticFields();
        }

        private void RunCommand_Click(object sender, EventArgs e)
        {
            _output.Items.Clear();
            if (_commands.SelectedItem == null)
            {
                return;
            }
            // The selected entry is a format string; a {0} in it is replaced with the gateway as
            // currently typed, not as saved.
            string cmd = String.Format((string)_commands.SelectedItem, _gateway.Text);
            try
            {
                // Splitting on both CR and LF and dropping empty parts turns "a\r\nb" into the two
                // lines "a" and "b".
                _output.Items.AddRange(MyController.Execute(cmd).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception ex)
            {
                // A failing command shows its message in the output list instead of leaving the
                // screen.
                _output.Items.Add(ex.Message);
            }
        }

        #region IKioskActionSettings
        public bool ActionVisible
        {
            get { return true; }
        }
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }
        public string ActionTextKey
        {
            get { return "ICE_SAVE"; }
        }
        #endregion

        /// <summary>
        /// Runs when the Save action is pressed; the values are pushed before Save so the
        /// controller persists them together.
        /// </summary>
        public override void HandleAction()
        {
            // MAC and Connected are read-only and not written back; the interface was already set
            // on selection.
            MyController.UseDHCP = _useDhcp.Checked;
            MyController.IPAddress = _ip.Text;
            MyController.SubnetMask = _subnetMask.Text;
            MyController.Gateway = _gateway.Text;
            MyController.DNSServer = _dnsServer.Text;
            MyController.DNSDomain = _dnsDomain.Text;
            MyController.DNSHostname = _dnsHostname.Text;
            MyController.SystemName = _systemName.Text;
            MyController.Workgroup = _workgroup.Text;
            MyController.FileSharing = _fileSharing.Checked;
            MyController.Save();
            // Base handling runs only after Save returns; an exception from Save skips it.
            base.HandleAction();
        }

        protected override bool VerifyStartOver()
        {
            return true;
        }
    }
}
