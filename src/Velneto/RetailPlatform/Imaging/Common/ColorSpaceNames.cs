namespace Velneto.RetailPlatform.Imaging.Common
{
	/// <summary>
	/// The static class contains some common color space names.
	/// You may reference any of the properties without constructing
	/// an instance of this class.
	/// </summary>
	public sealed class ColorSpaceNames
	{
		private ColorSpaceNames()
		{ }

		public static readonly string Srgb8 = "sRGB-8";
		public static readonly string CameraRgb12 = "cRGB-12";
		public static readonly string CameraRgb8 = "cRGB-8";
		public static readonly string NifLinear8 = "NIF-8";
		public static readonly string RimmRbg8 = "RIMM-8";
		public static readonly string RimmRbg12 = "RIMM-12";
		public static readonly string Romm12 = "ROMM-12";
		public static readonly string AdobeRGB8 = "AdobeRGB-8";
		public static readonly string PhotoYCC8 = "YCC-8";
		public static readonly string Any = "Any";
		public static readonly string SameAsInput = "SameAsInput";
		public static readonly string Monitor = "Monitor";
	}
}
