using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) TextHoleValue.
    /// </summary>
    [Serializable]
    public class TextHoleValue : LabeledObject<TextHoleValue>
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
