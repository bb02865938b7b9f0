using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) PredefinedSubsampledImage.
    /// </summary>
    [Serializable]
    public class PredefinedSubsampledImage : LabeledObject<PredefinedSubsampledImage>
    {
        public int Height { get; set; }
        public Source Source { get; set; }
        public string SubsampledFileName { get; set; }
        public int Width { get; set; }
    }
}
