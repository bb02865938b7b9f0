using System;

namespace RpSummaryPrintWorker
{
    /// <summary>
    /// Formats the tokens of the summary print's barcode data: the format "sN" cuts a value's text to at most N
    /// characters ("{sku,-12:s12}"); every other format is the value's own (e.g. "D4").
    /// </summary>
    public class MaxLengthFormatter : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            int maxLength;
            if (!string.IsNullOrEmpty(format) && (format[0] == 's' || format[0] == 'S')
                && int.TryParse(format.Substring(1), out maxLength))
            {
                string text = arg == null ? string.Empty : arg.ToString();
                return text.Length > maxLength ? text.Substring(0, maxLength) : text;
            }
            IFormattable formattable = arg as IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
            }
            return arg == null ? string.Empty : arg.ToString();
        }
    }
}
