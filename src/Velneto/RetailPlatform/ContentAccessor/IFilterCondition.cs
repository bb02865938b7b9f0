/*
 * Declares a filter condition as a grouping type paired with an id.
 */
using System;

namespace Velneto.RetailPlatform.ContentAccessor
{
	public interface IFilterCondition
	{
		ContentGroupingType GroupingType { get; }
		/// <summary>
		/// 
		/// </summary>
		/// <value>The id.</value>
		String Id { get; }
	}
}
