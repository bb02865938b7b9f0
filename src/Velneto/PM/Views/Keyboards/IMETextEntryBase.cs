/*
 * Runs a three-line text entry dialog whose on-screen keys do not insert text themselves: each
 * click sends a synthesized keystroke through keybd_event to the current IME-enabled text box, so
 * the active input method composes the text. The boxes live in a list whose index 0 is null, and
 * currentLine, caseCurrent and maxLengthDefault are shared by every handler. Each click first
 * refocuses the current box, because synthesized input goes to the focused control. TextChanged
 * handlers cut back any line grown past maxLengthDefault. setAndDisplayTextDialog sets the limit
 * and the lines, runs doTheDialog and copies the lines back to the caller only on OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Keyboards
{
    public class IMETextEntryBase : UITextEntryBase
	{
		#region Win32 constants and imports
		/// <summary>
		/// Conversion and sentence mode flags in the form ImmSetConversionStatus takes.
		/// </summary>
		protected const int IME_CMODE_ALPHANUMERIC = 0;
		protected const int IME_CMODE_NATIVE = 1;
		protected const int IME_CMODE_FULLSHAPE = 8;
		protected const int IME_CMODE_SYMBOL = 1024;
		protected const int IME_SMODE_NONE = 0;
		protected const int IME_SMODE_PLAURALCLAUSE = 1;

		/// <summary>
		/// Keyboard layout identifiers in the form LoadKeyboardLayout takes; English is reloaded
		/// when Cancel or a successful Enter ends the dialog.
		/// </summary>
		protected const string localeEnglish = "00000409";
		protected const string localeSimplifiedChinese = "00000804";
		protected const string localeTraditionalChinese = "00000404";
		protected const string localeKorean = "00000412";

		/// <summary>
		/// Win32 virtual-key codes; letters and digits equal their uppercase ASCII codes.
		/// </summary>
		protected const byte VK_A = 65;
		protected const byte VK_B = 66;
		protected const byte VK_C = 67;
		protected const byte VK_D = 68;
		protected const byte VK_E = 69;
		protected const byte VK_F = 70;
		protected const byte VK_G = 71;
		protected const byte VK_H = 72;
		protected const byte VK_I = 73;
		protected const byte VK_J = 74;
		protected const byte VK_K = 75;
		protected const byte VK_L = 76;
		protected const byte VK_M = 77;
		protected const byte VK_N = 78;
		protected const byte VK_O = 79;
		protected const byte VK_P = 80;
		protected const byte VK_Q = 81;
		protected const byte VK_R = 82;
		protected const byte VK_S = 83;
		protected const byte VK_T = 84;
		protected const byte VK_U = 85;
		protected const byte VK_V = 86;
		protected const byte VK_W = 87;
		protected const byte VK_X = 88;
		protected const byte VK_Y = 89;
		protected const byte VK_Z = 90;
		protected const byte VK_0 = 48;
		protected const byte VK_1 = 49;
		protected const byte VK_2 = 50;
		protected const byte VK_3 = 51;
		protected const byte VK_4 = 52;
		protected const byte VK_5 = 53;
		protected const byte VK_6 = 54;
		protected const byte VK_7 = 55;
		protected const byte VK_8 = 56;
		protected const byte VK_9 = 57;
		protected const byte VK_OEM_4 = 219;
		protected const byte VK_OEM_6 = 221;
		protected const byte VK_OEM_5 = 220;
		protected const byte VK_OEM_7 = 222;
		protected const byte VK_OEM_1 = 186;
		protected const byte VK_OEM_COMMA = 188;
		protected const byte VK_OEM_PERIOD = 190;
		protected const byte VK_OEM_2 = 191;
		protected const byte VK_OEM_PLUS = 187;
		protected const byte VK_OEM_MINUS = 189;
		protected const byte VK_OEM_3 = 192;
		protected const byte VK_BACK = 8;
		/// <summary>
		/// Page Up and Page Down, sent by the previous and next choice keys.
		/// </summary>
		private const byte VK_PRIOR = 33;
		private const byte VK_NEXT = 34;
		protected const byte VK_SHIFT = 16;
		protected const byte VK_SPACE = 32;
		protected const byte VK_RETURN = 13;
		protected const byte VK_CAPITAL = 20;

		/// <summary>
		/// KEYEVENTF_KEYUP marks a key release; an event without it is a press.
		/// </summary>
		protected const int KLF_ACTIVATE = 1;
		protected const int IME_CHOTKEY_IME_NOIME_TOGGLE = 16;
		protected const byte KEYEVENTF_EXTENDEDKEY = 1;
		protected const byte KEYEVENTF_KEYUP = 2;
		protected const int SPI_SETSHOWIMEUI = 111;

		[DllImport("user32.dll", EntryPoint = "LoadKeyboardLayout")]
		protected static extern int LoadKeyboardLayout(StringBuilder pwszKLID, int Flags);

		[DllImport("imm32.dll", EntryPoint = "ImmSetConversionStatus")]
		protected static extern bool ImmSetConversionStatus(int hIMC, int conv, int sent);

		[DllImport("user32.dll", EntryPoint = "keybd_event")]
		protected static extern void keybd_event(byte bVk, byte notUsed, int dwFlags, int dwExtraInfo);

		[DllImport("user32.dll", EntryPoint = "SystemParametersInfo")]
		protected static extern bool SystemParametersInfo(int uiAction, int uiParam, int[] pvParam, int fWinIni);

		[DllImport("user32.dll", EntryPoint = "VkKeyScan")]
		protected static extern short VkKeyScan(char ch);

		[DllImport("imm32.dll", EntryPoint = "ImmSimulateHotKey")]
		protected static extern short ImmSimulateHotKey(int hWnd, int hotkeyID);

		[DllImport("imm32.dll", EntryPoint = "ImmGetContext")]
		protected static extern int ImmGetContext(int hWnd);

		[DllImport("imm32.dll", EntryPoint = "ImmSetOpenStatus")]
		protected static extern bool ImmSetOpenStatus(int hIMC, bool fOpen);

		[DllImport("imm32.dll", EntryPoint = "ImmReleaseContext")]
		protected static extern bool ImmReleaseContext(int hWnd, int hIMC);
		#endregion

		/// <summary>
		/// Index 0 holds null so line numbers 1 to 3 index the list directly; every accessor below
		/// checks or assumes that range.
		/// </summary>
		protected System.Collections.Generic.List<TextBox> lines = new System.Collections.Generic.List<TextBox>();

		protected string localeIME = "";

		#region Constructors
		public IMETextEntryBase()
		{
			InitializeComponent();

			// The arrow buttons are moved and the plain text lines hidden, so only the IME-enabled
			// boxes take input.
			keyUpButton.Location = new System.Drawing.Point(164, 40);
			keyDownButton.Location = new System.Drawing.Point(164, 108);

			textLine1.Visible = false;
			textLine2.Visible = false;
			textLine3.Visible = false;
		
			IMEtextLine1.Visible = true;
			IMEtextLine2.Visible = true;
			IMEtextLine3.Visible = true;

			// The null placeholder must be added first to keep IMEtextLine1 at index 1.
			lines.Add(null);
			lines.Add(IMEtextLine1);
			lines.Add(IMEtextLine2);
			lines.Add(IMEtextLine3);

			// The first 51 key slots get ImeMode.NoControl so focusing a button leaves the IME
			// state alone, and each button's focus event is routed to the overridable
			// keyButton_GotFocus.
			for (int i = 0; i < 51; i++)
			{
				KeyButton b = (KeyButton)keys[i];
				if (b != null)
				{
					Control aa = b;
					aa.ImeMode = ImeMode.NoControl;
					b.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
				}
			}
			keyBackSpace.ImeMode = ImeMode.NoControl;
			keyBackSpace.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyCapsLock.ImeMode = ImeMode.NoControl;
			keyCapsLock.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyExtToggle.ImeMode = ImeMode.NoControl;
			keyExtToggle.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
						
			keySpaceBar.ImeMode = ImeMode.NoControl;
			keySpaceBar.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyUpButton.ImeMode = ImeMode.NoControl;
			keyUpButton.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyDownButton.ImeMode = ImeMode.NoControl;
			keyDownButton.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyEnterButton.ImeMode = ImeMode.NoControl;
			keyEnterButton.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyCancelButton.ImeMode = ImeMode.NoControl;
			keyCancelButton.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
						
			keyNextChoices.ImeMode = ImeMode.NoControl;
			keyNextChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyPrevChoices.ImeMode = ImeMode.NoControl;
			keyPrevChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyMoreChoices.ImeMode = ImeMode.NoControl;
			keyMoreChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus);

			keyEnterAccept.ImeMode = ImeMode.NoControl;
			keyEnterAccept.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyUpChoices.ImeMode = ImeMode.NoControl;
			keyUpChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
			keyDownChoices.ImeMode = ImeMode.NoControl;
			keyDownChoices.GotFocus += new System.EventHandler(this.keyButton_GotFocus);
		}
		#endregion

		public void setIMECode(String code)			{ localeIME = code; }

		public override void setMaxLineLength(int max)
		{
			// Clamps the limit to 1..1024: 0 becomes 1 and 5000 becomes 1024.
			max = max > 1024? 1024: max;
			max = max <= 0? 1 : max;
			maxLengthDefault = max;

			// MaxLength is changed only on boxes whose text is already longer than the new limit.
			for (int i = 1; i <= 3; i++)
			{
			if (((TextBox)lines[i]).Text.Length > maxLengthDefault)
				((TextBox)lines[i]).MaxLength = maxLengthDefault;
			}
		}

		public override void setNumberOfLines(int numLines)
		{
			// Only 1 and 3 are accepted; any other count leaves the dialog unchanged.
			switch (numLines)
			{
				case 1: 
				case 3:
				{
					bool threeLines = numLines == 3;
						
					keyUpButton.Visible = threeLines;
					keyDownButton.Visible = threeLines;
	
					for (int i = 1; i <= 3; i++)
					{
						if (i != 2)
						{
							((TextBox)lines[i]).Visible = threeLines;
							((ImageBox)lineBgs[i]).Visible = threeLines;
							if (!threeLines)
								((TextBox)lines[i]).Dispose();
						}
					}

					int l;
					if (numLines == 1)
						l = 2;
					else
						l = currentLine;

					setFocusLine(l);
					processChange(l);
					break;
				}
			}
		}

		public override void setLineText(int line, string text)
		{
			// Out-of-range line numbers are ignored.
			if (line < 1 || line > 3)
				return;

			((TextBox)lines[line]).Text = "";

			// Text longer than the limit is cut: with maxLengthDefault 5, "abcdefg" is stored as
			// "abcde".
			if (text.Length > maxLengthDefault)
				((TextBox)lines[line]).Text = text.Substring(0, maxLengthDefault);
			else
				((TextBox)lines[line]).Text = text;

			// Only the focused line has its caret moved to the end.
			if (line == currentLine)
				processChange(currentLine);
		}

		public override string getLineText(int line)
		{
			// Out-of-range numbers yield a message string rather than an exception.
			if (line < 1 || line > 3)
				return "bad line number: " + line;

			return ((TextBox)lines[line]).Text;
		}

		/// <summary>
		/// Hook for subclasses to relabel the keys after a case change; empty here.
		/// </summary>
		protected virtual void setAlphaKeysText()
		{
		}

		protected void setCapslockToUpper(bool upper)
		{
			// Returns early when already in the requested case, so the caps key is repainted and
			// the keys relabelled only on a real change.
			if (upper && caseCurrent == 1)
				return;
			if (!upper && caseCurrent == 0)
				return;
			if (upper && caseCurrent == 0)
			{
				caseCurrent = 1;
				keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
			}
			else
			{
				caseCurrent = 0;
				keyCapsLock.TextDatabaseKey = mediaCapsLockButtonName;
			}
			// Invalidate followed by Update repaints the caps key at once, before the key labels
			// are rebuilt.
			keyCapsLock.Invalidate();
			keyCapsLock.Update();
			setAlphaKeysText();

		}

		/// <summary>
		/// Called when any keyboard button takes focus; empty here so subclasses can decide what
		/// happens.
		/// </summary>
		protected virtual void keyButton_GotFocus(object sender, System.EventArgs e)
		{
		}

		protected virtual void ShowChoicesButton(bool std)
		{
		}

		protected void setFocusLine(int line)
		{
			// Records the line, then sets the arrow states, highlights only that line's background
			// and focuses its box, so keystrokes synthesized afterwards arrive there.
			currentLine = line;
			keyUpButton.Enabled = (line == 1? false: true);
			keyUpButton.Invalidate();
			keyDownButton.Enabled = (line == 3? false: true);
			keyDownButton.Invalidate();

			// update background bitmaps
			for (int i = 1;  i <= 3; i++)
				((ImageBox)lineBgs[i]).DatabaseKey = mediaCharDisplay;
			((ImageBox)lineBgs[currentLine]).DatabaseKey = mediaCharDisplayAlt;

			((TextBox)lines[currentLine]).Focus();
		}

		protected bool areAllFieldsBlank()
		{
			// True only if every line is empty after trimming, so lines holding only spaces count
			// as blank.
			bool isBlank = true;
			for (int i = 1;  i <= 3; i++)
			{
				string text = getLineText(i);
	
				text = text.Trim();

				isBlank = isBlank && text.Equals("");
			}

			return isBlank;
		}

		protected void processChange(int line)
		{
			// Puts the caret after the last character with nothing selected, so the next input is
			// appended.
			int c = ((TextBox)lines[line]).Text.Length;

			((TextBox)lines[line]).SelectionStart = c;
			((TextBox)lines[line]).SelectionLength = 0;
		}

		protected void simulateKeyPress(char c)
		{
			// VkKeyScan packs the shift state into the high byte; the byte cast keeps only the low
			// byte, the virtual-key code.
			simulateKeyPress((byte)VkKeyScan(c));
		}

		protected void simulateKeyPress(byte keyCode)
		{
			// A press followed by a release, sent as two separate input events.
			keybd_event(keyCode, 0, 0, 0);
			keybd_event(keyCode, 0, KEYEVENTF_KEYUP, 0);
		}

		protected void simulateShiftedKeyPress(char c)
		{
			simulateShiftedKeyPress((byte)VkKeyScan(c));
		}

		protected void simulateShiftedKeyPress(byte keyCode)
		{
			// Shift is pressed before and released after the key so the key arrives shifted; all
			// four events carry the extended-key flag.
			keybd_event(VK_SHIFT, 0, KEYEVENTF_EXTENDEDKEY, 0);
			keybd_event(keyCode, 0, KEYEVENTF_EXTENDEDKEY, 0);
			keybd_event(keyCode, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
			keybd_event(VK_SHIFT, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
		}

		protected void playIgnoredBeep()
		{
			// Looks up the error sound by its media key and plays it.
			String f = media.GetMultiMedia("AUDIO_ERROR");
			media.PlayAudio(f, true);
		}

		#region Handler Routines
		protected override void keyButton_click(object sender, System.EventArgs e)
		{
			String dstring = ((KeyButton)sender).getString();
			String txt = ((TextBox)lines[currentLine]).Text;

			// Rejects a key whose string is a single space, and any key that would push the line
			// past the limit: with a limit of 10 and 10 characters already typed, one more only
			// beeps.
			if (dstring.Equals(" ") || txt.Length + dstring.Length > maxLengthDefault)
			{
				playIgnoredBeep();
				return;
			}
				
			// Refocuses the current line so the synthesized keystroke lands in its box rather than
			// on the clicked button.
			setFocusLine(currentLine);

			// Upper case sends the key wrapped in Shift; lower case sends it bare.
			if (caseCurrent == 0)
				simulateKeyPress(((KeyButton)sender).KeyCode);
			else
				simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
		}

		protected void IMEstring()
		{
			// Reads currentLine, not the sender, so it acts on whichever line has focus.
			String text = ((TextBox)lines[currentLine]).Text;
	
			// Text composed by the IME can exceed the limit even after the click check; it is cut
			// back, the caret put at the end and a beep played.
			if (text.Length > maxLengthDefault)
			{
                TextBox aa = (TextBox)lines[currentLine];
                // Setting Text raises TextChanged again, but the new length equals the limit, so
                // the second call changes nothing.
                aa.Text = text.Substring(0, maxLengthDefault);
				((TextBox)lines[currentLine]).SelectionStart = maxLengthDefault;
				((TextBox)lines[currentLine]).SelectionLength = 0;
				playIgnoredBeep();
			}
		}

		protected override void keyCapsLock_click(object sender, System.EventArgs e)
		{
			// Toggles between the two cases.
			if (caseCurrent == 0)
				setCapslockToUpper(true);
			else
				setCapslockToUpper(false);
		}
		#endregion
		
		#region Handler Routines
		protected override void IMEtextLine1_TextChanged(object sender, System.EventArgs e)
		{
			IMEstring();
		}

		protected override void IMEtextLine2_TextChanged(object sender, System.EventArgs e)
		{
			IMEstring();
		}

		protected override void IMEtextLine3_TextChanged(object sender, System.EventArgs e)
		{
			IMEstring();
		}

		protected override void keyMoreChoices_click(object sender, System.EventArgs e)
		{
		}

		protected override void keyUpChoices_click(object sender, System.EventArgs e)
		{
		}

		protected override void keyDownChoices_click(object sender, System.EventArgs e)
		{
		}

		protected override void keyBackSpace_click(object sender, System.EventArgs e)
		{
			// Refocuses the line first so Backspace and Space reach its box.
			setFocusLine(currentLine);
			simulateKeyPress(VK_BACK);
		}
		
		protected override void keySpaceBar_click(object sender, System.EventArgs e)
		{
			setFocusLine(currentLine);
			simulateKeyPress(VK_SPACE);
		}

		/// <summary>
		/// Sends Page Down to the current box; the next two handlers send Page Up and Return the
		/// same way, leaving the box or IME to act on them.
		/// </summary>
		protected override void keyNextChoices_click(object sender, System.EventArgs e)
		{
			((TextBox)lines[currentLine]).Focus();
			simulateKeyPress(VK_NEXT);
		}

		protected override void keyPrevChoices_click(object sender, System.EventArgs e)
		{
			((TextBox)lines[currentLine]).Focus();
			simulateKeyPress(VK_PRIOR);
		}

		protected override void keyEnterAccept_click(object sender, System.EventArgs e)
		{
			((TextBox)lines[currentLine]).Focus();
			simulateKeyPress(VK_RETURN);
		}

		protected override void keyUpButton_click(object sender, System.EventArgs e)
		{
			if (currentLine == 1)
				return;

			setFocusLine(currentLine - 1);
			processChange(currentLine);
		}

		protected override void keyDownButton_click(object sender, System.EventArgs e)
		{
			if (currentLine == 3)
				return;

			setFocusLine(currentLine + 1);
			processChange(currentLine);
		}

		protected override void keyEnterButton_click(object sender, System.EventArgs e)
		{
			// Blank input needs confirmation only when textRequired is set.
			if (areAllFieldsBlank() && textRequired)
			{
				DialogResult result = PlsEnterTextDialog();

				switch (result)
				{
					// OK clears all three lines and sets no DialogResult, so entry continues.
					case DialogResult.OK:
						setLineText(1, "");
						setLineText(2, "");
						setLineText(3, "");
						break;
					case DialogResult.Cancel:
						// Cancel restores the English layout before setting the result.
						LoadKeyboardLayout(new StringBuilder(localeEnglish), KLF_ACTIVATE);
						DialogResult = DialogResult.Cancel;
						break;
					default:	// the default is DialogResult.Abort
						// Any other answer becomes Abort, without reloading the layout.
						DialogResult = DialogResult.Abort;
						break;
				}
			}
			else
			{
				// Restores the English keyboard layout, then reports OK.
				LoadKeyboardLayout(new StringBuilder(localeEnglish), KLF_ACTIVATE);
				DialogResult = DialogResult.OK;
			}
		}

		protected override void keyCancelButton_click(object sender, System.EventArgs e)
		{
			// Cancel always restores the English layout first.
			LoadKeyboardLayout(new StringBuilder(localeEnglish), KLF_ACTIVATE);
			DialogResult = DialogResult.Cancel;
		}
		#endregion

		#region Object Creation
		/// <summary>
		/// Logs and returns null when construction fails, instead of throwing.
		/// </summary>
		private static SimplifiedChineseTextEntryDialog createSimplifiedChineseTextEntryDialog()
		{
			try
			{
				return new SimplifiedChineseTextEntryDialog();
			}
			catch (Exception e)
			{
				logger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.ControlFlow, e.Message);

				return null;
			}
		}
		#endregion

		protected DialogResult setAndDisplayTextDialog(
			Form owner,
			StringBuilder line1,
			StringBuilder line2,
			StringBuilder line3,
			int maxlen)
		{
			// The limit is set first so the setLineText calls below already cut the input to it;
			// maxlen 8 turns "ABCDEFGHIJ" into "ABCDEFGH".
			setMaxLineLength(maxlen);
			setLineText(1, line1.ToString());
			setLineText(2, line2.ToString());
			setLineText(3, line3.ToString());
			// Every display starts in lower case.
			setCapslockToUpper(false);

			setAudioTag("AUDIO_KEYBOARD");

            DialogResult result;

            // Any exception while the dialog runs is logged and reported as Abort.
            try
            {
                result = doTheDialog(owner);
            }
            catch (Exception e)
            {
                logger.LogEvent(RetailPlatform.Logging.EventSeverity.Error, RetailPlatform.Logging.EventCategory.ControlFlow, e.Message);
                result = DialogResult.Abort;
            }

			// Only on OK are the caller's builders cleared and refilled; on Cancel or Abort they
			// keep their original contents.
			if (result == DialogResult.OK)
			{
				line1.Length = 0;
				line1.Append(getLineText(1));

				line2.Length = 0;
				line2.Append(getLineText(2));

				line3.Length = 0;
				line3.Append(getLineText(3));
			}

			return result;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 578);
			this.Name = "IMETextEntryBase";
		}
		#endregion
    }
}
