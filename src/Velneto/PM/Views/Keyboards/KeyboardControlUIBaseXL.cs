using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The screen part of the XL keyboard controls that the text screens host under their text field: 58 key
	/// places in four rows (keys[i] shows character i of the current set; places 0, 13 and 52-55 are the
	/// back space and the bottom keys), tab, return, both shifts, caps lock, ext/std and alt toggles and the
	/// space bar. It keeps the character sets: charsets[charsCurrent + caseCurrent] for the glyph of each key,
	/// charsets[charsCurrent + 6/7] for its shifted glyphs; the keyboards derived from it give the sets and say
	/// what each key does. Keys go to the screen through Keystroke and KeyboardKeyPress; the field the
	/// keyboard types into (FocusControl) keeps the focus.
	/// </summary>
	public class KeyboardControlUIBaseXL : UserControl, IKeyboardControl
	{
		protected const int basicLowerCase = 0;
		protected const int shiftedUpperCase = 1;
		protected const int LOWER = basicLowerCase;
		protected const int UPPER = shiftedUpperCase;
		protected const int KEY_COUNT = 58;

		/// <summary>The case of the keys, as the keyboards compare caseCurrent with it.</summary>
		protected static class CaseToggleType
		{
			public const int eLower = basicLowerCase;
			public const int eUpper = shiftedUpperCase;
		}

		public event KeyboardControlEvent Keystroke;
		public event KeyboardKeyPressHandler KeyboardKeyPress;

		protected IContainer components = null;
		protected string[] charsets = new string[12];
		protected int charsCurrent = 0;
		protected int charsDefault = 0;
		protected int caseCurrent = basicLowerCase;
		protected string strExtUpper = "";
		protected Control _focusControl;
		protected RightToLeft _isRightToLeft = RightToLeft.No;

		protected string mediaExtToggleButtonName = "Keyboard.Ext";
		protected string mediaStdToggleButtonName = "Keyboard.Std";
		protected string mediaCapsLockButtonName = "Keyboard.CapsLock";
		protected string mediaCapsUnLockButtonName = "Keyboard.CapsUnLock";

		protected ArrayList keys = new ArrayList();
		protected TextPictureBox backgroundPanel;
		protected KeyButton keyButton1, keyButton2, keyButton3, keyButton4, keyButton5, keyButton6, keyButton7,
			keyButton8, keyButton9, keyButton10, keyButton11, keyButton12, keyButton14, keyButton15, keyButton16,
			keyButton17, keyButton18, keyButton19, keyButton20, keyButton21, keyButton22, keyButton23, keyButton24,
			keyButton25, keyButton26, keyButton27, keyButton28, keyButton29, keyButton30, keyButton31, keyButton32,
			keyButton33, keyButton34, keyButton35, keyButton36, keyButton37, keyButton38, keyButton39, keyButton40,
			keyButton41, keyButton42, keyButton43, keyButton44, keyButton45, keyButton46, keyButton47, keyButton48,
			keyButton49, keyButton50, keyButton51, keyButton56, keyButton57;
		protected KeyButton keyBackSpace, keyTab, keyReturn, keyCapsLock, keyLeftShift, keyRightShift,
			keyExtToggle, keyAltToggle, keySpaceBar;

		private bool _onlyNumbersEnabled;
		private const int KeySize = 100;
		private const int KeyStep = 110;

		public KeyboardControlUIBaseXL()
		{
			InitializeKeys();
		}

		private void InitializeKeys()
		{
			SuspendLayout();
			Size = new Size(1900, 560);
			backgroundPanel = new TextPictureBox();
			backgroundPanel.Name = "backgroundPanel";
			backgroundPanel.Bounds = new Rectangle(0, 0, 1900, 560);

			KeyButton[] place = new KeyButton[KEY_COUNT];
			for (int i = 0; i < KEY_COUNT; i++)
			{
				if (i == 0 || i == 13 || (i >= 52 && i <= 55))
				{
					keys.Add(null);
					continue;
				}
				int row = i < 14 ? 0 : i < 28 ? 1 : i < 42 ? 2 : 3;
				int column = i < 14 ? i - 1 : i < 28 ? i - 14 : i < 42 ? i - 28 : (i < 52 ? i - 42 : i - 46);
				int left = row == 0 ? 20 : row == 1 ? 130 : row == 2 ? 180 : 240;
				place[i] = NewKey("keyButton" + i, "Keyboard.Key", new Rectangle(left + column * KeyStep, 20 + row * KeyStep, KeySize, KeySize),
					new EventHandler(keyButton_click));
				keys.Add(place[i]);
			}
			keyButton1 = place[1]; keyButton2 = place[2]; keyButton3 = place[3]; keyButton4 = place[4]; keyButton5 = place[5];
			keyButton6 = place[6]; keyButton7 = place[7]; keyButton8 = place[8]; keyButton9 = place[9]; keyButton10 = place[10];
			keyButton11 = place[11]; keyButton12 = place[12]; keyButton14 = place[14]; keyButton15 = place[15];
			keyButton16 = place[16]; keyButton17 = place[17]; keyButton18 = place[18]; keyButton19 = place[19];
			keyButton20 = place[20]; keyButton21 = place[21]; keyButton22 = place[22]; keyButton23 = place[23];
			keyButton24 = place[24]; keyButton25 = place[25]; keyButton26 = place[26]; keyButton27 = place[27];
			keyButton28 = place[28]; keyButton29 = place[29]; keyButton30 = place[30]; keyButton31 = place[31];
			keyButton32 = place[32]; keyButton33 = place[33]; keyButton34 = place[34]; keyButton35 = place[35];
			keyButton36 = place[36]; keyButton37 = place[37]; keyButton38 = place[38]; keyButton39 = place[39];
			keyButton40 = place[40]; keyButton41 = place[41]; keyButton42 = place[42]; keyButton43 = place[43];
			keyButton44 = place[44]; keyButton45 = place[45]; keyButton46 = place[46]; keyButton47 = place[47];
			keyButton48 = place[48]; keyButton49 = place[49]; keyButton50 = place[50]; keyButton51 = place[51];
			keyButton56 = place[56]; keyButton57 = place[57];
			keyButton56.Visible = false;
			keyButton57.Visible = false;

			keyBackSpace = NewKey("keyBackSpace", "Keyboard.Back", new Rectangle(20 + 12 * KeyStep, 20, 2 * KeySize, KeySize), new EventHandler(keyBackSpace_click));
			keyTab = NewKey("keyTab", "Keyboard.Tab", new Rectangle(20, 20 + KeyStep, KeySize, KeySize), new EventHandler(keyTab_click));
			keyCapsLock = NewKey("keyCapsLock", mediaCapsLockButtonName, new Rectangle(20, 20 + 2 * KeyStep, 150, KeySize), new EventHandler(keyCapsLock_click));
			keyReturn = NewKey("keyReturn", "Keyboard.Return", new Rectangle(180 + 14 * KeyStep, 20 + 2 * KeyStep, 2 * KeySize, KeySize), new EventHandler(keyReturn_click));
			keyLeftShift = NewKey("keyLeftShift", "Keyboard.Shift", new Rectangle(20, 20 + 3 * KeyStep, 210, KeySize), new EventHandler(keyLeftShift_click));
			keyRightShift = NewKey("keyRightShift", "Keyboard.Shift", new Rectangle(240 + 12 * KeyStep, 20 + 3 * KeyStep, 210, KeySize), new EventHandler(keyRightShift_click));
			keyExtToggle = NewKey("keyExtToggle", mediaExtToggleButtonName, new Rectangle(20, 20 + 4 * KeyStep, 210, KeySize), new EventHandler(keyExtToggle_click));
			keyAltToggle = NewKey("keyAltToggle", "Keyboard.Alt", new Rectangle(240, 20 + 4 * KeyStep, 210, KeySize), new EventHandler(keyAltToggle_click));
			keySpaceBar = NewKey("keySpaceBar", "Keyboard.Space", new Rectangle(460, 20 + 4 * KeyStep, 8 * KeyStep, KeySize), new EventHandler(keySpaceBar_click));
			keyAltToggle.Visible = false;

			Controls.Add(backgroundPanel);
			ResumeLayout(false);
		}

		private KeyButton NewKey(string name, string databaseKey, Rectangle bounds, EventHandler click)
		{
			KeyButton key = new KeyButton();
			key.Name = name;
			key.DatabaseKey = databaseKey;
			key.Bounds = bounds;
			key.Click += click;
			Controls.Add(key);
			return key;
		}

		#region The character sets and the keys shown

		public void setStdLower(string chars) { charsets[0] = chars; }
		public void setStdUpper(string chars) { charsets[1] = chars; }
		public void setExtLower(string chars) { charsets[2] = chars; }
		public void setExtUpper(string chars) { charsets[3] = chars; strExtUpper = chars; }
		public void setAltLower(string chars) { charsets[4] = chars; }
		public void setAltUpper(string chars) { charsets[5] = chars; }
		public void setShiftLower(string chars) { charsets[6] = chars; }
		public void setShiftUpper(string chars) { charsets[7] = chars; }
		public void setShiftExtLower(string chars) { charsets[8] = chars; }
		public void setShiftExtUpper(string chars) { charsets[9] = chars; }
		public void setShiftAltLower(string chars) { charsets[10] = chars; }
		public void setShiftAltUpper(string chars) { charsets[11] = chars; }

		/// <summary>Whether the alt (AltGr) character set key is shown.</summary>
		public bool AltGrVisible
		{
			get { return keyAltToggle.Visible; }
			set { keyAltToggle.Visible = value; }
		}

		/// <summary>The extra key of the keyboards with 57 character keys (e.g. &lt; on European keyboards).</summary>
		public bool ExtraButtonVisible
		{
			get { return keyButton56.Visible; }
			set { keyButton56.Visible = value; }
		}

		public bool ExtraSecondButtonVisible
		{
			get { return keyButton57.Visible; }
			set { keyButton57.Visible = value; }
		}

		/// <summary>Whether only the digit keys may be typed (a numeric field).</summary>
		public bool OnlyNumbersEnabled
		{
			get { return _onlyNumbersEnabled; }
			set
			{
				_onlyNumbersEnabled = value;
				for (int i = 0; i < KEY_COUNT; i++)
				{
					KeyButton key = (KeyButton)keys[i];
					if (key != null)
						key.Enabled = !value || (i >= 1 && i <= 10);
				}
			}
		}

		public virtual string CapslockUpperButtonKey
		{
			get { return mediaCapsUnLockButtonName; }
		}

		public virtual string CapslockLowerButtonKey
		{
			get { return mediaCapsLockButtonName; }
		}

		#endregion

		#region The field typed into

		public virtual Control FocusControl
		{
			get { return _focusControl; }
			set { _focusControl = value; }
		}

		/// <summary>Gives the focus back to the field typed into (its text selected).</summary>
		protected void SetControlFocus()
		{
			if (_focusControl != null && _focusControl.CanFocus)
				_focusControl.Focus();
		}

		/// <summary>Gives the focus back to the field typed into, the caret at the end of its text.</summary>
		protected void SetControlFocusNoSelect()
		{
			SetControlFocus();
			TextBoxBase box = _focusControl as TextBoxBase;
			if (box != null)
				box.Select(box.TextLength, 0);
		}

		/// <summary>Gives the focus back to the field typed into and answers the length of its text.</summary>
		protected int SetControlGetLength()
		{
			SetControlFocusNoSelect();
			return _focusControl == null || _focusControl.Text == null ? 0 : _focusControl.Text.Length;
		}

		protected void RaiseKeystroke(object sender, KeyboardControlEventType eventType, string data)
		{
			if (Keystroke != null)
				Keystroke(sender, eventType, data);
		}

		protected void RaiseKeyboardKeyPress(object sender, Keys key, string keyData)
		{
			if (KeyboardKeyPress != null)
				KeyboardKeyPress(sender, key, keyData);
		}

		#endregion

		#region The IME of the Asian keyboards (none here)

		public virtual bool IMEAcceptVisible { get { return false; } }
		public virtual bool IMEMoreChoicesVisible { get { return false; } }
		public virtual bool IMEUpVisible { get { return false; } }
		public virtual bool IMEDownVisible { get { return false; } }
		public virtual bool IMELeftVisible { get { return false; } }
		public virtual bool IMERightVisible { get { return false; } }

		public virtual void DoIMEAction(IMEActionType imeAction)
		{
		}

		/// <summary>Ends the text being composed (the IME keyboards hand it to the field).</summary>
		public virtual void CompleteTextProcessing()
		{
		}

		/// <summary>Moves the keys to the left for the screens that show the keyboard beside a preview.</summary>
		public virtual void ShiftKeysLeft()
		{
			foreach (Control control in Controls)
			{
				if (control is KeyButton)
					control.Left -= 20;
			}
		}

		public virtual void setCapslockToUpper(bool upper)
		{
			caseCurrent = upper ? shiftedUpperCase : basicLowerCase;
		}

		#endregion

		#region What the keys do (the keyboards say)

		protected virtual void keyButton_click(object sender, EventArgs e) { }
		protected virtual void keyButtonShift_click(object sender, EventArgs e) { keyButton_click(sender, e); }
		protected virtual void keySpaceBar_click(object sender, EventArgs e) { }
		protected virtual void keyTab_click(object sender, EventArgs e) { }
		protected virtual void keyReturn_click(object sender, EventArgs e) { }
		protected virtual void keyBackSpace_click(object sender, EventArgs e) { }
		protected virtual void keyCapsLock_click(object sender, EventArgs e) { }
		protected virtual void keyLeftShift_click(object sender, EventArgs e) { }
		protected virtual void keyRightShift_click(object sender, EventArgs e) { }
		protected virtual void keyExtToggle_click(object sender, EventArgs e) { }
		protected virtual void keyAltToggle_click(object sender, EventArgs e) { }

		#endregion
	}
}
