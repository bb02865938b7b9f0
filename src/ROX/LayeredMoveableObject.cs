using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredMoveableObject.
    /// </summary>
    [Serializable]
    public class LayeredMoveableObject : LabeledObject<LayeredMoveableObject>
    {
        public LayeredObject LayeredObject { get; set; }
        public double Rotation { get; set; }
        public double XLocation { get; set; }
        public double YLocation { get; set; }
    }
}
