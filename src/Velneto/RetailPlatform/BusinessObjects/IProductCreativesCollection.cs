/*
 * Looks up product creative rows, either all of them or by order and product, and reads a creative
 * id.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
	public interface IProductCreativesCollection : IRowCollectionBase
	{
		IRow[] GetRows();
		IRow[] GetRows(object orderId, object productId);
		string GetCreativeId(object orderId, object productId);
	}
}
