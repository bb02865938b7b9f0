using System;
using System.Xml.Serialization;

namespace ISIValidationErrors
{
    /// <summary>
    /// The error file written for an ISI order that did not validate: every error found.
    /// </summary>
    [Serializable]
    [XmlRoot("ISIValidationErrors")]
    public class ValidationErrors
    {
        [XmlElement("Error")]
        public Error[] Errors { get; set; }
    }
}
