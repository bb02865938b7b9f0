using System;
using System.IO;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// A file image source over a file the kiosk made for the moment (e.g. a frame taken out of a video); Dispose
	/// deletes the file (but not when it is itself the copy kept for the order).
	/// </summary>
	[Serializable]
	public class TemporaryFileImageSource : FileImageSource, ITemporaryFileImageSource
	{
		public TemporaryFileImageSource(string sourceFileName, string inputType)
			: base(sourceFileName, inputType)
		{
		}

		public override void Dispose()
		{
			base.Dispose();
			string file = OriginalFileName;
			if (!string.IsNullOrEmpty(file) && !string.Equals(file, CopiedFileName, StringComparison.OrdinalIgnoreCase) && File.Exists(file))
			{
				File.Delete(file);
			}
		}
	}
}
