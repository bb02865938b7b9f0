namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The retailer barcode prefix pad of the classic receipt setup screen: the XL pad (BarcodePrefixKeyboardXL,
	/// a prefix of 4 digits, or 2 for ITF barcodes) under the name the classic screen uses.
	/// </summary>
	public class BarcodePrefixKeyboard : BarcodePrefixKeyboardXL
	{
		public BarcodePrefixKeyboard(string text)
			: base(text)
		{
		}

		public BarcodePrefixKeyboard(string text, int digitsLen)
			: base(text, digitsLen)
		{
		}
	}
}
