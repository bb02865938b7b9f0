/*
 * Caches a snapshot of the print queue fetched from the Lab Manager service and answers per-order
 * timing queries from it. RefreshOrderTimeData gets a LabMgrClient that is created on first use
 * and pinged, asks it for the queue as XML, and parses that XML into an OrderTime holding flat
 * lists of orders and order items. The new snapshot replaces the cached one only when parsing
 * succeeds and the root carries a non-empty CalculationDateTime that differs from
 * _lastCalculationDate, so a failed refresh leaves the earlier data in place. The two estimate
 * methods refresh only when nothing is cached yet, and after that read the last stored snapshot
 * until RefreshOrderTimeData is called again. Errors are logged and turned into sentinel results
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml;
using Velneto.DPS.Graphics.Heart;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;

namespace Velneto.PRINENOR.ConsumerOrderStatus
{
    public class OrderTimeEstimator : IOrderTimeEstimator
    {
        /// <summary>
        /// Last successfully parsed snapshot, read by both estimate methods; null until the first
        /// refresh that parses. It is replaced as a whole and never merged.
        /// </summary>
        OrderTime _currentOrderTimeData = null;
        /// <summary>
        /// Created on first use by GetLabManagerClient and kept for later calls; reset to null
        /// whenever Init or Ping fails, so the next call builds a new client.
        /// </summary>
        LabMgrClient _labManagerClient = null;
        LoggingHelper _logger;
        /// <summary>
        /// Compared with the incoming CalculationDateTime in ParseXmlOrderQueueInformation; a
        /// snapshot whose date equals this value is reported as not refreshed.
        /// </summary>
        string _lastCalculationDate;

        public OrderTimeEstimator()
        {
            _logger = new LoggingHelper("OrderTimeEstimator");
        }

        /// <summary>
        /// Parsed case-insensitively from the HoldStatus attribute; WaitForRelease is the enum's
        /// default value, so an order with a missing or unrecognized status reads as
        /// WaitForRelease.
        /// </summary>
        private enum OrderHoldStatus { WaitForRelease, Released }
        /// <summary>
        /// Parsed from each item's Status attribute; Pending is the default value, used when the
        /// attribute is missing or does not parse.
        /// </summary>
        private enum PrintStatus { Pending, Printing, CompletedButNotCollected, Error }

        /// <summary>
        /// In-memory form of one queue snapshot: the root attributes plus the Orders and OrderItems
        /// lists, either of which stays null when the XML lacks that child element.
        /// </summary>
        private class OrderTime
        {
            public string SessionId { get; set; }
            public string CalculationDate { get; set; }
            public string LocalizationId { get; set; }
            public List<Order> Orders { get; set; }
            public List<OrderItem> OrderItems { get; set; }
        }

        private class Order
        {
            public string OrderId { get; set; }
            public string OrderNumber { get; set; }
            public OrderHoldStatus HoldStatus { get; set; }
        }

        /// <summary>
        /// One queued print part, linked to its order only through ParentOrderId, which the
        /// estimate methods match against the caller's order id with ordinal, case-sensitive string
        /// equality. The integer fields stay 0 when their attribute is absent or not a valid
        /// integer.
        /// </summary>
        private class OrderItem
        {
            public string OrderItemId { get; set; }
            public string ParentOrderId { get; set; }
            public PrintStatus Status { get; set; }
            public int TimeToStartInS { get; set; }
            public int TimeToCompleteInS { get; set; }
            public string DescriptionKeyOrText { get; set; }
            public string PrinterName { get; set; }
            public int PercentageComplete { get; set; }
            public int NumberOfPrints { get; set; }
            public int CurrentPrint { get; set; }
            public string LocalizedDescriptionKeyText { get; set; }
        }

        /// <summary>
        /// Helper method to refresh the queue information on the Lab Manager.
        /// </summary>
        public void RefreshOrderTimeData()
        {
            // Any exception, including one raised when GetLabManagerClient returns null, is logged
            // by the catch below and leaves the cached snapshot unchanged.
            try
            {
                string strOrderQueueInformation;

                // On success the query fills strOrderQueueInformation with the queue as XML; a
                // false result only logs an error and keeps the old snapshot.
                if ((GetLabManagerClient() as ILmOrderStatus).QueryOrderQueueInformation("", out strOrderQueueInformation))
                {
                    OrderTime orderTime = null;
                    if (ParseXmlOrderQueueInformation(strOrderQueueInformation, out orderTime))
                    {
                        // The old snapshot is cleared only after the new one has parsed, so a
                        // failed parse never leaves the cache empty.
                        ClearCurrentData();

                        _currentOrderTimeData = orderTime;
                    }
                }
                else
                    _logger.LogErr($"RefreshOrderTimeData query failed");
            }
            catch (Exception exception)
            {
                _logger.LogErr("Exception calling RefreshOrderTimeData() on OrderTimeEstimator, exception = " + exception.ToString());
            }

        }


        /// <summary>
        /// Helper method to get the estimated start time for a specific order.
        /// </summary>
        /// <param name="orderId">The order Id for which we need the estimated start time.</param>
        /// <returns>The estimated start time of the given order.</returns>
        public int GetEstimatedStartTimeInSeconds(string orderId)
        {
            // -1 is returned when the order has no items, when no data could be loaded, or on
            // error.
            int nEarliestStartTime = -1;

            try
            {
                // Loads data only on first use: once any snapshot is cached, later calls do not
                // refresh by themselves, so callers must invoke RefreshOrderTimeData to see newer
                // times.
                if (_currentOrderTimeData == null)
                    RefreshOrderTimeData();

                if ((_currentOrderTimeData != null) && (_currentOrderTimeData.OrderItems != null))
                {
                    var OrderItems = _currentOrderTimeData.OrderItems.Where(o => o.ParentOrderId == orderId);
                    if (OrderItems != null)
                    {
                        foreach (var orderItem in OrderItems)
                        {
                            // Keeps the smallest non-negative start time; the first item is always
                            // taken, and a negative value is replaced by any later one. Example:
                            // items with 120, 45 and -1 give 120, then 45, and -1 is skipped, so
                            // the result is 45; items with -5 then 30 give 30, while a lone -5 is
                            // returned as is. A missing TimeToStartInS parses as 0 and so counts
                            // as the earliest.
                            if (nEarliestStartTime < 0 || (orderItem.TimeToStartInS >= 0 && orderItem.TimeToStartInS < nEarliestStartTime))
                                nEarliestStartTime = orderItem.TimeToStartInS;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.LogErr("Exception occurred while determining the estrimated start time for order {0}, {1}", orderId, exception.ToString());
                nEarliestStartTime = -1;
            }

            return nEarliestStartTime;
        }

        /// <summary>
        /// Helper method to get the estimated part completion time for a specific part.
        /// </summary>
        /// <param name="orderId">The order Id of the order.</param>
        /// <param name="printerName">The printer name for which we need the estimated completion time.</param>
        /// <returns>The estimated completion time of the given part.</returns>
        public int GetEstimatedPartCompletionTimeInSeconds(string orderId, string printerName)
        {
            // 0 is returned when no matching item exists, when no data could be loaded, or on
            // error, the same value as an item that reports 0 seconds.
            int nEstimatedCompletionTime = 0;

            try
            {
                if (_currentOrderTimeData == null)
                    RefreshOrderTimeData();

                if (_currentOrderTimeData != null)
                {
                    // Only the first item matching both the order id and the exact printer name is
                    // used. If the snapshot has no OrderItems list, Where throws and the catch
                    // returns 0.
                    var OrderItem = _currentOrderTimeData.OrderItems.Where(o => o.ParentOrderId == orderId && o.PrinterName == printerName).FirstOrDefault();
                    if (OrderItem != null)
                    {
                        nEstimatedCompletionTime = OrderItem.TimeToCompleteInS;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.LogErr("Exception occurred while getting the estimated completion time for order {0}, printer {1}. {2}", orderId, printerName, exception.ToString());
                nEstimatedCompletionTime = 0;
            }

            return nEstimatedCompletionTime;
        }

        private LabMgrClient GetLabManagerClient()
        {
            try
            {
                // A cached client is returned without another Init or Ping.
                if (_labManagerClient != null)
                    return _labManagerClient;

                // Init and then Ping must both succeed; on either failure the field is reset so
                // the next call starts over with a fresh client.
                _labManagerClient = new LabMgrClient();
                if (!_labManagerClient.Init())
                {
                    _logger.LogErr("Couldn't initialize the Lab Manager Client.");
                    _labManagerClient = null;
                    return null;
                }
                if (!_labManagerClient.Ping())
                {
                    _logger.LogErr("The Lab Manager service is not running.");
                    _labManagerClient = null;
                    return null;
                }
            }
            catch ( Exception exception)
            {
                _logger.LogErr("Exception occurred while initializing the Lab Manager Client. {0}", exception.ToString());
                _labManagerClient = null;
                return null;
            }

            return _labManagerClient;
        }

        /// <summary>
        /// Parses the order queue infromation in XML format into a class structure.
        /// </summary>
        /// <param name="xmlOrderQueueInformation">XML representation of the order queue information.</param>
        /// <param name="orderTime">Structured order queue information.</param>
        /// <returns>True if the order queue information was refreshed.</returns>
        private bool ParseXmlOrderQueueInformation(string xmlOrderQueueInformation, out OrderTime orderTime)
        {
            // orderTime is null on empty input or after an exception; otherwise an OrderTime is
            // returned even alongside false when the date check fails, so callers must go by the
            // return value.
            orderTime = null;
            bool bRefreshed = false;            

            var doc = new XmlDocument();
            try
            {
                if (String.IsNullOrEmpty(xmlOrderQueueInformation) == false)
                {
                    // Malformed XML throws here and reaches the catch, which returns false with a
                    // null orderTime.
                    doc.LoadXml(xmlOrderQueueInformation);

                    orderTime = new OrderTime();

                    // Root attributes are read only when the root element is named OrderTime; any
                    // other root leaves CalculationDate null, so the check below fails and false
                    // is returned.
                    if ((doc.DocumentElement != null) && (doc.DocumentElement.Name == "OrderTime"))
                    {
                        orderTime.SessionId = doc.DocumentElement.Attributes["SessionId"]?.Value;
                        orderTime.CalculationDate = doc.DocumentElement.Attributes["CalculationDateTime"]?.Value;
                        orderTime.LocalizationId = doc.DocumentElement.Attributes["LocalizationId"]?.Value;
                        _logger.LogDebug("SessionID {0}\n Calculation Date: {1}\n Localization ID: {2}\n", orderTime.SessionId, orderTime.CalculationDate, orderTime.LocalizationId);
                    }

                    // Children are parsed only when CalculationDateTime is present and differs
                    // from _lastCalculationDate by exact string comparison.
                    if (String.IsNullOrEmpty(orderTime.CalculationDate) == false && orderTime.CalculationDate != _lastCalculationDate)
                    {                      

                        // Only children named Orders and OrderItems are read and others are
                        // ignored; a missing one leaves its list null, and a repeated one
                        // overwrites the list parsed from the earlier one.
                        foreach (XmlNode child in doc.DocumentElement.ChildNodes)
                        {
                            if (child.Name == "Orders")
                            {
                                orderTime.Orders = ParseXmlOrdersData(child);
                            }
                            else if (child.Name == "OrderItems")
                            {
                                orderTime.OrderItems = ParseXmlOrderItemsData(child);
                            }
                        }
                        // Set even if a child parser logged an error, since those parsers return
                        // partial lists instead of throwing.
                        bRefreshed = true;
                    }
                        
                }
            }
            catch (Exception exception)
            {
                bRefreshed = false;
                orderTime = null;
                _logger.LogErr("Error parsing XML order data: {0}", exception.ToString());
            }

            return bRefreshed;
        }

        private List<Order> ParseXmlOrdersData(XmlNode xmlOrdersNode)
        {
            // Returns an empty list for a null node and the orders parsed so far if a child
            // throws; it never returns null.
            var orders = new List<Order>();

            // Holds the id of the last order read, so the error log names the order being parsed
            // when an exception occurs.
            string strOrderId = "";
            try
            {                
                if (xmlOrdersNode != null)
                {
                    // Every child node becomes an Order without its element name being checked; a
                    // child with no Attributes collection, such as a comment, makes the indexer
                    // call throw, ending the loop with the orders parsed so far.
                    foreach (XmlNode child in xmlOrdersNode.ChildNodes)
                    {
                        var newOrder = new Order();
                        newOrder.OrderId = child.Attributes["OrderId"]?.Value;
                        strOrderId = newOrder.OrderId;
                        newOrder.OrderNumber = child.Attributes["OrderNumber"]?.Value;
                        var strHoldStatus = child.Attributes["HoldStatus"]?.Value;
                        if (String.IsNullOrEmpty(strHoldStatus) == false)
                        {
                            OrderHoldStatus OrderHoldStatus;
                            // Case-insensitive parse, and numeric text such as "1" also parses; on
                            // failure HoldStatus keeps its default, WaitForRelease.
                            if (Enum.TryParse<OrderHoldStatus>(strHoldStatus, true, out OrderHoldStatus ))
                                newOrder.HoldStatus = OrderHoldStatus;
                        }

                        _logger.LogDebug("OrderID {0}\n Order Number: {1}\n Hold Status: {2}", newOrder.OrderId, newOrder.OrderNumber, newOrder.HoldStatus);

                        orders.Add(newOrder);                        
                    }
                }                
            }
            catch (Exception exception)
            {
                _logger.LogErr("Exception occured while parsing xml order data for order {0}. {1}", strOrderId, exception.ToString());
            }

            return orders;
        }

        private List<OrderItem> ParseXmlOrderItemsData(XmlNode xmlOrderItemsNode)
        {
            // Same shape as ParseXmlOrdersData: every child node becomes an item, and an exception
            // returns the items parsed before it.
            var orderItems = new List<OrderItem>();

            try
            {
                if (xmlOrderItemsNode != null)
                {
                    foreach (XmlNode child in xmlOrderItemsNode.ChildNodes)
                    {
                        var newOrderItem = new OrderItem();
                        newOrderItem.OrderItemId = child.Attributes["OrderItemId"]?.Value;
                        newOrderItem.ParentOrderId = child.Attributes["ParentOrderId"]?.Value;

                        var strStatus = child.Attributes["Status"]?.Value;
                        if (String.IsNullOrEmpty(strStatus) == false)
                        {
                            PrintStatus PrintStatus;
                            // Case-insensitive; an unknown status leaves the default Pending.
                            if (Enum.TryParse<PrintStatus>(strStatus, true, out PrintStatus))
                                newOrderItem.Status = PrintStatus;
                        }
                        
                        // Each integer attribute is read with int.TryParse: absent, empty,
                        // non-numeric or out-of-range text leaves the property at 0, while text
                        // such as "-12" is stored as -12.
                        var strTimeToStartInS = child.Attributes["TimeToStartInS"]?.Value;
                        {
                            int nTimeToStart;
                            if (String.IsNullOrEmpty(strTimeToStartInS) == false)
                            {
                                if (int.TryParse(strTimeToStartInS, out nTimeToStart))
                                    newOrderItem.TimeToStartInS = nTimeToStart;
                            }
                        }

                        var strTimeToCompleteInS = child.Attributes["TimeToCompleteInS"]?.Value;
                        {
                            int nTimeToComplete;
                            if (String.IsNullOrEmpty(strTimeToCompleteInS) == false)
                            {
                                if (int.TryParse(strTimeToCompleteInS, out nTimeToComplete))
                                    newOrderItem.TimeToCompleteInS = nTimeToComplete;
                            }
                        }

                        newOrderItem.DescriptionKeyOrText = child.Attributes["DescriptionKeyOrText"]?.Value;
                        newOrderItem.LocalizedDescriptionKeyText = child.Attributes["LocalizedDescriptionKeyText"]?.Value;
                        // Stored as given; GetEstimatedPartCompletionTimeInSeconds matches it
                        // exactly against the caller's printer name.
                        newOrderItem.PrinterName = child.Attributes["PrinterName"]?.Value;
                       
                        var strNumberOfPrints = child.Attributes["NumberOfPrints"]?.Value;
                        {
                            int nNumberOfPrints;
                            if (String.IsNullOrEmpty(strNumberOfPrints) == false)
                            {
                                if (int.TryParse(strNumberOfPrints, out nNumberOfPrints))
                                    newOrderItem.NumberOfPrints = nNumberOfPrints;
                            }
                        }

                        var strCurrentPrint = child.Attributes["CurrentPrint"]?.Value;
                        {
                            int nCurrentPrint;
                            if (String.IsNullOrEmpty(strCurrentPrint) == false)
                            {
                                if (int.TryParse(strCurrentPrint, out nCurrentPrint))
                                    newOrderItem.CurrentPrint = nCurrentPrint;
                            }
                        }

                        var strPercentageComplete = child.Attributes["PercentageComplete"]?.Value;
                        {
                            int nPercentageComplete;
                            if (String.IsNullOrEmpty(strPercentageComplete) == false)
                            {
                                if (int.TryParse(strPercentageComplete, out nPercentageComplete))
                                    newOrderItem.PercentageComplete = nPercentageComplete;
                            }
                        }

                        _logger.LogDebug("OrderID {0}\n Status: {1}\n Time to start (sec): {2}\n Time to complete (sec): {3}\n Number of prints: {4}",
                                                                      newOrderItem.ParentOrderId, 
                                                                      newOrderItem.Status,
                                                                      newOrderItem.TimeToStartInS,
                                                                      newOrderItem.TimeToCompleteInS,
                                                                      newOrderItem.NumberOfPrints);

                        orderItems.Add(newOrderItem);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.LogErr("Exception occurred while parsing xml data.m {0}", exception.ToString());
            }
            return orderItems;
        }

        /// <summary>
        /// Empties both lists of the old snapshot in place before dropping the reference;
        /// RefreshOrderTimeData calls it just before storing the new snapshot.
        /// </summary>
        private void ClearCurrentData()
        {
            if (_currentOrderTimeData != null)
            {
                if (_currentOrderTimeData.Orders != null)
                    _currentOrderTimeData.Orders.Clear();

                if (_currentOrderTimeData.OrderItems != null)
                    _currentOrderTimeData.OrderItems.Clear();

                _currentOrderTimeData = null;
            }
        }
    }
}
