namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// The bottom layer of a layered composite: a background image or scene the other layers lie on.
	/// </summary>
	public interface ILayeredBackground : ILayeredObject
	{
	}
}
