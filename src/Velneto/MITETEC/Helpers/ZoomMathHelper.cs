using System;
using System.Drawing;

namespace Velneto.MITETEC.Helpers
{
    /// <summary>
    /// The zoom arithmetic of the preview controls (the KPKXL helpers): where and how large an image shows
    /// in its container at a zoom percentage.
    /// </summary>
    public static class ZoomMathHelper
    {
        /// <summary>
        /// The rectangle of <paramref name="imageSize"/> zoomed to <paramref name="zoomPercent"/> of the size that
        /// fits <paramref name="containerSize"/>, centred in the container (a side larger than the container gets a
        /// negative position). A zoom of 0 fits the image; a negative zoom shows the image at its own size.
        /// </summary>
        public static Rectangle GetZoomedImageRect(Size containerSize, Size imageSize, double zoomPercent)
        {
            Size zoomed = imageSize;
            if (zoomPercent >= 0 && imageSize.Width > 0 && imageSize.Height > 0)
            {
                double fit = Math.Min((double)containerSize.Width / imageSize.Width, (double)containerSize.Height / imageSize.Height);
                double factor = fit * (zoomPercent == 0 ? 100 : zoomPercent) / 100;
                zoomed = new Size((int)Math.Round(imageSize.Width * factor), (int)Math.Round(imageSize.Height * factor));
            }
            return new Rectangle((containerSize.Width - zoomed.Width) / 2, (containerSize.Height - zoomed.Height) / 2, zoomed.Width, zoomed.Height);
        }
    }
}
