using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's LocaleType.
    /// </summary>
    [Serializable]
    public class LocaleType
    {
        public Country2Type country { get; set; }
        public Language2Type language { get; set; }
    }
}
