/*
 * Describes a color shift step for XmlSerializer: a shifts string plus clip and normalized
 * switches.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ColorShift
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shifts;

        /// <summary>
        /// clip and normalized declare Yes as their default but have no initializer, so they start
        /// at their enum's zero value, and a missing attribute reads back as that value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ColorShiftClip.Yes)]
        public ColorShiftClip clip;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ColorShiftNormalized.Yes)]
        public ColorShiftNormalized normalized;
    }

}
