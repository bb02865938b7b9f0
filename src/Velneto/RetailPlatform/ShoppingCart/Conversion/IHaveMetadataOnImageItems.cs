using System.Collections.Generic;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An object whose images carry metadata (name/value pairs) that goes into the order with them.
    /// </summary>
    public interface IHaveMetadataOnImageItems
    {
        /// <summary>
        /// The metadata items; callers add to and clear the list itself.
        /// </summary>
        List<KeyValuePair<string, object>> MetadataOnImageItems { get; }
    }
}
