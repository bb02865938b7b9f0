/*
 * Shows a kiosk screen whose content is a WPF order-details view hosted in a WinForms ElementHost,
 * driven by the controller the base class supplies. On activation it binds the WPF view to that
 * controller, pushes fixed thumbnail layout sizes into it and calls EnteringForm. On removal it
 * calls LeavingForm, so those two calls bracket each visit to the screen. The navigation and
 * version-label settings hide the previous, start-over and version controls, and timeouts are
 * ignored.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MV = Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms.Integration;

namespace Velneto.DPS.SimpleOrders
{
    /// <summary>
    ///		Summary description for FormSimpleOrderMakeover.
    /// </summary>
    public class FormSimpleOrderMakeover : MV.KioskFormBase, MV.IKioskViewTransition, MV.IKioskViewTransition2, MV.IKioskViewTransition3, MV.IKioskNavigationPanelSettings, MV.IKioskVersionLabelSettings
    {
        #region Windows Form Designer generated code

        /// <summary>
        ///		Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ElementHost elementHost1;
        private Velneto.DPS.SimpleOrders.WPF.SimpleOrderDetails simpleOrderDetails1;

        #endregion

        #region Constructors

        /// <summary>
        /// Only this constructor switches the WPF view into read-write mode; the parameterless one
        /// leaves the view's default.
        /// </summary>
        public FormSimpleOrderMakeover(MV.ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            this.simpleOrderDetails1.ReadWriteMode = true;
        }

        public FormSimpleOrderMakeover()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Casts base.Controller on every read, so it throws InvalidCastException if the controller
        /// does not implement FormSimpleOrderDetails.IController.
        /// </summary>
        private FormSimpleOrderDetails.IController MyController
        {
            get { return (FormSimpleOrderDetails.IController)base.Controller; }
        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            this.simpleOrderDetails1.DataContext = this.MyController;
            // These values are reapplied on every activation. With 5 rows per page and 5 simplex
            // per row, a page holds 25 simplex thumbnails; at 4 per row it holds 20 duplex or
            // quad.
            this.MyController.ThumbnailsRowsPerPage = 5;
            this.MyController.SimplexThumbnailsPerRow = 5;
            this.MyController.DuplexThumbnailsPerRow = 4;
            this.MyController.QuadThumbnailsPerRow = 4;
            this.MyController.SimplexItemWidth = 95.0;
            this.MyController.DuplexItemWidth = 188.0;
            this.MyController.QuadItemWidth = 372.0;
            this.MyController.SimplexItemHeight = 117.0;
            this.MyController.DuplexItemHeight = 117.0;
            this.MyController.QuadItemHeight = 117.0;
            this.MyController.ReadWrite = true;
            // Runs last, after the bindings, sizes and ReadWrite flag are already in place on the
            // controller.
            MyController.EnteringForm();
        }

        /// <summary>
        /// Reactivation and suspension leave the controller and bindings untouched.
        /// </summary>
        public void KioskViewReActivated()
        {
        }

        public void KioskViewSuspended()
        {
        }
        #endregion

        #region IKioskNavigationPanelSettings Members

        string MV.IKioskNavigationPanelSettings.PreviousBtnKey
        {
            // Null keys combined with false visibility hide both navigation buttons.
            get { return null; }
        }

        string MV.IKioskNavigationPanelSettings.PreviousTextKey
        {
            get { return null; }
        }

        bool MV.IKioskNavigationPanelSettings.PreviousVisible
        {
            get { return false; }
        }

        string MV.IKioskNavigationPanelSettings.StartOverBtnKey
        {
            get { return null; }
        }

        string MV.IKioskNavigationPanelSettings.StartOverTextKey
        {
            get { return null; }
        }

        bool MV.IKioskNavigationPanelSettings.StartOverVisible
        {
            get { return false; }
        }
        #endregion

        #region IKioskVersionLabelSettings Members

        public bool VersionLabelVisible
        {
            get { return false; }
        }
        #endregion

        /// <summary>
        /// Timeout logic does not apply to edit order screens.
        /// </summary>
        public override void HandleTimeout()
        {

        }
        #region IKioskViewTransition Members

        public void KioskViewRemoved()
        {
            // Counterpart of EnteringForm in KioskViewActivated.
            MyController.LeavingForm();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed explicitly; the base call runs whether or
            // not disposing is true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.simpleOrderDetails1 = new Velneto.DPS.SimpleOrders.WPF.SimpleOrderDetails();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(1024, 768);
            this.elementHost1.TabIndex = 8;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.simpleOrderDetails1;
            // 
            // FormSimpleOrderMakeover
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.elementHost1);
            this.MessageVisible = false;
            this.Name = "FormSimpleOrderMakeover";
            this.Text = "FormSimpleOrderMakeover";
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
