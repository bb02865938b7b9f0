/*
 * Hosts a WPF photo-book composition editor in a Windows Forms kiosk view, driven by a controller
 * reached through the nested IController contract. Activation runs the controller's two entry
 * phases and the container's entry and editor setup. Progress reaches 35, 70 and 90 percent
 * between those steps, and only at the end is the busy flag cleared and review re-enabled. While
 * active, the form listens for the controller's empty-pages and refresh events, and removal
 * detaches them. Cancelling or timing out the media-removed dialog sets StartingOver, so the next
 * activation skips container entry, event subscription and editor setup.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class FormPhotoBookCompositionXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Contract the form's Controller must meet; MyController reaches the controller only
        /// through this interface.
        /// </summary>
        public interface IController
        {
            event ShowMessageBoxHandler ShowMessageBox;

            LayoutController LeftLayoutController { get; set; }
            LayoutController RightLayoutController { get; set; }
            WPFVisualLayout WPFVisualLayoutEditorRightPage { get; set; }
            WPFVisualLayout WPFVisualLayoutEditorLeftPage { get; set; }
            WpfImaCompositionEditor WPFImaCompositionEditorRightPage { get; set; }
            WpfImaCompositionEditor WPFImaCompositionEditorLeftPage { get; set; }

            void EnteringForm();
            void LeavingForm();
            void ImageTapped(SelectionImageViewModel image);
            void BackgroundStyleTapped(object style);
            void BackgroundTapped(object model);
            void LayoutStyleSelected(StyleOptionsViewModel style);
            void LayoutSelected(ChickletViewModel layout);

            event ChangeBackgroundStartedHandler ChangeBackgroundStarted;
            event ChangeBackgroundEndedHandler ChangeBackgroundEnded;
            event ChangeLayoutStartedHandler ChangeLayoutStarted;
            event ChangeLayoutEndedHandler ChangeLayoutEnded;
            event PageChangedHandler PageChanged;
            event PageSetChangedHandler PageSetChanged;
            event EmptyPagesFoundHandler EmptyPagesFound;

            IPhotoBookBackgroundHelper BackgroundHelper { get; }

            IProductItem AddImageToPage(PhotoBookPageViewModel pageToUpdate, object image, bool selectPageToUpdated = true);
            void RemoveImageFromPage(VisualLayoutElement element);
            void ReplaceImageInPage(PhotoBookPageViewModel pageToUpdate, object elementToAdd, string imageToRemoveID);
            void ReplaceImageOnCTSPage(PhotoBookPageViewModel pageToUpdate, SelectionImageViewModel imageToAdd);

            IProductItem FindItemWithProductEditsID(int pageIndex, string uniqueID);
            IProductItem FindItemWithSource(int pageIndex, IInputSource inputSource);
            IProductItem[] GetProductItemsInPage(int pageIndex);
            bool CanAddPictureToPage(PhotoBookPageViewModel pageToUpdate);

            void ClearOutEverything();

            int SelectedLayoutIndex { get; }

            void ShowProgress();
            void EnableReviewButton(bool enable);
            void ShowProgress(int percentDone);
            void HideProgress();

            void EnteringForm2();

            System.Collections.ObjectModel.ObservableCollection<PhotoBookPageSetViewModel> PageSets { get; }
            PhotoBookPageSetViewModel CurrentPageSet { get; }
            int CurrentPageSetIndex { get; }
            void PrevPageSet();
            void NextPageSet();
            bool CanPrev { get; }
            bool CanNext { get; }
            void PageTapped(IPhotoBookPageViewModel pageViewModel);
            void DeletePage(PhotoBookPageViewModel pageViewModel);
            PhotoBookPageViewModel CurrentPageModel { get; }

            bool ChangeBackgroundTrayOpen { get; }

            bool IsDuplex { get; }

            void KeepEmptyPages();
            void DeleteEmptyPages();

            event TextEditButtonLocationHandler SetTextEditButtonLocation;
            double EditTextButtonHeight { get; set; }

            event RefreshUIHandler RefreshUI;

            System.Windows.Point LeftEditorLocation { get; set; }
            System.Windows.Point RightEditorLocation { get; set; }

            bool StartingOver { get; set; }
            bool MediaRemoved { get; set; }
            event BackgroundStyleSelectedHandler BackgroundStyleSelected;

            event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;
            event ScrollPictureTrayToBeginningHandler ScrollPictureTrayToBeginning;
            event NotifyScrollPositionHandler NotifyScrollPosition;
            void SetFirstImage(int firstImageIndex);
            void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex);
            void BottomTrayModeTapped(PhotoBookBottomTrayModeViewModel trayMode);
        }

        /// <summary>
        /// Created only by the constructor that takes ViewSettings.
        /// </summary>
        private LoggingHelper _logger;
        public FormPhotoBookCompositionXL()
        {
            InitializeComponent();
        }

        public FormPhotoBookCompositionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormPhotoBookCompositionXL");

        }

        /// <summary>
        /// Uses an "as" cast, so it is null when Controller does not implement IController; the
        /// MediaRemovedDialogUp setter and Dispose check for that.
        /// </summary>
        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it. Each awaited BeginInvoke resumes only after the
        /// dispatcher has run the queued progress update, so the progress bar can repaint between
        /// the loading phases.
        /// </summary>
        public override async void KioskViewActivated()
        {
            // Media watching starts before loading; KioskViewRemoved stops it.
            StartCheckingForMediaGone();
            // Stays busy through every phase and is cleared only in the final dispatcher action
            // below.
            KioskBusyManager.Instance.IsBusy = true;
            if (_container != null)
            {
                // Bindings in the container resolve against the controller from here on, before
                // any entry phase runs.
                _container.DataContext = MyController;
            }

            try
            {
                // Don't allow review button to work until the images are in the editor
                MyController.EnableReviewButton(false);

                // An exception here is logged and swallowed, so the later phases and the final
                // cleanup, which re-enables review and clears busy, still run.
                MyController.EnteringForm();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in EnteringForm: {0}", ex);
            }

            await WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                MyController.ShowProgress(35);
            }));

            if (_container != null)
            {
                // Runs between the controller's first and second entry phases.
                _container.PreEnteringForm();
            }

            try
            {
                MyController.EnteringForm2();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in EnteringForm2: {0}", ex);
            }

            await WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                MyController.ShowProgress(70);
            }));

            // When StartingOver is set, the container's own entry is skipped, but the final
            // progress and busy cleanup still run.
            if (_container != null && !MyController.StartingOver)
            {
                _container.EnteringForm();
            }

            // Queued last so the 90 percent step, hiding the bar, clearing busy and re-enabling
            // review all happen together after loading.
            await WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                MyController.ShowProgress(90);
                MyController.HideProgress();
                KioskBusyManager.Instance.IsBusy = false;
                MyController.EnableReviewButton(true);
            }));
            // Subscribed on each normal activation and removed in KioskViewRemoved, which keeps
            // one subscription per visit. Removing a handler that was never added on a start-over
            // pass does nothing.
            if (!MyController.StartingOver)
            {
                MyController.EmptyPagesFound += MyController_EmptyPagesFound;
                MyController.RefreshUI += MyController_RefreshUI;

                if (_container != null)
                {
                    // Editors are set up only after both controller handlers are attached.
                    _container.SetupEditors();
                }
            }
        }

        /// <summary>
        /// Queued at ApplicationIdle, so the refresh runs after pending dispatcher work.
        /// Invalidating elementHost makes the Windows Forms host redraw its WPF content.
        /// </summary>
        private void MyController_RefreshUI()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                _container.MyController_RefreshUI();
                this.Update();
                elementHost.Invalidate();
            }));

        }

        /// <summary>
        /// Button indices map to the comma-separated keys in order: 0 Cancel, 1 keep blank pages, 2
        /// delete blank pages. An auto-dismiss after 30 seconds reports index 0, so neither
        /// controller call is made.
        /// </summary>
        private void MyController_EmptyPagesFound()
        {
            KioskMessageWindowXL deleteEmptyPages = new KioskMessageWindowXL
            {
                ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.UseBlankPages,Dialog.Button.DeleteBlankPages",
                LabelDatabaseKeys = "Common.Cancel,PhotoBook.KeepEmptyPages,PhotoBook.DeleteEmptyPages",
                AutoDismissButtonIndex = 0,
                AutoDismissSeconds = 30,
                MessageDatabaseKey = "PhotoBook.DeleteEmptyPagesWarning",
                BackgroundDatabaseKey = "Dialog.Background.Alert",
                HasPrimaryButton = false
            };

            // Modal; execution continues only after a button is pressed or the dialog
            // auto-dismisses.
            deleteEmptyPages.ShowDialog();

            int button = deleteEmptyPages.ButtonPressed;

            if (button == 1)
            {
                // Button2 is keep empty pages
                MyController.KeepEmptyPages();
            }
            else if (button == 2)
            {
                // Button3 is Delete empty pages
                MyController.DeleteEmptyPages();
            }
        }

        /// <summary>
        /// Stops media watching first, then lets the controller and the container leave, then
        /// detaches the handlers added on activation.
        /// </summary>
        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
            MyController.LeavingForm();
            _container.LeavingForm();
            MyController.EmptyPagesFound -= MyController_EmptyPagesFound;
            MyController.RefreshUI -= MyController_RefreshUI;
        }

        /// <summary>
        /// All steps share one try block, so an exception at any step skips the rest, including
        /// clearing _container.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                // Unsubscribe from events and null the child
                if (elementHost != null)
                {
                    var childFrameworkElement = elementHost.Child as System.Windows.FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        // Delegate.CreateDelegate binds the instance method of that name on
                        // elementHost. An ArgumentException, raised when no matching method
                        // exists, lands in the catch below.
                        var handler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate
                            (
                                typeof(System.Windows.SizeChangedEventHandler),
                                elementHost,
                                "childFrameworkElement_SizeChanged"
                            );
                        childFrameworkElement.SizeChanged -= handler;
                    }

                    // Null the child
                    elementHost.Child = null;

                    // Dispose the elementHost
                    elementHost.Dispose();

                    // Nullify the parent
                    elementHost.Parent = null;

                    // Assign null to elementHost
                    elementHost = null;
                }

                // Assign null to _container
                _container = null;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary>
        /// The setter mirrors the flag into the controller's MediaRemoved, but only when a
        /// controller is present.
        /// </summary>
        public override bool MediaRemovedDialogUp
        {
            get
            {
                return _mediaRemovedDialogUp;
            }
            protected set
            {
                _mediaRemovedDialogUp = value;
                if (MyController != null)
                {
                    MyController.MediaRemoved = value;
                }
            }
        }

        /// <summary>
        /// Marks a start-over before the base handling, so the next KioskViewActivated skips
        /// container entry and editor setup.
        /// </summary>
        protected override bool MediaRemovedCanceled()
        {
            MyController.StartingOver = true;
            return base.MediaRemovedCanceled();
        }

        /// <summary>
        /// Same start-over marking as the cancel path, applied when the media-removed dialog times
        /// out.
        /// </summary>
        protected override bool MediaRemovedTimedOut()
        {
            MyController.StartingOver = true;

            return base.MediaRemovedTimedOut();
        }

        /// <summary>
        /// Managed parts, meaning the components container and the controller's state, are released
        /// only when disposing is true. The base class is always called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (MyController != null)
                {
                    MyController.ClearOutEverything();
                }
            }
            base.Dispose(disposing);
        }
    }
}
