using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ProductInputImage, what the shopping cart's converters make of theirs.
    /// </summary>
    /// <remarks>Its members are added as the converters that read and write them come into the build.</remarks>
    [Serializable]
    public partial class ProductInputImage
    {
        public Artifact Artifact { get; set; }
        public ProductEdits ProductEdits { get; set; }
    }
}
