/*
 * Describes one input of an order for XmlSerializer. Height, Width and SupportsMetadata each pair
 * with an XmlIgnore'd ...Specified flag: the serializer writes the value only when the flag is
 * true, and sets the flag when it reads one, so an unset 0 or false stays out of the XML.
 * SessionData.AddLoaded walks into InputMedia and each Trait entry.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Source: an input (image, video, audio, document) of the order.
    /// </summary>
    [Serializable]
    public class Source : LabeledObject<Source>
    {
        public string AssociatedFileName { get; set; }
        public string CopiedAssociatedFileName { get; set; }
        public string CopiedFileName { get; set; }
        public bool DataWasCopied { get; set; }
        public string EmbeddedProfilePath { get; set; }
        public string Filename { get; set; }
        public int Height { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool HeightSpecified { get; set; }
        public InputMedia InputMedia { get; set; }
        public string InputType { get; set; }
        public string LowResAssociatedFileName { get; set; }
        public string LowResFileName { get; set; }
        public string OnRampEnhanceMode { get; set; }
        public Orientation Orientation { get; set; }
        public string Roi { get; set; }
        /// <summary>
        /// Set through an alias such as ImageFile or WebURL, this holds the same enum value as
        /// Image or Web.
        /// </summary>
        public SourceType SourceType { get; set; }
        public bool SupportsMetadata { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool SupportsMetadataSpecified { get; set; }
        public Trait[] Trait { get; set; }
        public int Width { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool WidthSpecified { get; set; }
    }
}
