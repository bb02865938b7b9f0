using System;
using System.Data;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// The products of an order (BO "ProductCollection"): finds a product by its id and clones one (IProductCollection).
	/// </summary>
	public class ProductCollection : RowCollection, IProductCollection
	{
		public ProductCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo,
			BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot)
			: base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{
		}

		public IRow FindProduct(object productId)
		{
			IRow product = TryToFindProduct(productId);
			if (product == null)
			{
				throw new Exception("Product " + productId + " is not in " + IdString + "!");
			}
			return product;
		}

		public IRow TryToFindProduct(object productId)
		{
			IRow[] rows = FindRows(m_boInfo.m_tableInfo.m_idColumnName + " = '" + Convert.ToString(productId).Replace("'", "''") + "'");
			return rows.Length == 0 ? null : rows[0];
		}

		/// <summary>
		/// A copy of the product in the same order (the data store makes it), added to this collection.
		/// </summary>
		public IRow CloneProduct(IRow productToClone)
		{
			Row clone = m_factory.CloneProduct((Row) productToClone);
			AddRow(clone);
			return clone;
		}
	}
}
