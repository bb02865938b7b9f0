/*
 * Builds a German on-screen keyboard control and a German text-entry dialog on top of base classes
 * that take one character string per key layer. The keyboard constructor hands its layer strings
 * to base-class setters, calls Initialize, then restyles three keys and replaces several button
 * image keys. Its extended-toggle override flips those three keys between two font sizes on every
 * press. The dialog class offers static helpers that build an instance through a factory returning
 * null on failure, set the line count, show it, return the result and dispose it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// German Keyboard 
	/// </summary>
	public class GermanKeyboardControlXL : KeyboardControlBaseXL
	{
        public GermanKeyboardControlXL()
		{
            InitializeComponent();
            
            //Enable AltGR, Ext and Alt keys
            AltGrVisible = true;
            ExtraButtonVisible = true;
            ExtraSecondButtonVisible = true;

            //standard layout (without shift or ext)
            setStdLower ("               qwertzuiopü   asdfghjklöä  yxcvbnm          ");
            // The upper strings keep the same spacing as the lower strings, so letters line up
            // column for column, for example ü and Ü at the same offset.
            setStdUpper ("               QWERTZUIOPÜ   ASDFGHJKLÖÄ  YXCVBNM          ");

            //extended characters (without shift)
            setExtLower ("               àáâãäåèéêë    ìíîïñòóôõ    ùúûüýçß          ");
            setExtUpper ("               ÀÁÂÃÄÅÈÉÊË    ÌÍÎÏÑÒÓÔÕ    ÙÚÛÜÝÇß          ");

            //Alt (and AltGr) Keys
            setAltLower ("               @ €                        |      µ         ");
            setAltUpper ("               @ €                        |      µ         ");
            
            //shift key extended layout
            setShiftExtLower (" ¡¢£¤¥¿¼½¾ÿšž            «»þ          öø         æª°    ?ü ");
            setShiftExtUpper (" ©®µ¶€ ¹²³º §            ŸŠÞ          ÖØ         Æ±Ž    ?Ü ");
            
            //shift key layout
            setShiftLower (" ^1234567890ß             +´                     ,.-    <# "); 
            setShiftUpper (" °!\"§$%&/()=?             *`                     ;:_    >' "); 
           
            //Shift-AltKeys
            setShiftAltLower("   ²³   {[]}\\              ~                               ");
            // This string is all spaces, so this layer puts no characters on any key.
            setShiftAltUpper("                                                           ");

            //final initialization() -- must be the last thing done here
            Initialize();

            ((MockImageButtonEx)keyButton25).TextFontCategory = TextCategory.ButtonTextFont;
            ((MockImageButtonEx)keyButton38).TextFontCategory = TextCategory.ButtonTextFont;
            ((MockImageButtonEx)keyButton39).TextFontCategory = TextCategory.ButtonTextFont;

            // These assignments come after Initialize, so any value Initialize gave these
            // properties is replaced by the ones set here.
            keyBackSpace.DatabaseKey         = "TED.Backspace2_notext";
            keyLeftShift.DatabaseKey         = "TED.LeftShift_notext";
            keyRightShift.DatabaseKey        = "TED.RightShift_notext";
            keyTab.DatabaseKey               = "TED.Tab_notext";
            keyCapsLock.DatabaseKey          = "TED.CapsLock_notext";
            keyReturn.DatabaseKey            = "TED.CarriageReturn_notext";

            keyLeftShift.TextDatabaseKey     = "";
            keyRightShift.TextDatabaseKey    = "";
            keyTab.TextDatabaseKey           = "";
            keyCapsLock.TextDatabaseKey      = "";
            // Only the text key of the space bar is cleared; its image key is left as the base
            // class set it.
            keySpaceBar.TextDatabaseKey      = "";

		}

        /// <summary>
        /// Both caps lock overrides return the same key, so whichever one the base class reads, the
        /// caps lock button keeps one image in both states.
        /// </summary>
        public override string CapslockUpperButtonKey
        {
            get { return "TED.CapsLock_notext"; }
        }
        public override string CapslockLowerButtonKey
        {
            get { return "TED.CapsLock_notext"; }
        }

        /// <summary>
        /// The base handler runs first, then the font of keys 25, 38 and 39 is flipped. Only
        /// keyButton25 is tested, so the three stay in step only while no other code changes one of
        /// them alone. The constructor starts them at ButtonTextFont, so the first press makes them
        /// small and the second restores them.
        /// </summary>
        protected override void keyExtToggle_click(object sender, System.EventArgs e)
        {
            base.keyExtToggle_click(sender, e);
            if (((MockImageButtonEx)keyButton25).TextFontCategory == TextCategory.ButtonTextFont)
            {
                ((MockImageButtonEx)keyButton25).TextFontCategory = TextCategory.SmallButtonTextFont;
                ((MockImageButtonEx)keyButton38).TextFontCategory = TextCategory.SmallButtonTextFont;
                ((MockImageButtonEx)keyButton39).TextFontCategory = TextCategory.SmallButtonTextFont;
            }
            else
            {
                ((MockImageButtonEx)keyButton25).TextFontCategory = TextCategory.ButtonTextFont;
                ((MockImageButtonEx)keyButton38).TextFontCategory = TextCategory.ButtonTextFont;
                ((MockImageButtonEx)keyButton39).TextFontCategory = TextCategory.ButtonTextFont;
            }
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GermanKeyboardControlXL
            // 
            this.Name = "GermanKeyboardControlXL";
            this.ResumeLayout(false);
        }
        #endregion
    }


        public class GermanTextEntryDialogXL : DialogTextEntryBaseXL
    {
        public GermanTextEntryDialogXL()
        {
            InitializeComponent();

            setShowAltGr(true);

            // Unlike the keyboard control, the dialog puts the digit row and the letter rows into
            // one string per case, with a space between rows.
            setStdLower(" ^1234567890ß qwertzuiopü +asdfghjklöä# <yxcvbnm,.-");
            setStdUpper(" °!\"§$%&/()=? QWERTZUIOPÜ *ASDFGHJKLÖÄ' >YXCVBNM;:_");

            setExtLower(" ¡¢£¤¥¿¼½¾ÿšž àáâãäåèéêë«»þìíîïñòóôõöøð ùúûüýçßæª°º");
            setExtUpper(" ©®µ¶€ ¹²³´`§ ÀÁÂÃÄÅÈÉÊËŸŠÞÌÍÎÏÑÒÓÔÕÖØÐ ÙÚÛÜÝÇßÆ±Ž ");

            // The Alt layer here combines characters that the keyboard control spreads over its
            // Alt and Shift-Alt layers; the upper string is left blank.
            setAltLower("   ²³   {[]}\\ @ €         ~             |      µ   ");
            setAltUpper("                                                   ");

            setFocusLine(1);
        }

        #region Designer generated code
        /// <summary>
        /// Each inherited control is put into initialization mode before the form size is set and
        /// taken out of it afterwards, then layout resumes with a 1920 by 630 client area.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyNextChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyPrevChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpChoices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownChoices)).BeginInit();
            this.SuspendLayout();
            // 
            // GermanTextEntryDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 630);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "GermanTextEntryDialogXL";

            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyBackSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyButton50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyCapsLock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyExtToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keySpaceBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyAltToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyNextChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyPrevChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyMoreChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyEnterAccept)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyUpChoices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyDownChoices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion //designer generated code


        /// <summary>
        /// Construct a GermanTextEntryDialog.
        /// This function is used instead of directly constructing the class so as to catch
        /// construction errors.
        /// In the event of an error, returns null.
        /// </summary>
        private static GermanTextEntryDialogXL createDialogTextEntry()
        {
            // Any exception thrown while constructing is caught here, so the static helpers below
            // see null instead of an exception.
            try
            {
                return new GermanTextEntryDialogXL();
            }
            catch(Exception e)
            {
                // Only the exception message is logged, as a warning.
                logger.LogEvent(EventSeverity.Warning, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Do a password textdialog.
        /// </summary>
        public static DialogResult DoPasswordTextDialog(Form owner, System.Text.StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult         result;
            // Every helper follows the same steps: create, return Abort if creation failed,
            // configure, show, dispose.
            GermanTextEntryDialogXL dialog = createDialogTextEntry();
            if(dialog == null)
            {
                // Abort tells the caller that the dialog could not be built.
                return DialogResult.Abort;
            }
            dialog.setNumberOfLines(1);
            dialog.setCryptString(crypt);
            // Only the middle argument is the caller's builder; the first and third are fresh
            // builders whose contents are dropped once the call returns.
            result = dialog.setAndDisplayTextDialog (owner, new System.Text.StringBuilder (), line1, new System.Text.StringBuilder (), maxlen);
            // The dialog is disposed once the result is in hand, while the builders passed in stay
            // with the caller.
            dialog.Dispose();
            dialog = null;
            return result;
        }

        /// <summary>
        /// Do a one line textdialog.
        /// </summary>
        public static DialogResult DoSingleLineTextDialog(Form owner, System.Text.StringBuilder line1, int maxlen)
        {
            DialogResult         result;
            GermanTextEntryDialogXL dialog = createDialogTextEntry();
            if(dialog == null)
            {
                return DialogResult.Abort;
            }
            dialog.setNumberOfLines(1);
            result = dialog.setAndDisplayTextDialog (owner, new System.Text.StringBuilder (), line1, new System.Text.StringBuilder (), maxlen);
            dialog.Dispose();
            dialog = null;
            return result;
        }

        /// <summary>
        /// Do a three line textdialog.
        /// </summary>
        public static DialogResult DoThreeLineTextDialog(Form owner, System.Text.StringBuilder  line1, System.Text.StringBuilder  line2, System.Text.StringBuilder  line3, int maxlen)
        {
            DialogResult         result;
            GermanTextEntryDialogXL dialog = createDialogTextEntry();
            if(dialog == null)
            {
                return DialogResult.Abort;
            }
            dialog.setNumberOfLines(3);
            // Only the three-line variant turns off the text requirement.
            dialog.setTextRequired(false);
            // Here all three caller builders are passed, so each line of input belongs to the
            // caller.
            result = dialog.setAndDisplayTextDialog (owner, line1, line2, line3, maxlen);
 
            dialog.Dispose();
            dialog = null;
            return result;
        }
    }
}
