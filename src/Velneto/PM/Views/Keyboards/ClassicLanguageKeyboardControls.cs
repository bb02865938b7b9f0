namespace Velneto.PM.Views.Keyboards
{
	// The language keyboard controls of the classic (non-XL) screens that KeyboardControlHelper hands out:
	// the XL controls' layouts and behaviour under the classic names.

	/// <summary>The Hungarian keyboard control of the classic screens.</summary>
	public class HungarianKeyboardControl : HungarianKeyboardControlXL
	{
	}

	/// <summary>The Polish keyboard control of the classic screens.</summary>
	public class PolishKeyboardControl : PolishKeyboardControlXL
	{
	}

	/// <summary>The Russian keyboard control of the classic screens.</summary>
	public class RussianKeyboardControl : RussianKeyboardControlXL
	{
	}

	/// <summary>The Simplified Chinese (IME) keyboard control of the classic screens.</summary>
	public class SimplifiedChineseKeyboardControl : SimplifiedChineseKeyboardControlXL
	{
	}

	/// <summary>The Thai keyboard control of the classic screens.</summary>
	public class ThaiKeyboardControl : ThaiKeyboardControlXL
	{
	}
}
