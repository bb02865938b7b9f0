namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// A background made from a scene (implemented by LayeredBackgroundScene).
	/// </summary>
	public interface ILayeredBackgroundScene : ILayeredBackground
	{
	}
}
