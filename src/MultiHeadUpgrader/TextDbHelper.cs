using System;
using System.Text;
using System.Data.OleDb;
using MhuLib;

namespace MultiHeadUpgrader
{
    class TextDbHelper
    {
        EventLoggingHelper log;
        /// <summary>
        /// OLE Connection to the database
        /// </summary>
        private OleDbConnection m_dbConnect;
        private bool m_isOpen;

        public TextDbHelper()
        {
            log = new EventLoggingHelper("MHU-TextDB");
        }

        /// <summary>
        /// Open the database engine to read the specified database
        /// </summary>
        /// <param name="databaseName">Full path to the database file</param>
        public void OpenDataBase(string databaseName)
        {
            OpenDataBase(databaseName, null);
        }

        /// <summary>
        /// Open the database engine to read the specified database
        /// </summary>
        /// <param name="databaseName">Full path to the database file</param>
        public void OpenDataBase(string databaseName, string mode)
        {
            try
            {
                m_dbConnect = new OleDbConnection();
                StringBuilder sb = new StringBuilder("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=");
                if (mode != null)
                {
                    sb.AppendFormat("{0}; Mode={1}", databaseName, mode);
                }
                else
                {
                    sb.Append(databaseName);
                }
                m_dbConnect.ConnectionString = sb.ToString();
                m_dbConnect.Open();
                m_isOpen = true;

            }
            catch (Exception e)
            {
                log.LogErr(String.Format("Can not open DB({0}) {1}", databaseName, e.Message));
                m_isOpen = false;
            }
        }

        public void CloseDataBase(string databaseName)
        {
            try
            {
                if (m_isOpen)
                {
                    m_dbConnect.Close();
                    m_isOpen = false;
                }
            }
            catch (Exception e)
            {
                log.LogErr(String.Format("Can not close DB({0}) {1}", databaseName, e.Message));
            }
        }

        /// <summary>
        /// Returns text from the database for the requested key and langauge
        /// </summary>
        /// <param name="key">The message description to look up</param>
        /// <param name="language">The language to retrieve from the database, e.g. "ENU"</param>
        /// <returns>The requested text from the database or null if no text was found</returns>
        public string GetTextFromDatabase(string key, string language)
        {
            string aText = GetValueFromDatabaseDef("Messages", "Message Description", key, language, null);
            if ((aText == null) || (aText.Length == 0))
                return null;

            aText = aText.Replace("\\n", Environment.NewLine);

            
            return aText;
        }

        public string this[string key, string language]
        {
            get { return GetTextFromDatabase(key, language); }
        }

        /// <summary>
        /// Retrieves the value from the given table for the selected value
        /// </summary>
        /// <param name="table">Table to search</param>
        /// <param name="keyColumn">Name of the key column</param>
        /// <param name="key">Item to search for in the key column</param>
        /// <param name="column">Name of the column to retrieve the value from</param>
        /// <returns>String value from the database</returns>
        private string GetValueFromDatabaseDef(string table, string keyColumn, string key, string column, string defaultValue)
        {
            string value = defaultValue;

            if (!m_isOpen)
                return key;

            if (column != null && column.IndexOf(']') >= 0)
                return defaultValue;

            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT [");
            sql.Append(column);
            sql.Append("] from [");
            sql.Append(table);
            sql.Append("] where [");
            sql.Append(keyColumn);

            sql.Append("] = ?");
            OleDbCommand oleDbCommand = new OleDbCommand();
            oleDbCommand.CommandText = sql.ToString();

            try
            {
                oleDbCommand.Parameters.AddWithValue("@key", key);
                oleDbCommand.Connection = m_dbConnect;
                OleDbDataReader reader = oleDbCommand.ExecuteReader();
                if (reader.Read())
                    value = reader.GetValue(0).ToString();

                reader.Close();

                oleDbCommand.Dispose();

            }
            catch (Exception e)
            {
                log.LogErr(e.Message);
                oleDbCommand.Dispose();
                return defaultValue;
            }

            return value;
        }
    }
}
