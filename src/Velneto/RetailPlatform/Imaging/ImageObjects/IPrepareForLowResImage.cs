using IMXCOMIMAGESOURCECTRLLib;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Used by image sources to allow clients to obtain a low-resolution version of the
    /// image for use in viewers.  How the low-resolution image is generated and stored
    /// is defined by the implementation.  The method must be called before retrieving
    /// the file names of any low-res artifacts.
    /// </summary>
    public interface IPrepareForLowResImage
    {
        /// <summary>
        /// Called by the client to request that the low-res image get generated so the
        /// client can inspect it.  After calling this, the LowResFileName may contain a valid
        /// file containing the low-res image.
        /// </summary>
        void PrepareForLowResImage();

        /// <summary>
        /// filename of the low-resolution image.  After calling PrepareForLowResImage,
        /// this file value may contain a valid filename, or it may return null.
        /// If this is null after PrepareForLowResImage, then the image is too small to
        /// just use the source image as the low-res image.  LowResFileName should return
        /// the filename of the source.
        /// </summary>
        string LowResFileName { get; }

        /// <summary>
        /// filename for the TIFF file associated with the low-resolution image.  This could be
        /// used for MTA or printing purposes
        /// </summary>
        string LowResAssociatedFileName { get; }
    }
}
