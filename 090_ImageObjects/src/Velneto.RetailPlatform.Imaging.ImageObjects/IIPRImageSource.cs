using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IIPRImageSource : IIPRSource
    {
        IIPRImageInfo TheIIPRImageInfo { get; set; }
    }
}
