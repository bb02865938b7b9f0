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
    }
}
