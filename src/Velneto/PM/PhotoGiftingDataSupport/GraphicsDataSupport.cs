/*
 * Synchronises the Messages table of the bitmap database with a catalog of graphic names read from
 * an XML file. The constructor resolves the database path and deserialises the catalog into a
 * Graphics object, so both are ready before either public method runs. AddGraphicStringsToDatabase
 * inserts a row for each catalog key that has an English - US entry, seeding every language column
 * with that value, then overwrites the other languages the catalog supplies.
 * DeleteGraphicsFromDatabase removes rows by the same key names. Both public methods open the
 * database first and close it at the end, and the private helpers build SQL text and run it
 * through the base accessor.
 */
using System;
using System.Data;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using System.Collections;
using System.Xml.Serialization;
using System.Text;
using System.Xml;
using System.IO;

namespace Velneto.PM.PhotoGiftingDataSupport
{
	/// <summary>
    /// Class: GraphicDataSupport
	/// Purpose: used to read graphic xml values into DB.
	/// </summary>
	public class GraphicDataSupport : BaseAccessor
	{
        /// <summary>
        /// Path from the "bitmap-database" setting, passed to OpenDataBase, GetSupportedLanguage
        /// and CloseDataBase.
        /// </summary>
        private string bitmapDBfile;
        /// <summary>
        /// Catalog deserialised once in the constructor and read by both public methods; it is
        /// never reloaded.
        /// </summary>
        private Graphics graphicData;
        private Velneto.RetailPlatform.Logging.LoggingHelper mLog = new LoggingHelper("GraphicDataSupport");

		public GraphicDataSupport()
		{
            bitmapDBfile = PathAccessor.GetPath("bitmap-database");
            // Any failure while opening or deserialising the catalog propagates out of the
            // constructor, so no instance exists without loaded data.
            InitializeGraphicStructure();
        }

        public Graphics GraphicData
        {
            get { return graphicData; }
        }

		/// <summary>
        /// Used to add Graphic information strings that are new or changed database
        /// </summary>
        public void AddGraphicStringsToDatabase()
        {
             string messageDescription = null;
             OpenDataBase(bitmapDBfile);

             // Filled from the table's column names; if the lookup fails it stays empty, and the
             // insert then writes only the description column.
             ArrayList translatableLanguages;             
             GetSupportedLanguage(bitmapDBfile, out translatableLanguages);

             bool isEnglishAvailable;
             foreach(GraphicsKey keyItem in this.graphicData.Key)
             {
                messageDescription = keyItem.Name;

                // assumes that English is the default language
                isEnglishAvailable = false;
                // Every English - US entry triggers an insert, so a key that lists it twice is
                // inserted twice.
                foreach (GraphicsKeyLanguages langItem in keyItem.Languages)
                {
                    if (langItem.Name.Equals("English - US"))
                    {
                        isEnglishAvailable = true;
                        addGraphicToAll(langItem.Value, messageDescription, translatableLanguages);
                    }
                }

                // Keys without an English - US entry are skipped entirely: no row is created and
                // no other language is written for them. The updates must run after the insert
                // because they target the row it created; for example, a key with English - US and
                // French values first gets every column set to the English text, then the French
                // column overwritten.
                if(isEnglishAvailable)
                {
                    foreach (GraphicsKeyLanguages langItem in keyItem.Languages)
                    {
                        if (!langItem.Name.Equals("English - US"))
                        {
                            addGraphicForLanguage(langItem.Name, langItem.Value, messageDescription);
                        }
                    }
                }
            }

            CloseDataBase(bitmapDBfile);
        }

		/// <summary>
        /// Used to remove Graphic information strings that are in xml from database
        /// </summary>
        public void DeleteGraphicsFromDatabase()
        {
             string messageDescription = null;
             OpenDataBase(bitmapDBfile);
             
             foreach(GraphicsKey keyItem in this.graphicData.Key)
             {
                messageDescription = keyItem.Name;

                // deleteGraphicItem already logs its own failures, so this catch only sees what
                // escapes it, and one failing key does not stop the remaining keys.
                try
                {
                    deleteGraphicItem(messageDescription);
                }
                catch(Exception ex)
                {
                    mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot delete graphic from database " + ex.ToString());
                }
            }

            CloseDataBase(bitmapDBfile);
        }

		/// <summary>
        /// Used to load up catalog of graphic strings from xml file
        /// </summary>
		private void InitializeGraphicStructure()
		{
			string path = PathAccessor.GetPath("PhotoGiftingGraphicsCatalog");
            XmlSerializer serializer = new XmlSerializer(typeof(Graphics));
            string fullPath = PathAccessor.Qualify(path);
            FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read);

            XmlTextReader reader = new XmlTextReader(fs);
            // A null resolver keeps the reader from fetching external resources referenced by the
            // catalog.
            reader.XmlResolver = null;

            // Throws if the file does not match the Graphics shape, and the exception leaves the
            // constructor.
            graphicData = (Graphics ) serializer.Deserialize(reader);
            reader.Close();
            fs.Close();
        }


