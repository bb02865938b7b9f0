/*
 * Holds per-table configuration taken from a DataTable's extended properties: the id column, name
 * columns, a distribution flag and stored procedure names, with empty strings turned into null. It
 * also keeps a map from child table name to Relation, filled from XML ChildRelation elements by
 * ProcessConfigDataForOneTable. The two static helpers look up the relation from a parent BO info
 * to a child BO info. They use it either to add SQL command parameters or to build a filter
 * expression, so the parent's map must be filled first.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;

    public class TableInfo
    {
        public string m_dataTableName;
        public bool m_distributable;
        public string m_idColumnName;
        public string m_colNameOfBOName;
        public string m_colNameOfOwnerBOName;
        public string m_selectSPName;
        public string m_foreignKeySelectSPName;
        public string m_primaryKeySelectSPName;
        public string m_insertSPName;
        public string m_deleteSPName;
        /// <summary>
        /// Maps a child data table name to its Relation; keys come from the ChildTableName
        /// attribute.
        /// </summary>
        public HybridDictionary m_relationMap;

        public TableInfo(DataTable table)
        {
            this.m_dataTableName = table.TableName;
            // A missing property gives null, which Convert.ToBoolean turns into false.
            this.m_distributable = Convert.ToBoolean(table.ExtendedProperties["Distributable"]);
            this.m_idColumnName = (string) table.ExtendedProperties["IdColName"];
            this.m_colNameOfBOName = (string) table.ExtendedProperties["ColNameOfBOName"];
            // Empty values become null so callers need only test for null; each name property
            // below is handled the same way.
            if (this.m_colNameOfBOName == "")
            {
                this.m_colNameOfBOName = null;
            }
            this.m_colNameOfOwnerBOName = (string) table.ExtendedProperties["ColNameOfOwnerBOName"];
            if (this.m_colNameOfOwnerBOName == "")
            {
                this.m_colNameOfOwnerBOName = null;
            }
            this.m_selectSPName = (string) table.ExtendedProperties["SelectSPName"];
            if (this.m_selectSPName == "")
            {
                this.m_selectSPName = null;
            }
            this.m_foreignKeySelectSPName = (string) table.ExtendedProperties["ForeignKeySelectSPName"];
            if (this.m_foreignKeySelectSPName == "")
            {
                this.m_foreignKeySelectSPName = null;
            }
            this.m_primaryKeySelectSPName = (string) table.ExtendedProperties["PrimaryKeySelectSPName"];
            if (this.m_primaryKeySelectSPName == "")
            {
                this.m_primaryKeySelectSPName = null;
            }
            this.m_insertSPName = (string) table.ExtendedProperties["InsertSPName"];
            if (this.m_insertSPName == "")
            {
                this.m_insertSPName = null;
            }
            this.m_deleteSPName = (string) table.ExtendedProperties["DeleteSPName"];
            if (this.m_deleteSPName == "")
            {
                this.m_deleteSPName = null;
            }
            this.m_relationMap = new HybridDictionary();
        }

        /// <summary>
        /// All names start null and the table is not distributable; the relation map is still
        /// created, so lookups and ProcessConfigDataForOneTable can use it.
        /// </summary>
        public TableInfo()
        {
            this.m_dataTableName = null;
            this.m_distributable = false;
            this.m_idColumnName = null;
            this.m_colNameOfBOName = null;
            this.m_colNameOfOwnerBOName = null;
            this.m_selectSPName = null;
            this.m_foreignKeySelectSPName = null;
            this.m_primaryKeySelectSPName = null;
            this.m_insertSPName = null;
            this.m_deleteSPName = null;
            this.m_relationMap = new HybridDictionary();
        }

        public static void AddForeignKeyParams(BOInfo parentInfo, BOInfo childInfo, DataRow parentRow, SqlCommand cmd, bool useUniqueKey)
        {
            // The relation is stored on the parent side under the child's table name; a missing
            // entry throws.
            Relation relation = (Relation) parentInfo.m_tableInfo.m_relationMap[childInfo.m_tableInfo.m_dataTableName];
            if (relation == null)
            {
                throw new Exception("AddForeignKeyParams() failed!");
            }
            for (int i = 0; i < relation.m_parentColumnIndicies.Length; i++)
            {
                if (relation.m_uniqueKey[i] || !useUniqueKey)
                {
                    object obj2;
                    // An index of -1 marks a column whose value is the parent's BO name rather
                    // than a row column.
                    if (relation.m_parentColumnIndicies[i] == -1)
                    {
                        obj2 = parentInfo.m_boName;
                    }
                    else
                    {
                        obj2 = parentRow[relation.m_parentColumnIndicies[i]];
                    }
                    cmd.Parameters.AddWithValue("@" + relation.m_childColumnNames[i], obj2);
                }
            }
        }

        /// <summary>
        /// Appends child-column='value' terms for unique-key columns only, joined with AND,
        /// including after any text already in filter. Single quotes are doubled: a parent value
        /// O'Neil under child column Name gives Name='O''Neil'.
        /// </summary>
        public static void AppendFilterString(BOInfo parentInfo, BOInfo childInfo, DataRow parentRow, StringBuilder filter)
        {
            Relation relation = (Relation) parentInfo.m_tableInfo.m_relationMap[childInfo.m_tableInfo.m_dataTableName];
            if (relation == null)
            {
                throw new Exception("AppendFilterString() failed!");
            }
            for (int i = 0; i < relation.m_parentColumnIndicies.Length; i++)
            {
                if (relation.m_uniqueKey[i])
                {
                    if (filter.Length > 0)
                    {
                        filter.Append(" AND ");
                    }
                    filter.Append(relation.m_childColumnNames[i] + "='");
                    if (relation.m_parentColumnIndicies[i] == -1)
                    {
                        filter.Append(parentInfo.m_boName.Replace("'", "''"));
                    }
                    else
                    {
                        // Values are turned into text with ToString before quoting, whatever their
                        // column type.
                        filter.Append(parentRow[relation.m_parentColumnIndicies[i]].ToString().Replace("'", "''"));
                    }
                    filter.Append("'");
                }
            }
        }

        /// <summary>
        /// Each ChildRelation element makes one Relation sized to its child node count, and each
        /// child node supplies one column pair in document order.
        /// </summary>
        public void ProcessConfigDataForOneTable(DataTable dataTable, XmlElement tableDef)
        {
            int ordinal;
            XmlNodeList list = tableDef.SelectNodes("./ChildRelations/ChildRelation");
            foreach (XmlElement element in list)
            {
                string attribute = element.GetAttribute("ChildTableName");
                XmlNodeList childNodes = element.ChildNodes;
                Relation relation = new Relation(childNodes.Count);
                int index = 0;
                foreach (XmlElement full in childNodes)
                {
                    // UniqueKey is matched without regard to case: y or Y sets the flag, and
                    // anything else, including absence, clears it.
                    string s = full.GetAttribute("UniqueKey").ToUpper();
                    if (s == "Y")
                    {
                        relation.m_uniqueKey[index] = true;
                    }
                    else
                    {
                        relation.m_uniqueKey[index] = false;
                    }
                    string str3 = full.GetAttribute("ParentColumn");
                    // Without a ParentColumn, -1 is stored (meaning the parent BO name); otherwise
                    // the name must be a column of dataTable and its ordinal is stored.
                    if (str3 == "")
                    {
                        relation.m_parentColumnIndicies[index] = -1;
                    }
                    else
                    {
                        ordinal = dataTable.Columns[str3].Ordinal;
                        relation.m_parentColumnIndicies[index] = ordinal;
                    }
                    relation.m_childColumnNames[index++] = full.GetAttribute("ChildColumn");
                }
                // A second ChildRelation with the same ChildTableName makes Add throw.
                this.m_relationMap.Add(attribute, relation);
            }
        }
    }
}
