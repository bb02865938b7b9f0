/*
 * Runs a kiosk screen where the customer fills the image holes of a collage, or of each product in
 * a set, from a scrolling strip of thumbnails, sees a rendered preview, moves between products and
 * opens picture or layout edit panels. The form keeps almost no model state of its own. It hands
 * each decision to a controller reached through IController and, where the controller implements
 * them, IController3 to IController6, and it reacts to that controller's preview, busy, ready and
 * editing events. KioskViewActivated lays out the form for the product's orientation, builds the
 * thumbnail strip, subscribes to events and starts a short timer whose tick requests the first
 * preview and reopens saved edit panels. LeavingForm undoes the subscriptions, drops the thumbnail
 * cells and stops that timer, and the handlers here call it before handing control away. Edit
 * panel state outlives the form because DisposeEditPanels writes it into the controller and
 * ShowAnyPanels reads it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Velneto.PM.Views.ImageEdit
{
    using Velneto.PM.CommonForms;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.MIKEObjects;
    using static Velneto.RetailPlatform.Config.UserModeSettings;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;

    [System.CLSCompliant(false)]
    public partial class FormBorderComposition2 : KioskEditFormBase,
        Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition,
        Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition3,
        Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings,
        Microsoft.ApplicationBlocks.UIProcess.IKioskNavigationPanelSettings,
        IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables,
        IProvideScrollingControls,
        IEditPicturePanel, IEditLayoutPanel
    {
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        /// <summary>
        /// True from KioskViewActivated until LeavingForm or KioskViewRemoved. The preview and
        /// thumbnail callbacks can arrive off the UI thread, and they check this flag and drop any
        /// result that comes in after the form stopped being active.
        /// </summary>
        protected bool _formActive = false;
        /// <summary>
        /// Orientation whose layout was applied last. The setup methods compare it, together with
        /// the viewer's bounds, against the requested preview rectangle so an identical layout can
        /// be skipped.
        /// </summary>
        protected OrientationEnum _currentFormOrientation;
        private SmoothScrollBox smoothScrollBox1;
        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewSettings;

        public delegate void EditingDoneHandler();
        public delegate void NavigatingToEditHandler();
        /// <summary>
        /// The form's handler disposes the image right after giving it to the viewer, so a
        /// controller that raises PreviewReady hands the image over and must not use it afterwards.
        /// </summary>
        public delegate void PreviewReadyHandler(Image img);
        public delegate void PreviewStartHandler(int[] imageHoles);

        /// <summary>
        /// Everything the form asks of its controller: moving between products, selecting holes and
        /// thumbnails, requesting previews, picture and layout edit commands, and the saved edit
        /// panel state. EditPicturePanelPage holds the picture panel page to restore, where a
        /// negative value means none. EditLayoutPanelVisible says whether the layout panel should
        /// reopen. DisposeEditPanels writes both and ShowAnyPanels reads them.
        /// </summary>
        public interface IController
        {
            bool CanZoomIn { get; }
            bool CanZoomOut { get; }
            bool CanMoveLeft { get; }
            bool CanMoveRight { get; }
            bool CanMoveUp { get; }
            bool CanMoveDown { get; }

            void ZoomIn();
            void ZoomOut();
            void MoveUp();
            void MoveLeft();
            void MoveDown();
            void MoveRight();
            void RotateActiveImage();
            void AutoEnhanceButtonClicked();
            void EditButtonClicked();

            int EditPicturePanelPage { get; set; }
            bool EditLayoutPanelVisible { get; set; }

            void Shuffle();
            void Unshuffle();
            void MakeImageBigger();
            void MakeImageSmaller();
            void RotateImage();
            void RemoveImage();
            void EditImage();
            void AddText();

            List<IProductItem> CurrentProductItems { get; }
            void EnteringForm();
            int NumberOfThumbnails { get; }
            int GetThumbnailQuantity(int index);
            void ImageHoleSelected(double xloc, double yloc, double imageWidth, double imageHeight);
            OrientationEnum ProductOrientation { get; }
            int ActiveImageHole { get; }
            bool ActiveImageHoleEmpty { get; }
            void ImageSelected(int imageIndex);
            void RemoveActiveImage();
            Size PreviewSize { set; }
            void NeedPreviewImage();
            void NeedPreviewImage2(bool refresh);
            bool HasCreativeSet { get; }
            bool AllImageHolesFilled { get; }
            bool PreviousProduct();
            bool NextProduct();
            int NumberOfProducts { get; }
            int ActiveProductIndex { get; }
            void SetNextEmptyHole();
            int NumberOfImageHoles { get; }
            void ChangeDevice();
            Rectangle GetHoleRectangle(int holeIndex);
            bool ShouldPlayAudio { get; }
            bool ShouldPlayEditPanelAudio { get; set; }

            event PreviewStartHandler PreviewStart;
            event PreviewReadyHandler PreviewReady;
            event EditingDoneHandler EditingDoneEvent;
            event NavigatingToEditHandler NavigatingToEditEvent;

            void EditingDone();
            bool ShowWarningForThumbnail(int index);
            bool ShowResolutionWarning();
            bool PageHasImage { get; }
            int ScrollerTopRow { get; set; }
        }

        /// <summary>
        /// Optional extension. When the controller implements it, the controller decides hole
        /// versus non-hole clicks, replacement behaviour, busy state, message keys, the preview
        /// area and which extra button to show. Each call site falls back to a fixed default when
        /// it is absent.
        /// </summary>
        public interface IController3
        {
            // Used when FormBorderComp2 controller has an editor that matches
            // the Form's Edit Panel (ie, Retouch mode).
            bool UseFormBorderCompositionEditPanel2 { get; }
            bool ShouldPlayEditPanel2Audio { get; set; }
            // if true, when an edit is removed, then remain in edit panel mode
            // (as opposed to close edit panel)
            bool RemoveLeavesEmptyHole { get; }
            // Provide a button that changes to another CreativeCard
            bool ProvideChangeInputButton { get; }
            // Provide a button that allows for adding text to CreativeCards
            // that do not have a text Hole.
            bool ProvideAddTextButton { get; }
            bool QueryAddText();
            void AddText();
            // if true, means that a selection made at the SelectionView will replace
            // an existing image.
            bool InsertingAnImageWouldReplaceAnExistingImage { get; }
            // if true, RemoveActiveImage() is called before calling ImageSelected().
            bool NeedToCallRemoveActiveImageBeforeCallingImageSelected { get; }
            event EventHandler ControllerIsBusy;
            event EventHandler ControllerReady;
            string MessageTextKey { get; }
            System.Drawing.Rectangle DesiredPreviewArea { get; }
            // null means that the Message Dialog is not to be shown.
            string NeedImagesDialogMessageKey { get; }
            bool OkayToShowEditPanelNow { get; }
            bool IsImageHoleClick(int x, int y);
            void HandleNonImageHoleClick(int x, int y, out bool needToNavigate);
            void NavigateAfterNonImageHoleClick(int x, int y);
        }

        /// <summary>
        /// Optional. When present it supplies the per-product position label and is told the active
        /// product index on each navigation refresh. A null label falls back to the localized
        /// X-of-Y text.
        /// </summary>
        public interface IController4
        {
            string GetXofYLabel(int productIndex);
            void SetCTSFileName(int productIndex);
        }

        /// <summary>
        /// Optional video support for thumbnails. SetVideoMode only configures video cells when the
        /// controller implements it, and InitialDisplayImageIndex is set whenever a thumbnail is
        /// placed into a hole.
        /// </summary>
        public interface IController5
        {
            bool IsVideoSource(int index);
            bool IsVideoSelectable
            {
                get;
            }
            void ExtractVideoThumbnailClicked(int index);
            int NumberOfSelectableThumbnails
            {
                get;
            }
            string VideoTime(int index);
            int InitialDisplayImageIndex { get; set; }
            bool IsVideoFrameExtractionSupported(int index);
        }

        /// <summary>
        /// Each accessor casts the base controller again on every use. The IController5 and
        /// IController6 accessors below yield null when the controller does not implement those
        /// interfaces.
        /// </summary>
        protected IController MyController
        {
            get
            {
                return base.Controller as IController;
            }
        }

        private IController5 MyController5
        {
            get { return base.Controller as IController5; }
        }

        private IController6 MyController6
        {
            get
            {
                return this.Controller as IController6;
            }
        }

        /// <summary>
        /// Queried by UpdateLayoutPanelButtons with the active hole index to enable or disable the
        /// bigger and smaller layout buttons.
        /// </summary>
        public interface IController6
        {
            bool CanMakeImageBigger(int index);
            bool CanMakeImageSmaller(int index);
        }
        /// <summary>
        /// Hooks the X-of-Y label to the viewer's image changes and prepares the please-wait
        /// dialog. KioskViewActivated repeats the dialog setup and recreates the dialog if it has
        /// been disposed, so a dialog released in Dispose is rebuilt on the next activation.
        /// </summary>
        public FormBorderComposition2()
        {
            InitializeComponent();
            _imaViewer.ImageChanged += this.XofYLabel.UnderlyingImageChangedHandler;

            if (_logger == null)
            {
                _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormBorderComposition2");
            }

            if (_pleaseWaitDlg == null || _pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg = new PleaseWaitDialog();
            }

            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.ttMessageBox);
            }
        }

        // Summary:
        //     Initializes a new instance with the given view settings.
        public FormBorderComposition2(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
        {
            _viewSettings = viewSettings;
            InitializeComponent();
            _imaViewer.ImageChanged += this.XofYLabel.UnderlyingImageChangedHandler;

            if (_logger == null)
            {
                _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormBorderComposition2");
            }

            if (_pleaseWaitDlg == null || _pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg = new PleaseWaitDialog();
            }

            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.ttMessageBox);
            }
        }

        /// <summary>
        /// The dialog, the viewer and button handlers and the per-cell handlers are released only
        /// when disposing is true. The base class disposes afterwards in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // W305853 - Added handler code to PleaseWaitDialog class.
                // We need to go back to delete where PleaseWaitDialog is instantiated (Seems to have memory leak problems if dialog shows up and closes)
                if (_pleaseWaitDlg != null)
                {
                    _pleaseWaitDlg.Visible = false;
                    _pleaseWaitDlg.Dispose();
                    _pleaseWaitDlg = null;
                }
                // Detaches the form's handlers from the viewer and buttons so those child controls
                // no longer reference this form.
                _imaViewer.ImageChanged -= this.XofYLabel.UnderlyingImageChangedHandler;
                _imaViewer.MouseUp -= imaViewer_MouseUp;
                startOverButton.Click -= startOverButton_Click;
                previousButton.Click -= previousButton_Click;
                saveButton.Click -= saveButton_Click;
                previousProductButton.Click -= previousProductButton_Click;
                nextProductButton.Click -= nextProductButton_Click;
                newSourceButton.Click -= newSourceButton_Click;
                editButton.Click -= buttonEdit_Click;

                // _imageCells is null after LeavingForm. Any exception raised while walking the
                // cells is logged here, so the components below are still disposed.
                try
                {
                    for (int index = 0; index < _imageCells.Length; index++)
                    {
                        _imageCells[index].ImageCellTouched -= this.imageCell_ImageCellTouched;
                        _imageCells[index].ExtractVideoButtonClicked -= this.imageCell_ExtractVideoButtonClicked;
                    }
                }
                catch (Exception exception)
                {
                    _logger.LogErr("Error unregistering from the ImageCellTouched or Extract Video Button Clicked events {0}", exception.ToString());
                }
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Number of thumbnail cells on screen at once. It is set on every activation: 7 for the
        /// landscape layout and 5 for the portrait one.
        /// </summary>
        private int  _visibleImageCells = 7;
        /// <summary>
        /// Created on each activation. Whichever runs first, its tick or LeavingForm, stops and
        /// disposes it and sets the field back to null.
        /// </summary>
        private System.Windows.Forms.Timer _delayActivateTimer;

        /// <summary>
        /// Preview rectangles used when the controller gives no usable DesiredPreviewArea.
        /// Subclasses can replace them through DefaultPortraitRect and DefaultLandscapeRect.
        /// </summary>
        private Rectangle _portraitPreviewRect =
            new Rectangle(79, 94, 541, 634);
        private Rectangle _landscapePreviewRect =
            new Rectangle(77, 92, 635, 451);
        /// <summary>
        /// While set, the click and touch handlers return at once. Activation clears it.
        /// </summary>
        private bool _launchingEditPanel = false;
        #region IKioskViewTransition Members

        /// <summary>
        /// Runs each time the view is shown. The controller is told it is entering before its
        /// orientation, product-set or thumbnail data is read. The layout, scroller and buttons are
        /// set up next, and the event handlers are attached only after that.
        /// </summary>
        public void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");
            this.Interval = 3000; //Sets the default interval for form timeout.
            StartCheckingForMediaGone();
            if (_pleaseWaitDlg == null || _pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg = new PleaseWaitDialog();
            }

            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.ttMessageBox);
                _pleaseWaitDlg.Owner = System.Windows.Forms.Form.ActiveForm;
                _pleaseWaitDlg.Visible = true;
                _pleaseWaitDlg.BringToFront();
                _pleaseWaitDlg.Update();
            }
            _formActive = true;
            _launchingEditPanel = false;
            _imaViewer.Visible = false;
            _isControllerBusy = false;
            // Called first so that the orientation, creative-set and thumbnail values read below
            // describe the product being entered.
            MyController.EnteringForm();
            // Landscape products get the horizontal strip under the preview with 7 visible cells.
            // Every other orientation value gets the vertical strip at the right with 5.
            if (MyController.ProductOrientation == OrientationEnum.Landscape)
            {
                _visibleImageCells = 7;
                SetupFormForLandscapeProduct();
            }
            else
            {
                _visibleImageCells = 5;
                SetupFormForPortraitProduct();
            }
            SetupSmoothScroller();

            if (MyController.HasCreativeSet)
            {
                SetupFormForProductsSet();
            }
            else
            {
                SetupFormForSingleCreative();
            }

            UpdateProductNavigationGUI();
            UpdateThumbnailSelectedStatus();
            ResetMessageText();
            // One button serves two roles. With no IController3, or when it asks for a
            // change-input button, it changes the device. Otherwise it becomes an add-text button
            // if the controller asks for one, or is hidden. The flag set here is true only when
            // controller3 is non-null, which is what makes the IController3 casts in
            // newSourceButton_Click hold.
            IController3 controller3 = MyController as IController3;

            if (controller3 == null || controller3.ProvideChangeInputButton)
            {
                _newSourceButtonIsReallyAddTextButton = false;
                this.newSourceButton.DatabaseKey = "Common.ChangeDevice";
                this.newSourceLabel.DatabaseKey = "FormBorderComposition.ChangeInput";
                this.newSourceButton.Visible = true;
                this.newSourceLabel.Visible = true;
            }
            else
            {
                if (controller3.ProvideAddTextButton)
                {
                    _newSourceButtonIsReallyAddTextButton = true;
                    this.newSourceButton.DatabaseKey = "FormBorderComposition.AddText";
                    this.newSourceLabel.DatabaseKey = "FormBorderComposition.AddText";
                    this.newSourceButton.Visible = true;
                    this.newSourceLabel.Visible = true;
                }
                else
                {
                    this.newSourceButton.Visible = false;
                    this.newSourceLabel.Visible = false;
                }
            }

            this.resolutionWarnIcon.Visible = MyController.ShowResolutionWarning();

            // Read after SetupFormFor... has sized the viewer, so the controller renders the
            // preview at the size the current orientation uses.
            MyController.PreviewSize = new Size(_imaViewer.Width, _imaViewer.Height);
            // Each handler is removed before it is added. Repeated activations without LeavingForm
            // therefore never attach a handler twice, and removing a handler that is not attached
            // does nothing.
            MyController.PreviewReady -= MyController_PreviewReady;
            MyController.PreviewReady += MyController_PreviewReady;
            MyController.PreviewStart -= MyController_PreviewStart;
            MyController.PreviewStart += MyController_PreviewStart;
            MyController.EditingDoneEvent -= MyController_EditingDone;
            MyController.EditingDoneEvent += MyController_EditingDone;
            MyController.NavigatingToEditEvent -= MyController_NavigatingToEditEvent;
            MyController.NavigatingToEditEvent += MyController_NavigatingToEditEvent;
            smoothScrollBox1.ScrollEvent -= new ScrollEventHandler(smoothScrollBox1_ScrollEvent);
            smoothScrollBox1.ScrollEvent += new ScrollEventHandler(smoothScrollBox1_ScrollEvent);
            if (controller3 != null)
            {
                controller3.ControllerIsBusy -= MyController_ControllerIsBusy;
                controller3.ControllerIsBusy += MyController_ControllerIsBusy;
                controller3.ControllerReady -= MyController_ControllerReady;
                controller3.ControllerReady += MyController_ControllerReady;
            }
            // Delay the preview request so that the please wait dialog can show first.
            _delayActivateTimer = new System.Windows.Forms.Timer();
            _delayActivateTimer.Tick += new EventHandler(_delayActivateTimer_Tick);
            // The tick handler disposes this timer on its first tick, so each activation leads to
            // exactly one delayed preview request unless LeavingForm stops the timer first.
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
        }


        /// <summary>
        /// Only marks the form inactive and stops the media check. Controller handlers stay
        /// attached until LeavingForm runs, or until the next activation removes and re-adds them.
        /// </summary>
        public override void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }

        public bool ActionVisible
        {
            get
            {
                return false;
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
                return "PM2K_CONTINUE_LBL";
            }
        }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// LeavingForm runs only when the base confirms the start over. Cancelling leaves the form
        /// active and subscribed.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool startOver = base.VerifyStartOver();

            if (startOver)
            {
                LeavingForm();
            }

            return startOver;
        }

        protected override bool VerifyPrevious()
        {
            // If the user has edited any projects, check to see if they
            // want to discard the projects when they hit the previous button

            bool okayToMovePrev = ShowDiscardChangesWarning();
            // Only the second dialog button, continue, yields true. In that case the media check
            // stops and the form unsubscribes before the base moves back.
            if (okayToMovePrev)
            {
                base.StopCheckingForMediaGone();
                LeavingForm();
            }

            return okayToMovePrev;
        }
        #endregion

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        #region Button handlers

        /// <summary>
        /// Set by the IController3 busy event, cleared by its ready event and on activation. Most
        /// click handlers ignore input while it is true. Without IController3 nothing sets it.
        /// </summary>
        bool _isControllerBusy;
        /// <summary>
        /// Re-entrancy guard for the product arrows. It is set for the length of a product change
        /// and cleared on every exit path.
        /// </summary>
        bool _isChangingProduct;
        bool _newSourceButtonIsReallyAddTextButton = false;
        PleaseWaitDialog _pleaseWaitDlg;
        /// <summary>
        /// One slot per thumbnail. The array is created in SetupSmoothScroller and filled by
        /// GetControl as the scroller asks for controls. DoneWithControl nulls a slot when the
        /// scroller releases that control, and LeavingForm drops the whole array so the next
        /// activation rebuilds it.
        /// </summary>
        IBatchSelectionImageCell3[] _imageCells;

        /// <summary>
        /// Continue action. A resolution warning is confirmed first. When every hole is filled, the
        /// form is left and the base action runs. Otherwise the user is told about the empty holes,
        /// unless IController3 returns a null message key, and the controller moves on to the next
        /// empty hole.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            if (_isControllerBusy)
            {
                return;
            }

            if (MyController.ShowResolutionWarning())
            {
                if (!ContinueWithResolution())
                    return;
            }

            if (MyController.AllImageHolesFilled)
            {
                LeavingForm();
                HandleAction();
                return;
            }
            else
            {
                string messageKeys;
                IController3 controller3 = MyController as IController3;

                if (controller3 != null)
                {
                    // this Controller lets us know what to display for
                    // the Message Dialog, or, that we don't display it.
                    messageKeys = controller3.NeedImagesDialogMessageKey;

                    if (messageKeys != null)
                    {
                        KioskMessageBox km = new KioskMessageBox();

                        km.MessageDatabaseKey = messageKeys;
                        km.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        km.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
                        km.LabelDatabaseKeys = "Common.OK";
                        km.AutoDismissButtonIndex = 0;
                        km.AutoDismissSeconds = 0;
                        km.Owner = this;
                        km.ShowDialog();
                    }
                }
                else
                {
                    // this Controller doesn't provide the services
                    // of IController3. SO, show the NeedImages
                    // Dialog...
                    this.ShowFillHolesDialog();
                }
            }
            // Reached only while holes are still empty, whether or not a dialog was shown. The
            // next empty hole becomes active, a preview is requested for it and the product
            // navigation is refreshed.
            MyController.SetNextEmptyHole();
            MyController.NeedPreviewImage();
            UpdateProductNavigationGUI();
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            if (_isControllerBusy)
            {
                return;
            }

            // Edit panel state is saved into the controller before the base moves back, so
            // returning here can reopen the same panel page.
            DisposeEditPanels();
            base.HandlePrevious();
        }

        private void startOverButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            if (_isControllerBusy)
            {
                return;
            }

            base.HandleStartOver();
        }

        private void newSourceButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            if (_isControllerBusy)
            {
                return;
            }

            if (!this.newSourceButton.Visible)
            {
                return;
            }

            // QueryAddText decides whether anything happens. When it returns false, the form stays
            // active and unchanged. When it returns true, the panels are closed, the form is left
            // and the controller adds text.
            if (_newSourceButtonIsReallyAddTextButton)
            {
                if (((IController3)MyController).QueryAddText())
                {
                    DisposeEditPanels();
                    LeavingForm();
                    ((IController3)MyController).AddText();
                }
            }
            else
            {
                // Cells are hidden and repainted at once so the strip stops showing thumbnails
                // before the device change starts. Null slots are skipped.
                for (int i = 0; i < _imageCells.Length; ++i)
                {
                    IBatchSelectionImageCell3 c = _imageCells[i];

                    if (c != null)
                    {
                        c.Visible = false;
                        c.PictureVisible = false;
                        c.Update();
                    }
                }

                DisposeEditPanels();

                LeavingForm();
                MyController.ChangeDevice();
            }
        }

        /// <summary>
        /// Ignored while the controller is busy, while a product change is already running or while
        /// the picture edit panel is showing. A false result from PreviousProduct means no move
        /// happened, and only the guard is cleared.
        /// </summary>
        private void previousProductButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            if (_isControllerBusy)
            {
                return;
            }

            if (_isChangingProduct)
            {
                return;
            }

            if (_editPanel1 != null && _editPanel1.Visible)
            {
                return;
            }

            _isChangingProduct = true;

            if (!MyController.PreviousProduct())
            {
                _isChangingProduct = false;
                return;
            }

            // After a successful move, the new product's preview, the arrows and X-of-Y label, and
            // the layout panel buttons are refreshed in that order.
            MyController.NeedPreviewImage();
            UpdateProductNavigationGUI();
            UpdateLayoutPanelButtons();
            _isChangingProduct = false;
        }

        /// <summary>
        /// Mirror of previousProductButton_Click. The same four guards are checked in a different
        /// order, with the same outcome.
        /// </summary>
        private void nextProductButton_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            if (_isControllerBusy)
            {
                return;
            }

            if (_editPanel1 != null && _editPanel1.Visible)
            {
                return;
            }

            if (_isChangingProduct)
            {
                return;
            }

            _isChangingProduct = true;

            if (!MyController.NextProduct())
            {
                _isChangingProduct = false;
                return;
            }

            MyController.NeedPreviewImage();
            UpdateProductNavigationGUI();
            UpdateLayoutPanelButtons();
            _isChangingProduct = false;
        }

        /// <summary>
        /// Always true in this class; subclasses can override it.
        /// </summary>
        protected virtual bool PageHasImage
        {
            get { return true; }
        }

        /// <summary>
        /// Clicks on the preview. With IController3, the controller first decides whether the point
        /// lies in an image hole. A non-hole click is handled entirely by the controller, and if
        /// the controller asks to navigate, the form is left before the controller is called.
        /// Without IController3, every click is treated as a hole click.
        /// </summary>
        protected virtual void imaViewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }
            if (_isControllerBusy)
            {
                return;
            }

            if (_editPanel1 != null && _editPanel1.Visible)
            {
                return;
            }

            IController3 controller3 = MyController as IController3;

            // First check for a non-image hole click.

            if ((controller3 != null) && !controller3.IsImageHoleClick(e.X, e.Y))
            {
                bool needToNavigate;

                controller3.HandleNonImageHoleClick(e.X, e.Y, out needToNavigate);

                if (needToNavigate)
                {
                    LeavingForm();

                    controller3.NavigateAfterNonImageHoleClick(e.X, e.Y);
                }
                return;
            }

            double x = e.X;
            double y = e.Y;

            MyController.ImageHoleSelected(x, y, _imaViewer.Width, _imaViewer.Height);
            // With the picture edit panel open, the preview is requested through
            // NeedPreviewImage2(false) instead of NeedPreviewImage. The activation tick makes the
            // same choice but passes true.
            if (_editPanel1 != null && _editPanel1.Visible)
            {
                MyController.NeedPreviewImage2(false);
            }
            else
            {
                MyController.NeedPreviewImage();
            }
        }
        /// <summary>
        /// Thumbnail touch. The scroller's top row is stored first, and SetupSmoothScroller reads
        /// it back when the strip is rebuilt. A photo cell places its picture in the active hole
        /// and asks before replacing one. A video cell only expands or collapses.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, System.EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;

            if (cell == null)
            {
                return;
            }

            MyController.ScrollerTopRow = this.smoothScrollBox1.NumberOfTopRow;

            IController3 controller3 = MyController as IController3;

            if (!cell.VideoMode)
            {
                this.CollapseAllCells(cell);
                bool replacing;

                // IController3 states directly whether the selection would replace an image.
                // Without it, a non-empty active hole counts as a replacement.
                if (controller3 != null)
                {
                    replacing = controller3.InsertingAnImageWouldReplaceAnExistingImage;
                }
                else
                {
                    replacing = !(MyController.ActiveImageHoleEmpty);
                }

                // Empty hole: the cell shows quantity 1 at once, the controller records the
                // selection, quantities of the visible cells are re-read, a refreshed preview is
                // requested and editing is reported done.
                if (!replacing)
                {
                    cell.Quantity = 1;
                    MyController.ImageSelected(cell.CellIndex);
                    MyController5.InitialDisplayImageIndex = cell.CellIndex;
                    this.UpdateThumbnailSelectedStatus();
                    MyController.NeedPreviewImage2(true);
                    MyController.EditingDone();
                }
                else
                {
                    // The busy check guards only this replace path, which opens a dialog.
                    if (_isControllerBusy)
                    {
                        return;
                    }
                    // Button 0 is Replace; Cancel, or any other index, leaves the hole unchanged.
                    // Without IController3, the old image is removed before the new one is
                    // selected.
                    if (ShowReplaceDialog() == 0) //replace
                    {
                        if ((controller3 == null) || controller3.NeedToCallRemoveActiveImageBeforeCallingImageSelected)
                        {
                            MyController.RemoveActiveImage();
                        }
                        MyController.ImageSelected(cell.CellIndex);
                        MyController5.InitialDisplayImageIndex = cell.CellIndex;
                        UpdateThumbnailSelectedStatus();
                        // Processes pending window messages, including paint, so the updated
                        // thumbnails can draw before the preview request runs.
                        Application.DoEvents();
                        MyController.NeedPreviewImage2(true);
                        if (_editPanel1 != null)
                        {
                            this._editPanel1.UpdateButtons();
                        }
                    }
                }
                // The layout panel's buttons depend on the active hole's image, so they are
                // refreshed after any photo selection while that panel shows.
                if (_editLayoutPanel != null && _editLayoutPanel.Visible == true)
                {
                    UpdateLayoutPanelButtons();
                }
            }
            else
            {
                // Touching a collapsed video cell collapses every other cell and expands this one.
                // Touching an expanded one collapses all of them.
                if (!cell.Expanded)
                {
                    this.CollapseAllCells(cell);
                    cell.Expanded = true;
                }
                else
                {
                    CollapseAllCells(null);
                }
            }
        }

        /// <summary>
        /// Collapses every visible, non-null cell, including the one passed in. Cells in hidden or
        /// null slots are left as they are.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            int cLen = _imageCells.Length;

            for (int i = 0; i < cLen; i++)
            {
                if ((null != _imageCells[i]) && _imageCells[i].Visible)
                {
                    _imageCells[i].Expanded = false;
                }
            }
        }

        /// <summary>
        /// Forwards the cell's index to the video controller for frame extraction. The same index
        /// is also stored as ScrollerTopRow.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, System.EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;

            if (cell != null)
            {
                MyController.ScrollerTopRow = cell.CellIndex;
                MyController5.ExtractVideoThumbnailClicked(cell.CellIndex);
            }
        }

        /// <summary>
        /// With IController3, the controller alone decides whether a panel may open, and nothing is
        /// shown when it says no. Without it, an empty active hole gets the fill-holes dialog
        /// instead of a panel.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (_launchingEditPanel)
            {
                return;
            }

            if (_isControllerBusy)
            {
                return;
            }

            IController3 controller3 = MyController as IController3;
            if (controller3 != null)
            {
                if (controller3.OkayToShowEditPanelNow)
                {
                    this.ShowEditPanel();
                }
            }
            else
            {
                if (this.MyController.ActiveImageHoleEmpty)
                {
                    // do not launch EditPanel
                    this.ShowFillHolesDialog();
                }
                else
                {
                    this.ShowEditPanel();
                }
            }
        }

        #endregion

        #region Event Controller
        private void MyController_PreviewStart(int[] imageHoles)
        {
            if (imageHoles == null)
            {
                return;
            }
            if (!_formActive)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new PreviewStartHandler(MyController_PreviewStart), new object[] { imageHoles });
                return;
            }
        }

        /// <summary>
        /// Results can arrive from another thread. Invoke runs the handler again on the UI thread
        /// and waits for it. Results that arrive after the form became inactive are dropped.
        /// </summary>
        private void MyController_PreviewReady(Image img)
        {
            if (!_formActive)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new PreviewReadyHandler(MyController_PreviewReady), new object[] { img });
                return;
            }
            pleaseWaitLbl.Hide();
            // The viewer receives the image and the image is then disposed, so this handler owns
            // the image once the event is raised.
            _imaViewer.PreRenderedImageSource = img;
            if (img != null)
            {
                img.Dispose();
                img = null;
            }
            _imaViewer.Visible = true;
            this.resolutionWarnIcon.Visible = MyController.ShowResolutionWarning();
            // If the image hole is empty, the edit button is disabled.
            if (MyController.ActiveImageHoleEmpty)
            {
                this.editButton.Enabled = false;
            }
            else
            {
                this.editButton.Enabled = true;
            }
        }

        private void MyController_ControllerIsBusy(object sender, EventArgs e)
        {
            _isControllerBusy = true;
        }

        private void MyController_ControllerReady(object sender, EventArgs e)
        {
            _isControllerBusy = false;
        }

        /// <summary>
        /// Builds a cell with neutral defaults: hidden picture, quantity 0, maximum -1, selectable
        /// and in toggle mode. InitializeImageCell then applies the skin keys and the quantity, and
        /// the cell is placed with HorizontalImageCellLocation. The CellIndex of 0 set here is
        /// replaced by GetControl.
        /// </summary>
        IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            IBatchSelectionImageCell3 cell = InstantiateImageCell();

            cell.CellIndex = 0;
            cell.EditsButtonVisible = false;
            cell.Expanded = false;

            // Cells that implement IBatchSelectionImageCell4 get their caption cleared through
            // Title; other cells through Filename.
            if (cell is IBatchSelectionImageCell4)
            {
                ((IBatchSelectionImageCell4)cell).Title = "";
            }
            else
            { 
                cell.Filename = "";
            }

            cell.ImageID = "";
            cell.MaximumQuantity = (-1);
            cell.PictureVisible = false;
            cell.ProductInfo = "";
            cell.Quantity = 0;
            cell.Selectable = true;
            cell.ToggleMode = true;
            cell.WarningVisible = false;

            Control ctl = (Control)cell;
            InitializeImageCell(cell, index);
            ctl.Location = this.HorizontalImageCellLocation(index, ctl);

            return cell;
        }

        protected IBatchSelectionImageCell3[] ImageCell
        {
            get
            {
                return _imageCells;
            }
        }

        /// <summary>
        /// Overridable factory. An override must still return a TNCollageCell or a subclass of it,
        /// because GetControl casts to that type and throws InvalidCastException otherwise.
        /// InitializeImageCell casts the same way unless it is overridden too.
        /// </summary>
        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TNCollageCell();
        }

        // Return the location of the image cell.
        protected virtual Point HorizontalImageCellLocation(int index, Control cell)
        {
            // Seven cells per row, each row 100 pixels plus one cell height apart. Example: index
            // 9 gives row 1 and column 2, so a 120 by 110 cell is placed at (2 + 240, 552 + 210) =
            // (242, 762).
            int cols = 7;
            int sepX = cell.Width;
            int sepY = 100 + cell.Height;

            int row = index / cols;
            int col = index % cols;
            Point retPoint = new Point(2 + col * sepX, 552 + row * sepY);
            return retPoint;
        }

        protected virtual Point VerticalImageCellLocation(int index, Control cell)
        {
            // Same arithmetic with the axes swapped: cols counts cells down a column, and rows
            // step right by one cell width. Example: index 9 with a 120 by 110 cell gives (686 +
            // 120, 83 + 2 × 111) = (806, 305).
            int cols = 7;
            int sepX = cell.Width;
            int sepY = 1 + cell.Height;

            int row = index / cols;
            int col = index % cols;
            Point retPoint = new Point(686 + row * sepX, 83 + col * sepY);
            return retPoint;
        }

        /// OVERRIDE IN SUBCLASSES ///
        /// <summary>This sets the appearance and function of the TNCollageCell when it is
        /// created.</summary>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            // The cast throws for any cell that is not a TNCollageCell. The quantity is read from
            // the controller, so a newly created cell shows the current selection count for its
            // index.
            TNCollageCell tn = (TNCollageCell)cell;

            tn.EditsButtonVisible = false;
            tn.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            tn.RegularBackgroundDatabaseKey = "FormBorderComposition.ImageCellLandscapeBackground1";
            tn.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
            tn.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
            tn.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";

            tn.Name = "imageCell" + index.ToString();

            // Set the initial quantity on the cell.
            tn.Quantity = this.MyController.GetThumbnailQuantity(index);

            // Refresh the cell so everything is displayed properly.
            tn.Update();
        }

        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get
            {
                return "TN6ImageCell.EditsEnlargements";
            }
        }

        // Summary:
        //     Shows the please wait indicator on the first visible cell
        //     that does not show its picture yet.
        private void PleaseWaitNextCell()
        {
            for (int index = 0; index < _visibleImageCells; index++)
            {
                IBatchSelectionImageCell3 cell = ImageCell[index];
                if (cell.PictureVisible == false)
                {
                    cell.PleaseWaitVisible = true;

                    break;
                }
            }
        }

        bool _toggleMode;

        /// <summary>
        /// Does nothing unless the controller implements IController5. A video source gets the time
        /// label, video mode, toggle mode and the controller's selectability and glyph flags, and
        /// also uses minimized selection when the video extraction user mode setting is hidden or
        /// disabled. Any other cell has every video setting cleared.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (this.Controller is IController5)
            {
                if (MyController5.IsVideoSource(cell.CellIndex))
                {
                    UserModeSetting frameExtractionSetting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    if (frameExtractionSetting.Hidden || !frameExtractionSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }
                    cell.VideoTime = MyController5.VideoTime(cell.CellIndex);
                    cell.ShowVideoTimeLabel = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = MyController5.IsVideoSelectable;
                    cell.ShowVideoGlyph = MyController5.IsVideoFrameExtractionSupported(cell.CellIndex);
                }
                else
                {
                    cell.ShowVideoTimeLabel = false;
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                }
            }
        }

        protected virtual int MaximumImageDimension
        {
            get
            {
                return 105;
            }
        }

        /// <summary>
        /// Invoke runs the handler again on the UI thread. The form then only deactivates and
        /// unsubscribes through LeavingForm.
        /// </summary>
        private void MyController_NavigatingToEditEvent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EditingDoneHandler(this.MyController_NavigatingToEditEvent), new object[0]);
            }
            else
            {
                this.LeavingForm();
            }
        }

        /// <summary>
        /// Invoke runs the handler again on the UI thread, where only the product navigation arrows
        /// and label are refreshed.
        /// </summary>
        private void MyController_EditingDone()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EditingDoneHandler(this.MyController_EditingDone), new object[0]);
            }
            else
            {
                this.UpdateProductNavigationGUI();
            }
        }
        #endregion

        /// <summary>
        /// An IController3 controller that asks for the second edit panel gets the layout panel;
        /// any other controller gets the picture panel. Each panel is created once, reused until
        /// DisposeEditPanels releases it, and shown modeless with Show.
        /// </summary>
        private void ShowEditPanel()
        {
            IController3 controller3 = MyController as IController3;

            if (controller3 != null && (controller3.UseFormBorderCompositionEditPanel2))
            {
                if (_editLayoutPanel == null)
                {
                    _editLayoutPanel = new FormEditLayoutPanel(this as IEditLayoutPanel);
                }
                _editLayoutPanel.Owner = this;
                UpdateLayoutPanelButtons();
                _editLayoutPanel.Show();
            }
            else
            {
                if (_editPanel1 == null)
                {
                    // recreate the ArrayList with the ToolTipKeys for each 
                    // of the elements in this.buttons[]

                    ArrayList Buttons = new ArrayList(_buttonArray.Length);
                    // The panel receives a fresh ArrayList copied from the static tag array rather
                    // than the array itself.
                    foreach (string buttonTag in _buttonArray)
                    {
                        Buttons.Add(buttonTag);
                    }

                    _editPanel1 = new FormEditPicturePanel(this as IEditPicturePanel, Buttons);
                }
                _editPanel1.Owner = this;
                _editPanel1.Show();
            }
        }

        private void OnEditPanelDone(object editPanel, EventArgs dummyArgs)
        {
            this.ResetMessageText();
        }

        /// <summary>
        /// resets the text that appears at the bottom of this form
        /// </summary>
        private void ResetMessageText()
        {
            IController3 controller3 = MyController as IController3;

            if (controller3 != null)
            {
                string MessageTextKey = controller3.MessageTextKey;

                if (MessageTextKey != null)
                {
                    this.MessageTextKey = MessageTextKey;
                }
                else
                {
                    this.MessageTextKey = "FormBorderComposition.Message";
                }
            }
            else
            {
                this.MessageTextKey = "FormBorderComposition.Message";
            }
        }


        /// <summary>
        /// Modal. Returns the pressed button's position in the key lists: 0 for Replace, 1 for
        /// Cancel.
        /// </summary>
        private int ShowReplaceDialog()
        {
            KioskMessageBox km = new KioskMessageBox();

            km.BackgroundDatabaseKey = "Dialog.Background.Question";
            km.ButtonDatabaseKeys = "FormBorderComposition.ReplacePicture,Common.SmallRedCancel";
            km.LabelDatabaseKeys = "FormBorderComposition.Replace,FormBorderComposition.Cancel";
            km.AutoDismissButtonIndex = 0;
            km.AutoDismissSeconds = 0;
            km.MessageDatabaseKey = "FormBorderComposition.ReplacePicture";
            km.Owner = this;
            km.ShowDialog();
            return km.ButtonPressed;
        }

        /// <summary>
        /// Returns true only when the first button, Continue, is pressed.
        /// </summary>
        private bool ContinueWithResolution()
        {
            string message = "FormBorderComposition.ResolutionWarningMessage";

            KioskMessageBox km = new KioskMessageBox();

            km.LabelDatabaseKeys = "Common.Continue,Common.Cancel";
            km.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            km.BackgroundDatabaseKey = "Dialog.Background.Question";
            km.MessageDatabaseKey = message;
            km.AutoDismissButtonIndex = 0;
            km.AutoDismissSeconds = 0;
            km.ShowDialog();
            return (km.ButtonPressed == 0);
        }

        /// <summary>
        /// The message depends on the product type: the calendar text for a creative set, the
        /// collage text for a single creative.
        /// </summary>
        private void ShowFillHolesDialog()
        {
            KioskMessageBox km = new KioskMessageBox();

            km.BackgroundDatabaseKey = "Dialog.Background.Alert";
            km.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            km.LabelDatabaseKeys = "Common.OK";
            km.AutoDismissButtonIndex = 0;
            km.AutoDismissSeconds = 0;

            if (MyController.HasCreativeSet)
            {
                km.MessageDatabaseKey = "FormBorderComposition.CalendarNeedToFillHoles";
            }
            else
            {
                km.MessageDatabaseKey = "FormBorderComposition.CollageNeedToFillHoles";
            }

            km.Owner = this;
            km.ShowDialog();
        }

        /// <summary>
        /// Re-reads quantities only for cells that exist and are visible. A cell created later
        /// reads its quantity in InitializeImageCell. It runs after each selection and on every
        /// scroll.
        /// </summary>
        private void UpdateThumbnailSelectedStatus()
        {
            int cLen = _imageCells.Length;

            for (int i = 0; i < cLen; ++i)
            {
                if (null != _imageCells[i])
                {
                    if (_imageCells[i].Visible)
                    {
                        _imageCells[i].Quantity = MyController.GetThumbnailQuantity(_imageCells[i].CellIndex);
                        _imageCells[i].Update();
                    }
                }
            }
        }

        protected virtual Rectangle DefaultLandscapeRect
        {
            get
            {
                return _landscapePreviewRect;
            }
        }

        protected virtual Rectangle DefaultPortraitRect
        {
            get
            {
                return _portraitPreviewRect;
            }
        }

        private void smoothScrollBox1_ScrollEvent(int rownum)
        {
            UpdateThumbnailSelectedStatus();
        }

        /// <summary>
        /// DesiredPreviewArea replaces the default only when both its width and height are
        /// positive, so an empty Rectangle keeps the default. The whole layout is skipped when the
        /// form is already landscape and the viewer already occupies that rectangle.
        /// </summary>
        private void SetupFormForLandscapeProduct()
        {
            IController3 controller3 = MyController as IController3;
            Rectangle previewRect = DefaultLandscapeRect;

            if (controller3 != null)
            {
                Rectangle test = controller3.DesiredPreviewArea;
                if (test.Width > 0 && test.Height > 0)
                {
                    previewRect = test;
                }
            }

            // Check to see if the layout for this product has already been
            // done. No need to repeat.
            if (_currentFormOrientation == OrientationEnum.Landscape &&
                previewRect.X == _imaViewer.Location.X &&
                previewRect.Y == _imaViewer.Location.Y &&
                previewRect.Width == _imaViewer.Size.Width &&
                previewRect.Height == _imaViewer.Size.Height)
            {
                return;
            }
            this.SuspendLayout();

            // landscape setup for smoothscroller

            smoothScrollBox1.AllowScrollWrap = true;
            smoothScrollBox1.ScrollingDirection = ScrollDirection.Horizontal;
            smoothScrollBox1.Location = new Point(20, 550);
            smoothScrollBox1.Size = new Size(845, 216);
            smoothScrollBox1.ScrollingAppearance = ScrollBarType.IfNeeded;
            smoothScrollBox1.ScrollingAmount = 6;
            smoothScrollBox1.HorizontalBuffer = 12;
            smoothScrollBox1.ScrollingSpeed = 10;
            smoothScrollBox1.ScrollingSteps = 10;
            smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
            smoothScrollBox1.ImageKeyDivider = "";
            smoothScrollBox1.ImageKeyDownButton = "FormBatchSelectTN.PageRight";
            smoothScrollBox1.ImageKeyScrollBar = "FormBorderComposition.LandscapeTrackbar";
            smoothScrollBox1.ImageKeyScrollKnob = "FormBorderComposition.HorizTrackKnob";
            smoothScrollBox1.ImageKeyUpButton = "FormBatchSelectTN.PageLeft";
            smoothScrollBox1.ScrollEvent += new ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            collageArea.DatabaseKey = "FormBorderComposition.LandscapeCollageArea";
            collageArea.Location = new Point(0, 79);
            collageArea.Size = new Size(889, 480);

            _imaViewer.UnlockSize();

            //this collage area plus the viewer foundational area should match in size and location
            //for best results.
            _imaViewer.Location = new Point(previewRect.X, previewRect.Y);
            _imaViewer.Size = new Size(previewRect.Width, previewRect.Height);

            // position the little arrow things to match up with the collage area.
            previousProductButton.Location = new Point(previewRect.Left - 55, 282);
            previousProductButton.Size = new Size(53, 76);
            nextProductButton.Location = new Point(previewRect.Right + 6, 282);
            nextProductButton.Size = new Size(53, 76);
            previousProductLabel.Location = new Point(previewRect.Left - 59, 359);
            nextProductLabel.Location = new Point(previewRect.Right + 2, 359);
            // X of Y label
            XofYLabel.Location = new Point(748, 527);
            (XofYLabel as TransparentLabel).TextAlign = System.Drawing.ContentAlignment.TopRight;

            //locate warning glyph
            resolutionWarnIcon.Location = new Point(839, 104);

            // The please-wait label is laid over the preview rectangle; PreviewReady hides it once
            // a preview arrives.
            pleaseWaitLbl.Location = previewRect.Location;
            pleaseWaitLbl.Size = previewRect.Size;

            this.ResumeLayout();
            _currentFormOrientation = OrientationEnum.Landscape;
        }

        /// <summary>
        /// Same steps as the landscape setup, but the thumbnail strip scrolls vertically at the
        /// right and the viewer sits 15 pixels below the rectangle's Y at the rectangle's size.
        /// </summary>
        private void SetupFormForPortraitProduct()
        {
            IController3 controller3 = MyController as IController3;

            Rectangle previewRect = DefaultPortraitRect;

            if (controller3 != null)
            {
                Rectangle test = controller3.DesiredPreviewArea;
                if (test.Width > 0 && test.Height > 0)
                {
                    previewRect = test;
                }
            }

            // Check to see if the layout for this product has already been
            // done. No need to repeat.
            if (_currentFormOrientation == OrientationEnum.Portrait &&
                previewRect.X == _imaViewer.Location.X &&
                previewRect.Y == _imaViewer.Location.Y &&
                previewRect.Width == _imaViewer.Size.Width &&
                previewRect.Height == _imaViewer.Size.Height)
            {
                return;
            }
            this.SuspendLayout();

            smoothScrollBox1.AllowScrollWrap = true;
            smoothScrollBox1.ScrollingDirection = ScrollDirection.Vertical;
            smoothScrollBox1.Location = new Point(680, 94);
            smoothScrollBox1.ScrollingAppearance = ScrollBarType.IfNeeded;
            smoothScrollBox1.Size = new Size(207, 634);
            smoothScrollBox1.ScrollingAmount = 4;
            smoothScrollBox1.ScrollingSpeed = 10;
            smoothScrollBox1.ScrollingSteps = 10;
            smoothScrollBox1.BorderBetweenRows = 10;
            smoothScrollBox1.BorderBetweenControls = 10;
            smoothScrollBox1.VerticalBuffer = 20;
            smoothScrollBox1.ImageKeyDownButton = "Common.ScrollArrowDown";
            smoothScrollBox1.ImageKeyUpButton = "Common.ScrollArrowUp";
            smoothScrollBox1.ImageKeyScrollBar = "FormBorderComposition.PortraitTrackbar";
            smoothScrollBox1.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            smoothScrollBox1.ScrollEvent += new ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            collageArea.DatabaseKey = "FormBorderComposition.PortraitCollageArea";
            collageArea.Location = new Point(0, 79);
            collageArea.Size = new Size(691, 682);

            _imaViewer.UnlockSize();

            _imaViewer.Location = new Point(previewRect.X, previewRect.Y + 15);
            _imaViewer.Size = new Size(previewRect.Width, previewRect.Height);

            // position the little arrow things to match up with the collage area.
            previousProductButton.Location = new Point(previewRect.Left - 57, 385);
            nextProductButton.Location = new Point(previewRect.Right + 7, 385);
            previousProductLabel.Location = new Point(previewRect.Left - 61, 463);
            nextProductLabel.Location = new Point(previewRect.Right + 3, 463);
            // X of Y label
            XofYLabel.Location = new Point(48, 87);
            (XofYLabel as TransparentLabel).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //Locate warning Glyph
            resolutionWarnIcon.Location = new Point(635, 104);

            pleaseWaitLbl.Location = previewRect.Location;
            pleaseWaitLbl.Size = previewRect.Size;

            this.ResumeLayout();
            _currentFormOrientation = OrientationEnum.Portrait;
        }

        private void SetupFormForProductsSet()
        {
            // the show buttons are shown and the label that just
            // tells the product index is not.

            previousProductButton.Visible = true;
            nextProductButton.Visible = true;

            previousProductLabel.Visible = false;
            nextProductLabel.Visible = false;

            XofYLabel.Visible = true;
        }

        private void SetupFormForSingleCreative()
        {
            previousProductButton.Visible = false;
            nextProductButton.Visible = false;

            previousProductLabel.Visible = false;
            nextProductLabel.Visible = false;

            XofYLabel.Visible = false;
        }

        /// <summary>
        /// Only a creative set has navigation. Both arrows are enabled, and then the end each one
        /// faces is checked. Example: product index 0 of 3 disables previous, index 2 of 3 disables
        /// next, and a one-product set disables both.
        /// </summary>
        private void UpdateProductNavigationGUI()
        {
            if (MyController.HasCreativeSet)
            {

                previousProductButton.Enabled = true;
                nextProductButton.Enabled = true;
                if (MyController.ActiveProductIndex == 0)
                {
                    previousProductButton.Enabled = false;
                }

                if (MyController.ActiveProductIndex == (MyController.NumberOfProducts - 1))
                {
                    nextProductButton.Enabled = false;
                }
                string label = null;

                // An IController4 label wins and the controller is told the active index.
                // Otherwise the label is built below.
                IController4 controller4 = MyController as IController4;
                if (controller4 != null)
                {
                    label = controller4.GetXofYLabel(MyController.ActiveProductIndex) ;
                }
                if (controller4 != null)
                {
                    controller4.SetCTSFileName(MyController.ActiveProductIndex);
                }

                if (label == null)
                {
                    // The substitutions are the 1-based position and the total: the second of four
                    // products gives "2" and "4". A null result becomes an empty label.
                    label = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY", new string[] { 
                        (MyController.ActiveProductIndex + 1).ToString(),
                        MyController.NumberOfProducts.ToString() });
                }
                if (label == null)
                {
                    label = "";
                }
                XofYLabel.Text = label;
            }
        }

        /// <summary>
        /// Returns true only for the second button, continue. The first button cancels, and
        /// auto-dismiss points at that first button.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBox km = new KioskMessageBox();

            km.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            km.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            km.AutoDismissButtonIndex = 0;
            km.AutoDismissSeconds = 0;
            km.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            km.BackgroundDatabaseKey = "Dialog.Background.Alert";
            km.Owner = this;
            km.ShowDialog();
            return (km.ButtonPressed) == 1 ? true : false;
        }

        /// <summary>
        /// Clears _formActive so late callbacks are dropped, and detaches from the controller and
        /// scroller. It also clears the please-wait flags on the cells and drops the cell array so
        /// SetupSmoothScroller rebuilds it on the next activation. The viewer is hidden until a new
        /// preview arrives, and a pending activation timer is stopped so no preview request fires
        /// after leaving.
        /// </summary>
        private void LeavingForm()
        {
            _formActive = false;
            MyController.PreviewReady -= MyController_PreviewReady;
            MyController.PreviewStart -= MyController_PreviewStart;
            MyController.EditingDoneEvent -= MyController_EditingDone;
            MyController.NavigatingToEditEvent -= MyController_NavigatingToEditEvent;
            smoothScrollBox1.ScrollEvent -= new ScrollEventHandler(smoothScrollBox1_ScrollEvent);
            IController3 controller3 = MyController as IController3;
            if (controller3 != null)
            {
                controller3.ControllerIsBusy -= MyController_ControllerIsBusy;
                controller3.ControllerReady -= MyController_ControllerReady;
            }

            for (int i = 0; i < _imageCells.Length; ++i)
            {
                if (null != ImageCell[i])
                {
                    this.ImageCell[i].PleaseWaitVisible = false;
                }
            }
            for (int i = 0; i < _imageCells.Length; ++i)
            {
                if (_imageCells[i] != null)
                    _imageCells[i] = null;
            }

            _imageCells = null;

            _imaViewer.Visible = false;

            if (_delayActivateTimer != null)
            {
                _delayActivateTimer.Stop();
                _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
                _delayActivateTimer.Dispose();
                _delayActivateTimer = null;
            }
        }

        /// <summary>
        /// Hides the please-wait dialog even when LeavingForm has already disposed the timer; in
        /// that case the method returns without requesting a preview. ShowAnyPanels can open the
        /// picture panel with ShowDialog, which blocks here until that panel closes, so audio plays
        /// only afterwards.
        /// </summary>
        void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            // Hide Please wait dialog
            if (_pleaseWaitDlg != null && !_pleaseWaitDlg.IsDisposed)
            {
                _pleaseWaitDlg.Visible = false;
            }
            if (_delayActivateTimer == null)
            {
                return;
            }
            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;

            //Ugly hack ahead!!! For Teton, the call to NeedPreviewImage() is supposed to
            //be executed at the controller level at Controller's Activated() method,
            //in the context of a background thread.
            if (_editPanel1 != null && _editPanel1.Visible)
            {
                MyController.NeedPreviewImage2(true);
            }
            else
            {
                MyController.NeedPreviewImage();
            }
            //Now show any panels that were previously showing. This can happen from a product crossover where the last product
            //was in retouch eyes edit. When coming back to this product, the panel must show again.
            ShowAnyPanels();

            if (MyController.ShouldPlayAudio)
            {
                PlayAudio();
            }
        }


        private Point _dropPosition;
        DragWindow _dragWindow;

        public Point Position
        {
            set { _dropPosition = value; }
        }

        public void WasLetGo(DragWindow dw)
        {
        }

        /// <summary>
        /// Builds the strip only when no cell array exists, which is the case on first activation
        /// and after LeavingForm; a reactivation without leaving keeps the existing cells. The
        /// array is sized to NumberOfThumbnails, the first control is created at once with
        /// GetControl(0), the form itself is passed for the last two arguments as the provider, and
        /// the stored ScrollerTopRow is restored last.
        /// </summary>
        protected virtual void SetupSmoothScroller()
        {
            if (_imageCells == null)
            {
                int scrollerTopRow = MyController.ScrollerTopRow;
                smoothScrollBox1.RemoveAllRows();
                _imageCells = new IBatchSelectionImageCell3[MyController.NumberOfThumbnails];
                smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), this, this);
                smoothScrollBox1.ScrollUntilRowAtTop(scrollerTopRow);
            }
        }

        protected virtual void imageCell_MouseIsDown(object sender, EventArgs e)
        {
        }

        #region IProvideScrollingControls Members
        /// <summary>
        /// Called by the scroller for each control index. ImageID is the 1-based position, so
        /// control 0 gets "1". The cell is stored in _imageCells[controlnum], so controlnum must be
        /// below NumberOfThumbnails, and DoneWithControl later clears that slot.
        /// </summary>
        public Control GetControl(int controlnum)
        {
            IBatchSelectionImageCell3 cell = CreateImageCell(controlnum);

            cell.CellIndex = controlnum;
            cell.ShowProductLabel = false;
            cell.ImageID = (controlnum + 1).ToString();
            cell.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            ((TNCollageCell)cell).MouseIsDown += new EventHandler(this.imageCell_MouseIsDown);
            cell.ExtractVideoButtonClicked += new EventHandler(this.imageCell_ExtractVideoButtonClicked);
            this.SetVideoMode(cell);
            _imageCells[controlnum] = (IBatchSelectionImageCell3)cell;

            return (Control)cell;
        }

        #endregion

        #region IProvideIRenderables Members

        public bool RenderImagesByControl(Control control, int controlnum)
        {
            return true;
        }

        public ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.SMALL_PIXEL_DIMENSION_LARGE_SCALE_FACTOR;
        }

        /// <summary>
        /// Thumbnail render callback. Off the UI thread it posts itself again with BeginInvoke and
        /// returns without waiting, unlike the preview handlers, which use Invoke. A null image
        /// makes the cell unselectable. Any failure while updating the cell, including a control
        /// that is not an image cell, is logged instead of thrown.
        /// </summary>
        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            if (!_formActive)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new IProvideIRenderablesReadyHandler(this.ImageReady), new object[] { img, control, controlnum, imagenum });
                return;
            }

            try
            {
                IBatchSelectionImageCell3 cell = control as IBatchSelectionImageCell3;

                cell.PleaseWaitVisible = false;
                cell.Picture = img;
                cell.PictureVisible = true;
                cell.Selectable = (img == null ? false : true);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Image Ready threw an error. " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the product item's ProductID before asking it to render. If the item yields no
        /// renderable, its input source is used when that source implements IRenderable, and null
        /// is returned otherwise.
        /// </summary>
        public Velneto.RetailPlatform.Input.IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            IProductItem item = MyController.CurrentProductItems[controlnum];
            item.ProductID = "Write1ToDisk";

            Velneto.RetailPlatform.Input.IRenderable renderable = item.RenderProductItem();
            item = null;
            if (renderable != null)
            {
                return renderable;
            }
            renderable = MyController.CurrentProductItems[controlnum].InputSource.Source as Velneto.RetailPlatform.Input.IRenderable;

            return renderable;

        }

        /// <summary>
        /// Returns 105, the same value as MaximumImageDimension, but as a separate literal, so
        /// changing one does not change the other.
        /// </summary>
        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            return 105;
        }

        public int NumberofRenders(Control control, int controlnum)
        {
            return 1;
        }

        public int NumOutstandingRendersToQueue()
        {
            return 10;
        }

        /// <summary>
        /// Clears the slot only when the index lies inside the array. With 5 slots, index 4 passes
        /// because 5 &lt;= 5, and index 5 is skipped. The control is disposed in either case.
        /// </summary>
        public void DoneWithControl(Control control, int controlnum)
        {
            if ((_imageCells != null) && ((controlnum + 1) <= (_imageCells.Length)))
            {
                _imageCells[controlnum] = null;
            }

            if (control != null)
            {
                control.Dispose();
            }
        }

        #endregion

        #region IEditPicturePanel Members

        /// <summary>
        /// The setters of these enablement properties ignore their value. Each getter asks the
        /// controller live, so the panel's buttons match the active image whenever they are
        /// queried. rotateEnabled is always true.
        /// </summary>
        public bool moveUpEnabled
        {

            set { ; }
            get
            {
                return MyController.CanMoveUp;
            }
        }

        public bool moveDownEnabled
        {
            set { ; }
            get
            {
                return MyController.CanMoveDown;
            }
        }

        public bool moveLeftEnabled
        {
            set { ; }
            get
            {
                return MyController.CanMoveLeft;
            }
        }

        public bool moveRightEnabled
        {
            set { ; }
            get
            {
                return MyController.CanMoveRight;
            }
        }

        public bool zoomInEnabled
        {
            set { ; }
            get
            {
                return MyController.CanZoomIn;
            }
        }

        public bool zoomOutEnabled
        {
            set { ; }
            get
            {
                return MyController.CanZoomOut;
            }
        }

        public bool rotateEnabled
        {
            set { ; }
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Movement, zoom and rotate act on the active image and leave the panel open. Every other
        /// listed tag first closes the panels through DisposeEditPanels, which saves the open page
        /// in the controller; of those, only Enhancement and MoreEdits then call the controller.
        /// Unknown tags are ignored.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            switch (buttonTag)
            {
                case "ZoomIn":
                    MyController.ZoomIn();
                    break;

                case "ZoomOut":
                    MyController.ZoomOut();
                    break;

                case "moveLeft":
                    MyController.MoveLeft();
                    break;

                case "moveRight":
                    MyController.MoveRight();
                    break;

                case "moveUp":
                    MyController.MoveUp();
                    break;

                case "moveDown":
                    MyController.MoveDown();
                    break;

                case "Rotate":
                    MyController.RotateActiveImage();
                    break;

                case "Enhancement":
                    DisposeEditPanels();
                    MyController.AutoEnhanceButtonClicked();
                    break;

                case "RetouchEditButton":
                    DisposeEditPanels();
                    break;

                case "PetEyeEditButton":
                    DisposeEditPanels();
                    break;

                case "RedEyeEditButton":
                    DisposeEditPanels();
                    break;

                case "BritContEditButton":
                    DisposeEditPanels();
                    break;

                case "SepiaEditButton":
                    DisposeEditPanels();
                    break;

                case "ColorAdjustEditButton":
                    DisposeEditPanels();
                    break;

                case "VibrancyEditButton":
                    DisposeEditPanels();
                    break;

                case "ZoomCropEditButton":
                    DisposeEditPanels();
                    break;

                case "AddTextEditButton":
                    DisposeEditPanels();
                    break;

                case "MoreEdits":
                    DisposeEditPanels();
                    MyController.EditButtonClicked();//new edit panel
                    break;
            }
        }

        /// <summary>
        /// Reading and writing both reactivate this form, and the getter always returns true.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                this.Activate();
                return true;
            }

            set
            {
                this.Activate();
            }
        }
        #endregion

        #region This form's design time objects
        // by default, we have 5 buttons in this.buttons[]
        protected static string[] _buttonArray =
            new string[] { "ZoomIn", "ZoomOut", "Rotate", "Enhancement", "MoreEdits" };
        // Controls for the editing panels
        private FormEditPicturePanel _editPanel1;
        /// <summary>
        /// Both panel fields are null while no panel exists. ShowEditPanel or ShowAnyPanels creates
        /// the panels, and only DisposeEditPanels releases them.
        /// </summary>
        private FormEditLayoutPanel _editLayoutPanel;
        #endregion


        #region Handle one edit panel or another, as needed.
        /// <summary>
        /// Look to see if we have been to the Edit Panel before, where we were in
        /// our Edit Panelness when we last left this form, and, if appropriate, 
        /// reinitialize the proper Edit Paneling...
        /// </summary>
        private void ShowAnyPanels()
        {
            // A non-negative saved page reopens the picture panel on that page. For example, if
            // DisposeEditPanels saved page 2, setCurrentPagePanel(2) runs before the buttons
            // update. The panel is shown modally, so the layout panel check below runs only after
            // it closes.
            if (MyController.EditPicturePanelPage >= 0)
            {
                // Re-create a Edit Panel
                if (_editPanel1 == null)
                {
                    ArrayList Buttons = new ArrayList(_buttonArray.Length);
                    foreach (string buttonTag in _buttonArray)
                    {
                        Buttons.Add(buttonTag);
                    }

                    _editPanel1 = new FormEditPicturePanel(this as IEditPicturePanel, Buttons);
                }
                _editPanel1.setCurrentPagePanel(MyController.EditPicturePanelPage);
                _editPanel1.Owner = this;
                _editPanel1.UpdateButtons();
                _editPanel1.ShowDialog();
            }

            if (MyController.EditLayoutPanelVisible)
            {
                if (_editLayoutPanel == null)
                {
                    _editLayoutPanel = new FormEditLayoutPanel(this as IEditLayoutPanel);
                }
                _editLayoutPanel.Owner = this;
                UpdateLayoutPanelButtons();
                _editLayoutPanel.Show();
            }
        }

        /// <summary>
        /// Looks to see which editor is still visiable, and saves state/location in the Controller.
        /// Then disposes of the Edit Panels.
        /// </summary>
        private void DisposeEditPanels()
        {
            // What gets saved is each panel's visibility at the moment it is disposed: the layout
            // panel's as a flag, the picture panel's as its current page or -1. The panels are
            // hidden before disposal and the fields nulled, so later calls build new panels.
            if (_editLayoutPanel != null)
            {
                if (_editLayoutPanel.Visible)
                {
                    // Saved the page in our Controller
                    MyController.EditLayoutPanelVisible = true;
                }
                else
                {
                    // Remove our memory of the page in our Controller
                    MyController.EditLayoutPanelVisible = false;
                }
                _editLayoutPanel.Hide();
                _editLayoutPanel.Dispose();
                _editLayoutPanel = null;
            }

            if (_editPanel1 != null)
            {
                if (_editPanel1.Visible)
                {
                    // Saved the page in our Controller
                    MyController.EditPicturePanelPage = _editPanel1.CurrentPagePanel;
                }
                else
                {
                    // Remove our memory of the page in our Controller
                    MyController.EditPicturePanelPage = -1;
                }
                _editPanel1.Hide();
                _editPanel1.Dispose();
                _editPanel1 = null;
            }
        }
        #endregion

        #region IEditLayoutPanel Members

        /// <summary>
        /// Tell the Panels which buttons to enable/disable
        /// </summary>
        public void UpdateLayoutPanelButtons()
        {
            // Nothing happens without a layout panel. On a page with an image, the bigger and
            // smaller buttons follow IController6 for the active hole. Exceptions from these
            // calls, including those from a controller without IController6, are caught and
            // logged.
            if (_editLayoutPanel == null)
            {
                return;
            }

            try
            {
                if (this.MyController.PageHasImage)
                {
                    _editLayoutPanel.SetMakePictureBiggerEnabled(MyController6.CanMakeImageBigger(MyController.ActiveImageHole));
                    _editLayoutPanel.SetMakePictureSmallerEnabled(MyController6.CanMakeImageSmaller(MyController.ActiveImageHole));

                    _editLayoutPanel.SetEditPictureButtonsEnabled(true);
                }
                else
                {
                    _editLayoutPanel.SetEditPictureButtonsEnabled(false);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in UpdateLayoutPanelButtons() enabling and/or disabling buttons. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Forward the EditPanels button clicks to the Form's Controller handling
        /// functions...
        /// </summary>
        /// <param name="buttonTag">indicates what has been clicked</param>
        public void editLayoutButtonClick(string buttonTag)
        {
            // Commands that change the page layout re-query the button states afterwards.
            // EditPicture and AddText close both panels, saving their state, before the controller
            // takes over. Rotate leaves the button states as they were.
            switch (buttonTag)
            {
                case "ShufflePictures":
                    collageArea.Visible = !collageArea.Visible;
                    MyController.Shuffle();
                    try
                    {
                        this.UpdateLayoutPanelButtons();
                    }
                    catch (Exception)
                    {
                        //If the initial edit flow has not finished yet, this throws and error.
                        //Since the buttons are greyed out in this case. We can just eat this error.
                    }
                    break;

                case "UnShufflePictures":
                    MyController.Unshuffle();
                    try
                    {
                        this.UpdateLayoutPanelButtons();
                    }
                    catch (Exception)
                    {
                        //If the initial edit flow has not finished yet, this throws and error.
                        //Since the buttons are greyed out in this case. We can just eat this error.
                    }
                    break;

                case "MakePictureBigger":
                    MyController.MakeImageBigger();
                    try
                    {
                        UpdateLayoutPanelButtons();
                    }
                    catch (Exception)
                    {
                        //If the initial edit flow has not finished yet, this throws and error.
                        //Since the buttons are greyed out in this case. We can just eat this error.
                    }
                    break;

                case "MakePictureSmaller":
                    MyController.MakeImageSmaller();
                    try
                    {
                        UpdateLayoutPanelButtons();
                    }
                    catch (Exception)
                    {
                        //If the initial edit flow has not finished yet, this throws and error.
                        //Since the buttons are greyed out in this case. We can just eat this error.
                    }
                    break;

                case "Rotate":
                    MyController.RotateImage();
                    break;

                case "EditPicture":
                    DisposeEditPanels();
                    MyController.EditImage();
                    break;

                case "AddText":
                    DisposeEditPanels();
                    MyController.AddText();
                    break;

                case "DeletePicture":
                    MyController.RemoveImage();
                    try
                    {
                        this.UpdateLayoutPanelButtons();
                    }
                    catch (Exception)
                    {
                        //If the initial edit flow has not finished yet, this throws and error.
                        //Since the buttons are greyed out in this case. We can just eat this error.
                    }
                    break;
            }
        }

        /// <summary>
        /// Both accessors read _editLayoutPanel, so they expect the panel to exist. The setter
        /// ignores its value, copies the panel's current visibility into the controller and
        /// reactivates the form.
        /// </summary>
        public bool EditLayoutPanelClosed
        {
            get
            {
                // Is the layout panel showing right now (and so will be closed when it gets
                // an update)?
                return (_editLayoutPanel.Visible);
            }
            set
            {
                // Update the EditLayoutPanel visibility flag for this Controller
                MyController.EditLayoutPanelVisible = _editLayoutPanel.Visible;
                this.Activate();
            }
        }
        #endregion
    }
}
