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
        public NumericKeyboardXL()
            : base()
        {
            foreach (Control control in Controls)
            {
                if (control.Tag is KEY_ID)
                {
                    control.Click += new EventHandler(key_Clicked);
                }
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

        private void key_Clicked(object sender, EventArgs e)
        {
            UpdateKeys();
        }
    }
}
