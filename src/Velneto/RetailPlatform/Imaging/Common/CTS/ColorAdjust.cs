/*
 * Holds the settings of a color adjustment step as XML attributes for XmlSerializer. Most values
 * are strings with no initializer, so they stay null and are not written until set. The rest carry
 * defaults that are left out on write when unchanged.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ColorAdjust
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        /// <summary>
        /// Has a DefaultValue but no initializer, so a new instance holds the enum's zero value. It
        /// is written unless that value equals ImaSRGBColorSpace, and a document without the
        /// attribute reads back as the zero value, not the default.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ColorAdjustColorSpace.ImaSRGBColorSpace)]
        public ColorAdjustColorSpace colorSpace;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string red;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string green;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string blue;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string brightness;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string contrast;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1357")]
        public string neutral = "1357";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ColorAdjustUseInputCPforNeutralPoint.No)]
        public ColorAdjustUseInputCPforNeutralPoint useInputCPforNeutralPoint = ColorAdjustUseInputCPforNeutralPoint.No;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string greenMag = "0";

        /// <summary>
        /// edgeOffsetConstant and weightedStripOffsetConstant have neither default nor initializer,
        /// and are written only when not null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string edgeOffsetConstant;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string weightedStripOffsetConstant;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string illuminant = "0";
    }

}
