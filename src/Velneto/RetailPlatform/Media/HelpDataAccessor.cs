/*
 * Looks up help content in a table named by the device or help type: it counts the rows for a help
 * code and reads ID fields from one screen's row. isHelpAvailable or makeScreens must be called
 * first, because they store the table name and help code that the later queries use. setScreen
 * picks the ScreenNumber, which is 0 until it is set. The get*ID methods then read the TextID,
 * PictureID, AnimationID or AudioID field of that row and give an empty string when nothing is
 * found.
 */
namespace Velneto.RetailPlatform.Media
{
	using System;
	using System.Text;
	using System.Data.OleDb;
	using Velneto.RetailPlatform.Config;

	public class HelpDataAccessor : BitmapAccessor
	{
		private string      m_deviceName = null;
		private int         m_helpCode = 0;
        private int         m_screen;
        private Logging.LoggingHelper m_EventLogger;

		public HelpDataAccessor()
		{
			m_EventLogger = new Logging.LoggingHelper("HelpDataAccessor");
		}
        public void setScreen(int screen)
        {
            m_screen = screen;
        }

        public string getTextID()
        {
            return getTagID("TextID");
        }

        public string getPictureID()
        {
            return getTagID("PictureID");
        }
        public string getAnimationID()
        {
            return getTagID("AnimationID");
        }
        public string getAudioID()
        {
            return getTagID("AudioID");
        }

        /// <summary>
        /// As a side effect this stores device and helpCode as the current lookup, then reports
        /// whether at least one screen row exists for them.
        /// </summary>
        public bool isHelpAvailable(string device, int helpCode)
        {
            if (device == null)
                return false;
            m_deviceName = device;
            m_helpCode = helpCode;
            if (getNumberScreens() > 0)
                return true;
            return false;
        }

		public int makeScreens(string helpType, int helpCode)
		{
			if (helpType == null)
                return 0;
			// The function stores the number of Screens for this error condition as 
			// member variables.
			m_deviceName = helpType;
			m_helpCode = helpCode;
			return getNumberScreens();
		}

		#region Database methods
		private int getNumberScreens()
		{
			return GetNumberScreensFromDatabase(m_deviceName, "HelpCode", m_helpCode);
		}

		private string buildQuery()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT * from [");
			sb.Append(m_deviceName);
			sb.Append("] where ");
			sb.Append("HelpCode");
			sb.Append(" = ");
			// Names and numbers are written straight into the SQL text: device "Printer", help
			// code 12 and screen 2 give SELECT * from [Printer] where HelpCode = 12 AND
			// ScreenNumber = 2.
			sb.Append(m_helpCode);
			sb.Append(" AND ");
			sb.Append("ScreenNumber");
			sb.Append(" = ");
			sb.Append(m_screen);
		
			return sb.ToString();
		}

		private string getTagID(string field)
		{
			string value = "";
			// The result is "" when the database is closed, when the query fails, when no row
			// matches or when the row lacks the field; a NULL field also converts to "".
			if (!m_isOpen)
				return value;

			string sql = buildQuery();
			OleDbCommand cmd = new OleDbCommand ();
			cmd.CommandText = sql;					 
			
			cmd.Connection = m_dbConnect;

			OleDbDataReader reader;

			try 
			{
				reader = cmd.ExecuteReader();
			}
            catch (System.Exception e)
			{
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, e.Message);
				cmd.Dispose();
				return "";
			}
			
			object dataVal = null;
			if(reader.Read())
			{
				// the table might have other fields with the same name
				// so process all until found because the order they are read in
				// is undefined
				for (int j=0; j < reader.FieldCount; j++) 
				{
					// Names are compared case-sensitively, and only the first returned row is
					// examined.
					if(reader.GetName(j).Equals(field)) 
					{
						dataVal = reader.GetValue(j);
						value = dataVal.ToString();
						break;
					}
				}
			}

			reader.Close();
			cmd.Dispose();
			return value;
		}

		protected int GetNumberScreensFromDatabase(string table, string keyColumn, int key)
		{
			int retval = 0;
			if(!m_isOpen)
				return retval;
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT count(*) from [");
			sql.Append(table);
			sql.Append("] where [");
			sql.Append(keyColumn);
			sql.Append("] = ");
			sql.Append(key);

			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = sql.ToString();

			cmd.Connection = m_dbConnect;

			OleDbDataReader reader;

			try 
			{
				reader = cmd.ExecuteReader();			
				reader.Read();
			}
            catch (System.Exception e)
			{
                m_EventLogger.LogEvent(Logging.EventSeverity.Warning, Logging.EventCategory.ControlFlow, e.Message);
				cmd.Dispose();
				return retval;
			}
			// The count is read only after Read has run in the try, and the cast expects the
			// provider's COUNT result as an Int32; a closed database or a failed query gives 0.
			retval = (int)reader.GetValue(0);
			reader.Close();
			cmd.Dispose();
			return retval;
        }

        #endregion
    }
}
