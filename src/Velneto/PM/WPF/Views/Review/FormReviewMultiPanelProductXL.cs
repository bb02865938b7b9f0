/*
 * Shows the review of a multi-panel product on a 1920x1080 kiosk form by hosting the WPF
 * ReviewMultipanelProductContainer in an ElementHost. Activating the view binds the container to
 * the controller and subscribes to the controller's render signal, then calls EnteringForm;
 * removing the view undoes the subscriptions. When the render finishes, the container's elements
 * are reconfigured on the form's thread. Going back sets the quantity to 0 before navigating. The
 * action button runs the controller's NotifyUser.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;


namespace Velneto.PM.WPF.Views.Review
{
    public class FormReviewMultiPanelProductXL : KpkFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        #region Constructor/Destructor
        public FormReviewMultiPanelProductXL()
        {
            InitializeComponent();
            _logger = new RetailPlatform.Logging.LoggingHelper("FormReviewMultiPanelProductXL");
        }
        public FormReviewMultiPanelProductXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new RetailPlatform.Logging.LoggingHelper("FormReviewMultiPanelProductXL");
        }
        #endregion
        

        #region Public Interface Controller
        /// <summary>
        /// form's controller
        /// </summary>
        public interface IController
        {
            //event handlers
            event ShowMessageBoxHandler ShowMessageBox;
            event ShowMessageImageBoxHandler ShowMessageImageBox;
            event ReviewImageFadeInHandler ReviewImageFadeIn;

            /// <summary>
            /// The view calls this last on activation, once bindings and event handlers are in
            /// place, so whatever it raises reaches the page.
            /// </summary>
            void EnteringForm();

            void NotifyUser();
            Visibility ProductInfoVisibility { get; set; }
            int Quantity { get; set;}
            int MaximumQuantity { get;}
            int MinimumQuantity { get;}
            string OrderTotal { get;}
            bool ShowOrderTotal { get;}
            string ProductType { get; set; }
        }

        /// <summary>
        /// MyController2 is null for a controller that implements only IController; such a view
        /// never subscribes to ImageRendered and so never reconfigures after a render.
        /// </summary>
        public interface IController2 : IController
        {
            event RenderDoneHandler ImageRendered;
        }
        #endregion

        #region Private/Protected Properites
        /// <summary>
        /// An as-cast, so it is null when the Controller does not implement IController; the
        /// members below that call it then throw.
        /// </summary>
        protected IController MyController
        {
            get { return this.Controller as IController; }
        }
        /// <summary>
        /// Access to all the data needed for displaying the image etc.
        /// </summary>
        protected IController2 MyController2
        {
            get { return this.Controller as IController2; }
        }
        #endregion

        #region Public Properties
        public bool IsActiveForm
        {
            get 
            {
                //if we don't have a navigatpor, this is view is not getting used through the navigator.
                //to avoid error dialogs all over the place, just be happy as if we were active.
                //this is used to make stand alone testing easier.
                if (Navigator == null)
                    return true;

                return base.IsActiveForm;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// handle previous - set current quantity to 0 - we are backing out
        /// </summary>
        public override void HandlePrevious()
        {
            // Set before the base call navigates away, so the product leaves this view with
            // quantity 0 while the controller is still reachable.
            MyController.Quantity = 0;
            base.HandlePrevious();
        }

        public override void HandleAction()
        {
            // With the base controller, NotifyUser navigates "continue".
            MyController.NotifyUser();
        }
        #region IKioskActionSettings Members 

        public string ActionGraphicKey
        {
            get { return "ActionButton.Background"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Checkout"; }
        }

        public bool ActionVisible
        {
            // The kiosk action button (checkout text and graphic) is kept hidden on this view.
            get { return false; }
        }
        #endregion

        #region IKioskViewTransition Members

        public override bool PreviousVisible
        {
            get
            {
                // The form hides its own previous button; going back is left to the controller's
                // PreviousCommand on the WPF page.
                return false;
            }
        }

        private void HandleMaximumQuantityExceeded(int selected, int limit)
        {
            if (IsActiveForm)
            {
                KioskMessageBoxXL dialog = new KioskMessageBoxXL();
                dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                dialog.LabelDatabaseKeys = "Common.OK";
                dialog.AutoDismissButtonIndex = 0;
                dialog.AutoDismissSeconds = 30;
                string messageText = RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormComboImage.TooManyPictures", new string[] { limit.ToString(), selected.ToString()});
                dialog.MessageText = messageText;

                dialog.Owner = this;
                dialog.BackgroundDatabaseKey = "Dialog.Background.Info";

                dialog.ShowDialog();
                dialog.Dispose();
            }
        }



        /// <summary>
        /// Event - called when IMAGE is rendered.
        /// </summary>
        private void DoImageRenderedEvent()
        {
            UpdateControls();
        }

        protected void ImageRenderedEvent()
        {
            if (InvokeRequired)
            {
                // The render callback may arrive on a thread other than the form's, so it is
                // posted asynchronously to the form's thread before any control is touched.
                BeginInvoke(new RenderDoneHandler(DoImageRenderedEvent));
            }
            else
            {
                DoImageRenderedEvent();
            }

        }
        #endregion

        #region IKioskViewTransition Members

        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            // This is an as-cast, so a controller of another type leaves the container without a
            // data context and its bindings empty.
            _reviewContainer.DataContext = this.Controller as FormReviewMultiPanelProductXLController;

            if (MyController2 != null)
            {
                // Subscribed before EnteringForm, which starts the render through the ImageView
                // binding, so the RenderDone that follows is not missed.
                MyController2.ImageRendered += new RenderDoneHandler(ImageRenderedEvent);
            }

            // The container must be attached before EnteringForm raises its property changes and
            // events such as ReviewImageFadeIn.
            _reviewContainer.AttachToViewModelEvents();
            MyController.EnteringForm();
        }

        #endregion
        public override void KioskViewRemoved()
        {
            //disable the timer that checks for media gone on this panel
            StopCheckingForMediaGone();

            if (MyController2 != null)
            {
                // A new delegate with the same target and method equals the one added on
                // activation, so this removes it; without it each new activation would add another
                // handler and UpdateControls would run once per activation.
                MyController2.ImageRendered -= new RenderDoneHandler(ImageRenderedEvent);
            }

            // Pairs with AttachToViewModelEvents so the container stops listening to a controller
            // that may serve the next view.
            _reviewContainer.DetachFromViewModelEvents();
        }


        #endregion

        #region Private Methods
        private void UpdateControls()
        {
            if (IsActiveForm)
            {
                // Skipped while another view is showing, so a render that finishes after the view
                // is left does not reconfigure its elements.
                ConfigureContainerGuiElements();
            }
        }
        #endregion

        #region Disposal Methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Only on explicit disposal; the finalizer path leaves managed WPF objects alone.
                DisposeElementHostControls();
            } 
            base.Dispose(disposing);
        }

        /// <summary>
        /// Deallocates WPF controls
        /// </summary>
        protected void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    if (elementHost.Child is System.Windows.FrameworkElement)
                    {
                        System.Windows.FrameworkElement child = elementHost.Child as System.Windows.FrameworkElement;
                        if (child != null)
                        {
                            // Builds a delegate for the element host's own handler by name and
                            // removes it from the child's SizeChanged, so the child no longer
                            // holds a reference to the disposed host.
                            System.Windows.SizeChangedEventHandler handler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                            child.SizeChanged -= handler;
                        }
                    }

                    // The child is cleared before the host is disposed, then the host is detached
                    // from the form and the field nulled.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }

                // Dropping the container reference lets the WPF tree be collected with the host.
                _reviewContainer = null;

            }
            catch (Exception ex)
            {
                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected virtual  void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._reviewContainer = new ReviewMultipanelProductContainer();
            this.SuspendLayout();


            //
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 125;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = _reviewContainer;

            // 
            // FormReviewMultiPanelProduct
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.MessageTextKey = "FormReviewMultiPanelProduct.Message";
            this.Name = "FormReviewMultiPanelProductXL";
            this.Text = "FormReviewMultiPanelProduct";

            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// Created in each constructor after InitializeComponent, so it is available to every
        /// method except InitializeComponent itself.
        /// </summary>
        protected RetailPlatform.Logging.LoggingHelper _logger;
        protected System.ComponentModel.IContainer components;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel productLabel;
        protected ElementHost elementHost;
        protected ReviewMultipanelProductContainer _reviewContainer;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel pickUpPartsLabel;
        #endregion
    }
   
}
