/*
 * Drives a kiosk greeting-card browsing screen. It builds filter sets for the current product,
 * asks the content accessor for groupings and content asynchronously, turns the replies into
 * sorted theme tabs and detail tabs, and feeds thumbnails to the view through a ThumbnailCache.
 * Control moves through GreetingsState: EnteringForm loads tab definitions (TAB_DEFS), GetTabData
 * fetches a tab's groups (TAB_CONTENT), GetDetailTabsDefinition builds detail tabs from a tapped
 * group (DETAIL_DEFS), and GetTabData again fetches the detail content (DETAIL_CONTENT). Replies
 * may arrive off the UI thread and are re-posted to it before they touch shared fields, and each
 * batch of requests is counted in _waitForList so GreetingsDataReady fires once the batch is
 * answered. Navigation positions are written to the shared State so a return visit can restore the
 * same tabs and pages.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Transforms;

using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.ContentInteractor;

using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Represents a NEW MyCreatives controller in the applications MVC design pattern
    /// </summary>
    /// <remarks>  The MyCreatives Controller represents the business rules for this section of the application
    /// </remarks>
	public class FormCreativesGreetingsController 
        : KioskFormController, FormCreativesGreetings.IController
	{
		#region member variables
        /// <summary>
        /// Holds the grouping result of the latest GetGrouping reply; GetGroupsCB sets it and
        /// clears mCurrContentCollection, GetContentCB does the reverse, so at most one of the two
        /// is non-null and Caption and NumberOfCreativesInTab read whichever is set.
        /// </summary>
        IContentGroupCollection mCurrGroups;
        IContentCollection mCurrContentCollection;
        private int mContentIndex; // Index into collection associated with next content to cache when asked.
        /// <summary>
        /// The thumbnail cache now feeding the view; OnImageReady and HandleOnImageReady compare
        /// against it so images from a cache that has been stopped or replaced are dropped.
        /// </summary>
        ThumbnailCache mCurrCache;

        Velneto.RetailPlatform.ContentAccessor.ContentAccessor ca;
        ContentAccess _contentAccess;

        /// <summary>
        /// Position in the browse flow; NumberOfTabs, NameOfTabs, IsDetailScreen and UpdateData all
        /// branch on it, so it must be set before the requests whose replies depend on it are
        /// issued.
        /// </summary>
        GreetingsState currentState;
        /// <summary>
        /// Gates thumbnail caching in GetGroupsCB; GetDetailTabsDefinition turns it off while
        /// detail tabs are being defined and UpdateData turns it on once theme or detail content
        /// arrives.
        /// </summary>
        bool doCaching;

        public event ThumbNailReadyHandler_Greetings ThumbnailReady;
        protected bool _haveImages = true;
        /// <summary>
        /// Page size handed to each ThumbnailCache; StartCaching and InitCreatives compute content
        /// offsets with a literal six.
        /// </summary>
        protected int _thumbsPerPage = 6;
        /// <summary>
        /// Width of the visible tab strip; ActiveTab uses one less than this value as the stride
        /// between tab pages.
        /// </summary>
        protected int _numTabsPerPage = 9;
        protected bool _firstTime = true;
        protected int _thumbnailSize = 190;
        /// <summary>
        /// Request tag passed to every GetContent and GetGrouping call and to every cancel call;
        /// EnteringForm replaces it on each entry with the current time as a string.
        /// </summary>
        protected string cookie = "";

        private MyGreetingsHelper _myGreetingsHelper;

        /// <summary>
        /// Definitions loaded by GetTabDefinitions or GetDetailTabsDefinition, one inner list of
        /// FilterData per definition; InitState clears it.
        /// </summary>
        List<List<FilterData>> fd;

        /// <summary>
        /// Outstanding-reply counters for the current batch of requests; each reply decrements the
        /// entry whose ID matches its CBData, and the batch is finished when the list is empty.
        /// </summary>
        List<WaitForList> _waitForList;

        /// <summary>
        /// _Tabs and _DetailTabs are the theme and detail tab strips, kept ordered by AddNewTab;
        /// _TabsData and _DetailTabsData collect the per-tab results fetched by GetTabData.
        /// </summary>
        List<Tabs> _Tabs, _TabsData, _DetailTabs, _DetailTabsData;

        /// <summary>
        /// Product-wide filters rebuilt by EnteringForm and merged into every theme-tab definition
        /// query and into tabs made by CreateFilterFromResults.
        /// </summary>
        List<IFilterCondition> baseFilters;
        /// <summary>
        /// Copy of the filters from the last GetExistingFilters call; CreateAllTab uses it as the
        /// filter set of the ALL_TAB detail tab.
        /// </summary>
        List<IFilterCondition> allTabFilters;

        
        string prod;
        protected LoggingHelper _logger;

        protected int _currentPage;
        protected int _activeTab;
        protected int _currentTabIndex;

        protected string _appName;

        protected string _productSuffixFilter;

        protected MIKE _mike;

        private int _currentThemeTabPage;
        private int _currentDetailTabPage;
        private int _currentThemePage;
        private int _currentDetailPage;
        private int _currentDetailTab;
        private int _currentThemeTab;

        /// <summary>
        /// Navigation labels set by the view; HandleAction joins them into the NavigationPath state
        /// entry.
        /// </summary>
        private string _navTabCategoryName = "";
        private string _navTabCategoryChoice = "";
        private string _navTabDetailName = "";
        private string _navTabDetailChoice = "";

        #endregion

        #region member properties
        #endregion

		#region public methods
        public FormCreativesGreetingsController(Navigator navigator) : base(navigator)
		{
            _logger = new LoggingHelper("FormCreativesController");
            ca = new Velneto.RetailPlatform.ContentAccessor.ContentAccessor();
            ca.SubmitterId = "SUBMITTER_ID"; // Developer Id used so requests aren't limited by Content Server

            _contentAccess = new ContentAccess();

            _waitForList = new List<WaitForList>();
            _Tabs = new List<Tabs>();
            _TabsData = new List<Tabs>();
            _DetailTabs = new List<Tabs>();
            _DetailTabsData = new List<Tabs>();

            bool featuredFlag = false;
            // Only a stored value equal to the string "true" turns on featured mode for
            // MyGreetingsHelper; a missing key or any other value leaves it off.
            if (base.State.Contains("featuredGreeting"))
            {
                if (base.State["featuredGreeting"].Equals("true"))
                {
                    featuredFlag = true;
                }
            }
            _myGreetingsHelper = new MyGreetingsHelper(featuredFlag);

            // Created empty here; EnteringForm clears and refills it on every entry.
            baseFilters = new List<IFilterCondition>();
		}
		#endregion

		#region IController Implementation		
        public event GreetingsDataReadyHandler GreetingsDataReady;

        /// <summary>
        /// Entering this form
        /// </summary>
        public void EnteringForm()
        {
            currentState = GreetingsState.TAB_DEFS;
            // Reads the application name and product id from State, so both keys must be present
            // before the form is entered.
            _appName = (string)base.State["application-name"];
            
            // A fresh tag per entry marks all requests of this visit, and the later cancel calls
            // pass this same field.
            cookie = DateTime.Now.ToString();
            
            prod = (string)State["CURRENTPRODUCTID"];

            // Clears pending counters and rebuilds the base filters from the product: card usage,
            // two orientation conditions (the literal ALL and the current language value), card
            // class and, below, the aspect value.
            _waitForList.Clear();
            baseFilters.Clear();
            baseFilters.Add(_myGreetingsHelper.GetCardClassCardUsage(prod));
            baseFilters.Add(new FilterCondition(ContentGroupingType.Orientation, "ALL"));
            baseFilters.Add(new FilterCondition(ContentGroupingType.Orientation, Languages.Current));
            baseFilters.Add(_myGreetingsHelper.GetCardClassFilter(prod));

            ProductInfo.ProductDefinition prodDef = ProductInfo.GetDefinition(prod);

            // Takes the larger of height/width and width/height, so a page and its rotated twin
            // give the same aspect filter value whichever way the page is oriented.
            double dResult = 0.0f;
            double dComp1 = prodDef.PageHeight / prodDef.PageWidth;
            double dComp2 = prodDef.PageWidth / prodDef.PageHeight;

            if (dComp1 > dComp2)
            {
                dResult = dComp1;
            }
            else
            {
                dResult = dComp2;
            }

            baseFilters.Add(new FilterCondition(ContentGroupingType.Aspect, dResult.ToString()));

            // The MIKE business object comes from the task session of this form's state;
            // InitCreatives then either starts fresh definition queries or restores a saved view.
            ISession session = (ISession) SessionManager.Instance.GetTaskSession(base.State.TaskId);
			_mike = session.GetBusinessObject("mike") as MIKE;
            InitCreatives();
        }
        
        /// <summary>
        /// Active tab property
        /// </summary>
        public int ActiveTab // Page
		{
			get {return _activeTab;}
			// Setting a tab first cancels both request kinds and stops caching so no reply for the
			// old tab lands after the switch; each cancel has its own try so a failing one does
			// not skip the other.
			set
			{
                // Stop whatever group query is in progress
                try
                {
                    ca.CancelGetContent(cookie);
                }
                catch (Exception) { }

                try
                {
                    ca.CancelGetGrouping(cookie);
                }
                catch (Exception) { }

                StopCaching();

				_activeTab = value;
                int activeTabTemp = 0;
                if (IsDetailScreen())
                {
                    // Converts a position on the visible strip to an index into the full tab list
                    // with a stride of _numTabsPerPage - 1; with the default 9, tab 3 on tab page
                    // 2 becomes 3 + 2 * 8 = 19.
                    activeTabTemp = _activeTab + (CurrentDetailTabPage * (_numTabsPerPage - 1));
                }
                else
                {
                    activeTabTemp = _activeTab + (CurrentThemeTabPage * (_numTabsPerPage - 1));
                }
                CurrentTabIndex = activeTabTemp;
            }
        }

        protected int CurrentTabIndex
        {
            get { return _currentTabIndex; }
            set { _currentTabIndex = value; }
        }

        /// <summary>
        /// Ignores index and counts whichever collection was loaded last, groups taking precedence;
        /// returns 0 when neither is loaded.
        /// </summary>
        public int NumberOfCreativesInTab(int index)
        {
            if (mCurrGroups != null)
            {
                return (mCurrGroups.Count);
            }
            else if (mCurrContentCollection != null)
            {
                return (mCurrContentCollection.Count);
            }
            return (0);
        }

        /// <summary>
        /// Gets the creative ID
        /// </summary>
        /// <param name="Tab"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetCreativeID(int tab, int index)
        {
            // Both this and GetProductID ignore tab and return the item's Name through Caption.
            return (Caption(index));
        }

        /// <summary>
        /// Gets the product ID
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetProductID(int tab, int index)
        {
            return Caption(index);
        }

        /// <summary>
        /// Reads the item at index from the loaded groups or content, so index must lie within that
        /// collection; a null name becomes OTHER, and UNKNOWN is returned when nothing is loaded.
        /// </summary>
        private string Caption(int index)
        {
            if (mCurrGroups != null)
            {
                return (StringOrOTHER(mCurrGroups[index].Name));
            }
            else if (mCurrContentCollection != null)
            {
                return (StringOrOTHER(mCurrContentCollection[index].Name));
            }
            return ("UNKNOWN");
        }

        public bool IsDuplexGreeting()
        {
            return true;
        }

        /// <summary>
        /// The cureent Page number in the creative pages
        /// </summary>
        public int CurrentThemePage
        {
            get
            {
                return _currentThemePage;
            }
            set
            {
                _currentThemePage = value;
            }
        }

        public int CurrentThemeTab
        {
            get
            {
                return _currentThemeTab;
            }
            set
            {
                _currentThemeTab = value;
            }
        }
        public int CurrentThemeTabPage
        {
            get
            {
                return _currentThemeTabPage;
            }
            set
            {
                _currentThemeTabPage = value;
            }
        }

        public int CurrentDetailPage
        {
            get
            {
                return _currentDetailPage;
            }
            set
            {
                _currentDetailPage = value;
            }
        }

        public int CurrentDetailTab
        {
            get
            {
                return _currentDetailTab;
            }
            set
            {
                _currentDetailTab = value;
            }
        }

        public int CurrentDetailTabPage
        {
            get
            {
                return _currentDetailTabPage;
            }
            set
            {
                _currentDetailTabPage = value;
            }
        }

        public string NavTabCategoryName
        {
            get
            {
                return _navTabCategoryName;
            }
            set
            {
                _navTabCategoryName = value;
            }
        }
        public string NavTabCategoryChoice
        {
            get
            {
                return _navTabCategoryChoice;
            }
            set
            {
                _navTabCategoryChoice = value;
            }
        }

        public string NavTabDetailName
        {
            get
            {
                return _navTabDetailName;
            }
            set
            {
                _navTabDetailName = value;
            }
        }
        public string NavTabDetailChoice
        {
            get
            {
                return _navTabDetailChoice;
            }
            set
            {
                _navTabDetailChoice = value;
            }
        }

        /// <summary>
        /// Returns the default number of Tabs
        /// </summary>
        /// <returns>Default number of Tabs</returns>
        public int NumberOfTabs()
        {
            // Both detail states report the detail strip; the two theme states fall to the default
            // and report _Tabs.
            int numTabs = 0;
            switch (currentState)
            {
                case GreetingsState.DETAIL_DEFS:
                case GreetingsState.DETAIL_CONTENT:
                    numTabs = _DetailTabs.Count;
                    break;
                default:
                    numTabs = _Tabs.Count;
                    break;
            }
            return (numTabs);
        }

        public string GetCreativePath(int tab, int index)
        {
            return ("");
        }

        /// <summary>
        /// Gets the string representation of a tab
        /// </summary>
        /// <returns></returns>
        public string NameOfTabs(int index)
        {
            string nameOfTab = "";
            switch (currentState)
            {
                case GreetingsState.DETAIL_DEFS:
                case GreetingsState.DETAIL_CONTENT:
                    // index must be valid for the list chosen by the current state.
                    nameOfTab = _DetailTabs[index].Name;
                    break;
                default:
                    nameOfTab = _Tabs[index].Name;
                    break;
            }
            return (nameOfTab);
        }

        /// <summary>
        /// Changes to the current page
        /// </summary>
        /// <param name="newPageNumber"></param>
        public void PageChanged(int newPageNumber)
        {
            // Records the page for whichever screen is showing, so HandleAction can save it, then
            // moves or restarts thumbnail caching at that page.
            _currentPage = newPageNumber;
            if (IsDetailScreen())
            {
                CurrentDetailPage = newPageNumber;
            }
            else
            {
                CurrentThemePage = newPageNumber;
            }
            StartCaching(newPageNumber);
        }

        /// <summary>
        /// Lazily stores a Hashtable in State under creative-cache-table so it outlives this
        /// controller; FlushCaches empties it and removes the key.
        /// </summary>
        private Hashtable ThumbnailCacheTable
        {
            get
            {
                if (State.Contains("creative-cache-table"))
                {
                    return State["creative-cache-table"] as Hashtable;
                }
                Hashtable ht = new Hashtable();
                State["creative-cache-table"] = ht;
                return (ht);
            }
        }

        /// <summary>
        /// Action for Creative item
        /// </summary>
        /// <param name="tabIndex"></param>
        /// <param name="creativeIndex"></param>
        public void HandleAction(int tabIndex, int creativeIndex)
        {
            // Expects detail content to be loaded, since it indexes mCurrContentCollection by
            // creativeIndex; tabIndex is not read.
            IMediaSupport _mediaSupport = MediaSupport.Instance;
            string prodId = mCurrContentCollection[creativeIndex].Id;

            base.State["Creative-ProductID"] = prodId;
            // Joins the translated category name, the raw category choice and the translated
            // detail name with | into one path string.
            base.State["NavigationPath"] = _mediaSupport.GetTextString(NavTabCategoryName) + "|" + NavTabCategoryChoice + "|" + _mediaSupport.GetTextString(NavTabDetailName);

            IContentInfo creativeContentInfo = _contentAccess.GetContentInfo(prodId, null, prod);
            base.State["CreativeGreetingsProductContentInfo"] = creativeContentInfo;
            
            base.State["VendorID"] = mCurrContentCollection[creativeIndex].Vendor;
            if (_productSuffixFilter != null)
                base.State["Creative-ProductID-inside"] = prodId + _productSuffixFilter;

            _logger.LogInfo("Creative selected - " + prodId);
            // Saves every page, tab and tab-page position plus the four tab lists so InitCreatives
            // can rebuild this view without new definition queries when the form is entered again.
            base.State["CurrentThemePage"] = CurrentThemePage;
            base.State["CurrentThemeTab"] = CurrentThemeTab;
            base.State["CurrentDetailPage"] = CurrentDetailPage;
            base.State["CurrentDetailTab"] = CurrentDetailTab;
            base.State["CurrentThemeTabPage"] = CurrentThemeTabPage;
            base.State["CurrentDetailTabPage"] = CurrentDetailTabPage;
            base.State["ThemeTabs"] = _Tabs;
            base.State["ThemeTabData"] = _TabsData;
            base.State["DetailTabs"] = _DetailTabs;
            base.State["DetailTabsData"] = _DetailTabsData;

            // Caching and pending requests are stopped before leaving so no reply writes into this
            // controller after navigation.
            StopCaching();

            // Stop whatever group query is in progress
            try
            {
                ca.CancelGetContent(cookie);
                ca.CancelGetGrouping(cookie);
            }
            catch (Exception) { }

            // Marks the next entry as a return visit, which makes InitCreatives restore the saved
            // view instead of reloading definitions.
            State["FirstVisitFormCreatives"] = false;
            FlushCaches();

            base.HandleAction();
        }

        /// <summary>
        /// Cancels requests, stops and flushes the thumbnail caches and wipes the saved navigation
        /// state before the base class restarts, so the next session starts from tab definitions.
        /// </summary>
        public override bool HandleStartOver()
        {
            // Stop whatever group query is in progress
            try
            {
                ca.CancelGetContent(cookie);
            }
            catch (Exception) { }

            try
            {
                ca.CancelGetGrouping(cookie);
            }
            catch (Exception) { }

            StopCaching();
            FlushCaches();
            InitState();
            return (base.HandleStartOver());
        }

        public void HandlePrevious2()
        {
		}

        /// <summary>
        /// Going back from a detail screen stays on this form: detail data is dropped, the state
        /// returns to TAB_DEFS with detail positions reset, and GreetingsDataReady makes the view
        /// redraw the theme tabs still held in _Tabs.
        /// </summary>
        public override void HandlePrevious()
        {
            switch (currentState)
            {
                case GreetingsState.DETAIL_DEFS:
                case GreetingsState.DETAIL_CONTENT:
                    // Stop whatever group query is in progress
                    try
                    {
                        ca.CancelGetContent(cookie);
                    }
                    catch (Exception) { }

                    try
                    {
                        ca.CancelGetGrouping(cookie);
                    }
                    catch (Exception) { }

                    StopCaching();

                    // _TabsData is cleared too, so the next theme selection is fetched fresh.
                    _TabsData.Clear();
                    _DetailTabsData.Clear();
                    currentState = GreetingsState.TAB_DEFS;
                    CurrentDetailTab = 0;
                    CurrentDetailTabPage = 0;
                    CurrentTabIndex = 0;
                   
                    HandleGreetingsDataReady();
                    break;
                default:
                    // Stop whatever group query is in progress
                    try
                    {
                        ca.CancelGetContent(cookie);
                    }
                    catch (Exception) { }

                    try
                    {
                        ca.CancelGetGrouping(cookie);
                    }
                    catch (Exception) { }

                    StopCaching();

                    // From the theme screen the form is left; setting FirstVisitFormCreatives back
                    // to true makes the next entry reload definitions rather than restore.
                    State["FirstVisitFormCreatives"] = true;
                    FlushCaches();
                    InitState();
                    base.HandlePrevious();
                    break;
            }
        }

        /// <summary>
        /// Cancels requests and stops caching, then clears tab lists and saved positions before the
        /// base timeout handling runs.
        /// </summary>
        public override void HandleTimeout()
        {
            // Stop whatever group query is in progress
            try
            {
                ca.CancelGetContent(cookie);
            }
            catch (Exception) { }

            try
            {
                ca.CancelGetGrouping(cookie);
            }
            catch (Exception) { }

            StopCaching();

            InitState();
            base.HandleTimeout();
        }

        #endregion

        #region local methods

        /// <summary>
        /// Resets everything a visit builds up: tab lists, definitions, accessor filters,
        /// positions, the loaded collections and the State keys HandleAction saves. fd is only
        /// created by GetTabDefinitions or GetDetailTabsDefinition, so one of them must have run
        /// before this.
        /// </summary>
        private void InitState()
        {
            _Tabs.Clear();
            _TabsData.Clear();
            _DetailTabs.Clear();
            _DetailTabsData.Clear();
            fd.Clear();
            ca.Filters.Clear();
            ca.CancelGetGrouping(cookie);
            ca.CancelGetContent(cookie);
            CurrentDetailPage = 0;
            CurrentDetailTab = 0;
            CurrentDetailTabPage = 0;
            CurrentThemeTab = 0;
            CurrentThemePage = 0;
            CurrentThemeTabPage = 0;
            mCurrGroups = null;
            mCurrContentCollection = null;
            mCurrCache = null;
            if (State.Contains("CurrentThemePage"))
            {
                State.Remove("CurrentThemePage");
            }

            if (State.Contains("CurrentThemeTab"))
            {
                State.Remove("CurrentThemeTab");
            }

            if (State.Contains("CurrentDetailPage"))
            {
                State.Remove("CurrentDetailPage");
            }

            if (State.Contains("CurrentDetailTab"))
            {
                State.Remove("CurrentDetailTab");
            }

            if (State.Contains("CurrentThemeTabPage"))
            {
                State.Remove("CurrentThemeTabPage");
            }

            if (State.Contains("CurrentDetailTabPage"))
            {
                State.Remove("CurrentDetailTabPage");
            }

            if (State.Contains("ThemeTabs"))
            {
                State.Remove("ThemeTabs");
            }

            if (State.Contains("ThemeTabData"))
            {
                State.Remove("ThemeTabData");
            }

            if (State.Contains("DetailTabs"))
            {
                State.Remove("DetailTabs");
            }

            if (State.Contains("DetailTabsData"))
            {
                State.Remove("DetailTabsData");
            }

            if (State.Contains("NavigationPath"))
            {
                State.Remove("NavigationPath");
            }

            if (State.Contains("CreativeGreetingsProduct"))
            {
                State.Remove("CreativeGreetingsProduct");
            }
        }
        /// <summary>
        /// Initialize creative to the default page and page items
        /// </summary>
        protected void InitCreatives()
        {
            // A missing flag means a first visit; HandleAction writes it false and HandlePrevious
            // from the theme screen writes it true.
            if (State.Contains("FirstVisitFormCreatives"))
            {
                _firstTime = (bool)State["FirstVisitFormCreatives"];
            }

            if (_firstTime)
            {
                GetTabDefinitions();
            }
            else
            {
                // Restoring relies on every key HandleAction wrote; the view reopens at the detail
                // stage with the saved tabs.
                CurrentThemePage = (int)base.State["CurrentThemePage"];
                CurrentThemeTab = (int)base.State["CurrentThemeTab"];
                CurrentDetailPage = (int)base.State["CurrentDetailPage"];
                CurrentDetailTab = (int)base.State["CurrentDetailTab"];
                CurrentThemeTabPage = (int)base.State["CurrentThemeTabPage"];
                CurrentDetailTabPage = (int)base.State["CurrentDetailTabPage"];
                _Tabs = (List<Tabs>)base.State["ThemeTabs"];
                _TabsData = (List<Tabs>)base.State["ThemeTabData"];
                _DetailTabs = (List<Tabs>)base.State["DetailTabs"];
                _DetailTabsData = (List<Tabs>)base.State["DetailTabsData"];
                // DETAIL_DEFS makes the view show the detail strip, and the next GetTabData call
                // moves to DETAIL_CONTENT and reloads the content.
                currentState = GreetingsState.DETAIL_DEFS;
                HandleGreetingsDataReady();
                // Content offset for the saved detail page at six items per page, so detail page 3
                // gives 18; the old collection is dropped so nothing stale is shown.
                mContentIndex = CurrentDetailPage * 6;
                mCurrContentCollection = null;
            }
        }

        public GreetingsState GetCurrentState()
        {
            return (currentState);
        }

        /// <summary>
        /// True only once a tab's content has been requested, in TAB_CONTENT or DETAIL_CONTENT.
        /// </summary>
        public bool AcceptTab()
        {
            bool ret = false;
            switch (currentState)
            {
                case GreetingsState.TAB_CONTENT:
                case GreetingsState.DETAIL_CONTENT:
                    ret = true;
                    break;
            }
            return (ret);
        }



        public bool IsDetailScreen()
        {
            bool ret = false;
            switch (currentState)
            {
                case GreetingsState.DETAIL_DEFS:
                case GreetingsState.DETAIL_CONTENT:
                    ret = true;
                    break;
            }
            return (ret);
        }

        /// <summary>
        /// Fetches data for the tab at _currentTabIndex, advancing a DEFS state to its CONTENT
        /// state. One wait entry counts the tab's filter lists; each list is loaded into ca.Filters
        /// and sent either as a content request on the detail screen or as a grouping request whose
        /// types come from the tab's comma-separated SearchValues.
        /// </summary>
        public void GetTabData()
        {
            _waitForList.Clear();

            WaitForList waitFor = new WaitForList();

            List<Tabs> currList = null;
            switch (currentState)
            {
                case GreetingsState.DETAIL_DEFS:
                    currentState = GreetingsState.DETAIL_CONTENT;
                    currList = _DetailTabs;
                    break;
                case GreetingsState.DETAIL_CONTENT:
                    currList = _DetailTabs;
                    break;
                case GreetingsState.TAB_DEFS:
                    currentState = GreetingsState.TAB_CONTENT;
                    currList = _Tabs;
                    break;
                default:
                    currList = _Tabs;
                    break;
            }

            int size = 0;
            // Counts the tab's filter lists; a tab holding three lists sets ReturnCount to 3.
            foreach (List<IFilterCondition> filtList in currList[_currentTabIndex].TabFilterData)
            {
                waitFor.ID = currList[_currentTabIndex].Name;
                size++;
            }
            waitFor.ReturnCount = size;
            _waitForList.Add(waitFor);
            foreach (List<IFilterCondition> filtList in currList[_currentTabIndex].TabFilterData)
            {
                CBData cbData = new CBData();
                int index = 0;
                ca.Filters.Clear();
                cbData.ID = currList[_currentTabIndex].Name;
                cbData.ContentType = currList[_currentTabIndex].SearchValues;
                cbData.Index = index;
                index++;
                foreach (IFilterCondition filt in filtList)
                {
                    ca.Filters.Add(filt);
                }

                string groupString = currList[_currentTabIndex].SearchValues;
                string[] lst = groupString.Split(',');
                ContentGroupingType[] type = new ContentGroupingType[lst.Length];
                for (int i = 0; i < lst.Length; i++)
                {
                    type[i] = _myGreetingsHelper.GetFilterType(lst[i]);
                }

                // On the detail screen the filters go straight to GetContent, which passes the
                // page offset in mContentIndex; the grouping types built above are only used on
                // the theme path.
                if (currentState == GreetingsState.DETAIL_CONTENT)
                {
                    // Stop whatever group query is in progress
                    try
                    {
                        ca.CancelGetContent(cookie);
                        ca.CancelGetGrouping(cookie);
                    }
                    catch (Exception) { }
                    GetContent();
                }
                else
                {
                    // Stop whatever group query is in progress
                    try
                    {
                        ca.CancelGetGrouping(cookie);
                        ca.CancelGetContent(cookie);
                    }
                    catch (Exception) { }

                    Query(ca.Filters, cbData, type);
                }
            }
        }

        /// <summary>
        /// Loads the product's tab definitions and sends one grouping query per FilterData entry.
        /// The wait entries are all registered before any query is sent, so an early reply finds
        /// its counter.
        /// </summary>
        private void GetTabDefinitions()
        {
            currentState = GreetingsState.TAB_DEFS;

            List<string> defList = _myGreetingsHelper.GetTabDefinitionList(prod);
            fd = new List<List<FilterData>>();
            foreach (string definition in defList)
            {
                List<FilterData> fdLocal = new List<FilterData>();
                fdLocal = _myGreetingsHelper.GetTabDefinitionFilters(definition);
                fd.Add(fdLocal);
            }
            _waitForList.Clear();
            foreach (List<FilterData> currDef in fd)
            {
                WaitForList waitFor = new WaitForList();
                // The entry's ID ends up as the last FilterData's UI name, or its FilterID when
                // that name is empty, since each pass overwrites it; replies decrement by that ID.
                waitFor.ReturnCount = currDef.Count;
                int index = 0;
                foreach (FilterData entry in currDef)
                {
                    if (entry.UIName != null && entry.UIName.Length>0)
                    {
                        waitFor.ID = entry.UIName;
                    }
                    else
                    {
                        waitFor.ID = entry.FilterID;
                    }
                    index++;
                }
                _waitForList.Add(waitFor);
            }

            foreach (List<FilterData> currDef in fd)
            {
                int index = 0;
                foreach (FilterData entry in currDef)
                {
                    CBData cbData = new CBData();
                    ca.Filters.Clear();
                    if (entry.UIName != null && entry.UIName.Length > 0)
                    {
                        cbData.ID = entry.UIName;
                    }
                    else
                    {
                        cbData.ID = entry.FilterID;
                    }
                    // cbData travels with the request as client data and tells UpdateData how to
                    // name, order and fill the resulting tab.
                    cbData.ContentType = entry.FilterValue;
                    cbData.Index = index;
                    cbData.Filter = entry.Filter;
                    cbData.NumItems = entry.ItemsToReturnCount;
                    cbData.SortValue = _myGreetingsHelper.GetTabDefinitionSortValue(prod, entry.FilterID);
                    index++;
                    
                    // ca.Filters is cleared per entry so nothing carries over, then loaded with
                    // the entry's filters merged onto the product base filters.
                    List<IFilterCondition> fdList = _myGreetingsHelper.CombineFilter(baseFilters, entry.FilterList);
                    foreach (IFilterCondition filt in fdList)
                    {
                        ca.Filters.Add(filt);
                    }
                    string groupString = entry.FilterContentGroup;
                    string[] lst = groupString.Split(',');
                    ContentGroupingType[] type = new ContentGroupingType[lst.Length];
                    for (int i = 0; i < lst.Length; i++)
                    {
                        type[i] = _myGreetingsHelper.GetFilterType(lst[i]);
                    }

                    Query(ca.Filters, cbData, type);
                }
            }
        }

        /// <summary>
        /// Builds the detail strip for the theme group at index in mCurrGroups, so groups must be
        /// loaded and index in range. Each detail entry starts from that group's filters, adds its
        /// own unless its list is empty or its content group is Type, and is queried only for
        /// grouping types no filter already fixes.
        /// </summary>
        public void GetDetailTabsDefinition(int index)
        {
            doCaching = false;
            currentState = GreetingsState.DETAIL_DEFS;
            _DetailTabs.Clear();

            List<string> defList = _myGreetingsHelper.GetDetailDefinitionList(prod);
            fd = new List<List<FilterData>>();
            foreach (string definition in defList)
            {
                List<FilterData> fdLocal = new List<FilterData>();
                fdLocal = _myGreetingsHelper.GetDetailDefinitionFilters(definition);
                fd.Add(fdLocal);
            }
            _waitForList.Clear();
            foreach (List<FilterData> currDef in fd)
            {
                WaitForList waitFor = new WaitForList();
                waitFor.ReturnCount = currDef.Count;
                // A definition's wait entry is added only if at least one of its entries sent a
                // query, while its ReturnCount still counts every entry.
                bool something = false;
                int index2 = 0;
                foreach (FilterData entry in currDef)
                {
                    CBData cbData = new CBData();
                    ca.Filters.Clear();
                    cbData.ID = entry.FilterID;
                    cbData.ContentType = entry.FilterValue;
                    cbData.Index = index2;
                    cbData.Filter = entry.Filter;
                    cbData.NumItems = entry.ItemsToReturnCount;
                    cbData.SortValue = _myGreetingsHelper.GetTabDetailDefinitionSortValue(prod, entry.FilterID);
                    cbData.UIName = entry.UIName;
                    index2++;
 
                    List<IFilterCondition> filtList = GetExistingFilters(index);
                    List<IFilterCondition> fdList;
                    if (entry.FilterList.Count > 0 && !entry.FilterContentGroup.Equals("Type"))
                    {
                        fdList = _myGreetingsHelper.CombineFilter(filtList, entry.FilterList);
                    }
                    else
                    {
                        fdList = filtList;
                    }
                    foreach (IFilterCondition filt in fdList)
                    {
                        ca.Filters.Add(filt);
                    }

                    // An empty result means every requested grouping is already fixed by a filter,
                    // so the entry sends no query.
                    ContentGroupingType[] type = GetContentGrouping(entry.FilterContentGroup, ca.Filters);
                    if (type.Length > 0)
                    {
                        waitFor.ID = entry.FilterID;
                        something = true;
                        Query(ca.Filters, cbData, type);
                    }
                }
                if (something)
                {
                    _waitForList.Add(waitFor);
                }
            }
        }

        /// <summary>
        /// Maps each comma-separated name to a grouping type and keeps those no condition in
        /// filtList already uses. If the string names two types and filtList holds a condition of
        /// the first, only the second is returned; an empty array means all are covered, and a
        /// repeated name is kept once per occurrence.
        /// </summary>
        public ContentGroupingType[] GetContentGrouping(string groupString, List<IFilterCondition> filtList)
        {
            
            string groupString2 = groupString;
            string[] lst = groupString2.Split(',');

            List<ContentGroupingType> allTypes = new List<ContentGroupingType>();
            List<ContentGroupingType> todoTypes = new List<ContentGroupingType>();

            for (int i = 0; i < lst.Length; i++)
            {
                allTypes.Add(_myGreetingsHelper.GetFilterType(lst[i]));
            }
            foreach (ContentGroupingType type in allTypes)
            {
                bool found = false;
                foreach (IFilterCondition filt in filtList)
                {
                    if(type.Equals(filt.GroupingType))
                    {
                        found = true;
                    }
                }
                if (!found)
                {
                    todoTypes.Add(type);
                }
            }

            ContentGroupingType[] type2 = new ContentGroupingType[todoTypes.Count];
            int j = 0;
            foreach (ContentGroupingType valType in todoTypes)
            {
                type2[j] = todoTypes[j];
                j++;
            }
            return (type2);
        }


        /// <summary>
        /// False on both detail screens, true on the theme screens.
        /// </summary>
        public bool ShouldUnhook()
        {
            bool ret = true;

            switch (currentState)
            {
                case GreetingsState.DETAIL_DEFS:
                case GreetingsState.DETAIL_CONTENT:
                    ret = false;
                    break;
                default:
                    ret = true;
                    break;
            }

            return(ret);

        }
        
        // This function created the Greetings hierarchy and adds some filters
        private List<IFilterCondition> GetExistingFilters(int index)
        {
            // From the group at index, keeps its filters on other grouping types, keeps of its own
            // type only the one whose Id equals the group's, and adds a condition for the group's
            // type and Id when none matched; a copy goes to allTabFilters for the ALL_TAB.
            IContentGroup thumb = mCurrGroups[index];

            List<IFilterCondition> filtList = new List<IFilterCondition>();
            bool added = false;
            foreach (IFilterCondition filt in thumb.Filters)
            {
                if(filt.GroupingType.Equals(thumb.Type))
                {
                    if (filt.Id.Equals(thumb.Id))
                    {
                        filtList.Add(filt);
                        added = true;
                    }
                }
                else
                {
                    filtList.Add(filt);
                }
            }
            if (!added)
            {
                filtList.Add(new FilterCondition(thumb.Type, thumb.Id));
            }
            
            allTabFilters = new List<IFilterCondition>();
            foreach (IFilterCondition filt in filtList)
            {
                allTabFilters.Add(filt);
            }
            return (filtList);
        }

        /// <summary>
        /// Perform query on the server
        /// </summary>
        /// <param name="filt"></param>
        /// <param name="menuKey"></param>
        /// <param name="type"></param>
        private bool Query(List<IFilterCondition> filt, object menuKey, ContentGroupingType[] type)
        {
            // Forwards to GetGroups with menuKey as client data; callers load ca.Filters before
            // calling, and the result is always true.
            GetGroups(menuKey, type);
            return (true);
        }

        private void CreateProductItem()
        {
        }

        /// <summary>
        /// Get the contnet associated with the current filter
        /// </summary>
        /// <returns></returns>
        private void GetContent()
        {
            // Stops any running cache, marks the visit as no longer first, and passes
            // mContentIndex, set by StartCaching or InitCreatives as page times six, with
            // GetContentCB as the reply handler.
            StopCaching();
            _firstTime = false;
            ca.GetContent(cookie, null, null, mContentIndex, 18, GetContentCB);
        }
        private void GetContentCB(string cookie, object clientData, ContentAccessorError err, IContentCollection collection)
        {
            // A reply off the UI thread is re-posted to it with the same arguments and this call
            // returns, so the fields below are only touched on the UI thread.
            if (UIPManager.InvokeControl.InvokeRequired)
            {
                UIPManager.InvokeControl.BeginInvoke(new Action<string, object, ContentAccessorError, IContentCollection>(GetContentCB), new object[] { cookie, clientData, err, collection });
                return;
            }

            // The new result replaces the group result even when it is null or empty, in which
            // case no data event fires and no cache is built.
            mCurrContentCollection = collection;
            mCurrGroups = null;
            if (collection == null)
            {
                return;
            }
            // otherwise, if the content is empty...
            if (collection.Count == 0)
            {
                return;
            }

            // We may have to cache it!
            if (mCurrContentCollection != null && mCurrContentCollection.Count > 0)
            {
                UpdateContent();
            }

            // A new cache over the collection's renderables, sized by ThumbnailSize and
            // _thumbsPerPage with one page ahead and one behind, is linked to the collection and
            // started at the current detail page.
            mCurrCache = new ThumbnailCache(collection.NewRenderableSupplier(), ((uint)ThumbnailSize), _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);
            mCurrContentCollection.LinkThumbnailCache(mCurrCache);
           
            StartCaching(CurrentDetailPage);
        }

        /// <summary>
        /// Gets the requested content for tabs
        /// </summary>
        /// <param name="filt"></param>
        /// <param name="menuKey"></param>
        /// <param name="type"></param>
        private void GetGroups(object menuKey, ContentGroupingType[] groupingType)
        {
            // menuKey comes back in GetGroupsCB as the CBData that identifies the request; the
            // accessor language is refreshed before every request.
            ca.Language = Languages.Current;
            ca.GetGrouping(cookie, menuKey, GetGroupsCB, groupingType);
        }

        private void GetGroupsCB(string cookie, object ClientData, ContentAccessorError err, IContentGroupCollection collection)
        {
            // Same hop to the UI thread as GetContentCB before any shared field is touched.
            if (UIPManager.InvokeControl.InvokeRequired)
            {
                UIPManager.InvokeControl.BeginInvoke(new Action<string, object, ContentAccessorError, IContentGroupCollection>(GetGroupsCB), new object[] { cookie, ClientData, err, collection });
                return;
            }

            mCurrContentCollection = null;
            mCurrGroups = collection;
            // A null reply leaves mCurrGroups null and is not counted against the wait list.
            if (collection == null)
            {
                return;
            }
            // otherwise, if the content is empty...
            else if (collection.Count == 0)
            {
                // An empty reply still counts as answered; when it completes the batch,
                // CreateAllTab adds the ALL_TAB to the detail strip.
                UpdateWaitForList(((CBData)ClientData).ID);
                if (_waitForList.Count == 0)
                {
                    CreateAllTab(mCurrGroups, (CBData)ClientData);
                }
                return;
            }

            // We may have to cache it!
            else if (mCurrGroups != null && mCurrGroups.Count > 0)
            {
                // Failures inside UpdateData are logged and swallowed so one bad reply does not
                // stop the form.
                try
                {
                    UpdateData(mCurrGroups, (CBData)ClientData);
                }
                catch (Exception)
                {
                    _logger.LogInfo("Problem in Update Data");
                }

                // A thumbnail cache is built for a grouping reply only after theme or detail
                // content has arrived, and it starts at the current theme page.
                if (doCaching)
                {
                    mCurrCache = new ThumbnailCache(collection.NewRenderableSupplier(), ((uint)ThumbnailSize), _thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, 0, 1);

                    StartCaching(CurrentThemePage);
                    return;
                }
            }
            else
            {
                UpdateWaitForList(((CBData)ClientData).ID);

                if (_waitForList.Count == 0)
                {
                    HandleGreetingsDataReady();
                }
                return;
            }
        }

        /// <summary>
        /// With numItems 0 the reply's own filters are used as they are. Otherwise a condition is
        /// made for each of the first numItems groups and merged with baseFilters by CombineFilter:
        /// numItems 3 on a reply of 10 groups contributes three group conditions.
        /// </summary>
        private List<IFilterCondition> CreateFilterFromResults(int numItems, string contentType, IContentGroupCollection collection)
        {
            List<IFilterCondition> retList = new List<IFilterCondition>(); ;
            if (numItems == 0)
            {
                retList = collection.Filters;
            }
            else
            {
                List<IFilterCondition> listFilt = new List<IFilterCondition>();
                int x = 0; ;
                foreach (IContentGroup con in collection)
                {
                    if (x>=numItems)
                    {
                        break;
                    }
                    listFilt.Add(new FilterCondition(con.Type, con.Id));
                    x++;
                }
                retList = _myGreetingsHelper.CombineFilter(baseFilters, listFilt);
            }
            return (retList);
        }

        /// <summary>
        /// Turns a grouping reply into tabs according to currentState, which must still be the
        /// state in which the request was sent; GetGroupsCB calls it only for a non-empty reply, so
        /// groupColl[0] exists.
        /// </summary>
        private void UpdateData(IContentGroupCollection groupColl, CBData cbData)
        {
            switch (currentState)
            {
                // A reply for a tab that already exists adds its filters to that tab's first
                // filter list; otherwise an All entry makes one tab per returned group and any
                // other entry makes one tab named by UI name or ID.
                case GreetingsState.TAB_DEFS:
                    bool exists = false;
                    foreach (Tabs tabs in _Tabs)
                    {
                        if (tabs.Name.Equals(cbData.ID))
                        {
                            exists = true;
                        }
                    }
                    if (exists)
                    {
                        foreach (Tabs tabs in _Tabs)
                        {
                            if (tabs.Name.Equals(cbData.ID))
                            {
                                List<IFilterCondition> filts = CreateFilterFromResults(cbData.NumItems, cbData.ContentType, groupColl);

                                foreach(IFilterCondition filt in filts)
                                {
                                    tabs.TabFilterData[0].Add(filt);
                                }
                            }
                        }
                    }
                    else
                    {
                        Tabs newTab2;
                        if (cbData.Filter.Equals("All"))
                        {
                            foreach (IContentGroup con in groupColl)
                            {
                                newTab2 = new Tabs();
                                newTab2.SearchValues = cbData.ContentType;
                                newTab2.Name = con.Name;

                                List<IFilterCondition> listFilt = new List<IFilterCondition>();
                                listFilt.Add(new FilterCondition(con.Type, con.Id));
                                newTab2.TabFilterData = new List<List<IFilterCondition>>();
                                newTab2.TabFilterData.Add(_myGreetingsHelper.CombineFilter(groupColl.Filters, listFilt));

                                newTab2.SortValue = cbData.SortValue;
                                AddNewTab(newTab2, _Tabs);
                            }
                        }
                        else
                        {
                            Tabs newTab = new Tabs();
                            newTab.SearchValues = cbData.ContentType;
                            if (cbData.UIName != null && cbData.UIName.Length > 0)
                            {
                                newTab.Name = cbData.UIName;
                            }
                            else
                            {
                                newTab.Name = cbData.ID;
                            }
                            newTab.TabFilterData = new List<List<IFilterCondition>>();

                            List<IFilterCondition> retList = CreateFilterFromResults(cbData.NumItems, cbData.ContentType, groupColl);
                            newTab.TabFilterData.Add(retList);
                                                       
                            newTab.SortValue = cbData.SortValue;

                            AddNewTab(newTab, _Tabs);
                        }
                    }
                    // When this reply completes the batch, the view is told the theme strip is
                    // ready.
                    UpdateWaitForList(cbData.ID);

                    if (_waitForList.Count == 0)
                    {
                        HandleGreetingsDataReady();
                    }
                    break;
                // The first group's filters become a data tab for the selected theme and the view
                // is refreshed at once; doCaching is set so GetGroupsCB builds a thumbnail cache
                // for this reply.
                case GreetingsState.TAB_CONTENT:
                    doCaching = true;
                    Tabs newTab3 = new Tabs();
                    newTab3.SearchValues = cbData.ContentType;
                    newTab3.Name = cbData.ID;
                    newTab3.TabFilterData = new List<List<IFilterCondition>>();
                    newTab3.TabFilterData.Add(groupColl[0].Filters);
                    newTab3.SortValue = cbData.SortValue;
                    AddNewTab(newTab3, _TabsData);
                    HandleGreetingsDataReady();
                    break;
                // Repeat replies for an existing detail tab add the first group's filters as
                // another filter list, which GetTabData later sends as a separate request; an All
                // entry skips any group named All, and the ALL_TAB is added by CreateAllTab once
                // the batch completes.
                case GreetingsState.DETAIL_DEFS:
                    bool exists2 = false;
                    foreach (Tabs tabs in _DetailTabs)
                    {
                        if (tabs.Name.Equals(cbData.ID))
                        {
                            exists2 = true;
                        }
                    }
                    if (exists2)
                    {
                        foreach (Tabs tabs in _DetailTabs)
                        {
                            if (tabs.Name.Equals(cbData.ID))
                            {
                                tabs.TabFilterData.Add(groupColl[0].Filters);
                            }
                        }
                    }
                    else
                    {
                        Tabs newTab2;
                        if (cbData.Filter.Equals("All"))
                        {
                            foreach (IContentGroup con in groupColl)
                            {
                                newTab2 = new Tabs();
                                newTab2.SearchValues = cbData.ContentType;
                                newTab2.Name = con.Name;

                                List<IFilterCondition> listFilt = new List<IFilterCondition>();
                                listFilt.Add(new FilterCondition(con.Type, con.Id));
                                newTab2.TabFilterData = new List<List<IFilterCondition>>();
                                newTab2.TabFilterData.Add(_myGreetingsHelper.CombineFilter(groupColl.Filters, listFilt));

                                newTab2.SortValue = cbData.SortValue;
                                if (con.Name != null && !con.Name.Equals("All"))
                                {
                                    AddNewTab(newTab2, _DetailTabs);
                                }
                            }
                        }
                        else
                        {
                            Tabs newTab = new Tabs();
                            newTab.SearchValues = cbData.ContentType;
                            if (cbData.UIName != null && cbData.UIName.Length > 0)
                            {
                                newTab.Name = cbData.UIName;
                            }
                            else
                            {
                                newTab.Name = cbData.ID;
                            }
                            newTab.TabFilterData = new List<List<IFilterCondition>>();
                            newTab.TabFilterData.Add(groupColl[0].Filters);
                            newTab.SortValue = cbData.SortValue;
                            AddNewTab(newTab, _DetailTabs);
                        }
                    }
                    UpdateWaitForList(cbData.ID);

                    if (_waitForList.Count == 0)
                    {
                        CreateAllTab(groupColl, cbData);
                    }
                    break;
                // Detail data is appended without ordering and the view is refreshed.
                case GreetingsState.DETAIL_CONTENT:
                    doCaching = true;
                    Tabs newTab4 = new Tabs();
                    newTab4.SearchValues = cbData.ContentType;
                    newTab4.Name = cbData.ID;
                    newTab4.TabFilterData = new List<List<IFilterCondition>>();
                    newTab4.TabFilterData.Add(groupColl[0].Filters);
                    _DetailTabsData.Add(newTab4);
                    HandleGreetingsDataReady();
                    break;
            }

        }

        /// <summary>
        /// Builds ALL_TAB from allTabFilters with sort value 0 and places it first in the detail
        /// strip directly, bypassing AddNewTab's ordering; cbData supplies only the search values.
        /// </summary>
        private void CreateAllTab(IContentGroupCollection groupColl, CBData cbData)
        {
            Tabs newTab = new Tabs();
            newTab.SearchValues = cbData.ContentType;
            newTab.Name = "ALL_TAB";
            newTab.TabFilterData = new List<List<IFilterCondition>>();
            newTab.TabFilterData.Add(allTabFilters);
            newTab.SortValue = 0;
            _DetailTabs.Insert(0, newTab);

            HandleGreetingsDataReady();
        }

        /// <summary>
        /// Inserts before the first tab with a larger SortValue, so equal values keep arrival
        /// order: into sort values 1, 3, 5 a new 3 goes at position 2, before the 5. A tab with a
        /// null name is never added, and the loop breaks right after Insert because changing a List
        /// during foreach makes the enumerator throw.
        /// </summary>
        private void AddNewTab(Tabs newTab, List<Tabs> currentList)
        {
            int i = 0;
            bool inserted = false;
            foreach (Tabs tabs in currentList)
            {
                if (newTab.SortValue < tabs.SortValue)
                {
                    if (newTab.Name != null)
                    {
                        currentList.Insert(i, newTab);
                        inserted = true;
                        break;
                    }
                }
                i++;
            }
            if (!inserted)
            {
                if (newTab.Name != null)
                {
                    currentList.Add(newTab);
                }
            }
        }

        /// <summary>
        /// With no subscriber the event field is null and the call throws NullReferenceException;
        /// that and any handler exception are caught and logged.
        /// </summary>
        private void HandleGreetingsDataReady()
        {
            try
            {
                GreetingsDataReady();
            }
            catch (Exception)
            {
                _logger.LogInfo("GreetingsDataNoLonger Exists.  Probably a previous");
            }
        }

        private void UpdateContent()
        {
            HandleGreetingsDataReady();
        }

        /// <summary>
        /// Decrements each entry whose ID matches; the first to reach zero is removed and the loop
        /// stops there, which also keeps foreach from failing after the Remove. An entry with
        /// ReturnCount 2 is gone after two replies, and an unknown ID changes nothing.
        /// </summary>
        private void UpdateWaitForList(string waitID)
        {
            foreach (WaitForList item in _waitForList)
            {
                if (item.ID.Equals(waitID))
                {
                    item.ReturnCount = item.ReturnCount - 1;
                    if (item.ReturnCount == 0)
                    {
                        _waitForList.Remove(item);
                        break;
                    }

                }
            }
        }

        // It cannot MODIFY the cache, but all other ops are converted to main UI thread operations
        private void OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, Image img)
        {
            // Reads mCurrCache once into a local so a concurrent StopCaching, which clears the
            // field first, cannot swap it mid-call; the Reserve here is paired with the Unreserve
            // in HandleOnImageReady after the hop to the UI thread.
            ThumbnailCache cache = mCurrCache;
            if (cache == null) return;
            if (img != null)
            {
                cache.Reserve(img); // parameter ensures image will survive while we are inside this routine.
            }
            HandleOnImageReady(cache, imageIndexOverall, img);
        }

        // This is called on the main UI thread.  There is no need to lock or be thread safe.
        private void HandleOnImageReady(ThumbnailCache cache, int imageIndexOverall, Image img)
        {
            if (UIPManager.InvokeControl.InvokeRequired)
            {
                UIPManager.InvokeControl.BeginInvoke(new Action<ThumbnailCache, int, Image>(HandleOnImageReady), new object[] { cache, imageIndexOverall, img });
                return;
            }

            // The image reaches the view only when the cache that produced it is still current;
            // the Unreserve runs either way to balance the Reserve made in OnImageReady.
            if (ReferenceEquals(cache, mCurrCache))
            {
                RaiseThumbnailReady(imageIndexOverall, img);
            }

            if (img != null)
            {
                ThumbnailCache ign = cache.Unreserve(img);
            }
        }

        /// <summary>
        /// One page ahead of and one page behind the current page are cached.
        /// </summary>
        protected int CacheFuturePagesCount
        {
            get
            {
                return (1);
            }
        }

        protected int CachePastPagesCount
        {
            get
            {
                return (1);
            }
        }

        protected void RaiseThumbnailReady(int index, Image img)
        {
            if (ThumbnailReady != null)
            {
                ThumbnailReady(index, img);
            }
        }

        /// <summary>
        /// Acts only on a running cache; one that exists but is idle stays in mCurrCache. Order
        /// matters: the field is cleared first, rendering is stopped and awaited before Dispose,
        /// then the handler is detached, the collection unlinked and the content offset reset to 0.
        /// </summary>
        public void StopCaching()
        {
            if (mCurrCache == null) return;
            if (mCurrCache.IsCaching)
            {
                ThumbnailCache cache = mCurrCache;
                mCurrCache = null; // THIS KEEPS US FROM PROCESSING OnImageReady events that might get fired before we remove ourselves from the event
                cache.StopCaching();
                cache.WaitForNextRenderToComplete();
                cache.Dispose();
                cache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(OnImageReady);
                if (mCurrContentCollection != null) mCurrContentCollection.UnlinkThumbnailCache(cache);
                mContentIndex = 0;
            }
        }

        /// <summary>
        /// Every key in the table must be a string, since foreach casts each key; each cache is
        /// flushed and disposed, then the table is cleared and removed from State. Reading
        /// ThumbnailCacheTable creates an empty table when none exists, and it is removed again at
        /// the end.
        /// </summary>
        protected virtual void FlushCaches()
        {
            Hashtable ht = ThumbnailCacheTable;
            ICollection keyCollection = ht.Keys;
            ThumbnailCache tempCache;
            foreach (string key in keyCollection)
            {
                tempCache = (ThumbnailCache)ht[key];
                tempCache.FlushCache();
                tempCache.Dispose();
                tempCache = null;
            }
            ht.Clear();
            if (State.Contains("creative-cache-table"))
            {
               State.Remove("creative-cache-table");
            } 
        }

        public int ThumbnailSize
        {
            get
            {
                return _thumbnailSize;
            }
            set
            {
                // Zero or negative values fall back to 100: setting -5 stores 100, while setting
                // 240 stores 240.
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
        /// The content offset is updated even without a cache, so the next GetContent starts at
        /// this page, page 2 giving 12. A running cache only moves its current page; an idle one
        /// with items is rehooked and started.
        /// </summary>
        protected void StartCaching(int pageNumber)
        {
            mContentIndex = pageNumber * 6;
            if (mCurrCache == null)
            {
                return;
            }
            else if (mCurrCache.IsCaching)
            {
                mCurrCache.CurrentPage = pageNumber;
            }

            else if (NumberOfCreativesInTab(ActiveTab) > 0)
            {
                // Removing before adding keeps OnImageReady subscribed only once when the same
                // cache is restarted; removing a handler that is not attached does nothing.
                mCurrCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(OnImageReady);
                mCurrCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(OnImageReady);
                mCurrCache.SetPageSize(_thumbsPerPage, CacheFuturePagesCount, CachePastPagesCount, pageNumber);
                mCurrCache.StartCaching();
            }
        }

		#endregion

		#region private methods

        private string QuotedStringOrNull(string s)
        {
            return (s == null ? "null" : "\"" + s + "\"");
        }

        private string StringOrEmpty(string s)
        {
            return (s == null ? "" : s);
        }

        private string StringOrOTHER(string s)
        {
            return (s == null ? "OTHER" : s);
        }

        /// <summary>
        /// Handles only MyRenderRequest renders; any status other than DONE reports a null image
        /// for that request's Index.
        /// </summary>
        protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            MyRenderRequest myreq = req as MyRenderRequest;
            if (myreq == null)
            {
                return;
            }
            Image image;
            if (renderInfo.Status == RenderRequest.RenderState.DONE)
            {
                image = renderInfo.RenderedImage;
            }
            else
            {
                image = null;
            }
            RaiseThumbnailReady(myreq.Index, image);
        }

		#endregion

        #region private classes
        /// <summary>
        /// A RenderRequest that carries the thumbnail position, which ThumbnailRenderDone reads
        /// back to place the image.
        /// </summary>
        internal class MyRenderRequest : Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest
        {
            private int _index; // this is here so we can insure the NEXT change events can set it first

            public MyRenderRequest(string _appName, Velneto.RetailPlatform.Input.IRenderable renderable,
                RenderDoneHandler doneHandler, uint maxSize)
                : base(_appName, renderable, doneHandler, maxSize)
            {
            }
            public int Index
            {
                get { return _index; }
                set { _index = value; }
            }
        }
        #endregion

        /// <summary>
        /// Browse stages: a DEFS state builds a tab strip and the matching CONTENT state fetches
        /// the selected tab. GetTabData moves DEFS to CONTENT, GetDetailTabsDefinition enters
        /// DETAIL_DEFS, and HandlePrevious returns from the detail states to TAB_DEFS.
        /// </summary>
        public enum GreetingsState
        {
            TAB_DEFS,
            TAB_CONTENT,
            DETAIL_DEFS,
            DETAIL_CONTENT
        }
    }

}
