/*
 * Returns one of two pipe-separated strings from a binding's converter parameter, chosen by a
 * boolean value, for one-way bindings only.
 */
using System;
using System.Windows.Data;


namespace Velneto.RetailPlatform.Gui.WPF
{
    public class BoolStringSelectionConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value counts as false.
            bool bValue = (value as bool?) ?? false;

            string oValue = null;

            if (parameter != null)
            {
                string[] parameters = parameter.ToString().Split('|');

                oValue = parameters[0];

                // With "On|Off", true gives "On" and false gives "Off". A single option such as
                // "On" is returned for both. A null parameter returns null.
                if (parameters.Length > 1 && bValue == false)
                {
                    oValue = parameters[1];
                }
            }

            if (oValue == "null")
            {
                // trick...null must be wrapped inside a string to be passed as a parameter
                oValue = null;
            }

            return oValue;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
