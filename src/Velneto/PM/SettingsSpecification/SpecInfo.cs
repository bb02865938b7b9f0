/*
 * Loads a settings-import XML file that lists setting specifications by number, wraps each one as
 * a SpecInfo of a configured type, and writes edits back to the same file. A static constructor
 * reads SettingGroups.xml and the import file once, and builds static lookups of spec types, their
 * columns, labels and number prefixes; the instance code and the SpecType setter depend on these
 * lookups. LoadSpec builds an instance from its XML element, which also resolves the XMLFile
 * column against the settings-group tree. CorrectSpecInfo returns a copy with missing columns
 * derived from that tree or from a Query value, and ValidateKey records the names of failing
 * columns in Issues. UpdateSpecInfo and DeleteSpecInfo edit the shared document in memory and then
 * call Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using System.Xml.Linq;
using System.IO;
using Velneto.RetailPlatform.Config;
using System.Text.RegularExpressions;

namespace Velneto.PM.SettingsSpecification
{
    public class SpecInfo
    {
        /// <summary>
        /// Business-object factory created in the static constructor; ValidateQuery uses it to get
        /// the collection named by a table's CollectionName, so a filter can be test-run against
        /// it.
        /// </summary>
        private static BOFactory mFactory = null;
        /// <summary>
        /// Settings-group tree loaded from SettingGroups.xml; GetTableInfo walks it to turn an
        /// XMLFile path into a table element, whose CollectionName, Value and Key attributes the
        /// checks read.
        /// </summary>
        private static XDocument mSettingGroupsDocument = null;

        /// <summary>
        /// The import document shared by every static method. It stays null when the file is absent
        /// or fails to parse, and then AllSpecNumbers returns an empty list and LoadSpec returns
        /// null.
        /// </summary>
        private static XDocument mSettingsImportXML = null;

        /// <summary>
        /// Comma-split value of the IgnoreTypes element. Types listed here pass the SpecType setter
        /// even when they are absent from SpecTypes, and ValidateKey returns true for them without
        /// running any checks.
        /// </summary>
        private static string[] mSpecTypesToIgnore = null;
        public static string[] SpecTypesToIgnore
        {
            get { return mSpecTypesToIgnore; }
            private set { mSpecTypesToIgnore = value; }
        }

        /// <summary>
        /// Resolved once at type initialization; the static constructor, ReloadAllSpecInfo and Save
        /// all read and write this one path.
        /// </summary>
        private static string CFG_BASE_PATH = Velneto.RetailPlatform.Config.PathAccessor.Qualify(@"{config}\Private\SettingsImport.xml");
        /// <summary>
        /// Name attribute of the top-level Key whose children are the individual specs, one Key per
        /// spec number.
        /// </summary>
        private static string CFG_SPECNUMBER_PATH = "SpecificationNumber";

        /// <summary>
        /// Column whose value is a comma-separated list of settings-group file paths. LoadTableInfo
        /// resolves it, and CorrectSpecInfo never fills it in.
        /// </summary>
        private static string CFG_XMLFILE_NAME = "XMLFile";
        /// <summary>
        /// ValidateKey checks this column first for a Dataset filter and uses Query only when it is
        /// absent.
        /// </summary>
        private static string CFG_DATAFILTER_NAME = "Filter";

        // {
        // "Spec type" = ( list of columns that apply to type }
        // }
        public static Dictionary<string, string[]> SpecTypes = null;

        // {"spec type" = [column1, column2,...]}
        public static Dictionary<string, string[]> SpecTypesNeededColumns = null;

        // {"specType" = "Dataset")
        private static Dictionary<string, string> SpecTypeNameLabels = null;

        // {"ColumnName" => "Pretty name"
        private static Dictionary<string, string> columnLabels = null;

        // { specType => num }
        private static Dictionary<string, string> SpecTypeNumberGeneration = null;

        /// <summary>
        /// Returns the display label read from the InspectSettingsCfgKeyLabelNames key, or null
        /// when the import file was not loaded or the column has no label.
        /// </summary>
        public static string ProperColumnLabelName(string columnName)
        {
            if (columnLabels == null) return null;

            if (columnLabels.ContainsKey(columnName))
                return columnLabels[columnName];
            return null;
        }

        /// <summary>
        /// Appends the configured Label in parentheses, so type Cfgset with label Config gives
        /// "Cfgset (Config)"; a type without a label comes back unchanged.
        /// </summary>
        public static string ProperSpecTypeLabelName(string specType)
        {
            if (SpecTypeNameLabels.ContainsKey(specType)) return specType + " (" + SpecTypeNameLabels[specType] + ")";
            return specType;
        }

        /// <summary>
        /// Builds the number from a fixed "10" and the type's AutoNumberPrefix: prefix 4 gives
        /// "10.4", and a type without a prefix gives "10.99".
        /// </summary>
        public static string GenerateSpecNumber(string specType)
        {
            string ret = "10";
            if (SpecTypeNumberGeneration.ContainsKey(specType))
                ret += "." + SpecTypeNumberGeneration[specType];
            else
                ret += ".99";
            return ret;
        }

        /// <summary>
        /// Runs once, before the class is first used. SettingGroups.xml is loaded first, and its
        /// loader throws when no path is configured, which makes the type unusable. Each early
        /// return below leaves the later lookups null: with no import file there are no labels or
        /// types, and with no IgnoreTypes element SpecTypes and its companions are never created.
        /// </summary>
        static SpecInfo()
        {
            // Init factory
            mFactory = new BOFactory();
            LoadSettingGroupsXML();

            string filePath = CFG_BASE_PATH;
            if (File.Exists(filePath))
            {
                mSettingsImportXML = new XDocument();
                TextReader fileReader = null;
                try
                {
                    fileReader = new StreamReader(filePath);
                    mSettingsImportXML = XDocument.Load(fileReader);
                }
                catch
                {
                    // A parse error is swallowed and handled the same way as a missing file.
                    mSettingsImportXML = null;
                }
                finally
                {
                    if (fileReader != null)
                    {
                        try { fileReader.Close(); }
                        catch { }
                    }
                }
            }

            if (mSettingsImportXML == null) return;

            // Load columns
            List<XElement> columnLabelList =
                (from x in mSettingsImportXML.Root.Elements("Key")
                 where x.Attribute("Name").Value == "InspectSettingsCfgKeyLabelNames"
                 select x).Elements().ToList();
            // Each child of that key maps its Name attribute to its text; when a name repeats, the
            // last text wins.
            columnLabels = new Dictionary<string, string>();
            foreach (XElement element in columnLabelList)
            {
                string columnName = element.Attribute("Name").Value;
                string columnLabel = element.Value;
                columnLabels[columnName] = columnLabel;
            }

            // Load ignore spec types
            XElement ignoreTypeElement = (from x in mSettingsImportXML.Root.Elements("Value")
                                          where x.Attribute("Name").Value == "IgnoreTypes"
                                          select x).FirstOrDefault();
            if (ignoreTypeElement == null) return;

            // The split does not trim, so "A, B" yields "A" and " B", and later lookups match only
            // the exact names.
            SpecTypesToIgnore = ignoreTypeElement.Value.Split(',');

            List<XElement> xmlSpecTypes =
                (from x in mSettingsImportXML.Root.Elements("Key")
                 where x.Attribute("Name").Value == "ImportTypes"
                 select x).Elements().ToList();

            // The four lookups are created together here and filled per type below, so a type
            // appears in SpecTypes only if it reaches the end of the loop body.
            SpecTypes = new Dictionary<string, string[]>();
            SpecTypesNeededColumns = new Dictionary<string, string[]>();
            SpecTypeNameLabels = new Dictionary<string, string>();
            SpecTypeNumberGeneration = new Dictionary<string, string>();

            // A type is registered only when it has CfgKeys, NeededCfgKeys and AutoNumberPrefix
            // values; if any is missing the type is skipped. A type that has CfgKeys and
            // NeededCfgKeys but no AutoNumberPrefix still gets its Label recorded.
            foreach (XElement element in xmlSpecTypes)
            {
                XElement cfgColumns = (from x in element.Elements("Value")
                                       where x.Attribute("Name").Value == "CfgKeys"
                                       select x).FirstOrDefault();
                if (cfgColumns == null) continue;

                string[] columns = cfgColumns.Value.Split(',');

                XElement label = (from x in element.Elements("Value")
                                  where x.Attribute("Name").Value == "Label"
                                  select x).FirstOrDefault();
                XElement neededColumns = (from x in element.Elements("Value")
                                          where x.Attribute("Name").Value == "NeededCfgKeys"
                                          select x).FirstOrDefault();
                if (neededColumns == null) continue;

                string[] newNeededColumns = neededColumns.Value.Split(',');

                string specType = element.Attribute("Name").Value;

                if (label != null) SpecTypeNameLabels[specType] = label.Value;

                XElement labelPrefix = (from x in element.Elements("Value")
                                        where x.Attribute("Name").Value == "AutoNumberPrefix"
                                        select x).FirstOrDefault();
                if (labelPrefix == null) continue;

                SpecTypeNumberGeneration[specType] = labelPrefix.Value;
                SpecTypes[specType] = columns;
                SpecTypesNeededColumns[specType] = newNeededColumns;
            }
        }

        /// <summary>
        /// Copies the number, type, values and columns into a new object. values and ProperColumns
        /// get new containers, while TableInfo refers to the same array as the original. Assigning
        /// SpecType runs the setter, so the type must still be valid.
        /// </summary>
        public SpecInfo Clone()
        {
            SpecInfo si = new SpecInfo();
            si.SpecNumber = this.SpecNumber;
            si.SpecType = this.SpecType;
            si.values = new Dictionary<string, string>(this.values);
            if (this.ProperColumns != null)
                si.ProperColumns = new List<string>(this.ProperColumns).ToArray();
            else si.ProperColumns = null;
            si.TableInfo = TableInfo;
            return si;
        }

        /// <summary>
        /// Gives every instance an empty values map so lookups need no null check; Clone uses this
        /// constructor and the public constructors chain to it.
        /// </summary>
        private SpecInfo()
        {
            // Set defaults
            values = new Dictionary<string, string>();
            TableInfo = null;
        }

        /// <summary>
        /// The SpecType setter validates the type and may set ProperColumns. The TryGetValue below
        /// then sets ProperColumns again, to null for a type absent from SpecTypes.
        /// </summary>
        public SpecInfo(string specId, string specType)
            : this()
        {
            SpecNumber = specId;
            SpecType = specType;
            SpecTypes.TryGetValue(SpecType, out ProperColumns);
        }

        /// <summary>
        /// The Name attribute becomes the spec number, and the child whose Name is Type gives the
        /// type; First throws when that child is missing. Only children named in ProperColumns are
        /// copied, and blank values are left out, so a missing column and an empty one look the
        /// same afterwards. LoadTableInfo runs last because it reads the XMLFile entry copied here.
        /// </summary>
        public SpecInfo(XElement element)
            : this(element.Attribute("Name").Value, element.Elements().First(x => x.Attribute("Name").Value == "Type").Value)
        {
            if (ProperColumns != null && ProperColumns.Length > 0)
            {
                values = new Dictionary<string, string>();
                foreach (string column in ProperColumns)
                {
                    XElement columnXml = (from x in element.Elements()
                                          where x.Attribute("Name").Value == column
                                          select x).FirstOrDefault();
                    string columnValue = columnXml != null ? columnXml.Value : null;
                    if (columnValue != null && !string.IsNullOrEmpty(columnValue.Trim()))
                    {
                        values[column] = columnValue;
                    }
                }
            }

            // Check for Dataset TableInfo.
            LoadTableInfo();
        }

        /// <summary>
        /// Splits XMLFile on commas and resolves each path through GetTableInfo in order, so
        /// "A\B.xml,C.xml" gives a two-element TableInfo, with null for any path that is not found.
        /// Without an XMLFile value TableInfo is left as it was.
        /// </summary>
        public void LoadTableInfo()
        {
            if (values.ContainsKey(CFG_XMLFILE_NAME))
            {
                string xmlFiles = values[CFG_XMLFILE_NAME];
                // The comma count plus one equals the number of pieces Split returns, so the array
                // length and the loop stay in step.
                int numberOfTables = xmlFiles.Count(x => x == ',') + 1;
                TableInfo = new XElement[numberOfTables];
                string[] allXmlFiles = xmlFiles.Split(',');
                for (int j = 0; j < numberOfTables; j++)
                {
                    XElement tableInfoHere = GetTableInfo(allXmlFiles[j]);
                    TableInfo[j] = tableInfoHere;
                }
            }
        }

        /// <summary>
        /// Returns a clone with defaults derived for columns that have no value, leaving this
        /// instance untouched; only Dataset, UserMode and Fileset get derived values. Derivations
        /// read this instance's values, so a value filled in for one column is not seen by another
        /// column in the same pass. An ignored type with no columns comes back as a plain clone.
        /// </summary>
        public SpecInfo CorrectSpecInfo()
        {
            SpecInfo newInfo = this.Clone();
            if (ProperColumns == null && mSpecTypesToIgnore.Contains(SpecType))
                return newInfo;

            // XMLFile is the source for the other columns, so it is never derived itself.
            List<string> columnsToCheck = new List<string>(ProperColumns);
            if (columnsToCheck.Contains(CFG_XMLFILE_NAME))
                columnsToCheck.Remove(CFG_XMLFILE_NAME);

            foreach (string column in columnsToCheck)
            {
                string value = null;
                values.TryGetValue(column, out value);

                if (SpecType == "Dataset")
                {
                    // Dataset defaults come only from the first resolved table; when there is
                    // none, nothing is derived.
                    if (TableInfo != null && TableInfo[0] != null)
                    {
                        XElement t = TableInfo[0];
                        if (column == "Column" && value == null)
                        {
                            if (values.ContainsKey("Query"))
                            {
                                string q = values["Query"];
                                if (q != null && !string.IsNullOrEmpty(q.Trim()))
                                {
                                    // The pattern needs SELECT, FROM and WHERE, each followed by
                                    // word characters or whitespace, and it is case-sensitive like
                                    // the IndexOf calls below. For "SELECT Name FROM Items WHERE
                                    // Id = 1", the text between SELECT and FROM trims to "Name".
                                    Match match = Regex.Match(q, @"\s*SELECT\s[\s\w]+FROM\s[\s\w]+WHERE\s[\s\w]+");
                                    if (match.Success)
                                    {
                                        q = q.Substring(q.IndexOf("SELECT") + 6);
                                        q = q.Substring(0, q.IndexOf("FROM"));
                                        q = q.Trim();
                                    }
                                    else
                                    {
                                        q = null;
                                    }
                                }
                                // When the query does not have that shape, the table's Value
                                // attribute is used instead; a blank query stays blank and leaves
                                // Column unset.
                                if (q == null)
                                {
                                    q = t.Attribute("Value").Value;
                                }
                                if (q != null && !string.IsNullOrEmpty(q.Trim()))
                                {
                                    newInfo.values[column] = q;
                                }
                            }
                            else
                            {
                                // Without a Query, the column list comes straight from the table's
                                // Value attribute.
                                if (t != null)
                                {
                                    string v = t.Attribute("Value").Value;
                                    newInfo.values[column] = v;
                                }
                            }
                        }
                        else if (column == "Table" && value == null)
                        {
                            if (t != null)
                            {
                                string v = t.Attribute("CollectionName").Value;
                                // CollectionName "ItemCollection" gives Table "Item"; a name
                                // without that suffix is used as it is.
                                if (v.EndsWith("Collection")) v = v.Substring(0, v.Length - "Collection".Length);
                                newInfo.values[column] = v;
                            }
                        }
                        else if (column == "Filter" && value == null)
                        {
                            if (values.ContainsKey("Query"))
                            {
                                string q = values["Query"];
                                Match match = Regex.Match(q, @"\s*SELECT\s[\s\w]+FROM\s[\s\w]+WHERE\s[\s\w]+");
                                if (match.Success)
                                {
                                    // Everything after WHERE becomes the filter, so the example
                                    // query above yields "Id = 1".
                                    q = q.Substring(q.IndexOf("WHERE") + "WHERE".Length).Trim();
                                    newInfo.values[column] = q;
                                }
                                else if (q != null)
                                {
                                    // We've got no idea how these things are ordered and there might only be 1 of the 2...
                                    string key = t.Attribute("Key").Value;
                                    // The query is read as comma-separated name=value pairs. For
                                    // each name in the table's Key attribute, the first pair that
                                    // starts with that name, ignoring case, supplies the text
                                    // after "=", which is quoted unless it reads null. With Key
                                    // "StoreId,Lang" and query "Lang=en, StoreId=7" the result is
                                    // "StoreId = '7' AND Lang = 'en'", in Key order.
                                    if (key != null && !string.IsNullOrEmpty(key.Trim()))
                                    {
                                        string[] keys = key.Split(',');
                                        for (int j = 0; j < keys.Length; j++) keys[j] = keys[j].Trim();
                                        string[] qq = q.Split(',');
                                        for (int j = 0; j < qq.Length; j++) qq[j] = qq[j].Trim();
                                        string filter = null;
                                        foreach (string tkey in keys)
                                        {
                                            string ch = null;
                                            foreach (string part in qq)
                                            {
                                                if (part.ToLower().StartsWith(tkey.ToLower()))
                                                {
                                                    ch = part;
                                                    break;
                                                }
                                            }
                                            if (ch != null)
                                            {
                                                ch = ch.Substring(ch.IndexOf("=") + 1);
                                                ch = ch.Trim();
                                                if (ch.ToLower() != "null")
                                                    ch = "'" + ch + "'";
                                                if (filter == null)
                                                {
                                                    filter = tkey + " = " + ch;
                                                }
                                                else
                                                {
                                                    filter += " AND " + tkey + " = " + ch;
                                                }
                                            }
                                        }
                                        if (filter != null)
                                            filter = filter.Trim();
                                        // If no key matched, filter is still null, and the
                                        // original query text is stored unchanged.
                                        if (!string.IsNullOrEmpty(filter)) q = filter;
                                    }
                                    else
                                    {
                                        // With a blank Key attribute the pairs are joined as they
                                        // stand, so "A=1, B=2" becomes "A=1 AND B=2". The spaced
                                        // forms are replaced first so that a comma with a space
                                        // next to it does not leave a double space.
                                        q = q.Replace(", ", " AND ");
                                        q = q.Replace(" ,", " AND ");
                                        q = q.Replace(",", " AND ");
                                    }
                                    newInfo.values[column] = q;
                                }
                            }
                        }
                    }
                }
                else if (SpecType == "UserMode")
                {
                    // KeyName joins the Key attribute of each resolvable XMLFile table with
                    // commas, in file order. Files that do not resolve are skipped, and if none
                    // resolve the entry is stored as null, which ValidateKey then reports.
                    if (column == "KeyName" && value == null)
                    {
                        if (values.ContainsKey("XMLFile"))
                        {
                            string[] xmlFile = values["XMLFile"].Split(',');
                            string keyName = null;
                            for (int j = 0; j < xmlFile.Length; j++)
                            {
                                xmlFile[j] = xmlFile[j].Trim();
                                XElement t = GetTableInfo(xmlFile[j]);
                                if (t == null) continue;
                                if (keyName == null)
                                {
                                    keyName = t.Attribute("Key").Value;
                                }
                                else
                                {
                                    keyName += "," + t.Attribute("Key").Value;
                                }
                            }
                            newInfo.values[column] = keyName;
                        }
                    }
                }
                else if (SpecType == "Fileset")
                {
                    if (column == "ValueName" && value == null)
                    {
                        if (values.ContainsKey("XMLFile"))
                        {
                            string[] xmlFile = values["XMLFile"].Split(',');
                            string valueName = null;
                            for (int j = 0; j < xmlFile.Length; j++)
                            {
                                xmlFile[j] = xmlFile[j].Trim();
                                XElement t = GetTableInfo(xmlFile[j]);
                                if (t == null) continue;
                                string val = t.Attribute("Value").Value;
                                // Each table whose Value attribute ends in .jpg or .png
                                // (case-sensitive) adds one Files entry. Other tables add nothing,
                                // and if none match, ValueName stays unset.
                                if (val.EndsWith(".jpg") || val.EndsWith(".png"))
                                {
                                    // Its a file, we only want one "files"
                                    if (valueName == null)
                                    {
                                        valueName = "Files";
                                    }
                                    else
                                    {
                                        valueName += ",Files";
                                    }
                                }
                            }
                            if (valueName != null) newInfo.values[column] = valueName;
                        }
                    }
                }
            }
            return newInfo;
        }

        /// <summary>
        /// Clears Issues and refills it with the names of failing columns, plus "Count" or "Type"
        /// for structural problems; returns true only when no issue was found. A name can appear
        /// more than once. Ignored types return true at once.
        /// </summary>
        public bool ValidateKey()
        {
            mIssues = new List<string>();
            bool invalid = false;

            // Check Keys
            // Skip ignorable types

            if (mSpecTypesToIgnore.Contains(SpecType))
                return true;


            XElement tableInfo = null;
            bool tableBad = false;
            string[] columnValues = null;
            bool columnBad = false;
            string[] properKeys = null;

            switch (SpecType)
            {
                case "Dataset":
                    // Only the first table is checked. If XMLFile did not resolve there is nothing
                    // to compare against, so the method stops with that one issue.
                    tableInfo = TableInfo != null ? TableInfo[0] : null;
                    if (tableInfo == null)
                    {
                        mIssues.Add(CFG_XMLFILE_NAME);
                        return false;
                    }
                    tableBad = false;
                    string table = null;
                    values.TryGetValue("Table", out table);
                    if (table == null || string.IsNullOrEmpty(table.Trim()))
                    {
                        mIssues.Add("Table");
                        tableBad = true;
                    }
                    string tableName = tableInfo.Attribute("CollectionName").Value;
                    // Table must equal CollectionName minus its "collection" suffix, ignoring
                    // case: "item" matches "ItemCollection", while "Items" and "ItemCollectionX"
                    // do not.
                    if (!tableBad)
                    {
                        string testTableName = tableName.ToLower();
                        string testTable = table.ToLower();
                        if (testTableName.StartsWith(testTable))
                        {
                            string remainingInCollectionName = testTableName.Substring(testTable.Length);
                            if (remainingInCollectionName != "collection")
                            {
                                mIssues.Add("Table");
                                tableBad = true;
                            }
                        }
                        else
                        {
                            mIssues.Add("Table");
                            tableBad = true;
                        }
                    }

                    string columnName = tableInfo.Attribute("Value").Value;

                    string column = null;
                    values.TryGetValue("Column", out column);
                    if (column == null || string.IsNullOrEmpty(column.Trim()))
                    {
                        mIssues.Add("Column");
                        columnBad = true;
                    }
                    if (!columnBad)
                    {
                        // The allowed columns are the table's comma-separated Value attribute,
                        // trimmed and upper-cased. Each comma-separated entry of Column must be
                        // one of them, so "name, id" passes when Value is "Id,Name".
                        columnValues = tableInfo.Attribute("Value").Value.Split(',');
                        for (int j = 0; j < columnValues.Length; j++)
                            columnValues[j] = columnValues[j].Trim().ToUpper();

                        if (column != null && !column.Contains(",") && !columnValues.Contains(column.ToUpper()))
                        {
                            mIssues.Add("Column");
                            columnBad = true;
                        }
                        if (!columnBad)
                        {
                            string[] testcolumnValues = column.Split(',');
                            foreach (string t in testcolumnValues)
                            {
                                string c = t.Trim();
                                if (!columnValues.Contains(c.ToUpper()))
                                {
                                    mIssues.Add("Column");
                                    columnBad = true;
                                }
                            }
                        }
                    }

                    string filterValue = null;
                    bool filterBad = false;
                    // Filter takes precedence over Query, in line with how CorrectSpecInfo fills
                    // Filter from Query.
                    values.TryGetValue(CFG_DATAFILTER_NAME, out filterValue);
                    if (filterValue == null)
                    {
                        values.TryGetValue("Query", out filterValue);
                    }
                    if (filterValue == null)
                    {
                        mIssues.Add("Filter");
                        filterBad = true;
                    }
                    if (filterBad) break;
                    // The filter is checked by running it against the collection named by
                    // CollectionName, even when Table or Column has already failed.
                    filterBad = !ValidateQuery(tableName, columnName, filterValue);
                    if (!filterBad) break;
                    mIssues.Add("Filter");
                    break;

                case "Fileset":
                case "UserMode":
                case "Cfgset":
                    // Every ProperColumns entry must be present and non-blank. The non-blank
                    // values are kept so the number of comma-separated items in each can be
                    // compared.
                    List<string> newNeededColumns = new List<string>();
                    properKeys = ProperColumns;
                    foreach (string keyName in properKeys)
                    {
                        invalid = false;
                        if (!values.ContainsKey(keyName))
                        {
                            invalid = true;
                            mIssues.Add(keyName);
                        }

                        if (!invalid)
                        {
                            string val = null;
                            values.TryGetValue(keyName, out val);
                            if (val == null || string.IsNullOrEmpty(val.Trim()))
                            {
                                mIssues.Add(keyName);
                            }
                            else
                            {
                                newNeededColumns.Add(val);
                            }
                        }
                    }

                    List<int> possibleCounts = new List<int>();
                    foreach (string newNeededColumn in newNeededColumns)
                    {
                        int numberOfTables = newNeededColumn.Count(x => x == ',') + 1;
                        if (!possibleCounts.Contains(numberOfTables))
                        {
                            possibleCounts.Add(numberOfTables);
                        }
                    }

                    // A single value fits any count, so 1 is dropped, and what remains are the
                    // distinct multi-item counts. XMLFile "a,b" with KeyName "x,y,z" leaves {2,3},
                    // so both columns and "Count" are reported.
                    possibleCounts.Remove(1);
                    if (possibleCounts.Count > 1)
                    {
                        foreach (string name in ProperColumns)
                        {
                            // Columns already reported are skipped; this also skips the missing
                            // ones, whose value would be null.
                            if (mIssues.Contains(name)) continue;
                            string qq = null;
                            values.TryGetValue(name, out qq);
                            int numberOfElementsHere = qq.Count(x => x == ',') + 1;
                            if (numberOfElementsHere > 1)
                                mIssues.Add(name);
                        }

                        // Wrong count
                        mIssues.Add("Count");
                        break;
                    }
                    else if (possibleCounts.Count == 0)
                    {
                        // When every column holds one item and both are present, KeyName must
                        // begin with the Key attribute of the XMLFile table. That table is taken
                        // from TableInfo, or resolved again when TableInfo holds nothing.
                        if (values.ContainsKey(CFG_XMLFILE_NAME) && values.ContainsKey("KeyName"))
                        {
                            string xmlFileElement = values[CFG_XMLFILE_NAME];
                            string keynameElement = values["KeyName"];
                            XElement dataStore = (TableInfo != null) ? TableInfo[0] : null;
                            if (dataStore == null)
                                dataStore = GetTableInfo(xmlFileElement);

                            if (dataStore == null)
                            {
                                mIssues.Add(CFG_XMLFILE_NAME);
                            }
                            else if (!keynameElement.StartsWith(dataStore.Attribute("Key").Value))
                            {
                                mIssues.Add("KeyName");
                            }
                        }

                        if (mIssues.Count > 0) return false;
                        return true;
                    }
                    // Exactly one multi-item count means the lists line up, so only the per-column
                    // issues decide the result.
                    break;

                default:
                    // Reached for any configured type other than the four handled above.
                    mIssues.Add("Type");
                    break;
            }
            return mIssues.Count == 0;
        }

        /// <summary>
        /// Re-reads the import file and replaces the shared document only when it parses and has a
        /// root; otherwise returns false and keeps the current document. The type, label and column
        /// lookups built by the static constructor are not rebuilt.
        /// </summary>
        public static bool ReloadAllSpecInfo()
        {
            string filePath = CFG_BASE_PATH;
            if (File.Exists(filePath))
            {
                XDocument loadedXML = new XDocument();
                TextReader fileReader = null;
                try
                {
                    fileReader = new StreamReader(filePath);
                    loadedXML = XDocument.Load(fileReader);
                    if (loadedXML == null || loadedXML.Root == null) return false;
                    mSettingsImportXML = loadedXML;
                    return mSettingsImportXML != null;
                }
                catch { return false; }
                finally
                {
                    if (fileReader != null)
                    {
                        try { fileReader.Close(); }
                        catch { }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the Name attribute of each Key under the SpecificationNumber branch, in document
        /// order, or an empty list when there is no document or no branch.
        /// </summary>
        public static List<string> AllSpecNumbers()
        {
            if (mSettingsImportXML == null) return new List<string>();
            XElement branch = mSettingsImportXML.Root.Elements("Key").FirstOrDefault(x => x.Attribute("Name").Value == CFG_SPECNUMBER_PATH);
            if (branch == null) return new List<string>();

            return (from x in branch.Elements("Key")
                    select x.Attribute("Name").Value).ToList();
        }

        /// <summary>
        /// Unlike AllSpecNumbers, this matches children of any element name under the branch. It
        /// returns null when the document, branch or spec is missing; otherwise the XElement
        /// constructor loads the values and tables.
        /// </summary>
        public static SpecInfo LoadSpec(string specId)
        {
            if (mSettingsImportXML == null) return null;

            XElement branch = mSettingsImportXML.Root.Elements("Key").FirstOrDefault(x => x.Attribute("Name").Value == CFG_SPECNUMBER_PATH);
            if (branch == null) return null;

            XElement specElement = branch.Elements().FirstOrDefault(x => x.Attribute("Name").Value == specId);
            if (specElement != null)
                return new SpecInfo(specElement);

            return null;
        }

        /// <summary>
        /// Requires a loaded import document, and creates the SpecificationNumber branch if it is
        /// absent. For an existing spec, each ProperColumns entry is updated in place or appended,
        /// and its Type and any other children are left untouched. A new spec gets a Type element
        /// followed by one Value per column. Columns without a value are written as empty strings,
        /// and the file is saved on every call.
        /// </summary>
        public static void UpdateSpecInfo(SpecInfo specInfo)
        {
            XElement rootElement = mSettingsImportXML.Root.Elements("Key").FirstOrDefault(x => x.Attribute("Name").Value == CFG_SPECNUMBER_PATH);
            if (rootElement == null)
            {
                rootElement = new XElement("Key");
                rootElement.SetAttributeValue("Name", CFG_SPECNUMBER_PATH);
                mSettingsImportXML.Root.Add(rootElement);
            }

            XElement specElement = rootElement.Elements().FirstOrDefault(x => x.Attribute("Name").Value == specInfo.SpecNumber);
            if (specElement != null)
            {
                XElement valueElement;

                foreach (string column in specInfo.ProperColumns ?? new string[0])
                {
                    valueElement = specElement.Elements().FirstOrDefault(x => x.Attribute("Name").Value == column);
                    if (valueElement != null)
                    {
                        valueElement.Value = specInfo.values.ContainsKey(column) ? specInfo.values[column] : "";
                        continue;
                    }
                    valueElement = new XElement("Value");
                    valueElement.SetAttributeValue("Name", column);
                    valueElement.Value = specInfo.values.ContainsKey(column) ? specInfo.values[column] : "";
                    specElement.Add(valueElement);
                }
            }
            else
            {
                specElement = new XElement("Key");
                specElement.SetAttributeValue("Name", specInfo.SpecNumber);

                XElement typeElement = new XElement("Value");
                typeElement.SetAttributeValue("Name", "Type");
                typeElement.Value = specInfo.SpecType;
                specElement.Add(typeElement);

                if (specInfo.ProperColumns != null)
                {
                    foreach (string column in specInfo.ProperColumns)
                    {
                        XElement columnElement = new XElement("Value");
                        columnElement.SetAttributeValue("Name", column);
                        columnElement.Value = specInfo.values.ContainsKey(column) ? specInfo.values[column] : "";
                        specElement.Add(columnElement);
                    }
                }
                rootElement.Add(specElement);
            }
            Save();
        }

        /// <summary>
        /// Removes the spec's element by number and saves. The branch is created first when absent,
        /// so the file is saved even when nothing matched.
        /// </summary>
        public static void DeleteSpecInfo(SpecInfo specInfo)
        {
            XElement rootElement = mSettingsImportXML.Root.Elements("Key").FirstOrDefault(x => x.Attribute("Name").Value == CFG_SPECNUMBER_PATH);
            if (rootElement == null)
            {
                rootElement = new XElement("Key");
                rootElement.SetAttributeValue("Name", CFG_SPECNUMBER_PATH);
                mSettingsImportXML.Root.Add(rootElement);
            }

            XElement specElement = rootElement.Elements().FirstOrDefault(x => x.Attribute("Name").Value == specInfo.SpecNumber);
            if (specElement != null)
            {
                specElement.Remove();
            }

            Save();
        }

        /// <summary>
        /// Writes the whole in-memory document over the import file; does nothing when no document
        /// was loaded.
        /// </summary>
        public static void Save()
        {
            if (mSettingsImportXML != null) mSettingsImportXML.Save(CFG_BASE_PATH);
        }

        /// <summary>
        /// Any exception from fetching rows with the filter counts as an invalid filter; the rows
        /// themselves are discarded.
        /// </summary>
        private static bool ValidateQuery(string tableName, string columnName, string filter)
        {
            IRowCollection newList = (IRowCollection)mFactory.GetBO(tableName);
            try
            {
                newList.GetRows(false, filter);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a path such as "\Group\Sub\Item.xml" to the element reached through Name
        /// attributes. The leading backslash and .xml are removed, leaving three segments: "Group"
        /// is looked up among the root's SettingsGroup children, then "Sub" and "Item" among any
        /// children of the previous match. The first segment without a match returns null.
        /// </summary>
        private static XElement GetTableInfo(string xmlFile)
        {
            XElement branch = mSettingGroupsDocument.Root;
            string segmentedPath = xmlFile.Trim();
            if (segmentedPath.StartsWith(@"\")) segmentedPath = segmentedPath.Substring(1);
            if (segmentedPath.EndsWith(".xml")) segmentedPath = segmentedPath.Substring(0, segmentedPath.Length - ".xml".Length);
            int newSlash = segmentedPath.IndexOf('\\');
            int count = segmentedPath.Count(x => x == '\\') + 1;
            for (int j = 0; j < count; j++)
            {
                IEnumerable<XElement> dataList = (j == 0) ? branch.Elements("SettingsGroup") : branch.Elements();
                // The path is consumed one segment per pass: the next backslash position is
                // recomputed on the remainder, and a null remainder marks the last segment.
                string toSearchFor = newSlash > -1 ? segmentedPath.Substring(0, newSlash) : segmentedPath;
                segmentedPath = newSlash > -1 ? segmentedPath.Substring(newSlash + 1) : null;
                newSlash = (segmentedPath != null) ? segmentedPath.IndexOf('\\') : -1;
                XElement next = null;
                foreach (XElement dat in dataList)
                {
                    if (dat.Attribute("Name").Value == toSearchFor)
                    {
                        next = dat;
                        break;
                    }
                }
                if (next == null) return null;
                branch = next;
            }
            return branch;
        }


        /// <summary>
        /// Identifies the spec. It is the Name attribute of its element and the key that
        /// UpdateSpecInfo and DeleteSpecInfo match on.
        /// </summary>
        public string SpecNumber;
        private string mSpecType;
        public string SpecType
        {
            get { return mSpecType; }
            // Accepts only types from SpecTypes or the ignore list and throws otherwise. For an
            // ignored type ProperColumns is left as it was; for any other type it is reset from
            // SpecTypes.
            set
            {
                if (!SpecTypes.Keys.Contains(value) && !mSpecTypesToIgnore.Contains(value))
                    throw new Exception("Invalid type: " + value);

                if (!mSpecTypesToIgnore.Contains(value))
                    SpecTypes.TryGetValue(value, out ProperColumns);
                mSpecType = value;
            }
        }

        /// <summary>
        /// Maps column name to value. It is filled from the XML only for ProperColumns entries, and
        /// it is the source of what UpdateSpecInfo writes.
        /// </summary>
        public Dictionary<string, string> values;
        /// <summary>
        /// Columns configured for the type through CfgKeys; null for a type absent from SpecTypes.
        /// </summary>
        public string[] ProperColumns;
        /// <summary>
        /// One resolved table element per XMLFile entry, in order, with null for paths that did not
        /// resolve; null when there is no XMLFile value.
        /// </summary>
        public XElement[] TableInfo;

        public bool IsIgnorableType { get { return mSpecTypesToIgnore.Contains(SpecType); } }

        private List<string> mIssues;
        /// <summary>
        /// Holds the result of the last ValidateKey call; null before the first call.
        /// </summary>
        public List<string> Issues { get { return mIssues; } private set { mIssues = value; } }

        // Statics
        private static void LoadSettingGroupsXML()
        {
            // The folder of SettingGroups.xml comes from configuration and is qualified the same
            // way as the import path. An empty setting throws, and because this runs inside the
            // static constructor, that failure makes the class unusable.
            string xmlPath = Cfg.GetString("ConfigurationCompareToolConfig", "SettingGroupXmlPath");
            if (!string.IsNullOrEmpty(xmlPath))
            {
                string fullPath = PathAccessor.Qualify(xmlPath);
                mSettingGroupsDocument = XDocument.Load(fullPath + @"\SettingGroups.xml");
            }
            else
            {
                throw new Exception("Could not load SettingGroups.xml");
            }
        }
    }
}
