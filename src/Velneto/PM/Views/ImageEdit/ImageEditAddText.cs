using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// The justifications of an added text (TextJustification values), as the add-text screens compare a text layer's with them.
	/// </summary>
	public static class ImageEditAddText
	{
		public const int JUSTIFICATION_LEFT = TextJustification.Left;
		public const int JUSTIFICATION_RIGHT = TextJustification.Right;
		public const int JUSTIFICATION_CENTER = TextJustification.Center;
	}
}
