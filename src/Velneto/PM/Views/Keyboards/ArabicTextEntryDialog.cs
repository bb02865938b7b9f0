/*
 * Builds a touch-screen text entry dialog with an English key layout and an Arabic key layout, and
 * offers static helpers that open it for one password line, one plain line or three lines. Each
 * helper creates the dialog through createDialogTextEntry and returns DialogResult.Abort if that
 * gave null. Otherwise it sets the line count and options, shows the dialog with
 * setAndDisplayTextDialog, then disposes it. The constructor loads the key strings that
 * setAlphaKeysText indexes by key position, and sets the three text lines to right-to-left.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Velneto.RetailPlatform.Media; /* added for this keyboard*/

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Descripción breve de ArabicTextEntryDialog.
    /// </summary>
    public class ArabicTextEntryDialog : DialogTextEntryBase
    {
        public ArabicTextEntryDialog()
            : base()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();
            setShowAltGr(false);

            // Current set 0
            setStdLower(" 1234567890-= qwertyuiop[]\\@asdfghjkl;‘  zxcvbnm,./");
            // Each string gives one character per key position. setAlphaKeysText reads positions 0
            // to 50, so every set string must be at least 51 characters long; the standard lower
            // string is exactly 51, with a space at position 0.
            setStdUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:“ ~ZXCVBNM<>?");

            // current set 1
            setExtLower(" 1234567890-= ضصثقفغعهخحجد\\ شسيبلاتنمكط  ئءؤرﻻىةوزظ");
            setExtUpper(" !@#$%^&*()_+ ًٌَُ إ‘÷×؛<>| ٍِ][ أـ،/:\"  ~ْ}{ آ’,.؟ ");

            // this keyboard in localized. Change the display in RTL order.
            for (int i = 1 ; i <= 3 ; i ++)
            {
                ((KeyboardEntryLabel)this.lines[i]).RightToLeft = RightToLeft.Yes;
            }

            // For the localized keyboard. the deafult is one line
            setFocusLine(1);
        }

        /// <summary>
        /// Client width comes from the base field maxLengthUpper, and height is 502 + 76 = 578
        /// pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(maxLengthUpper, 502 + 76);
            this.Name = "ArabicTextEntryDialog";
        }

        // our localized keyboard must use the font for each letter for proper Arablic display
        protected override void setAlphaKeysText()
        {
            // Labels keys 0 to 50 from charsets[charsCurrent + caseCurrent] and skips any slot in
            // keys that is null. When charsCurrent is 2 and caseCurrent is 1, charsets[3] is used,
            // except that keys 18, 32 and 45 get fixed two-character or ligature labels instead of
            // their single charset character.
            KeyButton ab;
            for (int i = 0; i < 51; i++)
            {
                ab = (KeyButton)this.keys[i];
                if (ab != null)
                {
                    // mix lam & alif
                    if (charsCurrent == 2 && caseCurrent == 1)
                    {
                        switch (i)
                        {
                            case 18:
                                ab.Text = "لإ";
                                break;
                            case 32:
                                ab.Text = "لأ";
                                break;
                            case 45:
                                ab.Text = "ﻵ";
                                break;
                            default:
                                ab.Text = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                                break;
                        }
                    }
                    else
                    {
                        ab.Text = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                    }
                }

            }
        }

        // override moved to each child
        static ArabicTextEntryDialog createDialogTextEntry()
        {
            // Any exception thrown while building the dialog is logged as a warning with only its
            // message, and null is returned. Every caller here turns that null into
            // DialogResult.Abort instead of showing anything.
            try
            {
                return new ArabicTextEntryDialog();
            }
            catch (System.Exception e)
            {
                logger.LogEvent(RetailPlatform.Logging.EventSeverity.Warning, RetailPlatform.Logging.EventCategory.ControlFlow, e.Message);
                return null;
            }
        }

        //---------------------------------------------------------------
        // Used to enter passwords - returns true if they committed a name
        //---------------------------------------------------------------
        public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult res;
            ArabicTextEntryDialog dlg = createDialogTextEntry();

            if (dlg == null)
                return DialogResult.Abort;

            // The caller's buffer goes in the second of the three line slots, with new empty
            // builders in the first and third, and setCryptString gets the crypt argument before
            // display. The dialog is disposed as soon as it closes, so no instance carries over
            // between calls.
            dlg.setNumberOfLines(1);
            dlg.setCryptString(crypt);
            res = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            dlg.Dispose();
            dlg = null;
            return res;
        }

        //------------------------------------------------------------------------------------------------------------
        // Bring up a single line text entry dialog - return true if they entered text, and false if they canceled
        //------------------------------------------------------------------------------------------------------------
        public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult res;
            ArabicTextEntryDialog dlg = createDialogTextEntry();

            if (dlg == null)
                return DialogResult.Abort;

            // Same one-line setup as the password helper, without setCryptString.
            dlg.setNumberOfLines(1);
            res = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            dlg.Dispose();
            dlg = null;
            return res;
        }

        public static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            DialogResult res;
            ArabicTextEntryDialog dlg = createDialogTextEntry();

            if (dlg == null)
                return DialogResult.Abort;

            dlg.setNumberOfLines(3);
            // All three caller buffers are passed straight through, and setTextRequired is given
            // false, a call the one-line helpers do not make.
            dlg.setTextRequired(false);
            res = dlg.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
            dlg.Dispose();
            dlg = null;
            return res;
        }
    }
}
