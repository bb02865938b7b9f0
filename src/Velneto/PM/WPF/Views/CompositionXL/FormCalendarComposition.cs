/*
 * Hosts a WPF calendar composition container inside a WinForms ElementHost and drives it through
 * the form's controller. Activation runs in two phases. The first phase starts media-gone
 * checking, binds the container to the controller, resets the layout editor and calls the first
 * entry hooks. The second phase runs about 500 ms later on the WPF dispatcher, calls the second
 * entry hooks on the controller and then the container, and hides the progress display. Removal
 * stops media checking and tells the container it is leaving, and disposal detaches and disposes
 * the host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using System.Windows.Threading;


namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Full screen page deisgner form for Calendars.
    /// </summary>
    public class FormCalendarComposition : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Contract the form's controller must satisfy; within this form, the progress, entry-hook
        /// and layout-controller members are the ones called.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void PageTapped(object model);
            void BackgroundStyleTapped(object style);
            bool CanChangeBackground { get; }
            void BackgroundTapped(object model);
            void ChangePage(int change);
            void ImageTapped(SelectionImageViewModel image);
            void GridBackgroundTapped(GridBackgroundViewModel model);
            void GridStyleTapped(GridStyleViewModel model);
            LayoutController MyLayoutController { get; set; }
            WPFVisualLayout WPFVisualLayoutEditor { get; set; }
            CalendarBackgroundHelper BackgroundHelper { get; }
            void ShowProgress();
            /// <summary>
            /// Called from this form with rising percentages, 5, 20, 35, 70 and 90, before
            /// HideProgress ends the sequence.
            /// </summary>
            void ShowProgress(int percentDone);
            void HideProgress();
            void EnteringForm2();

            #region Duplex Calendars
            ViewDuplexCalendarPage PageMode { get; set; }
            bool IsDesktopDisplay { get; }
            
            #endregion

            #region Page Designer Interfaces to Support the legacy Composition page
            bool IsDuplexProduct { get; }
            object CurrentPrintModel { get; set; }
            bool CanAddPictureToPage(CalendarPageViewModel pageToUpdate);
            void ReplaceImageInPage(CalendarPageViewModel pageToUpdate, object elementToAdd, string imageToRemoveID);
            IProductItem FindItemWithSource(int pageIndex, IInputSource inputSource);
            IProductItem FindItemWithProductEditsID(int pageIndex, string uniqueID);
            IProductItem AddImageToPage(object pageToUpdate, object image);
            void RemoveImageFromPage(VisualLayoutElement elementToRemove);
            void SwapImages(VisualLayoutElement firstElement, VisualLayoutElement secondElement);
            void DoDeleteCurrentPicture();

            event ShowMessageBoxHandler ShowMessageBox;
            event AnimateEditorPanelHandler AnimateEditorPanel;
            event ChangeBackgroundStartedHandler ChangeBackgroundStarted;
            event ChangeBackgroundEndedHandler ChangeBackgroundEnded;
            event ChangeLayoutStartedHandler ChangeLayoutStarted;
            event ChangeLayoutEndedHandler ChangeLayoutEnded;
            #endregion Page Designer Interfaces to Support the legacy Composition page

            bool ShowCoverTip { get; set; }

        }

        #region Constructor and Local Variable Declaration

        private readonly LoggingHelper _logger;
        private IContainer components;
        private ElementHost elementHost;
        private CalendarCompositionContainer _container;

        public FormCalendarComposition(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormCalendarComposition");
        }

        /// <summary>
        /// Uses an as-cast, so this is null when the base Controller does not implement
        /// IController.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        #endregion Constructor and Local Variable Declaration
        #region Overrides

        /// <summary>
        /// To clean up: unhooks event handlers on the Form Level
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            try
            {
                //unhook event handlers
                //then clean it.
                if (elementHost != null)
                {
                    var childFrameworkElement = elementHost.Child as FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        // Binds a delegate to the ElementHost instance method with this name, so
                        // -= can match the subscribed handler by target and method; if no such
                        // method exists, CreateDelegate throws and the catch below skips the rest
                        // of the cleanup.
                        var sizeChangeEventHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElement.SizeChanged -= sizeChangeEventHandler;
                    }
                    // Clears Child before disposing, so the WPF container is detached from the
                    // host rather than disposed with it.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }

                // After this, KioskViewActivated and KioskViewRemoved would dereference a null
                // container.
                _container = null;
            }
            catch (Exception e)
            {
                // Only the message is logged and the exception is swallowed, so disposal never
                // propagates a failure.
                _logger.LogErr("Error disposing ElementHost and associated controls: " + e.Message);
            }
        }

        #endregion Overrides
        /// <summary>
        /// Indicates the view has been activated.
        /// </summary>
        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            MyController.ShowProgress(5);
            
            // DataContext is assigned before the container's EnteringForm, so its bindings resolve
            // against the controller during entry.
            _container.DataContext = MyController;
            _container.EnteringForm();
            MyController.ShowProgress(20);
            // These null checks guard only the layout-editor reset, not the controller calls
            // before them.
            if (null != MyController && null != MyController.MyLayoutController && null != MyController.MyLayoutController.WPFVisualLayoutEditor)
            {
                MyController.MyLayoutController.WPFVisualLayoutEditor.Reset();
                // ResetLayout is raised after Reset, so the editor lays out afresh on its next
                // pass.
                MyController.MyLayoutController.WPFVisualLayoutEditor.ResetLayout = true;
            }

            MyController.ShowProgress(35);
            MyController.EnteringForm();
            // The remaining entry steps are deferred to the timer, so this method returns with
            // progress at 35.
            FinishActivation();
        }

        /// <summary>
        /// A timer to delay the call so the graphics can be loaded...
        /// </summary>
        private void FinishActivation()
        {
            // Created on the application dispatcher, so its Tick runs on the WPF UI thread.
            DispatcherTimer dt = new DispatcherTimer(DispatcherPriority.Normal, WpfGuiUtils.ApplicationDispatcher)
            {
                Interval = TimeSpan.FromMilliseconds(500)
            };
            dt.Tick += DelayedStart;
            dt.Start();
        }

        private void DelayedStart(object sender, System.EventArgs args)
        {
            // Stopping and unsubscribing on the first tick makes the timer one-shot, so
            // DelayedStart runs once per activation.
            DispatcherTimer dt = (sender as DispatcherTimer);
            dt.Stop();
            dt.Tick -= DelayedStart;
            dt = null;
            // The controller's second phase runs before the container's, and progress goes 70 then
            // 90 before it is hidden.
            MyController.EnteringForm2();
            MyController.ShowProgress(70);
            _container.EnteringForm2();
            MyController.ShowProgress(90);
            MyController.HideProgress();
        }

        /// <summary>
        /// Indicates the view has been removed.
        /// </summary>
        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
            // Mirrors activation: media checking stops first, then the container runs its leaving
            // logic.
            _container.LeavingForm();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing in this class assigns components, so this branch runs only if something else
            // sets it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new ElementHost();
            this._container = new CalendarCompositionContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = Color.FromArgb(231, 227, 222);
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this._container;
            // 
            // FormCalendarComposition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ButtonPlatformVisible = false;
            this.Controls.Add(this.elementHost);
            this.MessageTextKey = "FormGreetingReview.Message";
            this.Name = "FormCalendarComposition";
            this.Text = "FormCalendarComposition";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
