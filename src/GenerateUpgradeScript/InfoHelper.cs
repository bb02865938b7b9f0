/*
 * Holds the shared settings, log writers and database connections for a console tool that writes a
 * SQL upgrade script from a SQL database and Access target and extract databases.
 * SetArgumentValues parses key=value arguments and switches into public static fields, then calls
 * SetDerivedValues, which opens the log files, fills in default paths and builds connection
 * strings from values read through Cfg. Run SetArgumentValues successfully before the connection
 * methods or Log, because they read the fields and the log writer it sets. The connection methods
 * catch exceptions, write them to the main log and return false. CloseConnections and CloseLogs
 * release everything and swallow errors.
 */
namespace GenerateUpgradeScript
{
    using System;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;
    using Velneto.RetailPlatform.Config;

    public static class InfoHelper
    {
        #region "Arguments Parsing Methods"

        /// <summary>
        /// Returns false after printing usage when there are no arguments; otherwise parses every
        /// argument and returns true. Each argument is lowercased only for matching, and values
        /// keep their original case. Arguments that match no branch are ignored.
        /// </summary>
        public static bool SetArgumentValues(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Syntax:");
                Console.WriteLine("-------");
                Console.WriteLine("");
                Console.WriteLine("  GenerateUpgradeScript AppName=<ApplicationName>");
                Console.WriteLine("                        UpgradeScriptName=<UpgradeScriptName>");
                Console.WriteLine("                        TargetDatabaseName=<TargetDatabaseName>");
                Console.WriteLine("                        LogName=<LogName>");
                Console.WriteLine("                        [ExtractDatabaseName=<ExtractDatabaseName>]");
                Console.WriteLine("                        [UpdateLogName=<UpdateLogName>]");
                Console.WriteLine("                        [SQLDatabaseName=<SQLDatabaseName>]");
                Console.WriteLine("                        [/d] [/e] [/dup]");
                Console.WriteLine("");
                Console.WriteLine("");
                Console.WriteLine("Parameters:");
                Console.WriteLine("-----------");
                Console.WriteLine("");
                Console.WriteLine("  <ApplicationName>     Case sensitive (for InitializeProducts.xml lookups)");
                Console.WriteLine("                        name of the application.");
                Console.WriteLine("");
                Console.WriteLine("  <UpgradeScriptName>   Fully qualified name of the SQL upgrade script");
                Console.WriteLine("                        to be generated.");
                Console.WriteLine("");
                Console.WriteLine("  <TargetDatabaseName>  Fully qualified name of the access database that");
                Console.WriteLine("                        defines what the SQL database should look like");
                Console.WriteLine("                        after running the generated scripts.");
                Console.WriteLine("");
                Console.WriteLine("  <LogName>             Fully qualified name of the logfile that will be");
                Console.WriteLine("                        generated while creating the upgrade script.");
                Console.WriteLine("");
                Console.WriteLine("  <ExtractDatabaseName> Fully qualified name of the database extract file");
                Console.WriteLine("                        that will be generated from the current SQL database");
                Console.WriteLine("                        (for use in comparison with the TargetDatabase)");
                Console.WriteLine("");
                Console.WriteLine("  <UpdateLogName>       Fully qualified name of the update log (which is a");
                Console.WriteLine("                        little easier to read than the upgrade script itself.");
                Console.WriteLine("");
                Console.WriteLine("  <SQLDatabaseName>     Case sensitive (for InitializeProducts.xml lookups)");
                Console.WriteLine("                        name of the SQL database");
                Console.WriteLine("");
                Console.WriteLine("  /d                    Include deletes in upgrade script");
                Console.WriteLine("");
                Console.WriteLine("  /e                    Only produce extract of SQL database (i.e. do not");
                Console.WriteLine("                        produce the product upgrade script)");
                Console.WriteLine("");
                Console.WriteLine("  /dup                  Produces a script that just eliminates duplicates");
                Console.WriteLine("");
                Console.WriteLine("");
                Console.WriteLine("Examples:");
                Console.WriteLine("---------");
                Console.WriteLine("");
                Console.WriteLine("  GenerateUpgradeScript AppName=CMLS");
                Console.WriteLine("                        UpgradeScriptName=C:\\Temp\\CMLS_DLX_UpgradeScript");
                Console.WriteLine("                        TargetDatabaseName=C:\\Temp\\Products.mdb");
                Console.WriteLine("                        LogName=C:\\Temp\\UpgradeScriptLog.log");
                Console.WriteLine("                        ExtractDatabaseName=C:\\Temp\\DLXExtract.mdb");
                Console.WriteLine("                        UpdateLogName=C:\\Temp\\UpdateLog.log");
                Console.WriteLine("                        SQLDatabaseName=DLX");
                Console.WriteLine("                        /d");
                Console.WriteLine("");
                Console.WriteLine("");
                Console.WriteLine("  GenerateUpgradeScript AN=CMLS");
                Console.WriteLine("                        USN=C:\\Temp\\CMLS_DLX_UpgradeScript");
                Console.WriteLine("                        TDN=C:\\Temp\\Products.mdb");
                Console.WriteLine("                        LN=C:\\Temp\\UpgradeScriptLog.log");
                Console.WriteLine("                        EDN=C:\\Temp\\DLXExtract.mdb");
                Console.WriteLine("                        ULN=C:\\Temp\\UpdateLog.log");
                Console.WriteLine("                        SDN=DLX");
                Console.WriteLine("                        /d");
                return (false);
            }

