/*
 * Parses a row-clone config element into three field sets: fields to clone, fields set to a fixed
 * value, and fields copied from another field of the same row. ProcessElement reads the
 * CloneField, InitField and CopyField children in that order and checks each target through
 * GetFieldName against the BO's data table columns. Clone gives the copy the same list and map
 * objects, so both configs share them.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Xml;

    public class XmlRowCloneConfig : XmlBaseConfig
    {
        public ArrayList m_cloneFieldList;
        /// <summary>
        /// Maps a target field to the text of its Value attribute.
        /// </summary>
        public HybridDictionary m_initFieldMap;
        /// <summary>
        /// Maps a target field to the name of its source field.
        /// </summary>
        public HybridDictionary m_copyFieldMap;

        public XmlRowCloneConfig()
        {
            this.m_cloneFieldList = new ArrayList();
            this.m_initFieldMap = new HybridDictionary();
            this.m_copyFieldMap = new HybridDictionary();
        }

        public static XmlBaseConfig GetInstance()
        {
            return new XmlRowCloneConfig();
        }

        protected override XmlBaseConfig Clone()
        {
            XmlRowCloneConfig newRowCloneConfig = new XmlRowCloneConfig();
            this.CloneFields(newRowCloneConfig);
            return newRowCloneConfig;
        }

        protected void CloneFields(XmlRowCloneConfig newRowCloneConfig)
        {
            base.CloneFields(newRowCloneConfig);
            // References are copied rather than the collections, so later additions through either
            // config show up in both.
            newRowCloneConfig.m_cloneFieldList = this.m_cloneFieldList;
            newRowCloneConfig.m_initFieldMap = this.m_initFieldMap;
            newRowCloneConfig.m_copyFieldMap = this.m_copyFieldMap;
        }

        /// <summary>
        /// Validates a target name and records it in fieldList, which all three element kinds
        /// share, so a name can be a target only once. It must be a column and not read-only.
        /// Example: CloneField Price followed by InitField Price throws the duplicate error on the
        /// InitField.
        /// </summary>
        protected string GetFieldName(DataColumnCollection dataColumns, XmlElement fieldElement, HybridDictionary fieldList)
        {
            string attribute = fieldElement.GetAttribute("FieldName");
            if (fieldList.Contains(attribute))
            {
                throw new Exception("Configuration data for Row '" + this.m_boName + "' has duplicate definition for field '" + attribute + "'!");
            }
            if (!dataColumns.Contains(attribute))
            {
                throw new Exception("The Business Object '" + this.m_boName + "' does not have a field named '" + attribute + "'!");
            }
            if (dataColumns[attribute].ReadOnly)
            {
                throw new Exception("The field '" + attribute + "' is read only and can't be cloned!");
            }
            fieldList.Add(attribute, null);
            return attribute;
        }

        protected override void ProcessElement(BOFactoryImpl factory, HybridDictionary configList, XmlElement element)
        {
            base.ProcessElement(factory, configList, element);
            HybridDictionary fieldList = new HybridDictionary();
            XmlNodeList list = element.SelectNodes("CloneField");
            DataTable dataTable = factory.GetDataTable(this.m_boInfo);
            DataColumnCollection dataColumns = dataTable.Columns;
            foreach (XmlElement element2 in list)
            {
                string fieldName = this.GetFieldName(dataColumns, element2, fieldList);
                this.m_cloneFieldList.Add(fieldName);
            }
            list = element.SelectNodes("InitField");
            foreach (XmlElement element3 in list)
            {
                string str2 = this.GetFieldName(dataColumns, element3, fieldList);
                this.m_initFieldMap.Add(str2, element3.GetAttribute("Value"));
            }
            list = element.SelectNodes("CopyField");
            foreach (XmlElement element4 in list)
            {
                string str3 = this.GetFieldName(dataColumns, element4, fieldList);
                // The source is only checked to exist: it may be read-only, a target elsewhere, or
                // shared by several CopyFields.
                string attribute = element4.GetAttribute("SourceFieldName");
                if (!dataColumns.Contains(attribute))
                {
                    throw new Exception("The Business Object '" + this.m_boName + "' does not have a field named '" + attribute + "'!");
                }
                this.m_copyFieldMap.Add(str3, attribute);
            }
        }
    }
}
