using System;
using System.Collections;
using System.Drawing;
using Velneto.PM.AppObjects;
using Velneto.PM.Common;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views;
using Velneto.PM.Views.Preview;
using UIProcess = Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using System.Text;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.DeviceManager;
    
namespace Velneto.PM.Views.Selection
{
    public class FileInputSelectOneController : UIProcess.KioskFormController, Velneto.PM.Views.Preview.FormBatchSelectTN6.IController, FormFileInputSelectOne.IController, FormFileInputSelectOne.IController2, ThumbnailCache.ISupplyRenderables
    {
        const string MessageOverrideKey = "FormFileInputSelectOne.Message";
        private const string AudioOverrideKey = "FormFileInputSelectOne.Audio";
        private LoggingHelper _logger;
                
        public FileInputSelectOneController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FileInputSelectOneController");
        }

        #region PHTOSCAPE - Override

        public override void HandlePrevious()
        {
            // Stop caching thumbnails and remove event handler.  Save cache table for later.
            StopCaching();

            // Delete the one thumbnail cache created during this form's lifetime (this cache had a different size).
            DeleteThumbnailCaches();
            if(_saveHashTable != null)
            {
                base.State["thumbnail-cache-table"] = _saveHashTable;
                _saveHashTable=null;
            }

            base.State.Remove("context-image-index");
            base.State["context-image-selected"] = null;
            base.HandlePrevious();
        }
        #endregion PHTOSCAPE - Override

        public virtual void EnteringForm()
        {
            _createSaveHashTable = true;

            // Get data we will need.
            Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            mCurrentdevicename = (string)sessionState["current-capture-device"];
            newinputsourcecollection = (string)sessionState["current-input-source-collection"];
            _mike = session.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;

            if (base.State.Contains("select-one-filter") && (base.State["select-one-filter"]!= null))
            {
                #region F003/H002/US14BUG#23504 -VIDEO_EXTRACTION - START
                
                //check if Video_extraction is enabled
                UserModeSettings.UserModeSetting setting = new UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                bool hidden = setting.Hidden;
                bool enabled = setting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED");
                bool isvideo_extrenabled = false;
                if (enabled && (!hidden))
                {
                    isvideo_extrenabled = true;
                }
                _sourceFilter = 0;
                string[] filterList = new String[0];
                string l_filter = base.State["select-one-filter"].ToString();
                filterList = l_filter.Split(new char[] { ',' });
                for (int i = 0; i < filterList.Length; i++)
                {
                    if (filterList[i].Length > 0)
                    {
                        if (filterList[i].Equals("Image"))
                        {
                            _sourceFilter = _sourceFilter | InputSourceFilter.Image;
                        }
                        if (filterList[i].Equals("Video"))    
                        {
                            if (isvideo_extrenabled)
                            {
                                _sourceFilter = _sourceFilter | InputSourceFilter.Video;
                            }
                        }
            #endregion F003/H002/US14BUG#23504 -VIDEO_EXTRACTION - END
                    }
                }
            }
            else
            {
                // Get the sources that match display (on-kiosk) type image and/or video.
                _sourceFilter = InputSourceFilter.Image;
            }

            _mike.InputTypesFilter = _sourceFilter;
            _inputsources = _mike.GetSources(newinputsourcecollection);

            // Add the event handler to listen for thumbnail ready events.
            ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

            ActiveUpsellHelper.Instance.startMonitoring(this.State);

            if (oldinputsourcecollection != null && newinputsourcecollection != oldinputsourcecollection)
            {
                //another source come in and have to reconstruct ImageObject
                ThumbnailCache.SupplierCount = _inputsources.Length;
            }
            else
                ThumbnailCache.StartCaching();

            oldinputsourcecollection = newinputsourcecollection;

            _showResolutionWarning = true;
            if (base.State.Contains("show-resolution-warning"))
            {
                string l_showResolutionWarning = base.State["show-resolution-warning"].ToString();
                if (l_showResolutionWarning.ToLower().Trim().Equals("false"))
                {
                    _showResolutionWarning = false;
                }
            }
        }

