/*
 * Combines several bound values with OR. Any bool that is true, or any Visibility that is Visible,
 * makes the result Visible. The parameter text picks Hidden instead of Collapsed for the false
 * state, and can invert the result. The converter works one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class BooleanORVisibilityToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? flag = false;

            // Values that are neither bool nor Visibility are ignored, so an empty array or
            // all-null values give false.
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] is bool)
                {
                    if ((bool?)values[i] == true)
                        flag = true;
                }
                if (values[i] is Visibility)
                {
                    if ((Visibility)values[i] == Visibility.Visible)
                        flag = true;
                }
            }

            Visibility falseVisibility = Visibility.Collapsed;

            if (parameter != null)
            {
                // The parameter is matched by case-sensitive substring, so one string such as
                // "hidden invert" can set both options.
                if (parameter.ToString().Contains("hidden"))
                {
                    falseVisibility = Visibility.Hidden;
                }
            }

            Visibility retval = ((bool)flag) ? Visibility.Visible : falseVisibility;

            if (parameter != null)
            {
                if (parameter.ToString().Contains("invert"))
                {
                    // For example, with "invert hidden" and no true value, Hidden becomes Visible;
                    // with any true value, Visible becomes Hidden.
                    retval = (retval == falseVisibility) ? Visibility.Visible : falseVisibility;
                }
            }

            return retval;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
