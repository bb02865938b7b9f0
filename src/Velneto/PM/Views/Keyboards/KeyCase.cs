namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The case a key shows its glyph in (KeyButton.Case), as the keyboards count it: lower case first.
	/// </summary>
	public static class KeyCase
	{
		public const int LowerCase = 0;
		public const int UpperCase = 1;
	}

	/// <summary>
	/// KeyButton.Case of a key that is no letter: it shows its glyph as given, in the keyboard's first case.
	/// </summary>
	public static class KeyCases
	{
		public const int original = KeyCase.LowerCase;
	}
}
