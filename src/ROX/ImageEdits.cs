using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ImageEdits.
    /// </summary>
    [Serializable]
    public class ImageEdits : LabeledObject<ImageEdits>
    {
        public EditSet Edits { get; set; }
        public Source Source { get; set; }
        public bool SuppressOnRamp { get; set; }
    }
}
