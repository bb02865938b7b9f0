/*
 * Russian on-screen text entry dialog whose constructor loads four key maps, each a digit row plus
 * Latin or Cyrillic letters. Each static helper builds one dialog, sets its line count and
 * options, shows it through setAndDisplayTextDialog, disposes it and returns the result. If
 * createDialogTextEntry yields null, the helper returns DialogResult.Abort without showing
 * anything.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Summary description for TextEntryDialog.
    /// </summary>
    public class RussianTextEntryDialogXL : DialogTextEntryBaseXL
    {
        public RussianTextEntryDialogXL()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Init key and text
            setShowAltGr(false);
            // Std and Ext maps line up by position: q in the Latin map sits where й sits in the
            // Cyrillic one, and the shifted digit rows differ between Std and Ext.
            setStdLower(" 1234567890-= qwertyuiop[]\\@asdfghjkl;'  zxcvbnm,./");
            setStdUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\" ~ZXCVBNM<>?");
            setExtLower(" 1234567890-= йцукенгшщзхъ\\ фывапролджэ ёячсмитьбю.");
            setExtUpper(" !\"№;%:?*()_+ ЙЦУКЕНГШЩЗХЪ/ ФЫВАПРОЛДЖЭ ЁЯЧСМИТЬБЮ,");
            setFocusLine(1);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(backgroundPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyBackSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyCapsLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyExtToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keySpaceBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyAltToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyUpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyDownButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyNextChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyPrevChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyMoreChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyEnterAccept)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyUpChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(keyDownChoices)).BeginInit();
            SuspendLayout();
            // 
            // dialogTextEntry
            //
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            ClientSize = new System.Drawing.Size(1920, 630);
            Location = new System.Drawing.Point(0, 0);
            Name = "RussianTextEntryDialogXL";
            ((System.ComponentModel.ISupportInitialize)(backgroundPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyBackSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyButton50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyCapsLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyExtToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keySpaceBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyAltToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyUpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyDownButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyNextChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyPrevChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyMoreChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyEnterAccept)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyUpChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(keyDownChoices)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region Alpha Keyboard Dialog Methods

        /// <summary>
        /// Logs the exception message at error severity and returns null instead of letting the
        /// exception escape.
        /// </summary>
        private static RussianTextEntryDialogXL createDialogTextEntry()
        {
            try
            {
                return new RussianTextEntryDialogXL();
            }
            catch (Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                return null;
            }
        }

        // Alpha numeric password keyboard single line
        public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            RussianTextEntryDialogXL dlg = createDialogTextEntry();
            if (null == dlg)
            {
                return DialogResult.Abort;
            }
            dlg.setNumberOfLines(1);
            // Only the password helper sets a crypt string.
            dlg.setCryptString(crypt);
            // The caller's buffer goes in the middle slot, with new empty builders for the first
            // and third.
            DialogResult result = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            // Disposed once the call returns, so every helper call builds and frees its own
            // dialog.
            dlg.Dispose();
            dlg = null;
            return result;
        }

        // Alpha numeric keyboard single line
        public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
        {
            RussianTextEntryDialogXL dlg = createDialogTextEntry();
            if (null == dlg)
            {
                return DialogResult.Abort;
            }
            dlg.setNumberOfLines(1);
            DialogResult result = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            dlg.Dispose();
            dlg = null;
            return result;
        }

        // Alpha numeric keyboard multiple lines
        public static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            RussianTextEntryDialogXL dlg = createDialogTextEntry();
            if (null == dlg)
            {
                return DialogResult.Abort;
            }
            dlg.setNumberOfLines(3);
            // Only this helper calls setTextRequired(false); the single-line helpers leave that
            // setting as the dialog has it.
            dlg.setTextRequired(false);
            DialogResult result = dlg.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
            dlg.Dispose();
            dlg = null;
            return result;
        }

        #endregion
    }
}
