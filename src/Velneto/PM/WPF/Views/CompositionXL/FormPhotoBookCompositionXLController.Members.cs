/*
 * Keeps the state of the XL photo book composition screen and links the book's pages, the page
 * editors, the picture tray and the background tray. EnteringForm takes the page sets and each
 * page's style and background from State, or builds them anew. EnteringForm2 runs once the view
 * has handed over its editors and shows the first page set that has a standard page. LeavingForm
 * and ContinueToReview write the page sets and per-page info back to State. Adding, removing or
 * replacing a picture changes the book item first, then redraws the editors and thumbnails.
 * _pageCompositionInfoList lines up with book page indexes, so deleting a page also removes its
 * entry there.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Styles;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The XL photo book composition controller's members its other pieces use: the page sets of the book and the
    /// page being edited (its index, type, holes, layout style and layout), the page editors of the page set (the
    /// layout editors of the standard pages, the composition editors of the covers and the title page) and their
    /// layout controllers, the picture tray (the task's selected set), the background helper of the book's themes,
    /// and what the view's interface (FormPhotoBookCompositionXL.IController) and the trays' interfaces ask of it.
    /// </summary>
    public partial class FormPhotoBookCompositionXLController
    {
        /// <summary>The tray pictures' rendering; the view drags a picture by it.</summary>
        private const string PICTURE_TRAY_RENDERING = "selectedset";
        /// <summary>
        /// State key for the per-page style and background list. The list is written both on entry
        /// and on leaving, so the same list object is shared between State and the controller while
        /// the task runs.
        /// </summary>
        private const string PAGE_COMPOSITION_INFO_KEY = "photobook-page-composition-info";
        /// <summary>
        /// State key for the page set list. EnteringForm reads it, and LeavingForm and
        /// ContinueToReview write a List copy to it, so the cast on the next entry succeeds.
        /// </summary>
        private const string PAGE_SETS_KEY = "photobook-page-sets";
        /// <summary>
        /// Passed as the size limit when each page picture is drawn into the layout editor in
        /// RefreshWPFVisualLayoutEditor.
        /// </summary>
        private const uint MAX_BACKGROUND_DIMENSION = 1000;

        /// <summary>One render of a page's composition at a time (the preview and the editor's layer changes).</summary>
        private static readonly object _renderLock = new object();

        /// <summary>
        /// Entry i belongs to book page i. RemovePage removes the matching entry, and every reader
        /// checks the index against Count before using it.
        /// </summary>
        private List<PageCompositionInfo> _pageCompositionInfoList = new List<PageCompositionInfo>();
        /// <summary>
        /// The full tray source list. SelectedSet is built from it and leaves out used pictures
        /// while HideUsedPictures is on.
        /// </summary>
        private readonly List<SelectionImageViewModel> _selectedSetList = new List<SelectionImageViewModel>();
        /// <summary>
        /// Disposed and rebuilt on each RefreshSelectedSetCache. It stays null while the tray shows
        /// no pictures.
        /// </summary>
        private ImageSetThumbnailCache _selectedSetCache;
        /// <summary>
        /// The tray's scroll position, kept so a rebuilt cache starts where the view was. It is
        /// clamped to the last shown picture when the cache is rebuilt.
        /// </summary>
        private int _firstTrayImage;
        /// <summary>
        /// The only page model with IsSelected set to true; SetCurrentPage clears the flag on the
        /// previous page.
        /// </summary>
        private PhotoBookPageViewModel _currentPageModel;
        /// <summary>
        /// Book index of the shown page set's left page, or -1 when that side has no product page.
        /// </summary>
        private int _currentLeftPageIndex = -1;
        private int _currentRightPageIndex = -1;
        private PhotoBookBackgroundHelper _backgroundHelper;
        private bool _hideUsedPictures;
        /// <summary>
        /// While true, the editor refreshes return at once; EnteringForm sets it back to false.
        /// </summary>
        private bool _startingOver;
        private bool _isFirstEntry = true;
        /// <summary>
        /// Set by the layout controller's UI event after it changes a page's pictures.
        /// </summary>
        private bool _updateImageSelection;
        /// <summary>
        /// Copied from the background helper on each entry.
        /// </summary>
        private bool _allowBackgroundLayoutRegions;
        /// <summary>
        /// Backs ActionEnabled. It starts true, so review is allowed until the view turns it off.
        /// </summary>
        private bool _reviewButtonEnabled = true;
        private bool _changeBackgroundTrayOpen;
        /// <summary>
        /// These three mirror the current page's PageStyleInfo and are reloaded by SetCurrentPage.
        /// A layout index of -1 means no layout is chosen, and LayoutSelected then applies nothing.
        /// </summary>
        private string _selectedStyleID;
        private string _selectedLayoutTitle;
        private int _selectedLayoutIndex = -1;
        /// <summary>
        /// The text edit button starts hidden.
        /// </summary>
        private Visibility _floatingEditTextButtonVisible = Visibility.Collapsed;
        private bool _canEditImage;
        private string _addTextButtonText;

        // the composition editor of a cover or the title page: its active holes and selected layers (left, right side)
        private int _wpfImaCompositionEditorActiveImageHole;
        private int _wpfImaCompositionEditorActiveImageHoleRight;
        private int _wpfImaCompositionCurrentSelectedImageLayerLeft;
        private int _wpfImaCompositionCurrentSelectedImageLayerRight;
        private bool _holeSelectionInProcess;
        private bool _selectingImageHole;
        private bool _currentSideIsLeft;
        /// <summary>
        /// Both images are disposed and set to null in ClearOutEverything.
        /// </summary>
        private Image _titleBackground;
        private Bitmap bmp;
        private PhotoBookHelper.CutOutHelper _cutout;
        /// <summary>
        /// -1 means no layer is highlighted.
        /// </summary>
        private int _cutoutHighlightLayer = -1;
        private double maxScale = 1;
        private double width;
        private double height;

        /// <summary>
        /// SelectedSet is created here, so it exists before any entry. ClearOutEverything only
        /// clears it and never replaces it, which keeps the view's binding on the same collection.
        /// </summary>
        public FormPhotoBookCompositionXLController(Navigator navigator)
            : base(navigator)
        {
            // hq and _logger refer to the same logger.
            hq = new LoggingHelper("FormPhotoBookCompositionXLController");
            _logger = hq;
            SelectedSet = new ObservableCollection<object>();
        }

        #region Entering and leaving

        /// <summary>
        /// The task's book (base), its page sets (kept in State by the theme selection, else made anew), each page's
        /// layout style and background (kept in State while the task runs) and the picture tray.
        /// </summary>
        public override void EnteringForm()
        {
            base.EnteringForm();
            // A start-over from an earlier run must not keep blocking the editor refreshes.
            _startingOver = false;
            // Set anew on each entry.
            _isFirstEntry = true;

            // The "as" cast gives null when the key is missing or holds another type. Only then,
            // and only when there is a book, are page sets built anew.
            List<PhotoBookPageSetViewModel> pageSets = State[PAGE_SETS_KEY] as List<PhotoBookPageSetViewModel>;
            if (pageSets == null && _pbProdInstance != null)
            {
                pageSets = CreatePageSets();
            }
            // After this PageSets is never null; it is an empty collection when there is neither a
            // kept list nor a book.
            PageSets = new ObservableCollection<PhotoBookPageSetViewModel>(pageSets ?? new List<PhotoBookPageSetViewModel>());

            // Must run before EnteringForm2 calls ShowPageSet, because SetCurrentPage reads the
            // style and background of the current page from this list.
            InitializePageCompositionInfo();

            // A new helper is made on each entry. Its event is unhooked in LeavingForm, and the
            // helper is disposed in ClearOutEverything.
            _backgroundHelper = new PhotoBookBackgroundHelper(State);
            _allowBackgroundLayoutRegions = _backgroundHelper.AllowBackgroundLayoutRegion;
            _backgroundHelper.BackgroundSelection += BackgroundHelper_BackgroundSelection;

            // Runs after the page setup, because the tray's use counts are read from the book's
            // current items.
            InitializeSelectedSet();
        }

        /// <summary>The page editors are the view's now (PreEnteringForm): their layout controllers, and the first page set.</summary>
        public void EnteringForm2()
        {
            // Without a book there are no layout controllers and no page set is shown.
            if (_pbProdInstance == null)
                return;
            // Each side gets its own controller on the book's layout selector, so left and right
            // pages keep their own current layout.
            LeftLayoutController = new LayoutController(_pbProdInstance.PhotoBook.NGLULayoutSelector);
            RightLayoutController = new LayoutController(_pbProdInstance.PhotoBook.NGLULayoutSelector);
            SetupWPFVisualLayoutEditor(WPFVisualLayoutEditorLeftPage);
            SetupWPFVisualLayoutEditor(WPFVisualLayoutEditorRightPage);
            // Either composition editor may be missing; each one that exists reports layer changes
            // to this controller until LeavingForm.
            if (WPFImaCompositionEditorLeftPage != null)
                WPFImaCompositionEditorLeftPage.LayerChanged += WpfImaCompositionEditor_LayerChanged;
            if (WPFImaCompositionEditorRightPage != null)
                WPFImaCompositionEditorRightPage.LayerChanged += WpfImaCompositionEditor_LayerChanged;
            // FirstStandardPageSetIndex gives -1 when there are no page sets, and 0 when no set
            // holds a standard page.
            ShowPageSet(FirstStandardPageSetIndex());
        }

        public void LeavingForm()
        {
            // Rendering stops before the handlers are unhooked and the page sets are saved.
            StopRenderingPageSets(ImageSize.ScreenRes);
            if (WPFImaCompositionEditorLeftPage != null)
                WPFImaCompositionEditorLeftPage.LayerChanged -= WpfImaCompositionEditor_LayerChanged;
            if (WPFImaCompositionEditorRightPage != null)
                WPFImaCompositionEditorRightPage.LayerChanged -= WpfImaCompositionEditor_LayerChanged;
            // Either controller may be null, for example after ClearOutEverything.
            foreach (LayoutController layoutController in new[] { LeftLayoutController, RightLayoutController })
            {
                // Delegates compare equal by target and method, so removing a new UpdateUI
                // instance removes the existing subscription.
                if (layoutController != null)
                    layoutController.UpdateUIEvent -= new UpdateUI(LayoutController_UpdateUIEvent);
            }
            if (_backgroundHelper != null)
                _backgroundHelper.BackgroundSelection -= BackgroundHelper_BackgroundSelection;
            // ToList stores a List, which is what EnteringForm's "as" cast expects.
            if (PageSets != null)
                State[PAGE_SETS_KEY] = PageSets.ToList();
            State[PAGE_COMPOSITION_INFO_KEY] = _pageCompositionInfoList;
        }

        /// <summary>The view goes: what the editors and the tray hold is let go.</summary>
        public void ClearOutEverything()
        {
            // The cache, the images and the helper are disposed here; the controllers and editors
            // are only dropped. After this, the editor methods skip their work through their null
            // checks until the view sets the editors again and EnteringForm2 runs.
            if (_selectedSetCache != null)
            {
                _selectedSetCache.Dispose();
                _selectedSetCache = null;
            }
            _selectedSetList.Clear();
            SelectedSet.Clear();
            if (_titleBackground != null)
            {
                _titleBackground.Dispose();
                _titleBackground = null;
            }
            if (bmp != null)
            {
                bmp.Dispose();
                bmp = null;
            }
            if (_backgroundHelper != null)
            {
                _backgroundHelper.Dispose();
                _backgroundHelper = null;
            }
            WPFVisualLayoutEditorLeftPage = null;
            WPFVisualLayoutEditorRightPage = null;
            WPFImaCompositionEditorLeftPage = null;
            WPFImaCompositionEditorRightPage = null;
            LeftLayoutController = null;
            RightLayoutController = null;
        }

        /// <summary>Each page's layout style and background: kept in State while the task runs, else the page's own style.</summary>
        private void InitializePageCompositionInfo()
        {
            // A kept list is reused as it stands, including any entries beyond the current page
            // count.
            List<PageCompositionInfo> kept = State[PAGE_COMPOSITION_INFO_KEY] as List<PageCompositionInfo>;
            // With no book the page count is 0, so nothing is added to the list.
            int pageCount = _pbProdInstance != null ? _pbProdInstance.NumberofPagesInProduct : 0;
            _pageCompositionInfoList = kept ?? new List<PageCompositionInfo>();
            // Pads the list up to the page count. For example, with 10 kept entries and 12 pages,
            // entries for pages 10 and 11 are added. Count is used as the index of the next page.
            while (_pageCompositionInfoList.Count < pageCount)
            {
                PageCompositionInfo info = new PageCompositionInfo();
                IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(_pageCompositionInfoList.Count);
                // Uses the page's own layout style, or the default style when the page is missing
                // or has an empty style id.
                info.StyleInfo.SelectedStyleID = page != null && !String.IsNullOrEmpty(page.LayoutStyleID) ? page.LayoutStyleID : GetDefaultLayoutStyleID();
                _pageCompositionInfoList.Add(info);
            }
            // Stores the same list object, so later changes to it also show in State.
            State[PAGE_COMPOSITION_INFO_KEY] = _pageCompositionInfoList;
        }

        public bool StartingOver
        {
            get { return _startingOver; }
            set { _startingOver = value; }
        }

        public bool MediaRemoved { get; set; }

        public bool IsDuplex
        {
            // Returns the _isDuplex field from the controller's other part.
            get { return _isDuplex; }
        }

        public override bool ActionEnabled
        {
            get { return _reviewButtonEnabled; }
        }

        /// <summary>Review (continue) waits until the pictures are in the editors.</summary>
        public void EnableReviewButton(bool enable)
        {
            _reviewButtonEnabled = enable;
            // The view reads ActionEnabled again on this notification.
            RaisePropertyChanged("ActionEnabled");
        }

        public void ShowProgress(int percentDone)
        {
            // ProgressValue is set before the parameterless overload runs.
            ProgressValue = percentDone;
            ShowProgress();
        }

        /// <summary>Review: a book with empty pages asks first whether to keep or to delete them (EmptyPagesFound).</summary>
        public override void HandleAction()
        {
            // Only when the view subscribes to EmptyPagesFound does review wait. The view then
            // calls KeepEmptyPages or DeleteEmptyPages, and with no subscriber review goes on at
            // once.
            if (EmptyStandardPageIndexes().Count > 0 && EmptyPagesFound != null)
            {
                EmptyPagesFound();
                return;
            }
            ContinueToReview();
        }

        public void KeepEmptyPages()
        {
            ContinueToReview();
        }

        public void DeleteEmptyPages()
        {
            List<int> emptyPages = EmptyStandardPageIndexes();
            // Deletes from the highest index down, because removing a page shifts later indexes.
            // For example, with empty pages 3 and 7, removing 3 first would move page 7 to 6.
            for (int i = emptyPages.Count - 1; i >= 0; i--)
            {
                RemovePage(emptyPages[i]);
            }
            ContinueToReview();
        }

        private void ContinueToReview()
        {
            // Order matters: rendering stops, the page sets are saved, crash recovery data is
            // written, and only then does base.HandleAction move on.
            StopRenderingPageSets(ImageSize.ScreenRes);
            if (PageSets != null)
                State[PAGE_SETS_KEY] = PageSets.ToList();
            UpdateCrashRecoveryData();
            base.HandleAction();
        }

        /// <summary>The standard pages of the book that hold no picture.</summary>
        private List<int> EmptyStandardPageIndexes()
        {
            List<int> emptyPages = new List<int>();
            if (_pbProdInstance == null)
                return emptyPages;
            for (int i = 0; i < _pbProdInstance.NumberofPagesInProduct; i++)
            {
                IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);
                // Only Standard pages count; covers and the title page are never reported as
                // empty. A page is empty when none of its holes has an input.
                if (page != null && page.PageType == PhotoBookPageType.Standard && !page.Holes.Any(h => h.Input != null))
                    emptyPages.Add(i);
            }
            return emptyPages;
        }

        #endregion

        #region Page sets and the page being edited

        public bool CanPrev
        {
            // CurrentPageSetIndex is -1 when there are no page sets, so CanPrev is then false.
            get { return CurrentPageSetIndex > 0; }
        }

        public bool CanNext
        {
            // With 5 page sets, CanNext is true up to index 3.
            get { return PageSets != null && CurrentPageSetIndex < PageSets.Count - 1; }
        }

        public void PrevPageSet()
        {
            if (CanPrev)
                ShowPageSet(CurrentPageSetIndex - 1);
        }

        public void NextPageSet()
        {
            if (CanNext)
                ShowPageSet(CurrentPageSetIndex + 1);
        }

        private int FirstStandardPageSetIndex()
        {
            // Returns -1 when there are no page sets at all.
            if (PageSets == null || PageSets.Count == 0)
                return -1;
            for (int i = 0; i < PageSets.Count; i++)
            {
                // A set qualifies when either of its pages is a standard page.
                if ((PageSets[i].LeftPage != null && PageSets[i].LeftPage.IsStandardPage) ||
                    (PageSets[i].RightPage != null && PageSets[i].RightPage.IsStandardPage))
                    return i;
            }
            // When no set holds a standard page, the first set is used.
            return 0;
        }

        /// <summary>The page set is shown in the editors; its right page (else its left one) is the page being edited.</summary>
        private void ShowPageSet(int pageSetIndex)
        {
            // The index is stored first, and CurrentPageSet is read after it.
            CurrentPageSetIndex = pageSetIndex;
            PhotoBookPageSetViewModel pageSet = CurrentPageSet;
            // Each side's book index, or -1 when the side or its product page is missing.
            _currentLeftPageIndex = pageSet != null && pageSet.LeftPage != null && pageSet.LeftPage.Page != null ? pageSet.LeftPage.Page.PageIndex : -1;
            _currentRightPageIndex = pageSet != null && pageSet.RightPage != null && pageSet.RightPage.Page != null ? pageSet.RightPage.Page.PageIndex : -1;
            PhotoBookPageViewModel page = null;
            if (pageSet != null)
            {
                // The right page wins when it has a product page; otherwise the left page is
                // edited, which may be null.
                page = (pageSet.RightPage != null && pageSet.RightPage.Page != null ? pageSet.RightPage : pageSet.LeftPage) as PhotoBookPageViewModel;
            }
            // The current page and its style fields are set before the editors are refreshed and
            // the set is rendered. After that come the CanPrev and CanNext notifications and
            // PageSetChanged.
            SetCurrentPage(page);
            RefreshPageSetEditors();
            RenderPageSet(pageSet, ImageSize.ScreenRes);
            RaisePropertyChanged("CanPrev");
            RaisePropertyChanged("CanNext");
            if (PageSetChanged != null)
                PageSetChanged(pageSet);
        }

        public void PageTapped(IPhotoBookPageViewModel pageViewModel)
        {
            PhotoBookPageViewModel page = pageViewModel as PhotoBookPageViewModel;
            // Taps on the page already being edited, or on a model without a product page, change
            // nothing.
            if (page == null || page.Page == null || page == _currentPageModel)
                return;
            // A page from another set first switches sets. ShowPageSet picks that set's right or
            // left page, and the SetCurrentPage call below then makes the tapped page current.
            if (pageViewModel.PageSetIndex != CurrentPageSetIndex && PageSets != null)
            {
                // Finds the set by reference to the tapped model; when none matches, the shown set
                // stays and only the current page changes.
                int pageSetIndex = PageSets.ToList().FindIndex(s => s.LeftPage == pageViewModel || s.RightPage == pageViewModel);
                if (pageSetIndex >= 0)
                    ShowPageSet(pageSetIndex);
            }
            SetCurrentPage(page);
            // Only standard pages select their first picture in the layout editor.
            if (page.IsStandardPage && WPFVisualLayoutEditor != null)
                SelectImageOnPage(WPFVisualLayoutEditor, CurrentPageIndex);
        }

        /// <summary>The page becomes the page being edited: its layout style and layout are the selected ones.</summary>
        private void SetCurrentPage(PhotoBookPageViewModel page)
        {
            // The previous page's selection flag is cleared before the new page is stored.
            if (_currentPageModel != null)
                _currentPageModel.IsSelected = false;
            _currentPageModel = page;
            if (page != null)
            {
                page.IsSelected = true;
                // Covers take their type from the display type. Other pages take it from their
                // product page, and when there is none CurrentPageType keeps its last value.
                if (page.PageType == PhotoBookDisplayPageType.FrontCover)
                    CurrentPageType = PhotoBookPageType.PhotoBookCover;
                else if (page.PageType == PhotoBookDisplayPageType.BackCover)
                    CurrentPageType = PhotoBookPageType.BackCover;
                else if (page.Page != null)
                    CurrentPageType = page.Page.PageType;
            }
            // CurrentStyleInfo now reads the new page's entry through CurrentPageIndex. When there
            // is none, the style fields become null and -1.
            PageStyleInfo styleInfo = CurrentStyleInfo;
            _selectedStyleID = styleInfo != null ? styleInfo.SelectedStyleID : null;
            _selectedLayoutTitle = styleInfo != null ? styleInfo.SelectedLayoutTitle : null;
            _selectedLayoutIndex = styleInfo != null ? styleInfo.SelectedLayoutIndex : -1;
            RaisePropertyChanged("CurrentPageModel");
            RaisePropertyChanged("SelectedLayoutIndex");
            // The helper works on the stored background of the new page, when the list has an
            // entry for it.
            if (_backgroundHelper != null && CurrentPageIndex >= 0 && CurrentPageIndex < _pageCompositionInfoList.Count)
                _backgroundHelper.BackgroundInfo = _pageCompositionInfoList[CurrentPageIndex].BackgroundInfo;
            if (PageChanged != null)
                PageChanged(page);
        }

        /// <summary>Each page of the page set in its editor: a standard page in its layout editor, a cover or title page in its composition editor.</summary>
        private void RefreshPageSetEditors()
        {
            PhotoBookPageSetViewModel pageSet = CurrentPageSet;
            // Skipped while starting over and when no page set is shown.
            if (pageSet == null || _startingOver)
                return;
            RefreshPageEditor(pageSet.LeftPage as PhotoBookPageViewModel, WPFVisualLayoutEditorLeftPage, LeftLayoutController, WPFImaCompositionEditorLeftPage);
            RefreshPageEditor(pageSet.RightPage as PhotoBookPageViewModel, WPFVisualLayoutEditorRightPage, RightLayoutController, WPFImaCompositionEditorRightPage);
        }

        private void RefreshPageEditor(PhotoBookPageViewModel page, WPFVisualLayout layoutEditor, LayoutController layoutController, WpfImaCompositionEditor compositionEditor)
        {
            if (page == null || page.Page == null)
                return;
            // A standard page needs both its layout editor and its controller. Other pages use the
            // composition editor of their side.
            if (page.IsStandardPage)
            {
                if (layoutEditor != null && layoutController != null)
                    ResetWPFVisualLayoutEditor(layoutEditor, layoutController, page);
            }
            else if (compositionEditor != null)
            {
                // The hole rectangles and angles are set before the composition editor is reset
                // with the page.
                DetermineCurrentPageHoleInfo(page);
                ResetWPFImaCompositionEditor(compositionEditor, page);
            }
        }

        public PhotoBookPageViewModel CurrentPageModel
        {
            get { return _currentPageModel; }
        }

        /// <summary>The book's index of the page being edited (-1: none).</summary>
        private int CurrentPageIndex
        {
            // -1 when no page is current or the model has no product page. Most per-page lookups
            // check this value first.
            get { return _currentPageModel != null && _currentPageModel.Page != null ? _currentPageModel.Page.PageIndex : -1; }
        }

        /// <summary>The page the composition editor previews: the page being edited.</summary>
        private int CurrentPreviewPage
        {
            get { return CurrentPageIndex; }
        }

        private PhotoBookPageType CurrentPageType { get; set; }

        /// <summary>
        /// Looked up in the book by index, while GetMyPhotoBookPage returns the model's own Page
        /// object.
        /// </summary>
        private IPhotoBookPage CurrentPhotoBookPage
        {
            get { return _pbProdInstance != null && CurrentPageIndex >= 0 ? _pbProdInstance.GetPhotoBookPage(CurrentPageIndex) : null; }
        }

        /// <summary>The product page of the page being edited (a cover's own page for the covers).</summary>
        private IPhotoBookPage GetMyPhotoBookPage()
        {
            return _currentPageModel != null ? _currentPageModel.Page : null;
        }

        /// <summary>
        /// False when no page is current, so the right-side editors and controller are picked then.
        /// </summary>
        private bool CurrentPageIsLeft
        {
            get { return _currentPageModel != null && _currentPageModel.IsLeftPage; }
        }

        /// <summary>The layout editor of the page being edited.</summary>
        private WPFVisualLayout WPFVisualLayoutEditor
        {
            get { return CurrentPageIsLeft ? WPFVisualLayoutEditorLeftPage : WPFVisualLayoutEditorRightPage; }
        }

        /// <summary>The composition editor (covers, title page) of the page being edited.</summary>
        private WpfImaCompositionEditor WPFImaCompositionEditor
        {
            get { return CurrentPageIsLeft ? WPFImaCompositionEditorLeftPage : WPFImaCompositionEditorRightPage; }
        }

        /// <summary>The layout controller of the page being edited.</summary>
        private LayoutController MyLayoutController
        {
            get { return CurrentPageIsLeft ? LeftLayoutController : RightLayoutController; }
        }

        public LayoutController LeftLayoutController { get; set; }
        public LayoutController RightLayoutController { get; set; }
        public WPFVisualLayout WPFVisualLayoutEditorLeftPage { get; set; }
        public WPFVisualLayout WPFVisualLayoutEditorRightPage { get; set; }
        public WpfImaCompositionEditor WPFImaCompositionEditorLeftPage { get; set; }
        public WpfImaCompositionEditor WPFImaCompositionEditorRightPage { get; set; }

        /// <summary>The page set's page images (and thumbnails) are rendered again.</summary>
        private void RefreshCurrentPageSetImages()
        {
            PhotoBookPageSetViewModel pageSet = CurrentPageSet;
            if (pageSet == null)
                return;
            // Both sides of the set are refreshed.
            foreach (IPhotoBookPageViewModel page in new[] { pageSet.LeftPage, pageSet.RightPage })
            {
                // Only standard and CTS pages have their image and thumbnail drawn again.
                if (page != null && (page.IsStandardPage || page.IsCTSPage))
                {
                    page.RefreshPageImage();
                    page.RefreshPageThumbnailImage();
                }
            }
        }

        /// <summary>A page of the book is deleted: its page set and its layout and background go with it.</summary>
        public void DeletePage(PhotoBookPageViewModel pageViewModel)
        {
            // Nothing happens for pages the model marks as not deletable.
            if (pageViewModel == null || pageViewModel.Page == null || !pageViewModel.CanDelete)
                return;
            // The set index is saved before the removal rebuilds PageSets. It is then clamped:
            // with 5 sets shown at index 4, after the deletion 4 remain and set 3 is shown.
            int pageSetIndex = CurrentPageSetIndex;
            RemovePage(pageViewModel.Page.PageIndex);
            ShowPageSet(Math.Min(pageSetIndex, PageSets.Count - 1));
            UpdateCrashRecoveryData();
        }

        private void RemovePage(int pageIndex)
        {
            // The page's items leave the book before the page itself is removed.
            foreach (IProductItem item in GetProductItemsInPage(pageIndex))
            {
                if (item != null)
                    _pbProdInstance.RemoveProductItemFromBook(item, true);
            }
            _pbProdInstance.RemovePageAt(pageIndex);
            // Keeps the per-page list aligned with book indexes; the entries of later pages move
            // down by one, like the pages.
            if (pageIndex < _pageCompositionInfoList.Count)
                _pageCompositionInfoList.RemoveAt(pageIndex);
            // The sets are rebuilt from the old list and the removed index.
            PageSets = new ObservableCollection<PhotoBookPageSetViewModel>(RebuildPageSets(PageSets.ToList(), pageIndex));
            // Pictures that were on the page may now be used less often or not at all.
            RefreshSelectedSetUseCounts();
        }

        #endregion

        #region Pictures on the pages

        /// <summary>A tapped tray picture goes onto the page being edited.</summary>
        public void ImageTapped(SelectionImageViewModel image)
        {
            // Does nothing when the page has no room for another picture.
            if (image != null && _currentPageModel != null && CanAddPictureToPage(_currentPageModel))
                AddImageToPage(_currentPageModel, image);
        }

        /// <summary>A standard page takes pictures while its layouts have room; a cover or title page while a hole is empty.</summary>
        public bool CanAddPictureToPage(PhotoBookPageViewModel pageToUpdate)
        {
            if (pageToUpdate == null || pageToUpdate.Page == null)
                return false;
            // Counts the holes that already hold an input.
            int pictures = pageToUpdate.Page.Holes.Count(h => h.Input != null);
            if (pageToUpdate.IsStandardPage)
            {
                LayoutController layoutController = pageToUpdate.IsLeftPage ? LeftLayoutController : RightLayoutController;
                // A standard page is limited by its side's controller's maximum images per page,
                // and has no limit when that controller is missing.
                return layoutController == null || pictures < layoutController.MaxNumImagesPerPage();
            }
            // Other pages take pictures while a hole is empty. For example, a cover with 2 holes
            // and 1 picture can take one more.
            return pictures < pageToUpdate.Page.Holes.Count;
        }

        /// <summary>The picture (a tray picture or a picture of another page) becomes a new item of the book on the page.</summary>
        public IProductItem AddImageToPage(PhotoBookPageViewModel pageToUpdate, object image, bool selectPageToUpdated = true)
        {
            if (pageToUpdate == null || pageToUpdate.Page == null || _pbProdInstance == null)
                return null;
            IInputSource source = null;
            // A tray picture gives its source directly. A layout element is mapped back to its
            // tray picture through its picture edits' id.
            if (image is SelectionImageViewModel)
            {
                source = ((SelectionImageViewModel)image).InputSource;
            }
            else if (image is VisualLayoutElement)
            {
                SelectionImageViewModel selectionImage = FindSelectionImageWithInputSourceID(((VisualLayoutElement)image).ProductInputImage.UniqueID);
                source = selectionImage != null ? selectionImage.InputSource : null;
            }
            // An unknown object or an unmatched element adds nothing and returns null.
            if (source == null)
                return null;
            int pageIndex = pageToUpdate.Page.PageIndex;
            // A new item is made on each call, so one source can sit on several pages; the tray
            // then shows its use count.
            IProductItem item = _mike.CreateItem(null, source, _currentProductID, _productDestination, _applicationName);
            _pbProdInstance.AddProductItemToPage(pageIndex, item, -1);
            // The page is made current only when asked. ReplaceImageInPage passes false so the
            // selection stays where it is.
            if (selectPageToUpdated && pageToUpdate != _currentPageModel)
                PageTapped(pageToUpdate);
            // Layouts and the editors are updated before the page set's images are rendered again.
            UpdateLayoutsAndGUI(pageIndex, true, image, item);
            RefreshCurrentPageSetImages();
            return item;
        }

        /// <summary>The element's picture leaves its page (and the book).</summary>
        public void RemoveImageFromPage(VisualLayoutElement element)
        {
            // Works only on the page being edited.
            if (element == null || element.ProductInputImage == null || CurrentPageIndex < 0)
                return;
            int pageIndex = CurrentPageIndex;
            // The element's picture edits id finds its item; when no item has that id, nothing
            // changes.
            IProductItem item = FindItemWithProductEditsID(pageIndex, element.ProductInputImage.UniqueID);
            if (item == null)
                return;
            // The item is removed from the book before it is deleted.
            _pbProdInstance.RemoveProductItemFromBook(item, true);
            _mike.DeleteItem(item);
            UpdateLayoutsAndGUI(pageIndex, false, element, null);
            RefreshCurrentPageSetImages();
        }

        /// <summary>The picture takes the place of the page's picture of that id.</summary>
        public void ReplaceImageInPage(PhotoBookPageViewModel pageToUpdate, object elementToAdd, string imageToRemoveID)
        {
            if (pageToUpdate == null || pageToUpdate.Page == null)
                return;
            // When no item has that id, nothing is removed, and the call just adds the picture.
            IProductItem itemToRemove = FindItemWithProductEditsID(pageToUpdate.Page.PageIndex, imageToRemoveID);
            if (itemToRemove != null)
            {
                _pbProdInstance.RemoveProductItemFromBook(itemToRemove, true);
                _mike.DeleteItem(itemToRemove);
            }
            AddImageToPage(pageToUpdate, elementToAdd, false);
        }

        /// <summary>The picture goes into the CTS page's (single) hole in place of its picture.</summary>
        public void ReplaceImageOnCTSPage(PhotoBookPageViewModel pageToUpdate, SelectionImageViewModel imageToAdd)
        {
            if (pageToUpdate == null || pageToUpdate.Page == null || imageToAdd == null)
                return;
            int pageIndex = pageToUpdate.Page.PageIndex;
            // Every item of the page is removed and deleted, then the new one is added at position
            // 0.
            foreach (IProductItem old in GetProductItemsInPage(pageIndex))
            {
                if (old != null)
                {
                    _pbProdInstance.RemoveProductItemFromBook(old, true);
                    _mike.DeleteItem(old);
                }
            }
            IProductItem item = _mike.CreateItem(null, imageToAdd.InputSource, _currentProductID, _productDestination, _applicationName);
            _pbProdInstance.AddProductItemToPage(pageIndex, item, 0);
            UpdateLayoutsAndGUI(pageIndex, true, imageToAdd, item);
            RefreshCurrentPageSetImages();
        }

        public IProductItem[] GetProductItemsInPage(int pageIndex)
        {
            IProductItem[] items = _pbProdInstance != null ? _pbProdInstance.GetProductItemsForPage(pageIndex) : null;
            // Never returns null, so callers can enumerate the result directly.
            return items ?? new IProductItem[0];
        }

        public IProductItem FindItemWithProductEditsID(int pageIndex, string uniqueID)
        {
            return GetProductItemsInPage(pageIndex).FirstOrDefault(item => HasProductEditsID(item, uniqueID));
        }

        public IProductItem FindItemWithSource(int pageIndex, IInputSource inputSource)
        {
            if (inputSource == null)
                return null;
            // Identifiers are compared by their string forms; items without a source id never
            // match.
            return GetProductItemsInPage(pageIndex).FirstOrDefault(item =>
                item != null && item.InputSourceID != null && String.Equals(item.InputSourceID.ToString(), inputSource.Identifier.ToString()));
        }

        /// <summary>The book's item whose picture edits have that id (a page's picture or a page's picture background).</summary>
        private IProductItem FindItemWithProductEditsIDInBook(string uniqueID)
        {
            // Searches every item of the book, not just one page.
            IProductItem[] items = _pbProdInstance != null ? _pbProdInstance.GetProductItems() : null;
            return items == null ? null : items.FirstOrDefault(item => HasProductEditsID(item, uniqueID));
        }

        private static bool HasProductEditsID(IProductItem item, string uniqueID)
        {
            // Only items whose supplier is ProductEdits can match. The static String.Equals also
            // accepts null ids.
            ProductEdits edits = item != null ? item.ItemDataSupplier as ProductEdits : null;
            return edits != null && String.Equals(edits.UniqueID, uniqueID);
        }

        /// <summary>How many pages of the book have that picture as their background.</summary>
        private int GetBackgroundUserImageUseCount(string uniqueID)
        {
            int useCount = 0;
            // The loop condition also checks for a missing book, so with no book the count is 0.
            for (int i = 0; _pbProdInstance != null && i < _pbProdInstance.NumberofPagesInProduct; i++)
            {
                IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);
                if (page != null && page.BackgroundUserImage != null && String.Equals(page.BackgroundUserImage.UniqueID, uniqueID))
                    useCount++;
            }
            return useCount;
        }

        #endregion

        #region Layout editors of the standard pages

        /// <summary>
        /// The editor shows the page's pictures as laid out (its background stays): a picture element at each hole
        /// holding a picture; the layout controller's editor is that one.
        /// </summary>
        private void RefreshWPFVisualLayoutEditor(WPFVisualLayout wpfVisualLayoutEditor, LayoutController layoutController, PhotoBookPageViewModel pageModel)
        {
            if (_startingOver || wpfVisualLayoutEditor == null || layoutController == null || pageModel == null || pageModel.Page == null)
                return;
            // The controller is bound to the editor it will change.
            if (layoutController.WPFVisualLayoutEditor != wpfVisualLayoutEditor)
                layoutController.WPFVisualLayoutEditor = wpfVisualLayoutEditor;
            try
            {
                double pageWidth = pageModel.Page.PageWidth;
                double pageHeight = pageModel.Page.PageHeight;
                // The editor's data is rebuilt from the page's holes each time.
                wpfVisualLayoutEditor.Data.Clear();
                foreach (IProductInputHole hole in pageModel.Page.Holes)
                {
                    ProductEdits edits = hole.Input as ProductEdits;
                    // Skips holes that are not for an image or hold no picture edits.
                    if (!hole.IsForAnImage || edits == null)
                        continue;
                    // Normalized hole coordinates are scaled to the page size. For example, XLoc
                    // 0.25 and Width 0.5 on an 800-wide page give XPos 200 and a width of 400.
                    Roi roi = hole.InputNormalizedRoi;
                    VisualLayoutElement element = new VisualLayoutElement
                    {
                        ProductInputImage = edits,
                        ProductId = edits.UniqueID,
                        SourceWidth = roi.Width * pageWidth,
                        SourceHeight = roi.Height * pageHeight,
                        XPos = roi.XLoc * pageWidth,
                        YPos = roi.YLoc * pageHeight,
                        Rotation = hole.RotationAngle
                    };
                    element.Image = ImageProcessingHelper.RenderImage("photoBookPagePicture", edits, MAX_BACKGROUND_DIMENSION, ImageSize.Preview, 0, null);
                    wpfVisualLayoutEditor.Data.Add(element);
                }
                // The scale is updated once, after every element is added.
                wpfVisualLayoutEditor.UpdateScale();
            }
            catch (Exception ex)
            {
                // An error is logged, and the editor may keep only the elements added before it.
                // The thumbnail below is refreshed either way.
                _logger.LogErr("Error refreshing the photo book page editor: {0}", ex);
            }
            pageModel.RefreshPageThumbnailImage();
        }

        /// <summary>The editor selects the page's first picture.</summary>
        private void SelectImageOnPage(WPFVisualLayout wpfVisualLayoutEditor, int pageIndex)
        {
            if (wpfVisualLayoutEditor == null)
                return;
            // Takes the page's first item whose supplier is ProductEdits; a page without one keeps
            // the editor's selection as it is.
            IProductItem first = GetProductItemsInPage(pageIndex).FirstOrDefault(item => item != null && item.ItemDataSupplier is ProductEdits);
            if (first != null)
                wpfVisualLayoutEditor.SetSelectedElement(((ProductEdits)first.ItemDataSupplier).UniqueID);
        }

        /// <summary>The layout controller changed the page's pictures: the page set's images show it.</summary>
        private bool LayoutController_UpdateUIEvent(string[] productIds)
        {
            // The set images are redrawn and crash recovery data is written before RefreshUI lets
            // the view update.
            _updateImageSelection = true;
            RefreshCurrentPageSetImages();
            UpdateCrashRecoveryData();
            if (RefreshUI != null)
                RefreshUI();
            return true;
        }

        public string SelectedStyleID
        {
            get { return _selectedStyleID; }
            set
            {
                // The style id is written through to the current page's stored style, so it
                // survives page changes.
                _selectedStyleID = value;
                if (CurrentStyleInfo != null)
                    CurrentStyleInfo.SelectedStyleID = value;
                RaisePropertyChanged("SelectedStyleID");
            }
        }

        public string SelectedLayoutTitle
        {
            get { return _selectedLayoutTitle; }
            set
            {
                // Only LayoutSelected stores the title and index in the page's style info.
                _selectedLayoutTitle = value;
                RaisePropertyChanged("SelectedLayoutTitle");
            }
        }

        public int SelectedLayoutIndex
        {
            get { return _selectedLayoutIndex; }
            set
            {
                _selectedLayoutIndex = value;
                RaisePropertyChanged("SelectedLayoutIndex");
            }
        }

        /// <summary>The layout style and layout of the page being edited (null: none).</summary>
        private PageStyleInfo CurrentStyleInfo
        {
            // Null when no page is current or the list has no entry for it.
            get { return CurrentPageIndex >= 0 && CurrentPageIndex < _pageCompositionInfoList.Count ? _pageCompositionInfoList[CurrentPageIndex].StyleInfo : null; }
        }

        /// <summary>The layout style of that id among the layouts of the page being edited.</summary>
        private ILayoutStyle GetLayoutStyle(string styleId)
        {
            // Searches only the layouts of the current page and returns the style of the first
            // layout whose style id matches; returns null otherwise.
            LayoutController layoutController = MyLayoutController;
            if (layoutController == null || layoutController.NGLULayoutSelector == null || CurrentPageIndex < 0)
                return null;
            int numLayouts = layoutController.NGLULayoutSelector.GetNumberOfNGLUPageLayouts(CurrentPageIndex);
            for (int i = 0; i < numLayouts; i++)
            {
                INGLUPageLayout layout = layoutController.NGLULayoutSelector.GetPageLayout(CurrentPageIndex, i);
                if (layout != null && layout.LayoutStyle != null && String.Equals(layout.LayoutStyle.StyleId, styleId))
                    return layout.LayoutStyle;
            }
            return null;
        }

        private static bool CanShowLayoutBackgroundColor(ILayoutStyle layoutStyle)
        {
            // Needs a non-empty color string, so GetBackgroundColor gets one.
            return layoutStyle != null && !String.IsNullOrEmpty(layoutStyle.BackgroundColor);
        }

        /// <summary>The layout style's background color: "R,G,B" (the tints' form) or an HTML color.</summary>
        private static Color GetBackgroundColor(string backgroundColor)
        {
            // "255, 128, 0" splits into three parts and gives FromArgb(255, 128, 0). Anything else
            // goes to FromHtml, such as "#FF8000". Parts that are not numbers throw a
            // FormatException, and numbers outside 0 to 255 make FromArgb throw.
            string[] parts = backgroundColor.Split(',');
            if (parts.Length == 3)
                return Color.FromArgb(Int32.Parse(parts[0].Trim()), Int32.Parse(parts[1].Trim()), Int32.Parse(parts[2].Trim()));
            return ColorTranslator.FromHtml(backgroundColor.Trim());
        }

        /// <summary>A layout style of the tray was chosen: the layout tray's options carry no style of their own (StyleOptionsViewModel).</summary>
        public void LayoutStyleSelected(StyleOptionsViewModel styleOptionsViewModel)
        {
            // Only tells the view a layout change began; LayoutSelected raises the matching end.
            if (ChangeLayoutStarted != null)
                ChangeLayoutStarted();
        }

        /// <summary>A layout tile was chosen (its index is SelectedLayoutIndex): the page takes that layout of its style.</summary>
        public void LayoutSelected(ChickletViewModel chickletViewModel)
        {
            LayoutController layoutController = MyLayoutController;
            // Needs a controller, a current page and a chosen layout index; otherwise nothing is
            // applied.
            if (layoutController != null && CurrentPageIndex >= 0 && _selectedLayoutIndex >= 0)
            {
                // The controller applies the layout, and its current layout's title becomes the
                // selected title.
                layoutController.GetThisPageLayout(CurrentPageIndex, _selectedLayoutIndex);
                if (layoutController.Currentlayout != null)
                    SelectedLayoutTitle = layoutController.Currentlayout.Title;
                // Index and title are stored for the page, so SetCurrentPage restores them later.
                if (CurrentStyleInfo != null)
                {
                    CurrentStyleInfo.SelectedLayoutIndex = _selectedLayoutIndex;
                    CurrentStyleInfo.SelectedLayoutTitle = SelectedLayoutTitle;
                }
                RefreshWPFVisualLayoutEditor(WPFVisualLayoutEditor, layoutController, _currentPageModel);
                RefreshCurrentPageSetImages();
                UpdateCrashRecoveryData();
            }
            // Raised even when nothing was applied, so every start the view saw gets its end.
            if (ChangeLayoutEnded != null)
                ChangeLayoutEnded();
        }

        #endregion

        #region Composition editors of the covers and the title page

        /// <summary>The composition editor's hole rectangles and angles of the page being edited (DetermineCurrentPageHoleInfo).</summary>
        private RectangleF[] CurrentPageHoleRectangles { get; set; }
        private double[] CurrentPageHoleRotationAngles { get; set; }

        /// <summary>The text layers stay on the page: the whole page.</summary>
        private RectangleF LocationLimitModeROI
        {
            // Normalized coordinates: the rectangle covers the whole page.
            get { return new RectangleF(0, 0, 1, 1); }
        }

        /// <summary>A picture of the editor is selected (not a text layer): its picture can be edited.</summary>
        public bool CanEditImage
        {
            get { return _canEditImage; }
            set { _canEditImage = value; RaisePropertyChanged("CanEditImage"); }
        }

        /// <summary>The editor's layer of the selected text.</summary>
        public int ActiveTextLayer { get; set; }

        public Visibility FloatingEditTextButtonVisible
        {
            get { return _floatingEditTextButtonVisible; }
            set { _floatingEditTextButtonVisible = value; RaisePropertyChanged("FloatingEditTextButtonVisible"); }
        }

        /// <summary>The text layers of the composite.</summary>
        private static int NumberOfTextLayersOnCurrentPage(ILayeredComposite layeredComposite)
        {
            int count = 0;
            // Counts only layers that are ILayeredText; other layer kinds are skipped.
            for (int i = 0; i < layeredComposite.LayeredObjectCount; i++)
            {
                if (layeredComposite.GetLayeredObject(i) is ILayeredText)
                    count++;
            }
            return count;
        }

        /// <summary>The State key of a cover page's text node container: the page type and the container's id.</summary>
        private static StringBuilder CreateTextNodeContainerKey(int currentPageType, string textNodeContainerId)
        {
            // Page type 3 and container id "title" give "3_title".
            return new StringBuilder().Append(currentPageType).Append('_').Append(textNodeContainerId);
        }

        /// <summary>The title page's text as an image of that size (null: no text).</summary>
        private Image GetPageTextImage(PhotoBookPageViewModel pageModel, int maxDimension)
        {
            if (pageModel == null || pageModel.Page == null || _pbProdInstance == null)
                return null;
            // Null when the page's text helper is not a TextHelper.
            TextHelper textHelper = _pbProdInstance.GetTextEditHelperForPage(pageModel.Page.PageIndex) as TextHelper;
            return textHelper != null ? textHelper.GenerateImageOfText(maxDimension) : null;
        }

        public event TextEditButtonLocationHandler SetTextEditButtonLocation;
        public event RefreshUIHandler RefreshUI;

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
                // The tray is rebuilt right away, with or without the used pictures.
                RefreshSelectedSetCache();
            }
        }

        public event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;
        public event ScrollPictureTrayToBeginningHandler ScrollPictureTrayToBeginning;
        public event NotifyScrollPositionHandler NotifyScrollPosition;

        /// <summary>The tray's pictures: the sources of the task's selected set ("SelectedImageSetID").</summary>
        private void InitializeSelectedSet()
        {
            _selectedSetList.Clear();
            // Needs the item service and the task's selected set id; otherwise the tray stays
            // empty.
            if (_mike != null && State.Contains("SelectedImageSetID"))
            {
                ISelectedSet set = _mike.GetSelectedSet((SelectedSetIdentifier)State["SelectedImageSetID"]);
                if (set != null)
                {
                    foreach (IInputSource source in set.InputSourcesInSet)
                    {
                        // Each source gets a tray model rendered with the tray's rendering name.
                        _selectedSetList.Add(new SelectionImageViewModel(source, source.Identifier.ToString(), PICTURE_TRAY_RENDERING));
                    }
                }
            }
            // Use counts come first, because the cache rebuild filters on IsUsedInProduct.
            RefreshSelectedSetUseCounts();
            RefreshSelectedSetCache();
            // The flag is read once and removed, so later entries start the tray at its beginning.
            if (State.Contains("addMorePictures"))
            {
                State.Remove("addMorePictures");
                if (ScrollPictureTrayToEnd != null)
                    ScrollPictureTrayToEnd();
            }
            else if (ScrollPictureTrayToBeginning != null)
            {
                ScrollPictureTrayToBeginning();
            }
        }

        private void RefreshSelectedSetUseCounts()
        {
            foreach (SelectionImageViewModel image in _selectedSetList)
            {
                int useCount;
                // ImageUsedInProduct gives both the used flag and the count.
                image.IsUsedInProduct = ImageUsedInProduct(image.InputSource, out useCount);
                image.UseCount = useCount;
                // The count is shown only for pictures used more than once.
                image.ShowUseCount = (useCount > 1);
            }
        }

        /// <summary>The tray shows the selected set again (without the used pictures while those are hidden), with a new thumbnail cache.</summary>
        private void RefreshSelectedSetCache()
        {
            // SelectedSet is refilled in the same order as the full list.
            SelectedSet.Clear();
            List<ImageDataViewModel> images = new List<ImageDataViewModel>();
            foreach (SelectionImageViewModel image in _selectedSetList)
            {
                if (HideUsedPictures && image.IsUsedInProduct)
                    continue;
                SelectedSet.Add(image);
                images.Add(image);
            }
            // The old cache is disposed before its replacement is made.
            if (_selectedSetCache != null)
            {
                _selectedSetCache.Dispose();
                _selectedSetCache = null;
            }
            // No cache is made for an empty tray.
            if (images.Count > 0)
                _selectedSetCache = new ImageSetThumbnailCache(images, PICTURE_TRAY_RENDERING, 150, false, 8, 1, 1, Math.Min(_firstTrayImage, images.Count - 1), 1, null);
            // The view learns that the tray's content changed.
            if (NotifyScrollPosition != null)
                NotifyScrollPosition();
        }

        /// <summary>The tray picture of the book item whose picture edits have that id.</summary>
        private SelectionImageViewModel FindSelectionImageWithInputSourceID(string uniqueID)
        {
            // Returns the first tray picture that has a book item whose input image carries that
            // id, or null.
            foreach (SelectionImageViewModel image in _selectedSetList)
            {
                IProductItem[] items = image.InputSource.GetProductItems();
                if (items != null && items.Any(item => item != null && item.ItemDataSupplier is IProductInputImage &&
                                                       String.Equals(((IProductInputImage)item.ItemDataSupplier).UniqueID, uniqueID)))
                    return image;
            }
            return null;
        }

        public void SetFirstImage(int firstImageIndex)
        {
            // Kept so a rebuilt cache starts at the same picture.
            _firstTrayImage = firstImageIndex;
            if (_selectedSetCache != null)
                _selectedSetCache.FirstImage = firstImageIndex;
        }

        public void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex)
        {
            // The position is kept here too, for the next cache rebuild.
            _firstTrayImage = firstImageIndex;
            if (_selectedSetCache != null)
                _selectedSetCache.SetScrollModeWindowSize(numThumbsVisible, 1, 1, firstImageIndex);
        }

        /// <summary>The book's backgrounds come whole from the background helper: no thumbnail cache to move.</summary>
        public void SetBackgroundCacheFirstImage(ThumbnailCacheType cacheType, int firstImageIndex)
        {
        }

        /// <summary>The book's backgrounds come whole from the background helper: no thumbnail cache to size.</summary>
        public void SetBackgroundCacheScrollModeWindowSize(ThumbnailCacheType cacheType, int thumbsVisible, int firstImageIndex)
        {
        }

        /// <summary>The bottom tray shows the book's pages or the pictures: the pictures tray starts at its beginning.</summary>
        public void BottomTrayModeTapped(PhotoBookBottomTrayModeViewModel trayMode)
        {
            // Only the Pictures mode scrolls the tray back to its start.
            if (trayMode != null && trayMode.Mode == PhotoBookBottomTrayMode.Pictures && ScrollPictureTrayToBeginning != null)
                ScrollPictureTrayToBeginning();
        }

        #endregion

        #region Backgrounds

        public IPhotoBookBackgroundHelper BackgroundHelper
        {
            get { return _backgroundHelper; }
        }

        public bool ChangeBackgroundTrayOpen
        {
            get { return _changeBackgroundTrayOpen; }
            private set { _changeBackgroundTrayOpen = value; RaisePropertyChanged("ChangeBackgroundTrayOpen"); }
        }

        /// <summary>A background style (designs, textures, pictures) was tapped: the background tray opens on it.</summary>
        public void BackgroundStyleTapped(object style)
        {
            if (_backgroundHelper == null)
                return;
            // The tray opens, and ChangeBackgroundStarted is raised, only on the first tap while
            // it is closed. BackgroundHelper_BackgroundSelection closes it again.
            if (!ChangeBackgroundTrayOpen)
            {
                ChangeBackgroundTrayOpen = true;
                if (ChangeBackgroundStarted != null)
                    ChangeBackgroundStarted();
            }
            // The helper handles the style, then BackgroundStyleSelected tells the view.
            _backgroundHelper.StyleTapped(style);
            if (BackgroundStyleSelected != null)
                BackgroundStyleSelected();
        }

        /// <summary>A theme design or a texture of the background tray was tapped: the helper makes it the page's background.</summary>
        public void BackgroundTapped(object model)
        {
            if (_backgroundHelper == null)
                return;
            // Models of other types are ignored.
            if (model is DesignBackgroundViewModel)
                _backgroundHelper.DesignSelected((DesignBackgroundViewModel)model);
            else if (model is TextureBackgroundViewModel)
                _backgroundHelper.TextureTapped((TextureBackgroundViewModel)model);
        }

        public void BackgroundStyleTapped(CollageBackgroundStyleViewModel styleViewModel)
        {
            // The cast makes overload resolution pick the object overload; without it, this method
            // would call itself.
            BackgroundStyleTapped((object)styleViewModel);
        }

        /// <summary>A design of the book's theme becomes the page's background.</summary>
        public void BackgroundDesignTapped(CollageDesignBackgroundViewModel designViewModel)
        {
            if (designViewModel != null && designViewModel.Design != null)
                SelectThemeBackground(BackgroundStyle.Design, designViewModel.Design.Theme, designViewModel.Design.BackgroundIndex, designViewModel.Design.ImagePath);
        }

        /// <summary>A texture of the book's theme becomes the page's background.</summary>
        public void BackgroundTextureTapped(CollageTextureBackgroundViewModel textureViewModel)
        {
            if (textureViewModel != null && textureViewModel.BackgroundTheme != null)
                SelectThemeBackground(BackgroundStyle.Texture, textureViewModel.BackgroundTheme.Theme, textureViewModel.BackgroundTheme.BackgroundIndex, textureViewModel.BackgroundTheme.ImagePath);
        }

        /// <summary>The theme's background of that index (a design or a texture) becomes the page's background.</summary>
        private void SelectThemeBackground(BackgroundStyle backgroundStyle, ITheme theme, int backgroundIndex, string imagePath)
        {
            if (theme == null || CurrentPageIndex < 0)
                return;
            // The current page's stored background info is changed in place.
            PageBackgroundInfo backgroundInfo = _pageCompositionInfoList[CurrentPageIndex].BackgroundInfo;
            backgroundInfo.BackgroundStyle = backgroundStyle;
            backgroundInfo.Theme = theme;
            backgroundInfo.BackgroundIndex = backgroundIndex;
            List<IBackground> backgrounds = theme.Backgrounds;
            // An index outside the theme's background list leaves Background null.
            backgroundInfo.Background = backgrounds != null && backgroundIndex >= 0 && backgroundIndex < backgrounds.Count ? backgrounds[backgroundIndex] : null;
            // A file path is stored only for textures.
            if (backgroundStyle == BackgroundStyle.Texture)
                backgroundInfo.TextureBackgroundFilePath = imagePath;
            // Theme backgrounds pass true for stickToCurrentLayout, and picture backgrounds pass
            // false.
            BackgroundHelper_BackgroundSelection(backgroundInfo, true);
        }

        /// <summary>A picture of the background tray becomes the page's background.</summary>
        public void BackgroundImageTapped(SelectionSetImageViewModel imageViewModel)
        {
            if (imageViewModel == null || imageViewModel.InputSource == null || CurrentPageIndex < 0)
                return;
            PageBackgroundInfo backgroundInfo = _pageCompositionInfoList[CurrentPageIndex].BackgroundInfo;
            backgroundInfo.BackgroundStyle = BackgroundStyle.Picture;
            // Only the source's identifier is stored for a picture background.
            backgroundInfo.PictureBackgroundID = imageViewModel.InputSource.Identifier;
            BackgroundHelper_BackgroundSelection(backgroundInfo, false);
        }

        /// <summary>The helper's chosen background becomes the background of the page being edited.</summary>
        private void BackgroundHelper_BackgroundSelection(PageBackgroundInfo pageBackgroundInfo, bool stickToCurrentLayout)
        {
            int pageIndex = CurrentPageIndex;
            // Does nothing without a current page or without info.
            if (pageIndex < 0 || pageBackgroundInfo == null)
                return;
            // The page's entry now refers to the given info, including the info objects that come
            // from the helper's own event.
            _pageCompositionInfoList[pageIndex].BackgroundInfo = pageBackgroundInfo;
            // Order: the book page's background, then its layout region, then the standard page's
            // editor background, then the page images and crash recovery data.
            UpdatePhotoBookPageBackground(pageIndex, stickToCurrentLayout);
            SetLayoutRegionIfNeeded(pageIndex);
            if (WPFVisualLayoutEditor != null && _currentPageModel != null && _currentPageModel.IsStandardPage)
                UpdateWPFVisualLayoutEditorBackground(WPFVisualLayoutEditor, pageIndex);
            RefreshCurrentPageSetImages();
            UpdateCrashRecoveryData();
            // The background tray closes after any choice, and ChangeBackgroundEnded closes the
            // change the view began.
            ChangeBackgroundTrayOpen = false;
            if (ChangeBackgroundEnded != null)
                ChangeBackgroundEnded();
        }

        #endregion

        #region View events

        /// <summary>
        /// Each of these events is checked for null before it is raised, so the view may subscribe
        /// to any subset.
        /// </summary>
        public event ChangeBackgroundStartedHandler ChangeBackgroundStarted;
        public event ChangeBackgroundEndedHandler ChangeBackgroundEnded;
        public event ChangeLayoutStartedHandler ChangeLayoutStarted;
        public event ChangeLayoutEndedHandler ChangeLayoutEnded;
        public event PageChangedHandler PageChanged;
        public event PageSetChangedHandler PageSetChanged;
        public event EmptyPagesFoundHandler EmptyPagesFound;
        public event BackgroundStyleSelectedHandler BackgroundStyleSelected;

        #endregion
    }
}
