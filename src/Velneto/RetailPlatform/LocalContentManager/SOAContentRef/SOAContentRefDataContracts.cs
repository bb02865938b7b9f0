using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.LocalContentManager.SOAContentRef
{
    // The data contracts of the REST content service (IRESTContentService) that its callers use: the categorized
    // search starters package the search starter installer downloads, and the records and results of the service's
    // administration calls (nothing here reads their fields).

    /// <summary>
    /// The categorized search starters as the REST content service hands them out: the content categories, the search
    /// starters, which starters each category shows, which categories each submitter has, the translated texts, and the
    /// package's version (NotModified when the caller has that version already).
    /// </summary>
    [DataContract(Namespace = "RESTContentService")]
    public class CategorizedContentSearchStartersPkg
    {
        [DataMember] public List<ContentSearchStarterCategory> ContentCategories { get; set; }
        [DataMember] public List<ContentSearchStarter> SearchStarters { get; set; }
        [DataMember] public List<ContentCategoryToSearchStarterMapping> CategoryToSearchStarterXrefs { get; set; }
        [DataMember] public List<ContentCategoryMapping> SubmitterToContentCategoryXrefs { get; set; }
        [DataMember] public List<Translation> TranslatedStrings { get; set; }
        [DataMember] public bool NotModified { get; set; }
        [DataMember] public string VersionToken { get; set; }
    }

    [DataContract(Namespace = "RESTContentService")]
    public class ContentSearchStarterCategory
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Name { get; set; }
    }

    /// <summary>A search starter: its filters, glyph, description text files and roll on/off days (as text).</summary>
    [DataContract(Namespace = "RESTContentService")]
    public class ContentSearchStarter
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string GlyphURL { get; set; }
        [DataMember] public string IsEnabled { get; set; }
        [DataMember] public string LongDescTextFile { get; set; }
        [DataMember] public string ShortDescTextFile { get; set; }
        [DataMember] public string Filters { get; set; }
        [DataMember] public string RollOnDayOfYear { get; set; }
        [DataMember] public string RollOffDayOfYear { get; set; }
    }

    [DataContract(Namespace = "RESTContentService")]
    public class ContentCategoryToSearchStarterMapping
    {
        [DataMember] public string CategoryId { get; set; }
        [DataMember] public string SearchStarterId { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
        [DataMember] public bool IsEnabledAfterRollOff { get; set; }
        [DataMember] public int SortOrder { get; set; }
    }

    [DataContract(Namespace = "RESTContentService")]
    public class ContentCategoryMapping
    {
        [DataMember] public string SubmitterId { get; set; }
        [DataMember] public string CategoryId { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
        [DataMember] public int SortOrder { get; set; }
    }

    /// <summary>A translated text: the lookup key's text in the language (its number).</summary>
    [DataContract(Namespace = "RESTContentService")]
    public class Translation
    {
        [DataMember] public int Language { get; set; }
        [DataMember] public string LookupKey { get; set; }
        [DataMember] public string Text { get; set; }
    }

    [DataContract(Namespace = "RESTContentService")] public class OptionResults { }
    [DataContract(Namespace = "RESTContentService")] public class ContentCategoryRecord { }
    [DataContract(Namespace = "RESTContentService")] public class ContentCategoryResult { }
    [DataContract(Namespace = "RESTContentService")] public class ContentCategoryResults { }
    [DataContract(Namespace = "RESTContentService")] public class ContentCategorySubmitterRecord { }
    [DataContract(Namespace = "RESTContentService")] public class ContentCategorySubmitterResult { }
    [DataContract(Namespace = "RESTContentService")] public class ContentCategorySubmitterResults { }
    [DataContract(Namespace = "RESTContentService")] public class CategorySSXRefRecord { }
    [DataContract(Namespace = "RESTContentService")] public class CategorySSXRefResult { }
    [DataContract(Namespace = "RESTContentService")] public class CategorySSXRefResults { }
}
