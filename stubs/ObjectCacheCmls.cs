// Stand-in for the shared object cache of the RSS web services (VelnetoRSSWebServices.Caching: the Cumulus cache
// server that the NGLU layout-template cache reads its ground-truth layouts from). The cache server is not here: this
// is a local in-process cache, empty until something is put in it, so XMLCacheHelper falls back to its template files.
using System;
using System.Collections.Concurrent;

namespace VelnetoRSSWebServices.Caching
{
    /// <summary>The caches of the cache server</summary>
    public enum CumulusCacheNames
    {
        NGLUCache
    }

    public class ObjectCacheCmls
    {
        private readonly ConcurrentDictionary<string, Tuple<object, DateTime>> mItems = new ConcurrentDictionary<string, Tuple<object, DateTime>>();
        private readonly TimeSpan mExpiry;

        /// <param name="cacheName">the cache of the server</param>
        /// <param name="bEncrypted">the items are kept encrypted on the server</param>
        /// <param name="bLocal">the items are also kept in this process</param>
        /// <param name="expiry">how long an item stays</param>
        public ObjectCacheCmls(CumulusCacheNames cacheName, bool bEncrypted, bool bLocal, TimeSpan expiry)
        {
            CacheName = cacheName;
            mExpiry = expiry;
        }

        public CumulusCacheNames CacheName { get; private set; }

        /// <summary>The item of the id, null when there is none or it has expired</summary>
        public object Get(string id)
        {
            Tuple<object, DateTime> item;
            if (null == id || !mItems.TryGetValue(id, out item))
            {
                return null;
            }
            if (DateTime.UtcNow - item.Item2 > mExpiry)
            {
                mItems.TryRemove(id, out item);
                return null;
            }
            return item.Item1;
        }
    }
}
