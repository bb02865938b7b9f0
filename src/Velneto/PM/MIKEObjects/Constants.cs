namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Constants of the MIKE objects' users.
	/// </summary>
	public static partial class Constants
	{
		/// <summary>
		/// The customer's answer to a yes/no/cancel dialog, as the dialog's ButtonPressed gives it
		/// (e.g. the photo book's add page dialog: YES adds a blank page, NO a page with a new layout).
		/// </summary>
		public static class UserChoice
		{
			public const int YES = 0;
			public const int NO = 1;
			public const int CANCEL = 2;
		}

		/// <summary>
		/// The UIP State keys the collage and photo book compositions read, by name (e.g. ProductUsage: the
		/// product usage the packages screen sets, "photobooklandscape", "photobookportrait"...).
		/// </summary>
		public enum CollageState
		{
			ProductUsage
		}
	}
}
