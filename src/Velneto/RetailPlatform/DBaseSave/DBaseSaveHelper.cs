/*
 * Dumps SQL Server tables to XML files that carry their schema, and reads such files back into a
 * DataSet. Connection strings come from a template whose {0} is filled with a host name; the
 * template is read from configuration in the constructor, with a built-in fallback.
 * SaveDistributedDatabase reads SlotSettings and either dumps the local database or walks each
 * listed data source, dumping every reachable one into its own subfolder. SaveDatabase lists the
 * base tables, drops any named in a configured exclude list and hands each remaining table to
 * SaveTable. Every public method catches its own exceptions and logs them instead of throwing.
 */
namespace Velneto.RetailPlatform.DBaseSave
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using Velneto.RetailPlatform.Network;
    using Velneto.RetailPlatform.Logging;

    using Velneto.RetailPlatform.Config;

    using System.IO;


    public class DBaseSaveHelper
    {
        #region Variables

        /// <summary>
        /// Static, so one logger serves all instances and the static SaveTable overload.
        /// </summary>
        protected static LoggingHelper _log = new LoggingHelper("DBaseSaveHelper");

        /// <summary>
        /// Captured once per instance; the public save methods use it as the {0} host, which also
        /// makes them take the "local" branch in SaveDatabase.
        /// </summary>
        private string _defaultHostName = System.Environment.MachineName;
        #endregion

        #region constructor

        public DBaseSaveHelper()
        {
            try
            {
                // Field initializers run before this body, so a successful read here replaces the
                // fallback set at the field declaration.
                _defaultConnectStringTemplate = Cfg.GetString("\\RPBusinessObjectSettings",
                    "ConnectString");
            }
            catch (Exception)
            {
                _defaultConnectStringTemplate = "Initial Catalog=DLX;Data Source={0};Integrated Security=SSPI";

                if (_log != null)
                {
                    _log.LogErr("Failed to get RPBusinessObjectSettings::ConnectString value. Use default value:{0}", _defaultConnectStringTemplate);
                }


            }

        }



        #endregion

        /// <summary>
        /// Although declared after the constructor, this initializer runs first and holds only
        /// until the constructor assigns the configured or fallback template.
        /// </summary>
        private string _defaultConnectStringTemplate = "Initial Catalog=DLX;Data Source={0};Integrated Security=SSPI";

        #region public method


        /// <param name="tableName">the tabel name in the default databaes</param>
        /// <param name="savedFileName">XML file name to save table</param>
        public void SaveTable(string tableName, string savedFileName)
        {
            try
            {
                // Fill opens and closes the connection itself, so it is not opened here.
                SqlConnection myConnection = new SqlConnection(string.Format(_defaultConnectStringTemplate, _defaultHostName));
                SaveTable(tableName, savedFileName, myConnection);
            }
            catch(Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("SaveTable call failed. TableName:{0} SavedFileName:{1} Exception:{2}", tableName, savedFileName, e.ToString());
                }
            }

        }


     
        /// <summary>
        /// Saves the table.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="savedFileName">Name of the saved file.</param>
        private static void SaveTable(string tableName, string savedFileName, SqlConnection con)
        {
            try
            {

                // Doubling any "]" keeps the name inside one bracketed identifier, for example a]b
                // becomes [a]]b].
                SqlCommand myCommand = new SqlCommand("select * FROM [" + tableName.Replace("]", "]]") + "]", con);
                SqlDataAdapter myDataAdapter = new SqlDataAdapter();
                myDataAdapter.SelectCommand = myCommand;
                DataSet ds = new DataSet();
                // The DataTable is named after the source table, so the XML element names match
                // it.
                myDataAdapter.Fill(ds, tableName);
                // WriteSchema embeds the column types so LoadTable can rebuild the table with
                // ReadSchema.
                ds.WriteXml(savedFileName, XmlWriteMode.WriteSchema);
            }
            catch (Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("SaveTable call failed. TableName:{0} SavedFileName:{1} Exception:{2}", tableName, savedFileName, e.ToString());
                }
            }
        }


        /// <summary>
        /// Loads the table.
        /// </summary>
        /// <param name="savedFileName">Name of the saved file.</param>
        /// <param name="ds">The ds.</param>
        public void LoadTable(string savedFileName, DataSet ds)
        {
            try
            {

                // Rows are merged into the caller's DataSet; the schema in the file defines any
                // tables not already present.
                ds.ReadXml(savedFileName, XmlReadMode.ReadSchema);
            }
            catch (Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("LoadTable call failed. SavedFileName:{0} Exception:{1}", savedFileName, e.ToString());
                }

            }
        }


        /// <summary>
        /// Saves the database.
        /// </summary>
        /// <param name="rootLocation">The root location.</param>
        public void SaveDatabase(string rootLocation)
        {
            try
            {
                // Passing the machine name makes the inner overload treat this as a local dump and
                // use the "_local" folder and local exclude list.
                string host = _defaultHostName;
                SaveDatabase(rootLocation, host);
            }
            catch (Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("SaveDatabase call failed. rootLocation:{0} Exception:{1}", rootLocation, e.ToString());
                }
            }
        }


        #endregion

        #region private  Method

        /// <summary>
        /// Saves the database.
        /// </summary>
        /// <param name="rootLocation">The root location.</param>
        /// <param name="host">The host.</param>
        private void SaveDatabase(string rootLocation, string host)
        {
            try
            {

                // The template's {0} becomes the host, so each host gets its own connection.
                SqlConnection myConnection = new SqlConnection(string.Format(_defaultConnectStringTemplate, host));
                SaveDatabase(rootLocation, host, myConnection);

            }
            catch (Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("SaveDatabase call failed. rootLocation:{0} host:{1} Exception:{2}", rootLocation, host, e.ToString());
                }

            }


        }

        /// <summary>
        /// Saves the database.
        /// </summary>
        /// <param name="rootLocation">The root location.</param>
        /// <param name="host">The host.</param>
        private void SaveDatabase(string rootLocation, string host, SqlConnection con)
        {
            try
            {

                // Only base tables are listed, so views are never dumped.
                SqlDataAdapter getTablesCmd = new SqlDataAdapter(
                    @"SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_TYPE",
                    con);

                DataTable dataTable = new DataTable();

                getTablesCmd.Fill(dataTable);

                string subFolder;
                string[] excludeList = null;
                string excludeTables;
                // The match is exact and case-sensitive, so a SlotSettings row whose DataSource
                // equals this machine name also lands in the "_local" folder.
                if (host == System.Environment.MachineName)
                {
                    subFolder = host + "_local";
                    excludeTables = Cfg.GetString("BODump", "ExcludeTablesLocal", null);
                }
                else
                {
                    excludeTables = Cfg.GetString("BODump", "ExcludeTablesDistributed", null);
                    subFolder = host;
                }

                // A missing setting yields an empty list, so every table is saved.
                if (excludeTables == null)
                {
                    excludeList = new string[] { };
                }
                else
                {
                    // Both the list and each table name are lowercased, making the match
                    // case-insensitive; spaces around commas are kept, so "Orders, Items" excludes
                    // orders but not items.
                    excludeTables = excludeTables.ToLower();
                    excludeList = excludeTables.Split(',');
                }

                // For root C:\dump and local host POS1 this gives C:\dump\POS1_local\;
                // CreateDirectory does nothing if the folder exists.
                string saveDirectory = rootLocation + "\\" + subFolder + "\\";
                Directory.CreateDirectory(saveDirectory);

                foreach (System.Data.DataRow row in dataTable.Rows)
                {
                    string tableName = row["Table_Name"].ToString();
                    bool exclude = false;
                    foreach (string s in excludeList)
                    {
                        if (tableName.ToLower().CompareTo(s) == 0)
                        {
                            exclude = true;
                            break;
                        }
                    }
                    if (!exclude)
                    {
                        string saveFile = row["Table_Name"].ToString() + ".xml";
                        string savePath = saveDirectory + saveFile;
                        // SaveTable catches and logs its own failures, so one bad table does not
                        // stop the rest.
                        SaveTable(tableName, savePath, con);
                    }
                }

            }
            catch (Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("SaveDatabase call failed. rootLocation:{0} host:{1} Exception:{2}", rootLocation, host, e.ToString());
                }
            }
        }



        /// <summary>
        /// Saves the distributed database.
        /// </summary>
        /// <param name="rootLocation">The root location.</param>
        public void SaveDistributedDatabase(string rootLocation)
        {
            try
            {
                // SlotSettings is always read from this machine's database, whatever hosts it
                // lists.
                SqlConnection myConnection = new SqlConnection(string.Format(_defaultConnectStringTemplate, _defaultHostName));
                SqlCommand myCommand = new SqlCommand("select * FROM SlotSettings", myConnection);
                SqlDataAdapter myDataAdapter = new SqlDataAdapter();
                myDataAdapter.SelectCommand = myCommand;
                DataSet ds = new DataSet();
                myDataAdapter.Fill(ds, "SlotSettings");


                // With no rows the local database is dumped as a single host.
                if (ds.Tables["SlotSettings"].Rows.Count == 0)
                {
                    SaveDatabase(rootLocation);
                }
                else
                {
                    foreach (System.Data.DataRow row in ds.Tables["SlotSettings"].Rows)
                    {
                        try
                        {
                            // Only a successful ping leads to a dump; otherwise the host just gets
                            // an empty folder.
                            Pinger server1 = new Pinger(row["DataSource"].ToString());
                            if (server1.PingServer() == true)
                            {
                                // can connect to the server
                                SqlConnection myConnection1 = new SqlConnection(string.Format(row["ConnectString"].ToString(), row["DataSource"].ToString()));
                                // Each row's ConnectString is used as the template, with its
                                // DataSource filling {0}, instead of the configured default.
                                SaveDatabase(rootLocation, row["DataSource"].ToString(), myConnection1);
                            }
                            else
                            {
                                // can't connect to the server, create an empty folder

                                Directory.CreateDirectory(rootLocation + "\\" + row["DataSource"] + "\\");
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure for a row, including during its dump, still leaves an
                            // empty folder for that host and moves on to the next row without
                            // logging.
                            Directory.CreateDirectory(rootLocation + "\\" + row["DataSource"] + "\\");
                        }


                    }
                }
            }
            catch (Exception e)
            {
                if (_log != null)
                {
                    _log.LogErr("SaveDistributedDatabase call failed. rootLocation:{0} Exception:{1}", rootLocation, e.ToString());
                }
            }
        }

        #endregion


    }
}
