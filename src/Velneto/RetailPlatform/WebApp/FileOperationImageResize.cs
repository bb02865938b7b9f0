/*
 * Shrinks an uploaded picture so its longer side fits a set limit, and re-encodes it as a JPEG in
 * a temporary folder. OperationPermitted filters by file extension. DoOperationAsync runs on a
 * background task and reads the pixel size through a WPF BitmapFrame. It scales the pixels with
 * System.Drawing, turns the result back into a WPF BitmapSource through a GDI bitmap handle,
 * attaches the source metadata and color contexts, and saves the file. Only after that save does
 * it point item.UploadFullName at the new file, so callers must set TempFileDirectory,
 * ResizeMaxDimension and ResizeMaxDimensionQuality first.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>Resize an image.</summary>
    public class FileOperationImageResize:FileOperationBase
    {
        /// <summary>
        /// Frees the GDI handle that Bitmap.GetHbitmap allocates; the finally block below calls it
        /// after each conversion attempt.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Folder where the resized JPEG is written; the name is combined with Path.Combine and is
        /// not created here.
        /// </summary>
        public string TempFileDirectory { protected get; set; }
        /// <summary>If an image has a dimension greater than this value, resize will scale the image to this value.</summary>
        public int ResizeMaxDimension { get; set; }
        /// <summary>
        /// Passed straight to JpegBitmapEncoder.QualityLevel; no range check happens in this class.
        /// </summary>
        public int ResizeMaxDimensionQuality { protected get; set; }

        public FileOperationImageResize()
        {
            // -1 means no limit has been set, and DoOperationAsync returns false for any value
            // below 1.
            ResizeMaxDimension = -1;
        }

        /// <summary>Determines if an operation is permitted with a given file.</summary>
        public override bool OperationPermitted(string fileName)
        {
            var okayToResize = false;
            
            // The extension is compared in lower case without its dot, so "Photo.JPG" gives "jpg"
            // and is accepted.
            var i = System.IO.Path.GetExtension(fileName).TrimStart('.').ToLower();
            switch (i)
            {
                case "jpg":
                case "bmp":
                case "tif":
                case "png":
                case "jpeg":
                case "tiff":
                    okayToResize = true;
                    break;
                default:
                    LogWarning("OperationPermitted - file '{0}' can't be resized.", fileName);
                    break;
            }

            return okayToResize;
        }

        /// <summary>Resize an image that was provided via the IUploadFileItem.FullName property.</summary>
        public override Task<bool> DoOperationAsync(string url, IUploadFileItem item)
        {
            // All the work runs on a thread-pool task; the caller decides whether to wait on it.
            var task = Task.Factory.StartNew(() =>
            {
                if (!OperationPermitted(item.FullName))
                    return false;
                // The limit check comes after the extension check, so a bad extension is logged
                // even when resizing is off.
                if (ResizeMaxDimension < 1)
                    return false;

                // DelayCreation with no caching is used only to read the size and metadata; the
                // pixels are loaded separately through System.Drawing below.
                var frame = BitmapFrame.Create(new Uri(item.FullName), 
                                                BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                var maxDim = frame.PixelHeight > frame.PixelWidth ? frame.PixelHeight : frame.PixelWidth;

                // Images already within the limit are left alone and return false, so
                // UploadFullName keeps pointing at the original.
                if (maxDim <= ResizeMaxDimension)
                {
                    LogTrivial("FileOperationImageResize.DoOperationAsync - image '{0}' long side {1} <= the max {2}.", item.FullName, maxDim, ResizeMaxDimension);
                    return false;
                }

                var result = true;

                try
                {
                    // The file is opened a second time with System.Drawing; any failure to open it
                    // lands in the outer catch.
                    using (var resizeImg = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(item.FullName))
                    {
                        // Height divided by width picks the long side. For 4000x3000 with a limit
                        // of 1600: ratio 0.75, so width 1600 and height round(1200.0) = 1200. For
                        // 3000x4000: ratio 1.333, so width round(1600/1.333) = 1200 and height
                        // 1600.
                        var aspectRatio = (double)frame.PixelHeight / frame.PixelWidth;
                        var newWidth = aspectRatio <= 1.0
                            ? ResizeMaxDimension
                            : (int)Math.Round(ResizeMaxDimension / aspectRatio);
                        // A square image (ratio exactly 1.0) gets the limit on both sides, because
                        // the width test uses <= and the height test uses <.
                        var newHeight = aspectRatio < 1.0
                            ? (int)Math.Round(ResizeMaxDimension * aspectRatio)
                            : ResizeMaxDimension;
                        using (var destImg = new System.Drawing.Bitmap(newWidth, newHeight))
                        {
                            try
                            {
                                using (var gf = System.Drawing.Graphics.FromImage(destImg))
                                {
                                    // These high-quality settings apply only to the DrawImage call
                                    // that follows on this Graphics object.
                                    gf.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                                    gf.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                                    gf.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                                    gf.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                                    LogTrivial("FileOperationImageResize.DoOperationAsync - resizing {0}x{1} to {2}x{3}. Original file: {4}",
                                                    frame.PixelWidth, frame.PixelHeight, newWidth, newHeight, item.FullName);
                                    try
                                    {
                                        gf.DrawImage(resizeImg, 0, 0, newWidth, newHeight);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogError(string.Format(
                                                    "FileOperationImageResize.DoOperationAsync - exception drawing the resized image. Will use the original {0}x{1} image for upload. ",
                                                            frame.PixelWidth, frame.PixelHeight) + ex.Message + Environment.NewLine + ex.ToString());
                                        // Returns false from the task while still inside the using
                                        // blocks, so both bitmaps are disposed and the original
                                        // file is used.
                                        return false;
                                    }
                                }

                                // The output always gets a .jpg extension, whatever the source
                                // format was.
                                var nm = System.IO.Path.GetFileNameWithoutExtension(item.FullName);
                                var newName = System.IO.Path.Combine(TempFileDirectory, string.Format("{0}{1}", nm, ".jpg"));

                                // Name collisions get a numeric suffix: "photo.jpg", then
                                // "photo-2.jpg", "photo-3.jpg" and so on. After 9999 tries the
                                // loop stops and that last name is used, and FileMode.Create then
                                // replaces any file already there.
                                var i = 1;
                                while (System.IO.File.Exists(newName) && i < 10000)
                                {
                                    i++;
                                    newName = System.IO.Path.Combine(TempFileDirectory, string.Format("{0}-{1}{2}", nm, i, ".jpg"));
                                }

                                IntPtr hBitmap = IntPtr.Zero;
                                BitmapSource img = null;
                                try
                                {
                                    // GetHbitmap creates a separate GDI object from destImg;
                                    // CreateBitmapSourceFromHBitmap makes the WPF copy that the
                                    // encoder uses.
                                    hBitmap = destImg.GetHbitmap();
                                    img = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                                    hBitmap, IntPtr.Zero,
                                                            Int32Rect.Empty,
                                                            BitmapSizeOptions.FromEmptyOptions());
                                }
                                catch (Exception ex)
                                {
                                    LogError("FileOperationImageResize.DoOperationAsync - failed to create a BitmapSource. " +
                                                    ex.Message + Environment.NewLine + ex.ToString());
                                    return false;
                                }
                                finally {
                                    // Runs whether or not the conversion succeeded, so the handle
                                    // is released before encoding starts.
                                    DeleteObject(hBitmap);
                                }

                                var jpegEncoder = new JpegBitmapEncoder();
                                jpegEncoder.QualityLevel = ResizeMaxDimensionQuality;

                                BitmapMetadata md = null;

                                // Metadata comes from the first frame of the original decoder and
                                // is cloned, so editing it below leaves the source frame
                                // untouched.
                                if (frame.Decoder.Frames[0].Metadata != null)
                                {
                                    md = (frame.Decoder.Frames[0].Metadata.Clone() as BitmapMetadata);
                                }

                                // The new frame carries the resized pixels together with the
                                // original metadata and color profile, and no thumbnail.
                                jpegEncoder.Frames.Add(BitmapFrame.Create(img, null, md, frame.ColorContexts));

                                // re-set the image dimesions in the meta data
                                if (jpegEncoder.Frames[0].Metadata is BitmapMetadata)
                                {
                                    var jpegFrameMetaData = (BitmapMetadata)jpegEncoder.Frames[0].Metadata;

                                    // These two EXIF entries are overwritten with the new width
                                    // and height only if the copied metadata already has them;
                                    // they are never added.
                                    if (jpegFrameMetaData.ContainsQuery("/app1/ifd/exif/{ushort=40962}"))
                                        jpegFrameMetaData.SetQuery("/app1/ifd/exif/{ushort=40962}", newWidth);

                                    if (jpegFrameMetaData.ContainsQuery("/app1/ifd/exif/{ushort=40963}"))
                                        jpegFrameMetaData.SetQuery("/app1/ifd/exif/{ushort=40963}", newHeight);
                                }

                                // save the file.
                                using (var file = new FileStream(newName, FileMode.Create, FileAccess.Write))
                                    jpegEncoder.Save(file);

                                LogTrivial("FileOperationImageResize.DoOperationAsync - resized file saved to '{0}'.", newName);
                                // Setting this is the signal of success: the uploader sends
                                // UploadFullName, not FullName.
                                item.UploadFullName = newName;
                            }
                            catch (Exception ex)
                            {
                                // Any failure between drawing and saving makes the task return
                                // false and leaves UploadFullName unchanged.
                                result = false;
                                LogError("FileOperationImageResize.DoOperationAsync - exception during the resize operation. " +
                                                ex.Message + Environment.NewLine + ex.ToString());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors while opening the source or allocating the bitmaps are only logged
                    // here and do not change result.
                    LogError("FileOperationImageResize.DoOperationAsync - exception opening file '{0}'. " +
                                    ex.Message + Environment.NewLine + ex.ToString(), item.FullName);
                }

                return result;
            });

            return task;
        }
    }
}
