/*
 * Drives unattended responses for the upgrade installer from an XML configuration file found next
 * to the executable or in the working directory. At construction it deletes old exit marker files,
 * loads named conditions and a set of private settings. CheckCondition looks a condition up by id,
 * copies it into CurrentCondition and may write a status XML file into a drop folder.
 * CreateExitStatus then reads whatever CurrentCondition the last CheckCondition left and writes
 * either a retry marker or a done marker, and on the done path may launch a configured cleanup
 * command. In dry-run mode each status text gets a configurable prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Diagnostics;

namespace MhuLib
{
    public class AutomationMgr
    {
        // Method:      Constructor

        // Description: Constructor for the AutomationMgr class

        // *****************************************************************
        public AutomationMgr()
        {
            // Any exception from creating the logger or from Init is swallowed, so construction
            // never throws and the fields keep whatever values they had reached.
            try
            {
                _logger = new EventLoggingHelper("MHU-AutomationMgr");
                Init();
            }
            catch
            {
            }
        }
        #region Properties
        /// <summary>
        /// True only when a configuration file was found and LoadResponses loaded at least one
        /// condition without an exception; otherwise CheckCondition and CreateExitStatus do
        /// nothing.
        /// </summary>
        public bool AutomationEnabled
        {
            get { return _automationEnabled; }
        }

        /// <summary>
        /// Defaults to "RBM=1" and is replaced by the private UpgradeCommandArgs value whenever
        /// that element exists, even if it is empty.
        /// </summary>
        public string UpgradeCommandArgs
        {
            get { return _upgradeCommandArgs; }
        }

        public bool RBMStopEnabled
        {
            get { return _rbmStopEnabled; }
        }

        public bool RebootAfterFailure
        {
            get { return _rebootAfterFailure; }
        }

        public bool DryRun
        {
            get { return _dryRun; }
        }

        /// <summary>
        /// These defaults stay in effect when no configuration file exists or the matching private
        /// value is absent.
        /// </summary>
        private bool _rebootAfterDryRun = true;     // default to TRUE to maintain mhu2 behavior
        private string _dryRunRbmDisplayText = "[DryRun] ";     // default to mhu2 behavior
        private string _upgradeCommandArgs = "RBM=1";       // default to MHU2 behavior

        public string DryRunRbmDisplayText
        {
            get { return _dryRunRbmDisplayText; }
        }

        /// <summary>
        /// Gives the prefix put in front of the display and message texts of every status file,
        /// e.g. with DryRun true and the default text, cid "X" becomes "[DryRun] X"; with DryRun
        /// false the prefix is empty.
        /// </summary>
        public string DryRunRbmText
        {
            get 
            {
                if (DryRun == false)
                {
                    return "";
                }
                else
                {
                    return DryRunRbmDisplayText;
                }
            }
        }

        public bool RebootAfterDryRun
        {
            get { return _rebootAfterDryRun; }
        }

        /// <summary>
        /// Created lazily, so after CurrentCondition is set to null the next read returns a fresh
        /// AutomationInfo with default values rather than null.
        /// </summary>
        public AutomationInfo CurrentCondition
        {
            get
            {
                if (_info == null)
                {
                    _info = new AutomationInfo();
                }
                return _info;
            }
            set { _info = value; }
        }
        #endregion Properties

        // Method:      CheckCondition

        // Description: Checks to see if the specified condition (cid) is defined and return the value.

        // Additional information: A return of 'true' does mean we found it!!!

        // *****************************************************************
        public bool CheckCondition(string cid, string reason)
        {
            bool retVal = false;

            // Reset first, so a lookup that fails leaves a blank condition behind instead of the
            // previous one; CreateExitStatus later sees RetryLater false in that case.
            CurrentCondition = null;
            if (_automationEnabled)
            {
                // The key lookup uses the dictionary's default case-sensitive comparison against
                // the Name values loaded from the configuration file.
                if (_responses.ContainsKey(cid))
                {
                    retVal = true;
                    AutomationInfo info = _responses[cid];
                    // Fields are copied into the fresh CurrentCondition rather than sharing the
                    // stored entry, so setting Reason here never changes the loaded response.
                    CurrentCondition.Name = info.Name;
                    CurrentCondition.RBMStatusUpdate = info.RBMStatusUpdate;
                    CurrentCondition.AutoContinue = info.AutoContinue;
                    CurrentCondition.RetryLater = info.RetryLater;
                    CurrentCondition.Reason = reason;
                    CurrentCondition.RbmState = info.RbmState;
                    // ok, create the RBM update
                    if (info.RBMStatusUpdate)
                    {
                        // The condition id becomes the display text and the caller's reason the
                        // message text; if RbmState was not configured, CreateRbmStatus only logs
                        // a warning and writes no file.
                        CreateRbmStatus(cid, reason, info.RbmState);
                    }
                }
            }

            return retVal;
        }

        // Method:      CreateRbmStatusStart

        // Description: Helper method to create the start message in the SW update view

        // Additional information: This is a very specific start message to indicate
        //                         that this the initial message sent at the beginning
        //                         of the upgrade.  This allows the NOSSummary report
        //                         to differentiate between a true SUCCESS and the
        //                         "DONE" message

        // *****************************************************************
        public void CreateRbmStatusStart()
        {
            CreateRbmStatus("MHU Start", "MultiHeadUpgrade STARTED", "MultiHeadUpgrade_Start");
        }

        // Method:      CreateRbmStatusSuccess

        // Description: Helper method to create the success message in the SW update view

        // *****************************************************************
        public void CreateRbmStatusSuccess()
        {
            CreateRbmStatus("MHU Done", "MultiHeadUpgrade DONE", "MultiHeadUpgrade_Success");
        }

        // Method:      CreateRbmStatus

        // Description: Helper to create the RBM files for our runtime status within
        //              the SW Update view

        // *****************************************************************
        public void CreateRbmStatus(string cid, string reason, string state)
        {
            try
            {
                // Both reason and state are needed because they fill the message text and the
                // state code; cid may be empty.
                if (! string.IsNullOrEmpty(reason) && ! string.IsNullOrEmpty(state))
                {
                    string cn = RbmComponentName;
                    // The state code is the component name joined to the state, e.g.
                    // "DPS_Application" and "MultiHeadUpgrade_Success" give
                    // "DPS_Application.MultiHeadUpgrade_Success".
                    string cod = cn + "." + state;
                    DateTime dt = DateTime.Now;
                    // The file-name timestamp has no colons or spaces so it can sit in a path,
                    // while the second form goes into the device.timestamp parameter.
                    string fdt = dt.ToString("yyyy-MM-dd-HHmmss");
                    string sdt = dt.ToString("yyyy-MM-dd HH:mm:ss");
                    string path = RbmStatusFolder;
                    string filename = string.Format(@"{0}\MultiHeadUpgradeStatusUpdate_{1}.xml", path, fdt);
                    int seq = 1;
                    // Two calls within the same second would collide, so a counter suffix is
                    // added: the second file gets "_1", the next "_2", and so on until a free name
                    // is found.
                    while (File.Exists(filename))
                    {
                        filename = string.Format(@"{0}\MultiHeadUpgradeStatusUpdate_{1}_{2}.xml", path, fdt, seq++);
                    }

                    List<string> data = new List<string>();
                    data.Add(string.Format(@"<?xml version=""1.0"" encoding=""utf-8"" ?>"));
                    data.Add(string.Format(@"<component-state>"));

                    data.Add(string.Format(@"	<component code=""{0}"">", cn));
                    data.Add(string.Format(@"		<state code=""{0}"">", cod));
                    // The dry-run prefix goes on both the display and the message text, so status
                    // files from a dry run can be told apart.
                    data.Add(string.Format(@"			<parameter code=""display_text"" value=""{0}{1}"" />", DryRunRbmText, cid));
                    data.Add(string.Format(@"			<parameter code=""message_text"" value=""{0}{1}"" />", DryRunRbmText, reason));
                    data.Add(string.Format(@"			<parameter code=""device.timestamp"" value=""{0}"" />", sdt));
                    data.Add(string.Format(@"		</state>"));
                    data.Add(string.Format(@"	</component>"));
                    data.Add(string.Format(@"</component-state>"));

                    CreateTextFile(filename, data);

                    _logger.LogInfo(string.Format("CreateRbmStatus state:{0} reason:{1}", state, reason));
                }
                else
                {
                    // Null arguments are printed as the word null so the warning still shows which
                    // argument was missing.
                    _logger.LogWarn(string.Format("CreateRbmStatus either reason({0}) or state({1}) is null or empty", reason == null ? "null" : reason, state == null ? "null" : state));
                    // if reason is null or empty, we can't do anything!  Just log this
                    // and move on.
                }
            }
            catch(Exception e)
            {
                // All failures, including an unreachable status folder, end here, so callers never
                // see an exception from status writing.
                _logger.LogErr(e.ToString());
            }
        }

        #region Private Methods
        // Method:      Init

        // Description: Initializes our AutomationMgr

        // Additional information: The important piece of work done here is to
        //                         go look for the MHUAuto_Config.xml file so
        //                         that we can properly auto respond to items in
        //                         the installer if we want to

        // *****************************************************************
        private bool Init()
        {
            // Always returns true; whether automation is enabled is recorded in _automationEnabled
            // instead.
            bool retVal = true;

            try
            {
                // Markers from an earlier run are removed so they are not mistaken for the outcome
                // of this one; a missing file or folder is ignored.
                System.IO.File.Delete(AUTOMATION_EXIT_FILE_DONE);
            }
            catch (System.Exception)
            {
            }

            try
            {
                System.IO.File.Delete(AUTOMATION_EXIT_FILE_RETRYING);
            }
            catch (System.Exception)
            {
            }

            _responses = new Dictionary<string, AutomationInfo>();

            // see if the file exists
            string automationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AUTOMATION_CONFIG_FILE);
            // The application base directory is searched first, then the current working
            // directory; if neither holds the file, automation stays disabled and all settings
            // keep their defaults.
            if (! File.Exists(automationFile))
            {
                automationFile = Path.Combine(Directory.GetCurrentDirectory(), AUTOMATION_CONFIG_FILE);
                if (! File.Exists(automationFile))
                {
                    automationFile = null;
                }
            }
            if (automationFile != null)
            {
                _logger.LogInfo(string.Format("App automation file found:{0}", automationFile));
                // try to load
                if (LoadResponses(automationFile))
                {
                    _automationEnabled = true;
                }
                // Private settings are read even when no condition loaded, so dry-run, reboot and
                // command-argument values can apply while automation is disabled.
                LoadPrivateConfig(automationFile);
            }

            return retVal;
        }

        private bool _automationEnabled = false;
        /// <summary>
        /// Keyed by each condition's Name value and filled only by LoadResponses.
        /// </summary>
        private Dictionary<string, AutomationInfo> _responses;
        private EventLoggingHelper _logger;
        /// <summary>
        /// Backing field for CurrentCondition; it holds the result of the most recent
        /// CheckCondition.
        /// </summary>
        private AutomationInfo _info;

        private const string AUTOMATION_CONFIG_FILE = "MHUAuto_Config.xml";
        private const string AUTOMATION_EXIT_FILE_DONE = "C:\\temp\\MHUAuto_Done.txt";
        private const string AUTOMATION_EXIT_FILE_RETRYING = "C:\\temp\\MHUAuto_Retrying.txt";

        private bool _rebootAfterFailure = false;
        private bool _dryRun = false;
        #endregion Private Methods

        /// <summary>
        /// Relies on CurrentCondition from the last CheckCondition; if none matched, the blank
        /// condition takes the done path.
        /// </summary>
        public void CreateExitStatus()
        {
            if (_automationEnabled)
            {
                // exit gracefully
                List<string> data = new List<string>();
                // The first line of either marker file is the local time of exit.
                data.Add(DateTime.Now.ToString());
                // The retry marker also records the reason and RBM state of the condition that
                // asked for a later retry, one per line.
                if (CurrentCondition.RetryLater)
                {
                    data.Add(CurrentCondition.Reason);
                    data.Add(CurrentCondition.RbmState);
                    CreateTextFile(AUTOMATION_EXIT_FILE_RETRYING, data);
                }
                else
                {
                    // The cleanup command is launched only on this path, after the done marker has
                    // been written.
                    CreateTextFile(AUTOMATION_EXIT_FILE_DONE, data);
                    CleanupLauncher();
                }
            }
        }

        /// <summary>
        /// Enabled by default, but without LCU_Path and LCU_Cmd values the path stays null and
        /// CleanupLauncher ends in its warning branch.
        /// </summary>
        private bool _lcuEnabled = true;      // default to MHU2 behavior
        private string _lcuPath;
        private string _lcuCmd;
        private string _lcuArgs;
        private bool _rbmStopEnabled;

        private void CleanupLauncher()
        {
            if (_lcuEnabled)
            {
                try
                {
                    _logger.LogInfo(string.Format("CleanupLauncher: {0} {1} ...", Path.Combine(_lcuPath, _lcuCmd), _lcuArgs));
                    // The command is started without waiting for it; any failure to start,
                    // including a null path, is logged as a warning only.
                    Process.Start(Path.Combine(_lcuPath, _lcuCmd), _lcuArgs);
                }
                catch (Exception e)
                {
                    _logger.LogWarn(string.Format("CleanupLauncher: error: {0}", e.Message));
                }

            }
        }

        /// <summary>
        /// Reads root children named Key whose first attribute is "Conditions", then their Key
        /// children whose first attribute starts with "Condition"; each of those gives one
        /// AutomationInfo built from Value elements matched by their first attribute.
        /// </summary>
        private bool LoadResponses(string fullPath)
        {
            bool retVal = false;
            try
            {
                if (File.Exists(fullPath))
                {
                    IEnumerable<XElement> q1 = from key in XElement.Load(fullPath).Elements("Key") where key.FirstAttribute.Value == "Conditions" select key;
                    IEnumerable<XElement> q2 = from key in q1.Elements("Key") where key.FirstAttribute.Value.StartsWith("Condition") select key;
                    foreach (var q in q2)
                    {
                        IEnumerable<XElement> q3 = from val in q.Elements("Value") where val.FirstAttribute.Value == "Name" select val;
                        IEnumerable<XElement> q4 = from val in q.Elements("Value") where val.FirstAttribute.Value == "Continue" select val;
                        IEnumerable<XElement> q5 = from val in q.Elements("Value") where val.FirstAttribute.Value == "RbmStatus" select val;
                        IEnumerable<XElement> q6 = from val in q.Elements("Value") where val.FirstAttribute.Value == "RetryLater" select val;
                        IEnumerable<XElement> q7 = from val in q.Elements("Value") where val.FirstAttribute.Value == "RbmState" select val;

                        AutomationInfo info = new AutomationInfo();
                        // Only the first matching Value counts, and an empty one leaves the
                        // AutomationInfo default in place.
                        if (q3 != null && q3.Count() > 0 && q3.ElementAt(0).Value.Length > 0)
                        {
                            info.Name = q3.ElementAt(0).Value;
                        }
                        if (q4 != null && q4.Count() > 0 && q4.ElementAt(0).Value.Length > 0)
                        {
                            // bool.Parse accepts "true" or "false" in any case and throws on other
                            // text, which stops loading through the catch below.
                            info.AutoContinue = bool.Parse(q4.ElementAt(0).Value);
                        }
                        if (q5 != null && q5.Count() > 0 && q5.ElementAt(0).Value.Length > 0)
                        {
                            info.RBMStatusUpdate = bool.Parse(q5.ElementAt(0).Value);
                        }
                        if (q6 != null && q6.Count() > 0 && q6.ElementAt(0).Value.Length > 0)
                        {
                            info.RetryLater = bool.Parse(q6.ElementAt(0).Value);
                        }
                        if (q7 != null && q7.Count() > 0 && q7.ElementAt(0).Value.Length > 0)
                        {
                            info.RbmState = q7.ElementAt(0).Value;
                        }
                        // A second condition with the same Name, or one without a Name, throws
                        // here; conditions added before it stay in the dictionary but the method
                        // returns false.
                        _responses.Add(info.Name, info);
                    }
                    // Success means at least one condition was loaded, so an empty Conditions
                    // section keeps automation disabled.
                    if (_responses.Count > 0)
                    {
                        retVal = true;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr(string.Format("LoadResponses: error: {0}", e.Message));
            }
            return retVal;
        }

        /// <summary>
        /// Reads Value elements under root Key elements whose first attribute is "Private", one
        /// setting at a time in a fixed order; an exception stops the remaining settings, which
        /// then keep their defaults.
        /// </summary>
        private void LoadPrivateConfig(string fullPath)
        {
            try
            {
                if (File.Exists(fullPath))
                {
                    var ks = from key in XElement.Load(fullPath).Elements("Key") where key.FirstAttribute.Value == "Private" select key;

                    var values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "RebootAfterFailure" select val;
                    if (values != null && values.Count() > 0 && values.ElementAt(0).Value.Length > 0)
                    {
                        _rebootAfterFailure = bool.Parse(values.ElementAt(0).Value);
                    }

                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "DryRun" select val;
                    if (values != null && values.Count() > 0 && values.ElementAt(0).Value.Length > 0)
                    {
                        _dryRun = bool.Parse(values.ElementAt(0).Value);
                    }

                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "LocalRebootAfterDryRun" select val;
                    if (values != null && values.Count() > 0 && values.ElementAt(0).Value.Length > 0)
                    {
                        _rebootAfterDryRun = bool.Parse(values.ElementAt(0).Value);
                    }

                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "DryRunRbmDisplayText" select val;
                    // No length check here, so an empty element deliberately sets an empty prefix.
                    if (values != null && values.Count() > 0)
                    {
                        _dryRunRbmDisplayText = values.ElementAt(0).Value;      // default to this being empty string
                    }

                    // LCU
                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "LCU_Enabled" select val;
                    // Unlike the first three flags, an empty value is not skipped: bool.Parse
                    // throws and the settings after this one are not read.
                    if (values != null && values.Count() > 0)
                    {
                        _lcuEnabled = bool.Parse(values.ElementAt(0).Value);
                    }
                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "LCU_Path" select val;
                    if (values != null && values.Count() > 0)
                    {
                        _lcuPath = values.ElementAt(0).Value;
                        // The comparison ignores case, so "!CurrentDir!" also selects the
                        // application base directory.
                        if (_lcuPath.ToLower().Equals("!currentdir!"))
                        {
                            _lcuPath = AppDomain.CurrentDomain.BaseDirectory;
                        }
                    }
                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "LCU_Cmd" select val;
                    if (values != null && values.Count() > 0)
                    {
                        _lcuCmd = values.ElementAt(0).Value;
                    }
                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "LCU_Args" select val;
                    if (values != null && values.Count() > 0)
                    {
                        _lcuArgs = values.ElementAt(0).Value;
                    }
                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "StopRBMEnabled" select val;
                    if (values != null && values.Count() > 0)
                    {
                        _rbmStopEnabled = bool.Parse(values.ElementAt(0).Value);
                    }
                    values = from val in ks.Elements("Value") where val.FirstAttribute.Value == "UpgradeCommandArgs" select val;
                    if (values != null && values.Count() > 0)
                    {
                        _upgradeCommandArgs = values.ElementAt(0).Value;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr(string.Format("LoadPrivateConfig: error: {0}", e.Message));
            }
        }

        #region RBM Helpers
        /// <summary>
        /// Uses the CATAPULT_HOME environment variable when it is set and non-empty, giving
        /// "&lt;home&gt;\output\comphotfolder"; otherwise status files go to C:\temp.
        /// </summary>
        private string RbmStatusFolder
        {
            get
            {
                string catapult = Environment.GetEnvironmentVariable("CATAPULT_HOME");
                if (catapult == null || catapult.Length == 0)
                {
                    return @"C:\temp";
                }
                else
                {
                    return Path.Combine(catapult, @"output\comphotfolder");
                }
            }
        }

        /// <summary>
        /// Defaults to the "ZALSALIO" component code and switches to "DPS_Application" only when
        /// the E:\DPS900\bin directory exists; it is re-checked on every status write.
        /// </summary>
        private string RbmComponentName
        {
            get
            {
                string cn = "ZALSALIO";
                if (Directory.Exists(@"E:\DPS900\bin") == true)
                {
                    cn = "DPS_Application";
                }
                return cn;
            }
        }

        private bool CreateTextFile(string filename, List<string> lines)
        {
            bool retVal = true;

            try
            {
                // StreamWriter overwrites an existing file of the same name and writes UTF-8; any
                // failure is logged and reported as false.
                TextWriter writer = new StreamWriter(filename);
                foreach (string line in lines)
                {
                    writer.WriteLine(line);
                }
                writer.Close();
            }
            catch(Exception e)
            {
                _logger.LogErr(e.ToString());
                retVal = false;
            }
            return retVal;
        }
        #endregion RBM Helpers
    }
}
