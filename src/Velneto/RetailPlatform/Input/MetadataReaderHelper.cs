using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// Reads facts about a picture from its file's metadata.
    /// </summary>
    public static class MetadataReaderHelper
    {
        // EXIF DateTimeOriginal, then DateTimeDigitized, then the TIFF DateTime tag
        private static readonly int[] DateTags = { 0x9003, 0x9004, 0x0132 };

        /// <summary>
        /// When the picture was taken: the EXIF date of the file, else the time the file was last written
        /// (now, for a file that is not there).
        /// </summary>
        public static DateTime GetDateTime(string filename)
        {
            if (!File.Exists(filename))
                return DateTime.Now;
            try
            {
                using (FileStream stream = File.OpenRead(filename))
                using (Image image = Image.FromStream(stream, false, false))
                {
                    foreach (int tag in DateTags)
                    {
                        if (Array.IndexOf(image.PropertyIdList, tag) < 0)
                            continue;
                        PropertyItem item = image.GetPropertyItem(tag);
                        string text = Encoding.ASCII.GetString(item.Value).TrimEnd('\0', ' ');
                        DateTime taken;
                        if (DateTime.TryParseExact(text, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out taken))
                            return taken;
                    }
                }
            }
            catch (ArgumentException)
            {
                // not a picture GDI+ reads: the file's own time stands
            }
            catch (OutOfMemoryException)
            {
                // GDI+'s answer for a format it does not know
            }
            return File.GetLastWriteTime(filename);
        }
    }
}
