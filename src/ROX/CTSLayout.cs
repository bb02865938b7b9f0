using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) CTSLayout: a layout (CTS file) of a CTSTheme.
    /// </summary>
    [Serializable]
    public class CTSLayout : LabeledObject<CTSLayout>
    {
        public string Id { get; set; }
        public string CTSFileName { get; set; }
        public int MaxNumInputs { get; set; }
    }
}
