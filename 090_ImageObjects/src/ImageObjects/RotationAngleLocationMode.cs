using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    [CLSCompliant(true)]
    public enum RotationAngleLocationMode
    {
        /// <summary/>
        RotateAndUseBoundingBoxLocation = 0,
        /// <summary/>
        UseLayerLocation = 1
    }
}
