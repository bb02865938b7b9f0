/*
 * Adds two settings read from a config XML element to the base config: whether to write an
 * element, and the XML element name. Subclasses chain their CloneFields and ProcessElement to
 * these, so each level copies or parses its own fields after the level above it.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;
    using System.Xml;

    public abstract class XmlBaseMiningConfig : XmlBaseConfig
    {
        public bool m_writeElement;
        public string m_xmlElementName;

        public XmlBaseMiningConfig()
        {
            this.m_writeElement = true;
            this.m_xmlElementName = null;
        }

        protected override void AddQualifiedName(ArrayList listOfNames, string boName, XmlBaseConfig parentConfig)
        {
            // The parent config must be a mining config, or the cast throws. The name is the BO
            // name, an underscore and the parent's element name, so Item and Line give Item_Line.
            XmlBaseMiningConfig config = (XmlBaseMiningConfig) parentConfig;
            if (config.m_xmlElementName != "")
            {
                listOfNames.Add(boName + "_" + config.m_xmlElementName);
            }
        }

        protected void CloneFields(XmlBaseMiningConfig newBaseMiningConfig)
        {
            base.CloneFields(newBaseMiningConfig);
            newBaseMiningConfig.m_writeElement = this.m_writeElement;
            newBaseMiningConfig.m_xmlElementName = this.m_xmlElementName;
        }

        protected override void ProcessElement(BOFactoryImpl factory, HybridDictionary configList, XmlElement element)
        {
            base.ProcessElement(factory, configList, element);
            // Only an exact uppercase Y enables writing; a lowercase y or a missing attribute
            // disables it.
            if (element.GetAttribute("WriteElement") == "Y")
            {
                this.m_writeElement = true;
            }
            else
            {
                this.m_writeElement = false;
            }
            this.m_xmlElementName = element.GetAttribute("xmlName");
        }
    }
}
