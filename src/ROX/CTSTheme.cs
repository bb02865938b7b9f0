using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) CTSTheme.
    /// </summary>
    [Serializable]
    public class CTSTheme : LabeledObject<CTSTheme>
    {
        /// <summary>The theme's layouts.</summary>
        public CTSLayout[] Layouts { get; set; }
    }
}
