using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) JobControl.
    /// </summary>
    [Serializable]
    public class JobControl : LabeledObject<JobControl>
    {
        public string Description { get; set; }
        public string Order { get; set; }
        public int Repeats { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool RepeatsSpecified { get; set; }
    }
}
