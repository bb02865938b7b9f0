using System;
using System.Globalization;
using System.Windows.Data;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The total area text of a product: values are the text key (e.g. "MultiPanel.ProductArea", its metric text
    /// where metric display is on), the product's width and height in inches; the area goes into the text's {0}
    /// (square inches, or square centimetres with metric display).
    /// </summary>
    public class ProductAreaConverter : IMultiValueConverter
    {
        private const double SquareCentimetresPerSquareInch = 2.54 * 2.54;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 3 || values[0] == null)
                return string.Empty;

            double width = System.Convert.ToDouble(values[1], CultureInfo.InvariantCulture);
            double height = System.Convert.ToDouble(values[2], CultureInfo.InvariantCulture);
            double area = width * height;
            if (Languages.MetricsDisplay)
                area *= SquareCentimetresPerSquareInch;

            string key = MediaSupport.Instance.GetMetricOrEnglishKey(values[0].ToString());
            return MediaSupport.Instance.GetTextStringSubst(key, area.ToString("0.##", culture ?? CultureInfo.CurrentCulture));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
