/*
 * Answers the content service's searches in the DLX model. The paged Find filters grouping rows,
 * optionally narrows them to one submitter's retail site, and turns them into either distinct
 * content or the designs of a usage type that hold them. It then counts, sorts and pages the
 * result. The single Find collects a content's classifications from its grouping rows and
 * languages. MakeContentInfo builds each reply record and loads only the related data that the
 * omissions keep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BO = Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.PerformanceLogging;


namespace Velneto.RetailPlatform.ContentService
{
	public partial class Content
	{
		/// <summary>
		/// Return the content whose metadata match all the filters, in the order asked for, from the zero based
		/// startingOffset on; the omissions leave out the parts of each content's information that the caller does not need.
		/// A design usage filter (creative, layout design) finds the designs that hold matching content instead, with the
		/// number of matching content each holds.
		/// </summary>
		public static ContentInfo[] Find(string submitterId, Language language, Filter[] filters, int startingOffset, int numberToReturn, SortType sortBy, Omit omissions, out int totalFound)
		{
			// A matching FIND_END event is logged after the context is disposed.
			ContentService.PerformanceLog.LogEvent(PerformanceEvent.FIND_BEGIN_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.Find!!");

			List<ContentInfo> resultList = new List<ContentInfo>();

			using (BO.DLXEntities DLX = new BO.DLXEntities())
			{
				IQueryable<BO.ContentGrouping> query = DLX.ContentGroupings;
				Nullable<DesignUsageType> designTypeOfInterest;
				List<string> keyWordFilters;
				// The query runs over ContentGroupings, so a content with several grouping rows
				// that match shows up once per row. ApplyFilters also reports a design usage
				// filter and keyword filters, which are applied further down.
				query = query.ApplyFilters(filters, out designTypeOfInterest, out keyWordFilters);

				if (!ContentService.IgnoreSubmitter(submitterId))
				{
					// The caller's submitter id is mapped to the internal one before it is
					// compared with the retail site identifiers.
					submitterId = DLX.MapToInternalSubmitter(submitterId);

					query = query.Where(cg => cg.ContentInfo.ContentInfoRetailSiteXRefs.Any(xref => xref.RetailSite.Identifier == submitterId));
				}

				IQueryable<FindResult> allTypeQuery;
				if (!designTypeOfInterest.HasValue || designTypeOfInterest.Value == DesignUsageType.ContentDesign)
				{
					// Distinct collapses the several grouping rows of one content into a single
					// result.
					allTypeQuery = query.Select(cg => cg.ContentInfo).Distinct().Select(ci => new FindResult
					{
						ContentInfo = ci,
						Vendor = ci.Vendor,
						Designer = ci.Designer
					});
				}
				else
				{
					int t = (int)designTypeOfInterest.Value;

					// Matching rows are joined to the cross references of the wanted design type,
					// then grouped by design, counting distinct content ids. For example, if
					// content A matches through two rows and B through one, both in design D, the
					// join yields (A,D), (A,D), (B,D) and D's count is 2.
					var designCounts = query.Join(DLX.DesignToContentXRefs.Where(xref => xref.DesignType == t), cg => cg.ContentInfo.Id, xref => xref.ContentInfo.Id,
													(cg, xref) => new { ContentInfoId = xref.ContentInfo.Id, DesignIdentifier = xref.DesignIdentifier })
												.GroupBy(anon => anon.DesignIdentifier, anon => anon.ContentInfoId)
												.Select(grouping => new { DesignIdentifier = grouping.Key, ContentCount = grouping.Distinct().Count() });

					// Each design identifier is joined to its own ContentInfo. A design with no
					// ContentInfo record drops out of the result.
					allTypeQuery = designCounts.Join(DLX.ContentInfos, g => g.DesignIdentifier, ci => ci.Identifier,
															(g, ci) => new FindResult
															{
																ContentInfo = ci,
																Vendor = ci.Vendor,
																Designer = ci.Designer,
																ContainedItemCount = g.ContentCount
															});
				}

				if (keyWordFilters != null)
				{
					// A result is kept when any translation whose lookup key is its identifier has
					// upper-cased text containing one of the keywords. This applies to
					// translations in any language.
					allTypeQuery = allTypeQuery.Where(x => DLX.Translations.Where(y => keyWordFilters.Any(t => y.Text.ToUpper().Contains(t)))
														 .Select(y => y.LookupKey)
														 .Contains(x.ContentInfo.Identifier));
				}

				// The total is counted before paging, so it covers every match, not just the page
				// returned.
				totalFound = allTypeQuery.Count();

				if (sortBy == SortType.DEFAULT)
				{
					// DEFAULT resolves to the configured default sort. If that is also DEFAULT, it
					// becomes CONTENT_DATE_DESC.
					sortBy = ContentService.DefaultSortCriteria == SortType.DEFAULT ? SortType.CONTENT_DATE_DESC : ContentService.DefaultSortCriteria;
				}
				switch (sortBy)
				{
					case SortType.CONTENT_DATE_ASC:
						// Ordering by Identifier after the date gives items with equal dates a
						// fixed order. That keeps consecutive Skip/Take pages consistent.
						allTypeQuery = allTypeQuery.OrderBy(x => x.ContentInfo.ContentDate).ThenBy(x => x.ContentInfo.Identifier);
						break;
					case SortType.SUBMITTER_SPECIFIC_DESC:
						allTypeQuery = allTypeQuery.OrderByDescending(x => x.ContentInfo.Popularity).ThenBy(x => x.ContentInfo.Identifier);
						break;
					case SortType.SUBMITTER_SPECIFIC_ASC:
						allTypeQuery = allTypeQuery.OrderBy(x => x.ContentInfo.Popularity).ThenBy(x => x.ContentInfo.Identifier);
						break;
					case SortType.NO_SORT:
						allTypeQuery = allTypeQuery.OrderBy(x => x.ContentInfo.Id);
						break;
					// This branch handles CONTENT_DATE_DESC and any other sort value not listed
					// above.
					default:
						allTypeQuery = allTypeQuery.OrderByDescending(x => x.ContentInfo.ContentDate).ThenBy(x => x.ContentInfo.Identifier);
						break;
				}

				// ToList runs the paged query before the loop, so the extra queries that
				// MakeContentInfo issues on the same context do not overlap it.
				foreach (var found in allTypeQuery.Skip(startingOffset).Take(numberToReturn).ToList())
				{
					var contentInfo = MakeContentInfo(DLX, found.ContentInfo, language, omissions);
					// ContainedItemCount is null in the content branch and is set only for
					// designs.
					contentInfo.MatchingContainedContentCount = found.ContainedItemCount;
					resultList.Add(contentInfo);
				}
			}

			// The end event logs the mapped submitter id when the submitter was not ignored.
			ContentService.PerformanceLog.LogEvent(PerformanceEvent.FIND_END_LOG_EVENT, ContentService.QuotedStringOrNull(submitterId), "Content.Find!!");

			return resultList.ToArray();
		}

		/// <summary>
		/// Returns the content identified by the content identifier: its classifications only (the groups it has and its
		/// languages) or all of its information; refreshContentUpdatedDate also hands back when it was last updated.
		/// </summary>
		public static ContentInfo Find(string submitterId, string contentIdentifier, Language language, bool classificationsOnly = false, bool refreshContentUpdatedDate = false)
		{
			using (var DLX = new BO.DLXEntities())
			{
				// GetContentInfo throws a ContentServiceFault when the content is not found, so bo
				// is never null here.
				var bo = GetContentInfo(DLX, submitterId, contentIdentifier, loadContentGroupings: true);

				// With classificationsOnly the reply carries just the Id, plus the classifications
				// gathered below.
				var contentInfo = classificationsOnly ? new ContentInfo { Id = bo.Identifier } : MakeContentInfo(DLX, bo, language, Omit.NOTHING);

				var classifications = new List<Classification>();
				var linkedClassifications = new List<Classification[]>();
				foreach (var cg in bo.ContentGroupings)
				{
					var rowClassifications = new List<Classification>();
					// the row's groups GROUP0-GROUP5 (a group the row does not have is null)
					foreach (var reference in new[] { cg.Group0Reference, cg.Group1Reference, cg.Group2Reference, cg.Group3Reference, cg.Group4Reference, cg.Group5Reference })
					{
						// Each group reference is loaded first, so that Group0 to Group5 below
						// hold the stored group rather than null.
						if (!reference.IsLoaded)
						{
							reference.Load();
						}
					}
					var groups = new[] { cg.Group0, cg.Group1, cg.Group2, cg.Group3, cg.Group4, cg.Group5 };
					for (int g = 0; g < groups.Length; g++)
					{
						string id = groups[g] == null ? null : groups[g].Identifier;
						if (id != null)
						{
							// The group at index g is named by GroupingType.GROUP0 + g. Index 0
							// gives "TYPE" and index 1 gives "CATEGORY".
							rowClassifications.Add(new Classification { GroupingType = ClassificationName(GroupingType.GROUP0 + g), Id = id });
						}
					}
					// A category and a theme count as linked only when they sit on the same row.
					// That row contributes one pair of them.
					if (rowClassifications.Exists(c => c.GroupingType == "CATEGORY") && rowClassifications.Exists(c => c.GroupingType == "THEME"))
					{
						linkedClassifications.Add(rowClassifications.Where(c => c.GroupingType == "CATEGORY" || c.GroupingType == "THEME").ToArray());
					}
					foreach (var classification in rowClassifications)
					{
						// A type and id already found on an earlier row is not repeated.
						if (!classifications.Exists(c => c.GroupingType == classification.GroupingType && c.Id == classification.Id))
						{
							classifications.Add(classification);
						}
					}
				}
				if (!bo.ContentInfoLanguages.IsLoaded)
				{
					bo.ContentInfoLanguages.Load();
				}
				foreach (var lang in bo.ContentInfoLanguages)
				{
					// Each supported language is added as a "LANGUAGE" classification named by the
					// Language enum.
					classifications.Add(new Classification { GroupingType = "LANGUAGE", Id = ((Language)lang.LanguageCode).ToString() });
				}
				contentInfo.Classifications = classifications.ToArray();
				contentInfo.LinkedClassifications = linkedClassifications.ToArray();
				if (refreshContentUpdatedDate)
				{
					// UpdatedAt is filled in only when asked for and is otherwise left at its
					// default.
					contentInfo.UpdatedAt = bo.UpdatedAt;
				}
				return contentInfo;
			}
		}

		// The classification type of a group (Content.ConvertGroupName the other way).
		private static string ClassificationName(GroupingType group)
		{
			// This is the reverse of ConvertGroupName. Any group without a name here keeps its
			// enum name.
			switch (group)
			{
				case GroupingType.GROUP0: return "TYPE";
				case GroupingType.GROUP1: return "CATEGORY";
				case GroupingType.GROUP2: return "THEME";
				case GroupingType.GROUP3: return "DETAIL";
				case GroupingType.GROUP4: return "FORMAT";
				case GroupingType.GROUP5: return "NUM_PHOTOS";
				default: return group.ToString();
			}
		}

		// The service's information of a content of the DLX model, less the omitted parts.
		private static ContentInfo MakeContentInfo(BO.DLXEntities DLX, BO.ContentInfo bo, Language language, Omit omissions)
		{
			// Vendor and designer are loaded first, so their names can be read below.
			if (!bo.VendorReference.IsLoaded) bo.VendorReference.Load();
			if (!bo.DesignerReference.IsLoaded) bo.DesignerReference.Load();
			var contentInfo = new ContentInfo
			{
				Id = bo.Identifier,
				LocalizedName = bo.Identifier != null ? DLX.Translate(bo.Identifier, language) : null,
				Usage = bo.Usage,
				Class = bo.Class,
				Vendor = (omissions & Omit.VENDOR) != 0 || bo.Vendor == null ? null : bo.Vendor.Name,
				Designer = (omissions & Omit.DESIGNER) != 0 || bo.Designer == null ? null : bo.Designer.Name,
				GlyphURL = makeGlyphURL(bo, language),
				BearsRoyalty = bo.BearsRoyalty,
				Popularity = bo.Popularity,
				Width = !bo.Width.HasValue ? 0 : bo.Width.Value,
				Height = !bo.Height.HasValue ? 0 : bo.Height.Value,
				NumAssetGroups = GetNumAssetGroups(bo.StorageLocation, language),
				TrampData = bo.TrampData,
			};
			// Each related list is loaded and copied only when its part is not omitted. An omitted
			// part stays null in the reply.
			if ((omissions & Omit.PRODUCTS) == 0)
			{
				if (!bo.ContentToProductXRefs.IsLoaded) bo.ContentToProductXRefs.Load();
				contentInfo.ProductIdentifiers = bo.ContentToProductXRefs.Select(x => x.ProductIdentifier).ToArray();
			}
			if ((omissions & Omit.DESIGNS) == 0)
			{
				if (!bo.DesignToContentXRefs.IsLoaded) bo.DesignToContentXRefs.Load();
				contentInfo.Designs = bo.DesignToContentXRefs.Select(x => new DesignRef { Identifier = x.DesignIdentifier, GroupingType = (GroupingType)x.DesignType }).ToArray();
			}
			if ((omissions & Omit.CONTENT_COLLECTIONS) == 0)
			{
				if (!bo.ContentInfoRetailSiteXRefs.IsLoaded) bo.ContentInfoRetailSiteXRefs.Load();
				contentInfo.ContentCollections = bo.ContentInfoRetailSiteXRefs.Select(xref =>
				{
					// The retail site of each cross reference is loaded before its identifier is
					// read.
					if (!xref.RetailSiteReference.IsLoaded) xref.RetailSiteReference.Load();
					return xref.RetailSite.Identifier;
				}).ToArray();
			}
			if ((omissions & Omit.SUPPORTED_LANGUAGES) == 0)
			{
				if (!bo.ContentInfoLanguages.IsLoaded) bo.ContentInfoLanguages.Load();
				contentInfo.SupportedLanguages = bo.ContentInfoLanguages.Select(x => ((Language)x.LanguageCode).ToString()).ToArray();
			}
			return contentInfo;
		}
	}
}
