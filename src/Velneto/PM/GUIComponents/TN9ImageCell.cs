namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The thumbnail cell of the classic nine-up select-one screen (FormFileInputSelectOne): the thumbnail cell
	/// TN8ImageCellXL under the database keys the screen gives it.
	/// </summary>
	public class TN9ImageCell : TN8ImageCellXL
	{
	}
}
