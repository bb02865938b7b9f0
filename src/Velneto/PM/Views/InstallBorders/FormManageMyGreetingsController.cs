/*
 * Manages the kiosk screen that lists installed greeting content. It lets the user filter that
 * content by language, classification, theme and type, pages through it with asynchronous
 * content-accessor requests, shows thumbnails through a ThumbnailCache, and deletes the selected
 * items through LocalContentManager. The view must call EnteringForm first: that sets the
 * accessor's language and submitter, then RefreshData rebuilds the pull-down lists, starts three
 * grouping requests, reads disk usage and ends in FilterList, which requests the first page. Each
 * accessor callback re-posts itself to the UI thread through UIPManager.InvokeControl before
 * touching state, then raises one of the events the view listens to. The contentPending flag gates
 * page requests until GetContentCB answers. Deleting first fetches any selected entries that have
 * no Id yet, then sends all selected Ids in one call and refreshes everything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Threading;



using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Config;


using Velneto.RetailPlatform.ContentAccessor;


using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Imaging.ImageObjects;

using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.LocalContentManager;

using Velneto.RetailPlatform.Media;

using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.InstallBorders
{
    /// <summary>
    /// Summary description for FormManageMyGreetingsController.
    /// </summary>
    public class FormManageMyGreetingsController : SetupKioskFormController, FormManageMyGreetings.IController
    {
        /// <summary>
        /// All errors caught in this controller are written here, tagged with the form name.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormManageMyGreetings");

        /// <summary>
        /// These events are raised directly, with no null check, so the view must attach handlers
        /// before EnteringForm starts any request.
        /// </summary>
        public event MyGreetingsContentReadyHandler GreetingsContentDataReady;
        public event MyGreetingsGroupReadyHandler GreetingsGroupDataReady;
        public event MyGreetingsImageReadyHandler GreetingsImageDataReady;
        public event MyGreetingsContentDeleteHandler GreetingsContentDeleteReady;

        //Collection data
        private IContentCollection _ContentCollection = null;
        /// <summary>
        /// Latest grouping result from GetGroupsCB; GetContentCB and DoneButtonClicked clear it.
        /// </summary>
        private IContentGroupCollection _GroupCollection = null;
        /// <summary>
        /// Thumbnail cache linked to _ContentCollection. Each replacement stops it, waits for the
        /// render in progress, disposes it, detaches OnImageReady and unlinks it from the
        /// collection, and only then builds a new one.
        /// </summary>
        private ThumbnailCache mCurrCache = null;
        private Image _myImage = null;
        //Pull down arrays
        private SortedList _listClassification = null;
        private SortedList _listLanguages = null;
        private SortedList _listThemes = null;
        private SortedList _listTypes = null;

        /// <summary>
        /// An empty string means FilterList adds no filter for that dimension.
        /// </summary>
        private string _selectedLanguage = "";
        private string _selectedClassification = "";
        private string _selectedTheme = "";
        private string _selectedType = "";

        /// <summary>
        /// Start position passed to every page request and to the new ThumbnailCache.
        /// </summary>
        private int _currentItem = 0;
        private MyGreetingsContentSortFields _eSortField;
        /// <summary>
        /// Only SortOrder reads or writes this flag.
        /// </summary>
        private bool _bAscendingSort = true;
        /// <summary>
        /// True when FilterList added no selection filter. GetContentCB updates _unFilteredCount
        /// only while this is true, so the installed total survives filtered requests.
        /// </summary>
        private bool _unFiltered = true;
        /// <summary>
        /// The sorted list is rebuilt by SortCollection in collection order. The selected list is
        /// the snapshot taken just before that rebuild, so each entry's Selected flag can be
        /// carried over.
        /// </summary>
        private List <MyGreetingsContentInfo> _SortedContentList = null;
        private List <MyGreetingsContentInfo> _SelectedContentList = null;

        private int _unFilteredCount = 0;
        private int _filteredCount   = 0;
        /// <summary>
        /// Names of grouping requests still unanswered; GreetingsGroupDataReady fires only once
        /// this is empty.
        /// </summary>
        private List<string>  waitFor = new List<string>();
        /// <summary>
        /// These names are sent with each grouping request, and GetGroupsCB matches the callback's
        /// client data against waitFor using them.
        /// </summary>
        private string ClassCard = "classCard";
        private string ThemeCard = "themeCard";
        private string TypeCard = "categoryCard";
        /// <summary>
        /// Ids collected by DeleteAllSelectedBorders and consumed by DeleteBorders.
        /// </summary>
        private List<string> deleteList = null;
        /// <summary>
        /// Only OnBorderFilesEvent touches this field, clearing it when deletion completes.
        /// </summary>
        private Thread _backgroundThread = null;
        private int _diskSpacePercentage = 0;

        /// <summary>
        /// Public constructor
        /// Initializes the _navigator and instantiates controller's model.
        /// </summary>
        /// <param name="navigator"></param>
        public FormManageMyGreetingsController(Navigator navigator)  : base(navigator)
        {
            // The two lists are created here, so SortCollection, KeepSelected and the delete path
            // can run before any content has arrived.
            mContentAccessor = new ContentAccessor();
            _myGreetingsHelper = new MyGreetingsHelper();
            _SortedContentList = new List<MyGreetingsContentInfo>();
            _SelectedContentList = new List<MyGreetingsContentInfo>();
        }

        /// <summary>
        /// Entry point when the form opens. Any exception from the refresh chain is logged, and the
        /// form then shows whatever state was reached.
        /// </summary>
        public void EnteringForm()
        {
            //Get the information from database or CD-ROM and stuff it in a string format for displaying
            //on to the form..
            try
            {
                // firstTimeIn makes RefreshData reload waitFor with all three grouping names.
                // Clearing contentPending ensures the GetFirstContent call at the end of
                // RefreshData is not skipped.
                firstTimeIn = true;
                contentPending = false;
                // The language and submitter must be set before RefreshData issues its first
                // requests.
                mContentAccessor.Language = Languages.Current;
                mContentAccessor.SubmitterId = "ManageMyGreetings";
                RefreshData();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception while initializing the form. {0}", e.ToString());
            }
        }

        public int ContentFilteredCount { get { return _filteredCount; } }

        /// <summary>
        /// The index must lie in 0 to Count-1 of the list built by SortCollection; unlike
        /// GetContentItem, no range check is made, so the list indexer throws outside that range.
        /// </summary>
        public MyGreetingsContentInfo GetFilteredContentItem(int indexContent)
        {
            if (_SortedContentList == null)
                return null;

            return _SortedContentList[indexContent];
        }

        /// <summary>
        /// Built lazily and synchronously from Languages.Available when the list is missing or
        /// empty. Rebuilding also clears _selectedLanguage.
        /// </summary>
        public SortedList LanguageList
        {
           get
            {
                if (_listLanguages == null || _listLanguages.Count == 0)
                {
                    GetContentLanguages();
                }

                return _listLanguages;
            }
        }

        /// <summary>
        /// When empty, this starts an asynchronous grouping request and returns the new, still
        /// empty list at once. The list fills in GetGroupsCB, so the view should read it again
        /// after GreetingsGroupDataReady. Rebuilding clears _selectedClassification.
        /// </summary>
        public SortedList ClassificationList
        {
            get
            {
                if (_listClassification == null || _listClassification.Count == 0)
                {
                    GetContentClassification();
                }
                return _listClassification;
            }
        }

        /// <summary>
        /// Behaves like ClassificationList, but for theme groups; it clears _selectedTheme.
        /// </summary>
        public SortedList ThemeList
        {
            get
            {
                if (_listThemes == null || _listThemes.Count == 0)
                {
                    GetContentThemes();
                }

                return _listThemes;
            }
        }

        /// <summary>
        /// Behaves like ClassificationList, but for category groups; it clears _selectedType.
        /// </summary>
        public SortedList TypeList
        {
            get
            {
                if (_listTypes == null || _listTypes.Count == 0)
                {
                    GetContentTypes();
                }

                return _listTypes;
            }
        }

        public string SelectedLanguage
        {
            get { return _selectedLanguage; }
            set { _selectedLanguage = value; }
        }

        public string SelectedClassification
        {
            get { return _selectedClassification; }
            set { _selectedClassification = value; }
        }

        public string SelectedTheme
        {
            get { return _selectedTheme; }
            set { _selectedTheme = value; }
        }

        public string SelectedType
        {
            get { return _selectedType; }
            set { _selectedType = value; }
        }

        /// <summary>
        /// Holds the last glyph delivered by GetContentImageCB. It is null until one arrives and
        /// again after DoneButtonClicked.
        /// </summary>
        public Image SelectedImage
        {
            get
            {
                if (_myImage == null)
                    return null;

                return _myImage;
            }
        }

        /// <summary>
        /// Returns null when there is no collection or the index is negative or not below Count.
        /// </summary>
        public IContent GetContentItem(int iContent)
        {
            if (_ContentCollection == null || iContent < 0 || iContent >= _ContentCollection.Count)
                return null;

            return _ContentCollection[iContent];
        }

        /// <summary>
        /// Never negative: any value below zero is reported as 0.
        /// </summary>
        public int ContentInstalledCount
        {
            get
            {
                if (0 <= _unFilteredCount)
                {
                    return _unFilteredCount;
                }
                return 0;
            }
        }

        public int DiskSpacePercentage
        {
            get { return _diskSpacePercentage; }
        }

        /// <summary>
        /// Stored for the view; IsBigger takes its sort field as a parameter rather than reading
        /// this.
        /// </summary>
        public MyGreetingsContentSortFields SortField
        {
            get { return _eSortField; }
            set { _eSortField = value; }
        }

        public int CurrentItemIndex
        {
            get { return _currentItem; }
            set { _currentItem = value; }
        }

        private IContentAccessor mContentAccessor;
        MyGreetingsHelper _myGreetingsHelper;
        private bool firstTimeIn = false;
        /// <summary>
        /// Set by GetFirstContent and GetMoreContent, cleared when GetContentCB runs. While set,
        /// further page requests are ignored.
        /// </summary>
        private bool contentPending = false;

        /// <summary>
        /// Receives a page of content. For an empty or null result it zeroes the counts and
        /// notifies the view, keeping the old collection and cache. Otherwise it replaces the cache
        /// and collection and starts thumbnail rendering; GreetingsContentDataReady then fires per
        /// thumbnail through OnImageReady.
        /// </summary>
        private void GetContentCB(String cookie, Object clientData, ContentAccessorError err, IContentCollection collection)
        {
            // This is cleared before marshalling, so the gate opens as soon as any result arrives,
            // whichever thread delivers it.
            contentPending = false;
            // On a worker thread the call is re-posted with the same arguments, and the method
            // runs again on the UI thread.
            if (UIPManager.InvokeControl.InvokeRequired)
            {
                // Return control to the main thread...
                UIPManager.InvokeControl.BeginInvoke(new Action<string, object, ContentAccessorError, IContentCollection>(GetContentCB), cookie, clientData, err, collection);
                return;
            }
            
            _GroupCollection = null;

            _log.LogInfo("GetContentCB");

            // With no result, _unFilteredCount is reset only when no filter was applied, so a
            // filter that matches nothing keeps the installed total.
            if (collection == null)
            {
                if (_unFiltered)
                {
                    _unFilteredCount = 0;
                }
                _filteredCount = 0;
                GreetingsContentDataReady();
                return;
            }

            if (collection.Count == 0)
            {
                if (_unFiltered)
                {
                    _unFilteredCount = 0;
                }
                _filteredCount = 0;
                GreetingsContentDataReady();

                return;
            }
            else
            {
                //If cache is there
                if (mCurrCache != null)
                {
                    ThumbnailCache _cache = mCurrCache;

                    mCurrCache = null;

                    _cache.StopCaching();
                    _cache.WaitForNextRenderToComplete();
                    _cache.Dispose();

                    _cache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(OnImageReady);

                    if (_ContentCollection != null)
                    {
                        _ContentCollection.UnlinkThumbnailCache(_cache);
                    }
                }

                _ContentCollection = null;
                _ContentCollection =  collection;

                // Example: an unfiltered result of 12 sets both counts to 12. A later
                // language-filtered result of 5 sets only _filteredCount to 5, and
                // ContentInstalledCount stays 12.
                if (_ContentCollection != null && _ContentCollection.Count > 0)
                {
                    if (_unFiltered)
                    {
                        _unFilteredCount =  _ContentCollection.Count;
                    }
                    
                    _filteredCount =  _ContentCollection.Count;
                }

				// The cache starts at _currentItem, so its first thumbnails match the position the
				// view asked for.
				mCurrCache = new ThumbnailCache(collection.NewRenderableSupplier(), 50, false, 4, 1, 1, _currentItem, 1);

                // Removing before adding keeps exactly one OnImageReady subscription on this
                // cache.
                mCurrCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(OnImageReady);
                mCurrCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(OnImageReady);

                // The cache is linked to the collection before StartCaching, so rendering draws
                // from the new collection.
                _ContentCollection.LinkThumbnailCache(mCurrCache);

                mCurrCache.StartCaching();
            }
        }

        /// <summary>
        /// Receives the larger block requested by GetDeleteAllContent. It rebuilds the sorted list,
        /// which carries Selected flags by Id, restores selection by position, and then runs the
        /// delete path again.
        /// </summary>
        private void GetContentDeleteCB(String cookie, Object clientData, ContentAccessorError err, IContentCollection collection)
        {
            if (UIPManager.InvokeControl.InvokeRequired)
            {
                // Return control to the main thread...
                UIPManager.InvokeControl.BeginInvoke(new Action<string, object, ContentAccessorError, IContentCollection>(GetContentDeleteCB), cookie, clientData, err, collection);
                return;
            }
            _ContentCollection = null;

            _ContentCollection = collection;

            //Need to resort the list
            SortCollection();

            //Need to select again the items to be deleted - the collection may change bigger
            bool allSelected = _SelectedContentList.TrueForAll(delegate(MyGreetingsContentInfo kept) { return kept.Selected; });
            // Positions covered by the old snapshot take that entry's Selected flag. Later
            // positions are selected only when every snapshot entry was selected, and TrueForAll
            // returns true for an empty snapshot. Example: 4 entries all selected and a new list
            // of 10 gives all 10 selected; if one of the 4 was cleared, positions 4 to 9 keep the
            // flags merged by Id.
            for (int i = 0; i < _SortedContentList.Count; i++)
            {
                if (i < _SelectedContentList.Count ? _SelectedContentList[i].Selected : allSelected)
                {
                    _SortedContentList[i].Selected = true;
                }
            }

            // If a selected entry still has no Id, this fetches again; otherwise it deletes.
            DeleteAllSelectedBorders();
        }

        private void GetContentImageCB(String cookie, Object clientData, ContentAccessorError err, Image myImage)
        {
            if (UIPManager.InvokeControl.InvokeRequired)
            {
                // Return control to the main thread...
                UIPManager.InvokeControl.BeginInvoke(new Action<string, object, ContentAccessorError, Image>(GetContentImageCB), cookie, clientData, err, myImage);
                return;
            }
            // The image is stored before the event fires, so the handler reads the new value
            // through SelectedImage.
            _myImage = null;
            _myImage = myImage;
            GreetingsImageDataReady();
        }

        /// <summary>
        /// Builds the list of content items present in the content collection.
        /// </summary>
        public void SortCollection()
        {
            _log.LogInfo("In sort collection");

            // The snapshot must be taken before Clear, because it is copied from the list that
            // Clear empties.
            KeepSelected();
            _SortedContentList.Clear();

            int index = 1;

            if (_ContentCollection != null && _ContentCollection.Count > 0)
            {
                foreach(IContent _content in _ContentCollection)
                {
                    // The second argument is the entry's position, counted from 1.
                    MyGreetingsContentInfo item = new MyGreetingsContentInfo(_content, index);

                    _SortedContentList.Add(item);

                    index++;
                }
            }

            MergeSelected();

            _log.LogInfo("Exit sort collection");
        }

        /// <summary>
        /// Replaces the snapshot list with the current entries of the sorted list.
        /// </summary>
        public void KeepSelected()
        {
            _log.LogInfo("In keep selected");

            _SelectedContentList.Clear();
            foreach(MyGreetingsContentInfo item in _SortedContentList)
            {
                _SelectedContentList.Add(item);
            }

            _log.LogInfo("exit keep selected");
        }

        /// <summary>
        /// For every snapshot entry whose Id is set and does not contain "Loading", its Selected
        /// flag is copied to each rebuilt entry with the same Id. Entries without an Id pass
        /// nothing on. Example: a snapshot with Id "A" selected marks the new "A" entry selected,
        /// whatever its position.
        /// </summary>
        public void MergeSelected()
        {
            _log.LogInfo("In merge selected");

            foreach (MyGreetingsContentInfo itemInNew in _SelectedContentList)
            {
                if (itemInNew.Id != null && !itemInNew.Id.Contains("Loading"))
                {
                    foreach (MyGreetingsContentInfo item in _SortedContentList)
                    {
                        if (item.Id != null && item.Id.Equals(itemInNew.Id))
                        {
                            item.Selected = itemInNew.Selected;
                        }
                    }
                }
            }

            // Comparing each snapshot entry with each rebuilt entry costs snapshot size times list
            // size.
            _log.LogInfo("Exit keep selected");
        }

        /// <summary>
        /// Only content with a glyph starts a request; the image comes back through
        /// GetContentImageCB and GreetingsImageDataReady. Without a glyph, no event is raised.
        /// </summary>
        public void GetContentImageSource(IContent _content)
        {
            try
            {
                if (_content.HasGlyph)
                {
                    _content.GetGlyph("", null, GetContentImageCB);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while getting the image of a content item. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Moves to another page while keeping _ContentCollection, which GetNextContent passes to
        /// the accessor with the new start index. The call is ignored while a page request is
        /// pending.
        /// </summary>
        public void GetMoreContent(int currentIndex)
        {
            if (contentPending)
                return;

            contentPending = true;

            _currentItem = currentIndex;

            if (mCurrCache != null)
            {
                ThumbnailCache _cache = mCurrCache;
                
                mCurrCache = null;

                _cache.StopCaching();
                _cache.WaitForNextRenderToComplete();
                _cache.Dispose();

                _cache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(OnImageReady);

                if (_ContentCollection != null)
                {
                    _ContentCollection.UnlinkThumbnailCache(_cache);
                }
            }

            GetNextContent();
        }

        /// <summary>
        /// Restarts paging from currentIndex with no previous collection. FilterList uses this with
        /// 0 after rebuilding the filters.
        /// </summary>
        public void GetFirstContent(int currentIndex)
        {
            if (contentPending)
                return;

            contentPending = true;

            _currentItem = currentIndex;

            if (mCurrCache != null)
            {
                ThumbnailCache _cache = mCurrCache;

                mCurrCache = null;

                _cache.StopCaching();
                _cache.WaitForNextRenderToComplete();
                _cache.Dispose();

                _cache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(OnImageReady);

                if (_ContentCollection != null)
                {
                    _ContentCollection.UnlinkThumbnailCache(_cache);
                }

                // The collection is dropped only inside this branch, so it survives when no cache
                // existed.
                _ContentCollection = null;
            }

            GetContent();
        }

        public bool SortOrder
        {
            get { return _bAscendingSort; }
            set { _bAscendingSort = value; }
        }

        /// <summary>
        /// Leaves the form. It cancels the grouping and page requests by cookie, tears down the
        /// cache and releases all collections, lists, counts and the image, then hands navigation
        /// to HandlePrevious.
        /// </summary>
        public void DoneButtonClicked()
        {
            mContentAccessor.CancelGetGrouping("manageGetGrouping");
            mContentAccessor.CancelGetContent("manageGetContent");
            mContentAccessor.CancelGetContent("manageGetNextContent");

            // The cache field is cleared before teardown, so an OnImageReady arriving now sees
            // null.
            ThumbnailCache _cache = mCurrCache;

            mCurrCache = null;

            if (_ContentCollection != null)
            {
                _ContentCollection.UnlinkThumbnailCache(_cache);
            }

            if (_cache != null)
            {
                _cache.StopCaching();
                _cache.WaitForNextRenderToComplete();
                _cache.Dispose();
            }

            if (_GroupCollection != null)
            {
                _GroupCollection = null;
            }

            if (_ContentCollection != null)
            {
                _ContentCollection = null;
            }

            if (_SortedContentList != null)
            {
                _SortedContentList.Clear();
            }

            if (_SelectedContentList != null)
            {
                _SelectedContentList.Clear();
            }

            _unFilteredCount = 0;
            _filteredCount = 0;
            if (_myImage != null)
            {
                _myImage = null;
            }


            // Setting the pull-down lists to null makes the lazy list properties rebuild them the
            // next time the form is used.
            if (_listClassification != null)
            {
                _listClassification = null;
            }

            if (_listLanguages != null)
            {
                _listLanguages = null;
            }

            if (_listThemes != null)
            {
                _listThemes = null;
            }

            if (_listTypes != null)
            {
                _listTypes = null;
            }

            HandlePrevious();
        }

        /// <summary>
        /// Pending page requests are cancelled before deleting. What gets deleted comes from the
        /// Selected flags already on the sorted list, the same as in DeleteSelectedClicked.
        /// </summary>
        public void DeleteAllClicked()
        {
            mContentAccessor.CancelGetContent("manageGetContent");
            mContentAccessor.CancelGetContent("manageGetNextContent");

            DeleteAllSelectedBorders();
        }

        public void DeleteSelectedClicked()
        {
            mContentAccessor.CancelGetContent("manageGetContent");
            mContentAccessor.CancelGetContent("manageGetNextContent");

            DeleteAllSelectedBorders();
        }

        /// <summary>
        /// Works in two phases. If any selected entry has no Id yet, it fetches content from the
        /// first such position and re-enters through GetContentDeleteCB. Otherwise it collects
        /// every selected Id and deletes them.
        /// </summary>
        public void DeleteAllSelectedBorders()
        {
            bool foundOne = false;
            int indexNotLoaded = 0;

            try
            {
                // Finds the first selected entry whose content is not loaded yet. Example: entries
                // 0 to 3 are loaded and 4 to 9 are selected without Ids, so indexNotLoaded becomes
                // 4 and up to 100 items are requested from there.
                for (int i = 0; i < _SortedContentList.Count; i++)
                {
                    if (_SortedContentList[i].Selected &&
                        _SortedContentList[i].Id == null)
                    {
                        indexNotLoaded = i;
                        foundOne = true;
                        break;
                    }
                }

                if (foundOne)
                {
                    //Get the whole list from contentcollection..
                    GetDeleteAllContent(indexNotLoaded);
                }
                else
                {
                    // A new list is built on every pass, so Ids from an earlier attempt are not
                    // carried over.
                    deleteList = new List<String>();

                    for (int i = 0; i < _SortedContentList.Count; i++)
                    {
                        if (_SortedContentList[i].Selected)
                        {
                            deleteList.Add(_SortedContentList[i].Id);
                        }
                    }
                    DeleteBorders();
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while building a list of selected content items to delete. {0}", e.ToString());
            }            
        }

        /// <summary>
        /// Retires the cache, replaces all filters with a single language filter of "ALL", and
        /// requests the first page. On failure it logs and leaves no collection.
        /// </summary>
        private void GetContentList()
        {
            if (mCurrCache != null)
            {
                ThumbnailCache _cache = mCurrCache;
                
                mCurrCache = null;

                _cache.StopCaching();
                _cache.WaitForNextRenderToComplete();
                _cache.Dispose();

                _cache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(OnImageReady);

                if (_ContentCollection != null)
                {
                    _ContentCollection.UnlinkThumbnailCache(_cache);
                }
            }

            try
            {
                _ContentCollection = null;
                mContentAccessor.Filters.Clear();
                mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Language, "ALL"));
                GetContent();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception while getting the collection of content from the CD.", e.ToString());
                _ContentCollection = null;
            }
        }

        /// <summary>
        /// The two sorting filters are appended to whatever is already there; every caller clears
        /// the filters first. The card name goes with the request so GetGroupsCB can cross it off
        /// waitFor.
        /// </summary>
        private void GetGroups(ContentGroupingType groupingType, String cardClass)
        {
            mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Sorting, "FoldedCard"));
            mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Sorting, "FlatCard"));

            mContentAccessor.GetGrouping("manageGetGrouping", cardClass, GetGroupsCB, groupingType);
        }

        private void GetContent()
        {
            // Requests 4 items starting at _currentItem, with no previous collection to continue
            // from.
            mContentAccessor.GetContent("manageGetContent", null, null, _currentItem, 4, GetContentCB);
        }

        private void GetNextContent()
        {
            // Continues from the current collection, 4 items starting at _currentItem.
            mContentAccessor.GetContent("manageGetNextContent", null, _ContentCollection, _currentItem, 4, GetContentCB);
        }

        private void GetDeleteAllContent(int currentSortItem)
        {
            // Requests up to 100 items starting at the first unloaded selected position, under a
            // cookie of its own.
            mContentAccessor.GetContent("manageGetDeleteContent", null, _ContentCollection, currentSortItem, 100, GetContentDeleteCB);
        }

        /// <summary>
        /// Adds the groups of one grouping request to the pull-down lists and crosses that request
        /// off waitFor. The view is notified only when all outstanding requests have answered, even
        /// if some returned nothing.
        /// </summary>
        private void GetGroupsCB(String cookie, Object ClientData, ContentAccessorError err, IContentGroupCollection collection)
        {
            if (UIPManager.InvokeControl.InvokeRequired)
            {
                // Return control to the main thread...
                UIPManager.InvokeControl.BeginInvoke(new Action<string, object, ContentAccessorError, IContentGroupCollection>(GetGroupsCB), cookie, ClientData, err, collection);
                return;
            }
            _GroupCollection = null;

            _GroupCollection = collection;

            // The request is removed before the result is checked, so a null or empty answer still
            // counts toward completion.
            UpdateWaitForList((string)ClientData);

            if (collection == null)
            {
                if (waitFor.Count == 0)
                {
                    GreetingsGroupDataReady();
                }
                return;
            }

            if (collection.Count == 0)
            {
                if (waitFor.Count == 0)
                {
                    GreetingsGroupDataReady();
                }
                return;
            }
            else
            {
                if (_GroupCollection != null && _GroupCollection.Count > 0)
                {
                    foreach (IContentGroup _contentGroup in _GroupCollection)
                    {
                        FillLists(_contentGroup);
                    }
                }

                if (waitFor.Count == 0)
                {
                    GreetingsGroupDataReady();
                }
            }
        }

        /// <summary>
        /// Removes the first entry equal to data; a duplicate name loses only one entry. The break
        /// is required, because removing from a List&lt;T&gt; while enumerating it throws when the
        /// enumeration continues.
        /// </summary>
        private void UpdateWaitForList(string data)
        {
            foreach (string card in waitFor)
            {
                if (card.Equals(data))
                {
                    waitFor.Remove(card);
                    break;
                }
            }
                    
        }

        /// <summary>
        /// Adds one group to the list matching its type, keyed by the upper-cased name. The first
        /// spelling seen is kept: "Birthday" then "BIRTHDAY" gives one entry, key "BIRTHDAY", value
        /// "Birthday". Groups with a null name or another type are ignored. The target list must
        /// exist; the GetContent methods below create it before requesting.
        /// </summary>
        private void FillLists(IContentGroup cg)
        {
            if (cg.Name == null)
                        return;

            switch (cg.Type)
            {
                case ContentGroupingType.Language:
                    if (!(_listLanguages.ContainsKey(cg.Name.ToUpper()) == true))
                    {
                        _listLanguages.Add(cg.Name.ToUpper(), cg.Name);
                    }
                    break;

                case ContentGroupingType.Class:
                    if (!(_listClassification.ContainsKey(cg.Name.ToUpper()) == true))
                    {
                        _listClassification.Add(cg.Name.ToUpper(), cg.Name);
                    }
                    break;

                case ContentGroupingType.Theme:
                    if (!(_listThemes.ContainsKey(cg.Name.ToUpper()) == true))
                    {
                        _listThemes.Add(cg.Name.ToUpper(), cg.Name);
                    }
                    break;

                case ContentGroupingType.Category:
                    if (!(_listTypes.ContainsKey(cg.Name.ToUpper()) == true))
                    {
                        _listTypes.Add(cg.Name.ToUpper(), cg.Name);
                    }
                   break;
            }
        }

        /// <summary>
        /// Fills the list synchronously with each available LanguageID. SortedList.Add throws on a
        /// duplicate key, which would be logged and leave a partial list.
        /// </summary>
        private void GetContentLanguages()
        {
            try
            {
                _listLanguages = new SortedList();

                _selectedLanguage = "";

                Languages.LanguageDefinition[] availList = Languages.Available;

                foreach (Languages.LanguageDefinition availLangDef in availList)
                {
                    _listLanguages.Add(availLangDef.LanguageID, availLangDef.LanguageID);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while getting the list of languages from the installed content. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Starts with an empty list and no selection, and clears the filters so the grouping
        /// covers all installed content before the sorting filters are added.
        /// </summary>
        private void GetContentClassification()
        {
            try
            {
                _listClassification = new SortedList();

                _selectedClassification = "";

                mContentAccessor.Filters.Clear();

                GetGroups(ContentGroupingType.Class, ClassCard);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while getting the list of Classification from the installed content. {0}", e.ToString());
            }
        }

         /// <summary>
         /// Works like GetContentClassification, but for theme groups.
         /// </summary>
         private void GetContentThemes()
        {
            try
            {
                _listThemes = new SortedList();

                _selectedTheme = "";

                mContentAccessor.Filters.Clear();

                GetGroups(ContentGroupingType.Theme, ThemeCard);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while getting the list of Themes from the installed content. {0}", e.ToString());
            }

        }

        /// <summary>
        /// Works like GetContentClassification, but for category groups.
        /// </summary>
        private void GetContentTypes()
        {
            try
            {
                _listTypes = new SortedList();

                _selectedType = "";

                mContentAccessor.Filters.Clear();

                GetGroups(ContentGroupingType.Category, TypeCard);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while getting the list of Type from the installed content. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Runs a disk usage check with a zero argument and keeps the percentage it reports.
        /// Nothing here catches exceptions, so a failure propagates to the caller.
        /// </summary>
        private void GetDiskSpacePercentage()
        {
            DiskSpaceUsageCheck diskSpace = new DiskSpaceUsageCheck();

            diskSpace.InitDiskSpaceUsageCheck(null);

            diskSpace.CheckCanInstall(0);

            _diskSpacePercentage = diskSpace.DiskSpacePercentage;
        }

        /// <summary>
        /// Returns true when info1 sorts before info2 on the chosen field, comparing strings with
        /// CompareTo; Name is used when no case matches. Equal fields fall back to comparing Name,
        /// so the iResult &lt;= 0 branch only sees results below zero. Example: Language "en" and
        /// "fr" gives true; equal languages with names "Beta" and "Alpha" gives false. Any
        /// exception, such as a null field, is logged and the result stays true.
        /// </summary>
        private bool IsBigger(MyGreetingsContentInfo info1, MyGreetingsContentInfo info2, MyGreetingsContentSortFields eField)
        {
            bool bResult = true;

            try
            {
                String sInfo1 = info1.Name;
                String sInfo2 = info2.Name;

                switch (eField)
                {
                    case MyGreetingsContentSortFields.SortLanguage:
                        sInfo1 = info1.Language;
                        sInfo2 = info2.Language;
                        break;

                    case MyGreetingsContentSortFields.SortId:
                        sInfo1 = info1.Id;
                        sInfo2 = info2.Id;
                        break;

                    case MyGreetingsContentSortFields.SortClass:
                        sInfo1 = info1.Class;
                        sInfo2 = info2.Class;
                        break;

                    case MyGreetingsContentSortFields.SortDesigner:
                        sInfo1 = info1.Designer;
                        sInfo2 = info2.Designer;
                        break;

                    case MyGreetingsContentSortFields.SortVendor:
                        sInfo1 = info1.Vendor;
                        sInfo2 = info2.Vendor;
                        break;
                }

                int iResult = sInfo1.CompareTo(sInfo2);
                if (iResult == 0)
                {
                    bResult = (info1.Name.CompareTo(info2.Name) < 0);
                }
                else
                {
                    bResult = (iResult <= 0);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while sorting the content list.", e.ToString());
            }

            return bResult;
        }

        /// <summary>
        /// Deletes every Id in deleteList in one call. Whether or not that fails, it clears both
        /// lists, refreshes all data and raises GreetingsContentDeleteReady.
        /// </summary>
        private void DeleteBorders()
        {
            bool errorOccurred = false;

            LocalContentManager localContentManager = new LocalContentManager();

            try
            {
                localContentManager.DeleteContent(deleteList.ToArray());
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while trying to delete all content. {0}", e.ToString());
                errorOccurred = true;
            }

            _SelectedContentList.Clear();
            _SortedContentList.Clear();

            RefreshData();
            GreetingsContentDeleteReady();
        }

        /// <summary>
        /// Reloads the whole screen. Each grouping request clears the accessor's filters, so
        /// FilterList must come last for the first-page request to carry the user's selection
        /// filters.
        /// </summary>
        private void RefreshData()
        {
            // waitFor is reloaded only while firstTimeIn is set; otherwise it keeps whatever
            // remains from earlier requests.
            if (firstTimeIn)
            {
                waitFor.Clear();
                waitFor.Add(ClassCard);
                waitFor.Add(ThemeCard);
                waitFor.Add(TypeCard);
            }

            ClearSelections();

            GetContentLanguages();

            GetContentClassification();

            GetContentThemes();

            GetContentTypes();

            GetDiskSpacePercentage();

            FilterList();
        }

        private void ClearSelections()
        {
            _selectedClassification = "";
            _selectedLanguage = "";
            _selectedTheme = "";
            _selectedType = "";
        }

        /// <summary>
        /// Rebuilds the filters: always the two sorting filters, plus one for each non-empty
        /// selection. Any selection marks the result as filtered. Example: language and theme set
        /// gives four filters and _unFiltered false. Paging then restarts at 0, but no request is
        /// made while a page request is pending.
        /// </summary>
        public void FilterList()
        {
            try
            {
                mContentAccessor.Filters.Clear();
                mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Sorting, "FoldedCard"));
                mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Sorting, "FlatCard"));

                _unFiltered = true;

                if (_selectedLanguage.Length > 0)
                {
                    mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Language, _selectedLanguage));
                    _unFiltered = false;
                }

                if (_selectedClassification.Length > 0)
                {
                    mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Class, _selectedClassification));
                    _unFiltered = false;
                }

                if (_selectedTheme.Length > 0)
                {
                    mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Theme, _selectedTheme));
                    _unFiltered = false;
                }

                if (_selectedType.Length > 0)
                {
                    mContentAccessor.Filters.Add(new FilterCondition(ContentGroupingType.Category, _selectedType));
                    _unFiltered = false;
                }

                GetFirstContent(0);
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while filtering content list. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Maps deletion phases onto one progress scale: file progress 0 to 30, text 30 to 60,
        /// directories 60 to 90, and 100 on completion after a refresh.
        /// </summary>
        public void OnBorderFilesEvent(Object sender, BorderFilesEventArgs args)
        {
            float index = 0;

            try
            {
                switch (args.EventType)
                {
                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesStarted:
                        FireProgress(args.FilesCopied / args.TotalFilesToCopy);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesProgress:
                        // Example: 3 of 10 files gives 0.3 times 30 = 9.
                        index = ((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 30;
                        FireProgress((int)index);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesText:
                        index = 30 + (((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 30);
                        FireProgress((int)index);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesDirectories:
                        // Example: 5 of 10 in the directory phase gives 60 + 15 = 75.
                        index = 60 + (((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 30);
                        FireProgress((int)index);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesError:
                        _log.LogErr("OnBorderFilesEventEvent received an error while deleting the file {0}.", args.FileNameInError);
                        break;

                    case BorderFilesEventArgs.BorderFilesEventType.BorderFilesComplete:
                        _log.LogInfo("OnBorderFilesEvent received with BorderFilesComplete argument.");

                        // The thread reference is dropped and all data is reloaded before
                        // reporting 100.
                        _backgroundThread = null;
                        RefreshData();
                        FireProgress(100);
                        break;

                    default:
                        _log.LogErr("OnBorderFilesEventEvent received with UNKNOWN argument.");
                        break;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while handling a border deletion event. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Every thumbnail the cache finishes raises GreetingsContentDataReady through
        /// HandleOnImageReady, so the view redraws once per image. The image itself is not kept
        /// here.
        /// </summary>
        private void OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            HandleOnImageReady(mCurrCache, imageIndexOverall, img);
        }

        private void HandleOnImageReady(ThumbnailCache cache, int imageIndexOverall, Image img)
        {
            GreetingsContentDataReady();

            img = null;
        }

        /// <summary>
        /// Receives the percentages computed in OnBorderFilesEvent, from 0 to 100.
        /// </summary>
        public void FireProgress(int percentDone)
        {
        }


    }
}
