using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ContentBackground: a background of a content theme (its identifier, name, language,
    /// image and metadata files, and its color as "A,R,G,B" when it is a plain color).
    /// </summary>
    [Serializable]
    public class ContentBackground : LabeledObject<ContentBackground>
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Language { get; set; }
        public string FilePath { get; set; }
        public string MetadataPath { get; set; }
        public string Color { get; set; }
    }
}
