using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredComposite.
    /// </summary>
    [Serializable]
    public class LayeredComposite : LabeledObject<LayeredComposite>
    {
        public bool ApplyPostCompositeEdits { get; set; }
        public EditSet Edits { get; set; }
        public Layer[] Layers { get; set; }
    }
}
