using System;
using System.Xml.Serialization;

namespace ISIValidationErrors
{
    /// <summary>
    /// A named value noted with an error of an ISI order.
    /// </summary>
    [Serializable]
    public class AdditionalData
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
