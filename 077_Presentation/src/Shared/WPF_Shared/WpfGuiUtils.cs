using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Drawing = System.Drawing;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public static class WpfGuiUtils
    {
        /// <summary>
        /// The dispatcher of the WPF application, or of the calling thread when WPF runs hosted without an Application.
        /// </summary>
        public static Dispatcher ApplicationDispatcher
        {
            get { return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher; }
        }

        public static BitmapSource ConvertBitmapToBitmapSource(Drawing.Bitmap bitmap)
        {
            BitmapSource retval;
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                retval = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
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
