using System;

using Velneto.RetailPlatform.Media;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Summary description for DateTimeFormatter.
	/// </summary>
	public class DateTimeFormatter
	{

		static readonly string[] MonthNames = { "MONTH_JANUARY_ABBREVIATED",
												"MONTH_FEBRUARY_ABBREVIATED",
												"MONTH_MARCH_ABBREVIATED",
												"MONTH_APRIL_ABBREVIATED",
												"MONTH_MAY_ABBREVIATED",
												"MONTH_JUNE_ABBREVIATED",
												"MONTH_JULY_ABBREVIATED",
												"MONTH_AUGUST_ABBREVIATED",
												"MONTH_SEPTEMBER_ABBREVIATED",
												"MONTH_OCTOBER_ABBREVIATED",
												"MONTH_NOVEMBER_ABBREVIATED",
												"MONTH_DECEMBER_ABBREVIATED" };

		public DateTimeFormatter() { }

		/// <summary>
		/// Used to display the date in a 3 letter month format.
		/// </summary>
		/// <param name="dt">DateTime object to convert</param>
		/// <returns>string object formatted</returns>
		public static string KioskThreeLetterMonthDate(DateTime dt)
		{
			string s = "";
			try
			{
				string month = MediaSupport.Instance.GetTextString(MonthNames[dt.Month - 1]);
				s = month + " " + dt.Day + ", " + dt.Year;
			}
			catch
			{
				s = dt.ToString();
			}
			return s;
		}
	}
}
