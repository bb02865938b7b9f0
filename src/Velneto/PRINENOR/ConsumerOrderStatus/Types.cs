/*
 * Shared types for the consumer order status display: alert and part-state enums, single-method
 * delegates for its events, and the interfaces for the status controller, language-change
 * notification and order time estimation.
 */
namespace Velneto.PRINENOR.ConsumerOrderStatus
{
    /// <summary>
    /// Members take the values 0 upward in declaration order, so Normal is the default value.
    /// </summary>
    public enum OrderAlertState
    {
        Normal,
        NeedsAttention,
        NeedsImmediateAttention,
        Error
    }

    /// <summary>
    /// Pending is this enum's default value, 0.
    /// </summary>
    public enum FulfillmentPartState
    {
        Pending,
        Active,
        Completed,
        NeedsAttention,
        NeedsImmediateAttention
    }
    public delegate void OrderRemovedHandler(ActiveOrderViewModel order);

    public delegate void ShowOrderStatusChangedHandler(bool show);

    public delegate void OrderAlarmClearedHandler(ActiveOrderViewModel order);

    public delegate void OrderCompletedHandler(ActiveOrderViewModel order);
    
    public delegate void OrderPartCollectedHandler(FulfillmentPart orderPart);
    
    public delegate void OrderPartStateChangedHandler(FulfillmentPart orderPart);

    public delegate void OrderAnimationEnabledHandler();

    public delegate void OrderPartOutputLocationTransferHandler();

    public delegate void NoOrdersUpdateHandler(bool NoOrders);

    public delegate void GoToPRINENORHandler();
    public interface IOrderStatusController 
    {
        bool Init();
        string InstructionMovieFileName {get;}
        string IdleMovieFileNameKey { get; }
        event ShowOrderStatusChangedHandler ShowOrderStatusChanged;
        string ActiveOrdersSortField { get; }
        System.ComponentModel.ListSortDirection ActiveOrdersSortDirection { get; }
        bool DisableScreenSaver { get; }
        bool ShowMoviePanel { get; }
        event NoOrdersUpdateHandler NoOrdersUpdated;
        bool ShowNoOrdersGraphic { get; }
        bool ShowNoOrders { get; }
        event GoToPRINENORHandler GoToPRINENOR;
        void GoToPRINENORClicked();
    }

    public interface ILanguageChanged
    {
        void LanguageChanged();
    }

    /// <summary>
    /// Implemented by OrderTimeEstimator, where the start estimate returns -1 and the part
    /// completion estimate returns 0 when no value is available.
    /// </summary>
    public interface IOrderTimeEstimator
    {
        void RefreshOrderTimeData();

        int GetEstimatedStartTimeInSeconds(string orderId);

        int GetEstimatedPartCompletionTimeInSeconds(string orderId, string printerName);

    }
}
