using System;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// The number pad of the XL screens: the pad of NumericKeyboard whose keys a keyboard may turn off
    /// for the text entered so far (ShouldKeyEnabled, asked when the pad opens and after each key).
    /// </summary>
    public class NumericKeyboardXL : NumericKeyboard
    {
        private Control _commaKey;
        private Control _hyphenKey;
        private bool _enableExtraButtons;

        public NumericKeyboardXL()
            : base()
        {
            // the comma and hyphen keys (page ranges such as 1-3,5) beside Cancel, shown while EnableExtraButtons
            Control cancel = Controls["cancelButton"];
            Control ok = Controls["okButton"];
            _commaKey = NewExtraKey(KEY_ID.CommaKey, ",", 2 * cancel.Left - ok.Left, cancel);
            _hyphenKey = NewExtraKey(KEY_ID.HyphenKey, "-", ok.Left, cancel);
            foreach (Control control in Controls)
            {
                if (control.Tag is KEY_ID)
                {
                    control.Click += new EventHandler(key_Clicked);
                }
            }
        }

        private Control NewExtraKey(KEY_ID key, string text, int left, Control besides)
        {
            Velneto.RetailPlatform.Gui.WinForm.ImageButton button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            button.DatabaseKey = "Keyboard.Key";
            button.Text = text;
            button.TextUseParentText = true;
            button.Bounds = new System.Drawing.Rectangle(left, besides.Top, besides.Width, besides.Height);
            button.Tag = key;
            button.Visible = false;
            button.Click += new EventHandler(extraKey_Clicked);
            Controls.Add(button);
            return button;
        }

        /// <summary>Whether the pad shows its comma and hyphen keys.</summary>
        public bool EnableExtraButtons
        {
            get { return _enableExtraButtons; }
            set
            {
                _enableExtraButtons = value;
                _commaKey.Visible = value;
                _hyphenKey.Visible = value;
            }
        }

        /// <summary>For the pads shown as views.</summary>
        public NumericKeyboardXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings settings)
            : this()
        {
        }

        /// <summary>
        /// Whether the key can be pressed with this text entered.
        /// </summary>
        public virtual bool ShouldKeyEnabled(KEY_ID key, string text)
        {
            return true;
        }

        protected void UpdateKeys()
        {
            foreach (Control control in Controls)
            {
                if (control.Tag is KEY_ID)
                {
                    control.Enabled = ShouldKeyEnabled((KEY_ID)control.Tag, GetPlainText());
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateKeys();
        }

        private void extraKey_Clicked(object sender, EventArgs e)
        {
            SetPlainText(ChangeText(GetPlainText(), (KEY_ID)((Control)sender).Tag));
        }

        private void key_Clicked(object sender, EventArgs e)
        {
            UpdateKeys();
        }
    }
}
