/*
 * Keeps a live print-tower view of orders at the printing status, with per-part ordered, completed
 * and output-location counts. On the first EnteringForm it builds the tower, maps each cabinet
 * destination and task name to a part name, and loads every current order-status entry through
 * UpdateOrder. Order-status handlers (new, updated, deleted) and generic printer events then
 * change the same static tower. Each part's counts are rebuilt from the order's product rows by
 * TallyOrderParts and merged into existing parts by UpdateParts. Alarm clearing resets a part's
 * location. All state is static, so every controller instance shares one tower, one pair of maps
 * and the lazily created order-status service, factory and logger.
 */
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Gui;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using EPXORDERSTATUSLib;
using Velneto.RetailPlatform.PermanentServices;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.DPS.AppObjects;
using Velneto.PM.AppObjects;
using System.Collections;
using System.Linq;
using Velneto.RetailPlatform.Media;
using Velneto.PM.WPF.CommonXL;
using System.Windows;
using Velneto.DPS.ConsumerOrderStatus;

namespace Velneto.DPS.ManageOrders {
    public partial class PrintTowerStatusController : FormManageOrdersController, FormManageActiveOrdersXL.IController {
        /// <summary>
        /// Static, so once any instance has initialized, later EnteringForm calls on any instance
        /// skip rebuilding the tower, the maps and the order load, and reuse the shared state.
        /// </summary>
        private static bool _initialized = false;
        /// <summary>
        /// Single backing field behind both the instance Tower property and the static MyTower
        /// property, so the two always return the same object.
        /// </summary>
        private static PrintTower _tower;
        private static LoggingHelper _logger = null;

        // order status value of orders that are being printed
        private const int PrintingStatus = 3;

        /// <summary>
        /// Raised only from DoHidePrintTower, which HidePrintTowerCommand invokes with the command
        /// parameter as sender.
        /// </summary>
        public event EventHandler HidePrintTower;
        public NoReferenceDelegateCommand HidePrintTowerCommand { get; set; }

        /// <summary>
        /// Filled lazily by the OrderStatus property. It stays null after a failed fetch, so the
        /// next access tries again.
        /// </summary>
        private static IEpxOrderStatusCollection m_epxOrderStatus;
        /// <summary>
        /// Created on first use by the Factory property and then shared by all instances.
        /// </summary>
        private static IBOFactory m_factory = null;

        public PrintTowerStatusController(Microsoft.ApplicationBlocks.UIProcess.Navigator nav)
            : base( nav ) {
        }

        public override void EnteringForm() {
            base.EnteringForm();

            // The tower and both maps must exist before the order load below, because UpdateOrder
            // and TallyOrderParts read MyTower and DestinationToPart.
            if (false == _initialized) {
                Tower = new PrintTower();

                DestinationToPart = new Dictionary<string,string>();
                TaskNameToPart = new Dictionary<string, string>();
                foreach (OrderPart part in MyTower.Cabinet.OrderParts) {
                    foreach (string destination in part.Destinations) {
                        // If two parts list the same destination, the part visited later
                        // overwrites the earlier one. The task-name map below follows the same
                        // rule.
                        DestinationToPart[destination] = part.PartName;
                    }
                    foreach (string taskName in part.TaskNames) {
                        TaskNameToPart[taskName] = part.PartName;
                    }
                }

                // Runs before the enumeration so that OrderStatus is used only after this step.
                ConnectToOrderStatus();

                Log.LogInfo("EnteringForm: loading orders");
                // Entries that come back null are skipped. UpdateOrder then keeps only entries
                // whose status equals PrintingStatus.
                IEnumerator e = OrderStatus.GetEnumerator();
                while (e.MoveNext()) {
                    IEpxOrderStatusEntry orderStatusEntry = (IEpxOrderStatusEntry)e.Current;
                    if (null != orderStatusEntry) {
                        UpdateOrder(orderStatusEntry);
                    }
                }

                Log.LogInfo("EnteringForm: done loading orders");
                // Set only after the load completes. If an exception escapes before this line, the
                // next EnteringForm rebuilds everything from scratch.
                _initialized = true;
            }

            // The scan handler and the hide command are attached on every entry, even when
            // initialization is skipped.
            BarcodeClient.Instance.OnBOOrderIDScanned += OnBOOrderIDScanned;
            HidePrintTowerCommand = new NoReferenceDelegateCommand((o) => { DoHidePrintTower(o); });
        }

