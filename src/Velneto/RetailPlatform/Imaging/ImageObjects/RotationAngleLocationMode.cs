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
        UseLayerLocation = 1,

        // The composition editor's names: rotate, then place the rotated bounding box; or place the layer, then rotate it about its centre
        RotateBeforeTranslate = RotateAndUseBoundingBoxLocation,
        TranslateBeforeRotate = UseLayerLocation
    }
}
