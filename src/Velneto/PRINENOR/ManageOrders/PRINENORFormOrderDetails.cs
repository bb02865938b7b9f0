/*
 * A borderless 1920x1080 WinForms form that hosts a WPF OrderDetails view inside an ElementHost.
 * The view is driven by the base class's Controller, cast to the nested IController interface.
 * When the kiosk view is activated, the view's DataContext is bound to the controller, the
 * thumbnail grid and item sizes are pushed to it, and then EnteringForm is called. Removing the
 * view calls LeavingForm. The cast requires the base Controller to implement IController, or
 * activation throws InvalidCastException.
 */
using System.Windows.Controls;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PRINENOR.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PRINENOR.ManageOrders
{
    public class PRINENORFormOrderDetails: PRINENORAppFormBase, IKioskViewTransition3 
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Velneto.PRINENOR.ManageOrders.WPF.OrderDetails orderDetails1;

        #region CONSTRUCTORS

        public PRINENORFormOrderDetails(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        public PRINENORFormOrderDetails()
        {
            InitializeComponent();
        }

        #endregion

        #region IKioskViewTransition3 implementation

        public override void KioskViewActivated()
        {
            // Layout values are set before EnteringForm so they are already in place when the
            // controller starts.
            orderDetails1.DataContext = MyController;
            // Together with 9 per row, this gives 5 × 9 = 45 thumbnails per page.
            MyController.ThumbnailsRowsPerPage = 5;
            MyController.ThumbnailsPerRow = 9;
            MyController.ItemWidth = 126;
            MyController.ItemHeight = 156;
            MyController.EnteringForm();
        }

        public void KioskViewRemoved()
        {
            MyController.LeavingForm();
        }

        /// <summary>
        /// Keeps the base form's version label hidden on this screen.
        /// </summary>
        public override bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region MEMBERS

        #region PROPERTIES

        private IController MyController
        {
            get { return (IController)this.Controller; }
        }

        #endregion

        #region METHODS

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.orderDetails1 = new Velneto.PRINENOR.ManageOrders.WPF.OrderDetails();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(1920, 1080);
            this.elementHost1.TabIndex = 25;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.orderDetails1;
            // 
            // PRINENORFormOrderDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHost1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSimpleOrderDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormSimpleOrderDetails";
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        #region Nested types

        /// <summary>
        /// The layout members are write-only, so the form pushes values to the controller and never
        /// reads them back.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void LeavingForm();
            void LoadOrderDetails();
            void ProductContentsViewScrolled(ScrollChangedEventArgs e);

            int ThumbnailsRowsPerPage
            {
                set;
            }

            int ThumbnailsPerRow
            {
                set;
            }

            double ItemWidth
            {
                set;
            }

            double ItemHeight
            {
                set;
            }
        }

        #endregion

        /// <summary>
        /// Logger tagged with this form's name.
        /// </summary>
        LoggingHelper _log = new LoggingHelper("PRINENORFormOrderDetails");
    }
}
