/*
 * Runs one content request on a dedicated background thread: the constructor captures the request
 * and builds the thread, Start runs it, and GetContent calls the content service through
 * IContentServiceWrapper. The response is merged into the collection to append to when that
 * collection accepts updates; otherwise a new ContentCollection is built. Any failure becomes an
 * error code. The cookie is always released in the jar shared with the caller before deciding
 * whether to call back.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// ContentAccessor.GetContent on a thread of its own: asks the content service for the content of the filters
    /// (from the starting index), puts it in the collection given to append to or in a new one, and calls back with
    /// the collection unless the cookie was canceled.
    /// </summary>
    internal class GetContentImpl
    {
        public GetContentImpl(IContentAccessor contentAccessor, string submitterId, string language, List<IFilterCondition> filters,
            string cookie, CookieJar cookieJar, object clientData, IContentCollection collectionToAppendTo,
            int startingIndex, int maxItemsToReturn, Action<string, object, ContentAccessorError, IContentCollection> callback)
        {
            mContentAccessor = contentAccessor;
            mSubmitterId = submitterId;
            mLanguage = language;
            // The filters are copied, so the caller may change its list while the request runs.
            mFilters = filters == null ? new List<IFilterCondition>() : new List<IFilterCondition>(filters);
            mCookie = cookie;
            mCookieJar = cookieJar;
            mClientData = clientData;
            mCollectionToAppendTo = collectionToAppendTo;
            mStartingIndex = startingIndex;
            mMaxItemsToReturn = maxItemsToReturn;
            mCallback = callback;

            mThread = new Thread(GetContent);
            // The apartment state is set before the thread starts, as SetApartmentState requires.
            mThread.SetApartmentState(ApartmentState.STA);
            mThread.IsBackground = true;
            mThread.Name = "ContentAccessor.GetContent";
        }

        public void Start()
        {
            mThread.Start();
        }

        internal IContentServiceWrapper ContentService
        {
            // Made on first use unless a wrapper was assigned before Start.
            get { return mContentServiceWrapper ?? (mContentServiceWrapper = new ContentServiceWrapper()); }
            set { mContentServiceWrapper = value; }
        }

        private void GetContent()
        {
            ContentAccessorError result = ContentAccessorError.SUCCESS;
            IContentCollection collection = null;
            try
            {
                GetContentResponse response = ContentService.GetContent(mSubmitterId, mLanguage, mFilters, mStartingIndex, mMaxItemsToReturn);
                if (response == null)
                {
                    // A null response leaves collection null, and the callback then gets
                    // INTERNAL_ERROR with it.
                    result = ContentAccessorError.INTERNAL_ERROR;
                    Log.LogErr("ContentService.GetContent returned null response (submitter \"{0}\", language \"{1}\")", mSubmitterId, mLanguage);
                }
                else if (mCollectionToAppendTo is IContentCollectionUpdate)
                {
                    ((IContentCollectionUpdate)mCollectionToAppendTo).Update(response);
                    // The same collection is handed back even when Update reports no change.
                    collection = mCollectionToAppendTo;
                }
                else
                {
                    // Reached when no collection to append to was given or it does not implement
                    // IContentCollectionUpdate; the new collection holds this response alone, with
                    // placeholders before a nonzero starting index.
                    collection = new ContentCollectionFactory().NewCollection(mContentAccessor, mSubmitterId, mLanguage, response, mFilters);
                }
            }
            catch (ContentAccessorException cae)
            {
                // A ContentAccessorException carries its own code; any other exception is reported
                // as INTERNAL_ERROR.
                result = cae.ErrorCode;
                Log.LogErr(cae, "Exception in GetContentImpl.GetContent when calling ContentService.GetContent");
            }
            catch (Exception ex)
            {
                result = ContentAccessorError.INTERNAL_ERROR;
                Log.LogErr(ex, "Exception in GetContentImpl.GetContent");
            }

            try
            {
                bool canceled;
                // Released on every path after the service call, so a cancel that arrived while
                // the request ran suppresses the callback.
                mCookieJar.Release(mCookie, out canceled);
                if (!canceled && mCallback != null)
                    mCallback(mCookie, mClientData, result, collection);
            }
            catch (Exception ex)
            {
                // An exception from Release or from the callback is only logged, so it cannot
                // escape the background thread.
                Log.LogWarn(ex, "Exception in GetContentImpl.GetContent when calling back");
            }
        }

        private readonly IContentAccessor mContentAccessor;
        private readonly string mSubmitterId;
        private readonly string mLanguage;
        private readonly List<IFilterCondition> mFilters;
        private readonly string mCookie;
        private readonly CookieJar mCookieJar;
        private readonly object mClientData;
        private readonly IContentCollection mCollectionToAppendTo;
        private readonly int mStartingIndex;
        private readonly int mMaxItemsToReturn;
        private readonly Action<string, object, ContentAccessorError, IContentCollection> mCallback;
        private IContentServiceWrapper mContentServiceWrapper;
        private readonly Thread mThread;
    }
}
