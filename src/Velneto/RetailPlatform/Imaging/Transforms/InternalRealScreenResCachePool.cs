/*
 * Keeps a bounded, oldest-first list of holders of cached screen-resolution image data, shared by
 * all callers under one lock. GetPoolToken adds a holder and returns true, first evicting the
 * oldest entries once the configured limit is reached. Evicting a holder asks it to drop its
 * cached data, then removes it from the list. ReleasePoolToken takes a holder out without touching
 * its data, and FlushPool evicts all.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    internal class InternalRealScreenResCachePool
    {


        /// <summary>
        /// -1 means the limit has not been read yet. A limit of zero or below disables pooling, and
        /// GetPoolToken then returns false.
        /// </summary>
        private static int mMaxPoolSize = -1;
        private static System.Collections.ArrayList mPool = new ArrayList();
        private static System.Object mLock = new Object();

        public static bool GetPoolToken(ICacheScreenResImageData holderObj)
        {
            lock (mLock)
            {
                if (holderObj == null)
                    throw new ArgumentNullException("holderObj", "Cached holder object passed to ScreenResCachePool.GetPoolToken may not be null");

                if (mMaxPoolSize < 0)
                    mMaxPoolSize = Cfg.GetInt("Transforms", "MaxScreenResCachedImages", 0);

                if (mMaxPoolSize <= 0)
                    return false; // pooling disabled

                // Example: with a limit of 3 and three entries, one eviction runs, so after Add
                // the count is 3 again.
                while (mPool.Count >= mMaxPoolSize)
                    DumpPoolMember(0); // dump oldest member

                mPool.Add(holderObj);
                return true;
            }
        }

        public static void ReleasePoolToken(ICacheScreenResImageData holderObj)
        {
            lock (mLock)
            {
                if (holderObj == null)
                    throw new ArgumentNullException("holderObj", "Cached holder object passed to ScreenResCachePool.ReleasePoolToken may not be null");

                for (int loop = 0; loop < mPool.Count; loop++)
                {
                    // Matches by reference and removes only the first match. A holder not in the
                    // list is ignored.
                    if (Object.ReferenceEquals(holderObj, mPool[loop]))
                    {
                        mPool.RemoveAt(loop);
                        return;
                    }
                }
            }
        }

        public static void FlushPool()
        {
            lock (mLock)
            {
                while (mPool.Count > 0)
                    DumpPoolMember(0); // dump oldest member
            }
        }

        private static void DumpPoolMember(int index)
        {
            ICacheScreenResImageData obj = ((ICacheScreenResImageData)(mPool[index]));
            try
            {
                obj.ReleaseCachedData();
            }
            catch
            {
                // don't really care at this point, this transform may have already been
                // deleted all its resources in the regular course of events.
            }
            // Runs while mLock is already held. C# locks are re-entrant on the same thread, so
            // this call does not deadlock.
            ReleasePoolToken(obj);
        }
    }
}
