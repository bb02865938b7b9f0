/*
 * Runs a numeric keypad for entering a price of at most six digits. ChangeText takes the displayed
 * text and the pressed key and strips it with RemoveNoneNumChars. It then drops the last digit on
 * backspace or appends the pressed digit. It turns the result into a decimal that PricingHelper
 * adjusts for the current currency and formats for display. The starting text is "000" unless
 * SetInitialText replaces it before InitText is read.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Summary description for PriceDialog.
    /// </summary>
    public class PriceDialog : NumericKeyboard
    {
        // Workflow stuff
        IMediaSupport _mm = MediaSupport.Instance;
        string myText;
        /// <summary>
        /// The limit counts only the characters left after RemoveNoneNumChars, so characters that
        /// it removes from the displayed text do not count toward it.
        /// </summary>
        const int _maxPriceDigits = 6;

        public PriceDialog()
            : base()
        {
            myText = "000";
        }

        public override string InitText()
        {
            return myText;
        }

        public override string InitTitle()
        {
            return "PriceDialog.EnterPrice";
        }
        
        public override string ChangeText(string originText, KEY_ID key)
        {
            decimal decOrigin;

            // Each press rebuilds the amount from the stripped digit string. For example, digits
            // 1234 become the decimal 1234 before AdjustDecimal and FormatAmount handle it.
            originText = AppObjects.PricingHelper.RemoveNoneNumChars(originText);

            if (key == KEY_ID.KEY_BACK)
            {
                if (originText.Length > 0)
                    originText = originText.Substring(0, originText.Length - 1);
            }
            else
            {
                // At six digits, every key other than backspace plays the error sound and leaves
                // the digits unchanged. Below six, keys other than 0 to 9 change nothing, but the
                // text is still reformatted.
                if (originText.Length < _maxPriceDigits)
                {
                    switch (key)
                    {
                        case KEY_ID.KEY_0:
                            {
                                originText += '0'; break;
                            }
                        case KEY_ID.KEY_1:
                            {
                                originText += '1'; break;
                            }
                        case KEY_ID.KEY_2:
                            {
                                originText += '2'; break;
                            }
                        case KEY_ID.KEY_3:
                            {
                                originText += '3'; break;
                            }
                        case KEY_ID.KEY_4:
                            {
                                originText += '4'; break;
                            }
                        case KEY_ID.KEY_5:
                            {
                                originText += '5'; break;
                            }
                        case KEY_ID.KEY_6:
                            {
                                originText += '6'; break;
                            }
                        case KEY_ID.KEY_7:
                            {
                                originText += '7'; break;
                            }
                        case KEY_ID.KEY_8:
                            {
                                originText += '8'; break;
                            }
                        case KEY_ID.KEY_9:
                            {
                                originText += '9'; break;
                            }
                    }
                }
                else
                {
                    string warningAudio = _mm.GetMultiMedia("AUDIO_ERROR");
                    _mm.PlayAudio(warningAudio, true);
                }
            }

            // The digit string is converted as a whole number, and the only currency adjustment
            // comes from AdjustDecimal with PricingHelper.Currency.
            decOrigin = Convert.ToDecimal(originText);
            decOrigin = AppObjects.PricingHelper.AdjustDecimal(decOrigin, AppObjects.PricingHelper.Currency);

            return AppObjects.PricingHelper.FormatAmount(decOrigin);
        }

        /// <summary>
        /// Replaces the text that InitText returns, so it affects the keyboard only if it is set
        /// before InitText is read.
        /// </summary>
        public void SetInitialText(string text)
        {
            myText = text;
        }

    }
}