        /// <summary>
        /// get supported language from db
        /// </summary>
        /// <param name="databaseName">db name</param>
        /// <param name="list">ArrayList of supported languages</param>
        /// <returns></returns>
        private bool GetSupportedLanguage(string databaseName, out ArrayList list)
        {
            bool result = true;
            list = new ArrayList();

            // Only the column schema is used; TOP 1 keeps the returned row data small.
            string tablename = "SELECT TOP 1 * FROM Messages";
            try
            {
                DataTable dt = GetDataTableFromDatabase(tablename);
                if (dt == null)
                {
                    return false;
                }

                System.Collections.IEnumerator ie = dt.Columns.GetEnumerator();
                DataColumn col;
                
                while (ie.MoveNext())
                {
                    col = ie.Current as DataColumn;

                    // Every column except these four bookkeeping ones is treated as a language
                    // name.
                    if (!col.ColumnName.Equals("Message Description") &&
                        !col.ColumnName.Equals("Protected") &&
                        !col.ColumnName.Equals("Order") &&
                        !col.ColumnName.Equals("Text Category"))
                    {
                        list.Add(col.ColumnName);
                    }
                }

                // The only caller discards this result and relies on the list instead.
                return result;
            }
            catch (Exception e)
            {
                this.mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot get languages: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Doubles each occurrence of quote so the value can sit inside a literal delimited by it;
        /// for example, O'Neil with a single quote becomes O''Neil. Null passes through unchanged.
        /// </summary>
        private static string EscapeLiteral(string value, string quote)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace(quote, quote + quote);
        }

        /// <summary>
        /// Builds one INSERT whose column list and value list are both walked in systemLanguages
        /// order, so they stay aligned; for languages English - US and French and text Logo it
        /// yields ([Message Description] ,[English - US],[French]) VALUES ("name",'Logo','Logo').
        /// </summary>
        private void addGraphicToAll(string defaultLangMessage, string MessageDes, ArrayList systemLanguages)
        {
            try
            {
                string tablename = "INSERT INTO [Messages] ";
                StringBuilder sqlInsertColumn = new StringBuilder("([Message Description] ");
                System.Collections.IEnumerator ie = systemLanguages.GetEnumerator();
                string lang = null;
                while (ie.MoveNext())
                {
                    lang = ie.Current as string;
                    sqlInsertColumn.Append(",[");
                    sqlInsertColumn.Append(lang);
                    sqlInsertColumn.Append("]");
                }
                sqlInsertColumn.Append(")");

                // The description is delimited with double quotes and escaped for them, unlike the
                // single-quoted language values.
                StringBuilder sqlInsertValue = new StringBuilder(" VALUES (\"");
                sqlInsertValue.Append(EscapeLiteral(MessageDes, "\""));
                sqlInsertValue.Append("\"");

                ie = systemLanguages.GetEnumerator();

                string singleQuote = "\'";

                while (ie.MoveNext())
                {
                    sqlInsertValue.Append(",");
                    sqlInsertValue.Append(singleQuote);
                    sqlInsertValue.Append(EscapeLiteral(defaultLangMessage, singleQuote));
                    sqlInsertValue.Append(singleQuote);
                }
                sqlInsertValue.Append(")");

                StringBuilder sqlInsert = new StringBuilder(tablename);
                sqlInsert.Append(sqlInsertColumn);
                sqlInsert.Append(sqlInsertValue);

                ExecNoneQueryToDatabase(sqlInsert.ToString());
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed so the caller's loop moves on to the next key.
                this.mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Error adding text : " + MessageDes + e.ToString());
            }

        }

        /// <summary>
        /// Sets one language column on the row matched by description; if no such row exists, the
        /// UPDATE changes nothing.
        /// </summary>
        private void addGraphicForLanguage(string lang, string langString, string MessageDes)
        {
            // update other languages
            try
            {
                string singleQuote = "\'";
                string tablename = "UPDATE [Messages] SET ";
                StringBuilder sqlText = new StringBuilder("[");
                sqlText.Append(lang);
                sqlText.Append("] = ");
                sqlText.Append(singleQuote);
                sqlText.Append(EscapeLiteral(langString, singleQuote));
                sqlText.Append(singleQuote);

                StringBuilder sqlWhere =  new StringBuilder(" WHERE [Message Description] = ");
                sqlWhere.Append(singleQuote);
                sqlWhere.Append(EscapeLiteral(MessageDes, singleQuote));
                sqlWhere.Append(singleQuote);

                StringBuilder sqlUpdate = new StringBuilder(tablename);
                sqlUpdate.Append(sqlText);
                sqlUpdate.Append(sqlWhere);

                ExecNoneQueryToDatabase(sqlUpdate.ToString());
            }
            catch (Exception e)
            {
                // Unlike the other handlers, this one passes the description and exception as
                // format arguments to the logger.
                this.mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot add text for language: {0} {1}", MessageDes, e.ToString());
            }
        }

        /// <summary>
        /// Deletes every row whose description matches, escaping the value the same way as the
        /// update.
        /// </summary>
        private void deleteGraphicItem(string MessageDes)
        {
            try
            {
                string singleQuote = "\'";
                string tablename = "DELETE FROM [Messages]";
                StringBuilder sqlWhere = new StringBuilder(" WHERE [Message Description] = ");
                sqlWhere.Append(singleQuote);
                sqlWhere.Append(EscapeLiteral(MessageDes, singleQuote));
                sqlWhere.Append(singleQuote);

                StringBuilder sqlDelete = new StringBuilder(tablename);
                sqlDelete.Append(sqlWhere);

                ExecNoneQueryToDatabase(sqlDelete.ToString());
            }
            catch(Exception e)
            {
                this.mLog.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, "Cannot delete : " + MessageDes + e.ToString());
            }
        }

	} // End of Class
} // End of Namespace
