namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The controller of a selection screen that extracts pictures from videos, as the video extraction popup
    /// (VideoExtractionViewPopup, its data context) drives it.
    /// </summary>
    public interface IControllerVideoExtraction
    {
        /// <summary>The frames of the video being extracted from.</summary>
        VideoFrameHelper VideoFrameExtractionHelper { get; }

        /// <summary>Adds the current frame as a picture.</summary>
        void VideoExtractFrame();
    }
}
