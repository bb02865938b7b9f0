/*
 * Builds and applies a serializable package of content categories, search starters, the links
 * between them and their translated names. GetPackage reads the stored version row. When the
 * caller's token differs, it walks the category-to-starter cross-references for one submitter and
 * country, keeping one copy of each category and starter but every link, and then gathers
 * translations for all their names. PutPackage takes such a package, clears the existing tables,
 * recreates the entities and rebinds the links through the package ids. It then replaces matching
 * translations and saves everything in one transaction. Both methods report failures as a
 * ContentServiceFault with INTERNAL_ERROR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ContentService
{
  /// <summary>
  /// The KnownType list lets the data contract serializer accept these element types in the lists
  /// and in the nested translation dictionary.
  /// </summary>
  [KnownType(typeof(ContentCategorySearchStarterInfo))]
  [KnownType(typeof(SubmitterToCategoryXRef))]
  [KnownType(typeof(ContentSearchStarterInfo))]
  [KnownType(typeof(CategoryToSSXref))]
  [KnownType(typeof(SubmitterToSSXRef))]
  [KnownType(typeof(Dictionary<int, Dictionary<string, string>>))]
  [DataContract]
  public class CategorizedContentSearchStartersPkg
  {
    [DataMember]
    public List<ContentCategorySearchStarterInfo> ContentCategories;

    [DataMember]
    public List<ContentSearchStarterInfo> SearchStarters;

    [DataMember]
    public List<CategoryToSSXref> CategoryToSSMap;

    [DataMember]
    public List<SubmitterToSSXRef> SubmitterToSSMap;

    [DataMember]
    public List<SubmitterToCategoryXRef> SubmitterToCategoryMap;

    [DataMember]
    public Dictionary<int, Dictionary<string, string>> TranslatedStrings;

    /// <summary>
    /// Set by GetPackage when the caller's token already matches the stored version; the lists are
    /// then empty.
    /// </summary>
    [DataMember]
    public bool NotModified;

    /// <summary>
    /// Holds the stored version the package reflects, or echoes the caller's token back when
    /// NotModified is set.
    /// </summary>
    [DataMember]
    public string VersionToken;
    /// <summary>
    /// Key of the version row whose value is compared with the caller's token.
    /// </summary>
    internal static string SearchStartersVersionKey = "ContentSearchStartersVersion";

    internal static CategorizedContentSearchStartersPkg GetPackage(string submitterId, string country, string lastUpdateToken = "")
    {
      ContentCategorySearchStarterXRef[] contentCategorySearchStarterXref;
      // Every list starts empty, so a NotModified result carries empty collections rather than
      // null; TranslatedStrings is the exception.
      CategorizedContentSearchStartersPkg searchStartersPkg = new CategorizedContentSearchStartersPkg();
      searchStartersPkg.CategoryToSSMap = new List<CategoryToSSXref>();
      searchStartersPkg.SubmitterToCategoryMap = new List<SubmitterToCategoryXRef>();
      searchStartersPkg.SubmitterToSSMap = new List<SubmitterToSSXRef>();
      searchStartersPkg.ContentCategories = new List<ContentCategorySearchStarterInfo>();
      searchStartersPkg.SearchStarters = new List<ContentSearchStarterInfo>();
      searchStartersPkg.NotModified = false;
      searchStartersPkg.VersionToken = lastUpdateToken;
      using (DLXEntities dlx = new DLXEntities())
      {
        Velneto.RetailPlatform.BusinessObjects.Version version = dlx.FindVersionEntry(SearchStartersVersionKey);
        // A missing version row is raised as a server fault rather than treated as modified data.
        if (version == null)
        {
          throw new FaultException<ContentServiceFault>(
               new ContentServiceFault
               {
                 ErrCode = ContentServiceError.INTERNAL_ERROR,
                 Message = String.Format("ContentSearchStarters Version information not found")
               });
        }
        else if (lastUpdateToken != version.version1)
        {
          // Any failure while fetching the cross-references for this submitter and country becomes
          // a fault naming the submitter, and the original exception is not kept.
          try
          {
            // VersionToken takes the stored value so the caller can send it back next time and
            // receive NotModified.
            searchStartersPkg.VersionToken = version.version1;
            contentCategorySearchStarterXref = dlx.GetContentCategorySearchStarterXRefs(submitterId, country);
          }
          catch (Exception)
          {
            throw new FaultException<ContentServiceFault>(
                 new ContentServiceFault
                 {
                   ErrCode = ContentServiceError.INTERNAL_ERROR,
                   Message = String.Format(" ContentSearchStarters for (submitterId={0}) not found", submitterId)
                 });
          }
          //Retrieve categories, searchstarters 
          List<int> addedStarters = new List<int>();
          // These id lists remove repeats, because a category or starter appears once in the
          // cross-references for each link it has; Contains is a linear scan.
          List<int> addedCategories = new List<int>();

          // Each cross-reference yields exactly one CategoryToSSXref link. For rows (cat 1,
          // starter 10), (cat 1, starter 11) and (cat 2, starter 10), the package gets categories
          // 1 and 2, starters 10 and 11, and three links.
          foreach (ContentCategorySearchStarterXRef xref in contentCategorySearchStarterXref)
          {
            var catInfo = new ContentCategorySearchStarterInfo(xref.ContentCategory);
            if (!addedCategories.Contains(catInfo.ContentCategoryId))
            {
              addedCategories.Add(catInfo.ContentCategoryId);
              searchStartersPkg.ContentCategories.Add(catInfo);

              // The submitter rows are loaded on demand and read only the first time a category is
              // seen, so their entries are not repeated for later links of the same category.
              if (!xref.ContentCategory.ContentCategorySubmitterIdXRefs.IsLoaded)
              {
                xref.ContentCategory.ContentCategorySubmitterIdXRefs.Load();
              }
              var refs = xref.ContentCategory.ContentCategorySubmitterIdXRefs.Where(x => x.SubmitterId == submitterId);
              foreach (var r in refs)
              {
                var gr = new SubmitterToCategoryXRef();
                gr.CategoryId = r.ContentCategory.Id;
                // These casts require IsEnabled and SortOrder to be non-null on the matching
                // submitter rows, otherwise they throw.
                gr.IsEnabled = (bool)r.IsEnabled;
                gr.SortOrder = (int)r.SortOrder;
                gr.SubmitterId = r.SubmitterId;
                searchStartersPkg.SubmitterToCategoryMap.Add(gr);
              }

            }

            // The starter reference is loaded explicitly before the starter is read.
            if (!xref.ContentSearchStarterReference.IsLoaded)
            {
              xref.ContentSearchStarterReference.Load();
            }

            var info = new ContentSearchStarterInfo(xref.ContentSearchStarter);

            if (!addedStarters.Contains(info.Id))
            {
              addedStarters.Add(info.Id);
              searchStartersPkg.SearchStarters.Add(info);
            }
            var lnk = new CategoryToSSXref();
            {
              lnk.CategoryId = xref.ContentCategory.Id;
              lnk.IsEnabled = xref.IsEnabled;
              lnk.IsEnabledAfterRolloff = xref.IsEnabledAfterRollOff;
              lnk.SortOrder = xref.SortOrder;
              lnk.StarterId = xref.ContentSearchStarter.Id;
            }
            searchStartersPkg.CategoryToSSMap.Add(lnk);
          }

          // Category names and then starter names serve as the lookup keys, and translations for
          // all languages are fetched in one call.
          List<string> textIds = new List<string>();
          foreach (ContentCategorySearchStarterInfo catInfo in searchStartersPkg.ContentCategories)
            textIds.Add(catInfo.ContentCategoryName);

          foreach (ContentSearchStarterInfo ssInfo in searchStartersPkg.SearchStarters)
            textIds.Add(ssInfo.Name);


          searchStartersPkg.TranslatedStrings = Translator.Instance.GetAllLanguageTranslations(dlx, textIds.ToArray());


        }
        else
        {
          // The token matches the stored version, so no content is read and TranslatedStrings
          // stays null.
          searchStartersPkg.NotModified = true;
        }
      }//using
      return searchStartersPkg;
    }


    /// <summary>
    /// Replaces the stored search-starter data with the package contents. It returns true whenever
    /// it returns, because every failure is rethrown as a fault.
    /// </summary>
    internal static bool PutPackage(CategorizedContentSearchStartersPkg searchStartersPkg, string submitterId, string country)
    {
      bool success = true;
      using (DLXEntities dlx = new DLXEntities())
      {
        try
        {
          dlx.Connection.Open();
          // The deletes, inserts and SaveChanges all run on this opened connection, and Commit
          // comes only after SaveChanges succeeds.
          var transaction = dlx.Connection.BeginTransaction();
          // Clear Stale Content Category/Search starters
          dlx.ExecuteStoreCommand("DELETE FROM CONTENTCATEGORYSEARCHSTARTERXREF", new object[] { });
          // The deletes have no filter, so rows for every submitter and country are removed;
          // tables that refer to categories and starters are cleared before the category and
          // starter tables.
          dlx.ExecuteStoreCommand("DELETE FROM CONTENTCATEGORYSUBMITTERIDXREF", new object[] { });
          dlx.ExecuteStoreCommand("DELETE FROM CONTENTSEARCHSTARTERCOUNTRY", new object[] { });
          dlx.ExecuteStoreCommand("DELETE FROM CONTENTCATEGORY", new object[] { });
          dlx.ExecuteStoreCommand("DELETE FROM CONTENTSEARCHSTARTER", new object[] { });

          // Keyed by the ids carried in the package, so links that name those ids can be pointed
          // at the newly created entities.
          Dictionary<int, ContentSearchStarter> ssDict = new Dictionary<int, ContentSearchStarter>();
          Dictionary<int, ContentCategory> catDict = new Dictionary<int, ContentCategory>();

          foreach (ContentSearchStarterInfo s in searchStartersPkg.SearchStarters)
          {
            ContentSearchStarter ss = new ContentSearchStarter();
            {
              ss.Filters = s.SearchFilterString;
              ss.GlyphURL = s.GlyphURL;
              // Every recreated starter is enabled, whatever the package held, and gets exactly
              // one country row, for the country argument.
              ss.IsEnabled = true;
              ss.LongDescTextFile = s.LongDescTextFile;
              ss.Name = s.Name;
              ss.RollOffDayOfYear = s.RollOffDayOfYear;
              ss.RollOnDayOfYear = s.RollOnDayOfYear;
              ss.ShortDescTextFile = s.ShortDescTextFile;
            }
            ssDict[s.Id] = ss;
            dlx.AddToContentSearchStarters(ss);

            ContentSearchStarterCountry ssCountry = new ContentSearchStarterCountry();
            ssCountry.CountryCode = country;
            ss.ContentSearchStarterCountries.Add(ssCountry);
          }

          foreach (ContentCategorySearchStarterInfo catInfo in searchStartersPkg.ContentCategories)
          {
            ContentCategory category = new ContentCategory();
            category.CategoryName = catInfo.ContentCategoryName;
            catDict[catInfo.ContentCategoryId] = category;
            dlx.AddToContentCategories(category);

            List<SubmitterToCategoryXRef> submittertocat = searchStartersPkg.SubmitterToCategoryMap;

            // First throws when a category has no SubmitterToCategoryMap entry, and that aborts
            // the whole put. With several entries only the first is used, and the stored submitter
            // id comes from the method argument, not from the entry.
            var subRef = submittertocat.Where(x => x.CategoryId == catInfo.ContentCategoryId).First();
            ContentCategorySubmitterIdXRef submitterXref = new ContentCategorySubmitterIdXRef();
            {
              submitterXref.ContentCategory = category;
              submitterXref.IsEnabled = subRef.IsEnabled;
              submitterXref.SortOrder = subRef.SortOrder;
              submitterXref.SubmitterId = submitterId;
            }
          }


          foreach (CategoryToSSXref lnk in searchStartersPkg.CategoryToSSMap)
          {
            ContentCategorySearchStarterXRef x = new ContentCategorySearchStarterXRef();
            {
              // A null IsEnabled in the package leaves the entity's default value in place.
              if (lnk.IsEnabled != null)
              {
                x.IsEnabled = (bool)lnk.IsEnabled;
              }
              x.IsEnabledAfterRollOff = lnk.IsEnabledAfterRolloff;
              x.SortOrder = lnk.SortOrder;
              // Both dictionary lookups throw KeyNotFoundException if a link names a starter or
              // category id that is not in the package, and that becomes the fault.
              x.ContentSearchStarter = ssDict[lnk.StarterId];
            }
            catDict[lnk.CategoryId].ContentCategorySearchStarterXRefs.Add(x);
          }

          // A null TranslatedStrings, as in a NotModified package, makes this loop throw and the
          // put fail.
          foreach (var t in searchStartersPkg.TranslatedStrings)
          {
            foreach (var s in t.Value)
            {
              var fTranslation = new Translation();
              {
                fTranslation.LanguageCode = t.Key;
                fTranslation.LookupKey = s.Key;
                fTranslation.Text = s.Value;

                //Establish that this translation is from the Packager, 
                //Not fabricated by the image manager (ContentSvc AddTranslation)
                //done to avoid placeholder.
                fTranslation.IsVelnetoInstalled = true;
              }
              // Existing rows with the same language and key are deleted before the new one is
              // added, so each pair ends up with the single row from the package.
              var duplicates = dlx.Translations.Where(x => x.LanguageCode == fTranslation.LanguageCode &&
                                                 x.LookupKey == fTranslation.LookupKey);
              foreach (var d in duplicates)
                dlx.DeleteObject(d);
              dlx.AddToTranslations(fTranslation);
            }

          }
          dlx.SaveChanges();
          transaction.Commit();
        }

        catch (Exception)
        {
          // Any failure, including the lookups and casts above, is reported with one generic
          // message, and the original exception is dropped.
          throw new FaultException<ContentServiceFault>(
                               new ContentServiceFault
                               {
                                 ErrCode = ContentServiceError.INTERNAL_ERROR,
                                 Message = String.Format("Failed to apply package.")
                               });
        }



      }//using

      return success;
    }
  }
}
