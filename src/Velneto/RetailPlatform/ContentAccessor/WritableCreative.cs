using System;
using System.Threading;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    /// <summary>
    /// The creative of a writable design (a card whose front face is written with the customer's own words): the
    /// writable designs service renders the face with the captions given, and the image it renders becomes the
    /// creative's (local) background image.
    /// </summary>
    internal class WritableCreative : Creative, IWritablesCreative
    {
        public WritableCreative(string submitterId, string contentId, AssetGroup assetGroup,
                                CreativeResolution resolution, string localFolder, string language)
            : base(assetGroup, resolution, localFolder, language)
        {
            mSubmitterId = submitterId;
            mContentId = contentId;
            mLanguage = language;
        }

        /// <summary>The image last rendered (null until one is).</summary>
        public string CurrentWritablesImage { get; private set; }

        /// <summary>The captions the current image was rendered with.</summary>
        public string[] CurrentWritablesCaptions
        {
            get { return mCurrentCaptions == null ? null : (string[])mCurrentCaptions.Clone(); }
        }

        /// <summary>Renders the face with the captions on a worker thread, then calls back with the image (null on an error) unless canceled.</summary>
        public void GenerateWritablesImage(string cookie, object clientData, string[] captions,
                                           Action<string, object, ContentAccessorError, string> callback)
        {
            mCookies.AddRef(cookie);
            string[] captionsCopy = captions == null ? null : (string[])captions.Clone();
            ThreadPool.QueueUserWorkItem(dummy => DoGenerateWritablesImage(cookie, clientData, captionsCopy, callback));
        }

        public void CancelGenerateWritablesImage(string cookie)
        {
            mCookies.Cancel(cookie);
        }

        internal IWritableDesignsServiceWrapper WritableDesignsService
        {
            get { return mService ?? (mService = new WritableDesignsServiceWrapper()); }
            set { mService = value; }
        }

        private void DoGenerateWritablesImage(string cookie, object clientData, string[] captions,
                                              Action<string, object, ContentAccessorError, string> callback)
        {
            ContentAccessorError err;
            string image = null;
            try
            {
                InitLocalFolder();
                WritableDesignsService.RenderWritableDesign(mSubmitterId, mContentId, (int)Type, mLanguage, captions,
                    Resolution == CreativeResolution.PRINT ? PrintDpi : ScreenDpi, BackgroundImagePath, out err);
                if (err == ContentAccessorError.SUCCESS)
                {
                    image = BackgroundImagePath;
                    mCurrentCaptions = captions;
                    CurrentWritablesImage = image;
                }
            }
            catch (ContentAccessorException cae)
            {
                err = cae.ErrorCode;
                Log.LogErr(cae, "Exception in WritableCreative.GenerateWritablesImage");
            }
            catch (Exception ex)
            {
                err = ContentAccessorError.INTERNAL_ERROR;
                Log.LogErr(ex, "Exception in WritableCreative.GenerateWritablesImage");
            }

            bool canceled;
            mCookies.Release(cookie, out canceled);
            if (!canceled && callback != null)
            {
                try { callback(cookie, clientData, err, image); }
                catch (Exception ex) { Log.LogWarn(ex, "Exception in WritableCreative.GenerateWritablesImage when calling back"); }
            }
        }

        private const float PrintDpi = 300f;
        private const float ScreenDpi = 96f;

        private readonly string mSubmitterId;
        private readonly string mContentId;
        private readonly string mLanguage;
        private readonly CookieJar mCookies = new CookieJar();
        private string[] mCurrentCaptions;
        private IWritableDesignsServiceWrapper mService;
    }
}
