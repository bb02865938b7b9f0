/*
 * Holds one reorientation step for XmlSerializer, with its orientation as an enum attribute.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AutoReorientAgg
    {
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UNLOCK;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Userdata;

        /// <summary>
        /// Initialized to RCCW to match its DefaultValue, so RCCW is left out on write and comes
        /// back when the attribute is absent on read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(AutoReorientAggOrientation.RCCW)]
        public AutoReorientAggOrientation orientation = AutoReorientAggOrientation.RCCW;
    }
}
