using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Views.MainScreenCommon;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.FileCaptureDevice;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// The controller of the new (XL) main screen and the data context of its WPF pages: the items of the start menu
    /// are its categories (tiles of the main menu, slides of the welcome screen); a category that is a menu opens its
    /// items (the category contents), an item that is a menu opens its items in turn (the sub category contents); an
    /// item that is no menu is launched as the classic main menu launches it (FormKioskMainMenuController).
    /// While the screen shows it watches for a tethered phone (PTPDEVICE) and asks the view to offer its transfer.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormKioskNewMainMenuController : FormKioskMainMenuController, FormKioskNewMainMenu.IController, INotifyPropertyChanged
    {
        private const int PtpDetectionInterval = 2000;

        private object _selectedCategory;
        private object _selectedSubCategory;
        private Timer _ptpDetectionTimer;
        private bool _tetheredPhoneDialogShown;
        private TopScreenSlide _tappedSlide;

        public FormKioskNewMainMenuController(Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormKioskNewMainMenuController");
            Categories = new ObservableCollection<object>();
            CategoryItems = new ObservableCollection<object>();
            SubCategoryItems = new ObservableCollection<object>();
            Slides = new ObservableCollection<TopScreenSlide>();
            CartButtonDescriptor = new ButtonDescriptor();
            DefaultSlideDisplayDuration = 7000;
            CategoryContentItemSelectedCommand = new DelegateCommand(o => CategoryContentItemSelected(o as MenuCategoryContentItem), o => true);
            SlideTappedCommand = new DelegateCommand(o => SlideTapped(o as TopScreenSlide), o => true);
        }

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        public event ShowMessageBoxHandler ShowMessageBox;
        public event EventHandler ShowStartingPricesDialog;
        public event EventHandler CloseStartingPricesDialog;
        public event EventHandler ShowTetheredPhoneDialog;
        public event EventHandler CloseTetheredPhoneDialog;
        public event EventHandler TimeoutTetheredPhoneDialog;
        public event ChangeCyteraModeHandler ChangeCyteraMode;
        public event ChangeLabModeHandler ChangeLabMode;
        public event ResetScrollViewerHandler ResetScrollViewer;
        public event ShowSubCategoryItemsOnCategoryItemAutoSelectionHandler ShowSubCategoryItemsOnCategoryItemAutoSelection;
        public event Action OnLanguageChange;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Menu

        /// <summary>The start menu's items (MenuCategory), the tiles of the main menu.</summary>
        public ObservableCollection<object> Categories { get; private set; }

        /// <summary>The items (MenuCategoryContentItem) of the selected category's menu.</summary>
        public ObservableCollection<object> CategoryItems { get; private set; }

        /// <summary>The items (MenuCategoryContentItem) of the selected sub category's menu.</summary>
        public ObservableCollection<object> SubCategoryItems { get; private set; }

        /// <summary>The welcome screen's slides: one for each start menu item with a slide show graphic (GUI\SlideShowKey).</summary>
        public ObservableCollection<TopScreenSlide> Slides { get; private set; }

        public int CategoryItemCount
        {
            get { return CategoryItems.Count; }
        }

        public int SubCategoryItemCount
        {
            get { return SubCategoryItems.Count; }
        }

        public DelegateCommand CategoryContentItemSelectedCommand { get; private set; }

        public DelegateCommand SlideTappedCommand { get; private set; }

        /// <summary>Shows the items of that menu that are available now (their availability asked again: each item's
        /// application controller is made anew and learns its settings from that question).</summary>
        public override void EnteringForm(string menuName, bool moreShoppingMode)
        {
            KioskMenuManager.Mgr.ClearAvailabilityCache(menuName);
            base.EnteringForm(menuName, moreShoppingMode);
            ActionHandled = false;
            SwitchCategories();
        }

        public virtual string OverrideRootMenu(string _menuName)
        {
            if (string.IsNullOrEmpty(_menuName))
            {
                return KioskMenuManager.Mgr.RootMenu;
            }
            return _menuName;
        }

        /// <summary>Makes the categories and slides anew from the current menu (after a change of the kiosk's mode).</summary>
        public void SwitchCategories()
        {
            SelectedSubCategory = null;
            SelectedCategory = null;
            Categories.Clear();
            Slides.Clear();
            if (_allMenus == null)
            {
                return;
            }
            foreach (KioskMenuItem item in _allMenus)
            {
                MenuCategory category = new MenuCategory(item);
                Categories.Add(category);
                if (category.SlideShowKey != null)
                {
                    Slides.Add(new TopScreenSlide(category, DefaultSlideDisplayDuration));
                }
            }
            RaisePropertyChanged("Categories");
            RaisePropertyChanged("Slides");
        }

        /// <summary>The category (MenuCategory) whose contents show; its menu's items fill CategoryItems.</summary>
        public object SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                _selectedCategory = value;
                CategoryItems.Clear();
                MenuCategory category = value as MenuCategory;
                if (category != null)
                {
                    if (category.MenuItem.IsMenu)
                    {
                        foreach (MenuCategoryContentItem item in MakeContentItems(category.CategoryID))
                        {
                            CategoryItems.Add(item);
                        }
                    }
                    else if (!ActionHandled)
                    {
                        // a category that is no menu is an application of its own
                        Launch(category.MenuItem);
                    }
                }
                RaisePropertyChanged("CategoryItems");
                RaisePropertyChanged("CategoryItemCount");
                RaisePropertyChanged("SelectedCategory");
            }
        }

        /// <summary>The item of the category contents (a MenuCategoryContentItem that is a menu) whose items fill SubCategoryItems.</summary>
        public object SelectedSubCategory
        {
            get { return _selectedSubCategory; }
            set
            {
                _selectedSubCategory = value;
                SubCategoryItems.Clear();
                MenuCategoryContentItem item = value as MenuCategoryContentItem;
                if (item != null && item.IsCategory)
                {
                    foreach (MenuCategoryContentItem subItem in MakeContentItems(item.CategoryItem.ItemName))
                    {
                        SubCategoryItems.Add(subItem);
                    }
                }
                RaisePropertyChanged("SubCategoryItems");
                RaisePropertyChanged("SubCategoryItemCount");
                RaisePropertyChanged("SelectedSubCategory");
            }
        }

        public object SelectedCategoryOnNavigate { get; set; }
        public object SelectedSubCategoryOnNavigate { get; set; }
        public bool SelectPreviousCategory { get; set; }
        public bool SelectPreviousSubCategory { get; set; }

        /// <summary>Whether a slide's category has a sub category to open once the main menu shows (the slide is tapped again then).</summary>
        public bool CheckForSubScreenSubCategoryContents { get; set; }

        /// <summary>Whether an item was launched from this screen (no second launch until the screen is entered again).</summary>
        public bool ActionHandled { get; private set; }

        public bool MoreShopping
        {
            get { return _moreShoppingMode; }
        }

        private static ObservableCollection<MenuCategoryContentItem> MakeContentItems(string menuName)
        {
            ObservableCollection<MenuCategoryContentItem> items = new ObservableCollection<MenuCategoryContentItem>();
            KioskMenuManager.Mgr.ClearAvailabilityCache(menuName);
            KioskMenu menu = KioskMenuManager.Mgr.MakeMenu(menuName);
            for (int i = 0; i < menu.Count; i++)
            {
                items.Add(new MenuCategoryContentItem(menu[i]));
            }
            return items;
        }

        private void CategoryContentItemSelected(MenuCategoryContentItem item)
        {
            if (item == null || ActionHandled)
            {
                return;
            }
            if (item.IsCategory)
            {
                // a menu: its items show as the sub category contents
                SelectedSubCategory = item;
                return;
            }
            LogSubCategoryActivityAnalytics(item.CategoryItem.ItemName);
            Launch(item.CategoryItem);
        }

        /// <summary>Launches the item; an item that leaves the screen (a task, a navigation, an action) handles the screen's action.</summary>
        private void Launch(KioskMenuItem item)
        {
            ActionHandled = true;
            StopPTPDEVICEDetection();
            if (MenuButtonPressed(item))
            {
                // the item stays on this screen (a language switch, a program run)
                ActionHandled = false;
            }
        }

        private void SlideTapped(TopScreenSlide slide)
        {
            if (slide == null)
            {
                return;
            }
            if (slide.TouchAction == TopScreenSlide.SlideTouchAction.SelectCategory)
            {
                if (_tappedSlide == slide && SelectedCategory == slide.Category)
                {
                    // tapped again once the main menu shows: the category's only sub category opens
                    _tappedSlide = null;
                    MenuCategoryContentItem only = CategoryItems.Count == 1 ? CategoryItems[0] as MenuCategoryContentItem : null;
                    ShowSubCategoryItemsOnCategoryItemAutoSelectionHandler handler = ShowSubCategoryItemsOnCategoryItemAutoSelection;
                    if (only != null && handler != null)
                    {
                        handler(only);
                    }
                    return;
                }
                _tappedSlide = slide;
                SelectedCategory = slide.Category;
                CheckForSubScreenSubCategoryContents = CategoryItems.Count == 1 && ((MenuCategoryContentItem)CategoryItems[0]).IsCategory;
            }
            else if (!ActionHandled)
            {
                Launch(slide.Category.MenuItem);
            }
        }

        public void ResetToMainMenu()
        {
            SelectedSubCategory = null;
            SelectedCategory = null;
            ResetScrollViewerHandler handler = ResetScrollViewer;
            if (handler != null)
            {
                handler();
            }
        }

        public void SetupSideMenuItems()
        {
            RaisePropertyChanged("Categories");
        }

        #endregion

        #region Screen settings and buttons

        public int DefaultSlideDisplayDuration { get; set; }

        public string ModeOneButtonTextKey { get; set; }

        public string TouchHereTextKey { get; set; }

        /// <summary>Whether the screen shows inside a hybrid order (the pages then open at the main menu); nothing in
        /// this kiosk starts one.</summary>
        public bool IsHybridMode
        {
            get { return false; }
        }

        public bool IsSingleKaasKiosk
        {
            get { return SingleKaasAppHelper.Instance.IsSingleKaasKiosk; }
        }

        /// <summary>Starts the single web app (KaaS) of a kiosk that runs only it: the start menu's first item.</summary>
        public void StartSingleKaas()
        {
            if (_allMenus != null && _allMenus.Count > 0)
            {
                Launch((KioskMenuItem)_allMenus[0]);
            }
        }

        public DelegateCommand SetupCommand { get; set; }
        public DelegateCommand CartCommand { get; set; }
        public DelegateCommand ClerkAssistCommand { get; set; }
        public DelegateCommand PriceListCommand { get; set; }

        public ButtonDescriptor CartButtonDescriptor { get; private set; }

        public PricingHelper PricingHelperInstance
        {
            get
            {
                Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(Guid.Empty);
                return session == null ? null : session.GetBusinessObject("pricing-helper") as PricingHelper;
            }
        }

        /// <summary>Switches the language (FormKioskMainMenuController) and tells the pages to show it (the welcome video's language).</summary>
        public override void LanguageClicked()
        {
            base.LanguageClicked();
            Action handler = OnLanguageChange;
            if (handler != null)
            {
                handler();
            }
        }

        public void MessageWindowTimeOut()
        {
            HandleTimeout();
        }

        public bool ViewSuspended { get; set; }

        public void SetStateValue(string key, object value)
        {
            State[key] = value;
        }

        public void RemoveStateValue(string key)
        {
            if (State.Contains(key))
            {
                State.Remove(key);
            }
        }

        #endregion

        #region Tethered phone detection

        private ITetheredCaptureDevice TetheredDevice
        {
            get
            {
                return Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("PTPDEVICE") as ITetheredCaptureDevice;
            }
        }

        /// <summary>Looks for a tethered phone every two seconds while the screen shows (not in more shopping).</summary>
        public void StartPTPDEVICEDetection()
        {
            if (_moreShoppingMode || ViewSuspended || TetheredDevice == null)
            {
                return;
            }
            lock (this)
            {
                _tetheredPhoneDialogShown = false;
                if (_ptpDetectionTimer == null)
                {
                    _ptpDetectionTimer = new Timer(o => DetectTetheredPhone(), null, PtpDetectionInterval, PtpDetectionInterval);
                }
            }
        }

        public void StopPTPDEVICEDetection()
        {
            lock (this)
            {
                if (_ptpDetectionTimer != null)
                {
                    _ptpDetectionTimer.Dispose();
                    _ptpDetectionTimer = null;
                }
            }
        }

        private void DetectTetheredPhone()
        {
            ITetheredCaptureDevice device = TetheredDevice;
            if (device == null || ViewSuspended || _tetheredPhoneDialogShown || !device.CheckForTetheredDevice)
            {
                return;
            }
            _tetheredPhoneDialogShown = true;
            StopPTPDEVICEDetection();
            EventHandler handler = ShowTetheredPhoneDialog;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool IsIOS()
        {
            ITetheredCaptureDevice device = TetheredDevice;
            return device != null && device.iOS();
        }

        public void TimeOutTetheredDetectionDialog()
        {
            StopPTPDEVICEDetection();
            EventHandler handler = TimeoutTetheredPhoneDialog;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public override void LeavingForm()
        {
            StopPTPDEVICEDetection();
            base.LeavingForm();
        }

        #endregion

        #region Analytics

        private void TrackEvent(string category, string action)
        {
            IAnalytics analytics = AnalyticsHelper.GetAnalytics(State);
            if (analytics != null)
            {
                analytics.TrackEvent("MainMenu", "MainMenu", category, "User", action);
            }
        }

        public void LogTrackView(string viewId)
        {
            IAnalytics analytics = AnalyticsHelper.GetAnalytics(State);
            if (analytics != null)
            {
                analytics.TrackView("MainMenu", viewId);
            }
        }

        public void LogMainMenuAnalytics(string action)
        {
            TrackEvent("MainMenu", action);
        }

        public void LogCategoryActivityAnalytics(string action)
        {
            MenuCategory category = SelectedCategory as MenuCategory;
            TrackEvent("Category:" + (category == null ? "" : category.CategoryID), action);
        }

        public void LogSubCategoryActivityAnalytics(string action)
        {
            MenuCategoryContentItem item = SelectedSubCategory as MenuCategoryContentItem;
            TrackEvent("SubCategory:" + (item == null ? "" : item.CategoryItem.ItemName), action);
        }

        #endregion
    }
}
