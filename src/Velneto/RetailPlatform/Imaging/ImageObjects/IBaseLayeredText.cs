using System.Drawing;

using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// TextBox related methods and properties. This base interface doesn't reference Input TextBoxes, so it can be implemented by the ImageGroupingLayer.
    /// </summary>
    public interface IBaseLayeredText
    {
        #region IBaseLayeredText properties
        //-------------------------------------------------------------------------------------------
        string TextCaption { get; set; }

        //--------------------------------------------------------------------------------------------
        Color TextColor { get; set; }

        //--------------------------------------------------------------------------------------------
        string TextFontName { get; set; }

        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Bold formatting of the text.
        /// Set to true for Bold text.
        /// </summary>
        bool TextIsBold { get; set; }

        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Underline formatting of the text.
        /// Set to true for Underlined text.
        /// </summary>
        bool TextIsUnderline { get; set; }

        //--------------------------------------------------------------------------------------------
        bool TextIsItalic { get; set; }

        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Text's font size can be adjusted either via fixed or auto configurations.
        /// A fixed text size may cause the text to extend beyond the text box's borders.
        /// Set to true for fixed size.
        /// Set to false for flexible/adjustable size - auto-resize to fit into the area.
        /// </summary>
        bool UseFixedTextSize { get; set; }

        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// The caption after the client clips the a TextBox if needed.
        /// </summary>
        string DisplayedCaption { get; }

        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Text gaps or spacing - 
        /// Specifies text spacing type: single, 1.5 , double; single by default.
        /// </summary>
        TextJustification TextJustification { get; set; }

        //--------------------------------------------------------------------------------------------
        string SuggestedTextCaption { get; }

        //--------------------------------------------------------------------------------------------
        bool EnableSuggestedText {get;}

        //--------------------------------------------------------------------------------------------
        bool TextCaptionSet { get; }

        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Text box type, defined in TextBoxType.
        /// </summary>
        TextBoxType TypeOfTextBox { get; set; }

        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Indicates whether number of lines of text may be added during clipping.
        /// </summary>
        bool ClipShouldAddNewLines { get; set; }

        /// <summary>
        /// Text alignments and direction - 
        /// Can be set for both horizontal and vertical directions to Left/Right (Top/Bottom for vertical).
        /// </summary>
        LayeredTextHorizontalAlignment? HorizontalAlignment { get; set; }

        //--------------------------------------------------------------------------------------------
        LayeredTextVerticalAlignment? VerticalAlignment { get; set; }

        #endregion IBaseLayeredText properties
    }
}
