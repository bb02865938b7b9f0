using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.CompositionXL.Common;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Calendar;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The calendar composition controller's members its other piece uses: the task's calendar product and its
    /// prints (the pages the page tray shows, the one being edited), the page editor (WPFVisualLayout) and the
    /// layout controller over the calendar's own layouts, the picture tray (the task's selected set, used pictures
    /// hidden on demand), the background helper of the calendar themes and textures, and what the view's
    /// interface (FormCalendarComposition.IController) and the trays' interfaces ask of it.
    /// </summary>
    public partial class FormCalendarCompositionController
    {
        /// <summary>The tray pictures' rendering; the view drags a picture by it.</summary>
        private const string PICTURE_TRAY_RENDERING = "selectedset";
        private const string PAGE_COMPOSITION_INFO_KEY = "calendar-page-composition-info";
        private const uint MAX_BACKGROUND_DIMENSION = 1000;
        private const uint MAX_PICTURE_DIMENSION = 600;

        private ICalendarProductInstance _calendarProductInstance;
        private List<PageCompositionInfo> _pageCompositionInfoList = new List<PageCompositionInfo>();
        private readonly List<SelectionImageViewModel> _selectedSetList = new List<SelectionImageViewModel>();
        private ImageSetThumbnailCache _selectedSetCache;
        private int _firstTrayImage;
        private int _currentPageIndex;
        private object _currentPrintModel;
        private ViewDuplexCalendarPage _pageMode = ViewDuplexCalendarPage.EditsVisible;
        private WPFVisualLayout _wpfVisualLayoutEditor;
        private CalendarBackgroundHelper _backgroundHelper;
        private bool _hideUsedPictures;
        private bool _showCoverTip;
        private int _selectedLayoutIndex = -1;

        public FormCalendarCompositionController(Navigator navigator)
            : base(navigator)
        {
            hq = new Velneto.RetailPlatform.Logging.LoggingHelper("FormCalendarCompositionController");
            Pages = new ObservableCollection<object>();
            SelectedSet = new ObservableCollection<object>();
        }

        #region Entering the page

        /// <summary>The task's calendar product, its prints, their compositions, the background helper and the picture tray.</summary>
        public override void EnteringForm()
        {
            InitializeMIKE();
            _calendarProductInstance = null;
            if (_mike != null && !string.IsNullOrEmpty(ProductIdentifier))
            {
                _calendarProductInstance = _mike.GetProducts(ProductIdentifier, ApplicationName).OfType<ICalendarProductInstance>().FirstOrDefault();
            }
            if (_calendarProductInstance == null)
            {
                hq.LogErr("The task has no calendar product {0}", ProductIdentifier);
                return;
            }
            if (string.IsNullOrEmpty(_productDestination))
                _productDestination = _calendarProductInstance.ProductDestination;

            CreatePages();
            InitializePageCompositionInfo();
            if (_backgroundHelper == null)
            {
                _backgroundHelper = new CalendarBackgroundHelper(State);
                _backgroundHelper.BackgroundSelection += BackgroundHelper_BackgroundSelection;
            }
            InitializeSelectedSet();
        }

        /// <summary>After the page's graphics are loaded: the layout controller, and the first print in the editor.</summary>
        public void EnteringForm2()
        {
            if (_calendarProductInstance == null)
                return;
            SetupLayoutController();
            ShowPrint(CurrentPrintModel ?? Pages.FirstOrDefault());
        }

        public void ShowProgress(int percentDone)
        {
            BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
            IndeterminateProgress = false;
            ProgressValue = percentDone;
            ViewBusy = true;
        }

        #endregion

        #region The calendar and its prints

        /// <summary>The prints the page tray shows: a CalendarPageViewModel a page, a DuplexCalendarPageViewModel a print of a duplex calendar.</summary>
        public ObservableCollection<object> Pages { get; private set; }

        public bool IsDuplexProduct
        {
            get { return _calendarProductInstance != null && _calendarProductInstance.Calendar != null && _calendarProductInstance.IsDuplex; }
        }

        public bool IsDesktopDisplay
        {
            get { return _calendarProductInstance != null && _calendarProductInstance.IsDesktop; }
        }

        /// <summary>The calendar page being edited.</summary>
        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
            private set
            {
                _currentPageIndex = value;
                RaisePropertyChanged("CurrentPageIndex");
            }
        }

        public ICalendarPage CurrentCalendarPage
        {
            get { return _calendarProductInstance != null ? _calendarProductInstance.GetCalendarPage(CurrentPageIndex) : null; }
        }

        /// <summary>The print shown in the editor (a page, or a duplex print whose top page is edited).</summary>
        public object CurrentPrintModel
        {
            get { return _currentPrintModel; }
            set
            {
                _currentPrintModel = value;
                CalendarPageViewModel page = PageOfPrint(value);
                if (page != null && page.Page != null)
                    CurrentPageIndex = page.Page.PageIndex;
                RaisePropertyChanged("CurrentPrintModel");
            }
        }

        /// <summary>What the page shows of a duplex print; the view moves its editor panel when it changes.</summary>
        public ViewDuplexCalendarPage PageMode
        {
            get { return _pageMode; }
            set
            {
                if (_pageMode == value)
                    return;
                _pageMode = value;
                RaisePropertyChanged("PageMode");
                AnimateEditorPanel?.Invoke();
            }
        }

        public bool ShowCoverTip
        {
            get { return _showCoverTip; }
            set
            {
                _showCoverTip = value;
                RaisePropertyChanged("ShowCoverTip");
            }
        }

        /// <summary>A page a print; a duplex calendar's prints take their pictures on their top page.</summary>
        private void CreatePages()
        {
            Pages.Clear();
            for (int i = 0; i < _calendarProductInstance.NumberofPagesInProduct; i++)
            {
                ICalendarPage page = _calendarProductInstance.GetCalendarPage(i);
                if (page == null)
                    continue;
                CalendarPageViewModel pageModel = new CalendarPageViewModel(page);
                if (IsDuplexProduct)
                    Pages.Add(new DuplexCalendarPageViewModel(pageModel));
                else
                    Pages.Add(pageModel);
            }
            _currentPrintModel = null;
        }

        /// <summary>The pages' backgrounds and layouts, kept in the task state (crash recovery restores them).</summary>
        private void InitializePageCompositionInfo()
        {
            List<PageCompositionInfo> infos = State.Contains(PAGE_COMPOSITION_INFO_KEY) ? State[PAGE_COMPOSITION_INFO_KEY] as List<PageCompositionInfo> : null;
            if (infos == null)
                infos = new List<PageCompositionInfo>();
            while (infos.Count < _calendarProductInstance.NumberofPagesInProduct)
                infos.Add(new PageCompositionInfo());
            _pageCompositionInfoList = infos;
            State[PAGE_COMPOSITION_INFO_KEY] = infos;
        }

        private static CalendarPageViewModel PageOfPrint(object printModel)
        {
            if (printModel is DuplexCalendarPageViewModel)
                return ((DuplexCalendarPageViewModel)printModel).TopPage;
            return printModel as CalendarPageViewModel;
        }

        /// <summary>The print of the page tray that holds the calendar page.</summary>
        private object PrintOfPage(int pageIndex)
        {
            return Pages.FirstOrDefault(p => PageOfPrint(p) != null && PageOfPrint(p).Page != null && PageOfPrint(p).Page.PageIndex == pageIndex);
        }

        /// <summary>Puts the print into the editor: its page becomes the calendar's current page.</summary>
        private void ShowPrint(object printModel)
        {
            if (printModel == null || _calendarProductInstance == null)
                return;
            CurrentPrintModel = printModel;
            _calendarProductInstance.CurrentPageIndex = CurrentPageIndex;
            PageCompositionInfo info = _pageCompositionInfoList[CurrentPageIndex];
            _selectedLayoutIndex = info.StyleInfo.SelectedLayoutIndex;
            RaisePropertyChanged("SelectedLayoutIndex");
            if (_backgroundHelper != null)
                _backgroundHelper.BackgroundInfo = info.BackgroundInfo;
            if (MyLayoutController != null)
            {
                SetupLayoutController();
                GetSelectedLayoutTitle();
            }
            RefreshWPFVisualLayoutEditor();
        }

        /// <summary>A print of the page tray was tapped: it goes into the editor.</summary>
        public void PageTapped(object model)
        {
            CalendarPageViewModel page = PageOfPrint(model);
            object print = Pages.Contains(model) ? model : (page != null && page.Page != null ? PrintOfPage(page.Page.PageIndex) : null);
            if (print != null && print != CurrentPrintModel)
                ShowPrint(print);
        }

        /// <summary>The previous (-1) or next (+1) print goes into the editor.</summary>
        public void ChangePage(int change)
        {
            int index = Pages.IndexOf(CurrentPrintModel) + change;
            if (index >= 0 && index < Pages.Count)
                ShowPrint(Pages[index]);
        }

        /// <summary>The page tray shows the print afresh (its thumbnail is drawn again).</summary>
        private void RefreshPageThumbnail(object printModel, bool isAsync)
        {
            int index = Pages.IndexOf(printModel);
            if (index < 0)
                return;
            Action refresh = () =>
            {
                if (index < Pages.Count && Pages[index] == printModel)
                    Pages[index] = printModel;
            };
            if (isAsync)
                WpfGuiUtils.ApplicationDispatcher.BeginInvoke(refresh);
            else
                refresh();
        }

        #endregion

        #region Pictures of the pages

        /// <summary>Set while a picture of the page is being replaced.</summary>
        public bool EditButtonPressed { get; set; }

        public bool CanAddPictureToPage(CalendarPageViewModel pageToUpdate)
        {
            if (pageToUpdate == null || pageToUpdate.Page == null || pageToUpdate.IsBackCover || _calendarProductInstance == null)
                return false;
            int pictures = _calendarProductInstance.GetProductItemsForPage(pageToUpdate.Page.PageIndex).Count(item => item != null);
            return pictures < pageToUpdate.Page.MaxNumInputs;
        }

        /// <summary>The item of the page made from the input source (null if the page has none).</summary>
        public IProductItem FindItemWithSource(int pageIndex, IInputSource inputSource)
        {
            if (inputSource == null || _calendarProductInstance == null)
                return null;
            return _calendarProductInstance.GetProductItemsForPage(pageIndex).FirstOrDefault(item => item != null && item.InputSourceID != null
                && item.InputSourceID.SourceID == inputSource.Identifier.SourceID);
        }

        /// <summary>The item of the page whose product edits have the unique ID (null if the page has none).</summary>
        public IProductItem FindItemWithProductEditsID(int pageIndex, string uniqueID)
        {
            if (_calendarProductInstance == null)
                return null;
            return _calendarProductInstance.GetProductItemsForPage(pageIndex).FirstOrDefault(item => item != null && item.ItemDataSupplier is ProductEdits
                && ((ProductEdits)item.ItemDataSupplier).UniqueID == uniqueID);
        }

        /// <summary>
        /// Puts a picture of the tray (SelectionImageViewModel), or one taken from the editor (VisualLayoutElement),
        /// onto the page of the print: a new item of the calendar.
        /// </summary>
        public IProductItem AddImageToPage(object pageToUpdate, object image)
        {
            CalendarPageViewModel page = PageOfPrint(pageToUpdate);
            SelectionImageViewModel selectionImage = image as SelectionImageViewModel;
            if (selectionImage == null && image is VisualLayoutElement && ((VisualLayoutElement)image).ProductInputImage != null)
                selectionImage = FindSelectionImageWithInputSourceID(((VisualLayoutElement)image).ProductInputImage.UniqueID);
            if (page == null || page.Page == null || selectionImage == null || _calendarProductInstance == null)
                return null;

            ShowProgress();
            IProductItem productItem = null;
            try
            {
                int pageIndex = page.Page.PageIndex;
                productItem = _mike.CreateItem(null, selectionImage.InputSource, "Write1toDisk", _productDestination, ApplicationName);
                _calendarProductInstance.AddProductItemToPage(pageIndex, productItem);
                UpdateLayoutsAndGUI(pageIndex, true, selectionImage, productItem);
            }
            catch (Exception ex)
            {
                hq.LogErr("Error adding image to page: {0}", ex);
            }
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => HideProgress()));
            return productItem;
        }

        /// <summary>A picture of the tray was tapped: it goes onto the page being edited when the page has room for it.</summary>
        public void ImageTapped(SelectionImageViewModel image)
        {
            CalendarPageViewModel page = PageOfPrint(CurrentPrintModel);
            if (image == null || page == null || page.Page == null || page.IsBackCover)
                return;
            if (FindItemWithSource(page.Page.PageIndex, image.InputSource) != null)
            {
                ShowMessage(new MessageBoxModel { ContentText = MediaSupport.Instance.GetTextString("FormPhotoBookCompositionXL.PictureAlreadyOnPage") });
            }
            else if (!CanAddPictureToPage(page))
            {
                ShowMessage(new MessageBoxModel
                {
                    ContentText = MediaSupport.Instance.GetTextStringSubst("FormPhotoBookCompositionXL.TooManyImages", new[] { page.Page.MaxNumInputs.ToString() })
                });
            }
            else
            {
                AddImageToPage(CurrentPrintModel, image);
            }
        }

        /// <summary>The picture chosen in the editor leaves the page.</summary>
        public void DoDeleteCurrentPicture()
        {
            if (WPFVisualLayoutEditor != null && WPFVisualLayoutEditor.SelectedElement != null)
                RemoveImageFromPage(WPFVisualLayoutEditor.SelectedElement);
        }

        /// <summary>
        /// After a picture came onto (imageAdded) or left a page: the picture's use count in the tray, the page's
        /// layout and editor (the current page), the print's thumbnail, the tray of unused pictures and the crash data.
        /// </summary>
        private void UpdateLayoutsAndGUI(int pageIndex, bool imageAdded, object image, IProductItem item)
        {
            SelectionImageViewModel selectionImage = image as SelectionImageViewModel;
            if (selectionImage == null && image is VisualLayoutElement && ((VisualLayoutElement)image).ProductInputImage != null)
                selectionImage = FindSelectionImageWithInputSourceID(((VisualLayoutElement)image).ProductInputImage.UniqueID);
            if (selectionImage != null)
            {
                int useCount;
                selectionImage.IsUsedInProduct = ImageUsedInProduct(selectionImage.InputSource, out useCount);
                selectionImage.UseCount = useCount;
                selectionImage.ShowUseCount = (useCount > 1);
            }

            if (pageIndex == CurrentPageIndex)
            {
                SetupLayoutController();
                GetSelectedLayoutTitle();
                _pageCompositionInfoList[pageIndex].StyleInfo.SelectedLayoutTitle = SelectedLayoutTitle;
                RefreshWPFVisualLayoutEditor();
                if (imageAdded && item != null && item.ItemDataSupplier is ProductEdits && WPFVisualLayoutEditor != null)
                    WPFVisualLayoutEditor.SetSelectedElement(((ProductEdits)item.ItemDataSupplier).UniqueID);
            }
            RefreshPageThumbnail(PrintOfPage(pageIndex), true);

            if (HideUsedPictures)
                RefreshSelectedSetCache();
            UpdateCrashRecoveryData();
        }

        #endregion

        #region The page editor and its layout

        public LayoutController MyLayoutController { get; set; }

        /// <summary>The view's page editor; given, it shows the page being edited.</summary>
        public WPFVisualLayout WPFVisualLayoutEditor
        {
            get { return _wpfVisualLayoutEditor; }
            set
            {
                _wpfVisualLayoutEditor = value;
                if (value != null)
                    RefreshWPFVisualLayoutEditor();
            }
        }

        /// <summary>The layout style of the page being edited.</summary>
        private string SelectedStyleIdName
        {
            get { return CurrentCalendarPage != null ? ((ISpecialtyPage)CurrentCalendarPage).LayoutStyleID : null; }
        }

        /// <summary>The title of the layout of the page being edited (GetSelectedLayoutTitle).</summary>
        public string SelectedLayoutTitle { get; private set; }

        public int SelectedLayoutIndex
        {
            get { return _selectedLayoutIndex; }
            set
            {
                _selectedLayoutIndex = value;
                if (CurrentPageIndex < _pageCompositionInfoList.Count)
                    _pageCompositionInfoList[CurrentPageIndex].StyleInfo.SelectedLayoutIndex = value;
                RaisePropertyChanged("SelectedLayoutIndex");
            }
        }

        /// <summary>The layout controller over the calendar's own layouts, on the layout of the page being edited.</summary>
        private void SetupLayoutController()
        {
            if (_calendarProductInstance == null || _calendarProductInstance.Calendar == null)
                return;
            if (MyLayoutController == null)
            {
                MyLayoutController = new LayoutController(_calendarProductInstance.Calendar.NGLULayoutSelector);
                MyLayoutController.WPFVisualLayoutEditor = WPFVisualLayoutEditor;
            }
            MyLayoutController.CurrentPage = CurrentPageIndex + 1;
            MyLayoutController.GetPageLayout(CurrentPageIndex);
        }

        /// <summary>The title of the page's layout: the layout controller's layout of the page, else the page's own.</summary>
        private void GetSelectedLayoutTitle()
        {
            string title = null;
            if (MyLayoutController != null)
            {
                MyLayoutController.GetPageLayout(CurrentPageIndex);
                if (MyLayoutController.Currentlayout != null)
                    title = MyLayoutController.Currentlayout.Title;
            }
            if (string.IsNullOrEmpty(title) && CurrentCalendarPage != null)
                title = ((ISpecialtyPage)CurrentCalendarPage).LayoutIdentifier;
            SelectedLayoutTitle = title;
            RaisePropertyChanged("SelectedLayoutTitle");
        }

        /// <summary>
        /// The editor shows the page being edited: the page without its pictures as the background, and a picture
        /// element (that can be dragged and swapped) at each hole holding a picture.
        /// </summary>
        private void RefreshWPFVisualLayoutEditor()
        {
            WPFVisualLayout editor = WPFVisualLayoutEditor;
            ICalendarPage page = CurrentCalendarPage;
            if (editor == null || page == null)
                return;
            try
            {
                editor.Reset();
                double width = ((ISpecialtyPage)page).PageWidth;
                double height = ((ISpecialtyPage)page).PageHeight;
                editor.CanvasWidth = width;
                editor.CanvasHeight = height;
                editor.SetEditorScale("Fill");
                editor.AllowSwappingElements = true;

                System.Drawing.Image background = page.GetPreviewImageWithoutInputs(MAX_BACKGROUND_DIMENSION, MAX_BACKGROUND_DIMENSION);
                if (background != null)
                {
                    editor.BackgroundImageSource(WpfGuiUtils.ConvertImageToBitmapSource(background), 1.0);
                    background.Dispose();
                }

                foreach (IProductInputHole hole in page.Holes)
                {
                    ProductEdits edits = hole.Input as ProductEdits;
                    if (!hole.IsForAnImage || edits == null)
                        continue;
                    Roi roi = hole.InputNormalizedRoi;
                    VisualLayoutElement element = new VisualLayoutElement
                    {
                        ProductInputImage = edits,
                        ProductId = edits.UniqueID,
                        SourceWidth = roi.Width * width,
                        SourceHeight = roi.Height * height,
                        XPos = roi.XLoc * width,
                        YPos = roi.YLoc * height,
                        Rotation = hole.RotationAngle
                    };
                    element.Image = ImageProcessingHelper.RenderImage("calendarPagePicture", edits, MAX_PICTURE_DIMENSION, ImageSize.Preview, 0, null);
                    editor.Data.Add(element);
                }
            }
            catch (Exception ex)
            {
                hq.LogErr("Error refreshing the calendar page editor: {0}", ex);
            }
        }

        /// <summary>The layout tray's style options carry no style of their own (StyleOptionsViewModel): the page keeps its layout.</summary>
        public void LayoutStyleSelected(StyleOptionsViewModel styleOptionsViewModel)
        {
        }

        /// <summary>The layout tray's tiles carry no layout of their own (ChickletViewModel): the page keeps its layout.</summary>
        public void LayoutSelected(ChickletViewModel chickletViewModel)
        {
        }

        #endregion

        #region Picture tray (the task's selected set)

        /// <summary>The pictures the tray shows (SelectionImageViewModel): the selected set, without the used ones while those are hidden.</summary>
        public ObservableCollection<object> SelectedSet { get; private set; }

        public bool HideUsedPictures
        {
            get { return _hideUsedPictures; }
            set
            {
                _hideUsedPictures = value;
                RaisePropertyChanged("HideUsedPictures");
                RefreshSelectedSetCache();
            }
        }

        public event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;

        /// <summary>The tray's pictures: the sources of the task's selected set ("SelectedImageSetID").</summary>
        private void InitializeSelectedSet()
        {
            _selectedSetList.Clear();
            if (_mike != null && State.Contains("SelectedImageSetID"))
            {
                ISelectedSet set = _mike.GetSelectedSet((SelectedSetIdentifier)State["SelectedImageSetID"]);
                if (set != null)
                {
                    foreach (IInputSource source in set.InputSourcesInSet)
                    {
                        SelectionImageViewModel image = new SelectionImageViewModel(source, source.Identifier.ToString(), PICTURE_TRAY_RENDERING);
                        int useCount;
                        image.IsUsedInProduct = ImageUsedInProduct(source, out useCount);
                        image.UseCount = useCount;
                        image.ShowUseCount = (useCount > 1);
                        _selectedSetList.Add(image);
                    }
                }
            }
            RefreshSelectedSetCache();
            if (State.Contains("addMorePictures"))
            {
                State.Remove("addMorePictures");
                ScrollPictureTrayToEnd?.Invoke();
            }
        }

        /// <summary>The tray shows the selected set again (without the used pictures while those are hidden), with a new thumbnail cache.</summary>
        private void RefreshSelectedSetCache()
        {
            SelectedSet.Clear();
            List<ImageDataViewModel> images = new List<ImageDataViewModel>();
            foreach (SelectionImageViewModel image in _selectedSetList)
            {
                if (HideUsedPictures && image.IsUsedInProduct)
                    continue;
                SelectedSet.Add(image);
                images.Add(image);
            }
            if (_selectedSetCache != null)
            {
                _selectedSetCache.Dispose();
                _selectedSetCache = null;
            }
            if (images.Count > 0)
                _selectedSetCache = new ImageSetThumbnailCache(images, PICTURE_TRAY_RENDERING, 150, false, 8, 1, 1, Math.Min(_firstTrayImage, images.Count - 1), 1, null);
        }

        public void SetFirstImage(int firstImageIndex)
        {
            _firstTrayImage = firstImageIndex;
            if (_selectedSetCache != null)
                _selectedSetCache.FirstImage = firstImageIndex;
        }

        public void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex)
        {
            _firstTrayImage = firstImageIndex;
            if (_selectedSetCache != null)
                _selectedSetCache.SetScrollModeWindowSize(numThumbsVisible, 1, 1, firstImageIndex);
        }

        /// <summary>The calendar's backgrounds (themes, textures) come whole from the background helper: no thumbnail cache to move.</summary>
        public void SetBackgroundCacheFirstImage(ThumbnailCacheType cacheType, int firstImageIndex)
        {
        }

        /// <summary>The calendar's backgrounds (themes, textures) come whole from the background helper: no thumbnail cache to size.</summary>
        public void SetBackgroundCacheScrollModeWindowSize(ThumbnailCacheType cacheType, int thumbsVisible, int firstImageIndex)
        {
        }

        #endregion

        #region Backgrounds

        public CalendarBackgroundHelper BackgroundHelper
        {
            get { return _backgroundHelper; }
        }

        public bool CanChangeBackground
        {
            get { return _backgroundHelper != null && CurrentCalendarPage != null; }
        }

        public void BackgroundStyleTapped(object style)
        {
            if (_backgroundHelper != null)
                _backgroundHelper.StyleTapped(style);
        }

        /// <summary>A theme design or a texture of the background tray was tapped: the helper makes it the page's background.</summary>
        public void BackgroundTapped(object model)
        {
            if (_backgroundHelper == null)
                return;
            if (model is DesignBackgroundViewModel)
                _backgroundHelper.DesignSelected((DesignBackgroundViewModel)model);
            else if (model is TextureBackgroundViewModel)
                _backgroundHelper.TextureTapped((TextureBackgroundViewModel)model);
        }

        /// <summary>The grid background tray's models carry no background of their own (GridBackgroundViewModel): the grid keeps its background.</summary>
        public void GridBackgroundTapped(GridBackgroundViewModel model)
        {
        }

        /// <summary>The grid style tray's models carry no style of their own (GridStyleViewModel): the grid keeps its style.</summary>
        public void GridStyleTapped(GridStyleViewModel model)
        {
        }

        /// <summary>The helper's chosen background becomes the background of the page being edited.</summary>
        private void BackgroundHelper_BackgroundSelection(PageBackgroundInfo pageBackgroundInfo)
        {
            ICalendarPage page = CurrentCalendarPage;
            if (page == null || pageBackgroundInfo == null)
                return;
            _pageCompositionInfoList[CurrentPageIndex].BackgroundInfo = pageBackgroundInfo;
            page.Background = pageBackgroundInfo.Background;
            ((ISpecialtyPage)page).BackgroundUserTint = pageBackgroundInfo.TextureTint != System.Drawing.Color.Transparent ? pageBackgroundInfo.TextureTint : (System.Drawing.Color?)null;
            RefreshWPFVisualLayoutEditor();
            RefreshPageThumbnail(CurrentPrintModel, true);
            UpdateCrashRecoveryData();
        }

        #endregion

        #region View events

        public event AnimateEditorPanelHandler AnimateEditorPanel;
        public event ChangeBackgroundStartedHandler ChangeBackgroundStarted;
        public event ChangeBackgroundEndedHandler ChangeBackgroundEnded;
        public event ChangeLayoutStartedHandler ChangeLayoutStarted;
        public event ChangeLayoutEndedHandler ChangeLayoutEnded;

        #endregion
    }
}
