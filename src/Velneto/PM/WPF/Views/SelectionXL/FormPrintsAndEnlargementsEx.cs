/*
 * Hosts a WPF prints-and-enlargements view inside a WinForms kiosk screen and passes its behaviour
 * to a controller reached through the nested IController interface. Activation binds the WPF
 * control's DataContext to the controller, subscribes to the controller's folder-count event and
 * then calls EnteringForm. Removal undoes that subscription and stops polling for removed media.
 * The folder-count callback either starts media polling or, when nothing usable was found, shows a
 * modal message and then sends the user to the controller's action handler or to a new source.
 * Timeout, start-over and media removal close open popups first, and disposal clears the
 * controller's state.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.ShoppingCart;

using Microsoft.ApplicationBlocks.UIProcess;

using LoggingHelper = Velneto.RetailPlatform.Logging.LoggingHelper;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class FormPrintsAndEnlargementsEx : WpfKpkFormBaseXL, IKioskNavigationPanelSettings, IKioskViewTransition, IKioskViewTransition3
    {
        #region Member Variables

        private LoggingHelper _log = new LoggingHelper("FormPrintsAndEnlargements");
        /// <summary>
        /// Set only inside the no-images dialog callback and cleared in KioskViewRemoved. While it
        /// is set, VerifyPrevious succeeds without the base check and MediaRemoved does nothing at
        /// all.
        /// </summary>
        private bool _noImagesFound = false;
        /// <summary>
        /// True from KioskViewActivated until KioskViewRemoved. It is read after the modal dialog
        /// closes, so no redirect happens if the view left while the dialog was up.
        /// </summary>
        private bool _viewActive = false;

        private ViewSettings _viewSettings;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Integration.ElementHost WPF_Host;
        private PrintsAndEnlargementsExWPF _printsAndEnlargementsContainer;

        #endregion //Member Variables

        #region Constructors
        /// <summary>
        /// The settings are kept because every activation passes them again to the controller's
        /// EnteringForm.
        /// </summary>
        public FormPrintsAndEnlargementsEx(ViewSettings viewSettings) : base(viewSettings)
        {
            this.ScreenTitleTextKey = "FormPrintsAndEnlargementsXL.ScreenTitle";
            _viewSettings = viewSettings;
            InitializeComponent();
        }

        #endregion //Constructors

        /// <summary>
        /// Uses an "as" cast, so this is null when the base Controller does not implement
        /// IController. ClosePopups, MediaRemoved and Dispose check for that; the other callers do
        /// not.
        /// </summary>
        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }

        #region Initialize Components

        public override void KioskViewActivated()
        {
            _viewActive = true;
            _printsAndEnlargementsContainer.DataContext = this.Controller;

            // Subscribing before EnteringForm means a count raised while EnteringForm runs still
            // reaches the handler.
            MyController.NumFoldersFound += MyController_NumImagesFound;
            MyController.EnteringForm(_viewSettings);
        }

        public override void KioskViewRemoved()
        {
            _viewActive = false;
            _noImagesFound = false;

            // Matches the += in KioskViewActivated. Without it, each activation would add another
            // handler, and one count event would open the dialog several times.
            MyController.NumFoldersFound -= MyController_NumImagesFound;

            this.StopCheckingForMediaGone();
        }

        /// <summary>
        /// Popups are always closed, but the base timeout handling is skipped while the controller
        /// reports ViewBusy.
        /// </summary>
        public override void HandleTimeout()
        {
            ClosePopups();

            if (MyController.ViewBusy == false)
            {
                base.HandleTimeout();
            }
        }

        public override bool HandleStartOver()
        {
            ClosePopups();

            // The controller is told before the base start-over logic runs.
            MyController.SetStartingOver();

            return base.HandleStartOver();
        }

        /// <summary>
        /// Once the no-images dialog has fired, going back is always allowed.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (_noImagesFound)
            {
                return true;
            }
            else
            {
                return base.VerifyPrevious();
            }
        }

        /// <summary>
        /// With _noImagesFound set, neither the controller nor base.MediaRemoved is called.
        /// Otherwise the work is queued on the application dispatcher. The controller is notified
        /// only if this form is active, while base.MediaRemoved runs in both cases.
        /// </summary>
        protected override void MediaRemoved()
        {
            if (_noImagesFound == false)
            {
                WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() =>
                {
                    // Just get the hell out of the way if this form is not the active form
                    if (IsActiveForm)
                    {
                        ClosePopups();

                        if (MyController != null)
                        {
                            MyController.MediaWasRemoved();
                        }
                    }

                    // Once we're set, handle the state change
                    base.MediaRemoved();
                }));
            }
        }

        /// <summary>
        /// Returns true at once; the controller's retry runs later on the dispatcher.
        /// </summary>
        protected override bool MediaRemovedRetry()
        {
            WpfGuiUtils.ApplicationDispatcher.BeginInvoke(new Action(() => { MyController.MediaRemovedRetry(); }));
            return true;
        }
        #endregion //Initialize Components

        #region MyController Stuff
        /// <summary>
        /// Closes the edits tray and the mounted-panel upsell through controller properties, and
        /// closes the video extraction popup if it is visible. The null checks matter because this
        /// can run after DisposeElementHostControls has cleared the container.
        /// </summary>
        private void ClosePopups()
        {
            if (MyController != null)
            {
                MyController.EditsTrayOpen = false;
                MyController.MountedPanelUpsellOpen = false;
            }

            if ((_printsAndEnlargementsContainer != null) &&
                (_printsAndEnlargementsContainer.VideoExtractionPopup.Visibility == Visibility.Visible))
            {
                _printsAndEnlargementsContainer.VideoExtractionPopup_Close(this, null);
            }
        }
        #endregion //MyController Stuff

        /// <summary>
        /// Removes a SizeChanged handler built by reflection from an instance method named
        /// "childFrameworkElement_SizeChanged" on the ElementHost. The child is cleared before the
        /// host is disposed. Any exception, including a failed delegate lookup, is logged and not
        /// rethrown, so teardown can stop partway.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                if (WPF_Host != null)
                {
                    var childFrameworkElement = WPF_Host.Child as FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        var sizeChangedHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), WPF_Host, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= sizeChangedHandler;
                    }
                    WPF_Host.Child = null;

                    WPF_Host.Dispose();
                    WPF_Host.Parent = null;
                    WPF_Host = null;
                }

                // Cleared even when WPF_Host was already null; ClosePopups then skips the video
                // popup check.
                _printsAndEnlargementsContainer = null;
            }
            catch (Exception ex)
            {
                _log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary>
        /// Example: numFound 3 starts media-gone polling with a 3000 ms interval. numFound 0 with
        /// an empty device identifier also polls. numFound 0 with a non-empty identifier shows the
        /// no-images dialog.
        /// </summary>
        private void MyController_NumImagesFound(int numFound, bool printsInTray)
        {
            if (numFound > 0 || MyController.CurrentDeviceIdentifierIsNullOrEmpty)
            {
                // wait a little before we check for missing media, or else
                // we won't see the message in the default 5 second timeout time
                this.Interval = 3000;
                this.StartCheckingForMediaGone();
            }
            else
            {
                // BeginInvoke on the form queues the dialog on the form's UI thread instead of
                // running it inside the event.
                this.BeginInvoke(new Action(() =>
                {
                    // Set before the dialog opens, so a media removal during the dialog is ignored
                    // and going back is allowed.
                    _noImagesFound = true;

                    _log.LogWarn("Media contains no valid images - returning to source selection");

                    KioskMessageWindowXL message = new KioskMessageWindowXL();
                    message.TextColor = Color.White;

                    // With prints in the tray the dialog offers two labels and two buttons, Retry
                    // and OK; otherwise it offers only Retry.
                    if (printsInTray)
                    {
                        message.LabelDatabaseKeys = "Common.ChangeInputSource,Common.Checkout";
                        message.ButtonDatabaseKeys = "Dialog.Button.Retry,Dialog.Button.OKLarge";
                    }
                    else
                    {
                        message.LabelDatabaseKeys = "Common.ChangeInputSource";
                        message.ButtonDatabaseKeys = "Dialog.Button.Retry";
                    }
                    message.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                    message.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    // The dialog closes on its own after 30 seconds if nobody presses a button.
                    message.AutoDismissSeconds = 30;
                    message.Topmost = true;

                    message.ShowDialog();

                    int buttonPressed = message.ButtonPressed;
                    message = null;

                    // After the message is closed, if the view is still active,
                    // we have to redirect somewhere else
                    if (_viewActive == true)
                    {
                        // A ButtonPressed of 1 goes to the controller's
                        // IKioskActionHandler.HandleAction. Any other value, including whatever an
                        // auto-dismiss leaves, goes to DoNewSource with its default argument.
                        if (buttonPressed == 1)
                        {
                            (MyController as IKioskActionHandler).HandleAction();
                        }
                        else
                        {
                            MyController.DoNewSource();
                        }
                    }
                }));
            }
        }

        #region Dispose Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Clean up our IDisposable stuff first - this is additive
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing && MyController != null)
            {
                // Runs only when disposing explicitly, after the designer components and before
                // the base class disposes.
                MyController.ClearOutEverything(true);
            }

            base.Dispose(disposing);
        }

        #endregion //Dispose Methods

        #region Windows Form Designer generated code

        /// <summary>
        /// The host sits at y=90 and is 1920x990, so it fills the 1920x1080 client below a 90-pixel
        /// strip. SetChildIndex 0 puts it at the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.WPF_Host = new System.Windows.Forms.Integration.ElementHost();
            this._printsAndEnlargementsContainer = new PrintsAndEnlargementsExWPF();
            this.SuspendLayout();
            // 
            // WPF_Host
            // 
            this.WPF_Host.Location = new System.Drawing.Point(0, 90);
            this.WPF_Host.Name = "WPF_Host";
            this.WPF_Host.Size = new System.Drawing.Size(1920, 990);
            this.WPF_Host.TabIndex = 8;
            this.WPF_Host.Text = "elementHost1";
            this.WPF_Host.Child = this._printsAndEnlargementsContainer;
            // 
            // FormPrintsAndEnlargements
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.WPF_Host);
            this.Name = "FormPrintsAndEnlargements";
            this.Text = "FormPrintsAndEnlargements";
            this.Controls.SetChildIndex(this.WPF_Host, 0);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        /* Controller Interface
         */
        public interface IController : IControllerVideoExtraction
        {
            #region Form-level Methods and events
            /// <summary>
            /// Called on every activation with the settings stored by the constructor.
            /// </summary>
            void EnteringForm(ViewSettings viewSettings);
            event WpfKpkFormBase.ShowMessageBoxHandler ShowMessageBox;
            event ShowMessageImageBoxHandler ShowMessageImageBox;
            #endregion Form-level Methods and events

            void ClearOutEverything(bool disposing);
            void MediaWasRemoved();
            void MediaRemovedRetry();

            #region Selection methods and events
            void FolderSelected(SelectionFolderViewModel folder);
            void ViewChangeRequested(Grouping grouping);

            // MyController updates this Property anytime the currently selected
            // image changes.
            ImageDataViewModel CurrentlySelectedItem { get; }

            // ImageDataViewModel already implements INotifyPropertyChanged, so I don't really 
            // need the event handler here... but it seems like a good idea anyway
            event EventHandler ScrollSelectedFolderContentItemIntoView;

            // The content of the currently selected folder
            ObservableCollection<object> CurrentFolderContents { get; }

            void FolderContentItemSelected(ImageDataViewModel item);
            #endregion

            #region Print Tray methods and events
            void IncrementQuantity(ProductViewModel product); 
            void DecrementQuantity(ProductViewModel product); 
            void IncrementQuantity(SizesPanelItemViewModel product);
            void DecrementQuantity(SizesPanelItemViewModel product);

            void DeleteProduct(ProductViewModel product);
            void DeleteProduct(SizesPanelItemViewModel product);

            void DeleteFromTray(ProductViewModel productToRemove);

            void EditProduct(ProductViewModel product);
            int SizesPanelItemsIndexOfProduct(ProductViewModel product);

            void ShowResolutionWarningInfoDialog(ProductViewModel product);

            void BackToFoldersRequested();
            #endregion //Print Tray methods and events

            #region Specialty Support
            #region Views Based Upon Grouping
            // we need values to make the right changes when grouping is changed
            bool DefaultIconSizeIsLarge { get; }
            bool FolderContentsStartAtBottom { get; }
            #endregion //Views Based Upon Grouping

            #region ThumbnailCache stuff
            // set specific number of thumbs to be displayed - forces scrolling
            void SetFirstImage(ThumbnailCacheType cacheType, Int32 firstImageIndex);
            void SetScrollModeWindowSize(ThumbnailCacheType cacheType, Int32 numThumbsVisible, Int32 firstImageIndex);
            uint DesiredContentThumbnailResolution { set; }
            #endregion //ThumbnailCache

            // spew directories to log
            StringBuilder DirListing();

            /// <summary>
            /// The form subscribes on activation and unsubscribes on removal. The handler gets the
            /// number found and whether prints are in the tray.
            /// </summary>
            event FoldersFoundHandler NumFoldersFound;

            bool ShowPanoramicThumbnails { get; }

            #region double print support
            event ShowDoublePrintsDialogHandler ShowDoublePrintsDialog;
            #endregion double print support

            event ShowTrayDeleteConfirmationHandler ShowDeleteConfirmationDialog;
            event ScrollTrayItemIntoViewHandler ScrollTrayItemIntoView;

            void ProcessDoublePrints();
            bool SizesTrayOpen { get; set; }
            void EditNextProduct(bool forward);
            bool EditsTrayOpen { get; set; }

            bool SkipDeleteConfirmation { get; set; }

            // For maintaining image cache when swapping images
            event EventHandler NewFoldersCache;
            /// <summary>
            /// When true, the form starts media polling even though the count is zero.
            /// </summary>
            bool CurrentDeviceIdentifierIsNullOrEmpty { get; }
            /// <summary>
            /// ClosePopups sets this and EditsTrayOpen to false.
            /// </summary>
            bool MountedPanelUpsellOpen { get; set; }
            /// <summary>
            /// The form calls this with the default false after the no-images dialog.
            /// </summary>
            void DoNewSource(bool doingPrevious = false);
            /// <summary>
            /// While true, HandleTimeout skips the base timeout handling.
            /// </summary>
            bool ViewBusy { get; set; }
            event WpfKpkFormBase.ShowHelpWindowHandler ShowHelpWindow;
            /// <summary>
            /// Called by HandleStartOver before the base start-over runs.
            /// </summary>
            void SetStartingOver();
            #endregion //Specialty Support
        } //Controller Interface
    }
}
