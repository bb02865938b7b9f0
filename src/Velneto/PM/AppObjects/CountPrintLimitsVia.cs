namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// values for warning or not warning about service level limits
    /// </summary>
    public enum CountPrintLimitsVia : int
    {
        ByDestination = 1,
        ByCombinedServiceLevel,
        ByProduct
    }
}
