/*
 * Drives the kiosk's import queue screen. It tells the queue form how many orders to list, what
 * each row shows and which task buttons appear, and it carries out Release and Delete. Orders come
 * from the shared OmCribMonitor's ActiveOrders, but the form sees a filtered list that drops
 * entries whose claim and vendor text contains "BiometricIDPhoto". Because of that filter, form
 * indexes and collection indexes differ, and they are translated by matching order numbers before
 * any collection operation. The details screen is fed through the State keys CURRENT-ORDERINDX and
 * CURRENT-SELECTEDITEMS. ShowOrderDetails writes them, GetCurrentIndex and GetCurrentSelectedItems
 * read them back, and PrepToExit removes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.OrderManagementSupport;
using Velneto.PM.Views.Preview;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// FormOmImportQueueController
	/// </summary>
	public class FormOmImportQueueController : KioskFormController, FormOmOrderQueueBase.IController
	{
		/// <summary>
		/// Source of the order data: the filtered list, the index translations and the accessors
		/// all read its ActiveOrders.
		/// </summary>
		protected OmCribMonitor _omOrderMonitor;

		protected LoggingHelper _logger;

		#region Commands (and related helpers)
		/// <summary>
		/// Constructor
		/// </summary>
		public FormOmImportQueueController(Navigator navigator)
			: base(navigator)
		{
            _logger = new LoggingHelper("FormOmImportQueueController");

            // Takes the monitor's shared instance, so this controller sees the same ActiveOrders
            // as every other user of OmCribMonitor.Instance.
            _omOrderMonitor = OmCribMonitor.Instance;
		}

		/// <summary>
		/// Virtual function, allows hooking orders in a history version under a paused OmOrderMonitor
		/// </summary>
		protected virtual OmCribCollection MyOrderCollection
		{
			// Collection that releases, deletes, the lock and the index helpers act on. Overriding
			// it changes those, but not MyOrderListCollection, GetOmCollectionIndexIdx or
			// MapSelectedOrdersList, which read _omOrderMonitor.ActiveOrders directly.
			get { return _omOrderMonitor.ActiveOrders; }
		}

        protected List<OmCribInfo> MyOrderListCollection
		{
            get 
            {
                // Built fresh on every get, so an accessor's bounds check and its later indexing
                // each take their own snapshot. Positions in this list are the indexes the queue
                // form uses.
                List<OmCribInfo> orderList = new List<OmCribInfo>();

                for (int i = 0; i < _omOrderMonitor.ActiveOrders.Count; i++)
                {
                    OmCribInfo orderInfo = _omOrderMonitor.ActiveOrders[i] as OmCribInfo;
                    if (orderInfo != null)
                    {
                        // Filters on the same claim-plus-vendor text that GetOrderClaimNumber
                        // displays. For example, ActiveOrders [A, B(photo), C] gives [A, C], so
                        // form index 1 is collection index 2.
                        string claimNumber = string.Format("{0}\n{1}", _omOrderMonitor.ActiveOrders[i].ClaimNumber,
                                _omOrderMonitor.ActiveOrders[i].VendorOrderNumber);
                        if (false == string.IsNullOrEmpty(claimNumber) && false == claimNumber.Contains("BiometricIDPhoto"))
                            orderList.Add(orderInfo);
                    }
                }
                return orderList; 
            }
		}

		/// <summary>
		/// Controller.EnteringForm
		/// </summary>
		public void EnteringForm()
		{

		}

		/// <summary>
		/// Determines which screen to display.
		/// </summary>
		public virtual ViewChange ShouldShowForm()
		{
			return ViewChange.CurrentView;
		}
        #endregion

		#region IController Members

		#region Crib pages

		/// <summary>
		/// ImportQueue - works the same as completedQueue for tasks.
		/// This function determines the button visibility.
		/// </summary>
		public bool TaskButtonVisible(int whichButton)
		{
			bool btnVisible = false;
			// Release and Delete are shown and Hold and TimesRelease stay hidden, so the last two
			// never appear on this queue. Any other number is logged and hidden.
			switch ((EnumOmTaskButtons)whichButton)
			{
                case EnumOmTaskButtons.Release:
                    btnVisible = true;
                    break;
                case EnumOmTaskButtons.Delete:
                    btnVisible = true;
                    break;
                case EnumOmTaskButtons.Hold:
       				btnVisible = false; 
                    break;
                case EnumOmTaskButtons.TimesRelease:
       				btnVisible = false; 
                    break;
				default:
					_logger.LogWarn("TaskButtonVisible with unsupported button number of : " + whichButton.ToString());
					break;
			}

			return btnVisible;
		}

		/// <summary>
		/// Enable or disable a task button to be usable
		/// </summary>
		/// <param name="whichButton">Which button?</param>
		/// <param name="selectedList">Which items are currently selected</param>
		/// <param name="inclusive">!PLACEHOLDER for case where we are inclusive rather than exclusive</param>
		/// <returns></returns>
		public virtual bool TaskButtonEnabled(int whichButton, ArrayList selectedList, bool inclusive)
		{
			bool btnEnabled = false;

			// We need to protect from the collection modified out from under us by a monitor
			lock (MyOrderCollection)
			{
				// The rule is the same for every button: any non-empty selection enables it, and a
				// null or empty one disables it. Neither whichButton nor inclusive is consulted.
				if (selectedList != null && selectedList.Count > 0)
				{
                    // if all orders are selectable, enable button.
                    btnEnabled = true;
				}
			}
			return btnEnabled;
		}

		/// <summary>
		/// Button pressed method
		/// </summary>
		public string TaskButtonAuditMessage(int whichButton, ArrayList selectedOrders)
		{
			EnumOmTaskButtons thisbutton = (EnumOmTaskButtons)whichButton;
			string msg = "";

            // Only Release is audited, and an empty string means no objection. A second selected
            // order containing CD products stops the loop and returns the message key. For
            // example, selection [0, 2, 3] with CD products in 0 and 3 returns the key on reaching
            // 3.
            if (thisbutton == EnumOmTaskButtons.Release)
			{
                int ccdRelease = 0;
                foreach (int selectedOrderIdx in selectedOrders)
                {
                    // Form indexes at or past the filtered list's end are skipped rather than
                    // thrown on.
                    if (selectedOrderIdx < MyOrderListCollection.Count && MyOrderListCollection[selectedOrderIdx].AnyCDProducts())
                    {
                        ccdRelease += 1;
                        if (ccdRelease > 1)
                        {
                            msg = "OKFATAL:FormOmOrderQueueBase.ImportQ.OnlyOneCDOrder";
                            break;
                        }
                    }

                }
			}
			return msg;
		}

		/// <summary>
		/// Button pressed method
		/// </summary>
		public void TaskButtonPressed(int whichButton, ArrayList selectedOrders)
		{
			EnumOmTaskButtons thisbutton = (EnumOmTaskButtons)whichButton;
			// Converts the form's filtered indexes into ActiveOrders positions, which
			// ReleaseOrders and DeleteOrders act on. Selected orders that can no longer be found
			// are dropped.
			ArrayList myOrderSelectedOrders =  MapSelectedOrdersList(selectedOrders);

			switch (thisbutton)
			{
                case EnumOmTaskButtons.Release:
                    // DoNavigation is attached only around the ReleaseOrders call, so only a
                    // fulfillment notice raised during that call moves to fulfillment monitoring.
                    // Each -= uses a new delegate, which matches the attached one because
                    // delegates compare by target and method.
                    OmOrderMonitor.Instance.MonitorFulfillment += new MonitorFulfillmentHandler(DoNavigation);
                    MyOrderCollection.ReleaseOrders(myOrderSelectedOrders);
                    OmOrderMonitor.Instance.MonitorFulfillment -= new MonitorFulfillmentHandler(DoNavigation);
                    break;
                case EnumOmTaskButtons.Delete:
                    MyOrderCollection.DeleteOrders(myOrderSelectedOrders);
                    break;
                // Hold and TimesRelease are hidden on this queue, so pressing them does nothing.
                case EnumOmTaskButtons.Hold:
                    break;
                case EnumOmTaskButtons.TimesRelease:
					break;
				default:
					_logger.LogWarn("TaskButtonPressed with unsupported button number of : " + whichButton.ToString());
					break;
			}
		}
		#endregion Crib pages

		#region ButtonStates

		/// <summary>
		/// Does the state stack have a nonempty stack? If so, we could possibly go back
		/// </summary>
		/// <returns></returns>
		public bool IsPreviousVisible()
		{
			Stack stack = (Stack)State["history"];
			
			// True when the history stack holds at least one entry; State must already contain a
			// Stack under "history".
			if (stack.Count == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		#endregion

		/// <summary>
		/// idx is a form index; it is stored as an ActiveOrders index, and GetCurrentIndex converts
		/// it back. With an empty list, the fallback selection holds that one index, so the count
		/// check always passes and CURRENT-ORDERINDX is always written. CURRENT-SELECTEDITEMS still
		/// gets the caller's list, even when that list is empty.
		/// </summary>
		public void ShowOrderDetails(int idx, ArrayList list)
		{
			// Since we can sometimes be out of sync with the collection, 
			// we need to set up a mapping to the active collection.
			int rIdx = GetOmCollectionIndexIdx(idx);

			ArrayList myOrderSelectedOrders = new ArrayList();

			// it's possible that the order is completing at the same time you select it, in which case you still don't really have a selection
			if (list.Count > 0)
				myOrderSelectedOrders = list;
			else
			{
				ArrayList tList = new ArrayList();
				tList.Add(rIdx);
				myOrderSelectedOrders.Add(tList[0]);
			}

			if (!State.Contains("CURRENT-ORDERINDX"))
			{
				State.Add("CURRENT-ORDERINDX", false);
			}

			if (myOrderSelectedOrders.Count > 0)
			{
				State["CURRENT-ORDERINDX"] = rIdx;
			}


			if (!State.Contains("CURRENT-SELECTEDITEMS"))
			{
				State.Add("CURRENT-SELECTEDITEMS", false);
			}

			State["CURRENT-SELECTEDITEMS"] = list;

			// GetCurrentIndex and GetCurrentSelectedItems read back the values stored here.
			Navigate("Details");
		}

		#region Access Methods

		/// <summary>
		/// Counts the filtered list, so hidden BiometricIDPhoto orders never add rows to the form.
		/// </summary>
		public int GetOrderCount()
		{
			return MyOrderListCollection.Count;
		}

        /// <summary>
        /// Adds one for each hidden entry among collection positions 0 through idx. For example,
        /// with only position 1 hidden, idx 2 gives 3.
        /// </summary>
        private int GetAdjustedOrderIdx(int idx)
        {
            int adjustedIdx = idx;
            if (0 < MyOrderCollection.Count)
            {
                for (int i = 0; i <= idx; i++)
                {
                    if (i < MyOrderCollection.Count)
                    {
                        string claimNumber = string.Format("{0}\n{1}", MyOrderCollection[i].ClaimNumber,
                                                MyOrderCollection[i].VendorOrderNumber);
                        if (false == string.IsNullOrEmpty(claimNumber)
                            && claimNumber.Contains("BiometricIDPhoto"))
                        {
                            adjustedIdx += 1;
                        }
                    }
                }
            }

            return adjustedIdx;
        }

        /// <summary>
        /// Converts a collection index to a filtered index by subtracting the hidden entries at
        /// positions 0 through idx. For example, [A, B(photo), C] with idx 2 gives 1. An idx at or
        /// past the collection's end is clamped to the filtered list's last index, or to 0 when
        /// that list is empty.
        /// </summary>
        private int GetUnAdjustedOrderIdx(int idx)
        {
            if (idx >= MyOrderCollection.Count)
            {
                return (MyOrderListCollection.Count > 0) ? MyOrderListCollection.Count - 1 : 0;
            }
            int unAdjustedIdx = idx;
            if (0 < MyOrderCollection.Count)
            {
                for (int i = 0; i <= idx; i++)
                {
                    if (i <= MyOrderCollection.Count)
                    {
                        string claimNumber = string.Format("{0}\n{1}", MyOrderCollection[i].ClaimNumber,
                                                MyOrderCollection[i].VendorOrderNumber);
                        if (false == string.IsNullOrEmpty(claimNumber)
                            && claimNumber.Contains("BiometricIDPhoto"))
                        {
                            unAdjustedIdx -= 1;
                        }
                    }
                }
            }

            return unAdjustedIdx;
        }

        /// <summary>
        /// Finds the ActiveOrders position with the same OrderNumber as filtered entry idx. If idx
        /// is past the filtered list or no order matches, idx is returned unchanged.
        /// </summary>
        private int GetOmCollectionIndexIdx(int idx)
        {
            int omCollectionIndex = idx;
            if (idx < MyOrderListCollection.Count)
            {
                OmCribInfo compareInfo = MyOrderListCollection[idx];
                for (int i = 0; i < _omOrderMonitor.ActiveOrders.Count; i++)
                {
                    OmCribInfo omOrderInfo = _omOrderMonitor.ActiveOrders[i] as OmCribInfo;
                    if (null != omOrderInfo && compareInfo.OrderNumber.CompareTo(omOrderInfo.OrderNumber) == 0)
                    {
                        omCollectionIndex = i;
                        break;
                    }
                }
            }
            return omCollectionIndex;
        }

        /// <summary>
        /// Applies the same order-number match to each selected form index and returns collection
        /// positions in selection order. A null entry is read as index 0, while out-of-range or
        /// unmatched entries are skipped.
        /// </summary>
        private ArrayList MapSelectedOrdersList(ArrayList selectedOrders)
		{
			ArrayList omSelectedList = new ArrayList();

			if (0 < MyOrderListCollection.Count)
			{
				for (int i = 0; i < selectedOrders.Count; i++)
				{
					int count = (selectedOrders[i] != null) ? (int)(selectedOrders[i]) : 0;
					if (count < MyOrderListCollection.Count)
					{
						OmCribInfo compareInfo = MyOrderListCollection[count];
						for (int j = 0; j < _omOrderMonitor.ActiveOrders.Count; j++)
						{
							OmCribInfo omOrderInfo = _omOrderMonitor.ActiveOrders[j] as OmCribInfo;
							if (null != omOrderInfo && compareInfo.OrderNumber.CompareTo(omOrderInfo.OrderNumber) == 0)
							{
								omSelectedList.Add(j); //add omCribCollection index to selection list
								break;
							}
						}
					}
				}
			}
			return omSelectedList;
		}

		/// <summary>
		/// Each accessor below checks only that idx is below the filtered list's count, and returns
		/// a fixed default instead of throwing when it is not.
		/// </summary>
		public int GetOrderId(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
			{
				return 0;
			}
			return MyOrderListCollection[idx].OrderID;
		}

		/// <summary>
		/// If abbreviation throws, the plain number text is returned. An out-of-range idx goes
		/// through the same path as "0".
		/// </summary>
		public string GetFormattedOrderId(int idx)
		{
			int orderId = GetOrderId(idx);
			string formattedOrderID = orderId.ToString() ?? "";
			try
			{
				formattedOrderID = PrintReleaseHelper.AbbreviateOrderId(formattedOrderID);
			}
			catch (Exception)
			{
				
			}

			return formattedOrderID;
		}

		/// <summary>
		/// These three return fixed values and ignore orderId.
		/// </summary>
		public bool IsCompletedOrderPrivate(int orderId)
		{
			return false;
		}

		public string GetCompletedOrderPin(int orderId)
		{
			return "";
		}

		public int GetIncorrectPinChecks()
		{
			return 5;
		}

		/// <summary>
		/// Does nothing; deletion on this queue goes through TaskButtonPressed with Delete.
		/// </summary>
		public void DeleteOrder(ArrayList orderIds)
		{

		}

		public bool AnyThermalProducts(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].AnyThermalProducts();
		}

		public bool AnyLabProducts(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].AnyLabProducts();
		}

		public bool AnyCDProducts(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].AnyCDProducts();
		}

		public bool AnyDVDProducts(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].AnyDVDProducts();
		}

        public bool AnyFloppyProducts(int idx)
        {
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].AnyFloppyProducts();
        }

        public bool AnyHardDiskProducts(int idx)
        {
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].AnyHardDiskProducts();
        }

        public bool AnyAPEXProducts(int idx)
        {
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].AnyAPEXProducts();
        }

        /// <summary>
        /// Hub and USB products are never reported, whatever the order contains.
        /// </summary>
        public bool AnyHubProducts(int idx)
        {
            return false;
        }

        public bool AnyUSBProducts(int idx)
        {
            return false;
        } 

		public string GetOutputTotalProdcutDetails(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return "";
			return MyOrderListCollection[idx].GetOutputTotalProdcutDetails();
		}

		public int GetOutputTotalProdcutCount(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return 0;
			return MyOrderListCollection[idx].GetOutputTotalProdcutCount();
		}

		public DateTime GetOrderCreateDate(int idx)
		{
			// An out-of-range idx yields the current time rather than a stored date.
			if (idx >= MyOrderListCollection.Count)
				return DateTime.Now;
			return MyOrderListCollection[idx].CreationTime;
		}

		public string GetFormattedOrderCreateDate(int idx)
		{
			return OmUtil.GetDateSubmittedString(GetOrderCreateDate(idx));
		}

		public string GetOrderNumber(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return "";
			string numberString = MyOrderListCollection[idx].OrderNumber;
			// Underscores in the order number are shown as spaces.
			return numberString.Replace("_", " ");
		}

		public string GetOrderClaimNumber(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return "";
			// Claim and vendor numbers on two lines, the same text MyOrderListCollection filters
			// on.
			return string.Format("{0}\n{1}", MyOrderListCollection[idx].ClaimNumber, MyOrderListCollection[idx].VendorOrderNumber);
		}

		public string GetOrderStatusTag(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return "";
			return MyOrderListCollection[idx].OrderStateTag;
		}

		public bool IsOrderInError(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].IsOrderInError;
		}

		public string GetErrorMessage(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return "";
			return MyOrderListCollection[idx].ErrorMessage;
		}

		public bool IsOrderSelectable(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return false;
			return MyOrderListCollection[idx].IsOrderSelectable;
		}

		public Image GetOrderThumbnail(int idx)
		{
			if (idx >= MyOrderListCollection.Count)
				return null;
			return MyOrderListCollection[idx].PreviewImage;
		}

		public bool IsOrderDetailsButtonVisible() { return true; }

		public int GetCurrentIndex()
		{
			int idx = 0;
			if (State.Contains("CURRENT-ORDERINDX"))
			{
				// The stored value is a collection index written by ShowOrderDetails, converted
				// back to a form index here. With nothing stored, index 0 is converted.
				idx = (int)State["CURRENT-ORDERINDX"];
			}
            idx = GetUnAdjustedOrderIdx(idx);
			return idx;
		}

		public ArrayList GetCurrentSelectedItems()
		{
			// Null when no selection is stored, for example after PrepToExit.
			ArrayList selectedOrders = null;
			if (State.Contains("CURRENT-SELECTEDITEMS"))
			{
				selectedOrders = (ArrayList)State["CURRENT-SELECTEDITEMS"];
			}
			return selectedOrders;
		}
		#endregion

		/// <summary>
		/// Both exits clear the stored index and selection, so a later visit starts without them.
		/// </summary>
		public virtual void PrepToExitForStartOver()
		{
			PrepToExit();
		}

		public virtual void PrepToExitForPrevious()
		{
			PrepToExit();
		}

		public void DoNavigation(int orderID)
		{
			// Detaches itself first, so a later fulfillment notice does not navigate again. The
			// order ID reaches the next screen through State under OMORDERID.
			OmOrderMonitor.Instance.MonitorFulfillment -= new MonitorFulfillmentHandler(DoNavigation);
			State["OMORDERID"] = orderID;
			Navigate("monitorFulfillment");
		}

		private void PrepToExit()
		{
			// Removing the keys makes GetCurrentIndex fall back to index 0 and
			// GetCurrentSelectedItems to null.
			if (State.Contains("CURRENT-ORDERINDX"))
				State.Remove("CURRENT-ORDERINDX");
			if (State.Contains("CURRENT-SELECTEDITEMS"))
				State.Remove("CURRENT-SELECTEDITEMS");
		}

		#endregion
	}
}
