using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// An on-screen keyboard that types into whatever holds the keyboard focus (the field of a web page): it hosts
	/// the keyboard control of the kiosk's language and sends each of its keys on as a key press.
	/// </summary>
	public class KeyboardEmulator : UserControl
	{
		private static readonly ILoggingHelper _log = new LoggingHelper("KeyboardEmulator");

		private readonly IKeyboardControl _keyboardControl;
		private string _backgroundDatabaseKey;
		private bool _isReturnVisible = true;

		public KeyboardEmulator()
			: this(KeyboardControlHelper.GetKeyboardControl())
		{
		}

		protected KeyboardEmulator(IKeyboardControl keyboardControl)
		{
			_keyboardControl = keyboardControl;
			_keyboardControl.Location = Point.Empty;
			_keyboardControl.Keystroke += KeyboardControl_Keystroke;
			Controls.Add((Control)_keyboardControl);
		}

		/// <summary>The graphic behind the keys.</summary>
		public string BackgroundDatabaseKey
		{
			get { return _backgroundDatabaseKey; }
			set
			{
				_backgroundDatabaseKey = value;
				TextPictureBox background = FindKey("backgroundPanel") as TextPictureBox;
				if (background != null)
					background.DatabaseKey = value;
			}
		}

		/// <summary>Whether the Return key is shown.</summary>
		public bool IsReturnVisible
		{
			get { return _isReturnVisible; }
			set
			{
				_isReturnVisible = value;
				Control returnKey = FindKey("keyReturn");
				if (returnKey != null)
					returnKey.Visible = value;
			}
		}

		/// <summary>True where the keys typed must not be logged (passwords).</summary>
		public bool SecureLogging { get; set; }

		/// <summary>True: the Tab key types a space instead of moving to the next field.</summary>
		public bool TabSpaceOverride { get; set; }

		private Control FindKey(string name)
		{
			Control[] found = ((Control)_keyboardControl).Controls.Find(name, true);
			return found.Length == 0 ? null : found[0];
		}

		private void KeyboardControl_Keystroke(object sender, KeyboardControlEventType eventType, string data)
		{
			string keys = KeysFor(eventType, data, TabSpaceOverride);

			if (keys == null)
				return;

			if (!SecureLogging)
				_log.LogDebug("Keystroke {0}: {1}", eventType, data);

			SendKeys.Send(keys);
		}

		/// <summary>
		/// The SendKeys text of a key of the keyboard control (null: a key that types nothing).
		/// </summary>
		private static string KeysFor(KeyboardControlEventType eventType, string data, bool tabSpaceOverride)
		{
			switch (eventType)
			{
				case KeyboardControlEventType.Key:
					return string.IsNullOrEmpty(data) ? null : Escape(data);
				case KeyboardControlEventType.Space:
					return " ";
				case KeyboardControlEventType.Backspace:
					return "{BACKSPACE}";
				case KeyboardControlEventType.Tab:
					return tabSpaceOverride ? " " : "{TAB}";
				case KeyboardControlEventType.Return:
					return "{ENTER}";
				case KeyboardControlEventType.ArrowLeft:
					return "{LEFT}";
				case KeyboardControlEventType.ArrowRight:
					return "{RIGHT}";
				case KeyboardControlEventType.ArrowUp:
					return "{UP}";
				case KeyboardControlEventType.ArrowDown:
					return "{DOWN}";
				default:
					return null;
			}
		}

		// SendKeys reads + ^ % ~ ( ) { } [ ] as commands: they are sent in braces
		private static string Escape(string text)
		{
			StringBuilder escaped = new StringBuilder();
			foreach (char c in text)
			{
				if ("+^%~(){}[]".IndexOf(c) >= 0)
					escaped.Append('{').Append(c).Append('}');
				else
					escaped.Append(c);
			}
			return escaped.ToString();
		}
	}
}
