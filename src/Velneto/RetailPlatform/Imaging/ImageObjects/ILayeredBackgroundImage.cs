namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public interface ILayeredBackgroundImage : ILayeredBackground
	{
		/// <summary/>
		IImageDataSupplier Supplier { get; }
	}
}
