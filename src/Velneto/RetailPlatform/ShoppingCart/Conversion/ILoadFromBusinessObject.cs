namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A shopping cart object that fills itself from its business object when an order is loaded back.
    /// </summary>
    public interface ILoadFromBusinessObject
    {
        /// <summary>
        /// Populates this object from <paramref name="busObj"/> of <paramref name="orderObj"/>, below <paramref name="parentObj"/>;
        /// <paramref name="tracker"/> (may be null) hears of each object loaded; <paramref name="ld"/> holds what was loaded so far.
        /// </summary>
        void LoadFromBusinessObject(object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld);
    }
}
