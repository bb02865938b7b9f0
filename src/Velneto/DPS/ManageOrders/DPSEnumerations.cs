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
        ManageOrders = DPSManageOrders, ViewList = DPSManageOrders, Task2 = DPSPreviewOrder, makeover = DPSPreviewOrder,
        Orders = DPSManageOrders, ENTERORDER = DPSEnterOrder, PREVIEW = DPSPreviewOrder, Alarms = DPSManageAlarms,
        MANAGEALARMS = DPSManageAlarms, SETUP = DPSAdmin,
        // the simple mode's tasks (168 FormSimpleBase)
        SIMPLEORDERS = NoTask + 1, SIMPLEALARMS, SIMPLETOOLS, IDPHOTO, SIMPLEORDERTRACKER,
        // the XL active queue's biometric ID button (165): the simple mode's ID photo task
        BiometricIDPhoto = IDPHOTO,
    }

    public enum DPSOrderView : int
    {
        ActiveQ, NetworkQ, CompleteQ, PickupQ,
        // the queue screens' spellings (XL and later manage orders screens)
        Active = ActiveQ, ActiveOrders = ActiveQ, ActiveQueue = ActiveQ,
        Network = NetworkQ, NetworkOrders = NetworkQ, NetworkQueue = NetworkQ, eNetworkOrders = NetworkQ,
        Completed = CompleteQ, CompletedOrders = CompleteQ, CompleteQueue = CompleteQ, DPSORDERCOMPLETED = CompleteQ,
        ReadyForPickupQueue = PickupQ,
        // the simple queue screens' spellings (168): the active queue, its list rows' network and completed views
        Simple = ActiveQ, Digital = ActiveQ, Help_Desk = NetworkQ, Manage_Orders = CompleteQ,
        // the PRINENOR queue screens' spelling (172): the basic view, the active queue
        Basic = ActiveQ,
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
        SortSource,         // the order's source (kiosk, web, Net2Retail)
        SortNetworkID,      // the customer's network id
        SortPromisedTime,   // the promised completion time (the XL active queue's PCM button, 165)
        // the queue screens' spellings of the sort fields
        OrderNumber = SortOrderNumber, OrderNumberField = SortOrderNumber, SortByOrderNumber = SortOrderNumber,
        DPSSORT_ORDER_NUMBER = SortOrderNumber, eOrderNumber = SortOrderNumber, ExtOrderNumberField = SortOrderNumber,
        Name = SortName, CustomerName = SortName, Customer = SortName, CustomerLastName = SortName, LastName = SortName,
        LastNameField = SortName, FirstLastName = SortName, SortByCustomerName = SortName, DPSSORT_LAST_NAME = SortName,
        eCustomerLstName = SortName,
        PhoneNumber = SortPhoneNumber, Phone = SortPhoneNumber, HomePhone = SortPhoneNumber, SortByPhone = SortPhoneNumber,
        DPSSORT_PHONE = SortPhoneNumber, ePhoneNumber = SortPhoneNumber,
        Time = SortTime, Date = SortTime, DateField = SortTime, OrderDate = SortTime, SortByOrderDate = SortTime,
        eOrderDate = SortTime, PromisedTime = SortPromisedTime, DeliveryDate = SortTime, CompletionTimeActual = SortTime,
        DPSSORT_FINISH_DATE = SortTime,
        Priority = SortPriority, PriorityColumn = SortPriority, PriorityField = SortPriority, SortByPriority = SortPriority,
        eOrderPriority = SortPriority,
        Status = SortStatus, StatusField = SortStatus, OrderStatus = SortStatus, eOrderStatus = SortStatus,
        Source = SortSource, SourceField = SortSource, OrderSource = SortSource, SortBySource = SortSource,
        ProductName = SortSource, eNet2Retail = SortSource,
        NetworkID = SortNetworkID, SortByCustomerNetworkID = SortNetworkID,
    }

    public enum DPSTimeFields : int
    {
        TimeNone = 0,        // no time defined
        TimeSubmitted,       // time for DateTimeTicks in DPSOrderData.cs
        TimeCompletion,      // time for completion   
        TimePickup,          // time for pickup
        // the queue screens' spellings of the time fields
        StartTime = TimeSubmitted, TimeIn = TimeSubmitted, eSubmitTime = TimeSubmitted,
        Completion = TimeCompletion, CompletionTime = TimeCompletion, CompletedTime = TimeCompletion,
        DPSTIMECOMPLETION = TimeCompletion,
        Promised = TimePickup, PromisedTime = TimePickup, DeliveryDate = TimePickup,
        Active = TimeSubmitted,
    }

    public enum DPSDisplayFilter : int
    {
        AllOrders,
        GiftingOrders,
        // the screens' spellings
        DisplayAll = AllOrders, Regular = AllOrders, DisplayGifting = GiftingOrders, GiftOnly = GiftingOrders,
        None = AllOrders, Gifting = GiftingOrders, All = AllOrders, GiftingOnly = GiftingOrders,
    }

    public enum DPSScrollToStates : int
    {
        DontShow,       // does not show a "scroll to" button
        NoScroll,       // no need to show a "scroll to" button since no features available
        ScrollToRelease, // scroll to the "release" button on bar
        ScrollToTask,   // scroll to the task onscreen
        ScrollToError,  // scroll to the error display onscreen
        // the XL list rows' spellings (165) and the simple mode's (168)
        Disabled = DontShow, Enabled = NoScroll, Priority = ScrollToRelease, Active = ScrollToTask,
        NeverScrollTo = DontShow, OffScreenButOK = NoScroll, MustScrollTo = ScrollToRelease, DisableMove = ScrollToError,
    }

    public enum DPSExceptionStatus : int
    {
        OrderOK,
        OrderWarning,
        OrderError,
        eNoError = OrderOK, None = OrderOK, NonException = OrderOK,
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
