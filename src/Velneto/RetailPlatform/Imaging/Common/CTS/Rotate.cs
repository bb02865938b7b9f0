/*
 * Carries a rotation step for XmlSerializer: the angle as text plus enums for output sizing and
 * resampling. Each is initialized to its DefaultValue, so unchanged values are not written.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Rotate
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        /// <summary>
        /// Unlike Affine.fillColor, it has no default, so it stays null and is not written unless
        /// set.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fillColor;

        /// <summary>
        /// The angle is text: "0.0" is left out on write, but an equal value such as "0" differs as
        /// a string and is written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0.0")]
        public string angle = "0.0";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(RotateKeepSameSize.No)]
        public RotateKeepSameSize keepSameSize = RotateKeepSameSize.No;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(RotateNewSize.OUTER_SIZE)]
        public RotateNewSize newSize = RotateNewSize.OUTER_SIZE;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(RotateResamplingType.Bicubic)]
        public RotateResamplingType resamplingType = RotateResamplingType.Bicubic;
    }

}
