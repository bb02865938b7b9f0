namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Used by image sources to allow clients to obtain a optionaly sub-sampled version of the
    /// image for use in viewers.  How the low-resolution image is generated and stored
    /// is defined by the implementation.  The method must be called before retrieving
    /// the file names of any low-res artifacts.
    /// </summary>
    public interface ISubsampledImage
    {
        /// <summary>
        /// low resolution image that will be subsampled
        /// </summary>
        IImageSource SourceImage { get; set; }

        /// <summary>
        /// filename of the subsampled thumb
        /// </summary>
        string Filename { get; set; }

        /// <summary/>
        int Width { get; set; }

        /// <summary/>
        int Height { get; set; }

        /// <summary>
        /// needs to create a new subsampled image using source_image and target size
        /// </summary>
        /// <param name="nOrderID"></param>
        bool DoSubsampling(int nOrderID);
    }
}
