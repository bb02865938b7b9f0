/*
 * Copies and reads localized message text between a module's InstallText.mdb and the application
 * text database, whose path comes from "apptext-database". One shared instance holds that path and
 * a logger. GetTextString reads one entry straight from a module database. MergeTextDB hands the
 * whole Messages table to a merge routine and then resets the media cache.
 * AddTextStringsToDatabase reads every install row, learns the language columns from the
 * application database, and runs one INSERT per row, closing each database before the next is
 * opened.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Common.DataAccessLayer;

namespace Velneto.PM.Views.InstallModules
{
    public class InstallTextDataSupport : BaseAccessor
    {
        /// <summary>
        /// File name looked for inside a folder; the methods taking a folder join it with a
        /// backslash.
        /// </summary>
        private const string InstallTextDBName = "InstallText.mdb";

        /// <summary>
        /// Target of the row inserts and the source of the language column list.
        /// </summary>
        string textDBfile;
        private LoggingHelper mLog;

        private static InstallTextDataSupport _me;

        private InstallTextDataSupport()
        {
			mLog = new LoggingHelper("InstallTextDataSupport");
            textDBfile = PathAccessor.GetPath("apptext-database");
        }

        public static InstallTextDataSupport Instance
        {
            get
            {
                // Created on first access and reused afterwards, so the application database path
                // is read once.
                if (_me != null)
                    return _me;

                _me = new InstallTextDataSupport();
                return _me;
            }
        }

        //New method for sppecific DB
        public string GetTextString(string modulePath, string key, string language)
        {
			string strFilePath = modulePath + @"\" + InstallTextDBName;
			// A module without its own text database yields the key itself as display text.
			if (!File.Exists(strFilePath))
			{
				return key;
			}
			TextAccessor textAccessor = new TextAccessor();
			// Set before opening so the looked-up text comes back with newline handling applied.
			textAccessor.ReplaceNewlines = true;
			textAccessor.OpenDataBase(strFilePath);
			string strText = textAccessor[key, language]; 
			textAccessor.CloseDataBase(strFilePath);
			return strText;
        }

        public bool MergeTextDB(string dbPath)
        {
            bool bRet = false;
            string strFilePath = dbPath + @"\" + InstallTextDBName;

            if (File.Exists(strFilePath))
            {
                DBaccessor accessor = new DBaccessor();
                string appTextPath = PathAccessor.GetPath("apptext-database");

                // Merges the Messages table of the install database into the application database,
                // passing Message Description as the column argument; how rows are matched is left
                // to DBaccessor.
                accessor.MergeDB(appTextPath, strFilePath, "Messages", "Message Description");

                // finally, reset the base accessor's cache so that subsequent usage of base accessor
                // will re-cache the working cache
                MediaSupport.Instance.ResetCache();
                // True means only that the file existed and the merge and cache reset did not
                // throw.
                bRet = true;
            }
            return bRet;
        }

        public bool AddTextStringsToDatabase(string installMediaDBpath)
        {
            bool bRet = true;
            DataTable tableInstallMedia = null;
            string strDatabaseName = installMediaDBpath + @"\" + InstallTextDBName;
            try
            {
                // GetTextDataFromInstallMedia returns null rather than throwing, so the null check
                // below is what turns a failed read into false.
                tableInstallMedia = GetTextDataFromInstallMedia(strDatabaseName);
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                // Closes the install database even when the read failed after it was opened.
                CloseDataBase(strDatabaseName);
            }

            if (tableInstallMedia == null)
                return false;

            ArrayList listLanguages;
            // The result is ignored; if the lookup fails the list is empty and each INSERT carries
            // only the description column.
            GetSupportedLanguage(textDBfile, out listLanguages);

            OpenDataBase(textDBfile);
            foreach (DataRow row in tableInstallMedia.Rows)
            {

                string strMessageDesc = row["Message Description"].ToString();
                // This value, already formatted as ",'text'", becomes the fallback for any
                // language left empty in the row.
                string strMessage = GetLanguageMessage("English - US", row);

                try
                {
                    string strSQLFirstPart = "INSERT INTO [Messages] ";

                    // construct the first part, e.g. INSERT  [Message Description], [English - US], ..etc. INTO XXX 
                    StringBuilder strField = new StringBuilder("([Message Description] ");
                    foreach (string language in listLanguages)
                    {
                        strField.Append(",[");
                        strField.Append(language);
                        strField.Append("]");
                    }
                    strField.Append(")");

                    // construct the second part, 'VALUE(xxx, xx, xx, xx)'
                    StringBuilder strValues = new StringBuilder(@" VALUES (""");
                    // The description is wrapped in double quotes, with embedded double quotes
                    // doubled.
                    strValues.Append(strMessageDesc.Replace("\"", "\"\""));
                    strValues.Append(@"""");
                    foreach (string language in listLanguages)
                    {
                        // Each call adds its own leading comma; with languages English - US and
                        // French, description Greeting, English Hello and French empty, this
                        // yields VALUES ("Greeting",'Hello','Hello').
                        strValues.Append(GetLanguageMessage(language, row, strMessage));
                    }
                    strValues.Append(@")");

                    // put it together
                    StringBuilder strSQLValue = new StringBuilder(strSQLFirstPart);
                    strSQLValue.Append(strField);
                    strSQLValue.Append(strValues);

                    ExecNoneQueryToDatabase(strSQLValue.ToString());
                }
                catch (Exception ex)
                {
                    //get next Message string
                    bRet = false;
                }
            }
            // Reached after every row is tried; a row whose insert threw sets bRet false without
            // stopping the loop.
            CloseDataBase(textDBfile);

            return bRet;
        }

        /// <summary>
        /// Get the text message from Install media's database
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public DataTable GetTextDataFromInstallMedia(string databaseName)
		{
            try
            {
                string strSQL1 = "SELECT * ";
                string strSQL2 = "FROM [Messages] ";
                string strSQL3 = "";
                string strSQL4 = "";
                string strSQLString = strSQL1 + strSQL2 + strSQL3 + strSQL4;

                OpenDataBase(databaseName);
			    // If this throws after the open, the close below is skipped and the catch returns
			    // null.
			    DataTable table = GetDataTableFromDatabase(strSQLString);
                CloseDataBase(databaseName);

                return table;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Get a list of supported languages
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool GetSupportedLanguage(string databaseName, out ArrayList list)
        {
            bool bResult = true;
            list = new ArrayList();

            // Only the column layout is needed, so one row is enough.
            string strSQLString = "SELECT TOP 1 * FROM Messages";

            try
            {
                OpenDataBase(databaseName);
                DataTable table = GetDataTableFromDatabase(strSQLString);
                CloseDataBase(databaseName);
                if (table == null)
                    return false;

                int num = table.Rows.Count;

                IEnumerator ie = table.Columns.GetEnumerator();
                while (ie.MoveNext())
                {
                    DataColumn col = ie.Current as DataColumn;
                    // Every other column is taken to be a language name, in table column order,
                    // which the INSERT field list and values list both follow.
                    if (!col.ColumnName.Equals("Message Description") &&
                        !col.ColumnName.Equals("Protected") &&
                        !col.ColumnName.Equals("Text Category"))
                    {
                        list.Add(col.ColumnName);
                    }
                }
                return bResult;
            }
            catch (Exception ex)
            {
                // On failure the caller gets false, with an empty list when the open or query
                // threw.
                mLog.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Cannot get languages : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Get language message from a datarow that has a field called 'LanguageCode'
        /// </summary>
        /// <param name="LanguageCode"></param>
        /// <param name="data"></param>
        private string GetLanguageMessage(string LanguageCode, DataRow data)
        {
            // A null default means an empty value comes back as null.
            return GetLanguageMessage(LanguageCode, data, null);
        }

        /// <summary>
        /// Get language message from a datarow that has a field called 'LanguageCode'
        /// </summary>
        /// <param name="LanguageCode"></param>
        /// <param name="data"></param>
        /// <param name="defaultMsg"></param>
        public string GetLanguageMessage(string LanguageCode, DataRow data, string defaultMsg)
        {
            string quote = "\"";
            string strMessage = null;
            try
            {
                // A missing column throws and lands in the catch as ",null"; a database null gives
                // an empty string and so takes the default.
                strMessage = (data[LanguageCode]).ToString();
                string strDivider = "'";
                // An apostrophe after the first character switches the delimiter to a double
                // quote, so "It's" becomes ,"It's".
                if (strMessage.IndexOf("'") > 0)
                    strDivider = quote;
                if (strMessage == "" || strMessage == null)
                {
                    strMessage = defaultMsg;
                }
                else
                {
                    // Any delimiter inside the text is doubled; Say 'hi' with a leading letter
                    // uses double quotes, while "hi" alone becomes ,'"hi"'.
                    strMessage = "," + strDivider + strMessage.Replace(strDivider, strDivider + strDivider) + strDivider;
                }
            }
            catch
            {
                strMessage = ",null";
            }
            return strMessage;
        }

    }
}
