using System;

namespace ROX
{
    /// <summary>
    /// The root of a ROX (retail order XML) order: what the shopping cart objects convert into and load from.
    /// </summary>
    /// <remarks>Its members are added as the converters that read and write them come into the build.</remarks>
    [Serializable]
    public partial class Order
    {
    }
}
