using System;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface ITextHoleAttrs
    {
        Roi RegionOfInterest { get; }

        //  Attributes for SuggestedText
        String SuggestedText { get; }
        Boolean SuggestedTextIsSampleTextOnly { get; }
        Boolean SuggestedTextIsAppendable { get; }
        Boolean SuggestedTextReadonly { get; }

        /// <summary>
        ///  Attributes for font
        /// </summary>
        String Font { get; }
        
        Boolean FontReadonly { get; }
        Double FontSize { get; }
        Boolean FontSizeReadonly { get; }
        Double[] FontColor { get; }
        Boolean FontColorReadonly { get; }

        /// <summary>
        ///  Attributes for text justification
        /// </summary>
        TextJustification Justification { get; }

        Boolean JustificationReadonly { get; }

        /// <summary>
        ///  Attributes for text position (Anchor point)
        /// </summary>
        Boolean PositionReadonly { get; }


        /// <summary>
        ///  Attributes change text effect
        /// </summary>
        Boolean Bold { get; }
        Boolean Italic { get; }
        Boolean Underscore { get; }
        Boolean StrikeThrough { get; }

        /// <summary>
        /// Word wrap when a line spans outside the bounding text box
        /// </summary>
        Boolean WordWrap { get; }

        TextBoxTextHorizontalAlignment HorzAlignment { get; }
        TextBoxTextVerticalAlignment VertAlignment { get; }

        Double MaxFontSize { get; }

        Double MinFontSize { get; }
    }
}
