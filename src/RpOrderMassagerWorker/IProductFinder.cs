using Velneto.RetailPlatform.BusinessObjects;

namespace RpOrderMassagerWorker
{
    /// <summary>
    /// Finds the products of an order that this kiosk fulfills (the order massagers' products to work on).
    /// </summary>
    public interface IProductFinder
    {
        /// <summary>The products of the order that this kiosk fulfills and that match every filter given.</summary>
        IProductCollection FindProductsIFulfill(int orderId, params string[] filters);

        /// <summary>A filter of the products whose field has the value given.</summary>
        string With(string fieldName, object value);
    }
}
