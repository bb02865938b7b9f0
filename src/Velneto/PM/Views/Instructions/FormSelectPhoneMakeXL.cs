/*
 * Builds a kiosk screen that shows one phone widget per configured button and records the chosen
 * phone model on the controller, plus a hidden panel for wireless mode, security and power
 * settings. When the view is activated, KioskViewActivated tells the controller the form is being
 * entered, then SpreadButtons rebuilds the widgets from numbered navigator attributes and spaces
 * them evenly across the panel. Clicking the choose label opens the settings panel only when the
 * controller allows setting power, loading the radio buttons and power text from the controller;
 * each later click writes its value straight back to the controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Instructions;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Summary description for FormSelectPhoneMakeXL.
    /// </summary>
    public class FormSelectPhoneMakeXL : KioskFormBaseXL, IKioskViewTransition
    {
        /// <summary>
        /// Kept so that each activation can reread the button attributes from the navigator.
        /// </summary>
        private ViewSettings _viewSettings;

        private System.ComponentModel.Container components;
        private LoggingHelper _logger;

        private TransparentLabel chooseLabel;
        private Panel accessPointConfigurationPanel;
        private Label powerDown;
        private Label powerUp;
        private Label power;
        private Label label1;
        private RadioButton wpaOption;
        private RadioButton noneOption;
        private RadioButton gOption;
        private RadioButton gn40Option;
        private RadioButton gn20Option;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private TransparentPanel panel;

        /// <summary>
        /// Uses an as cast, so this returns null when Controller does not implement
        /// FormSelectPhoneMake.IController.
        /// </summary>
        private FormSelectPhoneMake.IController MyController
        {
            get { return this.Controller as FormSelectPhoneMake.IController; }
        }

        public FormSelectPhoneMakeXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this._logger = new LoggingHelper("FormSelectPhoneMake");

            // The prompt text key comes from the navigator's Instructions attribute.
            this.MessageTextKey = viewSettings.Navigator.GetAttribute("Instructions", "");
            this._viewSettings = viewSettings;
        }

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
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.chooseLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.accessPointConfigurationPanel = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.noneOption = new System.Windows.Forms.RadioButton();
            this.wpaOption = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gn20Option = new System.Windows.Forms.RadioButton();
            this.gn40Option = new System.Windows.Forms.RadioButton();
            this.gOption = new System.Windows.Forms.RadioButton();
            this.powerDown = new System.Windows.Forms.Label();
            this.powerUp = new System.Windows.Forms.Label();
            this.power = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.accessPointConfigurationPanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Location = new System.Drawing.Point(0, 250);
            this.panel.Size = new System.Drawing.Size(1468, 800);
            this.panel.Name = "Panel";
            // 
            // chooseLabel
            // 
            this.chooseLabel.DatabaseKey = "FormSelectPhoneMakeXL.Choose";
            this.chooseLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.chooseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.IKPager;
            this.chooseLabel.ForeColor = System.Drawing.Color.White;
            this.chooseLabel.IdentifierForControl = null;
            this.chooseLabel.Location = new System.Drawing.Point(94, 138);
            this.chooseLabel.Name = "chooseLabel";
            this.chooseLabel.Size = new System.Drawing.Size(850, 38);
            this.chooseLabel.StaticContentControl = true;
            this.chooseLabel.TabIndex = 14;
            this.chooseLabel.Text = "label";
            this.chooseLabel.TextAlignLocked = false;
            this.chooseLabel.TextColorKey = null;
            this.chooseLabel.TextDatabaseKey = "FormSelectPhoneMakeXL.Choose";
            this.chooseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.IKPager;
            this.chooseLabel.TextMargin = 0;
            this.chooseLabel.TextOpacity = 255;
            this.chooseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.chooseLabel.TextUseParentText = true;
            this.chooseLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.chooseLabel.Click += new System.EventHandler(this.ShowAccessPointConfigurationPanel);
            // 
            // accessPointConfigurationPanel
            // 
            this.accessPointConfigurationPanel.BackColor = System.Drawing.Color.DodgerBlue;
            this.accessPointConfigurationPanel.Controls.Add(this.groupBox2);
            this.accessPointConfigurationPanel.Controls.Add(this.groupBox1);
            this.accessPointConfigurationPanel.Controls.Add(this.powerDown);
            this.accessPointConfigurationPanel.Controls.Add(this.powerUp);
            this.accessPointConfigurationPanel.Controls.Add(this.power);
            this.accessPointConfigurationPanel.Controls.Add(this.label1);
            this.accessPointConfigurationPanel.Location = new System.Drawing.Point(1643, 321);
            this.accessPointConfigurationPanel.Name = "accessPointConfigurationPanel";
            this.accessPointConfigurationPanel.Size = new System.Drawing.Size(252, 331);
            this.accessPointConfigurationPanel.TabIndex = 15;
            this.accessPointConfigurationPanel.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.noneOption);
            this.groupBox2.Controls.Add(this.wpaOption);
            this.groupBox2.Location = new System.Drawing.Point(19, 113);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 100);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Security";
            // 
            // noneOption
            // 
            this.noneOption.AutoSize = true;
            this.noneOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noneOption.Location = new System.Drawing.Point(6, 19);
            this.noneOption.Name = "noneOption";
            this.noneOption.Size = new System.Drawing.Size(99, 21);
            this.noneOption.TabIndex = 3;
            this.noneOption.TabStop = true;
            this.noneOption.Text = "No Security";
            this.noneOption.UseVisualStyleBackColor = true;
            this.noneOption.Click += new System.EventHandler(this.noneOption_Clicked);
            // 
            // wpaOption
            // 
            this.wpaOption.AutoSize = true;
            this.wpaOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wpaOption.Location = new System.Drawing.Point(6, 46);
            this.wpaOption.Name = "wpaOption";
            this.wpaOption.Size = new System.Drawing.Size(135, 21);
            this.wpaOption.TabIndex = 4;
            this.wpaOption.TabStop = true;
            this.wpaOption.Text = "WPA2_PSK_AES";
            this.wpaOption.UseVisualStyleBackColor = true;
            this.wpaOption.Click += new System.EventHandler(this.wpaOption_Clicked);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gn20Option);
            this.groupBox1.Controls.Add(this.gn40Option);
            this.groupBox1.Controls.Add(this.gOption);
            this.groupBox1.Location = new System.Drawing.Point(19, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 100);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wireless Mode";
            // 
            // gn20Option
            // 
            this.gn20Option.AutoSize = true;
            this.gn20Option.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gn20Option.Location = new System.Drawing.Point(6, 19);
            this.gn20Option.Name = "gn20Option";
            this.gn20Option.Size = new System.Drawing.Size(63, 21);
            this.gn20Option.TabIndex = 0;
            this.gn20Option.TabStop = true;
            this.gn20Option.Text = "GN20";
            this.gn20Option.UseVisualStyleBackColor = true;
            this.gn20Option.Click += new System.EventHandler(this.gn20Option_Clicked);
            // 
            // gn40Option
            // 
            this.gn40Option.AutoSize = true;
            this.gn40Option.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gn40Option.Location = new System.Drawing.Point(6, 46);
            this.gn40Option.Name = "gn40Option";
            this.gn40Option.Size = new System.Drawing.Size(63, 21);
            this.gn40Option.TabIndex = 1;
            this.gn40Option.TabStop = true;
            this.gn40Option.Text = "GN40";
            this.gn40Option.UseVisualStyleBackColor = true;
            this.gn40Option.Click += new System.EventHandler(this.gn40Option_Clicked);
            // 
            // gOption
            // 
            this.gOption.AutoSize = true;
            this.gOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gOption.Location = new System.Drawing.Point(6, 73);
            this.gOption.Name = "gOption";
            this.gOption.Size = new System.Drawing.Size(37, 21);
            this.gOption.TabIndex = 2;
            this.gOption.TabStop = true;
            this.gOption.Text = "G";
            this.gOption.UseVisualStyleBackColor = true;
            this.gOption.Click += new System.EventHandler(this.gOption_Clicked);
            // 
            // powerDown
            // 
            this.powerDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.powerDown.Location = new System.Drawing.Point(75, 249);
            this.powerDown.Name = "powerDown";
            this.powerDown.Size = new System.Drawing.Size(27, 29);
            this.powerDown.TabIndex = 8;
            this.powerDown.Text = "-";
            this.powerDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.powerDown.Click += new System.EventHandler(this.powerDown_Click);
            // 
            // powerUp
            // 
            this.powerUp.AutoSize = true;
            this.powerUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.powerUp.Location = new System.Drawing.Point(75, 216);
            this.powerUp.Name = "powerUp";
            this.powerUp.Size = new System.Drawing.Size(27, 29);
            this.powerUp.TabIndex = 7;
            this.powerUp.Text = "+";
            this.powerUp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.powerUp.Click += new System.EventHandler(this.powerUp_Click);
            // 
            // power
            // 
            this.power.AutoSize = true;
            this.power.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.power.Location = new System.Drawing.Point(22, 249);
            this.power.Name = "power";
            this.power.Size = new System.Drawing.Size(29, 17);
            this.power.TabIndex = 6;
            this.power.Text = "-10";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 17);
            this.label1.TabIndex = 5;
            this.label1.Text = "Power";
            // 
            // FormSelectPhoneMakeXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.accessPointConfigurationPanel);
            this.Controls.Add(this.chooseLabel);
            this.Controls.Add(this.panel);
            this.Name = "FormSelectPhoneMakeXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSelectPhoneMake";
            this.Controls.SetChildIndex(this.chooseLabel, 0);
            this.Controls.SetChildIndex(this.accessPointConfigurationPanel, 0);
            this.accessPointConfigurationPanel.ResumeLayout(false);
            this.accessPointConfigurationPanel.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel.ResumeLayout();
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        public void KioskViewActivated()
        {
            this.MyController.EnteringForm();
            this.SpreadButtons(this._viewSettings);
        }

        public void SpreadButtons(ViewSettings settings)
        {
            // Starts at 1 because the attributes are numbered Button1, Button2 and so on.
            int i = 1;

            // Copies the controls first, because removing items while enumerating panel.Controls
            // would break the enumeration; disposing frees widgets built by earlier activations.
            IList<Control> controlsToRemove = new List<Control>();
            foreach (Control c in this.panel.Controls)
            {
                controlsToRemove.Add(c);
            }

            foreach (Control c in controlsToRemove)
            {
                this.panel.Controls.Remove(c);
                c.Dispose();
            }

            // Stops at the first ButtonN that is missing or empty, so a gap in the numbering ends
            // the list.
            while (settings.Navigator.GetAttribute("Button"+i, "") != string.Empty)
            {
                string button = settings.Navigator.GetAttribute("Button"+i, "");
                string label  = settings.Navigator.GetAttribute("Name"+i, "");
                string specs = settings.Navigator.GetAttribute("Specs" + i, "");
                string tag =  settings.Navigator.GetAttribute("Tag"+i, "");

                PhoneWidgetsXL widget = new PhoneWidgetsXL(button, label, specs, tag);

                widget.button.Click += ButtonClick;
                this.panel.Controls.Add(widget);
                i++;
            }
            // The loop leaves i one past the last button, so this turns it into the count: three
            // buttons leave i at 4, which becomes 3.
            i--;
            int width = this.panel.Width;
            // Subtracts each widget's width to find the space left over in the panel.
            for(int j=0; j<i; j++)
            {
                PhoneWidgetsXL widget = this.panel.Controls[j] as PhoneWidgetsXL;
                if (widget != null)
                {
                    width -= widget.Width;
                }
            }
            // Splits the leftover width into i+1 equal gaps before, between and after the widgets.
            // For example, a 1468-wide panel with three 300-wide widgets leaves 568, so space is
            // 142 and the lefts are 142, 584 and 1026. With no buttons, i is 0 and both loops are
            // skipped.
            int space = width / (i + 1);
            int left = space;
            for (int j = 0; j < i; j++)
            {
                PhoneWidgetsXL widget = this.panel.Controls[j] as PhoneWidgetsXL;
                if (widget != null)
                {
                    widget.Left = left;
                    left += widget.Width;
                }
                left += space;
            }
            this.panel.BringToFront();
        }

        private void ButtonClick(object sender, EventArgs e)
        {
            // The clicked button's Tag is cast to string and stored as the phone model.
            MyController.PhoneModel = (string)((ImageButton)sender).Tag;
        }

        private void ShowAccessPointConfigurationPanel(object sender, EventArgs e)
        {
            // When power cannot be set, a click on the label does nothing.
            if (MyController.CanSetPower)
            {
                string wirelessMode = MyController.WirelessMode;
                this.gn40Option.Checked = wirelessMode == "GN40";
                this.gn20Option.Checked = wirelessMode == "GN20";
                this.gOption.Checked = wirelessMode == "G";

                string security = MyController.Security;
                this.noneOption.Checked = security == "None";
                // Both WPA2 and WPA select the WPA option; any other value leaves both security
                // options unchecked.
                this.wpaOption.Checked = security == "WPA2" || security == "WPA";

                this.power.Text = MyController.PowerLevel.ToString();
                this.accessPointConfigurationPanel.Visible = true;
            }
        }

        private void powerUp_Click(object sender, EventArgs e)
        {
            int olda;
            // Power stays within -10 to 11 across the two buttons: at 11 a further click changes
            // nothing, and text that does not parse as an integer is ignored.
            if (int.TryParse(this.power.Text, out olda))
            {
                if (olda < 11)
                {
                    olda++;
                    this.power.Text = olda.ToString();
                    this.MyController.PowerLevel = olda;
                }
            }
        }

        private void powerDown_Click(object sender, EventArgs e)
        {
            int olda;
            if (int.TryParse(this.power.Text, out olda))
            {
                if (olda > -10)
                {
                    olda--;
                    this.power.Text = olda.ToString();
                    this.MyController.PowerLevel = olda;
                }
            }
        }

        private void gn20Option_Clicked(object sender, EventArgs e)
        {
            // Clears the other two modes so that only one stays checked, then passes the mode
            // string to the controller.
            this.gn40Option.Checked = !this.gn20Option.Checked;
            this.gOption.Checked = !this.gn20Option.Checked;
            this.MyController.WirelessMode = "GN20";
        }

        private void gn40Option_Clicked(object sender, EventArgs e)
        {
            this.gn20Option.Checked = !this.gn40Option.Checked;
            this.gOption.Checked = !this.gn40Option.Checked;
            this.MyController.WirelessMode = "GN40";
        }

        private void gOption_Clicked(object sender, EventArgs e)
        {
            this.gn40Option.Checked = !this.gOption.Checked;
            this.gn20Option.Checked = !this.gOption.Checked;
            this.MyController.WirelessMode = "G";
        }

        private void noneOption_Clicked(object sender, EventArgs e)
        {
            this.wpaOption.Checked = !this.noneOption.Checked;
            this.MyController.Security = "None";
        }

        private void wpaOption_Clicked(object sender, EventArgs e)
        {
            this.noneOption.Checked = !this.wpaOption.Checked;
            // Always sends WPA2, even when the controller's value was WPA when the panel opened.
            this.MyController.Security = "WPA2";
        }
    }
}
