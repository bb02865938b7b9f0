using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Rotatability
    {
        /// <summary/>
        Rotatable,  
        /// <summary/>
        NotRotatable
    }
}
