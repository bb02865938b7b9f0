/*
 * Numeric keypad for entering a barcode prefix with a required digit count that defaults to 4 and
 * can be set per instance. The constructors set the starting text and the digit count, and
 * InitText and InitTitle return them as overrides. ShouldKeyEnabled checks the current text to
 * decide which keys stay enabled: digit keys turn off once the prefix is complete, and Back turns
 * off when the text is empty.
 */
using System;

using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// OVERVIEW: Summary description for 
    ///           BarcodePrefixKeyboardXL class.
    /// </summary>
    public class BarcodePrefixKeyboardXL : NumericKeyboardXL
    {
        private IMediaSupport _mm = MediaSupport.Instance;
        private string myText;
        private int myDigitsLen = 4;

        public BarcodePrefixKeyboardXL()
        {
            myText = "";
            myDigitsLen = 4;
        }

        public BarcodePrefixKeyboardXL(string text)
        {
            myText = text;
            myDigitsLen = 4;
        }

        public BarcodePrefixKeyboardXL(string text, int digitdLen)
        {
            myText = text;
            myDigitsLen = digitdLen;
        }

        public override string InitText()
        {
            return myText;
        }

        public override string InitTitle()
        {
            // Any digit count other than 4 selects the alternate title key.
            if (myDigitsLen == 4)
                return "BarcodePrefixKeyboard.Title";
            else
                return "BarcodePrefixKeyboard.TitleITF";
        }

        public override bool ShouldKeyEnabled(NumericKeyboardXL.KEY_ID key, string text)
        {
            bool barcodingComplete = false;
            bool textIsEmpty = false;
            bool retVal = true;
            
            // Text of six characters counts as complete before any parsing. Otherwise the text is
            // parsed as base 10 and its digits are counted without leading zeros. With 4 digits,
            // "1234" is complete, but "0123" becomes 123 and is not. Non-numeric text throws
            // FormatException, and values outside the Int32 range throw OverflowException.
            if (text.Length == 6)
                barcodingComplete = true;
            else if (text.Length == 0)
                textIsEmpty = true;
            else if (Convert.ToString((long)Convert.ToInt32(text, 10), 10).Length == myDigitsLen)
                barcodingComplete = true;
            
            // Keys not listed here, and digit keys while the prefix is incomplete, keep the
            // default of true.
            switch (key)
            {
                case NumericKeyboardXL.KEY_ID.KEY_0:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_1:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_2:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_3:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_4:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_5:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_6:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_7:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_8:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_9:
                    retVal = (barcodingComplete) ? false : true;
                    break;
                case NumericKeyboardXL.KEY_ID.KEY_BACK:
                    retVal = (textIsEmpty) ? false : true;
                    break;
            }
            return retVal;
        }
    }
}
