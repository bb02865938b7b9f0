using System;
using System.Collections;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Compares keys without regard to case (strings; other keys as they compare themselves), for the attribute tables
    /// of the shopping cart's products.
    /// </summary>
    [Serializable]
    public class CaseInsensitiveEqualityComparer : IEqualityComparer
    {
        public new bool Equals(object x, object y)
        {
            string xs = x as string;
            string ys = y as string;
            if (xs != null && ys != null)
            {
                return string.Equals(xs, ys, StringComparison.OrdinalIgnoreCase);
            }
            return object.Equals(x, y);
        }

        public int GetHashCode(object obj)
        {
            string s = obj as string;
            return s != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(s) : obj.GetHashCode();
        }
    }
}
