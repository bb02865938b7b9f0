using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) ServiceLevel.
    /// </summary>
    [Serializable]
    public class ServiceLevel : LabeledObject<ServiceLevel>
    {
        public string Value { get; set; }
    }
}
