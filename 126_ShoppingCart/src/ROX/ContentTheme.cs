using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ContentTheme.
    /// </summary>
    [Serializable]
    public class ContentTheme : LabeledObject<ContentTheme>
    {
    }
}
