/*
 * Describes one affine resampling step as an XML element whose settings are all attributes, read
 * and written by XmlSerializer. Numeric settings are kept as text, so the serializer copies them
 * as they are, without parsing or range checks. An attribute whose value equals its DefaultValue
 * is left out when written.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Affine
    {
        /// <summary>
        /// Typed as XML Schema ID, whose values must be NCNames unique within the document.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        /// <summary>
        /// The field initializer matches the default, so a new instance writes no affines
        /// attribute, and a document without it reads back the same six-value text.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1.0,0.0,0.0,0.0,1.0,0.0")]
        public string affines = "1.0,0.0,0.0,0.0,1.0,0.0";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("4")]
        public string unit = "4";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1.0")]
        public string width = "1.0";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1.0")]
        public string height = "1.0";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(AffineResamplingType.Bicubic)]
        public AffineResamplingType resamplingType = AffineResamplingType.Bicubic;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0.0,0.0,1.0")]
        public string fillColor = "0.0,0.0,1.0";
    }
}
