using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	//----------------------------------------------------------------------------------------
	/// <summary>
	/// VERY IMPORTANT: IFileImageSource'd resource-backed user-supplied overlays must acknowledge ROIs
	/// !!! in the actual current domain - otherwise that layer will not scale appropriately - See Image.Roi painter quirks.
	/// !!! ALL instances must indeed explicitly obey this rule until we move to a PCD host-domain products world!
	/// </summary>
	public interface IFileImageSource : IImageSource3, IImageSource2, 
        IImageResolutionSupplier, IImageDataSupplier, 
        IApplyMaskGenerator, ISupplyMaskEditor, IGetChains, IInitTransforms2
	{
		Roi Roi { get; set; }
	}
}
