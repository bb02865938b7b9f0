namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("42845B05-B7E1-45c9-A60C-8B64976B49FB")]
    public enum OrderStatus
    {
        INVALID,
        CREATED,
        CANCELLED,
        INPROCESS,
        COMPLETE,
        PAUSED,
        PICTUREPACKAGE,
        NETWORK_RESERVED,
        PAY_INIT,
        PAY_ABORTED,
        PAY_ERROR,
        PAID,
        INITIATED,
        TERMINATED,
        PAY_CANCELLED,
        PAY_PENDING,
        ACKNOWLEDGED,
        // the order-management names of the same states (106 OmOrderCollection, 187 checkout controllers)
        Printing = INPROCESS,
        Active = INPROCESS,
        Paused = PAUSED,
        Completed = COMPLETE,
        Completed_Clean = COMPLETE,
        Canceling = CANCELLED,
        Processing = INPROCESS, // 168 FormSimpleOrdersController (an order not completed yet)
        ORDER_CANCELLED = CANCELLED, // 044 OrderAccessor (a cancelled session's order)
        kOrderStatus_Deleted = CANCELLED // 161 FormEditFilmDropOrderController (the original of an edited order)
    }
}
