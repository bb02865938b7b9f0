/*
 * Groups scanner name strings as constants; instances cannot be created.
 */
namespace Velneto.PM.AppObjects
{
	public sealed class ScannerNameValue
	{
		public const string ScannerNone = "";
		public const string ScannerEpson7600 = "Epson7600";

		private ScannerNameValue()
		{
		}
	}
}
