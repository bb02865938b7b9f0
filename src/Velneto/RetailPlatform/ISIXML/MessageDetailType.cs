using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's MessageDetailType.
    /// </summary>
    [Serializable]
    public class MessageDetailType
    {
        public string MessageDetailText { get; set; }
        public string MessageDetailType1 { get; set; }
    }
}
