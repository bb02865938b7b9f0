using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ProductEdits.
    /// </summary>
    [Serializable]
    public class ProductEdits : LabeledObject<ProductEdits>
    {
        public EditSet Edits { get; set; }
        public ImageEdits ImageEdits { get; set; }
        public TextBoxCollection TextBoxCollection { get; set; }
    }
}
