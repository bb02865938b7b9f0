using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredResizableObject.
    /// </summary>
    [Serializable]
    public class LayeredResizableObject : LabeledObject<LayeredResizableObject>
    {
        public double ComposedHeight { get; set; }
        public double ComposedWidth { get; set; }
        public LayeredMoveableObject LayeredMoveableObject { get; set; }
    }
}
