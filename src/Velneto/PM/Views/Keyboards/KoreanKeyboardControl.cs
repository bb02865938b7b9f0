/*
 * Provides an on-screen Korean keyboard that drives the system IME by faking key presses into the
 * focused text box. It has two modes, held in charsCurrent. In mode 0, key texts collect in the
 * thiscomp buffer, and on every change the box is reset to the committed text in sofar and the
 * whole buffer is replayed as keystrokes so the IME rebuilds the syllable. In mode 2, keys are
 * sent straight through with the window switched to standard input. caseCurrent picks lower (0) or
 * upper (1) case, and any change to either must be followed by setAlphaKeysText so the 58 keycaps
 * match. GotImeEndComposition must run before text is rebuilt after focus, mode, shift or Enter
 * changes, so that sofar matches the box.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;


namespace Velneto.PM.Views.Keyboards
{
    /// <summary>
    /// Korean IME keyboard control.
    /// </summary>
	public class KoreanKeyboardControl : IMEKeyboardControlBase
	{
        #region IMM constants
        /// <summary>
        /// Arrow virtual keys that DoIMEAction sends for the choice actions while the keyboard is
        /// in mode 0.
        /// </summary>
        private const byte VK_RIGHT = 0x27; // RIGHT ARROW key
        private const byte VK_DOWN = 0x28; // DOWN ARROW key
        private const byte VK_UP = 0x26; // UP ARROW key
        private const byte VK_LEFT = 0x25; // LEFT ARROW key
        private const Int32 IME_KHOTKEY_ENGLISH = 0x52;
        #endregion

        /// <summary>
        /// True while Korean input is switched on, which goes with charsCurrent 0.
        /// setExtToggleToStd and resetKeyboard set it; keyReturn_click and the FocusControl setter
        /// read it to choose between composing and sending keys, and to pick the ImeMode.
        /// </summary>
        private bool _imeActive = true;

        /// <summary>
        /// Code sets. 
        /// These arrays hold the VirtualKeys that are faked with the simulateKeyPress method 
        /// - one array for each character set variation.
        /// </summary>
        #region codesets

        //The standard lowercase codeset.
        private byte[] arrayStdLowerCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

		//The standard uppercase codeset.
        private byte[] arrayStdUpperCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

		//The extended lowercase codeset.
        private byte[] arrayExtLowerCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

		//The extended uppercase codeset.
        private byte[] arrayExtUpperCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

			//The alt lowercase codeset.
        private byte[] arrayAltLowerCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

		//The alt uppercase codeset.
        private byte[] arrayAltUpperCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

			//The shifted lowercase codeset.
        private byte[] arrayShiftLowerCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

		//The shifted uppercase codeset.
        private byte[] arrayShiftUpperCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

		//The shifted extended lowercase codeset.
        private byte[] arrayShiftExtLowerCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };

		//The shifted extended uppercase codeset.
        private byte[] arrayShiftExtUpperCodes = { (byte)Keys.D0, (byte)Keys.D1, (byte)Keys.D2, (byte)Keys.D3, (byte)Keys.D4, (byte)Keys.D5, (byte)Keys.D6,(byte)Keys.D7,
		                                      (byte)Keys.D8, (byte)Keys.D9, (byte)Keys.D0, (byte)Keys.OemMinus, (byte)Keys.Oemplus, (byte)Keys.Back, 143, (byte)Keys.Q,
		                                      (byte)Keys.W, (byte)Keys.E, (byte)Keys.R, (byte)Keys.T, (byte)Keys.Y, (byte)Keys.U, (byte)Keys.I, (byte)Keys.O,
		                                      (byte)Keys.P, (byte)Keys.OemOpenBrackets, (byte)Keys.OemCloseBrackets, (byte)Keys.OemPipe, (byte)Keys.CapsLock, (byte)Keys.A, (byte)Keys.S, (byte)Keys.D,
		                                      (byte)Keys.F, (byte)Keys.G, (byte)Keys.H, (byte)Keys.J, (byte)Keys.K, (byte)Keys.L, (byte)Keys.OemSemicolon, (byte)Keys.OemQuotes,
		                                      (byte)Keys.Enter, (byte)Keys.ShiftKey, (byte)Keys.Z, (byte)Keys.X, (byte)Keys.C, (byte)Keys.V, (byte)Keys.B, (byte)Keys.N, (byte)Keys.M,
		                                      (byte)Keys.Oemcomma, (byte)Keys.OemPeriod, (byte)Keys.OemQuestion, (byte)Keys.ShiftKey, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space, (byte)Keys.Space };
		#endregion

		/// <summary>
		/// Holds the ten virtual-key arrays in the order the constructor adds them.
		/// setAlphaKeysText reads them by position (charsCurrent + caseCurrent, plus charsCurrent +
		/// 6 and + 7), so changing the order of the Add calls changes which codes every key sends.
		/// </summary>
		private ArrayList codesets = new ArrayList();
        /// <summary>
        /// Holds the key texts typed since the last end of composition in mode 0; processChange
        /// replays them as keystrokes. GotImeEndComposition, backspace in mode 0 and AppendText on
        /// an empty control clear it.
        /// </summary>
        private string thiscomp = "";
        /// <summary>
        /// Holds the text already committed in the focused control. processChange writes it back
        /// before replaying thiscomp, so it must be refreshed through GotImeEndComposition whenever
        /// the control text changes by other means, or that text is lost on the next key.
        /// </summary>
        private string sofar = "";
		#region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>This method accepts no parameters, but populates arrays of virtual (Windows) keys that will be 'fired' when the
        /// onscreen IME keycaps are pressed. This allows for any installed IME to be used with this control.</remarks>
		public KoreanKeyboardControl() 
		{
			// Each string is laid out by key position, matching the 58 entries of the codeset
			// arrays. A space marks a key that has no character in that set, and keyButton_click
			// does nothing for a key whose glyph is a space.
			setStdLower(  
				"               ᄇᄌᄃᄀ\u1109\u116Dᅧᅣᅢᅦ    ᆷᆫᆼᄅ\u1112\u1169ᅥᅡᅵ    ᆿᄐᄎᄑㅠㅜㅡ          ");
			setStdUpper(
				"               ᄈᄍᄄᄁᄊ   ᅤᅨ                                 ");
			setExtLower( 
				"               qwertyuiop    asdfghjkl    zxcvbnm           ");
			setExtUpper( 
				"               QWERTYUIOP    ASDFGHJKL    ZXCVBNM           ");
			setShiftLower( 
				" 1234567890-=            []₩          ;'         ,./        ");
			setShiftUpper( 
				" !@#$%^&*()_+            {}|          :\"         <>?    ~   ");
			setShiftExtLower( 
				" 1234567890-=            []\\          ;'         ,./        ");
			setShiftExtUpper( 
				" !@#$%^&*()_+            {}|          :\"         <>?~       ");
			setAltLower( 
				" 1234567890-=            []\\          ;'         ,./        ");
			setAltUpper( 
				" !@#$%^&*()_+            {}|          :\"         <>?~       ");
			
			//add codesets to the arraylist
			codesets.Add(arrayStdLowerCodes);
			// The resulting positions are 0 std lower, 1 std upper, 2 ext lower, 3 ext upper, 4
			// and 5 shifted, 6 and 7 shifted ext, and 8 and 9 alt. setAlphaKeysText depends on
			// exactly this order.
			codesets.Add(arrayStdUpperCodes);
			codesets.Add(arrayExtLowerCodes);
			codesets.Add(arrayExtUpperCodes);
			codesets.Add(arrayShiftLowerCodes);
			codesets.Add(arrayShiftUpperCodes);
			codesets.Add(arrayShiftExtLowerCodes);
			codesets.Add(arrayShiftExtUpperCodes);
			codesets.Add(arrayAltLowerCodes);
			codesets.Add(arrayAltUpperCodes);

			// Switches this control's window to Korean input before any keycap state is built.
			InitializeComponent();
			AltGrVisible = false;
			// Runs before caseCurrent is set explicitly below. It returns at once if caseCurrent
			// is already 0; otherwise it moves to lower case and rebuilds the keycaps.
			setCapslockToUpper(false);
			setCaps = false;
			shift.noShift = true; //initial setting for sticky caps and shift
			// Starts in mode 0 with lower case, so setAlphaKeysText reads code arrays 0, 7 and 6
			// on first build.
			charsCurrent = 0; //initial setting for multiple character sets
			caseCurrent = 0; //initial setting for lower or uppercase
            // Gives the toggle key the same label setExtToggleToStd and resetKeyboard use for mode
            // 0, so the first press of the toggle is shown consistently.
            keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
            keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
			// Runs last so the keycaps are built from the mode and case just set; moving it
			// earlier would show glyphs for whatever state the base left.
			setAlphaKeysText();
		}
        #endregion

        /// <summary>
        /// Update the keycaps and keycap values; happens when keyboard language toggles.
        /// </summary>
        protected override void setAlphaKeysText()
        {
            // 58 is the number of entries in each codeset array, one per key position, so i
            // indexes the character strings and the code arrays alike.
            for (int i = 0; i < 58; i++)
            {
                // Positions with no button are null and skipped, leaving their codes unused.
                KeyButton k = (KeyButton)keys[i];
                if (k != null)
                {
                    // The main glyph and code come from set charsCurrent + caseCurrent, and the
                    // second and third from + 7 and + 6. Example: charsCurrent 2 and caseCurrent 1
                    // give code arrays 3 (ext upper), 9 (alt upper) and 8 (alt lower);
                    // charsCurrent 0 and caseCurrent 0 give 0, 7 and 6.
                    k.Glyph = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                    k.Glyph2 = ((string)charsets[charsCurrent + 7])[i].ToString();
                    k.Glyph3 = ((string)charsets[charsCurrent + 6])[i].ToString();
                    k.KeyCode = ((byte[])codesets[charsCurrent + caseCurrent])[i];
                    k.KeyCode2 = ((byte[])codesets[charsCurrent + 7])[i];
                    k.KeyCode3 = ((byte[])codesets[charsCurrent + 6])[i];
                    // The IME texts always use sets 2 and 3, whatever the mode, so each key
                    // carries the same pair of one-character strings. keyButton_click picks
                    // between them by caseCurrent only.
                    k.IMEKeyText = ((string)charsets[2])[i].ToString();
                    k.IMEShiftKeyText = ((string)charsets[3])[i].ToString();
                    k.IMEKeyText1 = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
                    k.IMEKeyText2 = ((string)charsets[charsCurrent + 7])[i].ToString();
                    k.IMEKeyText3 = ((string)charsets[charsCurrent + 6])[i].ToString();
                    // Copies the case and shift state onto each button so the button state matches
                    // the keyboard state after every rebuild.
                    k.Case = caseCurrent;
                    k.noShift = shift.noShift;
                }
            }
        }

        /// <summary>
        /// Invoke the IME processing.
        /// </summary>
        /// <param name="newText"></param>
        private void AppendText(string newText)
        {
            // If the control still holds text, the new key text extends the composition buffer. If
            // the length reported is zero, both buffers are cleared first so nothing stale in
            // sofar is written back into the empty control. Either way processChange rebuilds the
            // text and focus returns to the control.
            if (SetControlGetLength() > 0) 
            {
                thiscomp += newText;
                processChange();
                SetControlFocus();
            } 
            else 
            {
                 thiscomp = "";
                 sofar = "";
                 thiscomp += newText;
                 processChange();
                 SetControlFocus();
            }
        }

        /// <summary>
        /// Form constructor generated by the designer.
        /// </summary>
		private void InitializeComponent()
		{
			IMEKeyboardControlBase.SetToKoreanInput(this.Handle);

			this.Size = new System.Drawing.Size(IME_CMODE_SYMBOL, 355);
			this.Name = "KoreanKeyboardControl";
		}

        /// <summary>
        /// Set the caps lock key behavior.
        /// </summary>
        /// <param name="upper"></param>
        public override void setCapslockToUpper(bool upper)
        {
            // Returns without work when the requested case is already set, which avoids a repaint
            // and a full keycap rebuild.
            if (upper == true && caseCurrent == 1) { return; }
            if (upper == false && caseCurrent == 0) { return; }
            else
            {
                // Upper case sets caseCurrent to 1 and gives the caps key the unlock label and the
                // upper key. Every other case reaching here sets lower case with the lock label
                // and the lower key.
                if (upper == true && caseCurrent == 0)
                {
                    caseCurrent = 1;
                    keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
                    keyCapsLock.DatabaseKey = CapslockUpperButtonKey;
                }
                else
                {
                    caseCurrent = 0;
                    keyCapsLock.TextDatabaseKey = mediaCapsLockButtonName;
                    keyCapsLock.DatabaseKey = CapslockLowerButtonKey;
                }
                // Invalidate followed by Update repaints the caps key at once rather than on a
                // later paint pass.
                keyCapsLock.Invalidate();
                keyCapsLock.Update();

                // The keycaps are rebuilt because their glyphs and codes are picked by
                // caseCurrent.
                setAlphaKeysText();
            }
        }

        /// <summary>
        /// Perform the proper comp action.
        /// </summary>
        /// <param name="imeAction"></param>
        public override void DoIMEAction(IMEActionType imeAction)
        {
            // The choice actions depend on the mode. In mode 0 they send the matching arrow key.
            // In any other mode, focus returns to the control; left and right then send PageUp and
            // PageDown, while up and down send nothing.
            switch (imeAction)
            {
                case IMEActionType.Accept:
                    // Accept returns focus without selecting text and raises IMEChangedText with
                    // an empty string.
                    SetControlFocusNoSelect();
                    RaiseKeystroke(this, KeyboardControlEventType.IMEChangedText, "");
                    break;
                case IMEActionType.ChoicesDown:
                    if (charsCurrent != 0)
                    {
                        SetControlFocusNoSelect();
                    }
                    else
                    {
                        simulateKeyPress(VK_DOWN);
                    }
                    break;
                case IMEActionType.ChoicesLeft:
                    if (charsCurrent != 0)
                    {
                        SetControlFocusNoSelect();
                        simulateKeyPress((byte)Keys.PageUp);
                    }
                    else
                    {
                        simulateKeyPress(VK_LEFT);
                    }
                    break;
                case IMEActionType.ChoicesRight:
                    if (charsCurrent != 0)
                    {
                        SetControlFocusNoSelect();
                        simulateKeyPress((byte)Keys.PageDown);
                    }
                    else
                    {
                        simulateKeyPress(VK_RIGHT);
                    }
                    break;
                case IMEActionType.ChoicesUp:
                    if (charsCurrent != 0)
                    {
                        SetControlFocusNoSelect();
                    }
                    else
                    {
                        simulateKeyPress(VK_UP);
                    }
                    break;
                case IMEActionType.MoreChoices:
                    SetControlFocusNoSelect();
                    break;
                case IMEActionType.ClosingKeyboard:
                    // On closing, the window goes back to standard input so Korean input is not
                    // left on.
                    IMEKeyboardControlBase.SetToStandardInput(this.Handle);
                    break;
                case IMEActionType.ResetKeyboard:
                    // Reset forces mode 0 through resetKeyboard, including the IME state and a
                    // fresh composition.
                    resetKeyboard();
                    break;
            }
        }

        /// <summary>
        /// Defines when the Select button should not be shown
        /// </summary>
        public override bool IMEAcceptVisible
        {
            // Returns false in every case, like the other five IME button properties below it.
            get { return false; }
        }

        /// <summary>
        /// Defines when the More Choices button should not be shown
        /// </summary>
        public override bool IMEMoreChoicesVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Defines when the Left arrow should not be shown
        /// </summary>
        public override bool IMELeftVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Defines when the Right arrow should not be shown
        /// </summary>
        public override bool IMERightVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Defines when the Up arrow should not be shown
        /// </summary>
        public override bool IMEUpVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Defines when the Down arrow should not be shown
        /// </summary>
        public override bool IMEDownVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Ext/std key functionality.
        /// </summary>
        /// <param name="std"></param>
        private void setExtToggleToStd(bool std)
        {
            // Returns early when the keyboard is already in the requested mode, so no IME switch
            // or keycap rebuild happens.
            if (std == true && charsCurrent == 0) { return; }

            if (std == false && charsCurrent == 2) { return; }

            // Only std true with charsCurrent 2 leads to mode 0. Every other case reaching here,
            // such as std false with charsCurrent 0, leads to mode 2, and the toggle label changes
            // to match.
            if (std == true && charsCurrent == 2) 
            {
                charsCurrent = 0;
                keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
            }
            else 
            {
                charsCurrent = 2;
                keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
            }

            // The input mode follows the request. For std, the window gets Korean input and the
            // focus control HangulFull; otherwise the window gets standard input and the control
            // NoControl. Both are set so the window and the text box agree.
            _imeActive = std;
            if (_imeActive)
            {
                IMEKeyboardControlBase.SetToKoreanInput(this.Handle);
                if (_focusControl != null)
                {
                    _focusControl.ImeMode = ImeMode.HangulFull;
                }
            }
            else
            {
                IMEKeyboardControlBase.SetToStandardInput(this.Handle);
                if (_focusControl != null)
                {
                    _focusControl.ImeMode = ImeMode.NoControl;
                }
            }
            // Refreshes the toggle key, then rebuilds the keycaps, because charsCurrent now
            // selects different sets.
            keyExtToggle.Update();
            keyExtToggle.Invalidate();

            setAlphaKeysText();
        }


        /// <summary>
        /// Reset to the IMEnabled state.
        /// </summary>
        public override void resetKeyboard()
        {
            // Unlike setExtToggleToStd, this has no early return, so it forces mode 0, Korean
            // input and the keycaps even when they are already set. caseCurrent is left as it is.
            charsCurrent = 0;
            keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
            _imeActive = true;
            IMEKeyboardControlBase.SetToKoreanInput(this.Handle);
            if (_focusControl != null)
            {
                _focusControl.ImeMode = ImeMode.HangulFull;
            }
            keyExtToggle.Update();
            keyExtToggle.Invalidate();
            setAlphaKeysText();
            // Ends the composition last, so sofar takes the control's current text and the next
            // key starts a new buffer.
            GotImeEndComposition();
        }

        /// <summary>
        /// Method to handle end composition event.
        /// </summary>
        public void GotImeEndComposition()
        {
            // The committed text becomes whatever the control shows now, or empty when there is no
            // control. Clearing thiscomp means the next key press starts a new composition instead
            // of replaying older keys.
            if(_focusControl != null)
                sofar = _focusControl.Text;
            else
                sofar = "";
            thiscomp = "";
        }

        /// <summary>
        /// Basic IME translation method.
        /// </summary>
        private void processChange()
        {
            // Restores the committed text and puts the caret at its end, so replayed keystrokes
            // land after it. _focusControl must be a non-null TextBox here, because ftx is used
            // without a check.
            _focusControl.Text = sofar;
            TextBox ftx = _focusControl as TextBox;
            ftx.SelectionStart = sofar.Length;
            // Replays the buffer in every mode except 2. Example: with sofar "AB" and three key
            // texts in thiscomp, the control becomes "AB", the caret moves to 2, and three
            // keystrokes follow for the IME to compose.
            if (charsCurrent != 2) SendKeysSoFar();
            // Raises IMEChangedText with null text after every rebuild, including those with
            // nothing replayed.
            RaiseKeystroke(this, KeyboardControlEventType.IMEChangedText, null);
        }

        /// <summary>
        /// Send the status of the word so far to the IME arrays.
        /// </summary>
        private void SendKeysSoFar()
        {
            // Sends the buffered characters in typing order, since the IME composes them in
            // sequence.
            for (int i = 0; i < thiscomp.Length; i++) 
            {
                char xx = thiscomp[i];
                // A space is sent as a plain key press whatever the mode.
                if (xx == ' ') 
                {
                    simulateKeyPress(xx);
                }
                else if (charsCurrent == 0) 
                {
                    // In mode 0, a character found in strExtUpper is sent with shift; any other
                    // character is sent plainly.
                    bool isExtendedChar = false;

                    for(int j=0; j<strExtUpper.Length;j++)
                    {
                        if(xx == strExtUpper[j])
                        {
                            isExtendedChar = true;
                            simulateShiftedKeyPress(xx);
                        }
                    }

                    if(!isExtendedChar)
                        simulateKeyPress(xx);

                }
                else if (charsCurrent == 2) 
                {
                    // In mode 2, lower case sends characters plainly except '@', which is sent
                    // shifted; upper case sends every character shifted.
                    if (caseCurrent == 0) 
                    {
                        if (xx != '@') 
                        {
                            simulateKeyPress(xx);
                        } 
                        else 
                        {
                            simulateShiftedKeyPress(xx);
                        }
                    } 
                    else 
                    {
                        simulateShiftedKeyPress(xx);
                    }
                }
            }
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keyButton_click(object sender, EventArgs e)
        {
            // A key whose glyph is a single space has no character in the current set, so the
            // click does nothing.
            string gs = "";
            gs = ((KeyButton)sender).Glyph;

            if (gs.Equals(" ")) 
            {
                return;
            }

            // Mode 0 passes the key text through AppendText so it joins the composition. Mode 2
            // sends its first character directly. Both texts are one-character strings from
            // setAlphaKeysText, so index 0 always exists.
            if (charsCurrent == 0) 
            {
                if (caseCurrent == 0) 
                {
                    string newText = ((KeyButton)sender).IMEKeyText;
                    AppendText(newText);
                } 
                else if (caseCurrent == 1) 
                {
                    string newText = ((KeyButton)sender).IMEShiftKeyText;
                    AppendText(newText);
                }
            } 
            else if (charsCurrent == 2) 
            {
                if (caseCurrent == 0) 
                {
                    string newText = ((KeyButton)sender).IMEKeyText;
                    simulateKeyPress(newText[0]);
                } 
                else if (caseCurrent == 1) 
                {
                    string newText = ((KeyButton)sender).IMEShiftKeyText;
                    simulateKeyPress(newText[0]);
                }
            }

            // After the key, setShift is called when case and caps state disagree: upper case
            // without caps lock, or lower case with it.
            if (caseCurrent == 1 && setCaps == false) 
            {
                setShift();
            }

            if (caseCurrent == 0 && setCaps == true) 
            {
                setShift();
            }
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keyButtonShift_click(object sender, EventArgs e)
        {
            string gs = "";

            // The four conditions cover every combination of case and caps state, so gs always
            // gets Glyph2 or Glyph3. Upper with caps gives Glyph3, upper without caps gives
            // Glyph2, lower without caps gives Glyph3, and lower with caps gives Glyph2. Example:
            // caseCurrent 0 and setCaps false use Glyph3, which setAlphaKeysText took from set
            // charsCurrent + 6.
            if ((caseCurrent == 1 && setCaps == true)) 
            {
                gs = ((KeyButton)sender).Glyph3;
                if (gs != "") 
                {
                    // Inside each branch, mode 2 sends the character from the matching IMEKeyText,
                    // and every other mode sends the button's main KeyCode. When shift.noShift is
                    // false, the key is sent shifted.
                    if (charsCurrent == 2) 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateShiftedKeyPress(((KeyButton)sender).IMEKeyText3[0]);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).IMEKeyText3[0]);
                        }
                    } 
                    else 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).KeyCode);
                        }
                    }
                }
            } 
            else if ((caseCurrent == 1 && setCaps == false)) 
            {
                gs = ((KeyButton)sender).Glyph2;
                if (gs != "") 
                {
                    if (charsCurrent == 2) 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateShiftedKeyPress(((KeyButton)sender).IMEKeyText2[0]);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).IMEKeyText2[0]);
                        }
                    } 
                    else 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).KeyCode);
                        }
                    }
                }
            } 
            else if ((caseCurrent != 1 && setCaps == false)) 
            {
                gs = ((KeyButton)sender).Glyph3;
                if (gs != "") 
                {
                    if (charsCurrent == 2) 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateShiftedKeyPress(((KeyButton)sender).IMEKeyText3[0]);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).IMEKeyText3[0]);
                        }
                    } 
                    else 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).KeyCode);
                        }
                    }
                }
            } 
            else if ((caseCurrent != 1 && setCaps == true)) 
            {
                gs = ((KeyButton)sender).Glyph2;
                if (gs != "") 
                {
                    if (charsCurrent == 2) 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateKeyPress(((KeyButton)sender).IMEKeyText2[0]);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).IMEKeyText2[0]);
                        }
                    } 
                    else 
                    {
                        if (shift.noShift == false) 
                        {
                            simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
                        } 
                        else 
                        {
                            simulateKeyPress(((KeyButton)sender).KeyCode);
                        }
                    }
                }
            }

            // An empty or blank glyph only returns focus and leaves the shift state alone.
            // Otherwise the same shift rule as keyButton_click applies.
            if (gs.Equals(" ") || gs.Equals("")) 
            {
                SetControlFocus();
            } 
            else 
            {
                if (caseCurrent == 1 && setCaps == false) 
                {
                    setShift();
                }

                if (caseCurrent == 0 && setCaps == true) 
                {
                    setShift();
                }
            }
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keySpaceBar_click(object sender, EventArgs e)
        {
            // In mode 0 the space joins the composition buffer through AppendText, so it is
            // replayed with thiscomp; SendKeysSoFar then sends it as a plain key. Other modes send
            // the Space key directly.
            if (charsCurrent == 0) 
            {
                AppendText(" ");
                SetControlFocus();
                return;
            }
            simulateKeyPress((byte)Keys.Space);
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keyBackSpace_click(object sender, EventArgs e)
        {
            // Mode 0 edits the text directly instead of sending a backspace. It takes the control
            // text, drops the last character, clears thiscomp and rebuilds.
            if (charsCurrent == 0) 
            {
                sofar=_focusControl.Text;
                int l = sofar.Length;
                if (l > 0) 
                {
                    thiscomp = "";
                    // A trailing "\r\n" is removed as one unit, so a line break never leaves a
                    // lone '\r'. Example: "ab\r\n" (length 4) becomes "ab", and "ab" becomes "a".
                    if (l>1 && _focusControl.Text[l-1] == '\n' && _focusControl.Text[l-2] == '\r') 
                    { 
                        sofar = sofar.Substring(0,l-2);
                        processChange();
                        return;
                    }
                    sofar = sofar.Substring(0,l-1);
                    processChange();
                } 
                else 
                {
                    // Backspace on empty text raises IMEBackspaceOnEmptyText so the caller can
                    // react; the text is left unchanged.
                    RaiseKeystroke(this, KeyboardControlEventType.IMEBackspaceOnEmptyText, null);
                }
            } 
            else if (charsCurrent == 2) 
            {
                // Mode 2 sends virtual key 8, the Back key, and lets the control handle deletion.
                simulateKeyPress(8);
            }
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keyReturn_click(object sender, EventArgs e)
        {
            // With Korean input on, the current text is committed into sofar and written back,
            // then the newline is appended as composition input. With it off, the Enter key (13)
            // is sent directly.
            if (_imeActive) 
            {
                GotImeEndComposition();
                processChange();
                AppendText("\n");
                return;
            }
            simulateKeyPress(13);
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keyCapsLock_click(object sender, EventArgs e)
        {
            // Caps lock does nothing in mode 0. Otherwise the case follows the capsLock value and
            // setCaps flips; then the composition ends and the text is rebuilt.
            if (charsCurrent == 0) return;
            if (capsLock == true) 
            {
                setCapslockToUpper(false);
            } 
            else 
            {
                setCapslockToUpper(true);
            }
            setCaps = !setCaps;
            GotImeEndComposition();
            processChange();
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void keyExtToggle_click(object sender, EventArgs e)
        {
            // Flips between mode 0 and mode 2. The composition ends afterwards, so sofar holds the
            // text typed in the old mode and no keys from that mode are replayed.
            if (charsCurrent == 0) 
            {
                setExtToggleToStd(false);
            } 
            else 
            {
                setExtToggleToStd(true);
            }
            GotImeEndComposition();
            processChange();
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        override protected void keyLeftShift_click(object sender, EventArgs e)
        {
            // After toggling shift, the composition is committed and rebuilt, so keys typed in the
            // new case start a fresh buffer.
            setShift();
            GotImeEndComposition();
            processChange();
        }

        /// <summary>
        /// Key press processing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        override protected void keyRightShift_click(object sender, EventArgs e)
        {
            // Does the same as the left shift key.
            setShift();
            GotImeEndComposition();
            processChange();
        }

        /// <summary>
        /// Property to set the focus control and set the Keyboard language setting when the target
        /// control receives focus upon form activation.
        /// </summary>
        /// <seealso cref="Control.ImeModeBase"/>
        public override Control FocusControl
        {
            set
            {
                // After the base stores the new control, the composition restarts from that
                // control's text. value must be a non-null TextBox, because ftx and value are used
                // without a check.
                base.FocusControl = value;
                
                //reset the sofar string
                GotImeEndComposition();
                TextBox ftx = _focusControl as TextBox;
                sofar = ftx.Text;
                // The caret moves to the end with nothing selected, so replayed and simulated keys
                // append to the text rather than replace a selection.
                ftx.SelectionLength = 0;
                ftx.SelectionStart = ftx.Text.Length;
                // The new control's ImeMode follows _imeActive, so it matches the current keyboard
                // mode.
                if (_imeActive)
                    value.ImeMode = ImeMode.HangulFull;
                else
                    value.ImeMode = ImeMode.NoControl;
            }
        }
	}
}
