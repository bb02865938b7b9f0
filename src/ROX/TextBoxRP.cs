/*
 * Carries one text box's text, font, alignment, size, placement, clipping, language and colors.
 * Most value settings pair with a ...Specified flag, which is false when the box leaves that
 * setting to its defaults. The margin, background and perimeter are separate labeled objects,
 * which SessionData files by kind when a session is loaded.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) TextBoxRP: the text of a text box and how it is laid out; a value whose
    /// ...Specified is false (a null reference for the others) was not set on the box and comes from its defaults.
    /// </summary>
    [Serializable]
    public class TextBoxRP : LabeledObject<TextBoxRP>
    {
        public string Text { get; set; }
        public string SuggestedText { get; set; }
        public string FontName { get; set; }
        /// <summary>
        /// The size and its Min and Max bounds each have their own flag, so a bound can be set
        /// while the size itself stays unset.
        /// </summary>
        public float FontPointSize { get; set; }
        public bool FontPointSizeSpecified { get; set; }
        public float FontPointSizeMin { get; set; }
        public bool FontPointSizeMinSpecified { get; set; }
        public float FontPointSizeMax { get; set; }
        public bool FontPointSizeMaxSpecified { get; set; }
        public bool Bold { get; set; }
        public bool BoldSpecified { get; set; }
        public bool Italic { get; set; }
        public bool ItalicSpecified { get; set; }
        public bool StrikeThrough { get; set; }
        public bool StrikeThroughSpecified { get; set; }
        public bool Underscore { get; set; }
        public bool UnderscoreSpecified { get; set; }
        public string HorizontalAlignment { get; set; }
        public string VerticalAlignment { get; set; }
        public string Justification { get; set; }
        public bool WordWrap { get; set; }
        public bool WordWrapSpecified { get; set; }
        /// <summary>
        /// Width and height have no ...Specified flag, so 0 is an ordinary size and is always
        /// written.
        /// </summary>
        public float WidthInInches { get; set; }
        public float HeightInInches { get; set; }
        public string DockingEdge { get; set; }
        public double DockingEdgeGapInInches { get; set; }
        public bool DockingEdgeGapInInchesSpecified { get; set; }
        public string RelativePlacement { get; set; }
        public bool Visible { get; set; }
        public bool VisibleSpecified { get; set; }
        public string TypeOfTextBox { get; set; }
        /// <summary>
        /// Unlike ClipMaxNumLines, this has no ...Specified flag, so false here cannot mean unset.
        /// </summary>
        public bool ClipShouldAddNewLines { get; set; }
        public int ClipMaxNumLines { get; set; }
        public bool ClipMaxNumLinesSpecified { get; set; }
        public string ClipMeasurementBasis { get; set; }
        public string Language { get; set; }
        public string LanguageGroup { get; set; }
        public string Script { get; set; }
        public string CharSet { get; set; }
        /// <summary>"R,G,B" (0..255 each).</summary>
        public string TextColor { get; set; }
        public double TextOpacity { get; set; }
        public bool TextOpacitySpecified { get; set; }
        /// <summary>
        /// AddLoaded files each of these three under its kind (TextBoxMargins, TextBoxBackgrounds,
        /// TextBoxPerimeters) when it has a Label and no Reference; a null one means the box's
        /// default applies.
        /// </summary>
        public TextBoxMargin TextBoxMargin { get; set; }
        public TextBoxBackground Background { get; set; }
        public TextBoxPerimeter Perimeter { get; set; }
    }
}
