using System;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.ManageOrders;

namespace Velneto.DPS.SimpleOrders
{
    /// <summary>
    /// This form is the network orders screen for the simple orders mode.  This allows
    /// the user to browsing the available print orders and scroll through them as needed.
    /// </summary>
    public partial class FormSimpleNetworkOrders : FormSimpleOrdersBase, IKioskViewTransition, IKioskViewTransition2
    {
        #region Interface

        /// <summary>
        /// Class constructor for creating the simple orders manage orders form. 
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormSimpleNetworkOrders(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Class constructor for designer support. 
        /// </summary>
        public FormSimpleNetworkOrders()
        {
            InitializeComponent();
        }

        #endregion Interface

        #region Implementation

        private FormManageOrdersBase.IController MyController
        {
            get { return (FormManageOrdersBase.IController)Controller; }
        }

        /// <summary>
        /// Called when the view is activated to show the current group of
        /// Manage Order items.  Overriden from FormSimpleOrdersBase.
        /// </summary>
        public override void KioskViewActivated()
        {
            MyController.OrderView = DPSOrderView.Network;
            MyController.SimpleMode = true;
            MyController.TimeField = DPSTimeFields.Active;

            // Allow the base to add everything it needs to add.
            base.KioskViewActivated();

            // Now activate the simple orders view.
            ActivateView();
        }



        /// <summary>
        /// Method to manage the simple orders control activation
        /// based on where we're coming from.
        /// </summary>
        private void ActivateView()
        {
            try
            {
                for (int i = 0; i < _nDisplayItems; i++)
                {
                    (_arrListItems[i] as System.Windows.Forms.Control).Visible = false;
                    _arrListItems[i].SetOrderView(DPSOrderView.Network, 0);
                }

                RefreshView();
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred setting up the form for display. {0}", exc.ToString());
            }
        }


        /// <summary>
        /// Called when the view is suspended to get rid of the simple order control
        /// listing of simple order items. Overriden from FormSimpleOrdersBase.
        /// </summary>
        public override void KioskViewSuspended()
        {
            // Allow the base to remove anything that it has to remove.
            base.KioskViewSuspended();
        }

        /// <summary>
        /// Called when the view is ReActivated to show the current group of
        /// Manage Order items.  Overriden from FormSimpleOrdersBase.
        /// </summary>
        public override void KioskViewReActivated()
        {
            // Let the base do the work first
            base.KioskViewReActivated();

            // Now activate the view
            ActivateView();
        }

        /// <summary>
        /// Method to be called when they click on the OrderNumber button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnOrderNumber_Click(object sender, EventArgs e)
        {
            // Tell the controller which column to sort on with the subsequent refresh since the
            // user has clicked on the header button.
            base.btnOrderNumber_Click(sender, e);
        }

        /// <summary>
        /// Method to be called when they click on the NetworkID button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnNetworkID_Click(object sender, EventArgs e)
        {
            base.btnNetworkID_Click(sender, e);
        }
        /// <summary>
        /// Method to be called when they click on the Name button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnName_Click(object sender, EventArgs e)
        {
            // Tell the controller which column to sort on with the subsequent refresh since the
            // user has clicked on the header button.
            base.btnName_Click(sender, e);
        }

        /// <summary>
        /// Method to be called when they click on the Date button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnDate_Click(object sender, EventArgs e)
        {
            // Tell the controller which column to sort on with the subsequent refresh since the
            // user has clicked on the header button.
            base.btnDate_Click(sender, e);
        }

        /// <summary>
        /// Method to be called when they click on the Source button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnSource_Click(object sender, EventArgs e)
        {
            // Tell the controller which column to sort on with the subsequent refresh since the
            // user has clicked on the header button.
            base.btnSource_Click(sender, e);
        }

        /// <summary>
        /// Method to be called when they click on the Status button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void btnStatus_Click(object sender, EventArgs e)
        {
            // Tell the controller which column to sort on with the subsequent refresh since the
            // user has clicked on the header button.
            base.btnStatus_Click(sender, e);
        }



        /// <summary>
        /// Called when one of the details buttons has been clicked to
        /// show the expanded order information.
        /// </summary>
        /// <param name="nOrder"></param>
        protected override void DetailsButtonClicked(int nOrder)
        {
            SetOrderSelection(nOrder);
        }

        /// <summary>
        /// Overridden to provide the selective refreshing of the form.
        /// </summary>
        /// <param name="e"></param>
        private bool _bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            if (!_bRefreshingOnInvalidate)
            {
                _bRefreshingOnInvalidate = true;
                try { RefreshView(); }
                finally { _bRefreshingOnInvalidate = false; }
            }

            // Let the base do its thing
            base.OnInvalidated(e);
        }

        /// <summary>
        /// Required to handle the refresh of column headers.
        /// </summary>
        protected override void RefreshView()
        {
            // Sometimes invalidate is called but we've not activated this view
            if (DisplayActive == false)
                return;

            // Now allow the base class to do its thing.
            base.RefreshView();

            try
            {
                // Now highlight the button if it needs it
                btnOrderNumber.Hilighted = false;
                btnName.Hilighted = false;
                btnDate.Hilighted = false;
                btnN2RSource.Hilighted = false;
                btnStatus.Hilighted = false;


                switch (MyController.SortField)
                {
                    case DPSSortFields.OrderNumber:
                        HilightButton(btnOrderNumber);
                        break;
                    case DPSSortFields.Name:
                        HilightButton(btnName);
                        break;
                    case DPSSortFields.Date:
                        HilightButton(btnDate);
                        if (_bAscendingSort)
                            btnDate.Name = "btnDate_Ascending";
                        else
                            btnDate.Name = "btnDate_Descending";
                        break;
                    case DPSSortFields.Source:
                        HilightButton(btnN2RSource);
                        break;
                    case DPSSortFields.Status:
                        HilightButton(btnStatus);
                        break;
                }
            }
            catch (Exception exc)
            {
                _log.LogErr("An error occurred while refreshing the simple network orders form. {0}", exc.ToString());
            }
        }

        #endregion Implementation

        #region Private Members

        LoggingHelper _log = new LoggingHelper("FormSimpleNetworkOrders");


        #endregion Private Members
    }
}
