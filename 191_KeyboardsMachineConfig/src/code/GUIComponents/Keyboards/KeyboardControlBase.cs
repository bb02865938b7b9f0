namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The keyboard control of the classic (non-XL) screens: the XL control's keys, character sets and
	/// behaviour (KeyboardControlBaseXL), under the name the classic language keyboards derive from.
	/// </summary>
	public class KeyboardControlBase : KeyboardControlBaseXL
	{
	}

	/// <summary>
	/// The IME keyboard control of the classic screens (Korean, Chinese): that of the XL screens
	/// (IMEKeyboardControlBaseXL), under the name the classic IME keyboards derive from.
	/// </summary>
	public class IMEKeyboardControlBase : IMEKeyboardControlBaseXL
	{
		// the character set and case indexes the classic IME keyboards read their code sets by
		public const int ruSTD = 0;
		public const int ruEXT = 2;
		public const int ruLOWER = 0;
		public const int ruUPPER = 1;
	}
}
