using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    ///<summary>Converter that will map a Media.Color object to a Brush.</summary>
    ///<remarks>Additional color objects can also be converted supplied the ConvertFromString() surface.</remarks>
    public class ColorKeyToBrushConverter : IValueConverter
    {
        ///<summary>Convert value supplied into the brush value.</summary>
        ///<remarks>This method throws exceptions if there is a problem with the conversion.</remarks>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BrushConverter converter = new BrushConverter();
            Brush brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)0xff, (byte)0xff, (byte)0xff, (byte)0xff));
            string colorValue = value as string;
            if (string.IsNullOrEmpty(colorValue) || !converter.IsValid(colorValue))
            {
                IMediaSupport ms = MediaSupport.Instance;
                System.Drawing.Color c = ms.GetColor(colorValue);
                brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
            }
            else
            {
                brush = (Brush)converter.ConvertFromString(colorValue);
            }

            return brush;
        }

        ///<summary>Convert back not implemented for this class.</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "default";
        }
    }
}
