using System.ComponentModel;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// Interface passed to the view during creation which is used to provide
    /// information to the view from the order status controller
    /// </summary>
    public interface IOrderStatusController
    {
        bool Init();
        string InstructionMovieFileNameKey { get; }
        string IdleMovieFileNameKey { get; }
        event ShowOrderStatusChangedHandler ShowOrderStatusChanged;
        string ActiveOrdersSortField { get; }
        ListSortDirection ActiveOrdersSortDirection { get; }
        bool DisableScreenSaver { get; }
        bool HideMoviePanel { get; }
        bool ShowNoOrdersGraphic { get; }
        bool ShowNoOrders { get; }
        event NoOrdersUpdateHandler NoOrdersUpdated;
        bool SystemAlarmEnabled { get; }
    }

    public delegate void ShowOrderStatusChangedHandler(bool show);
    public delegate void NoOrdersUpdateHandler(bool NoOrders);
}