        #region PHOTOSCAPE change - change base to this, since no stack for KIT-TN, and no view
        public override void HandleTimeout()
        {
            // Stop caching thumbnails and remove event handler.  Save cache table for later.
            StopCaching();

            // Delete the one thumbnail cache created during this form's lifetime (this cache had a different size).
            DeleteThumbnailCaches();
            if(_saveHashTable != null)
            {
                base.State["thumbnail-cache-table"] = _saveHashTable;
                _saveHashTable=null;
            }

            base.HandleTimeout();
        }
        #endregion PHOTOSCAPE change
        #region PHOTOSCAPE Override
        public override bool HandleStartOver()
        {
            // Stop caching thumbnails and remove event handler.  Save cache table for later.
            StopCaching();

            // Delete the one thumbnail cache created during this form's lifetime (this cache had a different size).
            DeleteThumbnailCaches();
            if(_saveHashTable != null)
            {
                base.State["thumbnail-cache-table"] = _saveHashTable;
                _saveHashTable=null;
            }

            return base.HandleStartOver ();
        }
        #endregion PHOTOSCAPE Override

        #region IThumbnailFavorites Interface

        public virtual void HandleAction(int index)
        {
            // Stop caching thumbnails and remove event handler.  Save cache table for later.
            StopCaching();

            // Delete the one thumbnail cache created during this form's lifetime (this cache had a different size).
            DeleteThumbnailCaches();
            if(_saveHashTable != null)
            {
                base.State["thumbnail-cache-table"] = _saveHashTable;
                _saveHashTable=null;
            }

            PrepareToLeave(index);

            base.HandleAction();
        }

        // For Directory based listing, every thumbnail is selectable.
        public virtual int NumberOfSelectableThumbnails 
        {
            get {return NumberOfThumbnails;} 
        }

        public virtual int NumberOfThumbnails 
        {
            get 
            {
                // If still on same form, force session state get so that it is correct
                if (_inputsources == null)
                {
                    // Get data we will need.
                    Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                    mCurrentdevicename = (string)sessionState["current-capture-device"];
                    newinputsourcecollection = (string)sessionState["current-input-source-collection"];
                    _mike = session.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;
                    _mike.InputTypesFilter = _sourceFilter;
                    _inputsources = _mike.GetSources(newinputsourcecollection);
                }

                return _inputsources.Length;
            }
        }
        
        public virtual bool SupportsDirListing 
        { 
            get{return mCurrentdevicename != "PTPDEVICE";}
        }

        public virtual string TotalPicturesLabel
        {
            get {return "OrderInformation.TotalPictures";}
        }

        // Initial current index for screens of type FormBatchSelectTN-6.  We support returning to exactly
        // where the user left off.  Ignored for screens of type FormBatchSelectDir-6.
        public virtual int InitialDisplayImageIndex 
        { 
            get 
            {
                int retval = 0;
                if (this.State.Contains("CURRENTIMAGEINDEX"))
                    retval = (int) this.State["CURRENTIMAGEINDEX"];

                return retval;
            }
        }

        // PM3040-8132
        ////////////////// Print Limits /////////////////////
        // The maximum prints allowed for an order by number of pictures
        public virtual int MaximumPrintCount 
        { 
            get 
            {
                if(this.State.Contains("maximum-print-count"))
                    return (int)this.State["maximum-print-count"];
                else
                    return -1;
            }
        }

        // The maximum wide prints allowed for an order by number of pictures
        public virtual int MaximumWidePrintCount 
        { 
            get
            {
                if(this.State.Contains("maximum-wide-print-count"))
                    return (int)this.State["maximum-wide-print-count"];
                else
                    return -1;		
            }
        }

        // Has the Print Exceeded Warning dialog been displayed?
        public virtual bool PrintsExceededWarningDisplayed
        {
            get { return this.State.Contains("prints-exceeded-warning-displayed"); }
            set
            {
                if (value)
                    this.State["prints-exceeded-warning-displayed"] = true;
                else
                    this.State.Remove("prints-exceeded-warning-displayed");
            }
        }
        ///////////// End Print Limits ////////////////////

        public virtual int PageSize
        {
            set
            {
                _thumbsPerPage = value;
            }
        }
                

