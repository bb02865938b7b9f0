/*
 * Handles thumbnail navigation and selection, switching between the form's views, and bulk changes
 * to the default product size. NextImage and PreviousImage go through ChangeIndex, which wraps at
 * the ends and skips videos and non-selectable items; a 500 ms one-shot timer then applies
 * SelectedIndex again through ChangeSelectedIndex. Setting SelectedThumbNailItem passes the item
 * on to SelectedThumbNailProduct or SelectedThumbNailVideo. The product setter may auto-assign a
 * quantity, refreshes images, writes to State and rebuilds the edit buttons; callers set the
 * shared _skipAutoIncrement flag around a selection to block the auto quantity. A new default size
 * runs ChangeDefaultProductSizes on a BackgroundWorker over a copy held in _tsThumbnails, and
 * RefreshThumbnailList copies the results back on completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Form Controller for FormPrintsAndEnlargements
    /// Maintains the interactions between look and feel related actions and provides the hooks for the model
    /// </summary>
    public partial class FormPrintsAndEnlargementsXLController : KpkFormController, FormPrintsAndEnlargementsXL.IController, INotifyPropertyChanged
    {
        /// <summary>
        /// Bound shading brush behind the crop viewer; the SelectedThumbNailProduct setter sets it
        /// to transparent when the product has a creative and to the themed background brush
        /// otherwise.
        /// </summary>
        public System.Windows.Media.Brush CropViewerShadingColor
        {
            get
            {
                return _cropViewerShadingColor;
            }
            set
            {
                _cropViewerShadingColor = value;
                RaisePropertyChanged("CropViewerShadingColor");
            }
        }



        /// <summary>
        /// Moves to the next image
        /// </summary>
        public void NextImage()
        {
            // The scroll timer is started or re-armed before the index moves, so repeated presses
            // share one pending scroll instead of creating several timers.
            StartScrollToTimer();
            ChangeIndex(1);
        }

        /// <summary>
        /// Moves to the previous image
        /// </summary>
        public void PreviousImage()
        {
            StartScrollToTimer();
            ChangeIndex(-1);
        }

        /// <summary>
        /// Recursion depth used by ChangeIndex when it skips unusable items; capping it at the
        /// thumbnail count stops a list with no selectable items from recursing forever.
        /// </summary>
        private int _changeIndexDepth;

        /// <summary>
        /// Computes the next index with wrap-around. With 5 thumbnails and SelectedIndex 4, +1
        /// gives 0; at index 0, -1 gives 4. With a single thumbnail neither wrap branch applies
        /// (Count must exceed 1), so +1 yields 1, which is out of range and becomes -1.
        /// </summary>
        private void ChangeIndex(int increment)
        {
            // Thumbnails is assumed to be non-null and to hold TnItem entries.
            IList tnList = Thumbnails as IList;
            int index = 0;
            if (SelectedIndex == 0 && increment < 0 && tnList.Count > (increment * -1))
            {
                index = tnList.Count - 1;
            }
            else if (SelectedIndex == tnList.Count - 1 && increment > 0 && tnList.Count > (increment))
            {
                index = 0;
            }
            else
            {
                index = SelectedIndex + increment;
            }
            // Any result outside 0..Count-1 means no selection, e.g. SelectedIndex -1 with
            // increment -1 gives -2, which becomes -1.
            if (index < 0 || index > (tnList.Count - 1))
            {
                index = -1;
            }
            // The index is stored for the current mode before the item is checked, so a skipped
            // item's index stays stored unless a deeper call overwrites it.
            if (SelectedProductMode)
            {
                _selectedProductsIndex = index;
            }
            else
            {
                if (_currentBatch != null)
                {
                    _currentBatch.SelectedIndex = index;
                }
            }
            if (index > -1)
            {
                TnItem tnSelected = tnList[index] as TnItem;
                // Videos and non-selectable items are skipped by recursing in the same direction;
                // the finally block brings the depth back down, and the return leaves the
                // selection as it was once the depth limit is reached.
                if (tnSelected.ThumbNailType == TnType.Video || !tnSelected.Selectable)
                {
                    if (_changeIndexDepth < tnList.Count)
                    {
                        _changeIndexDepth++;
                        try
                        {
                            ChangeIndex(increment);
                        }
                        finally
                        {
                            _changeIndexDepth--;
                        }
                    }
                    return;
                }
                // Keeps the SelectedThumbNailProduct setter from auto-assigning quantity 1 while
                // browsing with the arrows; the scroll timer tick clears the flag again.
                _skipAutoIncrement = true;
                // The outgoing item is kept as LastSelectedThumbNailItem and its highlight cleared
                // before the new one is marked, so only one thumbnail shows as selected.
                if (SelectedThumbNailItem != null)
                {
                    LastSelectedThumbNailItem = SelectedThumbNailItem;
                    SelectedThumbNailItem.ThumbnailSelected = false;
                }
                SelectedThumbNailItem = tnSelected;
                tnSelected.ThumbnailSelected = true;

                // The quantity and popup increment/decrement bindings depend on the selected item,
                // so they are notified after every move.
                RaisePropertyChanged("ImageHasQuantity");
                RaisePropertyChanged("PopupIncrementEnabled");
                RaisePropertyChanged("PopupDecrementEnabled");

            }
        }

        /// <summary>
        /// Creates a 500 ms timer on first use. Later calls only set the interval again on the
        /// existing timer, and the tick handler tears the timer down.
        /// </summary>
        private void StartScrollToTimer()
        {
            if (_scrollToViewTimer == null)
            {
                _scrollToViewTimer = new DispatcherTimer(DispatcherPriority.Normal);
                _scrollToViewTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                _scrollToViewTimer.Tick += new EventHandler(_scrollToViewTimer_Tick);
                _scrollToViewTimer.Start();
            }
            else
            {
                _scrollToViewTimer.Interval = TimeSpan.FromMilliseconds(500);
            }
        }
        /// <summary>
        /// One-shot tick: the timer is stopped, unhooked and nulled so the next navigation creates
        /// a fresh one. The null check ignores a tick that arrives after teardown. The selection is
        /// then applied through ChangeSelectedIndex and auto-increment is allowed again.
        /// </summary>
        private void _scrollToViewTimer_Tick(object sender, EventArgs e)
        {
            if (_scrollToViewTimer == null)
            {
                return;
            }
            _scrollToViewTimer.Stop();
            _scrollToViewTimer.Tick -= new EventHandler(_scrollToViewTimer_Tick);
            _scrollToViewTimer = null;
            if (SelectedIndex > -1)
            {
                ChangeSelectedIndex(SelectedIndex);
                _skipAutoIncrement = false;
            }

        }

        //Selects the thumbnail and opens the large view popup
        private void SelectThumbnailAndShowLargeView(Object o)
        {
            // In product mode this goes through the normal selection handler. Otherwise a
            // zero-quantity item sets _skipAutoIncrement, so opening the large view does not add a
            // print. LargeViewPopupOpen is set only afterwards, so if the popup was closed, the
            // product setter refreshes the crop image rather than the product image.
            TnItem tn = o as TnItem;
            if (SelectedProductMode)
            {
                SelectThumbnailOrResetQuantity(tn);
            }
            else
            {
                if (tn.Quantity == 0)
                {
                    _skipAutoIncrement = true;
                }
                SelectThumbnailInProductView(tn);
            }

            LargeViewPopupOpen = true;
        }

        //Called when a thumbnail is selected
        private void SelectThumbnailOrResetQuantity(Object o)
        {
            // tn is null when o is not a TnItem; the product-mode branch checks for that, but the
            // other branch reads tn directly.
            TnItem tn = o as TnItem;
            if (SelectedProductMode)
            {
                // Selects the matching entry in SelectedThumbnails by instance ID, unless it is
                // already the selected product.
                if (tn != null && SelectedThumbNailProduct != tn)
                {
                    FindAndSelectThumbnailInSelectedMode(tn.ProdInstanceID.InstanceID);
                }
            }
            else
            {

                //If thumbnail already selected, reset quantity to zero. 
                if (SelectedThumbNailItem != null && tn.Index == SelectedThumbNailItem.Index)
                {
                    // Tapping the already-selected thumbnail toggles it. A positive quantity drops
                    // to 0. A zero quantity becomes 1 when auto-increment is on, and the upsell
                    // helper is told; a failure there is only logged as a warning.
                    if (tn.Quantity > 0)
                    {
                        tn.Quantity = 0;
                    }
                    else if (IsAutoIncrement) //Special case.  Auto quantity will assign a quantity of 1 if the image has a quantity of 0.
                    {
                        tn.Quantity = 1;

                        try
                        {
                            ActiveUpsellHelper.Instance.quantityChanged(_activeGroupIndex, SelectedFolderIndex, _selectedThumbNailProduct.Index, _selectedThumbNailProduct.Quantity);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogWarn("Exception in SelectThumbnailOrResetQuantity: {0}", ex.ToString());
                        }
                    }
                    // The quantity selector is refreshed, and the early return keeps SelectedIndex
                    // from being set again.
                    UpdateQuantitySelectorControl();
                    return;
                }
                // A newly tapped thumbnail clears the skip flag, so the product setter may give it
                // quantity 1. Non-selectable thumbnails are ignored.
                _skipAutoIncrement = false;
                if (tn.Selectable)
                {
                    this.SelectedIndex = tn.Index;
                }
            }
        }

        /// <summary>
        /// Linear search of SelectedThumbnails by product instance ID. The position of the first
        /// match becomes SelectedIndex; with no match the selection is unchanged.
        /// </summary>
        private void FindAndSelectThumbnailInSelectedMode(int productId)
        {
            int i = 0;
            foreach (object item in SelectedThumbnails)
            {

                TnItem tn = item as TnItem;
                if (productId == tn.ProdInstanceID.InstanceID)
                {
                    SelectedIndex = i;
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// Same search as FindAndSelectThumbnailInSelectedMode, but it calls ChangeSelectedIndex
        /// and sets the selected item and its highlight itself. StateView and CurrentProductSize
        /// use this path.
        /// </summary>
        private void ProgrammaticallyFindAndSelectThumbnailInSelectedMode(int productId)
        {
            int i = 0;
            foreach (object item in SelectedThumbnails)
            {

                TnItem tn = item as TnItem;
                if (productId == tn.ProdInstanceID.InstanceID)
                {
                    this.ChangeSelectedIndex(i);
                    if (SelectedThumbNailItem != null)
                    {
                        LastSelectedThumbNailItem = SelectedThumbNailItem;
                        SelectedThumbNailItem.ThumbnailSelected = false;
                    }
                    SelectedThumbNailItem = tn;
                    tn.ThumbnailSelected = true;
                    break;
                }
                i++;
            }
        }

        /// <summary>
        /// A selectable item sets SelectedIndex from the item's own Index and becomes the
        /// highlighted selection. A non-selectable item clears the selection and sets StateView to
        /// ProductView, which runs that branch of the StateView setter again.
        /// </summary>
        private void SelectThumbnailInProductView(TnItem tnItem)
        {
            if (tnItem.Selectable)
            {
                this.SelectedIndex = tnItem.Index;
                if (SelectedThumbNailItem != null)
                {
                    LastSelectedThumbNailItem = SelectedThumbNailItem;
                    SelectedThumbNailItem.ThumbnailSelected = false;
                }
                SelectedThumbNailItem = tnItem;
                tnItem.ThumbnailSelected = true;
            }
            else
            {
                this.SelectedIndex = -1;
                StateView = FORM_STATE_VIEWS.ProductView;
            }
        }

        /// <summary>
        /// Only the array reference is stored.
        /// </summary>
        public void SetEditButtonOptions(string[] editOptionName)
        {
            _editOptNames = editOptionName;
        }

        /// <summary>
        /// Created on the first read and reused on later reads.
        /// </summary>
        public PopupViewModel MoreEditsPopupController
        {
            get
            {
                if (_moreEditsPopupViewModel == null)
                {
                    _moreEditsPopupViewModel = new MoreEditsPopupViewModel();
                }
                return _moreEditsPopupViewModel;
            }
        }
        public PopupViewModel ColorEffectsPopupController
        {
            get
            {
                if (_colorEffectsPopupViewModel == null)
                {
                    _colorEffectsPopupViewModel = new ColorEffectsPopupViewModel();
                }
                return _colorEffectsPopupViewModel;
            }
        }

        /// <summary>
        /// The view model is created lazily with the State object current at the first read.
        /// </summary>
        public QuantitySelectorViewModel QuantitySelectorController
        {
            get
            {
                if (_quantitySelectorViewModel == null)
                {
                    _quantitySelectorViewModel = new QuantitySelectorViewModel(State);
                }
                return _quantitySelectorViewModel;
            }
        }

        /// <summary>
        /// Polling handler started by the FolderTabView branch of StateView. It keeps ticking until
        /// the folder group exists and CheckNumFolders reports loaded, then stops and releases the
        /// timer.
        /// </summary>
        private void _folderCountTimer_Tick(object sender, EventArgs e)
        {
            if (_folderCountTimer != null)
            {
                if (_folderGroupCreated && CheckNumFolders())
                {

                    _folderCountTimer.Stop();
                    _folderCountTimer.Tick -= new EventHandler(_folderCountTimer_Tick);
                    _folderCountTimer = null;

                }
            }
        }

        /// <summary>
        /// Property indicicated whether the media has been removed or not
        /// </summary>
        public bool MediaRemoved
        {
            get; set;
        }

        /// <summary>
        /// Folders count as loaded when the first folder's thumbnail has loaded or when there are
        /// no folders; a null FolderTabItems returns false, so polling goes on. On first entry with
        /// exactly one folder, that folder is selected automatically unless MediaRemoved is set,
        /// and _firstEntry is cleared once loading is seen.
        /// </summary>
        private bool CheckNumFolders()
        {
            IList folders = FolderTabItems as IList;
            bool foldersLoaded = false;
            if (folders != null && folders.Count > 0 && ((TnFolder)folders[0]).ThumbnailLoaded)
            {
                if (folders.Count == 1 && _firstEntry)
                {
                    if (!MediaRemoved)
                    {
                        SelectedFolderIndex = 0;
                    }
                }
                _firstEntry = false;
                foldersLoaded = true;
            }
            else if (folders != null && folders.Count == 0)
            {
                foldersLoaded = true;
            }
            return foldersLoaded;
        }

        /// <summary>
        /// The setter records the previous state in _priorState before switching, and each view
        /// branch relies on that order.
        /// </summary>
        public FORM_STATE_VIEWS StateView
        {
            get
            {
                return _currentState;
            }
            set
            {
                _priorState = _currentState;
                _currentState = value;

                // Returning to the folder tabs clears the thumbnail and folder selection, shows
                // every tab with only the active group's tab selected, and leaves selected-product
                // mode.
                if (_currentState == FORM_STATE_VIEWS.FolderTabView)
                {
                    //Thumb size needed reset
                    LoopThumbnailSize();

                    // The selected product's warning is hidden only when the product view was
                    // clicked.
                    if (SelectedThumbNailProduct != null && _productViewClicked)
                    {
                        SelectedThumbNailProduct.WarningVisibility = System.Windows.Visibility.Hidden;

                    }
                    //Reset selection
                    if (SelectedThumbNailItem != null)
                    {
                        SelectedThumbNailItem.ThumbnailSelected = false;
                    }

                    SelectedThumbNailItem = null;
                    SelectedFolderIndex = -1;
                    int i = 0;
                    foreach (TabContentItem tci in _tabItemControls)
                    {
                        tci.UseAlternateTabButtonText = false;
                        tci.TabVisible = Visibility.Visible;
                        if (i == _activeGroupIndex)
                        {
                            tci.TabSelected = true;
                        }
                        else
                        {
                            tci.TabSelected = false;
                        }
                        i++;
                    }
                    // The eight-image layout is swapped for the TwentyFourCropViewer layout while
                    // folder tabs are shown.
                    if (EightViewIsChecked)
                    {
                        LayoutDesignChanged(RootLayoutDesignOptions.TwentyFourCropViewer);
                    }
                    SelectedProductMode = false;
                    // Only on first entry, a SystemIdle timer polls every TICK_MS until the
                    // folders have loaded, so the single-folder auto-select in CheckNumFolders can
                    // run.
                    if (_firstEntry)
                    {
                        _folderCountTimer = new DispatcherTimer(DispatcherPriority.SystemIdle);
                        _folderCountTimer.Interval = new TimeSpan(0, 0, 0, 0, TICK_MS);
                        _folderCountTimer.Tick += new EventHandler(_folderCountTimer_Tick);

                        _folderCountTimer.Start();
                    }
                }
                else if (_currentState == FORM_STATE_VIEWS.ProductView)
                {
                    // When the batch's default product differs from the stored size, the value is
                    // assigned again through CurrentDefaultProductSize; that setter sees the
                    // mismatch and may start the background resize.
                    if (_currentBatch != null && !_currentDefaultProductSize.Equals(_currentBatch.DefaultProduct))
                    {
                        CurrentDefaultProductSize = _currentDefaultProductSize;
                    }
                    IList tnList = Thumbnails as IList;
                    if (SelectedProductMode)
                    {
                        // With nothing selected, the stored selected-products index is used, or 0
                        // if none is stored. Its instance ID is then looked up in
                        // SelectedThumbnails.
                        if (tnList.Count > 0 && SelectedIndex == -1)
                        {
                            int selectThisOne = _selectedProductsIndex;
                            if (selectThisOne == -1)
                            {
                                selectThisOne = 0;
                            }

                            TnItem tnSel = tnList[selectThisOne] as TnItem;
                            ProgrammaticallyFindAndSelectThumbnailInSelectedMode(tnSel.ProdInstanceID.InstanceID);
                        }
                    }
                    else if (tnList != null && tnList.Count > 0 && _currentBatch != null)
                    {
                        // Restores the batch's remembered selection, or falls back by starting
                        // point: the first thumbnail, or the last one otherwise (10 thumbnails
                        // give 9). SelectedIndex is cleared before the restore.
                        int selectThisOne = _currentBatch.SelectedIndex;

                        SelectedIndex = -1;

                        if (selectThisOne == -1)
                        {
                            if (_defaultThumbnailsStartingPoint == StartingPointType.First)
                            {
                                selectThisOne = 0;
                            }
                            else
                            {
                                selectThisOne = tnList.Count - 1;
                            }
                        }

                        TnItem tn = tnList[selectThisOne] as TnItem;
                        if (tn != null)
                        {
                            if (tn.ThumbNailType == TnType.Product && tn.Selectable)
                            {
                                // Restoring a selection on entry must not auto-assign quantity 1,
                                // so the skip flag is held only around this selection.
                                _skipAutoIncrement = true;

                                // this is required for proper CropViewer sizing.  we cannot wait until Animation 
                                // completes to update CropViewer.
                                SelectedIndexChanged = true;

                                SelectThumbnailInProductView(tn);
                                _skipAutoIncrement = false;
                                RefreshThumbnails();
                            }
                            // Change SelectedImage when first entry for Video Print Path.
                            else if (tn.ThumbNailType == TnType.Video && tn.Selectable)
                            {
                                // Videos are selected the same way, without the skip flag, since
                                // only the product setter applies auto quantity.
                                SelectedIndexChanged = true;
                                SelectThumbnailInProductView(tn);
                            }


                        }
                        else
                        {
                            _logger.LogErr("Thumbnail Item null in collection.  ???");

                        }
                    }
                    // The grid layout from the default view type and the thumbnail size are
                    // applied again after the selection is settled.
                    SetupThumbnailView();
                    LoopThumbnailSize();
                }
                else if (_currentState == FORM_STATE_VIEWS.ProductEditsView)
                {
                    // Entering edits from any other view, except video extraction, starts a
                    // TICK_MS timer that scrolls the selected thumbnail into view once it has
                    // loaded.
                    _skipAutoIncrement = false;
                    //This code is hit if the user goes to Preview without changing values.  We need to force the repaint of the image.
                    if (_currentState != _priorState && _priorState != FORM_STATE_VIEWS.VideoExtractionView)
                    {
                        _refreshTnTimer = new DispatcherTimer(DispatcherPriority.Normal);
                        _refreshTnTimer.Interval = new TimeSpan(0, 0, 0, 0, TICK_MS);
                        _refreshTnTimer.Tick += new EventHandler(_refreshTnTimer_Tick);
                        _refreshTnTimer.Start();
                    }
                }

                // Bindings are notified first, then ShowViewStateChanged is invoked. A missing
                // handler is only logged as an error.
                RaisePropertyChanged("StateView"); // force XAML bindings
                //If this is hooked up, call it.
                if (ShowViewStateChanged != null)
                {
                    _logger.LogInfo("ShowViewStateChanged is not null.  Setting to state {0}.", _currentState.ToString());
                    ShowViewStateChanged(_currentState);
                }
                else
                {
                    _logger.LogErr("ShowViewStateChanged is NULL!");
                }
            }

        }

        /// <summary>
        /// Exactly one of the three view options is checked. Any value other than Eight or Twelve
        /// falls back to the 24-image view.
        /// </summary>
        private void SetupThumbnailView()
        {
            switch (_defaultThumbnailView)
            {
                case DefaultViewType.Eight:
                    this.EightViewIsChecked = true;
                    this.TwelveViewIsChecked = TwentyFourViewIsChecked = false;
                    this.Show8images();
                    break;
                case DefaultViewType.Twelve:
                    this.TwelveViewIsChecked = true;
                    this.EightViewIsChecked = TwentyFourViewIsChecked = false;
                    this.Show12images();
                    break;
                default:
                    this.TwentyFourViewIsChecked = true;
                    this.EightViewIsChecked = this.TwelveViewIsChecked = false;
                    this.Show24images();
                    break;

            }
        }

        /// <summary>
        /// Keeps ticking until a selected item exists and its thumbnail has loaded, then releases
        /// the timer and scrolls it into view with the current width and row count. Scroll
        /// exceptions are swallowed.
        /// </summary>
        private void _refreshTnTimer_Tick(object sender, EventArgs e)
        {
            TnItem selItem = this.SelectedThumbNailItem;
            if (selItem != null && selItem.ThumbnailLoaded && _refreshTnTimer != null)
            {
                _refreshTnTimer.Stop();
                _refreshTnTimer.Tick -= new EventHandler(_refreshTnTimer_Tick);
                _refreshTnTimer = null;
                try
                {
                    ScrollIntoView(true, _tnWidth, _tnRows);
                }
                catch { }
            }
        }

        /// <summary>
        /// A product or video selection is passed to the typed property by ThumbNailType; the other
        /// typed property keeps its old value. Null clears both, e.g. selecting a video after a
        /// product leaves SelectedThumbNailProduct set.
        /// </summary>
        public TnItem SelectedThumbNailItem
        {
            get
            {
                return _selectedThumbNailItem;
            }
            set
            {
                _selectedThumbNailItem = value;
                if (_selectedThumbNailItem != null)
                {
                    if (_selectedThumbNailItem.ThumbNailType == TnType.Product)
                    {
                        var prod = _selectedThumbNailItem as TnProduct;
                        if (prod != null) SelectedThumbNailProduct = prod;
                    }
                    else if (_selectedThumbNailItem.ThumbNailType == TnType.Video)
                    {
                        var video = _selectedThumbNailItem as TnVideo;
                        if (video != null) SelectedThumbNailVideo = video;
                    }
                }
                else
                {
                    SelectedThumbNailProduct = null;
                    SelectedThumbNailVideo = null;
                }
                RaisePropertyChanged("SelectedThumbNailItem");
            }

        }

        /// <summary>
        /// Setting a product applies auto quantity, refreshes its image, publishes it to State for
        /// editing, updates the upsell helper, and recolors the crop viewer shading.
        /// </summary>
        public TnProduct SelectedThumbNailProduct
        {
            get
            {
                return _selectedThumbNailProduct;
            }
            set
            {
                _selectedThumbNailProduct = value;
                if (_selectedThumbNailProduct != null)
                {
                    // Auto quantity: a zero quantity becomes 1 only when auto-increment is on and
                    // no caller has set _skipAutoIncrement.
                    if (_selectedThumbNailProduct.Quantity == 0 && !_skipAutoIncrement
                        && IsAutoIncrement)
                    {
                        _selectedThumbNailProduct.Quantity = 1;
                    }
                    // The large product image is refreshed while the large-view popup is open;
                    // otherwise the crop image is refreshed.
                    if (LargeViewPopupOpen)
                    {
                        value.RefreshProductImage();
                    }
                    else
                    {
                        value.RefreshCropImage();
                    }

                    // The edit screens read the product through the State keys image-to-edit,
                    // item-to-edit and CURRENTPRODUCTID; a failure setting item-to-edit is
                    // swallowed, and the other two keys are still written.
                    State["image-to-edit"] = this.SelectedThumbNailProduct.GetProductItem.ItemDataSupplier;
                    try
                    {
                        State["item-to-edit"] = this.SelectedThumbNailProduct.GetProductItem;
                    }
                    catch { }
                    State["CURRENTPRODUCTID"] = this.SelectedThumbNailProduct.GetProductItem.ProductID;
                    //This is here for Auto-Quantity, so upsells will stay updated
                    ActiveUpsellHelper.Instance.quantityChanged(_activeGroupIndex, SelectedFolderIndex, _selectedThumbNailProduct.Index, _selectedThumbNailProduct.Quantity);
                    // Each pending skip, counted up by RefreshThumbnailList, uses up one
                    // edit-button rebuild; otherwise the buttons are rebuilt on every selection.
                    if (_skipRefreshEditButtons > 0)
                    {
                        _skipRefreshEditButtons--;
                    }
                    else
                    {
                        this.InitEditButtonControls();
                    }
                    if (this.SelectedThumbNailProduct.ProductItemHasCreative)
                    {

                        this.CropViewerShadingColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
                    }
                    else
                    {
                        ColorKeyToBrushConverter converter = new ColorKeyToBrushConverter();
                        // The background brush comes from the PandE.Background color key through
                        // the converter.
                        this.CropViewerShadingColor = (SolidColorBrush)converter.Convert("PandE.Background", typeof(string), null, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                // Notification is raised even when the value is null.
                RaisePropertyChanged("SelectedThumbNailProduct");
            }
        }


        public TnVideo SelectedThumbNailVideo
        {
            get
            {
                return _selectedThumbNailVideo;
            }
            set
            {
                _selectedThumbNailVideo = value;
                RaisePropertyChanged("SelectedThumbNailVideo");
            }
        }


        /// <summary>
        /// Plain store with no change notification; it is written whenever a selection replaces
        /// another.
        /// </summary>
        public TnItem LastSelectedThumbNailItem
        {
            get
            {
                return _lastSelectedThumbNailItem;
            }
            set
            {
                _lastSelectedThumbNailItem = value;
            }
        }


        /// <summary>
        /// Backed by _defaultProductID.
        /// </summary>
        public string DefaultProductSize
        {
            get
            {
                return _defaultProductID;
            }
            set
            {
                _defaultProductID = value;
                RaisePropertyChanged("DefaultProductSize");
            }
        }

        /// <summary>
        /// Favorite product size UI property for FormPrintsAndEnlargementsXL
        /// </summary>
        public virtual string FavoriteSize1
        {
            // Fetched from the batch configuration on the first read while null, and the error
            // text is discarded. A null result is fetched again on the next read. The setter
            // overrides the cached value.
            get
            {
                if (_favOneProductID == null)
                {
                    string errorString = "";
                    _favOneProductID = _batchConfiguration.GetFavoriteSize1(_enlargementMediaType, this.OutputImmediacy, this.BtcDestination, true,
                        out errorString, this.MyPricingHelper);
                }
                return _favOneProductID;
            }
            set
            {
                _favOneProductID = value;
                RaisePropertyChanged("FavoriteSize1");
            }
        }

        /// <summary>
        /// Favorite product size UI property for FormPrintsAndEnlargementsXL
        /// </summary>
        public virtual string FavoriteSize2
        {
            // Same lazy fetch and caching as FavoriteSize1, for the second favorite size.
            get
            {
                if (_favTwoProductID == null)
                {
                    string errorString = "";
                    _favTwoProductID = _batchConfiguration.GetFavoriteSize2(_enlargementMediaType, this.OutputImmediacy, this.BtcDestination, true,
                        out errorString, this.MyPricingHelper);
                }
                return _favTwoProductID;
            }
            set
            {
                _favTwoProductID = value;
                RaisePropertyChanged("FavoriteSize2");
            }
        }

        public string CurrentProductSize
        {
            get
            {
                return _currentProductSize;
            }
            set
            {
                _currentProductSize = value;
                // Work is done only when the new size differs from the selected product's name;
                // otherwise just the value and its metric/English mirror are updated.
                if (SelectedThumbNailProduct != null && _currentProductSize != SelectedThumbNailProduct.ProductName)
                {
                    try
                    {
                        // Searches the image's batch entries for the requested product ID; j is
                        // left at the match for the lookups below.
                        BatchInformation batchInfo = new BatchInformation(State, ((TnItem)SelectedThumbNailProduct).ProductInstance);
                        bool sizeExists = false;
                        int j = 0;
                        for (; j < batchInfo.Count; j++)
                        {
                            if (batchInfo[j].ProductID == _currentProductSize)
                            {
                                sizeExists = true;
                                break;
                            }
                        }

                        // Existing size: its position is found in the containing batch. In product
                        // mode a zero-quantity entry gets quantity 1 (through the folder thumbnail
                        // for the default batch, or the batch entry otherwise), the totals are
                        // refreshed, and the entry is selected.
                        if (sizeExists)
                        {
                            bool bIsDefaultBatch = false;
                            BatchInformation containingBatch = GetBatchContainingProduct(((TnItem)SelectedThumbNailProduct).ProductInstance, out bIsDefaultBatch);
                            int indx = containingBatch.GetProductInstanceIndex(batchInfo[j]);
                            if (SelectedProductMode)
                            {
                                if (batchInfo[j].Quantity == 0)
                                {
                                    if (bIsDefaultBatch)
                                    {
                                        (((IList)_currentFolderItems)[indx] as TnProduct).Quantity = 1;
                                    }
                                    else
                                    {
                                        batchInfo[j].Quantity = 1;
                                    }
                                    RefreshCartTotals();
                                }
                                this.ProgrammaticallyFindAndSelectThumbnailInSelectedMode(containingBatch[indx].Identifier.InstanceID);

                                // For a non-default batch, the magnify and select commands are
                                // assigned again on the newly selected product.
                                if (!bIsDefaultBatch)
                                {
                                    SelectedThumbNailProduct.MagnifyCommand = MagnifyThumbnailCommand;
                                    SelectedThumbNailProduct.SelectCommand = SelectThumbnailCommand;
                                }
                            }
                            else if (bIsDefaultBatch)
                            {
                                // In the normal view only the default batch's size switches the
                                // thumbnail selection; a size found in another batch selects
                                // nothing here.
                                IList tnList = Thumbnails as IList;
                                SelectedIndexChanged = true;
                                this.SelectThumbnailInProductView(tnList[indx] as TnItem);
                            }
                        }
                        else
                        {
                            // A missing size is added as a new enlargement only while the image
                            // has fewer than MAX_PRODUCTS_PER_IMAGE entries.
                            if (batchInfo.Count < MAX_PRODUCTS_PER_IMAGE)
                            {
                                AddEnlargement(_currentProductSize);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the lookup is logged and does not stop the notification
                        // below.
                        _logger.LogErr("CurrentProductSize:  Index out of Range or NULL ProductInstance:  " + ex);
                    }
                }
                // The metric/English mirror is updated on every set, even when nothing is
                // selected.
                this.MetricOrEnglishCurrentProductSize = _currentProductSize;
                RaisePropertyChanged("CurrentProductSize");
            }
        }



        /// <summary>
        /// Outside product mode and the folder tab view, a changed size starts a background resize
        /// of all thumbnails; in those two views only the field is stored.
        /// </summary>
        public string CurrentDefaultProductSize
        {
            get
            {
                return _currentDefaultProductSize;
            }
            set
            {
                if (!SelectedProductMode && StateView != FORM_STATE_VIEWS.FolderTabView)
                {

                    if (value != null && Thumbnails != null && _currentBatch != null)
                    {
                        // The worker also runs when the value matches the stored field but the
                        // batch's default differs, which is the case StateView triggers on
                        // entering ProductView.
                        if (value != _currentDefaultProductSize || !_currentBatch.DefaultProduct.Equals(value))
                        {
                            ArrayList args = new ArrayList();
                            // The busy overlay is switched to determinate progress at 0 before the
                            // worker starts, and the completion handler returns it to
                            // indeterminate.
                            this.IndeterminateProgress = false;
                            BusyMessage = MediaSupport.Instance.GetTextString("Common.PreparingImages");
                            ViewBusy = true;
                            ProgressValue = 0;
                            _backgroundWorker = new BackgroundWorker();
                            _backgroundWorker.WorkerReportsProgress = true;
                            _backgroundWorker.WorkerSupportsCancellation = true;
                            _backgroundWorker.ProgressChanged += ProgressChanged;
                            _backgroundWorker.DoWork += ChangeDefaultProductSizes;
                            _backgroundWorker.RunWorkerCompleted += ChangeDefaultProductSizesCompleted;

                            args.Add(value);
                            _backgroundWorker.RunWorkerAsync(args);
                        }
                    }
                    // The batch default, and the default-product State entry if it already exists,
                    // are updated right away while the worker is still running.
                    if (_currentBatch != null && State != null)
                    {
                        _currentBatch.DefaultProduct = value;
                    }
                    if (State != null && State.Contains("default-product"))
                    {
                        State["default-product"] = value;

                    }
                }
                _currentDefaultProductSize = value;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It copies the thumbnails into _tsThumbnails, then swaps the
        /// size of zero-quantity products in that copy.
        /// </summary>
        private void ChangeDefaultProductSizes(object sender, DoWorkEventArgs args)
        {
            IList tnList = this.Thumbnails as IList;
            int listSize = tnList.Count;
            string newSize = (string)(args.Argument as ArrayList)[0];

            try
            {

                // Unselected zero-quantity selectable products are flagged as loaded in the copy;
                // RefreshThumbnailList resets the flag for zero-quantity products when it copies
                // them back.
                _tsThumbnails = new ThreadSafeObservableCollection<TnItem>();
                foreach (TnItem item in tnList)
                {
                    if (item is TnProduct && item.Selectable && item.Quantity == 0 && item.ThumbnailSelected == false)
                    {
                        item.ThumbnailLoaded = true;
                    }

                    _tsThumbnails.Add(item);
                }

                for (int i = 0; i < listSize; i++)
                {
                    // Cancellation from StopProgressBar is checked before each item, so the loop
                    // stops at the next item.
                    if (_backgroundWorker.CancellationPending)
                    {
                        break;
                    }
                    TnItem tnit = tnList[i] as TnItem;
                    if (tnit.ThumbNailType == TnType.Product && tnit.Selectable)
                    {
                        BatchInformation batchInfo = new BatchInformation(State, tnit.ProductInstance);
                        //Change product id
                        if (tnit != null && tnit.Quantity == 0 && batchInfo.Count == 1)
                        {
                            // The selected thumbnail is not changed on this thread; it is saved
                            // for RefreshThumbnailList to resize on the UI thread.
                            if (tnit.ThumbnailSelected || _currentBatch.SelectedIndex == i)
                            {
                                SaveSelectedThumbnailProductSize(tnit);
                            }
                            else
                            {
                                ChangeThumbnailProductSize(tnit, newSize, true);
                            }
                        }
                        else if (tnit != null && tnit.Quantity == 0 && batchInfo.Count > 1)
                        {
                            bool hasProductId = false;
                            for (int j = 0; j < batchInfo.Count; j++)
                            {
                                if (batchInfo[j].ProductID.ToString().Equals(newSize))
                                {
                                    hasProductId = true;
                                }
                            }
                            if (!hasProductId && _savedSelectedProduct == null)
                            {
                                if (tnit.ThumbnailSelected || _currentBatch.SelectedIndex == i)
                                {
                                    SaveSelectedThumbnailProductSize(tnit);
                                }
                                else
                                {
                                    ChangeThumbnailProductSize(tnit, newSize, true);
                                }
                            }
                        }
                    }
                    // The item index is reported as the progress value; ProgressChanged converts
                    // it into a percentage of the batch count.
                    _backgroundWorker.ReportProgress(i, (object)null);
                }

            }
            catch (Exception)
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Converts the reported index to a percentage, e.g. index 250 in a batch of 1000 gives 25.
        /// Batches over 1000 also show "index / total" in the busy text. An empty batch makes the
        /// conversion throw, which is logged.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                double progress = Convert.ToDouble(e.ProgressPercentage);
                double total = Convert.ToDouble(_currentBatch.Count);
                int newProgressValue = Convert.ToInt32(Math.Round((progress / total) * 100));
                if (newProgressValue != this.ProgressValue)
                {
                    this.ProgressValue = newProgressValue;
                }
                if (_currentBatch != null && _currentBatch.Count > 1000)
                {
                    this.BusyMessage = MediaSupport.Instance.GetTextString("Common.PreparingImages") + "       " + progress + " / " + total;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Progress Changed:  " + ex);
            }


        }

        /// <summary>
        /// Stops the progress bar.
        /// </summary>
        public void StopProgressBar()
        {
            // Cancellation only takes effect at the next loop item; the busy view is cleared at
            // once, and the completion handler still runs.
            if (_backgroundWorker != null && _backgroundWorker.IsBusy)
            {
                _backgroundWorker.CancelAsync();
            }
            ViewBusy = false;
        }

        /// <summary>
        /// Unhooks and disposes the worker and resets progress, then always calls
        /// RefreshThumbnailList, even if cleanup threw.
        /// </summary>
        private void ChangeDefaultProductSizesCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            try
            {
                _backgroundWorker.DoWork -= ChangeDefaultProductSizes;
                _backgroundWorker.RunWorkerCompleted -= ChangeDefaultProductSizesCompleted;
                _backgroundWorker.ProgressChanged -= ProgressChanged;
                _backgroundWorker.Dispose();
                _backgroundWorker = null;
                this.IndeterminateProgress = true;
                this.ProgressValue = 0;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Background Worker Complted issue:  " + ex);
            }

            RefreshThumbnailList();
        }

        /// <summary>
        /// Runs on the UI thread after the worker. It moves the worked copy back into the live
        /// list, applies the deferred resize of the selected product, and clears the busy view.
        /// </summary>
        private void RefreshThumbnailList()
        {
            //final screen refresh
            try
            {
                IList tnList = this.Thumbnails as IList;
                if (_tsThumbnails != null)
                {
                    // Appending each copy and removing the head rotates the whole list. [A,B,C]
                    // with copies [A',B',C'] becomes [A',B',C'] after three passes, which requires
                    // both lists to have the same count.
                    foreach (TnItem item in _tsThumbnails)
                    {
                        if (item is TnProduct && item.Selectable && item.Quantity == 0)
                        {
                            item.ThumbnailLoaded = false;
                        }
                        tnList.Add(item);
                        tnList.RemoveAt(0);
                    }
                    _tsThumbnails.Clear();
                    _tsThumbnails = null;
                }
                // The saved selected product is resized on the live list while SelectedIndex is
                // cleared. The index is then restored with one edit-button rebuild skipped and
                // auto-increment suppressed; _skipAutoIncrement is left set afterwards.
                if (_savedSelectedProduct != null)
                {
                    _skipRefreshEditButtons++;
                    int idx = this.SelectedIndex;
                    this.SelectedIndex = -1;
                    ChangeThumbnailProductSize(_savedSelectedProduct, this.CurrentDefaultProductSize, false);
                    _skipAutoIncrement = true;
                    this.SelectedIndex = idx;
                    _savedSelectedProduct = null;
                }
                else if (this.SelectedThumbNailProduct != null)
                {
                    SelectedThumbNailProduct.RefreshImage();
                }
                RefreshThumbnails();
                ViewBusy = false;
            }
            catch (Exception ex)
            {
                _logger.LogErr("RefreshThumbnailList issue:  " + ex);
            }
        }

        private void SaveSelectedThumbnailProductSize(TnItem tnItem)
        {
            // Only the reference to tnItem is kept; the newly constructed item is replaced at
            // once.
            _savedSelectedProduct = new TnItem();
            _savedSelectedProduct = tnItem;
        }

        /// <summary>
        /// Adds the new size to the batch and receives a position, e.g. 5. It fetches the thumbnail
        /// at that position, stores it at index 4 in the worker copy or the live list, then deletes
        /// batch product 4. Any failure is logged with the size-not-found message.
        /// </summary>
        private void ChangeThumbnailProductSize(TnItem tnItem, string newSize, bool isThreadSafe)
        {
            int newPriceInstance = 0;
            TnProduct tnp = null;
            MoreSizesProductModel newPmodel = null;
            try
            {
                newPmodel = ProductSizesList[newSize];
                newPriceInstance = _currentBatch.AddNewDefaultProductEnlargement(tnItem.ProdInstanceID, newSize, newPmodel.Destination, newPmodel.ServiceLevel);
                tnp = ((IList<object>)_thumbnailProvider.FetchRange(newPriceInstance, 1))[0] as TnProduct;
                tnp.Index = newPriceInstance - 1;
                tnp.LargeVersion = _useLargeThumbnails;
                if (isThreadSafe)
                {
                    _tsThumbnails[newPriceInstance - 1] = tnp;
                }
                else
                {
                    ((IList)Thumbnails)[newPriceInstance - 1] = tnp;
                }
                _currentBatch.DeleteProduct(newPriceInstance - 1);
                tnp.ThumbnailSelected = false;
            }
            catch
            {
                _logger.LogErr("ChangeThumbnailProductSize(TnItem tnItem, string newSize):  newSize not found in ProductSizesList.");
            }
        }

        public string Categories
        {
            get; set;
        }
    }

}
