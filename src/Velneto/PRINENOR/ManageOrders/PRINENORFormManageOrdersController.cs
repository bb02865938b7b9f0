/*
 * Adapts the DPS manage-orders form controller to the PRINENOR form base: nearly every member
 * forwards to an owned FormManageOrdersController, while the network button, makeover button and
 * auto-navigation are switched off or do nothing here. EnteringForm is the call a form makes on
 * each visit; it runs one-time initialisation, prepares printer support in the Basic view and
 * starts a process-wide timer that drives status lights. The timer and the controller it queries
 * are static, so all instances share one timer. The timer handler reads the order count from
 * whichever instance most recently entered the Basic view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.ApplicationBlocks.UIProcess;
using ALARMOBJECTSLib;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.PRINENOR.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PRINENOR.ManageOrders
{
    public partial class PRINENORFormManageOrdersController : PRINENORFormBaseController, FormManageOrdersBase.IController
    {
        /// <summary>
        /// Created in the constructor with the same navigator; the order, alarm, printer and view
        /// state that the properties below expose all live here, so this class keeps none of its
        /// own apart from the init flag and the status light statics.
        /// </summary>
        private FormManageOrdersController _DPSController;
        /// <summary>
        /// Set at the end of the first EnteringForm so that the initial order fetch and
        /// InitRetailWorkers run once per instance.
        /// </summary>
        protected bool _bInited;
        private LoggingHelper _log = new LoggingHelper("PRINENORFormManageOrdersController");

        public PRINENORFormManageOrdersController(Navigator navigator) : base(navigator)
        {
            _DPSController = new FormManageOrdersController(navigator);
        }

        public DPSOrderView OrderView { get { return _DPSController.OrderView; } set { _DPSController.OrderView = value; } }
        public DPSSortFields SortField { get { return _DPSController.SortField; } }
        /// <summary>
        /// Always false, so the network button stays disabled whatever the inner controller would
        /// report.
        /// </summary>
        public bool EnableNetworkBtn
        {
            get
            {
                return false;
            }
        }
        public Dictionary<string, bool> PrinterReleaseList { get { return _DPSController.PrinterReleaseList; } }
        public ArrayList Alarms { get { return _DPSController.Alarms; } }
        public void AddAlarm(ALARMOBJECTSLib.IEpxAlarm alarmObject)
        {
            _DPSController.AddAlarm(alarmObject);
        }
        public string AlarmNumber(ALARMOBJECTSLib.IEpxAlarm alarm) { return _DPSController.AlarmNumber(alarm); }
        public int AlarmOrderID(ALARMOBJECTSLib.IEpxAlarm alarm) { return _DPSController.AlarmOrderID(alarm); }
        public string AlarmPrinter(ALARMOBJECTSLib.IEpxAlarm alarm) { return _DPSController.AlarmPrinter(alarm); }
        public string AlarmTask(ALARMOBJECTSLib.IEpxAlarm alarm) { return _DPSController.AlarmTask(alarm); }
        public void ApproveOrder(int nOrder)
        {
            _DPSController.ApproveOrder(nOrder);
        }
        public int AutoClearDelay(string strAlarmNumber) { return _DPSController.AutoClearDelay(strAlarmNumber); }
        public void ClaimBtnClicked(int nOrder)
        {
            _DPSController.ClaimBtnClicked(nOrder);
        }
        public void ClearAlarm(ALARMOBJECTSLib.IEpxAlarm alarm, int nResponceChoice)
        {
            _DPSController.ClearAlarm(alarm, nResponceChoice);
        }
        public void ClearButtonAlarm(DPSOrderInfo orderInfo, ColumnInfo columnInfo, string buttonAlarm, int nResponceChoice)
        {
            _DPSController.ClearButtonAlarm(orderInfo, columnInfo, buttonAlarm, nResponceChoice);
        }
        public bool ClerkAppNotifyAssembly(DPSOrderInfo orderInfo, ColumnInfo columInfo, string msgTag)
        {
            return _DPSController.ClerkAppNotifyAssembly(orderInfo, columInfo, msgTag);
        }
        public bool ClerkAppNotifyOrderComplete(DPSOrderInfo orderInfo, ColumnInfo columInfo, string msgTag)
        {
            return _DPSController.ClerkAppNotifyOrderComplete(orderInfo, columInfo, msgTag);
        }
        public void DeleteBtnClicked(int nOrder)
        {
            _DPSController.DeleteBtnClicked(nOrder);
        }
        public void DetailsBtnClicked(int nOrder)
        {
            _DPSController.DetailsBtnClicked(nOrder);
        }
        public bool EnableDetailsButton(int nOrder) { return _DPSController.EnableDetailsButton(nOrder); }
        public void EnteringForm()
        {
            _log.LogInfo("Entering Form");
            // First entry only. Orders are fetched here only if the view is Basic at that moment;
            // because the flag is set either way, a first entry in another view means this fetch
            // never happens for this instance.
            if (!_bInited)
            {
                if (OrderView == DPSOrderView.Basic)
                    GetOrders();
                _DPSController.InitRetailWorkers();
                _bInited = true;
            }
            // Unlike the block above, this runs on every entry while the view is Basic, not just
            // the first.
            if (DPSOrderView.Basic == OrderView)
                _DPSController.InitPrinterSupport();

            if (DPSOrderView.Basic == OrderView)
            {
                // Static, so the timer handler always queries the latest instance to enter the
                // Basic view, even if a different instance created the timer.
                _associatedController = this;
                // The timer is created only when none exists yet and a status light device is
                // reported available; with no device, nothing is created and a later entry checks
                // again.
                if (_timerStatusLight == null && StatusLightSupport.Instance.StatusLightDeviceIsAvailable)
                {
                    try
                    {
                        _timerStatusLight = new System.Timers.Timer();
                        _timerStatusLight.Elapsed += OnStatusLightTimerEvent;
                        // System.Timers.Timer intervals are in milliseconds; a configured value of
                        // zero or below falls back to 5000, that is five seconds.
                        double nStatusTimerInterval = Velneto.RetailPlatform.Config.Cfg.GetDouble("DPSManageOrders", "StatusLightUpdateInterval");
                        if (nStatusTimerInterval <= 0)
                            nStatusTimerInterval = 5000;
                        _timerStatusLight.Interval = nStatusTimerInterval;
                        _timerStatusLight.Start();
                    }
                    catch (Exception exc)
                    {
                        // The exception is logged and not rethrown, so entering the form still
                        // completes and only the status light updates are lost. If the timer
                        // object was already assigned before the failure, later entries skip setup
                        // because the field is no longer null.
                        _log.LogErr("An error occurred while setting up the status light timer. {0}", exc);
                    }
                }
            }
        }
        public void FilterCollection(DPSDisplayFilter eFilter) { _DPSController.FilterCollection(eFilter); }
        public DPSOrderInfo GetActiveOrderInfoByID(int nOrderID) { return _DPSController.GetActiveOrderInfoByID(nOrderID); }
        public string GetPaymentMethod(int orderID) { return _DPSController.GetPaymentMethod(orderID); }
        public int GetOrderCount() { return _DPSController.GetOrderCount(); }
        public DPSOrderInfo GetOrderInfo(int nOrder) { return _DPSController.GetOrderInfo(nOrder); }
        public void GetOrderPrintingState(DPSOrderInfo order, ColumnInfo columnInfo, out bool bQueued, out bool bActive)
        { _DPSController.GetOrderPrintingState(order, columnInfo, out bQueued, out bActive); }
        public DPSOrderCollection GetOrders() { return _DPSController.GetOrders(); }
        public string GetOutputLocation(DPSOrderInfo order, ColumnInfo columnInfo) { return _DPSController.GetOutputLocation(order, columnInfo); }
        public bool IsCDorDVDWriting(int nOrderID) { return _DPSController.IsCDorDVDWriting(nOrderID); }
        public bool IsDelayedAutoClearAlarm(string strAlarmNumber) { return _DPSController.IsDelayedAutoClearAlarm(strAlarmNumber); }
        public bool IsOrderWaitingRelease(int nOrderID, ColumnInfo columnInfo) { return _DPSController.IsOrderWaitingRelease(nOrderID, columnInfo); }
        public bool IsOutputDevicePaused(string strDevice) { return _DPSController.IsOutputDevicePaused(strDevice); }
        public void LanguageChanged() { _DPSController.LanguageChanged(); }
        /// <summary>
        /// Intentionally empty, consistent with ShowMakeoverBtn always returning false so the
        /// button is never offered.
        /// </summary>
        public void MakeOverBtnClicked(int nOrder)
        {
        }
        public void NavigateView(DPSOrderView eView) { _DPSController.NavigateView(eView); }
        public bool PrinterNeedsRelease(string strPrinter) { return _DPSController.PrinterNeedsRelease(strPrinter); }
        public void ReleaseBtnClicked(int nOrder)
        {
            _DPSController.ReleaseBtnClicked(nOrder);
        }
        public void ResetPrivacyOnCompletedCollection() { _DPSController.ResetPrivacyOnCompletedCollection(); }
        public bool ShouldIHandleThisAlarm(string strAlarmNumber) { return _DPSController.ShouldIHandleThisAlarm(strAlarmNumber); }
        public bool ShowMakeoverBtn(int nOrder) { return false; }
        public void SortCollection(DPSSortFields eField, bool bAscending) { _DPSController.SortCollection(eField, bAscending); }
        public DPSTimeFields TimeField { get { return _DPSController.TimeField; } set { _DPSController.TimeField = value; } }
        public void UpdateCollections()
        {
            _DPSController.UpdateCollections();
        }
        public void CheckActiveOrdersExist() { _DPSController.CheckActiveOrdersExist(); }
        public string PickupOrderBtnLabel { get { return _DPSController.PickupOrderBtnLabel; } }
        public string ReadyForPickupTabLabel { get { return _DPSController.ReadyForPickupTabLabel; } }
        /// <summary>
        /// Does nothing here; no auto-navigation is performed for this form.
        /// </summary>
        public void CheckForAutoNavigation()
        {
        }
        /// <summary>
        /// Static and therefore shared by every instance; it is created in EnteringForm and not
        /// stopped or cleared anywhere in this class.
        /// </summary>
        private static System.Timers.Timer _timerStatusLight = null;
        private static PRINENORFormManageOrdersController _associatedController = null;

        #region LockingObjects
        /// <summary>
        /// Serialises timer ticks: System.Timers.Timer raises Elapsed on thread-pool threads and
        /// can raise it again while an earlier tick is still running, so without the lock two ticks
        /// could set ActiveOrdersExist and refresh the lights at the same time.
        /// </summary>
        private static Object _statusLightLockObj = new Object();
        #endregion

        #region ClassMemberEventHandlers
        // This event will be sent to all StatusLight Devices periodically.
        private void OnStatusLightTimerEvent(Object myObject,
                                             System.Timers.ElapsedEventArgs myEventArgs)
        {
            lock (_statusLightLockObj)
            {
                DateTime startTime = DateTime.Now;

                // Any count above zero sets the flag; a count of zero, such as an empty
                // collection, clears it. The count comes from _associatedController, which
                // EnteringForm sets before starting the timer.
                if (_associatedController.GetOrderCount() > 0)
                {
                    Trace.WriteLine("OnStatusLightTimerEvent: set active orders available value = True");
                    StatusLightHelper.Instance.ActiveOrdersExist = true;
                }
                else
                {
                    Trace.WriteLine("OnStatusLightTimerEvent: set active orders available value = False");
                    StatusLightHelper.Instance.ActiveOrdersExist = false;
                }

                // Refresh statuslights in this thread.
                StatusLightHelper.Instance.UpdateStatusLights();

                // Measured inside the lock, so the traced time covers the order count and the
                // UpdateStatusLights call but not any time spent waiting for an earlier tick.
                TimeSpan processingTime = DateTime.Now - startTime;
                Trace.WriteLine(String.Format("OnStatusLightTimerEvent: processing took {0} seconds.",
                                processingTime.TotalSeconds));
            }
        }
        #endregion
    }
}
