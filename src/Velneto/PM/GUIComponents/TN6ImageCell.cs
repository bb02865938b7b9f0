namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The thumbnail cell of the classic six-up selection screens (FormBatchSelectTN6,
	/// FormBatchSelectThumbMulti): picture, selection icon, quantity and edits buttons of the
	/// thumbnail cell TN8ImageCellXL, under the TN6ImageCell database keys the screens give it.
	/// </summary>
	public class TN6ImageCell : TN8ImageCellXL
	{
		/// <summary>
		/// The XL cell's layout at the classic screens' size: three cells a row left of their buttons.
		/// </summary>
		public TN6ImageCell()
		{
			Scale(new System.Drawing.SizeF(0.7f, 0.7f));
		}
	}
}
