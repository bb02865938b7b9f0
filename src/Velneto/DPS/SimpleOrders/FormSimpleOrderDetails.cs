using System;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.SimpleOrders
{
    /// <summary>
    /// This is the form used in the simple orders mode details view.  This view shows
    /// the configuration of a specific print order.
    /// </summary>
    public partial class FormSimpleOrderDetails : KioskFormBase, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, 
        IKioskNavigationPanelSettings, IKioskVersionLabelSettings
    {
        #region Interface
        /// <summary>
        /// The interface for the controller for this view.
        /// </summary>
        public interface IController
        {
            #region Abstract methods

            void EnteringForm();
            void LeavingForm();

            #endregion Abstract methods

            #region Abstract properties

            string OrderNumber { get; }
            
            void LoadOrderDetails();
            void ProductContentsViewScrolled(System.Windows.Controls.ScrollChangedEventArgs e);
            int ThumbnailsRowsPerPage { set; }
            int SimplexThumbnailsPerRow { set; }
            int DuplexThumbnailsPerRow { set; }
            int QuadThumbnailsPerRow { set; }
            double SimplexItemWidth { set; }
            double DuplexItemWidth { set; }
            double QuadItemWidth { set; }
            double SimplexItemHeight { set; }
            double DuplexItemHeight { set; }
            double QuadItemHeight { set; }
            bool ReadWrite { set; }

            #endregion Abstract properties
        }

        /// <summary>
        /// Class constructor for the simple order details view form.
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormSimpleOrderDetails(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Class constructor for designer support.
        /// </summary>
        public FormSimpleOrderDetails()
        {
            InitializeComponent();
        }
        #endregion Interface


        #region Implementation

        private IController MyController
        {
            get { return (IController)Controller; }
        }

        /// <summary>
        /// Called when this view is activated.  This is where we activate the posting
        /// view for display.
        /// </summary>
        public void KioskViewActivated()
        {
            // Set the datacontext for the control.
            simpleOrderDetails1.DataContext = MyController;

            // Well, draw it now.
            MyController.ThumbnailsRowsPerPage = 5;
            MyController.SimplexThumbnailsPerRow = 5;
            MyController.DuplexThumbnailsPerRow = 4;
            MyController.QuadThumbnailsPerRow = 4;
            MyController.SimplexItemWidth = 95.0f;
            MyController.DuplexItemWidth = 188.0f;
            MyController.QuadItemWidth = 372.0f;
            MyController.SimplexItemHeight = 117.0f;
            MyController.DuplexItemHeight = 117.0f;
            MyController.QuadItemHeight = 117.0f;
            MyController.ReadWrite = false;
            // Let the controller know.
            MyController.EnteringForm();

        }


        /// <summary>
        /// Called when the view is ReActivated.
        /// </summary>
        public void KioskViewReActivated()
        {
        }

        /// <summary>
        /// Called when this view is suspended
        /// </summary>
        public void KioskViewSuspended()
        {
        }

        /// <summary>
        /// This view does not need the previous button key.
        /// </summary>
        string IKioskNavigationPanelSettings.PreviousBtnKey
        {
            get { return null; }
        }

        /// <summary>
        /// This view does not need the previous text key.
        /// </summary>
        string IKioskNavigationPanelSettings.PreviousTextKey
        {
            get { return null; }
        }

        /// <summary>
        /// This view does not show the previous button.
        /// </summary>
        bool IKioskNavigationPanelSettings.PreviousVisible
        {
            get { return false; }
        }

        /// <summary>
        /// This view does not need the start over button key.
        /// </summary>
        string IKioskNavigationPanelSettings.StartOverBtnKey
        {
            get { return null; }
        }

        /// <summary>
        /// This view does not need the start over text key.
        /// </summary>
        string IKioskNavigationPanelSettings.StartOverTextKey
        {
            get { return null; }
        }

        /// <summary>
        /// This view does not show the start over button.
        /// </summary>
        bool IKioskNavigationPanelSettings.StartOverVisible
        {
            get { return false; }
        }

        /// <summary>
        /// This is a settings type form property for the Version Label on the main
        /// screen of the kiosk.  This form needs to have it set to false.
        /// </summary>
        public bool VersionLabelVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Called when our state timer has elapsed and we need
        /// to return to the default view.
        /// </summary>
        public override void HandleTimeout()
        {
            // Do nothing.  This form is now model-less and timers will
            // be handled on the parent form when this one is hidden.
        }

        /// <summary>
        /// Required to tell the controller we're leaving the form.
        /// </summary>
        public void KioskViewRemoved()
        {
            MyController.LeavingForm();
        }
        #endregion Implementation

        #region Private Members

        LoggingHelper _log = new LoggingHelper("FormSimpleOrderDetails");

        #endregion Private Members
    }
}
