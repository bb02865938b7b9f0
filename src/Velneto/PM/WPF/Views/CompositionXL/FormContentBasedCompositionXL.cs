/*
 * Hosts a WPF composition container inside a WinForms kiosk form through an ElementHost and
 * connects it to the form's controller. When the kiosk shows the view, the controller is prepared,
 * becomes the container's DataContext, and then both are told the form is entering. When the view
 * is removed, both are told the form is leaving, in reverse order. On teardown the base class
 * calls back to detach and dispose the hosted WPF tree.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The content based composition screen (FormContentBasedCompositionXLController): a product made from a content
    /// design, its border designs in the tray below (ContentBasedCompositionContainer, BottomBorderTrayContent).
    /// </summary>
    public class FormContentBasedCompositionXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// An interface for our controller.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called before the controller becomes the container's DataContext.
            /// </summary>
            void EnteringForm();
            /// <summary>
            /// Called after the DataContext is set, so it runs with the view already bound to the
            /// controller.
            /// </summary>
            void EnteringForm2();
            void LeavingForm();
            BorderBackgroundHelper BorderBackgroundHelper { get; }
        }

        #region Designer code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The ElementHost element that hosts our WPF control.
        /// </summary>
        private ElementHost elementHost;

        /// <summary>
        /// The user control that we are hosting.
        /// </summary>
        private ContentBasedCompositionContainer _container;

        /// <summary>
        /// The host sits at (0, 90) and is 990 high, so it fills the 1080-high client area below a
        /// 90-pixel top band (90 + 990 = 1080).
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new ElementHost();
            this._container = new ContentBasedCompositionContainer();
            this.SuspendLayout();
            // 
            // elementHost
            // 
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this._container;
            // 
            // FormContentBasedCompositionXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormContentBasedCompositionXL";
            this.Text = "FormContentBasedCompositionXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless constructor used by the WinForms designer.
        /// </summary>
        public FormContentBasedCompositionXL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the view settings to the base form, then builds the same child controls.
        /// </summary>
        public FormContentBasedCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }
        #endregion

        #region IKioskViewTransition members
        public override void KioskViewActivated()
        {
            // The controller must be prepared before binding, so bindings read state set by
            // EnteringForm.
            StartCheckingForMediaGone();
            MyController.EnteringForm();
            _container.DataContext = MyController;
            MyController.EnteringForm2();
            _container.EnteringForm();
        }

        public override void KioskViewRemoved()
        {
            // Teardown runs in reverse of activation: container first, then controller.
            StopCheckingForMediaGone();
            _container.LeavingForm();
            MyController.LeavingForm();
        }
        #endregion

        #region WpfKpkFormBaseXL members
        protected override void DisposeElementHostControls()
        {
            try
            {
                if (this.elementHost != null)
                {
                    FrameworkElement fe = this.elementHost.Child as FrameworkElement;
                    if (fe != null)
                    {
                        // Builds a delegate by method name to the host's own SizeChanged handler
                        // so it can be detached from the child; if no such method exists,
                        // CreateDelegate throws and the catch below logs it.
                        fe.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                    }

                    // Clearing Child before Dispose detaches the WPF tree from the host.
                    this.elementHost.Child = null;
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }

                _container = null;
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so disposal of the form continues.
                var logger = new LoggingHelper("FormContentBasedCompositionXL");
                logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private IController MyController
        {
            // Yields null when the assigned controller does not implement IController, and the
            // calls above would then throw.
            get { return (Controller as IController); }
        }
    }
}