        public virtual void PageChanged (int newPageNumber)
        {
            if (newPageNumber == -1)
            { // pause
                StopCaching();
                return;
            }
            _currentPage = newPageNumber;
            ThumbnailCache.SetPageSize(_thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, newPageNumber);

            ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
            ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
            ThumbnailCache.StartCaching();
    
        }
        
        

        public virtual int ThumbnailSize 
        { 
            get {return _thumbnailSize;} 
            set 
            {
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

        public virtual string GetThumbnailID(int index) {return (index+1).ToString(); }

        public virtual string  GetThumbnailFilename(int index) 
        { 
            // Use Title property.
            string thumbnailFilename = ((Velneto.RetailPlatform.Input.ISource4)_inputsources[index].Source).Title;

            try
            {
                string sourceName = _inputsources[index].Source.ToString();
                if (!(_uiSettingsHelper.ShowFilenameUIForSource(sourceName)))
                {
                    thumbnailFilename="";
                }
            }
            catch(Exception e)
            {
                _logger.LogWarn("Exception in GetThumbnailFilename, exception = " + e.ToString());
            }


            return thumbnailFilename;
        }

        public virtual int GetThumbnailQuantity(int index){return 0;}

        // PM3040-8132
        /////////////////////////
        public virtual void SetThumbnailQuantity(int index, int quantity){}
        ////////////////////////////////

        public virtual bool ShowWarningForThumbnail( int index ){return !_showResolutionWarning && false;}

        // This form does not use a sub-selection view.
        public virtual string GetThumbnailInfo( int index ){return null;}

        // Rotation is not support on this form.
        public virtual void RotateThumbnailClicked(int index){}

        #region IThumbnailFavorites Interface

        //Thumbnail favorites are not retrieved from this controller.
        public virtual void ReserveThumbnailImage(System.Drawing.Image img)
        {
            ThumbnailCache.Reserve(img);
        }

        public virtual void UnreserveThumbnailImage(System.Drawing.Image img)
        {
            ThumbnailCache.Unreserve(img);
        }

        public virtual bool ShowQuickEnlargementButton()
        {
            return false;
        }

        public virtual bool QuickEnlargementButtonEnabled(int index)
        {
            return false;
        }

        public virtual int FavoriteEnlargementCount
        {
            get
            {
                return 0;
            }
        }

        public virtual string GetFavoriteEnlargementProductID(int enlargementIndex)
        {
            return null;
        }

        public virtual string GetPrintsExceededMessage(int index)
        {
            return "";
        }
        #endregion IThumbnailFavorites Interface

        #endregion IThumbnailFavorites Interface

        #region FormBatchSelectTN6.IController Interface
        public virtual int AddFavoriteEnlargement(int index, string productID)
        {
            return 0;
        }

        public virtual bool EditableSource(int index) {return true;}

        public event ThumbNailReadyHandler ThumbnailReady;
        public event Velneto.PM.Views.Preview.FormBatchSelectTN6.SelectionResultHandler SelectionResult;
        public event Velneto.PM.Views.Preview.FormBatchSelectTN6.SelectAllProgressHandler SelectAllProgress;
        #endregion


        #region FormBatchSelect_IController_Abstract interface

        // PM3040-8132
        // Prints ordered on the order.  Always 0 for an ROLES screen.  WIll get a count of selections
        // if an ROLES screen.
        public virtual int PrintsOrdered 
        { 
            get {return 0;}
        }

        // Wide Prints ordered on the order.  Always 0 for an ROLES screen.  WIll get a count of wide selections
        // if an ROLES screen.
        public virtual int WidePrintsOrdered
        { 
            get {return 0;}
        }

        // Total images.
        public virtual int TotalImages 
        { 
            get {return Count;}
        }
                
        // Give the edit controller an opportunity to refresh cart item and order totals.
        // Use this with order total overrides, and always call it before referring to an
        // order total property.
        public void RefreshCartTotals()
        {           
        }

        // Currently this is only shown on Source screens.  And never actually occurs because this
        // type of screen is never last screen for multiple choice sources.
        public virtual bool ShowOrderTotal
        { 
            get {return false;}
        }

        // Order total to display.  Return null and ShowOrderTotal false for no display.
        public virtual string OrderTotal
        { 
            get {return null;}
        }

        public virtual  bool ShowEditsButton
        { 
            get {return false;}
        }

        public virtual bool EnlargementsEnabled
        {
            get {return false;}
        }

        public virtual void EditThumbnailClicked (int index)
        {
        }

        public virtual  void ChangeView1(int index)
        {
        }

        public virtual void ChangeView20(int index)
        {
        }

        public virtual void ChangeView6(int index)
        {
        }

        public virtual void SelectAll()
        {
        }

        public virtual void DeselectAll()
        {
        }

        public virtual void DoublePrints()
        {
        }
        #endregion
        public virtual string WhatToRender
        { set{} }

        /// <summary>
        /// This method will delete the cache for the supplied size, but assumes that a cache for the supplied
        /// size actually exists.  If it doesn't... well, it doesn't delete anything.
        /// </summary>
        public void DeleteThumbnailCache(int size)
        {
            Hashtable caches = ThumbnailCacheTable;          
            string TNSize = size.ToString();
            if (!caches.Contains(TNSize))
                return;

            ThumbnailCache l_cache = (ThumbnailCache)caches[TNSize];
            caches.Remove(TNSize);
            l_cache.StopCaching();
            l_cache.FlushCache();
            l_cache.Dispose();
            l_cache = null;
        }

        public virtual string MaxSelectableLabelKey
        {
            get{ return "OrderInformation.MaxSelectable";}
        }

        public bool ShowPrintsRemaining
        {
            get{return false;}
        }

        public int NumberOfPrintsRemaining
        {
            get{return 0;}
        }

        public bool RetailerCDAppUsed
        {
            get{return false;}
        }

        public bool ShowMaxSelectable
        {
            get{return false;}
        }

        public virtual bool NeedsSelectAllProgress
        {
            get{return false;}
        }

        public virtual bool DoublePrintsEnabledinSetup
        {
            get{return true;}
        }

        public virtual bool QuickEnlargeEnabledinSetup
        {
            get{return true;}
        }

        public virtual bool MaxEnlargementsReachedForImage(int index)
        {
            return false;
        }

        public virtual bool ChangePrintSizeEnabledinSetup
        {
            get{return false;}
        }

        public virtual void ChangePrintLayout()
        {
        }
        /// <summary>
        /// returns a directory listing 
        /// </summary>
        public StringBuilder DirListing()
        {
            // Get the capture device.
            DeviceHelper deviceHelper = new DeviceHelper();
            Velneto.RetailPlatform.Device.IFileCaptureDevice captureDevice = null;
            
            Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            string currentDevice = (string)sessionState["current-capture-device"];

            if (currentDevice != null && currentDevice.Length > 0)
            {
                try
                {
                    string[] filterList = new String[0];
                    if (State.Contains("input-device-filter"))
                    {
                        string deviceConfigPackageFilter = State["input-device-filter"] as string;
                        if (deviceConfigPackageFilter != null && deviceConfigPackageFilter.Length > 0)
                            filterList = deviceConfigPackageFilter.Split(new char[] { ',' });
                    }

                    if (deviceHelper.DeviceAvailable(currentDevice, filterList).Length > 0)
                        captureDevice = (Velneto.RetailPlatform.Device.IFileCaptureDevice)DeviceManager.Instance.GetDevice(currentDevice);
                }
                catch(Exception)
                {
                }
            }
            
            return deviceHelper.DirListing(captureDevice);
        }

        #region IVideoThumbnailerController Interface
        public virtual bool IsVideoSource(int index)
        {
            bool retval = false;
            if (index < _inputsources.Length)
            {
                retval = _inputsources[index].Source is Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource;
            }

            return retval;
        }

        public virtual bool IsVideoFrameExtractionSupported(int index)
        {
            bool retval = false;
            if(index < _inputsources.Length)
            {
                Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource l_source = _inputsources[index].Source as Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource;
                if(l_source != null && l_source.FrameExtractionSupported) // US27-TA15504
                {
                    retval = true;
                }
            }
            return retval;
        }

        public virtual bool IsVideoSelectable
        {
            get { return false; }
        }

        /// <summary>
        /// videotime of a video clip used by the directory thumbnailer
        /// </summary>
        /// <param name="index">index of a source in which videotime is gotten</param>
        /// <returns>the vide time string of the source in the format of [hour]:[minute]:[second]</returns>
        public virtual string VideoTime(int index)
        {
            string retTime = "";
            try
            {
                // Do nothing if our video index is invalid.
                if (index >= _inputsources.Length)
                {
                    return retTime;
                }

                // F003/H002/US14BUG#23504 -VIDEO_EXTRACTION - START
                Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource videoSource = _inputsources[index].Source as Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource;
                
                if (videoSource != null && videoSource.FrameExtractionSupported)
                {
                    TimeSpan time = ((Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource)_inputsources[index].Source).Duration;
                    // format into hour:minute:second
                    string strTime = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                    retTime = strTime;
                }
            }
            catch (Exception ex)
            {
                // Something went wrong, probably our video is unsupported.
                _logger.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
            }
            // F003/H002/US14BUG#23504 -VIDEO_EXTRACTION - END
            return retTime;
        }
        #endregion IVideoThumbnailerController Interface

        #region Velneto.PM.Views.Preview.FormBatchSelectTN6.IController Members

        // Count of number of things to display on this screen.
        public int Count
        {
            get
            {
                return _inputsources.Length;
            }
        }

        // Return a IRenderable for the thumbnail at a certain index.
        public Velneto.RetailPlatform.Input.IRenderable GetRenderableImage(int index)
        {
            if (index >= Count || index < 0)
            {
                return null;
            }

            return (Velneto.RetailPlatform.Input.IRenderable)_inputsources[index].Source;
        }

        // Since this is just viewing, will always return true but warn user.
        public bool MinimumProductQuantitiesOrdered(out string failedDestination)
        {
            failedDestination = null;
            _logger.LogWarn("MinimumProductQuantitiesOrdered is not fully implemented for FileInputSelectOneController, returning true.");
            return true;
        }
        #endregion

        #region Private methods
        private void PrepareToLeave(int index)
        {
            // Store the index of the thumbnail involved in this action, and the Source
            // of that thumbnail for any downstream forms that need to know what the context
            // image was.
            base.State["context-image-selected"] = _inputsources[index];
            base.State["context-image-index"] = index;
            base.State["CURRENTIMAGEINDEX"] = index;

            // Add this thumbnail to the active upsell helper.
            ActiveUpsellHelper.Instance.quantityChanged(index, 1);

            // If a UseExistingProductItem exist from a failed effort to use an existing edited image earlier, remove it.
            if (base.State.Contains("UseExistingProductItem")) {
                base.State.Remove("UseExistingProductItem");
            }
        }

        /// <summary>
        /// Stop thumbnail caching and remove events.
        /// </summary>
        private void StopCaching()
        {
            ThumbnailCache.StopCaching();
            ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
        }

        /// <summary>
        /// Deletes all thumbnail caches.
        /// </summary>
        private void DeleteThumbnailCaches()
        {
            Hashtable caches = ThumbnailCacheTable;
            while (caches.Keys.Count > 0)
            {
                IEnumerator enumerator = caches.Keys.GetEnumerator();
                enumerator.MoveNext();
                Object key = enumerator.Current;
                ThumbnailCache l_cache = (ThumbnailCache)caches[key];
                caches.Remove(key);
                l_cache.FlushCache();
                l_cache.Dispose();
            }
            base.State["thumbnail-cache-table"] = caches;
        }

        /// <summary>
        /// Find the right thumbnail cache to use, or if none exits, create one.  This method will be called
        /// at a minimum by all accessors and the mutator of the ThumbnailSized property.  This means the
        /// caches will be on demand only.
        /// </summary>
        private ThumbnailCache ThumbnailCache 
        { 
            get 
            {          
                Hashtable caches = ThumbnailCacheTable;            
                string TNSize = ThumbnailSize.ToString();
                if (caches.Contains(TNSize))
                    return (ThumbnailCache)caches[TNSize]; 

                // Create a new cache.
                ThumbnailCache newCache = new ThumbnailCache(this, (uint)ThumbnailSize, _thumbsPerPage, this.CacheFuturePagesCount, this.CachePastPagesCount, 0, 1);

                if (ThumbnailSize > 250) newCache.SourceRes = ImageSize.PIM;
                caches[TNSize] = newCache;
                return newCache;
            }
        }

        /// <summary>
        /// Find the thumbnail cache hash table, or if none exists, create one.  Note that the hash table uses
        /// the thumbnail size as the key to the hash table.
        /// </summary>
        private Hashtable ThumbnailCacheTable
        {
            get
            {
                if (State.Contains("thumbnail-cache-table")) 
                {
                    // First time get does a copy of state and a reset.
                    if (_saveHashTable == null && _createSaveHashTable)
                    {
                        _saveHashTable = State["thumbnail-cache-table"] as Hashtable;
                        Hashtable newHashTable = new Hashtable();
                        base.State["thumbnail-cache-table"] = newHashTable;
                        return newHashTable;
                    }
                    else
                        return State["thumbnail-cache-table"] as Hashtable; 
                }
                _createSaveHashTable = false;

                Hashtable caches = new Hashtable();
                base.State["thumbnail-cache-table"] = caches;
                return caches;
            }
        }        

        // For General screens, these values are configurable based on experience.  A good place to start is
        // the same value, 1, for Past and Future.
        protected virtual int CacheFuturePagesCount
        {
            get 
            {
                switch (_thumbsPerPage)
                {
                    case 1: return 3;       // 8 * 10
                    case 6 : return 5;      // 12 * 10
                    case 9 : return 3;      // 12 * 10
                    case 15 : return 2;     // 16 * 10
                    case 20 : return 1;     // 20 * 10
                    default : return 1;     // 20 * 10
                }
            }
        }

        // For General screens, these values are configurable based on experience.  A good place to start is
        // the same value, 1, for Past and Future.
        protected virtual int CachePastPagesCount
        {
            get 
            {
                switch (_thumbsPerPage)
                {
                    case 1: return 3;      // 8 * 10
                    case 6 : return 5;     // 12 * 10
                    case 9 : return 3;     // 12 * 10
                    case 15 : return 2;    // 16 * 10
                    case 20 : return 1;    // 20 * 10
                    default : return 1;    // 20 * 10
                }
            }
        }

        // Fires the Velneto.PM.Views.Preview.FormBatchSelectTN6.IController.ThumbnailReady event.
        protected virtual void RaiseThumbnailReady(int index, Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// When a thumbnail in loaded in the cache, render it if it's on the current page.
        /// </summary>
        /// <param name="imageIndexOverall">Image index in terms of all pictures in the collection.</param>
        private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {		
            if (pageIndex != _currentPage)
                return;

            RaiseThumbnailReady(imageIndexOverall, img);
        }
        #endregion
        #region PHTOSCAPE - protected methods
        protected virtual string VideoFormat(int index)
        {
            string retFormat = "";
            try
            {
                // Do nothing if our video index is invalid.
                if (index >= _inputsources.Length)
                {
                    return retFormat;
                }

                Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource videoSource = _inputsources[index].Source as Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource;
                if (videoSource != null)
                {
                    retFormat = ((Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource)_inputsources[index].Source).Format;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("There was a problem setting the video format...return an empty string {0}", ex.ToString());
            }
            return retFormat;
        }

        protected virtual string VideoCodec(int index)
        {
            string retCodec = "";
            try
            {
                // Do nothing if our video index is invalid.
                if (index >= _inputsources.Length)
                {
                    return retCodec;
                }

                Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource videoSource = _inputsources[index].Source as Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource;
                if (videoSource != null)
                {
                    retCodec = ((Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource)_inputsources[index].Source).Codec;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("There was a problem setting the video codec...return an empty string {0}", ex.ToString());
            }
            return retCodec;
        }
        #endregion PHTOSCAPE - VIDEO_EXTRACTION - START

        #region Public Methods
        public virtual void ExtractVideoThumbnailClicked(int index)
        {
            if (!IsVideoFrameExtractionSupported(index))
            {
                string format_text = VideoFormat(index);
                string codec = VideoCodec(index);
                String errMsg = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { format_text, codec });
                _logger.LogWarn("Video format is unsupported: format - " + format_text + ", codec - " + codec + " .");

                UIProcess.KioskMessageBox messageBox = new UIProcess.KioskMessageBox();
                messageBox.TextColor = System.Drawing.Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = errMsg;
                ((UIProcess.DialogBaseForm)messageBox).BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();
                return;
            }

            // Stop caching thumbnails and remove event handler.  Save cache table for later.
            StopCaching();

            // Delete the one thumbnail cache created during this form's lifetime (this cache had a different size).
            DeleteThumbnailCaches();
            if (_saveHashTable != null)
            {
                base.State["thumbnail-cache-table"] = _saveHashTable;
                _saveHashTable = null;
            }

            PrepareToLeave(index);

            base.Navigate("extractVideo");
        }
        #endregion PHTOSCAPE - VIDEO_EXTRACTION - END

        public virtual UIProcess.ViewChange ShouldShowForm()
        {
            // Get the sources that match display (on-kiosk) type image and/or video.
            Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            newinputsourcecollection = (string)sessionState["current-input-source-collection"];
            Velneto.PM.MIKEObjects.MIKE mike = session.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;
            mike.InputTypesFilter = _sourceFilter;
            _inputsources = mike.GetSources(newinputsourcecollection);

            if (_inputsources.Length == 1)
            {
                // #WI23630 - When the user plugs in a mobile device with images and video, the sources are loaded, but ShouldShowForm is called early
                // before the video source has been fully initialized.  This causes IsVideoSource to return false and redirect to prepareToLeave?
                // for video thumbnail selection!
                if (IsVideoSource(index: 0))
                {
                    return UIProcess.ViewChange.NoChange;
                }
                PrepareToLeave(0);
                Redirect(ActionNavigateValue);
                return UIProcess.ViewChange.BypassForm;
            }
            else // If multiple sources, show the first form.
            {
                return UIProcess.ViewChange.NoChange;
            }
        }


        /// <summary>
        /// If the back previous arrow is in the bottom right, it must also be in the bottom left-hand corner.
        /// </summary>
        public virtual bool ShowThePreviousButton()
        {
            return (!ShowTheChangeDeviceButton());
        }

        protected bool _showResolutionWarning = true;
        private bool _createSaveHashTable = true;
        public virtual bool ViewSettingsChangeDeviceButton
        {
            set { }
        }

        // LEAVE THIS OVERRIDE EVEN WHEN BASED!!!  For DT935 compatibility
        public virtual bool ShowTheChangeDeviceButton()
        {
            bool retVal = false;
            try
            {
                retVal = (bool)this.State["SkipToThumbs"];
            }
            catch {}

            return retVal;
        }

        public void ChangeDevice()
        {
            this.State["SkipToThumbs"] = false;
            this.State.Remove("context-image-index");
            this.State["CURRENTIMAGEINDEX"] = 0;
        }

        protected int _thumbsPerPage = 9;

        private int _thumbnailSize = 190;
        
        int _currentPage;

        UISettingsHelper _uiSettingsHelper = new UISettingsHelper();
        
        string mCurrentdevicename;
        string newinputsourcecollection;
        string oldinputsourcecollection;
        private MIKE _mike;
        private IInputSource[] _inputsources;
        private Hashtable _saveHashTable;
        private InputSourceFilter _sourceFilter;        

        public string MessageKey
        {
            get
            {
                if (State.Contains(MessageOverrideKey))
                    return (string)State[MessageOverrideKey];
                else
                    if (ShowTheChangeDeviceButton())
                        return "FormFileInputSelectOne.MessageNewSource";
                    else
                        return "FormFileInputSelectOne.Message";
            }
        }

        public string AudioKey
        {
            get
            {
                if (State.Contains(AudioOverrideKey))
                    return (string)State[AudioOverrideKey];
                else
                    return null;
            }
        }  
    }
}
