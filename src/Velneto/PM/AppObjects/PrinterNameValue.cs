/*
 * Collects printer model strings as constants, plus one shared list of the models grouped as
 * poster printers.
 */
using System.Collections;

namespace Velneto.PM.AppObjects
{
	public sealed class PrinterNameValue
	{
		private PrinterNameValue()
		{
		}

		#region Printer Names

		public const string PrinterNone = "";
		public const string Printer2100 = "2100";
		public const string Printer6400 = "6400";
		public const string Printer6800 = "6800";
		public const string Printer6855 = "6855";
		public const string Printer7000 = "7000";
		public const string Printer7005 = "7005";
		public const string Printer7010 = "7010";
		public const string Printer7015 = "7015";
		public const string Printer7880 = "7880";
		public const string Printer7890 = "7890";
		public const string Printer7900 = "7900";
		public const string Printer8110 = "8110";
		public const string Printer8800 = "8800";
		public const string Printer8810 = "8810";
		public const string Printer8000 = "8000";
		public const string Printer4000 = "4000";
		public const string Printer4600 = "4600";
		public const string Printer305 = "305";

		/// <summary>
		/// ArrayList stores objects, so Contains compares entries with string Equals, matching by
		/// value. The list is a public static field, so changes any caller makes are seen by every
		/// other caller.
		/// </summary>
		public static ArrayList PosterPrinterNames = new ArrayList(new string[] {Printer7880,Printer7890,Printer7900});

		#endregion
	}
}
