using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormPhotoBookArrangePagesXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// An interface for our controller. It contains our command methods.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void MovePage(int oldIndex, int newIndex);
            System.Windows.Size ProductSize { get; }
            ObservableCollection<PhotoBookPageSetViewModel> PageSets { get; }
            bool IsCustomCover { get; }
            bool HasTitlePage { get; }
        }


        #region Designer code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The ElementHost element that hosts our WPF control.
        /// Declared in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;

        /// <summary>
        /// The user control that we are hosting.
        /// Declared in InitializeComponent.
        /// </summary>
        private PhotoBookArrangePagesContainer _container;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._container = new PhotoBookArrangePagesContainer();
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
            // 
            // Set the child element of the ElementHost 
            // to be the WPF control.
            this.elementHost.Child = this._container;
            // 
            // FormPhotoBookArrangePagesXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost);
            this.Name = "FormPhotoBookArrangePagesXL";
            this.Text = "FormPhotoBookArrangePagesXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public FormPhotoBookArrangePagesXL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public FormPhotoBookArrangePagesXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }
        #endregion

        #region IKioskViewTransition members
        /// <summary>
        /// Called by the ApplicationBlock framework after the KioskView is activated.
        /// It only happens once per KioskView.
        /// </summary>
        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            MyController.EnteringForm();

            _container.DataContext = MyController;
        }

        /// <summary>
        /// Called by the ApplicationBlock framework after the KioskView has been removed from view,
        /// in response to being sent the ComeAlive message.
        /// It only happens once per kiosk view.
        /// </summary>
        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
        }
        #endregion

        #region WpfKpkFormBaseXL members
        /// <summary>
        /// Disposes of the ElementHost.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
            // Since ElementHost or WPF Host doesn't have Dispose() by itself for some reason,
            // we should dispose its controls.

            try
            {
                if (this.elementHost != null)
                {
                    FrameworkElement fe = this.elementHost.Child as FrameworkElement;
                    if (fe != null)
                    {
                        fe.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                    }

                    this.elementHost.Child = null;
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                    this.elementHost = null;
                }

                // Garbage Collector will pick up from here.
                _container = null;
            }
            catch (Exception ex)
            {
                var logger = new LoggingHelper("FormPhotoBookArrangePagesXL ");
                logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        /// <summary>
        /// Returns the strongly-typed version of the Controller. 
        /// </summary>
        private IController MyController
        {
            get { return (Controller as IController); }
        }
    }
}
