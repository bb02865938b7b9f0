/*
 * Formats a DateTime for the culture chosen in configuration. The current language name selects a
 * CultureCode, which defaults to en-US, and DateTimeConverter formats the value with that culture.
 */
using System;
using System.Text;
using System.Globalization;
using System.ComponentModel;

using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    ///  DateTimeHelper 
    /// </summary>
    public class DateTimeHelper
    {

        public DateTimeHelper()
        {
        }

        public static String I18Ndate(DateTime dt)
        {
            String str = "";
            try
            {
                // Get the cutlure-specific type
                TypeConverter converter = new DateTimeConverter();
                string lang = Cfg.GetString("Localization\\Language", "Current Language", "Language Not Set");
                string cultureCode = Cfg.GetString("Languages\\" + lang, "CultureCode", "en-US");

                str = converter.ConvertToString(null, CultureInfo.CreateSpecificCulture(cultureCode), dt);
            }
            catch
            {
                // Any failure, such as an unknown culture code, falls back to a fixed pattern:
                // hour:minute AM/PM, then month/day/two-digit year.
                str = dt.ToString("hh:mm tt M/d/yy");
            }
            return str;
        }

    }
}
