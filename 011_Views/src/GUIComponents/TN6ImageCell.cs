namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The thumbnail cell of the classic six-up selection screens (FormBatchSelectTN6,
	/// FormBatchSelectThumbMulti): picture, selection icon, quantity and edits buttons of the
	/// thumbnail cell TN8ImageCellXL, under the TN6ImageCell database keys the screens give it.
	/// </summary>
	public class TN6ImageCell : TN8ImageCellXL
	{
	}
}
