namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// A graphic (a piece of creative content with its mask) laid on a layered composite (implemented by LayeredGraphic).
	/// </summary>
	public interface ILayeredGraphic : ILayeredObject, ILayeredCreativeContent
	{
	}
}
