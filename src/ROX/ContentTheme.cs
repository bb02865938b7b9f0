using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ContentTheme: a theme of backgrounds (its identifier, name and language, and its
    /// backgrounds).
    /// </summary>
    [Serializable]
    public class ContentTheme : LabeledObject<ContentTheme>
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Language { get; set; }
        public ContentBackground[] Backgrounds { get; set; }
    }
}
