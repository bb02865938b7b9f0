namespace Velneto.DPS.ManageOrders
{
    public enum DPSTask : int
    {
        DPSEnterOrder,
        DPSPreviewOrder,
        DPSManageOrders,
        DPSAdmin,
        DPSManageAlarms,
        DPSTools,
        NoTask,
        // the forms name their task (the tab they show as active) in other spellings
        EnterOrder = DPSEnterOrder, UserLogOn = DPSEnterOrder, Normal = DPSEnterOrder, MakeoverOrder = DPSEnterOrder,
        PicturePackage = DPSEnterOrder, None = NoTask, Unknown = NoTask,
        ManageOrders = DPSManageOrders, ViewList = DPSPreviewOrder, Task2 = DPSPreviewOrder, makeover = DPSPreviewOrder,
        Orders = DPSManageOrders, ENTERORDER = DPSEnterOrder, PREVIEW = DPSPreviewOrder, Alarms = DPSManageAlarms,
        MANAGEALARMS = DPSManageAlarms, SETUP = DPSAdmin,
    }

    public enum DPSOrderView : int
    {
        ActiveQ, NetworkQ, CompleteQ, PickupQ
    }

    public enum DPSSortFields : int
    {
        SortNone,            // no sort defined 
        SortOrderNumber,
        SortName,
        SortPhoneNumber,
        SortTime,           // sort on start, completion or pickup time
        SortPriority,
        SortStatus,
        SortException,
    }

    public enum DPSTimeFields : int
    {
        TimeNone = 0,        // no time defined
        TimeSubmitted,       // time for DateTimeTicks in DPSOrderData.cs
        TimeCompletion,      // time for completion   
        TimePickup,          // time for pickup
    }

    public enum DPSDisplayFilter : int
    {
        AllOrders,
        GiftingOrders,
        // the screens' spellings
        DisplayAll = AllOrders, Regular = AllOrders, DisplayGifting = GiftingOrders, GiftOnly = GiftingOrders,
    }

    public enum DPSScrollToStates : int
    {
        DontShow,       // does not show a "scroll to" button
        NoScroll,       // no need to show a "scroll to" button since no features available
        ScrollToRelease, // scroll to the "release" button on bar
        ScrollToTask,   // scroll to the task onscreen
        ScrollToError   // scroll to the error display onscreen
    }

    public enum DPSExceptionStatus : int
    {
        OrderOK,
        OrderWarning,
        OrderError,
    }

    public enum DPSPrintSize : int
    {
        PrintSizeNone,
        PrintSize4Inch,
        LrintSize5Inch,
    }

    public enum DPSServiceLevel : int
    {
        ServiceLevelNone,
        ServiceLevelASAP,
        ServiceLevelOneHour,
        ServiceLevelNextDay
    }

    public enum DPSProcessingType : int
    {
        ProcessingTypeNone,
        ProcessingTypeBasic,
        ProcessingTypePremium,
        ProcessingTypePremiumPlus
    }
}
