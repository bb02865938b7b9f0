namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A shopping cart object that fills itself from its ROX (retail order XML) object of type <typeparamref name="T"/>.
    /// </summary>
    public interface ILoadFromROXObject<T>
    {
        /// <summary>
        /// Populates this object from <paramref name="obj"/>; <paramref name="tracker"/> (may be null) hears of each object loaded.
        /// </summary>
        void LoadFromROXObject(T obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker);
    }
}
