namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This enum defines the method for pruning the order clone
    /// </summary>
    public enum OmsCloneProductPrune
    {
        RemoveProdcut = 0,
        ZeroQty = 1
    }
}
