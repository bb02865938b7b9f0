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
        /// The filters of a filter string ("type:value,type.value...", type a GroupingType name, as a search starter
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
                    int colon = filter.IndexOfAny(new[] { ':', '.' });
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
        /// <summary>
        /// The grouping types of a list of their names ("GROUP1,VENDOR..."); the defaults when the list is empty.
        /// </summary>
        public static GroupingType[] CreateGroupTypeList(string groupTypes, GroupingType[] defaults)
        {
            if (string.IsNullOrEmpty(groupTypes) || groupTypes.Trim().Length == 0)
                return defaults;
            List<GroupingType> list = new List<GroupingType>();
            foreach (string name in groupTypes.Split(','))
            {
                if (name.Trim().Length > 0)
                    list.Add(ParseGroupingType(name));
            }
            return list.ToArray();
        }

        /// <summary>
        /// The grouping type of its name; an unknown name is the service's INVALID_GROUP fault.
        /// </summary>
        public static GroupingType ParseGroupingType(string name)
        {
            GroupingType grouping;
            if (name == null || !Enum.TryParse(name.Trim(), true, out grouping) || !Enum.IsDefined(typeof(GroupingType), grouping))
                throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_GROUP, Message = "Unknown grouping type: " + name });
            return grouping;
        }

        /// <summary>
        /// The grouping type of a classification's type: the greeting card classifications are groups (TYPE GROUP0,
        /// CATEGORY GROUP1, THEME GROUP2, DETAIL GROUP3, FORMAT GROUP4, NUM_PHOTOS GROUP5); else a grouping type's name.
        /// </summary>
        public static GroupingType ConvertGroupingType(string type)
        {
            switch (type == null ? null : type.Trim().ToUpper())
            {
                case "TYPE": return GroupingType.GROUP0;
                case "CATEGORY": return GroupingType.GROUP1;
                case "THEME": return GroupingType.GROUP2;
                case "DETAIL": return GroupingType.GROUP3;
                case "FORMAT": return GroupingType.GROUP4;
                case "NUM_PHOTOS": return GroupingType.GROUP5;
                default: return ParseGroupingType(type);
            }
        }

        /// <summary>
        /// Whether a ContentGrouping row has the value in the grouping type's column.
        /// </summary>
        public static System.Linq.Expressions.Expression<Func<Velneto.RetailPlatform.BusinessObjects.ContentGrouping, bool>> MapGroupTypeExpValueToBool(GroupingType grouping, string value)
        {
            var column = MapGroupTypeExp(grouping);
            return System.Linq.Expressions.Expression.Lambda<Func<Velneto.RetailPlatform.BusinessObjects.ContentGrouping, bool>>(
                System.Linq.Expressions.Expression.Equal(column.Body, System.Linq.Expressions.Expression.Constant(value, typeof(string))), column.Parameters);
        }

        /// <summary>
        /// Whether a ContentGrouping row has a value in the grouping type's column.
        /// </summary>
        public static System.Linq.Expressions.Expression<Func<Velneto.RetailPlatform.BusinessObjects.ContentGrouping, bool>> MapGroupTypeExpNotNull(GroupingType grouping)
        {
            var column = MapGroupTypeExp(grouping);
            return System.Linq.Expressions.Expression.Lambda<Func<Velneto.RetailPlatform.BusinessObjects.ContentGrouping, bool>>(
                System.Linq.Expressions.Expression.NotEqual(column.Body, System.Linq.Expressions.Expression.Constant(null, typeof(string))), column.Parameters);
        }

        /// <summary>
        /// A ContentGrouping row's content and its value of the grouping type, with the roll-off day of the row's group
        /// (GROUP0-9; the content's properties do not roll off).
        /// </summary>
        internal static System.Linq.Expressions.Expression<Func<Velneto.RetailPlatform.BusinessObjects.ContentGrouping, ContentPropertyValue>> MapGroupTypeToContentPropertyValueExp(GroupingType grouping)
        {
            switch (grouping)
            {
                case GroupingType.GROUP0: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group0.Identifier, RollOffDayOfYear = cg.Group0.RollOffDayOfYear };
                case GroupingType.GROUP1: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group1.Identifier, RollOffDayOfYear = cg.Group1.RollOffDayOfYear };
                case GroupingType.GROUP2: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group2.Identifier, RollOffDayOfYear = cg.Group2.RollOffDayOfYear };
                case GroupingType.GROUP3: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group3.Identifier, RollOffDayOfYear = cg.Group3.RollOffDayOfYear };
                case GroupingType.GROUP4: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group4.Identifier, RollOffDayOfYear = cg.Group4.RollOffDayOfYear };
                case GroupingType.GROUP5: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group5.Identifier, RollOffDayOfYear = cg.Group5.RollOffDayOfYear };
                case GroupingType.GROUP6: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group6.Identifier, RollOffDayOfYear = cg.Group6.RollOffDayOfYear };
                case GroupingType.GROUP7: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group7.Identifier, RollOffDayOfYear = cg.Group7.RollOffDayOfYear };
                case GroupingType.GROUP8: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group8.Identifier, RollOffDayOfYear = cg.Group8.RollOffDayOfYear };
                case GroupingType.GROUP9: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.Group9.Identifier, RollOffDayOfYear = cg.Group9.RollOffDayOfYear };
                case GroupingType.USAGE: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.ContentInfo.Usage, RollOffDayOfYear = null };
                case GroupingType.CLASS: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.ContentInfo.Class, RollOffDayOfYear = null };
                case GroupingType.VENDOR: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.ContentInfo.Vendor.Name, RollOffDayOfYear = null };
                case GroupingType.DESIGNER: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.ContentInfo.Designer.Name, RollOffDayOfYear = null };
                case GroupingType.ASPECT_RATIO: return cg => new ContentPropertyValue { ContentInfoId = cg.ContentInfo.Id, PropertyValue = cg.ContentInfo.AspectRatio, RollOffDayOfYear = null };
                default:
                    throw new FaultException<ContentServiceFault>(new ContentServiceFault { ErrCode = ContentServiceError.INVALID_GROUP, Message = "Cannot group on grouping type " + grouping });
            }
        }

        /// <summary>
        /// How the groups of a grouping type are sorted: the groups GROUP0-9 by the day they roll off, the languages by
        /// their translated names, the content's other properties by their values.
        /// </summary>
        internal static SortTypeWhenGrouping GetSortTypeWhenGrouping(GroupingType grouping)
        {
            if (IsANDedGroupingType(grouping))
                return SortTypeWhenGrouping.ROLLOFF;
            return grouping == GroupingType.LANGUAGE ? SortTypeWhenGrouping.LOCVALUE : SortTypeWhenGrouping.VALUE;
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
