using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredImage.
    /// </summary>
    [Serializable]
    public class LayeredImage : LabeledObject<LayeredImage>
    {
        public ImageEdits ImageEdits { get; set; }
        public LayeredScaleableObject LayeredScaleableObject { get; set; }
        public ProductEdits ProductEdits { get; set; }
        public Source Source { get; set; }
    }
}
