/*
 * Defines the WCF data contracts that the content service serializes for groups, content items,
 * classifications, asset groups and search-starter responses, plus three comparers for sorting
 * GroupInfo lists. The contract classes carry no logic; only members marked DataMember travel over
 * the wire. The comparers order groups by how soon their roll-off day comes, by Id, or by display
 * name. In each comparer a null group, or a group whose sort key is null, sorts after every group
 * that has a key, and two such groups compare equal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Velneto.RetailPlatform.BusinessObjects;
using System.ServiceModel.Activation;
using System.Security.Cryptography;
using System.Data.EntityClient;
using System.Data.SqlClient;
using Velneto.RetailPlatform.Logging;
using System.Data.Objects;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.ContentService
{
    [DataContract]
    public class GroupInfo
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public GroupingType Grouping { get; set; }
        [DataMember]
        public string LocalizedName { get; set; }
        [DataMember]
        public string MetricLocalizedName { get; set; }
        [DataMember]
        public string GlyphURL { get; set; }
        [DataMember]
        public Int32 ContentCount { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so it is never serialized to clients; only in-assembly code
        /// such as GroupInfoComparer reads it.
        /// </summary>
        internal int? RollOffDayOfYear { get; set; }
    }

    [DataContract]
    public class DesignRef
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public GroupingType GroupingType { get; set; }
    }
    [DataContract]
    public class ContentInfo
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string LocalizedName { get; set; }
        [DataMember]
        public string Usage { get; set; }
        [DataMember]
        public string Class { get; set; }
        [DataMember]
        public string Vendor { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string GlyphURL { get; set; }
        [DataMember]
        public Int32 NumAssetGroups { get; set; }
        [DataMember]
        public Boolean BearsRoyalty { get; set; }
        [DataMember]
        public Double Width { get; set; }
        [DataMember]
        public Double Height { get; set; }
        [DataMember]
        public int Popularity { get; set; }
        [DataMember]
        public String[] ProductIdentifiers { get; set; }
        [DataMember]
        public DesignRef[] Designs { get; set; }
        [DataMember]
        public String[] ContentCollections { get; set; }
        [DataMember]
        public String[] SupportedLanguages { get; set; }
        [DataMember]
        public string TrampData { get; set; }
        [DataMember]
        public Int32? MatchingContainedContentCount { get; set; }

        [DataMember]
        public Classification[] Classifications { get; set; }
        [DataMember]
        public Classification[][] LinkedClassifications { get; set; }
        [DataMember]
        public DateTime? UpdatedAt { get; set; }
    }

    [DataContract]
    public class Classification
    {
        /// <summary>
        /// GroupingType here is a plain string, unlike the GroupingType enum used by GroupInfo and
        /// DesignRef.
        /// </summary>
        [DataMember]
        public string GroupingType;

        [DataMember]
        public string Id;
    }

    [DataContract]
    public class AssetGroup
    {
        [DataMember]
        public AssetInfo[] AssetInfos;
    }

    [DataContract]
    public class GetContentSearchStartersResponse
    {
        [DataMember]
        public ContentSearchStarterInfo[] ContentSearchStarterInfos;
    }

    [DataContract]
    public class GetContentCategorySearchStartersResponse
    {
        [DataMember]
        public ContentCategorySearchStarterInfo[] ContentCategorySearchStarterInfos;
    }

    [DataContract]
    public class GetCategorizedSearchStartersPkgResponse
    {
        [DataMember]
        public CategorizedContentSearchStartersPkg Package;
    }

    [DataContract]
    public class PutCategorizedSearchStartersPkgResponse
    {
        [DataMember]
        public bool success;
    }

    /// <summary>
    /// Sorts groups so the one whose roll-off day of year comes next, counting forward from today,
    /// is first.
    /// </summary>
    public class GroupInfoComparer : IComparer<GroupInfo>
    {
        private DLXEntities DLX { get; set; }

        public GroupInfoComparer(DLXEntities dlxEntities)
        {
            DLX = dlxEntities;
        }

        /// <summary>
        /// A group with a roll-off day always sorts before a null group or one whose
        /// RollOffDayOfYear is null, so those fall to the end.
        /// </summary>
        public int Compare(GroupInfo x, GroupInfo y)
        {
            if (x == null || x.RollOffDayOfYear == null)
            {
                if (y == null || y.RollOffDayOfYear == null)
                {
                    return 0;
                }

                return 1;
            }

            if (y == null || y.RollOffDayOfYear == null)
            {
                return -1;
            }

            // Groups rolling off soonest come first; groups not rolling off count as 999 days out

            return Comparer<Int32?>.Default.Compare(DaysFromToday(x.RollOffDayOfYear), DaysFromToday(y.RollOffDayOfYear));
        }

        /// <summary>
        /// Returns the number of days from today forward to the given day of year, wrapping into
        /// next year with a fixed 365-day year. For example, if today is day 300, day 310 gives 10,
        /// day 300 gives 0 and day 10 gives 10 - 300 + 365 = 75.
        /// </summary>
        private Int32? DaysFromToday(Int32? rolloffDayOfYear)
        {
            // default to 999 days out
            Int32? daysFromToday = 999;

            // Compare has already filtered out nulls, so only zero or negative values skip this
            // branch and keep 999, which places them after every real date (at most 364).
            if (rolloffDayOfYear > 0)
            {
                int todayDoY = DateTime.Today.DayOfYear;

                // A day already past this year is treated as falling next year rather than as a
                // negative distance.
                if ((int)rolloffDayOfYear < todayDoY)
                {
                    daysFromToday = (int)rolloffDayOfYear - todayDoY + 365;
                }
                else
                {
                    daysFromToday = (int)rolloffDayOfYear - todayDoY;
                }
            }

            return daysFromToday;
        }
    }

    /// <summary>
    /// Orders groups by Id with String.CompareTo, which compares using the current culture rather
    /// than ordinally; missing Ids sort last.
    /// </summary>
    public class GroupInfoIdComparer : IComparer<GroupInfo>
    {
        public int Compare(GroupInfo x, GroupInfo y)
        {
            if (x == null || x.Id == null)
            {
                if (y == null || y.Id == null)
                {
                    return 0;
                }

                return 1;
            }

            if (y == null || y.Id == null)
            {
                return -1;
            }

            return (x.Id.CompareTo(y.Id));
        }
    }

    /// <summary>
    /// Orders groups by display name, preferring MetricLocalizedName when constructed with true.
    /// </summary>
    public class GroupInfoNameComparer : IComparer<GroupInfo>
    {
        private bool MetricTranslations { get; set; }
        
        public GroupInfoNameComparer(bool metricTranslations)
        {
            MetricTranslations = metricTranslations;
        }

        /// <summary>
        /// Each side falls back to LocalizedName on its own, so one group may be compared by its
        /// metric name and the other by its plain localized name.
        /// </summary>
        public int Compare(GroupInfo a, GroupInfo b)
        {
            // first try metric translations
            string nameA = null;
            string nameB = null;

            if (MetricTranslations)
            {
                nameA = a == null ? null : a.MetricLocalizedName;
                nameB = b == null ? null : b.MetricLocalizedName;
            }

            // if metric translation for specified locale is not found (or we are not using them),
            // compare pure locale strings

            if (nameA == null)
            {
                nameA = a == null ? null : a.LocalizedName;
            }

            if (nameB == null)
            {
                nameB = b == null ? null : b.LocalizedName;
            }

            // As in the other comparers, a group with no usable name sorts after any group that
            // has one, and two unnamed groups compare equal.
            if (nameA == null)
            {
                if (nameB == null)
                    return 0;

                return 1;
            }

            if (nameB == null)
                return -1;
                
            // Culture-sensitive comparison under the current culture, matching
            // GroupInfoIdComparer.
            return (nameA.CompareTo(nameB));
        }
    }
}
