namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The picture cell of the classic border, photo book and social print composition screens: the collage cell
	/// TNCollageCellXL under the database keys those screens give it.
	/// </summary>
	public class TNCollageCell : TNCollageCellXL
	{
	}
}
