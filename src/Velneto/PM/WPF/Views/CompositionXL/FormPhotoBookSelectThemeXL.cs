/*
 * Windows Forms kiosk view that hosts a WPF theme selection control in an ElementHost and binds it
 * to its controller. On activation it starts watching for removed media and makes the controller
 * the control's DataContext. It then has the control enter the form, followed by the controller.
 * On removal it stops the watch and lets the control leave. Teardown unhooks the hosted child's
 * SizeChanged handler, disposes the host and drops the control, logging any failure instead of
 * throwing. Dispose also clears the controller's state.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The photo book theme screen (FormPhotoBookSelectThemeXLController): the themes of the book's product, the
    /// current page set of the book in the chosen theme with previous/next page set (PhotoBookSelectThemeContainer).
    /// </summary>
    public class FormPhotoBookSelectThemeXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// An interface for our controller.
        /// </summary>
        public interface IController : IThemeSelection
        {
            /// <summary>
            /// Called by KioskViewActivated after the container has been bound and has entered.
            /// </summary>
            void EnteringForm();
            /// <summary>
            /// Called from Dispose when disposing, if a controller of this interface is present.
            /// </summary>
            void ClearOutEverything();
            ObservableCollection<ThemeViewModel> ThemeOptions { get; }
            PhotoBookPageSetViewModel CurrentPageSet { get; }
            string TitleText { get; }
            bool CanPrev { get; }
            bool CanNext { get; }
            void PrevPageSet();
            void NextPageSet();
            event DisplaySelectThemeTipEventHandler OnDisplaySelectThemeTip;
            event HideSelectThemeTipEventHandler OnHideSelectThemeTip;
        }

        #region Designer code
        /// <summary>
        /// Designer container, disposed in Dispose when it exists.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The ElementHost element that hosts our WPF control.
        /// </summary>
        private ElementHost elementHost;

        /// <summary>
        /// The user control that we are hosting.
        /// </summary>
        private PhotoBookSelectThemeContainer _container;

        /// <summary>
        /// Places the host 90 pixels down at 1920x990, so it fills the 1920x1080 client area below
        /// the top 90 pixels, and makes the WPF container its child.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new ElementHost();
            this._container = new PhotoBookSelectThemeContainer();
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
            // FormPhotoBookSelectThemeXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormPhotoBookSelectThemeXL";
            this.Text = "FormPhotoBookSelectThemeXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        public FormPhotoBookSelectThemeXL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the view settings to the base form before building the controls.
        /// </summary>
        public FormPhotoBookSelectThemeXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }
        #endregion

        #region IKioskViewTransition members
        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            // Binding comes first so the container is attached to the controller before either of
            // them enters.
            _container.DataContext = MyController;
            _container.EnteringForm();
            MyController.EnteringForm();
        }

        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
            // Only the container is told to leave; the controller gets no leaving call from this
            // view.
            _container.LeavingForm();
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
                        // CreateDelegate binds the host's method named
                        // childFrameworkElement_SizeChanged by name, so the removal matches a
                        // handler the host attached under that name; if no such method exists the
                        // call throws and the catch below logs it.
                        fe.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                    }

                    // The child is detached before the host is disposed, so the WPF control is not
                    // disposed along with it.
                    this.elementHost.Child = null;
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }

                // Cleared even when the host was already null.
                _container = null;
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is swallowed, so Dispose carries
                // on.
                var logger = new LoggingHelper("FormPhotoBookSelectThemeXL");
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

                // MyController is null when the base Controller is missing or of another type, and
                // clearing is then skipped.
                if (MyController != null)
                    MyController.ClearOutEverything();
            }
            base.Dispose(disposing);
        }
        #endregion

        private IController MyController
        {
            get { return (Controller as IController); }
        }
    }
}
