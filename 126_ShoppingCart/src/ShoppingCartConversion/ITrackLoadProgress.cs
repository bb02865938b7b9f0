namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Gives a loader insight into the loading process: it reports each object loaded and asks whether to stop.
    /// </summary>
    public interface ITrackLoadProgress
    {
        /// <summary>
        /// Called when the loader has completed loading an object.
        /// </summary>
        void ObjectLoaded();

        /// <summary>
        /// True once the load is to stop.
        /// </summary>
        bool LoadCancelled { get; }
    }
}
