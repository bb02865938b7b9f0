using System.Collections.Generic;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// What the order tracker asks of its tracking service (OrderTrackerService): send an order's status to
    /// Net2Retail and read an order's completion and status from its attributes.
    /// </summary>
    internal interface IOrderTrackerService3
    {
        ResultCode SubmitOrderStatus(bool sendToRepository, string netId, string netOrderId, OrderStatusCode status,
            OrderStatusSeverity severity, OrderStatusComponent component, OrderStatusDetail detail, string statusDescription,
            List<ProductCompletionData> productCompletionList, List<OrderStatusData> additionalData,
            List<OrderStatusAttachment> attachments);

        List<ProductCompletionData> GetOrderCompletionStatus(object orderId);

        bool GetOrderStatusCodeViaOrderAttributes(object orderId, out OrderStatusDetail code, out string desc);
    }
}
