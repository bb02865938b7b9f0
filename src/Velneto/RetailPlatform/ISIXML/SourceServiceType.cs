using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's SourceServiceType.
    /// </summary>
    [Serializable]
    public class SourceServiceType
    {
        public ApplicationType Application { get; set; }
        public LocaleType Locale { get; set; }
        public string netId { get; set; }
    }
}
