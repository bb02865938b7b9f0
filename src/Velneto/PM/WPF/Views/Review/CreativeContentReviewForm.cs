/*
 * Hosts a WPF review container inside a WinForms kiosk view through an ElementHost and connects it
 * to the view's controller. When the view is activated, it starts the media-gone check and binds
 * the container to the controller as its DataContext. It then attaches the container's view-model
 * events and asks the controller to set up its state. When the view is removed, it stops the check
 * and detaches those events. Going back resets the controller's quantity to zero. Disposal unhooks
 * and releases the hosted WPF element, and it logs any error instead of throwing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.GreetingCard;
using System.Windows;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// Summary description for CreativeContentReviewForm.
    /// </summary>
    public class CreativeContentReviewForm : Velneto.PM.GUIComponents.WpfKpkFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition3
    {
        #region Controller interface defintion
        /// <summary>
        /// The members the form needs from its controller; MyController yields null when the
        /// controller does not implement this interface, so each call through it would then throw.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            event ReviewImageFadeInHandler ReviewImageFadeIn;
            void ClearOutEverything();
            int Quantity { get; set; }
        }
        #endregion

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        #region Private variables
        #endregion

        #region Constructor/Destructor
        public CreativeContentReviewForm(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base( viewSettings)
        {
            InitializeComponent();
            // The logger is used by DisposeElementHostControls to report disposal errors.
            _logger = new LoggingHelper("CreativeContentReviewForm");
        }
        #endregion

        #region Events
        #endregion

        #region Event handlers
        #endregion

        #region Public functions
        #endregion

        #region Private functions
        #endregion

        #region Overrides
        #endregion;

        #region Accessors
        IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }
        #endregion

        #region WpfKpkFormBaseXL() class overrides

        public override void HandlePrevious()
        {
            // The quantity is cleared before the base class handles the backward navigation.
            MyController.Quantity = 0;
            base.HandlePrevious();
        }

        /// <summary>
        /// These keys are returned even though ActionVisible reports false.
        /// </summary>
        public string ActionGraphicKey
        {
            get { return "ActionButton.Background";}
        }
        public string ActionTextKey
        {
            get { return "Common.Checkout";}
        }
        public bool ActionVisible
        {
            get { return false; }
        }
        /// <summary>
        /// Together with ActionVisible, this hides both the action and previous buttons on this
        /// view.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            // The as-cast gives the container a null DataContext if the controller is not a
            // CreativeContentReviewController.
            _reviewContainer.DataContext = Controller as CreativeContentReviewController;
            _reviewContainer.AttachToViewModelEvents(); // Attach events after DataContext is set
            // Call the controller's entering form function
            MyController.EnteringForm();
        }
        public override void KioskViewRemoved()
        {
            // Detaching keeps the view model from raising events into a view that is no longer
            // shown.
            StopCheckingForMediaGone();
            _reviewContainer.DetachFromViewModelEvents();
        }

        // Override the base class dispose functions to dispose of the review container host and the review container
        protected override void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    FrameworkElement childFrameworkElem = elementHost.Child as FrameworkElement;
                    if (childFrameworkElem != null)
                    {
                        // Delegate removal only succeeds when target and method match the handler
                        // that was added, so the delegate is rebuilt on the elementHost instance;
                        // if no such method exists, CreateDelegate throws and the catch below logs
                        // it.
                        SizeChangedEventHandler sizeChangedHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        childFrameworkElem.SizeChanged -= sizeChangedHandler;
                    }

                    // The WPF child is detached before the host is disposed; the field is then
                    // nulled so later calls see no host.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }

                _reviewContainer = null;
            }
            catch (Exception ex)
            {
                // Only the message is logged, and disposal continues without rethrowing.
                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, but the base class is
            // always called.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion









        #region Designer generated code
        protected System.ComponentModel.IContainer components = null;

        protected System.Windows.Forms.Integration.ElementHost elementHost;
        protected CreativeContentReviewContainer _reviewContainer;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._reviewContainer = new CreativeContentReviewContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 125;
            this.elementHost.Text = "elementHost";
            this.elementHost.Child = _reviewContainer;
            // 
            // CreativeContentReviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "CreativeContentReviewForm";
            this.Text = "CreativeContentReviewForm";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
