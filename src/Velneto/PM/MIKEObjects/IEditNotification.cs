namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Defines an interface for use by the IProductItem objects to notify their
	/// ProductInstance objects of image edits
	/// </summary>
	public interface IEditNotification
	{
		void NotificationOfEdit(string editName, ProductItemIdentifier itemID);
	}
}
