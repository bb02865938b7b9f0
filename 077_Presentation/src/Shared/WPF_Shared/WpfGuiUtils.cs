using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Drawing = System.Drawing;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public static class WpfGuiUtils
    {
        public static BitmapSource ConvertBitmapToBitmapSource(Drawing.Bitmap bitmap)
        {
            BitmapSource retval;
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                retval = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
            return retval;
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
