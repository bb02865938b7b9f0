using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ContentBackground.
    /// </summary>
    [Serializable]
    public class ContentBackground : LabeledObject<ContentBackground>
    {
    }
}
