/*
 * Declares the request, response and fault shapes the content service client sends and receives.
 * Each is serialized by the DataContractSerializer under the Name and Namespace given on its type.
 * Callers build Filter arrays or SearchOptions for the IContentService operations, which answer
 * with wrapper responses holding arrays of ContentInfo, GroupInfo, AssetGroup or search starter
 * records. Failures come back as a ContentServiceFault carrying a ContentServiceError code. The
 * types hold no logic or state; every member is a plain settable property.
 */
namespace Velneto.RetailPlatform.ContentService.ServiceRef
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    // The data contracts of the content service (Velneto.RetailPlatform.ContentService, 109_ContentDesign) as its
    // clients see them. The names on the wire are the service's.

    [DataContract(Name = "Filter", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class Filter
    {
        /// <summary>
        /// Filter arrays go to GetGroups and the GetContent family, and
        /// IContentServiceClient.CreateFilterList and ConvertFilters build them from a filter
        /// string. Grouping is an enum here, whereas Classification.GroupingType is a string.
        /// </summary>
        [DataMember]
        public GroupingType Grouping { get; set; }

        [DataMember]
        public string Id { get; set; }
    }

    /// <summary>
    /// Enum values travel by name, not number: the serializer writes the EnumMember Value, or the
    /// member name when none is given, so the numbers matter only inside the process. Renaming a
    /// member without a Value changes what goes on the wire. A reply holding a name that no member
    /// matches makes deserialization throw.
    /// </summary>
    [DataContract(Name = "ContentServiceError", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public enum ContentServiceError
    {
        [EnumMember] INTERNAL_ERROR = 0,
        [EnumMember] OFFLINE = 1,
        /// <summary>
        /// The C# name and the wire name differ: INVALID_SUBMITTER_ID is read and written as
        /// INVALID_SUBMITTERID. The member may be renamed, but the Value must stay, and the same
        /// holds for the other members given a Value.
        /// </summary>
        [EnumMember(Value = "INVALID_SUBMITTERID")] INVALID_SUBMITTER_ID = 2,
        [EnumMember] INVALID_GROUP = 3,
        [EnumMember(Value = "INVALID_CONTENTID")] INVALID_CONTENT_ID = 4,
        [EnumMember] INVALID_FILTER = 5,
        [EnumMember] INVALID_LANGUAGE = 6,
        [EnumMember] NO_LONGER_AVAILABLE = 7,
        [EnumMember] UNSUPPORTED_LANGUAGE = 8,
        [EnumMember] UNSUPPORTED_RESOLUTION = 9,
        [EnumMember(Value = "NULL_SUBMITTERID")] NULL_SUBMITTER_ID = 10,
        [EnumMember(Value = "NULL_CONTENTID")] NULL_CONTENT_ID = 11,
        [EnumMember] INVALID_DESIGN_TYPE = 12,
        [EnumMember] NO_UPDATE_REQUIRED = 13,
        [EnumMember] INVALID_CLASSIFICATION = 14,
        [EnumMember] INVALID_SUBGROUP = 15,
        [EnumMember] INVALID_TRANSLATION = 16
    }

    /// <summary>
    /// Every IContentService operation declares this type as its fault contract, so a service error
    /// reaches the caller as a FaultException&lt;ContentServiceFault&gt;, with ErrCode and Message
    /// in its Detail.
    /// </summary>
    [DataContract(Name = "ContentServiceFault", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class ContentServiceFault
    {
        [DataMember]
        public ContentServiceError ErrCode { get; set; }

        [DataMember]
        public string Message { get; set; }
    }

    [DataContract(Name = "AssetType", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public enum AssetType
    {
        [EnumMember] IMAGE = 0,
        [EnumMember] LAYOUT = 1,
        [EnumMember] MASK = 2,
        [EnumMember] DTM = 3,
        [EnumMember] METADATA = 4,
        [EnumMember] MUSIC = 5,
        [EnumMember] INTERMEDIATE_FILE = 6,
        [EnumMember] BACKGROUND_IMAGE = 7,    // the background image of a creative (064 Creative)
        /// <summary>
        /// Unlike its upper-case siblings, this member goes on the wire in mixed case exactly as
        /// spelled, since its EnumMember gives no Value.
        /// </summary>
        [EnumMember] CalendarOtherBackground = 8   // a calendar theme's uncropped background of a shared page (222 CalendarBackgroundHelper)
    }

    [DataContract(Name = "AssetInfo", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class AssetInfo
    {
        [DataMember]
        public AssetType Type { get; set; }

        [DataMember]
        public string URL { get; set; }

        /// <summary>
        /// Being an int, this caps a size at 2,147,483,647 bytes, just under 2 GiB.
        /// </summary>
        [DataMember]
        public int Bytes { get; set; }

        [DataMember]
        public string LocalFilename { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Checksum { get; set; }
    }

    [DataContract(Name = "AssetGroup", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class AssetGroup
    {
        [DataMember]
        public AssetInfo[] AssetInfos { get; set; }
    }

    [DataContract(Name = "GetAssetsResponse", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class GetAssetsResponse
    {
        /// <summary>
        /// GetAssets answers with a list of groups, each a list of AssetInfo, for the content id
        /// and Resolution it was called with.
        /// </summary>
        [DataMember]
        public AssetGroup[] Assets { get; set; }
    }

    [DataContract(Name = "Classification", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class Classification
    {
        /// <summary>
        /// A string here, though DesignRef and Filter carry a GroupingType enum, so comparing the
        /// two needs a conversion.
        /// </summary>
        [DataMember]
        public string GroupingType { get; set; }

        [DataMember]
        public string Id { get; set; }
    }

    [DataContract(Name = "DesignRef", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class DesignRef
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public GroupingType GroupingType { get; set; }
    }

    [DataContract(Name = "ContentInfo", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class ContentInfo
    {
        /// <summary>
        /// No DataMember here sets an Order, so the serializer writes these members alphabetically.
        /// Moving lines leaves the wire form unchanged, while renaming a property changes its
        /// element name.
        /// </summary>
        [DataMember] public string Id { get; set; }
        [DataMember] public string LocalizedName { get; set; }
        [DataMember] public string Usage { get; set; }
        [DataMember] public string Class { get; set; }
        /// <summary>
        /// GetContentEx2 takes Omit flags naming Vendor, Designer, ProductIdentifiers, Designs,
        /// ContentCollections and SupportedLanguages. For example, Omit.VENDOR | Omit.DESIGNS is 1
        /// + 8 = 9, and the members named that way may then come back null.
        /// </summary>
        [DataMember] public string Vendor { get; set; }
        [DataMember] public string Designer { get; set; }
        [DataMember] public string GlyphURL { get; set; }
        [DataMember] public int NumAssetGroups { get; set; }
        [DataMember] public bool BearsRoyalty { get; set; }
        [DataMember] public double Width { get; set; }
        [DataMember] public double Height { get; set; }
        [DataMember] public int Popularity { get; set; }
        [DataMember] public string[] ProductIdentifiers { get; set; }
        [DataMember] public DesignRef[] Designs { get; set; }
        [DataMember] public string[] ContentCollections { get; set; }
        [DataMember] public string[] SupportedLanguages { get; set; }
        [DataMember] public string TrampData { get; set; }
        /// <summary>
        /// Nullable, so a missing or nil element leaves null rather than a number; non-nullable
        /// members such as Popularity fall back to 0 instead.
        /// </summary>
        [DataMember] public int? MatchingContainedContentCount { get; set; }
        [DataMember] public Classification[] Classifications { get; set; }
        /// <summary>
        /// Jagged: each inner array is one linked set, matching the Classification[] that
        /// AddContentInfoLinkedClassification and RemoveContentInfoLinkedClassification take.
        /// </summary>
        [DataMember] public Classification[][] LinkedClassifications { get; set; }
        [DataMember] public DateTime? UpdatedAt { get; set; }
    }

    [DataContract(Name = "GetContentResponse", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class GetContentResponse
    {
        /// <summary>
        /// Pairs with the startingOffset and numberToReturn of GetContent: with 45 available and
        /// pages of 20, offsets 0, 20 and 40 cover every item and the last page holds 5.
        /// </summary>
        [DataMember]
        public int AvailableContentCount { get; set; }

        [DataMember]
        public int StartingIndex { get; set; }

        [DataMember]
        public ContentInfo[] Content { get; set; }
    }

    [DataContract(Name = "GroupInfo", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class GroupInfo
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public GroupingType Grouping { get; set; }
        [DataMember] public string LocalizedName { get; set; }
        [DataMember] public string MetricLocalizedName { get; set; }
        [DataMember] public string GlyphURL { get; set; }
        [DataMember] public int ContentCount { get; set; }
    }

    [DataContract(Name = "GetGroupsResponse", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class GetGroupsResponse
    {
        [DataMember]
        public int ContentCount { get; set; }

        [DataMember]
        public GroupInfo[] Groups { get; set; }
    }

    [DataContract(Name = "SearchOptions", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class SearchOptions
    {
        /// <summary>
        /// CreateSearchOptions returns this object, and UpdateSearchOptions,
        /// GetContentForSearchOptions and GetContentForDesignWithSearchOptions take it back, so a
        /// caller keeps the instance between calls.
        /// </summary>
        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string SearchStarter { get; set; }
    }

    [DataContract(Name = "ContentSearchStarterInfo", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class ContentSearchStarterInfo
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string GlyphURL { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string ShortDescTextFile { get; set; }
        [DataMember] public string LongDescTextFile { get; set; }
        [DataMember] public Language Language { get; set; }
        [DataMember] public int? RollOnDayOfYear { get; set; }
        [DataMember] public int? RollOffDayOfYear { get; set; }
        /// <summary>
        /// The lowercase name is the wire name, since DataMember gives no Name; renaming the
        /// property to IsEnabled would stop the value being read.
        /// </summary>
        [DataMember] public bool? isEnabled { get; set; }
        [DataMember] public string SearchFilterString { get; set; }
    }

    [DataContract(Name = "ContentCategorySearchStarterInfo", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class ContentCategorySearchStarterInfo
    {
        [DataMember] public int ContentCategoryId { get; set; }
        [DataMember] public string ContentCategoryName { get; set; }
        [DataMember] public ContentSearchStarterInfo[] ContentSearchStarterInfos { get; set; }
    }

    /// <summary>
    /// This contract name spells Xref with a lowercase r, while the two types below use XRef; each
    /// must match the service's spelling exactly.
    /// </summary>
    [DataContract(Name = "CategoryToSSXref", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class CategoryToSSXref
    {
        [DataMember] public int CategoryId { get; set; }
        [DataMember] public int StarterId { get; set; }
        [DataMember] public int SortOrder { get; set; }
        [DataMember] public bool? IsEnabled { get; set; }
        [DataMember] public bool? IsEnabledAfterRolloff { get; set; }
    }

    [DataContract(Name = "SubmitterToSSXRef", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class SubmitterToSSXRef
    {
        [DataMember] public string SubmitterId { get; set; }
        [DataMember] public int StarterId { get; set; }
        [DataMember] public int SortOrder { get; set; }
        [DataMember] public Language LanguageCode { get; set; }
    }

    [DataContract(Name = "SubmitterToCategoryXRef", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class SubmitterToCategoryXRef
    {
        [DataMember] public string SubmitterId { get; set; }
        [DataMember] public int CategoryId { get; set; }
        [DataMember] public int SortOrder { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
    }

    [DataContract(Name = "CategorizedContentSearchStartersPkg", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class CategorizedContentSearchStartersPkg
    {
        /// <summary>
        /// The three map arrays tie categories, starters and submitters together by CategoryId,
        /// StarterId and SubmitterId, with a SortOrder on each entry.
        /// </summary>
        [DataMember] public ContentCategorySearchStarterInfo[] ContentCategories { get; set; }
        [DataMember] public ContentSearchStarterInfo[] SearchStarters { get; set; }
        [DataMember] public CategoryToSSXref[] CategoryToSSMap { get; set; }
        [DataMember] public SubmitterToSSXRef[] SubmitterToSSMap { get; set; }
        [DataMember] public SubmitterToCategoryXRef[] SubmitterToCategoryMap { get; set; }
        /// <summary>
        /// The DataContractSerializer writes each dictionary level as a list of key and value
        /// entries.
        /// </summary>
        [DataMember] public Dictionary<int, Dictionary<string, string>> TranslatedStrings { get; set; }
        [DataMember] public bool NotModified { get; set; }
        [DataMember] public string VersionToken { get; set; }
    }

    [DataContract(Name = "GetContentSearchStartersResponse", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class GetContentSearchStartersResponse
    {
        [DataMember]
        public ContentSearchStarterInfo[] ContentSearchStarterInfos { get; set; }
    }

    [DataContract(Name = "GetContentCategorySearchStartersResponse", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class GetContentCategorySearchStartersResponse
    {
        [DataMember]
        public ContentCategorySearchStarterInfo[] ContentCategorySearchStarterInfos { get; set; }
    }

    [DataContract(Name = "GetCategorizedSearchStartersPkgResponse", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class GetCategorizedSearchStartersPkgResponse
    {
        [DataMember]
        public CategorizedContentSearchStartersPkg Package { get; set; }
    }

    [DataContract(Name = "PutCategorizedSearchStartersPkgResponse", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.ContentService")]
    public class PutCategorizedSearchStartersPkgResponse
    {
        /// <summary>
        /// A lowercase wire name like isEnabled, so the spelling must stay.
        /// </summary>
        [DataMember]
        public bool success { get; set; }
    }

    /// <summary>
    /// The answer of the REST content service (IRESTContentService): its error, or what was asked for (the categorized
    /// search starters package).
    /// </summary>
    [DataContract(Name = "ContentServiceResponse", Namespace = "RESTContentService")]
    public class ContentServiceResponse
    {
        /// <summary>
        /// This contract uses the RESTContentService namespace, unlike the SOAP-side types above,
        /// so its XML is not interchangeable with theirs.
        /// </summary>
        [DataMember] public ContentServiceFault Error { get; set; }
        /// <summary>
        /// This is a different type from the CategorizedContentSearchStartersPkg declared above: it
        /// comes from another namespace and only shares the name.
        /// </summary>
        [DataMember] public Velneto.RetailPlatform.LocalContentManager.SOAContentRef.CategorizedContentSearchStartersPkg SearchStartersPkg { get; set; }
    }

    // requests of the REST content service's administration calls (nothing here reads their fields)
    [DataContract(Namespace = "RESTContentService")] public class Ids { }
    /// <summary>
    /// With no Name given, the contract name is the class name itself, and having no members, each
    /// serializes as an empty element.
    /// </summary>
    [DataContract(Namespace = "RESTContentService")] public class NewDesign { }
    [DataContract(Namespace = "RESTContentService")] public class ContentSearchStarter { }

    /// <summary>
    /// Hands the filter conversion a translation of the filter values a user typed in another language.
    /// </summary>
    public interface ILanguageHelper
    {
    }
}
