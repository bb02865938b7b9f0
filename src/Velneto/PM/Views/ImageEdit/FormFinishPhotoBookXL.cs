/*
 * Shows a photo book's final review screen: a large preview of one page, a scrolling strip of page
 * thumbnails, page navigation buttons and a book quantity selector with an optional order total.
 * On activation the form subscribes to the controller's PreviewPageReady and ThumbnailPageReady
 * events and queues PopulateControls, which asks the controller for the current preview page. When
 * the first preview event arrives, the form builds the thumbnail strip, in a single-page or a
 * duplex spread layout, and requests every thumbnail; each one then arrives through its own event.
 * Both events are moved onto the UI thread before any control is touched. The current page index,
 * the thumbnail-build flag and the navigation gate are shared across these handlers, and the Done,
 * Previous and start-over paths unsubscribe from the events before leaving.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using Velneto.PM.GUIComponents;
    using static Velneto.PM.Views.ImageEdit.FormFinishPhotoBook;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;
    using Microsoft.ApplicationBlocks.UIProcess;

    public class FormFinishPhotoBookXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
    {
        /// <summary>
        /// Created on first use only when there is no controller and DebugMode is on, then reused
        /// on later reads.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// Local copy of the controller's ProductQuantity; the quantity buttons write every change
        /// back to the controller before refreshing the controls.
        /// </summary>
        private int _curQuantity = 1;
        protected LoggingHelper _logger;
        /// <summary>
        /// Zero-based index of the page in the large preview, which is also the selected thumbnail;
        /// reset to 0 on Previous, on start over and on Done when the controller asks for it.
        /// </summary>
        private int _currentPreviewPage = 0;
        /// <summary>
        /// Set by PopulateControls and cleared by the first preview result, so the thumbnail strip
        /// is built once per activation.
        /// </summary>
        private bool _needPageThumbnails = false;
        /// <summary>
        /// Set after the image-problem dialog so VerifyStartOver proceeds without asking the base
        /// class to confirm.
        /// </summary>
        private bool _forceStartOver = false;
        /// <summary>
        /// True from activation until removal or until RemoveEventHandlers runs; the error dialog
        /// and MediaRemovedRetry act only while it is set.
        /// </summary>
        private bool _formActive = false;
        /// <summary>
        /// Starts false and is set only at the end of PopulateControls; until then Done, Previous
        /// and start over are ignored.
        /// </summary>
        private bool _allowToNavigate = false;
        private IMediaSupport _media;
        /// <summary>
        /// Non-null once the image-problem dialog has been created, and ShowProblemWithImagesDialog
        /// will not create a second one while it is set.
        /// </summary>
        private KioskMessageBoxXL _renderErrorDialog = null;
        private System.ComponentModel.IContainer components;
        private ImaCompositionEditor pagePreviewComposition;
        private TransparentLabel quantityLabel;
        protected OrderInformationFieldsXL orderFields;
        private SmoothScrollBox smoothScroller;
        private ImageButton nextPageBtn;
        private ImageButton previousPageBtn;
        private TransparentLabel bookNameSize;
        protected TransparentLabel pageNofX;
        private TextField quantityValue;
        private ImageButton quantityDownBtn;
		private ImageButton quantityUpBtn;
        /// <summary>
        /// Returns the base controller through an 'as' cast, so a controller that does not
        /// implement IController yields null; with no controller in DebugMode, a DummyController
        /// stands in.
        /// </summary>
        private FormFinishPhotoBook.IController MyController
        {
            get
            {
                if ((this.Controller == null) && this.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new DummyController(null);
                    }
                    return (this._dummy as FormFinishPhotoBook.IController);
                }
                return (base.Controller as FormFinishPhotoBook.IController);
            }
        }

        /// <summary>
        /// Builds only the controls; the preview editor settings and the logger that the other
        /// constructor adds are not set up here.
        /// </summary>
        public FormFinishPhotoBookXL()
        {
            this.InitializeComponent();
        }

        public FormFinishPhotoBookXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            this.InitializeComponent();
            // Assigns again, after InitializeComponent, the same three preview editor settings
            // that InitializeComponent already applied.
            this.pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.PreserveOriginal;
            this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.Automatic;
            this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.ScaleToFitOriginalImage;
            this._logger = new LoggingHelper("FormFinishPhotoBook");
        }

        /// <summary>
        /// Resets the forced start-over flag, marks the form active and tells the controller the
        /// form is being entered before the event hookup below.
        /// </summary>
        public override void KioskViewActivated()
        {
            this._forceStartOver = false;
            this._formActive = true;
            this.MyController.EnteringForm();
            // Each handler is removed before it is added, so activating the view several times
            // leaves exactly one subscription; removing a delegate that is not subscribed does
            // nothing.
            this.MyController.PreviewPageReady -= new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
            this.MyController.PreviewPageReady += new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
            this.MyController.ThumbnailPageReady -= new PreviewPageReadyHandler(this.MyController_ThumbnailPageReady);
            this.MyController.ThumbnailPageReady += new PreviewPageReadyHandler(this.MyController_ThumbnailPageReady);
            this._media = MediaSupport.Instance;
            // Paired with StopCheckingForMediaGone in KioskViewRemoved.
            this.StartCheckingForMediaGone();
            // The preview stays hidden until DoPreviewPageReady has loaded an image into it.
            this.pagePreviewComposition.Hide();
            this.pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Pan;
            this.orderFields.OrderTotalVisible = this.MyController.IsPricingEnabled;
            // Queued on the UI message loop instead of running now; PopulateControls returns early
            // if the form is no longer active by the time it runs.
            BeginInvoke(new MethodInvoker(PopulateControls));
        }

        /// <summary>
        /// Leaves the controller events subscribed; the handlers drop results once IsActiveForm is
        /// false.
        /// </summary>
        public virtual void KioskViewRemoved()
        {
            this._formActive = false;
            this.StopCheckingForMediaGone();
        }

        /// <summary>
        /// Tells the kiosk frame to always show the action button, using the Done graphic and text
        /// keys below.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }

        /// <summary>
        /// Does nothing until PopulateControls has run. The page index is reset only when the
        /// controller is an IController2 that asks for it; otherwise the current page is kept. The
        /// form then detaches from rendering and clears the thumbnails before the base navigation.
        /// </summary>
        public override void HandleAction()
        {
            if (this._allowToNavigate)
            {
                if ((this.MyController is IController2) && ((IController2)this.MyController).resetPageIndex)
                {
                    this._currentPreviewPage = 0;
                }
                this.RemoveEventHandlers();
                this.smoothScroller.RemoveAllRows(true);
                base.HandleAction();
            }
        }

        /// <summary>
        /// Unlike HandleAction, this always goes back to page 0 and does not clear the thumbnail
        /// strip; the next build clears it in PopulatePageScroller or PopulatePageScrollerDuplex.
        /// </summary>
        public override void HandlePrevious()
        {
            if (this._allowToNavigate)
            {
                this._currentPreviewPage = 0;
                this.RemoveEventHandlers();
                base.HandlePrevious();
            }
        }

        /// <summary>
        /// After an image error the start over goes ahead without base confirmation. Otherwise it
        /// goes ahead only once navigation is allowed and the base class confirms. The page reset
        /// and event removal happen only when the start over proceeds.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            if (this._forceStartOver)
            {
                this._currentPreviewPage = 0;
                this.RemoveEventHandlers();
                return true;
            }
            bool continueStartOver = false;
            if (this._allowToNavigate)
            {
                continueStartOver = base.VerifyStartOver();
                if (continueStartOver)
                {
                    this._currentPreviewPage = 0;
                    this.RemoveEventHandlers();
                }
            }
            return continueStartOver;
        }

        /// <summary>
        /// Zero-based index of the last page; for example, 20 pages gives 19, and 0 pages gives -1,
        /// which keeps the next button disabled.
        /// </summary>
        private int LastPage
        {
            get
            {
                return (this.MyController.NumberOfPages - 1);
            }
        }

        /// <summary>
        /// Runs from the BeginInvoke queued at activation. It sets the thumbnail flag first so that
        /// the preview result will build the strip. The title text comes from a metric or English
        /// key that the media support picks for the book name.
        /// </summary>
        protected virtual void PopulateControls()
        {
            if (!base.IsActiveForm)
            {
                return;
            }
            this._needPageThumbnails = true;
            this.UpdatePagingButtons();
            this._curQuantity = this.MyController.ProductQuantity;
            this.UpdateQuantityControl();
            string mediaKey = this._media.GetMetricOrEnglishKey(this.MyController.PhotoBookName);
            this.bookNameSize.Text = this._media.GetTextString(mediaKey);
            // The image comes back through PreviewPageReady, handled by
            // MyController_PreviewPageReady on either thread.
            this.MyController.GetPreviewPage(this._currentPreviewPage);
            // Navigation is allowed only after the first preview request has been issued.
            this._allowToNavigate = true;
        }

        /// <summary>
        /// For example, on page index 0 of 20 pages the previous button is disabled, the next
        /// button is enabled and the label is filled with "1" and "20".
        /// </summary>
        private void UpdatePagingButtons()
        {
            this.previousPageBtn.Enabled = this._currentPreviewPage > 0;
            this.nextPageBtn.Enabled = this._currentPreviewPage < this.LastPage;
            int displayPageNum = this._currentPreviewPage + 1;
            this.pageNofX.Text = this._media.GetTextStringSubst("PhotoBook.PageNofX", new string[] { displayPageNum.ToString(), this.MyController.NumberOfPages.ToString() });
        }

        private void UpdatePageScrollingButtons()
        {
        }


        /// <summary>
        /// Finds the thumbnail cell for a page and sets its selection. In duplex the cover has row
        /// 0 and each later row holds two pages, so the row is 1 + (pageIndex - 1) / 2: pages 1 and
        /// 2 map to row 1, and page 5 maps to row 3. In a spread row, even indexes use the right
        /// cell and odd indexes the left one. Any failure, such as a row not built yet, is logged
        /// and swallowed.
        /// </summary>
        private void ToggleSelectedThumbnail(int pageIndex, bool isSelected)
        {
            List<Control> ctrlGrp;
            int selectedRow = pageIndex;
            if (MyController.IsDuplex && (pageIndex > 0))
            {
                selectedRow = 1 + (pageIndex - 1) / 2;

            }
            try
            {
                ctrlGrp = this.smoothScroller.GetControlsInRow(selectedRow);
                if (ctrlGrp[0] is PhotoBookPagePreviewXL)
                {
                    PhotoBookPagePreviewXL postcard = ctrlGrp[0] as PhotoBookPagePreviewXL;
                    CompositionCellXL composition;
                    if (pageIndex % 2 == 0)
                        composition = (CompositionCellXL)postcard.CompositionCellRight;
                    else
                        composition = (CompositionCellXL)postcard.CompositionCellLeft;
                    composition.Selected = isSelected;
                }
                else if (ctrlGrp[0] != null)
                {
                    CompositionCellXL composition = (CompositionCellXL)ctrlGrp[0];
                    composition.Selected = isSelected;
                }
                this.smoothScroller.NumberOfSelectedRow = selectedRow;
            }
            catch (Exception ex)
            {
                this._logger.LogErr("ToggleSelectedThumbnail(): Error getting compositionCell control!  " + ex.ToString());
            }
        }

        /// <summary>
        /// One row per page, each holding a single hidden cell whose Tag is the zero-based page
        /// index and whose label uses the one-based page number; the thumbnail becomes visible when
        /// DoThumbnailPageReady fills it. Each scroll moves six rows.
        /// </summary>
        private void PopulatePageScroller()
        {
            this.smoothScroller.RemoveAllRows(true);
            this.smoothScroller.ScrollingAmount = 6;
            this.smoothScroller.BorderBetweenControls = 10;
            for (int i = 0; i < this.MyController.NumberOfPages; ++i)
            {
                ArrayList collection = new ArrayList(1);
                CompositionCellXL cell = new CompositionCellXL();
                cell.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                cell.Selected = (i == this._currentPreviewPage);
                cell.CellLabelText = MyController.GetPhotoBookPageLabelText(i + 1);
                cell.Tag = i;
                cell.CompositionVisible = false;
                cell.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.PreserveOriginal;
                collection.Add(cell);
                this.smoothScroller.AddControls(collection);
            }
        }

        /// <summary>
        /// Builds the duplex strip: row 0 holds the cover alone, each following row holds a
        /// two-page spread, and a last single-cell row is added when the page count is even. For
        /// example, 6 pages give rows {0}, {1,2}, {3,4}, {5}, and 5 pages give {0}, {1,2}, {3,4}.
        /// Each scroll moves one row, with no border for portrait books and a border of 14
        /// otherwise.
        /// </summary>
        private void PopulatePageScrollerDuplex()
        {
            this.smoothScroller.RemoveAllRows(true);
            if (MyController.isPortrait)
            {
                this.smoothScroller.ScrollingAmount = 1;
                this.smoothScroller.BorderBetweenControls = 0;
            }
            else if (MyController.isSquare)
            {
                this.smoothScroller.ScrollingAmount = 1;
                this.smoothScroller.BorderBetweenControls = 14;
            }
            else
            {
                this.smoothScroller.ScrollingAmount = 1;
                this.smoothScroller.BorderBetweenControls = 14;
            }
            PhotoBookPagePreviewXL pb;
            ArrayList collection = new ArrayList(1);
            CompositionCellXL cell = new CompositionCellXL();
            CompositionCellXL cellRight;
            // With an even count, the cover plus the pairs leave one page over; for example, 6
            // pages give 1 + 2×2 = 5 pages, so page index 5 needs its own row.
            bool extraPage = (MyController.NumberOfPages % 2 == 0);
            cell.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
            cell.Selected = (0 == this._currentPreviewPage);
            cell.CellLabelText = MyController.GetPhotoBookPageLabelText(1);
            cell.Name = "Page" + 0;
            cell.Tag = 0;
            cell.CompositionVisible = false;
            cell.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.PreserveOriginal;
            //front cover is always going to be just one composition
            if (MyController.isPortrait || MyController.isSquare)
            {
                // Portrait books pass true and square books pass false; landscape cells are left
                // as created.
                cell.setPortrait(!MyController.isSquare);
            }
            collection.Add(cell);
            this.smoothScroller.AddControls(collection);
            // Stopping below NumberOfPages - 1 guarantees that page i + 1 exists. For example, 7
            // pages give i = 1, 3, 5 and spreads up to pages 5 and 6.
            for (int i = 1; i < MyController.NumberOfPages - 1; i += 2)
            {

                pb = new PhotoBookPagePreviewXL();
                collection = new ArrayList(1);

                cell = pb.CompositionCellLeft;
                cellRight = pb.CompositionCellRight;

                cell.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                cell.Selected = (i == this._currentPreviewPage);
                cell.CellLabelText = MyController.GetPhotoBookPageLabelText(i + 1);
                cell.Name = "Page" + i;
                cell.Tag = i;
                cell.CompositionVisible = false;
                cell.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.PreserveOriginal;
                if (MyController.isPortrait || MyController.isSquare)
                {
                    cell.setPortrait(!MyController.isSquare);
                }

                cellRight.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                cellRight.Selected = ((i + 1) == this._currentPreviewPage);
                cellRight.CellLabelText = MyController.GetPhotoBookPageLabelText(i + 2);
                cellRight.Name = "Page" + i + 1;
                cellRight.Tag = i + 1;
                cellRight.CompositionVisible = false;
                cellRight.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.PreserveOriginal;
                if (MyController.isPortrait || MyController.isSquare)
                {
                    cellRight.setPortrait(!MyController.isSquare);
                }
                pb.CompositionCellLeft = cell;
                pb.CompositionCellRight = cellRight;
                if (MyController.isPortrait || MyController.isSquare)
                {
                    pb.setPortrait(!MyController.isSquare);
                }
                collection.Add(pb);
                this.smoothScroller.AddControls(collection);
            }
            // The final single cell takes the last page index, which matches the row that
            // ToggleSelectedThumbnail and DoThumbnailPageReady compute for it.
            if (extraPage)
            {
                collection = new ArrayList(1);
                cell = new CompositionCellXL();
                cell.SelectedBackgroundImageTag = "CompositionCell.SelectedBackground";
                cell.Selected = ((MyController.NumberOfPages - 1) == this._currentPreviewPage);
                cell.CellLabelText = MyController.GetPhotoBookPageLabelText(MyController.NumberOfPages);
                cell.Name = "Page" + MyController.NumberOfPages;
                cell.Tag = MyController.NumberOfPages - 1;
                cell.CompositionVisible = false;
                cell.CompositionControl.DefaultScaleApplicationMode = ScaleApplicationMode.PreserveOriginal;
                if (MyController.isPortrait || MyController.isSquare)
                {
                    cell.setPortrait(!MyController.isSquare);
                }
                collection.Add(cell);
                this.smoothScroller.AddControls(collection);
            }
        }

        /// <summary>
        /// Picks the singular or plural label key. The down button is disabled at 1, so the buttons
        /// alone cannot take the quantity below 1. The up button is disabled once the quantity
        /// reaches MaxBooksPerOrder or PrintsOrdered reaches MaximumPrintCount; for example, with a
        /// maximum of 5 books, a quantity of 5 disables it. The total is refreshed only when
        /// pricing is enabled.
        /// </summary>
        private void UpdateQuantityControl()
        {
            this.quantityValue.Text = this._curQuantity.ToString();
            if (_curQuantity == 1)
            {
                this.quantityLabel.DatabaseKey = "PhotoBook.Product";
            }
            else
            {
                this.quantityLabel.DatabaseKey = "PhotoBook.Products";
            }
            this.quantityDownBtn.Enabled = (_curQuantity != 1);
            this.quantityUpBtn.Enabled = !(_curQuantity >= MyController.MaxBooksPerOrder || MyController.PrintsOrdered >= MyController.MaximumPrintCount);
            if (MyController.IsPricingEnabled)
            {
                this.orderFields.OrderTotal = MyController.OrderTotal;
            }
        }

        /// <summary>
        /// Shown only once and only while the form is active. ShowDialog blocks until the user
        /// dismisses the dialog, and then a start over is forced.
        /// </summary>
        private void ShowProblemWithImagesDialog()
        {
            if ((this._renderErrorDialog == null) && this._formActive)
            {
                this._renderErrorDialog = new KioskMessageBoxXL();
                this._renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                this._renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                this._renderErrorDialog.AutoDismissButtonIndex = 0;
                this._renderErrorDialog.AutoDismissSeconds = 0;
                this._renderErrorDialog.MessageDatabaseKey = "PhotoBook.ProblemPreparingImages";
                this._renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                this._renderErrorDialog.Owner = this;
                this._renderErrorDialog.ShowDialog();
                // Set before HandleStartOver so that VerifyStartOver, if it is consulted, skips
                // the confirmation.
                this._forceStartOver = true;
                base.HandleStartOver();
            }
        }

        /// <summary>
        /// When raised off the UI thread, the event is dropped if the form is inactive; otherwise
        /// it is queued with BeginInvoke so the raising thread does not wait. On the UI thread it
        /// is handled at once.
        /// </summary>
        private void MyController_PreviewPageReady(int pageIndex, System.Drawing.Image page)
        {
            if (base.InvokeRequired)
            {
                if (!base.IsActiveForm)
                {
                    return;
                }
                PreviewPageReadyHandler ph = new PreviewPageReadyHandler(this.DoPreviewPageReady);
                object[] args = new object[] { pageIndex, page };
                base.BeginInvoke(ph, args);
            }
            else
            {
                this.DoPreviewPageReady(pageIndex, page);
            }
        }

        /// <summary>
        /// Checks IsActiveForm again because the form may have been deactivated between queuing and
        /// running. A preview whose index is no longer the current page is ignored, because the
        /// user has already moved on. Any exception is logged and leads to the image-problem dialog
        /// and a forced start over.
        /// </summary>
        private void DoPreviewPageReady(int pageIndex, System.Drawing.Image img)
        {
            try
            {
                if (!base.IsActiveForm)
                {
                    return;
                }
                if (pageIndex == this._currentPreviewPage)
                {
                    this.pagePreviewComposition.SuspendVisualSynchronization();

                    // The margin and text layers are removed by name before all remaining layers
                    // are cleared, so the page image becomes the only layer before the optional
                    // margin overlay is added.
                    int marginLayerNdx = this.pagePreviewComposition.GetLayerIndex("margin");
                    if (marginLayerNdx >= 0)
                    {
                        this.pagePreviewComposition.RemoveLayer(marginLayerNdx, true, true, false);
                    }

                    int textLayerNdx = this.pagePreviewComposition.GetLayerIndex("text");
                    if (textLayerNdx >= 0)
                    {
                        this.pagePreviewComposition.RemoveLayer(textLayerNdx, true, true, false);
                    }

                    this.pagePreviewComposition.RemoveAllLayers(false);

                    this.pagePreviewComposition.AddLayer(img, "background", 0, 0, 1, 0, 0, Selectability.Selectable, Rotatability.Flippable, Movability.Movable, Sizeability.Sizeable);

                    this.pagePreviewComposition.ResumeVisualSynchronization();
                    
                    // Cover pages never get the overlay. Other pages get it when a binding margin
                    // or page numbers are wanted, sized to the editor's current width and height;
                    // here _currentPreviewPage equals pageIndex.
                    if (this.MyController.ShowBindingMargin || this.MyController.PrintPageNumbers)
                    {
                        if (!this.MyController.IsCoverPage(pageIndex))
                        {                           
                            Bitmap marginImage = this.MyController.GetBindingMarginImage(this.pagePreviewComposition.Size.Width, this.pagePreviewComposition.Size.Height, this._currentPreviewPage);
                            this.pagePreviewComposition.AddLayer(marginImage, "margin", 0, 0, 1, 0, 3, Selectability.Selectable, Rotatability.Flippable, Movability.Movable, Sizeability.Sizeable);
                        }
                    }

                    if (!this.pagePreviewComposition.Visible)
                    {
                        this.pagePreviewComposition.Show();
                    }
                    
                }
                // This runs on the first preview result whatever its page index, even a stale one,
                // because it sits outside the current-page check.
                if (this._needPageThumbnails)
                {
                    this._needPageThumbnails = false;
                    if (MyController.IsDuplex)
                    {
                        PopulatePageScrollerDuplex();
                    }
                    else
                    {
                        this.PopulatePageScroller();
                    }

                    this.UpdatePageScrollingButtons();
                    // Every thumbnail is requested here; each result arrives through
                    // ThumbnailPageReady and fills the cell chosen by its page index.
                    for (int i = 0; i < this.MyController.NumberOfPages; ++i)
                    {
                        this.MyController.GetThumbnailPage(i);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + ex.ToString());
                this.ShowProblemWithImagesDialog();
            }
        }

        /// <summary>
        /// Same thread handling as MyController_PreviewPageReady, but for thumbnails.
        /// </summary>
        private void MyController_ThumbnailPageReady(int pageIndex, System.Drawing.Image page)
        {
            if (base.InvokeRequired)
            {
                if (!base.IsActiveForm)
                {
                    return;
                }
                PreviewPageReadyHandler tnh = new PreviewPageReadyHandler(this.DoThumbnailPageReady);
                object[] args = new object[] { pageIndex, page };
                base.BeginInvoke(tnh, args);
            }
            else
            {
                this.DoThumbnailPageReady(pageIndex, page);
            }
        }

        /// <summary>
        /// Finds the cell with the same row and left/right mapping as ToggleSelectedThumbnail, then
        /// rebuilds its editor's layers. A missing row makes the indexing throw, which is logged
        /// and, unlike a preview failure, shows no dialog.
        /// </summary>
        private void DoThumbnailPageReady(int pageIndex, System.Drawing.Image img)
        {
            try
            {
                if (!base.IsActiveForm)
                {
                    return;
                }
                List<Control> ctrlGrp;
                int selectedRow = pageIndex;
                if (MyController.IsDuplex && (pageIndex > 0))
                {
                    selectedRow = 1 + (pageIndex - 1) / 2;

                }
                ctrlGrp = this.smoothScroller.GetControlsInRow(selectedRow);
                CompositionCellXL composition=null;
                PhotoBookPagePreviewXL postcard = null;
                ImaCompositionEditor cellCompositionEditor=null;
                if (ctrlGrp[0] is PhotoBookPagePreviewXL)
                {
                    postcard = ctrlGrp[0] as PhotoBookPagePreviewXL;
                    if (pageIndex % 2 == 0){
                        composition = (CompositionCellXL)postcard.CompositionCellRight;
                        cellCompositionEditor = postcard.CompositionCellRightCompositionEditor;
                    }
                    else{
                        composition = (CompositionCellXL)postcard.CompositionCellLeft;
                        cellCompositionEditor = postcard.CompositionCellLeftCompositionEditor;
                    }
                    
                }
                else
                {
                     composition = (CompositionCellXL)ctrlGrp[0];
                     cellCompositionEditor = composition.CompositionControl;
                }
                // The editor is tagged with its page index each time it is filled.
                cellCompositionEditor.Tag = pageIndex;
                cellCompositionEditor.SuspendVisualSynchronization();

                int textLayerNdx = cellCompositionEditor.GetLayerIndex("text");
                if (textLayerNdx >= 0)
                {
                    cellCompositionEditor.RemoveLayer(textLayerNdx, true, true, false);
                }

                cellCompositionEditor.RemoveAllLayers(false);
                // The image is added only for a cover or for a page with a background or a user
                // background image; for any other page the editor is left without layers.
                if (MyController.GetPhotoBookPage(pageIndex).Background != null || MyController.GetPhotoBookPage(pageIndex).BackgroundUserImage != null || MyController.IsCoverPage(pageIndex))
                {
                    cellCompositionEditor.AddLayer(img, "background", 0, 0, 1, 0, 0, Selectability.NotSelectable, Rotatability.Flippable, Movability.Movable, Sizeability.Sizeable);
                }
                cellCompositionEditor.ResumeVisualSynchronization();
                // After every thumbnail load in a portrait duplex book, the spread is set with
                // false, while the build step passed true for portrait.
                if (MyController.IsDuplex && MyController.isPortrait)
                {
                    if (postcard != null)
                        postcard.setPortrait(false);
                }
                // Cells start hidden in both builders and become visible on their first thumbnail.
                if (!composition.CompositionVisible)
                {
                    composition.CompositionVisible = true;
                }
            }
            catch (Exception ex)
            {
                this._logger.LogErr("DoThumbnailPageReady(): Error updating ImaCompositionEditor!  " + ex.ToString());
            }
        }

        /// <summary>
        /// Also clears _formActive, so afterwards the error dialog is suppressed and
        /// MediaRemovedRetry returns false.
        /// </summary>
        private void RemoveEventHandlers()
        {
            this._formActive = false;
            this.MyController.PreviewPageReady -= new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
            this.MyController.ThumbnailPageReady -= new PreviewPageReadyHandler(this.MyController_ThumbnailPageReady);
        }

        /// <summary>
        /// The old thumbnail is deselected while the index still points at it, then the new page is
        /// requested, and then the new thumbnail is selected; nextPageBtn_Click follows the same
        /// order.
        /// </summary>
        private void previousPageBtn_Click(object sender, EventArgs e)
        {
            if (this._currentPreviewPage >= 1)
            {
                ToggleSelectedThumbnail(_currentPreviewPage, false);
                this._currentPreviewPage--;
                this.MyController.GetPreviewPage(this._currentPreviewPage);
                this.UpdatePagingButtons();

                ToggleSelectedThumbnail(_currentPreviewPage, true);
            }
        }

        private void nextPageBtn_Click(object sender, EventArgs e)
        {
            if (this._currentPreviewPage < this.LastPage)
            {
                ToggleSelectedThumbnail(_currentPreviewPage, false);
                this._currentPreviewPage++;
                this.MyController.GetPreviewPage(this._currentPreviewPage);
                this.UpdatePagingButtons();

                ToggleSelectedThumbnail(_currentPreviewPage, true);
            }
        }

        /// <summary>
        /// Moves the top row back by ScrollingAmount without going below 0; for example, a top row
        /// of 4 with an amount of 6 gives 0.
        /// </summary>
        private void previousThumbsBtn_Click(object sender, EventArgs e)
        {
            int prevRow = this.smoothScroller.NumberOfTopRow;
            prevRow -= this.smoothScroller.ScrollingAmount;
            if (prevRow < 0)
            {
                prevRow = 0;
            }
            this.smoothScroller.ScrollUntilRowAtTop(prevRow);
            this.UpdatePageScrollingButtons();
        }

        /// <summary>
        /// Moves the top row forward by ScrollingAmount and limits it to NumberOfPages - 1; for
        /// example, a top row of 10 with an amount of 6 and 12 pages gives 11.
        /// </summary>
        private void nextThumbsBtn_Click(object sender, EventArgs e)
        {
            int nextRow = this.smoothScroller.NumberOfTopRow;
            nextRow += this.smoothScroller.ScrollingAmount;
            if (nextRow >= this.MyController.NumberOfPages)
            {
                nextRow = this.MyController.NumberOfPages - 1;
            }
            this.smoothScroller.ScrollUntilRowAtTop(nextRow);
            this.UpdatePageScrollingButtons();
        }

        /// <summary>
        /// A click on an empty or missing row is ignored. In a spread row, LeftCompTouched decides
        /// which page was tapped.
        /// </summary>
        private void smoothScroller_ClickEvent(int rownum)
        {
            CompositionCellXL comp;
            PhotoBookPagePreviewXL postcard;

            List<Control> ctrlGrp = this.smoothScroller.GetControlsInRow(rownum);
            if ((ctrlGrp == null) || (ctrlGrp.Count == 0))
            {
                return;
            }
            if (ctrlGrp[0] is PhotoBookPagePreviewXL)
            {
                postcard = ctrlGrp[0] as PhotoBookPagePreviewXL;
                if (postcard.LeftCompTouched)
                    comp = postcard.CompositionCellLeft;
                else
                    comp = postcard.CompositionCellRight;
            }
            else
            {
                comp = (CompositionCellXL)ctrlGrp[0];
            }
           
            
            // The builders store the page index as a boxed int in Tag, so this cast yields it; any
            // other Tag gives null and the click is ignored, as is a click on the current page.
            int? newPage = comp.Tag as Nullable<int>;
            if (newPage.HasValue && (newPage.Value != this._currentPreviewPage))
            {
                this.ToggleSelectedThumbnail(this._currentPreviewPage, false);
                this._currentPreviewPage = newPage.Value;
                this.MyController.GetPreviewPage(this._currentPreviewPage);
                this.UpdatePagingButtons();
                this.ToggleSelectedThumbnail(this._currentPreviewPage, true);
            }
        }

        /// <summary>
        /// Returns false without changes when the form is not active; otherwise it detaches from
        /// rendering and returns true.
        /// </summary>
        protected override bool MediaRemovedRetry()
        {
            if (!this._formActive)
            {
                return false;
            }
            this.RemoveEventHandlers();
            return true;
        }

        /// <summary>
        /// No limit check is made here; UpdateQuantityControl disables this button at the limits
        /// and the down button at 1.
        /// </summary>
        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            this._curQuantity++;
            this.MyController.ProductQuantity = this._curQuantity;
            this.UpdateQuantityControl();
        }

        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            this._curQuantity--;
            this.MyController.ProductQuantity = this._curQuantity;
            this.UpdateQuantityControl();
        }

	    /// <summary>
	    /// Disposes the component container, when there is one, before the base disposal.
	    /// </summary>
	    protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the 1920×1080 form and wires the page buttons, quantity buttons and scroller
        /// click to their handlers. Each control is moved to child index 0 in turn, so the last one
        /// moved, quantityValue, ends up on top and pagePreviewComposition lowest among them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pagePreviewComposition = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.quantityLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.smoothScroller = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.nextPageBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousPageBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.bookNameSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.pageNofX = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.quantityValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.quantityDownBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.quantityUpBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // pagePreviewComposition
            // 
            this.pagePreviewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
            this.pagePreviewComposition.BackColor = System.Drawing.Color.White;
            this.pagePreviewComposition.DefaultDropShadowAngle = 135;
            this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01f;
            this.pagePreviewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.pagePreviewComposition.DefaultDropShadowOffset = 0.01f;
            this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5f;
            this.pagePreviewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.None;
            this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.ScaleToFitOriginalImage;
            this.pagePreviewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.PreserveOriginal;
            this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.Range;
            this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2f;
            this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005f;
            this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
            this.pagePreviewComposition.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.pagePreviewComposition.HighlightWidth = 3F;
            this.pagePreviewComposition.HilightColor = System.Drawing.Color.Red;
            this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.Automatic;
            this.pagePreviewComposition.Location = new System.Drawing.Point(344, 145);
            this.pagePreviewComposition.MinimumContentRoiWH = 0F;
            this.pagePreviewComposition.MinimumLayerRoiWH = 0F;
            this.pagePreviewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.IO_ZoomOut_ZoomIn;
            this.pagePreviewComposition.MouseWheelRotateSnaps = false;
            this.pagePreviewComposition.Name = "pagePreviewComposition";
            this.pagePreviewComposition.RoiPanFactor = 0.1F;
            this.pagePreviewComposition.RotateSnapDegrees = 0F;
            this.pagePreviewComposition.Selectable = true;
            this.pagePreviewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.OnlyEditing;
            this.pagePreviewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.Off;
            this.pagePreviewComposition.ShiftFactor = 0.01F;
            this.pagePreviewComposition.Size = new System.Drawing.Size(792, 612);
            this.pagePreviewComposition.SizeHandleDimension = 25;
            this.pagePreviewComposition.TabIndex = 32;
            this.pagePreviewComposition.Text = "pagePreviewComposition";
            this.pagePreviewComposition.ZoomFactor = 1.05F;
            // 
            // quantityLabel
            // 
            this.quantityLabel.DatabaseKey = "PhotoBook.Products";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(1675, 368);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(194, 123);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 53;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "PhotoBook.Products";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // orderFields
            // 
            this.orderFields.IdentifierForControl = null;
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(1491, 890);
            this.orderFields.MaxSelectable = "";
            this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
            this.orderFields.MaxSelectableVisible = false;
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = false;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 54;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = false;
            // 
            // smoothScroller
            // 
            this.smoothScroller.AllowDeselection = false;
            this.smoothScroller.AllowScrollWrap = false;
            this.smoothScroller.AllowSlideScrolling = false;
            this.smoothScroller.BackgroundImageKey = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScroller.BorderAroundScrollList = 0;
            this.smoothScroller.BorderBetweenControls = 16;
            this.smoothScroller.BorderBetweenRows = 0;
            this.smoothScroller.BorderSize = 0;
            this.smoothScroller.DownButtonImageKey = "Common.LongArrowNext";
            this.smoothScroller.EnhanceSlideScrollingControl = 0;
            this.smoothScroller.HideScrollBar = false;
            this.smoothScroller.HorizontalBuffer = 16;
            this.smoothScroller.ImageKeyBackground = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScroller.ImageKeyDivider = "";
            this.smoothScroller.ImageKeyDownButton = "Common.LongArrowNext";
            this.smoothScroller.ImageKeyScrollBar = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScroller.ImageKeyScrollKnob = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScroller.ImageKeySelectionBox = "";
            this.smoothScroller.ImageKeyUpButton = "Common.LongArrowPrev";
            this.smoothScroller.LeftMargin = 0;
            this.smoothScroller.Location = new System.Drawing.Point(49, 771);
            this.smoothScroller.Name = "smoothScroller";
            this.smoothScroller.NumberOfSelectedRow = -1;
            this.smoothScroller.PauseLayoutRedrawing = false;
            this.smoothScroller.PauseUpdating = false;
            this.smoothScroller.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Show;
            this.smoothScroller.ScrollBarImageKey = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScroller.ScrollingAmount = 1;
            this.smoothScroller.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Show;
            this.smoothScroller.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScroller.ScrollingSpeed = 10;
            this.smoothScroller.ScrollingSteps = 10;
            this.smoothScroller.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScroller.SelectedRow = -1;
            this.smoothScroller.SelectionAlwaysVisible = true;
            this.smoothScroller.ShowSelectedRow = false;
            this.smoothScroller.Size = new System.Drawing.Size(1382, 272);
            this.smoothScroller.TabIndex = 87;
            this.smoothScroller.TopMargin = 0;
            this.smoothScroller.TopRowAlwaysSelected = false;
            this.smoothScroller.UpButtonImageKey = "Common.LongArrowPrev";
            this.smoothScroller.UseDeselection = false;
            this.smoothScroller.UseDividers = false;
            this.smoothScroller.UseScrollWrap = false;
            this.smoothScroller.UseSelectedRow = false;
            this.smoothScroller.UseSelectionAlwaysVisible = true;
            this.smoothScroller.UseSlideScrolling = false;
            this.smoothScroller.UseSnapToGrid = true;
            this.smoothScroller.UseTopRowAlwaysSelected = false;
            this.smoothScroller.UseVerticalDivider = false;
            this.smoothScroller.VerticalBuffer = 0;
            this.smoothScroller.VerticalDividerImageKey = "";
            this.smoothScroller.ClickEvent += new Velneto.RetailPlatform.Gui.WinForm.ClickEventHandler(this.smoothScroller_ClickEvent);
            // 
            // nextPageBtn
            // 
            this.nextPageBtn.DatabaseKey = "Common.LongArrowNext";
            this.nextPageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.nextPageBtn.Hilighted = false;
            this.nextPageBtn.IdentifierForControl = null;
            this.nextPageBtn.Location = new System.Drawing.Point(1185, 429);
            this.nextPageBtn.Name = "nextPageBtn";
            this.nextPageBtn.SecureLogging = false;
            this.nextPageBtn.Size = new System.Drawing.Size(44, 44);
            this.nextPageBtn.StaticContentControl = true;
            this.nextPageBtn.TabIndex = 88;
            this.nextPageBtn.Text = "nextPageBtn";
            this.nextPageBtn.TextAlignLocked = false;
            this.nextPageBtn.TextColorKey = null;
            this.nextPageBtn.TextDatabaseKey = null;
            this.nextPageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.nextPageBtn.TextMargin = 0;
            this.nextPageBtn.TextOpacity = 255;
            this.nextPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextPageBtn.TextUseParentText = false;
            this.nextPageBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextPageBtn.UseVisualStyleBackColor = true;
            this.nextPageBtn.Click += new System.EventHandler(this.nextPageBtn_Click);
            // 
            // previousPageBtn
            // 
            this.previousPageBtn.DatabaseKey = "Common.LongArrowPrev";
            this.previousPageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.previousPageBtn.Hilighted = false;
            this.previousPageBtn.IdentifierForControl = null;
            this.previousPageBtn.Location = new System.Drawing.Point(250, 429);
            this.previousPageBtn.Name = "previousPageBtn";
            this.previousPageBtn.SecureLogging = false;
            this.previousPageBtn.Size = new System.Drawing.Size(44, 44);
            this.previousPageBtn.StaticContentControl = true;
            this.previousPageBtn.TabIndex = 89;
            this.previousPageBtn.Text = "previousPageBtn";
            this.previousPageBtn.TextAlignLocked = false;
            this.previousPageBtn.TextColorKey = null;
            this.previousPageBtn.TextDatabaseKey = null;
            this.previousPageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.previousPageBtn.TextMargin = 0;
            this.previousPageBtn.TextOpacity = 255;
            this.previousPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousPageBtn.TextUseParentText = false;
            this.previousPageBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousPageBtn.UseVisualStyleBackColor = true;
            this.previousPageBtn.Click += new System.EventHandler(this.previousPageBtn_Click);
            // 
            // bookNameSize
            // 
            this.bookNameSize.DatabaseKey = "";
            this.bookNameSize.Font = new System.Drawing.Font("Arial", 10F);
            this.bookNameSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.bookNameSize.ForeColor = System.Drawing.Color.White;
            this.bookNameSize.IdentifierForControl = null;
            this.bookNameSize.Location = new System.Drawing.Point(29, 96);
            this.bookNameSize.Name = "bookNameSize";
            this.bookNameSize.Size = new System.Drawing.Size(630, 42);
            this.bookNameSize.StaticContentControl = true;
            this.bookNameSize.TabIndex = 91;
            this.bookNameSize.Text = "bookNameSize";
            this.bookNameSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bookNameSize.TextAlignLocked = false;
            this.bookNameSize.TextColorKey = null;
            this.bookNameSize.TextDatabaseKey = "";
            this.bookNameSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.bookNameSize.TextMargin = 0;
            this.bookNameSize.TextOpacity = 255;
            this.bookNameSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bookNameSize.TextUseParentText = true;
            this.bookNameSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pageNofX
            // 
            this.pageNofX.DatabaseKey = "";
            this.pageNofX.Font = new System.Drawing.Font("Arial", 10F);
            this.pageNofX.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.pageNofX.ForeColor = System.Drawing.Color.White;
            this.pageNofX.IdentifierForControl = null;
            this.pageNofX.Location = new System.Drawing.Point(1185, 99);
            this.pageNofX.Name = "pageNofX";
            this.pageNofX.Size = new System.Drawing.Size(262, 36);
            this.pageNofX.StaticContentControl = true;
            this.pageNofX.TabIndex = 90;
            this.pageNofX.Text = "pageNofX";
            this.pageNofX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pageNofX.TextAlignLocked = false;
            this.pageNofX.TextColorKey = null;
            this.pageNofX.TextDatabaseKey = "";
            this.pageNofX.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.pageNofX.TextMargin = 0;
            this.pageNofX.TextOpacity = 255;
            this.pageNofX.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pageNofX.TextUseParentText = true;
            this.pageNofX.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // quantityValue
            // 
            this.quantityValue.BackColor = System.Drawing.Color.Transparent;
            this.quantityValue.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.quantityValue.ForeColor = System.Drawing.Color.White;
            this.quantityValue.Location = new System.Drawing.Point(1614, 416);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(53, 26);
            this.quantityValue.TabIndex = 94;
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;           
            this.quantityValue.TextColorKey = "ImageCell.Quantity";
            this.quantityValue.TextDatabaseKey = "";
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.quantityValue.TextMargin = 5;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            // 
            // quantityDownBtn
            // 
            this.quantityDownBtn.DatabaseKey = "TN8ImageCellXL.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(1614, 446);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 93;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);
            // 
            // quantityUpBtn
            // 
            this.quantityUpBtn.DatabaseKey = "TN8ImageCellXL.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(1614, 368);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(55, 46);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 92;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Critical;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);
            // 
            // FormFinishPhotoBookXL
            // 
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.bookNameSize);
            this.Controls.Add(this.pageNofX);
            this.Controls.Add(this.previousPageBtn);
            this.Controls.Add(this.nextPageBtn);
            this.Controls.Add(this.smoothScroller);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.pagePreviewComposition);
            this.MessageTextKey = "FormFinishPhotoBook.Instructions";
            this.Name = "FormFinishPhotoBookXL";
            this.Text = "FormFinishPhotoBook";
            this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.smoothScroller, 0);
            this.Controls.SetChildIndex(this.nextPageBtn, 0);
            this.Controls.SetChildIndex(this.previousPageBtn, 0);
            this.Controls.SetChildIndex(this.pageNofX, 0);
            this.Controls.SetChildIndex(this.bookNameSize, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.ResumeLayout(false);
        }
    }
}
