/*
 * Builds the search starters for a submitter, language and optional country, grouped by content
 * category name, as serializable data-contract objects. Find runs the database query through
 * DLXEntities and turns any exception into a FaultException. It then collects the results into one
 * bucket per category name and creates one object per bucket. The second constructor copies the id
 * and name from a ContentCategory business object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.BusinessObjects;
using System.ServiceModel;

namespace Velneto.RetailPlatform.ContentService
{
    [DataContract]
    public class ContentCategorySearchStarterInfo
    {
        [DataMember]
        public int ContentCategoryId { get; set; }

        [DataMember]
        public string ContentCategoryName { get; set; }

        [DataMember]
        public ContentSearchStarterInfo[] ContentSearchStarterInfos;

        internal static ContentCategorySearchStarterInfo[] Find(string submitterId, Language language, string country = null)
        {
            ContentCategorySearchStarterXRef[] crefs;
            try
            {
                using (DLXEntities _db = new DLXEntities())
                {
                    // The country defaults to null and is passed to the query unchanged.
                    crefs = _db.FindContentCategorySearchStarter(submitterId, language, country);
                }
            }
            catch (Exception)
            {
                ContentServiceFault fault = new ContentServiceFault();
                fault.ErrCode = ContentServiceError.INTERNAL_ERROR;
                // The fault message carries only submitterId and language. The caught exception's
                // details are not included.
                fault.Message = string.Format(" ContentSearchStarters for (submitterId={0}, language={1}) not found", submitterId, language.ToString());
                throw new FaultException<ContentServiceFault>(fault);
            }

            Dictionary<string, List<ContentSearchStarterInfo>> cats
                = new Dictionary<string, List<ContentSearchStarterInfo>>();

            // Rows with the same category name share one list, in query order. For example, three
            // rows named "Books" produce one entry holding three starters.
            for (int i = 0; i < crefs.Length; i++)
            {
                if (!cats.ContainsKey(crefs[i].ContentCategory.CategoryName))
                {
                    cats[crefs[i].ContentCategory.CategoryName]
                        = new List<ContentSearchStarterInfo>();
                }

                ContentSearchStarterInfo csinfo
                    = new ContentSearchStarterInfo(language, crefs[i].ContentSearchStarter);

                cats[crefs[i].ContentCategory.CategoryName].Add(csinfo);
            }

            ContentCategorySearchStarterInfo[] cinfos
                = new ContentCategorySearchStarterInfo[cats.Count];

            int j = 0;
            // The result order follows the dictionary's key enumeration.
            foreach (string key in cats.Keys)
            {
                // This constructor never sets ContentCategoryId, so every category returned by
                // Find has an id of 0.
                ContentCategorySearchStarterInfo cinfo
                    = new ContentCategorySearchStarterInfo(key, cats[key].ToArray());

                cinfos[j] = cinfo;
                j++;
            }

            return cinfos;
        }

        public ContentCategorySearchStarterInfo(string name, ContentSearchStarterInfo[] starters)
        {
            this.ContentCategoryName = name;
            this.ContentSearchStarterInfos = starters;
        }


        /// <summary>
        /// ContentSearchStarterInfos is left null here.
        /// </summary>
        public ContentCategorySearchStarterInfo(ContentCategory boCategory)
        {
            ContentCategoryId = boCategory.Id;
            ContentCategoryName = boCategory.CategoryName;
        }
    }
}
