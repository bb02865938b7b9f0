using System;
using System.Xml.Serialization;

namespace ISIValidationErrors
{
    /// <summary>
    /// One problem found in an ISI order: its kind, where (order line, product code, asset) and whatever else was noted.
    /// </summary>
    [Serializable]
    public class Error
    {
        [XmlAttribute]
        public ErrorType Type { get; set; }

        public string OrderLineId { get; set; }

        public string ProductCode { get; set; }

        public string AssetId { get; set; }

        public AdditionalData[] AdditionalData { get; set; }
    }
}
