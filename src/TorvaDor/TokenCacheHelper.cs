/*
 * Keeps CumulusAuthToken objects in an ObjectStore so that each token can be found by either its
 * SOA token or its refresh token. Get reads one entry. Save either inserts the token under both
 * keys or replaces the objects already cached under them. Every public path opens a new
 * ObjectStore and closes it in a finally block. Exceptions are logged and never rethrown, so a
 * failed read returns null and a failed save still returns the token.
 */
using System;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.Instrumentation;

namespace TorvaDor
{

    class TokenCacheHelper
    {
        private static ITraceLoggingHelper mLog;
        private static ITraceLoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new SimpleTraceLoggingHelper("TokenCacheHelper");
                }
                return mLog;
            }
        }

        public CumulusAuthToken Get(string id)
        {
            return GetFromObjectStore(id);
        }

        private CumulusAuthToken GetFromObjectStore(string id)
        {
            CumulusAuthToken token = null;
            ObjectStore os = null;
            try
            {
                os = new ObjectStore(false);
                // Gives null when the id is missing or when the stored object is not a
                // CumulusAuthToken.
                token = os.Get(id) as CumulusAuthToken;
            }
            catch (Exception ex)
            {
                // Only whether the id is null is logged, never the id itself.
                Log.LogErr("Exception in TokenCacheHelper.Get({0}): {1}", id == null ? "null" : "<id>", ex.ToString());
            }
            finally
            {
                if (os != null)
                {
                    try
                    {
                        // A failure while closing is swallowed so it cannot replace the token
                        // result.
                        os.Close();
                    }
                    catch
                    {
                        //ignore
                    }
                }
            }
            return token;
        }

        //save the token to the database
        public CumulusAuthToken Save(CumulusAuthToken token, bool firstTime)
        {
            return SaveToObjectStore(token, firstTime);
        }

        private CumulusAuthToken SaveToObjectStore(CumulusAuthToken token, bool firstTime)
        {
            ObjectStore os = null;
            try
            {
                // To avoid multiple object inserts and a name conflict, we will...
                // Retrieve first
                // Then only insert if there are no key conflicts
                // Else ReplaceInMemory
                // and close the object store in between
                os = new ObjectStore(false);
                // On a first save both lookups are skipped, and the nulls force the insert branch.
                object memoryTokenToReplaceSoaId = null;
                object memoryTokenToReplaceRefresh = null;
                if (!firstTime)
                {
                    memoryTokenToReplaceSoaId = os.Get(token.SOAToken);
                    memoryTokenToReplaceRefresh = os.Get(token.RefreshToken);
                }
                // Only the SOA lookup picks the branch. For example, with firstTime=false and an
                // existing SOA entry, the method replaces entries; with firstTime=true it always
                // inserts under both keys.
                if (memoryTokenToReplaceSoaId == null)
                {
                    if (os.StoreWithId(token.SOAToken, token) == null)
                    {
                        Log.LogErr("TokenCacheHelper.Save: ObjectStore.StoreWithId returned null for the SOA token");
                    }
                    os.Close();

                    // The second insert reuses the same store object after Close and stores the
                    // same token under the refresh key.
                    if (os.StoreWithId(token.RefreshToken, token) == null)
                    {
                        Log.LogErr("TokenCacheHelper.Save: ObjectStore.StoreWithId returned null for the refresh token");
                    }
                }
                else
                {
                    // Replaces the object cached under the SOA key with the new token.
                    os.ReplaceInMemoryObject(memoryTokenToReplaceSoaId, token);
                    os.Close();
                    // The refresh entry is looked up again after Close, and the value found before
                    // the branch is overwritten.
                    memoryTokenToReplaceRefresh = os.Get(token.RefreshToken);
                    os.ReplaceInMemoryObject(memoryTokenToReplaceRefresh, token);
                }
            }
            catch (Exception ex)
            {
                // If some exception is thrown, we don't want the current response to be affected. nothing much we can do ...
                Log.LogErr("Exception in TokenCacheHelper.SaveToObjectStore( firsttime={0}, UserId={1}, Expires={2}, Msg={3}.",
                    firstTime,
                    token.UserIdentification,
                    token.Expires, ex.Message);
            }
            finally
            {
                if (os != null)
                {
                    try
                    {
                        // Close runs here again even if a branch already closed the store, and any
                        // error from it is ignored.
                        os.Close();
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }
            // The input token is returned whether or not the store calls succeeded, so callers
            // cannot spot a failed save from this value.
            return token;
        }
    }
}
