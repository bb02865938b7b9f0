using System.Drawing;
using System;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public interface IVideoSource : 
        Velneto.RetailPlatform.Input.ISource2, 
        Velneto.RetailPlatform.Input.ISource3,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertObject,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertProductInput,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IHaveMetadataOnImageItems,
        Velneto.RetailPlatform.ShoppingCart.Conversion.ILoadFromBusinessObject,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertToROXObject,
        Velneto.RetailPlatform.ShoppingCart.Conversion.IConvertToROXProductInput,
        Velneto.RetailPlatform.ShoppingCart.Conversion.ILoadFromROXObject<ROX.Source>,
        IArchivable,
        IArchivableWithBoost,
        Velneto.RetailPlatform.Input.IRenderable,
        Velneto.RetailPlatform.ShoppingCart.Conversion.ISaveToArchiveItem,
        Velneto.RetailPlatform.ShoppingCart.Conversion.ISummarize,
        Velneto.RetailPlatform.Input.ITraitCollection
    {
        /// <summary>
        /// Close the video source and any data sources it holds.
        /// </summary>
        void Close();

        /// <summary>
        /// Get the duration of the video.  No assurance is made that
        /// this is completely accurate.  This is to set expectations
        /// about the length of the video.
        /// </summary>
        TimeSpan Duration { get; }

        /// <summary>
        /// takes the approximate elapsed time of the specified frame
        /// </summary>
        TimeSpan ElapsedTime(int frameNumber);

        /// <summary>
        /// Extract a frame from the source.  The process of
        /// extraction occurs outside of the imaging chain, so no
        /// transforms are applied.  The API may not be supported
        /// on all video sources.
        /// </summary>
        ITemporaryFileImageSource ExtractFrame(int frameNumber);

        /// <summary>
        /// corresponding filename for the frame number extracted by ExtractFrame()
        /// </summary>
        string FileNameForFrame(int frameNumber);
        /// <summary>
        /// directory or extraction file prefix where frames would be placed
        /// </summary>
        string FrameExtractionDirectory { get; }
        /// <summary>
        /// returns true of the ExtractFrame API is usable.
        /// </summary>
        bool FrameExtractionSupported { get; }

        /// <summary>
        /// For debugging purposes.  Try to get the best precision possible of
        /// the frame rate of the video.  Not meant for production purposes.
        /// </summary>
        double FrameRate { get; }

        /// <summary>
        /// The chain to render a specific frame within the video.  The
        /// interface is not designed for production purposes, as
        /// there is no caching of this video source or the chain.
        /// </summary>
        Velneto.RetailPlatform.Imaging.Transforms.ITransform GetChainForFrame(string colorSpace, ImageSize res, string editExclusions, int frameNumber);

        /// <summary>
        /// Use an image bigger on desktop.
        /// </summary>
        /// <returns></returns>
        Image GetFrameImage(int frameNumber);

        /// <summary>
        /// Retrieves the specified frame or attempts to retrieve a frame as  closee as possible in the given direction.
        /// </summary>
        /// <param name="frameNumber"></param>
        /// <param name="direction"></param>
        /// <param name="actualFrameNumber"></param>
        /// <returns></returns>
        Image GetIFrameImage(int frameNumber, iFrameDirection direction, out int actualFrameNumber);
        /// <summary>
        /// Retrieve an image that may be close to the desired frame number be allows the video source to avoid returning a frame
        /// that requires a lot of decompression or manipulation in order to be rendered.  This is most often overridden to
        /// return a post-IFrame image.  actualFrameNumber will contain the frame number of the rendered frame in this case
        /// </summary>
        /// <param name="frameNumber"></param>
        /// <param name="actualFrameNumber"></param>
        /// <returns></returns>
        Image GetQuickFrameImage(int frameNumber, out int actualFrameNumber);

        /// <summary>
        /// The total number of frames in the video source.
        /// </summary>
        int NumberOfFrames { get; }

        /// <summary>
        /// open the video source.
        /// </summary>
        void Open();

        /// <summary>
        /// Video orientation.  Check this against what the encoding 
        /// for the video says it should be.
        /// </summary>
        Orientation? Orientation { get; set; }

        string Codec { get; }
        string Format { get; }
    }
}
