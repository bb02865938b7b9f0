using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Movability
    {
        /// <summary/>
        Movable, 
        /// <summary/>
        RegionOfInterest,
        /// <summary/>
        NotMovable
    }
}
