using System;
using System.Linq;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// Used to store age bracket configuraion from XML config file.
    /// </summary>
    [Serializable]
    public class AgeBracket
    {
        public string Label { get; set; }

        public double? InterocularDistance { get; set; }

        public double? InterocularCenterX { get; set; }

        public double? InterocularCenterY { get; set; }
    }
}
