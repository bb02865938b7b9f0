using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// A provider of image meta data.
    /// </summary>
    public interface IImageDataSupplier
    {
        /// <summary>
        /// Gets the height of the image.
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets the width of the image.
        /// </summary>
        double Width { get; }

        /// <summary>
        /// Gets the region of interest for an image.
        /// </summary>
        Roi RegionOfInterest { get; set; }

        /// <summary>
        /// Gets the orientation of an image.
        /// </summary>
        Orientation Orientation { get; }

        /// <summary>
        /// Gets the metadata associated with this image.
        /// Potential keyNames are TBD; for now, no keys are defined.  Moving forward, Cosmos may
        /// choose to expose metadata captured by the original camera meta data.
        /// Ultimately the keyNames list may be implementation specific.
        /// </summary>
        /// <param name="keyName">The name of the meta data to retrieve.</param>
        /// <returns>The string representation of the meta data.</returns>
        string GetMetaData(string keyName);

        /// <summary>
        /// Gets the capture device type of the source of this image data.
        /// </summary>
        DeviceSourceType CaptureDeviceType { get; }

        /// <summary>
        /// This is similar to CaptureDeviceType
        /// </summary>
        string InputTypeIdentifier { get; }

        /// <summary>
        /// The image data supplier supplying image data to this instance
        /// of the IImageDataSupplier.  Can be null for the bottom
        /// image data supplier in a topeline.
        /// </summary>
        IImageDataSupplier Supplier { get; }

        /// <summary>
        /// Dump an image graph into an external (dot) file for debugging.
        /// </summary>
        /// <param name="filename">The filename to save the dumped graph.</param>
        /// <param name="resolution">The resolution to generate.</param>
        void DumpGraph(string filename, ImageSize resolution);

        /// <summary>
        /// Returns a set of dimensions for all available resolutions.
        /// </summary>
        /// <returns></returns>
        ImageSize[] GetAvailableResolutions();

        double ProductInputHeight { get; }
        double ProductInputWidth { get; }
    }
}
