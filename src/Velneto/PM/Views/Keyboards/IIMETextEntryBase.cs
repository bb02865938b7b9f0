using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Velneto.PM.GUIComponentsXL;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Keyboard dialog that pairs each on-screen key with a label and a key code and switches
	/// between an IME-enabled standard layout and an extended layout without the IME.
	/// </summary>
	public class TraditionalChineseTextEntryDialogXL : IMETextEntryBaseXL
	{
		private const byte VK_RIGHT = 39;

		private const byte VK_DOWN = 40;

		private const byte VK_UP = 38;

		private const int IME_THOTKEY_IME_NOIME_TOGGLE = 112;

		/// <summary>
		/// One of four 52-entry key-code tables, all with the same values; setAlphaKeysText reads
		/// entries 0 to 50 of the selected table into the key buttons.
		/// </summary>
		private byte[] arrayStdLowerCodes = new byte[52]
		{
			48, 49, 50, 51, 52, 53, 54, 55, 56, 57,
			48, 189, 187, 8, 81, 87, 69, 82, 84, 89,
			85, 73, 79, 80, 219, 221, 220, 32, 65, 83,
			68, 70, 71, 72, 74, 75, 76, 186, 222, 32,
			32, 90, 88, 67, 86, 66, 78, 77, 188, 190,
			191, 32
		};

		private byte[] arrayStdUpperCodes = new byte[52]
		{
			48, 49, 50, 51, 52, 53, 54, 55, 56, 57,
			48, 189, 187, 8, 81, 87, 69, 82, 84, 89,
			85, 73, 79, 80, 219, 221, 220, 32, 65, 83,
			68, 70, 71, 72, 74, 75, 76, 186, 222, 32,
			32, 90, 88, 67, 86, 66, 78, 77, 188, 190,
			191, 32
		};

		private byte[] arrayExtLowerCodes = new byte[52]
		{
			48, 49, 50, 51, 52, 53, 54, 55, 56, 57,
			48, 189, 187, 8, 81, 87, 69, 82, 84, 89,
			85, 73, 79, 80, 219, 221, 220, 32, 65, 83,
			68, 70, 71, 72, 74, 75, 76, 186, 222, 32,
			32, 90, 88, 67, 86, 66, 78, 77, 188, 190,
			191, 32
		};

		private byte[] arrayExtUpperCodes = new byte[52]
		{
			48, 49, 50, 51, 52, 53, 54, 55, 56, 57,
			48, 189, 187, 8, 81, 87, 69, 82, 84, 89,
			85, 73, 79, 80, 219, 221, 220, 32, 65, 83,
			68, 70, 71, 72, 74, 75, 76, 186, 222, 32,
			32, 90, 88, 67, 86, 66, 78, 77, 188, 190,
			191, 32
		};

		/// <summary>
		/// Filled in the constructor in the order StdLower, StdUpper, ExtLower, ExtUpper, so the
		/// index charsCurrent + caseCurrent selects a table; for example, charsCurrent 2 plus
		/// caseCurrent 1 gives index 3, the ExtUpper codes.
		/// </summary>
		private ArrayList codesets = new ArrayList();

		public TraditionalChineseTextEntryDialogXL()
		{
			base.IMEtextLine1.Font = new Font("MingLiU", 10f);
			base.IMEtextLine2.Font = new Font("MingLiU", 10f);
			base.IMEtextLine3.Font = new Font("MingLiU", 10f);
			// Character position i in each of these strings becomes the label of key i.
			setStdLower(" ㄅㄉˇˋㄓˊ˙ㄚㄞㄢㄦ  ㄆㄊㄍㄐㄔㄗ一ㄛㄟㄣ    ㄇㄋㄎㄑㄕㄘㄨㄜㄠㄤ   ㄈㄌㄏㄒㄖㄙㄩㄝㄡㄥ");
			setStdUpper(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
			setExtLower(" 1234567890-= qwertyuiop[]\\ asdfghjkl;'  zxcvbnm,./");
			setExtUpper(" !@#$%^&*()_+ QWERTYUIOP{}| ASDFGHJKL:\"  ZXCVBNM<>? ");
			codesets.Add(arrayStdLowerCodes);
			codesets.Add(arrayStdUpperCodes);
			codesets.Add(arrayExtLowerCodes);
			codesets.Add(arrayExtUpperCodes);
			setShowAltGr(false);
			setIMECode("00000404");
			InitializeComponent();
			// Flag 1 is the Win32 KLF_ACTIVATE flag, so the loaded layout also becomes active.
			IMETextEntryBaseXL.LoadKeyboardLayout(new StringBuilder(localeIME), 1);
			// Reading Handle makes WinForms create the window handle, which the IME context calls
			// need.
			int handle = this.Handle.ToInt32();
			// The context is opened and then released with the same handle, so every ImmGetContext
			// here is paired with an ImmReleaseContext.
			int context = IMETextEntryBaseXL.ImmGetContext(handle);
			IMETextEntryBaseXL.ImmSetOpenStatus(context, true);
			IMETextEntryBaseXL.ImmReleaseContext(handle, context);
			IMETextEntryBaseXL.SystemParametersInfo(111, 0, null, 0);
		}

		protected override void OnActivated(EventArgs e)
		{
			// Each time the dialog is activated, the toggle labels and key texts are rebuilt from
			// the current charsCurrent and caseCurrent.
			keyAltToggle.Visible = showAltGr;
			keyExtToggle.TextDatabaseKey = ((charsCurrent == 2) ? mediaStdToggleButtonName : mediaExtToggleButtonName);
			keyCapsLock.TextDatabaseKey = ((caseCurrent == 1) ? mediaCapsUnLockButtonName : mediaCapsLockButtonName);
			setAlphaKeysText();
			setFocusLine(currentLine);
			ShowChoicesButton(std: true);
			ScreenPositionHelper.ShiftScreenPosition(this);
			base.OnActivated(e);
		}

		protected override void setAlphaKeysText()
		{
			for (int i = 0; i < 51; i++)
			{
				KeyButton keyButton = (KeyButton)keys[i];
				if (keyButton != null)
				{
					// Label and code come from the same index i of tables chosen by the same
					// charsCurrent + caseCurrent, so the text a key shows and the code it sends
					// stay in step.
					keyButton.Text = ((string)charsets[charsCurrent + caseCurrent])[i].ToString();
					keyButton.KeyCode = ((byte[])codesets[charsCurrent + caseCurrent])[i];
				}
			}
		}

		protected override void ShowChoicesButton(bool std)
		{
			keyNextChoices.Visible = std;
			keyPrevChoices.Visible = std;
			keyMoreChoices.Visible = std;
			keyEnterAccept.Visible = std;
			keyUpChoices.Visible = std;
			keyDownChoices.Visible = std;
		}

		protected override void keyMoreChoices_click(object sender, EventArgs e)
		{
			((TextBox)lines[currentLine]).Focus();
			simulateKeyPress(40);
		}

		protected override void keyUpChoices_click(object sender, EventArgs e)
		{
			((TextBox)lines[currentLine]).Focus();
			// Sends code 38, the same value as VK_UP.
			simulateKeyPress(38);
		}

		protected override void keyDownChoices_click(object sender, EventArgs e)
		{
			((TextBox)lines[currentLine]).Focus();
			simulateKeyPress(40);
		}

		protected override void keyBackSpace_click(object sender, EventArgs e)
		{
			setFocusLine(currentLine);
			// Code 8 is the Windows virtual-key code for Backspace.
			simulateKeyPress(8);
		}

		protected override void keyExtToggle_click(object sender, EventArgs e)
		{
			// Standard (0) switches to extended; any other value goes to setExtToggleToStd with
			// std true.
			if (charsCurrent == 0)
			{
				setExtToggleToStd(std: false);
			}
			else
			{
				setExtToggleToStd(std: true);
			}
		}

		private void setExtToggleToStd(bool std)
		{
			// Returns without change when the requested set is already active: std with
			// charsCurrent 0, or extended with charsCurrent 2.
			if (!std || charsCurrent != 0)
			{
				if (std || charsCurrent != 2)
				{
					if (std && charsCurrent == 2)
					{
						charsCurrent = 0;
						keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
					}
					else
					{
						charsCurrent = 2;
						keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
					}
					// The IME on/off hotkey is sent on each switch, so the IME state flips
					// together with the character set.
					IMETextEntryBaseXL.ImmSimulateHotKey(Handle.ToInt32(), IME_THOTKEY_IME_NOIME_TOGGLE);
					// The choice-navigation buttons are shown only in the standard set.
					keyNextChoices.Visible = std;
					keyPrevChoices.Visible = std;
					keyMoreChoices.Visible = std;
					keyEnterAccept.Visible = std;
					keyUpChoices.Visible = std;
					keyDownChoices.Visible = std;
					keyExtToggle.Update();
					keyExtToggle.Invalidate();
					// Key texts and codes are rebuilt last, after charsCurrent has changed.
					setAlphaKeysText();
				}
			}
		}

		private static TraditionalChineseTextEntryDialogXL createTraditionalChineseTextEntryDialog()
		{
			try
			{
				return new TraditionalChineseTextEntryDialogXL();
			}
			catch (Exception ex)
			{
				// A constructor failure is logged and turned into null, and each Do*Dialog caller
				// then returns DialogResult.Abort.
				logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "TraditionalChineseTextEntryDialogXL error : " + ex.Message);
				return null;
			}
		}

		public new static DialogResult DoPasswordTextDialog(Form owner, StringBuilder line1, int maxlen, string crypt)
		{
			DialogResult result = DialogResult.Abort;
			TraditionalChineseTextEntryDialogXL traditionalChineseTextEntryDialogXL = createTraditionalChineseTextEntryDialog();
			if (traditionalChineseTextEntryDialogXL == null)
			{
				return result;
			}
			traditionalChineseTextEntryDialogXL.setNumberOfLines(1);
			traditionalChineseTextEntryDialogXL.setCryptString(crypt);
			// The caller's buffer is passed as the middle of the three line arguments, with new
			// empty builders on either side.
			result = traditionalChineseTextEntryDialogXL.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			// The dialog is disposed right after it closes, so the result is taken first.
			traditionalChineseTextEntryDialogXL.Dispose();
			traditionalChineseTextEntryDialogXL = null;
			return result;
		}

		public new static DialogResult DoSingleLineTextDialog(Form owner, StringBuilder line1, int maxlen)
		{
			DialogResult result = DialogResult.Abort;
			TraditionalChineseTextEntryDialogXL traditionalChineseTextEntryDialogXL = createTraditionalChineseTextEntryDialog();
			if (traditionalChineseTextEntryDialogXL == null)
			{
				return result;
			}
			traditionalChineseTextEntryDialogXL.setNumberOfLines(1);
			result = traditionalChineseTextEntryDialogXL.setAndDisplayTextDialog(owner, new StringBuilder(), line1, new StringBuilder(), maxlen);
			traditionalChineseTextEntryDialogXL.Dispose();
			traditionalChineseTextEntryDialogXL = null;
			return result;
		}

		public new static DialogResult DoThreeLineTextDialog(Form owner, StringBuilder line1, StringBuilder line2, StringBuilder line3, int maxlen)
		{
			DialogResult result = DialogResult.Abort;
			TraditionalChineseTextEntryDialogXL traditionalChineseTextEntryDialogXL = createTraditionalChineseTextEntryDialog();
			if (traditionalChineseTextEntryDialogXL == null)
			{
				return result;
			}
			traditionalChineseTextEntryDialogXL.setNumberOfLines(3);
			// Only the three-line dialog turns off setTextRequired, so its lines may be left
			// empty.
			traditionalChineseTextEntryDialogXL.setTextRequired(false);
			result = traditionalChineseTextEntryDialogXL.setAndDisplayTextDialog(owner, line1, line2, line3, maxlen);
			traditionalChineseTextEntryDialogXL.Dispose();
			traditionalChineseTextEntryDialogXL = null;
			return result;
		}

		private void InitializeComponent()
		{
		}
	}
}
