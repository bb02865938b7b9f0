/*
 * One config set entry for XML serialization; Name, SetType, Location, Access, Options and
 * SafeCopyLocation are all attributes of a ConfigSetDef element in MasterConfig.
 */
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Config
{
    [XmlTypeAttribute("ConfigSetDef")]
    public class ConfigSetDef {
        
        [XmlAttributeAttribute()]
        public string Name;
        
        [XmlAttributeAttribute()]
        public string SetType;
        
        [XmlAttributeAttribute()]
        public string Location;
        
        [XmlAttributeAttribute()]
        public string Access;
        
        [XmlAttributeAttribute()]
        public string Options;

		[XmlAttributeAttribute()]
		public string SafeCopyLocation;
    }
}
