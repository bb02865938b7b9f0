namespace Velneto.RetailPlatform.RpCommonCode
{
    public static class StringExtensions
    {
        /// <summary>
        /// Whether the string holds no characters (a null string holds none either).
        /// </summary>
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// string.IsNullOrEmpty, called on the string.
        /// </summary>
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The string in double quotes, or "null" for a null string (for log messages).
        /// </summary>
        public static string QuotedStringOrNull(this string value)
        {
            return value == null ? "null" : "\"" + value + "\"";
        }
    }
}
