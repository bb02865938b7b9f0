/*
 * Hosts the WPF collage start-option buttons in a Windows Forms kiosk view through an ElementHost.
 * Before the view shows, the form hands the choice of view change to the controller. On activation
 * it starts checking for removed media, tells the controller the form is entered and binds the
 * container to it; on removal it stops that check. Disposal unhooks and disposes the host, and
 * explicit disposal also has the controller clear out everything.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The collage start screen: one button a start option (express, guide me; CollageStartOptionsContainer);
    /// tapping one hands its option to the controller (StartOptionTapped). When only one option is enabled the
    /// controller redirects before the screen shows (InitializeKioskFormView).
    /// </summary>
    public class FormCollageStartOptionsXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// An interface for our controller.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void ClearOutEverything();
            ViewChange InitializeKioskFormView();
            ObservableCollection<CollageStartOptionViewModel> StartOptions { get; }
            void StartOptionTapped(CollageStartOption startOption);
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
        private CollageStartOptionsContainer _container;

        private void InitializeComponent()
        {
            this.elementHost = new ElementHost();
            this._container = new CollageStartOptionsContainer();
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
            // FormCollageStartOptionsXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormCollageStartOptionsXL";
            this.Text = "FormCollageStartOptionsXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        public FormCollageStartOptionsXL()
        {
            InitializeComponent();
        }

        public FormCollageStartOptionsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }
        #endregion

        public override ViewChange InitializeKioskFormView()
        {
            // The decision is the controller's, and whatever ViewChange it returns is passed back
            // unchanged.
            return MyController.InitializeKioskFormView();
        }

        #region IKioskViewTransition members
        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            MyController.EnteringForm();
            // EnteringForm runs first, so the container is bound only after the controller has
            // been told the form is entered.
            _container.DataContext = MyController;
        }

        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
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
                        // Builds a delegate to the host's method of that name; since delegates
                        // match by target and method, this removes an equal SizeChanged
                        // subscription from the child if one is present.
                        fe.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                    }

                    // The child is cleared before Dispose, and clearing Parent afterwards takes
                    // the host out of the form's controls.
                    this.elementHost.Child = null;
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }

                _container = null;
            }
            catch (Exception ex)
            {
                var logger = new LoggingHelper("FormCollageStartOptionsXL");
                // Only the message is logged and the exception is swallowed, so the caller carries
                // on.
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
                // The null check covers a controller that does not implement IController;
                // ClearOutEverything runs only when disposing is true, and before the base class
                // disposes.
                if (MyController != null)
                {
                    MyController.ClearOutEverything();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        private IController MyController
        {
            // The as cast yields null rather than throwing when the controller is of another type.
            get { return (Controller as IController); }
        }
    }
}
