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
		private const string ALARM_MEDIA_ID_NAME = "MediaID";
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

		public virtual void EnteringForm()
		{
		}

		/// <summary>Starts what keeps the queues current: the order collection and its order status listener.</summary>
		public void InitRetailWorkers()
		{
			GetOrders();
		}

		/// <summary>
		/// Reads which printers hold their output until it is released: none here (no print server reports a
		/// printer's release setting), so the release list starts empty.
		/// </summary>
		public void InitPrinterSupport()
		{
			m_printerReleaseList.Clear();
		}

		/// <summary>The text key of the pickup button.</summary>
		public string PickupOrderBtnLabel
		{
			get { return "FormManageOrders.lblPickup"; }
		}

		/// <summary>The text key of the ready-for-pickup queue's tab.</summary>
		public string ReadyForPickupTabLabel
		{
			get { return "FormManageOrders.lblPickupQ"; }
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

		public virtual void ClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm, int nResponceChoice)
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

		/// <summary>The order the alarm was raised for; -1 for an alarm of no order.</summary>
		public int AlarmOrderID(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			object orderID = alarm.get_value(ALARM_ORDER_ID_NAME);
			return orderID is int ? (int)orderID : -1;
		}

		/// <summary>The description of the printer that raised the alarm; "" for an alarm of no printer.</summary>
		public string AlarmPrinter(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			return alarm.get_value(ALARM_PRINTER_DESC_NAME) as string ?? "";
		}

		/// <summary>The media the alarm asks to confirm (its media id: 52 the Brilanix 2 inch cube); -1 for none.</summary>
		public int AlarmMediaID(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			object mediaID = alarm.get_value(ALARM_MEDIA_ID_NAME);
			return mediaID is int ? (int)mediaID : -1;
		}

		/// <summary>Holds the alarm until the queue's release clears it.</summary>
		public void AddAlarm(ALARMOBJECTSLib.IEpxAlarm alarmObject)
		{
			if (!m_alarms.Contains(alarmObject))
				m_alarms.Add(alarmObject);
		}

		/// <summary>
		/// Clears the alarm the column's release button stands for: the order's alarm of one of the column's release
		/// alarm numbers (comma separated), raised by one of the column's tasks or by no task.
		/// </summary>
		public void ClearButtonAlarm(DPSOrderInfo orderInfo, ColumnInfo columnInfo, string buttonAlarm, int nResponceChoice)
		{
			if (orderInfo == null || columnInfo == null || string.IsNullOrEmpty(buttonAlarm))
				return;
			string[] alarmNumbers = buttonAlarm.Split(',');
			foreach (ALARMOBJECTSLib.IEpxAlarm alarm in m_alarms)
			{
				string strTask = AlarmTask(alarm);
				if (strTask.Length > 0 && !columnInfo.HasTask(strTask))
					continue;
				if (AlarmOrderID(alarm) == orderInfo.OrderID && Array.IndexOf(alarmNumbers, AlarmNumber(alarm)) >= 0)
				{
					ClearAlarm(alarm, nResponceChoice);
					return;
				}
			}
			m_log.LogInfo("No alarm {0} of order {1} to clear.", buttonAlarm, orderInfo.OrderNumber);
		}

		/// <summary>
		/// Whether the station clears the alarm by itself after a delay (DPSManageOrders\DelayedAutoClearAlarms: the
		/// alarm number and its delay in seconds); none is set here.
		/// </summary>
		public bool IsDelayedAutoClearAlarm(string strAlarmNumber)
		{
			return AutoClearDelay(strAlarmNumber) > 0;
		}

		public int AutoClearDelay(string strAlarmNumber)
		{
			return Velneto.RetailPlatform.Config.Cfg.GetInt(@"DPSManageOrders\DelayedAutoClearAlarms", strAlarmNumber, 0);
		}

		/// <summary>
		/// Whether each printer order's prints are printing or waiting for their turn: the order's print tasks of the
		/// column (PrintAll...: waiting on their thread is queued, active is printing) and wait tasks (Wait...: waiting on
		/// their thread or active is releasing).
		/// </summary>
		public void GetOrderPrintingState(DPSOrderInfo order, ColumnInfo columnInfo, out bool bQueued, out bool bActive)
		{
			bQueued = false;
			bActive = false;
			if (order == null || columnInfo == null || order.Tasks == null)
				return;
			foreach (TaskInfo pfwTask in columnInfo.Tasks)
			{
				DPSOrderTaskInfo task = order.Tasks[pfwTask.m_strTaskName] as DPSOrderTaskInfo;
				if (task == null)
					continue;
				if (task.Name.StartsWith("PrintAll"))
				{
					if (task.State == EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateWaitingOnThread)
						bQueued = true;
					else if (task.State == EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateActive)
						bActive = true;
				}
				else if (task.Name.StartsWith("Wait"))
				{
					if (task.State == EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateWaitingOnThread
						|| task.State == EPXRECIPELib.EpxTaskState.kEpxRecipeTaskStateActive)
						bActive = true;
				}
			}
		}

		/// <summary>How the order was paid (the order's PaymentMethod: "Paid@Kiosk" paid at the kiosk); "" if not known.</summary>
		public string GetPaymentMethod(int orderID)
		{
			try
			{
				Velneto.RetailPlatform.BusinessObjects.IRow order = (Velneto.RetailPlatform.BusinessObjects.IRow)
					new Velneto.RetailPlatform.BusinessObjects.BOFactory().GetBO("Order", orderID, true);
				return order["PaymentMethod"] as string ?? "";
			}
			catch (Exception ex)
			{
				m_log.LogWarn("No payment method of order {0}. {1}", orderID, ex.Message);
				return "";
			}
		}

		/// <summary>The paper the alarm asks to load: named by the printer that raised it.</summary>
		public string GetAlarmPaperString(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			return AlarmPrinter(alarm);
		}

		/// <summary>The animation that shows how to load the cut sheet canvas the alarm asks for.</summary>
		public string GetCutSheetCanvasAnimationVideo(ALARMOBJECTSLib.IEpxAlarm alarm)
		{
			return "FormLoadPaperDialog.CutSheetCanvas";
		}

		/// <summary>
		/// Tells the clerk app that the order's prints of the column wait to be assembled (the message of the text key),
		/// where clerk notifications are on (enabler SendClerkNotifications, none here); whether it was sent.
		/// </summary>
		public bool ClerkAppNotifyAssembly(DPSOrderInfo orderInfo, ColumnInfo columInfo, string msgTag)
		{
			Velneto.PM.AppObjects.ClerkNotificationHelper clerk = Velneto.PM.AppObjects.ClerkNotificationHelper.Instance;
			if (!clerk.IsNotificationFeatureEnabled()
				|| !clerk.IsNotificationTypeEnabled(Velneto.PM.AppObjects.ClerkNotificationHelper.NotificationType.AssemblyRequired))
				return false;
			string product = columInfo == null ? "" : Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(columInfo.LabelKey);
			string order = orderInfo == null ? "" : orderInfo.OrderNumber;
			return clerk.SendAssemblyRequiredEvent(product, order, Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(msgTag))
				== Velneto.PM.AppObjects.CommunicationCommandResult.NoError;
		}

		/// <summary>Tells the clerk app that the order is complete, where clerk notifications are on; whether it was sent.</summary>
		public bool ClerkAppNotifyOrderComplete(DPSOrderInfo orderInfo, ColumnInfo columInfo, string msgTag)
		{
			Velneto.PM.AppObjects.ClerkNotificationHelper clerk = Velneto.PM.AppObjects.ClerkNotificationHelper.Instance;
			if (orderInfo == null || !clerk.IsNotificationFeatureEnabled()
				|| !clerk.IsNotificationTypeEnabled(Velneto.PM.AppObjects.ClerkNotificationHelper.NotificationType.OrderComplete))
				return false;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters["OrderNumber"] = orderInfo.OrderNumber;
			return clerk.SendClerkActionEvent(Velneto.PM.AppObjects.ClerkNotificationHelper.NotificationType.OrderComplete, parameters,
				Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(msgTag)) == Velneto.PM.AppObjects.CommunicationCommandResult.NoError;
		}

		/// <summary>The biometric ID photo button is offered where the retailer offers biometric ID photos.</summary>
		public bool ShowBiometricIDBtn
		{
			get { return Velneto.PM.AppObjects.ManualBiometricIDHelper.Instance.BiometricIDEnabled; }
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
