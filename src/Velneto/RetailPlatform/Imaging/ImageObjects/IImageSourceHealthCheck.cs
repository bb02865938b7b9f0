namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Implemented by image sources that want to track if they have lost the
    /// means to render.  This is mostly applicable in client display image supplier scenarios
    /// where we may want to know if we need to requery an image to get a new valid one.
    /// </summary>
    public interface IImageSourceHealthCheck
    {
        /// <summary>
        /// If false, the source is failing, and needs to be replaced.
        /// </summary>
        bool IsOK { get; }
    }
}
