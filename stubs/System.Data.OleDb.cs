// Stand-in for System.Data.OleDb (the Jet/Access provider, which Mono lacks): hands each statement to SQLite through Mono.Data.Sqlite; the .mdb named in "Data Source=" is a SQLite file; Jet's Mid function and SELECT TOP are added to it.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the library's OleDbConnection, this class derives from no DbConnection and implements
    /// no IDbConnection, so code that takes those types cannot be given it. OleDbCommand,
    /// OleDbDataReader and OleDbDataAdapter here likewise stand apart from System.Data.Common; only
    /// OleDbException derives from a System.Data.Common type.
    /// </summary>
    public sealed class OleDbConnection : IDisposable
    {
        private SqliteConnection _sqlite;

        static OleDbConnection() { SqliteFunction.RegisterFunction(typeof(JetMid)); }

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return _sqlite == null ? ConnectionState.Closed : _sqlite.State; }
        }

        internal SqliteConnection Sqlite
        {
            get
            {
                if (State != ConnectionState.Open)
                    throw new InvalidOperationException("The connection is not open.");
                return _sqlite;
            }
        }

        /// <summary>Opens the file named by "Data Source="; like Jet, a missing file is an error (never created).</summary>
        public void Open()
        {
            string source = DataSource(ConnectionString);
            if (string.IsNullOrEmpty(source) || !File.Exists(source))
                throw new OleDbException("Could not find file '" + source + "'.");
            // In this stub, opening a connection that is already open closes it and opens it
            // again. The library's OleDbConnection throws InvalidOperationException instead.
            Close();
            _sqlite = new SqliteConnection("Data Source=" + source + ";Version=3;FailIfMissing=True");
            _sqlite.Open();
        }

        public void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        public void Dispose() { Close(); }

        /// <summary>Tables: TABLE_NAME, TABLE_TYPE; Columns: TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION (restrictions: catalog, schema, table, column).</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Only restriction 2, the table name, is read, and it is matched without regard to
            // case. Restriction 3 is ignored; the library uses it for the column name or the table
            // type. The returned table has only the columns named in the summary, not the
            // library's full set.
            string table = restrictions != null && restrictions.Length > 2 ? restrictions[2] as string : null;
            if (schema == OleDbSchemaGuid.Columns)
            {
                DataTable dt = new DataTable("Columns");
                dt.Columns.Add("TABLE_NAME", typeof(string));
                dt.Columns.Add("COLUMN_NAME", typeof(string));
                dt.Columns.Add("ORDINAL_POSITION", typeof(long));
                foreach (string name in TableNames())
                {
                    if (table != null && !string.Equals(name, table, StringComparison.OrdinalIgnoreCase))
                        continue;
                    using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info(\"" + name.Replace("\"", "\"\"") + "\")", Sqlite))
                    using (SqliteDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            dt.Rows.Add(name, r.GetString(1), Convert.ToInt64(r.GetValue(0)) + 1);
                }
                return dt;
            }
            DataTable tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_NAME", typeof(string));
            tables.Columns.Add("TABLE_TYPE", typeof(string));
            foreach (string name in TableNames())
                if (table == null || string.Equals(name, table, StringComparison.OrdinalIgnoreCase))
                    tables.Rows.Add(name, "TABLE");
            return tables;
        }

        public DataTable GetSchema(string collectionName)
        {
            // Here any collection name other than "Columns" gives the table list. The library's
            // GetSchema throws ArgumentException for a collection name it does not know.
            return GetOleDbSchemaTable(collectionName == "Columns" ? OleDbSchemaGuid.Columns : OleDbSchemaGuid.Tables, null);
        }

        private List<string> TableNames()
        {
            List<string> names = new List<string>();
            using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM sqlite_master WHERE type='table' ORDER BY name", Sqlite))
            using (SqliteDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    names.Add(r.GetString(0));
            return names;
        }

        /// <summary>The "Data Source" of an OleDb connection string; '\' in it is this machine's separator.</summary>
        internal static string DataSource(string connectionString)
        {
            if (connectionString == null)
                return null;
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim().Trim('"').Replace('\\', Path.DirectorySeparatorChar);
            }
            return null;
        }
    }

    /// <summary>Jet's Mid(text, start[, length]): the part of the text from the 1-based start, which SQLite lacks.</summary>
    [SqliteFunction(Name = "Mid", Arguments = -1, FuncType = FunctionType.Scalar)]
    internal sealed class JetMid : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull)
                return DBNull.Value;
            string text = Convert.ToString(args[0]);
            int start = Math.Min(Convert.ToInt32(args[1]) - 1, text.Length);
            return args.Length > 2 ? text.Substring(start, Math.Min(Convert.ToInt32(args[2]), text.Length - start)) : text.Substring(start);
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbException : DbException
    {
        public OleDbException(string message) : base(message) { }
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter() { }
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection : IEnumerable
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        public int Count { get { return _items.Count; } }
        public OleDbParameter this[int index] { get { return _items[index]; } }

        public OleDbParameter Add(OleDbParameter p) { _items.Add(p); return p; }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public void AddRange(OleDbParameter[] values) { _items.AddRange(values); }
        public void Clear() { _items.Clear(); }
        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }

    /// <summary>Jet binds parameters by position ('?'); so do these.</summary>
    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        /// <summary>Jet's "SELECT TOP n ..." is SQLite's "SELECT ... LIMIT n".</summary>
        private static readonly Regex TopToLimit = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public OleDbCommand() { }
        public OleDbCommand(string cmdText) { CommandText = cmdText; }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get { return _parameters; } }

        private SqliteCommand Make()
        {
            if (Connection == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            SqliteCommand cmd = new SqliteCommand(TopToLimit.Replace(CommandText, "SELECT $2 LIMIT $1"), Connection.Sqlite);
            foreach (OleDbParameter p in _parameters)
                cmd.Parameters.Add(new SqliteParameter { Value = p.Value ?? DBNull.Value });
            return cmd;
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = Make();
            try { return new OleDbDataReader(cmd.ExecuteReader(), cmd); }
            catch { cmd.Dispose(); throw; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Make())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = Make())
                return OleDbDataReader.AsJet(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Dispose does nothing in this stub. Each SqliteCommand is made and disposed within one
        /// execution, or by the reader's Close, so the command holds nothing between calls.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Gives values as Jet does: integers as Int32 (Jet has no 64-bit integer).</summary>
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _reader;
        private readonly SqliteCommand _command;

        internal OleDbDataReader(SqliteDataReader reader, SqliteCommand command) { _reader = reader; _command = command; }

        internal static object AsJet(object value)
        {
            if (value is long)
            {
                long l = (long)value;
                if (l >= int.MinValue && l <= int.MaxValue)
                    return (int)l;
            }
            return value;
        }

        public int FieldCount { get { return _reader.FieldCount; } }
        public bool IsClosed { get { return _reader.IsClosed; } }
        public bool HasRows { get { return _reader.HasRows; } }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(_reader.GetOrdinal(name)); } }

        public bool Read() { return _reader.Read(); }
        public string GetName(int i) { return _reader.GetName(i); }
        public int GetOrdinal(string name) { return _reader.GetOrdinal(name); }
        public object GetValue(int i) { return AsJet(_reader.GetValue(i)); }
        public string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public bool IsDBNull(int i) { return _reader.IsDBNull(i); }

        public int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public Type GetFieldType(int i)
        {
            Type t = _reader.GetFieldType(i);
            return t == typeof(long) ? typeof(int) : t;
        }

        public void Close()
        {
            _reader.Close();
            _command.Dispose();
        }

        public void Dispose() { Close(); }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection) { SelectCommand = new OleDbCommand(selectCommandText, connection); }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet) { return Fill(dataSet, "Table"); }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            return Fill(table);
        }

        /// <summary>Adds the rows the select command returns; columns the table lacks are added by name.</summary>
        public int Fill(DataTable dataTable)
        {
            bool opened = SelectCommand.Connection.State != ConnectionState.Open;
            if (opened)
                SelectCommand.Connection.Open();
            try
            {
                int count = 0;
                using (OleDbDataReader r = SelectCommand.ExecuteReader())
                {
                    for (int i = 0; i < r.FieldCount; i++)
                        if (!dataTable.Columns.Contains(r.GetName(i)))
                            dataTable.Columns.Add(r.GetName(i), r.GetFieldType(i) ?? typeof(object));
                    object[] values = new object[r.FieldCount];
                    while (r.Read())
                    {
                        r.GetValues(values);
                        DataRow row = dataTable.NewRow();
                        for (int i = 0; i < values.Length; i++)
                            row[r.GetName(i)] = values[i] ?? DBNull.Value;
                        // Rows are always appended here. When the table has a primary key and the
                        // key is already present, the library's adapter updates that row in place.
                        // Here the repeated key makes Rows.Add throw ConstraintException.
                        dataTable.Rows.Add(row);
                        count++;
                    }
                }
                return count;
            }
            finally
            {
                if (opened)
                    SelectCommand.Connection.Close();
            }
        }

        public void Dispose() { }
    }
}
