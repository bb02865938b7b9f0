using System;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The screen part of the classic (non-XL) text entry dialogs: that of the XL dialogs (UITextEntryBaseXL),
	/// under the name the classic IME dialogs derive from.
	/// </summary>
	public partial class UITextEntryBase : UITextEntryBaseXL
	{
		// the character set and case indexes the classic IME dialogs read their code sets by
		public const int ruSTD = CHARSET_STD;
		public const int ruEXT = CHARSET_EXT;
		public const int ruLOWER = CASE_LOWER;
		public const int ruUPPER = CASE_UPPER;
		// the Korean dialog's spellings of the same indexes, of its line count (1 or 3) and of its lines
		protected const int _CHARS_STD = CHARSET_STD;
		protected const int _CHARS_EXT = CHARSET_EXT;
		protected const int _CASE_LOWER = CASE_LOWER;
		protected const int _CASE_UPPER = CASE_UPPER;
		protected const int _ONE_LINE = 1;
		protected const int _THREE_LINES = 3;
		protected const int _LINE1 = FIRST_LINE;
		protected const int _LINE2 = TEXT_LINE;
		protected const int _LINE3 = LAST_LINE;

		public UITextEntryBase()
		{
			keyButton50.Click -= keyButton_click;
			keyButton50.Click += keyButton50_click;
		}

		/// <summary>The last character key (the Japanese dialog types it in English mode).</summary>
		protected virtual void keyButton50_click(object sender, EventArgs e)
		{
			keyButton_click(sender, e);
		}
	}
}
