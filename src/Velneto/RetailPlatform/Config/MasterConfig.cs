/*
 * XML root of the master config; Items keeps MasterInclude, ConfigTypeDef and ConfigSetDef child
 * elements mixed together, in document order, each as its own class.
 */
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Config
{
    [XmlTypeAttribute("MasterConfig")]
    [XmlRootAttribute(IsNullable = false)]
    public class MasterConfig {
        [XmlElementAttribute("MasterInclude", typeof(MasterInclude))]
        [XmlElementAttribute("ConfigTypeDef", typeof(ConfigTypeDef))]
        [XmlElementAttribute("ConfigSetDef", typeof(ConfigSetDef))]
        public object[] Items;

    }
}
