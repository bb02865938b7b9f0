/*
 * Drives the details form of a completed order, where the user picks how many of each product to
 * remake. Each OmProductInfo in _products carries a ProductMakeoverQuantity that is set to its
 * ProductQuantity on EnteringForm and again after a successful remake, and that SelectAll,
 * DeselectAll and SetThumbnailQuantity change. RemakeOrder clones the order while DoNavigation
 * listens to the monitor's MonitorFulfillment event, and DoNavigation then moves to the
 * fulfillment monitor with the new order id in State.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using static Velneto.RetailPlatform.Pricing.PricingCalculator;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// Controller for handling the Completed Order Details Form.
	/// </summary>
    public class FormOmCompletedOrderDetailsController : FormOmOrderDetailsBaseController
	{
        protected override OmOrderCollection MyOrderCollection
        {
            get
            {
                return _omOrderMonitor.CompletedOrders;
            }
        }

        public FormOmCompletedOrderDetailsController(Navigator navigator)
            :base(navigator)
		{
		}

        public override bool AreThumbnailsSelectable()
        {
            // True only when every product is remakable; an empty product list gives true.
            bool allRemakable = true;
            for (int i = 0; i < _products.Count; i++)
            {
                if (!((OmProductInfo)_products[i]).IsRemakable)
                {
                    allRemakable = false;
                    break;
                }
            }
            return allRemakable;
        }

        public override bool IsRemakeVisible()
        {
            bool allRemakable = true;

            int idx = (int)State["CURRENT-ORDERINDX"];
            // Checked before the products, so a satellite order hides Remake even when every
            // product is remakable.
            if (idx < MyOrderCollection.Count && MyOrderCollection[idx].IsSatelliteOrder)
            {
                //this order is a satellite, it can't be remade.
                return false;
            }

            for (int i = 0; i < _products.Count; i++)
            {
                if (!((OmProductInfo)_products[i]).IsRemakable)
                {
                    allRemakable = false;
                    break;
                }
            }
            return allRemakable;
        }

        public override bool IsProductsCompletedVisible()
        {
            return true;
        }

        public override bool RemakeOrder(bool checkQuantity)
        {
            // DoNavigation is attached only around CloneOrder and also detaches itself when it
            // runs; removing a delegate that is no longer attached is a no-op, so the removal
            // after the call is harmless either way.
            _omOrderMonitor.MonitorFulfillment += DoNavigation;
            int currentOrderCount = _orderInfo.CloneOrder(checkQuantity);
            _omOrderMonitor.MonitorFulfillment -= DoNavigation;

            // The multi-page warning is shown whether or not the clone produced any orders.
            if (_orderInfo.AnyOffsiteIssueInMultiPageGroup(_products))
            {
                 OmOrderInfo.ShowOffsiteMultiPageGroupRemakeWarningDialog();
            }

            // A positive count from CloneOrder is treated as success, and makeover quantities go
            // back to the full ordered amounts.
            if (currentOrderCount > 0)
            {
                InitMakeoverQuantity();
                return true;
            }
            return false;
        }

        
        public void DoNavigation(int orderID)
        {
            // Unsubscribing first means a second MonitorFulfillment notification won't navigate
            // again.
            _omOrderMonitor.MonitorFulfillment -= DoNavigation;
            // The id is stored before Navigate so the monitorFulfillment view can read it under
            // OMORDERID.
            State["OMORDERID"] = orderID;
            Navigate("monitorFulfillment");
        }

        public override int GetThumbnailQuantity(int index)
        {
            // An index at or past the end of the product list gives 0.
            if (index < _products.Count)
            {
                return ((OmProductInfo)_products[index]).ProductMakeoverQuantity;
            }
            return 0;
        }

        public override void SelectAll()
        {
            for (int i = 0; i < _products.Count; i++)
            {
                ((OmProductInfo)_products[i]).ProductMakeoverQuantity = ((OmProductInfo)_products[i]).ProductQuantity;
            }
        }

        public override void DeselectAll()
        {
            for (int i = 0; i < _products.Count; i++)
            {
                ((OmProductInfo)_products[i]).ProductMakeoverQuantity = 0;
            }
        }

        public override void EnteringForm()
        {
            base.EnteringForm();
            // Runs after base.EnteringForm, so quantities are set on the product list as it stands
            // after the base setup.
            InitMakeoverQuantity();
        }

        public override void SetThumbnailQuantity(int index, int quantity)
        {

            // Out-of-range indexes are ignored, and the quantity is stored as given.
            if (index < _products.Count)
            {
                ((OmProductInfo)_products[index]).ProductMakeoverQuantity = quantity;
            }
        }

        public override int PrintsOrdered
        {
            get
            {
                // Sums makeover quantities over countable products only; for example, 3 of a
                // countable product and 2 of a non-countable one give 3.
                int printsOrdered = 0;
                for (int i = 0; i < _products.Count; i++)
                {
                    if (((OmProductInfo)_products[i]).Countable)
                    {
                        printsOrdered += ((OmProductInfo)_products[i]).ProductMakeoverQuantity;
                    }
                }
                return printsOrdered;
            }
        }

        public override int NumberOfSelectableThumbnails
        {
            get
            {
                return NumberOfThumbnails;
            }
        }

        private void InitMakeoverQuantity()
        {
            // Sets every product's makeover quantity to its full ordered quantity, the same result
            // as SelectAll.
            for (int i = 0; i < _products.Count; i++)
            {
                ((OmProductInfo)_products[i]).ProductMakeoverQuantity = ((OmProductInfo)_products[i]).ProductQuantity;
            }
        }
    }  // FormOmCompletedOrderDetailsController
}
