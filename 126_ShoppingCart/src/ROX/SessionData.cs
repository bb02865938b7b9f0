using System;

namespace ROX
{
    /// <summary>
    /// The session part of a ROX (retail order XML) order, shared by the objects of one conversion: the session
    /// itself and, for each kind of labeled object, the objects written so far.
    /// </summary>
    /// <remarks>Its members are added as the converters that read and write them come into the build.</remarks>
    [Serializable]
    public partial class SessionData
    {
        /// <summary>The session the converted objects are written into.</summary>
        public Session Session { get; set; } = new Session();

        /// <summary>The text box margins written so far.</summary>
        public LabeledObjectList<TextBoxMargin> TextBoxMargins { get; set; } = new LabeledObjectList<TextBoxMargin>();

        /// <summary>The text box backgrounds written so far.</summary>
        public LabeledObjectList<TextBoxBackground> TextBoxBackgrounds { get; set; } = new LabeledObjectList<TextBoxBackground>();

        /// <summary>The text box perimeters written so far.</summary>
        public LabeledObjectList<TextBoxPerimeter> TextBoxPerimeters { get; set; } = new LabeledObjectList<TextBoxPerimeter>();
    }
}
