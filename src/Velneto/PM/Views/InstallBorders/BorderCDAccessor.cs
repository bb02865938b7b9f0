/*
 * Reads and writes the Access-style border databases on a border CD or content folder through the
 * inherited database helpers, and finds such media on the machine. GetBorderListFromDB is the main
 * reader. It pulls the creative catalog (optionally limited to one language), the grouping info
 * table and the message table, then folds the catalog rows into a BorderCollection of border sets,
 * each holding one BorderItem per catalog row. The message methods build SQL text to add, update,
 * look up and delete [Messages] rows, and GetLanguageMess produces each comma-prefixed value
 * literal. The list readers call OpenDataBase and CloseDataBase themselves; the single-message
 * methods and getBorderList call neither. The remaining methods find the drive and name of a
 * border CD, test for marker files and read a configuration list.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects; 
using Velneto.PM.Views.InstallBorders;
using imageobjects = Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for BorderCDAccessor.
	/// </summary>
	public class BorderCDAccessor :  BaseAccessor 
	{
        // Logging object
        private LoggingHelper m_Logger;

        /// <summary>
        /// The double-quote character. DeleteBorderDesFromDisk uses it as the literal delimiter,
        /// and GetLanguageMess uses it when a message contains an apostrophe after its first
        /// character.
        /// </summary>
        private string quote = "\"";

        /// <summary>
        /// Constructor
        /// </summary>
		public BorderCDAccessor() 
		{

            m_Logger = new LoggingHelper("InstallBorders.BorderCDAccessor");
		}

        /// <summary>
        /// Win32 GetDriveType takes a root path such as "E:\" and returns one of the DriveType
        /// values below; FindBorderDriveLetter uses it to keep only removable and CD-ROM drives.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetDriveType")]
        public static extern DriveType GetDriveType(string lpRootPathName);

        /// <summary>
        /// Mirrors the Win32 GetDriveType return codes. The numbers also match System.IO.DriveType
        /// (Unknown 0 through Ram 6), which is why the fallback in FindBorderDriveLetter can cast
        /// one to the other.
        /// </summary>
        public enum DriveType : uint
        {
            DRIVE_UNKNOWN = 0,
            DRIVE_NO_ROOT_DIR = 1,
            DRIVE_REMOVABLE = 2,
            DRIVE_FIXED = 3,
            DRIVE_REMOTE = 4,
            DRIVE_CDROM = 5,
            DRIVE_RAMDISK = 6
        }

        #region SQL string define

        /// <summary>
        /// Adds two computed columns to every catalog row. Jet's Mid is 1-based, so for a Creative
        /// ID of "AB123-2" IDSize is "AB" (first two characters) and IDName is "B123-2" (from the
        /// second character on). GetBorderListFromDB derives a border id from IDName when the link
        /// path can't be used.
        /// </summary>
        static string selectCC = "SELECT * , Mid([Creative ID],1,2) AS [IDSize],  Mid([Creative ID],2) AS [IDName] ";
        static string fromCC = "FROM [Creative Catalog] ";
        /// <summary>
        /// Catalog table name tried first by both list readers, which fall back to [Creative
        /// Catalog] when a probe query against this one reports failure.
        /// </summary>
        static string fromNewCC = "FROM [New Creative Catalog] ";
        /// <summary>
        /// Empty, so appending it leaves the assembled query unchanged.
        /// </summary>
        static string groupbyCC = "";
        /// <summary>
        /// Sorting by Creative ID fixes which row is added first to each set, and that first item
        /// supplies the set's description, category and owner app.
        /// </summary>
        static string orderbyCC = " order by [Creative ID]";
            #endregion

        /// <summary>
        /// Doubles the given quote character inside a text value used in a SQL literal.
        /// </summary>
        private static string EscapeSqlText(string value, string quoteChar)
        {
            // null passes through unchanged; a StringBuilder appends nothing for a null string, so
            // a null value yields an empty literal such as ''.
            if (value == null)
            {
                return null;
            }
            // Doubling is how Jet SQL embeds the delimiter inside a literal: O'Neil with "'"
            // becomes O''Neil. The other quote character is left alone, so the caller must pass
            // the same character it wraps the literal with.
            return value.Replace(quoteChar, quoteChar + quoteChar);
        }

        /// <summary>
        /// Get border list from creative folder CD
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public DataTable GetBorderInfoListFromCD(string databaseName)
        {
            // Only Creative Info rows that have a GroupID are read; GetBorderListFromDB uses them
            // to replace the sort order of grouped items with their Group Index.
            string selectBorderCC = "Select * FROM [Creative Info] WHERE ([Creative info].GroupID Is Not Null)";
            try 
            {
                // The database is opened and closed around the single query. After an exception,
                // the error is logged and null is returned; GetBorderListFromDB tolerates that
                // through its per-item catch.
                OpenDataBase(databaseName);
                DataTable data = GetDataTableFromDatabase(selectBorderCC);
                CloseDataBase(databaseName);
                return data;
            } 
            catch (Exception ex)
            {
                m_Logger.LogErr("Can not read Creative Info mdb file : " + ex.Message);
                return null;
            }
        }        
        /// <summary>
        /// Reads catalog rows for one language plus rows marked 'all'. The database opened in the
        /// probe step stays open for the main query and is closed only in the finally block.
        /// </summary>
        public DataTable GetLanguageBorderListFromCD(string databaseName, string mLang)
        {
            // Probe: executing a plain select against [New Creative Catalog] tells which catalog
            // table this database has. A false result switches to [Creative Catalog], while an
            // exception keeps the new name, so a database lacking both tables fails in the main
            // query and returns null.
            string fromDB = fromNewCC;
            StringBuilder selectBorderCC = new StringBuilder("Select * ");
            selectBorderCC.Append(fromDB);
            bool exesult;
            try
            {
                OpenDataBase(databaseName);
                exesult = ExecNoneQueryToDatabase(selectBorderCC.ToString());
                if (!exesult) fromDB = fromCC;
            }
            catch
            {
                fromDB = fromNewCC;
            }
            try
            {
                //Get Border Install Filter String.
                string filterString = BorderFilterRules.Instance.GetBorderInstallFilterString();

                // The install filter from BorderFilterRules is appended as raw SQL after "and", so
                // it must be a complete boolean condition. When present it replaces the default
                // condition that excludes Sticker-owned creatives.
                m_Logger.LogInfo("GetLanguageBorderListFrom<" + databaseName +"> filter string="+ filterString);
                StringBuilder whereString1 = new StringBuilder();
                if (filterString != null && 0 < filterString.Length)
                {
                    // For mLang "Deutsch" and no filter the final text is: SELECT * , Mid(...)
                    // FROM [New Creative Catalog] where ([Language] = 'Deutsch' or [Language] =
                    // 'all') and  [Owner App] <> 'Sticker'  order by [Creative ID].
                    whereString1.Append("where ([Language] = '");
                    whereString1.Append(EscapeSqlText(mLang, "'"));
                    whereString1.Append("' or [Language] = 'all') and  ");
                    whereString1.Append(filterString);
                }
                else
                {
                    whereString1.Append("where ([Language] = '");
                    whereString1.Append(EscapeSqlText(mLang, "'"));
                    whereString1.Append("' or [Language] = 'all') and  [Owner App] <> 'Sticker' ");
                }
                // The probe text is discarded and the builder is reused for the real query in
                // select, from, where, group-by, order-by order. The pieces carry their own
                // leading or trailing spaces, so reordering or trimming them breaks the SQL.
                selectBorderCC.Clear();
                selectBorderCC.Append(selectCC);
                selectBorderCC.Append(fromDB);
                selectBorderCC.Append(whereString1);
                selectBorderCC.Append(groupbyCC);
                selectBorderCC.Append(orderbyCC);
                DataTable data = GetDataTableFromDatabase(selectBorderCC.ToString());                
                return data;
            }
            catch (Exception ex)
            {
                m_Logger.LogErr("Can not read Border mdb file : " + ex.Message);
                return null;
            }
            finally
            {
                // Runs on success and on failure, pairing the OpenDataBase of the probe step.
                CloseDataBase(databaseName);
            }
        }

        /// <summary>
        /// Reads the whole [Messages] table, one row per message description with a column per
        /// language. GetBorderListFromDB passes its separate text database here.
        /// </summary>
        public DataTable GetBorderDesListFromCD(string databaseName)
        {

            try
            {
                string selectBorderDes = "SELECT * ";
                string fromBorderDes = "FROM [Messages] ";
                string whereBorderDes = "";
                string orderbyBorderDes = "";
                // With the empty where and order parts the query is just "SELECT * FROM [Messages]
                // ". Any exception is logged and gives null.
                string selectBorderCC = selectBorderDes + fromBorderDes + whereBorderDes + orderbyBorderDes;
                OpenDataBase(databaseName);
                DataTable data = GetDataTableFromDatabase(selectBorderCC);
                CloseDataBase(databaseName);
                return data;
            }
            catch (Exception ex)
            {
                m_Logger.LogErr("Can not read Border mdb file : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same probe-and-close pattern as GetLanguageBorderListFromCD but without the language
        /// condition, so rows of every language are returned.
        /// </summary>
        public DataTable GetBorderListFromCD(string databaseName)
        {
            string fromDB = fromNewCC;
            string selectBorderCC = "Select * "+fromDB;
            bool exesult;
            try
            {
                OpenDataBase(databaseName);
                exesult = ExecNoneQueryToDatabase(selectBorderCC);
                if (!exesult) fromDB = fromCC;
            }
            catch
            {
                fromDB = fromNewCC;
            }
            try
            {
                //Get Border Install Filter String.
                string filterString = BorderFilterRules.Instance.GetBorderInstallFilterString();

                string whereString1;
                if (filterString != null && 0 < filterString.Length)
                {
                    whereString1 = " where " + filterString;
                }
                else
                {
                    whereString1 = " where [Owner App] <> 'Sticker' ";
                }
                // With no filter and the old table this gives: SELECT * , Mid(...) FROM [Creative
                // Catalog]  where [Owner App] <> 'Sticker'  order by [Creative ID]. The filter,
                // when present, replaces the Sticker exclusion.
                selectBorderCC = selectCC + fromDB + whereString1 + groupbyCC + orderbyCC;
                DataTable data = GetDataTableFromDatabase(selectBorderCC);
                return data;
            }
            catch (Exception ex)
            {
                m_Logger.LogErr("Can not read Border mdb file : " + ex.Message);
                return null;
            }
            finally
            {
                CloseDataBase(databaseName);
            }
        }

        /// <summary>
        /// Learns the language set from the column layout of [Messages], fetching at most one row.
        /// It returns false when the query yields null or throws, and true otherwise, even with
        /// zero language columns.
        /// </summary>
        public Boolean GetSupportedLanguage(string databaseName, out ArrayList list)
        {
            Boolean retVal = true;
            // Assigned before anything can fail, so callers always get a list, left empty on the
            // early failure paths.
            list = new ArrayList();
            string selectLanguage = "SELECT TOP 1 * FROM Messages";

            try
            {
                this.OpenDataBase(databaseName);

                System.Data.DataTable data = GetDataTableFromDatabase(selectLanguage);

                if (data == null)
                {
                    return false;
                }

                // Every column except Message Description, Protected and Text Category is taken as
                // a language name, in the table's column order.
                foreach (DataColumn col in data.Columns)
                {
                    if (!col.ColumnName.Equals("Message Description") && 
                        !col.ColumnName.Equals("Protected")  &&
                        !col.ColumnName.Equals("Text Category"))
                    {
                        list.Add(col.ColumnName);
                    }
                }
                m_Logger.LogInfo(databaseName + " supports " + list.Count + " languages.");
                return retVal;

            }
            catch (Exception e)
            {
                m_Logger.LogErr("Exception getting supported languages : " + e.Message);
                return false;
            }
            finally
            {
                // Closes the database on every path, including the early return for a null table.
                this.CloseDataBase(databaseName);
            }
        }

        /// <summary>
        /// Add border language message to creative folder DB.  
        /// Two ways add/update
        /// </summary>
        /// <param name="MessageDes"></param>
        /// <param name="LangMessage"></param>
        /// <returns></returns>
        public Boolean AddBorderDesToDisk(string databaseName, string MessageDes, System.Collections.Hashtable LangMessage)
        {
            // Passes no language list and updateIfExist false, so this form always takes the fixed
            // 26-language INSERT path and leaves an existing message untouched.
            return AddBorderDesToDisk(databaseName, MessageDes, LangMessage, null, false);
        }

        /// <summary>
        /// Writes one [Messages] row for MessageDes, with LangMessage mapping language column names
        /// to text. With a systemLanguages list only those columns are written; with null, the
        /// fixed 26 columns are. Unlike the list readers it calls neither OpenDataBase nor
        /// CloseDataBase. Returns the execute result, true without writing when the message exists
        /// and no update was asked, and false when a step throws.
        /// </summary>
        public Boolean AddBorderDesToDisk(string databaseName, string MessageDes, System.Collections.Hashtable LangMessage, ArrayList systemLanguages, Boolean updateIfExist)
        {
            StringBuilder stbSQL = new StringBuilder();
            string strNone = null;

            bool updateMessage = false;
            //Check border language message exist in DB
            try
            {
                // Existence check. A null table means the lookup threw and was logged; the method
                // then returns true without writing anything.
                DataTable dt = GetBorderDesFromDisk(databaseName, MessageDes);

                if (dt == null)
                {
                    return true;
                }
                else if (dt.Rows.Count != 0)
                {
                    if (updateIfExist)
                    {
                        updateMessage = true;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "error while checking border language message from DB (" + MessageDes + ") : " + ex.Message);
                return false;
            }

            // strNone is the English - US value as a ready SQL literal: GetLanguageMess returns a
            // comma-prefixed literal and Substring(1) drops the comma. With {"English - US":
            // "Happy Birthday"} it is 'Happy Birthday'; with no English text it is null. As the
            // default it fills languages whose stored text is an empty string. A missing key still
            // gives null, because GetLanguageMess ends in its catch.
            strNone = GetLanguageMess("English - US", LangMessage).Substring(1);


            if (systemLanguages != null)
            {
                //Border message supports language requested
                try
                {
                    Boolean result = false;
                    if (updateMessage)
                    {
                        // Update form: UPDATE [Messages] SET  [Deutsch]= 'Text', [Français]= null
                        // WHERE [Message Description] = 'Desc'. Each value comes from
                        // GetLanguageMess with its leading comma removed, and each column name
                        // from systemLanguages is put in brackets as given.
                        string sqlLangUpdate = "UPDATE [Messages] ";
                        StringBuilder addLanguageDes = new StringBuilder("SET ");
                        string whereDesUpdate = " WHERE [Message Description] = '" + EscapeSqlText(MessageDes, "'") + "'";

                        foreach (string strLanguageCode in systemLanguages)
                        {
                            string languageValue = GetLanguageMess(strLanguageCode, LangMessage, strNone).Substring(1);
                            addLanguageDes.Append(" [");
                            addLanguageDes.Append(strLanguageCode);
                            addLanguageDes.Append("]= ");
                            addLanguageDes.Append(languageValue);
                            addLanguageDes.Append(",");
                        }

                        // Every assignment is followed by a comma, so the last one is stripped to
                        // keep the SET list valid. TrimEnd would remove several, but only one is
                        // ever there.
                        if (addLanguageDes.ToString().EndsWith(","))
                        {
                            string addLanguageDesStr = addLanguageDes.ToString().TrimEnd(",".ToCharArray());
                            addLanguageDes.Clear();
                            addLanguageDes.Append(addLanguageDesStr);
                        }

                        stbSQL.Append(sqlLangUpdate);
                        stbSQL.Append(addLanguageDes);
                        stbSQL.Append(whereDesUpdate);
                    }
                    else
                    {
                        StringBuilder addLanguagesStr;
                        StringBuilder addLanguageksStr;

                        // Insert form. The column list and the VALUES list are both built by
                        // iterating systemLanguages, so they keep the same order and count, and
                        // GetLanguageMess's leading comma separates each value. With ["Deutsch"]:
                        // INSERT INTO [Messages] ([Message Description] ,[Deutsch]) VALUES
                        // ("Desc",'Text').
                        string sqlLangBase64 = "INSERT INTO [Messages] ";

                        //each language in our arraylist of supported languages..check the dictionary
                        //and add the correct name\message pair
                        addLanguageksStr = new StringBuilder("([Message Description] ");
                        foreach (string strLanguageCode in systemLanguages)
                        {
                            addLanguageksStr.Append(",[");
                            addLanguageksStr.Append(strLanguageCode);
                            addLanguageksStr.Append("]");
                        }
                        addLanguageksStr.Append(")");

                        // The description is delimited with double quotes here, so EscapeSqlText
                        // doubles double quotes, unlike the single-quoted WHERE of the update
                        // form.
                        addLanguagesStr = new StringBuilder(" VALUES (\"" + EscapeSqlText(MessageDes, "\"") + "\"");
                        foreach (string strLanguageCode in systemLanguages)
                        {
                            addLanguagesStr.Append(GetLanguageMess(strLanguageCode, LangMessage, strNone));
                        }
                        addLanguagesStr.Append(")");

                        stbSQL.Clear();
                        stbSQL.Append(sqlLangBase64);
                        stbSQL.Append(addLanguageksStr);
                        stbSQL.Append(addLanguagesStr);
                    }

                    // Runs the single built statement; its boolean result is returned as is.
                    result = ExecNoneQueryToDatabase(stbSQL.ToString());
                    return result;
                }
                catch (Exception ex)
                {
                    m_Logger.LogErr("Can not add SYSTEM SUPPORTED border language message to DB (" + MessageDes + ") : " + ex.Message);
                    return false;
                }

            }
            else
            {
                //Border message supports ALL languages
                try
                {
                    string sqlLangAll = "INSERT INTO [Messages] ";
                    string sqlLangUpdate = "REPLACE INTO [Messages] ";
                    // The 26 columns here and the 26 appends below are matched by position.
                    // Adding, removing or reordering a language must change both lists in the same
                    // way.
                    string addLanguagesStr = "([Message Description],[English - US],[English - UK],[Español],[Français],[Português],[Deutsch],[Italiano],[Nederlands],[Korean],[Chinese - Simplified],[Greek],[Danish],[Finnish],[Norwegian],[Swedish],[Japanese],[Português - Brazilian],[Turkish],[Russian],[Polish],[Thai],[Czech],[Chinese - Traditional],[Malay],[Hungarian],[Arabic]) ";
                    StringBuilder whereDesBase64 = new StringBuilder("VALUES (\"" + EscapeSqlText(MessageDes, "\"") + "\"");

                    //if languages message dictionary doesn't contain the key
                    //then the message is null
                    whereDesBase64.Append(GetLanguageMess("English - US", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("English - UK", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Español", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Français", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Português", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Deutsch", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Italiano", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Nederlands", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Korean", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Chinese - Simplified", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Greek", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Danish", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Finnish", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Norwegian", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Swedish", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Japanese", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Português - Brazilian", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Turkish", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Russian", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Polish", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Thai", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Czech", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Chinese - Traditional", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Malay", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Hungarian", LangMessage, strNone));
                    whereDesBase64.Append(GetLanguageMess("Arabic", LangMessage, strNone));
                    whereDesBase64.Append(")");

                    /** It can happen when the user presses pasteover and the
                    message exists already, so then we just want to REPLACE
                    the current message
                    */
                    if (updateMessage)
                    {
                        // The update form swaps INSERT INTO for REPLACE INTO with the same column
                        // and value text. It is reached only through the five-argument overload
                        // with updateIfExist true and a null language list.
                        stbSQL.Clear();
                        stbSQL.Append(sqlLangUpdate);
                        stbSQL.Append(addLanguagesStr);
                        // The cast selects Append(object), which appends the builder's current
                        // text through ToString.
                        stbSQL.Append((object)whereDesBase64);
                    }
                    else
                    {
                        stbSQL.Clear();
                        stbSQL.Append(sqlLangAll);
                        stbSQL.Append(addLanguagesStr);
                        stbSQL.Append((object)whereDesBase64);
                    }

                    Boolean result = ExecNoneQueryToDatabase(stbSQL.ToString());
                    return result;
                }
                catch (Exception ex)
                {
                    m_Logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not add border language message to DB (" + MessageDes + ") : " + ex.Message);
                    return false;
                }
            }
        }



        /// <summary>
        /// Delete border language message from creative folder DB.
        /// </summary>
        /// <param name="MessageDes"></param>
        /// <returns></returns>
        public Boolean DeleteBorderDesFromDisk(string databaseName, string MessageDes)
        {
            // Deletes every [Messages] row whose description equals MessageDes, written as a
            // double-quoted literal with embedded double quotes doubled. It calls neither
            // OpenDataBase nor CloseDataBase. Returns the execute result, or false after logging
            // an exception.
            try
            {
                string sqlLang = "DELETE FROM [Messages] ";
                string whereDes = "WHERE [Message Description] = " + quote + EscapeSqlText(MessageDes, quote) + quote;
                string sqlDes = sqlLang+whereDes;
                Boolean result = ExecNoneQueryToDatabase(sqlDes);
                return result;
            }
            catch (Exception ex)
            {
                m_Logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not delete border language message from DB (" + MessageDes + ") : " + ex.Message);
                return false;
            }
        }

        //Get one language message from LangMessage(Hashtable collection), return "," + ""
        public string GetLanguageMess(string LanguageCode, Hashtable LangMessage)
        {
            // With no default, a stored empty string becomes null.
            return GetLanguageMess(LanguageCode, LangMessage, null);
        }
        /// <summary>
        /// Turns LangMessage[LanguageCode] into a SQL value prefixed with a comma, ready to follow
        /// another value in a VALUES list. Non-empty text is quoted and escaped. Empty text becomes
        /// the default, which must already be a literal, or null. A missing key or a null table
        /// throws inside and yields ",null".
        /// </summary>
        public string GetLanguageMess(string LanguageCode, Hashtable LangMessage, string defaultMsg)
        {
            string getMess = null;

            try
            {
                getMess = LangMessage[LanguageCode].ToString();
                string quoteTag = "'";

                // An apostrophe after the first character switches the delimiter to a double
                // quote: Mom's becomes ,"Mom's". Text starting with an apostrophe keeps single
                // quotes and EscapeSqlText doubles it, so 'Tis becomes ,'''Tis'. Either way the
                // chosen delimiter is escaped inside the text.
                if (getMess.IndexOf("'") > 0)
                {
                    quoteTag = quote;
                }

                if ((getMess == "") || (getMess == null))
                {
                    getMess = ("," + (string.IsNullOrEmpty(defaultMsg) ? "null" : defaultMsg));
                }
                else
                {
                    getMess = ("," + quoteTag + EscapeSqlText(getMess, quoteTag) + quoteTag);
                }
            }
            catch
            {
                getMess = (",null");
            }
            return getMess;
        }

        /// <summary>
        /// Get one line border message from creative folder DB.
        /// </summary>
        /// <param name="MessageDes"></param>
        /// <returns></returns>
        public DataTable GetBorderDesFromDisk(string databaseName, string MessageDes)
        {
            // Returns the [Messages] rows whose description equals MessageDes, as a double-quoted
            // literal. The result is a table, possibly with no rows, or null after a logged
            // exception; AddBorderDesToDisk tells "absent" from "lookup failed" by that
            // difference. It does not call OpenDataBase.
            try
            {
                string sqlLang = "SELECT * ";
                string whereLang = "FROM [Messages] ";

                String quoteTag = "\"";
                StringBuilder addDesStr = new StringBuilder("WHERE [Message Description] = ");
                addDesStr.Append(quoteTag);
                addDesStr.Append(EscapeSqlText(MessageDes, quoteTag));
                addDesStr.Append(quoteTag);
                StringBuilder sqlDes = new StringBuilder(sqlLang);
                sqlDes.Append(whereLang);
                sqlDes.Append(addDesStr);

                DataTable data = GetDataTableFromDatabase(sqlDes.ToString());
                return data;
            }
            catch (Exception ex)
            {
                m_Logger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not get border language message from DB (" + MessageDes + ") : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get Border List from DB
        /// </summary>
        /// <param name="mdbFile"> database name </param>
        /// <param name="BorderCDCollection"> Border collection </param>
        /// <returns></returns>
        public void GetBorderListFromDB(string mdbFile, string mdbTextFile, BorderCollection BorderCDCollection)
        {
            // Loads every language, since a null mLang selects GetBorderListFromCD.
            GetBorderListFromDB(mdbFile, mdbTextFile, BorderCDCollection, null);
        }
        /// <summary>
        /// Fills BorderCDCollection from the catalog in mdbFile and the messages in mdbTextFile; a
        /// non-null mLang keeps only rows for mLang or 'all'. The three readers each open and close
        /// their own database, so all queries finish before any row is processed. A border id
        /// already in the collection gets no new set, but this catalog's items for it are still
        /// added to the existing set.
        /// </summary>
        public void GetBorderListFromDB(string mdbFile, string mdbTextFile, BorderCollection BorderCDCollection, string mLang)
        {
            int SeperatorIndex, lastSeperatorIndex;
            System.Data.DataTable dtBorder;
            if (mLang != null)
            {
                dtBorder = GetLanguageBorderListFromCD(mdbFile, mLang);
            }
            else
            {
                dtBorder = GetBorderListFromCD(mdbFile);
            }

            System.Data.DataTable dtBInfo = GetBorderInfoListFromCD(mdbFile);


            // get message
            System.Data.DataTable dtMessage = GetBorderDesListFromCD(mdbTextFile);

            // Any exception from here on ends the load silently, including one from a null catalog
            // or message table. Sets and items added up to that point stay in the collection.
            try
            {
                //get border sets colection
                BorderBase borderCD;
                string strBorderId = null;
                bool isContained = false;

                // First pass: one BorderBase per distinct border id, named after the Creative Name
                // of the first row with that id. The duplicate check is a linear scan over the
                // collection.
                foreach (System.Data.DataRow drUnBorder in dtBorder.Rows)
                {
                    isContained = false;
                    // The id comes from the file name in Link to Creative Folder: the text after
                    // the last backslash, minus its first character and its extension. For
                    // "D:\Frames\F1234.bdr" the backslash is at 9 and the dot at 15, so
                    // Substring(11, 4) gives "1234". Without a backslash the start is 0 and two
                    // characters are skipped; without a dot the name runs to the end.
                    strBorderId = drUnBorder["Link to Creative Folder"].ToString();
                    SeperatorIndex = strBorderId.LastIndexOf("\\");
                    if (SeperatorIndex < 0)
                    {
                        SeperatorIndex = 0;
                    }
                    lastSeperatorIndex = strBorderId.LastIndexOf(".");

                    //border id without extension
                    if (lastSeperatorIndex < 0)
                    {
                        lastSeperatorIndex = strBorderId.Length;
                    }

                    // A dot found only before the last backslash puts lastSeperatorIndex below
                    // SeperatorIndex, so the id is taken from IDName instead: the part before the
                    // first '-', minus its first character. Creative ID "AB123-2" gives IDName
                    // "B123-2", then "B123", then "123". An empty link gives Substring(2, -2),
                    // which throws and ends the load.
                    if (SeperatorIndex > lastSeperatorIndex)
                    {
                        strBorderId = drUnBorder["IDName"].ToString();
                        strBorderId = strBorderId.Split('-')[0];
                        strBorderId = strBorderId.Substring(1);
                    }
                    else
                    {
                        strBorderId = strBorderId.Substring(SeperatorIndex + 2, lastSeperatorIndex - SeperatorIndex - 2);
                    }

                    //check if the border is already in the list
                    foreach (BorderBase border in BorderCDCollection)
                    {
                        if (border.ID == strBorderId)
                        {
                            isContained = true;
                            break;
                        }
                    }

                    //if not , create a new node
                    if (!isContained)
                    {
                        borderCD = new BorderBase();
                        borderCD.ID = strBorderId;
                        borderCD.Name = drUnBorder["Creative Name"].ToString();
                        BorderCDCollection.Add(borderCD);
                    }

                }

                // generate/create border copies collection in border set
               {
                   {
                        {
                        // Second pass: every catalog row becomes one BorderItem attached to the
                        // set with the matching id. The id is derived by the same rules as in the
                        // first pass; both copies must stay identical, or an item whose id finds
                        // no set is dropped. The extra braces around this loop only open empty
                        // scopes.
                        foreach (System.Data.DataRow drSub in dtBorder.Rows)
                            {
                                BorderItem bdSub = new BorderItem();
                                strBorderId = drSub["Link to Creative Folder"].ToString();
                                SeperatorIndex = strBorderId.LastIndexOf("\\");
                                if (SeperatorIndex < 0)
                                {
                                    SeperatorIndex = 0;
                                }

                                lastSeperatorIndex = strBorderId.LastIndexOf(".");
                                //border id without extension
                                if (lastSeperatorIndex < 0)
                                {
                                    lastSeperatorIndex = strBorderId.Length;
                                }
                                if (SeperatorIndex > lastSeperatorIndex)
                                {
                                    strBorderId = drSub["IDName"].ToString();
                                    strBorderId = strBorderId.Split('-')[0];
                                    strBorderId = strBorderId.Substring(1);
                                }
                                else
                                {
                                    strBorderId = strBorderId.Substring(SeperatorIndex + 2, lastSeperatorIndex - SeperatorIndex - 2);
                                }

                                bdSub.CreativeID = drSub["Creative ID"].ToString();
                                bdSub.Language = drSub["Language"].ToString();
                                bdSub.OwnerApp = drSub["Owner App"].ToString();
                                bdSub.InstgalbeViapp = drSub["Installer App"].ToString();
                                bdSub.MinimumAspectRatio = drSub["Minimum Aspect Ratio"].ToString();
                                bdSub.MaximumAspectRatio = drSub["Maximum Aspect Ratio"].ToString();
                                bdSub.Enabled = drSub["Enabled"].ToString();
                                bdSub.CreativeType = drSub["Creative Type"].ToString();
                                bdSub.CreativeName = drSub["Creative Name"].ToString();
                                bdSub.CategoryName = drSub["Category Name"].ToString();
                                bdSub.SortOrder = drSub["Sort Order"].ToString();
                                bdSub.LinktoCreativeFolder = drSub["Link to Creative Folder"].ToString();
                                // Relocates the link under the catalog's folder. The first two
                                // characters of the link are dropped, the folder of mdbFile
                                // (without its trailing separator) is prefixed, and backslashes
                                // become the platform separator. mdbFile "E:\CD\Catalog.mdb" with
                                // link "D:\Frames\F1234.bdr" gives "E:\CD\Frames\F1234.bdr". An
                                // mdbFile with no separator makes LastIndexOf return -1 and
                                // Substring throw.
                                bdSub.LinktoCreativeFolder = (mdbFile.Substring(0, mdbFile.LastIndexOf(Path.DirectorySeparatorChar)) + bdSub.LinktoCreativeFolder.Substring(2, bdSub.LinktoCreativeFolder.Length - 2)).Replace('\\', Path.DirectorySeparatorChar);
                                #region New
                                // Items with a matching Creative Info row take that row's Group
                                // Index as Sort Order; if several rows match, the last one wins. A
                                // catalog without HoleCount or GroupID, or a null info table,
                                // lands in the catch, which sets one hole, no group and the row's
                                // own Sort Order.
                                try
                                {
                                    ///For multi-hole borders,the hole count and groupID.
                                    bdSub.HoleCount = drSub["HoleCount"].ToString();
                                    bdSub.GroupID = drSub["GroupID"].ToString();
                                    foreach (DataRow drInfo in dtBInfo.Rows)
                                    {
                                        string InfoCreativeID = drInfo["Creative ID"].ToString();
                                        if (bdSub.CreativeID == InfoCreativeID)
                                        {
                                            bdSub.SortOrder = drInfo["Group Index"].ToString();
                                        }
                                    }
                                }
                                catch
                                {
                                    bdSub.HoleCount = "1";
                                    bdSub.GroupID = null;
                                    bdSub.SortOrder = drSub["Sort Order"].ToString();
                                }
                                try
                                {
                                    // Virtual is compared as text, so only "True" (a boolean
                                    // column's ToString) sets 1. If any of these three columns is
                                    // missing, the empty catch skips the rest and leaves those
                                    // fields as they were.
                                    if( drSub["Virtual"].ToString().Equals("True"))
                                    {
                                        bdSub.isVirtual = 1;
                                    }
                                    else
                                    {
                                        bdSub.isVirtual = 0;
                                    }
                                    bdSub.PriceableItemID =  drSub["PriceableItemID"].ToString();
                                    bdSub.Destination = drSub["Destination"].ToString();
                                }
                                catch
                                {
                                }
                                #endregion

                                //generage message for border
                                foreach (DataRow drMessage in dtMessage.Rows)
                                {
                                    // The first message row whose description or English - US text
                                    // equals the item's Creative Name fills LangMessage. Every
                                    // column of the message table, including the non-language
                                    // ones, is added under its column name. Items with no matching
                                    // row add nothing here.
                                    if (bdSub.CreativeName == drMessage["Message Description"].ToString() || bdSub.CreativeName == drMessage["English - US"].ToString())
                                    {
                                        foreach (DataColumn myColumn in dtMessage.Columns)
                                        {
                                            // SafeStringRead's fallback is the literal text
                                            // "English - US", used only if reading the column
                                            // throws.
                                            bdSub.LangMessage.Add(myColumn.ColumnName, SafeStringRead(drMessage, myColumn.ColumnName, "English - US"));
                                        }
                                        break;
                                    }
                                }

                                // Message is the entry stored under the primary language's column
                                // name (Languages.Primary), or "" when that name is not among the
                                // entries.
                                bdSub.Message = GetDesTextFromLangMessage(bdSub.LangMessage);


                                //Add boder copy (bdSub) to border set ( border)
                                foreach (BorderBase border in BorderCDCollection)
                                {
                                    // The item joins the first set with a matching id, and the
                                    // break stops the scan there.
                                    if (border.ID == strBorderId)
                                    {
                                        border.AddItem(bdSub);

                                        //Use first border copy properities as border
                                        if (border.SubBorders.Count == 1)
                                        {
                                            // Only when this item is the set's first (SubBorders
                                            // count 1 after adding) do its message, category and
                                            // owner app become the set's; an owner app of "PM2000"
                                            // is shown as "Border Print". Items added to a set
                                            // that already had some change none of these.
                                            border.OriginalQuantity = 0;
                                            border.Description = bdSub.Message;
                                            border.Category = bdSub.CategoryName;
                                            border.OwnerApp = bdSub.OwnerApp;
                                            if (border.OwnerApp == "PM2000")
                                            {
                                                border.OwnerApp = "Border Print";
                                            }

                                            //Preview path
                                            SeperatorIndex = bdSub.LinktoCreativeFolder.LastIndexOf(Path.DirectorySeparatorChar);
                                            // If the relocated link has no separator, or one only
                                            // at index 0, the start is its length and the copied
                                            // tail is empty, so the result is link + ".101".
                                            if (SeperatorIndex <= 0)
                                            {
                                                SeperatorIndex = bdSub.LinktoCreativeFolder.Length;
                                            }
                                            // Treats the link as a folder holding a file named
                                            // after its own last segment plus ".101":
                                            // "E:\CD\Frames\F1234.bdr" gives
                                            // "E:\CD\Frames\F1234.bdr\F1234.bdr.101".
                                            border.ThumbnailPath = bdSub.LinktoCreativeFolder + bdSub.LinktoCreativeFolder.Substring(SeperatorIndex, bdSub.LinktoCreativeFolder.Length - SeperatorIndex) + ".101";
                                        }
                                    break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Linear search comparing each key's text with Languages.Primary; returns that entry's
        /// value text, or "" if there is none.
        /// </summary>
        private string GetDesTextFromLangMessage(Hashtable _LangMessage)
        {
            foreach (DictionaryEntry mess in _LangMessage)
            {
                if (mess.Key.ToString() == Velneto.RetailPlatform.Media.Languages.Primary)
                {
                    return mess.Value.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the column's text, or defVal when reading throws, as it does for a column name
        /// the row's table lacks.
        /// </summary>
        private string SafeStringRead(DataRow dr, string seg, string defVal)
        {
            try
            {
                return dr[seg].ToString();
            }
            catch (Exception)
            {
                return defVal;
            }
        }

        /// <summary>
        /// Find border CD drive letter "F" / "G"
        /// </summary>
        /// <returns></returns>
        public string FindBorderDriveLetter()
        {
            // Scans drives in the order GetLogicalDrives reports them and returns the root, such
            // as "F:\", of the first removable or CD-ROM drive with the border CD file at its
            // root. Returns null when no drive qualifies; the loop stops at the first hit.
            string driveLetter = null;
            bool isExist = false;
            string BorderCDFile = BorderInstanceObject.getBorderCDFile();
            string[] logicalDrives = System.IO.Directory.GetLogicalDrives();
            int driveOKnumber = 0;

            for (int i = 0; i < logicalDrives.Length && !isExist; i++)
            {
                DirectoryInfo dr = new DirectoryInfo(logicalDrives[i]);
                DriveType drivetype;
                // DirectoryInfo.ToString gives back the root string as passed. A P/Invoke with a
                // missing library or entry point throws DllNotFoundException or
                // EntryPointNotFoundException, both derived from TypeLoadException, so this catch
                // covers them.
                try { drivetype = GetDriveType(dr.ToString()); }
                catch (TypeLoadException) { drivetype = (DriveType)(uint)new DriveInfo(logicalDrives[i]).DriveType; } // no kernel32 (Mono): DriveInfo's type, same values
                if ((DriveType.DRIVE_REMOVABLE == drivetype) || (DriveType.DRIVE_CDROM == drivetype))
                {
                    // File.Exists returns false instead of throwing for a drive without media, so
                    // empty drives are just skipped.
                    if (System.IO.File.Exists(logicalDrives[i] + BorderCDFile))
                    {
                        driveLetter = logicalDrives[i];
                        driveOKnumber++;
                        isExist = true;
                    }
                }
            }
            return driveLetter;
        }

        /// <summary>
        ///  Reading the border file from CD-ROM to find the Border name 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string FindBorderName(string path)
        {
            return FindBorderName(path, false);
        }
        /// <summary>
        /// Returns the border name read from the border CD file under path, or "" when the file is
        /// absent or reading throws. newContent selects the content-style ID line instead of the CD
        /// one. path is concatenated directly, so it must end with a separator, as the drive roots
        /// from FindBorderDriveLetter do.
        /// </summary>
        public string FindBorderName(string path, bool newContent)
        {
            string foundbordername = "";

            try
            {
                //Select border file and border file ID.
                string BorderCDFile = BorderInstanceObject.getBorderCDFile();
                string BorderCDFileID;
                if (newContent)
                {
                    BorderCDFileID = BorderInstanceObject.getBorderContentFileID();
                }
                else
                {
                    BorderCDFileID = BorderInstanceObject.getBorderCDFileID();
                }
                

                BorderCDFile = path + BorderCDFile;
                if (System.IO.File.Exists(BorderCDFile))
                {
                    // reading the border name from the border file
                    foundbordername = FindBorderNameFromFile(BorderCDFile, BorderCDFileID);
                }
                return foundbordername;
            }
            catch (Exception ex)
             {               
                m_Logger.LogErr("Can not read border CD name from file : " + ex.Message);
                return "";
            }
        }
        /// <summary>
        /// Returns the line after the first line equal to BorderCDFileID, ignoring case: for lines
        /// A, ID, Name it returns Name. With no matching line it returns the last line of the file.
        /// A match on the last line returns the matching line itself, because the next ReadLine
        /// yields null and the fallback below applies. An empty or unopenable file gives "".
        /// </summary>
        public string FindBorderNameFromFile (string BorderCDFile, string BorderCDFileID)
        {
            StreamReader sR = null;
            String sLine = "";
            String sLinet = null;

            try
            {
                sR = new StreamReader(BorderCDFile);
                // Peek returns -1 at the end of the stream, so lines are read until a match or the
                // end.
                while (sR.Peek() > -1)
                {
                    sLine = sR.ReadLine();
                    // Upper-casing both sides makes the comparison case-insensitive under the
                    // current culture.
                    if (sLine.ToUpper().Equals(BorderCDFileID.ToUpper()))
                    {
                        sLinet = sR.ReadLine();
                        break;
                    }
                    else
                    {
                        sLinet = sLine;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (sR != null)
                {
                    sR.Close();
                }
            }

            if (sLinet == null)
            {
                sLinet = sLine;
            }
            return sLinet;
        }

        /// <summary>
        /// True when the content database file exists under DBpath. DBpath is concatenated as is,
        /// so it must end with whatever separator the file name needs.
        /// </summary>
        public bool IsBorderContentStyleCD(string DBpath)
        {
            bool IsBorderContentStyle = false;
            string DBPathFile = DBpath + BorderInstanceObject.getBorderContentDBFile();
            if (System.IO.File.Exists(DBPathFile))
            {
                IsBorderContentStyle = true;
            }
            return IsBorderContentStyle;
        }

        /// <summary>
        /// Same existence test for the thermal CD database file. The two checks are independent, so
        /// both can be true for one path.
        /// </summary>
        public bool IsBorderOldStyleCD(string DBpath)
        {
            bool IsBorderContentStyle = false;
            string DBPathFile = DBpath + BorderInstanceObject.getBorderThermalCDDbFile();
            if (System.IO.File.Exists(DBPathFile))
            {
                IsBorderContentStyle = true;
            }
            return IsBorderContentStyle;
        }

        /// <summary>
        /// Get Border Content Delete File(Content.dlt) from CD
        /// </summary>
        /// <param name="DBpath"></param>
        /// <returns></returns>
        public string getBorderContentDeleteFile(string DBpath)
        {
            // Returns the full path of the content delete file under DBpath, or null when it does
            // not exist there.
            string deleteFile = null;
            string DBPathFile = DBpath + BorderInstanceObject.getBorderContentDeleteFile();
            if (System.IO.File.Exists(DBPathFile))
            {
                deleteFile = DBPathFile;
            }
            return deleteFile;
        }

        /// <summary>
        /// A border CD the kiosk no longer installs: its name stands in the ';'-separated list of the border CD
        /// settings (Borders\BorderCDSetting, ObsoleteBorders).
        /// </summary>
        public bool IsBorderObsolete(string borderName)
        {
            // A null or empty name is never obsolete.
            if (String.IsNullOrEmpty(borderName))
            {
                return false;
            }
            // When the setting is absent, the default "" splits into one empty entry, which
            // matches no name with visible characters.
            string obsolete = Cfg.GetString(@"Borders\BorderCDSetting", "ObsoleteBorders", "");
            foreach (string name in obsolete.Split(';'))
            {
                // Entries and the name are trimmed and compared ordinally without case, so a
                // setting of "Spring; Winter" matches "winter".
                if (name.Trim().Equals(borderName.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// After borders of a CD were installed: the border module is updated, so the screens that list borders
        /// see the new ones (as after a deletion, InstallBorderObject).
        /// </summary>
        public void ExecutePostBorderInstallActions(string borderName)
        {
            bool reboot;
            m_Logger.LogInfo("Post border install actions for '" + borderName + "'");
            // Asks the module manager to update the border module type; borderName is only used in
            // the log line.
            Velneto.RetailPlatform.ModuleMgmt.ModuleMgr.Update(Velneto.PM.ModuleSupport.BorderModule.BorderModule.MY_TYPE, out reboot);
        }

        /// <summary>
        /// Get Border table from border database by query.
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable getBorderList(string sql)
        {
            // Runs the caller's SQL unchanged and calls neither OpenDataBase nor CloseDataBase,
            // unlike the list readers.
            return GetDataTableFromDatabase(sql);
        }
    }
}
