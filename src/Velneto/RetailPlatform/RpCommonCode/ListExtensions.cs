using System.Collections.Generic;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Writes a list for a log line.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>The items, separated by ", ".</summary>
        public static string ToReadableString<T>(this IEnumerable<T> items)
        {
            return items == null ? string.Empty : string.Join(", ", items);
        }
    }
}
