/*
 * Builds the standard on-screen text keyboard on top of DialogTextEntryBaseXL. The constructor
 * loads the six character-set strings that the base maps onto the keys, then focuses the first
 * line. Each static entry point creates this subclass, chooses one or three lines, and runs the
 * base's setAndDisplayTextDialog, which copies edited text back into the caller's builders only on
 * OK. It then disposes the form.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Keyboards
{
    //keyboard used for entering standard text; includes support for standard,
    //extended and alt character sets, keypad switching, disabling space being a
    //non-printed char at start of field (where prompter exists), encrypted fields, and different size/shape keys
    public class DialogTextEntryXL : DialogTextEntryBaseXL
    {
        #region Constructors/Destructor and Dispose
        public DialogTextEntryXL()
        {
            InitializeComponent();

            this.setShowAltGr(false);
            // Strings are read by position: character i labels keys[i] for i from 0 to 50, so a
            // string shorter than that throws once a key sits past its end. A key labelled with a
            // single space beeps and adds nothing when pressed.
            this.setStdLower(" 1234567890-= qwertyuiop[]\\@asdfghjkl;'  zxcvbnm,./");    // Double trailing space for enter key                                                                          
            this.setStdUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\" ~ZXCVBNM<>?");
            this.setExtLower(" ¡¢£¤¥¿¼½¾ÿšž àáâãäåèéêë«»þìíîïñòóôõöøð ùúûüýçßæª°º");
            this.setExtUpper(" ©®µ¶€ ¹²³  § ÀÁÂÃÄÅÈÉÊËŸŠÞÌÍÎÏÑÒÓÔÕÖØÐ ÙÚÛÜÝÇßÆ±Ž ");

            this.setAltLower(" this is test for alt lower character set ........ ");
            this.setAltUpper(" this is test for alt upper character set ........ ");

            // Runs after the base constructor has filled lines and enteredText, which setFocusLine
            // indexes to grey out every line and highlight the chosen one.
            this.setFocusLine(FIRST_LINE);
        }
        #endregion    

        #region CodeDom Management
        /// <summary>
        /// Private, so this sets this form's size and name on top of the base's own
        /// InitializeComponent, which the base constructor already ran.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 630);
            this.Name = "DialogTextEntryXL";
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Logs and returns null instead of throwing when construction fails; each caller below
        /// turns that null into DialogResult.Abort.
        /// </summary>
        private static DialogTextEntryXL createDialogTextEntryXL()
        {
            try
            {
                DialogTextEntryXL mode = new DialogTextEntryXL();
                return mode;
            }
            catch (Exception e)
            {
                logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, e.Message + "");
                return null;
            }
        }

        /// <summary>
        /// Hides the base method with the same signature, so calling it through this class builds
        /// the full keyboard. The caller's text travels in the middle of the three builders, the
        /// line setNumberOfLines(1) leaves shown.
        /// </summary>
        public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult result;

            DialogTextEntryXL keyboard = createDialogTextEntryXL();

            if (keyboard == null)
            {
                return DialogResult.Abort;
            }

            keyboard.setNumberOfLines(1);
            keyboard.setCryptString(crypt);

            result = keyboard.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);

            keyboard.Dispose();
            keyboard = null;

            return result;
        }


        public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult result;

            DialogTextEntryXL keyboard = createDialogTextEntryXL();

            if (keyboard == null)
            {
                return DialogResult.Abort;
            }
            keyboard.setNumberOfLines(1);

            result = keyboard.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);

            keyboard.Dispose();
            keyboard = null;

            return result;
        }


        public static DialogResult DoThreeLineTextDialog(
            Form owner, 
            StringBuilder line1, 
            StringBuilder line2, 
            StringBuilder line3, 
            int maxlen)
        {
            DialogResult result;

            DialogTextEntryXL keyboard = createDialogTextEntryXL();

            if (keyboard == null)
            {
                return DialogResult.Abort;
            }
            keyboard.setNumberOfLines(3);
            // Only the three-line dialog clears the text-required setting that
            // keyEnterButton_click checks before it lets all-blank lines close with OK.
            keyboard.setTextRequired(false);

            result = keyboard.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);

            keyboard.Dispose();
            keyboard = null;

            return result;
        }


        #endregion
    }
}
