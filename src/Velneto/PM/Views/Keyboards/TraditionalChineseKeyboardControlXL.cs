/*
 * Builds a Traditional Chinese on-screen keyboard control on IMEKeyboardControlBaseXL, using
 * simulated key presses to drive the input method. setAlphaKeysText gives each key three captions
 * and three virtual-key codes, drawn from parallel character and code layers. DoIMEAction turns
 * the candidate-navigation buttons into simulated arrow, page and Enter presses. The Ext toggle
 * switches between the standard layer, where Chinese input is set and the IME buttons are shown,
 * and the extended layer, where standard input is set and those buttons are hidden; _imeActive
 * carries that choice. The constructor must fill codesets before its final setAlphaKeysText call,
 * because that method indexes into it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Collections;

using System.Runtime.InteropServices;

using Velneto.PM.AppObjects;


namespace Velneto.PM.Views.Keyboards
{
	public class TraditionalChineseKeyboardControlXL : IMEKeyboardControlBaseXL
	{
		#region data

		/// <summary>
		/// Win32 virtual-key codes for the arrow keys, sent through simulateKeyPress by
		/// DoIMEAction.
		/// </summary>
		private const byte VK_LEFT = 37;
		private const byte VK_RIGHT = 39;
		private const byte VK_DOWN = 40;
		private const byte VK_UP = 38;

		#region Key Codes Declarations


		/// <summary>
		/// Each code table holds 58 entries, one per key index read by setAlphaKeysText. The ten
		/// tables currently hold the same values, so giving one layer different codes means editing
		/// only that array.
		/// </summary>
		private byte[] arrayStdLowerCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayStdUpperCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayExtLowerCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayExtUpperCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayAltLowerCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayAltUpperCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayShiftLowerCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayShiftUpperCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayShiftExtLowerCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143, 
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };

		private byte[] arrayShiftExtUpperCodes = new byte[]{
                                                          48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 48, 189, 187, 8, 143,
														  81, 87, 69, 82, 84, 89, 85, 73, 79, 80, 219, 221, 220, 20, 65, 83, 68, 70, 71, 72, 74, 75, 76, 186, 222, 13, 
														  16, 90, 88,67, 86, 66, 78, 77, 188, 190, 191, 16, 32, 32, 32, 32, 32 };
		#endregion

		/// <summary>
		/// Byte arrays indexed in the same order as charsets: 0 and 1 Std, 2 and 3 Ext, 4 and 5
		/// Alt, 6 and 7 Shift, 8 and 9 ShiftExt, lower before upper.
		/// </summary>
		private ArrayList codesets = new ArrayList();

		/// <summary>
		/// True while the standard layer with Chinese input is active. Only setExtToggleToStd
		/// changes it, and every IME*Visible property returns it.
		/// </summary>
		private bool _imeActive = true;

		#endregion

		#region methods

		/// <summary>
		/// The order matters here. The layer strings and the codesets Adds must both be in place
		/// before the final setAlphaKeysText call, because it reads both lists by the same index.
		/// </summary>
		public TraditionalChineseKeyboardControlXL()
		{
			setStdLower("               ㄆㄊㄍㄐㄔㄗ一ㄛㄟㄣ    ㄇㄋㄎㄑㄕㄘㄨㄜㄠ    ㄈㄌㄏㄒㄖㄙㄩ           ");
			setStdUpper("               qwertyuiop    asdfghjkl    zxcvbnm           ");

			setShiftLower(" ㄅㄉˇˋㄓˊ˙ㄚㄞㄢㄦ=            []\\          ㄤ'         ㄡㄝㄥ        ");
			setShiftUpper(" 1234567890─\u3000            []\\          ;'         ，。/        ");

			setExtUpper("               QWERTYUIOP    ASDFGHJKL    ZXCVBNM           ");
			setExtLower("               qwertyuiop    asdfghjkl    zxcvbnm           ");
			setShiftExtLower(" 1234567890-=            []\\          ;'         ,./        ");
			setShiftExtUpper(" !@#$%^&*()_+            {}|          :\"         <>?        ");

			// Reading Handle here forces the control's window handle to be created, so the input
			// mode can be switched before the form is shown.
			SetToTraditionalChineseInput(Handle);

			// The order of these Adds defines the index of each code layer and must stay aligned
			// with the order of the character layers.
			codesets.Add(arrayStdLowerCodes);
			codesets.Add(arrayStdUpperCodes);
			codesets.Add(arrayExtLowerCodes);
			codesets.Add(arrayExtUpperCodes);
			codesets.Add(arrayAltLowerCodes);
			codesets.Add(arrayAltUpperCodes);
			codesets.Add(arrayShiftLowerCodes);
			codesets.Add(arrayShiftUpperCodes);
			codesets.Add(arrayShiftExtLowerCodes);
			codesets.Add(arrayShiftExtUpperCodes);
			IMECode = localeTraditionalChinese;

			InitializeComponent();

			AltGrVisible = false;
			setCaps = false;
			shift.noShift = true;
			// Starts on the standard layer in lower case, which matches _imeActive being true and
			// the Chinese input set above. The Ext toggle caption is set to offer the extended
			// layer.
			charsCurrent = 0;
			caseCurrent = 0;
			keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName;
			keyCapsLock.TextDatabaseKey = mediaCapsUnLockButtonName;
			setAlphaKeysText();


		}

		/// <summary>
		/// The primary glyph and code come from layer charsCurrent + caseCurrent. The second comes
		/// from charsCurrent + 7 and the third from charsCurrent + 6. With charsCurrent 0 and
		/// caseCurrent 1, key i shows StdUpper as its main glyph, ShiftUpper second and ShiftLower
		/// third. With charsCurrent 2, the second and third become ShiftExtUpper (9) and
		/// ShiftExtLower (8).
		/// </summary>
		protected override void setAlphaKeysText()
		{
			for (int i = 0; i < 58; i++)
			{
				KeyButton currentButton = (KeyButton)keys[i];
				if (currentButton != null)
				{
					// A charsCurrent of -2 is rewritten to 4 and stays changed after the loop.
					if (charsCurrent == -2)
					{
						charsCurrent = 4;
					}
					currentButton.Glyph = ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
					currentButton.Glyph2 = ((String)charsets[charsCurrent + 7])[i].ToString();
					currentButton.Glyph3 = ((String)charsets[charsCurrent + 6])[i].ToString();
					// The key codes use the same layer indexes as the glyphs just above, so a
					// key's caption and the code it sends always come from the same layer.
					currentButton.KeyCode = ((byte[])codesets[charsCurrent + caseCurrent])[i];
					currentButton.KeyCode2 = ((byte[])codesets[charsCurrent + 7])[i];
					currentButton.KeyCode3 = ((byte[])codesets[charsCurrent + 6])[i];

					currentButton.IMEKeyText1 = ((String)charsets[charsCurrent + caseCurrent])[i].ToString();
					currentButton.IMEKeyText2 = ((String)charsets[charsCurrent + 7])[i].ToString();
					currentButton.IMEKeyText3 = ((String)charsets[charsCurrent + 6])[i].ToString();
					currentButton.Case = caseCurrent;
					currentButton.noShift = shift.noShift;
				}
			}
		} // setAlphaKeysText();

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Size = new System.Drawing.Size(1880, 449);
			this.Name = "TraditionalChineseKeyboardControlXL";
		}
		#endregion

		// virtual because remote keyboard requires an API...
		protected virtual void ConfigureIMEControls()
		{
		} // ConfigureIMEControls


		/// <summary>
		/// Maps each IME navigation button to a simulated key press. Most branches differ on
		/// charsCurrent: on the extended layer the control first takes focus without selecting
		/// text, and on the standard layer the key is sent with no focus change.
		/// </summary>
		public override void DoIMEAction(IMEActionType imeAction)
		{


			switch (imeAction)
			{

				// Enter commits the candidate, then an empty Append keystroke is raised so
				// listeners see that input changed.
				case IMEActionType.Accept:
					SetControlFocusNoSelect();
					simulateKeyPress(13); //VK_RETURN
					RaiseKeystroke(this, KeyboardControlEventType.Append, "");
					break;


				case IMEActionType.DownChoices:
					if (charsCurrent != 0)
					{
						SetControlFocusNoSelect();
						simulateKeyPress(VK_DOWN);
					}
					else simulateKeyPress(VK_DOWN);
					break;

				// Left and Right send page up and page down on the extended layer, but plain arrow
				// keys on the standard layer.
				case IMEActionType.LeftChoices:
					if (charsCurrent != 0)
					{
						SetControlFocusNoSelect();
						simulateKeyPress(33); //VK_PRIOR
					}
					else simulateKeyPress(VK_LEFT);
					break;

				case IMEActionType.RightChoices:
					if (charsCurrent != 0)
					{
						SetControlFocusNoSelect();
						simulateKeyPress(34); //VK_NEXT
					}
					else simulateKeyPress(VK_RIGHT);
					break;

				// Unlike the other branches, on the extended layer the key is sent before focus is
				// taken.
				case IMEActionType.UpChoices:
					if (charsCurrent != 0)
					{
						simulateKeyPress(VK_UP);
						SetControlFocusNoSelect();
					}
					else simulateKeyPress(VK_UP);
					break;

				case IMEActionType.MoreChoices:
					SetControlFocusNoSelect();
					break;
				// Switches to standard input without touching _imeActive or charsCurrent, so the
				// IME buttons stay visible.
				case IMEActionType.IMEOff:
					SetToStandardInput(Handle);

					break;
				default:
					break;
			}

		}

		/// <summary>
		/// All six IME buttons appear or hide together, following the active layer.
		/// </summary>
		public override bool IMEAcceptVisible { get { return _imeActive; } }
		public override bool IMEMoreChoicesVisible { get { return _imeActive; } }
		public override bool IMELeftVisible { get { return _imeActive; } }
		public override bool IMERightVisible { get { return _imeActive; } }
		public override bool IMEUpVisible { get { return _imeActive; } }
		public override bool IMEDownVisible { get { return _imeActive; } }


		/// <summary>
		/// Flips between layers: from the standard layer (0) it asks for the extended one, and from
		/// any other value it asks for the standard one.
		/// </summary>
		protected override void keyExtToggle_click(object sender, EventArgs e)
		{
			if (charsCurrent == 0)
			{
				setExtToggleToStd(false);
			}
			else
			{
				setExtToggleToStd(true);
			}
		}

		protected override void keyCapsLock_click(object sender, EventArgs e)
		{
			base.keyCapsLock_click(sender, e);
		}

		/// <summary>
		/// Unlike IMEActionType.Accept, this sends Enter without raising an Append keystroke.
		/// </summary>
		protected override void keyReturn_click(object sender, System.EventArgs e)
		{
			SetControlFocusNoSelect();
			simulateKeyPress(13); //VK_RETURN		


		}

		#region Keyboard Designer
		/// <summary>
		/// Returns early when the requested layer is already active (0 for std, 2 for extended).
		/// Otherwise it sets charsCurrent and the toggle caption, stores std in _imeActive, and
		/// switches the input mode to match. For example, from charsCurrent 0 with std false, it
		/// sets charsCurrent to 2 and _imeActive to false, then calls SetToStandardInput.
		/// </summary>
		private void setExtToggleToStd(bool std)  // save some cycles...
		{
			if (std && charsCurrent == 0)
			{
				return; // nothing to do
			}
			if (!std && charsCurrent == 2) // 2 is Extended modifier key row. Used to modify current state.
			{
				return; // no change...
			}
			if (std && charsCurrent == 2)
			{
				charsCurrent = 0;
				keyExtToggle.TextDatabaseKey = mediaExtToggleButtonName; //"Ext..."
			}
			else
			{
				charsCurrent = 2;
				keyExtToggle.TextDatabaseKey = mediaStdToggleButtonName;
			}
			_imeActive = std;
			if (_imeActive)
			{
				SetToTraditionalChineseInput(Handle);
			}
			else
			{
				SetToStandardInput(Handle);
			}

			// update the layout graphics
			keyExtToggle.Update();
			keyExtToggle.Invalidate();
			// Rebuilds every caption and key code from the new charsCurrent, because
			// setAlphaKeysText is the only place keys read their layers.
			setAlphaKeysText();
		}
		#endregion

		#endregion // methods
	}
}
