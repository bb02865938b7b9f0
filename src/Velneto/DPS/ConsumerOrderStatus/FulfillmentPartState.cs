namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// Used by Order to determine if the Order Part is in a finished/not-finished state.
    /// </summary>
    public enum FulfillmentPartState
    {
        Pending,
        Active,
        Completed,
        NeedsAttention,
        NeedsImmediateAttention
    }
}
