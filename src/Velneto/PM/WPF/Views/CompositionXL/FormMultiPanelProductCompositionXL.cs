/*
 * Hosts the WPF composition page (MultiPanelProductCompositionContainer) inside a WinForms form
 * through an ElementHost and connects the page to the screen's controller. The ViewSettings
 * constructor reads the product type once. It then keeps it until the view is activated.
 * Activation makes the controller the page's DataContext, starts the media-gone check, hands the
 * controller the product type and lets the controller and then the page enter. Removal undoes
 * these steps in the same order. Disposal detaches the hosted page and empties the controller's
 * collections.
 */
using System;
using System.Windows;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The XL multi-panel product composition screen (a product of one or more printed panels, an acrylic block,
    /// a poster): its page MultiPanelProductCompositionContainer shows the picture cut into the product's panels,
    /// its preview and the trays. The view's "ProductType" attribute (CompositionProductType) tells the kind of
    /// product; the crop/full image buttons are the poster's.
    /// </summary>
    public class FormMultiPanelProductCompositionXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// The form itself calls only EnteringForm, LeavingForm, ClearOutEverything and
        /// ProductType. The events are raised by the controller so the page can animate, show
        /// messages or open help.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void LeavingForm();
            void ClearOutEverything();

            CompositionProductType ProductType { get; set; }

            void ImageTapped(SelectionImageViewModel image);
            void LayoutGroupSelected(MultiPanelLayoutGroupViewModel layoutGroup);
            void FilterSelected(MultiPanelFilters filterType);
            void CheckOverlayOrientation();

            event ShowMessageBoxHandler ShowMessageBox;
            event CropImageFadeOutInHandler CropImageFadeOutIn;
            event ChangeLayoutStartedHandler ChangeLayoutStarted;
            event ChangeLayoutEndedHandler ChangeLayoutEnded;
            event StartFilterAnimationHandler StartFilterAnimation;
            event StopFilterAnimationHandler StopFilterAnimation;
            event ShowHelpWindowHandler ShowHelpWindow;
        }

        /// <summary>
        /// Assigned only by the ViewSettings constructor, so it is null after the parameterless
        /// one.
        /// </summary>
        protected LoggingHelper _logger;
        /// <summary>
        /// Set to true on activation and to false on removal.
        /// </summary>
        protected bool _viewActive;
        /// <summary>
        /// Filled by ConfigureEditButtons and passed to the controller on each activation.
        /// </summary>
        protected CompositionProductType _productType;

        /// <summary>
        /// This constructor skips ConfigureEditButtons, so _productType keeps the enum's default
        /// value and the crop/full grid keeps its designer visibility.
        /// </summary>
        public FormMultiPanelProductCompositionXL()
        {
            InitializeComponent();
        }

        public FormMultiPanelProductCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because ConfigureEditButtons touches _container.
            ConfigureEditButtons(viewSettings);
            _logger = new LoggingHelper("FormMultiPanelProductCompositionXL");
        }

        /// <summary>
        /// The screen's controller; its page knows it by IController (FormMultiPanelProductComposition2XL's
        /// controllers too), the screen also sets its looks.
        /// </summary>
        protected FormMultiPanelProductCompositionXLController MyController
        {
            // Yields null when Controller is unset or of another type; Dispose checks for that.
            get { return Controller as FormMultiPanelProductCompositionXLController; }
        }

        /// <summary>
        /// The product type of the view's "ProductType" attribute; only a poster offers the crop/full image buttons.
        /// </summary>
        protected void ConfigureEditButtons(ViewSettings viewSettings)
        {
            // The parse result is ignored. A missing or unknown attribute leaves the enum's
            // default in _productType. For example, "Poster" shows the grid, while an empty
            // attribute collapses it unless Poster is the default.
            Enum.TryParse(viewSettings.Navigator.GetAttribute("ProductType", ""), out _productType);
            _container.GridCropFullAndHeader.Visibility =
                _productType == CompositionProductType.Poster ? Visibility.Visible : Visibility.Collapsed;
        }

        public override void KioskViewActivated()
        {
            _viewActive = true;
            // The DataContext is set before MoreActivatedSetup, so the page's bindings already
            // point at the controller when EnteringForm raises its property changes.
            _container.DataContext = MyController;
            MoreActivatedSetup();
        }

        /// <summary>
        /// The activation shared with the derived screens, once the page has its controller.
        /// </summary>
        protected void MoreActivatedSetup()
        {
            StartCheckingForMediaGone();
            // Set before EnteringForm, so the controller has the type while it builds the product.
            MyController.ProductType = _productType;
            MyController.EnteringForm();
            // The page enters after the controller has rebuilt its layouts and selected the first
            // one.
            _container.EnteringForm();
        }

        public override void KioskViewRemoved()
        {
            // Mirrors activation: the flag is cleared, the check is stopped, then the controller
            // and then the page leave.
            _viewActive = false;
            StopCheckingForMediaGone();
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
                        // Rebuilds the size-changed handler from the method of that name on
                        // elementHost. Delegates with the same target and method compare equal, so
                        // the -= below removes the handler the host had attached to the child.
                        SizeChangedEventHandler sizeChangedEventHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        element.SizeChanged -= sizeChangedEventHandler;
                    }
                    // The child is detached before the host is disposed, so the page is no longer
                    // parented to a disposed host.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }

                // Any exception above skips the remaining steps, including this one, and is only
                // logged.
                _container = null;
            }
            catch (Exception ex)
            {
                // A new logger is used because _logger is null when the form was built by the
                // parameterless constructor.
                new LoggingHelper("FormMultiPanelProductCompositionXL").LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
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

                // Null when no controller of this type was ever assigned.
                if (MyController != null)
                {
                    MyController.ClearOutEverything();
                }
            }

            // The base disposal runs whether or not disposing is set.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the host 90 pixels down, at 1920×990, which exactly fills the rest of the
        /// 1920×1080 client area. SetChildIndex 0 brings the host to the front of the z-order.
        /// </summary>
        protected void InitializeComponent()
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
            // FormMultiPanelProductCompositionXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormMultiPanelProductCompositionXL";
            this.Text = "FormMultiPanelProductCompositionXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }

        protected System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Integration.ElementHost elementHost;
        protected MultiPanelProductCompositionContainer _container;
    }
}
