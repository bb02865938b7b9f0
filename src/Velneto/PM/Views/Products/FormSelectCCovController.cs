using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// 535-06
    /// This Controller drives the FormSelectCCov form.
    ///
    /// This controller gets the CCov list for the current product and supplies
    /// the cover previews to the display as thumbnails.
    ///
    /// One category, CCov, is exepcted to drive the display of this form.
    ///
    /// The user may select 0 or 1 cover sheets.
    ///</summary> 
    public class FormSelectCCovController : KioskFormController,
                                            ThumbnailCache.ISupplyRenderables,
                                            FormSelectCCov.IController
    {
        protected const string _cacheName = "FormSelectCCovCache";
        protected LoggingHelper _logger;
        protected Dictionary<string, ArrayList> _currentThemesByCategory;
        protected ArrayList _categories;
        // index of SelectCategory category currently being displayed
        private int _currentCategoryIndex;                                
        // index of current page being displayed
        private int _currentPage;

        private string _currentProductId;
        private List<PhotoBookHelper.CCovInfo> _ccovList;
        private PhotoBookHelper _pbHelper;

        // index of SelectCategory category selected by the user
        private int _selectedCategoryIndex = -1;                          
        // index of SelectTheme theme selected by the user overall
        private int _selectedThemeIndex = -1;                             
        // this many SelectTheme themes are arranged per page
        private int _maxThumbsPerPage = 4;
        // the SelectCategory has this many images arranged, so the ThumbnailCache's PageSize is the minimum of them
        private int _maxThumbsPerTheme = 1;       
        // this many SelectCategory categories to display initially (can scroll, or not)
        private int _maxThemesPerPage = 4;
        // size for the thumbnails
        private int _thumbnailSize = 640;


        /// <summary>
        /// Default constructor for the controller of this form.
        /// </summary>
        /// <param name="navigator"></param>
        public FormSelectCCovController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSelectCCovController");
            _pbHelper = new PhotoBookHelper();
        }

        /// <summary>
        /// Called by the user clicking Menu button.
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            StopCaching();
            return base.HandleStartOver();
        }

        /// <summary>
        /// Navigate to the Previous view.
        /// </summary>
        public override void HandlePrevious()
        {
            StopCaching(); //abort caching thread if it's running.
            if (this.State.Contains(_cacheName))
                this.State.Remove(_cacheName); // we don't need the extra cache file any more, so destroy it to free up space
            base.HandlePrevious();
        }


        /// <summary>
        /// Called by the user clicking the right arrow after they want to select a CCov
        /// </summary>
        public override void HandleAction()
        {
            if (this.SelectedThemeIndex >= 0)
            {
                State["CCOV-BOOK-COVER-ID"] = _ccovList[this.SelectedThemeIndex].BookCoverId;
            }

            base.HandleAction();
        }

        #region IController Members

        /// <summary>
        /// Start offering the CCov.  Get the CCov list for the current product.
        /// </summary>
        public void EnteringForm()
        {
            _currentProductId = State["CURRENTPRODUCTID"].ToString();
            _ccovList = _pbHelper.GetCCovList(_currentProductId);
            _categories = new ArrayList();
            _categories.Add("CCov");
        }

        /// <summary>
        /// Count of CCov categories available.
        /// </summary>
        public int NumberOfCategories
        {
            get { return 1; }
        }

        /// <summary>
        /// Get the name of a catergory at a specific index.
        /// The index is ignored; there is only one category.
        /// </summary>
        /// <param name="index">index of category for which you want a category name</param>
        public string GetCategoryName(int index)
        {
            return "Classic";
        }

        /// <summary>
        /// Get the count of available CCov.
        /// For the disply of covers, the "category" is ignored.
        /// </summary>
        public int GetNumberOfThemesInCategory(string categoryName)
        {
            return _ccovList.Count;
        }

        /// <summary>
        /// Gets the name of a theme, given the category name and index in that category
        /// </summary>
        public string GetThemeNameInCategory(string categoryName, int themeIndex)
        {
            return "FormSelectCCov.COVER_LABEL";
        }

        /// <summary>
        /// Prefetch thumbnails from the specified page. (some pages before and after)
        /// </summary>
        /// <param name="newPageNumber"></param>
        public void PageChanged(int newPageNumber)
        {
            _logger.LogInfo("Changing to image number " + newPageNumber);
            _currentPage = newPageNumber;
            StartCaching(newPageNumber);
        }

        /// <summary>
        /// This is here because the SelectCategory form has it as part of its interface
        /// </summary>
        public int CurrentCategoryIndex
        {
            get
            {
                return _currentCategoryIndex;
            }
            set
            {
                _currentCategoryIndex = value;
            }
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

        public string NoCoversAvailErrorTag
        {
            get { return "FormSelectCCov.NO_COVERS_AVAILABLE"; }
        }

        /// <summary>
        /// Initialize the thumbnal cache and listen for thumbnail events and thumbnails obtained 
        /// successfully from the cache.  The caching is done on a worker thread in the ThumbnailCache
        /// class.  This routine only sets it up and starts it.  This routine returns so that the app 
        /// can start displaying thumbnails obtained from this call as they become available.
        /// The form invokes this to pre-fetch more thumbnails as the user moves through the pages.
        /// </summary>
        public void StartCaching(int page)
        {
            if (this.ThumbnailCache.IsCaching)
            {
                this.ThumbnailCache.CurrentPage = page;
            }
            else
            {
                this.ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                this.ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                this.ThumbnailCache.SetPageSize(MaxThumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, page);
                this.ThumbnailCache.StartCaching();
            }
        }

        /// <summary>
        /// Stop caching immediately
        /// </summary>
        public void StopCaching()
        {
            try
            {
                if (this.ThumbnailCache.IsCaching)
                {
                    this.ThumbnailCache.StopCaching();
                    this.ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
                }
            }
            catch (Exception myErr)
            {
                _logger.LogWarn("Call to StopCaching() threw exception: " + myErr.ToString());
            }
        }

        #endregion



        /// <summary>
        /// Initialize the thumbnail cache so that it may be used appropriately with the currently selected
        /// category
        /// </summary>
        private ThumbnailCache ThumbnailCache
        {
            get
            {
                Hashtable cacheTable = this.ThumbnailCacheTable;

                string entryName = _cacheName + "_"  + _categories[CurrentCategoryIndex];

                if (cacheTable.Contains(entryName))
                {
                    return (ThumbnailCache)cacheTable[entryName];
                }
                else
                {
                    ThumbnailCache newCache = new ThumbnailCache(
                        (ThumbnailCache.ISupplyRenderables)this,
                              (uint)ThumbnailSize,
                              MaxThumbsPerPage,
                              CacheFuturePagesCount,
                              CachePastPagesCount,
                                    0,
                              1);
               
                    // IMPORTANT - this call insures it displays without barely any delay
                    if (ThumbnailSize > 250)
                    {
                        //Kiosk SSPS doe not display thumb sized at medium on themes and frames page - 535-06
                        newCache.SourceRes = ImageSize.Medium;
                    }

                    cacheTable[entryName] = newCache;
                    return newCache;
                }
            }
        }

        /// <summary>
        /// Helper getter for the thumbnail cache.
        /// </summary>
        private Hashtable ThumbnailCacheTable
        {
            get
            {
                if (State.Contains(_cacheName))
                {
                    return State[_cacheName] as Hashtable;
                }
                else
                {
                    Hashtable newCache = new Hashtable();
                    State[_cacheName] = newCache;
                    return newCache;
                }
            }
        }

        /// <summary>
        /// Size of the thumbnails to display - |default is 640.  
        /// This value is set before Launched calls are made.
        /// </summary>
        public virtual int ThumbnailSize
        {
            get {
                return _thumbnailSize;
            }

            set
            {
                if(_thumbnailSize != value)
                {
                    this.StopCaching();
                }

                if (value <= 0)
                {
                    _thumbnailSize = 100;
                }
                else
                {
                    _thumbnailSize = value;
                }
            }
        }

        /// <summary>
        /// Number of pages of thumbnails worth of images to cache in front of the
        /// current page index.  Dependent on the cache swap file not filling up the available disk.
        /// </summary>
        protected virtual int CacheFuturePagesCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Number of pages of thumbnails worth of images to cache in behind
        /// the current page index.  Dependent on the cache swap file not filling up the available disk.
        /// </summary>
        protected virtual int CachePastPagesCount
        {
            get { return 1; }
        }

        /// <summary>
        /// This method is where we collect the cached images, index check them, and re-raise them as
        /// ImageReady events
        /// </summary>
        private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            // ignore if the display has turned over to a new page

            if (pageIndex != this._currentPage)
            {
                return;
            }

            if (img != null)
            {
                try
                {
                    Size currentSize = img.Size;
                }
                catch
                {
                    return;
                }
            }

            RaiseThumbnailReady(imageIndexOverall, img);
        }
              
        public event FormSelectCCov.ThumbNailReadyHandler ThumbnailReady;
        protected virtual void RaiseThumbnailReady(int index, Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }
        #region ISupplyRenderable Members

        
        int ThumbnailCache.ISupplyRenderables.Count
        {
            get
            {
                return _ccovList.Count;
            }
        }

        /// <summary>
        /// This is the method through which the ThumbnailCache class obtains renderables (standin ImageSources)
        /// for the cover sheet previews.
        /// </summary>
        IRenderable ThumbnailCache.ISupplyRenderables.GetRenderableImage(int index)
        {
            IRenderable source = null;
            try
            {
                string bitmapCompletePath = null;
                string generic = "!LANG!";
                string fallback = "en-US";
                string bitmapCheckPath = PathAccessor.Qualify(_ccovList[index].BookCoverPreviewPath);
                if (bitmapCheckPath.IndexOf(generic) >= 0)
                {
                    string languageCheckPath = bitmapCheckPath.Replace(generic, Languages.CurrentCultureCode);
                    if (File.Exists(languageCheckPath))
                    {
                        bitmapCompletePath = languageCheckPath;
                    }
                    else
                    {
                        languageCheckPath = bitmapCheckPath.Replace(generic, fallback);
                        if (File.Exists(languageCheckPath))
                        {
                            bitmapCompletePath = PathAccessor.Qualify(languageCheckPath);
                        }
                    }
                }
                else if (File.Exists(bitmapCheckPath))
                {
                    bitmapCompletePath = bitmapCheckPath;
                }
                else
                {
                    bitmapCompletePath = MediaSupport.Instance.GetBitmapPath(bitmapCheckPath);
                }

                if (!String.IsNullOrEmpty(bitmapCompletePath))
                {
                    FileImageSource retVal = new FileImageSource(bitmapCompletePath, "KioskFile");
                    source = retVal;
                }
            }
            catch (Exception myErr)
            {
                _logger.LogErr("GetRenderableImage index:{0} error:{1}",index, myErr.Message);
            }
            return source;
        }

        #endregion
    }

}
