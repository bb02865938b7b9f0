namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Gives a loader insight into the loading process: it reports each object loaded. A tracker that can also
    /// stop the load implements <see cref="ICheckLoadCancellation"/>.
    /// </summary>
    public interface ITrackLoadProgress
    {
        /// <summary>
        /// Called when the loader has completed loading an object.
        /// </summary>
        void ObjectLoaded();
    }
}
