using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Sizeability
    {
        /// <summary/>
        Sizeable, 
        /// <summary/>
        RegionOfInterest,
        /// <summary/>
        NotSizeable
    }
}
