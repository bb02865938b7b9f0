using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Velneto.RetailPlatform.ContentService
{
    /// <summary>
    /// Hands the filter conversion a translation of the filter values a user typed in another language.
    /// </summary>
    public interface ILanguageHelper
    {
    }

    /// <summary>
    /// One filter of a content query: the grouping and the identifier content must have in it.
    /// </summary>
    [DataContract]
    public class Filter
    {
        [DataMember]
        public GroupingType Grouping { get; set; }

        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// The filters of a filter string ("type:value,type:value...", type a GroupingType name, as a search starter
        /// keeps them), and the language filter (its Id the number of the language) unless the language is unknown or
        /// all of them. bDelDesignUsage leaves out the filters on a design usage (content, creative, layout design),
        /// which the caller replaces with its own.
        /// </summary>
        public static List<Filter> CreateFilterList(string filters, Language language, ILanguageHelper languageHelper = null, bool bDelDesignUsage = false)
        {
            List<Filter> list = new List<Filter>();
            if (!string.IsNullOrEmpty(filters))
            {
                foreach (string part in filters.Split(','))
                {
                    string filter = part.Trim();
                    if (filter.Length == 0)
                        continue;
                    int colon = filter.IndexOf(':');
                    if (colon <= 0)
                        throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_FILTER, Message = "Filter without a type: " + filter });
                    GroupingType grouping;
                    if (!Enum.TryParse(filter.Substring(0, colon).Trim(), true, out grouping))
                        throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_GROUP, Message = "Unknown filter type: " + filter });
                    if (bDelDesignUsage && (grouping == GroupingType.CONTENT_DESIGN || grouping == GroupingType.CREATIVE_DESIGN || grouping == GroupingType.LAYOUT_DESIGN))
                        continue;
                    list.Add(new Filter { Grouping = grouping, Id = filter.Substring(colon + 1).Trim() });
                }
            }
            if (language != Language.unknown && language != Language.ALL && !list.Exists(f => f.Grouping == GroupingType.LANGUAGE))
                list.Add(new Filter { Grouping = GroupingType.LANGUAGE, Id = ((int)language).ToString() });
            return list;
        }

        /// <summary>
        /// Whether content may have several values of the grouping type (the groups GROUP0-GROUP9, one ContentGrouping row
        /// a value): a filter's values of such a type must all be among the content's groupings (ANDed), the values of the
        /// other types, properties of the content, are alternatives (ORed).
        /// </summary>
        public static bool IsANDedGroupingType(GroupingType grouping)
        {
            return grouping >= GroupingType.GROUP0 && grouping <= GroupingType.GROUP9;
        }

        /// <summary>
        /// The DLX model's column that holds a grouping type's value for a ContentGrouping row: the row's group (GROUP0-9)
        /// or a property of its content (usage, class, vendor, designer, aspect ratio). Other types have no text column.
        /// </summary>
        public static System.Linq.Expressions.Expression<Func<Velneto.RetailPlatform.BusinessObjects.ContentGrouping, string>> MapGroupTypeExp(GroupingType grouping)
        {
            switch (grouping)
            {
                case GroupingType.GROUP0: return cg => cg.Group0.Identifier;
                case GroupingType.GROUP1: return cg => cg.Group1.Identifier;
                case GroupingType.GROUP2: return cg => cg.Group2.Identifier;
                case GroupingType.GROUP3: return cg => cg.Group3.Identifier;
                case GroupingType.GROUP4: return cg => cg.Group4.Identifier;
                case GroupingType.GROUP5: return cg => cg.Group5.Identifier;
                case GroupingType.GROUP6: return cg => cg.Group6.Identifier;
                case GroupingType.GROUP7: return cg => cg.Group7.Identifier;
                case GroupingType.GROUP8: return cg => cg.Group8.Identifier;
                case GroupingType.GROUP9: return cg => cg.Group9.Identifier;
                case GroupingType.USAGE: return cg => cg.ContentInfo.Usage;
                case GroupingType.CLASS: return cg => cg.ContentInfo.Class;
                case GroupingType.VENDOR: return cg => cg.ContentInfo.Vendor.Name;
                case GroupingType.DESIGNER: return cg => cg.ContentInfo.Designer.Name;
                case GroupingType.ASPECT_RATIO: return cg => cg.ContentInfo.AspectRatio;
                default:
                    throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_FILTER, Message = "Cannot filter on grouping type " + grouping });
            }
        }

        /// <summary>
        /// The content's date that a date filter compares with: when it was removed (REMOVED_AT) or last updated.
        /// </summary>
        public static System.Linq.Expressions.Expression<Func<Velneto.RetailPlatform.BusinessObjects.ContentGrouping, DateTime>> MapGroupTypeExpDateTime(GroupingType grouping)
        {
            switch (grouping)
            {
                case GroupingType.REMOVED_AT: return cg => cg.ContentInfo.RemovedAt.Value;
                case GroupingType.UPDATEDBEFORE:
                case GroupingType.UPDATEDAFTER: return cg => cg.ContentInfo.UpdatedAt.Value;
                default:
                    throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_FILTER, Message = "Grouping type " + grouping + " is no date" });
            }
        }
    }

    /// <summary>
    /// How a submitter refines a search of content: the search starter's filters and the refinement groups offered
    /// (CreateSearchOptions), with the refinements the user selected (UpdateSearchOptions, GetContentForSearchOptions).
    /// </summary>
    [DataContract]
    public class SearchOptions
    {
        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string SearchStarter { get; set; }

        [DataMember]
        public RefinementGroups RefinementGroups { get; set; }
    }

    [CollectionDataContract(ItemName = "RefinementGroup")]
    public class RefinementGroups : List<RefinementGroup>
    {
    }

    /// <summary>
    /// The refinements of one grouping type (its name translated).
    /// </summary>
    [DataContract]
    public class RefinementGroup
    {
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Refinements Refinements { get; set; }
    }

    [CollectionDataContract(ItemName = "Refinement")]
    public class Refinements : List<Refinement>
    {
    }

    /// <summary>
    /// One value of a refinement group: the content count (for ANDed grouping types) and whether it is selected.
    /// </summary>
    [DataContract]
    public class Refinement
    {
        [DataMember]
        public int? Count { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool IsSelected { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
