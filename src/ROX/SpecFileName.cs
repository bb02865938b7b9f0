using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) SpecFileName.
    /// </summary>
    [Serializable]
    public class SpecFileName : LabeledObject<SpecFileName>
    {
        public bool GetFromProductInfoTable { get; set; }
        public bool Managed { get; set; }
        public string Value { get; set; }
    }
}
