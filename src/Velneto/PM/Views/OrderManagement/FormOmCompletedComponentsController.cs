/*
 * Backs the component view of one completed order. The order shown is picked by the int stored in
 * State under CURRENT-ORDERINDX, and the idx passed to most row queries indexes that order's
 * ProductFilterListAL, whose entries are read as OmFilterInfo. The order id, claim number, create
 * date and selectability queries ignore their idx and pass the current order index to the base
 * class, so every row reports its parent order's values. Release is the only task button shown,
 * and pressing it clones the selected components while DoNavigation is attached to the monitor's
 * MonitorFulfillment event. When the current order index is past the end of the completed
 * collection, most component queries return a fixed value such as false, " ", 0, "?" or null
 * instead of indexing.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using System.Drawing;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using static Velneto.RetailPlatform.Pricing.PricingCalculator;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.Checkout;
using System.Windows.Forms;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Controller for handling the components of a completed order in the Order Queue Form
    /// </summary>
    public class FormOmCompletedComponentsController : FormOmOrderQueueBaseController, FormOmOrderQueueBase.IController
    {
        /// <summary>
        /// Every lookup in this controller goes through the monitor's completed-order collection,
        /// so CURRENT-ORDERINDX is read as an index into that list.
        /// </summary>
        protected override OmOrderCollection MyOrderCollection
        {
            get
            {
                return _omOrderMonitor.CompletedOrders;
            }
        }

        public FormOmCompletedComponentsController(Navigator navigator)
            : base(navigator)
        {
        }

        public override bool TaskButtonVisible(int buttonNumber)
        {
            // Only Release is shown; every other button number, including values outside the enum,
            // yields false.
            EnumOmTaskButtons taskButton = (EnumOmTaskButtons)buttonNumber;
            return (taskButton == EnumOmTaskButtons.Release);
        }

        //handles the button press - only the release task button is supported
        public override void TaskButtonPressed(int whichButton, ArrayList selectedOrderComponents)
        {
            EnumOmTaskButtons taskButton = (EnumOmTaskButtons)whichButton;
            // The cast assumes CURRENT-ORDERINDX already holds an int when a button is pressed.
            int idx = (int)State["CURRENT-ORDERINDX"];

            // Other button numbers, and an order index at or past the end of the collection, do
            // nothing.
            if (taskButton == EnumOmTaskButtons.Release && idx < MyOrderCollection.Count)
            {
                // DoNavigation is attached only for the duration of the clone call, so only
                // MonitorFulfillment notifications raised while CloneOrderComponents runs reach
                // it.
                _omOrderMonitor.MonitorFulfillment += DoNavigation;
                MyOrderCollection[idx].CloneOrderComponents(selectedOrderComponents);
                _omOrderMonitor.MonitorFulfillment -= DoNavigation;
            }
        }

        public override bool TaskButtonEnabled(int buttonNumber, ArrayList selectedList, bool inclusive)
        {
            // The result doesn't depend on buttonNumber or inclusive: it is true when at least one
            // component is selected and the current order isn't a satellite order.
            bool enabled = false;
            bool isSatebliteOrder = false;

            // Holding the collection's lock keeps the index check and the IsSatelliteOrder read
            // consistent with other code that locks the same collection.
            lock (MyOrderCollection)
            {
                int idx = (int)State["CURRENT-ORDERINDX"];
                // An index out of range in either direction leaves isSatebliteOrder false, so a
                // non-empty selection still enables the button.
                if (idx < MyOrderCollection.Count && idx >= 0)
                {
                    isSatebliteOrder = MyOrderCollection[idx].IsSatelliteOrder;
                }

                // when it's a satellite order, we don't allow release
                if ((selectedList != null) && (selectedList.Count > 0) && !isSatebliteOrder)
                {
                    enabled = true;
                }
            }

            return enabled;
        }

        public override string TaskButtonAuditMessage(int whichButton, ArrayList selectedOrderComponents)
        {
            EnumOmTaskButtons taskButton = (EnumOmTaskButtons)whichButton;
            string auditMsg = "";

            int idx = (int)State["CURRENT-ORDERINDX"];

            // The returned string is a message key rather than display text; it is set only for
            // Release when some selected component of the current order holds a product that can't
            // be remade, and is empty otherwise.
            if ((taskButton == EnumOmTaskButtons.Release) &&
                (idx < MyOrderCollection.Count) &&
                MyOrderCollection[idx].AnyNonRemakableProductsInComponents(selectedOrderComponents))
            {
                auditMsg = "FormOmOrderQueueBase.WarnNoRemake";
            }

            return auditMsg;
        }

        public override void ShowOrderDetails(int idx, ArrayList list)
        {
            // Both entries are written before Navigate so the details view can read which
            // component was chosen; the list argument is not used.
            State["COMPONENT-VIEW"] = true;
            State["CURRENT-COMPONENT-INDX"] = idx;
            Navigate("Details");
        }

        public override int GetOrderCount()
        {
            int count = 0;
            try
            {
                // The count is the number of components in the current order, or 0 when the index
                // is at or past the end of the collection.
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                if (orderIdx < MyOrderCollection.Count)
                {
                    count = MyOrderCollection[orderIdx].ProductFilterListAL.Count;
                }
            }
            catch (Exception)
            {
                // Quietly handle the case where the order information (ProductFilterAL) has not been 
                // loaded.  This can occur if a user selects a queue that is being cleaned up by this form 
                // during an error case.
            }
            return count;
        }


        public override int GetOrderId(int idx)
        {
            // idx is ignored here and in the other forwarding queries below: the current order
            // index is passed on instead, so each component row shows the same order id.
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            return base.GetOrderId(orderIdx);
        }

        public override string GetFormattedOrderId(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            return base.GetFormattedOrderId(orderIdx);
        }

        public override bool AnyThermalProducts(int idx)
        {
            bool result = false;

            // A row whose IsBtc is true answers false here and in every other product-type check,
            // so for one row at most one of AnyAPEXProducts and the type checks is true. For
            // example, a non-Btc Print row gives true here and false from AnyLabProducts.
            if (!AnyAPEXProducts(idx))
            {
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                // This check is needed because AnyAPEXProducts also returns false for an
                // out-of-range order index, which would otherwise let the lookup below run.
                if (orderIdx >= MyOrderCollection.Count)
                {
                    return false;
                }
                // idx is a component index within the current order and must be below that order's
                // ProductFilterListAL count.
                OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
                result = (myFilterInfo.ProductType == ProductTally.ProductType.Print);
            }

            return result;
        }

        public override bool AnyLabProducts(int idx)
        {
            bool result = false;

            if (!AnyAPEXProducts(idx))
            {
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                if (orderIdx >= MyOrderCollection.Count)
                {
                    return false;
                }
                OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
                // Same pattern as AnyThermalProducts, with the Label product type standing for lab
                // products.
                result = (myFilterInfo.ProductType == ProductTally.ProductType.Label);
            }

            return result;
        }

        public override bool AnyCDProducts(int idx)
        {
            bool result = false;

            if (!AnyAPEXProducts(idx))
            {
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                if (orderIdx >= MyOrderCollection.Count)
                {
                    return false;
                }
                OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
                result = (myFilterInfo.ProductType == ProductTally.ProductType.CD);
            }

            return result;
        }

        public override bool AnyDVDProducts(int idx)
        {
            bool result = false;

            if (!AnyAPEXProducts(idx))
            {
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                if (orderIdx >= MyOrderCollection.Count)
                {
                    return false;
                }
                OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
                result = (myFilterInfo.ProductType == ProductTally.ProductType.DVD);
            }

            return result;
        }

        public override bool AnyUSBProducts(int idx)
        {
            bool result = false;

            if (!AnyAPEXProducts(idx))
            {
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                if (orderIdx >= MyOrderCollection.Count)
                {
                    return false;
                }
                OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
                result = (myFilterInfo.ProductType == ProductTally.ProductType.USBFlashDevice);
            }

            return result;
        }

        public override bool AnyFloppyProducts(int idx)
        {
            bool result = false;

            if (!AnyAPEXProducts(idx))
            {
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                if (orderIdx >= MyOrderCollection.Count)
                {
                    return false;
                }
                OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
                result = (myFilterInfo.ProductType == ProductTally.ProductType.Floppy);
            }

            return result;
        }

        public override bool AnyHardDiskProducts(int idx)
        {
            bool result = false;

            if (!AnyAPEXProducts(idx))
            {
                int orderIdx = (int)State["CURRENT-ORDERINDX"];
                if (orderIdx >= MyOrderCollection.Count)
                {
                    return false;
                }
                OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
                result = (myFilterInfo.ProductType == ProductTally.ProductType.HardDisk);
            }

            return result;
        }

        public override bool AnyAPEXProducts(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            if (orderIdx >= MyOrderCollection.Count)
            {
                return false;
            }
            // IsBtc on the component decides the APEX answer; each product-type check calls this
            // first.
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            return myFilterInfo.IsBtc;
        }

        public override string GetOutputTotalProdcutDetails(int idx)
        {           
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            if (orderIdx >= MyOrderCollection.Count)
            {
                // A single space rather than an empty string is returned when there is no current
                // order to read.
                return " ";
            }
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            // The component builds its own summary text; this controller only picks which
            // component.
            return myFilterInfo.GetOutputTotalProdcutDetails();         
        }

        public override int GetOutputTotalProdcutCount(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            if (orderIdx >= MyOrderCollection.Count)
            {
                return 0;
            }
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            // Returns the component's own output total; 0 when there is no current order to read.
            return myFilterInfo.GetOutputTotalProdcutCount();  
        }

        public override DateTime GetOrderCreateDate(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            return base.GetOrderCreateDate(orderIdx);
        }

        public override string GetFormattedOrderCreateDate(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            return base.GetFormattedOrderCreateDate(orderIdx);
        }

        public override string GetOrderNumber(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            if (orderIdx >= MyOrderCollection.Count)
            {
                return " ";
            }
            // The order number comes from the component entry, not from the base class, unlike
            // GetOrderId.
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            return myFilterInfo.GetOrderNumber();
        }

        public override string GetOrderClaimNumber(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            return base.GetOrderClaimNumber(orderIdx);
        }


        public override string GetOrderStatusTag(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            // Both bounds are checked here, so a negative order index yields "?" instead of
            // reaching the lookup.
            if (orderIdx >= MyOrderCollection.Count || orderIdx < 0)
            {
                return "?";
            }
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            return myFilterInfo.OrderStateTag;

        }

        public override bool IsOrderInError(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            if (orderIdx >= MyOrderCollection.Count || orderIdx < 0)
            {
                return false;
            }
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            // Error state and message are kept per component, so one component of an order can
            // report an error while others don't.
            return myFilterInfo.IsOrderInError;
        }

        public override string GetErrorMessage(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            if (orderIdx >= MyOrderCollection.Count || orderIdx < 0)
            {
                return "";
            }
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            return myFilterInfo.ErrorMessage;
        }


        public override Image GetOrderThumbnail(int idx)
        {

            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            // Callers must accept a null Image when the order index is out of range.
            if (orderIdx >= MyOrderCollection.Count)
            {
                return null;
            }
            OmFilterInfo myFilterInfo = (OmFilterInfo)MyOrderCollection[orderIdx].ProductFilterListAL[idx];
            return myFilterInfo.PreviewImage;
        }

        // selectability of a component follows the selectability of its order
        public override bool IsOrderSelectable(int idx)
        {
            int orderIdx = (int)State["CURRENT-ORDERINDX"];
            return base.IsOrderSelectable(orderIdx);
        }

        public override ArrayList GetCurrentSelectedItems()
        {
            // components queue does not support cross-queue selection
            return null;
        }

        public override int GetCurrentIndex()
        {
            // components queue does not support cross-queue selection
            return 0;
        }

        /// <summary>
        /// This implementation is here to override the abstract base implementation.
        /// This class does not support GetCurrentSelectedItem/Index, need to override this so that the compression
        /// done by GetCurrentSelectedItem/Index is ignored
        /// </summary>
        public override void PrepToExitForPrevious()
        {
            // components queue does not support cross-queue selection
        }

    }  // FormOmCompletedComponentsController
}
