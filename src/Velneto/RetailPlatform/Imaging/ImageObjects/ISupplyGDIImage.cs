using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public interface ISupplyGDIImage
	{
        /// <summary/>
        Image GetGDIImage();
	}
}
