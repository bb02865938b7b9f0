/*
 * Reads BO schema files into one shared model: a DataSet of table definitions, a case-insensitive
 * map of TableInfo by table name, and BOInfo entries added to a map the caller owns.
 * ProcessXmlConfigData can run once per file, and each run adds to the same DataSet, table map and
 * boInfoMap, so a table or business object name may appear only once across all files. Each file
 * is read in three fixed passes: the XSD tables, then the TableDef child relations, then the
 * BusinessObject entries. That order holds whatever the element order in the file. The factory
 * later links the BOInfos' parents and calls BOInfo.Init, which resolves any table a
 * BusinessObject named before its table was known.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// The BO schema: the ADO.NET DataSet of the DLX tables (read from the XSD DataSet schema that a BO schema
    /// file holds; the table properties Distributable, IdColName, ColNameOfBOName... are its extended
    /// properties), the TableInfo of each table (with its child relations from the file's TableDef entries)
    /// and a BOInfo for each BusinessObject entry.
    ///
    /// A BO schema file:
    /// &lt;BOSchema&gt;
    ///   &lt;xs:schema ...&gt; DataSet schema of the tables &lt;/xs:schema&gt;
    ///   &lt;TableDef Name="Order"&gt;&lt;ChildRelations&gt;&lt;ChildRelation ChildTableName="Image"&gt;
    ///       &lt;Column ParentColumn="id" ChildColumn="orderId" UniqueKey="Y"/&gt;&lt;/ChildRelation&gt;&lt;/ChildRelations&gt;&lt;/TableDef&gt;
    ///   &lt;BusinessObject Name="Order" ClassName="..." TableName="Order" Collection="N" RootObject="Y" ...&gt;
    ///       &lt;Parent Name="OrderCollection"/&gt; &lt;Filter Name=".." Value=".."/&gt; &lt;FieldXRef FieldName=".." BOName=".."/&gt; &lt;FieldHandler FieldName=".." ClassName=".."/&gt;
    ///   &lt;/BusinessObject&gt;
    /// &lt;/BOSchema&gt;
    /// </summary>
    public class BOSchema
    {
        /// <summary>
        /// Persists across calls to ProcessXmlConfigData and gathers the tables of every file read.
        /// </summary>
        protected DataSet m_dataSet;
        /// <summary>
        /// Created case-insensitive, so "Order" and "order" share one key, and a second Add of
        /// either throws.
        /// </summary>
        protected HybridDictionary m_tableInfoMap;

        public BOSchema()
        {
            this.m_dataSet = new DataSet("BOSchema");
            this.m_tableInfoMap = new HybridDictionary(true);
        }

        public DataSet DataSet
        {
            get { return this.m_dataSet; }
        }

        public ICollection TableInfoKeys
        {
            get { return this.m_tableInfoMap.Keys; }
        }

        public TableInfo GetTableInfo(string tableName)
        {
            return (TableInfo) this.m_tableInfoMap[tableName];
        }

        /// <summary>
        /// The query DatabaseConnection runs to learn the identity seed (and so the slot) of this data store:
        /// the seed of the first distributable table.
        /// </summary>
        public string SelectDistributableSeedValueCommandText()
        {
            // Enumeration order decides which distributable table is used when there are several.
            foreach (TableInfo tableInfo in this.m_tableInfoMap.Values)
            {
                if (tableInfo.m_distributable)
                {
                    // IDENT_SEED is a SQL Server function giving the seed of the table's identity
                    // column, which is converted to int.
                    return "SELECT CONVERT(int, IDENT_SEED('" + tableInfo.m_dataTableName + "')) AS SeedValue";
                }
            }
            // Used when no table is marked distributable, giving a constant seed of 1.
            return "SELECT 1 AS SeedValue";
        }

        /// <summary>
        /// Reads one BO schema file into the DataSet, the table infos and boInfoMap.
        /// </summary>
        public void ProcessXmlConfigData(string xmlFileName, DatabaseConnection dbConnection, HybridDictionary boInfoMap)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, the document's external DTDs and entities are not fetched
                // while loading.
                document.XmlResolver = null;
                document.Load(xmlFileName);

                // The tables.
                XmlNamespaceManager nsManager = new XmlNamespaceManager(document.NameTable);
                nsManager.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
                // Only xs:schema elements directly under the root are read, and the prefix must
                // map to the XML Schema namespace for the match.
                foreach (XmlElement schema in document.DocumentElement.SelectNodes("xs:schema", nsManager))
                {
                    DataSet tables = new DataSet();
                    // Each schema is read into its own DataSet first, so its tables can be checked
                    // for duplicates and copied into m_dataSet one by one.
                    tables.ReadXmlSchema(new XmlNodeReader(schema));
                    foreach (DataTable table in tables.Tables)
                    {
                        if (this.m_dataSet.Tables.Contains(table.TableName))
                        {
                            // The check covers tables from this file and from any file read
                            // earlier.
                            throw new Exception("Table '" + table.TableName + "' is defined twice!");
                        }
                        // Clone copies the table's structure without rows, and the IdColName
                        // extended property is then read from the copy.
                        DataTable copy = table.Clone();
                        // When the XSD declares no primary key, the IdColName extended property
                        // supplies one, for example IdColName="id" makes the column "id" the key.
                        // A missing or unknown column leaves the table without a key.
                        if (copy.PrimaryKey.Length == 0)
                        {
                            string idColName = (string) copy.ExtendedProperties["IdColName"];
                            if (!string.IsNullOrEmpty(idColName) && copy.Columns.Contains(idColName))
                            {
                                copy.PrimaryKey = new DataColumn[] { copy.Columns[idColName] };
                            }
                        }
                        this.m_dataSet.Tables.Add(copy);
                        this.m_tableInfoMap.Add(copy.TableName, new TableInfo(copy));
                    }
                }

                // The child relations of the tables.
                foreach (XmlElement tableDef in document.DocumentElement.SelectNodes("TableDef"))
                {
                    string tableName = tableDef.GetAttribute("Name");
                    TableInfo tableInfo = this.GetTableInfo(tableName);
                    if (tableInfo == null)
                    {
                        throw new Exception("TableDef '" + tableName + "' names no table of the schema!");
                    }
                    // Tables from this file and from earlier files are found, because the schema
                    // pass of this file has already run.
                    tableInfo.ProcessConfigDataForOneTable(this.m_dataSet.Tables[tableName], tableDef);
                }

                // The business objects.
                foreach (XmlElement boDef in document.DocumentElement.SelectNodes("BusinessObject"))
                {
                    BOInfo info = new BOInfo();
                    info.m_boName = boDef.GetAttribute("Name");
                    info.m_className = boDef.GetAttribute("ClassName");
                    string assemblyName = boDef.GetAttribute("Assembly");
                    if (assemblyName != "")
                    {
                        // Without an Assembly attribute m_assembly stays null.
                        info.m_assembly = Assembly.Load(assemblyName);
                    }
                    // IsYes gives true for "Y" or "TRUE" in any case, false for any other
                    // non-empty text, and the default when the attribute is absent or empty.
                    // RootObject defaults to true; the others default to false.
                    info.m_isCollection = IsYes(boDef, "Collection", false);
                    info.m_rootObject = IsYes(boDef, "RootObject", true);
                    info.m_pseudoBO = IsYes(boDef, "PseudoBO", false);
                    info.m_isTestObject = IsYes(boDef, "TestObject", false);
                    info.m_getAllRows = IsYes(boDef, "GetAllRows", false);
                    info.m_delayedInsert = IsYes(boDef, "DelayedInsert", false);
                    info.m_pseudonymFor = boDef.GetAttribute("PseudonymFor");
                    info.m_synonymOfboName = boDef.GetAttribute("SynonymOf");
                    info.m_tableName = boDef.GetAttribute("TableName");
                    if (info.m_tableName != "")
                    {
                        // Yields null for a table not yet known. BOInfo.Init looks the table up
                        // again and throws if it is still missing.
                        info.m_tableInfo = this.GetTableInfo(info.m_tableName);
                    }

                    // Parent names; the factory replaces them by the parents' infos.
                    foreach (XmlElement parent in boDef.SelectNodes("Parent"))
                    {
                        // A null value holds the parent's place until its BOInfo is linked. A
                        // repeated Parent name makes Add throw.
                        info.m_parentInfoMap.Add(parent.GetAttribute("Name"), null);
                    }

                    // Filters is case-sensitive, and a repeated Filter name makes Add throw.
                    foreach (XmlElement filter in boDef.SelectNodes("Filter"))
                    {
                        info.Filters.Add(filter.GetAttribute("Name"), filter.GetAttribute("Value"));
                    }

                    foreach (XmlElement xRef in boDef.SelectNodes("FieldXRef"))
                    {
                        BONameSource source = new BONameSource();
                        // BONameField wins over BOName: the target BO's name is then read from
                        // that field of the row, not fixed by the schema.
                        if (xRef.HasAttribute("BONameField"))
                        {
                            source.m_sourceType = BONameSourceType.NAME_IN_FIELD;
                            source.m_source = xRef.GetAttribute("BONameField");
                        }
                        else
                        {
                            source.m_sourceType = BONameSourceType.FIXED_NAME;
                            source.m_source = xRef.GetAttribute("BOName");
                        }
                        info.m_fieldXRefMap.Add(xRef.GetAttribute("FieldName"), source);
                    }

                    foreach (XmlElement handler in boDef.SelectNodes("FieldHandler"))
                    {
                        FieldHandlerInfo handlerInfo = new FieldHandlerInfo();
                        handlerInfo.m_className = handler.GetAttribute("ClassName");
                        string handlerAssembly = handler.GetAttribute("Assembly");
                        // An absent Assembly attribute means the assembly holding BOSchema.
                        // GetType with true throws when the class is not found, so a wrong
                        // ClassName fails the whole file.
                        handlerInfo.m_assembly = handlerAssembly == "" ? Assembly.GetExecutingAssembly() : Assembly.Load(handlerAssembly);
                        handlerInfo.m_type = handlerInfo.m_assembly.GetType(handlerInfo.m_className, true);
                        handlerInfo.m_staticMethods = IsYes(handler, "StaticMethods", false);
                        // An absent Arg1 or Arg2 gives null, while a present but empty attribute
                        // gives "".
                        handlerInfo.m_arg1 = handler.HasAttribute("Arg1") ? handler.GetAttribute("Arg1") : null;
                        handlerInfo.m_arg2 = handler.HasAttribute("Arg2") ? handler.GetAttribute("Arg2") : null;
                        info.m_fieldHandlerMap.Add(handler.GetAttribute("FieldName"), handlerInfo);
                    }

                    // boInfoMap may already hold BOs from earlier files, so duplicates across
                    // files are caught here too.
                    if (boInfoMap.Contains(info.m_boName))
                    {
                        throw new Exception("BusinessObject '" + info.m_boName + "' is defined twice!");
                    }
                    boInfoMap.Add(info.m_boName, info);
                }

                Logger.LogDebug("ProcessXmlConfigData(" + xmlFileName + ")");
            }
            catch (Exception e)
            {
                // Every failure, including a parse error or a duplicate, is rethrown with the file
                // name and the original exception as its inner exception.
                throw new Exception("ProcessXmlConfigData(" + xmlFileName + ") failed!", e);
            }
        }

        private static bool IsYes(XmlElement element, string attributeName, bool defaultValue)
        {
            string value = element.GetAttribute(attributeName).ToUpper();
            if (value == "")
            {
                return defaultValue;
            }
            return value == "Y" || value == "TRUE";
        }
    }
}
