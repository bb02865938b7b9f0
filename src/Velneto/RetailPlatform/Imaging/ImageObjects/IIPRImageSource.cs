using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IIPRImageSource : IIPRSource
    {
        IIPRImageInfo TheIIPRImageInfo { get; set; }
        /// <summary>The downloaded file (the high resolution once it is there).</summary>
        string OriginalFileName { get; }
        /// <summary>The safe copy of the file made for an order.</summary>
        string CopiedFileName { get; }
    }
}
