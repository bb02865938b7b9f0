/*
 * Defines keyboard-control event kinds as an enum with fixed numeric codes, plus a key-press
 * delegate; many names are aliases sharing one code, so each compares equal to its base member.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Since aliases share values, a switch may use only one name per code as a case label, and
	/// ToString on such a value may return any of its names.
	/// </summary>
	public enum KeyboardControlEventType
	{
		/// <summary>
		/// Base codes run 0 to 18; Delete, Decelerator and Complete continue at 19 to 21.
		/// </summary>
		Key = 0,
		Space = 1,
		Backspace = 2,
		IMEStateChanged = 3,
		IMEChangedText = 4,
		IMEBackspaceOnEmptyText = 5,
		Tab = 6,
		Return = 7,
		ArrowLeft = 8,
		ArrowRight = 9,
		ArrowUp	= 10,
		ArrowDown = 11,
		Shift = 12,
		IMEAcceptVisibleChanged = 13,
		IMEAccepted = 14,
		IMEMoreChoices = 15,
		IMEConfigurationChanged = 16,
		RepeatObtainIMESuggestedText = 17,
		SimulatedMouseOperation = 18,

		// the spellings the XL keyboard controls raise their keys by
		Alpha = Key,
		KeyPress = Key,
		Enter = Return,
		BackSpace = Backspace,
		Append = IMEChangedText,
		Key_imeAccept = IMEAccepted,

		// the add-text screens' spellings (034/068 FormEditAddText*: the keys that end the sample text)
		AlphaNumeric = Key, SPACE = Space, BACKSPACE = Backspace, BACK_SPACE = Backspace,
		/// <summary>
		/// Both casings resolve to the same arrow codes.
		/// </summary>
		LEFT = ArrowLeft, RIGHT = ArrowRight, Left = ArrowLeft, Right = ArrowRight, Up = ArrowUp, Down = ArrowDown,
		// keys no keyboard here raises
		Delete = 19, DELETE = Delete, Decelerator = 20, Complete = 21
	};


	/// <summary>
	/// Handlers get both a Windows Forms key value and a string.
	/// </summary>
	public delegate void KeyboardKeyPressHandler( object sender, System.Windows.Forms.Keys key, string keyData);
}
