/*
 * Reports true only when the EXIF Flash tag parses as an even integer, since bit 0 of that tag
 * marks that the flash fired.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public static class ImageDataSupplierExtensions
    {
        public static bool FlashDefinitelyNotUsed (this IImageDataSupplier imageDataSupplier)
        {
            try
            {
                String exifFlash = imageDataSupplier.GetMetaData("CaptureConditions.Flash.Flash");
                if (null != exifFlash && 0 < exifFlash.Length)
                {
                    // For example, "16" gives true and "25" gives false. Missing, empty or
                    // non-numeric values, or a metadata call that throws, give false.
                    int nFlashValue = Int32.Parse(exifFlash);
                    return (0 == nFlashValue % 2);
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