            // Keys are found with Contains on the whole argument, value included, and tested in
            // this order, so the first matching branch takes the argument.
            foreach (string arg in args)
            {
                string lcase = arg.ToLower();
                if (lcase == "/r")
                {
                    RunScript = true;
                    continue;
                }

                if (lcase == "/d")
                {
                    IncludeDeletesInScript = true;
                    continue;
                }

                if (lcase == "/e")
                {
                    ExtractOnly = true;
                    continue;
                }

                if (lcase == "/dup")
                {
                    OnlyRemoveDuplicates = true;
                    continue;
                }

                if (lcase.Contains("app=") || lcase.Contains("appname=") || lcase.Contains("an="))
                {
                    // The value is everything after the first '=', so "AN=CMLS" gives "CMLS" and a
                    // value may itself contain '='.
                    ApplicationName = arg.Substring(arg.IndexOf("=") + 1);
                    continue;
                }

                if (lcase.Contains("usn=") || lcase.Contains("upgradescriptname="))
                {
                    UpgradeScriptName = arg.Substring(arg.IndexOf("=") + 1);
                    continue;
                }

                if (lcase.Contains("tdn=") || lcase.Contains("targetdatabasename="))
                {
                    TargetDatabase = arg.Substring(arg.IndexOf("=") + 1);
                    continue;
                }

                // "uln=" contains "ln=" and "updatelogname=" contains "logname=", so those are
                // excluded here. For example, "ULN=C:\Temp\UpdateLog.log" falls through to the
                // update log branch below instead of becoming LogName.
                if ((lcase.Contains("ln=") || lcase.Contains("logname="))
                    && (!lcase.Contains("uln=") && !lcase.Contains("upgradelogname=")
                        && !lcase.Contains("updatelogname=")))
                {
                    LogName = arg.Substring(arg.IndexOf("=") + 1);
                    continue;
                }

                if (lcase.Contains("edn=") || lcase.Contains("extractdatabasename="))
                {
                    ExtractDatabase = arg.Substring(arg.IndexOf("=") + 1);
                    // Later defaults put the generated extract and application-specific databases
                    // in this same folder.
                    ExtractPath = Path.GetDirectoryName(ExtractDatabase);
                    continue;
                }

                if (lcase.Contains("uln=") || lcase.Contains("upgradelogname=") || lcase.Contains("updatelogname"))
                {
                    // Supplying an update log name is what switches update logging on;
                    // SetDerivedValues and LogUpdate both check this flag.
                    GenerateUpgradeLog = true;
                    UpgradeLogName = arg.Substring(arg.IndexOf("=") + 1);
                    continue;
                }

                if (lcase.Contains("sdn=") || lcase.Contains("sqldatabasename="))
                {
                    SQLDatabaseName = arg.Substring(arg.IndexOf("=") + 1);
                    continue;
                }
            }

            SetDerivedValues();
            return (true);
        }

