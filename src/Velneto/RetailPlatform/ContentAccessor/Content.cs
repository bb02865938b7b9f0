/*
 * Represents one content item of a collection, or a placeholder for an item not yet fetched, and
 * delivers its glyph image and its creatives. The constructor fills the item from the service's
 * ContentInfo. Given no ContentInfo, it takes a localized name from configuration and media
 * support, and a glyph flag shared by all placeholders. GetGlyph and GetCreatives register a
 * cookie in a per-item CookieJar before any work starts, so CancelGetGlyph or CancelGetCreatives
 * can mark it. The worker later releases the cookie and calls back only when it was not canceled.
 * Glyph loading runs on the thread pool through DoGetGlyph, which GetImage also calls on its own
 * thread.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Drawing;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public class Content : IContent, IRenderable, IContentUpdate
    {
        protected IContentCollection mMyCollection;
        internal CookieJar mGetGlyphCookies;                // initialized at disposition; can leave as null
        internal CookieJar mGetCreativesCookies;            // initialized at disposition; can leave as null
        public string GlyphURL { get; set; }

        protected static IMediaSupport mMyMediaSupport = null;      // initialized at disposition; can leave alone
        // Used to cache the dynamic content glyph placeholder
        private static string mPlaceholderGlyphLanguage = null;
        /// <summary>
        /// Null means no answer is cached for mPlaceholderGlyphLanguage yet; PlaceHolderHasGlpyh
        /// fills it.
        /// </summary>
        private static bool? mPlaceholderHasGlyph;

        public Content(IContentCollection myCollection, ContentInfo contentInfo)
        {
            mMyCollection = myCollection;
            // A null ContentInfo marks a placeholder: Id, sizes and GlyphURL keep their defaults,
            // so DoGetGlyph later loads the configured placeholder glyph instead of reading a URL.
            if (contentInfo == null)        // placeholder
            {                     
                IsPlaceholder = true;
                string cultureName = Language;      // first try the collection's language
                if (cultureName == null)
                {
                    // Reached when the collection is null or has no language.
                    cultureName = Cfg.GetString("ContentAccessor", "PlaceholderDefaultLanguage", "English - US");
                }
                if (Cfg.ValueExists("ContentAccessor", "PlaceholderName"))
                {
                    string placerholderKey = Cfg.GetString("ContentAccessor", "PlaceholderName");

                    // Name stays null if the media support has no string for the key in this
                    // culture.
                    string str = MyMediaSupport.GetTextString(placerholderKey, cultureName);
                    if (str != null)
                    {
                        Name = str;
                    }
                }
                else
                {
                    Log.LogWarn("Unable to get PlaceholderName config value for localized placeholder content name");
                }

                // Shared by all placeholders and cached per media-support language, so building
                // many placeholders does not load the bitmap again for each one.
                HasGlyph = PlaceHolderHasGlpyh;

                return;
            }
            IsPlaceholder = false;
            Id = contentInfo.Id;
            RoyaltyBearing = contentInfo.BearsRoyalty;
            Width = contentInfo.Width;
            Height = contentInfo.Height;
            Usage = contentInfo.Usage;
            Class = contentInfo.Class;
            Vendor = contentInfo.Vendor;
            Designer = contentInfo.Designer;
            GlyphURL = contentInfo.GlyphURL;
            Name = contentInfo.LocalizedName;
            // An empty GlyphURL counts as no glyph, so DoGetGlyph then yields no image and reports
            // UnknownError.
            HasGlyph = ((GlyphURL != null) && (GlyphURL.Length > 0));
        }

        public virtual bool IsPlaceholder { get; internal set; }
        public virtual string Language 
        { 
            get
            {
                if (mMyCollection == null)
                {
                    return null;
                }
                return mMyCollection.Language;
            }
        }
        public virtual string Id { get; internal set; }
        public virtual bool RoyaltyBearing { get; internal set; }
        public virtual string Usage { get; internal set; }
        public virtual string Class { get; internal set; }
        public virtual string Vendor { get; internal set; }
        public virtual string Designer { get; internal set; }
        public virtual string Name { get; internal set; }
        public virtual double Width { get; internal set; }
        public virtual double Height { get; internal set; }
        public virtual bool HasGlyph { get; internal set; }
        public virtual void GetGlyph(string cookie, object clientData, Action<string, object, ContentAccessorError, Image> callback)
        {
            // The cookie is added before queuing, so a CancelGetGlyph issued before the worker
            // runs is seen when DoGetGlyph releases it.
            GetGlyphCookies.AddRef(cookie);   // may throw
            ThreadPool.QueueUserWorkItem(
                x =>
                {
                    DoGetGlyph(cookie, clientData, callback);
                }
            );
        }
        public virtual void CancelGetGlyph(string cookie)
        {
            GetGlyphCookies.Cancel(cookie);   // may throw
        }
        public virtual void GetCreatives(string cookie, object clientData, string localFolder, CreativeResolution resolution, Action<string, object, ContentAccessorError, ICreative[]> callback)
        {
            GetCreativesCookies.AddRef(cookie);   // may throw
            string designId = "";
            // Takes the first CREATIVE_DESIGN filter in the collection's filter order; with none,
            // designId stays empty.
            foreach (var filter in mMyCollection.Filters)
            {
                if (filter.GroupingType == ContentGroupingType.CREATIVE_DESIGN)
                {
                    designId = filter.Id;   // most specific design ID, if any
                    break;
                }
            }
            // GetCreativesImpl receives the jar as well as the cookie, so it releases the cookie
            // itself and decides itself whether to call back.
            var getImpl = new GetCreativesImpl(mMyCollection.SubmitterId, Language, cookie, GetCreativesCookies, clientData, Id, localFolder, resolution, designId, callback);
            getImpl.Start();
        }
        public virtual void CancelGetCreatives(string cookie)
        {
            GetCreativesCookies.Cancel(cookie);   // may throw
        }

        public virtual Image GetImage(uint maxSize)
        {
            Image img = null;

            // ignore maxSize for now; here for the future

            {
                // Runs on the calling thread with no cookie, and the callback only captures the
                // bitmap, so ownership passes to the caller of GetImage. The result is null if no
                // glyph loaded or if the jar reports the cookie deleted.
                DoGetGlyph(null, null, (cookie, clientData, error, bitmap) => { img = bitmap; } );
            }

            return img;
        }
        public virtual bool SuppliesChain
        {
            get
            {
                return false;   // default
            }
        }

        /// <summary>
        /// Content supplies no transform chain (SuppliesChain is false): its thumbnail is its glyph, from GetImage.
        /// </summary>
        public virtual ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
        {
            return null;
        }

        /// <summary>
        /// Worker shared by GetGlyph and GetImage: it loads the glyph, releases the cookie, calls
        /// back unless the release reports the cookie deleted, and disposes any image it did not
        /// hand off.
        /// </summary>
        protected virtual void DoGetGlyph(string cookie, object clientData, Action<string, object, ContentAccessorError, Image> callback)
        {
            Image img = null;
            if (HasGlyph)
            {
                if (GlyphURL != null)
                {
                    // A placeholder's GlyphURL is null unless it is set later, so a placeholder
                    // falls through to the configured resource below.
                    img = ContentAccessorHelpers.GetImage(GlyphURL);
                }
                else if (Cfg.ValueExists("ContentAccessor", "PlaceholderGlyph"))
                {
                    string pathToResource = Cfg.GetString("ContentAccessor", "PlaceholderGlyph");
                    img = MyMediaSupport.GetBitmap(pathToResource);
                    // A new Bitmap is made from the resource, so the image the callback receives
                    // and may dispose is a separate object from the one media support returned.
                    img = (img != null) ? new Bitmap(img) : null;
                }
            }
            bool deleted = false;
            GetGlyphCookies.Release(cookie, out deleted);
            if (!deleted)
            {
                if (callback != null)
                {
                    try
                    {
                        // A missing image maps to UnknownError, an alias of INTERNAL_ERROR; None
                        // is an alias of SUCCESS.
                        callback(cookie, clientData,
                            ((img != null) ? ContentAccessorError.None : ContentAccessorError.UnknownError), img);
                        img = null; // hand off
                    }
                    catch { }
                }
            }
            // Disposes the image when the cookie was deleted, when there is no callback, or when
            // the callback threw before the hand-off line ran.
            if (img != null)
            {
                img.Dispose();
                img = null;
            }
        }

        /// <summary>
        /// Answers whether the placeholder glyph resource can be loaded and caches the answer per
        /// media-support language. Example: with false cached for one language, a change of
        /// CurrentLanguage clears the cache, so the next read loads the bitmap again and caches
        /// true or false for the new language.
        /// </summary>
        private static bool PlaceHolderHasGlpyh
        {
            get
            {
                // If language changed then remove cached values
                if ((mPlaceholderGlyphLanguage == null) || (mPlaceholderGlyphLanguage != MyMediaSupport.CurrentLanguage))
                {
                    mPlaceholderHasGlyph = null;
                    mPlaceholderGlyphLanguage = MyMediaSupport.CurrentLanguage;
                }
                if (mPlaceholderHasGlyph == null)
                {
                    if (Cfg.ValueExists("ContentAccessor", "PlaceholderGlyph"))
                    {
                        string pathToResource = Cfg.GetString("ContentAccessor", "PlaceholderGlyph");
                        Bitmap img = null;
                        try
                        {
                            // The bitmap is loaded only to test that the resource exists; any
                            // exception counts as no glyph.
                            img = MyMediaSupport.GetBitmap(pathToResource);
                            if (img != null)
                            {
                                mPlaceholderHasGlyph = true;
                            }
                            else
                            {
                                Log.LogWarn("Unable to get placeholder content glyph from media support");
                                mPlaceholderHasGlyph = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.LogErr(ex, "Exception caught getting the bitmap of the placeholder content glyph from media support");
                            mPlaceholderHasGlyph = false;
                        }
                    }
                    else
                    {
                        Log.LogWarn("Unable to get PlaceholderGlyph config value for path to placeholder glyph");
                        mPlaceholderHasGlyph = false;
                    }
                }
                return ((bool)mPlaceholderHasGlyph);
            }
        }

        public virtual bool OnTheWay { get; set; }

        internal static IMediaSupport MyMediaSupport
        {
            get
            {
                if (mMyMediaSupport == null)
                {
                    // Resolved lazily, so assigning null makes the next read fall back to
                    // MediaSupport.Instance again.
                    mMyMediaSupport = MediaSupport.Instance;
                }
                return mMyMediaSupport;
            }
            set
            {
                mMyMediaSupport = value;
            }
        }

        private CookieJar GetGlyphCookies
        {
            get
            {
                // Created on first use, so items whose glyph or creatives are never requested keep
                // both jars null.
                if (mGetGlyphCookies == null)
                {
                    mGetGlyphCookies = new CookieJar();
                }
                return mGetGlyphCookies;
            }
        }
        private CookieJar GetCreativesCookies
        {
            get
            {
                if (mGetCreativesCookies == null)
                {
                    mGetCreativesCookies = new CookieJar();
                }
                return mGetCreativesCookies;
            }
        }
    }
}
