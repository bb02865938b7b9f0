/*
 * Shows a WPF composition panel, held in an ElementHost, inside a WinForms kiosk form, and drives
 * it through a controller reached via the base Controller property. On activation it starts
 * media-gone checks, listens for one card class change, runs the controller's first entry step,
 * binds the container to the controller and shows progress. Half a second later it runs the
 * container's and the controller's second entry steps, then hides progress. Removal reverses this,
 * and disposal unhooks and clears the hosted WPF content before the base form is disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormPanelCompositionXL : WpfKpkFormBaseXL, IKioskActionHandler, IKioskViewTransition, IKioskViewTransition3, IKioskVersionLabelSettings
    {
        /// <summary>
        /// The form calls these members itself and sets this object as the WPF container's
        /// DataContext, so the container's bindings resolve against the same controller.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void EnteringForm2();
            void LeavingForm();
            void SetFirstImage(int firstImageIndex);
            void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex);

            void ImageTapped(SelectionImageViewModel image);
            IProductItem AddImageToProduct(SelectionImageViewModel image);
            void RemoveImageFromCollage(SelectionImageViewModel image);
            void ReplaceImageInCollage(SelectionImageViewModel imageToAdd, string imageToRemoveID);

            IProductItem FindItemWithProductEditsID(string uniqueID);
            IProductItem FindItemWithSource(IInputSource inputSource);

            bool CanAddPictureToCollage();

            void ClearOutEverything();

            void ShowProgress();
            void ShowProgress(int percentDone);
            void HideProgress();

            WpfImaCompositionEditor MyWpfEditor { get; set; }

            double EditTextButtonHeight { get; set; }
            Point WpfEditorLocation { get; set; }
            Point WpfContainerLocation { get; set; }
            void EditorResized();

            CollageStartOption CollageStartOption { get; }

            event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;
            event ShowMessageBoxHandler ShowMessageBox;
            event TextEditButtonLocationHandler SetTextEditButtonLocation;

            MGCHelper.CardClass CardClass { get; }
            void AddInstructionText();

            bool IsDiyOrnament { get; }
            bool IsDiyNonOrnament { get; }

            event EventHandler CardClassChanged;
        }

        private IController MyController
        {
            get
            {
                // The as cast yields null when the assigned controller does not implement
                // IController; Dispose checks for that before calling into it.
                return Controller as IController;
            }
        }

        /// <summary>
        /// Created only by the constructor that takes ViewSettings, and used only to log disposal
        /// errors.
        /// </summary>
        private LoggingHelper _logger;

        public FormPanelCompositionXL()
        {
            InitializeComponent();
        }

        public FormPanelCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormPanelCompositionXL");
        }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override void KioskViewActivated()
        {
            this.StartCheckingForMediaGone();

            // The handler removes itself after the first change, so the title is set at most once
            // per subscription, and each activation subscribes again.
            MyController.CardClassChanged += MyController_CardClassChanged;

            // Holds a blank title until a card class change picks the real key in
            // SetupScreenTitle.
            ScreenTitleTextKey = "  ";

            MyController.EnteringForm();
            // Bound after EnteringForm so the container's bindings read controller state that
            // entry has already prepared.
            _container.DataContext = MyController;

            // Give the controller the x,y coordinates of the placeholder element in the parent form.
            // We will use these to position the elements we create in the GUI, i.e. the WpfEditor.
            MyController.WpfContainerLocation = new Point(elementHost.Location.X, elementHost.Location.Y);

            // Show progress and hide everything until our GUI constructs are ready.
            MyController.ShowProgress(35);

            // Build out the remaining parts of the interface, 1/2 second later.
            DispatcherTimer dt = null;
            // Declared before it is assigned so the lambda can refer to itself and detach from the
            // timer, making the timer fire exactly once.
            EventHandler eh = null;
            eh = (sender, args) =>
            {
                // Stopping and detaching first keeps a second tick from repeating the second-stage
                // setup; progress then steps 70, 90, hidden.
                dt.Stop();
                dt.Tick -= eh;
                dt = null;
                _container.EnteringForm();
                MyController.ShowProgress(70);
                MyController.EnteringForm2();
                MyController.ShowProgress(90);
                MyController.HideProgress();
            };
            // Created on the application dispatcher so the tick runs on the thread that owns the
            // WPF container.
            dt = new DispatcherTimer(DispatcherPriority.Normal, WpfGuiUtils.ApplicationDispatcher);
            dt.Interval = TimeSpan.FromMilliseconds(500);
            dt.Tick += eh;
            dt.Start();
        }

        private void MyController_CardClassChanged(object sender, EventArgs e)
        {
            SetupScreenTitle();
            MyController.CardClassChanged -= MyController_CardClassChanged;
        }

        /// <summary>
        /// Media checks stop first, then the controller leaves before the container does, the
        /// reverse of activation.
        /// </summary>
        public override void KioskViewRemoved()
        {
            this.StopCheckingForMediaGone();
            MyController.LeavingForm();
            _container.LeavingForm();
        }

        /// <summary>
        /// Always false, so this form reports that no version label should be shown.
        /// </summary>
        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }

        protected override void DisposeElementHostControls()
        {
            //remove the size changed notification
            try
            {
                if (elementHost != null)
                {
                    FrameworkElement fwe = elementHost.Child as FrameworkElement;
                    if (fwe != null)
                    {
                        // Builds a delegate to the host's own method named
                        // childFrameworkElement_SizeChanged, looked up by name on this ElementHost
                        // instance; because it has the same target and method, the removal on the
                        // next line detaches the handler the host attached to its child.
                        SizeChangedEventHandler handler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        fwe.SizeChanged -= handler;
                    }

                    //cleanup the WPF control so that no memory gets held by WPF objects
                    elementHost.Child = null;

                    //cleanup elementhost
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }
                _container = null;
            }
            catch (Exception ex)
            {
                // Failures are logged by message only and not rethrown, so disposal of the rest of
                // the form continues.
                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary>
        /// A card class that matches none of these branches leaves the current title key unchanged,
        /// and the container is reconfigured in every case.
        /// </summary>
        private void SetupScreenTitle()
        {
            // 1) set the screen title based on the MGC class on the product
            if (MyController.CardClass == MGCHelper.CardClass.DECOUPAGE)
            {
                ScreenTitleTextKey = "FormCustomPanelComposition.ScreenTitle";
            }
            else if (MyController.CardClass == MGCHelper.CardClass.DIYORNAMENT)
            {
                ScreenTitleTextKey = "OrnamentComposition.ScreenTitle";
            }
            else if (MyController.CardClass == MGCHelper.CardClass.DIYSNOWFLAKE)
            {
                ScreenTitleTextKey = "OrnamentComposition.Snowflake.ScreenTitle";
            }
            else if (MyController.CardClass == MGCHelper.CardClass.DIYCOASTER)
            {
                ScreenTitleTextKey = "CUSTOMIZE UR COASTER";
            }
            else if (MyController.CardClass == MGCHelper.CardClass.DIYSPORTSMUG)
            {
                ScreenTitleTextKey = "CUSTOMIZE UR SPORTS MUG";
            }
            else if (MyController.CardClass == MGCHelper.CardClass.DIYKEYRING)
            {
                ScreenTitleTextKey = "CUSTOMIZE UR KEY RING";
            }

            ConfigureContainerGuiElements();
        }

        /// <summary>
        /// Designer components go first, then the controller clears its state, and base disposal
        /// runs last; the controller call is skipped when the cast in MyController yields null.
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._container = new Velneto.PM.WPF.Views.CompositionXL.PanelCompositionContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this._container;
            // 
            // FormPanelCompositionXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormPanelCompositionXL";
            this.Text = "FormPanelCompositionXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Placed at (0, 90) with size 1920 by 990, it fills the 1920 by 1080 client area below a
        /// 90-pixel band; that top-left point is what KioskViewActivated passes to the controller.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private PanelCompositionContainer _container;
    }
}
