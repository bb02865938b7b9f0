/*
 * Keeps a single shared background bitmap in a static, publicly settable property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;


namespace Velneto.PM.WPF.Views.CompositionXL
{
    public static class SimplexPhotoBookBackgroundHelper
    {
        public static BitmapSource SimplexBackgroundImage { get; set; }
    }
}
