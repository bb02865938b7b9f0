using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Velneto.RetailPlatform.Gui.WPF
{
    ///<summary>
    /// BoolToVisibityConvertor converts a boolean to a visibility value.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        ///<summary>
        /// Takes a boolean and converts it to a visibility value.  Specific for the Image show animation use.
        ///</summary>
        ///<param name="value">The boolean value to convert.</param> 
        ///<param name="parameter">A parameter value used to determine which visibility value to return (for false = collapsed, hidden, etc.)</param> 
        ///<param name="culture">The culture of the UI.</param>
        ///<param name="targetType">The type of the object on which the converted value is to be stored.</param>
        ///<returns>The Visibility value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? boolValue = value as bool?;
            Visibility returnValue = Visibility.Visible;

            if (!boolValue.HasValue || !(bool)boolValue)
            {
                if (parameter != null && parameter.ToString() == "Hidden")
                {
                    returnValue = Visibility.Hidden;
                }
                else
                {
                    returnValue = Visibility.Collapsed;
                }
            }

            return returnValue;
        }

        ///<summary>
        /// Takes a Visibility and converts it to a Boolean value.  
        ///</summary>
        ///<param name="value">The Visibility value to convert.</param> 
        ///<param name="parameter">A parameter value.</param> 
        ///<param name="culture">The culture of the UI.</param>
        ///<param name="targetType">The type of the object on which the converted value is to be stored.</param>
        ///<returns>The Boolean value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool returnValue = false;

            if (value != null)
            {
                Visibility visibility = (Visibility)value;
                returnValue = (visibility == Visibility.Visible);
            }

            return returnValue;
        }
    }
}
