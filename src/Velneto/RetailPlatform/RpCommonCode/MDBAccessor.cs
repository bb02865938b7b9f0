/*
 * Wraps one open OLE DB connection to a Jet database file and runs simple table operations on it
 * as SQL text. The constructor resolves the path, checks that the file exists and opens the
 * connection. Every later method reuses that connection until Dispose releases it. Table and
 * column names go into the SQL text inside brackets, while inserted values and the lookup key are
 * passed as positional "?" parameters. AddRecord and CreateTable call TableExists first, which
 * scans the connection's "Tables" schema.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.OleDb;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public class MDBAccessor : IMDBAccessor, IDisposable
    {
        /// <summary>
        /// The qualified file path is appended directly to this prefix to form the connection
        /// string.
        /// </summary>
        public const string CONNECTION_STRING_PREFIX = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

        private OleDbConnection Connection { get; set; }

        public MDBAccessor(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            string qualifiedFilename = PathAccessor.Qualify(filename);

            // Existence is checked on the qualified path, but the error message shows the name as
            // it was passed in.
            if (!File.Exists(qualifiedFilename))
            {
                throw new ArgumentException(string.Format("Filename specified ({0}) does not exist!", filename), "filename");
            }

            Connection = new OleDbConnection(CONNECTION_STRING_PREFIX + qualifiedFilename);
            // The connection is opened here and stays open; IsConnected reports whether its state
            // is anything other than Closed.
            Connection.Open();
        }

        public void Dispose()
	    {
            Connection.Dispose();
	    }

        public void AddRecord(string tableName, Dictionary<string, object> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }

            if (!TableExists(tableName))
            {
                throw new ArgumentException(string.Format("Table [{0}] does not exist.", tableName), "tableName");
            }

            string colNames = "";
            string colValues = "";

            List<OleDbParameter> paramList = new List<OleDbParameter>();

            // Entries with null values are skipped, so those columns are left out of the INSERT
            // instead of being set to NULL. For example, {A=1, B=null, C="x"} gives "([A],[C])
            // VALUES (?,?)".
            foreach (KeyValuePair<string, object> e in data)
            {
                if (e.Value != null)
                {
                    colNames += string.Format("[{0}],", e.Key);
                    colValues += "?,";
                    // OLE DB binds "?" parameters by position, so parameters are added in the same
                    // order as the column names.
                    paramList.Add( new OleDbParameter("?", e.Value) );
                }
            }

            // Strips the trailing comma; if every value was null, both lists stay empty.
            if (1 <= colNames.Length)
            {
                colNames = colNames.Substring(0, colNames.Length - 1);
            }

            if (1 <= colValues.Length)
            {
                colValues = colValues.Substring(0, colValues.Length - 1);
            }

            using (OleDbCommand addRecordCommand = new OleDbCommand(string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", tableName, colNames, colValues), Connection))
            {
                addRecordCommand.Parameters.AddRange(paramList.ToArray());

                try
                {
                    addRecordCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// After the insert, reads the whole table sorted by recordIdFieldName descending and
        /// returns the first row. That is the row with the greatest value in that field, or null if
        /// the table has no rows.
        /// </summary>
        public DataRow AddRecord(string tableName, Dictionary<string, object> data, string recordIdFieldName)
        {
            AddRecord(tableName, data);

            using (OleDbDataAdapter adapter = new OleDbDataAdapter())
            {
                DataSet resultDS = new DataSet();

                adapter.SelectCommand = new OleDbCommand(string.Format("SELECT * FROM [{0}] ORDER BY [{1}] DESC", tableName, recordIdFieldName), Connection);
                adapter.Fill(resultDS);

                IEnumerable<DataRow> rows = resultDS.Tables[0].AsEnumerable();

                return rows.FirstOrDefault();
            }
        }

        public DataRow FindRecord(string tableName, string keyFieldName, string keyValue)
        {
            using (OleDbDataAdapter adapter = new OleDbDataAdapter())
            {
                DataSet resultDS = new DataSet();

                adapter.SelectCommand = new OleDbCommand(string.Format("SELECT * FROM [{0}] WHERE {1} = ? ORDER BY [{1}] DESC", tableName, keyFieldName), Connection);
                // A null keyValue is sent as an empty string.
                adapter.SelectCommand.Parameters.Add(new OleDbParameter("?", (object)keyValue ?? string.Empty));
                adapter.Fill(resultDS);

                IEnumerable<DataRow> rows = resultDS.Tables[0].AsEnumerable();

                // Only the first matching row is returned, or null when no row matches.
                return rows.FirstOrDefault();
            }
        }

        public void CreateTable(string tableName, Dictionary<string, Type> schema)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }

            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }

            if (TableExists(tableName))
            {
                throw new ArgumentException(string.Format("Table [{0}] already exists.", tableName), "tableName");
            }

            string cols = "";

            foreach (KeyValuePair<string, Type> e in schema)
            {
                // Each column becomes "[name] type", with the type text produced by the
                // ToSQLFieldTypeString extension on the Type.
                cols += string.Format("[{0}] {1},", e.Key, e.Value.ToSQLFieldTypeString());
            }

            if (1 <= cols.Length)
            {
                cols = cols.Substring(0, cols.Length - 1);
            }

            if (!TableExists(tableName))
            {
                using (OleDbCommand createTableCommand = new OleDbCommand(string.Format("CREATE TABLE [{0}] ({1})", tableName, cols), Connection))
                {
                    createTableCommand.ExecuteNonQuery();
                }
            }
        }

        public void DeleteTable(string tableName)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }

            // The table is dropped without an existence check, so a missing table makes
            // ExecuteNonQuery fail.
            using (OleDbCommand createTableCommand = new OleDbCommand(string.Format("DROP TABLE [{0}]", tableName), Connection))
            {
                createTableCommand.ExecuteNonQuery();
            }
        }

        public bool IsConnected { get { return (Connection.State != ConnectionState.Closed); } }

        public bool TableExists(string tableName)
        {
            bool ret = false;

            // There were tables that didn't show up when using
            // connection.OpenSchema(OleDbSchemaGuid.Tables, null);
            foreach (DataRow row in this.Connection.GetSchema("Tables").Rows)
            {
                // Uses string ==, so the match is exact and case-sensitive; a name that differs
                // only in case counts as not existing.
                if ((string)row["TABLE_NAME"] == tableName)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }
    }
}
