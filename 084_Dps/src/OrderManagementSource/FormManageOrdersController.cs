using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// Controller of the manage-orders screens (task DPSManageOrders): the order queues of the DLX database through
	/// DPSOrderCollection (active, completed, network, ready for pickup), their sorting and filtering, and the actions
	/// on the orders the screens select (delete, claim and release network orders, pickup). Each queue is a view of
	/// the task's graph: NavigateView navigates "active", "completed", "network" or "pickup"; the queue and the
	/// collection stay in the task's state so that each queue's view finds them.
	/// </summary>
	public class FormManageOrdersController : FormDPSBaseController, FormManageOrdersBase.IController
	{
		private const string cStateOrderView = "DPSManageOrders.OrderView";
		private const string cStateOrders = "DPSManageOrders.Orders";
		private const string cStateActiveOrderHelper = "DPSManageOrders.ActiveOrderHelper";
		private const string cStateOrderDetailsID = "iOrderDetailsOrderID";
		private const string ALARM_NUMBER_NAME = "number";
		private const string ALARM_PFW_TASK_NAME = "PFWTask";
		private const string ALARM_ORDER_ID_NAME = "BOOrderId";
		private const string ALARM_PRINTER_DESC_NAME = "PPDescription";
		private const string cStateSimpleMode = "DPSManageOrders.SimpleMode";
		private const string cStateSearchString = "DPSManageOrders.SearchString";
		private const string cStateUseSearch = "DPSManageOrders.UseSearchString";
		private static readonly string[] FINISH_ALARM_IDS = { "14-102", "13-1047", "21-1047", "23-1" };

		private LoggingHelper m_log = new LoggingHelper("DPSFormManageOrdersController");
		private ArrayList m_alarms = new ArrayList();
		private Dictionary<string, bool> m_printerReleaseList = new Dictionary<string, bool>();
		private static AlarmSoundHelper _sound;

		public FormManageOrdersController(Navigator navigator) : base(navigator)
		{
		}

		#region Queues

		public DPSOrderView OrderView
		{
			get { return State.Contains(cStateOrderView) ? (DPSOrderView)State[cStateOrderView] : DPSOrderView.ActiveQ; }
			set { State[cStateOrderView] = value; }
		}

		public DPSOrderCollection GetOrders()
		{
			DPSOrderCollection orders = State[cStateOrders] as DPSOrderCollection;
			if (orders == null)
			{
				orders = new DPSOrderCollection();
				State[cStateOrders] = orders;
				// the order status collection's events keep the active queue up to date while it is shown
				State[cStateActiveOrderHelper] = new ActiveOrderHelper(orders);
			}
			return orders;
		}

		public void EnteringForm()
		{
		}

		/// <summary>Reads the shown queue from the database.</summary>
		public void UpdateCollections()
		{
			DPSOrderCollection orders = GetOrders();
			switch (OrderView)
			{
				case DPSOrderView.CompleteQ:
					orders.GetCompleteCollection();
					break;
				case DPSOrderView.NetworkQ:
					orders.GetNetworkCollection();
					break;
				case DPSOrderView.PickupQ:
					orders.GetPickupCollection();
					break;
				default:
					orders.GetActiveCollection();
					break;
			}
		}

		public void RefreshCollection()
		{
			UpdateCollections();
		}

		public void NavigateView(DPSOrderView eView)
		{
			OrderView = eView;
			switch (eView)
			{
				case DPSOrderView.CompleteQ:
					Navigate("completed");
					break;
				case DPSOrderView.NetworkQ:
					Navigate("network");
					break;
				case DPSOrderView.PickupQ:
					Navigate("pickup");
					break;
				default:
					Navigate("active");
					break;
			}
		}

		public int GetOrderCount()
		{
			return GetOrders().Count;
		}

		public DPSOrderInfo GetOrderInfo(int nOrder)
		{
			return GetOrders()[nOrder];
		}

		public DPSOrderInfo GetActiveOrderInfoByID(int nOrderID)
		{
			return GetOrders().GetOrderByID(nOrderID);
		}

		public void SortCollection(DPSSortFields eField, bool bAscending)
		{
			GetOrders().SortCollection(eField, bAscending);
		}

		public DPSSortFields SortField
		{
			get { return GetOrders().SortField; }
		}

		public DPSTimeFields TimeField
		{
			get { return GetOrders().TimeField; }
			set { GetOrders().TimeField = value; }
		}

		/// <summary>Reads the queue again; the gifting filter keeps the orders with a photo-gift product.</summary>
		public void FilterCollection(DPSDisplayFilter eFilter)
		{
			UpdateCollections();
			if (eFilter != DPSDisplayFilter.GiftingOrders)
				return;
			DPSOrderCollection orders = GetOrders();
			for (int nOrder = orders.Count - 1; nOrder >= 0; --nOrder)
			{
				bool bGifting = false;
				if (orders[nOrder].Products != null)
				{
					foreach (DPSProductInfo product in orders[nOrder].Products)
						bGifting |= product.IsGifting;
				}
				if (!bGifting)
					orders.RemoveAt(nOrder);
			}
		}

		public void UpdateEstimatedCompletionTimes()
		{
			GetOrders().UpdateEstimatedCompletionTimes();
		}

		public DateTime GetNextAvailablePickupTime()
		{
			return DateTime.Now;
		}

		#endregion

		#region Order actions

		public void DeleteBtnClicked(int nOrder)
		{
			GetOrders().DeleteOrder(nOrder);
		}

		public void ClaimBtnClicked(int nOrder)
		{
			GetOrders().ClaimNetworkOrder(nOrder);
		}

		public void ReleaseBtnClicked(int nOrder)
		{
			GetOrders().ReleaseNetworkOrder(nOrder);
		}

		public void PickupBtnClicked(int nOrder)
		{
			GetOrders().OrderPickedUp(nOrder);
		}

		/// <summary>Shows the order's details (navigate value "details"; the order's ID in the state).</summary>
		public void DetailsBtnClicked(int nOrder)
		{
			State[cStateOrderDetailsID] = GetOrderInfo(nOrder).OrderID;
			Navigate("details");
		}

		public bool EnableDetailsButton(int nOrder)
		{
			return GetOrderInfo(nOrder).CanDisplayDetails;
		}

		public void TopQueueBtnClicked(int nOrder)
		{
			m_log.LogInfo("No lab manager: order {0} keeps its place in the queue.", GetOrderInfo(nOrder).OrderNumber);
		}

		public bool ShowMakeoverBtn(int nOrder)
		{
			return false;
		}

		public bool EnableMakeoverBtn(int nOrder)
		{
			return false;
		}

		public void MakeOverBtnClicked(int nOrder)
		{
			StartOrderFromCompleted(nOrder);
		}

		/// <summary>A new order from a completed one is entered in the enter-order task.</summary>
		public void StartOrderFromCompleted(int nOrder)
		{
			State[cStateOrderDetailsID] = GetOrderInfo(nOrder).OrderID;
			SwitchTasks(DPSTask.DPSEnterOrder);
		}

		public void CancelOrderFromCompleted()
		{
			State.Remove(cStateOrderDetailsID);
		}

		public bool ShowPrintLabelBtn()
		{
			return false;
		}

		public string PrintLabelBtnLabel()
		{
			return "FormManageOrders.btnPrintLabel";
		}

		public bool EnablePrintLabelBtn(int nOrder)
		{
			return GetOrderInfo(nOrder).CanPrintLabel;
		}

		public void PrintLabelBtnClicked(int nOrder)
		{
			m_log.LogInfo("No label printer: no label for order {0}.", GetOrderInfo(nOrder).OrderNumber);
		}

		public bool ShowPrintInvoiceBtn()
		{
			return false;
		}

		public bool EnablePrintInvoiceBtn(int nOrder)
		{
			return false;
		}

		public void PrintInvoiceBtnClicked(int nOrder)
		{
			m_log.LogInfo("No invoice printer: no invoice for order {0}.", GetOrderInfo(nOrder).OrderNumber);
		}

		public bool ShowGiftingBtn()
		{
			return false;
		}

		public bool EnableNetworkBtn
		{
			get { return false; }
		}

		/// <summary>The receipt of a completed order is offered while the receipt printer is on (ReceiptSettings PrinterEnabled).</summary>
		public bool ShowPrintReceiptBtn()
		{
			return Velneto.PM.AppObjects.ReceiptSettingHelper.PrinterEnabled;
		}

		public bool EnablePrintReceiptBtn(int nOrder)
		{
			return nOrder >= 0 && nOrder < GetOrderCount() && GetOrderInfo(nOrder).OrderComplete;
		}

		public void PrintReceiptBtnClicked(int nOrderID)
		{
			new Velneto.PM.OrderManagementSupport.OmCompletedOrderReceiptPrinter(new ArrayList(new int[] { nOrderID })).PrintReceipt();
		}

		/// <summary>A private completed order is locked again each time the completed queue is shown (its PIN opens it).</summary>
		public void ResetPrivacyOnCompletedCollection()
		{
			if (OrderView != DPSOrderView.CompleteQ)
				return;
			bool bPrivacy = Velneto.RetailPlatform.Config.Cfg.GetBool("CompletedOrderPrivacySettings\\", "IsEnabled", false);
			foreach (DPSOrderInfo order in GetOrders())
				order.IsOrderPrivate = bPrivacy && !string.IsNullOrEmpty(order.CompletedOrderPin);
		}

		/// <summary>The lists show their texts again in the new language.</summary>
		public void LanguageChanged()
		{
			GetOrders().RefreshRequired = true;
		}

		/// <summary>Tells the status light whether orders are in production.</summary>
		public void CheckActiveOrdersExist()
		{
			Velneto.PM.AppObjects.StatusLightSupport.Instance.OrderFulfillmentInProgress = OrderStatusHelper.Instance.AnyActiveOrders();
		}

		#endregion

		#region Simple mode (search)

		/// <summary>Whether the simple mode's queues show the orders.</summary>
		public bool SimpleMode
		{
			get { return State.Contains(cStateSimpleMode) && (bool)State[cStateSimpleMode]; }
			set { State[cStateSimpleMode] = value; }
		}

		/// <summary>The text the simple queues search the orders for ("" none).</summary>
		public string SearchString
		{
			get { return State[cStateSearchString] as string ?? ""; }
			set { State[cStateSearchString] = value ?? ""; }
		}

		/// <summary>True from a search until it is cleared: the queue, read again, keeps the orders found.</summary>
		public bool UseSearchString
		{
			get { return State.Contains(cStateUseSearch) && (bool)State[cStateUseSearch]; }
		}

		/// <summary>
		/// Keeps the orders of the queue whose order number, customer's name, phone or e-mail holds the text (any case);
		/// the queue is read from the database first when asked.
		/// </summary>
		public void FindOrders(string strSearch, bool bReadQueue)
		{
			if (bReadQueue)
				UpdateCollections();
			State[cStateUseSearch] = true;
			string strFind = (strSearch ?? "").Trim().ToUpperInvariant();
			DPSOrderCollection orders = GetOrders();
			for (int nOrder = orders.Count - 1; nOrder >= 0; --nOrder)
			{
				DPSOrderInfo order = orders[nOrder];
				string strOrder = string.Join("\n", new string[] { order.OrderNumber, order.FirstName, order.LastName,
					order.FirstName + " " + order.LastName, order.PhoneNumber, order.EmailAddress }).ToUpperInvariant();
				if (strOrder.IndexOf(strFind, StringComparison.Ordinal) < 0)
					orders.RemoveAt(nOrder);
			}
		}

		/// <summary>Ends the search: the queue shows all its orders again.</summary>
		public void ClearSearch()
		{
			State[cStateUseSearch] = false;
			SearchString = "";
			UpdateCollections();
		}

		/// <summary>The helper that keeps the active queue up to date (its order deleted event tells of completed orders).</summary>
		public ActiveOrderHelper GetActiveOrderHelper()
		{
			GetOrders();
			return State[cStateActiveOrderHelper] as ActiveOrderHelper;
		}

		#endregion

		#region Lab manager (fulfillment steps, printers, alarms)

		/// <summary>
		/// Whether the poster column's button asks to confirm the poster media rather than releasing: with more than one
		/// poster column or when the media size is asked for.
		/// </summary>
		public bool NeedConfirmButtonNotRelease(ColumnInfo columnInfo)
		{
			if (columnInfo == null || string.IsNullOrEmpty(columnInfo.PosterLP))
				return false;
			return PosterLPHelper.HowManyPosterColumns > 1 || PromptForMediaSize(columnInfo);
		}

		/// <summary>The poster media of the order queued on the column's poster device: none without a lab manager.</summary>
		public string GetQueuedPosterProductForColumn(DPSOrderInfo order, ColumnInfo columnInfo, ref string strType)
		{
			return "";
		}

		/// <summary>Whether the order's CD or DVD is being written (the DVD order the status events started).</summary>
		public bool IsCDorDVDWriting(int nOrderID)
		{
			return nOrderID == StartedDVDOrderID;
		}

		/// <summary>
		/// Whether an alarm holds the order for the column's release: an alarm of the order whose number is the column's
		/// release alarm, raised by one of the column's tasks (on a printer whose output is released) or by no task.
		/// </summary>
		public bool IsOrderWaitingRelease(int nOrderID, ColumnInfo columnInfo)
		{
			if (columnInfo == null)
				return false;
			foreach (ALARMOBJECTSLib.IEpxAlarm alarm in m_alarms)
			{
				object orderID = alarm.get_value(ALARM_ORDER_ID_NAME);
				if (!(orderID is int) || (int)orderID != nOrderID)
					continue;
				string strTask = AlarmTask(alarm);
				if (strTask.Length > 0)
				{
					if (!columnInfo.HasTask(strTask))
						continue;
					if (!PrinterNeedsRelease(alarm.get_value(ALARM_PRINTER_DESC_NAME) as string ?? ""))
						return false;
				}
				if (columnInfo.ReleaseAlarm.Equals(AlarmNumber(alarm)))
					return true;
			}
			return false;
		}

		/// <summary>Whether one of the column's tasks is executing for an order of the queue.</summary>
		public bool CheckIfColumnActive(ColumnInfo columnInfo)
		{
			if (columnInfo == null)
				return false;
			foreach (DPSOrderInfo order in GetOrders())
			{
				if (order.Tasks == null)
					continue;
				foreach (TaskInfo task in columnInfo.Tasks)
				{
					DPSOrderTaskInfo orderTask = order.Tasks[task.m_strTaskName] as DPSOrderTaskInfo;
					if (orderTask != null && orderTask.State == EPXRECIPELib.EpxTaskState.EpxTaskExecuting)
						return true;
				}
			}
			return false;
		}

		public GenericStatusInfo GetGenericStatus(int orderId, EPXORDERSTATUSLib.EpxGenericEventComponent eventComponent)
		{
			return null;
		}

		public int StartedDVDOrderID
		{
			get { return -1; }
		}

		public int CapturingOrderID
		{
			get { return -1; }
		}

		public void ApproveOrder(int nOrder)
		{
			m_log.LogInfo("No lab manager: order {0} is not approved.", GetOrderInfo(nOrder).OrderNumber);
		}

		public void TransitionOrder(int nOrder, ColumnInfo columnInfo)
		{
			m_log.LogInfo("No lab manager: order {0} is not moved on.", GetOrderInfo(nOrder).OrderNumber);
		}

		public void EditOrder(int nOrder)
		{
			DetailsBtnClicked(nOrder);
		}

		public bool IsOutputDevicePaused(string strDevice)
		{
			return false;
		}

		public bool PrinterNeedsRelease(string strPrinter)
		{
			bool bRelease;
			return m_printerReleaseList.TryGetValue(strPrinter, out bRelease) && bRelease;
		}

		public Dictionary<string, bool> PrinterReleaseList
		{
			get { return m_printerReleaseList; }
		}

		public string GetOutputLocation(DPSOrderInfo order, ColumnInfo columnInfo)
		{
			return "";
		}

		public bool FindTransition(DPSOrderInfo order, ColumnInfo column,
			out LABMANAGERSERVICELib.RpLmFulfillmentStep lmStep,
			out LABMANAGERSERVICELib.RpLmFulfillmentState lmState)
		{
			lmStep = LABMANAGERSERVICELib.RpLmFulfillmentStep.kRpLmFulfillmentStepNone;
			lmState = default(LABMANAGERSERVICELib.RpLmFulfillmentState);
			return false;
		}

		public bool PromptForMediaSize(ColumnInfo columnInfo)
		{
			return false;
		}

		public void SetPosterMediaSize(PrinterConfigurationHelper.PosterRollWidth ePaperSize, ColumnInfo columnInfo)
		{
			m_log.LogInfo("Poster media size {0} for column {1}.", ePaperSize, columnInfo);
		}

		public ArrayList Alarms
		{
			get { return m_alarms; }
		}

		public void ClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			m_alarms.Remove(alarm);
		}

		public void ClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm, int nResponceChoice)
		{
			m_log.LogInfo("Alarm {0} cleared (response {1}).", AlarmNumber(alarm), nResponceChoice);
			ClearAlarm(alarm);
		}

		/// <summary>The alarm's number (its ID string, e.g. "14-102").</summary>
		public string AlarmNumber(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			return alarm.get_value(ALARM_NUMBER_NAME) as string;
		}

		/// <summary>The production task that raised the alarm; "" for an alarm of no task, valid for any column.</summary>
		public string AlarmTask(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			return alarm.get_value(ALARM_PFW_TASK_NAME) as string ?? "";
		}

		/// <summary>The alarms the queues hold until their order is finished: prints, CD, DVD and all prints finished.</summary>
		public bool ShouldIHandleThisAlarm(string strAlarmNumber)
		{
			return Array.IndexOf(FINISH_ALARM_IDS, strAlarmNumber) >= 0;
		}

		/// <summary>The sound of incoming network orders (AlarmSound\Settings\NetworkOrderAlarms).</summary>
		private static AlarmSoundHelper Sound
		{
			get
			{
				if (_sound == null)
					_sound = new AlarmSoundHelper(@"AlarmSound\Settings\NetworkOrderAlarms");
				return _sound;
			}
		}

		public bool QuietAlarmVisible
		{
			get { return Sound.IsEnabled; }
		}

		public bool QuietAlarmEnabled
		{
			get { return Sound.IsSoundActive; }
		}

		public void QuietAlarm()
		{
			Sound.Quiet();
		}

		public void StopSound(string strAlarm)
		{
			Sound.StopSound(strAlarm);
		}

		public void StartSound(string strAlarm)
		{
			Sound.StartSound(strAlarm);
		}

		#endregion
	}
}
