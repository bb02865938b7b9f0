using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's ApplicationType.
    /// </summary>
    [Serializable]
    public class ApplicationType
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }
}
