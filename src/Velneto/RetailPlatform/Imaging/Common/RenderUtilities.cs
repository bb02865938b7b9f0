using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.Common
{
    /// <summary>
    /// Renders an imaging chain into a System.Drawing image or an image file: the chain's last node feeds an
    /// imaging-engine memory sink of the size asked for, whose interleaved pixels are copied into a bitmap.
    /// </summary>
    public static class RenderUtilities
    {
        /// <summary>The chain ending at <paramref name="xform"/> as a 24-bit RGB image of <paramref name="width"/> x <paramref name="height"/>.</summary>
        public static Image GetImage(ITransform xform, int width, int height)
        {
            return Render(ControlNameOf(xform), width, height, 3);
        }

        /// <summary>The chain ending at <paramref name="xform"/> as a 32-bit ARGB image (the foreground of a composite keeps its alpha).</summary>
        public static Image GetForegroundImage(ITransform xform, int width, int height)
        {
            return Render(ControlNameOf(xform), width, height, 4);
        }

        /// <summary>
        /// The chain ending at <paramref name="xform"/> as a 32-bit ARGB image; <paramref name="bBaseline"/>: render
        /// the chain's baseline (unedited) output as the engine defines it.
        /// </summary>
        public static Image GetARGBImage(ITransform xform, int width, int height, bool bBaseline)
        {
            return Render(ControlNameOf(xform), width, height, 4);
        }

        /// <summary>The output of the engine node <paramref name="imxTransform"/> at its own size as a 32-bit ARGB image.</summary>
        public static Image GetARGBImage(IMXDIWUSERIMAGEAGGLib.IImxTransform imxTransform, bool bBaseline)
        {
            if (imxTransform == null)
                return null;
            return Render(imxTransform.ControlName(), imxTransform.GetHorzResolution(0, 0), imxTransform.GetVertResolution(0, 0), 4);
        }

        /// <summary>Renders the chain ending at <paramref name="xform"/> into a JPEG file whose longer side is <paramref name="maxDimension"/>.</summary>
        public static void RenderToFile(ITransform xform, string filename, int maxDimension)
        {
            int width, height;
            SizeOf(xform, out width, out height);
            double scale = width > 0 && height > 0 ? (double)maxDimension / Math.Max(width, height) : 1.0;
            width = width > 0 ? Math.Max(1, (int)Math.Round(width * scale)) : maxDimension;
            height = height > 0 ? Math.Max(1, (int)Math.Round(height * scale)) : maxDimension;
            RenderToFile(xform, width, height, filename, 90);
        }

        /// <summary>Renders the chain ending at <paramref name="xform"/> at <paramref name="width"/> x <paramref name="height"/> into a JPEG file of quality <paramref name="jpegCompression"/> (0..100).</summary>
        public static void RenderToFile(ITransform xform, int width, int height, string filename, int jpegCompression)
        {
            using (Image image = GetImage(xform, width, height))
            {
                ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                using (EncoderParameters parameters = new EncoderParameters(1))
                {
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(0, Math.Min(100, jpegCompression)));
                    image.Save(filename, jpeg, parameters);
                }
            }
        }

        /// <summary>The image a picture object made by ImageToPictureDisp carries.</summary>
        public static Image PictureDispToImage(stdole.IPictureDisp picture)
        {
            PictureOfImage wrapper = picture as PictureOfImage;
            return wrapper == null ? null : (Image)wrapper.Image.Clone();
        }

        /// <summary>A picture object, as the engine's nodes take it, carrying <paramref name="image"/>.</summary>
        public static stdole.IPictureDisp ImageToPictureDisp(Image image)
        {
            return image == null ? null : new PictureOfImage((Image)image.Clone());
        }

        /// <summary>Lets go of an engine object (releases a COM object at once).</summary>
        public static void Cleanup(object imxObject)
        {
            if (imxObject != null && Marshal.IsComObject(imxObject))
            {
                while (Marshal.ReleaseComObject(imxObject) > 0)
                {
                }
            }
        }

        private static string ControlNameOf(ITransform xform)
        {
            if (xform == null)
                throw new ArgumentNullException("xform");
            return xform.ControlName;
        }

        private static void SizeOf(ITransform xform, out int width, out int height)
        {
            width = height = 0;
            IMXDIWUSERIMAGEAGGLib.IImxTransform imxTransform = xform.Xform as IMXDIWUSERIMAGEAGGLib.IImxTransform;
            if (imxTransform != null)
            {
                width = imxTransform.GetHorzResolution(0, 0);
                height = imxTransform.GetVertResolution(0, 0);
                return;
            }
            IMXCOMIMAGESOURCECTRLLib.IImxSource imxSource = xform.Xform as IMXCOMIMAGESOURCECTRLLib.IImxSource;
            if (imxSource != null)
            {
                width = imxSource.GetHorzResolution(0, 0);
                height = imxSource.GetVertResolution(0, 0);
            }
        }

        private static Image Render(string controlName, int width, int height, int channels)
        {
            if (width <= 0 || height <= 0)
                throw new ArgumentException("RenderUtilities: cannot render an image of " + width + " x " + height + " pixels");

            IMXMEMORYSINKCTRLLib.IImxMemorySink sink = new IMXMEMORYSINKCTRLLib.ImxMemorySinkClass();
            try
            {
                sink.ImageSource = controlName;
                sink.PixelOrganization = IMXMEMORYSINKCTRLLib.ImxPixelOrganization.imxPixelInterleaved;
                sink.Channels = channels;
                sink.ImageWidth = width;
                sink.ImageHeight = height;
                sink.Render();

                PixelFormat format = channels == 4 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;
                Bitmap bitmap = new Bitmap(width, height, format);
                if (sink.ImageHandle != 0)
                {
                    // the sink's rows are packed: width * channels bytes, top row first
                    BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
                    try
                    {
                        byte[] row = new byte[width * channels];
                        IntPtr source = ImxEngineStandIn.ImxGraph.Lock(sink.ImageHandle);
                        for (int y = 0; y < height; y++)
                        {
                            Marshal.Copy(IntPtr.Add(source, y * row.Length), row, 0, row.Length);
                            for (int i = 0; i < row.Length; i += channels)   // the sink's R, G, B[, A]; the bitmap's B, G, R[, A]
                            {
                                byte red = row[i];
                                row[i] = row[i + 2];
                                row[i + 2] = red;
                            }
                            Marshal.Copy(row, 0, IntPtr.Add(data.Scan0, y * data.Stride), row.Length);
                        }
                    }
                    finally
                    {
                        bitmap.UnlockBits(data);
                        ImxEngineStandIn.ImxGraph.Free(sink.ImageHandle);
                    }
                }
                return bitmap;
            }
            finally
            {
                Cleanup(sink);
            }
        }

        /// <summary>The picture object ImageToPictureDisp hands to the engine.</summary>
        private sealed class PictureOfImage : stdole.IPictureDisp
        {
            public PictureOfImage(Image image)
            {
                Image = image;
            }

            public Image Image { get; private set; }
        }
    }
}
