using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderLineTypeProductAttributes.
    /// </summary>
    [Serializable]
    public class OrderLineTypeProductAttributes : ExtensibleDataType
    {
    }
}
