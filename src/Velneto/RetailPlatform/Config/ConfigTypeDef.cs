/*
 * Config type entry for XML serialization; Name, Assembly and Class are attributes of a
 * ConfigTypeDef element in MasterConfig.
 */
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Config
{
    [XmlTypeAttribute("ConfigTypeDef")]
    public class ConfigTypeDef {
        
        [XmlAttributeAttribute()]
        public string Name;
        
        [XmlAttributeAttribute()]
        public string Assembly;
        
        [XmlAttributeAttribute()]
        public string Class;
    }
}
