/*
 * Product info rows, with helpers that fetch rows by category name and build filter strings from
 * fulfilled products or page dimensions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("5D3D631C-81DC-48ef-A9D9-E44CDCCFE7F9")]
	public interface IProductInfoCollection : IRowCollection
	{
		IRow[] getProducts(string[] categoryNames);

		string BuildFilterWithFulfilledProductIdentifiers(IProductCollection products);

		[ComVisible(false)]
		string BuildFilterWithPageDimensions(List<double[]> dimensions);

		/// <summary>
		/// bQueryWithOR defaults to true; this overload and the one above are hidden from COM.
		/// </summary>
		[ComVisible(false)]
		string BuildFilterWithPageDimensions(List<IProdDimensionFilterHelper> dimensions, bool bQueryWithOR = true);

		IRow[] GetRowsWithManyFilters(bool replaceExistingRows, params string[] filters);
	}
}
