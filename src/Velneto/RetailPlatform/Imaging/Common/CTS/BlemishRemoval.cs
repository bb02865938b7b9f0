/*
 * Carries the settings of a blemish removal step as XML attributes for XmlSerializer: a rects
 * string, a restrictedColor switch, and a set of skin bounds and erosion sizes. Each numeric
 * setting is text whose initializer equals its DefaultValue. So a new instance writes only the
 * Label, UNLOCK, Userdata and rects values that are not null, and any attribute missing on read
 * keeps its initializer value.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class BlemishRemoval
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        /// <summary>
        /// Has no default or initializer, so it stays null, and is not written, until it is set or
        /// read from a document.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rects;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(BlemishRemovalRestrictedColor.No)]
        public BlemishRemovalRestrictedColor restrictedColor = BlemishRemovalRestrictedColor.No;

        /// <summary>
        /// The six BLEM_LOW and BLEM_HIGH skin values are independent strings; nothing here parses
        /// them or checks a low value against its high pair.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("300")]
        public string BLEM_LOW_SKIN_HUE = "300";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("27")]
        public string BLEM_LOW_SKIN_LIGHTNESS = "27";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string BLEM_LOW_SKIN_SATURATION = "0";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("60")]
        public string BLEM_HIGH_SKIN_HUE = "60";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("96")]
        public string BLEM_HIGH_SKIN_LIGHTNESS = "96";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("41")]
        public string BLEM_HIGH_SKIN_SATURATION = "41";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1")]
        public string BLEM_DILATION_FACTOR = "1";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("5")]
        public string EROSION_WINDOW_WIDTH = "5";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("5")]
        public string EROSION_WINDOW_HEIGHT = "5";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("6")]
        public string BLEM_N_EROSION_PIXELS = "6";
    }
}
