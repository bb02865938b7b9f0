using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Logging;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class FormPhotoBookReviewXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        #region Private Data

        private IContainer components = null;

        private System.Windows.Forms.Integration.ElementHost elementHost;
        private PhotoBookReviewContainer _container;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// Only used for designer support.
        /// </summary>
        public FormPhotoBookReviewXL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor taking symbol name of view
        /// </summary>
        /// <param name="viewSettings">Symbolic name of view</param>
        public FormPhotoBookReviewXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        private IController MyController
        {
            get { return Controller as IController; }
        }

        #endregion

        #region IKioskViewTransition3

        /// <summary>
        /// Called when the view is activated
        /// </summary>
        public override void KioskViewActivated()
        {
            StartCheckingForMediaGone();
            _container.DataContext = MyController;
            MyController.EnteringForm(); 
        }

        /// <summary>
        /// See interface for description
        /// Used to determine if the previous button should be visible.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Called when the view is no longer visible.
        /// </summary>
        public override void KioskViewRemoved()
        {
            StopCheckingForMediaGone();
            MyController.LeavingForm(); 
        }

        /// <summary>
        /// bool to hide and make visible the Action button
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Dispose any control derived from ElementHost.
        /// This method is called by the Dispose method.
        /// </summary>
        /// <remarks>
        /// This is required to fix defect BZ# 10916
        /// NOTE: When the Designer modifies this form, it WILL remove this method, you will need to
        /// restore.
        /// </remarks>
        protected override void DisposeElementHostControls()
        {
            try
            {
                if (elementHost != null)
                {
                    FrameworkElement fe = elementHost.Child as FrameworkElement;

                    if (fe != null)
                    {
                        // Remove this event handler that is causing the crash
                        SizeChangedEventHandler sce = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        fe.SizeChanged -= sce;
                    }

                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                    elementHost = null;

                }
                _container = null;
            }
            catch (Exception ex)
            {
                new LoggingHelper("FormPhotoBookReviewXL ").LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this._container = new PhotoBookReviewContainer();
            this.SuspendLayout();        
            //
            //elementHost
            //
            this.elementHost.BackColor = Color.FromArgb(231,227,222);
            this.elementHost.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.elementHost.Location = new System.Drawing.Point(0, 90);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(1920, 990);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this._container;
            //
            // formPhotoBookReviewXL
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ButtonPlatformVisible = false;
            this.Controls.Add(this.elementHost);
            this.MessageTextKey = "FormGreetingReview.Message";
            this.Name = "FormPhotoBookReviewXL";
            this.Text = "FormPhotoBookReviewXL";
            this.Controls.SetChildIndex(this.elementHost, 0);
            this.ResumeLayout(false);
        }

        #endregion Private Methods

        #region IController
        /// <summary>
        /// Controller interface for binding
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void LeavingForm();

            bool CanIncrementQuantity { get; }
            bool CanDecrementQuantity { get; }
            void IncrementQuantity();
            void DecrementQuantity();
            int Quantity { get; }

            void PrevPageSet();
            void NextPageSet();
            bool CanNext { get; }
            bool CanPrev { get; }

            PhotoBookPageSetViewModel CurrentPageSet { get; }

            System.Windows.Size ProductSize { get; }

            bool SpiralImageVisible { get; }
        }

        #endregion IController
    }
}