        void OnBOOrderIDScanned(object sender, BOOrderIDEventArgs e) {
            // Only updates the tower's status text with the abbreviated scanned order ID. No order
            // or part data changes.
            Tower.StatusMessage = MediaSupport.Instance.GetTextStringSubst("PrintTower.WillBegin", PrintReleaseHelper.AbbreviateOrderId(e.BarcodeData));
        }

        public void LeavingForm() {
        }

        //Receive and process generic status events:
        private static void statusEvents_OnGenericStatusEvent(int orderid,
                                          EpxGenericEventComponent eComponent,
                                          EpxGenericEvents eEvent,
                                          object varArrNames, object varArrValues) {
            string printerName = "";
            string taskName = "";
            string machineName = "";
            int copiesSoFar = 0;

            try {
                // Diagnostic dump only. It indexes the values array with the same index as the
                // names array, so the two are treated as parallel arrays of equal length.
                if (varArrNames != null && 0 < ((object[])varArrNames).GetLength(0)) {
                    for (int i = 0; i < ((object[])varArrNames).GetLength(0); i++) {
                        Log.LogDebug("    var[{0}] Name:{1} Value:{2}", i.ToString(), ((object[])varArrNames)[i].ToString(), ((object[])varArrValues)[i].ToString());
                    }
                }

                // parse out relevant parameters
                for (int i = 0; i < ((object[])varArrNames).GetLength(0); i++) {
                    // Names and values are paired by index. Unknown names are ignored, and a
                    // repeated name keeps its last value. CopiesSoFar must arrive as a boxed int,
                    // or the cast throws and the catch below logs the event.
                    switch ((string)((object[])varArrNames)[i]) {
                    case "TaskName":
                        taskName = (string)((object[])varArrValues)[i];
                        break;
                    case "PrinterName":
                        printerName = (string)((object[])varArrValues)[i];
                        break;
                    case "MachineName":
                        machineName = (string)((object[])varArrValues)[i];
                        break;
                    case "CopiesSoFar":
                        copiesSoFar = (int)((object[])varArrValues)[i];
                        break;
                    }
                }

                // we only care about jobs being printed
                if (eComponent == EpxGenericEventComponent.Machine) {
                    if (EpxGenericEvents.PrintingAssignedOutput == eEvent) {
                        // An assignment event sets the output location where this machine's prints
                        // for a part will appear.
                        Log.LogDebug("GenericStatus_OnGenericStatusEvent printer assigned for order ID: {0}, component: {1}, event: {2}, task: {3}, printer name: {4}, machine name: {5}.",
                            orderid, eComponent.ToString(), eEvent.ToString(), taskName, printerName, machineName);

                        // ignore assignments from other fulfillment machines
                        if (0 == string.Compare(Environment.MachineName, machineName, true)) {
                            // find relevant part
                            string part = TaskNameToPart[taskName];

                            // find relevant output location for this printer
                            string outputLocation = OutputLocationHelper.Instance.GetOutputLocation(printerName);

                            // A task name missing from TaskNameToPart throws KeyNotFoundException
                            // before this point. The catch logs it, and OrganizeOrders is skipped
                            // for this event.
                            Log.LogInfo("Assigning printer for orderid {0} printer {1} task {2} location {3} part {4}", orderid, printerName, taskName, outputLocation, part);

                            IEnumerable<PrintTowerOrderModel> foundOrders = MyTower.Orders.Where(order => order.OrderID == orderid.ToString());
                            if (foundOrders.Count() == 0) {
                                Log.LogWarn("Can't find order {0}", orderid);
                            }
                            else {
                                // COD-2333 - there could be multiple parts for a given task
                                IEnumerable<FulfillmentPart> foundParts = foundOrders.First().Parts.Where(p => p.Name == part);
                                // Only the first order and the first part with matching IDs are
                                // touched. Any further matches keep their current location.
                                if (foundParts.Count() == 0) {
                                    Log.LogWarn("Can't find part {0} for order {1}", part, orderid);
                                } else {
                                    FulfillmentPart foundPart = foundParts.First();
                                    // The printer's output location must parse as an integer. A
                                    // non-numeric value throws FormatException, which lands in the
                                    // catch.
                                    MyTower.UpdateLocationForPart(foundPart, int.Parse(outputLocation));
                                }
                            }
                        }
                    }
                }
                else if (eComponent == EpxGenericEventComponent.Printer) {
                    // Unlike the assignment branch, this check combines the event type and the
                    // machine-name match (case-insensitive) in one condition.
                    if (EpxGenericEvents.PrintingOfCopyCompleted == eEvent && 0 == string.Compare(Environment.MachineName, machineName, true)) {
                        string part = TaskNameToPart[taskName];
                        IEnumerable<PrintTowerOrderModel> foundOrders = MyTower.Orders.Where(order => order.OrderID == orderid.ToString());
                        if (foundOrders.Count() == 0) {
                            Log.LogWarn("Can't find order {0}", orderid);
                        }
                        else {
                            IEnumerable<FulfillmentPart> foundParts = foundOrders.First().Parts.Where(p => p.Name == part);
                            if (foundParts.Count() == 0) {
                                Log.LogWarn("Can't find part {0} for order {1}", part, orderid);
                            } else {
                                FulfillmentPart foundPart = foundParts.First();
                                Log.LogInfo("Updating #completed to {0} for order {1} part {2} at outputlocation {3}",
                                    copiesSoFar, orderid, part, foundPart.OutputLocation);
                                // CopiesSoFar is a running total, so it replaces Completed rather
                                // than adding to it. For example, events reporting 1, then 2, then
                                // 3 leave Completed at 3.
                                foundPart.Completed = copiesSoFar;
                            }
                        }
                    }
                }

                // Runs after every event that doesn't throw, including events from other
                // components or machines that changed nothing.
                MyTower.OrganizeOrders();
            } catch (Exception e) {
                Log.LogErr("Exception while processing generic status event: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Instance view of the shared static tower. Setting it replaces the tower for all
        /// instances and for MyTower.
        /// </summary>
        public PrintTower Tower {
            get {
                return _tower;
            }
            set {
                _tower = value;
            }
        }

        /// <summary>
        /// Static access to the same tower, used by the static event handlers, which have no
        /// instance.
        /// </summary>
        public static PrintTower MyTower {
            get {
                return _tower;
            }
            set {
                _tower = value;
            }

        }

        /// <summary>
        /// Adds an order at printing status to the tower, or refreshes the parts of an order
        /// already there. Entries at any other status are only logged, and nothing is removed here.
        /// </summary>
        private static void UpdateOrder(IEpxOrderStatusEntry entry) {
            Log.LogInfo("UpdateOrder orderid {0}, ordernumber {1}, status {2}, customer {3}", entry.orderid, entry.OrderNumber, entry.Status, entry.CustomerID);
            // only care about a limited set of statuses
            if (PrintingStatus == entry.Status) {
                // A fresh model is built even for known orders. Only its Parts are then used to
                // update the existing model.
                PrintTowerOrderModel order = new PrintTowerOrderModel();
                order.OrderID = entry.orderid.ToString();
                order.Parts = TallyOrderParts(entry.orderid);

                // Orders are matched by the string form of the numeric order ID.
                IEnumerable<PrintTowerOrderModel> foundOrders = MyTower.Orders.Where(o => o.OrderID == order.OrderID);
                if (foundOrders.Count() == 0) {
                    Log.LogInfo("UpdateOrder: adding new order {0}", order.OrderID);
                    try {
                        // Reads the Customer child of the Order business object to show a last
                        // name.
                        Velneto.RetailPlatform.BusinessObjects.IRow customer = (Velneto.RetailPlatform.BusinessObjects.IRow)((Velneto.RetailPlatform.BusinessObjects.IRow)Factory.GetBO("Order", entry.orderid, true)).GetChild("Customer");
                        // With no customer row, the entry's CustomerID is shown instead. Any
                        // failure in the lookup falls back to the placeholder below.
                        if (null == customer) {
                            order.Customer = entry.CustomerID;
                        } else {
                            order.Customer = customer["lastname"] as String;
                        }
                    } catch (Exception e) {
                        Log.LogErr("UpdateOrder: exception while getting customer lastname: {0}", e.ToString());
                        order.Customer = "(noname)";
                    }
                    MyTower.AddOrder(order);
                } else {
                    Log.LogInfo("UpdateOrder: updating existing order {0}", order.OrderID);
                    // The existing model keeps its identity and customer. Only the counts of
                    // matching parts change.
                    UpdateParts(foundOrders.First().Parts, order.Parts, order.OrderID);
                }
                // Re-sorts or regroups the tower after every add or update of a printing-status
                // order.
                MyTower.OrganizeOrders();
            }
        }


        /// <summary>
        /// Merges a recount into existing parts by name. Old parts with no match keep their values.
        /// New parts with no match are not added, so a part first seen in a recount never appears
        /// on the tower through this path.
        /// </summary>
        private static void UpdateParts(ThreadSafeObservableCollection<FulfillmentPart> oldParts, ThreadSafeObservableCollection<FulfillmentPart> newParts, string orderID) {
            foreach (FulfillmentPart part in oldParts) {
                IEnumerable<FulfillmentPart> foundParts = newParts.Where(q => q.Name == part.Name);
                // every part in newParts should also be in oldParts
                if (foundParts.Count() > 0) {
                    FulfillmentPart newPart = foundParts.First();
                    // Ordered and Completed are always overwritten with the recounted values, even
                    // when the recount is lower.
                    part.Ordered = newPart.Ordered;
                    part.Completed = newPart.Completed;
                    // TallyOrderParts never assigns OutputLocation, so a location set by a
                    // printer-assignment event survives a recount unless the fresh part carries a
                    // positive value.
                    if (newPart.OutputLocation > 0) {
                        Log.LogInfo("UpdateParts: changing OutputLocation from {0} to {1} for {2} prints in order {3}", part.OutputLocation, newPart.OutputLocation, part.Name, orderID);
                        part.OutputLocation = newPart.OutputLocation;
                    }
                }
            }
        }

        // create all unique parts for an order
        private static ThreadSafeObservableCollection<FulfillmentPart> TallyOrderParts(int orderId) {
            // Returns a new collection on every call. If an exception occurs, it holds the parts
            // added before the exception, or none if the row pass failed.
            ThreadSafeObservableCollection<FulfillmentPart> parts = new ThreadSafeObservableCollection<FulfillmentPart>();
            // Per-part sums keyed by part name. One sums ordered copies, the other sums completed
            // copies.
            Dictionary<string, int> copiesDictionary = new Dictionary<string, int>();
            Dictionary<string, int> doneDictionary = new Dictionary<string, int>();

            try {
                // COD-2071 - fulfillable is NOT equal to yellable
                foreach (Velneto.RetailPlatform.BusinessObjects.IRow row in ((Velneto.RetailPlatform.BusinessObjects.IRowCollection)((Velneto.RetailPlatform.BusinessObjects.IRow)Factory.GetBO("Order", orderId, true)).GetChild("ProductCollection")).GetRows(true, "factoryid <> 'bundlespec' and yellable=1")) {
                    string destination = (string)row["fulfilleddestination"];
                    int numberOfCopiesCompleted = (int)row["numberfulfilled"];
                    int numberOfCopies = (int)row["numberofcopies"];

                    object serviceLevel = row["servicelevel"];
                    // A missing service level counts as 1. Only rows at level 1 with a destination
                    // known to DestinationToPart are tallied, and all other rows are skipped.
                    int sl = 1;
                    if( null != serviceLevel ) {
                        sl = (int)serviceLevel;
                    }

                    // COD-1525 - bundle spec is NOT trackable, fulfillable products ARE trackable
                    if ( 1 == sl && DestinationToPart.ContainsKey(destination)) {
                        // Several rows can map to one part and are summed. For example, rows for
                        // part A with 2 and 3 copies ordered and 1 and 0 completed give Ordered 5
                        // and Completed 1.
                        string partName = DestinationToPart[destination];

                        Log.LogDebug("Order {3} Add {0} ordered={1} completed={2}", partName, numberOfCopies, numberOfCopiesCompleted, orderId);

                        // Zero or negative counts are not added, so a part with no positive
                        // ordered copies never gets an entry.
                        if (0 < numberOfCopies) {
                            if (false == copiesDictionary.ContainsKey(partName)) {
                                copiesDictionary[partName] = 0;
                            }

                            copiesDictionary[partName] += numberOfCopies;
                        }

                        // Completed counts are summed separately. They only reach a part whose
                        // ordered count was positive, because parts are created from
                        // copiesDictionary alone.
                        if (0 < numberOfCopiesCompleted) {
                            if (false == doneDictionary.ContainsKey(partName)) {
                                doneDictionary[partName] = 0;
                            }

                            doneDictionary[partName] += numberOfCopiesCompleted;
                        }

                        // track output location so that each part knows which printer it's assigned to print on
                        string printer = (string)row["printer"];
                        string outputLocation = OutputLocationHelper.Instance.GetOutputLocation(printer);
                        Log.LogDebug("Product says: printer {0} output location {1} (not used)", printer, outputLocation);
                    }
                }

                // One FulfillmentPart per part name with ordered copies. Completed stays at its
                // default unless some row reported positive completed copies.
                foreach (KeyValuePair<string, int> entry in copiesDictionary) {
                    FulfillmentPart part = new FulfillmentPart();
                    part.Name = entry.Key;
                    part.Ordered = entry.Value;
                    if (doneDictionary.ContainsKey(part.Name)) {
                        part.Completed = doneDictionary[part.Name];
                    }

                    Log.LogDebug("Created FulfillmentPart {0} ordered={1} completed={2} location={3} for order {4}",
                        part.Name, part.Ordered, part.Completed, part.OutputLocation, orderId);
                    parts.Add(part);
                }
            } catch (Exception e) {
                // Any cast or lookup failure on a row stops the whole tally, and the error is only
                // logged.
                Log.LogErr("TallyOrderParts: {0}", e.ToString());
            }
            return parts;
        }

        private static void OrderStatus_OnOrderDelete(int orderId) {
            // Removes only the first model with this order ID. An unknown ID is ignored.
            IEnumerable<PrintTowerOrderModel> foundOrders = MyTower.Orders.Where(order => order.OrderID == orderId.ToString());
            if (foundOrders.Count() > 0) {
                MyTower.RemoveOrder(foundOrders.First());
            }
        }

        private static void OrderStatus_OnOrderUpdated(int orderId) {
            // Only released orders are handled. Orders already marked AllDone are left as they
            // are, with no recount.
            if (HasOrderBeenReleased(orderId)) {
                IEnumerable<PrintTowerOrderModel> foundOrders = MyTower.Orders.Where(order => order.OrderID == orderId.ToString());
                if (foundOrders.Count() > 0) {
                    PrintTowerOrderModel order = foundOrders.First();
                    if (false == order.AllDone) {
                        // Recounts from the business objects and merges the result into the
                        // existing parts, so locations already assigned are kept.
                        ThreadSafeObservableCollection<FulfillmentPart> parts = TallyOrderParts(int.Parse(order.OrderID));
                        UpdateParts(order.Parts, parts, order.OrderID);
                        MyTower.OrganizeOrders();
                    }
                }
                else {
                    Log.LogInfo("OrderStatus_OnOrderUpdated: order {0} is new", orderId);
                    // An order not yet on the tower goes through UpdateOrder, which adds it only
                    // if its status equals PrintingStatus.
                    UpdateOrder((IEpxOrderStatusEntry)OrderStatus.get_OrderStatusEntry(orderId));
                }
            }
        }

        /// <summary>
        /// Handled the same way as an update for an order not on the tower: released orders go to
        /// UpdateOrder, which applies the status filter.
        /// </summary>
        private static void OrderStatus_OnNewOrder(int orderId) {
            if (HasOrderBeenReleased(orderId)) {
                UpdateOrder((IEpxOrderStatusEntry)OrderStatus.get_OrderStatusEntry(orderId));
            }
        }

        /// <summary>
        /// Fetched lazily from PermanentServices. A failure is logged and null is returned.
        /// </summary>
        private static EPXORDERSTATUSLib.IEpxOrderStatusCollection OrderStatus {
            get {
                if (null == m_epxOrderStatus) {
                    try {
                        m_epxOrderStatus = (IEpxOrderStatusCollection)PermanentServices.GetService("EpxOrderStatus");
                    } catch (Exception e) {
                        Log.LogErr("Can't fetch EpxOrderStatus: {0}", e.ToString());
                        m_epxOrderStatus = null;
                    }
                }
                return m_epxOrderStatus;
            }
        }

        /// <summary>
        /// Lazily creates one BOFactory shared by every static method that loads orders.
        /// </summary>
        private static IBOFactory Factory {
            get {
                if (null == m_factory) {
                    m_factory = new BOFactory();
                }
                return m_factory;
            }
        }

        /// <summary>
        /// Handles one alarm number specially, then always passes the alarm to the base class, even
        /// after an exception inside the try.
        /// </summary>
        public override void ClearAlarm(IEpxAlarm alarm, int nResponceChoice) {
            try {
                string alarmNumber = AlarmNumber(alarm);
                Log.LogInfo("ClearAlarm: alarm {0}", alarmNumber);
                // For this alarm, the part identified by the alarm's order ID and task gets its
                // output location reset to 0.
                if ("23-1" == alarmNumber) {
                    int orderId = AlarmOrderID(alarm);
                    Log.LogInfo("ClearAlarm: order {0}", orderId);
                    string printer = AlarmPrinter(alarm);
                    OutputLocationHelper.Instance.GetOutputLocation(printer);
                    IEnumerable<PrintTowerOrderModel> foundOrders = MyTower.Orders.Where(order => order.OrderID == orderId.ToString());
                    if (foundOrders.Count() > 0) {
                        PrintTowerOrderModel order = foundOrders.First();
                        string taskName = AlarmTask(alarm);
                        Log.LogInfo("ClearAlarm: task {0}", taskName);
                        // An unknown task name throws here. The catch logs it, and the base
                        // handler still runs.
                        string part = TaskNameToPart[taskName];
                        Log.LogInfo("ClearAlarm: part {0}", part);
                        IEnumerable<FulfillmentPart> foundParts = order.Parts.Where(p => p.Name == part);
                        if( foundParts.Count() > 0) {
                            FulfillmentPart foundPart = foundParts.First();
                            // Only the first matching part is reset.
                            MyTower.UpdateLocationForPart(foundPart, 0);
                        } else {
                            Log.LogWarn("ClearAlarm: can't find part {0}", part);
                        }
                    } else {
                        Log.LogWarn("ClearAlarm: can't find order {0}", orderId);
                    }
                }
            } catch (Exception e) {
                Log.LogErr("ClearAlarm: exception: {0}", e.ToString());
            }
            base.ClearAlarm(alarm, nResponceChoice);
        }

        /// <summary>
        /// Raises HidePrintTower only when at least one handler is attached.
        /// </summary>
        private void DoHidePrintTower(object o) {
            if (null != HidePrintTower) {
                HidePrintTower(o, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Creates the shared logger on first use, so static handlers can log before any instance
        /// exists.
        /// </summary>
        private static LoggingHelper Log {
            get {
                if (null == _logger) {
                    _logger = new LoggingHelper("PrintTowerStatusController");
                }
                return _logger;
            }
        }

        // Mapping from ordered part back to destination
        private static Dictionary<string, string> DestinationToPart;

        // Mapping from ordered part back to task name
        private static Dictionary<string, string> TaskNameToPart;

    }
}
