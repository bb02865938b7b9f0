/*
 * Returns true for any non-null bound value and false for null; converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class NullObjectToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, 
      System.Globalization.CultureInfo culture)
        {
            return (value == null) ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, 
      System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
