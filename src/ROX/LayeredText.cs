/*
 * Describes a text layer: its caption and suggested caption, font, color and style, justification,
 * maximum composed size, and a LayeredResizableObject that sizes and places it.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredText.
    /// </summary>
    [Serializable]
    public class LayeredText : LabeledObject<LayeredText>
    {
        public string Caption { get; set; }
        public bool ClipShouldAddNewLines { get; set; }
        public string Color { get; set; }
        public bool EnableSuggestedText { get; set; }
        public string Font { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsUnderline { get; set; }
        public string Justification { get; set; }
        public LayeredResizableObject LayeredResizableObject { get; set; }
        public double MaxComposedHeight { get; set; }
        public double MaxComposedWidth { get; set; }
        public string SuggestedCaption { get; set; }
        /// <summary>
        /// Only TextSize has a Specified flag and is written only while TextSizeSpecified is true.
        /// Every bool and both maximum sizes are always written, even as false or 0.
        /// </summary>
        public double TextSize { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool TextSizeSpecified { get; set; }
        public string TypeOfTextBox { get; set; }
        public bool UseFixedTextSize { get; set; }
    }
}
