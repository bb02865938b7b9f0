/*
 * Describes a text box as a labeled ROX object: its background size in inches, composed size, font
 * size, move and resize switches, TextBoxRP, and its position through LayeredMoveableObject.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) LayeredTextBox.
    /// </summary>
    [Serializable]
    public class LayeredTextBox : LabeledObject<LayeredTextBox>
    {
        public double BgHeightInInches { get; set; }
        public double BgWidthInInches { get; set; }
        public double ComposedHeight { get; set; }
        public double ComposedWidth { get; set; }
        /// <summary>
        /// FontPointSize is a float written only while FontPointSizeSpecified is true. The double
        /// sizes have no flags and are always written.
        /// </summary>
        public float FontPointSize { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool FontPointSizeSpecified { get; set; }
        public bool IsMovable { get; set; }
        public bool IsSizeable { get; set; }
        public LayeredMoveableObject LayeredMoveableObject { get; set; }
        public TextBoxRP TextBoxRP { get; set; }
        public bool TextCaptionSet { get; set; }
        public bool UseFixedTextSize { get; set; }
    }
}
