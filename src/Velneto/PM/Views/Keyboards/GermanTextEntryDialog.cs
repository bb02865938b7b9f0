using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Summary description for GermanTextEntryDialog.
    /// </summary>
    public class GermanTextEntryDialog : DialogTextEntryBase
    {
        public GermanTextEntryDialog()
        {
            /* 
             * coding note:
             * mappings string must all be the same length!
             */

            InitializeComponent();

            // Build the character dictionary for 2 cases and 4 charsets.
            // All special characters are included in the table.
            // turn on the alt-gr (alt-key) modifier
            setShowAltGr(true);
            setStdLower(" ^1234567890ß qwertzuiopü+´asdfghjklöä# <yxcvbnm,.-");
            setStdUpper(" °!\"§$%&/()=? QWERTZUIOPÜ*`ASDFGHJKLÖÄ' >YXCVBNM;:_");
            setExtLower(" ¡¢£¤¥¿¼½¾ÿšž àáâãäåèéêë«»þìíîïñòóôõöøð ùúûüýçßæª°º");
            setExtUpper(" ©®µ¶€ ¹²³  § ÀÁÂÃÄÅÈÉÊËŸŠÞÌÍÎÏÑÒÓÔÕÖØÐ ÙÚÛÜÝÇßÆ±Ž ");
            setAltLower("   ²³   {[]}\\ @ €         ~             |      µ   ");
            setAltUpper("                                                   ");
            // set curent focus to the 2nd line
            setFocusLine(1);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // GermanTextEntryDialog
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(maxLengthUpper, 578);
            this.Name = "GermanTextEntryDialog";
        }

        private static GermanTextEntryDialog createDialogTextEntry()
        {
            try
            {
                GermanTextEntryDialog newTextEntryBaseDialog = new GermanTextEntryDialog();
                return newTextEntryBaseDialog;
            }
            catch (System.Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return null;
            }
        }

        //
        // single line shown crypted, limited to maxlen chars
        public static DialogResult DoPasswordTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult dr;

            GermanTextEntryDialog newTextEntryDialog = GermanTextEntryDialog.createDialogTextEntry();
            if (newTextEntryDialog == null)
            {
                return DialogResult.Abort;
            }

            newTextEntryDialog.setNumberOfLines(1);
            newTextEntryDialog.setCryptString(crypt);
            dr = newTextEntryDialog.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            newTextEntryDialog.Dispose();
            newTextEntryDialog = null;
            return dr;
        }

        //
        // single line limited to maxlen chars
        public static DialogResult DoSingleLineTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult dr;

            GermanTextEntryDialog newTextEntryDialog = GermanTextEntryDialog.createDialogTextEntry();
            if (newTextEntryDialog == null)
            {
                return DialogResult.Abort;
            }
            newTextEntryDialog.setNumberOfLines(1);
            dr = newTextEntryDialog.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            newTextEntryDialog.Dispose();
            newTextEntryDialog = null;
            return dr;
        }

        //
        // three lines each limited to maxlen chars, don't require any text
        public static DialogResult DoThreeLineTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            DialogResult dr;

            GermanTextEntryDialog newTextEntryDialog = GermanTextEntryDialog.createDialogTextEntry();
            if (newTextEntryDialog == null)
            {
                return DialogResult.Abort;
            }
            newTextEntryDialog.setNumberOfLines(3);
            newTextEntryDialog.setTextRequired(false);
            dr = newTextEntryDialog.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
            newTextEntryDialog.Dispose();
            newTextEntryDialog = null;
            return dr;
        }

    }
}
