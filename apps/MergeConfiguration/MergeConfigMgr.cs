/*
 * Saves configuration settings to a directory before an upgrade and restores them afterwards,
 * driven entirely by command-line flags. Main parses the arguments into static flags, falls back
 * to the configured upgrade path when no -p: path is given, then runs a full or per-group save
 * and/or a restore. A restore first runs processterminator.exe and waits for it to exit. Any
 * XmlDocument returned by save or restore counts as failure and is written to the configured error
 * file. The optional -l: log goes through the WriteOut overloads, which share one lazily opened
 * StreamWriter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;

using System.Xml;
using System.Diagnostics;
using System.IO;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;

using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.MergeConfiguration
{
	public class MergeConfigMgr
	{
		/// <summary>
		/// Config section name used for every path lookup (upgrade path, passwords, lookup table,
		/// error file).
		/// </summary>
		static string UpgradeSettingsMgrCS = "UpgradeSettingsManager";

        /// <summary>
        /// Section and key under which the restore records the installation time.
        /// </summary>
        static string TimeStampCS = "TimeStampPrivateValues";
        static string ApplicationTimeStamp = "ApplicationInstallation";

		/// <summary>
		/// Both flags can be set in one run; the save block runs before the restore block.
		/// </summary>
		static bool _saveSettingsMode = false;
		static bool _restoreSettingsMode = false;
		private static bool _debugMode = false;

		private static LoggingHelper _log = null;
		private static string _errorFileLocation = null;

		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				_log = new LoggingHelper("MergeConfigMgr");

				XmlDocument error = null;
				string SaveSettingsRootPath = null;
				bool showmanageddialog = false;
				string outputFilename = null;
				
                // With no arguments or "/?", only the usage text is printed and nothing is saved
                // or restored.
                if (args.Length == 0 || args[0] == @"/?")
				{
					System.Console.WriteLine("Usage: MergeConfiguration [-d | save | restore | -s:SettingsGroup[,SettingGroup] | -p:ConfigurationPath | showmanageddialog | -l:logFile | RBM]");
					System.Console.WriteLine();
					System.Console.WriteLine("   -d       : debug mode - will print out errors and warnings into error file");
					System.Console.WriteLine("   save     : Save all settings to an output directory before upgrade");
					System.Console.WriteLine("   restore  : Restores settings after upgrade");
                    System.Console.WriteLine("   -s:      : Saves off a particular SettingGroup or Setting.");
                    System.Console.WriteLine("                Example: -s:Pricing will save off just the 'Pricing' Settings Group");
					System.Console.WriteLine("   -p:      : Specifies the location of configuration files to be save to or restored from");
					System.Console.WriteLine("   showmanageddialog:    Requests that the 'Kiosk is RBM Managed' dialog be shown");
					System.Console.WriteLine("   -l:      : Request that a log file be created");
					System.Console.WriteLine("   RBM      : Indicates that this program is run via RBM and not upgrade");
					System.Console.WriteLine();
					System.Console.WriteLine("Note: all paths are specified in UpgradeSettingsManager.xml");
					return;
				}

				
				bool runFromRBM = false;
                foreach (string arg in args)
                {
                    // Whole-word flags are matched case-insensitively; any other argument falls
                    // through to the prefix checks below, and every argument goes through both.
                    switch (arg.ToLower())
                    {
                        case "save":
                            _saveSettingsMode = true;
                            break;
                        case "restore":
                            _restoreSettingsMode = true;
                            break;
                        case "-d":
                            _debugMode = true;
                            break;
                        case "showmanageddialog":
                            showmanageddialog = true;
                            break;
                        case "rbm":
                            runFromRBM = true;
                            break;
                        default:
                            break;
                    }

                    // Substring(3) drops the first three characters, so "-s:Pricing,Print" yields
                    // {"Pricing","Print"}; if the flag repeats, the last one wins.
                    if (arg.IndexOf("-s:") >= 0)
                    {
                        settingsToBeSaved = arg.Substring(3).Split(',');
                    }

                    else if (arg.ToLower().StartsWith("-p:"))
                    {
                        // Remove(0, 3) strips the prefix, so "-p:C:\Cfg" gives "C:\Cfg"; the -l:
                        // branch below works the same way.
                        SaveSettingsRootPath = arg.Remove(0, 3);
                    }
                    else if (arg.ToLower().StartsWith("-l:"))
                    {
                        outputFilename = arg.Remove(0, 3);
                    } 
                }

                // Without -p:, the root comes from the UpgradeFilePath setting, qualified by
                // PathAccessor.
                if (SaveSettingsRootPath == null)
				{
					SaveSettingsRootPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Velneto.RetailPlatform.Config.Cfg.GetString(UpgradeSettingsMgrCS, "UpgradeFilePath"));
				}

				// A full save takes precedence: when "save" is given, any -s: list is not used for
				// saving.
				if (_saveSettingsMode)
				{

					_log.LogInfo("Saving Settings...");
                    if (outputFilename != null)
                    {
                        WriteOut(outputFilename, "Saving Settings...");
                    }

					// A null result means success; a non-null document is treated as the error
					// report further down.
					error = SaveSettingsMgr.Instance.SaveSettings(SaveSettingsRootPath);
				}

                else if (settingsToBeSaved != null)
                {
                    if (outputFilename != null)
                    {
                        WriteOut(outputFilename, "Settings to be Saved:");
                        WriteOut(outputFilename, settingsToBeSaved);
                    }

                    error = SaveSettingsMgr.Instance.SaveSettings(SaveSettingsRootPath, settingsToBeSaved);
                }

                // Restore runs independently of save; if both ran, its result replaces the save
                // result in error.
                if (_restoreSettingsMode)
				{
					_log.LogInfo("Restoring Settings...");

					System.Console.WriteLine("Calling Processterminator ...");
					// Blocks until processterminator.exe exits, so the restore starts only after
					// it has finished.
					ProcessStartAndWait("processterminator.exe");
					System.Console.WriteLine("Processterminator Done");

					UpgradeSettingsMgr settingsMgr = new UpgradeSettingsMgr();

                    if (outputFilename != null)
                    {
                        WriteOut(outputFilename, "Restoring Settings...");
                    }

					// All three paths must be assigned before RestoreSettings is called, since
					// they come from the same config section.
					settingsMgr.SetupPassword = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Velneto.RetailPlatform.Config.Cfg.GetString(UpgradeSettingsMgrCS, "SetupPasswordPath"));
					settingsMgr.PrintPassword = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Velneto.RetailPlatform.Config.Cfg.GetString(UpgradeSettingsMgrCS, "PrintPasswordPath"));
					settingsMgr.SettingLUT = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Velneto.RetailPlatform.Config.Cfg.GetString(UpgradeSettingsMgrCS, "UpgradeLUT"));

                    error = settingsMgr.RestoreSettings(_debugMode, SaveSettingsRootPath);

                    // Setting the installation Time stamp to currenttime
                    if (!runFromRBM)
                    {
                        // Runs whether or not the restore reported errors; an RBM-driven run
                        // leaves the existing timestamp unchanged.
                        Velneto.RetailPlatform.Config.Cfg.SetString(TimeStampCS, ApplicationTimeStamp, DateTime.Now.ToString("g"));
                    }

					if(error == null)
					{
						// The dialog flag is set only when "showmanageddialog" was passed and the
						// restore returned no error document.
						if(showmanageddialog)
						{
							// Only show it after success upgrade or JTU.
							Velneto.PM.AppObjects.PricingHelper.ShowPricingManagedDialog = true;
						}
					}
				}

				// The error file location is read only here, so it is needed only when something
				// failed.
				if ( error != null )
				{
					_errorFileLocation = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Velneto.RetailPlatform.Config.Cfg.GetString(UpgradeSettingsMgrCS, "ErrorFileLocation"));
					
					// Create Directory if it does not exist
					if (!Directory.Exists(Path.GetDirectoryName(_errorFileLocation)))
					{
						// The directory is created first so that error.Save does not fail on a
						// missing folder.
						Directory.CreateDirectory(Path.GetDirectoryName(_errorFileLocation));
					}

					if (File.Exists(_errorFileLocation))
					{
						// Any previous error file is deleted so the saved document replaces it
						// entirely.
						File.Delete(_errorFileLocation);
					}
					error.Save(_errorFileLocation);

					// Write out data to log file that was passed in.

                    if (outputFilename != null)
                    {
                        // The log receives the document's InnerText, its concatenated text without
                        // markup.
                        WriteOut(outputFilename, error);
                    }

				}
				else
				{
                    // Write out data to log file that was passed in.
                    if (_saveSettingsMode || settingsToBeSaved != null)
                    {
                        System.Console.WriteLine("Successfully saved settings");
                        if (outputFilename != null)
                        {
                            WriteOut(outputFilename, "Successfully loaded settings");
                        }
                    }

                    else if (_restoreSettingsMode)
                    {
                        System.Console.WriteLine("Successfully restored settings");
                        if (outputFilename != null)
                        {
                            WriteOut(outputFilename, "Successfully restored settings");
                        }
                    }

				}
			}
			catch( Exception ex )
			{
				// Only exceptions produce exit code -1; errors returned as an XmlDocument leave
				// Main returning normally.
				_log.LogErr("MergeConfiguration: Merging Configuration Data Could not be done. Error: " + ex.Message + " Call Stack: " + ex.StackTrace);
				System.Console.Error.WriteLine("MergeConfiguration: Merging Configuration Data Could not be done. Error");
				System.Environment.Exit(-1);
			}

		}

        #region Log File Stuff Here

        /// <summary>
        /// Non-null only when -s: was given; Main uses it as the signal for a partial save.
        /// </summary>
        static string[] settingsToBeSaved = null;
        /// <summary>
        /// One writer is shared by all WriteOut calls and is opened on the first write.
        /// </summary>
        static StreamWriter logFile = null;

        /// <summary>
        /// Starts the named executable and blocks the caller until it exits.
        /// </summary>
        static private void ProcessStartAndWait(string processName)
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = processName;

            Process isst;
            isst = Process.Start(psi);

            // Do not return till the 
            // process has finished execution
            isst.WaitForExit();
        }

        /// <summary>
        /// Each overload opens the log on first use and then appends; a null file name writes
        /// nothing.
        /// </summary>
        static private void WriteOut(string outputFilename, XmlDocument error)
        {
            if (outputFilename != null)
            {
                CreateOutputFile(outputFilename);
                logFile.WriteLine(error.InnerText);
            }
        }

        static private void WriteOut(string outputFilename, string message)
        {
            if (outputFilename != null)
            {
                CreateOutputFile(outputFilename);
                logFile.WriteLine(message);
            }
        }

        /// <summary>
        /// Writes one group per line, followed by a blank line that separates the list from later
        /// messages.
        /// </summary>
        static private void WriteOut(string outputFilename, string[] listOfSettingsGroups)
        {
            if (outputFilename != null)
            {
                CreateOutputFile(outputFilename);
                foreach (string group in listOfSettingsGroups)
                {
                    logFile.WriteLine(group);
                }
                logFile.WriteLine();
            }
        }

        /// <summary>
        /// The first call deletes any existing file and opens a fresh one; later calls reuse that
        /// writer even if a different name is passed.
        /// </summary>
        static private void CreateOutputFile(string filename)
        {
            // if there is no log file open yet, then delete any older log file and open a new one
            if (logFile == null)
            {
                if (filename != null)
                {
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }
                }

                logFile = new StreamWriter(filename);
                // AutoFlush pushes every line to disk at once, so the log stays current even if
                // the process exits through Environment.Exit.
                logFile.AutoFlush = true;
            }
        }
        #endregion
    }
}
