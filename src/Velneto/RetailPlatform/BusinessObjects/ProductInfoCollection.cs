using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// The products that the data store offers (BO "ProductInfoCollection", table ProductInfo): their rows, selected
	/// with filters that this collection builds from categories, ordered products and page dimensions.
	/// </summary>
	public class ProductInfoCollection : RowCollection, IProductInfoCollection
	{
		public ProductInfoCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo,
			BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot)
			: base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{
		}

		/// <summary>
		/// The products that the categories <paramref name="categoryNames"/> hold (CategoryToProductXRef).
		/// </summary>
		public IRow[] getProducts(string[] categoryNames)
		{
			return GetRows(true, "ProductIdentifier IN (SELECT ProductIdentifier FROM CategoryToProductXRef WHERE CategoryName IN ("
				+ QuotedList(categoryNames) + "))");
		}

		/// <summary>
		/// A filter that selects the products that the order's products are fulfilled with.
		/// </summary>
		public string BuildFilterWithFulfilledProductIdentifiers(IProductCollection products)
		{
			List<string> identifiers = new List<string>();
			foreach (IRow product in products.FindRows())
			{
				identifiers.Add((string)product["FulfilledProductIdentifier"]);
			}
			return identifiers.Count == 0 ? "" : "ProductIdentifier IN (" + QuotedList(identifiers.ToArray()) + ")";
		}

		/// <summary>
		/// A filter that selects the products whose page is one of <paramref name="dimensions"/> (width and height,
		/// either way round).
		/// </summary>
		public string BuildFilterWithPageDimensions(List<double[]> dimensions)
		{
			List<string> filters = new List<string>();
			foreach (double[] size in dimensions)
			{
				string width = size[0].ToString(CultureInfo.InvariantCulture);
				string height = size[1].ToString(CultureInfo.InvariantCulture);
				filters.Add("(PageWidth = " + width + " AND PageHeight = " + height + ")");
				filters.Add("(PageWidth = " + height + " AND PageHeight = " + width + ")");
			}
			return filters.Count == 0 ? "" : "(" + string.Join(" OR ", filters.ToArray()) + ")";
		}

		public string BuildFilterWithPageDimensions(List<IProdDimensionFilterHelper> dimensions, bool bQueryWithOR = true)
		{
			List<string> filters = new List<string>();
			foreach (IProdDimensionFilterHelper dimension in dimensions)
			{
				filters.Add("(" + dimension.GetFilter() + ")");
			}
			return filters.Count == 0 ? "" : "(" + string.Join(bQueryWithOR ? " OR " : " AND ", filters.ToArray()) + ")";
		}

		/// <summary>
		/// The products that meet every one of <paramref name="filters"/> (empty ones are skipped).
		/// </summary>
		public IRow[] GetRowsWithManyFilters(bool replaceExistingRows, params string[] filters)
		{
			List<string> parts = new List<string>();
			foreach (string filter in filters)
			{
				if (!string.IsNullOrEmpty(filter))
				{
					parts.Add("(" + filter + ")");
				}
			}
			return GetRows(replaceExistingRows, string.Join(" AND ", parts.ToArray()));
		}

		private static string QuotedList(string[] values)
		{
			List<string> quoted = new List<string>();
			foreach (string value in values)
			{
				quoted.Add("'" + value.Replace("'", "''") + "'");
			}
			return string.Join(", ", quoted.ToArray());
		}
	}
}
