using System;

namespace ROX
{
    /// <summary>
    /// The session part of a ROX (retail order XML) order, shared by the objects of one conversion.
    /// </summary>
    /// <remarks>Its members are added as the converters that read and write them come into the build.</remarks>
    [Serializable]
    public partial class SessionData
    {
    }
}
