using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ProductCompoundInput, what the shopping cart's converters make of theirs.
    /// </summary>
    /// <remarks>Its members are added as the converters that read and write them come into the build.</remarks>
    [Serializable]
    public partial class ProductCompoundInput
    {
        public AttributeList CalendarGrid { get; set; }
        public ProductInputImage ProductInputImage { get; set; }
        public TextBoxCollection TextBoxCollection { get; set; }
    }
}
