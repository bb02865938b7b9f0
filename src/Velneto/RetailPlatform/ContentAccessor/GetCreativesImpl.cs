/*
 * Fetches the assets of one content item on a dedicated worker thread, turns each asset into a
 * creative, keeps those whose type is listed in configuration, sorts them by type and passes them
 * to a callback. The constructor stores the request parameters and prepares the thread, and Start
 * runs GetCreatives on it. The configuration read depends on mUsage, which picks the subkey under
 * "ContentAccessor\CreativesFromAssets". Any failure becomes an error code with a null array. The
 * cookie is released before the callback, and the callback is skipped when the release reports
 * cancellation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// Implements IComparer so the instance itself can be passed to Array.Sort to order the result
    /// array by creative type.
    /// </summary>
    class GetCreativesImpl : IComparer
    {
        public GetCreativesImpl(
            string submitterId,
            string language,
            string cookie,
            CookieJar cookieJar,
            object clientData,
            string contentId,
            string localFolder,
            CreativeResolution resolution,
            string usage,
            System.Action<string, object, ContentAccessorError, ICreative[]> callback)
        {
            mSubmitterId = submitterId;
            mLanguage = language;
            mCookie = cookie;
            mCookieJar = cookieJar;
            mClientData = clientData;
            mContentId = contentId;
            mLocalFolder = localFolder;
            mResolution = resolution;
            mCallback = callback;
            mUsage = usage;

            // The thread is only created here, so nothing runs until Start is called; a Thread can
            // be started only once, so a second Start call throws.
            mThread = new Thread(GetCreatives);
            // The apartment state can only be set before the thread starts, which is why it is set
            // in the constructor and not in Start.
            mThread.SetApartmentState(ApartmentState.STA);
            // As a background thread it does not keep the process alive, so if the process exits
            // first the callback never runs.
            mThread.IsBackground = true;
            mThread.Name = "Content.GetCreatives";
        }

        public void Start()
        {
            // start the worker thread
            mThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread and ends in exactly one of two outcomes: SUCCESS with the
        /// filtered, sorted array, or an error code with a null array. Either way it then releases
        /// the cookie and calls back.
        /// </summary>
        internal void GetCreatives()
        {
            var array = (ICreative[])null;
            var response = (GetAssetsResponse)null;
            var result = ContentAccessorError.SUCCESS;

            try
            {
                // This is a blocking service call made on the worker thread. Any exception other
                // than ContentAccessorException is reported below as INTERNAL_ERROR.
                response = ContentService.GetAssets(mSubmitterId, mLanguage, mContentId, mResolution);

                if (response == null)
                {
                    throw new ContentAccessorException(ContentAccessorError.INTERNAL_ERROR,
                        "ContentService.GetAssets returned a null response");
                }

                // An empty asset list counts as a failure, so the callback gets INTERNAL_ERROR and
                // not an empty array.
                if (response.Assets == null || response.Assets.Length == 0)
                {
                    throw new ContentAccessorException(ContentAccessorError.INTERNAL_ERROR,
                        "ContentService.GetAssets returned a null or empty Assets in its response");
                }

                const String cConfigPath = "ContentAccessor";
                const string cCreativesFromAssets = "CreativesFromAssets";
                // For example, a usage of "Print" gives the path
                // "ContentAccessor\CreativesFromAssets\Print".
                string cNumbersFromAssetsUsage = cConfigPath + "\\" + cCreativesFromAssets + "\\" + mUsage;

                // A missing or non-positive count means no fixed size. For example, with 0
                // configured and 5 assets, the array gets 5 slots.
                int cNumberOfAssets = Cfg.GetInt(cNumbersFromAssetsUsage, "NumberOfAssets");
                if (cNumberOfAssets <= 0)
                {
                    cNumberOfAssets = response.Assets.Length;
                }

                // Only the value names under AssetsToInclude are used, each taken as a
                // CreativeType name. Their values are ignored.
                string[] cAssetsToInclude = Cfg.GetValueNames(cNumbersFromAssetsUsage + "\\AssetsToInclude");


                // Create the array with the corresponding max size
                array = new ICreative[cNumberOfAssets];
                // Counts the filled slots and is also the index of the next free slot.
                int numberOfCreatives = 0;

                // Create a creative for each asset we got from the server
                for (int i = 0; i < response.Assets.Length; ++i)
                {
                    ICreative creative = null;
                    // Writable assets also need the submitter and content id; read-only ones are
                    // built from the asset alone.
                    if (Creative.IsWritable(response.Assets[i]))
                    {
                        creative = CreativeFactory.NewWritableCreative(mSubmitterId,
                                                                    mContentId,
                                                                    response.Assets[i],
                                                                    mResolution,
                                                                    mLocalFolder,
                                                                    mLanguage);
                    }
                    else
                    {
                        creative = CreativeFactory.NewCreative(response.Assets[i],
                                                                    mResolution,
                                                                    mLocalFolder,
                                                                    mLanguage);
                    }


                    CreativeType ctype;
                    foreach (string name in cAssetsToInclude)
                    {
                        // Enum.Parse is case-sensitive here and throws on an unknown name. That
                        // exception is outside the inner try, so it reaches the outer catch and
                        // fails the whole request with INTERNAL_ERROR.
                        ctype = (CreativeType)Enum.Parse(typeof(CreativeType), name);
                        if(ctype == creative.Type)
                        {
                            try{
                                // When more creatives match than there are slots, this assignment
                                // throws, the creative is logged and dropped, and the loop tries
                                // the remaining names. For example, with NumberOfAssets 2 and
                                // three matching assets, the third is discarded.
                                array[numberOfCreatives] = creative;
                                ++numberOfCreatives;
                                break;
                            }
                            catch(Exception e)
                            {
                                Log.LogErr("Exception while adding a creative probably the wrong number of assets for content type {0}.  Exception is {1}", mUsage, e.ToString());
                            }
                        }
                    }
                }

                // A mismatch is only logged. With fewer matches the trailing slots stay null; for
                // example, 4 slots with 3 matches leave the last slot null. The comparer sorts
                // such nulls to the end.
                if (numberOfCreatives != cNumberOfAssets)
                {
                  Log.LogErr("Wrong number of assets for content type. Found {0} assets for {1} content type.",
                    numberOfCreatives, mUsage);
                }

                // Sort the creatives by type, in case the server did not do it
                Array.Sort(array, this);
            }
            catch (ContentAccessorException cae)
            {
                // Keeps the specific error code carried by the exception instead of collapsing it
                // to INTERNAL_ERROR.
                result = cae.ErrorCode;
                Log.LogErr(cae, "Exception in GetCreativesImpl.GetCreatives when calling ContentService.GetAssets {0}", Summary());
                // Discards any partly filled array so a failed request never delivers creatives.
                array = null;
            }
            catch (Exception ex)
            {
                result = ContentAccessorError.INTERNAL_ERROR;
                Log.LogErr(ex, "Exception in GetCreativesImpl.GetCreatives when calling ContentService.GetAssets {0}", Summary());
                array = null;
            }

            // call the callback from this background thread, and return
            try
            {
                bool canceled;
                // Release runs on success and on failure alike. If it throws, the callback is
                // skipped and only a warning is logged.
                mCookieJar.Release(mCookie, out canceled);
                if (!canceled && mCallback != null)
                {
                    // The callback runs on this worker thread, not the caller's; an exception
                    // thrown by it is logged as a warning and swallowed.
                    mCallback(mCookie, mClientData, result, array);
                }
            }
            catch (Exception ex)
            {
                Log.LogWarn(ex, "Exception in GetCreativesImpl.GetCreatives when calling back {0}", Summary());
            }
        }

        // IComparer methods

        public int Compare(object x, object y)
        {
            // Null values for x or y are ordered after all creatives.
            var crX = x as ICreative;
            var crY = y as ICreative;
            if (null == crX)
            {
                return null == crY ? 0 : 1;
            }

            if (null == crY)
            {
                return -1;
            }

            // Orders by the underlying CreativeType enum values. Array.Sort is not stable, so
            // creatives of equal type may come out in any order.
            return crX.Type.CompareTo(crY.Type);
        }

        // Private properties

        private ICreativeFactory CreativeFactory
        {
            get
            {
                // The factory lives in a static field, so the first instance to use it creates one
                // that all later instances reuse.
                if (mCreativeFactory == null)
                {
                    mCreativeFactory = new CreativeFactory();
                }
                return mCreativeFactory;
            }
        }

        private IContentServiceWrapper ContentService
        {
            get
            {
                // Unlike the factory, the service wrapper belongs to this instance and is created
                // on first use.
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
            // Builds a multi-line description of the request for log messages. Client data and
            // callback appear only as null or {...}, and any failure yields an empty string so
            // logging cannot throw here.
            try
            {
                var str = new System.Text.StringBuilder();

                str.Append("\r\nSubmitterId = ");
                str.Append(QuotedString(mSubmitterId));

                str.Append("\r\nLanguage = ");
                str.Append(QuotedString(mLanguage));

                str.Append("\r\ncookie = ");
                str.Append(QuotedString(mCookie));

                str.Append("\r\nclientData = ");
                str.Append(mClientData == null ? "null" : "{...}");

                str.Append("\r\ncontentId = ");
                str.Append(QuotedString(mContentId));

                str.Append("\r\nresolution = ");
                str.Append(mResolution);

                str.Append("\r\nlocalFolder = ");
                str.Append(QuotedString(mLocalFolder));

                str.Append("\r\ncallback = ");
                str.Append(mCallback == null ? "null" : "{...}");

                return str.ToString();
            }
            catch { }

            return "";
        }

        private string QuotedString(string s)
        {
            // A null shows as bare null without quotes, which keeps it distinct from the quoted
            // text "null".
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
        private static ICreativeFactory mCreativeFactory = null;
        private string mSubmitterId;
        private string mLanguage;
        private string mCookie;
        private CookieJar mCookieJar;
        private object mClientData;
        private string mContentId;
        private string mLocalFolder;
        private CreativeResolution mResolution;
        private System.Action<string, object, ContentAccessorError, ICreative[]> mCallback;
        private IContentServiceWrapper mContentServiceWrapper = null;
        private Thread mThread;
        private string mUsage;
    }
}
