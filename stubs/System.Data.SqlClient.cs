// Stand-in for System.Data.SqlClient (SQL Server, which does not run here): hands each statement to SQLite through Mono.Data.Sqlite. The server is this machine; database NAME ("Initial Catalog=") is the file NAME.db in the folder the system base names "sql-server-data" (pathaccessor.xml), and a stored procedure is the SQL text NAME.sql in its folder NAME/. T-SQL forms the code writes are translated where SQLite differs.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private SqliteConnection _sqlite;
        private string _database;

        public SqlConnection() { }
        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString { get; set; }

        public override string Database
        {
            get { return _database ?? Value("Initial Catalog") ?? Value("Database") ?? "master"; }
        }

        public override string DataSource
        {
            get { return Value("Data Source") ?? Value("Server") ?? ""; }
        }

        public override string ServerVersion
        {
            // On a closed connection this gives "SQLite " followed by nothing. SqlClient's
            // ServerVersion throws InvalidOperationException when the connection is not open.
            get { return "SQLite " + (_sqlite == null ? "" : _sqlite.ServerVersion); }
        }

        public override ConnectionState State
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

        /// <summary>The folder of the server's databases (the system base's "sql-server-data" path).</summary>
        internal static string DataFolder
        {
            get { return Velneto.RetailPlatform.Config.PathAccessor.Qualify("{sql-server-data}").Replace('\\', Path.DirectorySeparatorChar); }
        }

        /// <summary>The folder of this database's stored procedures (NAME.sql).</summary>
        internal string ProcedureFolder
        {
            get { return Path.Combine(DataFolder, Database); }
        }

        /// <summary>Only this machine's server answers; a database is a file that must exist (it is never created).</summary>
        public override void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string server = DataSource;
            // Everything from '\' onward is dropped, so any instance name, such as
            // "(local)\SQLEXPRESS", reaches the same database files. The instance itself is never
            // checked.
            int instance = server.IndexOf('\\');
            if (instance >= 0)
                server = server.Substring(0, instance);
            if (server.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
                server = server.Substring(4);
            string[] local = { "", ".", "(local)", "localhost", "127.0.0.1", Environment.MachineName };
            if (Array.FindIndex(local, s => string.Equals(s, server.Trim(), StringComparison.OrdinalIgnoreCase)) < 0)
                throw new SqlException("A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. (server '" + server + "')");
            string file = Path.Combine(DataFolder, Database + ".db");
            if (!File.Exists(file))
                throw new SqlException("Cannot open database \"" + Database + "\" requested by the login. The login failed.");
            _sqlite = new SqliteConnection("Data Source=" + file + ";Version=3;FailIfMissing=True;BinaryGUID=False");
            _sqlite.Open();
            using (SqliteCommand fk = new SqliteCommand("PRAGMA foreign_keys=ON", _sqlite))
                fk.ExecuteNonQuery();
        }

        public override void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        public override void ChangeDatabase(string databaseName)
        {
            // On a closed connection this only records the name for the next Open, where
            // SqlClient's ChangeDatabase throws when the connection is not open. On an open
            // connection the current file is closed and the new database's file is opened.
            bool open = State == ConnectionState.Open;
            Close();
            _database = databaseName;
            if (open)
                Open();
        }

        public new SqlTransaction BeginTransaction()
        {
            return new SqlTransaction(this, Sqlite.BeginTransaction());
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level asked for is not passed on to SQLite, and SqlTransaction always
            // reports Serializable. SqlClient begins the transaction at the level requested.
            return BeginTransaction();
        }

        public new SqlCommand CreateCommand()
        {
            return new SqlCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        private string Value(string key)
        {
            if (ConnectionString == null)
                return null;
            foreach (string part in ConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim();
            }
            return null;
        }
    }

    public sealed class SqlTransaction : DbTransaction
    {
        private readonly SqlConnection _connection;

        internal SqlTransaction(SqlConnection connection, SqliteTransaction sqlite)
        {
            _connection = connection;
            Sqlite = sqlite;
        }

        internal SqliteTransaction Sqlite { get; private set; }

        public new SqlConnection Connection { get { return _connection; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return IsolationLevel.Serializable; } }

        public override void Commit() { Sqlite.Commit(); }
        public override void Rollback() { Sqlite.Rollback(); }
    }

    public sealed class SqlException : DbException
    {
        internal SqlException(string message) : base(message) { }
        internal SqlException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class SqlParameter : DbParameter
    {
        private SqlDbType? _sqlDbType;

        public SqlParameter() { }
        public SqlParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
        public SqlParameter(string parameterName, SqlDbType dbType) { ParameterName = parameterName; SqlDbType = dbType; }
        public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType) { Size = size; }

        public override string ParameterName { get; set; }
        public override object Value { get; set; }
        /// <summary>
        /// Direction is stored but never acted on, because Make binds only each parameter's value.
        /// An Output, InputOutput or ReturnValue parameter therefore never has its Value set after
        /// execution, unlike in SqlClient.
        /// </summary>
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        /// <summary>As SqlClient does: the type given, else the one the value's type maps to.</summary>
        public SqlDbType SqlDbType
        {
            get
            {
                if (_sqlDbType.HasValue)
                    return _sqlDbType.Value;
                object v = Value;
                if (v == null || v is DBNull || v is string) return SqlDbType.NVarChar;
                if (v is int || v is Enum) return SqlDbType.Int;
                if (v is long) return SqlDbType.BigInt;
                if (v is short) return SqlDbType.SmallInt;
                if (v is byte) return SqlDbType.TinyInt;
                if (v is bool) return SqlDbType.Bit;
                if (v is DateTime) return SqlDbType.DateTime;
                if (v is decimal) return SqlDbType.Decimal;
                if (v is double) return SqlDbType.Float;
                if (v is float) return SqlDbType.Real;
                if (v is Guid) return SqlDbType.UniqueIdentifier;
                if (v is byte[]) return SqlDbType.VarBinary;
                return SqlDbType.Variant;
            }
            set { _sqlDbType = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (SqlDbType)
                {
                    case SqlDbType.Int: return DbType.Int32;
                    case SqlDbType.BigInt: return DbType.Int64;
                    case SqlDbType.SmallInt: return DbType.Int16;
                    case SqlDbType.TinyInt: return DbType.Byte;
                    case SqlDbType.Bit: return DbType.Boolean;
                    case SqlDbType.DateTime: return DbType.DateTime;
                    case SqlDbType.Decimal: return DbType.Decimal;
                    case SqlDbType.Float: return DbType.Double;
                    case SqlDbType.Real: return DbType.Single;
                    case SqlDbType.UniqueIdentifier: return DbType.Guid;
                    case SqlDbType.VarBinary: return DbType.Binary;
                    case SqlDbType.VarChar: return DbType.AnsiString;
                    case SqlDbType.Variant: return DbType.Object;
                    default: return DbType.String;
                }
            }
            // Only DbType.Int32 and DbType.AnsiString are kept. Setting any other DbType clears
            // the type, so SqlDbType is again inferred from Value, whereas SqlClient maps each
            // DbType to a matching SqlDbType.
            set { _sqlDbType = value == DbType.Int32 ? SqlDbType.Int : value == DbType.AnsiString ? SqlDbType.VarChar : (SqlDbType?) null; }
        }

        public override void ResetDbType() { _sqlDbType = null; }

        /// <summary>The value SQLite stores: NULL for null, enums as their numbers, GUIDs and chars as text.</summary>
        internal object SqliteValue
        {
            get
            {
                object v = Value;
                if (v == null)
                    return DBNull.Value;
                if (v is Enum)
                    return Convert.ChangeType(v, Enum.GetUnderlyingType(v.GetType()));
                if (v is Guid || v is char)
                    return v.ToString();
                return v;
            }
        }
    }

    public sealed class SqlParameterCollection : DbParameterCollection
    {
        private readonly List<SqlParameter> _items = new List<SqlParameter>();

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return ((ICollection) _items).SyncRoot; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        public new SqlParameter this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public new SqlParameter this[string parameterName]
        {
            get
            {
                int i = IndexOf(parameterName);
                if (i < 0)
                    throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
                return _items[i];
            }
            set { _items[IndexOf(parameterName)] = value; }
        }

        public SqlParameter Add(SqlParameter value) { _items.Add(value); return value; }
        public SqlParameter Add(string parameterName, SqlDbType sqlDbType) { return Add(new SqlParameter(parameterName, sqlDbType)); }
        public SqlParameter AddWithValue(string parameterName, object value) { return Add(new SqlParameter(parameterName, value)); }

        public override int Add(object value) { _items.Add((SqlParameter) value); return _items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as SqlParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection) _items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        public override int IndexOf(object value) { return _items.IndexOf(value as SqlParameter); }

        public override int IndexOf(string parameterName)
        {
            string name = Bare(parameterName);
            return _items.FindIndex(p => string.Equals(Bare(p.ParameterName), name, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { _items.Insert(index, (SqlParameter) value); }
        public override void Remove(object value) { _items.Remove(value as SqlParameter); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { _items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return this[parameterName]; }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (SqlParameter) value; }
        protected override void SetParameter(string parameterName, DbParameter value) { this[parameterName] = (SqlParameter) value; }

        internal static string Bare(string name)
        {
            return name == null ? "" : name.TrimStart('@');
        }
    }

    public sealed class SqlCommand : DbCommand
    {
        private readonly SqlParameterCollection _parameters = new SqlParameterCollection();

        public SqlCommand() { }
        public SqlCommand(string cmdText) { CommandText = cmdText; }
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }
        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection) { Transaction = transaction; }

        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout is kept but never applied, so a statement here runs without a time limit.
        /// SqlClient stops a command after this many seconds.
        /// </summary>
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new SqlConnection Connection { get; set; }
        public new SqlTransaction Transaction { get; set; }
        public new SqlParameterCollection Parameters { get { return _parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlConnection) value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (SqlTransaction) value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        /// <summary>
        /// Cancel and Prepare do nothing in this stub. SqlClient's Cancel tries to stop a command
        /// that is running.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlParameter(); }
        public new SqlParameter CreateParameter() { return new SqlParameter(); }

        /// <summary>The SQLite command: the translated text (a stored procedure's from its file), every @name bound (NULL when not given).</summary>
        private SqliteCommand Make()
        {
            if (Connection == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            string text = CommandText ?? "";
            if (CommandType == CommandType.StoredProcedure)
                text = ProcedureText(text);
            List<string> names;
            text = TSql.Translate(text, Connection.Database, out names);
            SqliteCommand cmd = new SqliteCommand(text, Connection.Sqlite);
            // No check is made that a command on a connection with an open transaction has that
            // transaction set. SqlClient throws InvalidOperationException when it is missing; here
            // the command runs anyway.
            if (Transaction != null)
                cmd.Transaction = Transaction.Sqlite;
            foreach (string name in names)
            {
                int i = _parameters.IndexOf(name);
                // A name used in the text but absent from Parameters is bound as NULL, where SQL
                // Server fails with a "must declare the scalar variable" error. Parameters that
                // are given but not used in the text are left out.
                cmd.Parameters.Add(new SqliteParameter("@" + name, i < 0 ? DBNull.Value : _parameters[i].SqliteValue));
            }
            return cmd;
        }

        private string ProcedureText(string name)
        {
            string bare = name.Trim();
            int dot = bare.LastIndexOf('.');
            if (dot >= 0)
                bare = bare.Substring(dot + 1);
            bare = bare.Trim('[', ']', '"');
            string folder = Connection.ProcedureFolder;
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, "*.sql"))
                    if (string.Equals(Path.GetFileNameWithoutExtension(file), bare, StringComparison.OrdinalIgnoreCase))
                        return File.ReadAllText(file);
            throw new SqlException("Could not find stored procedure '" + name + "'.");
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Make())
                return Run(() => cmd.ExecuteNonQuery());
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand cmd = Make())
                return Run(() => SqlDataReader.AsSqlServer(cmd.ExecuteScalar(), null));
        }

        public new SqlDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = Make();
            // Only CommandBehavior.CloseConnection is honoured. SingleRow, SchemaOnly,
            // SequentialAccess and the other flags are ignored, unlike in SqlClient.
            try { return new SqlDataReader(Run(() => cmd.ExecuteReader()), cmd, (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null); }
            catch { cmd.Dispose(); throw; }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        /// <summary>SQLite's errors are the server's errors (SqlException).</summary>
        private static T Run<T>(Func<T> body)
        {
            try { return body(); }
            catch (SqliteException e) { throw new SqlException(e.Message, e); }
        }
    }

    /// <summary>Gives values as SQL Server does: integers of int columns and of expressions as Int32.</summary>
    public sealed class SqlDataReader : DbDataReader
    {
        private readonly SqliteDataReader _reader;
        private readonly SqliteCommand _command;
        private readonly SqlConnection _closeWith;

        internal SqlDataReader(SqliteDataReader reader, SqliteCommand command, SqlConnection closeWith)
        {
            _reader = reader;
            _command = command;
            _closeWith = closeWith;
        }

        internal static object AsSqlServer(object value, string declaredType)
        {
            if (value is long && !string.Equals(declaredType, "bigint", StringComparison.OrdinalIgnoreCase))
            {
                long l = (long) value;
                if (l >= int.MinValue && l <= int.MaxValue)
                    return (int) l;
            }
            return value;
        }

        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return _reader.FieldCount; } }
        public override bool HasRows { get { return _reader.HasRows; } }
        public override bool IsClosed { get { return _reader.IsClosed; } }
        public override int RecordsAffected { get { return _reader.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool Read() { return _reader.Read(); }
        public override bool NextResult() { return _reader.NextResult(); }
        public override string GetName(int ordinal) { return _reader.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _reader.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return _reader.GetDataTypeName(ordinal); }
        public override object GetValue(int ordinal) { return AsSqlServer(_reader.GetValue(ordinal), _reader.GetDataTypeName(ordinal)); }
        public override bool IsDBNull(int ordinal) { return _reader.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { object v = GetValue(ordinal); return v is Guid ? (Guid) v : new Guid(v.ToString()); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        /// <summary>
        /// This gives Mono.Data.Sqlite's schema table for the SQLite result, not the table
        /// SqlClient builds, so its rows describe the SQLite columns.
        /// </summary>
        public override DataTable GetSchemaTable() { return _reader.GetSchemaTable(); }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public override Type GetFieldType(int ordinal)
        {
            Type t = _reader.GetFieldType(ordinal);
            return t == typeof(long) && !string.Equals(_reader.GetDataTypeName(ordinal), "bigint", StringComparison.OrdinalIgnoreCase) ? typeof(int) : t;
        }

        public override void Close()
        {
            _reader.Close();
            _command.Dispose();
            if (_closeWith != null)
                _closeWith.Close();
        }
    }

    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter() { }
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection) { SelectCommand = new SqlCommand(selectCommandText, selectConnection); }
        public SqlDataAdapter(string selectCommandText, string selectConnectionString) : this(selectCommandText, new SqlConnection(selectConnectionString)) { }

        public new SqlCommand SelectCommand
        {
            get { return (SqlCommand) base.SelectCommand; }
            set { base.SelectCommand = value; }
        }
    }

    /// <summary>
    /// T-SQL to SQLite: statements written one after the other get their ';', "TOP n" becomes "LIMIT n" at the end of
    /// its SELECT, [dbo]. (and this database's name) before a table is dropped, SET IDENTITY_INSERT / NOCOUNT are
    /// dropped (SQLite takes an explicit id), @@IDENTITY / SCOPE_IDENTITY() are last_insert_rowid(), GETDATE() the
    /// local time, ISNULL/LEN their SQLite names, "INSERT [t]" / "DELETE [t]" get INTO / FROM, TRUNCATE TABLE is a
    /// DELETE, N'..' a plain string, WITH (NOLOCK) goes. Gives the names of the @parameters the text uses.
    /// </summary>
    internal static class TSql
    {
        private enum Kind { Space, Word, Quoted, Text, Number, Symbol }

        private struct Token
        {
            public Kind Kind;
            public string Text;
            public string Upper { get { return Text.ToUpperInvariant(); } }
        }

        private static readonly string[] StatementStarts = { "INSERT", "UPDATE", "DELETE", "TRUNCATE", "ALTER", "DROP", "CREATE", "SELECT" };

        public static string Translate(string sql, string database, out List<string> parameters)
        {
            List<Token> tokens = Tokenize(sql);
            parameters = new List<string>();
            StringBuilder output = new StringBuilder();
            Dictionary<int, string> limits = new Dictionary<int, string>();
            int depth = 0;
            string statement = null;
            string previous = null;
            bool values = false;

            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                if (t.Kind == Kind.Space)
                {
                    output.Append(t.Text);
                    continue;
                }
                string upper = t.Kind == Kind.Word || t.Kind == Kind.Quoted ? Name(t).ToUpperInvariant() : t.Text;
                int next = Next(tokens, i);
                string nextUpper = next < tokens.Count ? Name(tokens[next]).ToUpperInvariant() : "";

                // A new statement begins without a ';'.
                bool starts = t.Kind == Kind.Word && (Array.IndexOf(StatementStarts, upper) >= 0 || (upper == "SET" && (nextUpper == "IDENTITY_INSERT" || nextUpper == "NOCOUNT")));
                if (starts && depth == 0 && statement != null && statement != "CREATE"
                    && !(upper == "SELECT" && statement == "INSERT" && !values) && previous != "UNION" && previous != "ALL" && previous != "EXCEPT" && previous != "INTERSECT"
                    && !(upper == "SET" && statement == "UPDATE" && nextUpper != "IDENTITY_INSERT" && nextUpper != "NOCOUNT"))
                {
                    EndStatement(output, limits);
                    statement = null;
                }
                if (t.Kind == Kind.Word && statement == null)
                {
                    statement = upper;
                    values = false;
                }
                if (upper == "VALUES" && depth == 0)
                    values = true;

                if (t.Kind == Kind.Word && upper == "SET" && (nextUpper == "IDENTITY_INSERT" || nextUpper == "NOCOUNT"))
                {
                    // SET IDENTITY_INSERT [t] ON|OFF, SET NOCOUNT ON|OFF: nothing to do in SQLite.
                    while (i < tokens.Count && !(tokens[i].Kind == Kind.Word && (tokens[i].Upper == "ON" || tokens[i].Upper == "OFF")))
                        i++;
                    if (statement == "SET")
                        statement = null;
                    previous = null;
                    continue;
                }
                if (t.Kind == Kind.Word && upper == "TOP" && (previous == "SELECT" || previous == "DISTINCT"))
                {
                    int n = next;
                    bool paren = n < tokens.Count && tokens[n].Text == "(";
                    if (paren)
                        n = Next(tokens, n);
                    limits[depth] = tokens[n].Text;
                    i = paren ? Next(tokens, n) : n;
                    previous = "TOP";
                    continue;
                }
                if ((t.Kind == Kind.Word || t.Kind == Kind.Quoted) && next + 1 < tokens.Count && tokens[next].Text == ".")
                {
                    // [dbo].[t] -> [t]; [DLX].[dbo].[t] -> [t] in database DLX
                    int schema = Next(tokens, next);
                    int dot = Next(tokens, schema);
                    if (upper == "DBO")
                    {
                        i = next;
                        continue;
                    }
                    if (string.Equals(upper, database, StringComparison.OrdinalIgnoreCase) && dot < tokens.Count
                        && Name(tokens[schema]).ToUpperInvariant() == "DBO" && tokens[dot].Text == ".")
                    {
                        i = dot;
                        continue;
                    }
                }

                if (t.Kind == Kind.Word)
                {
                    if (upper == "INSERT" && nextUpper != "INTO")
                        t.Text = "INSERT INTO";
                    else if (upper == "DELETE" && nextUpper != "FROM" && statement == "DELETE")
                        t.Text = "DELETE FROM";
                    else if (upper == "TRUNCATE" && nextUpper == "TABLE")
                    {
                        t.Text = "DELETE FROM";
                        i = next;
                    }
                    else if ((upper == "GETDATE" || upper == "GETUTCDATE" || upper == "SCOPE_IDENTITY") && nextUpper == "(")
                    {
                        t.Text = upper == "GETDATE" ? "datetime('now','localtime')" : upper == "GETUTCDATE" ? "datetime('now')" : "last_insert_rowid()";
                        i = Next(tokens, next);
                    }
                    else if (upper == "@@IDENTITY")
                        t.Text = "last_insert_rowid()";
                    else if (upper == "ISNULL" && nextUpper == "(")
                        t.Text = "IFNULL";
                    else if (upper == "LEN" && nextUpper == "(")
                        t.Text = "LENGTH";
                    else if (upper == "N" && i + 1 < tokens.Count && tokens[i + 1].Kind == Kind.Text)
                        t.Text = "";
                    else if (upper == "WITH" && nextUpper == "(" && Name(tokens[Next(tokens, next)]).ToUpperInvariant() == "NOLOCK")
                    {
                        i = Next(tokens, Next(tokens, next));
                        continue;
                    }
                    else if (t.Text.StartsWith("@") && !t.Text.StartsWith("@@"))
                    {
                        string name = t.Text.Substring(1);
                        if (!parameters.Exists(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase)))
                            parameters.Add(name);
                        t.Text = "@" + parameters.Find(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase));
                    }
                }
                else if (t.Text == "(")
                    depth++;
                else if (t.Text == ")")
                {
                    CloseLimit(output, limits, depth);
                    depth--;
                }
                else if (t.Text == ";")
                {
                    CloseLimit(output, limits, 0);
                    statement = null;
                }

                output.Append(t.Text);
                previous = upper;
            }
            if (statement != null)
                EndStatement(output, limits);
            return output.ToString();
        }

        private static string Name(Token t)
        {
            return t.Kind == Kind.Quoted ? t.Text.Substring(1, t.Text.Length - 2) : t.Text;
        }

        private static void CloseLimit(StringBuilder output, Dictionary<int, string> limits, int depth)
        {
            string limit;
            if (limits.TryGetValue(depth, out limit))
            {
                output.Append(" LIMIT " + limit + " ");
                limits.Remove(depth);
            }
        }

        private static void EndStatement(StringBuilder output, Dictionary<int, string> limits)
        {
            CloseLimit(output, limits, 0);
            output.Append(";");
        }

        private static int Next(List<Token> tokens, int i)
        {
            i++;
            while (i < tokens.Count && tokens[i].Kind == Kind.Space)
                i++;
            return i;
        }

        private static List<Token> Tokenize(string sql)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    kind = Kind.Space;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    kind = Kind.Space;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    kind = Kind.Space;
                }
                else if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    i++;
                    while (i < sql.Length)
                    {
                        if (sql[i] == close)
                        {
                            if (i + 1 < sql.Length && sql[i + 1] == close) { i += 2; continue; }
                            i++;
                            break;
                        }
                        i++;
                    }
                    kind = c == '\'' ? Kind.Text : Kind.Quoted;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    kind = char.IsDigit(c) ? Kind.Number : Kind.Word;
                }
                else
                {
                    i++;
                    kind = Kind.Symbol;
                }
                tokens.Add(new Token { Kind = kind, Text = sql.Substring(start, i - start) });
            }
            return tokens;
        }
    }
}
