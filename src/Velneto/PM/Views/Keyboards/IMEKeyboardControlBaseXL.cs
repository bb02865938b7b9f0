/*
 * Turns clicks on an on-screen keyboard into synthesized Windows key events, and switches the
 * Windows IME between Korean, Chinese and English input. Each key handler calls SetControlFocus,
 * then sends keystrokes through keybd_event. A character is first mapped to a virtual-key code by
 * VkKeyScan, and a shifted key is wrapped in a Shift down/up pair. Case is tracked in caseCurrent
 * alongside two flags: caps lock in capsLock and the shift latch in shift.noShift. setShift and
 * setCapslockToUpper flip caseCurrent whenever they toggle a flag, then call setAlphaKeysText. The
 * static SetTo…Input helpers load a layout and set the open and conversion status of a given
 * window's IME context.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using Velneto.PM.Views;

namespace Velneto.PM.Views.Keyboards
{
	public class IMEKeyboardControlBaseXL : KeyboardControlUIBaseXL
	{
		private void InitializeComponent()
		{
			this.Name = "IMEKeyboardControlBaseXL";
			this.Size = new System.Drawing.Size(1880, 449);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Write-only: the code is stored in localeIME and nothing else happens on assignment.
		/// </summary>
		public string IMECode
		{
			set
			{
				this.localeIME = value;
			}
		}
		public virtual void resetKeyboard() 
		{
		}

		protected void simulateKeyPress(char c)
		{
			// VkKeyScan puts the virtual-key code in the low byte and the shift state in the high
			// byte, and the mask keeps only the key code. For 'A' the result is 0x0141, so 0x41 is
			// sent with no Shift. A character with no key in the layout gives -1, so 0xFF is sent.
			short sKeyCode = VkKeyScan(c);
			byte bNoShift = (byte)(sKeyCode & 0xff);
			simulateKeyPress(bNoShift);
		}

		/// <summary>
		/// Sends a down event and then an immediate up event, with no extended flag, so the key is
		/// never left held.
		/// </summary>
		protected void simulateKeyPress(byte keyCode)
		{
			// Key down
			keybd_event(keyCode, 0, 0, 0);

			// Key up
			const byte KEY_UP = 2;

			keybd_event(keyCode, 0, KEY_UP, 0);
		}

		protected void simulateShiftedKeyPress(char c)
		{
			// Same mapping as simulateKeyPress(char): the character's own shift byte is dropped
			// and Shift is added explicitly, whether or not the character needs it.
			short sKeyCode = VkKeyScan(c);
			byte bKeyCode = (byte)(sKeyCode & 0xff);
			simulateShiftedKeyPress(bKeyCode);
		}

		/// <summary>
		/// Shift goes down before the key and comes up after it, so the target sees the key while
		/// Shift is held; every event here carries KEYEVENTF_EXTENDEDKEY.
		/// </summary>
		protected void simulateShiftedKeyPress(byte keyCode)
		{
			// Key down
			keybd_event(VK_SHIFT, 0, KEYEVENTF_EXTENDEDKEY, 0);
			keybd_event(keyCode, 0, KEYEVENTF_EXTENDEDKEY, 0);

			// Key up
			keybd_event(keyCode, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
			keybd_event(VK_SHIFT, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
		}

		protected override void keyCapsLock_click(object sender, EventArgs e)
		{
			// The direction is decided by caseCurrent, not capsLock, so a latched shift that made
			// the case UPPER sends this click to setCapslockToUpper(false).
			if(caseCurrent==UPPER)
				this.setCapslockToUpper(false);
			else
				this.setCapslockToUpper(true);
		}
		protected override void keyButton_click(object sender, System.EventArgs e)
		{
			string val = ((KeyButton)sender).Glyph;

			// Listeners are notified before the blank-glyph check, so they hear about clicks that
			// send nothing.
			RaiseKeystroke(this, KeyboardControlEventType.SimulatedMouseOperation, null);

			SetControlFocus();
			
			// A blank or space glyph sends nothing here; the space bar has its own handler.
			if(val.Equals(" ") || val.Equals(""))
				return;
							
			// Lower case with caps lock off, or with shift latched (noShift false), sends the bare
			// key and then releases the latch through setShift.
			if(this.caseCurrent == LOWER && (!this.setCaps || !this.shift.noShift))
			{
				this.simulateKeyPress(((KeyButton)sender).KeyCode);
				if(!this.shift.noShift)
					this.setShift();
			}
			else
				if(this.caseCurrent == UPPER && this.setCaps)
				this.simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
			else
			{
				// Reached for UPPER without caps lock, or for lower case with caps lock on and no
				// latch; the key is sent shifted.
				this.simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
				// setShift toggles both noShift and caseCurrent, so a latched shift is used up by
				// one key.
				if(this.setCaps || !this.shift.noShift)
					this.setShift();
			}
		}
		public bool setCaps
		{
			get
			{
				return this.capsLock;
			}
			set
			{
				this.capsLock = value;
			}
		}
		/// <summary>
		/// Glyph3 is used when caseCurrent and capsLock agree (UPPER with caps on, or not UPPER
		/// with caps off), and Glyph2 when they differ. An empty glyph sends nothing.
		/// </summary>
		protected override void keyButtonShift_click(object sender, System.EventArgs e)
		{
			string val = "";
			if(this.caseCurrent == UPPER && this.setCaps)
				{
				val = ((KeyButton)sender).Glyph3;
				if(val != "")
				{
					// When charsCurrent is 2, the first character of IMEKeyText3 goes through
					// VkKeyScan, so it must be non-empty whenever Glyph3 is. Otherwise the
					// button's KeyCode is sent. Shift is added only when the latch is set.
					if(this.charsCurrent == 2)
					{
						if(!this.shift.noShift)
						{// text up shift up
							this.simulateShiftedKeyPress(((KeyButton)sender).IMEKeyText3[0]);
						}
						else
						{// text up shift down
							this.simulateKeyPress(((KeyButton)sender).IMEKeyText3[0]);
						}
					}
					else
					{
						if(!this.shift.noShift)
						{// nums up shift up
							this.simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
						}
						else
						{// nums up shift down
							this.simulateKeyPress(((KeyButton)sender).KeyCode);
						}
					}
				}
			}
				else
				if(this.caseCurrent == UPPER && !this.setCaps)
				{
					// Mirrors the branch above using Glyph2 and IMEKeyText2.
					val = ((KeyButton)sender).Glyph2;
					if(val != "")
					{
						if(this.charsCurrent == 2)
						{
							if(!this.shift.noShift)
							{// text up shift up
								this.simulateShiftedKeyPress(((KeyButton)sender).IMEKeyText2[0]);
							}
							else
							{// text up shift down
								this.simulateKeyPress(((KeyButton)sender).IMEKeyText2[0]);
							}
						}
						else
						{
							if(!this.shift.noShift)
							{// nums up shift up
								this.simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
							}
							else
							{// nums up shift down
								this.simulateKeyPress(((KeyButton)sender).KeyCode);
							}
						}
					}
				}
		
				else
					if(this.caseCurrent != UPPER && !this.setCaps)
				{
					// Same Glyph3 handling as the UPPER-with-caps branch.
					val = ((KeyButton)sender).Glyph3;
					if(val != "")
					{
						if(this.charsCurrent == 2)
						{
							if(!this.shift.noShift)
							{// text up shift up
								this.simulateShiftedKeyPress(((KeyButton)sender).IMEKeyText3[0]);
							}
							else
							{// text up shift down
								this.simulateKeyPress(((KeyButton)sender).IMEKeyText3[0]);
							}
						}
						else
						{
							if(!this.shift.noShift)
							{// nums up shift up
								this.simulateShiftedKeyPress(((KeyButton)sender).KeyCode);
							}
							else
							{// nums up shift down
								this.simulateKeyPress(((KeyButton)sender).KeyCode);
							}
						}
					}
				}

				else
		 
					if(this.caseCurrent != UPPER && this.setCaps)
				{
					// Unlike the other three branches, there is no charsCurrent test: the first
					// character of IMEKeyText2 is sent whenever Glyph2 is non-empty.
					val = ((KeyButton)sender).Glyph2;
					if(val != "")
					{
						if(!this.shift.noShift)
						{// text up shift up
							this.simulateShiftedKeyPress(((KeyButton)sender).IMEKeyText2[0]);
						}
						else
						{// text up shift down
							this.simulateKeyPress(((KeyButton)sender).IMEKeyText2[0]);
						}
					}
				}


				// The four branches cover every case, so val holds the chosen glyph here. An empty
				// glyph only refocuses, and a space glyph was sent above but skips the shift
				// release.
				if(val.Equals(" ") || val.Equals(""))
				{
					SetControlFocus();
					return;
				}
				else
					if(!this.shift.noShift)
					this.setShift();


		}
		/// <summary>
		/// Returns early when the case already matches. Otherwise it flips caseCurrent and toggles,
		/// rather than sets, capsLock. For example, upper=false while a latched shift made the case
		/// UPPER gives LOWER with capsLock turned on.
		/// </summary>
		public override void setCapslockToUpper(bool upper)
		{
			if(upper && this.caseCurrent == UPPER)
				return;
			if(!upper && this.caseCurrent == LOWER)
				return;
			if(upper && this.caseCurrent == LOWER)
			{
				this.caseCurrent = UPPER;
				this.setCaps = !this.setCaps;
				keyCapsLock.DatabaseKey = CapslockUpperButtonKey;
			}
			else
			{
				this.caseCurrent = LOWER;
				this.setCaps = !this.setCaps;
				keyCapsLock.DatabaseKey = CapslockLowerButtonKey;
			}
			// Invalidate plus Update repaints the caps key at once, before setAlphaKeysText
			// relabels the other keys.
			keyCapsLock.Invalidate();
			keyCapsLock.Update();
			this.setAlphaKeysText();
			SetControlFocus();
		}

		protected override void keyBackSpace_click(object sender, System.EventArgs e)
		{
			// Focus is set first because keybd_event input goes to whichever window has keyboard
			// focus; space and tab follow the same order.
			SetControlFocus();
			this.simulateKeyPress(VK_BACK);
		}

		protected override void keySpaceBar_click(object sender, System.EventArgs e)
		{
			SetControlFocus();
			this.simulateKeyPress(VK_SPACE);
		}

		protected override void keyTab_click(object sender, System.EventArgs e)
		{
			SetControlFocus();
			this.simulateKeyPress(VK_TAB);
		}


		/// <summary>
		/// Empty here; it is called after every case change in setShift and setCapslockToUpper, so
		/// an override can relabel the keys.
		/// </summary>
		protected virtual void setAlphaKeysText() { }

		[DllImport("user32.dll")]
			protected static extern int LoadKeyboardLayout(System.Text.StringBuilder pwszKLID, int Flags);
		/// <summary>
		/// The second byte is the hardware scan code, passed as 0 by every call in this class.
		/// </summary>
		[DllImport("user32.dll")] 
			protected static extern  void keybd_event( byte bVk, byte notUsed, int dwFlags, int dwExtraInfo );
		/// <summary>
		/// Called only with SPI_SETSHOWIMEUI, where a uiParam of 0 hides the IME's own UI and an
		/// fWinIni of 0 leaves the user profile unchanged.
		/// </summary>
		[DllImport("user32.dll")]
			protected static extern bool SystemParametersInfo(int uiAction, int uiParam, int[] pvParam, int fWinIni);

		[DllImport("user32.dll")]
			protected static extern short VkKeyScan(char ch);
		[DllImport("imm32.dll")]
			protected static extern short ImmSimulateHotKey(int hWnd, int hotkeyID);
		[DllImport("imm32.dll")]
			protected static extern int ImmGetContext(int hWnd);
		[DllImport("imm32.dll")]
			protected static extern bool ImmSetOpenStatus(int hIMC, bool fOpen);
		[DllImport("imm32.dll")]
			protected static extern bool ImmReleaseContext(int hWnd, int hIMC);
		[DllImport("imm32.dll")]
			protected static extern bool ImmSetConversionStatus(int hIMC, int conv, int sent);

		protected const int KLF_ACTIVATE = 1;
		protected const int IME_CHOTKEY_IME_NOIME_TOGGLE = 0x10;
		protected const int IME_KHOTKEY_ENGLISH = 0x52;
		protected const int IME_KHOTKEY_HANJACONVERT = 0x51;
		/// <summary>
		/// Declared as byte and widened to int for dwFlags; KEYEVENTF_KEYUP equals the local KEY_UP
		/// in simulateKeyPress.
		/// </summary>
		protected const byte KEYEVENTF_EXTENDEDKEY  = 0x00000001;
		protected const byte KEYEVENTF_KEYUP = 2;
		protected const int SPI_SETSHOWIMEUI  = 111;

		/// <summary>
		/// The helpers OR these bits: Korean and traditional Chinese use NATIVE|FULLSHAPE = 0x0009,
		/// and simplified Chinese adds SYMBOL for 0x0409.
		/// </summary>
		protected const int IME_CMODE_ALPHANUMERIC = 0x0000;
		protected const int IME_CMODE_NATIVE = 0x0001;
		protected const int IME_CMODE_FULLSHAPE = 0x0008;
		protected const int IME_CMODE_SYMBOL = 0x0400;
		protected const int IME_SMODE_NONE = 0x0000;
		protected const int IME_SMODE_PLAURALCLAUSE = 1;

		/// <summary>
		/// Standard Win32 virtual-key codes; letters and digits equal their ASCII codes, so 'A' is
		/// 0x41 and '0' is 0x30.
		/// </summary>
		protected const byte VK_A = 0x41;
		protected const byte VK_B = 0x42;
		protected const byte VK_C = 0x43;
		protected const byte VK_D = 0x44;
		protected const byte VK_E = 0x45;
		protected const byte VK_F = 0x46;
		protected const byte VK_G = 0x47;
		protected const byte VK_H = 0x48;
		protected const byte VK_I = 0x49;
		protected const byte VK_J = 0x4A;
		protected const byte VK_K = 0x4B;
		protected const byte VK_L = 0x4C;
		protected const byte VK_M = 0x4D;
		protected const byte VK_N = 0x4E;
		protected const byte VK_O = 0x4F;
		protected const byte VK_P = 0x50;
		protected const byte VK_Q = 0x51;
		protected const byte VK_R = 0x52;
		protected const byte VK_S = 0x53;
		protected const byte VK_T = 0x54;
		protected const byte VK_U = 0x55;
		protected const byte VK_V = 0x56;
		protected const byte VK_W = 0x57;
		protected const byte VK_X = 0x58;
		protected const byte VK_Y = 0x59;
		protected const byte VK_Z = 0x5A;

		protected const byte VK_0 = 0x30;
		protected const byte VK_1 = 0x31;
		protected const byte VK_2 = 0x32;
		protected const byte VK_3 = 0x33;
		protected const byte VK_4 = 0x34;
		protected const byte VK_5 = 0x35;
		protected const byte VK_6 = 0x36;
		protected const byte VK_7 = 0x37;
		protected const byte VK_8 = 0x38;
		protected const byte VK_9 = 0x39;
		protected const byte VK_OEM_4 = 0xdb;
		protected const byte VK_OEM_6 = 0xdd;
		protected const byte VK_OEM_5 = 0xdc;
		protected const byte VK_OEM_7 = 0xde;
		protected const byte VK_OEM_1 = 0xba;
		protected const byte VK_OEM_COMMA = 0xbc;
		protected const byte VK_OEM_PERIOD = 0xbe;
		protected const byte VK_OEM_2 = 0xbf;
		protected const byte VK_OEM_PLUS = 0xbb;
		protected const byte VK_OEM_MINUS = 0xbd;
		protected const byte VK_OEM_3 = 0xc0;

		protected const byte VK_BACK = 0x08;
		protected const byte VK_TAB= 0x09;
		protected const byte VK_PRIOR = 0x21;
		protected const byte VK_NEXT = 0x22;
		protected const byte VK_SHIFT = 0x10;
		protected const byte VK_SPACE = 0x20;
		protected const byte VK_RETURN = 0x0D;
		protected const byte VK_CAPITAL = 0x14;


		protected string localeIME = "";
		/// <summary>
		/// Keyboard layout identifiers that the SetTo…Input helpers pass as text to
		/// LoadKeyboardLayout.
		/// </summary>
		protected const string localeEnglish = "00000409";
		protected const string localeSimplifiedChinese = "00000804";
		protected const string localeTraditionalChinese = "00000404";
		protected const string localeKorean = "00000412";

		public IMEKeyboardControlBaseXL()
		{
			this.InitializeComponent();
			// Assumes keys holds at least 58 entries, each a KeyButton or null; null slots are
			// skipped.
			for (int i = 0; i < 58; i++)
			{
				KeyButton key = (KeyButton)keys[i];
				if(key!=null)
				{
					// NoControl keeps a button from changing the IME state when it gains focus.
					key.ImeMode = ImeMode.NoControl;
				}
			}
			keyBackSpace.ImeMode = ImeMode.NoControl;
			keyCapsLock.ImeMode = ImeMode.NoControl;
			keyExtToggle.ImeMode = ImeMode.NoControl;
			keySpaceBar.ImeMode = ImeMode.NoControl;
			keyLeftShift.ImeMode = ImeMode.NoControl;
			keyRightShift.ImeMode = ImeMode.NoControl;
			keyReturn.ImeMode = ImeMode.NoControl;
			keyTab.ImeMode = ImeMode.NoControl;
			backgroundPanel.ImeMode = ImeMode.NoControl;

		}
		/// <summary>
		/// Both shift keys toggle the same latch, so a second press cancels the first.
		/// </summary>
		protected override void keyLeftShift_click(object sender, System.EventArgs e)
		{
			this.setShift();
		}

		protected override void keyRightShift_click(object sender, System.EventArgs e)
		{
			this.setShift();
		}

		#region Korean ime
		protected static void SetToKoreanInput(IntPtr handle)
		{

		   // The flag 1 is KLF_ACTIVATE, so the layout becomes active as well as loaded.
		   LoadKeyboardLayout(new System.Text.StringBuilder(localeKorean), 1);
		   int hwnd = (int)handle;
		   int imc = ImmGetContext(hwnd);
		   ImmSetOpenStatus(imc, true);
			ImmSetConversionStatus(imc, IME_CMODE_NATIVE | IME_CMODE_FULLSHAPE, IME_SMODE_PLAURALCLAUSE);
		   // Every ImmGetContext needs a matching ImmReleaseContext.
		   ImmReleaseContext(hwnd, imc);
		   SystemParametersInfo(SPI_SETSHOWIMEUI ,0,null,0);
		  	
		}
		#endregion
		#region SchineseSimplified
		/// <summary>
		/// Differs from the Korean setup only in the layout and the added SYMBOL bit.
		/// </summary>
		protected static void SetToSimplifiedChineseInput(IntPtr handle)
		{

			LoadKeyboardLayout(new System.Text.StringBuilder(localeSimplifiedChinese), 1);
			int hwnd = (int)handle;
			int imc = ImmGetContext(hwnd);
			ImmSetOpenStatus(imc, true);
			ImmSetConversionStatus(imc, IME_CMODE_SYMBOL | IME_CMODE_NATIVE | IME_CMODE_FULLSHAPE, IME_SMODE_PLAURALCLAUSE);
			ImmReleaseContext(hwnd, imc);
			SystemParametersInfo(SPI_SETSHOWIMEUI  ,0,null,0);
		}
		#endregion
		#region TraditionalChinese
		/// <summary>
		/// Same steps as the Korean setup, with the traditional Chinese layout.
		/// </summary>
		protected static void SetToTraditionalChineseInput(IntPtr handle)
		{
			LoadKeyboardLayout(new System.Text.StringBuilder(localeTraditionalChinese), 1);
			int hwnd = (int)handle;
			int imc = ImmGetContext(hwnd);
			ImmSetOpenStatus(imc, true);
			ImmSetConversionStatus(imc, IME_CMODE_NATIVE | IME_CMODE_FULLSHAPE, IME_SMODE_PLAURALCLAUSE);
			ImmReleaseContext(hwnd, imc);
			SystemParametersInfo(SPI_SETSHOWIMEUI ,0,null,0);
		}
		#endregion
		/// <summary>
		/// Loads the English layout, closes the IME and sets alphanumeric mode. It does not call
		/// SystemParametersInfo, so the IME UI setting stays as the other helpers left it.
		/// </summary>
		protected static void SetToStandardInput(IntPtr handle)
		{
			LoadKeyboardLayout(new System.Text.StringBuilder(localeEnglish), 1);
			int hwnd = (int)handle;
			int imc = ImmGetContext(hwnd);
			ImmSetOpenStatus(imc, false);
			ImmSetConversionStatus(imc, IME_CMODE_ALPHANUMERIC, IME_SMODE_NONE);
			ImmReleaseContext(hwnd, imc);
		}

		public void setShift()
		{
			
			// noShift flips even when caseCurrent is neither LOWER nor UPPER, in which case the
			// case is left unchanged.
			this.shift.noShift = !this.shift.noShift;
			switch(this.caseCurrent)
			{
				case LOWER:
					this.caseCurrent = UPPER;
					break;
				case UPPER:
					this.caseCurrent = LOWER;
					break;
			}

			this.setAlphaKeysText();
			SetControlFocus();
		}

		/// <summary>
		/// Backing field for setCaps.
		/// </summary>
		protected bool capsLock;

		/// <summary>
		/// Its noShift flag is the shift latch read throughout: false means latched, and the key
		/// handlers release it after one key.
		/// </summary>
		protected KeyButton shift = new KeyButton();
	}
}
