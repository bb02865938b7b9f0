using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>The text categories of the edit screens' labels.</summary>
	public static class LabelTextCategory
	{
		/// <summary>The label under a small (twenty-up) image: the edit screen's effect names and its "more edits" label.</summary>
		public const TextCategory TN20Image = TextCategory.ImageCellLabel;
	}
}
