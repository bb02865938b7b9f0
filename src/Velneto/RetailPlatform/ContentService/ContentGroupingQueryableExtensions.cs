/*
 * Narrows a ContentGrouping query according to an array of Filter objects and returns the narrowed
 * query. A first pass checks the USAGE filters and finds at most one design usage type. A second
 * pass turns each filter into an expression stored under its grouping type, or into an identifier
 * list for language, creative design, layout design, product or keyword filters. Expressions of
 * the same grouping are then ANDed or ORed together. After that, the lists become Where clauses,
 * and default exclusions for design usages and removed content are added last.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
namespace Velneto.RetailPlatform.ContentService
{
	internal static class ContentGroupingQueryableExtensions
	{
		/// <summary>
		/// Cached setting where null means the configuration has not been read yet. Once it is
		/// filled, the getter never reads the configuration again for the life of the process.
		/// </summary>
		internal static Nullable<bool> bEnableFilteringOnRemovedAt = null;
		internal static bool EnableFilteringOnRemovedAt
		{
			get
			{
				if (!bEnableFilteringOnRemovedAt.HasValue)
				{
					bEnableFilteringOnRemovedAt = Cfg.GetBool("ContentService", "EnableFilteringOnRemovedAt", false);
				}

				// Comparing a Nullable with true already gives false when no value is held, so
				// this returns the cached setting as a plain bool.
				if(bEnableFilteringOnRemovedAt == true && bEnableFilteringOnRemovedAt.HasValue)
					return true;
				else
					return false;
			}
		}


		/// <summary>
		/// Cached like the removed-at flag, and it controls both the UPDATEDBEFORE and UPDATEDAFTER
		/// filters.
		/// </summary>
		internal static Nullable<bool> bEnableFilteringOnUpdatedAt = null;
		internal static bool EnableFilteringOnUpdatedAt
		{
			get
			{
				if (!bEnableFilteringOnUpdatedAt.HasValue)
				{
					bEnableFilteringOnUpdatedAt = Cfg.GetBool("ContentService", "EnableFilteringOnUpdatedAt", false);
				}

				if (bEnableFilteringOnUpdatedAt == true && bEnableFilteringOnUpdatedAt.HasValue)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// The designTypeUsageFilter output is the single design usage type parsed from the USAGE
		/// filters, or null if there is none. The translationFilters output collects KEYWORD terms,
		/// or stays null; these are not applied here, so the caller must apply them. With a null
		/// filters array, only the default exclusions at the end are applied.
		/// </summary>
		internal static IQueryable<ContentGrouping> ApplyFilters(this IQueryable<ContentGrouping> query, Filter[] filters, out DesignUsageType? designTypeUsageFilter, out List<string> translationFilters)
		{
			Dictionary<GroupingType, List<Expression<Func<ContentGrouping, bool>>>> orFilterDict = null;
			List<int> languageFilterNums = null;
			List<string> creativeDesignFilters = null;
			List<string> layoutDesignFilters = null;
			List<string> productFilters = null;

			// Every valid design type USAGE will map to its DesignUsageType enum
			bool usageFilterFound = false;
			bool nonDesignTypeUsageFilterFound = false;
			designTypeUsageFilter = null;
			DesignUsageType designTypeFromFilter;
			translationFilters = null;
			bool removedAtFilterFound = false;

			//PreProcess the filters array for ANDed clauses
			if (filters != null)
			{
				foreach (Filter filter in filters)
				{
					if (filter.Grouping == GroupingType.USAGE)
					{
						usageFilterFound = true;
						// The parse ignores case. Ids that do not parse as a DesignUsageType count
						// as non-design usages.
						if (Enum.TryParse<DesignUsageType>(filter.Id, true, out designTypeFromFilter))
						{
							// Repeating the same design type is allowed. Two different design
							// types raise an INVALID_FILTER fault.
							if (designTypeUsageFilter != null && designTypeUsageFilter.Value != designTypeFromFilter)
							{
								throw new FaultException<ContentServiceFault>(
									new ContentServiceFault()
									{
										ErrCode = ContentServiceError.INVALID_FILTER,
										Message = "Cannot include more than one design USAGE type in the same filter"
									});
							}
							else
							{
								designTypeUsageFilter = designTypeFromFilter;
							}
						}
						else
						{
							nonDesignTypeUsageFilterFound = true;
						}
					}
				}

				//Now check if we found any incorrect filter clauses like look at usage filters to see if a design & a non-design type are both specified
				if (usageFilterFound)
				{
					// A design usage mixed with any non-design usage is also rejected with a
					// fault.
					if (nonDesignTypeUsageFilterFound && designTypeUsageFilter != null)
					{
						throw new FaultException<ContentServiceFault>(
							new ContentServiceFault()
							{
								ErrCode = ContentServiceError.INVALID_FILTER,
								Message = "Cannot include design and non-design USAGE types in the same filter"
							});
					}
				}
			}

			//The second pass will consider both ANDed and ORed filter clauses
			if (filters != null)
			{
				foreach (Filter filter in filters)
				{
					Expression<Func<ContentGrouping, bool>> expression = null;
					switch (filter.Grouping)
					{
						case GroupingType.LANGUAGE:
							if (languageFilterNums == null)
							{
								languageFilterNums = new List<int>();
							}
							// Enum.Parse here is case-sensitive and throws ArgumentException for
							// an unknown name, not a service fault. Duplicate languages are kept
							// only once.
							int langIntVal = (int)Enum.Parse(typeof(Language), filter.Id);
							if (!languageFilterNums.Contains(langIntVal))
							{
								languageFilterNums.Add(langIntVal);
							}
							break;
						case GroupingType.PRODUCT:
							// Under a ContentDesign usage filter, the product id is matched
							// against the GROUP9 grouping value instead of product
							// cross-references. The expression is still stored under the PRODUCT
							// key, so it is combined by the rule for PRODUCT.
							if (designTypeUsageFilter != null && designTypeUsageFilter.Value == DesignUsageType.ContentDesign)
							{
								Filter group9Filter = new Filter() { Grouping = GroupingType.GROUP9 };
								expression = Velneto.RetailPlatform.BusinessObjects.Utility.Equal<ContentGrouping, string>(Filter.MapGroupTypeExp(group9Filter.Grouping), filter.Id);
							}
							else
							{
								if (productFilters == null)
								{
									productFilters = new List<string>();
								}
								productFilters.Add(filter.Id);
							}
							break;
						case GroupingType.CREATIVE_DESIGN:
							if (creativeDesignFilters == null)
							{
								creativeDesignFilters = new List<string>();
							}
							creativeDesignFilters.Add(filter.Id);
							break;
						case GroupingType.LAYOUT_DESIGN:
							if (layoutDesignFilters == null)
							{
								layoutDesignFilters = new List<string>();
							}
							layoutDesignFilters.Add(filter.Id);
							break;
						case GroupingType.USAGE:
							// For design usages other than ContentDesign, no expression is added
							// here; the usage exclusion near the end of the method applies
							// instead.
							if (designTypeUsageFilter == null || designTypeUsageFilter.Value == DesignUsageType.ContentDesign)
							{
								expression = Velneto.RetailPlatform.BusinessObjects.Utility.Equal<ContentGrouping, string>(Filter.MapGroupTypeExp(filter.Grouping), filter.Id);
							}
							break;
						// Keeps rows whose mapped date is on or before the given date. Setting
						// removedAtFilterFound suppresses the default RemovedAt == null filter
						// near the end. Convert.ToDateTime throws FormatException on an unparsable
						// id.
						case GroupingType.REMOVED_AT:
							if (ContentGroupingQueryableExtensions.EnableFilteringOnRemovedAt)
							{
								removedAtFilterFound = true;

								// Copy filter into query
								expression = Velneto.RetailPlatform.BusinessObjects.Utility.LessThanOrEqual<ContentGrouping, DateTime>(Filter.MapGroupTypeExpDateTime(filter.Grouping), Convert.ToDateTime(filter.Id));
							}
							break;
						// Inclusive upper bound on the update date. While the flag is off, the
						// filter is silently ignored.
						case GroupingType.UPDATEDBEFORE:
							if (ContentGroupingQueryableExtensions.EnableFilteringOnUpdatedAt)
							{
								// Copy filter into query
								expression = Velneto.RetailPlatform.BusinessObjects.Utility.LessThanOrEqual<ContentGrouping, DateTime>(Filter.MapGroupTypeExpDateTime(filter.Grouping), Convert.ToDateTime(filter.Id));
							}
							break;
						// Inclusive lower bound; combined with UPDATEDBEFORE it forms a date
						// range.
						case GroupingType.UPDATEDAFTER:
							if (ContentGroupingQueryableExtensions.EnableFilteringOnUpdatedAt)
							{
								// Copy filter into query
								expression = Velneto.RetailPlatform.BusinessObjects.Utility.GreaterThanOrEqual<ContentGrouping, DateTime>(Filter.MapGroupTypeExpDateTime(filter.Grouping), Convert.ToDateTime(filter.Id));
							}
							break;
						case GroupingType.KEYWORD:
							if (translationFilters == null)
							{
								translationFilters = new List<string>();
							}
							// Keyword terms are normalized, so " red " becomes "RED", and they are
							// returned instead of being applied to the query.
							translationFilters.Add(filter.Id.ToUpper().Trim());
							break;
						default:
							// Every other grouping type becomes an equality test on the property
							// mapped for that type.
							expression = Velneto.RetailPlatform.BusinessObjects.Utility.Equal<ContentGrouping, string>(Filter.MapGroupTypeExp(filter.Grouping), filter.Id);
							break;
					}
					// Expressions are gathered per grouping type so that several filters of the
					// same type can be combined in the next step.
					if (expression != null)
					{
						if (orFilterDict == null)
						{
							orFilterDict = new Dictionary<GroupingType, List<Expression<Func<ContentGrouping, bool>>>>();
						}
						if (!orFilterDict.ContainsKey(filter.Grouping))
						{
							orFilterDict.Add(filter.Grouping, new List<Expression<Func<ContentGrouping, bool>>>());
						}
						orFilterDict[filter.Grouping].Add(expression);
					}
				}
			}

			if (orFilterDict != null)
			{
				foreach (KeyValuePair<GroupingType, List<Expression<Func<ContentGrouping, bool>>>> keyVal in orFilterDict)
				{
					// For ANDed types, each expression must be met by some grouping of the same
					// ContentInfo. For example, filters A and B require one grouping matching A
					// and another matching B, not one grouping matching both.
					if (Filter.IsANDedGroupingType(keyVal.Key))
					{
						Expression<Func<ContentGrouping, bool>> firstAndClauseFilterExpression = keyVal.Value[0];

						Expression<Func<ContentGrouping, bool>> queryExpr = cg =>
							cg.ContentInfo.ContentGroupings.AsQueryable().Any(firstAndClauseFilterExpression);
						for (int i = 1; i < keyVal.Value.Count; i++)
						{
							// Declared inside the loop so that each lambda captures its own
							// variable instead of a shared one that ends up holding the last
							// expression.
							Expression<Func<ContentGrouping, bool>> nextAndClauseFilterExpression = keyVal.Value[i];

							// create lambda for condition
							Expression<Func<ContentGrouping, bool>> conditionExpr = cg =>
								cg.ContentInfo.ContentGroupings.AsQueryable().Any(nextAndClauseFilterExpression);

							// append condition to existing lambda
							queryExpr = Velneto.RetailPlatform.BusinessObjects.Utility.And<ContentGrouping>(queryExpr, conditionExpr);
						}
						query = query.Where(queryExpr);
					}
					else
					{
						// Other types are ORed, so a row passes if it matches any of the values
						// given for that grouping.
						Expression<Func<ContentGrouping, bool>> queryExpr = keyVal.Value[0];
						for (int i = 1; i < keyVal.Value.Count; i++)
						{
							queryExpr = Velneto.RetailPlatform.BusinessObjects.Utility.Or(queryExpr, keyVal.Value[i]);
						}
						query = query.Where(queryExpr);
					}
				}
			}

			if (languageFilterNums != null)
			{
				// Content passes if any of its languages is among the requested ones.
				query = query.Where(cg => cg.ContentInfo.ContentInfoLanguages.Any(cilang => languageFilterNums.Contains(cilang.LanguageCode)));
			}

			if (creativeDesignFilters != null)
			{
				// With a single identifier, the code compares against a captured string instead of
				// using Contains; the result is the same.
				if (creativeDesignFilters.Count == 1)
				{
					string creativeDesignIdentifier = creativeDesignFilters[0];
					query = query.Where(cg => cg.ContentInfo.DesignToContentXRefs.Any(xref => (creativeDesignIdentifier == xref.DesignIdentifier) && (xref.DesignType == (int)DesignToContentXRefType.CREATIVE_DESIGN)));
				}
				else
				{
					query = query.Where(cg => cg.ContentInfo.DesignToContentXRefs.Any(xref => (creativeDesignFilters.Contains(xref.DesignIdentifier)) && (xref.DesignType == (int)DesignToContentXRefType.CREATIVE_DESIGN)));
				}
			}

			if (layoutDesignFilters != null)
			{
				if (layoutDesignFilters.Count == 1)
				{
					string layoutDesignIdentifier = layoutDesignFilters[0];
					query = query.Where(cg => cg.ContentInfo.DesignToContentXRefs.Any(xref => (layoutDesignIdentifier == xref.DesignIdentifier) && (xref.DesignType == (int)DesignToContentXRefType.LAYOUT_DESIGN)));
				}
				else
				{
					query = query.Where(cg => cg.ContentInfo.DesignToContentXRefs.Any(xref => (layoutDesignFilters.Contains(xref.DesignIdentifier)) && (xref.DesignType == (int)DesignToContentXRefType.LAYOUT_DESIGN)));
				}
			}

			if (productFilters != null)
			{
				if (productFilters.Count == 1)
				{
					string productIdentifier = productFilters[0];
					query = query.Where(cg => cg.ContentInfo.ContentToProductXRefs.Any(xref => productIdentifier == xref.ProductIdentifier));
				}
				else
				{
					query = query.Where(cg => cg.ContentInfo.ContentToProductXRefs.Any(xref => productFilters.Contains(xref.ProductIdentifier)));
				}
			}

			// Design-usage content is hidden when no usage filter was given or when a design usage
			// other than ContentDesign was requested. Rows whose Usage is null are kept.
			if (!usageFilterFound || (designTypeUsageFilter != null && designTypeUsageFilter.Value != DesignUsageType.ContentDesign))
			{
				query = query.Where(cg => cg.ContentInfo.Usage == null || (cg.ContentInfo.Usage != UsageType.CONTENT_DESIGN && cg.ContentInfo.Usage != UsageType.CREATIVE_DESIGN && cg.ContentInfo.Usage != UsageType.LAYOUT_DESIGN));
			}

			if (EnableFilteringOnRemovedAt)
			{
				// With removed-at filtering on and no REMOVED_AT filter, only content never marked
				// as removed is returned.
				if (!removedAtFilterFound)
				{
					query = query.Where(cg => (cg.ContentInfo.RemovedAt == null));
				}
			}

			return query;
		}
	}
}
