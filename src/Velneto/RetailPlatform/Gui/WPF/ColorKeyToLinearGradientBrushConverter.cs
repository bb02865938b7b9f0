/*
 * Turns a list of color keys into a LinearGradientBrush with evenly spaced stops, each color
 * resolved through ColorKeyToBrushConverter. When given, the converter parameter is a
 * comma-separated string of start and end points; otherwise the gradient runs top to bottom.
 * Failures while reading either input are caught, so a brush is still returned, possibly with
 * fewer stops or default points.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public class ColorKeyToLinearGradientBrushConverter : IValueConverter
    {
        #region Data Members
        private LinearGradientBrush brush = new LinearGradientBrush();
        private List<string> colorKeyList;
        private ColorKeyToBrushConverter colorKeyToBrushConverter = new ColorKeyToBrushConverter();
        private SolidColorBrush solidColorBrush;
        #endregion

        #region IValueConverter Members
        public object Convert(object colorKeys, Type targetType, object startAndEndPointsString, System.Globalization.CultureInfo culture)
        {
            // A new brush on each call, so targets converted earlier keep their own gradients.
            brush = new LinearGradientBrush();

            if (null != startAndEndPointsString)
            {
                ConvertToStartAndEndPoints(startAndEndPointsString);
            }
            else
            {
                brush.StartPoint = new Point(0.5, 0);
                brush.EndPoint = new Point(0.5, 1);
            }

            ProcessColorKeyList(colorKeys);

            return brush;
        }

        private void ProcessColorKeyList(object colorKeys)
        {
            try
            {
                // The value has to be a List<string>; anything else throws inside the try, and the
                // brush is returned with no stops.
                colorKeyList = (List<string>)colorKeys;
                for (int i = 0; i < colorKeyList.Count; i++)
                {
                    solidColorBrush = (SolidColorBrush)colorKeyToBrushConverter.Convert(colorKeyList[i], null, null, new System.Globalization.CultureInfo("en-US"));
                    Color color = solidColorBrush.Color;
                    // Offsets are the index divided by the count minus one, so three keys give 0,
                    // 0.5 and 1.
                    GradientStop colorStop = new GradientStop(color, (double)i / ((double)colorKeyList.Count - 1));
                    brush.GradientStops.Add(colorStop);
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Expects four numbers as startX,startY,endX,endY, e.g. "0,0,1,0" for a left-to-right
        /// gradient. A malformed string leaves any point not yet assigned at LinearGradientBrush's
        /// own default, not at the vertical default used when no parameter is given.
        /// </summary>
        private void ConvertToStartAndEndPoints(object points)
        {
            try
            {
                List<string> pointsList = new List<string>(((string)points).Split(','));

                brush.EndPoint = new Point(double.Parse(pointsList[2]), double.Parse(pointsList[3]));
                brush.StartPoint = new Point(double.Parse(pointsList[0]), double.Parse(pointsList[1]));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only one-way bindings are supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

        #endregion

    }
}
