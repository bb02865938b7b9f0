/*
 * Hosts a WPF MultiPanelProductCompositionContainer inside a WinForms kiosk form through an
 * ElementHost, and passes view lifecycle calls to a controller taken from the base Controller
 * property. On activation it gives the controller the product type read from the navigator, calls
 * EnteringForm, binds the container to the controller, shows 35% progress and marks the kiosk
 * busy. A one-shot 500 ms DispatcherTimer then runs the container's EnteringForm, shows 75%
 * progress and calls the controller's EnteringForm2. On removal, and on disposal, it tells the
 * controller and container to leave or clear out.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Logging;
using System.Collections.ObjectModel;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Windows;
using System.Windows.Forms.Integration;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using System.Windows.Threading;
using Velneto.RetailPlatform.Gui.WPF;
using System.Windows.Media.Animation;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormMultiPanelProductComposition2XL : WpfBralarenFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Of these members, this form itself calls only ProductType, EnteringForm, EnteringForm2,
        /// ShowProgress(int), HideProgress, LeavingForm and ClearOutEverything.
        /// </summary>
        public interface IController : FormMultiPanelProductCompositionXL.IController
        {
            void EnteringForm();
            void EnteringForm2();
            void LeavingForm();
            void SetFirstImage(int firstImageIndex);
            void SetScrollModeWindowSize(int numThumbsVisible, int firstImageIndex);
            void ImageTapped(SelectionImageViewModel image);
            ObservableCollection<ProductModel> Layouts { get; }
            void LayoutGroupSelected(MultiPanelLayoutGroupViewModel layoutGroup);
            void LayoutSelected(ProductModel layout);
            void FilterSelected(MultiPanelFilters filterType);
            IProductItem AddImageToProduct(SelectionImageViewModel image);
            IProductItem FindItemWithProductEditsID(string uniqueID);
            IProductItem FindItemWithSource(IInputSource inputSource);
            void ClearOutEverything();
            void ShowProgress();
            void ShowProgress(int percentDone);
            void HideProgress();
            event ScrollPictureTrayToEndHandler ScrollPictureTrayToEnd;
            event ShowMessageBoxHandler ShowMessageBox;
            CompositionProductType ProductType { get; set; }
            event CropImageFadeOutInHandler CropImageFadeOutIn;
            event ScrollLayoutTrayToBeginningHandler ScrollLayoutTrayToBeginning;
            event ChangeLayoutStartedHandler ChangeLayoutStarted;
            event ChangeLayoutEndedHandler ChangeLayoutEnded;
            event StartFilterAnimationHandler StartFilterAnimation;
            event StopFilterAnimationHandler StopFilterAnimation;
            event ShowHelpWindowHandler ShowHelpWindow;

            bool AcrylicBlockOverlayVisible { get; set; }
            bool DesignerBlockOverlayVisible { get; set; }
            bool DesignerBlock2OverlayVisible { get; set; }
            bool DesignerBlock3OverlayVisible { get; set; }
            bool DesignerFrameOverlayVisible { get; set; }
            bool GlassFrameOverlayVisible { get; set; }
            string AcrylicBlockOverlay { get; set; }
            string DesignerBlockOverlay { get; set; }
            string DesignerBlock2Overlay { get; set; }
            string DesignerBlock3Overlay { get; set; }
            string DesignerFrameOverlay { get; set; }
            string GlassFrameOverlay { get; set; }

            void CheckOverlayOrientation();
        }

        /// <summary>
        /// Holds the default CompositionProductType value when the parameterless constructor is
        /// used or when parsing in the other constructor fails.
        /// </summary>
        private CompositionProductType _productType;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private MultiPanelProductCompositionContainer _container;

        public FormMultiPanelProductComposition2XL()
        {
            InitializeComponent();
        }

        public FormMultiPanelProductComposition2XL(ViewSettings viewSettings)
                : base(viewSettings)
        {
            InitializeComponent();

            // A missing "ProductType" attribute yields "", which does not parse. Enum.TryParse
            // then sets _productType to the enum's default value instead of throwing.
            Enum.TryParse(viewSettings.Navigator.GetAttribute("ProductType", ""), out _productType);
        }

        // MyController may be of different classes
        private IController MyController
        {
            // The "as" cast returns null when Controller does not implement this interface.
            // Dispose checks for null before use.
            get { return Controller as IController; }
        }

        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();

            // The product type reaches the controller before EnteringForm runs, and the
            // container's DataContext is set only after EnteringForm returns.
            MyController.ProductType = _productType;
            MyController.EnteringForm();
            _container.DataContext = MyController;

            MyController.ShowProgress(35);
            KioskBusyManager.Instance.IsBusy = true;

            EventHandler eh = null; //must declare eh here so we can unregister it from inside
            DispatcherTimer dt = null; //must declare dt here so we can assign to it inside our closure
            // The closure captures dt and eh by reference, so it stops and unhooks the same timer
            // it was attached to.
            eh = (sender, args) =>
            {
                //stop/remove ourselves so the delayed setup runs only once per view activation

                dt.Stop();
                dt.Tick -= eh;
                dt = null;

                _container.EnteringForm();
                MyController.ShowProgress(75);
                MyController.EnteringForm2();

                // Progress and busy state are cleared here only for other product types. For
                // example, with Poster, ShowProgress(75) stays shown and IsBusy stays true after
                // this handler returns.
                if (_productType != CompositionProductType.SinglePanel &&
                    _productType != CompositionProductType.MultiPanel &&
                    _productType != CompositionProductType.Poster)
                {
                    MyController.HideProgress();
                    KioskBusyManager.Instance.IsBusy = false;
                }
            };

            // The timer ticks on the application dispatcher, so the handler runs on the UI thread.
            // The first tick comes about 500 ms after Start.
            dt = new DispatcherTimer(DispatcherPriority.Normal, WpfGuiUtils.ApplicationDispatcher);
            dt.Interval = TimeSpan.FromMilliseconds(500);
            dt.Tick += eh;
            dt.Start();
        }

        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
            // The controller leaves first, then the container, which is the reverse of the entry
            // order.
            MyController.LeavingForm();
            _container.LeavingForm();
        }

        protected override void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    FrameworkElement element = elementHost.Child as FrameworkElement;
                    if (element != null)
                    {
                        // This builds a delegate bound to elementHost's method named
                        // "childFrameworkElement_SizeChanged". Delegates with the same target and
                        // method compare equal, so -= removes the matching handler from the child.
                        // If no such method exists, CreateDelegate throws and the catch below logs
                        // it.
                        SizeChangedEventHandler sizeChangedEventHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        element.SizeChanged -= sizeChangedEventHandler;
                    }
                    // The child is detached before the host is disposed and removed from its
                    // parent.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }

                _container = null;
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so disposal continues. If the throw happens
                // before _container is cleared, that field keeps its reference.
                LoggingHelper logger = new LoggingHelper("FormMultiPanelProductComposition2XL");
                logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // ClearOutEverything runs only when disposing and only if Controller implements
                // IController.
                if (MyController != null)
                    MyController.ClearOutEverything();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The host sits at y=90 with size 1920x990, so it fills the 1920x1080 client area below a
        /// 90-pixel strip. SetChildIndex(…, 0) brings it to the front of the control z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._container = new MultiPanelProductCompositionContainer();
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
            this.elementHost.Child = _container;
            // 
            // FormMultiPanelProductComposition2XL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormMultiPanelProductComposition2XL";
            this.Text = "FormMultiPanelProductComposition2XL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }

    }
}
