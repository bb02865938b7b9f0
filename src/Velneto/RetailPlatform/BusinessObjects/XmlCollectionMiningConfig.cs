/*
 * Collection mining config that adds a Filter string read from its config element. GetInstance
 * returns a fresh instance, and Clone copies the fields of every level into a new one through the
 * CloneFields chain.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;
    using System.Xml;

    public class XmlCollectionMiningConfig : XmlBaseMiningConfig
    {
        public string m_filter;

        public XmlCollectionMiningConfig()
        {
            this.m_filter = null;
        }

        public static XmlBaseConfig GetInstance()
        {
            return new XmlCollectionMiningConfig();
        }

        protected override XmlBaseConfig Clone()
        {
            XmlCollectionMiningConfig newCollectionMiningConfig = new XmlCollectionMiningConfig();
            // The overload taking this class is chosen; it runs the base levels' copying first and
            // then copies the filter.
            this.CloneFields(newCollectionMiningConfig);
            return newCollectionMiningConfig;
        }

        protected void CloneFields(XmlCollectionMiningConfig newCollectionMiningConfig)
        {
            base.CloneFields(newCollectionMiningConfig);
            newCollectionMiningConfig.m_filter = this.m_filter;
        }

        protected override void ProcessElement(BOFactoryImpl factory, HybridDictionary configList, XmlElement element)
        {
            base.ProcessElement(factory, configList, element);
            // Read after the base parsing, replacing the null set by the constructor.
            this.m_filter = element.GetAttribute("Filter");
        }
    }
}
