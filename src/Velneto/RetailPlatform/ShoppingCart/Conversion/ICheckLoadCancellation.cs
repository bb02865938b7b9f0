namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Implemented by a load tracker that can stop the load; loaders ask it between objects.
    /// </summary>
    public interface ICheckLoadCancellation
    {
        /// <summary>
        /// True once the load is to stop.
        /// </summary>
        bool LoadCancelled { get; }
    }
}
