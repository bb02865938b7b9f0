/*
 * Shows an ornament review screen by hosting a WPF OrnamentReviewContainer in a Windows Forms
 * ElementHost that fills the 1920 by 1080 form below its top 90 pixels. Activation starts the
 * media-gone check, binds the container to the controller, attaches it to view-model events and
 * then calls EnteringForm. Removal stops the check and detaches those events. Disposal frees the
 * host after the base form, unhooking the child's size handler and dropping both references.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;


namespace Velneto.PM.WPF.Views.Review
{
    public class FormOrnamentReview : KpkFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        #region Constructor/Destructor

        public FormOrnamentReview(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new RetailPlatform.Logging.LoggingHelper("FormOrnamentReview");
        }

        #endregion
        #region Protected Members

        protected RetailPlatform.Logging.LoggingHelper _logger;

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
            event SideOneAnimationHandler StartSideOneAnimation;
            event SideTwoAnimationHandler StartSideTwoAnimation;
            void EnteringForm();

            bool IsKeyRing();
        }
        #endregion

        #region Private/Protected Propertise

        /// <summary>
        /// Resolves to null when the controller does not implement IController.
        /// </summary>
        protected IController MyController
        {
            get { return this.Controller as IController; }
        }
        #endregion
        #region IKioskActionSettings Members

        public string ActionGraphicKey
        {
            get { return "ActionButton.Background"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Checkout"; }
        }

        /// <summary>
        /// Returns false, so no action button is asked for even though graphic and text keys are
        /// supplied.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        #endregion

        #region IKioskViewTransition Members

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        #region IKioskViewTransition Members

        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            // If the controller is some other type, the cast gives null and the container is left
            // unbound.
            _reviewContainer.DataContext = this.Controller as OrnamentReviewController;
            _reviewContainer.AttachToViewModelEvents();
            MyController.EnteringForm();
        }

        #endregion
        public override void KioskViewRemoved()
        {
            //disable the timer that checks for media gone on this panel
            StopCheckingForMediaGone();

            // Mirrors the AttachToViewModelEvents call made in KioskViewActivated.
            _reviewContainer.DetachFromViewModelEvents();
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
            }
            base.Dispose(disposing);

            // Runs after base.Dispose, and also when disposing is false.
            DisposeElementHostControls();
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
                            // Removing a handler needs a delegate with the same target and method
                            // as the one subscribed, so this builds one bound to elementHost for
                            // its method named childFrameworkElement_SizeChanged and removes it
                            // from the child.
                            System.Windows.SizeChangedEventHandler handler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                            child.SizeChanged -= handler;
                        }
                    }

                    // The child is detached before the host is disposed; the parent and field are
                    // then cleared so the form keeps no reference to the host.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;
                }

                // Cleared even when elementHost was already null, so a second call has nothing
                // left to release.
                _reviewContainer = null;

            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is swallowed, so any step after the
                // failing one is skipped.
                _logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Null once DisposeElementHostControls has run, which is why that method checks it first.
        /// </summary>
        protected System.Windows.Forms.Integration.ElementHost elementHost;

        protected OrnamentReviewContainer _reviewContainer;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._reviewContainer = new OrnamentReviewContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.SystemColors.Control;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost";
            elementHost.Child = _reviewContainer;

            // 
            // FormOrnamentReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormOrnamentReview";
            this.Text = "FormOrnamentReview";

            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
