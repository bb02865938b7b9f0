/*
 * Builds a rounded-rectangle geometry from a width, a height and a CornerRadius supplied by a
 * multi-binding.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public class BorderClipConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other input yields UnsetValue, so the binding uses its fallback value.
            if (values.Length == 3 &&
                values[0] is double && values[1] is double &&
                values[2] is CornerRadius)
            {
                double width = (double)values[0];
                double height = (double)values[1];
                // A zero or negative size gives an empty geometry.
                if (width < Double.Epsilon || height < Double.Epsilon)
                    return Geometry.Empty;

                CornerRadius radius = (CornerRadius)values[2];

                // Only TopLeft is used, as both X and Y radius for every corner. Width 100, height
                // 40 and TopLeft 5 give a 100x40 rectangle rounded by 5.
                var geometry = new RectangleGeometry(new Rect(0.0, 0.0, width, height),
                    radius.TopLeft, radius.TopLeft);

                geometry.Freeze();

                return geometry;
            }

            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
