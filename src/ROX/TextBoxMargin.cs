using System;

namespace ROX
{
    /// <summary>
    /// The margins of a text box, in inches; a side whose ...Specified is false has none.
    /// </summary>
    [Serializable]
    public class TextBoxMargin : LabeledObject<TextBoxMargin>
    {
        public double TopInInches { get; set; }
        public bool TopInInchesSpecified { get; set; }
        public double BottomInInches { get; set; }
        public bool BottomInInchesSpecified { get; set; }
        public double LeftInInches { get; set; }
        public bool LeftInInchesSpecified { get; set; }
        public double RightInInches { get; set; }
        public bool RightInInchesSpecified { get; set; }
    }
}
