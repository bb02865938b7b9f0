/*
 * Exposes the order monitor's active orders to an order-queue form as index-based queries, and
 * defines defaults for task buttons, navigation and selection state. Each per-order accessor locks
 * the collection returned by MyOrderCollection and compares the index with Count. An index at or
 * past the end gets a fallback value: 0, "", " ", false, null or the current time.
 * ShowOrderDetails saves the chosen order, its index and the selection in State, then navigates.
 * GetCurrentIndex and GetCurrentSelectedItems read those keys back, and PrepToExit removes the
 * index and selection keys. Most members are virtual with empty or fixed bodies so derived
 * controllers can replace them.
 */
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;

namespace Velneto.PM.Views.OrderManagement
{
    /// <summary>
    /// Summary description for FormOmOrderQueueBaseController.
    /// </summary>
    public class FormOmOrderQueueBaseController : KioskFormController, FormOmOrderQueueBase.IController
    {
        /// <summary>
        /// Caches the monitor singleton. MyOrderCollection asks it for ActiveOrders on every call
        /// rather than keeping a collection of its own.
        /// </summary>
        public FormOmOrderQueueBaseController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormOmOrderQueueBaseController");
            _omOrderMonitor = OmOrderMonitor.Instance;
        }

        #region FormOmOrderQueueBaseController implementation of FormOmOrderQueueBase.IController
        public virtual void EnteringForm()
        { // Override in derived class to provide customization and monitoring 
        }
        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.Nothing;
        }

        /// <summary>
        /// The value is cast to EnumOmTaskButtons. Release and Delete are shown and Hold and
        /// TimesRelease are hidden. Any other number logs a warning and returns false, so an
        /// unknown button is hidden.
        /// </summary>
        public virtual bool TaskButtonVisible(int whichButton)
        {
            bool showTaskButton = false;
            switch ((EnumOmTaskButtons)whichButton)
            {
                case EnumOmTaskButtons.Release:
                    showTaskButton = true;
                    break;
                case EnumOmTaskButtons.Delete:
                    showTaskButton = true;
                    break;
                case EnumOmTaskButtons.Hold:
                    showTaskButton = false;
                    break;
                case EnumOmTaskButtons.TimesRelease:
                    showTaskButton = false;
                    break;
                default:
                    _logger.LogWarn("TaskButtonVisible with unsupported button number of : " + whichButton.ToString());
                    break;
            }

            return showTaskButton;
        }

        public virtual void TaskButtonPressed(int whichButton, ArrayList selectedOrders)
        { // Override in derived class to provide customization and monitoring 
        }

        public virtual string TaskButtonAuditMessage(int whichButton, ArrayList selectedOrders)
        {
            return "";
        }

        public virtual int GetOrderCount()
        {
            // Locking the collection object serializes this read with any other code that locks
            // the same instance while the monitor's list changes.
            lock (MyOrderCollection)
            {
                return MyOrderCollection.Count;
            }
        }

        public virtual int GetOrderId(int idx)
        {
            lock (MyOrderCollection)
            {
                // Only the upper bound is checked. An index at or past Count returns 0 instead of
                // throwing.
                if (idx >= MyOrderCollection.Count)
                {
                    return 0;
                }

                return MyOrderCollection[idx].OrderID;
            }
        }

        /// <summary>
        /// Builds the displayed order id. When the order has a promised completion time, the
        /// lab-order generator registered as "DLS" formats the id. Otherwise the plain number is
        /// abbreviated.
        /// </summary>
        public virtual string GetFormattedOrderId(int idx)
        {
            int orderId;
            // Starts at the year-1 sentinel, so an index past the end is treated as having no
            // promised time.
            System.DateTime dlsPromisedCompletionTime = new System.DateTime(1, 1, 1);
            // Reads the id and the promised time under one lock so both come from the same order.
            // The nested lock taken in GetOrderId is on the same object and is re-entrant for the
            // same thread.
            lock (MyOrderCollection)
            {
                orderId = GetOrderId(idx);
                if (idx < MyOrderCollection.Count)
                {
                    dlsPromisedCompletionTime = MyOrderCollection[idx].LmPromisedCompletionTime;
                }
            }
            bool isDlsOrder = false;

            string orderIdString = orderId.ToString() ?? "";

            System.DateTime nonPromisedTimeYear1Format = new System.DateTime(1, 1, 1);
            System.DateTime nonPromisedTimeYear1970Format = new System.DateTime(1970, 1, 1);

            // Both 1/1/0001 and 1/1/1970 mean "no promised time". For example, a promised time of
            // 1970-01-01 leaves isDlsOrder false and goes to the abbreviation branch. Any other
            // value selects the DLS formatting.
            if (!dlsPromisedCompletionTime.Equals(nonPromisedTimeYear1Format))
            {
                if (!dlsPromisedCompletionTime.Equals(nonPromisedTimeYear1970Format))
                {
                    isDlsOrder = true;
                }
            }

            if (isDlsOrder)
            {
                // A new factory and generator are created on every call. The generator turns the
                // numeric id into the DLS lab-order id string.
                RetailPlatform.LabOrderIDGen.LabOrderIDFactory labOrderIDFactory = new RetailPlatform.LabOrderIDGen.LabOrderIDFactory();
                RetailPlatform.LabOrderIDGen.ILabOrderIDGenerator labOrderIDGenerator = labOrderIDFactory.GetLabOrderIDGen("DLS");
                orderIdString = labOrderIDGenerator.GetLabOrderID(orderId);
            }
            else
            {
                // Any exception from the abbreviation is swallowed, and the unabbreviated numeric
                // string is returned.
                try
                {
                    // Make a call to trim off any part of the UUID, if present
                    orderIdString = PrintReleaseHelper.AbbreviateOrderId(orderIdString);
                }
                catch (Exception)
                {
                }
            }

            return orderIdString;
        }

        public virtual bool IsOrderInError(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].IsOrderInError;
            }
        }

        public virtual string GetErrorMessage(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return "";
                }

                return MyOrderCollection[idx].ErrorMessage;
            }
        }

        public virtual string GetOrderStatusTag(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return "";
                }

                return MyOrderCollection[idx].OrderStateTag;
            }
        }

        public virtual string GetOrderClaimNumber(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return "";
                }

                return MyOrderCollection[idx].ClaimNumber;
            }
        }

        public virtual string GetOrderNumber(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return "";
                }

                return MyOrderCollection[idx].OrderNumber;
            }
        }

        public virtual bool IsCompletedOrderPrivate(int orderId)
        {
            return false;
        }

        public virtual string GetCompletedOrderPin(int orderId)
        {
            return "";
        }

        public virtual int GetIncorrectPinChecks()
        {
            // Default number of incorrect PIN attempts allowed, 5, for derived controllers to
            // override.
            return 5;
        }

        public virtual void DeleteOrder(ArrayList orderIds)
        { // Override in derived class to provide customization and monitoring 
        }

        public virtual DateTime GetOrderCreateDate(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    // A missing order reports the current time, so the formatted create date of an
                    // out-of-range row shows "now".
                    return DateTime.Now;
                }

                return MyOrderCollection[idx].CreationTime;
            }
        }
        public virtual string GetFormattedOrderCreateDate(int idx)
        {
            // Reuses GetOrderCreateDate, so the DateTime.Now fallback also flows into the
            // formatted string.
            DateTime date = GetOrderCreateDate(idx);
            return OmUtil.GetDateSubmittedString(date);
        }

        /// <summary>
        /// This and the following Any*Products methods share one pattern. They lock, return false
        /// past the end, and otherwise delegate to the order object's own check.
        /// </summary>
        public virtual bool AnyThermalProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyThermalProducts();
            }
        }

        public virtual bool AnyLabProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyLabProducts();
            }
        }
        public virtual bool AnyCDProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyCDProducts();
            }
        }

        public virtual bool AnyDVDProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyDVDProducts();
            }
        }

        public virtual bool AnyFloppyProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyFloppyProducts();
            }
        }
        public virtual bool AnyHardDiskProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyHardDiskProducts();
            }
        }

        public virtual bool AnyAPEXProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyAPEXProducts();
            }
        }
        public virtual bool AnyHubProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyHubProducts();
            }
        }
        public virtual bool AnyUSBProducts(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return false;
                }

                return MyOrderCollection[idx].AnyUSBProducts();
            }
        }

        public virtual string GetOutputTotalProdcutDetails(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    // Past the end this returns a single space, not an empty string, unlike the
                    // other string accessors.
                    return " ";
                }

                return MyOrderCollection[idx].GetOutputTotalProdcutDetails();
            }
        }

        public virtual int GetOutputTotalProdcutCount(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    return 0;
                }

                return MyOrderCollection[idx].GetOutputTotalProdcutCount();
            }
        }

        public virtual System.Drawing.Image GetOrderThumbnail(int idx)
        {
            lock (MyOrderCollection)
            {
                if (idx >= MyOrderCollection.Count)
                {
                    // Callers must handle a null image for an out-of-range index.
                    return null;
                }

                return MyOrderCollection[idx].PreviewImage;
            }
        }

        public virtual string GetOrderOutputDetails()
        {
            return "";
        }

        /// <summary>
        /// Determines operator menu previous button visibility
        /// When controller's history stack length is zero,
        /// Previous button is not visible.
        /// else Previous button is visible
        /// </summary>
        /// <returns></returns>
        public virtual bool IsPreviousVisible()
        {
            // Reads the navigation history stack kept in State under "history". Previous is shown
            // only when that stack holds at least one entry.
            Stack history = (Stack)State["history"];
            if (history.Count == 0)
            {
                return false;
            }
            return true;
        }

        public virtual bool IsOrderDetailsButtonVisible()
        {
            return true;
        }

        // FormOmOrderQueueBaseController nay want to override ShowOrderDetails.
        public virtual void ShowOrderDetails(int idx, ArrayList list)
        {
            // Saves the chosen order in State, then picks the next view. Nothing is stored and no
            // navigation happens when the index is past the end.
            lock (MyOrderCollection)
            {
                if (MyOrderCollection != null && idx < MyOrderCollection.Count)
                {
                    State["CURRENT-ORDERID"] = MyOrderCollection[idx].OrderID;
                    State["CURRENT-ORDER-OBJECT"] = MyOrderCollection[idx];
                    State["CURRENT-ORDERINDX"] = idx;
                    // If the key is missing it is first added with false, and the next line
                    // replaces that with the list. The stored value is therefore always the
                    // caller's list.
                    if (!State.Contains("CURRENT-SELECTEDITEMS"))
                    {
                        State.Add("CURRENT-SELECTEDITEMS", false);
                    }
                    State["CURRENT-SELECTEDITEMS"] = list;


                    // An order with more than one product filter opens "Components" with
                    // COMPONENT-VIEW true. With one or zero filters it opens "Details" with
                    // COMPONENT-VIEW false, so two filters give the component view.
                    if (MyOrderCollection[idx].ProductFilterList.Count > 1)
                    {
                        State["COMPONENT-VIEW"] = true;
                        Navigate("Components");
                    }
                    else
                    {
                        State["COMPONENT-VIEW"] = false;
                        Navigate("Details");
                    }
                }
            }
        }
        #endregion FormOmOrderQueueBaseController IController implementation


        #region FormOmOrderQueueBaseController helper methods
        /// <summary>
        /// Every lock in this class is taken on the object this getter returns, so an override
        /// should return one shared instance per order list.
        /// </summary>
        protected virtual OmOrderCollection MyOrderCollection
        {
            get
            {
                return _omOrderMonitor.ActiveOrders;
            }
        }
        #endregion FormOmOrderQueueBaseController helper methods

        #region Task buttons
        public virtual bool IsOrderSelectable(int idx)
        {
            return true;
        }

        /// <summary>
        /// Returns 0 when no index is stored, for example before ShowOrderDetails or after
        /// PrepToExit.
        /// </summary>
        public virtual int GetCurrentIndex()
        {
            int idx = 0;

            if (State.Contains("CURRENT-ORDERINDX"))
            {
                idx = (int)State["CURRENT-ORDERINDX"];
            }

            return idx;
        }
        /// <summary>
        /// Returns null when nothing is stored. ShowOrderDetails sets this key and PrepToExit
        /// removes it.
        /// </summary>
        public virtual ArrayList GetCurrentSelectedItems()
        {
            ArrayList arr = null;

            if (State.Contains("CURRENT-SELECTEDITEMS"))
            {
                arr = (ArrayList)State["CURRENT-SELECTEDITEMS"];
            }

            return arr;
        }
        /// <summary>
        /// Controller should know that user acquired StartOver Notification
        /// It invalidates all states in state collection.
        /// Default behaviour : sets states for exit.
        /// After setting exit, controller will remove all views by
        /// calling Exiting() for all views
        /// </summary>
        public virtual void PrepToExitForStartOver()
        {
            PrepToExit();
        }

        public virtual void PrepToExitForPrevious()
        {
            PrepToExit();
        }

        /// <summary>
        /// The result depends only on selectedList: it is true when the list is non-null and has at
        /// least one entry.
        /// </summary>
        public virtual bool TaskButtonEnabled(int buttonNumber, ArrayList selectedList, bool inclusive)
        {
            bool retVal = false;

            lock (MyOrderCollection)
            {
                if ((null != selectedList) && selectedList.Count > 0)
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Detaches itself from MonitorFulfillment before navigating, so a later fulfillment event
        /// does not trigger a second navigation. The order id is passed to the next view through
        /// State["OMORDERID"].
        /// </summary>
        public void DoNavigation(int orderID)
        {
            _omOrderMonitor.MonitorFulfillment -= DoNavigation;
            State["OMORDERID"] = orderID;
            this.Navigate("monitorFulfillment");
        }
        #endregion TaskButtons

        #region Helper methods
        /// <summary>
        /// Clears only the index and selection keys. CURRENT-ORDERID, CURRENT-ORDER-OBJECT and
        /// COMPONENT-VIEW stay in State.
        /// </summary>
        protected virtual void PrepToExit()
        {
            if (State.Contains("CURRENT-ORDERINDX"))
            {
                State.Remove("CURRENT-ORDERINDX");
            }
            if (State.Contains("CURRENT-SELECTEDITEMS"))
            {
                State.Remove("CURRENT-SELECTEDITEMS");
            }
        }
        #endregion Helper methods

        protected RetailPlatform.Logging.LoggingHelper _logger;
        protected OmOrderMonitor _omOrderMonitor;
    }
}
