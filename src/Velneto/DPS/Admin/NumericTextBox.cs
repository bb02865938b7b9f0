using System.Globalization;
using System.Windows.Forms;

namespace Velneto.DPS.Admin
{
    /// <summary>
    /// A text box of the setup screens that takes only a number: digits, and one decimal separator where
    /// AllowDecimalEntry is set.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        private bool _allowDecimalEntry;

        public bool AllowDecimalEntry
        {
            get { return _allowDecimalEntry; }
            set { _allowDecimalEntry = value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            bool isSeparator = _allowDecimalEntry && separator.IndexOf(e.KeyChar) >= 0 && Text.IndexOf(separator) < 0;
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !isSeparator)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
