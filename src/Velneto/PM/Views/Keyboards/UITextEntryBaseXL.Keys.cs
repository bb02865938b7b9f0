/*
 * Builds the fixed 1920×630 layout of the XL text entry dialogs in the constructor and routes
 * every button click and IME text change to an empty or minimal virtual handler, so a derived
 * dialog decides what each key does by overriding that handler. The set* methods only store what a
 * dialog configures: the six character strings in charsets, indexed by character set plus case,
 * and the flags and limits. The derived dialogs read those values when they draw key labels or
 * accept text. doTheDialog plays the optional opening sound and then shows the form modally. The
 * default OK and Cancel handlers set DialogResult, which ends that modal loop.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The screen part of the XL text entry dialogs: three text lines (labels, and IME text boxes for the
	/// IME dialogs) with their backgrounds, line up/down keys, the 51 character keys (keys[i] shows character i
	/// of the current character set; 0, 13 and 39 are the places of the space, backspace and enter keys), caps
	/// lock, ext/std and alt toggles, the IME choice keys, OK and Cancel. It keeps the character sets
	/// (charsets[charsCurrent + caseCurrent]), the lines' limits and the text-required flag, and shows the
	/// dialog; the dialogs derived from it say what each key does.
	/// </summary>
	public partial class UITextEntryBaseXL : WindowsFormView, IKeyboard
	{
		/// <summary>
		/// The set values step by two so that adding a CASE value (0 or 1) gives a distinct
		/// charsets slot. For example, EXTENDED + UPPER = 2 + 1 = 3 and ALT + LOWER = 4.
		/// </summary>
		public enum CHARS { STANDARD = 0, EXTENDED = 2, ALT = 4 }
		public enum CASE { LOWER = 0, UPPER = 1 }

		protected const int CHARSET_STD = (int)CHARS.STANDARD;
		protected const int CHARSET_EXT = (int)CHARS.EXTENDED;
		protected const int CHARSET_ALT = (int)CHARS.ALT;
		protected const int CASE_LOWER = (int)CASE.LOWER;
		protected const int CASE_UPPER = (int)CASE.UPPER;
		protected const int FIRST_LINE = 1;
		protected const int TEXT_LINE = 2;
		protected const int LAST_LINE = 3;
		/// <summary>
		/// The number of key places, 0 to 50; the places 0, 13 and 39 get no character button.
		/// </summary>
		protected const int KEY_COUNT = 51;

		protected IContainer components = null;
		protected IMediaSupport media = MediaSupport.Instance;

		/// <summary>
		/// Six slots: 0/1 standard lower/upper, 2/3 extended lower/upper, 4/5 alt lower/upper. A
		/// slot stays null until its set* method is called.
		/// </summary>
		protected string[] charsets = new string[6];
		protected int charsCurrent = CHARSET_STD;
		protected int charsDefault = CHARSET_STD;
		protected int caseCurrent = CASE_LOWER;
		protected int currentLine = FIRST_LINE;
		/// <summary>
		/// The ceiling that setMaxLineLength clamps the per-line limit to.
		/// </summary>
		protected int maxLengthUpper = 60;
		protected int maxLengthDefault = 60;
		/// <summary>
		/// Null means the typed text is shown as it is.
		/// </summary>
		protected string cryptText = null;
		protected bool textRequired = true;
		protected bool showAltGr = false;
		protected string _infoText = null;
		protected string audioTag = null;
		/// <summary>
		/// A second copy of the extended upper string, written only by setExtUpper.
		/// </summary>
		protected string strExtUpper = "";

		protected string mediaExtToggleButtonName = "Keyboard.Ext";
		protected string mediaStdToggleButtonName = "Keyboard.Std";
		protected string mediaCapsLockButtonName = "Keyboard.CapsLock";
		protected string mediaCapsUnLockButtonName = "Keyboard.CapsUnLock";
		protected string mediaCharDisplay = "Keyboard.Line";
		protected string mediaCharDisplayAlt = "Keyboard.LineActive";

		/// <summary>
		/// Holds one entry per place, with null at places 0, 13 and 39, so keys[i] lines up with
		/// character i of a charset string.
		/// </summary>
		protected ArrayList keys = new ArrayList();
		protected System.Collections.Generic.List<ImageBox> lineBgs = new System.Collections.Generic.List<ImageBox>();

		protected TextPictureBox backgroundPanel;
		protected KeyboardEntryLabelXL textLine1, textLine2, textLine3;
		protected CompositionAwareTextBox IMEtextLine1, IMEtextLine2, IMEtextLine3;
		protected TransparentLabel labelInfo;
		protected KeyButton keyButton1, keyButton2, keyButton3, keyButton4, keyButton5, keyButton6, keyButton7,
			keyButton8, keyButton9, keyButton10, keyButton11, keyButton12, keyButton14, keyButton15, keyButton16,
			keyButton17, keyButton18, keyButton19, keyButton20, keyButton21, keyButton22, keyButton23, keyButton24,
			keyButton25, keyButton26, keyButton27, keyButton28, keyButton29, keyButton30, keyButton31, keyButton32,
			keyButton33, keyButton34, keyButton35, keyButton36, keyButton37, keyButton38, keyButton40, keyButton41,
			keyButton42, keyButton43, keyButton44, keyButton45, keyButton46, keyButton47, keyButton48, keyButton49,
			keyButton50;
		protected KeyButton keyBackSpace, keyCapsLock, keyExtToggle, keyAltToggle, keySpaceBar, keyUpButton,
			keyDownButton, keyEnterButton, keyCancelButton;
		protected KeyButton keyMoreChoices, keyUpChoices, keyDownChoices, keyNextChoices, keyPrevChoices, keyEnterAccept;

		private const int KeySize = 100;
		private const int KeyStep = 110;
		private const int KeysLeft = 240;
		private const int KeysTop = 200;

		public UITextEntryBaseXL()
		{
			InitializeKeys();
		}

		private void InitializeKeys()
		{
			SuspendLayout();
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new Size(1920, 630);
			BackColor = Color.Black;

			backgroundPanel = new TextPictureBox();
			backgroundPanel.Name = "backgroundPanel";
			backgroundPanel.Bounds = new Rectangle(0, 0, 1920, 630);

			lineBgs.Add(null);
			for (int line = FIRST_LINE; line <= LAST_LINE; line++)
			{
				// The lines sit 60 px apart (tops 10, 70, 130). The background, the label and the
				// IME box of a line share the same rectangle.
				Rectangle bounds = new Rectangle(KeysLeft, 10 + (line - 1) * 60, 1400, 54);
				ImageBox bg = new ImageBox();
				bg.Name = "lineBg" + line;
				bg.DatabaseKey = mediaCharDisplay;
				bg.Bounds = bounds;
				lineBgs.Add(bg);

				KeyboardEntryLabelXL label = new KeyboardEntryLabelXL();
				label.Name = "textLine" + line;
				label.Bounds = bounds;
				label.FontCategory = TextCategory.FONTCAT_MESSAGE_LARGE;

				CompositionAwareTextBox box = new CompositionAwareTextBox();
				box.Name = "IMEtextLine" + line;
				box.Bounds = bounds;
				box.Visible = false;

				// WinForms stacks the earlier added controls on top, so the IME box lies over the
				// label, and the label lies over its background.
				Controls.Add(box);
				Controls.Add(label);
				Controls.Add(bg);
				if (line == 1) { textLine1 = label; IMEtextLine1 = box; }
				else if (line == 2) { textLine2 = label; IMEtextLine2 = box; }
				else { textLine3 = label; IMEtextLine3 = box; }
			}
			// Each IME box reports its text changes to a virtual handler that the IME dialogs
			// override.
			IMEtextLine1.TextChanged += new EventHandler(IMEtextLine1_TextChanged);
			IMEtextLine2.TextChanged += new EventHandler(IMEtextLine2_TextChanged);
			IMEtextLine3.TextChanged += new EventHandler(IMEtextLine3_TextChanged);

			labelInfo = new TransparentLabel();
			labelInfo.Name = "labelInfo";
			// The info label starts hidden and with zero height; a dialog must size and show it.
			labelInfo.Bounds = new Rectangle(KeysLeft, 186 - 10, 1400, 0);
			labelInfo.Visible = false;
			Controls.Add(labelInfo);

			keyUpButton = NewKey("keyUpButton", "Keyboard.Up", new Rectangle(40, 10, 160, 80), keyUpButton_click);
			keyDownButton = NewKey("keyDownButton", "Keyboard.Down", new Rectangle(40, 100, 160, 80), keyDownButton_click);

			// the character keys: four rows of 13, 13, 13 and 12 places
			KeyButton[] row = new KeyButton[KEY_COUNT];
			for (int i = 0; i < KEY_COUNT; i++)
			{
				// Adding null keeps the list index equal to the place number for the places that
				// have no character key.
				if (i == 0 || i == 13 || i == 39)
				{
					keys.Add(null);
					continue;
				}
				// Places 0–12 form row 0, 13–26 row 1, 27–39 row 2 and 40–50 row 3. The column is
				// the offset from the row's first character place. For example, i = 27 gives row
				// 2, column 0.
				int rowIndex = i < 13 ? 0 : i < 27 ? 1 : i < 40 ? 2 : 3;
				int column = rowIndex == 0 ? i - 1 : rowIndex == 1 ? i - 14 : rowIndex == 2 ? i - 27 : i - 40;
				// Each row moves 40 px right and 110 px down. For example, i = 1 lands at (240,
				// 200), i = 14 at (280, 310) and i = 50 (row 3, column 10) at (1460, 530).
				Rectangle bounds = new Rectangle(KeysLeft + rowIndex * 40 + column * KeyStep, KeysTop + rowIndex * KeyStep,
					KeySize, KeySize);
				row[i] = NewKey("keyButton" + i, "Keyboard.Key", bounds, keyButton_click);
				keys.Add(row[i]);
			}
			// Copies the buttons into the named fields that derived dialogs use, such as
			// keyButton50, which UITextEntryBase rewires.
			keyButton1 = row[1]; keyButton2 = row[2]; keyButton3 = row[3]; keyButton4 = row[4]; keyButton5 = row[5];
			keyButton6 = row[6]; keyButton7 = row[7]; keyButton8 = row[8]; keyButton9 = row[9]; keyButton10 = row[10];
			keyButton11 = row[11]; keyButton12 = row[12]; keyButton14 = row[14]; keyButton15 = row[15];
			keyButton16 = row[16]; keyButton17 = row[17]; keyButton18 = row[18]; keyButton19 = row[19];
			keyButton20 = row[20]; keyButton21 = row[21]; keyButton22 = row[22]; keyButton23 = row[23];
			keyButton24 = row[24]; keyButton25 = row[25]; keyButton26 = row[26]; keyButton27 = row[27];
			keyButton28 = row[28]; keyButton29 = row[29]; keyButton30 = row[30]; keyButton31 = row[31];
			keyButton32 = row[32]; keyButton33 = row[33]; keyButton34 = row[34]; keyButton35 = row[35];
			keyButton36 = row[36]; keyButton37 = row[37]; keyButton38 = row[38]; keyButton40 = row[40];
			keyButton41 = row[41]; keyButton42 = row[42]; keyButton43 = row[43]; keyButton44 = row[44];
			keyButton45 = row[45]; keyButton46 = row[46]; keyButton47 = row[47]; keyButton48 = row[48];
			keyButton49 = row[49]; keyButton50 = row[50];

			// right is 240 + 12 × 110 = 1560, the x position where the backspace key starts, to
			// the right of row 0's last key.
			int right = KeysLeft + 12 * KeyStep;
			keyBackSpace = NewKey("keyBackSpace", "Keyboard.Back", new Rectangle(right, KeysTop, 2 * KeySize, KeySize), keyBackSpace_click);
			keyEnterButton = NewKey("keyEnterButton", "Keyboard.OK", new Rectangle(right + 80, KeysTop + 2 * KeyStep, 2 * KeySize, KeySize), keyEnterButton_click);
			keyCapsLock = NewKey("keyCapsLock", mediaCapsLockButtonName, new Rectangle(40, KeysTop + 2 * KeyStep, 2 * KeySize, KeySize), keyCapsLock_click);
			keyExtToggle = NewKey("keyExtToggle", mediaExtToggleButtonName, new Rectangle(40, KeysTop + 3 * KeyStep, 2 * KeySize, KeySize), keyExtToggle_click);
			keyAltToggle = NewKey("keyAltToggle", "Keyboard.Alt", new Rectangle(40, KeysTop + KeyStep, 2 * KeySize, KeySize), keyAltToggle_click);
			keySpaceBar = NewKey("keySpaceBar", "Keyboard.Space", new Rectangle(KeysLeft + 3 * KeyStep, KeysTop + 4 * KeyStep - 10, 6 * KeyStep, 80), keySpaceBar_click);
			keyCancelButton = NewKey("keyCancelButton", "Keyboard.Cancel", new Rectangle(right + 80, KeysTop + 3 * KeyStep, 2 * KeySize, KeySize), keyCancelButton_click);
			// The field initializer has already run, so the alt key starts hidden. Only a later
			// setShowAltGr(true) shows it.
			keyAltToggle.Visible = showAltGr;
			keyBackSpace.TextDatabaseKey = "Keyboard.Back";   // their graphics name no key here
			keyEnterButton.TextDatabaseKey = "Common.OK";
			keyCancelButton.TextDatabaseKey = "Common.Cancel";

			// the IME candidate keys, shown by the IME dialogs
			keyMoreChoices = NewKey("keyMoreChoices", "Keyboard.MoreChoices", new Rectangle(1660, 10, 120, 54), keyMoreChoices_click);
			keyUpChoices = NewKey("keyUpChoices", "Keyboard.Up", new Rectangle(1790, 10, 120, 54), keyUpChoices_click);
			keyDownChoices = NewKey("keyDownChoices", "Keyboard.Down", new Rectangle(1790, 70, 120, 54), keyDownChoices_click);
			keyPrevChoices = NewKey("keyPrevChoices", "Keyboard.Previous", new Rectangle(1660, 70, 120, 54), keyPrevChoices_click);
			keyNextChoices = NewKey("keyNextChoices", "Keyboard.Next", new Rectangle(1660, 130, 120, 54), keyNextChoices_click);
			keyEnterAccept = NewKey("keyEnterAccept", "Keyboard.Accept", new Rectangle(1790, 130, 120, 54), keyEnterAccept_click);
			// The IME candidate keys start hidden.
			foreach (KeyButton key in new KeyButton[] { keyMoreChoices, keyUpChoices, keyDownChoices, keyPrevChoices, keyNextChoices, keyEnterAccept })
				key.Visible = false;

			// The background is added last, so it lies beneath every other control.
			Controls.Add(backgroundPanel);
			ResumeLayout(false);
		}

		/// <summary>
		/// Every key, including the candidate keys, is built here. Its click goes to the handler
		/// passed in.
		/// </summary>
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

		#region The character sets and settings the dialogs give

		/// <summary>
		/// Each setter fills one charsets slot. The display does not change here.
		/// </summary>
		public void setStdLower(string chars) { charsets[CHARSET_STD + CASE_LOWER] = chars; }
		public void setStdUpper(string chars) { charsets[CHARSET_STD + CASE_UPPER] = chars; }
		public void setExtLower(string chars) { charsets[CHARSET_EXT + CASE_LOWER] = chars; }
		/// <summary>
		/// Also keeps the string in strExtUpper.
		/// </summary>
		public void setExtUpper(string chars) { charsets[CHARSET_EXT + CASE_UPPER] = chars; strExtUpper = chars; }
		public void setAltLower(string chars) { charsets[CHARSET_ALT + CASE_LOWER] = chars; }
		public void setAltUpper(string chars) { charsets[CHARSET_ALT + CASE_UPPER] = chars; }

		/// <summary>Whether the alt (AltGr) character set key is shown.</summary>
		public void setShowAltGr(bool show)
		{
			showAltGr = show;
			// Works at any time after construction, because InitializeKeys has already created
			// keyAltToggle.
			keyAltToggle.Visible = show;
		}

		/// <summary>Each typed character is shown as this string (a password); null shows the text.</summary>
		public void setCryptString(string crypt)
		{
			cryptText = crypt;
		}

		public void setTextRequired(bool required)
		{
			textRequired = required;
		}

		/// <summary>The sound played when the dialog opens.</summary>
		public void setAudioTag(string tag)
		{
			audioTag = tag;
		}

		public virtual void setInfoText(string infoText)
		{
			_infoText = infoText;
		}

		public virtual void setMaxLineLength(int max)
		{
			// Clamps the limit to the range 1..maxLengthUpper. For example, 80 gives 60, 0 gives 1
			// and 25 stays 25.
			maxLengthDefault = Math.Max(1, Math.Min(max, maxLengthUpper));
		}

		/// <summary>
		/// Does nothing here; derived dialogs that manage several lines override it.
		/// </summary>
		public virtual void setNumberOfLines(int numLines)
		{
		}

		/// <summary>
		/// Ignored at this level; a derived dialog must override it to store the text.
		/// </summary>
		public virtual void setLineText(int line, string text)
		{
		}

		/// <summary>
		/// Gives "" for every line unless a derived dialog overrides it.
		/// </summary>
		public virtual string getLineText(int line)
		{
			return "";
		}

		public virtual void setCapslockToUpper(bool upper)
		{
			// Changes only the stored case. Any relabelling of the keys must be done by a derived
			// dialog.
			caseCurrent = upper ? CASE_UPPER : CASE_LOWER;
		}

		/// <summary>
		/// Shows the dialog (after its opening sound) and answers how it was closed: OK, Cancel or Abort.
		/// </summary>
		public DialogResult doTheDialog(IWin32Window owner)
		{
			// The sound is skipped when there is no tag, or when the media lookup gives no file
			// for it. The dialog is shown either way.
			if (!string.IsNullOrEmpty(audioTag))
			{
				string sound = media.GetMultiMedia(audioTag);
				if (!string.IsNullOrEmpty(sound))
					media.PlayAudio(sound, false);
			}
			// Blocks until the form closes, then returns whatever DialogResult the key handlers
			// set.
			return owner == null ? ShowDialog() : ShowDialog(owner);
		}

		/// <summary>
		/// Tells the customer that text is needed: OK goes back to typing, Cancel leaves the dialog
		/// (Abort when the message timed out).
		/// </summary>
		protected DialogResult PlsEnterTextDialog()
		{
			// The using block disposes the message box once its pressed button has been read.
			using (KioskMessageBoxXL box = new KioskMessageBoxXL())
			{
				box.MessageDatabaseKey = "Keyboard.PleaseEnterText";
				box.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.Cancel";
				box.LabelDatabaseKeys = "Common.OK,Common.Cancel";
				box.BackgroundDatabaseKey = "Dialog.Background.Alert";
				box.ShowDialog(this);
				// Button 0 maps to OK, button 1 to Cancel, and any other value to Abort.
				switch (box.ButtonPressed)
				{
					case 0: return DialogResult.OK;
					case 1: return DialogResult.Cancel;
					default: return DialogResult.Abort;
				}
			}
		}

		#endregion

		#region What the keys do (the dialogs say)

		/// <summary>
		/// These handlers do nothing until a derived dialog overrides them. The same character
		/// handler serves every key from keyButton1 to keyButton50.
		/// </summary>
		protected virtual void keyButton_click(object sender, EventArgs e) { }
		protected virtual void keySpaceBar_click(object sender, EventArgs e) { }
		protected virtual void keyBackSpace_click(object sender, EventArgs e) { }
		protected virtual void keyCapsLock_click(object sender, EventArgs e) { }
		protected virtual void keyExtToggle_click(object sender, EventArgs e) { }
		protected virtual void keyAltToggle_click(object sender, EventArgs e) { }
		protected virtual void keyUpButton_click(object sender, EventArgs e) { }
		protected virtual void keyDownButton_click(object sender, EventArgs e) { }
		/// <summary>
		/// Setting DialogResult on a modal form closes it. An override that does not set it leaves
		/// the dialog open, for example while required text is missing.
		/// </summary>
		protected virtual void keyEnterButton_click(object sender, EventArgs e) { DialogResult = DialogResult.OK; }
		/// <summary>
		/// Cancel closes the modal form the same way, with DialogResult.Cancel.
		/// </summary>
		protected virtual void keyCancelButton_click(object sender, EventArgs e) { DialogResult = DialogResult.Cancel; }
		protected virtual void keyMoreChoices_click(object sender, EventArgs e) { }
		protected virtual void keyUpChoices_click(object sender, EventArgs e) { }
		protected virtual void keyDownChoices_click(object sender, EventArgs e) { }
		protected virtual void keyNextChoices_click(object sender, EventArgs e) { }
		protected virtual void keyPrevChoices_click(object sender, EventArgs e) { }
		protected virtual void keyEnterAccept_click(object sender, EventArgs e) { }
		protected virtual void IMEtextLine1_TextChanged(object sender, EventArgs e) { }
		protected virtual void IMEtextLine2_TextChanged(object sender, EventArgs e) { }
		protected virtual void IMEtextLine3_TextChanged(object sender, EventArgs e) { }

		#endregion
	}
}
