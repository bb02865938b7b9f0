using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredObject.
    /// </summary>
    [Serializable]
    public class LayeredObject : LabeledObject<LayeredObject>
    {
        public double Height { get; set; }
        public string Name { get; set; }
        public double Width { get; set; }
    }
}
