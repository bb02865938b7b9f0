/*
 * Loads the banner designs for the current product from the content service and serves them to the
 * collage banner form as a single category of themes, with background-rendered thumbnails.
 * EnteringForm must run first: it reads the product id and any saved page from State, picks a
 * language, fills _categories and fetches _contentResp, which the counts, names, caching and
 * action code all read. Thumbnails come from a ThumbnailCache kept in a Hashtable in State, which
 * asks this class for each image through ISupplyRenderables and reports back through
 * ThumbnailCache_OnImageReady, which forwards current-page images to ThumbnailReady. HandleAction
 * stores the chosen card and the current page in State so a later EnteringForm can reopen that
 * page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ContentServiceClient;
using ContentServiceClient = Velneto.RetailPlatform.ContentServiceClient.ContentServiceClient;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Products
{
    public class FormSelectCollageBannerController : KioskFormController, ThumbnailCache.ISupplyRenderables, FormSelectCollageBanner.IController
    {
        /// <summary>
        /// Serves both as the State key of the cache table and as the prefix of each per-category
        /// cache key.
        /// </summary>
        protected const string _cacheName = "FormSelectCollageBannerCache";

        #region Members
        protected LoggingHelper _logger;
        protected Dictionary<string, ArrayList> _currentThemesByCategory;
        protected ArrayList _categories;
        private int _currentCategoryIndex;
        /// <summary>
        /// -1 means no selection; HandleAction acts only when the theme index is zero or more.
        /// </summary>
        private int _selectedCategoryIndex = -1;
        private int _selectedThemeIndex = -1;
        private int _maxThumbsPerPage = 4;
        private int _maxThumbsPerTheme = 1;
        private int _maxThemesPerPage = 4;
        /// <summary>
        /// Being above 250, this default makes a new cache request the high source resolution.
        /// </summary>
        private int _thumbnailSize = 640;
        private int _currentPage = 0;
        private string _currentProductId;
        ContentServiceClient _csClient;
        /// <summary>
        /// Stays null until EnteringForm runs, so the members that read it need that call first.
        /// </summary>
        GetContentResponse _contentResp = null;

        #endregion Members

        #region Constructors

        public FormSelectCollageBannerController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSelectCollageBannerController");
        }


        #endregion Constructors

        #region Controller Overrides
        /// <summary>
        /// HandleStartOver 
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            // Stopped before leaving so the cache raises no more image events into this
            // controller.
            StopCaching();
            return base.HandleStartOver();
        }

        public override void HandlePrevious()
        {
            StopCaching();
            // Going back drops every cached thumbnail table from State, so the next visit builds
            // new caches; start-over keeps them.
            if (State.Contains(_cacheName))
            {
                State.Remove(_cacheName);
            }
            base.HandlePrevious();
        }

        /// <summary>
        /// HandleAction 
        /// </summary>
        public override void HandleAction()
        {
            if (SelectedThemeIndex >= 0)
            {
                Language l;
                // Language comes from MediaSupport here, and from Languages.CurrentCultureCode in
                // EnteringForm; a name that is not a Language member falls back to en_US.
                string flag = ContentAccessorHelpers.Convert(MediaSupport.Instance.CurrentLanguage).ToString();
                if (Enum.IsDefined(typeof(Language), flag))
                {
                    l = (Language)Enum.Parse(typeof(Language), flag);
                }
                else
                {
                    l = Language.en_US;
                }

                // The selected theme index is used as a direct index into the content list, the
                // same index GetRenderableImage uses for its thumbnail, so each thumbnail maps to
                // one content item.
                ICardContent card = (ICardContent)_csClient.GetContentInfo("KPK", l, _contentResp.Content[SelectedThemeIndex].Id, null);
                State["CARD-CONTENT"] = new Velneto.RetailPlatform.GreetingCard.GreetingCard(card, null, l.ToString(), null);
                State["CARD-LOCALIZED_NAME"] = _contentResp.Content[SelectedThemeIndex].LocalizedName;
                // Saved so EnteringForm can restore this page when the form is entered again.
                State["SELECT-COLLAGE-PAGE"] = _currentPage;
            }
            base.HandleAction();
        }

        #endregion Controller Overrides
        #region IController Members

        public void EnteringForm()
        {
            _currentProductId = State["CURRENTPRODUCTID"].ToString();
            if (State.Contains("SELECT-COLLAGE-PAGE"))
            {
                // The stored value must be a boxed int; otherwise the as-cast yields null and
                // .Value throws. It is removed so the page is restored only once.
                _currentPage = (State["SELECT-COLLAGE-PAGE"] as int?).Value;
                State.Remove("SELECT-COLLAGE-PAGE");
            }
            else
            {
                _currentPage = 0;
            }
            _categories = new ArrayList();
            // Only one category exists, so CurrentCategoryIndex must stay 0 for the cache key
            // lookup to find an entry.
            _categories.Add("CollageBanners");
            
            // Turns a culture code such as "en-US" into "en_US" so it can match a Language member
            // name.
            string flag = Languages.CurrentCultureCode.Replace("-", "_");
            Language l;
            if (Enum.IsDefined(typeof(Language), flag))
            {
                l = (Language)Enum.Parse(typeof(Language), flag);
            }
            else
            {
                l = Language.en_US;
            }

            // The client is kept between entries and created only on first use.
            if (_csClient == null)
            {
                _csClient = new ContentServiceClient();
            }

            // The third filter narrows the banner and flat-card content to the product id read
            // from State.
            Filter[] filters = new Filter[3] {
                new Filter { Grouping = GroupingType.Banner, Id = "Banner" },
                new Filter { Grouping = GroupingType.Card, Id = "FlatCard" },
                new Filter { Grouping = GroupingType.GiftingAll, Id = _currentProductId }
            };
            _contentResp = _csClient.GetContent("KPK", l, filters, 0, 100);
        }

        /// <summary>
        /// Fixed at 1 to match the single entry in _categories.
        /// </summary>
        public int NumberOfCategories
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Ignores the index, since only one category exists.
        /// </summary>
        public string GetCategoryName(int index)
        {
            return "Classic";
        }

        /// <summary>
        /// Ignores the name and returns the same count the cache gets from
        /// ISupplyRenderables.Count.
        /// </summary>
        public int GetNumberOfThemesInCategory(string categoryName)
        {
            return _contentResp.AvailableContentCount;
        }

        public string GetThemeNameInCategory(string categoryName, int themeIndex)
        {
            return _contentResp.Content[themeIndex].LocalizedName;
        }

        public void PageChanged(int newPageNumber)
        {
            _logger.LogInfo("Changing to image number " + newPageNumber);
            // The page is set before caching starts so ThumbnailCache_OnImageReady already filters
            // on the new page.
            _currentPage = newPageNumber;
            StartCaching(newPageNumber);
        }

        public int CurrentPage
        {
            get
            {
                return _currentPage;
            }
        }

        public int CurrentCategoryIndex
        {
            get { return _currentCategoryIndex; }
            set { _currentCategoryIndex = value; }
        }

        public int SelectedCategoryIndex
        {
            get { return _selectedCategoryIndex; }
            set { _selectedCategoryIndex = value; }
        }

        public int SelectedThemeIndex
        {
            get { return _selectedThemeIndex; }
            set { _selectedThemeIndex = value; }
        }

        public int MaxThumbsPerPage
        {
            get { return _maxThumbsPerPage; }
            set { _maxThumbsPerPage = value; }
        }

        public int MaxThumbsPerTheme
        {
            get { return _maxThumbsPerTheme; }
            set { _maxThumbsPerTheme = value; }
        }

        public int MaxThemesPerPage
        {
            get { return _maxThemesPerPage; }
            set { _maxThemesPerPage = value; }
        }

        public string NoProductsAvailErrorTag
        {
            get { return "FormSelectCollageBanner.NO_PRODUCTS_AVAILABLE"; }
        }

        /// <summary>
        /// A running cache only has its page moved. Otherwise the handler is removed and then added
        /// again so it is attached exactly once, and the cache is sized and started.
        /// </summary>
        public void StartCaching(int page)
        {
            if (ThumbnailCache.IsCaching)
            {
                ThumbnailCache.CurrentPage = page;
            }
            else
            {
                ThumbnailCache.OnImageReady -= ThumbnailCache_OnImageReady;
                ThumbnailCache.OnImageReady += ThumbnailCache_OnImageReady;
                ThumbnailCache.SetPageSize(MaxThumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, page);
                ThumbnailCache.StartCaching();
            }
        }

        /// <summary>
        /// Failures are logged as warnings and not rethrown, so navigation continues. The handler
        /// is detached only when the cache was running.
        /// </summary>
        public void StopCaching()
        {
            try
            {
                if (ThumbnailCache.IsCaching)
                {
                    ThumbnailCache.StopCaching();
                    ThumbnailCache.OnImageReady -= ThumbnailCache_OnImageReady;
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Call to StopCaching() threw exception: " + ex.ToString());
            }
        }

        #endregion IController Members

        #region Thumbnail Caching

        /// <summary>
        /// Finds or creates the cache for the current category in the State table, so later visits
        /// reuse it. Size and page settings are read only at creation; changing ThumbnailSize later
        /// stops caching but does not rebuild an existing cache.
        /// </summary>
        private ThumbnailCache ThumbnailCache
        {
            get
            {
                Hashtable theCache = ThumbnailCacheTable;
                string Key = _cacheName + "_" + _categories[CurrentCategoryIndex];
                if (theCache.Contains(Key))
                    return (ThumbnailCache)theCache[Key];
                ThumbnailCache aCache = new ThumbnailCache(this, (uint)ThumbnailSize, MaxThumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);
                if (ThumbnailSize > 250)
                    aCache.SourceRes = ImageSize.High;
                theCache[Key] = aCache;
                return aCache;
            }
        }

        /// <summary>
        /// Created on first use and kept in State until HandlePrevious removes it.
        /// </summary>
        private Hashtable ThumbnailCacheTable
        {
            get
            {
                if (State.Contains(_cacheName))
                    return State[_cacheName] as Hashtable;
                Hashtable aHash = new Hashtable();
                State[_cacheName] = aHash;
                return aHash;
            }
        }

        public virtual int ThumbnailSize
        {
            get { return _thumbnailSize; }
            // Any change stops caching first; a value of zero or less is stored as 100, so setting
            // 0 gives 100 and stops caching.
            set
            {
                if (_thumbnailSize != value)
                {
                    // Stop caching if the image size has changed
                    StopCaching();
                }
                if (value <= 0)
                    _thumbnailSize = 100;
                else
                    _thumbnailSize = value;
            }
        }

        /// <summary>
        /// How many pages ahead should we cache in the background?
        /// </summary>
        protected virtual int CacheFuturePagesCount
        {
            // Passed to both the cache constructor and SetPageSize: two pages ahead are rendered
            // in the background.
            get { return 2; }
        }

        /// <summary>
        /// How many pages behind should we keep in the cache?
        /// </summary>
        protected virtual int CachePastPagesCount
        {
            // One page behind is kept, together with the two ahead.
            get { return 1; }
        }

        private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
        {
            // Images for pages other than the one shown are dropped.
            if (pageIndex == _currentPage)
            {
                if (img != null)
                {
                    try
                    {
                        // Reading Size checks the image can be used; if it throws, the event is
                        // not raised. A null image is still forwarded.
                        System.Drawing.Size aSize = img.Size;
                    }
                    catch
                    {
                        return;
                    }
                }
                RaiseThumbnailReady(imageIndexOverall, img);
            }
        }

        #endregion Thumbnail Caching

        #region IThumbnailSource Members

        public event FormSelectCollageBanner.ThumbNailReadyHandler ThumbnailReady;

        /// <summary>
        /// Raised only when a subscriber is attached.
        /// </summary>
        protected virtual void RaiseThumbnailReady(int index, System.Drawing.Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }

        #endregion IThumbnailSource Members


        #region ISupplyRenderables Members

        /// <summary>
        /// The cache uses this to know how many images it can request.
        /// </summary>
        int ThumbnailCache.ISupplyRenderables.Count
        {
            get { return _contentResp.AvailableContentCount; }
        }

        IRenderable ThumbnailCache.ISupplyRenderables.GetRenderableImage(int index)
        {
            IRenderable aSource = null;
            try
            {
                // attempt to load the preview elements...
                string aPath = null;

                // find out if theres a %LANGUAGE% in this stream...
                string aMarker = "!LANG!";
                string aDefaultCulture = "en-US";

                // get the next display image in line...
                string aTestValue = PathAccessor.Qualify(_contentResp.Content[index].GlyphURL.Replace("/", @"\"));

                // do we need to do a language check?
                if (aTestValue.IndexOf(aMarker) >= 0)
                {
                    // localized first...
                    string aFileName = aTestValue.Replace(aMarker, Languages.CurrentCultureCode);
                    if (File.Exists(aFileName))
                    {
                        aPath = aFileName;
                    }
                    else
                    {
                        // localized didn't exist, try default...
                        aFileName = aTestValue.Replace(aMarker, aDefaultCulture);
                        if (File.Exists(aFileName))
                        {
                            aPath = PathAccessor.Qualify(aFileName);
                        }
                    }
                }
                else
                {
                    // file path is legit?
                    if (File.Exists(aTestValue))
                    {
                        aPath = aTestValue;
                    }
                    else
                    {
                        // convert to a localized image...
                        aPath = MediaSupport.Instance.GetBitmapPath(aTestValue);
                    }
                }

                // When no path was found, null is returned as the renderable for this index.
                if (!string.IsNullOrEmpty(aPath))
                {
                    // Load the image not relative to the template in which it came...
                    FileImageSource aFileSource = new FileImageSource(aPath, "KioskFile");

                    // Set the preview source...
                    aSource = aFileSource;
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and null is returned instead of throwing into the cache.
                _logger.LogErr("GetRenderableImage index:{0} error:{1}", index, ex.Message);
            }

            return aSource;

        }

        #endregion


    } // FormSelectCollageBannerController Class
} // Namespace Velneto.PM.Views.Products
