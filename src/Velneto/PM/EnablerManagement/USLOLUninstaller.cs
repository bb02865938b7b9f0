/*
 * Uninstalls a USLOL enabler by merging message files into the apptext database with MergeDB.exe,
 * then returns the base uninstaller's result. The database and tool paths are resolved once, in
 * the constructor. If the database exists, it is made writable, and each existing file from the
 * comma-separated MergeDB parameter is made writable and merged by its own MergeDB process, one at
 * a time. Exceptions are not caught here.
 */
using System;
using System.IO;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.EnablerManagement
{
    public class USLOLUninstaller : BasicUninstaller, IUninstaller
    {
        private LoggingHelper _log;
        private string apptextPath, mergeDBPath;

        public USLOLUninstaller()
        {
            _log = new LoggingHelper("USLOLUninstaller");
            // Both paths are stored as strings at construction, so configuration changes made
            // afterwards are not seen by this instance.
            apptextPath = PathAccessor.Qualify(PathAccessor.GetPath("apptext-database"));
            mergeDBPath = PathAccessor.Qualify("{kiosk-dlls}\\MergeDB.exe");
        }
		
		/// <summary>
		/// Returns true if the enabler was uninstalled, false otherwise.
		/// </summary>
        public override bool Uninstall(string enablerName, ref XmlDocument errorFile)
        {
            // Make sure the apptext database is writable
            if (File.Exists(apptextPath))
            {
                // Resetting the attributes to Normal clears any read-only flag, so MergeDB can
                // write to the database.
                File.SetAttributes(apptextPath, FileAttributes.Normal);
                // Get the parameters to merge into apptext
                string param = GetAnyParametersForUninstalling(enablerName, "MergeDB");
                string[] apps = param.Split(',');
                string foundMergeDbFile, args;
                foreach (string programApp in apps)
                {
                    if ((programApp != null) && (programApp != ""))
                    {
                        foundMergeDbFile = PathAccessor.Qualify(programApp.Trim());
                        if (File.Exists(foundMergeDbFile))
                        {
                            File.SetAttributes(foundMergeDbFile, FileAttributes.Normal);
                            // Arguments in order are the database path, the merge file, the
                            // section "[Messages]" and the column "Message Description", each
                            // quoted so that spaces survive.
                            args = "\"" + apptextPath + "\" \"" + foundMergeDbFile + "\" \"[Messages]\" \"Message Description\"";
                            using (System.Diagnostics.Process mergeProcess = System.Diagnostics.Process.Start(mergeDBPath, args))
                            {
                                // Waiting keeps the merges sequential, so two MergeDB processes
                                // never write to the database at the same time.
                                if (mergeProcess != null)
                                    mergeProcess.WaitForExit();
                            }
                        }
                        else
                        {
                            // A missing merge file is logged and the remaining entries are still
                            // processed.
                            _log.LogWarn("Could not merge file to apptext database " + foundMergeDbFile);
                        }
                    }
                }
            }
            else
            {
                // This branch runs when the database file does not exist, so no merge is attempted
                // at all.
                _log.LogWarn("Could not set the AppText Database to read/write " + apptextPath);
            }
            // The base uninstall runs whether or not any merge took place.
            return base.Uninstall(enablerName, ref errorFile);
        }
    }
}
