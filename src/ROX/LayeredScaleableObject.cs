/*
 * Holds a scale factor and composed size. Position and rotation sit in its LayeredMoveableObject,
 * which in turn holds the LayeredObject with the base name and size.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredScaleableObject.
    /// </summary>
    [Serializable]
    public class LayeredScaleableObject : LabeledObject<LayeredScaleableObject>
    {
        public double ComposedHeight { get; set; }
        public double ComposedWidth { get; set; }
        public LayeredMoveableObject LayeredMoveableObject { get; set; }
        public double ScaleFactor { get; set; }
    }
}
