using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary/>
    public interface ITextBoxLayoutInfo : ICloneable
    {
        /// <returns>text in the textbox</returns>
        string Text { get; }

        /// <returns>text in the textbox, but without escape characters</returns>
        string StrippedText { get; }

        /// <returns>text that is allowed to be displayed</returns>
        string DisplayableText { get; }

        /// <returns>text that is suitable for rendering</returns>
        string RenderableText { get; }

        /// <summary>
        /// If not Null, the text area is blank, so this is a recommendation for what
        /// text could be shown here.  SuggestTextIsSampleTextOnly determines if this will
        /// be shown in the rendered output
        /// </summary>
        string SuggestedText { get; }

        /// <summary>
        /// if true, normal text rendering will not be done.  If false and the normal text is empty,
        /// the suggested text will be shown in the rendered output.
        /// </summary>
        bool SuggestedTextIsSampleTextOnly { get; }

        /// <summary>
        /// if SuggestedText is not null, and SuggestedTextIsAppendable is true, then 
        /// suggested text will be drawn first in the text area, then the regular text.
        /// </summary>
        bool SuggestedTextIsAppendable { get; }

        /// <summary>
        /// If true, don't allow the calling code to replace it.  There's probably not an setter if
        /// this is true, so attempts to set it will result in an exception.
        /// </summary>
        bool SuggestedTextReadOnly { get; }

        /// <returns>name of the font to be used</returns>
        string FontName { get; }

        /// <returns>true, if client cannot set the fontname</returns>
        bool FontNameReadOnly { get; }

        /// <returns>what this could be set to, if Null, then has value determined by 
        /// fontPointSizeMin and fontPointSizeMax</returns>
        System.Nullable<float> FontPointSize { get; }

        /// <returns>the explicit font point size  if Null, the use the default</returns>
        System.Nullable<float> FontPointSizeAsSet { get; }

        /// <returns>the explicit font point size if null, then use the value of
        /// FontPointSizeMinAsSetWithDefault, but if that is also null use the value of 
        /// FontPointSizeMaxAsSetWithDefault</returns>
        System.Nullable<float> FontPointSizeAsSetWithDefault { get; }

        /// <returns>The renderer has best knowledge how to interpret this value</returns>
        System.Nullable<float> FontPointSizeMin { get; }

        /// <returns>the explicit font point size minimum if null, use the default</returns>
        System.Nullable<float> FontPointSizeMinAsSet { get; }

        /// <returns>the explicit font point size minimum if null, then use 
        /// FontPointSizeMaxAsSetWithDefault, but if that is null also use 
        /// FontPointSizeMinAsSetWithDefault</returns>
        System.Nullable<float> FontPointSizeMinAsSetWithDefault { get; }

        /// <returns>The renderer has best knowledge how to interpret this value.  If null and if
        /// FontPointSizeMin is not null, then the intent is to make the size as close as possible
        /// to FontPointSizeMin.  In that case, the renderer may, but does not have to, grow the text to
        /// the limits of the text box margins.</returns>
        System.Nullable<float> FontPointSizeMax { get; }

        /// <returns>the explicit font point size maximum if null, default not used</returns>
        System.Nullable<float> FontPointSizeMaxAsSet { get; }

        /// <returns>the explicit font point size maximum if null, use default minimum</returns>
        System.Nullable<float> FontPointSizeMaxAsSetWithDefault { get; }

        /// <returns>What the font size would be if the text box is resized just to fit the
        /// text without wrapping.  There's no guarantee that if this size of font is used
        /// that the rendering engine won't decrease it a little more to fit the font inside
        /// the center of the text box, since it scales the text height to prevent wrapping.</returns>
        System.Nullable<float> FontPointSizeBestFit { get; }

        /// <returns>how much to multiple FontPointSize by, if 1, this effectively does nothing</returns>
        float FontPointSizeMultiplier { get; }

        /// <returns>the minimum height of the text box in inches (match clipping)</returns>
        float MinHeightInInches { get; }

        /// <returns>the maximum font size possible using all of the HeightInInches</returns>
        float MaxFontSizeForHeight { get; }

        /// <returns>If this is not null, it returns the average of FontPointSizeMin and
        /// FontPointSizeMax</returns>
        float FontPointSizeFixedOrMinMaxAvg { get; }

        /// <summary>
        /// provides the point size to use, non-null if using a fixed size or a range, 
        /// but not both at the same time.
        /// </summary>
        /// <param name="fixedSize">null or a valid fixed size (not both)</param>
        /// <param name="minSize">if not null, then we have a range of text sizes</param>
        /// <param name="maxSize">the maximum size if min not null, otherwise, null</param>
        void FontPointSizeToUse(out System.Nullable<float> fixedSize, out System.Nullable<float> minSize, out System.Nullable<float> maxSize);

        /// <returns>Font size parameter not alterable by caller</returns>
        bool FontSizeReadOnly { get; }

        /// <returns>Null means not set, which is intended to use the font regular weight</returns>
        System.Nullable<bool> FontStyleBold { get; }

        /// <returns>Null means not set, which is intended to use the font's regular or italic angle</returns>
        System.Nullable<bool> FontStyleItalic { get; }

        /// <returns>Null means not set, which is intended not to use a line through the center of the text</returns>
        System.Nullable<bool> FontStyleStrikeThrough { get; }

        /// <returns>Null means not set, which is intended not to have a line underneath the text</returns>
        System.Nullable<bool> FontStyleUnderscore { get; }

        /// <returns>Null means not set, which is intended to use left alignment</returns>
        System.Nullable<TextBoxTextHorizontalAlignment> HorizontalAlignment { get; }

        /// <returns>Null means not set, which is intended to use top alignment</returns>
        System.Nullable<TextBoxTextVerticalAlignment> VerticalAlignment { get; }

        /// <returns>Null means not set, which is intended to result in lower cost justification, 
        /// which matches left alignment is that is possible, otherwise some more expensive
        /// algorithm may be used.</returns>
        System.Nullable<TextBoxTextJustification> Justification { get; }

        /// <returns>true, if justification may not be set</returns>
        bool JustificationReadOnly { get; }

        /// <returns>Null means not set, which is intended to excluded wrapping lines that which 
        /// would normally not fit in the text margins.</returns>
        System.Nullable<bool> WordWrap { get; }

        /// <returns>width of the text area in inches</returns>
        float WidthInInches { get; }

        /// <returns>height of the text area in inches</returns>
        float HeightInInches { get; }

        /// <returns>return the margins</returns>
        ITextBoxMargin TextBoxMargin { get; }

        /// <returns>Null means even if boundaries change, the text box will keep its current
        /// offset to its parent item.
        /// If not Null, might cause a redistribution of text if that edge changes position,
        /// but not if the product item is rotated, then the current orientation relative to
        /// the item will be maintained despite how the item is rotated.
        /// If product text attribute clipping is on, which is a value TextParamLeft, TextParamBottom,
        /// and TextParamHeight, TextParamWidth are all equal to 0.0.
        /// </returns>
        System.Nullable<TextBoxDockingEdge> DockingEdge { get; }

        /// <returns>If Null, no gap.  If not Null, offset from the docking edge in inches.
        /// Can't be negative, even if on the far side of the edge.  For instance, if on the top edge, this would
        /// still be positive if the text box is below the top edge.</returns>
        System.Nullable<double> DockingEdgeGapInInches { get; }

        /// <returns>Text box relative placement to its parent item.  The setter
        /// value is ignored when the product item is not rotated.  If Null the current placement
        /// is maintained.</returns>
        TextBoxRelativePlacement RelativePlacement { get; }

        /// <returns>Null if not set regarding visibility.  If false, this textbox area will remain reserved
        /// for this textbox, but will not be drawn (no caption shown, but the space may be reserved if 
        /// combined with product reserveTextBoxFooterSpace).  If true, then textbox and reservation of
        /// space will be done</returns>
        System.Nullable<bool> Visible { get; }

        /// <returns>True if not allowd to change the parameter in the caller.  Will likely produce
        /// an exception if you try to change it.</returns>
        bool PositionReadOnly { get; }

        /// <summary>
        /// clip the target textbox to width and height passed
        /// </summary>
        void Clip();

        /// <summary>
        /// clip the target textbox to width and height passed
        /// </summary>
        /// <param name="widthInInches"></param>
        /// <param name="heightInInches"></param>
        void Clip(float widthInInches, float heightInInches);

        /// <summary>
        /// clip the target textbox to width and height passed
        /// </summary>
        /// <param name="widthInInches"></param>
        /// <param name="heightInInches"></param>
        void Clip(System.Drawing.Graphics graphics, System.Drawing.Font font, float widthInInches, float heightInInches);

        /// <returns>true if it is allowed to insert a new line and remove trailing text</returns>
        bool ClipShouldAddNewLines { get; }

        /// <returns>used on by the clip method to explicitly set the maximum number of lines</returns>
        System.Nullable<int> ClipMaxNumLines { get; set; }

        /// <returns>used on by the clip method to explicitly set which measurement of the string is used</returns>
        TextBoxClipMeasurementBasis ClipMeasurementBasis { get; }

        /// <returns>true if clipping was necessary in the last clip call.
        /// Only valid after using a clip method.</returns>
        bool TextWasClipped { get; }

        /// <returns>a clip call has been done, and it was necessary to truncate excess text</returns>
        bool TextWasTruncated { get; }

        /// <returns>a clip call has been done, and it was necessary to split a word over 2 lines</returns>
        bool TextWordWasSplit { get; }

        /// <returns>a clip call has been done, and it was necessary to add a new line</returns>
        bool TextHadNewLineAdded { get; }

        /// <summary>
        /// removes all characters before 1 Tab, 2 Linefeeds, or 3 Carriage returns in that order removed first.
        /// </summary>
        void StripEscapeCharacters();

        /// <returns>text was stripped by prior call to stripTabsAndLineFeeds</returns>
        bool TextWasStripped { get; }

        /// <summary>
        /// Returns the the height in inches that the outer amount the textbox is allowed to go.
        /// This is not necessarily the original height in the product,
        /// nor is it something that we would suggest rendering the entire text box will
        /// fit in the height amount.
        /// The return amount is based on some combination of maxNumLines and
        /// the outer width using the product's clipping algorithm
        /// </summary>
        /// <param name="maxNumLines">Null means use product default.  This lets the called suggest how many
        /// lines that should be in the output.  </param>
        /// <param name="bIncludeDockingEdgeInReturnValue">true means include this in the result, otherwise it's
        /// not included but textbox attributes need not be changed.</param>
        /// <param name="outerWidthInInches">the width to break out lines for suggesting the md width.</param>
        /// <returns></returns>
        double GetOuterHeightInInches(System.Nullable<int> maxNumLines, bool bIncludeDockingEdgeInReturnValue, double outerWidthInInches, double heightInInches = 0);

        /// <returns>the trimmed text is not empty, but it might also include tags that are invisible</returns>
        bool HasAtLeastOneCharToDisplay { get; }
        /// <summary>
        /// called to request a unique identifier to allow caching for this textbox
        /// a new value will be generated if the object would change and cause errors.
        /// </summary>
        string UniqueID { get; }
    }
}
