using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) TextBoxCollection.
    /// </summary>
    [Serializable]
    public class TextBoxCollection : LabeledObject<TextBoxCollection>
    {
        public TextBoxRP[] TextBoxes { get; set; }
    }
}
