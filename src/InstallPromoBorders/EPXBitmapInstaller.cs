/*
 * Maps string keys to bitmap file paths kept in the Messages table of the database configured
 * under "bitmap-database". Lookups go through the base class indexer: GetBitmapPath and RowExists
 * try the requested language when m_localizingContent is set and fall back to "English - US", and
 * a lookup that returns the key itself counts as no entry. SetBitmap uses RowExists to choose
 * between an UPDATE and an INSERT, and DeleteBitmap deletes only when that check passes. Every
 * write holds the monitor of the shared m_dbConnect between LockConnection and a finally-block
 * UnlockConnection, and failures are logged rather than thrown.
 */
using System;
using System.Data.OleDb;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace InstallPromoBorders

{
    public class EPXBitmapInstaller : BitmapAccessor
    {
        /// <summary>
        /// Resolves the database path from the "bitmap-database" setting and opens it during
        /// construction, so an instance can be queried as soon as it exists.
        /// </summary>
        public EPXBitmapInstaller() : base()
        {
			string databaseName = PathAccessor.GetPath("bitmap-database");
            base.OpenDataBase(databaseName);
        }

        /// <summary>
        /// Makes up to 10 attempts, each waiting 100 ms for the monitor and sleeping 500 ms after a
        /// miss, so a blocked caller waits about 10 × 600 ms = 6 s before giving up; it returns
        /// without throwing either way.
        /// </summary>
        private void LockConnection(OleDbConnection conn)
        {
            int retries = 10;
            int error = 500;
            int time = 100;

            // The post-decrement tests the old value, so TryEnter runs at most 10 times; once
            // retries reaches 0 the loop stops before another attempt.
            while (retries-- > 0 && !Monitor.TryEnter(conn, time))
            {
                _log.LogWarn("Unable to obtain lock on db connection, sleeping");
                Thread.Sleep(error);
            }

            if (retries <= 0)
            {
                _log.LogErr("LockConnection retry limit exceeded");
            }
        }

        private void UnlockConnection(OleDbConnection conn)
        {
            try
            {
                // Monitor.Exit throws when the current thread does not hold the lock, for example
                // after LockConnection gave up, so the catch keeps the callers' finally blocks
                // from raising.
                Monitor.Exit(conn);
            }
            catch
            {
                // It's okay, someone else already unlocked the connection
            }
        }

		/// <summary>
		/// Static, so one logger is shared by every instance.
		/// </summary>
		private static LoggingHelper _log = new LoggingHelper("EPXBitmapInstaller");

        public override void OpenDataBase(string databaseName)
        {
            base.OpenDataBase(databaseName);
        }

		/// <summary>
		/// Example: key "promo1" with language "French" while localizing; if the French lookup
		/// returns "promo1", the English lookup is tried, and if that also returns "promo1" the
		/// method returns "" rather than the key.
		/// </summary>
		public string GetBitmapPath(string key, string language)
		{
			string val = "";

			if (m_localizingContent)
			{
				val = base[key, language];
                if (val.Equals(key))
                {
                    val = base[key, "English - US"];
                }
			}
			else
			{
				val = base[key, "English - US"];
			}

			if ((val == null) || val.Equals(key))
			{
				return "";
			}

			return val;
		}

		/// <summary>
		/// Acts as an upsert on the "English - US" column only, whatever language GetBitmapPath is
		/// later asked for.
		/// </summary>
		public void SetBitmap(string key, string path)
		{
			
            if (RowExists(key, "English - US"))
			{
				SetValueInDatabase("Messages", "Message Description", key, "English - US", path);
			}
			else
			{
                String[] cols = { "Message Description", "English - US" };
                String[] vals = { key, path };
                AddRowToDatabase("Messages", cols, vals);
			}
		}

		public void DeleteBitmap(string key)
		{
			if (RowExists(key, "English - US"))
			{
				DeleteRow("Messages", "Message Description", key);
			}
		}

        /// <summary>
        /// Uses the same language fallback as GetBitmapPath, so a key found only in English still
        /// counts as existing.
        /// </summary>
        protected bool RowExists(string key, string language)
        {
            string val = "";

            if (m_localizingContent)
            {
                val = base[key, language];
                if (val.Equals(key))
                {
                    val = base[key, "English - US"];
                }
            }
            else
            {
                val = base[key, "English - US"];
            }

            if ((val == null) || val.Equals(key))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Table and column names are spliced into the SQL inside brackets; only the value and key
        /// are parameters. Example: "UPDATE [Messages] SET [English - US] = ? WHERE [Message
        /// Description] = ?".
        /// </summary>
        protected void SetValueInDatabase(string table, string keyColumn, string key, string column, string value)
        {
            // If the connection hasn't been opened yet, return
            if (!m_isOpen)
            {
                return;
            }

            System.Text.StringBuilder _cmdStr = new System.Text.StringBuilder();

            _cmdStr.Append("UPDATE [");
            _cmdStr.Append(table);
            _cmdStr.Append("] SET [");
            _cmdStr.Append(column);
            _cmdStr.Append("] = ");
            _cmdStr.Append("?");
            _cmdStr.Append(" WHERE [");
            _cmdStr.Append(keyColumn);
            _cmdStr.Append("] = ");
            _cmdStr.Append("?");

            OleDbCommand selectCommand = new OleDbCommand();
            selectCommand.CommandText = _cmdStr.ToString();
            // OLE DB binds ? placeholders by position, not by name, so the value must be added
            // before the key to match SET ... WHERE; null arguments are written as empty strings.
            selectCommand.Parameters.AddWithValue("@value", value ?? "");
            selectCommand.Parameters.AddWithValue("@key", key ?? "");

            OleDbDataAdapter selectAdapter = new OleDbDataAdapter(selectCommand);

            try
            {
                // The lock is taken before the shared connection is attached, and the finally
                // block releases it on both the success and the exception paths.
                LockConnection(m_dbConnect);
                selectCommand.Connection = m_dbConnect;

                if (selectAdapter == null)
                {
                    _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "DataAdapter is null. Unable to add row.");
                }
                else
                {
                    selectCommand.ExecuteNonQuery();
                }

                selectCommand.Dispose();
                return;
            }
            catch (Exception e)
            {
                _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                selectCommand.Dispose();
                return;
            }
            finally
            {
                UnlockConnection(m_dbConnect);
            }
        }

        /// <summary>
        /// Example: cols {"Message Description", "English - US"} builds "INSERT INTO [Messages]
        /// ([Message Description], [English - US]) VALUES (?, ?)".
        /// </summary>
        protected void AddRowToDatabase(string table, string[] cols, string[] values)
        {
            // If the connection hasn't been opened yet, return
            if (!m_isOpen || (cols.Length != values.Length))
            {
                return;
            }

            System.Text.StringBuilder _cmdStr = new System.Text.StringBuilder();

            _cmdStr.Append("INSERT INTO [");
            _cmdStr.Append(table);
            _cmdStr.Append("] (");

            for (int i = 0; i < cols.Length; i++)
            {
                _cmdStr.Append("[");
                _cmdStr.Append(cols[i]);
                _cmdStr.Append("]");

                if (i < cols.Length - 1)
                {
                    _cmdStr.Append(", ");
                }
            }

            _cmdStr.Append(") VALUES (");

            for (int j = 0; j < values.Length; j++)
            {
                _cmdStr.Append("?");

                if (j < values.Length - 1)
                {
                    _cmdStr.Append(", ");
                }
            }

            _cmdStr.Append(")");

            OleDbCommand selectCommand = new OleDbCommand();
            selectCommand.CommandText = _cmdStr.ToString();

            // Parameters are added in the same order as cols because OLE DB matches them to the ?
            // placeholders by position.
            for (int k = 0; k < values.Length; k++)
            {
                selectCommand.Parameters.AddWithValue("@p" + k, values[k] ?? "");
            }

            OleDbDataAdapter selectAdapter = new OleDbDataAdapter(selectCommand);

            try
            {
                LockConnection(m_dbConnect);
                selectCommand.Connection = m_dbConnect;

                if (selectAdapter == null)
                {
                    _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "DataAdapter is null. Unable to add row.");
                }
                else
                {
                    selectCommand.ExecuteNonQuery();
                }

                selectCommand.Dispose();
                return;
            }
            catch (Exception e)
            {
                _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                selectCommand.Dispose();
                return;
            }
            finally
            {
                UnlockConnection(m_dbConnect);
            }
        }

        /// <summary>
        /// Removes every row whose key column equals key, so duplicate keys are all deleted
        /// together.
        /// </summary>
        protected void DeleteRow(string table, string keyColumn, string key)
        {
            // If the connection hasn't been opened yet, return
            if (!m_isOpen)
            {
                return;
            }

            System.Text.StringBuilder _cmdStr = new System.Text.StringBuilder();

            _cmdStr.Append("DELETE FROM [");
            _cmdStr.Append(table);
            _cmdStr.Append("] WHERE [");
            _cmdStr.Append(keyColumn);
            _cmdStr.Append("] = ");
            _cmdStr.Append("?");

            OleDbCommand selectCommand = new OleDbCommand();
            selectCommand.CommandText = _cmdStr.ToString();
            selectCommand.Parameters.AddWithValue("@key", key ?? "");

            OleDbDataAdapter selectAdapter = new OleDbDataAdapter(selectCommand);

            try
            {
                LockConnection(m_dbConnect);
                selectCommand.Connection = m_dbConnect;

                if (selectAdapter == null)
                {
                    _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "DataAdapter is null. Unable to add row.");
                }
                else
                {
                    selectCommand.ExecuteNonQuery();
                }

                selectCommand.Dispose();
                return;
            }
            catch (Exception e)
            {
                _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, e.Message);
                selectCommand.Dispose();
                return;
            }
            finally
            {
                UnlockConnection(m_dbConnect);
            }
        }
    }
}
