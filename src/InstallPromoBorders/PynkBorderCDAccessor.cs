/*
 * Reads border data from an Access-style database and writes localized border descriptions into
 * its Messages table, using the open, close, query and execute helpers inherited from
 * BorderCDAccessor. GetExtraBorderInfo returns every row of the [New Creative Catalog] table, or
 * null when reading fails. AddMetricBorderDesToDisk first asks the base class for the description;
 * if that check throws, it logs and returns false. Otherwise it builds one INSERT whose language
 * columns come either from a caller-supplied list or from a fixed set of 26 languages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Velneto.PM.Views.InstallBorders;
using Velneto.RetailPlatform.Logging;



namespace InstallPromoBorders
{
	/// <summary>
	/// Adds catalog reading and Messages inserts on top of the shared database access in
	/// BorderCDAccessor.
	/// </summary>
	public class PynkBorderCDAccessor : BorderCDAccessor
	{
		private LoggingHelper _log;
		private const string FromEasyFitTable = "FROM [New Creative Catalog] ";

		public PynkBorderCDAccessor() :
            base()
		{
			_log = new LoggingHelper("EasyFitBorderCDAccessor");
		}

		/// <summary>
		/// Opens the named database, loads all catalog rows and closes it again; any exception is
		/// logged and the method returns null instead of a table.
		/// </summary>
		public DataTable GetExtraBorderInfo(string databaseName)
		{
			DataTable dataFromDatabase = null;
			string queryString = "Select * FROM [New Creative Catalog] ";
			try
			{
				this.OpenDataBase(databaseName);
				dataFromDatabase = base.GetDataTableFromDatabase(queryString);
				this.CloseDataBase(databaseName);
			}
			catch (Exception ex)
			{
				 _log.LogErr("Can not read EasyFit Border mdb file : " + ex.Message);
			}
			return dataFromDatabase;
		}

		/// <summary>
        /// Create Border description in Messages table
        /// </summary>
        /// <param name="databaseName">Messages.mdb full name</param>
        /// <param name="MessageDes">border description</param>
        /// <param name="LangMessage">language messsage hash table</param>
        /// <returns></returns>
        public bool AddMetricBorderDesToDisk(String databaseName, String MessageDes, Hashtable LangMessage)
        {
            // Passing null for the language list makes the four-argument overload use its fixed
            // column list.
            return AddMetricBorderDesToDisk(databaseName, MessageDes, LangMessage, null);
        }
        /// <summary>
        /// Returns true when the lookup yields a null table (no insert is made) or when the insert
        /// succeeds. It returns false when the lookup throws or the insert fails.
        /// </summary>
        public bool AddMetricBorderDesToDisk(String databaseName, String MessageDes, Hashtable LangMessage, ArrayList systemLanguages)
        {
            StringBuilder sqlCmd = new StringBuilder();

            try
            {
                // This check runs before any SQL is built, so a failing lookup stops the method
                // before anything is written.
                DataTable gDT = base.GetBorderDesFromDisk(databaseName, MessageDes);
                if (gDT == null)
                {
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "error while checking border language message from DB (" + MessageDes + ") : " + ex.Message);
                return false;
            }

            // The US English text is looked up once and passed as the fallback argument for every
            // language column below.
            string defaultMess = GetLanguageMess("English - US", LangMessage);

            if (systemLanguages != null)
            {
                try
                {
                    string prefix = "INSERT INTO [Messages] ";
                    StringBuilder columnNameString = new StringBuilder("([Message Description] ");
                    // The column list and the value list each enumerate the same ArrayList from
                    // the start, so columns and values stay in the same order. For example,
                    // ["Deutsch","Thai"] gives ([Message Description] ,[Deutsch],[Thai]).
                    IEnumerator Iter = systemLanguages.GetEnumerator();
                    string language = null;
                    while (Iter.MoveNext())
                    {
                        // An item that is not a string becomes null here, and appending null adds
                        // nothing, which leaves an empty bracket pair in the column list.
                        language = Iter.Current as String;
                        columnNameString.Append(",[");
                        columnNameString.Append(language);
                        columnNameString.Append("]");
                    }
                    columnNameString.Append(")");

                    StringBuilder valueString = new StringBuilder(" VALUES (\"");
                    // Double quotes inside the description are doubled before it is wrapped in
                    // quotes, so ab"c is written as "ab""c". A null description appends nothing
                    // and is stored as an empty quoted string.
                    valueString.Append(MessageDes == null ? null : MessageDes.Replace("\"", "\"\"")); valueString.Append("\"");

                    Iter = systemLanguages.GetEnumerator();
                    String messageString = null;
                    while (Iter.MoveNext())
                    {
                        language = Iter.Current as String;

                        messageString = GetLanguageMess(language, LangMessage, defaultMess);

                        // No comma is added here, so any separator and quoting between values
                        // comes from the text GetLanguageMess returns.
                        valueString.Append(messageString);
                    }
                    valueString.Append(")");


                    sqlCmd.Append(prefix);
                    sqlCmd.Append(columnNameString);
                    sqlCmd.Append(valueString);
                    // The statement is prefix, then columns, then values, and the result of the
                    // base-class execute call is returned as is.
                    bool rtnValue = base.ExecNoneQueryToDatabase(sqlCmd.ToString());

                    return rtnValue;
                }
                catch (Exception ex)
                {
                    _log.LogErr("Can not add SYSTEM SUPPORTED border language message to DB (" + MessageDes + ") : " + ex.Message);
                    return false;
                }
            }
            else
            {
                try
                {
                    string prefix = "INSERT INTO [Messages] ";
                    // This lists 27 columns: the description followed by 26 language names. The
                    // appends below must follow exactly this order.
                    string columnNameString = "([Message Description],[English - US],[English - UK],[Español],[Français],[Português],[Deutsch],[Italiano],[Nederlands],[Korean],[Chinese - Simplified],[Greek],[Danish],[Finnish],[Norwegian],[Swedish],[Japanese],[Português - Brazilian],[Turkish],[Russian],[Polish],[Thai],[Czech],[Chinese - Traditional],[Malay],[Hungarian],[Arabic]) ";

                    StringBuilder valueString = new StringBuilder("VALUES (\"");
                    // The description is quoted the same way as in the list-driven branch.
                    valueString.Append(MessageDes == null ? null : MessageDes.Replace("\"", "\"\"")); valueString.Append("\"");
                    // Each language is looked up by the same name as its column, in column order,
                    // and uses the US English text as its fallback.
                    valueString.Append(GetLanguageMess("English - US", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("English - UK", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Español", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Français", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Português", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Deutsch", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Italiano", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Nederlands", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Korean", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Chinese - Simplified", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Greek", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Danish", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Finnish", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Norwegian", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Swedish", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Japanese", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Português - Brazilian", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Turkish", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Russian", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Polish", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Thai", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Czech", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Chinese - Traditional", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Malay", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Hungarian", LangMessage, defaultMess));
                    valueString.Append(GetLanguageMess("Arabic", LangMessage, defaultMess));
                    valueString.Append(")");

                    sqlCmd.Append(prefix);
                    sqlCmd.Append(columnNameString);
                    sqlCmd.Append(valueString);
                    bool rtnValue = base.ExecNoneQueryToDatabase(sqlCmd.ToString());

                    return rtnValue;
                }
                catch (Exception ex)
                {
                    // On failure the error is logged together with the description, and false is
                    // returned.
                    _log.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Can not add border language message to DB (" + MessageDes + ") : " + ex.Message);
                    return false;
                }
            }
        }
	}
}
