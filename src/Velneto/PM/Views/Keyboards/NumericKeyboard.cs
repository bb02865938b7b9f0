using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// A touch number pad dialog: a title (TitleDatabaseKey, else InitTitle's key, or TitleText), the number
	/// entered so far (starting from InitText; shown as '*' in password mode), keys 0-9 and Back that change it
	/// through ChangeText (at most MaxDigits digits), and OK / Cancel. OK closes with DialogResult.OK when
	/// FinalValidate accepts the text; GetPlainText gives the text entered. As a view whose controller is an
	/// IController it is a password pad: OK asks the controller whether the password is right (the controller
	/// goes on if so; the pad clears if not) and Cancel tells the controller.
	/// </summary>
	public class NumericKeyboard : DialogBaseForm, IKioskInitializeView
	{
		/// <summary>
		/// The controller of a password pad view.
		/// </summary>
		public interface IController
		{
			bool IsPasswordCorrect(string entered);
			void Cancel();
			ViewChange ShouldShowView();
		}

		public enum KEY_ID
		{
			KEY_0, KEY_1, KEY_2, KEY_3, KEY_4, KEY_5, KEY_6, KEY_7, KEY_8, KEY_9, KEY_BACK,
			// the names some keyboards give the Back key
			BACK = KEY_BACK, BACKSPACE = KEY_BACK, KEYID_BACK = KEY_BACK, KEY_BACKSPACE = KEY_BACK, BackspaceKey = KEY_BACK,
			// the names some keyboards give the digit keys
			N0 = KEY_0, N1 = KEY_1, N2 = KEY_2, N3 = KEY_3, N4 = KEY_4, N5 = KEY_5, N6 = KEY_6, N7 = KEY_7, N8 = KEY_8, N9 = KEY_9,
			Zero = KEY_0, One = KEY_1, Two = KEY_2, Three = KEY_3, Four = KEY_4, Five = KEY_5, Six = KEY_6, Seven = KEY_7,
			Eight = KEY_8, Nine = KEY_9,
			// keys of the XL keyboards that a keyboard handles in its ChangeText / ShouldKeyEnabled
			KEY_OK = KEY_BACK + 1, CLR, CommaKey, HyphenKey
		}

		private const int KeySize = 90;
		private const int KeyGap = 12;

		private string _plainText = "";
		private bool _passwordMode;
		private int _maxDigits = 10;
		private string _titleDatabaseKey;
		private string _titleText;
		private bool _started;
		protected TransparentLabel _title;
		private TransparentLabel _textLabel;

		public NumericKeyboard()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>For the pads shown as views.</summary>
		public NumericKeyboard(ViewSettings settings)
			: this()
		{
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			int padWidth = 3 * KeySize + 2 * KeyGap;
			int left = 40;
			_title = new TransparentLabel();
			_title.Name = "titleLabel";
			_title.Bounds = new Rectangle(left, 20, padWidth, 60);
			_title.TextAlign = ContentAlignment.MiddleCenter;
			_title.ForeColor = Color.White;
			_title.FontCategory = TextCategory.FONTCAT_DIALOG_MESSAGE;
			_textLabel = new TransparentLabel();
			_textLabel.Name = "textLabel";
			_textLabel.Bounds = new Rectangle(left, 90, padWidth, 60);
			_textLabel.TextAlign = ContentAlignment.MiddleCenter;
			_textLabel.TextUseParentText = true;
			_textLabel.ForeColor = Color.White;
			_textLabel.FontCategory = TextCategory.FONTCAT_MESSAGE_LARGE;
			Controls.Add(_title);
			Controls.Add(_textLabel);

			// 1 2 3 / 4 5 6 / 7 8 9 / Back 0 OK, and Cancel under them
			KEY_ID[] order = { KEY_ID.KEY_1, KEY_ID.KEY_2, KEY_ID.KEY_3, KEY_ID.KEY_4, KEY_ID.KEY_5, KEY_ID.KEY_6,
				KEY_ID.KEY_7, KEY_ID.KEY_8, KEY_ID.KEY_9, KEY_ID.KEY_BACK, KEY_ID.KEY_0 };
			int top = 170;
			for (int i = 0; i < order.Length; i++)
			{
				ImageButton key = NewButton(order[i] == KEY_ID.KEY_BACK ? "Keyboard.Back" : "Keyboard.Key",
					order[i] == KEY_ID.KEY_BACK ? "" : ((int)order[i]).ToString(),
					new Point(left + (i % 3) * (KeySize + KeyGap), top + (i / 3) * (KeySize + KeyGap)));
				key.Tag = order[i];
				if (order[i] == KEY_ID.KEY_BACK) key.TextDatabaseKey = "Keyboard.Back";   // its graphic names no key here
				key.Click += new EventHandler(key_Click);
			}
			ImageButton ok = NewButton("Keyboard.OK", "", new Point(left + 2 * (KeySize + KeyGap), top + 3 * (KeySize + KeyGap)));
			ok.Name = "okButton";
			ok.TextDatabaseKey = "Common.OK";
			ok.Click += new EventHandler(okButton_Click);
			ImageButton cancel = NewButton("Keyboard.Cancel", "", new Point(left + KeySize + KeyGap, top + 4 * (KeySize + KeyGap)));
			cancel.Name = "cancelButton";
			cancel.TextDatabaseKey = "Common.Cancel";
			cancel.Click += new EventHandler(cancelButton_Click);

			ClientSize = new Size(padWidth + 2 * left, top + 5 * (KeySize + KeyGap) + 20);
			Name = "NumericKeyboard";
			ResumeLayout(false);
		}

		private ImageButton NewButton(string databaseKey, string text, Point location)
		{
			ImageButton button = new ImageButton();
			button.DatabaseKey = databaseKey;
			button.Text = text;
			button.TextUseParentText = true;
			button.Bounds = new Rectangle(location, new Size(KeySize, KeySize));
			Controls.Add(button);
			return button;
		}

		#region What a keyboard can change

		/// <summary>
		/// The text the keyboard starts with.
		/// </summary>
		public virtual string InitText()
		{
			return "";
		}

		/// <summary>
		/// The text key of the title (when TitleDatabaseKey is not set).
		/// </summary>
		public virtual string InitTitle()
		{
			return "Keyboard.EnterNumber";
		}

		/// <summary>
		/// The text after a key press: Back removes the last digit, a digit key adds its digit
		/// (up to MaxDigits digits).
		/// </summary>
		public virtual string ChangeText(string originText, KEY_ID key)
		{
			if (key == KEY_ID.KEY_BACK)
			{
				return originText.Length > 0 ? originText.Substring(0, originText.Length - 1) : originText;
			}
			if (originText.Length >= _maxDigits)
			{
				return originText;
			}
			return originText + ((int)key).ToString();
		}

		/// <summary>
		/// Whether the text entered may be accepted with OK.
		/// </summary>
		public virtual bool FinalValidate(string text)
		{
			return true;
		}

		#endregion

		#region Properties

		public string TitleDatabaseKey
		{
			get { return _titleDatabaseKey; }
			set { _titleDatabaseKey = value; _title.TextDatabaseKey = value; }
		}

		/// <summary>
		/// A title text shown instead of a keyed one.
		/// </summary>
		public string TitleText
		{
			get { return _titleText; }
			set
			{
				_titleText = value;
				_title.Text = value;
			}
		}

		public int MaxDigits
		{
			get { return _maxDigits; }
			set { _maxDigits = value; }
		}

		/// <summary>
		/// In password mode each digit shows as '*'.
		/// </summary>
		public void SetPasswordMode(bool passwordMode)
		{
			_passwordMode = passwordMode;
			ShowText();
		}

		public string GetPlainText()
		{
			return _plainText;
		}

		public void SetPlainText(string text)
		{
			_plainText = text == null ? "" : text;
			ShowText();
		}

		#endregion

		private IController MyController
		{
			get { return Controller as IController; }
		}

		public override void Initialize(TaskArgumentsHolder args, ViewSettings settings)
		{
			base.Initialize(args, settings);
			if (MyController != null) SetPasswordMode(true);
		}

		public virtual ViewChange InitializeKioskFormView()
		{
			SetPlainText("");
			return MyController == null ? ViewChange.AcceptShow : MyController.ShouldShowView();
		}

		private void ShowText()
		{
			_textLabel.Text = _passwordMode ? new string('*', _plainText.Length) : _plainText;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (_started) return;
			_started = true;
			if ((_titleDatabaseKey == null || _titleDatabaseKey.Length == 0) && (_titleText == null || _titleText.Length == 0))
			{
				_title.TextDatabaseKey = InitTitle();
			}
			SetPlainText(InitText());
		}

		private void key_Click(object sender, EventArgs e)
		{
			SetPlainText(ChangeText(_plainText, (KEY_ID)((Control)sender).Tag));
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (MyController != null)
			{
				if (!MyController.IsPasswordCorrect(_plainText))
				{
					SetPlainText("");
					return;
				}
			}
			else if (!FinalValidate(_plainText))
			{
				return;
			}
			if (Modal)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			if (MyController != null)
			{
				MyController.Cancel();
			}
			if (Modal)
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}
	}
}
