/*
 * Declares the order-management contracts: a delegate that takes an order id, enums for system
 * state and sort fields, and a chain of order-info interfaces in which each version adds one
 * product query or one property to the one before it. Code holding a later interface can therefore
 * use every earlier member.
 */
using System;
using System.Drawing;

namespace Velneto.PM.OrderManagementSupport
{
    public delegate void MonitorFulfillmentHandler(int orderID);

    public enum OmSystemState { idle, active, error, alert, down, OmErr, OmEnterCode, MediaAdvanceInProgress };

    public enum OmSortFields { OmSortByOrderNumber, OmSortByCustomer, OmSortByStatus, OmSortByDateTime };

    public interface IOmOrderInfo
    {
        bool AnyThermalProducts();
        bool AnyLabProducts();
        bool AnyCDProducts();
        bool AnyDVDProducts();
        bool AnyFloppyProducts();
        bool AnyHardDiskProducts();
        bool AnyGiftingProducts();

        int OrderID { get; set; }
        string OrderNumber { get; set; }
        string ClaimNumber { get; set; }
        DateTime CreationTime { get; set; }
        bool IsOrderInError { get; }
        string OrderStateTag { get; }
        Image PreviewImage { get; }
        string GetOutputTotalProdcutDetails();
        int GetOutputTotalProdcutCount();
    }
    
    /// <summary>
    /// Each interface in this chain inherits its predecessor, so an IOmOrderInfo4 can also be used
    /// wherever IOmOrderInfo, IOmOrderInfo2 or IOmOrderInfo3 is expected.
    /// </summary>
    public interface IOmOrderInfo2 : IOmOrderInfo
    {
        bool AnyAPEXProducts();
    }

    public interface IOmOrderInfo3 : IOmOrderInfo2
    {
        DateTime LmPromisedCompletionTime { get; set; }
    }

    public interface IOmOrderInfo4 : IOmOrderInfo3
    {
        bool AnyHubProducts();
    }
}
