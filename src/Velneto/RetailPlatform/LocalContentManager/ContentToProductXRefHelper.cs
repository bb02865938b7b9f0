using System;
using System.Linq;
using System.Data.Objects;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentService;
using ContentInfo = Velneto.RetailPlatform.BusinessObjects.ContentInfo;

namespace Velneto.RetailPlatform.LocalContentManager
{
    public static class ContentToProductXRefHelper
    {
        public static void PopulateContent(int startingOffset, int numberToPopulate, out int numberPopulated)
        {
            Populate(ci => !ci.Usage.Contains("design"), startingOffset, numberToPopulate, out numberPopulated);
        }

        public static void PopulateDesigns(int startingOffset, int numberToPopulate, out int numberPopulated)
        {
            Populate(ci => ci.Usage.Contains("design"), startingOffset, numberToPopulate, out numberPopulated);
        }

        private static void Populate(System.Linq.Expressions.Expression<Func<ContentInfo, bool>> whereClause, int startingOffset, int numberToPopulate, out int numberPopulated)
        {
            numberPopulated = 0;

            using (var DLX = new DLXEntities())
            {
                // Query goes against the DB rather than in-memory collections
                // calling ToList would cause Linq to load ALL the items into memory and THEN apply the where clause
                // (which we DON'T want to do for performance reasons)
                var outerQuery = DLX.ContentInfos
                        .Where(whereClause)
                        .OrderBy(ci => ci.Id);

                var query = outerQuery
                    .Select(ci => ci);
                
                if (startingOffset < 0)
                {
                    startingOffset = 0;
                }

                if (numberToPopulate > 0)
                {
                    query = query.Skip(startingOffset).Take(numberToPopulate);
                }

                // if numberToPopulate == 0 then we're not interested in doing any updating (zero == none)
                if (numberToPopulate != 0)
                {
                    var contentInfos = query.ToList();

                    numberPopulated = contentInfos.Count();

                    foreach (var ci in contentInfos)
                    {
                        Populate2(DLX, ci, false);
                    }

                    // Save all the changes we made to DLX
                    DLX.SaveChanges();
                }
            }
        }

        public static void Populate2(DLXEntities DLX, ContentInfo ci, bool saveToDb = true)
        {
            //Opaques don't have products, thus there is no need to populate X-Refs.
            if (DLX is null) { 
                return;
            }

            if(ci is null)
            {
                return;
            }

            DesignUsageType parsedUsage;

            bool isParsable = Enum.TryParse<DesignUsageType>(ci.Usage, out parsedUsage);

            if (isParsable)
            {
                if ((parsedUsage == DesignUsageType.Opaque))
                {
                    return;
                }

                // For designs, we need to get the preferred content infos of the content that the design is used on
                var outerQuery = (from xref in DLX.DesignToContentXRefs
                                 where xref.DesignIdentifier == ci.Identifier
                                 select xref.ContentInfo);

                var contentInfos = outerQuery.ToList();

                ci.UpdateProductXRefs(DLX, contentInfos);
            }
            else
            {
                ci.UpdateProductXRefs(DLX);
            }

            if (saveToDb)
            {
                DLX.SaveChanges();
            }
        }
    }
}
