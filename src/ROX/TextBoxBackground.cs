using System;

namespace ROX
{
    /// <summary>
    /// The fill of a text box: its color as "R,G,B" (null: none) and its opacity.
    /// </summary>
    [Serializable]
    public class TextBoxBackground : LabeledObject<TextBoxBackground>
    {
        public string FillColor { get; set; }
        public double FillOpacity { get; set; }
        public bool FillOpacitySpecified { get; set; }
    }
}
