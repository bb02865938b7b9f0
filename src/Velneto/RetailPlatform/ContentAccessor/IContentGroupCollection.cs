/*
 * Declares a read-only, indexable, enumerable collection of content groups for one language and
 * filter list, arranged by the grouping types it exposes.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using static Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache;

namespace Velneto.RetailPlatform.ContentAccessor
{
	public interface IContentGroupCollection : IEnumerable<IContentGroup>
	{
		String Language { get; }
		List<IFilterCondition> Filters { get; }
		ContentGroupingType[] GroupingTypes { get; }


		/// <summary>
		/// This is separate from Count, which matches the range of the group indexer.
		/// </summary>
		Int32 ContentCount { get; }


		Int32 Count { get; }


		IContentGroup this[Int32 index] { get; }

		ISupplyRenderables NewRenderableSupplier();
    }
}
