/*
 * Hosts the WPF collage layout menu in a Windows Forms kiosk view through an ElementHost. On
 * activation the form starts checking for removed media, tells the controller the form is entered,
 * then binds the container to the controller, its tiles and its selection command. On removal it
 * stops that check, and disposal unhooks and disposes the host, logging any failure instead of
 * throwing.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The collage layout menu: one tile a layout style of the collage's motif (CollageSelectLayoutContainer);
    /// tapping a tile runs the controller's ButtonSelectedCommand with the tile.
    /// </summary>
    public class FormCollageSelectLayoutXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// An interface for our controller.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            ObservableCollection<object> LayoutStyleButtons { get; }
            DelegateCommand ButtonSelectedCommand { get; }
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
        private CollageSelectLayoutContainer _container;

        private void InitializeComponent()
        {
            this.elementHost = new ElementHost();
            this._container = new CollageSelectLayoutContainer();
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
            // FormCollageSelectLayoutXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormCollageSelectLayoutXL";
            this.Text = "FormCollageSelectLayoutXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        public FormCollageSelectLayoutXL()
        {
            InitializeComponent();
        }

        public FormCollageSelectLayoutXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }
        #endregion

        #region IKioskViewTransition members
        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            // EnteringForm runs before any binding, so the container is bound only after the
            // controller has been told the form is entered.
            MyController.EnteringForm();

            _container.DataContext = MyController;
            _container.ButtonSelectionMenu.ItemSelectedCommand = MyController.ButtonSelectedCommand;
            _container.ButtonSelectionMenu.ItemsSource = MyController.LayoutStyleButtons;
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
                        // Delegates compare equal by target and method, so this freshly built
                        // delegate for the host's method of that name removes a matching
                        // SizeChanged subscription on the child, if one exists.
                        fe.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                    }

                    // The child is detached before the host is disposed, and clearing Parent
                    // afterwards takes the host out of the form's controls.
                    this.elementHost.Child = null;
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }

                // With both fields cleared, a second call finds elementHost null and skips the
                // teardown.
                _container = null;
            }
            catch (Exception ex)
            {
                var logger = new LoggingHelper("FormCollageSelectLayoutXL");
                // Only the message is logged; the exception does not leave this method.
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
            // Null when the assigned controller does not implement IController, and
            // KioskViewActivated then throws on the first member access.
            get { return (Controller as IController); }
        }
    }
}
