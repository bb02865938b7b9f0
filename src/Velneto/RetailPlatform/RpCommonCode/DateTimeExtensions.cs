using System;
using System.Globalization;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public static class DateTimeExtensions
    {
        private const string SORTABLE_FORMAT = "yyyy-MM-ddTHH:mm:ss";

        /// <summary>
        /// Compares two date-times as their sortable strings, that is to the second (fractions of a second,
        /// which a date-time read back from a settings string has lost, don't count).
        /// </summary>
        public static int CompareDateTimeAsStrings(DateTime first, DateTime second)
        {
            return string.CompareOrdinal(first.ToString(SORTABLE_FORMAT, CultureInfo.InvariantCulture),
                                         second.ToString(SORTABLE_FORMAT, CultureInfo.InvariantCulture));
        }
    }
}
