namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The single large cell of the one-up selection screens (FormBatchSelectTN1XL): the thumbnail cell
	/// TN8ImageCellXL whose picture the screen can hide.
	/// </summary>
	public class TN1ImageCellXL : TN8ImageCellXL
	{
		/// <summary>
		/// Shows the cell without its picture.
		/// </summary>
		public void HidePicture()
		{
			PictureVisible = false;
		}
	}

	/// <summary>
	/// The one-up cell of the classic screens (FormBatchSelectTN1, FormBatchCustomSelect2).
	/// </summary>
	public class TN1ImageCell : TN1ImageCellXL
	{
	}
}
