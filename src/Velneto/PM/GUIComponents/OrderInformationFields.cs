namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The order information fields of the classic (1024x768) preview and selection screens: order total,
	/// pictures, prints ordered and remaining, most selectable. The same fields as the XL screens'
	/// OrderInformationFieldsXL; the classic screens size and place it.
	/// </summary>
	public class OrderInformationFields : OrderInformationFieldsXL
	{
		/// <summary>
		/// The XL fields' layout (421x175) at the classic screens' size (276x128).
		/// </summary>
		public OrderInformationFields()
		{
			Scale(new System.Drawing.SizeF(276f / 421f, 128f / 175f));
		}
	}
}
