/*
 * Include entry in MasterConfig, carrying one Path attribute.
 */
using System.Xml.Serialization;

namespace Velneto.RetailPlatform.Config
{
    [XmlTypeAttribute("MasterInclude")]
    public class MasterInclude {
        [XmlAttributeAttribute()]
        public string Path;
    }
}
