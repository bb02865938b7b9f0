using System;
using System.Globalization;
using System.Threading;

namespace Velneto.RetailPlatform.Media
{
    public class DateLocalizer
    {
        #region Public methods 

        /// <summary>
        /// Formats the date with the preferred long date format (without weekday) for the given locale.
        /// </summary>
        /// <param name="date">The datetime to format.</param>
        /// <param name="locale">The locale string (e.g. "en-us", "fr-ca", etc.)</param>
        /// <returns>The formatted datetime, or an error text if the date is not set.</returns>
        public static string GetLocalizedLongDateWithoutWeekday(DateTime date, string locale)
        {
            string output = "";

            if (date != DateTime.MinValue)
            {
                CultureInfo original = Thread.CurrentThread.CurrentCulture;
                string culture = MediaSupport.Instance.GetTextString("DateTime.LongDateFormatNoWeekday");                
                CultureInfo ci = new CultureInfo(locale);

                Thread.CurrentThread.CurrentCulture = ci;
                output = date.ToString(culture);
                Thread.CurrentThread.CurrentCulture = original;
            }
            else
            {
               output = MediaSupport.Instance.GetTextString("Common.Error");
            }
            return output;
        }

        #endregion Public methods 
    }
}
