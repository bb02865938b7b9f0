namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// The priority levels of an order (its 'prioritylevel') as the film drop editing tool names them: the regular
    /// (next day) service and the critical (one hour) one; the values are those of DPSPriority.
    /// </summary>
    public enum PriorityType
    {
        kOrderPriority_Regular = DPSPriority.PriorityNextDay,
        kOrderPriority_Critical = DPSPriority.PriorityOneHour,
    }
}
