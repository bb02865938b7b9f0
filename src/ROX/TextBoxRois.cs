using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) TextBoxRois.
    /// </summary>
    [Serializable]
    public class TextBoxRois : LabeledObject<TextBoxRois>
    {
        public string InnerRoi { get; set; }
        public string OuterRoi { get; set; }
    }
}