        /// <summary>
        /// Must run after parsing, because it depends on LogName, TargetDatabase, ApplicationName
        /// and SQLDatabaseName. Passing false to StreamWriter truncates an existing log instead of
        /// appending. A null LogName makes the StreamWriter constructor throw, so LogName is
        /// effectively required.
        /// </summary>
        private static void SetDerivedValues()
        {
            LogWriter = new StreamWriter(LogName, false);
            // AutoFlush writes each line straight to disk, so the log stays complete even if the
            // run stops partway.
            LogWriter.AutoFlush = true;

            if (GenerateUpgradeLog)
            {
                UpgradeLogWriter = new StreamWriter(UpgradeLogName, false);
                UpgradeLogWriter.AutoFlush = true;
            }

            // Strips trailing separators so the formats below add exactly one. For example,
            // "C:\Temp\\" becomes "C:\Temp".
            while (ExtractPath.LastIndexOf(Path.DirectorySeparatorChar) == (ExtractPath.Length - 1))
            {
                ExtractPath = ExtractPath.Substring(0, ExtractPath.Length - 1);
            }

            // Stays null when no configured database matches SQLDatabaseName.
            ConfigDatabaseName = GetConfigDatabaseNameFromSQLDatabaseName(SQLDatabaseName);

            if (!Directory.Exists(ExtractPath))
            {
                Directory.CreateDirectory(ExtractPath);
            }

            // With no extract name given, picks the first unused numbered name. For example, with
            // TargetDatabase "C:\Temp\Products.mdb" and "C:\Temp\SQLExtract0001_Products.mdb"
            // already present, the result is "C:\Temp\SQLExtract0002_Products.mdb". "d4" pads the
            // number to four digits.
            if (string.IsNullOrEmpty(ExtractDatabase))
            {
                int seq = 1;
                ExtractDatabase = string.Format("{0}{1}SQLExtract{2}_{3}",
                                                ExtractPath, Path.DirectorySeparatorChar, seq.ToString("d4"),
                                                Path.GetFileName(TargetDatabase));
                while (File.Exists(ExtractDatabase))
                {
                    ExtractDatabase = string.Format("{0}{1}SQLExtract{2}_{3}",
                                                    ExtractPath, Path.DirectorySeparatorChar, (++seq).ToString("d4"),
                                                    Path.GetFileName(TargetDatabase));
                }
            }

            // For example, ApplicationName "CMLS" and target "Products.mdb" give
            // "C:\Temp\CMLS_Products.mdb" when ExtractPath is the default.
            ApplicationSpecificTargetDatabase = string.Format("{0}{1}{2}_{3}",
                                                              ExtractPath, Path.DirectorySeparatorChar, ApplicationName,
                                                              Path.GetFileName(TargetDatabase));

            SQLDatabaseConnectionString = GetSQLConnectionString(SQLDatabaseName);
            TargetDatabaseConnectionString = GetAccessDatabaseConnectionString(TargetDatabase);
            // Only a connection string is built here; the extract file is not created at this
            // point.
            ExtractDatabaseConnectionString = GetAccessDatabaseConnectionString(ExtractDatabase);

            // Removes any earlier script so a new one is written from scratch. The attributes are
            // reset first because File.Delete fails on a read-only file.
            if (File.Exists(UpgradeScriptName))
            {
                try
                {
                    File.SetAttributes(UpgradeScriptName, FileAttributes.Normal);
                    File.Delete(UpgradeScriptName);
                }
                catch (Exception)
                {
                    // Don't worry here, will exception when trying to create new file if this failed...
                }
            }
        }

        /// <summary>
        /// Looks through every subkey under InitializeProducts\Databases and returns the name of
        /// the first one whose SQLDatabase value equals the given name, ignoring case. Returns null
        /// if none match. The subkey name, not the SQL name, becomes ConfigDatabaseName.
        /// </summary>
        private static string GetConfigDatabaseNameFromSQLDatabaseName(string SQLDatabaseName)
        {
            string[] databaseNameSubKeys = Cfg.GetSubKeyNames(Config_InitializeProductsKey + "\\Databases");

            foreach (string subKeyName in databaseNameSubKeys)
            {
                string compareSQLDatabase = Cfg.GetString(Config_InitializeProductsKey + "\\Databases\\" + subKeyName,
                                                          "SQLDatabase");
                if (compareSQLDatabase.ToLower() == SQLDatabaseName.ToLower())
                {
                    return (subKeyName);
                }
            }

            return (null);
        }

