namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The keyboard control of the classic (non-XL) screens: the XL control's keys, character sets and
	/// behaviour (KeyboardControlBaseXL), under the name the classic language keyboards derive from.
	/// </summary>
	public class KeyboardControlBase : KeyboardControlBaseXL
	{
		/// <summary>
		/// The XL keys' layout (1940x560 with its return key) at the classic screens' keyboard size: 1024x355,
		/// under their text at (0, 413) of a 1024x768 screen.
		/// </summary>
		public KeyboardControlBase()
		{
			Scale(new System.Drawing.SizeF(1024f / 1940, 355f / 560));
		}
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
