using System;

namespace ROX
{
    /// <summary>
    /// The line around a text box: its color as "R,G,B" (null: none), opacity and thickness in inches.
    /// </summary>
    [Serializable]
    public class TextBoxPerimeter : LabeledObject<TextBoxPerimeter>
    {
        public string Color { get; set; }
        public double Opacity { get; set; }
        public bool OpacitySpecified { get; set; }
        public double ThicknessInInches { get; set; }
        public bool ThicknessInInchesSpecified { get; set; }
    }
}
