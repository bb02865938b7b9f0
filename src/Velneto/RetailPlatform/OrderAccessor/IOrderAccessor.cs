using System.Collections.Generic;

namespace Velneto.RetailPlatform.OrderAccessor
{
    /// <summary>
    /// An order as the pickup-time calculators read it, whatever holds it (the shopping cart, the order database).
    /// </summary>
    public interface IOrderAccessor
    {
        /// <summary>
        /// An attribute of the order by name ("orderid": the order's id as an int).
        /// </summary>
        object GetAttribute(string name);

        /// <summary>
        /// The order's products, in order.
        /// </summary>
        List<IProductAccessor> ProductAccessors { get; }
    }

    /// <summary>
    /// One product of an order.
    /// </summary>
    public interface IProductAccessor
    {
        string ProductIdentifier { get; }
        string Destination { get; }
    }
}
