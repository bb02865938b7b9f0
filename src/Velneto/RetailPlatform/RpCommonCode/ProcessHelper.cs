/*
 * Static helpers that query, start and kill operating-system processes by name through
 * System.Diagnostics.Process. The main-process checks compare names against a comma-separated list
 * read once from the "ProcessHelper" configuration section and then cached. ProcessCount underlies
 * the running checks, and wherever a name is null or empty the current process's own name is used
 * instead. Each public operation locks its own object, so repeated calls to one operation queue
 * while different operations can overlap. Failures while starting or killing are swallowed and
 * show only as a false result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public class ProcessHelper
    {
        #region Public           

        /// <summary>
        /// Stops at the first configured entry with at least one running process; an empty list
        /// gives false. Each entry goes to ProcessCount, which matches whole process names, so here
        /// an entry must equal a process name rather than merely occur inside one.
        /// </summary>
        public static bool IsMainProcessRunning()
        {
            bool isPreviouslyRunning = false;

            foreach (string mainProcessSubstr in AppMainProcessSubstrs)
            {
                if (1 <= ProcessCount(mainProcessSubstr))
                {
                    isPreviouslyRunning = true;
                    break;
                }
            }

            return isPreviouslyRunning;
        }

        /// <summary>
        /// Computed once under double-checked locking and then cached for the life of the process.
        /// The result is true when the current process name contains any configured entry, ignoring
        /// case. For example, the entry "Shop" matches a process named "MyShopHost".
        /// </summary>
        public static bool IAmRunningInTheAppsMainProcess
        {
            get
            {
                if (!mIAmRunningInTheAppsMainProcess.HasValue)
                {
                    lock(mLock)
                    {
                        if (!mIAmRunningInTheAppsMainProcess.HasValue)
                        {
                            // Assigned before the search, so if reading the name throws, later
                            // calls find a cached false and do not search again.
                            mIAmRunningInTheAppsMainProcess = false;
                            Process curProc = Process.GetCurrentProcess();
                            try
                            {
                                foreach (string mainProcessSubstr in AppMainProcessSubstrs)
                                {
                                    // Only whether the entry occurs matters, not where it occurs,
                                    // so LastIndexOf serves as a containment test.
                                    if (-1 != curProc.ProcessName.LastIndexOf(mainProcessSubstr, StringComparison.OrdinalIgnoreCase))
                                    {
                                        mIAmRunningInTheAppsMainProcess = true;
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                curProc.Dispose();
                            }
                        }
                    }
                }

                return mIAmRunningInTheAppsMainProcess.Value;
            }
        }

        /// <summary>
        /// ProcessCount(null) counts this process too, so a lone instance gives 1 and false, and
        /// any second instance with the same name gives 2 and true.
        /// </summary>
        public static bool IAmAlreadyRunning
        {
            get
            {
                return (1 < ProcessCount(null));
            }
        }

        public static bool IsRunning(string processName)
        {
            return (1 <= ProcessCount(processName));
        }

        /// <summary>
        /// Counts processes whose name matches exactly, with a null or empty argument meaning the
        /// current process's name. The returned Process objects are disposed at once because only
        /// their number is needed.
        /// </summary>
        public static int ProcessCount(string processName)
        {
            lock(mLock2)
            {
                int ret = 0;
                string procName = processName;

                if (string.IsNullOrEmpty(procName))
                {
                    Process curProc = Process.GetCurrentProcess();
                    if (null == curProc)
                    {
                        return ret;
                    }

                    procName = curProc.ProcessName;
                    curProc.Dispose();
                    curProc = null;
                }

                Process[] processes = Process.GetProcessesByName(procName);
                if (null != processes)
                {
                    ret = processes.Length;
                    foreach (Process p in processes)
                    {
                        p.Dispose();
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// With no startInfo, fileOrProcessName becomes the FileName and defaults apply. A given
        /// startInfo replaces the whole start configuration, and fileOrProcessName is then ignored.
        /// The result is true once Start returns without throwing, even if the later wait fails,
        /// and any exception from setup or Start gives false.
        /// </summary>
        public static bool CreateAndStartProcess(string fileOrProcessName, ProcessStartInfo startInfo = null, bool waitForInputIdle = true)
        {
            lock (mLock3)
            {
                bool ret = false;

                // Disposing the Process wrapper here releases only its handle; the started process
                // keeps running.
                using (Process proc = new Process())
                {
                    try
                    {
                        if (null == startInfo)
                        {
                            proc.StartInfo.FileName = fileOrProcessName;
                        }
                        else
                        {
                            proc.StartInfo = startInfo;
                        }
                        proc.Start();
                        ret = true;

                        if (waitForInputIdle)
                        {
                            try
                            {
                                // WaitForInputIdle throws InvalidOperationException for a process
                                // with no message loop or one that has already exited; that case
                                // is ignored and ret stays true.
                                proc.WaitForInputIdle();
                            }
                            catch (InvalidOperationException)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Returns true if at least one Kill call succeeded. In exact mode it kills the processes
        /// carrying the given name; in prefix mode it scans every process on the machine. The
        /// current process is never killed, so a null or empty name ends only other instances of
        /// this application.
        /// </summary>
        public static bool FindAndKillProcess(string processName, bool killAnyProcessStartingWithProcessName = false)
        {
            lock (mLock4)
            {
                bool ret = false;
                using (Process curProc = Process.GetCurrentProcess())
                {
                    string procName = processName;
                    if (string.IsNullOrEmpty(procName))
                    {
                        procName = curProc.ProcessName;
                    }

                    Process[] processes = null;
                    if (killAnyProcessStartingWithProcessName)
                    {
                        processes = Process.GetProcesses();
                    }
                    else
                    {
                        processes = Process.GetProcessesByName(procName);
                    }

                    try
                    {
                        foreach (Process prc in processes)
                        {
                            try
                            {
                                bool killProc = false;

                                if (killAnyProcessStartingWithProcessName)
                                {
                                    // Example: the prefix "Rp" matches "RpAgent" and "rpsync",
                                    // while a match sharing this process's Id is skipped.
                                    killProc =
                                        prc.ProcessName.StartsWith(procName, StringComparison.OrdinalIgnoreCase) &&
                                        !(curProc.Id == prc.Id);
                                }
                                else
                                {
                                    // The list already holds only processes named procName, so
                                    // this works out to killing every listed process whose Id
                                    // differs from the current one. For a foreign name such as
                                    // "Worker" all of its instances die, and for this
                                    // application's own name only the other instances do.
                                    killProc =
                                        curProc.ProcessName != prc.ProcessName ||
                                        (curProc.ProcessName == prc.ProcessName && !(curProc.Id == prc.Id));
                                }

                                if (killProc)
                                {
                                    // A failure on one process is caught inside the loop, so the
                                    // remaining processes are still tried.
                                    prc.Kill();
                                    ret = true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        curProc.Dispose();
                        // Every enumerated Process is disposed, including those that were skipped
                        // or failed to die.
                        foreach (Process p in processes)
                        {
                            p.Dispose();
                        }
                    }
                }

                return ret;
            }
        }

        #endregion

        #region Private

        private static List<string> mAppMainProcessSubstrs;
        /// <summary>
        /// On first use the configured value is split on commas, each part is trimmed, and blank
        /// parts are dropped, so " Shop , ,Till" becomes "Shop" and "Till". A missing or empty
        /// setting leaves an empty list, which is cached too, so configuration is read only once.
        /// </summary>
        private static List<string> AppMainProcessSubstrs
        {
            get
            {
                if (null == mAppMainProcessSubstrs)
                {
                    string commaSeparatedMainProcessNameSubstrs = Cfg.GetString("ProcessHelper", "AppMainProcessNameSubStrings");
                    if (!string.IsNullOrEmpty(commaSeparatedMainProcessNameSubstrs))
                    {
                        string[] substrs = commaSeparatedMainProcessNameSubstrs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (null != substrs)
                        {
                            // Trim() all entries
                            substrs = substrs.Select(s => { return s.Trim(); }).ToArray();

                            // Remove any empty or null strings
                            substrs = substrs.Where(s => { return !string.IsNullOrEmpty(s); }).ToArray();

                            mAppMainProcessSubstrs = new List<string>();
                            mAppMainProcessSubstrs.AddRange(substrs);
                        }
                    }

                    if (null == mAppMainProcessSubstrs)
                    {
                        mAppMainProcessSubstrs = new List<string>();
                    }
                }

                return mAppMainProcessSubstrs;
            }
        }

        // Cache whether or not this app is the one that is supposed to be running in any given instance.
        private static bool? mIAmRunningInTheAppsMainProcess;

        // Locks
        private static object mLock = new object();
        /// <summary>
        /// mLock guards only the cached main-process flag, and mLock2, mLock3 and mLock4 serialize
        /// ProcessCount, CreateAndStartProcess and FindAndKillProcess respectively, so none of
        /// those three waits on another.
        /// </summary>
        private static object mLock2 = new object();
        private static object mLock3 = new object();
        private static object mLock4 = new object();
        #endregion
    }
}
