/*
 * Keeps a reference count and a cancel flag for each cookie string, all under one lock. AddRef
 * creates or bumps an entry, and Cancel marks an existing entry. Release drops one reference,
 * removes the entry when the count reaches zero and reports whether it was canceled, so a worker
 * can skip its callback. Cancel only affects cookies that are still in the jar.
 */
using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.ContentAccessor
{
    class CookieJar
    {
        public void AddRef(string cookie)
        {
            // A null cookie is ignored here, unlike in Cancel, which throws.
            if (cookie == null) 
            {
                return; // nothing to do
            }

            try
            {
                lock (mLock)
                {
                    var cookieData = default(CookieData);
                    // A new entry starts at zero, so the increment below gives it a count of 1.
                    if (!mCookies.ContainsKey(cookie))
                    {
                        cookieData = new CookieData();
                    }
                    else
                    {
                        cookieData = mCookies[cookie];
                    }

                    ++cookieData.ReferenceCount;
                    mCookies[cookie] = cookieData; // need to re-insert since cookieData is a copy
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn(ex, "Exception in ContentAccessor.CookieJar.AddRef");
            }
        }

        public void Cancel(string cookie)
        {
            if (cookie == null) 
            {
                // This throw sits outside the try below, so it reaches the caller instead of being
                // logged.
                throw new Exception("You cannot cancel an asynchronous operation with a null cookie");
            }

            try
            {
                lock (mLock) 
                {
                    // Canceling an unknown or already released cookie does nothing, so a later
                    // AddRef with the same string starts out uncanceled.
                    if (!mCookies.ContainsKey(cookie)) 
                    {
                        return; // nothing to cancel
                    }

                    var cookieData = mCookies[cookie];
                    cookieData.Canceled = true;
                    mCookies[cookie] = cookieData; // need to re-insert since cookieData is a copy
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn(ex, "Exception in ContentAccessor.CookieJar.Cancel");
            }
        }

        public void Release(string cookie, out bool canceled)
        {
            canceled = false;
            try
            {
                if (cookie == null) 
                {
                    return; // nothing to do
                }

                lock (mLock) 
                {
                    if (!mCookies.ContainsKey(cookie))
                    {
                        return; // this cookie is already gone
                    }

                    var cookieData = mCookies[cookie];
                    --(cookieData.ReferenceCount);
                    // No entry stays in the jar at zero because it is removed here; for example,
                    // two AddRefs followed by two Releases leave no entry.
                    if (0 == cookieData.ReferenceCount)
                    {
                        mCookies.Remove(cookie);
                    }
                    else
                    {
                        mCookies[cookie] = cookieData;
                    }

                    // The flag is read from the local copy, so it is still reported when the entry
                    // was just removed.
                    canceled = cookieData.Canceled;
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn(ex, "Exception in ContentAccessor.CookieJar.Release");
            }
        }

        // private members

        internal struct CookieData
        {
            public uint ReferenceCount;
            public bool Canceled;
        }
        Dictionary<string, CookieData> mCookies = new Dictionary<string, CookieData>();
        /// <summary>
        /// Because this lock is static, it serializes every CookieJar instance, even though each
        /// instance has its own dictionary.
        /// </summary>
        private static object mLock = new object();
    }
}
