/*
 * Holds configuration entries keyed by a usage string and finds an entry by usage, ignoring case.
 */
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    public class ContentInfoObjectConfig
    {
        /// <summary>
        /// Each instance gets its own empty list, so it is not null unless reassigned.
        /// </summary>
        public List<string> AssetDescriptions = new List<string>();
        public ContentInfoObjectConfig(string usage)
        {
            Usage = usage;
        }
        public string Usage { get; internal set; }
        public string ContentInfoObject { get; set; }
    }

    public class ContentInfoObjectConfigCollection : List<ContentInfoObjectConfig>
    {
        /// <summary>
        /// List.Find returns the first match in list order, or null if none matches; with duplicate
        /// usages only the earliest entry is returned. Passing true ignores case, so "Card" matches
        /// "CARD".
        /// </summary>
        public ContentInfoObjectConfig Find(string usage)
        {
            return Find(x => string.Compare(x.Usage, usage, true) == 0);
        }

        /// <summary>
        /// Walks the list itself and gives the same result as Find: the first case-insensitive
        /// match, or null.
        /// </summary>
        public ContentInfoObjectConfig Find_Old(string usage)
        {
            foreach (ContentInfoObjectConfig config in this)
            {
                if (string.Compare(usage, config.Usage, true) == 0)
                    return config;
            }
            return null;
        }
    }
}
