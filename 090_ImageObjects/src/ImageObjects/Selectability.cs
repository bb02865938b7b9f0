using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum Selectability
    {
        /// <summary/>
        Selectable, 
        /// <summary/>
        NotSelectable
    }
}
