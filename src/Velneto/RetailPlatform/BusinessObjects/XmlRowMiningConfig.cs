/*
 * Reads row-mining configuration from XML and adds a per-field map to the base mining
 * configuration. ProcessElement first runs the base processing, then turns each Field child into
 * an XmlMiningFieldMap holding value mappings, special-case values and an optional Require test,
 * and rejects duplicate field names or BO values. Clone builds a new instance and CloneFields
 * copies the base fields and this field map.
 */
using System;
using System.Xml;
using System.Collections.Specialized;
using Velneto.RetailPlatform.Logging;
namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// Defines attributes for Row BOs
    /// </summary>
    public class XmlRowMiningConfig : XmlBaseMiningConfig
	{
		/// <summary>
		/// Keys are the Field element's Name attribute and values are XmlMiningFieldMap entries.
		/// </summary>
		public HybridDictionary m_fieldMap;

		public XmlRowMiningConfig()
		{
			m_fieldMap = new HybridDictionary();
		}

		/// <summary>
		/// Hides the base GetInstance, so callers get a row config through this type.
		/// </summary>
		public new static XmlBaseConfig GetInstance()
		{
			return new XmlRowMiningConfig();
		}

		protected override XmlBaseConfig Clone()
		{
			XmlRowMiningConfig retVal = new XmlRowMiningConfig();
			CloneFields(retVal);
			return retVal;
		}

		protected void CloneFields(XmlRowMiningConfig newRowMiningConfig)
		{
			base.CloneFields(newRowMiningConfig);
			// Only the reference is assigned, so the clone and the original share one dictionary,
			// and fields added to either show up in both.
			newRowMiningConfig.m_fieldMap = m_fieldMap;
		}

        protected XmlMiningFieldMap.RequireTestType ParseRequireTestType(string testType)
        {
            // A null becomes an empty string, which Enum.Parse rejects, so a missing test type
            // still ends in the wrapped exception.
            if (testType == null)
            {
                testType = "";
            }
            try
            {
                return (XmlMiningFieldMap.RequireTestType)Enum.Parse(typeof(XmlMiningFieldMap.RequireTestType), testType);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Error parsing \"{0}\" into XmlMiningFieldMap.RequireTestType value", testType), e);
            }
        }
        
        protected override void ProcessElement(
			BOFactoryImpl factory, HybridDictionary configList, XmlElement element)
		{
			base.ProcessElement(factory, configList, element);

			XmlNodeList fieldElements = element.SelectNodes("Field");
			foreach (XmlElement fieldElement in fieldElements)
			{
				XmlMiningFieldMap fieldMap = new XmlMiningFieldMap();

				string fieldName = fieldElement.GetAttribute("Name");
				// GetAttribute returns an empty string for a missing Name, so two Field elements
				// without names count as duplicates.
				if (m_fieldMap.Contains(fieldName))
				{
					throw new Exception("Configuration data for Row '" + m_boName
						+ "' has duplicate definition for field '" + fieldName + "'!");
				}

				fieldMap.m_xmlName = fieldElement.GetAttribute("xmlName");
				// The entry is stored before its value maps are read, so later changes to fieldMap
				// still reach the stored entry.
				m_fieldMap.Add(fieldName, fieldMap);

				XmlNodeList valueMapElements = fieldElement.SelectNodes("ValueMap");
                // m_valueMap stays unset when the field has no ValueMap children.
                if (valueMapElements.Count > 0)
                {
                    fieldMap.m_valueMap = new HybridDictionary();
                }
				foreach (XmlElement valueMapElement in valueMapElements)
				{
					string boValue = valueMapElement.GetAttribute("BOValue");
					string xmlValue = valueMapElement.GetAttribute("xmlValue");
					if (fieldMap.m_valueMap.Contains(boValue))
					{
						throw new Exception("Configuration data for Row '" + m_boName
							+ "' has duplicate value definition for field '" + fieldName + "'!");
					}
					fieldMap.m_valueMap.Add(boValue, xmlValue);
				}

				XmlElement noMatchValueMapElement = (XmlElement)fieldElement.SelectSingleNode("NoMatchValueMap");
				if (noMatchValueMapElement != null)
				{
					fieldMap.m_valueForNoMatch = noMatchValueMapElement.GetAttribute("xmlValue");
				}

				XmlElement findCreativeNameElement = (XmlElement)fieldElement.SelectSingleNode("FindCreativeNameMap");
				if (findCreativeNameElement != null)
				{
					fieldMap.m_valueForFindCreativeName = findCreativeNameElement.GetAttribute("xmlValue");
				}

				XmlElement nullValueMapElement = (XmlElement)fieldElement.SelectSingleNode("NullValueMap");
				if (nullValueMapElement != null)
				{
					fieldMap.m_valueForNull = nullValueMapElement.GetAttribute("xmlValue");
				}

				XmlElement requireElement = (XmlElement)fieldElement.SelectSingleNode("Require");
				if (requireElement != null)
				{
					fieldMap.m_requireTestFieldName = requireElement.GetAttribute("Name");
                    fieldMap.m_requireTestType = ParseRequireTestType(requireElement.GetAttribute("Test"));
                    // NULL and NOT_NULL tests ignore the Value attribute. Every other test type
                    // reads it; for example, Test="NOT_NULL" leaves m_requireTestValue unset.
                    switch (fieldMap.m_requireTestType)
					{
						case XmlMiningFieldMap.RequireTestType.NULL:
							break;
						case XmlMiningFieldMap.RequireTestType.NOT_NULL:
							break;
						default:
							fieldMap.m_requireTestValue = requireElement.GetAttribute("Value");
							break;
					}
				}

				XmlElement valueInputElement = (XmlElement)fieldElement.SelectSingleNode("FindProductInputSourceId ");
				if (valueInputElement != null)
				{
					fieldMap.m_findSourceInputBOName = valueInputElement.GetAttribute("InputBOName");
					fieldMap.m_findSourceIdColumnName = valueInputElement.GetAttribute("SourceIdColumnName");
				}
			}
		}
	}
}
