namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// What the BO schema says about one business object (a row or a collection): its name, the class
    /// the factory creates for it, its table, its place in the parent/child graph, its field cross
    /// references and field handlers. The BOSchema builds one per BusinessObject entry; the factory
    /// links parents and children (CompleteConfigProcessing) and then calls Init().
    /// </summary>
    public class BOInfo
    {
        public string m_boName;
        public string m_className;
        public Assembly m_assembly;
        public bool m_isCollection;
        public bool m_rootObject;
        public bool m_pseudoBO;
        public string m_pseudonymFor;
        public string m_synonymOfboName;
        public bool m_isTestObject;
        public bool m_getAllRows;
        public bool m_delayedInsert;
        public string m_tableName;
        public TableInfo m_tableInfo;
        public HybridDictionary m_parentInfoMap;
        public HybridDictionary m_childInfoMap;
        public HybridDictionary m_fieldXRefMap;
        public HybridDictionary m_fieldHandlerMap;
        protected string m_filterBase;
        protected Dictionary<string, string> m_filters;

        public BOInfo()
        {
            this.m_boName = null;
            this.m_className = null;
            this.m_assembly = null;
            this.m_isCollection = false;
            this.m_rootObject = true;
            this.m_pseudoBO = false;
            this.m_pseudonymFor = "";
            this.m_synonymOfboName = "";
            this.m_isTestObject = false;
            this.m_getAllRows = false;
            this.m_delayedInsert = false;
            this.m_tableName = null;
            this.m_tableInfo = null;
            this.m_parentInfoMap = new HybridDictionary(true);
            this.m_childInfoMap = new HybridDictionary(true);
            this.m_fieldXRefMap = new HybridDictionary(true);
            this.m_fieldHandlerMap = new HybridDictionary(true);
            this.m_filterBase = "";
            this.m_filters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Parameter name/value pairs the schema gives this BO's select procedure (e.g. a type code that
        /// picks this collection's rows out of a shared table).
        /// </summary>
        public Dictionary<string, string> Filters
        {
            get { return this.m_filters; }
        }

        /// <summary>
        /// The part of a collection's select filter that comes from the schema: a collection over a table
        /// that holds several kinds of BO (the table names a BO-name column) selects only the rows of
        /// its own children's kinds.
        /// </summary>
        public string FilterBase
        {
            get { return this.m_filterBase; }
        }

        /// <summary>
        /// The field handler the schema names for a field of this BO, or null when the field is a plain column.
        /// </summary>
        public FieldHandlerInfo GetFieldHandlerInfo(string fieldName)
        {
            if (fieldName == null)
            {
                return null;
            }
            return (FieldHandlerInfo) this.m_fieldHandlerMap[fieldName];
        }

        /// <summary>
        /// Bookkeeping once the parent/child graph is built: the table info of the schema and the filter base.
        /// </summary>
        public void Init(BOSchema boSchema)
        {
            if (this.m_tableInfo == null && !string.IsNullOrEmpty(this.m_tableName))
            {
                this.m_tableInfo = boSchema.GetTableInfo(this.m_tableName);
                if (this.m_tableInfo == null)
                {
                    throw new Exception("BO schema error. Table '" + this.m_tableName + "' of '" + this.m_boName + "' is not in the schema!");
                }
            }

            StringBuilder filter = new StringBuilder();
            if (this.m_isCollection && this.m_tableInfo != null && this.m_tableInfo.m_colNameOfBOName != null && this.m_childInfoMap.Count > 0)
            {
                filter.Append(this.m_tableInfo.m_colNameOfBOName + " IN (");
                bool first = true;
                foreach (BOInfo childInfo in this.m_childInfoMap.Values)
                {
                    if (!first)
                    {
                        filter.Append(",");
                    }
                    filter.Append("'" + childInfo.m_boName.Replace("'", "''") + "'");
                    first = false;
                }
                filter.Append(")");
            }
            this.m_filterBase = filter.ToString();
        }

        public static ArrayList GetAllCollections(bool includePseudoBOs, HybridDictionary boInfoMap)
        {
            return Select(boInfoMap, includePseudoBOs, true, false);
        }

        public static ArrayList GetAllRows(bool includePseudoBOs, HybridDictionary boInfoMap)
        {
            return Select(boInfoMap, includePseudoBOs, false, false);
        }

        public static ArrayList GetTopCollections(bool includePseudoBOs, HybridDictionary boInfoMap)
        {
            return Select(boInfoMap, includePseudoBOs, true, true);
        }

        public static ArrayList GetTopRows(bool includePseudoBOs, HybridDictionary boInfoMap)
        {
            return Select(boInfoMap, includePseudoBOs, false, true);
        }

        private static ArrayList Select(HybridDictionary boInfoMap, bool includePseudoBOs, bool collections, bool topOnly)
        {
            ArrayList list = new ArrayList();
            foreach (BOInfo info in boInfoMap.Values)
            {
                if (info.m_isCollection != collections || (info.m_pseudoBO && !includePseudoBOs) || (topOnly && !info.m_rootObject))
                {
                    continue;
                }
                list.Add(info);
            }
            return list;
        }
    }
}
