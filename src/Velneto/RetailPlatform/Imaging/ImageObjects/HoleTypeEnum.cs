namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// HoleTypeEnum defines whether we're dealing with an image, a text box, or a calendar grid and it's cells.
	/// </summary>
	public enum HoleTypeEnum
	{
		Unknown,
		ImageHole,
		TextBoxHole,
        CalendarGridHole,
        CalendarGridCellHole,
        InputImage = ImageHole,             // the free-form page's spellings
        UserSuppliedText = TextBoxHole
	}
}
