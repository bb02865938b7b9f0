using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// What a keyboard control reports to the screen it sits on: a key typed, space, back space, an IME change...
	/// with the text it concerns.
	/// </summary>
	public delegate void KeyboardControlEvent(object sender, KeyboardControlEventType eventType, string data);

	/// <summary>
	/// What a screen asks of the IME (input method) of an Asian keyboard control. The keyboards name the same
	/// actions in several spellings; they stand here as aliases of the action they mean.
	/// </summary>
	public enum IMEActionType
	{
		None,
		Accept,
		MoreChoices,
		ChoicesUp,
		ChoicesDown,
		ChoicesLeft,
		ChoicesRight,
		ClosingKeyboard,
		ResetKeyboard,
		IMEMode,
		Show,
		Hide,

		APPLY = Accept,
		IMEActionAccept = Accept,
		IMEActionMoreChoices = MoreChoices,
		Up = ChoicesUp,
		UpChoices = ChoicesUp,
		IMEActionUp = ChoicesUp,
		Down = ChoicesDown,
		DownChoices = ChoicesDown,
		IMEActionDown = ChoicesDown,
		Left = ChoicesLeft,
		LeftChoices = ChoicesLeft,
		IMEActionLeft = ChoicesLeft,
		Right = ChoicesRight,
		RightChoices = ChoicesRight,
		IMEActionRight = ChoicesRight,
		EndIME = ClosingKeyboard,
		End = ClosingKeyboard,
		IMEOff = ClosingKeyboard,
		Reset = ResetKeyboard,
		IMEActionIMEMode = IMEMode
	}

	/// <summary>
	/// An on-screen keyboard control that a screen hosts under the text field it types into (FocusControl):
	/// it raises Keystroke for each key, follows the screen's caps lock, and, for the Asian keyboards, shows the
	/// IME's choice keys and takes the screen's IME actions.
	/// </summary>
	public interface IKeyboardControl
	{
		event KeyboardControlEvent Keystroke;

		Control FocusControl { get; set; }
		bool IMEAcceptVisible { get; }
		bool IMEMoreChoicesVisible { get; }
		Point Location { get; set; }
		bool Visible { get; set; }
		RightToLeft RightToLeft { get; set; }
		ImeMode ImeMode { get; set; }

		void setCapslockToUpper(bool upper);
		void DoIMEAction(IMEActionType action);
		void ShiftKeysLeft();
		void CompleteTextProcessing();
	}
}
