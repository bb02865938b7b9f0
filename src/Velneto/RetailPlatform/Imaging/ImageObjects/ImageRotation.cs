namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public enum ImageRotation
	{
		/// <summary/>
		Rotate_0 = 0,
		/// <summary/>
		Rotate_90 = 90,
		/// <summary/>
		Rotate_180 = 180,
		/// <summary/>
		Rotate_270 = 270
	}
}
