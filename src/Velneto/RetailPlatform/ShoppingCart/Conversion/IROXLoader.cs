namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// Makes the shopping cart item (a product, a photo book...) of one kind of ROX ordered item; a loader answers
    /// null for the ordered items that are not of its kind.
    /// </summary>
    public interface IROXLoader
    {
        /// <summary>
        /// The number of ticks of progress that <see cref="LoadFromROX"/> reports for <paramref name="roxObject"/>.
        /// </summary>
        int LoadFromROXProgressTicks(object roxObject, ROX.SessionData sessionData);

        /// <summary>
        /// The shopping cart item made from (or already loaded for) <paramref name="roxObject"/>, an ordered item or its
        /// object; null when it is not of this loader's kind. <paramref name="hadError"/> is set when loading failed.
        /// </summary>
        object LoadFromROX(ROX.Order order, object roxObject, ROX.SessionData sessionData, ITrackLoadProgress tracker, out bool hadError, bool throwException = false);
    }
}
