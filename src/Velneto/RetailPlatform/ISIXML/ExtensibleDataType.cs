using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's ExtensibleDataType.
    /// </summary>
    [Serializable]
    public class ExtensibleDataType
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
