using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The model side of the XL prints and enlargements screen: the customer's pictures in folders (one tab for each
    /// grouping of the capture device, or one folder of the whole input source collection), a folder's pictures as
    /// products of the task's default size (the batch), the sizes a picture may also be ordered in, and the quantities
    /// </summary>
    public partial class FormPrintsAndEnlargementsXLController
    {
        private const string POSTER_CATEGORY = "ProdCat_PosterStandardPrintProducts";

        private int _selectedFolderIndex = -1;
        private bool _selectedIndexChanged;
        private string _metricOrEnglishCurrentProductSize;
        private string _inputSourceCollectionName;

        #region Notification

        /// <summary>PropertyChange handler</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propName);
        }

        #endregion

        #region Busy state

        /// <summary>Message to be displayed while a long operation is in progress</summary>
        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                RaisePropertyChanged("BusyMessage");
            }
        }

        /// <summary>Whether the screen is busy with a long operation</summary>
        public bool ViewBusy
        {
            get { return _viewBusy; }
            set
            {
                _viewBusy = value;
                RaisePropertyChanged("ViewBusy");
            }
        }

        /// <summary>Whether the progress bar shows indeterminate progress</summary>
        public bool IndeterminateProgress
        {
            get { return _indeterminateProgress; }
            set
            {
                _indeterminateProgress = value;
                RaisePropertyChanged("IndeterminateProgress");
            }
        }

        /// <summary>Progress percentage of a determinate long operation</summary>
        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                RaisePropertyChanged("ProgressValue");
            }
        }

        #endregion

        #region Task data

        /// <summary>The output immediacy of the task (e.g. "btc")</summary>
        public string OutputImmediacy
        {
            get { return _outputImmediacy; }
        }

        /// <summary>The behind the counter destination of the task</summary>
        public string BtcDestination
        {
            get { return _btcDestination; }
        }

        /// <summary>The pricing helper of the customer's session</summary>
        public PricingHelper MyPricingHelper
        {
            get
            {
                if (_pricingHelper == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    _pricingHelper = session.GetBusinessObject("pricing-helper") as PricingHelper ?? new PricingHelper();
                }
                return _pricingHelper;
            }
        }

        /// <summary>Whether the screen offers enlargements (sizes beyond the default size)</summary>
        public virtual bool EnlargementsEnabled
        {
            get { return _batchConfiguration.GetEnlargementsAreEnabled(_enlargementMediaType, _outputImmediacy, _btcDestination); }
        }

        /// <summary>The path of the screen's advertising graphic</summary>
        public virtual string AdvertisingImagePath
        {
            get { return MediaSupport.Instance.GetBitmapPath("PrintsAndEnlargements.AdvertisingImage"); }
        }

        /// <summary>The session state of the customer's session</summary>
        private Hashtable SessionState
        {
            get
            {
                if (_sessionState == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    _sessionState = (Hashtable)session.GetBusinessObject("session-state");
                }
                return _sessionState;
            }
        }

        /// <summary>
        /// Reads the task's media type, output, categories and default size from the state
        /// </summary>
        protected virtual void InitFromStateData()
        {
            _mediaTypeStateKey = "media-type";
            string mediaType = State[_mediaTypeStateKey] as string;
            _enlargementMediaType = State["enlargement-media-type"] as string ?? _batchConfiguration.GetEnlargementsMediaType(mediaType);
            _outputImmediacy = State["output-immediacy"] as string ?? "";
            _btcDestination = State["btc-destination"] as string ?? "";
            _productCategoryString = State["categories"] as string;

            string fileTypes = State["input-file-types"] as string;
            _allowVideoSources = fileTypes != null && fileTypes.IndexOf("video", StringComparison.OrdinalIgnoreCase) >= 0;

            string defaultProduct = State["default-product"] as string ?? State["CURRENTPRODUCTID"] as string;
            if (string.IsNullOrEmpty(defaultProduct))
            {
                defaultProduct = _batchConfiguration.GetDefaultSize(mediaType);
            }
            State["default-product"] = defaultProduct;
            _currentDefaultProductSize = defaultProduct;
            DefaultProductSize = defaultProduct;

            _selectedInputSourceIds.Clear();
        }

        /// <summary>
        /// Counts the pictures of the session's input source collection and finds the groupings of the capture device
        /// they came from (one folder tab each)
        /// </summary>
        protected virtual void GetSourceCountAndGroupers()
        {
            _inputSourceCollectionName = SessionState["current-input-source-collection"] as string;
            IInputSourceCollection collection = string.IsNullOrEmpty(_inputSourceCollectionName)
                ? null : _mike.GetInputSourceCollection(_inputSourceCollectionName);
            _sourceCount = collection == null ? 0 : collection.NumberOfInputSources;

            _isGroupers = new List<IInputSourceGroup>();
            string deviceID = SessionState["current-capture-device"] as string;
            _device = string.IsNullOrEmpty(deviceID) ? null : DeviceManager.Instance.GetDevice(deviceID) as ICaptureDevice;
            _device2 = _device as IFileCaptureDevice2;
            if (_device2 != null && collection != null)
            {
                for (int i = 0; i < _device2.NumUsableGroupAlgs; i++)
                {
                    _isGroupers.Add(new InputSourceGroup(collection, _device2.GetUsableGroupAlg(i)));
                }
            }
            _numGroupers = _isGroupers.Count;
        }

        /// <summary>
        /// One folder tab for each grouping, or one for all the pictures when the device groups none
        /// </summary>
        protected virtual void InitGroupTabCollection()
        {
            _tabItemControls.Clear();
            int tabs = Math.Max(1, _numGroupers);
            for (int i = 0; i < tabs; i++)
            {
                string text = i < _numGroupers
                    ? MediaSupport.Instance.GetTextString("Grouping." + _isGroupers[i].GroupingTypeName)
                    : MediaSupport.Instance.GetTextString("FormPrintsAndEnlargementsXL.AllPictures");
                TabContentItem tab = new TabContentItem(i, text, MediaSupport.Instance.GetTextString("FormPrintsAndEnlargementsXL.BackToFolders"));
                tab.TabSelected = i == _activeGroupIndex;
                _tabItemControls.Add(tab);
                if (!_groupDictionary.ContainsKey(i))
                {
                    _groupDictionary[i] = new List<TnFolder>();
                }
            }
            if (_activeGroupIndex >= tabs)
            {
                _activeGroupIndex = 0;
            }
            _selectedTab = _tabItemControls[_activeGroupIndex] as TabContentItem;
            RaisePropertyChanged("TabItems");
        }

        /// <summary>The folder tabs (one for each grouping)</summary>
        public ObservableCollection<object> TabItems
        {
            get { return _tabItemControls; }
        }

        #endregion

        #region Folders

        /// <summary>
        /// Makes the folders of the active tab: the groups of its grouping, found in the background, or one folder of all
        /// the pictures; then shows the folders unless a folder's pictures are shown
        /// </summary>
        protected virtual void BeginGrouping(object tab)
        {
            List<TnFolder> folders = _groupDictionary[_activeGroupIndex];
            if (folders.Count > 0 || _folderGroupCreated && _activeGroupIndex >= _numGroupers)
            {
                FolderGroupCreated();
                return;
            }

            if (_activeGroupIndex < _numGroupers)
            {
                _isGrouper = _isGroupers[_activeGroupIndex];
                _isGrouper.InputSourceGroupEvent += isGrouper_InputSourceGroupEvent;
                ViewBusy = true;
                if (!_isGrouper.GroupInputSources())
                {
                    _isGrouper.InputSourceGroupEvent -= isGrouper_InputSourceGroupEvent;
                    ViewBusy = false;
                    FolderGroupCreated();
                }
            }
            else
            {
                if (_sourceCount > 0)
                {
                    folders.Add(new TnFolder(MediaSupport.Instance.GetTextString("FormPrintsAndEnlargementsXL.AllPictures"),
                        _inputSourceCollectionName, _sourceCount));
                }
                FolderGroupCreated();
            }
        }

        private void isGrouper_InputSourceGroupEvent(object sender, EventArgs e)
        {
            InputSourceGroupEventArgs groupArgs = e as InputSourceGroupEventArgs;
            if (groupArgs == null)
            {
                return;
            }
            if (groupArgs.TypeOfInputSourceGroupEvent == InputSourceGroupEventArgs.InputSourceGroupEventType.InputSourceGroupingProgress)
            {
                ProgressValue = groupArgs.InputSourceGroupingProgress;
            }
            else if (groupArgs.TypeOfInputSourceGroupEvent == InputSourceGroupEventArgs.InputSourceGroupEventType.InputSourceGroupingComplete)
            {
                IInputSourceGroup grouper = (IInputSourceGroup)sender;
                grouper.InputSourceGroupEvent -= isGrouper_InputSourceGroupEvent;
                int groupIndex = _isGroupers.IndexOf(grouper);
                WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
                {
                    CreateGroupFolders(_groupDictionary[groupIndex], grouper.RootInputSourceGroup);
                    ViewBusy = false;
                    if (groupIndex == _activeGroupIndex)
                    {
                        FolderGroupCreated();
                    }
                }));
            }
        }

        // a folder for each group (and sub group) that holds pictures
        private void CreateGroupFolders(List<TnFolder> folders, IInputSourceGroupInfo group)
        {
            if (group == null)
            {
                return;
            }
            if (group.NumberOfInputSources > 0)
            {
                folders.Add(new TnFolder(group, string.IsNullOrEmpty(group.Name)
                    ? string.Format("Folder_{0}", folders.Count.ToString("000000")) : group.Name));
            }
            foreach (IInputSourceGroupInfo subGroup in group.SubInputSourceGroups)
            {
                CreateGroupFolders(folders, subGroup);
            }
        }

        private void FolderGroupCreated()
        {
            _folderGroupCreated = true;
            _folderTabItems = new ObservableCollection<TnFolder>(_groupDictionary[_activeGroupIndex]);
            RaisePropertyChanged("FolderTabItems");
            if (StateView == FORM_STATE_VIEWS.FolderView)
            {
                StateView = FORM_STATE_VIEWS.FolderTabView;
            }
            if (NoImagesFound != null && _sourceCount == 0)
            {
                NoImagesFound();
            }
        }

        /// <summary>The folders of the active tab</summary>
        public IEnumerable FolderTabItems
        {
            get { return _folderTabItems; }
        }

        /// <summary>
        /// The folder shown; setting it opens the folder: its pictures, each a product of the default size
        /// </summary>
        public int SelectedFolderIndex
        {
            get { return _selectedFolderIndex; }
            set
            {
                _selectedFolderIndex = value;
                IList folders = FolderTabItems as IList;
                if (value >= 0 && folders != null && value < folders.Count)
                {
                    OpenFolder((TnFolder)folders[value]);
                }
                RaisePropertyChanged("SelectedFolderIndex");
            }
        }

        private void OpenFolder(TnFolder folder)
        {
            _currentFolderName = folder.FolderName;
            _currentBatch = new BatchInformation(State, (object)folder.InputSourceCollection);
            _currentBatch.SelectedIndex = -1;
            _thumbnailProvider = new TnProductDataProvider(_currentBatch);
            _thumbnails = new ObservableCollection<object>(FetchThumbnails(0, _thumbnailProvider.FetchCount()));
            _currentFolderItems = _thumbnails;
            SelectedProductMode = false;
            foreach (TabContentItem tab in _tabItemControls)
            {
                tab.UseAlternateTabButtonText = true;
            }
            RaisePropertyChanged("CurrentFolderName");
            RaisePropertyChanged("Thumbnails");
            StateView = FORM_STATE_VIEWS.ProductView;
            RefreshCartTotals();
        }

        /// <summary>The name of the folder shown</summary>
        public string CurrentFolderName
        {
            get { return _currentFolderName; }
        }

        // the thumbnails of the batch, their buttons bound to the screen's commands
        private IList<object> FetchThumbnails(int startIndex, int count)
        {
            IList<object> items = _thumbnailProvider.FetchRange(startIndex, count);
            foreach (object item in items)
            {
                TnProduct product = item as TnProduct;
                if (product != null)
                {
                    product.MagnifyCommand = MagnifyThumbnailCommand;
                    product.SelectCommand = SelectThumbnailCommand;
                }
                ((TnItem)item).LargeVersion = _useLargeThumbnails;
            }
            return items;
        }

        /// <summary>
        /// A grouping's tab was tapped: its folders are shown
        /// </summary>
        protected virtual void GroupTabSelected(object o)
        {
            TabContentItem tab = o as TabContentItem;
            if (tab == null)
            {
                return;
            }
            _activeGroupIndex = tab.GroupIndex;
            _selectedTab = tab;
            SelectedProductMode = false;
            StateView = FORM_STATE_VIEWS.FolderView;
            BeginGrouping(tab);
            StateView = FORM_STATE_VIEWS.FolderTabView;
        }

        #endregion

        #region Thumbnails and selection

        /// <summary>The thumbnails shown: the folder's pictures, or the pictures ordered in the selected products mode</summary>
        public IEnumerable Thumbnails
        {
            get { return SelectedProductMode ? _selectedThumbnails : _thumbnails; }
        }

        /// <summary>The pictures of the folder that are ordered (a quantity above zero)</summary>
        public IEnumerable SelectedThumbnails
        {
            get { return _selectedThumbnails; }
        }

        /// <summary>Whether the screen shows only the pictures ordered</summary>
        public bool SelectedProductMode
        {
            get { return _selectedProductMode; }
            set
            {
                _selectedProductMode = value;
                if (value)
                {
                    IEnumerable<object> all = (_thumbnails as IEnumerable<object>) ?? new object[0];
                    _selectedThumbnails = new ObservableCollection<object>(all.Where(o => ((TnItem)o).Quantity > 0));
                    _selectedProductsIndex = -1;
                }
                RaisePropertyChanged("SelectedProductMode");
                RaisePropertyChanged("Thumbnails");
            }
        }

        /// <summary>
        /// The index of the selected thumbnail in Thumbnails; setting it selects that thumbnail
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (SelectedProductMode)
                {
                    return _selectedProductsIndex;
                }
                return _currentBatch == null ? -1 : _currentBatch.SelectedIndex;
            }
            set
            {
                ChangeSelectedIndex(value);
                IList tnList = Thumbnails as IList;
                if (value >= 0 && tnList != null && value < tnList.Count)
                {
                    TnItem item = (TnItem)tnList[value];
                    if (SelectedThumbNailItem != item)
                    {
                        if (SelectedThumbNailItem != null)
                        {
                            LastSelectedThumbNailItem = SelectedThumbNailItem;
                            SelectedThumbNailItem.ThumbnailSelected = false;
                        }
                        SelectedThumbNailItem = item;
                        item.ThumbnailSelected = true;
                    }
                    UpdateQuantitySelectorControl();
                    RaisePropertyChanged("ImageHasQuantity");
                    RaisePropertyChanged("PopupIncrementEnabled");
                    RaisePropertyChanged("PopupDecrementEnabled");
                }
            }
        }

        /// <summary>
        /// Records the selected index (of the batch, or of the selected products) without selecting the thumbnail
        /// </summary>
        private void ChangeSelectedIndex(int index)
        {
            if (SelectedProductMode)
            {
                _selectedProductsIndex = index;
            }
            else if (_currentBatch != null)
            {
                _currentBatch.SelectedIndex = index;
            }
            RaisePropertyChanged("SelectedIndex");
        }

        /// <summary>Set when the selection moved, so that the crop viewer sizes itself to the new picture</summary>
        public bool SelectedIndexChanged
        {
            get { return _selectedIndexChanged; }
            set
            {
                _selectedIndexChanged = value;
                RaisePropertyChanged("SelectedIndexChanged");
            }
        }

        /// <summary>The layout of the screen (how many thumbnails beside the crop viewer)</summary>
        public RootLayoutDesignOptions RootLayoutDesign
        {
            get { return _currentLayoutDesign; }
            set
            {
                _currentLayoutDesign = value;
                RaisePropertyChanged("RootLayoutDesign");
                if (LayoutDesignChanged != null)
                {
                    LayoutDesignChanged(value);
                }
            }
        }

        /// <summary>Selects every picture of the folder (a quantity of one where it had none)</summary>
        protected virtual void SelectAll(object o)
        {
            if (_currentBatch != null)
            {
                _currentBatch.SelectAll();
                RefreshThumbnailQuantities();
            }
        }

        /// <summary>Orders none of the folder's pictures</summary>
        protected virtual void DeselectAll(object o)
        {
            if (_currentBatch != null)
            {
                _currentBatch.DeselectAll();
                RefreshThumbnailQuantities();
            }
        }

        /// <summary>Doubles the prints of the default size ordered once</summary>
        private void MakeDoublePrintsDialogPressed()
        {
            if (_currentBatch != null)
            {
                _currentBatch.DoublePrints();
                RefreshThumbnailQuantities();
            }
        }

        private void CancelMakeDoublePrintsDialogPressed()
        {
            _logger.LogInfo("Button Pressed : {0}", "CancelMakeDoublePrints");
        }

        /// <summary>Adds a copy of the selected picture in its size, to be edited apart from the first</summary>
        private void MakeCopyDialogPressed()
        {
            if (SelectedThumbNailProduct != null)
            {
                AddEnlargement(SelectedThumbNailProduct.GetProductItem.ProductID);
            }
        }

        private void CancelMakeCopyDialogPressed()
        {
            _logger.LogInfo("Button Pressed : {0}", "CancelMakeCopy");
        }

        /// <summary>Orders the selected picture (one print) when it has no quantity yet</summary>
        private void IncludePicturePressed()
        {
            TnItem item = SelectedThumbNailItem;
            if (item != null && item.Quantity == 0)
            {
                item.Quantity = 1;
                UpdateQuantitySelectorControl();
                RefreshCartTotals();
            }
        }

        /// <summary>Switches between all the folder's pictures and only those ordered</summary>
        private void ChangeOrderPressed()
        {
            SelectedProductMode = !SelectedProductMode;
            StateView = FORM_STATE_VIEWS.ProductView;
        }

        // the thumbnails read their quantities from their products again
        private void RefreshThumbnailQuantities()
        {
            IList tnList = _thumbnails as IList;
            if (tnList != null)
            {
                foreach (TnItem item in tnList)
                {
                    item.Quantity = item.Quantity;
                }
            }
            UpdateQuantitySelectorControl();
            RefreshCartTotals();
        }

        #endregion

        #region Sizes

        /// <summary>The sizes the pictures may be ordered in, by product id</summary>
        public Dictionary<string, MoreSizesProductModel> ProductSizesList
        {
            get
            {
                if (_productSizesList == null)
                {
                    SetupProductList();
                }
                return _productSizesList;
            }
            protected set
            {
                _productSizesList = value;
                _defaultProductMenuItems = new ObservableCollection<MoreSizesProductModel>(value.Values);
                RaisePropertyChanged("ProductSizesList");
                RaisePropertyChanged("DefaultProductMenuItems");
            }
        }

        /// <summary>The sizes as the default size menu lists them</summary>
        public ObservableCollection<MoreSizesProductModel> DefaultProductMenuItems
        {
            get { return _defaultProductMenuItems; }
        }

        /// <summary>The product ids of the posters (the enlargements that count towards the wide print limit)</summary>
        protected ArrayList PosterList
        {
            get
            {
                if (_posterList == null)
                {
                    _posterList = new ArrayList();
                    ProductSelectionList posters = ProductSupportMgr.Mgr.GetProducts(new string[] { POSTER_CATEGORY },
                        null, null, null, 0, null, new Hashtable(), null, true);
                    if (posters != null)
                    {
                        foreach (ProductSelectionItem item in posters)
                        {
                            _posterList.Add(item.ProductID);
                        }
                    }
                }
                return _posterList;
            }
        }

        /// <summary>
        /// The sizes of the task's product categories (the state's "categories", else the standard prints)
        /// </summary>
        protected virtual void SetupProductList()
        {
            string[] categories = string.IsNullOrEmpty(_productCategoryString)
                ? new string[] { Category.StandardPrintProducts } : _productCategoryString.Split(',');
            _currentProductList = ProductSupportMgr.Mgr.GetProducts(categories, null, null, null, 0, null, new Hashtable(), null, true)
                ?? new ProductSelectionList();

            Dictionary<string, MoreSizesProductModel> sizes = new Dictionary<string, MoreSizesProductModel>();
            foreach (ProductSelectionItem item in _currentProductList)
            {
                if (!sizes.ContainsKey(item.ProductID))
                {
                    MoreSizesProductModel size = new MoreSizesProductModel();
                    size.ProductTextKey = item.ProductID;
                    size.Destination = item.Destination;
                    size.ServiceLevel = item.ServiceLevel;
                    size.IsPoster = PosterList.Contains(item.ProductID);
                    sizes.Add(item.ProductID, size);
                }
            }
            ProductSizesList = sizes;
        }

        /// <summary>The text key of the current size, in the metric or English units of the kiosk</summary>
        public string MetricOrEnglishCurrentProductSize
        {
            get { return _metricOrEnglishCurrentProductSize; }
            set
            {
                _metricOrEnglishCurrentProductSize = string.IsNullOrEmpty(value) ? value : MediaSupport.Instance.GetMetricOrEnglishKey(value);
                RaisePropertyChanged("MetricOrEnglishCurrentProductSize");
            }
        }

        /// <summary>
        /// Adds the selected picture in the size (one print of it) and selects it
        /// </summary>
        private void AddEnlargement(string productSize)
        {
            TnProduct selected = SelectedThumbNailProduct;
            if (selected == null || _currentBatch == null)
            {
                return;
            }
            bool isDefaultBatch;
            BatchInformation batch = GetBatchContainingProduct(selected.ProductInstance, out isDefaultBatch);
            MoreSizesProductModel size;
            ProductSizesList.TryGetValue(productSize, out size);
            int newIndex = batch.AddEnlargement(selected.ProdInstanceID, productSize,
                size == null ? null : size.Destination, size == null ? 0 : size.ServiceLevel);
            if (!isDefaultBatch)
            {
                // the picture's new size is in the folder too: read the folder's products again
                _currentBatch.UpdateProducts();
                newIndex = _currentBatch.GetProductInstanceIndex(batch[newIndex], 0);
            }

            _thumbnails = new ObservableCollection<object>(FetchThumbnails(0, _thumbnailProvider.FetchCount()));
            _currentFolderItems = _thumbnails;
            SelectedProductMode = SelectedProductMode;
            RaisePropertyChanged("Thumbnails");
            if (newIndex >= 0)
            {
                SelectedIndexChanged = true;
                if (SelectedProductMode)
                {
                    ProgrammaticallyFindAndSelectThumbnailInSelectedMode(_currentBatch[newIndex].Identifier.InstanceID);
                }
                else
                {
                    SelectThumbnailInProductView((TnItem)((IList)_thumbnails)[newIndex]);
                }
                if (ScrollAddedItemIntoView != null)
                {
                    ScrollAddedItemIntoView(true, _tnWidth, _tnRows);
                }
            }
            RefreshCartTotals();
        }

        /// <summary>
        /// The folder's batch when it holds the product, else the batch of the product's picture in all its sizes
        /// </summary>
        private BatchInformation GetBatchContainingProduct(IProductInstance product, out bool isDefaultBatch)
        {
            if (_currentBatch != null && _currentBatch.GetProductInstanceIndex(product, 0) >= 0)
            {
                isDefaultBatch = true;
                return _currentBatch;
            }
            isDefaultBatch = false;
            return new BatchInformation(State, product);
        }

        #endregion

        #region Quantities

        /// <summary>
        /// The quantity selector starts from the task's default size
        /// </summary>
        private void InitQuantitySelectorData()
        {
            QuantitySelectorController.DefaultProductSize = _currentDefaultProductSize;
            UpdateQuantitySelectorControl();
        }

        /// <summary>
        /// The quantity selector shows the selected picture's size and quantity
        /// </summary>
        private void UpdateQuantitySelectorControl()
        {
            QuantitySelectorViewModel selector = QuantitySelectorController;
            TnProduct product = SelectedThumbNailItem as TnProduct;
            selector.Selected = product != null;
            selector.ProductTextKey = product == null ? null : product.MetricOrEnglishProductName;
            selector.Quantity = product == null ? 0 : product.Quantity;
            RaisePropertyChanged("CurrentImageQuantity");
        }

        /// <summary>
        /// Counts the prints and posters ordered in the task against the kiosk's limits (PrintsAndEnlargementsValues
        /// MaxPrintCount/MaxWidePrintCount; none when not set) and says whether more may be added
        /// </summary>
        protected virtual void RefreshCartTotals()
        {
            if (_maxPrintCount < 0)
            {
                _maxPrintCount = Velneto.RetailPlatform.Config.Cfg.GetInt(PnE_SETTINGS_PATH, "MaxPrintCount", 0);
                _maxWidePrintCount = Velneto.RetailPlatform.Config.Cfg.GetInt(PnE_SETTINGS_PATH, "MaxWidePrintCount", 0);
            }
            int prints = 0;
            int posters = 0;
            if (_mike != null)
            {
                // the task's products in every folder, not only the open one's
                foreach (IProductInstance product in _mike.GetAllProducts())
                {
                    if (product.WorkflowName != _applicationName)
                    {
                        continue;
                    }
                    if (PosterList.Contains(product.ProductID))
                    {
                        posters += product.Quantity;
                    }
                    else
                    {
                        prints += product.Quantity;
                    }
                }
            }
            _printLimitReached = _maxPrintCount > 0 && prints >= _maxPrintCount;
            _widePrintLimitReached = _maxWidePrintCount > 0 && posters >= _maxWidePrintCount;
            RaisePropertyChanged("PopupIncrementEnabled");
            RaisePropertyChanged("PopupDecrementEnabled");
            RaisePropertyChanged("ImageHasQuantity");
        }

        #endregion

        #region Edits

        /// <summary>The edit buttons of the selected picture</summary>
        public ObservableCollection<object> EditButtonSources
        {
            get { return _editButtonSources; }
            set
            {
                _editButtonSources = value;
                RaisePropertyChanged("EditButtonSources");
            }
        }

        /// <summary>
        /// The edit buttons of the screen's edit options (SetEditButtonOptions) for the selected picture
        /// </summary>
        private void InitEditButtonControls()
        {
            if (_editControlHelper == null)
            {
                _editControlHelper = new EditControlHelper();
                _editControlHelper.NavigationRequired += EditNavigationRequired;
                _editControlHelper.FullImageCropRequested += ToggleFullImageCrop;
                _editControlHelper.RotateFrameRequested += RotateFrame;
                _editControlHelper.RotatePictureRequested += RotatePicture;
            }
            ObservableCollection<object> buttons = new ObservableCollection<object>();
            if (_editOptNames != null)
            {
                foreach (string name in _editOptNames.Take(MAX_EDIT_BUTTONS))
                {
                    EditOptions option;
                    if (Enum.TryParse(name, true, out option))
                    {
                        buttons.Add(_editControlHelper.GetEditButtonInfo(option, SelectedThumbNailProduct, State));
                    }
                }
            }
            EditButtonSources = buttons;
        }

        private void EditNavigationRequired(string launchName)
        {
            Navigate(launchName);
        }

        private void ToggleFullImageCrop()
        {
            if (SelectedThumbNailProduct != null)
            {
                SelectedThumbNailProduct.FullImageMode = !SelectedThumbNailProduct.FullImageMode;
                InitEditButtonControls();
            }
        }

        private void RotateFrame()
        {
            if (SelectedThumbNailProduct != null)
            {
                SelectedThumbNailProduct.RotateCrop();
                if (RotateCropBox != null)
                {
                    RotateCropBox();
                }
            }
        }

        private void RotatePicture()
        {
            if (SelectedThumbNailProduct != null)
            {
                SelectedThumbNailProduct.RotateImage();
            }
        }

        private void UnSubscribeFromEditControlHelperEvents()
        {
            if (_editControlHelper != null)
            {
                _editControlHelper.NavigationRequired -= EditNavigationRequired;
                _editControlHelper.FullImageCropRequested -= ToggleFullImageCrop;
                _editControlHelper.RotateFrameRequested -= RotateFrame;
                _editControlHelper.RotatePictureRequested -= RotatePicture;
            }
        }

        /// <summary>
        /// A text edit left unfinished on the picture to edit (the customer came back from it without ending it) is
        /// cancelled, so that no edit is in progress when the edit buttons change
        /// </summary>
        private void CleanUpAfterTextEdit()
        {
            Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage image =
                State["image-to-edit"] as Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage;
            if (image != null && image.CurrentEdit == Velneto.RetailPlatform.Imaging.Common.EditNames.TextName)
            {
                image.EndEdit(false);
            }
        }

        /// <summary>
        /// The frames the video extraction added to the folder's products join its thumbnails
        /// </summary>
        private void AddProductsFromVideoExtraction()
        {
            if (_currentBatch != null && _thumbnailProvider != null)
            {
                _currentBatch.UpdateProducts();
                if (_thumbnails == null || ((IList)_thumbnails).Count != _thumbnailProvider.FetchCount())
                {
                    _thumbnails = new ObservableCollection<object>(FetchThumbnails(0, _thumbnailProvider.FetchCount()));
                    _currentFolderItems = _thumbnails;
                    RaisePropertyChanged("Thumbnails");
                }
            }
        }

        /// <summary>The edit popups tell the screen where to navigate for an edit</summary>
        private void SubscribeToSubControllerEvents()
        {
            ((MoreEditsPopupViewModel)MoreEditsPopupController).NavigationRequired += EditNavigationRequired;
            ((ColorEffectsPopupViewModel)ColorEffectsPopupController).NavigationRequired += EditNavigationRequired;
        }

        private void UnSubscribeFromSubControllerEvents()
        {
            if (_moreEditsPopupViewModel != null)
            {
                _moreEditsPopupViewModel.NavigationRequired -= EditNavigationRequired;
            }
            if (_colorEffectsPopupViewModel != null)
            {
                _colorEffectsPopupViewModel.NavigationRequired -= EditNavigationRequired;
            }
        }

        #endregion
    }
}
