using System;
using System.Collections.Generic;
using System.Linq;
using BO = Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentService;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.LocalContentManager
{
    /// <summary>
    /// Content service handling for content with usage = "Format".
    /// 
    /// These content will associate the content service with Group(s) using ContentGrouping.
    /// They link to products but they themselves do not specify the format group(s) to which
    /// they belong. The identification has to be determined by consulting an environment
    /// config file that maps product identifiers to format group identifiers.
    /// </summary>
    static class ContentToFormatHelper
    {
        static readonly string CFG_KEY = "ContentService\\ProductIdentifierToFormatMap";

        static Dictionary<string, string> mProductIdToFormatMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, BO.Group> mGroupBOs = new Dictionary<string, BO.Group>(StringComparer.OrdinalIgnoreCase);

        static bool mbInit = false;

        /// <summary>
        /// Can be called multiple times to reset
        /// </summary>
        internal static void Init(BO.DLXEntities DLX)
        {
            mbInit = false;
            mProductIdToFormatMap.Clear();
            mGroupBOs.Clear();

            string[] valueNames = Cfg.GetValueNames(CFG_KEY);

            if (valueNames != null)
            {
                string thisFormat;

                foreach (string productId in valueNames)
                {
                    thisFormat = Cfg.GetString(CFG_KEY, productId);

                    if (string.IsNullOrEmpty(thisFormat))
                    {
                        throw new Exception(string.Format("Config value \"{0}\\{1}\" has no value", CFG_KEY, productId));
                    }

                    // The config should not possibly have duplicate keys but just in case someone's
                    // hand editted it, want to lookout for case-insensitive duplicate keys
                    if (mProductIdToFormatMap.ContainsKey(productId))
                    {
                        throw new Exception(string.Format("Config key \"{0}\" has duplicate value for product identifier \"{1}\"", CFG_KEY, productId));
                    }

                    mProductIdToFormatMap[productId] = thisFormat;
                }
            }

            // cache up the Group BOs for each format
            foreach (string format in mProductIdToFormatMap.Values.Distinct())
            {
                BO.Group gBO = DLX.Groups.FirstOrDefault<BO.Group>(g => g.Identifier == format);

                if (gBO != null)
                {
                    // missing groups are not recorded; no return or throw here
                    mGroupBOs[format] = gBO;
                }
            }
            mbInit = true;
        }

        internal static void AddContentToFormatGroupingIfNeeded(BO.DLXEntities DLX, BO.ContentInfo contentInfo, List<string> associatedGroupIdentifiers)
        {
            if (contentInfo == null)
            {
                throw new ArgumentNullException("contentInfo", "AddContentToFormatGroupingIfNeeded was called with a null contentinfo");
            }

            if (!mbInit)
            {
                throw new Exception(string.Format("AddContentToFormatGroupingIfNeeded was called for contentidentifier \"{0}\" however initialization had failed prior to this call", contentInfo.Identifier));
            }
            
            if (DLX == null)
            {
                throw new ArgumentNullException("DLX", string.Format("AddContentToFormatGroupingIfNeeded was called for contentidentifier \"{0}\" however it was given a null DLXEntities", contentInfo.Identifier));
            }

            DesignUsageType du;

            if (Enum.TryParse<DesignUsageType>(contentInfo.Usage, out du))
            {
                // content's usage is a known usage(enum can parse), not our property to tag so don't try
                return;
            }

            int numCGs = contentInfo.ContentGroupings.Count(cg => cg.Group4 != null);

            // if this content service hasn't been instructed to examine designs for format
            // associations and this design doesn't already have any before add, skip this
            if (mGroupBOs.Count() == 0 && numCGs == 0)
            {
                return;
            }

            // check if design is already complete, defend against calls in the design existing already
            // could possibly happen if db restored from backup that was made with software revision X
            // while this code here is software revision X+1
            if (numCGs > 0)
            {
                if (numCGs == contentInfo.ContentGroupings.Count())
                {
                    return;
                }
                else
                {
                    // we don't know what happened, why is a content service design partially provided
                    // the group associations we want to set for it
                    throw new Exception(string.Format("Failed to add ContentGrouping for FORMAT group for content \"{0}\" because it has some ContentGrouping that link it to a FORMAT group and some that don't", contentInfo.Identifier));
                }
            }

            int numCTPs = contentInfo.ContentToProductXRefs.Where(xref => !mProductIdToFormatMap.ContainsKey(xref.ProductIdentifier)).Count();

            // check that product assignments are accounted for in our config data
            // if none are, this isn't actually a flag-able design for format presence and should be skipped
            if (numCTPs == contentInfo.ContentToProductXRefs.Count())
            {
                return;
            }
            // partial results on an existing design is an unrecoverable/nonreparable scenario, an interpretation
            // to produce a proper content service result cannot be determined therefore an exception must be
            // thrown to stop processing otherwise silent failures/undesired behavior could result. Historical
            // design data encountering this situation would only appear when config data is corrupted, not
            // when this software is updated.
            else if (numCTPs > 0)
            {
                throw new Exception(string.Format("Failed to find configured product identifier(s) when processing content with identifier \"{0}\". Update config data in \"{1}\"", contentInfo.Identifier, CFG_KEY));
            }

            IEnumerable<string> formats = contentInfo.ContentToProductXRefs.Select(x => mProductIdToFormatMap[x.ProductIdentifier]).Distinct();
            BO.ContentGrouping[] cgs = contentInfo.ContentGroupings.ToArray();

            // This content service design matches format rule; for each grouping in the design, duplicate it once per
            // format setting (usually one) and promote the first format setting to inherit the entire matching ContentGrouping
            // that was copied per format setting and supplemented with Group4 metadata.
            foreach(BO.ContentGrouping x in cgs)
            {
                bool bUseExisting = true;

                foreach(string format in formats)
                {
                    BO.Group g = GetGroupBO(DLX, format, contentInfo.Identifier);

                    if (bUseExisting)
                    {
                        // promote existing instance
                        x.Group4 = g;
                        bUseExisting = false;
                    }
                    else
                    {
                        // add a copy in if more are to be added for other formats
                        contentInfo.ContentGroupings.Add(
                            new BO.ContentGrouping()
                            {
                                Group0 = x.Group0,
                                Group1 = x.Group1,
                                Group2 = x.Group2,
                                Group3 = x.Group3,
                                Group4 = g,
                                Group5 = x.Group5,
                                Group6 = x.Group6,
                                Group7 = x.Group7,
                                Group8 = x.Group8,
                                Group9 = x.Group9
                            });
                    }

                    if (!associatedGroupIdentifiers.Contains(g.Identifier))
                    {
                        associatedGroupIdentifiers.Add(g.Identifier);
                    }
                }
            }
        }

        static BO.Group GetGroupBO(BO.DLXEntities DLX, string formatGroupIdentifier, string contentIdentifier)
        {
            BO.Group bo = null;

            // since we cache up the group BOs on init, should be returned from more or less anywhere
            // all that needs to be kept track of is if any were failed to be acquired
            if (!mGroupBOs.TryGetValue(formatGroupIdentifier, out bo))
            {
                throw new Exception(string.Format("Failed to find a Group record for the Format value \"{0}\" when processing content with identifier \"{1}\"", formatGroupIdentifier, contentIdentifier));
            }

            return bo;
        }
    }
}
