// Stand-in for the writable design engine that the writable designs service (055 WritableDesignsService) drives: it
// lays a customer's captions into a writable design (a DTM file of a greeting card's content) and renders it. Neither
// the engine nor a description of the DTM format is in the tree: the stand-in renders, for an existing DTM file, a
// white card face of 5 x 7 inches at the resolution asked for with the captions, one a line, from the top, centred.
using System.Drawing;
using System.Drawing.Imaging;

namespace Velneto.RetailPlatform.WritableDesignsService
{
    internal static class WritableDesignRenderer
    {
        internal static void Render(string dtmFilePath, string[] captions, float dpi, string imagePath)
        {
            int width = (int)(5 * dpi), height = (int)(7 * dpi);
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 18.0f * dpi / 72.0f, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center })
            {
                bitmap.SetResolution(dpi, dpi);
                graphics.Clear(Color.White);
                float y = height / 8.0f;
                foreach (string caption in captions)
                {
                    graphics.DrawString(caption ?? "", font, Brushes.Black, new RectangleF(0, y, width, font.Height * 1.5f), format);
                    y += font.Height * 1.5f;
                }
                bitmap.Save(imagePath, ImageFormat.Png);
            }
        }
    }
}
