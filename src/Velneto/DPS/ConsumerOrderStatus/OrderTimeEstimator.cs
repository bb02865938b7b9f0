using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabMgr;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// Interface to provide needed methods for the UI for the
    /// OrderTimeEstimator
    /// </summary>
    public interface IOrderTimeEstimator
    {
        void RefreshOrderTimeData();
        int GetEstimatedStartTimeInSeconds(string orderId);
        int GetEstimatedPartCompletionTimeInSeconds(string orderId, string printerName);
    }

    public class OrderTimeEstimator : IOrderTimeEstimator
    {
        #region Private Structs, Enums & Variables

        /// <summary>
        /// Below are the C# representations of the XML returned from the Lab Manager query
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
            public string LocalizedDescriptionKeyText  { get; set; }
        }

        private enum OrderHoldStatus
        {
            WaitForRelease,
            Released
        }

        private enum PrintStatus
        {
            Pending,                // Job queued but printing has not started yet
            Printing,
            CompletedButNotCollected,
            Error
        }

        private OrderTime _currentOrderTimeData = null;
        private LabMgrClient _labManagerClient = null;
        private LoggingHelper _logger = null;
        private string _lastCalculationDate;

        #endregion

        #region Constructors

        public OrderTimeEstimator() 
        {
            _logger = new LoggingHelper("OrderTimeEstimator");
        }

        #endregion
        
        #region Public methods

        public void RefreshOrderTimeData()
        {
           try
           {
              string xmlOrderQueueInfo;

              LabMgrClient labMgrClient = GetLabManagerClient();
              ILmOrderStatus orderStatus = (ILmOrderStatus)labMgrClient;

              if (orderStatus.QueryOrderQueueInformation("", out xmlOrderQueueInfo))
              {
                 OrderTime orderTimeData = null;

                 if (ParseXmlOrderQueueInformation(xmlOrderQueueInfo, out orderTimeData))
                 {
                    ClearCurrentData();
                    _currentOrderTimeData = orderTimeData;
                 }
              }
              else
              {
                 _logger.LogErr(string.Format("RefreshOrderTimeData query failed"));
              }
           }
           catch (Exception ex)
           {
              _logger.LogErr("Exception calling RefreshOrderTimeData() on OrderTimeEstimator, exception = " + ex);
           }
        }

        /// <summary>
        /// Returns the estimated start time in seconds for the provided orderId.
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns>estimated start time in seconds, -1: if order is not in the order queue</returns>
        public int GetEstimatedStartTimeInSeconds(string orderId)
        {
            int startTimeInSec = -1;
            
            if (_currentOrderTimeData == null)
                RefreshOrderTimeData();

            // The current data will only be returned from the RefreshOrderTimeData method ifif the 
            // results have actually changed.  This is too costly to repeatedlly perform calculations
            // against the progress bar length on the slider.
            if (_currentOrderTimeData != null && _currentOrderTimeData.OrderItems != null)
            {
                // use all items in order to get the shortest order time (if order had color and bw items), otherwise gets incorrect time for bw,
                // since color is slower it takes longer to start up
                IEnumerable<OrderItem> orderItems = _currentOrderTimeData.OrderItems.Where(o => o.ParentOrderId == orderId);
                if (orderItems != null)
                {
                    foreach (OrderItem orderItem in orderItems)
                    {
                        if (startTimeInSec < 0 || (orderItem.TimeToStartInS >= 0 && orderItem.TimeToStartInS < startTimeInSec))
                        {
                            startTimeInSec = orderItem.TimeToStartInS;
                        }
                    }
                }
            }

            return startTimeInSec;
        }

        /// <summary>
        /// Returns the estimated completion time in seconds for the provided orderId & printerName.  
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="printerName"></param>
        /// <returns>estimated completion time in seconds, 0: if order is not in the order queue </returns>
        public int GetEstimatedPartCompletionTimeInSeconds(string orderId, string printerName)
        {
            int completionTimeInSec = 0;
            
            if (_currentOrderTimeData == null)
                RefreshOrderTimeData();

            // The current data will only be returned from the RefreshOrderTimeData method ifif the 
            // results have actually changed.  This is too costly to repeatedlly perform calculations
            // against the progress bar length on the slider.
            if (_currentOrderTimeData != null && _currentOrderTimeData.OrderItems != null)
            {
                OrderItem orderItem = _currentOrderTimeData.OrderItems.Where(o => 
                                                                                o.ParentOrderId == orderId &&
                                                                                o.PrinterName == printerName).FirstOrDefault();
                if (orderItem != null)
                {
                    completionTimeInSec = orderItem.TimeToCompleteInS;
                }
            }

            return completionTimeInSec;
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Helper method to connect to Lab Manager
        /// </summary>
        /// <returns></returns>
        private LabMgrClient GetLabManagerClient()
        {
            try
            {
                if (_labManagerClient != null)
                    return _labManagerClient;
           
                _labManagerClient = new LabMgrClient();
                if (!_labManagerClient.Init())
                {
                    _logger.LogErr("Couldn't initialize the Lab Manager Client.");
                    _labManagerClient = null;
                }
                else if (!_labManagerClient.Ping())
                {
                    _logger.LogErr("The Lab Manager service is not running.");
                    _labManagerClient = null;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred while initializing the Lab Manager Client. {0}", ex.ToString());
                _labManagerClient = null;
            }
            return _labManagerClient;
            
        }

        /// <summary>
        /// Helper method to parse the XML data from Lab Manager and load
        /// internal C# structs with the order and order item time to start/time to completion
        /// data.
        /// </summary>
        /// <param name="xmlOrderQueueInformation"></param>
        /// <param name="orderTime"></param>
        private bool ParseXmlOrderQueueInformation(string xmlOrderQueueInformation, out OrderTime orderTime)
        {
            orderTime = null;
            bool hasChanged = false;
            XmlDocument xmlDoc = new XmlDocument();
            
            try
            {
                if (!String.IsNullOrEmpty(xmlOrderQueueInformation))
                {
                    xmlDoc.LoadXml(xmlOrderQueueInformation);
                    orderTime = new OrderTime();

                    if (xmlDoc.DocumentElement != null && xmlDoc.DocumentElement.Name == "OrderTime")
                    {
                        orderTime.SessionId = xmlDoc.DocumentElement.Attributes["SessionId"]?.Value;
                        orderTime.CalculationDate = xmlDoc.DocumentElement.Attributes["CalculationDateTime"]?.Value;
                        orderTime.LocalizationId = xmlDoc.DocumentElement.Attributes["LocalizationId"]?.Value;
                        _logger.LogDebug("SessionID {0}\n Calculation Date: {1}\n Localization ID: {2}\n", 
                            orderTime.SessionId, orderTime.CalculationDate, orderTime.LocalizationId);
                    }

                    // Compare the calcuation date to the date from the last data read,
                    // if it's different load the list of orders and order items otherwise mark as no change
                    // and no need to load the lists of items
                    if (!String.IsNullOrEmpty(orderTime.CalculationDate)
                        && orderTime.CalculationDate != _lastCalculationDate)
                    {
                        foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                        {
                            if (node.Name == "Orders")
                            {
                                orderTime.Orders = ParseXmlOrdersData(node);
                            }
                            else if (node.Name == "OrderItems")
                            {
                                orderTime.OrderItems = ParseXmlOrderItemsData(node);
                            }
                        }
                        hasChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                hasChanged = false;
                orderTime = null;
                _logger.LogErr("Error parsing XML order data: {0}", ex.ToString());
            }
            return hasChanged;
        }

        /// <summary>
        /// Helper method to parse the XML Order items from Lab Manager 
        /// into the internal list of structs.
        /// </summary>
        /// <param name="xmlOrdersNode"></param>
        private List<Order> ParseXmlOrdersData(XmlNode xmlOrdersNode)
        {
            List<Order> orderList = new List<Order>();
            if (xmlOrdersNode != null)
            {
                foreach (XmlNode orderNode in xmlOrdersNode.ChildNodes)
                {
                    Order order = new Order();
                    order.OrderId = orderNode.Attributes["OrderId"]?.Value;
                    order.OrderNumber = orderNode.Attributes["OrderNumber"]?.Value;
                    string status = orderNode.Attributes["HoldStatus"]?.Value;
                    OrderHoldStatus orderStatus;
                    if (!String.IsNullOrEmpty(status) && Enum.TryParse(status, true, out orderStatus))
                    {
                        order.HoldStatus = orderStatus;
                    }
                    _logger.LogDebug("OrderID {0}\n Order Number: {1}\n Hold Status: {2}", order.OrderId, order.OrderNumber,
                        order.HoldStatus);
                    orderList.Add(order);
                }
            }
            return orderList;
        }

        /// <summary>
        /// Helper method to parse the XML Order item data from Lab Manager
        /// into the internal list of structs.
        /// </summary>
        /// <param name="xmlOrderItemsNode"></param>
        private List<OrderItem> ParseXmlOrderItemsData(XmlNode xmlOrderItemsNode)
        {
            List<OrderItem> orderItemList = new List<OrderItem>();
            if (xmlOrderItemsNode != null)
            {
                foreach (XmlNode orderItemNode in xmlOrderItemsNode.ChildNodes)
                {
                    OrderItem orderItem = new OrderItem();
                    orderItem.OrderItemId = orderItemNode.Attributes["OrderItemId"]?.Value;
                    orderItem.ParentOrderId = orderItemNode.Attributes["ParentOrderId"]?.Value;
                    string status = orderItemNode.Attributes["Status"]?.Value;
                    PrintStatus printStatus;
                    if (!String.IsNullOrEmpty(status) && Enum.TryParse(status, true, out printStatus))
                    {
                        orderItem.Status = printStatus;
                    }

                    string timeToStartValue = orderItemNode.Attributes["TimeToStartInS"]?.Value;
                    int timeToStart;
                    if (!String.IsNullOrEmpty(timeToStartValue) && Int32.TryParse(timeToStartValue, out timeToStart))
                    {
                        orderItem.TimeToStartInS = timeToStart;
                    }

                    string timeToCompleteValue = orderItemNode.Attributes["TimeToCompleteInS"]?.Value;
                    int timeToComplete;
                    if (!String.IsNullOrEmpty(timeToCompleteValue) && Int32.TryParse(timeToCompleteValue, out timeToComplete))
                    {
                        orderItem.TimeToCompleteInS = timeToComplete;
                    }
                    orderItem.DescriptionKeyOrText = orderItemNode.Attributes["DescriptionKeyOrText"]?.Value;
                    orderItem.LocalizedDescriptionKeyText = orderItemNode.Attributes["LocalizedDescriptionKeyText"]?.Value;
                    orderItem.PrinterName = orderItemNode.Attributes["PrinterName"]?.Value;

                    string numberOfPrintsValue = orderItemNode.Attributes["NumberOfPrints"]?.Value;
                    int numberOfPrints;
                    if (!String.IsNullOrEmpty(numberOfPrintsValue) && Int32.TryParse(numberOfPrintsValue, out numberOfPrints))
                    {
                        orderItem.NumberOfPrints = numberOfPrints;
                    }

                    string currentPrintValue = orderItemNode.Attributes["CurrentPrint"]?.Value;
                    int currentPrint;
                    if (!String.IsNullOrEmpty(currentPrintValue) && Int32.TryParse(currentPrintValue, out currentPrint))
                    {
                        orderItem.CurrentPrint = currentPrint;
                    }

                    string percentageCompleteValue = orderItemNode.Attributes["PercentageComplete"]?.Value;
                    int percentageComplete;
                    if (!String.IsNullOrEmpty(percentageCompleteValue) && Int32.TryParse(percentageCompleteValue, out percentageComplete))
                    {
                        orderItem.PercentageComplete = percentageComplete;
                    }

                    _logger.LogDebug("OrderID {0}\n Status: {1}\n Time to start (sec): {2}\n Time to complete (sec): {3}\n Number of prints: {4}",
                        orderItem.ParentOrderId, orderItem.Status, orderItem.TimeToStartInS,
                        orderItem.TimeToCompleteInS, orderItem.NumberOfPrints);

                    orderItemList.Add(orderItem);
                }
            }
            return orderItemList;
        }

        /// <summary>
        /// Helper method to free up memory before reloading the data.  If the available memory
        /// on the system is limited and order of operations is not taken into account it is 
        /// possible to get an out of memory exception when constructed by garbage collection.
        /// </summary>
        private void ClearCurrentData()
        {
            if (_currentOrderTimeData != null)
            {
                if (_currentOrderTimeData.Orders != null)
                {
                    _currentOrderTimeData.Orders.Clear();
                }
                if (_currentOrderTimeData.OrderItems != null)
                {
                    _currentOrderTimeData.OrderItems.Clear();
                }
                _currentOrderTimeData = null;
            }
        }

        #endregion
    }
}
