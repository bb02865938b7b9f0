namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// The orientation a picture's metadata (EXIF Orientation, values 1 to 8) gives for its stored pixels.
	/// </summary>
	public enum OrientationMetaDatum
	{
		ORIENTATION_UP = 1,
		ORIENTATION_UP_MIRRORED = 2,
		ORIENTATION_UPSIDE_DOWN = 3,
		ORIENTATION_UPSIDE_DOWN_MIRRORED = 4,
		ORIENTATION_ROTATED_90 = 6,
		ORIENTATION_ROTATED_90_MIRRORED = 5,
		ORIENTATION_ROTATED_270 = 8,
		ORIENTATION_ROTATED_270_MIRRORED = 7
	}
}
