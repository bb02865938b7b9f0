using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// A file image source whose file the kiosk made for the moment (e.g. a frame taken out of a video): disposing
	/// of it deletes the file (implemented by TemporaryFileImageSource).
	/// </summary>
	public interface ITemporaryFileImageSource : IFileImageSource, IDisposable, Velneto.RetailPlatform.Input.IRenderable
	{
	}
}
