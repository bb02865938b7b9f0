namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// State of an order used in several places to make decisions
    /// </summary>
    public enum OrderAlertState
    {
        Normal,
        NeedsAttention,
        NeedsImmediateAttention,
        Error
    }
}