        /// <summary>
        /// Builds the SQL Server connection string from the configured template. Every ';' segment
        /// starting with "initial catalog" (any case) is replaced so that it points at
        /// databaseName, and then the configured DataSource fills placeholder {0}. For example,
        /// "Data Source={0};Initial Catalog=X" with "DLX" and source "SRV" gives "Data
        /// Source=SRV;Initial Catalog=DLX". A template without an Initial Catalog segment gets none
        /// added.
        /// </summary>
        private static string GetSQLConnectionString(string databaseName)
        {
            string format = Cfg.GetString(Config_BusinessObjectSettingsKey, "ConnectString");
            string source = Cfg.GetString(Config_BusinessObjectSettingsKey, "DataSource");

            string[] parts = format.Split(new char[] {';'});
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].ToLower().StartsWith("initial catalog"))
                {
                    parts[i] = "Initial Catalog=" + databaseName;
                }
            }

            format = string.Join(";", parts);
            return (string.Format(format, source));
        }

        /// <summary>
        /// Uses the Jet 4.0 OLE DB provider for .mdb files.
        /// </summary>
        private static string GetAccessDatabaseConnectionString(string accessDatabasePath)
        {
            return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False",
                                 accessDatabasePath);
        }

        /// <summary>
        /// Opens the per-application target database built by SetDerivedValues and keeps the
        /// connection in a shared field. This is separate from CreateDatabaseConnections, and it
        /// writes its connection string to a field used in the failure message. Returns false after
        /// logging the exception.
        /// </summary>
        public static bool CreateApplicationSpecificDatabaseConnection()
        {
            try
            {
                ApplicationSpecificTargetConnectionString =
                    GetAccessDatabaseConnectionString(ApplicationSpecificTargetDatabase);
                ApplicationSpecificTargetDatabaseConnection = new OleDbConnection();
                ApplicationSpecificTargetDatabaseConnection.ConnectionString =
                    ApplicationSpecificTargetConnectionString;
                ApplicationSpecificTargetDatabaseConnection.Open();
            }
            catch (Exception e)
            {
                LogWriter.WriteLine(
                    string.Format(
                        "Failed to create application specific target access database connection (Connection string=\"{0}\", Target Database=\"{1}\") (Exception: \"{2}\")",
                        ApplicationSpecificTargetConnectionString, ApplicationSpecificTargetDatabase, e.ToString()));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Sets up the three main connections in order: SQL, target, then extract. It stops at the
        /// first failure, so connections already opened stay open until CloseConnections runs.
        /// </summary>
        public static bool CreateDatabaseConnections()
        {
            try
            {
                // The SQL connection is only constructed here, not opened.
                SQLDatabaseConnection = new SqlConnection(SQLDatabaseConnectionString);
            }
            catch (Exception e)
            {
                LogWriter.WriteLine(
                    string.Format("Failed to create SQL Database Connection (Connection string={0}) (Exception: {1})",
                                  SQLDatabaseConnectionString, e.ToString()));
                return (false);
            }

            try
            {
                // The target database defines what the SQL database should look like after the
                // generated scripts run.
                TargetDatabaseConnection = new OleDbConnection();
                TargetDatabaseConnection.ConnectionString = TargetDatabaseConnectionString;
                TargetDatabaseConnection.Open();
            }
            catch (Exception e)
            {
                LogWriter.WriteLine(
                    string.Format(
                        "Failed to create target access database connection (Connection string=\"{0}\", Target Database=\"{1}\") (Exception: \"{2}\")",
                        TargetDatabaseConnectionString, TargetDatabase, e.ToString()));
                return (false);
            }

            try
            {
                ExtractDatabaseConnection = new OleDbConnection();
                ExtractDatabaseConnection.ConnectionString = ExtractDatabaseConnectionString;
                ExtractDatabaseConnection.Open();
            }
            catch (Exception e)
            {
                LogWriter.WriteLine(
                    string.Format(
                        "Failed to create extract access database connection (Connection string=\"{0}\", Extract Database=\"{1}\") (Exception: \"{2}\")",
                        ExtractDatabaseConnectionString, ExtractDatabase, e.ToString()));
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Each Close has its own try, so a connection that was never created (still null) or fails
        /// to close does not stop the rest from closing.
        /// </summary>
        public static void CloseConnections()
        {
            try
            {
                SQLDatabaseConnection.Close();
            }
            catch (Exception)
            {
            }

            try
            {
                TargetDatabaseConnection.Close();
            }
            catch (Exception)
            {
            }

            try
            {
                ApplicationSpecificTargetDatabaseConnection.Close();
            }
            catch (Exception)
            {
            }

            try
            {
                ExtractDatabaseConnection.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closes the update log before the main log. The null checks cover runs where a writer was
        /// never opened, such as no update log name or failed parsing.
        /// </summary>
        public static void CloseLogs()
        {
            try
            {
                if (UpgradeLogWriter != null)
                {
                    UpgradeLogWriter.Close();
                }
            }
            catch (Exception)
            {
            }

            try
            {
                if (LogWriter != null)
                {
                    LogWriter.Close();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Logging Methods

        /// <summary>
        /// LogWriter exists only after SetDerivedValues, so calling this before argument parsing
        /// succeeds throws.
        /// </summary>
        public static void Log(string msg)
        {
            LogWriter.WriteLine(msg);
        }

        /// <summary>
        /// Quietly does nothing unless an update log name was given.
        /// </summary>
        public static void LogUpdate(string msg)
        {
            if (GenerateUpgradeLog)
            {
                UpgradeLogWriter.WriteLine(msg);
            }
        }

        #endregion

        #region Member Variable Declarations

        public static StreamWriter LogWriter;
        public static string TargetDatabase;
        public static string ApplicationSpecificTargetDatabase;
        public static string ExtractDatabase;
        public static StreamWriter UpgradeLogWriter;
        /// <summary>
        /// Default folder for generated databases when no extract database name is passed.
        /// </summary>
        public static string ExtractPath = @"C:\Temp";

        /// <summary>
        /// Set by the /e switch.
        /// </summary>
        public static bool ExtractOnly = false; // Run for SQL database extract = false (i.e. = true if only run SQL database extract)
        /// <summary>
        /// Set by the /dup switch.
        /// </summary>
        public static bool OnlyRemoveDuplicates = false; // Run for just remove duplicates script = false
        /// <summary>
        /// Set by the /r switch.
        /// </summary>
        public static bool RunScript; // Run SQL script

        /// <summary>
        /// Set by the /d switch.
        /// </summary>
        public static bool IncludeDeletesInScript = false; // Include deletes in generated SQL script
        public static bool GenerateUpgradeLog = false; // Log upgrade in a less cryptic format (to say the least!)

        public static string ConfigDatabaseName;
        /// <summary>
        /// Used when no SQLDatabaseName/SDN argument is given; it drives both the connection string
        /// catalog and the configuration lookup.
        /// </summary>
        public static string SQLDatabaseName = "DLX";

        public static string ApplicationName;
        public static string UpgradeScriptName;

        public static string SQLDatabaseConnectionString;
        public static string TargetDatabaseConnectionString;
        public static string ApplicationSpecificTargetConnectionString;
        public static string ExtractDatabaseConnectionString;


        public static OleDbConnection TargetDatabaseConnection;
        public static OleDbConnection ApplicationSpecificTargetDatabaseConnection;
        public static OleDbConnection ExtractDatabaseConnection;
        public static SqlConnection SQLDatabaseConnection;

        /// <summary>
        /// Shared buffer that starts empty for the whole run.
        /// </summary>
        public static StringBuilder DuplicateDeletes = new StringBuilder();

        /// <summary>
        /// Configuration key holding the SQL ConnectString template and DataSource.
        /// </summary>
        private const string Config_BusinessObjectSettingsKey = "RPBusinessObjectSettings";
        /// <summary>
        /// Configuration key whose Databases subkeys map SQL database names to configuration names.
        /// </summary>
        private const string Config_InitializeProductsKey = "InitializeProducts";

        public static string LogName;
        public static string UpgradeLogName;
        #endregion
    }
}
