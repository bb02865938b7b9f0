/*
 * Runs the kiosk's output-progress screen for one order. It decides whether the screen is shown,
 * passes order-monitor, output-status, print-count and device-alarm notifications to the form as
 * events, and answers alarms for the user. The alarm state is static because ForwardAlarmRaised
 * can arrive before any controller exists: such alarms are queued in _alarms, marked pending, and
 * replayed by EnteringForm once _instance is set. ShouldShowForm fills _orderId and the product
 * tally, and HookedUp relies on the _oph helper that EnteringForm obtains. DoEnd undoes the
 * subscriptions made by EnteringForm, HookedUp and CheckHostBusyStatus and clears _instance.
 * Timeout and start-over also run DoEnd, then cancel outstanding alarms and trim unfinished
 * products bound for user-loaded destinations.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.RBMSupport;

using ALARMOBJECTSLib;
using EPXORDERSTATUSLib;
using USBMONITORLib;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Media;
using RpFlowControllerRepeater2;
using System.Windows.Forms;

namespace Velneto.PM.Views.Checkout
{
    public partial class ControllerOutputProgress : KioskFormController,
                                            FormOutputProgress.IController4
    {
        /// <summary>
        /// Taken from the order monitor in EnteringForm. The _orderStatus_ handlers below take the
        /// signatures of its product-completed and generic-status callbacks.
        /// </summary>
        private IEpxOrderStatusCollection _orderStatus;
        /// <summary>
        /// Print-count tracker for the current order, taken from the task session. It is only
        /// created fresh when there is no session. HookedUp starts it and DoEnd stops it.
        /// </summary>
        private Velneto.PM.AppObjects.OrderProgressHelper _oph;

        /// <summary>
        /// Latest slot-to-order map from the host writer status helper. A value of -1 marks a slot
        /// with no active order.
        /// </summary>
        protected IDictionary<int, int> _authoringOnSlot;
        /// <summary>
        /// Fulfilment slots that the current order's CD, DVD or removable-disk products use,
        /// computed by FindSlotsNeeded.
        /// </summary>
        protected int[] _slotsNeeded;

        /// <summary>
        /// Set only once a HostBusy subscriber has actually been called, so that the event fires at
        /// most once per controller.
        /// </summary>
        protected bool _raisedBusy;

        static private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        /// <summary>
        /// Alarm that Respond acts on. It is static because alarms are forwarded through static
        /// methods, whether or not a controller instance exists.
        /// </summary>
        static private IEpxAlarm _lastAlarm;
        /// <summary>
        /// DVDType value read from the last DVD-load or low-media alarm. It is 0 when the alarm
        /// carries no readable value.
        /// </summary>
        static private int       _discType;
        /// <summary>
        /// True when an alarm for this order arrived while no controller was on screen.
        /// EnteringForm then raises _lastAlarm.
        /// </summary>
        static private bool      _alarmPending;
        /// <summary>
        /// Outstanding alarms for this order, with no duplicate references. The list is created on
        /// the first forwarded alarm and used as its own lock object.
        /// </summary>
        static private System.Collections.ArrayList _alarms;

        /// <summary>
        /// Ensures that the alarm monitor's AlarmCleared event is subscribed only once for the
        /// whole process.
        /// </summary>
        static private bool      _listeningForAlarmClears;
        /// <summary>
        /// Current low-media alarm, if any. It is cleared when the alarm monitor reports that alarm
        /// number cleared.
        /// </summary>
        static private IEpxAlarm _lowCDAlarm;

        /// <summary>
        /// Controller currently on screen, set by EnteringForm and nulled by DoEnd. The static
        /// alarm handlers forward events through it.
        /// </summary>
        static private ControllerOutputProgress _instance;

        /// <summary>
        /// True once CD, DVD, USB or floppy output activity has been seen. Order status updates
        /// then check the order's output tasks rather than waiting for the order to complete.
        /// </summary>
        static private bool _startedSyncOutputs;
        /// <summary>
        /// True while a render or floppy progress sequence is still short of its total.
        /// </summary>
        static private bool _isRendering = false;
        /// <summary>
        /// Makes OrderCompleted fire at most once for this controller, and blocks later status
        /// handling and satellite cancels.
        /// </summary>
        private bool _alreadyCompleted = false;
        /// <summary>
        /// Makes DoEnd run only once per HookedUp.
        /// </summary>
        private bool _alreadyEnded = false;

        protected int _orderId = -1;
        private const string PROPNAME_DVD_AUTHORING_PROGRESS = "DVDAuthoringProgress";
        /// <summary>
        /// When true, DoEnd skips its own "continue" navigation because timeout or start-over
        /// handling in the base class navigates instead.
        /// </summary>
        private bool _letBaseClassNav;

        /// <summary>
        /// Set once DelegatedCDOrderStarted has been dispatched to at least one subscriber.
        /// </summary>
        protected bool _raisedAuthoringStarted;

        /// <summary>
        /// Kept only when this controller itself turned USB front-port write protection off, so
        /// that LeavingForm turns it back on.
        /// </summary>
        protected MonitorClass _usbMonitor;
        /// <summary>
        /// Product counts for the current order, filled by ShouldShowForm.
        /// </summary>
        protected ProductTally _tally;


        // ADDITION
        public event FormOutputProgress.OutputProgressEventHandler CDsCompletedChanged;
        public event FormOutputProgress.OutputProgressEventHandler DVDsCompletedChanged;
        public event FormOutputProgress.OutputProgressEventHandler USBsCompletedChanged;
        public event FormOutputProgress.OutputProgressEventHandler FloppiesCompletedChanged;
        public event FormOutputProgress.OutputProgressEventHandler PrintsCompletedChanged;
        /// <summary>
        /// AlarmRaised passes the alarm the form should present, which is always _lastAlarm.
        /// AlarmCleared passes the alarm that the monitor reported cleared.
        /// </summary>
        public event FormOutputProgress.AlarmEventHandler         AlarmRaised;
        public event FormOutputProgress.AlarmEventHandler         AlarmCleared;
        public event FormOutputProgress.StatusMessageEventHandler StatusReceived;
        public event FormOutputProgress.DatalessEventHandler      OrderCompleted;
        public event FormOutputProgress.HostBusyHandler           HostBusy;
        public event FormOutputProgress.DatalessEventHandler      DelegatedProductFailed;
        public event FormOutputProgress.USBStatusEventHandler     USBStatus;

        public event EventHandler DelegatedCDOrderStarted;
        // ADDITION

        public ControllerOutputProgress(Navigator navigator) :
        base(navigator)
        {
        }

        /// <summary>
        /// The raise helpers below call an event only when it has subscribers. Each completed-count
        /// event passes the number done followed by the number ordered.
        /// </summary>
        private void RaiseCDsCompletedChanged(int ndone, int nordered) { if(CDsCompletedChanged != null) CDsCompletedChanged(ndone, nordered); }
        private void RaiseDVDsCompletedChanged(int ndone, int nordered) { if(DVDsCompletedChanged != null) DVDsCompletedChanged(ndone, nordered); }
        private void RaiseUSBsCompletedChanged(int ndone, int nordered) { if(USBsCompletedChanged != null) USBsCompletedChanged(ndone, nordered); }
        private void RaiseFloppiesCompletedChanged(int ndone, int nordered) { if(FloppiesCompletedChanged != null) FloppiesCompletedChanged(ndone, nordered); }
        private void RaisePrintsCompletedChanged(int ndone, int nordered) { if (PrintsCompletedChanged != null) PrintsCompletedChanged(ndone, nordered); }
        private void RaiseStatusReceived(string statustag) { if (StatusReceived != null) StatusReceived(statustag); }

        /// <summary>
        /// Resets the static output flag on every call, but the event itself fires at most once per
        /// controller because _alreadyCompleted latches true.
        /// </summary>
        private void RaiseOrderCompleted()
        {
            _startedSyncOutputs = false;
            if (!_alreadyCompleted)
            {
                _alreadyCompleted = true;
                if (OrderCompleted != null) OrderCompleted();
            }
        }

        private void RaiseAlarmRaised(IEpxAlarm alarm) { if (AlarmRaised != null) AlarmRaised(alarm); }
        private void RaiseAlarmCleared(IEpxAlarm alarm) { if (AlarmCleared != null) AlarmCleared(alarm); }

        // ADDITION
        private void RaiseHostBusy(int orderId)
        {
            // If no HostBusy subscriber exists yet, the flag stays false so a later call can still
            // raise the event.
            if (!_raisedBusy)
            {
                Logger.LogDebug("RaiseHostBusy --> Raising event for order ID: {0}.", orderId.ToString() );

                if ( HostBusy != null )
                {
                    _raisedBusy = true;
                    HostBusy(orderId);
                }
            }
        }

        /// <summary>
        /// Completion callback for the asynchronous calls made below. It ends the call only when
        /// the async state holds the EventHandler that was invoked, and does nothing otherwise.
        /// </summary>
        private void EventHandlerCallback(IAsyncResult ar)
        {
            if ( ar.AsyncState is EventHandler)
            {
                EventHandler handler = (EventHandler)ar.AsyncState;
                handler.EndInvoke(ar);
            }
        }

        private void RaiseDelegatedCDOrderStarted()
        {
            // Guarded like RaiseHostBusy: the flag is set only when subscribers exist, so an
            // earlier call with no listeners does not use up the single dispatch.
            if(!_raisedAuthoringStarted)
            {
                Logger.LogDebug("RaiseDelegatedCDOrderStarted --> Enter.");

                if (DelegatedCDOrderStarted == null) return;

                _raisedAuthoringStarted = true;

                foreach (EventHandler handler in DelegatedCDOrderStarted.GetInvocationList())
                {
                    Logger.LogDebug("RaiseDelegatedCDOrderStarted --> Raising.");
                    // BeginInvoke runs each subscriber on a thread-pool thread, so this method
                    // returns without waiting for the handlers to finish.
                    handler.BeginInvoke(this, new EventArgs(), new AsyncCallback(EventHandlerCallback), null);
                }

                Logger.LogDebug("RaiseDelegatedCDOrderStarted --> Exit.");
            }
        }

        private void RaiseDelegatedProductFailed()
        {
            if (DelegatedProductFailed != null)
                DelegatedProductFailed();
        }

        /// <summary>
        /// For every product in the current order whose original destination is listed in the
        /// UserLoadedDestinations setting, this cuts the ordered copy count down to what has
        /// already been fulfilled and marks the product complete. An absent setting does nothing.
        /// </summary>
        private void DiscardRemovableMediaProducts()
        {
            string dst = 
                Velneto.RetailPlatform.Config.Cfg.GetString("FormOutputProgressSettingsPrivate", "UserLoadedDestinations", null);

            if (dst != null)
            {               
                Logger.LogInfo("Discarding products going to " + dst);

                // Entries are compared exactly as split, so the setting "A,B" matches destination
                // "B", but "A, B" yields " B" and does not.
                string[] uldsts = dst.Split(',');

                try
                {
                    IBOFactory boFactory = null;
                    boFactory = new BOFactory();

                    IBusinessObj boOrder = boFactory.GetBO("Order", _orderId, true);

                    IRowCollection boProductCollection =
                        (IRowCollection)((IRow)boOrder).GetChild("ProductCollection", true);

                    IRow[] rowArray = 
                        ((IRowCollectionBase)boProductCollection).FindRows();

                    bool updated = false;

                    foreach (IRow row in rowArray)
                    {
                        string originalDst = (string)row["originaldestination"];

                        for (int i = 0 ; i < uldsts.Length ; ++i)
                        {
                            if (uldsts[i] == originalDst)
                            {
                                // Products with no copies ordered, or with every copy already
                                // fulfilled, are left untouched. Example: 3 ordered and 1
                                // fulfilled becomes 1 ordered and Complete.
                                int   nofc  = (int)row["numberofcopies"];
                                if(nofc <= 0)
                                    break;
                                object obj  = row["numberfulfilled"];
                                int   nfulf = 0;
                                // A missing fulfilled count is treated as zero, so an untouched
                                // product with 2 copies ends with 0 copies ordered.
                                if (obj != null) nfulf = (int)obj;
                                if (nfulf >= nofc)
                                    break;

                                int productid = (int) row["productid"];
                                
                                Logger.LogInfo("productid {0} numberofcopies {1} numberfulfilled {2} changing numberofcopies",
                                     productid, nofc, nfulf);

                                row["numberofcopies"] = nfulf;
                                row["completionstatus"] = CompletionStatus.Complete;

                                updated = true;
                                // The break leaves the destination loop once the row's destination
                                // has matched, so each row is adjusted at most once.
                                break;
                            }
                        }
                    }

                    // The product collection is written back only when at least one row changed.
                    if (updated)
                        ((IBusinessObj)boProductCollection).Update();

                    boOrder.Dispose();
                    boFactory = null;
                }
                catch (Exception e)
                {
                    // Any business-object failure is logged and swallowed, so timeout and
                    // start-over handling carry on to cancel alarms.
                    Logger.LogErr("DiscardRemovableMediaProducts: " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Answers Cancel to every listed alarm except low-media alarms. Each one is made
        /// _lastAlarm first because Respond only acts on _lastAlarm.
        /// </summary>
        private void CancelAllAlarms()
        {
            if (_alarms != null)
            {
                lock (_alarms)
                {
                    foreach (IEpxAlarm a in _alarms)
                    {
                        string n = (string)a.get_value("number");

                        // The alarm number is looked up in the FormOutputProgressAlarmMap\AlarmMap
                        // configuration section. Numbers that are not mapped count as unrecognized
                        // and are cancelled.
                        string alarmType = Velneto.RetailPlatform.Config.Cfg.GetString("FormOutputProgressAlarmMap\\AlarmMap", n, FormOutputProgress.AlarmTypeUnrecognized);

                        if (alarmType != FormOutputProgress.AlarmTypeLowMedia)
                        {
                            Logger.LogInfo("CancelAllAlarms canceling {0}", n);

                            _lastAlarm = a;

                            Respond((int)FormOutputProgress.Response.Cancel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload for callers that only need the yes or no answer.
        /// </summary>
        private static bool IsMyOrder(int orderId)
        {
            uint orderSlot;
            string orderName;
            return IsMyOrder(orderId, out orderSlot, out orderName);
        }

        /// <summary>
        /// Decides whether an order belongs to this machine's multihead slot. An order whose slot
        /// cannot be resolved counts as mine. Example: slot 2 with an order in slot 1 gives false.
        /// </summary>
        private static bool IsMyOrder(int orderId, out uint orderSlot, out string orderName)
        {
            Logger.LogDebug("IsMyOrder - enter with order ID of {0}.", orderId);

            orderSlot = 0;
            orderName = string.Empty;
            uint mySlot = 0;

            try
            {
                mySlot = Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.SlotNumber;

                if (!Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.GetSlotInfoFromBoId(orderId, out orderSlot, out orderName))
                {
                    Logger.LogDebug("GetSlotInfoFromBoId() = false.  OrderID: {0}  My slot: {1} Order slot: {2}  Order name {3}.",
                        orderId.ToString(), mySlot.ToString(), orderSlot.ToString(), orderName.ToString());
                    // No slot information for the order means it is handled as belonging to this
                    // slot.
                    return true;
                }
            }
            catch (Exception x)
            {
                Logger.LogErr("IsMyOrder - exception.{0}{1}", System.Environment.NewLine, x);
                // After an exception both slot numbers are 0, so the final comparison returns true
                // and the order is treated as mine.
                orderSlot = 0;
                orderName = string.Empty;
                mySlot = 0;
            }

            Logger.LogDebug("Leaving IsMyOrder().  OrderID: {0}  My slot: {1} Order slot: {2}  Order name {3}.",
                orderId.ToString(), mySlot.ToString(), orderSlot.ToString(), orderName.ToString());

            return mySlot == orderSlot;
        }

        /// <summary>
        /// Matches an alarm to this slot through its "boorderid" value. An alarm whose order ID
        /// cannot be read is logged item by item and still treated as mine, so it is not lost.
        /// </summary>
        private static bool IsMyAlarm(IEpxAlarm alarm)
        {
            Logger.LogDebug("IsMyAlarm - enter.");

            bool isMine = false;

            try
            {
                int alarmOrderId = (int)alarm.get_value("boorderid");
                Logger.LogDebug("IsMyAlarm - alarm ID = {0}.", alarmOrderId);

                if (IsMyOrder(alarmOrderId))
                    isMine = true;
            }
            catch (Exception x)
            {
                Logger.LogErr("IsMyAlarm - exception.{0}{1}", System.Environment.NewLine, x);

                try
                {
                    for (int i = 0; i < alarm.Count; ++i)
                    {
                        object item = alarm.get_Item(i);
                        Logger.LogErr("IsMyAlarm - alarm contains '{0}'.", item == null ? "NULL" : item.ToString());
                    }
                }
                catch
                {
                }

                // Falls back to claiming the alarm so the user still sees it.
                isMine = true;
            }

            Logger.LogDebug("IsMyAlarm - exit result = {0}.", isMine);
            return isMine;
        }

        /// <summary>
        /// Makes this controller the target for static alarm forwarding, loads the order ID if
        /// ShouldShowForm has not set it, and hooks the print-count events that feed
        /// PrintsCompletedChanged.
        /// </summary>
        public virtual void EnteringForm()
        {
            //Set instance
            _instance = this;

            _letBaseClassNav = false;

            ISession session = SessionManager.Instance.GetTaskSession(base.State.TaskId);
            if (_orderId == -1)
            {
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                _orderId = (int)sessionState["CURRENTORDERID"];
            }

            // Kept for the product-completed and generic status callbacks, which filter on
            // _orderId.
            _orderStatus = OmOrderMonitor.Instance.OrderStatusControl;

            if(session == null)
            {
                _oph = new Velneto.PM.AppObjects.OrderProgressHelper();
            }
            else
            {
                _oph = (Velneto.PM.AppObjects.OrderProgressHelper)session.GetBusinessObject("order-progress-helper");
            }

            _oph.PrintsRequestedChanged += new OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsRequestedChanged); 
            _oph.PrintsCompletedChanged += new OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsCompletedChanged);

            // Replays an alarm that arrived while no controller was on screen. It is shown now
            // because _instance was null when the alarm was forwarded.
            if (_alarmPending)
            {
                Logger.LogInfo("EnteringForm saw a previous _alarmPending");
                _alarmPending = false;
                RaiseAlarmRaised(_lastAlarm);
            }
        }

        /// <summary>
        /// Resets the USB flag and restores front-port write protection. Protection is only
        /// restored when RemoveUSBWriteProtection actually turned it off.
        /// </summary>
        public virtual void LeavingForm()
        {
            IsUSB = false;

            if (_usbMonitor != null)
            {
                Logger.LogInfo("Turning USB front port write protection on.");
                _usbMonitor.WriteProtectUSBFrontPanelPort = true;
                _usbMonitor = null;
            }
        }

        /// <summary>
        /// Chooses between showing the form and skipping it with nav "continue". It is skipped when
        /// order conversion failed or when the tally finds no needed products of type RESERVED06. A
        /// missing ORDERCONVERSIONRESULT counts as success.
        /// </summary>
        public virtual ViewChange ShouldShowForm(out string nav)
        {
            nav = "";

            ISession session = SessionManager.Instance.GetTaskSession(base.State.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");

            // Set default value of WasOrderConversionSuccessful to true.
            bool wasOrderConversionSuccessful = true;

            // ORDER COMPLETION response data check.
            if (sessionState.ContainsKey("ORDERCONVERSIONRESULT"))
            {
                wasOrderConversionSuccessful = (bool)sessionState["ORDERCONVERSIONRESULT"];
            }

            ViewChange retVC = ViewChange.Show;

            if (wasOrderConversionSuccessful)
            {
                // Extract the order ID for the order just completed.
                _orderId = (int)sessionState["CURRENTORDERID"];

                // Count the products in the order.
                _tally = new ProductTally();
                // Also leaves _tally filled for later queries by this controller.
                _tally.TallyOrder(_orderId);

                int nArchives = _tally.GetCount(ProductTally.ProductType.RESERVED06, ProductTally.CountType.NEEDED);
                Logger.LogDebug("COP: ShowProgressForm product count {0}", nArchives);

                if (nArchives == 0)
                {
                    retVC = ViewChange.Hide;
                    nav = "continue";
                }
                else
                {
                    // At least one needed USBMontage product switches the form into USB mode and
                    // unlocks the front USB port before the form appears.
                    int nPrints = _tally.GetCount(ProductTally.ProductType.USBMontage,ProductTally.CountType.NEEDED);
                    if (nPrints != 0)
                    {
                        //This is the premise for showing "the format" in the Form Output Progress form for a USB     
                        IsUSB = true;             
                        RemoveUSBWriteProtection();
                    }
                }
            }
            else
            {
                // Log the fact we're not showing the progress form.
                Logger.LogWarn("COP: not showing form since the order conversion failed to complete successfully");

                retVC = ViewChange.Hide;
                nav = "continue";
            }

            return retVC;
        }

        /// <summary>
        /// Sends the RBM session-start alert, then turns off front-panel write protection. The
        /// monitor is kept only when this call changed the setting, so LeavingForm leaves an
        /// already-unprotected port as it found it. Exceptions propagate to ShouldShowForm's
        /// caller.
        /// </summary>
        protected virtual void RemoveUSBWriteProtection()
        {
            try
            {
                SendRBMSessionStart();

                _usbMonitor = new MonitorClass();
                if (_usbMonitor.WriteProtectUSBFrontPanelPort == true)
                {
                    Logger.LogInfo("Turning write protection off.");
                    _usbMonitor.WriteProtectUSBFrontPanelPort = false;
                }
                else
                {
                    Logger.LogInfo("Write protection already off.");
                    _usbMonitor = null;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes an ARCHIVE_USB component alert with event SESSION_START. Tags and values pair up
        /// by position: display_text with the first value and message_text with the second.
        /// </summary>
        private void SendRBMSessionStart()
        {
            string SessStart = "SESSION_START";
            List<string> tags = new List<string>();
            List<string> vals = new List<string>();

            tags.Add("display_text");
            tags.Add("message_text");

            vals.Add("New USB Started");
            vals.Add("This is coming into form for first USB");

            RBMHelper.WriteComponentAlertMsgFile("ARCHIVE_USB", SessStart, tags, vals);
        }

        /// <summary>
        /// Always reports an internal writer. The autoloader query below always reports false.
        /// </summary>
        public bool IsUsingInternalCDWriter()
        {
            return true;        // real logic requires BO access, so had to move upstairs
        }

        /// <summary>
        /// Low media is reported for as long as a low-media alarm has been raised and not yet
        /// cleared.
        /// </summary>
        public bool IsLowMedia()
        {
            return _lowCDAlarm != null;
        }

        /// <summary>
        /// Number of the current low-media alarm, or a fixed placeholder text when there is none.
        /// </summary>
        public string LowMediaAlarmString
        {
            get
            {
                string text = "_lowCDAlarm is null";

                if (_lowCDAlarm != null)
                    text = (string)_lowCDAlarm.get_value("number");

                return text;
            }
        }

        public bool IsRenderInProgress()
        {
            return _isRendering;
        }

        public bool IsUsingCDAutoloader()
        {
            return false;
        }

        /// <summary>
        /// True when the order contains any product identified as RetailerCDArchive, RetailerCD or
        /// RetailerCDUpsell. Any lookup failure is logged and reported as false.
        /// </summary>
        public bool IsRetailerCD()
        {
            bool bRetailerCD = false;

            try
            {
                IBOFactory boFactory = new BOFactory();
                IBusinessObj boOrder = boFactory.GetBO("Order", _orderId, true);
                IRowCollection boProductCollection =
                    (IRowCollection)((IRow)boOrder).GetChild("ProductCollection", true);

                IRow[] findrows = ((IRowCollectionBase)boProductCollection).GetRows(true, "(orderedproductidentifier = 'RetailerCDArchive') OR (orderedproductidentifier = 'RetailerCD') OR (orderedproductidentifier = 'RetailerCDUpsell')");
                if (findrows != null && findrows.Length > 0)
                    bRetailerCD = true;
            }
            catch (Exception x)
            {
                Logger.LogErr("IsRetailerCD - exception.{0}{1}",System.Environment.NewLine,x);
            }

            return bRetailerCD;
        }

        public bool IsUSB { get; set; }

        /// <summary>
        /// Static value from the last DVD-related alarm, shared by every instance.
        /// </summary>
        public int DiscType
        {
            get { return _discType; }
        }

        /// <summary>
        /// Answers _lastAlarm by picking one of the choices the alarm offers, clearing the alarm,
        /// and dropping it as current. With no current alarm it only logs. A response value outside
        /// OK, Cancel and Switch selects the tag "?".
        /// </summary>
        public void Respond(int response)
        {
            Logger.LogInfo("Responding to alarm with choice " + response.ToString());

            if (_lastAlarm != null)
            {
                try
                {
                    EpxAlarmResponseHelperClass er;
                    er = new EpxAlarmResponseHelperClass();

                    er.Init(_lastAlarm);

                    int choices = er.GetChoiceCount();

                    string tag = "?";

                    switch (response)
                    {
                        case (int)FormOutputProgress.Response.OK:
                            // The fixed tag is the fallback when none of the listed names is
                            // offered. The loop does not stop at the first match, so the last
                            // matching choice wins. Example: with choices Retry then
                            // COMMON_BUTTON_OK, COMMON_BUTTON_OK is chosen.
                            tag = "BUTTON_CD_LOADED_OK";  // the DefaultResponse (not a standard one) from the alarm config file.
                            for (int i = 0 ; i < choices ; ++i)
                            {
                                string tagname = er.GetChoice(i);
                                Logger.LogDebug("Response name " + i.ToString() + " = " + tagname);

                                if (tagname.Equals("BUTTON_CD_LOADED_OK") ||
                                    tagname.Equals("IDC_EPPBUTTON_BURN") ||
                                    tagname.Equals("COMMON_BUTTON_OK") ||
                                    tagname.Equals("Close") ||
                                    tagname.Equals("COMMON_BUTTON_RETRY") ||
                                    tagname.Equals("BUTTON_DVD_LOADED_OK") ||
                                    tagname.Equals("Retry"))
                                {
                                    tag = tagname;
                                }
                            }
                            break;

                        case (int)FormOutputProgress.Response.Cancel:
                            // Uses "Cancel" when the alarm offers that exact choice name, and
                            // otherwise the common cancel tag.
                            tag = "COMMON_BUTTON_CANCEL";
                            for (int i = 0 ; i < choices ; ++i)
                            {
                                string tagname = er.GetChoice(i);
                                if (tagname.Equals("Cancel"))
                                {
                                    tag = tagname;
                                }
                            }
                            break;

                        case (int)FormOutputProgress.Response.Switch:
                            // Switch always uses the fixed switch-device tag without checking the
                            // offered choices.
                            tag = "COMMON_BUTTON_SWITCH_DEVICE";
                            break;
                    }

                    Logger.LogInfo("Setting responder choice to be " + tag);

                    er.SetSelectedChoice(tag);
                    // Clearing happens after the choice is set. _alarmPending is reset so that
                    // EnteringForm will not replay an alarm that has already been answered.
                    _lastAlarm.Clear();
                    _lastAlarm = null;
                    _alarmPending = false;
                }
                catch (Exception e)
                {
                    Logger.LogErr("Exception: " + e.Message);
                }
            }
            else
            {
                Logger.LogErr("Responding to alarm but no _lastAlarm");
            }
        }

        /// <summary>
        /// Asks the flow-controller repeater to cancel the given order, unless this controller has
        /// already seen the order complete. Failures are logged at debug level only.
        /// </summary>
        public void CancelSatelliteTask(int orderId)
        {
            Logger.LogDebug("CancelSatelliteTask --> Enter.");

            if (_alreadyCompleted)
                return;

            try
            {
                Logger.LogDebug("CancelSatelliteTask: attempting to CancelOrder({0})", orderId);

                using (RepeaterClient2 repeater = new RepeaterClient2())
                {
                    repeater.CancelOrder(orderId);
                }

                Logger.LogInfo("CancelSatelliteTask: canceled order {0}", orderId);
            }
            catch (Exception e)
            {
                Logger.LogDebug("CancelSatelliteTask --> Exception: " + e.Message);
            }

            Logger.LogDebug("CancelSatelliteTask --> Exit.");
        }

        /// <summary>
        /// Entry point for every alarm the monitor raises. It records the alarm as current, ignores
        /// it if it belongs to another slot, and either raises it on the form at once or queues it
        /// as pending until a controller appears.
        /// </summary>
        public static void ForwardAlarmRaised(IEpxAlarm alarm)
        {
            Logger.LogDebug("ForwardAlarmRaised - enter.");

            // Assigned before the ownership check, so an alarm from another slot also becomes the
            // one Respond would act on.
            _lastAlarm = alarm;

            if (!_listeningForAlarmClears)
            {
                _listeningForAlarmClears = true;

                // The list is created before the cleared-event subscription, so
                // AlarmMonitor_AlarmCleared always finds it non-null.
                _alarms = new System.Collections.ArrayList();

                AlarmMonitorHelper.Instance.AlarmMonitor.AlarmCleared +=
                    new EventHandler(AlarmMonitor_AlarmCleared);
            }

            if (IsMyAlarm(alarm))
            {
                Logger.LogDebug("ForwardAlarmRaised - this is my alarm.");

                string alarmNumber = (string)alarm.get_value("number");

                string alarmType = Velneto.RetailPlatform.Config.Cfg.GetString("FormOutputProgressAlarmMap\\AlarmMap", alarmNumber, FormOutputProgress.AlarmTypeUnrecognized);
                if (alarmType == FormOutputProgress.AlarmTypeLoadCD || alarmType == FormOutputProgress.AlarmTypeLoadDVD || alarmType == FormOutputProgress.AlarmTypeLoadUSB)
                {
                    try
                    {
                        // A load-media alarm flagged as repeated ("true") is cancelled at once and
                        // reported as a failed delegated product. Parse failures, and a missing
                        // controller, are swallowed here.
                        string text = (string)alarm.get_value("alarmrepeated");
                        bool bText = Boolean.Parse(text);
                        if (bText)
                        {
                            _instance.Respond((int)FormOutputProgress.Response.Cancel);
                            _instance.RaiseDelegatedProductFailed();
                        }
                    }
                    catch
                    {
                    }
                }

                if (alarmType == FormOutputProgress.AlarmTypeLoadDVD ||
                    alarmType == FormOutputProgress.AlarmTypeLoadDVDAuto ||
                    alarmType == FormOutputProgress.AlarmTypeLowMedia)
                {
                    // Reset first, so a DVD alarm with no readable DVDType leaves 0 rather than a
                    // value from an earlier alarm.
                    _discType = 0;

                    try
                    {
                        int ix = (Int32)alarm.get_value("DVDType");
                        _discType = ix;
                    }
                    catch
                    {
                    }
                }
                if (alarmType == FormOutputProgress.AlarmTypeLowMedia)
                {
                    _lowCDAlarm = alarm;
                }
                // Any alarm for this order marks output as started, so order status updates start
                // checking the output tasks.
                _startedSyncOutputs = true;

                if (_instance != null)
                {
                    // Contains compares references, so the same alarm object forwarded twice is
                    // listed once.
                    lock (_alarms)
                        if (!_alarms.Contains(alarm))
                            _alarms.Add(alarm);

                    DumpAlarms("ForwardAlarmRaised with an _instance");

                    _instance.RaiseAlarmRaised(_lastAlarm);
                }
                else if (alarmType == FormOutputProgress.AlarmTypeSuccess)
                {
                    // we only care about an alarm that happened for me before the form is up. If I never represent it, then clear & forget in this case.
                    alarm.Clear();
                    // A success alarm that arrives before the form exists is cleared at once and
                    // never queued.
                    _lastAlarm = null;
                }
                else
                {
                    // Every other alarm is kept for EnteringForm, which raises _lastAlarm when the
                    // form comes up.
                    _alarmPending = true;

                    lock (_alarms)
                        if (!_alarms.Contains(alarm))
                            _alarms.Add(alarm);

                    DumpAlarms("ForwardAlarmRaised without an _instance");
                }
            }
        }

        /// <summary>
        /// Returns 0 when no controller is on screen.
        /// </summary>
        public static int GetCurrentOrderId()
        {
            int ret = 0;
            if (_instance != null)
                ret = _instance._orderId;

            return ret;
        }

        /// <summary>
        /// Lazily creates the shared logger on first use. Static members use it too, so it cannot
        /// depend on an instance.
        /// </summary>
        public static Velneto.RetailPlatform.Logging.LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerOutputProgress");
                }
                return _logger;
            }
        }

        /// <summary>
        /// Handles an alarm cleared by the alarm monitor. It removes the matching listed alarm by
        /// source and number, drops the low-media alarm if this number maps to low media, tells the
        /// form, and promotes another listed alarm when the current one has gone.
        /// </summary>
        private static void AlarmMonitor_AlarmCleared(object sender, EventArgs e)
        {
            bool weHaveThisAlarm = false;

            // Apparently the object sent to us as "sender" is actually a ref to the
            // IEpxAlarm object, not the alarm monitor active set managed object!
            IEpxAlarm alarm = (IEpxAlarm)sender;

            lock (_alarms)
            {
                // Reached only after the lock has been taken on the list, so this check covers the
                // list being dropped later rather than a first call.
                if (null == _alarms)
                _alarms = new System.Collections.ArrayList();

                if (WeHaveThisAlarm(alarm))
                {
                    weHaveThisAlarm = true;

                    RemoveAlarmFromList(alarm);
                }
            }

            DumpAlarms("in AlarmCleared");

            string n = (string)alarm.get_value("number");

            string alarmType = Velneto.RetailPlatform.Config.Cfg.GetString("FormOutputProgressAlarmMap\\AlarmMap", n, FormOutputProgress.AlarmTypeUnrecognized);
            if (alarmType == FormOutputProgress.AlarmTypeLowMedia)
            {
                // Cleared by alarm type alone, whether or not the alarm was in this controller's
                // list.
                _lowCDAlarm = null;
            }

            if (_instance != null)
            {
                // Alarms for other slots, or ones never queued, are not reported to the form.
                if (weHaveThisAlarm)
                    _instance.RaiseAlarmCleared(alarm);
            }

            DumpAlarms("AlarmCleared just before getting count");

            if (_alarms.Count <= 0)
            {
                _alarmPending = false;
                _lastAlarm = null;
            }
            else
            {
                // if we have just cleared _lastAlarm, promote some other one...
                if (!_alarms.Contains(_lastAlarm))
                {
                    // Contains uses references here, unlike the key match above. Example: with
                    // list [A, B], current B, and B cleared, A becomes current and is raised
                    // again.
                    _lastAlarm = (IEpxAlarm)_alarms[0];

                    if (_instance != null)
                    {
                        _instance.RaiseAlarmRaised(_lastAlarm);
                    }
                }
            }
        }

        /// <summary>
        /// Logs every listed alarm as "source : number" plus its DVDType when present. 99 marks a
        /// DVDType that could not be read, and fields that fail to read keep "?".
        /// </summary>
        private static void DumpAlarms(string @when)
        {
            try
            {
                if (_alarms == null)
                {
                    Logger.LogInfo("_alarms empty");
                }
                else
                {
                    StringBuilder sb = new StringBuilder(string.Format("{0} _alarms has {1} alarms\n", @when, _alarms.Count));
                    lock (_alarms)
                        foreach (IEpxAlarm alarm in _alarms)
                        {
                            string name = "?";
                            string number = "?";
                            int dvdType = 99;
                            try
                            {
                                number = (string)alarm.get_value("number");
                                name = (string)alarm.get_value("sourcename");
                                dvdType = (int)alarm.get_value("DVDType");
                            }
                            catch
                            {
                            }

                            sb.AppendFormat("{0} : {1} {2}\n", name, number, (dvdType == 99) ? "" : string.Format(" DVDType={0}", dvdType));
                        }

                    Logger.LogInfo(sb.ToString());
                }
            }
            catch (Exception x)
            {
                Logger.LogInfo("Exception in DumpAlarms: {0}", x.ToString());
            }
        }

        /// <summary>
        /// Matches alarms by GetAlarmKey rather than by reference, because the cleared notification
        /// may carry a different object for the same alarm.
        /// </summary>
        private static bool WeHaveThisAlarm(IEpxAlarm alarm)
        {
            bool weHaveThisAlarm = false;

            if (_alarms != null)
            {
                string keyA = GetAlarmKey(alarm);

                foreach (IEpxAlarm ealarm in _alarms)
                {
                    if (GetAlarmKey(ealarm) == keyA)
                    {
                        weHaveThisAlarm = true;
                        break;
                    }
                }
            }

            return weHaveThisAlarm;
        }

        /// <summary>
        /// Removes only the first alarm with a matching key. The loop breaks right after the
        /// removal, before the enumerator moves on.
        /// </summary>
        private static void RemoveAlarmFromList(IEpxAlarm alarm)
        {
            if (_alarms != null)
            {
                string keyA = GetAlarmKey(alarm);

                foreach (IEpxAlarm ealarm in _alarms)
                {
                    if (GetAlarmKey(ealarm) == keyA)
                    {
                        _alarms.Remove(ealarm);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Identity key used for matching, built as "sourcename:number". Example: source "W" and
        /// number "12" give "W:12".
        /// </summary>
        private static string GetAlarmKey(IEpxAlarm alarm)
        {
            string source = (string)alarm.get_value("sourcename");
            string number = (string)alarm.get_value("number");
            return source + ":" + number;
        }

        /// <summary>
        /// Both print handlers raise PrintsCompletedChanged, pairing the changed figure with the
        /// helper's current value of the other one.
        /// </summary>
        private void _oph_PrintsRequestedChanged(int orderid, int num)
        {
            RaisePrintsCompletedChanged(this._oph.TotalPrintsCompleted, num );
        }        
        private void _oph_PrintsCompletedChanged(int orderid, int num)
        {
            RaisePrintsCompletedChanged( num, this._oph.TotalPrintsRequested );
        }

        /// <summary>
        /// Watches monitor status for this order until it completes. A Completed or Completed_Clean
        /// status ends it directly. Once output has started, it also ends when none of the named
        /// output tasks is still active.
        /// </summary>
        private void OmOrderMonitor_OrderStatusUpdated(int orderid, OrderStatus status)
        {
            if(!_alreadyCompleted)
            {
                if(orderid == _orderId)
                {
                    if(OrderStatus.Completed == status ||
                       OrderStatus.Completed_Clean == status)
                    {
                        Logger.LogInfo("OrderStatusUpdated calling RaiseOrderCompleted status {0}", status);
                        RaiseOrderCompleted();
                    }
                    else if(_startedSyncOutputs)
                    {
                        // if the order is still in process, we'll need to find out if the non-standard
                        // outputs are completed explicitly.  Bring in the OM distributed monitor for
                        // this task.

                        OmOrderInfo order = OmOrderMonitor.Instance.ActiveOrders.GetOrderObj(orderid);
                        if(null != order)
                        {
                            bool stillBusy = false;
                            OmTaskInfo[] tasks = order.Tasks;

                            for(int ix = 0; tasks != null && ix < tasks.Length; ++ix)
                            {
                                if(tasks[ix].Name == "BeginCDs" ||
                                   tasks[ix].Name == "FulfillUSB" ||
                                   tasks[ix].Name == "WaitForAllCDRenders" ||
                                   tasks[ix].Name == "FinishCDs" ||
                                   tasks[ix].Name == "DVDFulfiller" )
                                {
                                    // A task counts as active while its state has none of the
                                    // Completed, Failed or Canceled bits. Example: a Failed task
                                    // no longer blocks completion.
                                    if(0 == ((int)(tasks[ix].State) & (int)(OmStateMachine.TaskStates.Completed | OmStateMachine.TaskStates.Failed | OmStateMachine.TaskStates.Canceled)))
                                    {
                                        stillBusy = true;
                                        break;
                                    }
                                }
                            }

                            // An order with none of the listed tasks also counts as finished here.
                            if(!stillBusy)
                            {
                                Logger.LogInfo("OrderStatusUpdated sees CD, DVD, USB, and Floppy not active, calling RaiseOrderCompleted");
                                RaiseOrderCompleted();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Relays per-type completion counts for this order to the matching event. Product types
        /// other than the four spec names are ignored.
        /// </summary>
        private void _orderStatus_OnProductsCompleted
        (
            int orderid,
            string bstrProductType,
            int nTotalProducts,
            int nSuccessfullyCompletedProducts
        )
        {
            if (null == bstrProductType)
            {
                // The product name should never be null.
                Logger.LogErr(@"ControllerOutputProgress.OnProductCompleted called with null bstrProductType");
            }
            else
            {
                Logger.LogDebug(@"ControllerOutputProgress.OnProductsCompleted({0},{1},{2},{3})",
                orderid,
                bstrProductType,
                nTotalProducts,
                nSuccessfullyCompletedProducts);

                // Ignore updates for orders other than our own.
                if (orderid != _orderId)
                {
                    return;
                }

                if (bstrProductType == "CDSpec")
                {
                    _startedSyncOutputs = true;
                    RaiseCDsCompletedChanged(nSuccessfullyCompletedProducts, nTotalProducts);
                }
                else if (bstrProductType == "DVDSpec")
                {
                    _startedSyncOutputs = true;
                    RaiseDVDsCompletedChanged(nSuccessfullyCompletedProducts, nTotalProducts);
                }
                else if (bstrProductType == "USBSpec")
                {
                    _startedSyncOutputs = true;
                    RaiseUSBsCompletedChanged(nSuccessfullyCompletedProducts, nTotalProducts);
                }
                else if (bstrProductType == "FloppySpec")
                {
                    _startedSyncOutputs = true;
                    RaiseFloppiesCompletedChanged(nSuccessfullyCompletedProducts, nTotalProducts);
                }

            }
        }

        #region EPX Outputs cport onGenericEvent interface

        /// <summary>
        /// Turns output-component status events for the current order into status tags or formatted
        /// text for the form. Events for other orders are logged and dropped.
        /// </summary>
        private void _orderStatus_OnGenericStatusEvent
        (
            int orderid,
            EpxGenericEventComponent eComponent,
            EpxGenericEvents eEvent,
            object arrNames,
            object arrValues
        )
        {
            if (orderid != _orderId)
            {
                Logger.LogDebug("_orderStatus_OnGenericStatusEvent --> Order '{0}' is not the current order '{1}', its status events are being ignored.", orderid.ToString(), _orderId.ToString());
                return;
            }

            if (eComponent == EpxGenericEventComponent.epxStatusComponentCD)
            {
                if (eEvent == EpxGenericEvents.epxStatusCDVerify)
                {
                    // Verification follows rendering, so the rendering flag is cleared here as
                    // well as in the render progress branch.
                    _isRendering = false;
                    RaiseStatusReceived("FormOutputProgress.CDStepVerify");
                }
                else if (eEvent == EpxGenericEvents.epxStatusCDPrepare)
                {
                    RaiseStatusReceived("FormOutputProgress.CDStepPrepare");
                }
                else if (eEvent == EpxGenericEvents.epxStatusWrite)
                {
                    RaiseStatusReceived("FormOutputProgress.CDStepWrite");
                }
                else if (eEvent == EpxGenericEvents.epxStatusCDFinalize)
                {
                    RaiseStatusReceived("FormOutputProgress.CDStepFinalize");
                }
            }
            else if (eComponent == EpxGenericEventComponent.epxStatusComponentCDRender)
            {
                if (eEvent == EpxGenericEvents.epxStatusProgress)
                {
                    _isRendering = true;

                    // [completedRenders,totalRenders]
                    object[] values = (object[])arrValues;

                    int[] nValues = new int[values.Length];
                    // Array.Copy unboxes each element into the int array, so the values must
                    // arrive as boxed integers. Index 0 holds completed renders and index 1 the
                    // total.
                    System.Array.Copy(values, nValues, values.Length);
                    string text =
                        MediaSupport.Instance.GetTextStringSubst(
                            "FormOutputProgress.PreparingImage", new string[] {
                                (nValues[1]).ToString(),
                                (nValues[0]).ToString()
                            }
                        );

                    // The substitution passes the total first and the completed count second. The
                    // "RENDERING" prefix goes in front of the formatted text.
                    RaiseStatusReceived("RENDERING" + text);

                    // Rendering counts as finished when completed equals total, for example [5,5].
                    if(nValues[0] == nValues[1])
                        _isRendering = false;
                }
            }
            else if (eComponent == EpxGenericEventComponent.epxStatusComponentDVD)
            {
                if (eEvent == EpxGenericEvents.epxStatusCDVerify)
                {
                    _isRendering = false;
                    RaiseStatusReceived("FormOutputProgress.DVDStepVerify");
                }
                else if (eEvent == EpxGenericEvents.epxStatusCDPrepare)
                {
                    RaiseStatusReceived("FormOutputProgress.DVDStepPrepare");
                }
                else if (eEvent == EpxGenericEvents.epxStatusWrite)
                {
                    RaiseStatusReceived("FormOutputProgress.DVDStepWrite");
                }
                else if (eEvent == EpxGenericEvents.epxStatusDVDBurned) // 140
                {
                    // [propnames, propvalues]
                    object[] names = (object[])arrNames;

                    string[] nameArray = new string[names.Length];
                    System.Array.Copy(names, nameArray, nameArray.Length);

                    object[] values = (object[])arrValues;

                    // Only the value at the position of the DVDAuthoringProgress name is used. If
                    // that name is absent, nothing is raised.
                    int[] nValues = new int[1];

                    int index = -1;

                    for (int i = 0; i < nameArray.Length; ++i)
                    {
                        if (PROPNAME_DVD_AUTHORING_PROGRESS.Equals(nameArray[i]))
                        {
                            index = i;
                            break;
                        }
                    }

                    if (-1 < index)
                    {
                        System.Array.Copy(values, index, nValues, 0, 1);

                        string text =
                            MediaSupport.Instance.GetTextStringSubst(
                                "FormOutputProgress.WritingDVD", new string[] {
                                    nValues[0].ToString()
                                }
                        );

                        RaiseStatusReceived(text);
                    }
                }
            }
                // These two are required for the status text on the Form Output Progress to appear in a DESK
            else if ( eComponent == EpxGenericEventComponent.epxStatusComponentUSB )
            {
                if ( eEvent == EpxGenericEvents.epxStatusWrite )
                {
                    RaiseStatusReceived( "FormOutputProgress.USBWriting" );

                    // To support the progress bar being set when a USB process status change is received
                    if ( USBStatus != null )
                    {
                        // [percentcomplete]
                        object[] values = ( object[] ) arrValues;

                        if ( values != null && values.Length > 0 )
                        {
                            // The first value is passed as the USB progress figure, and only when
                            // a subscriber exists and values were supplied.
                            USBStatus( ( int ) values[ 0 ] );
                        }
                    }
                }
            }
            else if (eComponent == EpxGenericEventComponent.epxStatusComponentFloppy)
            {
                if (eEvent == EpxGenericEvents.epxStatusProgress)
                {
                    _isRendering = true;

                    // [finishedblocks,totalblocks]
                    object[] values = (object[])arrValues;

                    // Same handling as render progress, with finished and total blocks in place of
                    // renders.
                    int[] nValues = new int[values.Length];
                    System.Array.Copy(values, nValues, values.Length);

                    string text =
                        MediaSupport.Instance.GetTextStringSubst(
                            "FormOutputProgress.PreparingImage", new string[] {
                            (nValues[1]).ToString(),
                            (nValues[0]).ToString()
                        }
                    );

                    RaiseStatusReceived("RENDERING" + text);

                    if (nValues[0] == nValues[1])
                        _isRendering = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Computes the slots this order needs and then waits for host writer authoring changes.
        /// The handler below decides between DelegatedCDOrderStarted and HostBusy.
        /// </summary>
        public virtual void CheckHostBusyStatus()
        {
            Logger.LogDebug("CheckHostBusyStatus - Enter");

            _slotsNeeded = FindSlotsNeeded();

            Logger.LogDebug("CheckHostBusyStatus: current order needs these slots: {0}", string.Join(",", Array.ConvertAll(_slotsNeeded, Convert.ToString)));
            Velneto.PM.AppObjects.HostWriterStatusHelper.Instance.OnAuthoringStateChange += new System.EventHandler<Velneto.PM.AppObjects.HostWriterStatusHelper.AuthoringStatusEventArgs>(HostWriter_OnAuthoringStateChange);

            Logger.LogDebug("CheckHostBusyStatus - Exit");
        }

        /// <summary>
        /// If the current order is already authoring on any slot, it raises DelegatedCDOrderStarted
        /// and stops listening. Otherwise it raises HostBusy when any needed slot holds another
        /// active order, meaning a value other than -1.
        /// </summary>
        protected void HostWriter_OnAuthoringStateChange(object sender, Velneto.PM.AppObjects.HostWriterStatusHelper.AuthoringStatusEventArgs e)
        {
            bool bRaiseAuthoringStarted = false;
            // store order with property
            _authoringOnSlot = e.ActiveOrderBySlot;
            
            if (_authoringOnSlot.Values.Contains(_orderId))
            {
                Logger.LogDebug("HostWriter_OnAuthoringStateChange: current order is authoring, no need to raise busy event");
                RaiseDelegatedCDOrderStarted();
                bRaiseAuthoringStarted = true;
                // Unsubscribing with a new delegate works because delegates compare equal by
                // target and method.
                Velneto.PM.AppObjects.HostWriterStatusHelper.Instance.OnAuthoringStateChange -= new System.EventHandler<Velneto.PM.AppObjects.HostWriterStatusHelper.AuthoringStatusEventArgs>(HostWriter_OnAuthoringStateChange);
            }

            if (!bRaiseAuthoringStarted && _slotsNeeded != null)
            {
                for (int i = 0; i < _slotsNeeded.Length; i++)
                {
                   int  slotNeeded = _slotsNeeded[i];

                    if (_authoringOnSlot.ContainsKey(slotNeeded) && _authoringOnSlot[slotNeeded] != -1)
                    {
                        Logger.LogDebug("HostWriter_OnAuthoringStateChange - some host is busy working on an order that blocks mine.");
                        RaiseHostBusy(_orderId);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the distinct fulfilment locations of enabled CD, DVD and removable-disk
        /// destinations that have service-level-1 products in this order. It retries up to eleven
        /// passes, sleeping one second after each pass that finds none, so an order with no such
        /// products returns an empty array after about eleven seconds.
        /// </summary>
        protected int[] FindSlotsNeeded()
        {
            System.Collections.ArrayList mySlots = new System.Collections.ArrayList();
            StringCollection collCDDestinations;

            Hashtable crit = new Hashtable();
            crit["mediatype"] = "cd,dvd,removabledisk";
            Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.DestinationEnabled(crit,out collCDDestinations);

            int retryAttempt = 0;
            
            do
            {
                retryAttempt += 1;
                try
                {
                    IBOFactory boFactory = new BOFactory();
                    IBusinessObj boOrder = boFactory.GetBO("Order", _orderId);
                    IRowCollection boProductCollection = 
                        (IRowCollection)((IRow)boOrder).GetChild("ProductCollection", true);

                    IRow[] bogus = ((IRowCollectionBase)boProductCollection).GetRows(true);

                    foreach (string strDest in collCDDestinations)
                    {
                        // The destination name is placed between quotes inside the filter text.
                        string strFilter = string.Format("[originaldestination]='{0}' and [servicelevel]=1", strDest);

                        IRow[] rowsFound = ((IRowCollectionBase)boProductCollection).FindRows(strFilter);

                        if ((rowsFound != null) && (rowsFound.Length > 0))
                        {
                            int fulfilledLocation = DestinationMgr.Mgr.GetFulfilledLocation(strDest, 1);

                            if (!mySlots.Contains(fulfilledLocation))
                            {
                                mySlots.Add(fulfilledLocation);
                            }
                        }
                    }
                    if (mySlots.Count > 0)
                    {
                        break;
                    }  
                }
                catch (Exception)
                {
                    Logger.LogWarn("There was a problem retrieving products for this order. orderId: " + 
                                    _orderId.ToString() +" Attempt number " + retryAttempt.ToString() + " of 10.");
                    // Only an exception on the tenth pass is rethrown. Failures on the other
                    // passes are logged and retried.
                    if (retryAttempt == 10)
                        throw;
                
                }
                // Slots found on earlier passes stay in mySlots, because the list is not cleared
                // between passes.
                if (mySlots.Count == 0) // never mind, it's a one slot, one destination machine
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
            while (retryAttempt < 11);

            return (int[])mySlots.ToArray(typeof(int));
        }

        /// <summary>
        /// True when the task session state holds a "document-CD" entry. A missing session or
        /// session state gives false.
        /// </summary>
        public bool IsDocumentCD
        {
            get
            {
                bool bDocCd = false;
 
                ISession session = SessionManager.Instance.GetTaskSession(base.State.TaskId);

                if (session!= null) 
                {
                    Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                    if (sessionState != null)
                    {
                        if (sessionState.Contains("document-CD"))
                        {
                            bDocCd = true;
                        }
                    }
                }

                return bDocCd;
            }
        }

        /// <summary>
        /// Ends the form without its own navigation, trims unfinished user-loaded products and
        /// cancels non-low-media alarms, then hands the timeout to the base class.
        /// </summary>
        public override void HandleTimeout()
        {
            Logger.LogInfo("HandleTimeout");
            _letBaseClassNav = true;

            DoEnd();
            DiscardRemovableMediaProducts();
            CancelAllAlarms();

            base.HandleTimeout();
        }

        /// <summary>
        /// Same cleanup as a timeout. It returns false without calling the base class.
        /// </summary>
        public override bool HandleStartOver()
        {
            Logger.LogInfo("HandleStartOver");
            _letBaseClassNav = true;

            DoEnd();
            DiscardRemovableMediaProducts();
            CancelAllAlarms();

            return false;
        }

        // once the form is hooked up the order monitor and the order's print counts are followed until DoEnd
        public virtual void HookedUp()
        {
            // Re-arms DoEnd so that it can run once for this hookup.
            _alreadyEnded = false;
            OmOrderMonitor.Instance.OrderStatusUpdated += new OmOrderMonitor.OrderStatusUpdatedEvent(OmOrderMonitor_OrderStatusUpdated);
            _oph.StartTrackingOrder(_orderId);

            // the order may be done before the form listens
            if (OmOrderMonitor.Instance.CompletedOrders.Contains(_orderId))
            {
                Logger.LogInfo("HookedUp: order {0} is already completed", _orderId);
                // The completion guard means that a later Completed status for the same order does
                // not fire the event again.
                RaiseOrderCompleted();
            }
        }

        /// <summary>
        /// Undoes the hookups once: it unsubscribes from the order monitor and the host writer
        /// helper, stops print tracking, and clears _instance so that later alarms are queued as
        /// pending. It navigates "continue" unless timeout or start-over handling will navigate.
        /// </summary>
        public virtual void DoEnd()
        {
            if (_alreadyEnded)
            {
                return;
            }
            _alreadyEnded = true;

            OmOrderMonitor.Instance.OrderStatusUpdated -= new OmOrderMonitor.OrderStatusUpdatedEvent(OmOrderMonitor_OrderStatusUpdated);
            Velneto.PM.AppObjects.HostWriterStatusHelper.Instance.OnAuthoringStateChange -= new System.EventHandler<Velneto.PM.AppObjects.HostWriterStatusHelper.AuthoringStatusEventArgs>(HostWriter_OnAuthoringStateChange);
            if (_oph != null)
            {
                _oph.StopTrackingOrder();
                _oph.PrintsRequestedChanged -= new Velneto.PM.AppObjects.OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsRequestedChanged);
                _oph.PrintsCompletedChanged -= new Velneto.PM.AppObjects.OrderProgressHelper.UpdateNumberEventHandler(_oph_PrintsCompletedChanged);
            }
            _instance = null;

            // on a timeout or start over the base class navigates
            if (!_letBaseClassNav)
            {
                Navigate("continue");
            }
        }

        /// <summary>
        /// True once OrderCompleted has been raised for this controller.
        /// </summary>
        public virtual bool IsOrderFinished
        {
            get
            {
                return _alreadyCompleted;
            }
        }
    }
}
