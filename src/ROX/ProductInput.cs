using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ProductInput, what the shopping cart's converters make of theirs.
    /// </summary>
    /// <remarks>Its members are added as the converters that read and write them come into the build.</remarks>
    [Serializable]
    public partial class ProductInput : LabeledObject<ProductInput>
    {
        public Artifact Artifact { get; set; }
        public ProductInputFlags Flags { get; set; }
        public LicensedContent LicensedContent { get; set; }
        public ProductEdits ProductEdits { get; set; }
        public Source Source { get; set; }
    }
}
