using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// Takes a picture of the desktop (the screen the given window is on), for screen grabs.
    /// </summary>
    public static class DesktopCapture
    {
        /// <summary>
        /// Returns a bitmap of the screen showing the window <paramref name="hWnd"/>.
        /// </summary>
        public static Image GetDesktopBitmap(IntPtr hWnd)
        {
            Rectangle bounds = Screen.FromHandle(hWnd).Bounds;
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            return bitmap;
        }
    }
}
