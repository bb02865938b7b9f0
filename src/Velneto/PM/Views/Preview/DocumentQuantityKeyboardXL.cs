/*
 * Runs a numeric keypad that edits a whole-number quantity. The number lives in Quantity, and
 * every text the keypad shows is rebuilt from it. ChangeText routes each key: backspace drops the
 * last digit, digit keys append one, and input stops once the shown text reaches MaxDigits.
 * FinalValidate accepts only a non-empty entry whose Quantity is at least MinQuantity. Otherwise
 * it shows a modal alert naming that minimum.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Preview
{
    public class DocumentQuantityKeyboardXL : NumericKeyboardXL
    {
        #region Properties
        public int Quantity
        {
            get;
            set;
        }
        /// <summary>
        /// Fixed at 1, so a quantity of zero is rejected on final validation.
        /// </summary>
        public int MinQuantity
        {
            get { return 1; }
        }
        public string QuantityText
        { 
            get { return this.Quantity.ToString(); } 
        }

        #endregion	
        #region Overrides
        /// <summary>
        /// The keypad opens showing the current Quantity, so setting Quantity before display sets
        /// the starting text.
        /// </summary>
        public override string InitText()
        {
            return this.QuantityText;
        }

        /// <summary>
        /// The text argument is not used. The result depends on GetPlainText being non-empty and on
        /// Quantity, e.g. Quantity 0 fails and shows the alert.
        /// </summary>
        public override bool FinalValidate(string text)
        {
            bool valid = false;

            string plainText = GetPlainText();
            if (plainText != null && plainText.Length > 0 && Quantity >= MinQuantity)
            {
                valid = true;
            }

            if (!valid)
            {
                KioskMessageWindowXL messageWindow = new KioskMessageWindowXL();
                messageWindow.LabelDatabaseKeys = "Common.OK";
                messageWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
                string lowest = String.Format("{0}", MinQuantity);
                // The minimum, formatted as "1", is substituted into the localized out-of-range
                // message.
                messageWindow.MessageText = MediaSupport.Instance.GetTextStringSubst("DocumentQuantity.QuantityOutOfRange", new string[] { lowest });
                messageWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageWindow.ShowDialog();
            }

            return valid;
        }

        /// <summary>
        /// Backspace is checked before the length limit, so the user can always delete digits from
        /// a full entry.
        /// </summary>
        public override string ChangeText(string originText, KEY_ID key)
        {
			if (key == KEY_ID.BACKSPACE)
			{
                // key is remove one digit
                return RemoveDigit();
			}
		
            // check if exceed the max count
            if (!String.IsNullOrEmpty(originText) && originText.Length == MaxDigits)
            {
                return originText;
            }

            // key is add one digit
            return AddDigit(key);
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Any key other than N0 to N9 returns the current text without changing Quantity.
        /// </summary>
        private string AddDigit(KEY_ID key)
        {
            string newDigit;
            switch (key)
            {
                case KEY_ID.N0:
                    newDigit = "0";
                    break;
                case KEY_ID.N1:
                    newDigit = "1";
                    break;
                case KEY_ID.N2:
                    newDigit = "2";
                    break;
                case KEY_ID.N3:
                    newDigit = "3";
                    break;
                case KEY_ID.N4:
                    newDigit = "4";
                    break;
                case KEY_ID.N5:
                    newDigit = "5";
                    break;
                case KEY_ID.N6:
                    newDigit = "6";
                    break;
                case KEY_ID.N7:
                    newDigit = "7";
                    break;
                case KEY_ID.N8:
                    newDigit = "8";
                    break;
                case KEY_ID.N9:
                    newDigit = "9";
                    break;
                default:
                    return this.QuantityText;
            }
            int iNewDigit = int.Parse(newDigit);

            // Shifts the existing value left one decimal place and adds the new digit, e.g. 12
            // then N5 gives 125. From 0, N5 gives 5, and N0 leaves 0, so no leading zero appears.
            this.Quantity *= 10;
            this.Quantity += iNewDigit;

            return this.QuantityText; 
        }

        /// <summary>
        /// Works on the decimal text rather than dividing, e.g. 125 becomes "12" and parses to 12.
        /// </summary>
        private string RemoveDigit()
        {
            // At zero nothing changes, and "0" is returned.
            if (this.Quantity > 0)
            {
                string newQuantityText = this.QuantityText;
                newQuantityText = newQuantityText.Substring(0, newQuantityText.Length - 1);
                // Removing the only digit, e.g. 7, leaves an empty string, so Quantity is reset to
                // 0 instead of being parsed.
                if (newQuantityText.Length <= 0)
                {
                    Quantity = 0;
                }
                else
                {
                    this.Quantity = int.Parse(newQuantityText);
                }
            }
            return this.QuantityText;
        }

        #endregion
    }
}
