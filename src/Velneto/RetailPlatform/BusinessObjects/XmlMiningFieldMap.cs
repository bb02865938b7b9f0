/*
 * Plain holder for one field's mapping settings: an XML name, a value map with fallbacks for no
 * match and for null, a find-source BO and id column, and a require test made of a field name, a
 * test type and a value. Every reference field starts null, and the test type starts as EQUALS.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;

    public class XmlMiningFieldMap
    {
        public string m_xmlName;
        public HybridDictionary m_valueMap;
        public string m_valueForNoMatch;
        public string m_valueForNull;
        public string m_valueForFindCreativeName;
        public string m_requireTestFieldName;
        public RequireTestType m_requireTestType;
        public string m_requireTestValue;
        public string m_findSourceInputBOName;
        public string m_findSourceIdColumnName;

        public XmlMiningFieldMap()
        {
            this.m_xmlName = null;
            this.m_valueMap = null;
            this.m_valueForNoMatch = null;
            this.m_valueForNull = null;
            this.m_valueForFindCreativeName = null;
            this.m_requireTestFieldName = null;
            this.m_requireTestType = RequireTestType.EQUALS;
            this.m_requireTestValue = null;
            this.m_findSourceInputBOName = null;
            this.m_findSourceIdColumnName = null;
        }

        /// <summary>
        /// Members are numbered 0 to 3 in declared order, so EQUALS is also the enum's default
        /// value.
        /// </summary>
        public enum RequireTestType
        {
            EQUALS,
            NOT_EQUALS,
            NULL,
            NOT_NULL
        }
    }
}
