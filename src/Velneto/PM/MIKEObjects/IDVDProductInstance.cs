namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// interface IDVDProductInstance
    /// </summary>
    public interface IDVDProductInstance : IProductInstance
    {
        /// <summary>
        /// Returns the current number of DVDs to be created for this product
        /// </summary>
        int NumberOfDVDsToBeCreated { get; }
        CanItemBeAddedToDVDResult CanItemBeAdded(IProductItem item);
    }
}
