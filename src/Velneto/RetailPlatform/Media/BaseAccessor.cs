/*
 * Wraps one OLE DB connection to a Jet database file and gives subclasses helpers for a single
 * value, a single row, a whole column, a DataTable and non-query statements. OpenDataBase must run
 * first because it sets m_isOpen, and most helpers check that flag and return a fallback such as
 * the key, null or an empty array instead of touching the connection. The reader-based helpers
 * take a Monitor lock on the shared connection through LockConnection and release it in their
 * finally blocks, so concurrent callers on one accessor take turns. Most helpers catch exceptions,
 * log them through the logging helper and return their fallback instead of rethrowing.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Collections;


namespace Velneto.RetailPlatform.Media
{
	/// <summary>
	/// Base class for most accessor classes. Don't instantiate this class.
	/// </summary>
	public abstract class BaseAccessor : IBaseAccessor
	{
		/// <summary>
		/// database interaction objects
		/// </summary>
		protected OleDbConnection m_dbConnect;
		/// <summary>
		/// Set true only after Open succeeds, and set false after a failed open or a close; the
		/// helpers test this flag rather than the connection's own state.
		/// </summary>
		protected bool m_isOpen;
        private Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;

		#region IDisposable Members

		/// <summary>
		/// Disposes the connection if one was created but does not go through CloseDataBase, so
		/// m_isOpen keeps whatever value it had.
		/// </summary>
		public void Dispose()
		{
			if (m_dbConnect != null)
				m_dbConnect.Dispose();
        }
        #endregion
		
        /// <summary>
        /// Defaults to true; subclasses may overwrite it once the database is open, and
        /// LocalizingContent reports it.
        /// </summary>
        protected bool m_localizingContent = true;
        
		protected BaseAccessor()
		{	
			m_EventLogger = new Logging.LoggingHelper("BaseAccessor");

		}
		/// <summary>
		/// open the access database and create an OleDbConnection object
		/// </summary>
		/// <param name="databaseName">complete filename of the .mdb file including directory</param>
		public virtual void OpenDataBase(string databaseName ) 
		{	
			OpenDataBase(databaseName, null);
		}

		/// <summary>
		/// open the access database and create an OleDbConnection object with the passed
		/// mode.  This method is used for exclusive port of CUnet database where we want
		/// to open read/write but not blow away other process.
		/// </summary>
		/// <param name="databaseName"></param>
		/// <param name="mode"></param>
		public virtual void OpenDataBase(string databaseName, string mode) 
		{	
			try
			{
				// The connection object is created once and reused, so a later call only replaces
				// its connection string and opens it again.
				if (m_dbConnect == null)
				{
					m_dbConnect = new OleDbConnection();
				}

				// Example: databaseName "media.mdb" with mode "Share Deny None" gives
				// "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=media.mdb; Mode=Share Deny None",
				// while a null or empty mode ends the string after the file name.
				StringBuilder sb = new StringBuilder("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=");
				if (!String.IsNullOrEmpty(mode))
				{
					sb.AppendFormat("{0}; Mode={1}", databaseName, mode);
				}
				else
				{
					sb.Append(databaseName);
				}

				m_dbConnect.ConnectionString = sb.ToString();
				
				m_dbConnect.Open();
				m_isOpen=true;
			}
			catch(Exception e)
			{
				// Failures are logged as warnings and not rethrown, so callers learn whether the
				// open worked only through IsOpen.
				m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, "Can not open DB(" + databaseName + ")" + e.Message);
				m_isOpen=false;
			}
						
		}

		/// <summary>
		/// close the database
		/// </summary>
		/// <param name="databaseName">FQFN of the .mdb file</param>
		public virtual void CloseDataBase( string databaseName ) 
		{
			try
			{
				// Close is skipped when the flag says the database is not open, so repeated calls
				// do nothing; databaseName is used only in the log message.
				if(m_isOpen)
				{
					m_dbConnect.Close();
					m_isOpen=false;
				}
			}
			catch(Exception e)
			{
				m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, "Exception trying to close DB(" + databaseName + ")" + e.Message);
			}
		}
		
		/// <summary>
		/// does the database contain language columns?
		/// </summary>
		public bool LocalizingContent
		{
			get {return m_localizingContent;}
		}

		/// <summary>
		/// Get all table column names.
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		public string[] GetTableColumnNames(string table)
		{
			// The restriction array follows the OLE DB Columns schema order (catalog, schema,
			// table, column), so only the table name filters and the nulls match anything. Unlike
			// the query helpers, this method neither checks m_isOpen nor catches exceptions.
			DataTable dt = m_dbConnect.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, table, null });
			string[] ret = new string[dt.Rows.Count];
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				ret[i] = dt.Rows[i]["COLUMN_NAME"].ToString();
			}

			return ret;
		}			

        /// <summary>
        /// returns the number of rows of a table
        /// </summary>
        /// <param name="table">name of table to query</param>
        /// <returns>the number of rows in the table</returns>
        public int GetTableRowCount(string key, string table)
        {
            int count = 0;

            StringBuilder sql = new StringBuilder();
            // COUNT on a named column counts only rows where that column is not NULL, so the
            // result can be lower than the table's total row count.
            sql.Append("SELECT COUNT([" + key + "]) FROM [" + table + "]");

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = sql.ToString();

            OleDbDataReader reader = null;
            try
            {
                // The lock is taken before the connection is attached to the command and is
                // released in finally, whether the query succeeds or throws.
                LockConnection(m_dbConnect);
                cmd.Connection = m_dbConnect;
                reader = cmd.ExecuteReader();
                // The cast expects the provider to return the count as an Int32; when no row is
                // read the count stays 0.
                if (reader.Read())
                    count = (int)reader.GetValue(0);
            }

            catch (System.Exception e)
            {
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, e.Message);
                // Any failure is reported as 0 after logging, and finally still runs before the
                // return and releases the lock.
                return 0;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                UnlockConnection(m_dbConnect);

            }

            return count;
        }

		// returns status of database open status
		public bool IsOpen
		{
			get { return m_isOpen;}
		}

		protected string GetValueFromDatabase(string table, string keyColumn, string key, string column)
		{
			// Passing key as the default means a missing row yields the key itself: looking up
			// "K1" with no matching row returns "K1".
			return GetValueFromDatabaseDef(table, keyColumn, key, column, key);	
		}
		
		protected string GetValueFromDatabaseDef(string table, string keyColumn, string key, string column, string defaultValue)
		{
			string retval = defaultValue;

			// When the database is not open this returns key, not defaultValue as the no-match and
			// error paths do.
			if(!m_isOpen) return key;

			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT [");
			sql.Append(column);
			sql.Append("] from [");
			sql.Append(table);
			sql.Append("] where [");
			sql.Append(keyColumn);
			// Table and column names are written into the SQL text inside brackets, and only the
			// key value is passed as a parameter. OLE DB binds "?" markers by position, so the
			// parameter name used below is not matched against the text.
			sql.Append("] = ?");

			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = sql.ToString();
			cmd.Parameters.AddWithValue("@key", key);

			OleDbDataReader reader = null;
			try 
			{
                LockConnection(m_dbConnect);
				cmd.Connection = m_dbConnect;
				reader = cmd.ExecuteReader();
				// Only the first matching row is read. A NULL cell becomes an empty string through
				// DBNull's ToString, so in that case the caller gets "" rather than defaultValue.
				if (reader.Read())
					retval = reader.GetValue(0).ToString();
			} 
            catch (System.Exception e)
            {
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, e.Message);
                return defaultValue;
            }
		    finally 
			{
				if(reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
				if(cmd != null)
				{
					cmd.Dispose();
				}
				UnlockConnection (m_dbConnect);
			}

			return retval;
		}

		/// <summary>
		/// Fills cols and values as parallel arrays from the first row whose keyColumn equals key,
		/// so values[i] belongs to cols[i], and GetValueIndex finds a column. Both arrays stay null
		/// when the database is not open, when no row matches and when the query throws, and
		/// callers test for that.
		/// </summary>
		protected void GetRowFromDatabase(string table, string keyColumn, string key, out string[] cols, out object[] values)
		{	
			cols   = null;
			values = null;
			
			if(!m_isOpen) return;
			
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT * from [");
			sql.Append(table);
			sql.Append("] where [");
			sql.Append(keyColumn);
			sql.Append("] = ?");
	
			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = sql.ToString();
			cmd.Parameters.AddWithValue("@key", key);

			OleDbDataReader reader = null;
			try 
			{
				LockConnection(m_dbConnect);
				cmd.Connection = m_dbConnect;
				reader = cmd.ExecuteReader();
                if (reader == null)
                {
                    m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, "null rdr. Lock failed?");
                }
                else
                {
                    if (reader.Read())
                    {
                        values = new object[reader.FieldCount];
                        reader.GetValues(values);

                        cols = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                            cols[i] = reader.GetName(i);
                    }
                }
			}	
			catch (System.Exception e)
			{
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, e.Message);
				return;
			}
		    finally 
			{
				if(reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
				if(cmd != null)
				{
					cmd.Dispose();
				}
				UnlockConnection (m_dbConnect);
			}
		}

		// retrieves all rows of a given column from database. Does not use table index
		protected string[] GetColumnFromDatabase(string table, string column)
		{
			// retval is replaced only after the loop finishes, so a closed database, a failed
			// query or a failure partway through reading all give zero entries.
			string[] retval = new string[0];
			
			if(!m_isOpen) return retval;
			
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT [");
			sql.Append(column);
			sql.Append("] from [");
			sql.Append(table);
			sql.Append("]");
	
			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = sql.ToString();

			OleDbDataReader reader = null;
			try 
			{
                LockConnection(m_dbConnect);
				cmd.Connection = m_dbConnect;
				reader = cmd.ExecuteReader();
                if (reader == null)
                {
                    m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, "null rdr. Lock failed?");
                }
                else
                {


                    ArrayList ar = new ArrayList();
                    while (reader.Read())
                    {
                        // NULL cells become empty strings so that the result keeps one entry per
                        // row. GetString throws for a column that is not text, which lands in the
                        // catch and leaves the empty result.
                        string val = reader.IsDBNull(0) ? String.Empty : reader.GetString(0);
                        ar.Add(val);
                    }
                    retval = (string[])ar.ToArray(typeof(string));
                }

            }
            catch (System.Exception e)
			{
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, e.Message);
			}
		    finally 
			{
				if(reader != null)
				{
					reader.Close();
					reader.Dispose();
				}
				if(cmd != null)
				{
					cmd.Dispose();
				}
				UnlockConnection (m_dbConnect);
			}

			return retval;
		}
		
		// returns the value of a given column name in a string[]
		// -1 if it is not found
		public static int GetValueIndex(string columnName, string[] cols)
		{
			// The comparison is ordinal and case-sensitive, and the first match wins: for cols
			// {"Font Name","Font Size"}, "Font Size" returns 1 and "font size" returns -1.
			for(int i=0;i<cols.Length;++i)
			{
				if(columnName.Equals(cols[i]))
					return i;
			}
			return -1;
		}

		protected System.Data.DataTable GetDataTableFromDatabase(string sql) 
		{	
			if(!m_isOpen) return null;
	
			OleDbDataAdapter cmd = new OleDbDataAdapter();

			System.Data.DataSet ds = new System.Data.DataSet();
			System.Data.DataTable retVal = null;
			try 
			{
				cmd.SelectCommand = new OleDbCommand(sql,m_dbConnect);
				cmd.Fill(ds);
				// A single SELECT fills one table, and that table is taken as the result; the
				// method returns null when the database is not open or on error.
				retVal = ds.Tables[0];
			}

			catch (System.Exception e)
			{
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, e.Message);
                return null;
			}
			finally 
			{
				if(ds != null)
				{
					ds.Dispose();
				}
				if(cmd.SelectCommand != null)
				{
					cmd.SelectCommand.Dispose();
				}
				if(cmd != null)
				{
					cmd.Dispose();
				}
			}
			return retVal;
		}

                                         
        protected bool ExecNoneQueryToDatabase(string sql)
        {
            if (!m_isOpen)
            {
                m_EventLogger.LogDebug("ExecNoneQueryToDatabase cannot open database");
                return false;
            }

            bool retval;
            OleDbCommand cmd = null;
            try
            {

                cmd = new OleDbCommand();
                cmd.CommandText = sql;
               
                cmd.Connection = m_dbConnect;
               
                int result = cmd.ExecuteNonQuery();

                // ExecuteNonQuery reports the rows affected for INSERT, UPDATE and DELETE and -1
                // for other statements. A statement that reports -1 therefore returns false even
                // when it ran, while an UPDATE matching zero rows returns true.
                if (result >= 0)
                {
                    retval = true;

                }
                else
                {
                    retval = false;
                }
            }
            catch (Exception e)
            {
                m_EventLogger.LogDebug(e.ToString());
                retval = false;

            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }


            }
            return retval;
        }

		#region helper methods
		/// <summary>
		/// Tries up to ten times to enter the monitor on the connection, waiting 100 ms on each try
		/// and sleeping 500 ms after each failure, so a caller blocks for about 6 seconds at worst
		/// before an error is logged. Nothing is returned or thrown. Monitor is re-entrant, so a
		/// thread that already holds the lock gets it again at once.
		/// </summary>
		private void LockConnection(OleDbConnection conn)
		{
            int numOfRetry = 10; // retry
            int sleepTime = 500; //miliseconds
            int lockWaitTime = 100;//miliseconds

            // The post-decrement runs before TryEnter, so the counter is already one lower when a
            // try succeeds; after ten failures it drops to -1 and the loop ends without another
            // try.
            while (numOfRetry-- > 0 && !System.Threading.Monitor.TryEnter(conn, lockWaitTime))
            {
                m_EventLogger.LogWarn("Unable to obtain lock on db connection, sleeping");

                System.Threading.Thread.Sleep(sleepTime);
            }

            if (numOfRetry <= 0)
            {
                m_EventLogger.LogErr("LockConnection retry limit exceeded");
            }
		}
		
		private void UnlockConnection(OleDbConnection conn)
		{
			try
			{
				// Exit throws when the calling thread does not hold the lock, for example after
				// LockConnection gave up; the empty catch swallows that.
				System.Threading.Monitor.Exit(conn);
			}
			catch
			{
			}
		}
		#endregion
	}
}
