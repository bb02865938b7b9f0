/*
 * Answers a faceted-count query: for each requested grouping type, it lists the distinct grouping
 * values among the filtered content and how many content items fall under each. Find builds one
 * IQueryable from the filters, the submitter's retail site and keyword translations, all inside
 * one DLXEntities context. For each grouping it adds a query that groups on that grouping's value
 * and runs it with ToList. The rows become localized GroupInfo entries with glyph URLs and are
 * sorted by that grouping's sort rule. The per-grouping lists are appended in request order, and
 * uniqueItems reports the distinct item count over the whole filtered set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PerformanceLogging;

namespace Velneto.RetailPlatform.ContentService
{
    public class ContentGroupings
    {
        /// <summary>
        /// Returns one flat array holding the groups of every requested grouping type, in the order
        /// the types appear in groupsToGet. When designUsage is set to something other than
        /// ContentDesign, counts are taken over the linked design content items rather than the
        /// filtered content itself.
        /// </summary>
        public static GroupInfo[] Find(string submitterId, Language language, Filter[] filters,
            GroupingType[] groupsToGet, out int uniqueItems, bool metricTranslations = false)
        {
            // The Enter event here and the Exit event just before return carry the same message
            // text, so the two can be paired when timing the whole call.
            ContentService.PerformanceLog.LogEvent(PerformanceEvent.Enter, ContentService.QuotedStringOrNull(submitterId),
                string.Format("ContentGroupings.Find~Language={0}, Filters=<{1}>," +
                            " GroupsToGet=<{2}>",
                            language, ContentService.Summarize(filters), ContentService.Summarize(groupsToGet)));
            // allGroups collects the output of every grouping. cGroups is a scratch list that is
            // cleared and reused once per grouping.
            var allGroups = new List<GroupInfo>();
            var cGroups = new List<GroupInfo>();
            uniqueItems = 0;

            using (var dlx = new DLXEntities())
            {
                DesignUsageType? designUsage;
                List<string> keyWordFilters;
                // ApplyFilters narrows the query and also reports two things through out
                // parameters: the design usage the filters asked for, and any keyword terms. Both
                // are used further down.
                var groups = dlx.ContentGroupings.Select(cg => cg).ApplyFilters(filters, out designUsage, out keyWordFilters);

                // A submitter that is not ignored is mapped to its internal identifier first.
                // Content is then kept only if it is cross-referenced to a retail site with that
                // identifier.
                if (!ContentService.IgnoreSubmitter(submitterId))
                {
                    submitterId = dlx.MapToInternalSubmitter(submitterId);
                    groups = groups.Where(cg => cg.ContentInfo.ContentInfoRetailSiteXRefs.Any(xref => xref.RetailSite.Identifier == submitterId));
                }

                if (keyWordFilters != null)
                {
                    // Keeps a grouping only when its content identifier is the LookupKey of some
                    // translation whose text contains at least one keyword. The translation text
                    // is upper-cased before Contains, so a keyword matches only through its
                    // upper-case form.
                    groups =
                           from x in groups
                           where
                               dlx.Translations
                                   .Where(
                                       y =>
                                       keyWordFilters.Any(
                                           t => y.Text.ToUpper().Contains(t)))
                                   .Select(y => y.LookupKey)
                                   .Contains(x.ContentInfo.Identifier)
                           select x;
                }

                ContentService.PerformanceLog.LogEvent(PerformanceEvent.Enter, ContentService.QuotedStringOrNull(submitterId),
                                        "ContentGroupings.Find.SelectDistinct");

                // designType stays null for legacy (ContentDesign) usage. Every later branch that
                // reads designType.Value is guarded by the same non-legacy test, so it is only
                // read when it has been set.
                int? designType = null;
                if (designUsage == null || designUsage == DesignUsageType.ContentDesign)
                {
                    // For legacy usage, uniqueItems is the number of distinct ContentInfo rows
                    // behind the filtered groupings. Several groupings pointing at one content
                    // item count once.
                    uniqueItems = groups.Select(g => g.ContentInfo).Distinct().Count();
                }
                else
                {
                    designType = (int)designUsage.Value;
                    // For other design usages, uniqueItems counts distinct design identifiers
                    // linked to the filtered content through cross-references of the matching
                    // design type. Two content items sharing one design count once.
                    uniqueItems =
                        (
                            from cg in groups
                            from xref in cg.ContentInfo.DesignToContentXRefs.Where(dcx => dcx.DesignType == designType.Value)
                            select xref.DesignIdentifier
                        ).Distinct().Count();
                }

                ContentService.PerformanceLog.LogEvent(PerformanceEvent.Exit, ContentService.QuotedStringOrNull(submitterId),
                                        string.Format("ContentGroupings.Find.SelectDistinct~UniqueItems={0}",
                                                      uniqueItems));

                // Each pass builds a different query over the same filtered groups. Nothing runs
                // against the database until ToList is called below.
                foreach (var groupToGet in groupsToGet)
                {
                    ContentService.PerformanceLog.LogEvent(PerformanceEvent.Enter, ContentService.QuotedStringOrNull(submitterId),
                                            string.Format("ContentGroupings.Find.GroupBy({0})",
                                                          groupToGet));

                    IQueryable<GroupQueryResult> groupsAll = null;

                    switch (groupToGet)
                    {
                        case GroupingType.PRODUCT:
                            {
                                // A left join from content to its product cross-references.
                                // Content with no product still yields one row with a null
                                // ProductIdentifier, so it lands in a null-keyed group instead of
                                // vanishing.
                                var cntToProds = from cg in groups
                                                 join e in dlx.ContentToProductXRefs on cg.ContentInfo.Id equals
                                                     e.ContentInfo.Id into grp
                                                 from xref in grp.DefaultIfEmpty()
                                                 select new { ContentInfoId = cg.ContentInfo.Id, ProductIdentifier = ((xref != null) ? xref.ProductIdentifier : null) };

                                if (designUsage != null && designUsage != DesignUsageType.ContentDesign)
                                {
                                    // Swaps each content id for the id of the ContentInfo whose
                                    // Identifier equals a linked design identifier, keeping the
                                    // product. Product counts then count design items, for example
                                    // two content rows linked to one design under product P
                                    // collapse to one.
                                    cntToProds = from r in cntToProds
                                                 join x in dlx.DesignToContentXRefs.Where(dcx => dcx.DesignType == designType.Value) on r.ContentInfoId equals
                                                     x.ContentInfo.Id
                                                 select new { x.DesignIdentifier, r.ProductIdentifier } into j
                                                 join ci in dlx.ContentInfos on j.DesignIdentifier equals ci.Identifier
                                                 select new { ContentInfoId = ci.Id, ProductIdentifier = j.ProductIdentifier };
                                }

                                // Groups content ids by product, and Distinct keeps a content id
                                // reached through several rows from being counted twice.
                                // RollOffDayOfYear is always null for product groups.
                                groupsAll = from anon in cntToProds
                                            group anon.ContentInfoId by new GroupQueryResultKey()
                                                {
                                                    GroupIdentifier = anon.ProductIdentifier,
                                                    RollOffDayOfYear = null
                                                }
                                                into grouping
                                                select
                                                    new GroupQueryResult()
                                                        {
                                                            Key = grouping.Key,
                                                            ContentCount = grouping.Distinct().Count()
                                                        };

                                break; }
                        case GroupingType.CONTENT_DESIGN:
                        case GroupingType.CREATIVE_DESIGN:
                        case GroupingType.LAYOUT_DESIGN:
                            // Design groupings are refused for non-legacy design usage. The caller
                            // receives an INVALID_FILTER fault before any query runs.
                            if (designUsage != null && designUsage != DesignUsageType.ContentDesign)
                            {
                                var f = new ContentServiceFault {ErrCode =  ContentServiceError.INVALID_FILTER, Message  = "Cannot group non-legacy designs by design"};
                                throw new FaultException<ContentServiceFault>(f);
                            }

                            // The grouping type's numeric enum value is used as the DesignType to
                            // match. This means each design grouping reads only cross-references
                            // of its own type.
                            var cntToXref = from cg in groups
                                            join xref in dlx.DesignToContentXRefs.Where(dcx => dcx.DesignType == (int)groupToGet)
                                                on cg.ContentInfo.Id equals xref.ContentInfo.Id into xrefs
                                            select new { ContentInfoId = cg.ContentInfo.Id, DesignXrefs = xrefs };


                            // Flattens the group join. Content with no design of this type gives
                            // one row with a null DesignIdentifier, which plays the same role as
                            // the null product above.
                            var groupsAllFromDB = from g in cntToXref
                                                    from cg in g.DesignXrefs.DefaultIfEmpty()
                                                    select new { ContentInfoId = g.ContentInfoId, DesignIdentifier = ((cg != null) ? cg.DesignIdentifier : null) };

                            // Groups content ids by design identifier and counts distinct ids per
                            // design.
                            groupsAll = from anon in groupsAllFromDB
                                        group anon.ContentInfoId by new GroupQueryResultKey()
                                        {
                                            GroupIdentifier = anon.DesignIdentifier,
                                            RollOffDayOfYear = null
                                        } into grouping
                                        select
                                            new GroupQueryResult()
                                            {
                                                Key = grouping.Key,
                                                ContentCount = grouping.Distinct().Count()
                                            };

                            break;
                        case GroupingType.GROUP0:
                        case GroupingType.GROUP1:
                        case GroupingType.GROUP2:
                        case GroupingType.GROUP3:
                        case GroupingType.GROUP4:
                        case GroupingType.GROUP5:
                        case GroupingType.GROUP6:
                        case GroupingType.GROUP7:
                        case GroupingType.GROUP8:
                        case GroupingType.GROUP9:
                        case GroupingType.LANGUAGE:
                        case GroupingType.USAGE:
                        case GroupingType.CLASS:
                        case GroupingType.VENDOR:
                        case GroupingType.DESIGNER:
                        case GroupingType.ASPECT_RATIO:
                            // By default each filtered grouping row is used directly.
                            var groupings = groups;
                            if (Filter.IsANDedGroupingType(groupToGet)) // needed to uniquefy multiple subjects or props.
                            {
                                // For grouping types that Filter marks as AND-ed, every grouping
                                // of each matching content item is taken instead of only the
                                // matching row. This way all of that item's values of this type
                                // are counted, not just those that passed the filter.
                                groupings = from cg1 in groups
                                            from cg2 in cg1.ContentInfo.ContentGroupings
                                            select cg2;
                            }

                            // Filter supplies the projection that turns a grouping row into a
                            // ContentPropertyValue (content id, value, roll-off day) for this
                            // grouping type.
                            var contentInfo = Filter.MapGroupTypeToContentPropertyValueExp(groupToGet);
                            var propertyValues = groupings.Select(contentInfo);

                            if (designUsage != null && designUsage != DesignUsageType.ContentDesign)
                            {
                                // Same design remapping as in the product case, carrying the
                                // property value and roll-off day over to the design's ContentInfo
                                // id.
                                propertyValues = from r in propertyValues
                                                 join x in dlx.DesignToContentXRefs.Where(dcx => dcx.DesignType == designType.Value) on r.ContentInfoId equals
                                                     x.ContentInfo.Id
                                                 select new { x.DesignIdentifier, r.PropertyValue, r.RollOffDayOfYear } into j
                                                 join ci in dlx.ContentInfos on j.DesignIdentifier equals ci.Identifier
                                                 select new ContentPropertyValue
                                                            {
                                                                ContentInfoId = ci.Id,
                                                                PropertyValue = j.PropertyValue,
                                                                RollOffDayOfYear = j.RollOffDayOfYear
                                                            };
                            }

                            // Groups by value together with roll-off day and counts distinct
                            // content ids. The anonymous wrapper compares by its ContentInfoId
                            // member, so Distinct removes repeated ids.
                            groupsAll =
                                from contentpropval in propertyValues
                                group new { contentpropval.ContentInfoId } by new GroupQueryResultKey()
                                    {
                                        GroupIdentifier = contentpropval.PropertyValue,
                                        RollOffDayOfYear = contentpropval.RollOffDayOfYear
                                    }
                                into grouping
                                select
                                    new GroupQueryResult()
                                    {
                                        Key = grouping.Key,
                                        ContentCount = grouping.Distinct().Count()
                                    };
                            break;
                        default:
                            break; // won't happen due to prior validation of the request
                    }

                    // Runs the query built for this grouping against the database.
                    var groupsFoundInDB = groupsAll.ToList();

                    ContentService.PerformanceLog.LogEvent(PerformanceEvent.Exit, ContentService.QuotedStringOrNull(submitterId),
                                            string.Format("ContentGroupings.Find.GroupBy({0})",
                                                          groupToGet));

                    // Clearing is safe because AddRange at the end of the previous pass already
                    // copied the references into allGroups.
                    cGroups.Clear();
                    foreach (var g in groupsFoundInDB)
                    {
                        ContentService.PerformanceLog.LogEvent(PerformanceEvent.Enter, ContentService.QuotedStringOrNull(submitterId),
                                                string.Format("ContentGroupings.Find.AddingGroupInfo({0})",
                                                              g.Key));
                        // Reset for every group so that the translations reported by Translate for
                        // this key are not carried over from the previous group.
                        string translationsUsed = null;
                        cGroups.Add(
                            new GroupInfo
                                {
                                    Grouping = groupToGet,
                                    ContentCount = g.ContentCount,
                                    Id = g.Key.GroupIdentifier,
                                    LocalizedName = dlx.Translate(g.Key.GroupIdentifier, language, ref translationsUsed),
                                    GlyphURL = CreateGroupGlyphURL(g.Key.GroupIdentifier, language),
                                    RollOffDayOfYear = g.Key.RollOffDayOfYear
                                });
                        // translationsUsed is filled by Translate through ref and stored on the
                        // entry just added, which is the one Last returns.
                        cGroups.Last().MetricLocalizedName = translationsUsed;

                        ContentService.PerformanceLog.LogEvent(PerformanceEvent.Exit, ContentService.QuotedStringOrNull(submitterId),
                                                string.Format("ContentGroupings.Find.AddingGroupInfo({0})",
                                                              g.Key));
                    }

                    ContentService.PerformanceLog.LogEvent(PerformanceEvent.Enter, ContentService.QuotedStringOrNull(submitterId),
                                            string.Format("ContentGroupings.Find.SortGroupInfos({0})",
                                                          groupToGet));

                    // now sort these for this grouping
                    switch (Filter.GetSortTypeWhenGrouping(groupToGet))
                    {
                        // The comparer is handed dlx, so this sort must run while the context is
                        // still open inside the using block.
                        case SortTypeWhenGrouping.ROLLOFF:
                            cGroups.Sort(new GroupInfoComparer(dlx));
                            break;
                        case SortTypeWhenGrouping.VALUE:
                            // VALUE orders groups by their Id, i.e. the raw grouping identifier.
                            cGroups.Sort(new GroupInfoIdComparer());
                            break;
                        case SortTypeWhenGrouping.LOCVALUE:
                            // LOCVALUE orders by localized name, and the comparer is told whether
                            // metricTranslations was requested.
                            cGroups.Sort(new GroupInfoNameComparer(metricTranslations));
                            break;
                        default:
                            // A sort type outside the three handled ones stops the whole call with
                            // an INTERNAL_ERROR fault. This happens after that grouping's query
                            // has already run.
                            throw new FaultException<ContentServiceFault>(
                                new ContentServiceFault
                                    {
                                        ErrCode = ContentServiceError.INTERNAL_ERROR,
                                        Message = string.Format("Unrecognized SortTypeWhenGrouping value {0}",
                                                                Filter.GetSortTypeWhenGrouping(groupToGet))
                                    });
                    }

                    ContentService.PerformanceLog.LogEvent(PerformanceEvent.Exit, ContentService.QuotedStringOrNull(submitterId),
                                            string.Format("ContentGroupings.Find.SortGroupInfos({0})",
                                                          groupToGet));

                    // add this grouping results to the full list
                    allGroups.AddRange(cGroups);
                }
            }

            ContentService.PerformanceLog.LogEvent(PerformanceEvent.Exit, ContentService.QuotedStringOrNull(submitterId),
                string.Format("ContentGroupings.Find~Language={0}, Filters=<{1}>," +
                            " GroupsToGet=<{2}>",
                            language, ContentService.Summarize(filters), ContentService.Summarize(groupsToGet)));
            // The array keeps the request order of groupings, each internally sorted.
            return allGroups.ToArray(); // return all the grouping requested
        }

        private static string CreateGroupGlyphURL(string groupKey , Language language)
        {
            // Builds the glyph path as base URL, key, underscore, the language's string form and
            // "_glyph.jpg". With base "glyphs/" and key "RED" the result is
            // "glyphs/RED_<language>_glyph.jpg". A null key or base concatenates as empty text.
            var path = BaseGlyphURL + groupKey +"_"+language+"_glyph.jpg";
            return PathAccessor.Qualify(path, false);
        }

        /// <summary>
        /// Read each time a glyph URL is built, so it has to be set before Find is called for the
        /// URLs to carry the intended prefix.
        /// </summary>
        public static string BaseGlyphURL { get; set; }

        public static string BaseGlyphDirectory { get; set; }

        /// <summary>
        /// Key used for grouping rows inside the queries above. It pairs a grouping value with an
        /// optional roll-off day.
        /// </summary>
        private class GroupQueryResultKey
        {
            public string GroupIdentifier { get; set; }
            public int? RollOffDayOfYear { get; set; }

            public override bool Equals(object obj)
            {
                if (obj == null) return (this == null);
                var other = obj as GroupQueryResultKey;
                if (other == null) return false;
                // Equality compares GroupIdentifier only. Two keys with the same identifier but
                // different RollOffDayOfYear values are equal here.
                return GroupIdentifier.Equals(other.GroupIdentifier);
            }

            public override int GetHashCode()
            {
                // Hashes only GroupIdentifier, which stays consistent with Equals ignoring
                // RollOffDayOfYear.
                return GroupIdentifier.GetHashCode();
            }
        }

        /// <summary>
        /// One query result row: the group key and the number of distinct content ids under it.
        /// </summary>
        private class GroupQueryResult
        {
            public GroupQueryResultKey Key { get; set; }
            public int ContentCount { get; set; }
        }
    }
}
