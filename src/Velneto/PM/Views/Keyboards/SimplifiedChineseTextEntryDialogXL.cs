/*
 * Shows an on-screen keyboard dialog that enters text through the system input method editor (IME)
 * for Simplified Chinese. The constructor loads and activates a keyboard layout, opens the IME on
 * the form's input context, and registers four label strings and four key-code tables.
 * setAlphaKeysText picks one label string and one code table by the sum charsCurrent + caseCurrent
 * and writes them onto the first 51 keys. Space, Backspace and More Choices clicks focus the
 * current text line and inject a key press there, while the Ext toggle switches keysets and sends
 * the IME on/off hotkey in step. Static Do*TextDialog helpers create, configure, show and dispose
 * one dialog per call.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Text;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Keyboard dialog built on IMETextEntryBaseXL; it overrides the key-click handlers and
    /// activation hooks so keys and key codes follow the current keyset and case.
    /// </summary>
    public class SimplifiedChineseTextEntryDialogXL : IMETextEntryBaseXL
    {
        //--------P/Invoke---------
        [DllImport("imm32.dll")]
        protected static extern bool ImmSetCompositionWindow(
            int hIMC,                           // input context handle 
            [MarshalAs(UnmanagedType.Struct)] out COMPOSITION compWindow);	  // composition window position

        // Composition window struct
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct COMPOSITION
        {
            /// <summary>
            /// Positioning mode for the composition window; keyButton_GotFocus sets it to
            /// CFS_POINT, so CurrentPos is the field that places the window.
            /// </summary>
            public int dwStyle;
            /// <summary>
            /// Composition window position in the form's client coordinates, used when dwStyle is
            /// CFS_POINT.
            /// </summary>
            public Point CurrentPos;
            /// <summary>
            /// Area field that keeps the struct matching the native layout; keyButton_GotFocus
            /// leaves it zeroed.
            /// </summary>
            public RECT rcArea;
        }
        /// <summary>
        /// This nested Point hides System.Drawing.Point inside the class, so any unqualified Point
        /// in this class means this sequential two-int struct, not the drawing type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct Point
        {
            public int X;
            public int Y;
        }
        /// <summary>
        /// Four ints in declared order, so it marshals as a plain rectangle after CurrentPos inside
        /// COMPOSITION.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct RECT
        {
            public int l;
            public int t;
            public int r;
            public int b;
        }

        //VK_RIGHT = Next Array Key
        private const byte VK_RIGHT = (byte)39;

        //Activate the loaded keyboard layout
        private const int KLF_ACTIVATE = 1;
        //Show/hide the IME user interface
        private const int SPI_SETSHOWIMEUI = 111;
        //Toggle between IME and non-IME input
        private const int IME_CHOTKEY_IME_NONIME_TOGGLE = 16;
        //Composition window position given by CurrentPos
        private const int CFS_POINT = 2;
        //--------P/Invoke---------

        private byte[] arrayStdLowerCodes = new byte[52] {
                                                             48,
                                                             49,
                                                             50,
                                                             51,
                                                             52,
                                                             53,
                                                             54,
                                                             55,
                                                             56,
                                                             57,
                                                             48,
                                                             189,
                                                             187,
                                                             8,  // Backspace
                                                             81,
                                                             87,
                                                             69,
                                                             82,
                                                             84,
                                                             89,
                                                             85,
                                                             73,
                                                             79,
                                                             80,
                                                             219,
                                                             221,
                                                             220,

                                                             32, // No Key
                                                             65,
                                                             83,
                                                             68,
                                                             70,
                                                             71,
                                                             72,
                                                             74,
                                                             75,
                                                             76,
                                                             186,
                                                             222,

                                                             32, // No Key 
                                                             32, // No Key
                                                             90,
                                                             88,
                                                             67,
                                                             86,
                                                             66,
                                                             78,
                                                             77,
                                                             188,
                                                             190,
                                                             191,
                                                             32 // No Key
                                                         };

        /// <summary>
        /// Second table added to codesets, so it is chosen when charsCurrent + caseCurrent equals
        /// 1; each byte pairs with the label character at the same index.
        /// </summary>
        private byte[] arrayStdUpperCodes = new byte[52] {
                                                             48,
                                                             49,
                                                             50,
                                                             51,
                                                             52,
                                                             53,
                                                             54,
                                                             55,
                                                             56,
                                                             57,
                                                             48,
                                                             189,
                                                             187,
                                                             8, // Backspace
                                                             81,
                                                             87,
                                                             69,
                                                             82,
                                                             84,
                                                             89,
                                                             85,
                                                             73,
                                                             79,
                                                             80,
                                                             219,
                                                             221,
                                                             220,

                                                             32, // No Key
                                                             65,
                                                             83,
                                                             68,
                                                             70,
                                                             71,
                                                             72,
                                                             74,
                                                             75,
                                                             76,
                                                             186,
                                                             222,

                                                             32, // No Key
                                                             32, // No Key
                                                             90,
                                                             88,
                                                             67,
                                                             86,
                                                             66,
                                                             78,
                                                             77,
                                                             188,
                                                             190,
                                                             191,
                                                             32 // No Key
                                                         };

        /// <summary>
        /// Third table added to codesets, chosen when charsCurrent + caseCurrent equals 2;
        /// OnActivated treats charsCurrent 2 as the extended keyset.
        /// </summary>
        private byte[] arrayExtLowerCodes = new byte[52] {
                                                             48,
                                                             49,
                                                             50,
                                                             51,
                                                             52,
                                                             53,
                                                             54,
                                                             55,
                                                             56,
                                                             57,
                                                             48,
                                                             189,
                                                             187,
                                                             8,  // Backspace
                                                             81,
                                                             87,
                                                             69,
                                                             82,
                                                             84,
                                                             89,
                                                             85,
                                                             73,
                                                             79,
                                                             80,
                                                             219,
                                                             221,
                                                             220,

                                                             32, // No Key
                                                             65,
                                                             83,
                                                             68,
                                                             70,
                                                             71,
                                                             72,
                                                             74,
                                                             75,
                                                             76,
                                                             186,
                                                             222,

                                                             32, // No Key
                                                             32, // No Key
                                                             90,
                                                             88,
                                                             67,
                                                             86,
                                                             66,
                                                             78,
                                                             77,
                                                             188,
                                                             190,
                                                             191,
                                                             32 // No Key
                                                         };


        /// <summary>
        /// Fourth table added to codesets, chosen when charsCurrent + caseCurrent equals 3, for
        /// example charsCurrent 2 with caseCurrent 1.
        /// </summary>
        private byte[] arrayExtUpperCodes = new byte[52] {
                                                             48,
                                                             49,
                                                             50,
                                                             51,
                                                             52,
                                                             53,
                                                             54,
                                                             55,
                                                             56,
                                                             57,
                                                             48,
                                                             189,
                                                             187,
                                                             8, // Backspace
                                                             81,
                                                             87,
                                                             69,
                                                             82,
                                                             84,
                                                             89,
                                                             85,
                                                             73,
                                                             79,
                                                             80,
                                                             219,
                                                             221,
                                                             220,

                                                             32, // No Key
                                                             65,
                                                             83,
                                                             68,
                                                             70,
                                                             71,
                                                             72,
                                                             74,
                                                             75,
                                                             76,
                                                             186,
                                                             222,

                                                             32, // No Key
                                                             32, // No Key
                                                             90,
                                                             88,
                                                             67,
                                                             86,
                                                             66,
                                                             78,
                                                             77,
                                                             188,
                                                             190,
                                                             191,
                                                             32  // No Key
                                                         };

        /// <summary>
        /// Holds the four code tables in the order the constructor adds them, standard lower,
        /// standard upper, extended lower, extended upper, so charsCurrent + caseCurrent indexes
        /// straight into it.
        /// </summary>
        private ArrayList codesets = new ArrayList();


        /// <summary>
        /// The order of steps matters: label strings and code tables are set before the IME setup,
        /// and the IME is opened on the window handle before InitializeComponent lays out the form.
        /// </summary>
        public SimplifiedChineseTextEntryDialogXL()
        {
            // A fixed font is set on all three text lines so composed characters display in one
            // face.
            this.IMEtextLine1.Font = new Font("SimSun", 10);
            this.IMEtextLine2.Font = new Font("SimSun", 10);
            this.IMEtextLine3.Font = new Font("SimSun", 10);
            // setAlphaKeysText pairs character i of the selected charsets entry with byte i of the
            // selected code table; these strings are 51 characters long (the extended upper one
            // has 52), covering the 51 positions that loop reads.
            setStdLower(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
            setStdUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\"  ZXCVBNM<>?");
            setExtLower(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
            setExtUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\"  ZXCVBNM<>? ");
            // The Add order fixes the codesets index of each table; reordering these lines would
            // pair one keyset's labels with another keyset's codes.
            codesets.Add(arrayStdLowerCodes);
            codesets.Add(arrayStdUpperCodes);
            codesets.Add(arrayExtLowerCodes);
            codesets.Add(arrayExtUpperCodes);

            // OnActivated later sets keyAltToggle.Visible from showAltGr, so the AltGr key stays
            // hidden in this dialog.
            setShowAltGr(false);
            setIMECode("00000804");
            // LoadKeyboardLayout receives localeIME through a StringBuilder buffer, and
            // KLF_ACTIVATE makes the loaded layout the active one.
            StringBuilder newlocale = new StringBuilder(localeIME);
            LoadKeyboardLayout(newlocale, KLF_ACTIVATE);
            // Reading Handle creates the window handle if it does not exist yet, which is why the
            // input context can be fetched here before InitializeComponent runs.
            int hWnd = Handle.ToInt32();
            // Opens the IME on this window's input context and then releases the context at once;
            // each ImmGetContext in this class is paired with an ImmReleaseContext.
            int hIMC = ImmGetContext(hWnd);
            ImmSetOpenStatus(hIMC, true);
            ImmReleaseContext(hWnd, hIMC);
            // A zero parameter with SPI_SETSHOWIMEUI asks the system not to show the IME's own
            // user interface, and the final 0 leaves the user profile unchanged.
            SystemParametersInfo(SPI_SETSHOWIMEUI, 0, null, 0);
            InitializeComponent();
        }
        /// <summary>
        /// Casts the base Controller to the dialog-specific controller type; the cast throws
        /// InvalidCastException if a controller of another type is attached.
        /// </summary>
        private DialogSimplifiedChineseTextEntryController MyController
        {
            get
            {
                return (DialogSimplifiedChineseTextEntryController)Controller;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer components; a finalizer-path call goes
            // straight to the base.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs on each activation, not just the first: it refreshes AltGr visibility, the toggle
        /// and caps captions, the key labels and codes and the focused line, shows the choice
        /// buttons, and shifts the screen position before the base handler.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            //show/hide the Xtended keyset keys (NOTE: must happen before reading keyset specific text)
            keyAltToggle.Visible = showAltGr;

            //show proper(opposite) toggle text
            keyExtToggle.TextDatabaseKey = this.charsCurrent == 2 ? mediaStdToggleButtonName : mediaExtToggleButtonName;

            //show proper(opposite) caplock text
            keyCapsLock.TextDatabaseKey = this.caseCurrent == (int)CASE.UPPER ? mediaCapsUnLockButtonName : mediaCapsLockButtonName;

            //set the visible keys text (and their keycodes)
            setAlphaKeysText();

            //set focus line
            this.setFocusLine(currentLine);

            //Make sure the choices button starts off visible
            this.ShowChoicesButton(true);
            // Repositions the form on every activation, before base.OnActivated runs.
            ScreenPositionHelper.ShiftScreenPosition(this);
            base.OnActivated(e);
        }

        /// <summary>
        /// Writes one label character and one key code into each of the first 51 entries of keys,
        /// both taken from index charsCurrent + caseCurrent; with charsCurrent 2 and caseCurrent 0,
        /// both come from entry 2, the extended lower set. The 52nd byte of each table is not read
        /// by this loop.
        /// </summary>
        protected override void setAlphaKeysText()
        {
            //NOTE: this function sets the KeyCode map of keys
            for (int i = 0; i < 51; ++i)
            {
                // keys may hold null slots; those positions are skipped and their label and code
                // entries go unused.
                KeyButton currbutton = ((KeyButton)keys[i]);
                if (currbutton != null)
                {
                    // A label string shorter than 51 characters would make this indexer throw
                    // IndexOutOfRangeException.
                    currbutton.Text = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                    // KeyCode comes from the same index i as Text, so label and code stay paired
                    // position by position.
                    currbutton.KeyCode = ((byte[])codesets[charsCurrent + caseCurrent])[i];
                }
            }
        }

        //Override real dialog version, always show choices button for IME
        protected override void ShowChoicesButton(bool std)
        {
            // One flag drives all four choice and accept buttons together; OnActivated passes
            // true, and setExtToggleToStd sets the same four buttons straight from its std
            // argument.
            this.keyNextChoices.Visible = std;
            this.keyPrevChoices.Visible = std;
            this.keyMoreChoices.Visible = std;
            this.keyEnterAccept.Visible = std;
        }

        /// <summary>
        /// Focus is set to the current line before the key is injected, so the Space press lands in
        /// that line rather than in the key button that was clicked.
        /// </summary>
        protected override void keySpaceBar_click(System.Object sender, System.EventArgs e)
        {
            //Make sure the correct textbox has focus.
            //!!!!--we ALWAYS use the currentline for inline text editing in XL --!!!!! 
            //NOTE: this is a crutch for the fact that the "dualtextentry" does not 
            //      handle focus message correctly for the text line controls.
            //      we are effectively "chaining" the handling of the msgs
            setFocusLine(this.currentLine);

            // Injects a Space key press into the focused line; the text is not edited directly
            // here.
            simulateKeyPress((byte)VK_SPACE);
        }

        /// <summary>
        /// Same focus-then-inject pattern as the space bar, so the Backspace press reaches the
        /// current line.
        /// </summary>
        protected override void keyBackSpace_click(System.Object sender, System.EventArgs e)
        {
            //Make sure the correct textbox has focus
            //!!!!--we ALWAYS use the currentline for inline text editing in general XL --!!!!! 
            //NOTE: this is a crutch for the fact that the "dualtextentry" does not 
            //      handle focus message correctly for the text line controls.
            //      we are effectively "chaining" the handling of the msgs
            setFocusLine(this.currentLine);

            // Injects a Backspace key press into the focused line instead of removing a character
            // directly.
            simulateKeyPress((byte)VK_BACK);
        }


        /// <summary>
        /// Flips between the keysets: from standard it requests extended with false, from any other
        /// value it requests standard with true.
        /// </summary>
        protected override void keyExtToggle_click(System.Object sender, System.EventArgs e)
        {
            if (charsCurrent == (int)CHARS.STANDARD)
            {
                setExtToggleToStd(false);
            }
            else
            {
                setExtToggleToStd(true);
            }
        }


        /// <summary>
        /// Unlike the space and backspace handlers, this focuses the TextBox in lines[currentLine]
        /// directly; that entry must be a TextBox or the cast throws.
        /// </summary>
        protected override void keyMoreChoices_click(System.Object sender, System.EventArgs e)
        {
            //Make sure the correct textbox has focus.
            ((TextBox)lines[currentLine]).Focus();
            // Injects the VK_RIGHT key code, 39, into the focused line.
            simulateKeyPress((byte)VK_RIGHT);
        }

        /// <summary>
        /// Switches to the standard keyset when std is true and to the extended keyset otherwise,
        /// then sends the IME toggle hotkey, shows or hides the choice buttons, repaints the toggle
        /// key and reloads key labels and codes.
        /// </summary>
        private void setExtToggleToStd(bool std)
        {
            //if wanting to set to standard and is already standard
            if ((std) && (charsCurrent == (int)CHARS.STANDARD)) return;

            //if wanting to set to extended and is already extended
            if ((!std) && (charsCurrent == (int)CHARS.EXTENDED)) return;

            //we are changing to the other keyset (std or ext)
            if ((std) && (charsCurrent == (int)CHARS.EXTENDED))
            {
                // The toggle key caption names the keyset it will switch to, so on standard it
                // shows the extended caption and on extended it shows the standard one.
                charsCurrent = (int)CHARS.STANDARD;
                keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
            }
            else
            {
                // Reached for a request for extended while on standard, and also if std is true
                // but charsCurrent matches neither keyset.
                charsCurrent = (int)CHARS.EXTENDED;
                keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
            }

            // Sends the IME/non-IME toggle once per real keyset change; the early returns above
            // keep a repeated request from flipping the IME out of step with the keyset.
            ImmSimulateHotKey(this.Handle.ToInt32(), IME_CHOTKEY_IME_NONIME_TOGGLE);

            //show/hide choices buttons, ok/enter button, AND toggle-is-ext lines based on which keyset we are using
            keyNextChoices.Visible = std;
            keyPrevChoices.Visible = std;
            keyMoreChoices.Visible = std;
            keyEnterAccept.Visible = std;

            // Update paints any pending invalid area now, and Invalidate then marks the whole key
            // for repaint, so the new caption is drawn.
            keyExtToggle.Update();
            keyExtToggle.Invalidate();
            //set the visible keys text
            setAlphaKeysText();
        }

        /// <summary>
        /// Each time a key button gains focus, moves the IME composition window to a fixed point
        /// using CFS_POINT; the y of 2000 lies well below the 630-pixel client height set in
        /// InitializeComponent.
        /// </summary>
        protected override void keyButton_GotFocus(System.Object sender, System.EventArgs e)
        {
            // Any exception from the IME calls is swallowed by the empty catch, so a failure
            // leaves the composition window where it was and focus handling goes on.
            try
            {
                int hWnd = this.Handle.ToInt32();
                int hIMC = ImmGetContext(hWnd);
                Point ptPos = new Point();
                ptPos.X = 0;
                ptPos.Y = 2000;
                COMPOSITION format = new COMPOSITION();
                format.dwStyle = CFS_POINT;
                format.CurrentPos = ptPos;
                // The struct is passed by reference as an out argument, so the native call reads
                // the style and position filled in above.
                ImmSetCompositionWindow(hIMC, out format);
                // Releases the context fetched above; skipping this would leave the context
                // unreleased each time a key gains focus.
                ImmReleaseContext(hWnd, hIMC);
            }
            catch { };
        }

        /// <summary>
        /// Builds a dialog and returns null instead of throwing if construction fails, for example
        /// if the IME setup or control setup in the constructor throws; the failure is logged at
        /// Error severity.
        /// </summary>
        private static SimplifiedChineseTextEntryDialogXL createDialogSimplifiedChineseTextEntry()
        {
            try
            {
                SimplifiedChineseTextEntryDialogXL simplifiedChineseTextEntryOK = new SimplifiedChineseTextEntryDialogXL();
                return simplifiedChineseTextEntryOK;
            }
            catch (Exception e)
            {
                // The exception message is appended with no separator after the fixed text.
                logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "SimplifiedChineseTextEntryDialog error" + e.Message);
                return null;
            }

        }

        /// <summary>
        /// Shows a one-line entry with the caller's line1 in the middle slot of
        /// setAndDisplayTextDialog, fresh empty builders on either side, and crypt passed to
        /// setCryptString first. Returns Abort without showing anything when creation fails.
        /// </summary>
        public static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
        {
            DialogResult result;
            SimplifiedChineseTextEntryDialogXL simplifiedChineseTextEntryOK = createDialogSimplifiedChineseTextEntry();
            if (simplifiedChineseTextEntryOK == null)
            {
                return DialogResult.Abort;
            }
            simplifiedChineseTextEntryOK.setNumberOfLines(1);
            simplifiedChineseTextEntryOK.setCryptString(crypt);
            result = simplifiedChineseTextEntryOK.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            // Disposes the dialog once setAndDisplayTextDialog returns; each call builds and
            // discards its own instance.
            simplifiedChineseTextEntryOK.Dispose(); simplifiedChineseTextEntryOK = null;
            return result;
        }

        /// <summary>
        /// Same as the password variant but with no crypt string: one line, the caller's builder in
        /// the middle slot, Abort if creation fails.
        /// </summary>
        public static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
        {
            DialogResult result;
            SimplifiedChineseTextEntryDialogXL simplifiedChineseTextEntryOK = createDialogSimplifiedChineseTextEntry();
            if (simplifiedChineseTextEntryOK == null)
            {
                return DialogResult.Abort;
            }
            simplifiedChineseTextEntryOK.setNumberOfLines(1);
            result = simplifiedChineseTextEntryOK.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
            simplifiedChineseTextEntryOK.Dispose(); simplifiedChineseTextEntryOK = null;
            return result;
        }

        /// <summary>
        /// Shows a three-line entry; the caller's three builders are passed in order, and Abort is
        /// returned if creation fails.
        /// </summary>
        public static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
        {
            DialogResult result;
            SimplifiedChineseTextEntryDialogXL simplifiedChineseTextEntryOK = createDialogSimplifiedChineseTextEntry();
            if (simplifiedChineseTextEntryOK == null)
            {
                return DialogResult.Abort;
            }
            simplifiedChineseTextEntryOK.setNumberOfLines(3);
            // Marks text as not required before the dialog is shown, so that setting is in place
            // when the dialog opens.
            simplifiedChineseTextEntryOK.setTextRequired(false);	//handle required and optional

            // Whatever the dialog leaves in line1, line2 and line3 is what the caller's builders
            // hold after this returns, as they are passed through unchanged.
            result = simplifiedChineseTextEntryOK.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
            simplifiedChineseTextEntryOK.Dispose(); simplifiedChineseTextEntryOK = null;
            return result;
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            // SimplifiedChineseTextEntryDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 630);
            this.Name = "SimplifiedChineseTextEntryDialogXL";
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
        #endregion
    }
}
