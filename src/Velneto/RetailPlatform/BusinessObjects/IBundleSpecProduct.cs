/*
 * A product row that exposes a multi-page product's parts, bundle parts and additional parts as
 * lists of rows.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[ComVisible(false)]
	public interface IBundleSpecProduct : IRow
	{
		List<IRow> MultiPageProductParts { get; }
		/// <summary>
		/// Each InMemory variant takes the product collection to draw the parts from, rather than
		/// using the property.
		/// </summary>
		List<IRow> MultiPageProductPartsInMemory(IRowCollectionBase productCollection);
		List<IRow> MultiPageProductBundleParts { get; }
		List<IRow> MultiPageProductBundlePartsInMemory(IRowCollectionBase productCollection);
		List<IRow> MultiPageProductAdditionalParts { get; }
		List<IRow> MultiPageProductAdditionalPartsInMemory(IRowCollectionBase productCollection);
	}
}
