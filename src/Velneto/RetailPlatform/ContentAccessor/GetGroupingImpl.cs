/*
 * Runs one content-grouping query on its own background thread and hands the outcome to a callback
 * supplied by the caller. The constructor takes a snapshot of the query inputs and prepares an STA
 * background thread, and Start launches it. GetGrouping then asks the content service for groups
 * and wraps a successful response in a ContentGroupCollection. It then releases the cookie in the
 * shared CookieJar and invokes the callback unless that cookie was canceled. A failure at any
 * stage becomes an error code passed to the callback, plus a log entry that includes a Summary of
 * the inputs.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    class GetGroupingImpl
    {
        public GetGroupingImpl(
            string submitterId,
            string language,
            List<IFilterCondition> filters,
            string cookie,
            CookieJar cookieJar,
            object clientData,
            ContentGroupingType[] groupBy,
            System.Action<string, object, ContentAccessorError,
            IContentGroupCollection> callback)
        {
            mSubmitterId = submitterId;
            mLanguage = language;
            // Filters and groupBy are copied so that later changes by the caller do not alter the
            // running query; a null argument becomes an empty collection.
            mFilters = filters == null ? new List<IFilterCondition>() : new List<IFilterCondition>(filters);
            mCookie = cookie;
            mCookieJar = cookieJar;
            mClientData = clientData;
            mGroupBy = groupBy == null ? new ContentGroupingType[0] : (ContentGroupingType[])groupBy.Clone();
            mCallback = callback;

            mThread = new Thread(GetGrouping);
            mThread.SetApartmentState(ApartmentState.STA);
            // As a background thread, it does not keep the process alive once the foreground
            // threads have ended.
            mThread.IsBackground = true;
            mThread.Name = "ContentAccessor.GetGrouping";
        }

        /// <summary>
        /// Start can run only once per instance, because calling Thread.Start again on a started
        /// thread throws.
        /// </summary>
        public void Start()
        {
            // start the worker thread
            mThread.Start();
        }

        // Private methods

        private void GetGrouping()
        {
            // The first stage records its outcome in result, and the collection is built only if
            // that outcome is SUCCESS, so the callback receives the error code from the first
            // failure.
            var response = (GetGroupsResponse)null;
            var result = ContentAccessorError.SUCCESS;

            try
            {
                response = ContentService.GetGroups(mSubmitterId, mLanguage, mFilters, mGroupBy);

                if (response == null)
                {
                    result = ContentAccessorError.INTERNAL_ERROR;
                    Log.LogErr("ContentService.GetGroups returned null response {0}", Summary());
                }
            }
            catch (ContentAccessorException cae)
            {
                // A service failure that carries its own error code passes that code through; any
                // other exception becomes INTERNAL_ERROR.
                result = cae.ErrorCode;
                Log.LogErr(cae, "Exception in GetGroupingImpl.GetGrouping when calling ContentService.GetGroups {0}", Summary());
            }
            catch (Exception ex)
            {
                result = ContentAccessorError.INTERNAL_ERROR;
                Log.LogErr(ex, "Exception in GetGroupingImpl.GetGrouping when calling ContentService.GetGroups {0}", Summary());
            }

            // Now that we have obtained the server groups and content List
            // we can create the grouping to the client
            var grouping = (ContentGroupCollection)null;

            try
            {
                // Only a successful, non-null response is turned into a grouping; on any error the
                // callback receives a null grouping.
                if (result == ContentAccessorError.SUCCESS )
                {
                    grouping = new ContentGroupCollection(mLanguage, response.Groups, response.ContentCount, mFilters);
                }
            }
            catch (Exception ex)
            {
                result = ContentAccessorError.INTERNAL_ERROR;
                Log.LogErr(ex, "Exception in GetGroupingImpl.GetGrouping when creating ContentGroupCollection {0}", Summary());
            }

            // call the callback from this background thread, and return
            try
            {
                bool canceled;
                // The cookie is released whatever the result, so the reference is dropped even on
                // failure. A null or unknown cookie reports not canceled, so the callback still
                // runs.
                mCookieJar.Release(mCookie, out canceled);
                // The callback runs on this worker thread, not on the thread that called Start.
                if (!canceled && mCallback != null)
                    mCallback(mCookie, mClientData, result, grouping);
            }
            catch (Exception ex)
            {
                Log.LogWarn(ex, "Exception in GetGroupingImpl.GetGrouping when calling back {0}", Summary());
            }
        }

        /// <summary>
        /// Creates the service wrapper on first use; in this class it is used only by GetGrouping
        /// on the worker thread, so no locking is applied.
        /// </summary>
        private IContentServiceWrapper ContentService
        {
            get
            {
                if (mContentServiceWrapper == null)
                {
                    mContentServiceWrapper = new ContentServiceWrapper();
                }

                return mContentServiceWrapper;
            }
        }

        // Private methods

        private string Summary()
        {
            try
            {
                // Builds a multi-line description of the request inputs for log messages. Client
                // data and the callback appear only as null or {...}. Any failure while formatting
                // returns an empty string, so a log call never throws from here.
                var str = new System.Text.StringBuilder();

                str.Append("\r\nSubmitterId = ");
                str.Append(QuotedString(mSubmitterId));

                str.Append("\r\nLanguage = ");
                str.Append(QuotedString(mLanguage));

                str.Append("\r\nFilters = ");
                if (mFilters == null)
                {
                    str.Append("null");
                }
                else
                {
                    str.Append("\r\n    {");
                    foreach (IFilterCondition filter in mFilters)
                    {
                        str.Append("\r\n        ");
                        if (filter == null)
                        {
                            str.Append("null,");
                        }
                        else
                        {
                            str.Append(filter.GroupingType);
                            str.Append(" = ");
                            str.Append(QuotedString(filter.Id));
                            str.Append(",");
                        }
                    }
                    str.Append("\r\n    }");
                }

                str.Append("\r\ncookie = ");
                str.Append(QuotedString(mCookie));

                str.Append("\r\nclientData = ");
                str.Append(mClientData == null ? "null" : "{...}");

                str.Append("\r\ngroupBy = ");
                if (null == mGroupBy)
                {
                    str.Append("null");
                }
                else
                {
                    str.Append("\r\n    {");
                    foreach (ContentGroupingType groupType in mGroupBy)
                    {
                        str.Append("\r\n        ");
                        str.Append(groupType);
                        str.Append(",");
                    }
                    str.Append("\r\n    }");
                }

                str.Append("\r\ncallback = ");
                str.Append(mCallback == null ? "null" : "{...}");

                return str.ToString();
            }
            catch { }

            return "";
        }

        private string QuotedString(string s)
        {
            // Wraps the value in double quotes or writes null unquoted, so an empty string and a
            // null value read differently in the logs.
            if (s == null)
            {
                return "null";
            }
            else
            {
                return "\"" + s + "\"";
            }
        }

        // Private data
        private string mSubmitterId;
        private string mLanguage;
        private List<IFilterCondition> mFilters;
        private string mCookie;
        private CookieJar mCookieJar;
        private object mClientData;
        private ContentGroupingType[] mGroupBy;
        private Action<string, object, ContentAccessorError, IContentGroupCollection> mCallback;
        /// <summary>
        /// Stays null until the ContentService property first needs it.
        /// </summary>
        private IContentServiceWrapper mContentServiceWrapper = null;
        private Thread mThread;
    }
}
