using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Datum.
    /// </summary>
    [Serializable]
    public class Datum
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
