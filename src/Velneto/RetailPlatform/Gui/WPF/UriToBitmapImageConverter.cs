/*
 * Binds a URI string to a BitmapImage, with an optional converter parameter naming the
 * BitmapCacheOption to use.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Converts a uri string to its corresponding image
    /// </summary>
    public class UriToBitmapImageConverter : IValueConverter
    {
        #region Data Members
        static LoggingHelper _log = new LoggingHelper("UriToBitmapImageConverter");
        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapImage bitmapImage = null;
            BitmapCacheOption option = BitmapCacheOption.Default;
            // The parameter is matched against BitmapCacheOption names such as "OnLoad"; an
            // unknown name falls back to Default.
            if (null != parameter)
            {
                if (!Enum.TryParse(parameter.ToString(), out option))
                {
                    option = BitmapCacheOption.Default;
                }
            }
            try
            {
                // A value that is not a string becomes null, so new Uri throws and the failure is
                // logged like any other.
                var uri = value as string;
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(uri);
                image.CacheOption = option;
                image.EndInit();
                bitmapImage = image;
            }
            catch (Exception ex)
            {
                _log.LogErr(@"Exception when trying to create bitmap: {0}", ex.ToString());
            }
            // Null whenever building the image failed.
            return bitmapImage;
        }

        /// <summary>
        /// One-way only; always returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
