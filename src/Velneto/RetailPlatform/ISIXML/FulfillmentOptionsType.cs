/*
 * Carries the order-wide fulfillment choices, fit or fill and image enhancement, each of them
 * optional.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's FulfillmentOptionsType.
    /// </summary>
    [Serializable]
    public class FulfillmentOptionsType
    {
        public FulfillmentOptionsTypeFitOrFill FitOrFill { get; set; }
        /// <summary>
        /// XmlSerializer writes FitOrFill only when this is true and sets this flag on reading, so
        /// an absent element can be told apart from Fit, the default enum value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool FitOrFillSpecified { get; set; }
        public bool ImageEnhancement { get; set; }
        /// <summary>
        /// The same rule for ImageEnhancement, so an absent element can be told apart from false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ImageEnhancementSpecified { get; set; }
    }
}
