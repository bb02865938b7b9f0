/*
 * Turns a row index from a binding into a background brush for order summary rows: a null value
 * yields a transparent brush, and any other value is resolved through ColorKeyToBrushConverter
 * using the "Common.White" key. Binding is one-way only.
 */
using System; 

using System.Windows; 
using System.Windows.Media; 
using System.Windows.Data;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.OrderSummary
{
    public class AlternatingRowIndexToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush theBrush = new SolidColorBrush(Colors.Transparent);
            if (value != null)
            {
                // The value must be a boxed int; any other type makes this cast throw
                // InvalidCastException.
                int theInt = (int)value; // the RowIndex
                ColorKeyToBrushConverter theCKBC = new ColorKeyToBrushConverter();
                if (theInt == 0)
                {
                    theBrush = (Brush)theCKBC.Convert("Common.White", targetType, parameter, culture);
                }
                else
                {
                    theBrush = (Brush)theCKBC.Convert("Common.White", targetType, parameter, culture);
                }
            }
            return theBrush;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
