/*
 * Loads an XML configuration file, checks it against a schema, and builds a tree of config objects
 * for each root business object. Every Collection and Row element becomes a config object,
 * supplied by a caller delegate and keyed by its qualified name. The roots in boInfoList are
 * matched by plain name, and BuildConfigTree then follows each BOInfo's children, attaching the
 * matching configs to their parent's m_childConfigs. Used entries move from an unused dictionary
 * to a used one, a config needed again is cloned, and entries never attached are logged as
 * warnings.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;

    public class XmlBaseConfig
    {
        public string m_boName;
        public string m_qualifiedBOName;
        public BOInfo m_boInfo;
        /// <summary>
        /// Holds the child configs, keyed by the child's plain BO name, and is filled by
        /// BuildConfigTree.
        /// </summary>
        public HybridDictionary m_childConfigs;
        /// <summary>
        /// These three fields track the previous parent/child pair across the recursive
        /// BuildConfigTree calls, which all run on the root config, so that a cycle between two
        /// objects stops.
        /// </summary>
        private string m_lastParent;
        private string m_lastChild;
        private int m_parentChildRep;

        public XmlBaseConfig()
        {
            this.m_boName = null;
            this.m_qualifiedBOName = null;
            this.m_boInfo = null;
            this.m_childConfigs = new HybridDictionary();
        }

        public static HybridDictionary CreateConfigTrees(BOFactoryImpl factory, string xmlFile, ArrayList boInfoList, XmlSchema xmlSchema, GetCollectionConfigDelegate getCollectionConfigDelegate, GetRowConfigDelegate getRowConfigDelegate)
        {
            HybridDictionary dictionary = new HybridDictionary();
            // With a null resolver, no external resources are fetched while reading or validating.
            XmlTextReader reader = new XmlTextReader(xmlFile) {
                XmlResolver = null
            };
            // Validated through XmlReaderSettings (Mono's XmlValidatingReader finds no element of a schema it is given).
            XmlReaderSettings settings = new XmlReaderSettings {
                ValidationType = ValidationType.Schema,
                XmlResolver = null
            };
            settings.Schemas.Add(xmlSchema);
            ValidationEventHandler handler = new ValidationEventHandler(XmlBaseConfig.ValidationHandler);
            // ValidationHandler throws, so any validation event that is reported stops the load
            // with that event's message.
            settings.ValidationEventHandler += handler;
            XmlReader reader2 = XmlReader.Create(reader, settings);
            XmlDocument document = new XmlDocument();
            document.Load(reader2);
            HybridDictionary dictionary2 = new HybridDictionary();
            HybridDictionary dictionary3 = new HybridDictionary();
            // Collections are read first and rows second, but both go into the same dictionary, so
            // a qualified name may appear only once across the two element kinds.
            XmlNodeList list = document.SelectNodes("//Collection");
            foreach (XmlElement element in list)
            {
                XmlBaseConfig config = getCollectionConfigDelegate();
                config.ProcessElement(factory, dictionary2, element);
                if (!config.m_boInfo.m_isCollection)
                {
                    throw new Exception("Config file error. '" + config.m_boName + "' is not a collection!");
                }
                dictionary2.Add(config.m_qualifiedBOName, config);
            }
            XmlNodeList list2 = document.SelectNodes("//Row");
            foreach (XmlElement element2 in list2)
            {
                XmlBaseConfig config2 = getRowConfigDelegate();
                config2.ProcessElement(factory, dictionary2, element2);
                if (config2.m_boInfo.m_isCollection)
                {
                    throw new Exception("Config file error. '" + config2.m_boName + "' is not a Row!");
                }
                dictionary2.Add(config2.m_qualifiedBOName, config2);
            }
            foreach (BOInfo info in boInfoList)
            {
                // Roots are looked up by their plain name, so a root is matched only by an entry
                // without a ParentBOName or ParentXMLName suffix.
                XmlBaseConfig config3 = (XmlBaseConfig) dictionary2[info.m_boName];
                if (config3 != null)
                {
                    dictionary.Add(info.m_boName, config3);
                    // The root is moved to the used list, so a later child lookup under the same
                    // name gets a clone instead of the shared instance.
                    dictionary2.Remove(config3.m_boName);
                    dictionary3.Add(config3.m_boName, config3);
                    foreach (DictionaryEntry entry in info.m_childInfoMap)
                    {
                        config3.BuildConfigTree(dictionary2, dictionary3, info, (BOInfo) entry.Value, config3);
                    }
                }
            }
            // Whatever is still unused was never reached from any root through the BOInfo child
            // maps.
            foreach (DictionaryEntry entry2 in dictionary2)
            {
                XmlBaseConfig config4 = (XmlBaseConfig) entry2.Value;
                StringBuilder builder = new StringBuilder();
                builder.Append("The xml configuration entry for '" + config4.m_boName);
                builder.Append("' is a disconnected entry that was not used!");
                Logger.LogWarning(builder.ToString());
            }
            return dictionary;
        }

        public static XmlBaseConfig GetInstance()
        {
            return new XmlBaseConfig();
        }

        public static void ValidationHandler(object sender, ValidationEventArgs e)
        {
            throw new Exception(e.Message);
        }

        protected virtual void AddQualifiedName(ArrayList listOfNames, string boName, XmlBaseConfig parentConfig)
        {
        }

        /// <summary>
        /// Builds candidate names in priority order. First comes "Child_Parent" when the child has
        /// more than one parent, then any names a subclass adds, then the plain name. The first hit
        /// in the unused list is claimed, and a hit in the used list is cloned. For example, Item
        /// with parents Order and Cart under Order tries Item_Order, then Item. Recursion continues
        /// only when a config was found, so a missing entry cuts off that whole subtree.
        /// </summary>
        private void BuildConfigTree(HybridDictionary unusedConfigList, HybridDictionary usedConfigList, BOInfo parentInfo, BOInfo myInfo, XmlBaseConfig parentConfig)
        {
            if (!this.ParentChildRepetitionLimitReached(parentInfo.m_boName, myInfo.m_boName))
            {
                XmlBaseConfig config = null;
                ArrayList listOfNames = new ArrayList();
                if (myInfo.m_parentInfoMap.Count > 1)
                {
                    listOfNames.Add(myInfo.m_boName + "_" + parentInfo.m_boName);
                }
                this.AddQualifiedName(listOfNames, myInfo.m_boName, parentConfig);
                listOfNames.Add(myInfo.m_boName);
                foreach (string str in listOfNames)
                {
                    config = (XmlBaseConfig) unusedConfigList[str];
                    if (config != null)
                    {
                        unusedConfigList.Remove(str);
                        usedConfigList.Add(str, config);
                        break;
                    }
                    config = (XmlBaseConfig) usedConfigList[str];
                    if (config != null)
                    {
                        // The clone copies only the identity fields and starts with an empty
                        // m_childConfigs, which the recursion below fills for this position in the
                        // tree.
                        config = config.Clone();
                        break;
                    }
                }
                if (config != null)
                {
                    // HybridDictionary.Add throws if this parent already holds a child under this
                    // name.
                    parentConfig.m_childConfigs.Add(myInfo.m_boName, config);
                    foreach (DictionaryEntry entry in myInfo.m_childInfoMap)
                    {
                        this.BuildConfigTree(unusedConfigList, usedConfigList, myInfo, (BOInfo) entry.Value, config);
                    }
                }
            }
        }

        /// <summary>
        /// Counts consecutive calls whose pair is the reverse of the previous pair, comparing names
        /// without regard to case. For the calls (A,B), (B,A), (A,B), (B,A), the count goes 0, 1,
        /// 2, 3, so the fourth call returns true and resets the state. A null name resets the state
        /// and allows the call.
        /// </summary>
        private bool ParentChildRepetitionLimitReached(string parentName, string childName)
        {
            if ((parentName == null) || (childName == null))
            {
                this.m_lastParent = "";
                this.m_lastChild = "";
                this.m_parentChildRep = 0;
                return false;
            }
            if ((string.Compare(this.m_lastParent, childName, true) == 0) && (string.Compare(this.m_lastChild, parentName, true) == 0))
            {
                this.m_parentChildRep++;
                if (this.m_parentChildRep > 2)
                {
                    this.m_lastParent = "";
                    this.m_lastChild = "";
                    this.m_parentChildRep = 0;
                    return true;
                }
            }
            else
            {
                this.m_parentChildRep = 0;
            }
            this.m_lastParent = parentName;
            this.m_lastChild = childName;
            return false;
        }

        /// <summary>
        /// A shallow copy of the name, qualified name and BOInfo reference, with no child configs.
        /// Subclasses override it and can reuse CloneFields.
        /// </summary>
        protected virtual XmlBaseConfig Clone()
        {
            XmlBaseConfig newBaseConfig = new XmlBaseConfig();
            this.CloneFields(newBaseConfig);
            return newBaseConfig;
        }

        protected void CloneFields(XmlBaseConfig newBaseConfig)
        {
            newBaseConfig.m_boName = this.m_boName;
            newBaseConfig.m_qualifiedBOName = this.m_qualifiedBOName;
            newBaseConfig.m_boInfo = this.m_boInfo;
        }

        /// <summary>
        /// GetAttribute returns an empty string for a missing attribute, so the comparisons with ""
        /// below mean "not given". ParentBOName and ParentXMLName are mutually exclusive.
        /// ParentBOName must name a real parent of a table that has an owner-BO-name column, while
        /// ParentXMLName is added as a suffix without checks. Both produce a qualified name of the
        /// form "Name_Suffix".
        /// </summary>
        protected virtual void ProcessElement(BOFactoryImpl factory, HybridDictionary configList, XmlElement element)
        {
            this.m_boName = element.GetAttribute("Name");
            this.m_qualifiedBOName = this.m_boName;
            this.m_boInfo = factory.GetBOInfo(this.m_boName, true);
            string attribute = element.GetAttribute("ParentBOName");
            string str2 = element.GetAttribute("ParentXMLName");
            if ((attribute != "") && (str2 != ""))
            {
                throw new Exception("BOName='" + this.m_boName + "' - Can't specify both a ParentBOName and a ParentXMLName!");
            }
            if (attribute != "")
            {
                if (!this.m_boInfo.m_parentInfoMap.Contains(attribute))
                {
                    throw new Exception(attribute + " is not a parent of " + this.m_boName + "!");
                }
                if (this.m_boInfo.m_tableInfo.m_colNameOfOwnerBOName == null)
                {
                    throw new Exception(this.m_boName + " does not have multiple parents and can't have a ParentBOName attribute!");
                }
                this.m_qualifiedBOName = this.m_qualifiedBOName + "_" + attribute;
            }
            else if (str2 != "")
            {
                this.m_qualifiedBOName = this.m_qualifiedBOName + "_" + str2;
            }
            // Checked here so that a duplicate gets a readable message before the caller's
            // dictionary Add would throw.
            if (configList.Contains(this.m_qualifiedBOName))
            {
                throw new Exception(this.m_qualifiedBOName + " has a duplicate entry in the config file!");
            }
        }

        /// <summary>
        /// Let CreateConfigTrees create subclass config objects for Collection and Row elements,
        /// whose ProcessElement and AddQualifiedName overrides then take effect.
        /// </summary>
        public delegate XmlBaseConfig GetCollectionConfigDelegate();

        public delegate XmlBaseConfig GetRowConfigDelegate();
    }
}
