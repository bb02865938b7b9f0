namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The small thumbnail cell of the classic twenty-up screens (FormBatchSelectTN20): the thumbnail cell
	/// TN32ImageCellXL under the TN20ImageCell database keys the screens give it.
	/// </summary>
	public class TN20ImageCell : TN32ImageCellXL
	{
	}

	/// <summary>
	/// The twenty-up cell drawn over the group background of the select-by-group screen.
	/// </summary>
	public class TN20TransparentImageCell : TN20ImageCell
	{
		public TN20TransparentImageCell()
		{
			BackColor = System.Drawing.Color.Transparent;
		}
	}
}
