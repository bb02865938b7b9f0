/*
 * Korean on-screen keyboard dialog that types through the Windows IME rather than into the text
 * boxes directly. Each key press appends the key's text to thiscomp, and processChange then resets
 * the focused line to sofar, the committed text, and replays thiscomp as simulated key presses so
 * the IME composes it again. GotImeEndComposition commits by copying the line's current text into
 * sofar and clearing thiscomp, which is why it runs before any line switch, mode switch or line
 * rewrite. charsCurrent (0 standard, 2 extended) plus caseCurrent (0 lower, 1 upper) indexes both
 * charsets and codesets. The static Do methods create, configure, show and dispose one dialog per
 * call.
 */
using System;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Keyboards
{
	public class KoreanTextEntryDialogXL : IMETextEntryBaseXL
	{
		/// <summary>
		/// Keys typed since the last commit; the whole string is replayed on every change, and it
		/// is emptied by a commit or a backspace.
		/// </summary>
		private string thiscomp = "";
		/// <summary>
		/// Line text as of the last commit; processChange writes it back into the line before
		/// replaying thiscomp.
		/// </summary>
		private string sofar = "";

		/// <summary>
		/// Key codes read by the same key index as the character strings; the four tables hold
		/// identical values, so a key's KeyCode does not change with the selected set or case.
		/// </summary>
		byte[] arrayStdLowerCodes =
			{ 48,49,50,51,52,53,54,55,56,57,48,189,187,8,
			  81,87,69,82,84,89,85,73,79,80,219,221,220,32,
			  65,83,68,70,71,72,74,75,76,186,222,32,32,
			  90,88,67,86,66,78,77,188,190,191,32};
		byte[] arrayStdUpperCodes = 
			{ 48,49,50,51,52,53,54,55,56,57,48,189,187,8,
			  81,87,69,82,84,89,85,73,79,80,219,221,220,32,
			  65,83,68,70,71,72,74,75,76,186,222,32,32,
			  90,88,67,86,66,78,77,188,190,191,32};
		byte[] arrayExtLowerCodes =
			{ 48,49,50,51,52,53,54,55,56,57,48,189,187,8,
			  81,87,69,82,84,89,85,73,79,80,219,221,220,32,
			  65,83,68,70,71,72,74,75,76,186,222,32,32,
			  90,88,67,86,66,78,77,188,190,191,32};
		byte[] arrayExtUpperCodes =
			{ 48,49,50,51,52,53,54,55,56,57,48,189,187,8,
			  81,87,69,82,84,89,85,73,79,80,219,221,220,32,
			  65,83,68,70,71,72,74,75,76,186,222,32,32,
			  90,88,67,86,66,78,77,188,190,191,32};

		/// <summary>
		/// Order must match charsets (std lower, std upper, ext lower, ext upper) so that
		/// charsCurrent+caseCurrent selects the matching table, e.g. ext upper is 2+1=3.
		/// </summary>
		System.Collections.ArrayList codesets = new System.Collections.ArrayList();

		public KoreanTextEntryDialogXL()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			IMEtextLine1.Font = new Font("Gulim",14);
			IMEtextLine2.Font = new Font("Gulim",14);
			IMEtextLine3.Font = new Font("Gulim",14);
            
			// Each string is read by key index in setAlphaKeysText, so each must be long enough
			// for every index it reads.
			setStdLower(" 1234567890-= ᄇᄌᄃᄀ\u1109\u116Dᅧᅣᅢᅦ[]  ᆷᆫᆼᄅ\u1112\u1169ᅥᅡᅵ;'  ᆿᄐᄎᄑㅠㅜㅡ,./");
			setStdUpper(" !@#$%^&*()_+ ᄈᄍᄄᄁᄊ   ᅤᅨ{}|          :\" ~       <>?");
			setExtLower(" 1234567890-= qwertyuiop[] @asdfghjkl;'  zxcvbnm,./");
			setExtUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\" ~ZXCVBNM<>?");

			// Added in the same order as the strings above; reordering would pair key labels with
			// the wrong codes.
			codesets.Add(arrayStdLowerCodes);
			codesets.Add(arrayStdUpperCodes);
			codesets.Add(arrayExtLowerCodes);
			codesets.Add(arrayExtUpperCodes);
			

			setShowAltGr(false);
			
			setIMECode("00000412");
			// Loads the layout named by localeIME from the base class.
			LoadKeyboardLayout(new StringBuilder(localeIME),1); 

			const int IME_KHOTKEY_ENGLISH = 0x52;
			// After the hot key is simulated, the input context of this window is opened and then
			// released.
			ImmSimulateHotKey(this.Handle.ToInt32(), IME_KHOTKEY_ENGLISH);

			int hWnd = this.Handle.ToInt32();
			int hIMC = ImmGetContext(hWnd);
			ImmSetOpenStatus(hIMC, true);
			ImmReleaseContext(hWnd, hIMC);
			
			SystemParametersInfo(0x006F,0,null,0);
		}

		//called when this form becomes the top form
		protected override void OnActivated(EventArgs e)
		{
			// Labels and toggle images are rebuilt from the current state each time the form comes
			// to the front, before the screen shift and the base handler run.
			keyAltToggle.Visible = showAltGr;
			keyExtToggle.TextDatabaseKey = ((charsCurrent == 2) ? mediaStdToggleButtonName : mediaExtToggleButtonName);
			keyCapsLock.TextDatabaseKey = ((caseCurrent == 1) ? mediaCapsUnLockButtonName : mediaCapsLockButtonName);
			setAlphaKeysText();
			setFocusLine(currentLine);

			ScreenPositionHelper.ShiftScreenPosition(this);

			base.OnActivated (e);
		}

		public override void setNumberOfLines(int numLines)
		{
			// Only 1 and 3 are acted on; any other count leaves the dialog unchanged.
			switch(numLines)
			{
				case 1:
				case 3:
					bool visible = (numLines == 3 ? true : false);
					keyUpButton.Visible = visible;
					keyDownButton.Visible = visible;
					for(int i=1;i<=3;i++)
						if(i != 2)
						{
							((TextBox)lines[i]).Visible = visible;
							((ImageBox)lineBgs[i]).Visible = visible;
							if(visible == false)
								((TextBox)lines[i]).Dispose();
						}

					int line;
					if(numLines == 1)
						line = 2;
					else
						line = currentLine;

					setFocusLine(line);
					// Committing first makes sofar equal the line's existing text with nothing
					// pending, so processChange only redraws it.
					GotImeEndComposition(line);
					processChange(line);
					break;
				default:
					break;
			}
		}

		public override void setLineText(int line, string text)
		{
			// Lines outside 1..3 are ignored; longer text is cut to maxLengthDefault, e.g. with a
			// limit of 20 a 25-character string keeps its first 20 characters.
			if(line<1 || line>3)
				return;
			((TextBox)lines[line]).Text = "";
			if(text.Length > maxLengthDefault)
				((TextBox)lines[line]).Text = text.Substring(0,maxLengthDefault);
			else
				((TextBox)lines[line]).Text = text;
			if (line == currentLine)
				GotImeEndComposition(line);
			// This always redraws the current line from sofar, whichever line was set.
			processChange(currentLine);
		}

		protected override void setAlphaKeysText()
		{
			// Labels and codes follow the selected set, but the text a key appends always comes
			// from the ext strings (index 2 unshifted, 3 shifted); in std mode it is the IME that
			// composes from them.
			for(int i=0; i< 51;i++)
			{
				KeyButton button = (KeyButton)keys[i];
				if(button != null)
				{
					button.Text = ((string)charsets[charsCurrent+caseCurrent])[i].ToString();
					button.KeyCode = ((byte[])codesets[charsCurrent+caseCurrent])[i];
					button.IMEKeyText = ((string)charsets[2])[i].ToString();
					button.IMEShiftKeyText = ((string)charsets[3])[i].ToString();
				}
			}
		}

		private void AppendText(string newText)
		{
			thiscomp += newText;
			processChange();
		}

		/// <summary>
		/// Does nothing if the requested case is already set; otherwise it flips caseCurrent, swaps
		/// the caps key image, repaints it at once and relabels every key.
		/// </summary>
		protected void setCapslockToUpper(bool upper)
		{
			if(upper && caseCurrent == 1) //already capsLock
				return;
			if(!upper && caseCurrent == 0) //already caseTypeLower
				return;
			else
			{
				if(upper && caseCurrent == 0) //to uppercase
				{
					caseCurrent = 1;
					keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
				}
				else //return to lowercase
				{
					caseCurrent = 0;
					keyCapsLock.TextDatabaseKey = mediaCapsLockButtonName;
				}
				keyCapsLock.Invalidate();
				keyCapsLock.Update();
				
				setAlphaKeysText();
			}
		}

		/// <summary>
		/// Same no-op rule as the caps lock; each real switch also simulates the IME hot key before
		/// the keys are relabelled.
		/// </summary>
		private void setExtToggleToStd(bool std)//receives new position
		{
			if(std && charsCurrent == 0) //already std
				return;
			if(!std && charsCurrent == 2) //already ext
				return;
			else
			{
				if(std && charsCurrent == 2) //to std
				{
					charsCurrent = 0;
					keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
				}
				else // to ext
				{
					charsCurrent = 2;
					keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
				}
				
				const int IME_KHOTKEY_ENGLISH = 0x52;
				ImmSimulateHotKey(this.Handle.ToInt32(), IME_KHOTKEY_ENGLISH);
				
				keyExtToggle.Update();
				keyExtToggle.Invalidate();
				
				setAlphaKeysText();
			}	
		}
		
		public void GotImeEndComposition()
		{
			GotImeEndComposition(currentLine);
		}

		public void GotImeEndComposition(int line)
		{
			// The text box is read instead of sofar so that characters the IME has already
			// composed become part of the committed text.
			sofar = ((TextBox)lines[line]).Text;
			thiscomp = "";
		}
		private void processChange()
		{
			processChange(currentLine);
		}

		private void processChange(int line)
		{
			((TextBox)lines[line]).Focus();
			((TextBox)lines[line]).Text = sofar;
			// The caret goes to the end so the replayed keys land after the committed text.
			int space = ((TextBox)lines[line]).Text.Length;
			((TextBox)lines[line]).SelectionStart = space;
			((TextBox)lines[line]).SelectionLength = 0;

			SendKeysSoFar();
		}

		private void SendKeysSoFar()
		{
			// Space is replayed unshifted. In std mode a character is sent shifted if it occurs in
			// strExtUpper ('Q' shifted, 'q' plain). In ext mode the lower case shifts only '@' and
			// the upper case shifts everything.
			for (int i = 0; i < thiscomp.Length; i++)
			{
				char c = thiscomp[i];

				if (c == ' ')
				{
					this.simulateKeyPress(c);
				}
				else
				{
					if (charsCurrent == 0)
					{
						bool aShift = false;
						for (int j = 0; j < strExtUpper.Length; j++)
						{
							if (c == strExtUpper[j])
							{
								aShift = true;
								this.simulateShiftedKeyPress(c);
							}
						}
						if (aShift == false)
						{
							this.simulateKeyPress(c);
						}
					}
					else if (charsCurrent == 2)
					{
						if (caseCurrent == 0)
						{
							if (c == '@')
								this.simulateShiftedKeyPress(c);
							else
								this.simulateKeyPress(c);
						}
						else
						{
							this.simulateShiftedKeyPress(c);
						}
					}
				}
			}
		}

		#region overrideFunctions
		protected override void keyButton_click(Object sender, System.EventArgs e)
		{
			// A key whose string is a single space plays the ignored beep and adds nothing.
			if(((KeyButton)sender).getString().Equals(" "))
			{
				playIgnoredBeep();
				return;
			}
			setFocusLine(currentLine);
			// Std and ext behave the same here; only caseCurrent picks the unshifted or the
			// shifted text.
			if(charsCurrent == 0)//std
			{
				if(caseCurrent == 0)//lower
				{
					string newText = ((KeyButton)sender).IMEKeyText;
					AppendText(newText);
				}
				else if(caseCurrent == 1)//upper
				{
					string newText = ((KeyButton)sender).IMEShiftKeyText;
					AppendText(newText);
				}
			}
			else if(charsCurrent == 2)//ext
			{
				if(caseCurrent == 0)//lower
				{
					string newText = ((KeyButton)sender).IMEKeyText;
					AppendText(newText);
				}
				else if(caseCurrent == 1)//upper
				{
					string newText = ((KeyButton)sender).IMEShiftKeyText;
					AppendText(newText);
				}
			}
		}

		protected override void keySpaceBar_click(Object sender, System.EventArgs e)
		{
			AppendText(" ");
		}

		protected override void keyBackSpace_click(Object sender, System.EventArgs e)
		{
			// The box text, not sofar, is used so that IME-composed characters can be deleted:
			// "abc" becomes "ab". On an empty line nothing happens and pending keys are kept.
			sofar = ((TextBox)lines[currentLine]).Text; 
			int numDoWDeleted = sofar.Length;
			if (numDoWDeleted > 0)
			{
				thiscomp = "";
				sofar = sofar.Substring(0, numDoWDeleted - 1);
				processChange();
			}
		}

		protected override void keyCapsLock_click(Object sender, System.EventArgs e)
		{
			if(caseCurrent == 0)//to uppercase
				setCapslockToUpper(true);
			else //to lowercase
				setCapslockToUpper(false);
			// In std mode no commit happens, so the current composition carries on; in ext mode
			// the text is committed and redrawn.
			if (charsCurrent == 0)
				return;
			this.GotImeEndComposition();
			this.processChange();
		}

		protected override void keyExtToggle_click(Object sender, EventArgs e)
		{
			if(charsCurrent == 0)//to ext
				setExtToggleToStd(false);
			else
				setExtToggleToStd(true);
			// A set switch always commits, so keys typed under the old set are not replayed under
			// the new one.
			GotImeEndComposition();
			processChange();

		}

		protected override void keyUpButton_click(Object sender, System.EventArgs e)
		{
			if(currentLine == 1) //already at top
				return;
			GotImeEndComposition(currentLine);
			setFocusLine(currentLine-1);
			int space = ((TextBox)lines[currentLine]).Text.Length;
			((TextBox)lines[currentLine]).SelectionStart = space;
			((TextBox)lines[currentLine]).SelectionLength = 0;
			((TextBox)lines[currentLine]).SelectionLength = 0;
			sofar = getLineText(currentLine);
		}

		protected override void keyDownButton_click(Object sender, System.EventArgs e)
		{
			if(currentLine == 3)
				return;
			GotImeEndComposition();
			setFocusLine(currentLine+1);
			int space = ((TextBox)lines[currentLine]).Text.Length;
			((TextBox)lines[currentLine]).SelectionStart = space;
			((TextBox)lines[currentLine]).SelectionLength = 0;
			sofar = getLineText(currentLine);
		}

		private void loadEnglishLocale()
		{
			// Outside ext mode the hot key is simulated first, then the layout named by
			// localeEnglish is loaded.
			if(charsCurrent != 2)
			{
				const int IME_KHOTKEY_ENGLISH = 0x52;
				ImmSimulateHotKey(this.Handle.ToInt32(), IME_KHOTKEY_ENGLISH);
			}
			LoadKeyboardLayout(new StringBuilder(localeEnglish),1); 
		}

		protected override void keyCancelButton_click(Object sender, System.EventArgs e)
		{
			// The layout is switched before the base handler closes the dialog, for both cancel
			// and enter.
			loadEnglishLocale();
            base.keyCancelButton_click(sender, e);
		}

		protected override void keyEnterButton_click(Object sender, System.EventArgs e)
		{
			loadEnglishLocale();
            base.keyEnterButton_click(sender, e);
		}

		#endregion overrideFunctions

        /// <summary>
        /// Any constructor exception is logged and null is returned, and each caller turns that
        /// into DialogResult.Abort.
        /// </summary>
        private static KoreanTextEntryDialogXL createKoreanTextEntryDialog()
		{
			try
			{
				return new KoreanTextEntryDialogXL();
			}
			catch (Exception exc)
			{
				logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, " KoreanTextEntryDialogXL error " + exc.Message);
				return null;
			}
		}

	
		public static DialogResult DoPasswordTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, int maxlen, string crypt)
		{
			DialogResult ret;
			KoreanTextEntryDialogXL dlg = createKoreanTextEntryDialog();
			if (null == dlg)
				return DialogResult.Abort;

			dlg.setNumberOfLines(1);
			dlg.setCryptString(crypt);
            ret = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			dlg.Dispose();
			dlg = null;
			return ret;
		}

		public static DialogResult DoSingleLineTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, int maxlen)
		{
			DialogResult ret;
			KoreanTextEntryDialogXL dlg = createKoreanTextEntryDialog();
			if (null == dlg)
				return DialogResult.Abort;

			dlg.setNumberOfLines(1);
			ret = dlg.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			dlg.Dispose();
			dlg = null;
			return ret;
		}

		/// <summary>
		/// Text is not required in three-line mode; all three caller buffers are passed through.
		/// </summary>
		public static DialogResult DoThreeLineTextDialog(System.Windows.Forms.Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
		{
			DialogResult ret;
			KoreanTextEntryDialogXL dlg = createKoreanTextEntryDialog();
			if (null == dlg)
				return DialogResult.Abort;

			dlg.setNumberOfLines(3);
			dlg.setTextRequired(false);
            ret = dlg.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
			dlg.Dispose();
			dlg = null;
			return ret;
		}

		/// <summary>
		/// Empty; the controls used here come from the base class.
		/// </summary>
		private void InitializeComponent()
		{
		}
	}
}
