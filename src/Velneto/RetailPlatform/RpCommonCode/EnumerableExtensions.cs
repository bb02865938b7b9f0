/*
 * Searches a sequence of strings for one value, comparing ordinally with or without case and
 * stopping at the first match.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Whether the list holds the string, comparing with or without case.
        /// </summary>
        public static bool Contains(this IEnumerable<string> source, string value, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (string item in source)
            {
                // Two nulls count as equal, so a null value matches a null item.
                if (string.Equals(item, value, comparison))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
