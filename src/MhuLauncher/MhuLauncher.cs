/*
 * Decides, each time it is run, whether to start the upgrader executable that sits next to it, and
 * keeps a Windows scheduled task re-running itself until that upgrade is done or given up. The
 * constructor reads an XML settings file into private lists and flags, and every later check uses
 * them. CheckAndLaunch runs its gates in a fixed order: a done-marker file, fatal conflicts, the
 * configured preparation kills and commands, a user check that may hand off to a one-shot task, a
 * start-date file that limits retries to a number of days, ordinary conflicts, the launch-hour
 * window, and an inventory of required files with optional hash comparison. XML status files are
 * written for outside monitoring at the start and at fatal stops, and CleanUp deletes the
 * recurring task and the temp files. GenerateHashCodesFromFileList is a separate path that prints
 * path-and-hash lines for building such an inventory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using MhuLib;

namespace MhuLauncher
{
    /// <summary>
    /// Each instance loads its settings once, in the constructor; the per-run state is the fields
    /// below, plus files under C:\temp and the scheduled tasks, which are shared between runs.
    /// </summary>
    public class Launcher
    {
        /// <summary>
        /// Account the scheduled tasks run as; CheckAndLaunch compares it case-insensitively with
        /// Environment.UserName and hands off to SchedNow when they differ.
        /// </summary>
        private const string TASK_USER = "kioskuser1";
        /// <summary>
        /// Placeholders: {0} schedule frequency (ScheduleFrequency setting, default HOUR), {1} full
        /// path of this launcher's exe, {2} TASK_USER, {3} Win7ExtraArgs. The task name here is the
        /// one TASK_DELETE removes, so the two must stay in step.
        /// </summary>
        private const string TASK_START = "SCHTASKS /Create /SC {0} /TN MHU_LAUNCHER /TR {1} /RP PASSWORD_PLACEHOLDER /RU {2}{3}";
        /// <summary>
        /// One-shot task with a fixed start time; SchedNow adds a /Run line after it so it starts
        /// at once whatever that time is. {0} is the launcher path, possibly quoted together with a
        /// flag, {1} the user, {2} Win7ExtraArgs.
        /// </summary>
        private const string TASK_STARTNOW = "SCHTASKS /Create /SC ONCE /TN MHU_NOW /TR {0} /RP PASSWORD_PLACEHOLDER /RU {1} /ST 00:00:00{2}";
        /// <summary>
        /// Runs in SchedRemove during CleanUp; deletes only the recurring task, not the one-shot
        /// MHU_NOW task.
        /// </summary>
        private const string TASK_DELETE = "SCHTASKS /Delete /F /TN MHU_LAUNCHER";
        /// <summary>
        /// One batch file shared by SchedAdd, SchedRemove and SchedNow; each rewrites it completely
        /// and then runs it, and CleanupTempFiles deletes it.
        /// </summary>
        private const string TASK_BATCH_FILE = @"C:\temp\_MHULauncherTask.bat";

        /// <summary>
        /// Its first line holds the time of the first launch as written by ResetStatusFile. Its
        /// existence is what marks that the recurring task was already created, and DaysWaiting
        /// counts from it.
        /// </summary>
        private const string START_DATE_FILE = @"C:\temp\MHULauncherStatus.txt";
        /// <summary>
        /// Looked up in the application base directory; each line is a path relative to
        /// _installDir, optionally followed by _hashCheckSeparator and an expected hash.
        /// </summary>
        private const string INFENTORY_FILE = "FileList.txt";
        private const string MHULAUNCHER_APP = "MhuLauncher.exe";
        private const string CONFIG_FILE = "MhuLauncherSettings.xml";
        /// <summary>
        /// Default root that inventory paths are combined with; the InstallDir setting replaces it.
        /// </summary>
        private const string INSTALL_DIR = @"E:\StartupInstaller\KPEX";

        private const string MHU_APP_NOEXT = "MultiHeadUpgrader";
        /// <summary>
        /// CheckAndLaunch starts this name from the application base directory.
        /// </summary>
        private const string MHU_APP = "MultiHeadUpgrader.exe";

        private const string SETUP_APP = "setup.exe";
        /// <summary>
        /// Started with no path, so it is resolved the way Process.Start resolves a bare file name.
        /// </summary>
        private const string KILL_APP = "ProcessTerminator.exe";
 
        /// <summary>
        /// When this file exists at the start of CheckAndLaunch, the run cleans up and stops;
        /// CleanupTempFiles deletes it as well.
        /// </summary>
        private const string MHU_AUTOMATION_EXIT_FILE_DONE = @"C:\temp\MHUAuto_Done.txt";

        /// <summary>
        /// InitMhuAutomationFile copies this file over MHU_AUTOMATION_CONFIG_LIVE_FILE, both in the
        /// application base directory.
        /// </summary>
        private const string MHU_AUTOMATION_CONFIG_SAMPLE_FILE = "MHUAuto_Config_Sample.xml";
        private const string MHU_AUTOMATION_CONFIG_LIVE_FILE = "MHUAuto_Config.xml";

        /// <summary>
        /// Default retry window; the DaysToWaitForMhu setting overrides it.
        /// </summary>
        private const int WAIT_FOR_MHU_COMPLETE_DAYS = 7;

        private EventLoggingHelper log;
        private string _installDir = INSTALL_DIR;
        private string _scheduleFrequency = "HOUR";
        private int _waitForMhuCompleteDays = WAIT_FOR_MHU_COMPLETE_DAYS;
        /// <summary>
        /// Hour strings compared with DateTime.Now.ToString("%H"), so entries read "0" to "23" with
        /// no leading zero; an empty list accepts every hour.
        /// </summary>
        private List<string> _acceptableLaunchHours;
        /// <summary>
        /// Shared by TimeDurationLogger start and end calls, so only one timed step can be measured
        /// at a time.
        /// </summary>
        private DateTime stepDurationStartTime;
        /// <summary>
        /// When true, KILL_APP runs and is waited for before the upgrader starts.
        /// </summary>
        private bool _killAll = false;
        private List<string> _prepKillAcceptableHours;
        /// <summary>
        /// Process names as Process.GetProcessesByName takes them, that is without ".exe".
        /// </summary>
        private List<string> _prepKillProcList;
        private List<string> _prepDoAcceptableHours;
        /// <summary>
        /// Each entry is "command:arguments", split on ':'; only the first two pieces are used.
        /// </summary>
        private List<string> _prepDoProcList;
        /// <summary>
        /// Non-fatal conflicts only skip this launch and leave the schedule in place; entries are
        /// process names without extension.
        /// </summary>
        private List<string> _conflictExecList;
        /// <summary>
        /// Paths may contain %VAR% references; ConflictingFilesExist expands them before checking.
        /// </summary>
        private List<string> _conflictFileList;
        /// <summary>
        /// Fatal conflicts are checked before anything else and end the run with CleanUp unless
        /// persistent mode is on.
        /// </summary>
        private List<string> _fatalConflictExecList;
        private List<string> _fatalConflictFileList;
        private bool _hashCheckEnabled;
        private string _hashCheckAlgorithm = "SHA1";
        /// <summary>
        /// CheckInventory sets this to the full path of the first file whose hash differs;
        /// CheckAndLaunch reports it and looks up its package.
        /// </summary>
        private string _hashCheckBadFileName = "";
        private List<string> _hashCheckExcludeList;
        private List<string> _hashGenExcludeList;
        /// <summary>
        /// Splits an inventory line into path and hash; only the first character of the configured
        /// value is used.
        /// </summary>
        private char _hashCheckSeparator = '|';
        /// <summary>
        /// Has no default; while unset, Path.Combine in FileInWhichPackage throws, which that
        /// method catches and logs before returning an empty package name.
        /// </summary>
        private string _pkgXRefInstallDir;
        private string _pkgXRefFileName = "ListOfInstallFiles.txt";
        /// <summary>
        /// In the cross-reference file, a line starting with this token names a package, and the
        /// lines after it list that package's files.
        /// </summary>
        private string _pkgXRefPrefixToken = "PACKAGE-NAME";

        /// <summary>
        /// Logging and settings are set up here, so a changed settings file only takes effect in a
        /// new instance.
        /// </summary>
        public Launcher()
        {
            Init();
        }

        /// <summary>
        /// Rewrites the start date to now when the start-date file already exists, which gives a
        /// failing upgrade a full retry window again.
        /// </summary>
        public bool LaunchWithResetStartDate()
        {

            return CheckAndLaunch(false, true);
        }

        /// <summary>
        /// Skips the launch-hour gate but none of the other checks; SchedNow carries the flag as
        /// -now when a user hand-off is needed.
        /// </summary>
        public bool LaunchWithDisabledTimeCheck()
        {

            return CheckAndLaunch(true, false);
        }


        public bool CheckAndLaunch()
        {
            return CheckAndLaunch(false, false);
        }

        /// <summary>
        /// Returns true on every path; outcomes show only in the log, the status files, the
        /// scheduled tasks and the processes started.
        /// </summary>
        public bool CheckAndLaunch(bool disableTimeCheck, bool resetStartDate)
        {
            bool rc = true;

            // Checked first, so a finished upgrade removes its schedule and temp files even when
            // conflicts are present.
            if (File.Exists(MHU_AUTOMATION_EXIT_FILE_DONE))
            {
                log.LogInfo(string.Format("CheckAndLaunch: MHU is done (file exists:{0})", MHU_AUTOMATION_EXIT_FILE_DONE));
                CleanUp();
                return rc;
            }


            // Checked before Preparations, so a fatal process is caught even if it is also on the
            // prep-kill list.
            if (ConflictingProcessRunning(_fatalConflictExecList) || ConflictingFilesExist(_fatalConflictFileList))
            {
                string msg = string.Format("Encountered a process or file that is concidered a fatal conflict (e.g. MsiInstaler). Bail and Unschedule.");
                log.LogErr(msg);
                // In persistent mode the schedule and start-date file survive, so the recurring
                // task tries again on its next run.
                if (MultiHeadUpgradeManager.isPersistentModeOn())
                {
                    log.LogWarn("Persistent Mode is on. Not cleaning up temp files and schedule but still exiting since MsiInstaller is running.");
                }
                else
                {
                    CleanUp();
                }
                return rc;
            }


           // This also runs before the user check, so it happens both in the process that hands
           // off and in the one the one-shot task starts.
           Preparations();  //do any prep things like kill MsiInstaller, cp files around, etc. before checking for non fatal conflicts...
            //and more importantly before doing the inventory check, since that is probably the most common cause of initial starting problems
            //and the prep things may very well resolve other problems. e.g. copy package to SkUData\Install.


            log.LogInfo(string.Format("CheckAndLaunch - START\ndisableTimeCheck={0} resetStartDate={1} user={2})",
                disableTimeCheck, resetStartDate, Environment.UserName));

            // ToUpper on both sides makes the match case-insensitive.
            if (Environment.UserName.ToUpper() != TASK_USER.ToUpper())
            {
                    log.LogWarn(string.Format(
                        "Current user ({0}) and needed user ({1}) do not match. Run SchedNow() and bail ...",
                                               Environment.UserName,
                                               TASK_USER));
                    // Only one flag is passed on: when both are true, -now wins and the start-date
                    // reset is lost.
                    SchedNow(disableTimeCheck, resetStartDate);

                    return rc; //do NOT continue after SchedNow() because the scheduled task starts the launcher again as the needed user.
            }

            // Runs on every run as the task user that gets past the first checks, so the live
            // automation config is reset from the sample each time.
            InitMhuAutomationFile();

            // The file's presence separates the first run, which schedules the recurring task,
            // from later runs, which check the retry window.
            if (File.Exists(START_DATE_FILE))
            {
                //if we get the resetStartDate flag then rewrite the file that
                //contains the start date.
                //This keeps the upgrade from being skipped automatically at the 0th day in
                //the time window (e.g. 7 days): once the user is authorized and the
                //upgrade is started, it gets a chance to actually perform the upgrade.
                //The calling app sets this flag to TRUE to get past the 0th day
                //in cases where a retry is appropriate. Otherwise if this flag
                //is FALSE (i.e. default) the original behaviour applies.
                if (resetStartDate)
                    ResetStatusFile();


                // DaysWaiting counts whole elapsed days. Example with the default of 7: a start
                // time of 10:00 on one day gives 7 at 09:00 eight days later, which is not more
                // than 7, so the run goes on; at 10:00 that day it reaches 8 and the run gives up.
                int daysWaiting = this.DaysWaiting;
                if (daysWaiting > _waitForMhuCompleteDays)
                {
                    //we have been unsuccessful for > WAIT_FOR_MHU_COMPLETE_DAYS
                    //save the support engineer some trouble and give up
                    string msg = string.Format("Have tried unsuccessfully for {0} days. Give up.",
                        daysWaiting, _waitForMhuCompleteDays);
                    // The status is written before CleanUp, so monitoring sees the reason even
                    // though the schedule is then removed and no further runs occur.
                    CreateRbmStatus("Exceeded Retry Days", msg, "MultiHeadUpgrade_Fatal");
                    log.LogErr(msg);
                    CleanUp();
                    return rc;

                }
            }
            else
            {

                //first time we've been here, so do various startup actions
                //that need to be done - log date of first launch, schedule
                //this launcher to run per the ScheduleFrequency setting, etc.

                CreateRbmStatusStart();
                // The start date is written before the task is created; after CleanUp deletes the
                // file, the next run counts as a first run again.
                ResetStatusFile();
                SchedAdd();

            }

            //check for conflicts
            if (!ConflictingProcessRunning(_conflictExecList)
                    && !ConflictingFilesExist(_conflictFileList))
            {
                // When any of these gates fails nothing is started, and the recurring task tries
                // again on its next run.
                if (IsTimeAcceptableToLaunch || disableTimeCheck)
                {
                    // Checks only that files exist; IsInventoryValid below reads the whole
                    // inventory again, this time comparing hashes.
                    if (IsInventoryComplete)
                    {
                        if (_hashCheckEnabled && !IsInventoryValid)
                        {
                            // Returns an empty string when the file maps to no package or the
                            // cross-reference file cannot be read.
                            string pkgName = FileInWhichPackage(_hashCheckBadFileName);
                            string msg = string.Format("Inventory checksum failed for file: {0} in package: {1}", _hashCheckBadFileName, pkgName);
                            CreateRbmStatus("Inventory checksum Problem", msg, "MultiHeadUpgrade_Fatal");
                            log.LogErr(msg);
                            CleanUp();
                            return rc;
                        }
                        // The kill app is waited for, so the processes it ends are gone before the
                        // upgrader starts.
                        if (_killAll)
                        {
                            log.LogInfo(string.Format("CheckAndLaunch: {0} ...", MHU_APP));

                            CreateLocalProcess(KILL_APP, "", true);
                        }


                        //if disableTimeCheck is TRUE (and the setting is enabled in the calling app),
                        //then this code will force MHU to be launched even if the business rules
                        //say we can't, because there is no time window to accept the software upgrade
                        //as of yet, or the time window is closed.
                        //This is the ultimate "authorizaton" logic.
                        //Don't do this unless you're really sure your user wants to do this
                        //sooner or later-UX design issue...
                        log.LogInfo(string.Format("CheckAndLaunch: Launch MHU (its go time) ...")); 

                        // Not waited for; the launcher logs and returns while the upgrader runs.
                        CreateLocalProcess(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MHU_APP), "/L:MHULAUNCHER", false);
                    }
                }
            }

 
 
            // Evaluated again, and logged again, independently of whether a launch happened above;
            // the heartbeat check runs only outside the launch hours.
            if (!IsTimeAcceptableToLaunch)
            {
                PhantomKioskMgr pkm = new PhantomKioskMgr();
                pkm.HeartbeatCheck();
            }

            log.LogInfo("CheckAndLaunch - exit");
            return rc;
        }


        /// <summary>
        /// Each part is gated by its own hour list. Any exception, such as killing a process that
        /// already exited, skips the remaining prep steps but is only logged; the result is always
        /// true.
        /// </summary>
        public bool Preparations()
        {

            bool rc = true;

            try
            {

                Process[] myProcs;

                if (IsTimeAcceptable(_prepKillAcceptableHours, "for PREP-KILL"))
                {
                    foreach (string proc in _prepKillProcList)
                    {
                        // Every running instance with that name is killed, not just the first.
                        myProcs = Process.GetProcessesByName(proc);
                        foreach (Process myProc in myProcs)
                        {
                            log.LogInfo(string.Format("PREP-KILL: Looked for: [{0}] Found ID: [{1}] NAME: [{2}]",
                                 proc, myProc.Id, myProc.ProcessName));
                            myProc.Kill();
                        }
                    }
                }

                if (IsTimeAcceptable(_prepDoAcceptableHours, "for PREP-DO"))
                {
                    List<string> args;
                    foreach (string proc in _prepDoProcList)
                    {
                        // Example: "tool.exe:/q" gives command "tool.exe" with arguments "/q";
                        // "tool.exe" alone gives empty arguments. Prep commands are not waited
                        // for.
                        args = new List<string>(proc.Split(':'));
                        CreateLocalProcess(args[0], args.Count > 1 ? args[1] : "", false);
                    }
                }
            }
            catch (Exception e)
            {

                log.LogErr(string.Format("Preparations: exception:{0}", e.Message));
            }
            return rc;
        }
        /// <summary>
        /// Returns null when the file does not exist or the hasher throws, and callers treat both
        /// cases the same way.
        /// </summary>
        public string GenerateHash(string fileName)
        {
            string hashCode = null;
            try
            {
                if (File.Exists(fileName))
                {
                    // A new Hasher is built per file with the configured algorithm name.
                    Hasher hasher = new Hasher(_hashCheckAlgorithm);                  
                    hashCode = hasher.HashFile(fileName);
                }
            }
            catch (Exception e)
            {
                log.LogWarn(string.Format("GenerateHash: problem with file: {0} Exception: {1}", fileName, e.Message));
            }
            return hashCode;
        }
        /// <summary>
        /// Paths from the list are used as written, relative to the current directory, unlike
        /// CheckInventory, which combines them with _installDir. Output goes to standard output as
        /// path|hash lines. The first missing file or failed hash stops the loop and returns false,
        /// with earlier lines already written.
        /// </summary>
        public bool GenerateHashCodesFromFileList(string inventoryFileName)
        {

            bool rc = true;
            TimeDurationLogger(null); //start timer
            log.LogInfo(string.Format("GenerateHashCodesFromFileList using algorithm: {0}", _hashCheckAlgorithm));
            try
            {
                if (File.Exists(inventoryFileName))
                {
                    StreamReader reader = null;
                    try
                    {

                        reader = new StreamReader(inventoryFileName);
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            string fileStr = line;
                            // Any hash already on the line is dropped, so an existing inventory
                            // can be fed back in to regenerate its hashes.
                            if (line.Contains(_hashCheckSeparator))
                            {
                                // Example: "bin\a.dll|ABC" keeps "bin\a.dll"; any text after a
                                // second separator is ignored.
                                string[] pair = line.Split(_hashCheckSeparator);
                                fileStr = pair[0];
                            }

                            string fileName = fileStr;

                            // Excluded files get no output line at all, so they drop out of the
                            // generated inventory.
                            if (ToBeExcluded(fileName, _hashGenExcludeList))
                            {
                                log.LogInfo(string.Format("Found in gen exclusion list. Exclude file: {0}{1}", Environment.NewLine, fileName));
                                continue;
                            }

                            if (!File.Exists(fileName))
                            {
                                rc = false;
                                Console.Error.WriteLine(string.Format("ERROR: Inventory file not found: {0}", fileName));
                                log.LogErr(string.Format("Inventory file not found: {0}", fileName));
                                break;
                            }


                            string hashCode = GenerateHash(fileName);
                                             
                            if (string.IsNullOrEmpty(hashCode))
                            {
                                rc = false;
                                Console.Error.WriteLine(string.Format("ERROR: Cant gen hash for file: {0}", fileName));
                                log.LogErr(string.Format("Cant gen hash for file: {0}", fileName));
                                break;                
                            }
                        

                            //output to StdOut for log redirection
                            Console.WriteLine(string.Format("{0}{1}{2}", fileName, _hashCheckSeparator, hashCode)); //form:  file|hashcode
                        }




                    }
                    finally
                    {
                        // The finally block closes the reader even when a break or an exception
                        // leaves the loop.
                        if (reader != null)
                            reader.Close();
                    }
                }
                else
                {
                    // A missing list file counts as a failure, but it is logged as a warning
                    // rather than an error.
                    rc = false;
                    Console.Error.WriteLine(string.Format("ERROR: Inventory file not found: {0}", inventoryFileName));
                    log.LogWarn(string.Format("Inventory file not found: {0}", inventoryFileName));
                }
            }
            catch (Exception e)
            {
                rc = false;
                Console.Error.WriteLine(string.Format("ERROR: Exception:{0}", e.Message));
                log.LogErr(string.Format("Exception:{0}", e.Message));
            }

            // Logged on every path, including failures, because the catch does not return.
            TimeDurationLogger("GenerateHashCodeFromFileList"); //end timer, log it

            return rc;

        }


        /// <summary>
        /// A full rescan with hash comparison; it only compares hashes when _hashCheckEnabled is
        /// set, and otherwise gives the same result as IsInventoryComplete.
        /// </summary>
        public bool IsInventoryValid
        {
            get { return CheckInventory(true); }
        }

        public bool IsInventoryComplete
        {
            get { return CheckInventory(false); }
        }



        /// <summary>
        /// Stops at the first missing file or hash mismatch and returns false. A missing inventory
        /// file also returns false, so CheckAndLaunch waits for it to appear. Lines without a
        /// separator, or with an empty hash, are only checked for existence.
        /// </summary>
        public bool CheckInventory(bool checkHashCodes)
        {
            bool rc = true;

            TimeDurationLogger(null); //start timer

            try
            {
                string inventoryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, INFENTORY_FILE);
                if (File.Exists(inventoryPath))
                {
                    StreamReader reader = null;
                    try {
                        reader = new StreamReader(inventoryPath);

                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                string fileStr = line;
                                string hashCode = null;
                                if (line.Contains(_hashCheckSeparator))
                                {
                                    string[] pair = line.Split(_hashCheckSeparator);
                                    fileStr = pair[0];
                                    // Text between the first and second separator; later pieces
                                    // are ignored.
                                    hashCode = pair[1];
                                }

                                // Exclusion is a case-sensitive substring test against the
                                // relative path, before it is combined with _installDir.
                                if (ToBeExcluded(fileStr, _hashCheckExcludeList))
                                {
                                    log.LogInfo(string.Format("Found in exclusion list. Exclude file: {0}{1}", Environment.NewLine, fileStr));
                                    continue;
                                }

                                // If fileStr is a rooted path, Path.Combine returns it unchanged
                                // and _installDir is ignored.
                                string fileName = Path.Combine(_installDir, fileStr);

                                if (!File.Exists(fileName))
                                {
                                    rc = false;
                                    log.LogWarn(string.Format("CheckInventory: inventory file reference DOES NOT EXIST (yet?): {0}", fileName));
                                    break;
                                }

                                if (_hashCheckEnabled)
                                {

                                    if (checkHashCodes && !string.IsNullOrEmpty(hashCode))
                                    {
                                        string expectedHash = GenerateHash(fileName);
                                        // A case-sensitive comparison, so inventory hashes must
                                        // match the hasher's output text exactly, for example in
                                        // letter case.
                                        if (!expectedHash.Equals(hashCode))
                                        {
                                            rc = false;
                                            log.LogWarn(string.Format("CheckInventory: Bad hash value detected. {0}File: {0}{1}{0}hash then: {0}{2}{0}hash now: {0}{3}{0}",
                                                Environment.NewLine, fileName, hashCode, expectedHash));
                                            // The full path is stored, and FileInWhichPackage
                                            // matches cross-reference lines as substrings of it.
                                            _hashCheckBadFileName = fileName;
                                            break;
                                        }
                                    }
                                } // _hashCheckEnabled                      

                            }

                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                    }
                }
                else
                {
                    rc = false;
                    log.LogWarn(string.Format("CheckInventory: inventory file DOES NOT EXIST (yet?): {0}", inventoryPath));
                }
            }
            catch (Exception e)
            {

                // An exception, such as a null from GenerateHash, ends the scan as a failure.
                rc = false;
                log.LogErr(string.Format("CheckInventory: exception:{0}", e.Message));
            }

            // The step is logged with which check ran, because IsInventoryComplete and
            // IsInventoryValid each trigger their own full scan.
            TimeDurationLogger(string.Format("CheckInventory CheckHashCodes = {0}", checkHashCodes)); //end timer, log it

            return rc;
                         
        }


        /// <summary>
        /// The task delete is waited for before the temp files go, so the batch file still exists
        /// while it runs; the PhantomKioskMgr cleanup comes last.
        /// </summary>
        public void CleanUp()
        {
            log.LogInfo("CleanUp and exit");
            SchedRemove();
            CleanupTempFiles();
            PhantomKioskMgr.Cleanup();
        }

        
        /// <summary>
        /// Empty defaults mean that, without a settings file, there are no conflicts and no prep
        /// steps, all hours are accepted and hash checking is off.
        /// </summary>
        private void Init()
        {
            log = new EventLoggingHelper("MHULAUNCHER");
            _acceptableLaunchHours = new List<string>(); //empty means all hours are acceptable
            _prepKillAcceptableHours = new List<string>(); //empty means all hours are acceptable
            _prepKillProcList = new List<string>();
            _prepDoAcceptableHours = new List<string>(); //empty means all hours are acceptable
            _prepDoProcList = new List<string>();
            _hashCheckExcludeList = new List<string>();
            _hashGenExcludeList = new List<string>();
            _conflictExecList = new List<string>();
            _conflictFileList = new List<string>();
            _fatalConflictExecList = new List<string>();
            _fatalConflictFileList = new List<string>();
            // Reset here so a fresh instance reports no bad file until CheckInventory finds one.
            _hashCheckBadFileName = "";

            LoadConfigData();
        }

        /// <summary>
        /// Reads &lt;Key&gt; elements whose first attribute's value is "Private", then their
        /// &lt;Value&gt; elements matched by the first attribute's value, whatever that attribute
        /// is called. Only the first match counts, and empty text keeps the default. Parse errors
        /// are not caught, so a bad number or boolean throws out of the constructor.
        /// </summary>
        private void LoadConfigData()
        {
            string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE);
            if (File.Exists(configPath))
            {

                // Every <Key> element needs at least one attribute, because FirstAttribute is read
                // on each of them.
                IEnumerable<XElement> values = from key in XElement.Load(configPath).Elements("Key")
                                               where key.FirstAttribute.Value == "Private"
                                               select key;

                // Kept in a separate variable only so the summary log below can show the raw hours
                // text.
                string hrsString = "";

                IEnumerable<XElement> valuesList = from val in values.Elements("Value")
                                                   where val.FirstAttribute.Value == "AcceptableLaunchHours"
                                                   select val;

                // Count() forces the query, which scans all Value elements under every Private
                // key.
                if (valuesList != null && valuesList.Count() > 0 && valuesList.ElementAt(0).Value.Length > 0)
                {
                    hrsString = valuesList.ElementAt(0).Value;
                    // Entries are not trimmed: "8,9,10" gives "8", "9" and "10", while "8, 9"
                    // gives " 9", which never matches an hour.
                    _acceptableLaunchHours = new List<string>(hrsString.Split(','));
                }


                //override build-specific settings
                IEnumerable<XElement> valuesList1 = from val in values.Elements("Value")
                                                    where val.FirstAttribute.Value == "ScheduleFrequency"
                                                    select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    _scheduleFrequency = valuesList1.ElementAt(0).Value;

                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "InstallDir"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    _installDir = valuesList1.ElementAt(0).Value;
                    // The placeholders are matched case-insensitively; !currentdir! uses the
                    // application base directory.
                    if (_installDir.ToLower().Equals("!currentdir!"))
                    {
                        _installDir = AppDomain.CurrentDomain.BaseDirectory;
                    }
                    else if (_installDir.ToLower().Equals("!parentdir!"))
                    {
                        DirectoryInfo info = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                        // The parent of the application base directory, for packages whose
                        // executables sit one level below the install root.
                        _installDir = info.Parent.FullName;                        
                    }
                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "DaysToWaitForMhu"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    // Int32.Parse throws on non-numeric text; a value of 0 gives up on the first
                    // later run that is at least one full day after the start.
                    _waitForMhuCompleteDays = Int32.Parse(valuesList1.ElementAt(0).Value);

                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "ProcessTerminate"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    // Boolean.Parse takes "true" or "false" in any letter case and throws on
                    // anything else, such as "1".
                    _killAll = Boolean.Parse(valuesList1.ElementAt(0).Value);
                }
                //done overriding build-specific settings

                string listString = "";

                //prepkill
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "PrepKillAcceptableHours"
                              select val;
                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    listString = valuesList1.ElementAt(0).Value;
                    // As with the launch hours, this list is split on commas without trimming.
                    _prepKillAcceptableHours = new List<string>(listString.Split(','));
                }
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "PrepKillList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    // Names may not contain commas, because the list is split on them.
                    _prepKillProcList = new List<string>(listString.Split(','));
                }

                //prepdo
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "PrepDoAcceptableHours"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    _prepDoAcceptableHours = new List<string>(listString.Split(','));
                }
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "PrepDoList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    // Each entry keeps its colon-separated arguments; Preparations splits them
                    // later.
                    _prepDoProcList = new List<string>(listString.Split(','));
                }

                //conflict lists
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "ConflictExecList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    _conflictExecList = new List<string>(listString.Split(','));
                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "ConflictFileList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    _conflictFileList = new List<string>(listString.Split(','));
                }

                //fatal
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "FatalConflictExecList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    // Empty after Init unless configured, in which case no fatal checks happen.
                    _fatalConflictExecList = new List<string>(listString.Split(','));
                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "FatalConflictFileList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    _fatalConflictFileList = new List<string>(listString.Split(','));
                }



                //hashcheck
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "HashCheckEnabled"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    string boolString = valuesList1.ElementAt(0).Value;
                    // Hash comparison during CheckInventory stays off unless this is set to true.
                    _hashCheckEnabled = Boolean.Parse(boolString);
                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "HashCheckAlgorithm"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    // Passed to the Hasher constructor as given, defaulting to "SHA1".
                    _hashCheckAlgorithm = valuesList1.ElementAt(0).Value;
                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "HashCheckSeparator"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    // Only the first character is kept: "||" gives '|'.
                    _hashCheckSeparator = valuesList1.ElementAt(0).Value[0];  //first char

                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "HashCheckFileExcludeList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    // Substrings to skip while checking; the generation run uses its own list
                    // below.
                    _hashCheckExcludeList = new List<string>(listString.Split(','));
                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "HashGenFileExcludeList"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    listString = valuesList1.ElementAt(0).Value;
                    // An entry left empty by a trailing comma matches every file, because every
                    // string contains "".
                    _hashGenExcludeList = new List<string>(listString.Split(','));
                }

                // pkg xref info
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "PkgXRefInstallDir"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {
                    _pkgXRefInstallDir = valuesList1.ElementAt(0).Value;
                    if (_pkgXRefInstallDir.ToLower().Equals("!currentdir!"))
                    {
                        // Same placeholders as InstallDir, resolved the same way.
                        _pkgXRefInstallDir = AppDomain.CurrentDomain.BaseDirectory;
                    }
                    else if (_pkgXRefInstallDir.ToLower().Equals("!parentdir!"))
                    {
                        DirectoryInfo info = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                        _pkgXRefInstallDir = info.Parent.FullName;
                    }

                }
                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "PkgXRefFileName"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    // Combined with _pkgXRefInstallDir in FileInWhichPackage.
                    _pkgXRefFileName = valuesList1.ElementAt(0).Value;
                }

                valuesList1 = from val in values.Elements("Value")
                              where val.FirstAttribute.Value == "PkgXRefPrefixToken"
                              select val;

                if (valuesList1 != null && valuesList1.Count() > 0 && valuesList1.ElementAt(0).Value.Length > 0)
                {

                    _pkgXRefPrefixToken = valuesList1.ElementAt(0).Value;
                }


                // Only the launch-related settings are logged; the list and hash settings are not.
                log.LogInfo(string.Format(
                    "LoadConfigData:{0}File: {1}{0}AcceptableLaunchHours: {2}{0}ScheduleFrequency: {3}{0}InstallDir: {4}{0}DaysToWaitForMhu: {5}{0}ProcessTerminate: {6}",
                    Environment.NewLine, configPath, hrsString, _scheduleFrequency, _installDir, _waitForMhuCompleteDays,
                    _killAll));

            }
            else
            {
                // With no settings file, all defaults from the field initializers and Init stay in
                // effect.
                log.LogWarn(string.Format("LoadConfigData could not find config file: {0}", configPath));
            }

        }

        /// <summary>
        /// Written only on the first run, just before the recurring task is created.
        /// </summary>
        public void CreateRbmStatusStart()
        {
            CreateRbmStatus("MHULauncher Scheduled", "MHULauncher scheduled to start", "MultiHeadUpgrade_Scheduled");
        }

        /// <summary>
        /// cid becomes display_text, reason becomes message_text, and state is appended to the
        /// component name to form the state code. Nothing is written when reason or state is null
        /// or empty, and any exception is only logged.
        /// </summary>
        public void CreateRbmStatus(string cid, string reason, string state)
        {

            //component name is "ZALSALIO" or "DPS_Application"

            try
            {
                if (!string.IsNullOrEmpty(reason) && !string.IsNullOrEmpty(state))
                {
                    // The component name is chosen again on every call, from a directory check.
                    string rbmComponentName = RbmComponentName; 
                    DateTime dt = DateTime.Now;
                    string fmtNow = dt.ToString("yyyy-MM-dd-HHmmss");
                    string rbmMsgTime = dt.ToString("yyyy-MM-dd HH:mm:ss");


                    // The file name is timestamped to the second; when a file with that name
                    // exists, _1, _2 and so on are appended until the name is free, so two
                    // statuses in the same second do not overwrite each other.
                    string fullPath = string.Format("{0}\\MHULauncherStatusUpdate_{1}.xml", RbmStatusFolder, fmtNow);
                    int seq = 1;
                    while (File.Exists(fullPath))
                    {
                        fullPath = string.Format("{0}\\MHULauncherStatusUpdate_{1}_{2}.xml", RbmStatusFolder, fmtNow, seq++);
                    }

                    List<string> lines = new List<string>();

                    // The XML is built as plain text lines, so the values are inserted exactly as
                    // given.
                    lines.Add(string.Format(@"<?xml version=""1.0"" encoding=""utf-8"" ?>")); //first line 
                    lines.Add(string.Format(@"<component-state>"));
                    lines.Add(string.Format(@"	<component code=""{0}"">", rbmComponentName));
                    lines.Add(string.Format(@"		<state code=""{0}.{1}"">", rbmComponentName, state));
                    lines.Add(string.Format(@"			<parameter code=""display_text"" value=""{0}"" />", cid));
                    lines.Add(string.Format(@"			<parameter code=""message_text"" value=""{0}"" />", reason)); 
                    lines.Add(string.Format(@"			<parameter code=""device.timestamp"" value=""{0}"" />", rbmMsgTime));
                    lines.Add(string.Format(@"		</state>"));
                    lines.Add(string.Format(@"	</component>"));
                    lines.Add(string.Format(@"</component-state>"));

                    CreateTextFile(fullPath, lines);

                    log.LogInfo(string.Format("CreateRbmStatus state:{1}{0}{2}{0}{3}", Environment.NewLine, state, cid, reason));
                }
                else
                {
                    log.LogWarn(string.Format("CreateRbmStatus either reason({0}) or state({1}) is null or empty",
                        (reason == null ? "null" : reason), (state == null ? "null" : state)));

                }
            }
            catch (Exception e)
            {
                log.LogErr(e.ToString());
            }
        }



        #region "FILES"

        /// <summary>
        /// Whole elapsed days, because TimeSpan.Days drops the remainder; 0 when the file is
        /// missing or empty. DateTime.Parse uses the current culture, matching the
        /// DateTime.Now.ToString() that ResetStatusFile writes under the same culture.
        /// </summary>
        private int DaysWaiting
        {
            get
            {
                int days = 0;
                string statusFile = ReadOneLineOfText(START_DATE_FILE);
                if (!string.IsNullOrEmpty(statusFile))
                {
                    DateTime startTime = DateTime.Parse(statusFile);
                    TimeSpan elapsedTime = DateTime.Now.Subtract(startTime);
                    days = elapsedTime.Days;
                    

                }
                return days;
            }
        }

        /// <summary>
        /// Overwrites the whole file, so the retry window is counted from now.
        /// </summary>
        private void ResetStatusFile()
        {
            List<string> lines = new List<string>();
            lines.Add(DateTime.Now.ToString());
            CreateTextFile(START_DATE_FILE, lines);
        }

        /// <summary>
        /// Overwrites the live file; a missing sample is logged and the run goes on.
        /// </summary>
        private void InitMhuAutomationFile()
        {
            try
            {


                string configSample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MHU_AUTOMATION_CONFIG_SAMPLE_FILE);
                string configLive = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MHU_AUTOMATION_CONFIG_LIVE_FILE);
                File.Copy(configSample, configLive, true); //overwrite if already exists  
            }
            catch (Exception e)
            {

                log.LogErr(string.Format("InitMhuAutomationFile: exception:{0}", e.Message));
            }
        }


        /// <summary>
        /// StreamWriter replaces any existing file. The method returns false on failure, and the
        /// callers here ignore that result.
        /// </summary>
        private bool CreateTextFile(string filename, List<string> lines)
        {
            bool rc = true;
            try
            {
                TextWriter writer = new StreamWriter(filename);
                foreach (string l in lines)
                {
                    writer.WriteLine(l);
                }
                writer.Close();
            }
            catch (Exception e)
            {

                log.LogErr(e.ToString());
                rc = false;
            }
            return rc;
        }

        /// <summary>
        /// Returns "" when the file does not exist and null when it is empty, since ReadLine
        /// returns null at end of file; DaysWaiting treats both as 0.
        /// </summary>
        private string ReadOneLineOfText(string filePath)
        {
            string text = "";
            try
            {
                if (File.Exists(filePath))
                {
                    StreamReader reader = null;
                    try {
                        reader = new StreamReader(filePath);
                        text = reader.ReadLine();
                    }
                    finally
                    {

                        if (reader != null)
                            reader.Close();
                    }

                }
            }
            catch (Exception e)
            {
                log.LogErr(string.Format("ReadOneLineOfText filePath:[{0}] error:[{1}]", filePath, e.Message));
            }
            return text;
        }




        /// <summary>
        /// Waited for so the task is gone before CleanupTempFiles deletes the batch file.
        /// </summary>
        private void SchedRemove()
        {
            List<string> lines = new List<string>();
            lines.Add(TASK_DELETE);
            CreateTextFile(TASK_BATCH_FILE, lines);
            CreateLocalProcess(TASK_BATCH_FILE, "", true);
        }

        /// <summary>
        /// Waited for, so the task exists before CheckAndLaunch goes on to check for conflicts and
        /// launch.
        /// </summary>
        private void SchedAdd()
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format(TASK_START, _scheduleFrequency,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MHULAUNCHER_APP),
                TASK_USER,
                Win7ExtraArgs));
            CreateTextFile(TASK_BATCH_FILE, lines);
            CreateLocalProcess(TASK_BATCH_FILE, "", true);
        }

        /// <summary>
        /// The path and flag are wrapped in one pair of quotes so SCHTASKS takes them as a single
        /// /TR value, for example "...\MhuLauncher.exe -now".
        /// </summary>
        private void SchedNow(bool disableTimeCheck, bool resetStartDate)
        {
            List<string> lines = new List<string>();
            string appFullPathAndArgs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MHULAUNCHER_APP);
            if (disableTimeCheck)
                appFullPathAndArgs = string.Format("\"{0} {1}\"", appFullPathAndArgs, "-now");
            else if (resetStartDate)
                appFullPathAndArgs = string.Format("\"{0} {1}\"", appFullPathAndArgs, "-resetstartdate");
            lines.Add(string.Format(TASK_STARTNOW, appFullPathAndArgs, TASK_USER, Win7ExtraArgs));
            // Starts the one-shot task at once; its scheduled time is never waited for.
            lines.Add("SCHTASKS /Run /TN MHU_NOW");
            CreateTextFile(TASK_BATCH_FILE, lines);
            CreateLocalProcess(TASK_BATCH_FILE, "", false); //the batch file only schedules and starts the task, no need to wait
        }


        /// <summary>
        /// True for Windows NT versions 6.1 and later that still report major version 6; other
        /// major versions give false.
        /// </summary>
        private bool IsWin7
        {
            get
            {
                bool win7 = false;
                OperatingSystem os = Environment.OSVersion;
                Version ver = os.Version;
                if (os.Platform == PlatformID.Win32NT && ver.Major == 6 && ver.Minor > 0)
                {
                    win7 = true; // Windows 7 or later 6.x
                }
                return win7;
            }
        }

        /// <summary>
        /// The leading space keeps the arguments apart from the preceding text in the formatted
        /// command; /F lets a create replace an existing task of the same name.
        /// </summary>
        private string Win7ExtraArgs
        {
            get
            {
                return IsWin7 ? " /IT /F" : "";
            }
        }

        #endregion

        #region "PROCESS UTILS"

        /// <summary>
        /// Returns false only when starting or waiting throws; with wait set it blocks until the
        /// child exits, with no timeout.
        /// </summary>
        private bool CreateLocalProcess(string cmd, string args, bool wait)
        {
            bool rc = true;
            log.LogInfo(string.Format("CreateLocalProcess cmd[{0}] args[{1}]", cmd, args));
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = cmd;
                p.StartInfo.Arguments = args;
                p.Start();
                if (wait)
                    p.WaitForExit();
            }
            catch (Exception e)
            {
                rc = false;
                log.LogErr(string.Format("CreateLocalProcess [{0}]", e.ToString()));
            }

            return rc;
        }

        /// <summary>
        /// Exceptions are not caught here, so a failed delete propagates through CleanUp to its
        /// caller.
        /// </summary>
        private void CleanupTempFiles()
        {
            if (File.Exists(TASK_BATCH_FILE))
                File.Delete(TASK_BATCH_FILE);
            if (File.Exists(START_DATE_FILE))
                File.Delete(START_DATE_FILE);

            if (File.Exists(MHU_AUTOMATION_EXIT_FILE_DONE))
                File.Delete(MHU_AUTOMATION_EXIT_FILE_DONE);
        }
        #endregion

        #region "CONFLICT METHODS"

        /// <summary>
        /// Stops at the first name with any running instance; an empty list gives false.
        /// </summary>
        private bool ConflictingProcessRunning(List<string> list)
        {
            bool rc = false;
            Process[] myProcs;
            foreach (string proc in list)
            {
                myProcs = Process.GetProcessesByName(proc);
                if (myProcs.Length > 0)
                {
                    log.LogWarn(string.Format("NoConflictProcessRunning: Bail becasue the following conflict is running: {0}", proc));
                    rc = true;
                    break;
                }
            }

            return rc;
        }

        /// <summary>
        /// Example: "%TEMP%\x.lock" is expanded with the current user's environment, which can
        /// differ between the handing-off process and the task user's process.
        /// </summary>
        private bool ConflictingFilesExist(List<string> list)
        {
            bool rc = false;
            foreach (string path in list)
            {
                // References to undefined variables are left as written, and such a path is then
                // very unlikely to exist.
                string fullPath = Environment.ExpandEnvironmentVariables(path);
                if (File.Exists(fullPath))
                {
                    log.LogWarn(string.Format("NoConflictingFilesExist: Bail becasue the following file exists: {0}", fullPath));
                    rc = true;
                    break;
                }
            }

            return rc;
        }

        #endregion

        #region "TIMEMETHODS"

        private bool IsTimeAcceptableToLaunch
        {
            get { return IsTimeAcceptable(_acceptableLaunchHours, "for LAUNCH"); }
        }

        /// <summary>
        /// A null list gives false, rejecting every hour, while an empty list accepts every hour.
        /// </summary>
        private bool IsTimeAcceptable(List<string> hrsList, string msg)
        {
            //returns true if hrs is empty or the current hour is in the list
            bool rc = false;
            if (hrsList == null)
                return rc;


            // "%H" gives the hour with no leading zero, so at 9 AM it is "9" and an entry of "09"
            // never matches.
            string theHour = DateTime.Now.ToString("%H"); //0-23hr clock  

            if (hrsList.Count == 0 || hrsList.Contains(theHour))
                rc = true;
            log.LogInfo(string.Format("IsTimeAcceptable {0} rc:{1} current hour:{2}", msg, rc, theHour));
            return rc;
        }
        #endregion

        #region "PERFORMANCE MEASUREMENT METHODS"

        /// <summary>
        /// A null or empty description starts the timer; any other text logs the time since the
        /// last start.
        /// </summary>
        private void TimeDurationLogger(string stepDescription)
        {
            if (string.IsNullOrEmpty(stepDescription)) //signifies start time
            {
                stepDurationStartTime = DateTime.Now;
            }
            else
            {
                //log the time differential in hh:mm:ss.nnn format
                TimeSpan duration = DateTime.Now - stepDurationStartTime;
                // Only the Hours component of the TimeSpan is shown, so whole days of elapsed time
                // are not printed.
                log.LogInfo(string.Format("TIMED STEP: [{0}h {1}m {2}s {3}ms] [{4}]",
                    duration.Hours, duration.Minutes, duration.Seconds, duration.Milliseconds, stepDescription));
            }
        }

        #endregion

        #region "EXCLUSION METHODS"


        /// <summary>
        /// Case-sensitive substring test; the first matching pattern wins, and a null or empty list
        /// excludes nothing.
        /// </summary>
        private bool ToBeExcluded(string item, List<string> excludeList)
        {
            bool rc = false;
            if (!String.IsNullOrEmpty(item) && (excludeList != null) && (excludeList.Count > 0))
            {
                foreach (string pattern in excludeList)
                {
                    if (item.Contains(pattern))
                    {
                        rc = true;
                        break;
                    }
                }
            }
            return rc;
        }

        #endregion


        /// <summary>
        /// Remembers the most recent token line and returns it whole, prefix included, for the
        /// first non-token line that occurs inside fileName. It returns "" when no line matches or
        /// the match comes before any token line; an empty line matches any file name.
        /// </summary>
        private string FileInWhichPackage(string fileName)
        {
            string pkgName = "";
            try
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    string filePath = Path.Combine(_pkgXRefInstallDir, _pkgXRefFileName);
                    if (File.Exists(filePath))
                    {
                        StreamReader reader = null;
                        try
                        {
                            string line;
                            string pkgNameTmp = "";
                            reader = new StreamReader(filePath);
                            //find package name
                            while ((line = reader.ReadLine()) != null)
                            {

                                // The token test comes first, so a token line itself is never used
                                // as a file pattern.
                                if (line.StartsWith(_pkgXRefPrefixToken))
                                {
                                    pkgNameTmp = line;
                                }

                                else if (fileName.Contains(line))
                                {
                                    pkgName = pkgNameTmp;
                                    break;
                                }

                            }
                        }
                        finally
                        {
                            if (reader != null)
                                reader.Close();

                        }

                    }
                }
            }
            catch (Exception e)
            {

                log.LogErr(string.Format("FileInWhichPackage: file: {0} error: {1}", fileName, e.ToString()));
            }

            return pkgName;
        }

        /// <summary>
        /// Without the environment variable, status files go to C:\temp; otherwise they go to a
        /// fixed subfolder beneath the folder it names.
        /// </summary>
        private string RbmStatusFolder //for business metrics to see if DPS platform is in DPS or ZALSALIO folder.
        {
            get
            {
                string cataHome = Environment.GetEnvironmentVariable("CATAPULT_HOME");
                if (null == cataHome || 0 == cataHome.Length)
                {
                    return "C:\\temp"; //fall back to the temp folder when CATAPULT_HOME is not set
                }

                return Path.Combine(cataHome, "output\\comphotfolder");
            }
        }

        /// <summary>
        /// Decided on each call by whether one fixed directory exists on the E: drive; nothing is
        /// cached between calls.
        /// </summary>
        private string RbmComponentName //ZALSALIO or DPS_Application
        {
            get
            {
                //The component name should be "ZALSALIO" unless we find this directory,
                //then we should use "DPS_Application". 
                string componentName = "ZALSALIO";
                if (Directory.Exists(@"E:\DPS900\bin"))
                {
                    componentName = "DPS_Application";
                }
                return componentName;
            }
        }
          
    }
}
