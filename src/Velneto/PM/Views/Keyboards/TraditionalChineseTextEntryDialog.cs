/*
 * Shows a text entry dialog of up to three lines whose keys feed the Traditional Chinese IME. The
 * constructor sets the fonts, four glyph strings and four matching key-code tables, loads the
 * keyboard layout and opens the IME on the dialog's window. OnActivated and setExtToggleToStd keep
 * key faces, captions and candidate buttons in step with charsCurrent and caseCurrent. The toggle
 * also sends an IME hot key so the IME switches together with the set. Each static Do method
 * creates a dialog, configures it, shows it, disposes it and returns its result, or returns Abort
 * when creation fails.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Text entry dialog that uses the Traditional Chinese IME.
    /// </summary>
    public class TraditionalChineseTextEntryDialog : IMETextEntryBase
    {
        /// <summary>
        /// Virtual-key codes used to move through the IME candidate list.
        /// IME_THOTKEY_IME_NOIME_TOGGLE is the hot-key id passed to ImmSimulateHotKey to switch the
        /// IME on or off.
        /// </summary>
        private const byte VK_RIGHT = 0x27;
        private const byte VK_DOWN = 0x28;
        private const byte VK_UP = 0x26;
        private const int IME_THOTKEY_IME_NOIME_TOGGLE = 0x00000070;

        /* key codes */
        private byte[] arrayStdLowerCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,81,87,69,82,84,
			89,85,73,79,80,219,221,220,32,65,83,68,70,71,72,74,75,76,
			186,222,32,32,90,88,67,86,66,78,77,188,190,191,32
		};

        /// <summary>
        /// Each table holds 52 codes, and setAlphaKeysText reads positions 0 to 50, one per key.
        /// The four tables hold the same values, so only the glyphs change between sets.
        /// </summary>
        private byte[] arrayStdUpperCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,81,87,69,82,84,
			89,85,73,79,80,219,221,220,32,65,83,68,70,71,72,74,75,76,
			186,222,32,32,90,88,67,86,66,78,77,188,190,191,32
		};


        private byte[] arrayExtLowerCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,81,87,69,82,84,
			89,85,73,79,80,219,221,220,32,65,83,68,70,71,72,74,75,76,
			186,222,32,32,90,88,67,86,66,78,77,188,190,191,32
		};

        private byte[] arrayExtUpperCodes = new byte[]
		{
			48,49,50,51,52,53,54,55,56,57,48,189,187,8,81,87,69,82,84,
			89,85,73,79,80,219,221,220,32,65,83,68,70,71,72,74,75,76,
			186,222,32,32,90,88,67,86,66,78,77,188,190,191,32
		};

        /// <summary>
        /// The four tables are kept in constructor order. setAlphaKeysText indexes this list with
        /// charsCurrent + caseCurrent, the same index it uses on charsets, so the Add order must
        /// match the order of the glyph strings.
        /// </summary>
        private ArrayList codesets = new ArrayList();

        public TraditionalChineseTextEntryDialog()
        {
            // Each of the three entry lines gets its own MingLiU Font object at 10 points.
            IMEtextLine1.Font = new Font("MingLiU", 10f);
            IMEtextLine2.Font = new Font("MingLiU", 10f);
            IMEtextLine3.Font = new Font("MingLiU", 10f);

            setStdLower(" ㄅㄉˇˋㄓˊ˙ㄚㄞㄢㄦ  ㄆㄊㄍㄐㄔㄗ一ㄛㄟㄣ    ㄇㄋㄎㄑㄕㄘㄨㄜㄠㄤ   ㄈㄌㄏㄒㄖㄙㄩㄝㄡㄥ");
            // The standard upper and extended lower strings are the same Latin layout. They are 51
            // characters long, which is the count setAlphaKeysText loops over.
            setStdUpper(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
            setExtLower(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
            setExtUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\"  ZXCVBNM<>? ");

            codesets.Add(arrayStdLowerCodes);
            codesets.Add(arrayStdUpperCodes);
            codesets.Add(arrayExtLowerCodes);
            codesets.Add(arrayExtUpperCodes);

            // The AltGr key is hidden; OnActivated applies showAltGr to the visibility of
            // keyAltToggle.
            setShowAltGr(false);

            // The IME locale is set before InitializeComponent and before the layout is loaded
            // from localeIME.
            setIMECode(IMETextEntryBase.localeTraditionalChinese);

            InitializeComponent();

            //
            // We need to do it this way to push the Chinese IME DLL into the calling process space.
            // If we just include the HKL value in the shell.exe frontend, this call fails.
            //
            IMETextEntryBase.LoadKeyboardLayout(new StringBuilder(localeIME), 1);

            // Enable the IME.
            var handle = base.Handle.ToInt32();
            // The input context for this window is fetched, set open and released at once. The
            // open status stays with the window; only the context handle is given back.
            var context = IMETextEntryBase.ImmGetContext(handle);
            IMETextEntryBase.ImmSetOpenStatus(context, true);
            IMETextEntryBase.ImmReleaseContext(handle, context);
            // SPI_SETLANGTOGGLE			111
            IMETextEntryBase.SystemParametersInfo(111, 0, null, 0);
        }

        /// <summary>
        /// On every activation the dialog re-syncs the toggle and caps captions with charsCurrent
        /// and caseCurrent, rebuilds the key faces, refocuses the current line and shows the choice
        /// buttons. Only then does the base handling run.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            ((Control)this.keyAltToggle).Visible = showAltGr;

            // Captions name what a click would switch to: in the extended set the toggle shows the
            // standard caption, and in upper case the caps key shows the unlock caption.
            keyExtToggle.TextDatabaseKey = (this.charsCurrent == IMETextEntryBase.ruEXT
                                            ? this.mediaStdToggleButtonName
                                            : this.mediaExtToggleButtonName);
            keyCapsLock.TextDatabaseKey = this.caseCurrent == IMETextEntryBase.ruUPPER ? this.mediaCapsUnLockButtonName : this.mediaCapsLockButtonName;

            this.setAlphaKeysText();
            this.setFocusLine(this.currentLine);
            this.ShowChoicesButton(true);
            base.OnActivated(e);
        }

        /// <summary>
        /// Sets the text and key code of 51 key positions from the set at charsCurrent +
        /// caseCurrent, skipping null entries in keys. For example, if that sum is 1, key i gets
        /// character i of the second stored string and code i of arrayStdUpperCodes.
        /// </summary>
        protected override void setAlphaKeysText()
        {
            for (int i = 0; i < 51; i++)
            {
                KeyButton keyButton = (KeyButton)this.keys[i];
                if (keyButton != null)
                {
                    keyButton.Text = ((string)this.charsets[this.charsCurrent + this.caseCurrent])[i].ToString();
                    keyButton.KeyCode = ((byte[])this.codesets[this.charsCurrent + this.caseCurrent])[i];
                }
            }
        }

        /// <summary>
        /// Shows or hides all six candidate-list buttons together.
        /// </summary>
        protected override void ShowChoicesButton(bool std)
        {
            ((Control)this.keyNextChoices).Visible = std;
            ((Control)this.keyPrevChoices).Visible = std;
            ((Control)this.keyMoreChoices).Visible = std;
            ((Control)this.keyEnterAccept).Visible = std;
            ((Control)this.keyUpChoices).Visible = std;
            ((Control)this.keyDownChoices).Visible = std;
        }

        /// <summary>
        /// Focus moves to the current line's text box first, so the simulated Down lands there and
        /// not on the button.
        /// </summary>
        protected override void keyMoreChoices_click(Object sender, EventArgs e)
        {
            // Dirty fix for currentline initialization problem
            ((TextBox)this.lines[this.currentLine]).Focus();
            // show other choices - emulate key press on "select key"
            this.simulateKeyPress(VK_DOWN);
        }

        /// <summary>
        /// Up follows the same steps: it focuses the current line's text box, then simulates the
        /// key.
        /// </summary>
        protected override void keyUpChoices_click(Object sender, EventArgs e)
        {
            // Dirty fix for currentline initialization problem
            ((TextBox)this.lines[this.currentLine]).Focus();
            // show other choices - emulate key press on "select key"
            this.simulateKeyPress(VK_UP);
        }

        protected override void keyDownChoices_click(Object sender, EventArgs e)
        {
            // Dirty fix for currentline initialization problem
            ((TextBox)this.lines[this.currentLine]).Focus();
            // show other choices - emulate key press on "select key"
            this.simulateKeyPress(VK_DOWN);
        }

        /// <summary>
        /// setFocusLine, not a direct Focus call, puts the current line in focus before Backspace
        /// is sent.
        /// </summary>
        protected override void keyBackSpace_click(Object sender, EventArgs e)
        {
            this.setFocusLine(this.currentLine);
            this.simulateKeyPress(VK_BACK);
        }

        /// <summary>
        /// From the standard set this asks for the extended set; from any other value it asks for
        /// the standard set.
        /// </summary>
        protected override void keyExtToggle_click(Object sender, EventArgs e)
        {
            if (this.charsCurrent == IMETextEntryBase.ruSTD)
            {
                this.setExtToggleToStd(false);
            }
            else
            {
                this.setExtToggleToStd(true);
            }
        }

        //
        // IME-specific implementation
        //
        private void setExtToggleToStd(bool std)
        {
            // An already matching set returns before the hot key is sent. Each hot key toggles the
            // IME, so an extra one would put it out of step with charsCurrent.
            if (std == true && this.charsCurrent == IMETextEntryBase.ruSTD)
            {
                return;
            }
            if (std == false && this.charsCurrent == IMETextEntryBase.ruEXT)
            {
                return;
            }

            // toggle letters
            if (std == true && this.charsCurrent == IMETextEntryBase.ruEXT)
            {
                this.charsCurrent = IMETextEntryBase.ruSTD;
                // multi-language translation update.
                this.keyExtToggle.TextDatabaseKey = this.mediaExtToggleButtonName;
            }
            else
            {
                this.charsCurrent = IMETextEntryBase.ruEXT;
                this.keyExtToggle.TextDatabaseKey = this.mediaStdToggleButtonName;
            }

            // One hot key flips the IME on or off, so the IME state depends on this call running
            // exactly once for each change of charsCurrent.
            IMETextEntryBase.ImmSimulateHotKey(base.Handle.ToInt32(), TraditionalChineseTextEntryDialog.IME_THOTKEY_IME_NOIME_TOGGLE);

            ((Control)this.keyNextChoices).Visible = std;
            ((Control)this.keyPrevChoices).Visible = std;
            ((Control)this.keyMoreChoices).Visible = std;
            ((Control)this.keyEnterAccept).Visible = std;
            ((Control)this.keyUpChoices).Visible = std;
            ((Control)this.keyDownChoices).Visible = std;

            ((Control)this.keyExtToggle).Update();
            ((Control)this.keyExtToggle).Invalidate();

            // Key faces and codes are rebuilt after charsCurrent and the IME have both switched.
            setAlphaKeysText();
        }

        /// <summary>
        /// Builds a dialog; if the constructor throws, the error is logged and null is returned, so
        /// the Do methods return Abort instead of passing the exception on.
        /// </summary>
        private static TraditionalChineseTextEntryDialog createTraditionalChineseTextEntryDialog()
        {
            try
            {
                TraditionalChineseTextEntryDialog newTraditionalChineseTextEntryDialog = new TraditionalChineseTextEntryDialog();
                return newTraditionalChineseTextEntryDialog;
            }
            catch (System.Exception e)
            {
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "TraditionalChineseTextEntryDialog error : " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// line1 goes in the second slot, between two new empty builders, and is masked with crypt.
        /// The dialog is disposed before its result is returned.
        /// </summary>
        public static DialogResult DoPasswordTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult dr;

            TraditionalChineseTextEntryDialog newTraditionalChineseTextEntryDialog = TraditionalChineseTextEntryDialog.createTraditionalChineseTextEntryDialog();
            if (newTraditionalChineseTextEntryDialog == null)
            {
                return DialogResult.Abort;
            }
            newTraditionalChineseTextEntryDialog.setNumberOfLines(1);
            newTraditionalChineseTextEntryDialog.setCryptString(crypt);
            dr = newTraditionalChineseTextEntryDialog.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            newTraditionalChineseTextEntryDialog.Dispose();
            newTraditionalChineseTextEntryDialog = null;

            return dr;
        }

        /// <summary>
        /// Works like the password dialog, but the text is not masked.
        /// </summary>
        public static DialogResult DoSingleLineTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult dr;

            TraditionalChineseTextEntryDialog newTraditionalChineseTextEntryDialog = TraditionalChineseTextEntryDialog.createTraditionalChineseTextEntryDialog();
            if (newTraditionalChineseTextEntryDialog == null)
            {
                return DialogResult.Abort;
            }
            newTraditionalChineseTextEntryDialog.setNumberOfLines(1);
            dr = newTraditionalChineseTextEntryDialog.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            newTraditionalChineseTextEntryDialog.Dispose();
            newTraditionalChineseTextEntryDialog = null;
            return dr;
        }

        /// <summary>
        /// All three caller builders are passed, and text is not required, so empty lines are
        /// accepted.
        /// </summary>
        public static DialogResult DoThreeLineTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            DialogResult dr;

            TraditionalChineseTextEntryDialog newTraditionalChineseTextEntryDialog = TraditionalChineseTextEntryDialog.createTraditionalChineseTextEntryDialog();
            if (newTraditionalChineseTextEntryDialog == null)
            {
                return DialogResult.Abort;
            }
            newTraditionalChineseTextEntryDialog.setNumberOfLines(3);
            newTraditionalChineseTextEntryDialog.setTextRequired(false);
            dr = newTraditionalChineseTextEntryDialog.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
            newTraditionalChineseTextEntryDialog.Dispose();
            newTraditionalChineseTextEntryDialog = null;
            return dr;
        }

        private void InitializeComponent()
        {
        }
    }
}
