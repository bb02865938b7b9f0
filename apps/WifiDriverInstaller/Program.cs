/*
 * Detects a supported USB wifi adapter by matching WMI Plug and Play device IDs against a
 * vendor/product table, then brings the machine's driver state in line with what it finds. When
 * exactly one adapter is present but not yet registered, Main silently runs the matching package's
 * setup.exe, runs a service-stopping batch file, stages the INF with PnPutil on the newer OS,
 * reconfigures the nat32 bridging program and sets two registry values to "0". When no adapter is
 * present, it uninstalls known packages and their staged drivers instead. An OS check picks one of
 * two parallel pairs of driver and adapter tables at type initialization, and version strings link
 * the tables by exact equality. Paths come from lazily cached properties, and install and
 * uninstall outcomes are appended to a text log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using Microsoft.Win32;
using System.Reflection;

namespace RallaNex.WifiDriverInstaller
{
    class Program
    {
        private const string defaultWinDir = "C:\\Windows";
        /// <summary>
        /// Static initializers run in textual order, so this calls WinDir before the cache fields
        /// further down get their explicit null initializers. Those initializers then clear
        /// whatever the property cached, and the next access recomputes it. Example: a WinDir of
        /// C:\Windows gives C:.
        /// </summary>
        public static readonly string Win_DriveLetter = DriveLetter(WinDir);
        private const string defaultSystemBase = "E:\\ZALSALIO";
        /// <summary>
        /// Drive of SystemBase, so a base of X:\Folder gives X:. If SystemBase resolves to null,
        /// this is null, and the concatenations below treat it as empty, leaving paths that start
        /// with a backslash and are rooted on the current drive.
        /// </summary>
        public static readonly string ZALSALIO_DriveLetter = DriveLetter(SystemBase);
        /// <summary>
        /// Holds one subfolder per driver version string; Main returns early when this folder is
        /// missing, so nothing is installed or removed on such a machine.
        /// </summary>
        private static readonly string DriverBaseFolder = ZALSALIO_DriveLetter + @"\Installer\WifiDongleDrivers\";
        /// <summary>
        /// Opened in append mode by every install and uninstall record; failures to write it are
        /// swallowed at each call site.
        /// </summary>
        private static readonly string InstalledDriverInfo = ZALSALIO_DriveLetter + @"\Installer\Logs\WifiDriverInstaller.txt";
        /// <summary>
        /// Scanned as plain text by IsWifiBridgingInstalled; built from the full SystemBase path
        /// rather than its drive letter.
        /// </summary>
        private static readonly string StartupXml = SystemBase + @"\config\Startup.xml";
        /// <summary>
        /// Working directory and location of the nat32 executable and of the INI files that
        /// ReconfigureWifiBridging deletes and FixWifiBridingConfigFile rewrites.
        /// </summary>
        private static readonly string nat32Folder = Win_DriveLetter + @"\NAT32v2";
        private static readonly string nat32ini = nat32Folder + @"\NAT32.INI";
        private const string nat32 = "nat32.exe";
        /// <summary>
        /// Caches for the lazily resolved properties below. A null value means not yet found, so a
        /// lookup that fails is retried on every access.
        /// </summary>
        private static string _windir = null;
        private static string _system32 = null;
        private static string _pnputilPath = null;
        private static string _systemBase = null;
        private static string _win7Subfolder = null;
        
        //drivers
        private const string RTL8192CU_version = "1026.9.0312.2014";
        /// <summary>
        /// Each version string is compared with Equals against adapter-table entries and against
        /// versions parsed from pnputil output, so it must match character for character. It also
        /// names the matching subfolder under DriverBaseFolder.
        /// </summary>
        private const string RTL8812AU_version = "1030.2.0731.2015";
        private const string RTL8811AU_version = "1026.13.0625.2014";
        private const string RTL8192CU_Win10version = "1027.4.1120.2014";  // for Win10
        /// <summary>
        /// A different string from RTL8812AU_version, yet supportedDrivers_Win10 pairs it with
        /// RTL8812AU_folder, so on the newer OS this version resolves to the same folder as the
        /// older table's entry.
        /// </summary>
        private const string RTL8812AU_Win10version = "1030.2.731.2015";   // for Win10
        //folder structure mirrors folders on server
        private static readonly string RTL8192CU_folder = DriverBaseFolder + RTL8192CU_version;
        private static readonly string RTL8812AU_folder = DriverBaseFolder + RTL8812AU_version;
        private static readonly string RTL8811AU_folder = DriverBaseFolder + RTL8811AU_version;
        private static readonly string RTL8192CU_Win10folder = DriverBaseFolder + RTL8192CU_Win10version;
        //response files
        private const string SetupISS_responseFile = "setup.iss";
        private const string UninstISS_responseFile = "uninstall.iss";
        /// <summary>
        /// Batch file name resolved against the driver folder after a successful setup run; an
        /// empty value makes Main skip that step.
        /// </summary>
        private const string DisableRealtekServices = "StopAndDisableRealtekService_RunSwUSB.bat";
        /// <summary>
        /// Passed to setup.exe after -f2 for both install and uninstall, so each run writes to this
        /// one file on the Windows drive.
        /// </summary>
        private static readonly string ISS_logFile = Win_DriveLetter + @"\wifiDongleLog.txt";

        /// <summary>
        /// Appended to a driver folder in Main to locate netrtwlanu.inf for pnputil; Win7Subfolder
        /// chooses between these two.
        /// </summary>
        private const string Win7x86 = "\\RTWLANU_Driver\\Win7X86";
        private const string Win7x64 = "\\RTWLANU_Driver\\Win7X64";
        private const string sysFile = "rtwlanu.sys";

        /// <summary>
        /// Class key whose instance subkeys DisableWifiAdaptivityAndQoS walks. Only instances whose
        /// Ndi subkey has a Service value equal to RtlWlanu are modified.
        /// </summary>
        private const string registryPath = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}";
        private const string adaptivityValueName = "EnableAdaptivity";
        private const string Ndi = "Ndi";
        private const string Service = "Service";
        private const string RtlWlanu = "RtlWlanu";
        private const string qosValueName = "QoS";

        /// <summary>
        /// Resolves the Windows folder: the default path if it exists, otherwise the process's
        /// SystemRoot variable if that names an existing folder, otherwise null. A null result is
        /// not cached, so later calls try again, and an exception while reading the variable is
        /// treated the same as not found.
        /// </summary>
        public static string WinDir
        {
            get
            {
                if (_windir == null)
                {
                    if (Directory.Exists(defaultWinDir))
                    {
                        _windir = defaultWinDir;
                    }
                    else
                    {
                        try
                        {
                            string strVal = Environment.GetEnvironmentVariable("SystemRoot", EnvironmentVariableTarget.Process);
                            if (strVal != null && Directory.Exists(strVal))
                            {
                                _windir = strVal;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                return _windir;
            }
        }

        /// <summary>
        /// Prefers WinDir\Sysnative, which is visible only to a 32-bit process on 64-bit Windows
        /// and reaches the real System32 without file-system redirection. Otherwise it uses
        /// WinDir\System32. Example: a 32-bit run on 64-bit Windows gives C:\Windows\Sysnative, and
        /// a 64-bit run gives C:\Windows\System32.
        /// </summary>
        public static string System32
        {
            get
            {
                if (_system32 == null)
                {
                    string strVal = WinDir + @"\Sysnative";
                    if (Directory.Exists(strVal))
                    {
                        _system32 = strVal;
                    }
                    else
                    {
                        // Reads the field directly because the WinDir call just above has already
                        // filled it when the Windows folder was found.
                        strVal = _windir + @"\System32";
                        if (Directory.Exists(strVal))
                        {
                            _system32 = strVal;
                        }
                    }
                }
                return _system32;
            }
        }

        /// <summary>
        /// Path to PnPutil.exe inside System32; it stays null if the file is missing. A null path
        /// makes the later process launch throw, and runCommand logs that exception and returns
        /// false with exitCode -1.
        /// </summary>
        public static string PnputilPath
        {
            get
            {
                if (_pnputilPath == null)
                {
                    string strVal = System32 + @"\PnPutil.exe";
                    if (File.Exists(strVal))
                    {
                        _pnputilPath = strVal;
                    }
                }
                return _pnputilPath;
            }
        }

        /// <summary>
        /// Same scheme as WinDir: the fixed default folder if present, otherwise the process's
        /// SystemBase environment variable if it names an existing folder, otherwise null, which is
        /// retried on the next access.
        /// </summary>
        public static string SystemBase
        {
            get
            {
                if (_systemBase == null)
                {
                    if (Directory.Exists(defaultSystemBase))
                    {
                        _systemBase = defaultSystemBase;
                    }
                    else
                    {
                        try
                        {
                            string strVal = Environment.GetEnvironmentVariable("SystemBase", EnvironmentVariableTarget.Process);
                            if (strVal != null && Directory.Exists(strVal))
                            {
                                _systemBase = strVal;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                return _systemBase;
            }
        }

        /// <summary>
        /// Returns everything up to and including the first colon. X:\a\b gives X:. A null path, a
        /// path without a colon, or one whose first character is the colon (index 0) gives null.
        /// </summary>
        public static string DriveLetter(string path)
        {
            string retVal = null;
            if (path != null)
            {
                int idx = path.IndexOf(':');
                if (idx > 0)
                {
                    retVal = path.Substring(0, idx + 1);
                }
            }
            return retVal;
        }

        /// <summary>
        /// True only when the reported version has major 6 and a minor above 1: 6.1 gives false,
        /// while 6.2 and 6.3 give true. This result chooses the driver and adapter tables once, at
        /// type initialization, and also gates the pnputil staging and INI repair steps in Main.
        /// </summary>
        public static bool IsWin10()
        {
            return Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 1;
        }

        /// <summary>
        /// Chooses the x64 INF subfolder when WinDir\SysWOW64 exists, otherwise the x86 one, and
        /// caches the choice after the first call.
        /// </summary>
        public static string Win7Subfolder
        {
            get
            {
                if (_win7Subfolder == null)
                {
                    _win7Subfolder = Directory.Exists(WinDir + @"\SysWOW64") ? Win7x64 : Win7x86;
                }
                return _win7Subfolder;
            }
        }

        /// <summary>
        /// Ties a driver version string to the folder holding its setup.exe and to the names of the
        /// response files and batch file used inside that folder.
        /// </summary>
        private struct DriverInfo
        {
            public string driverVersion;
            public string driverFolder;
            public string setupISS_responseFile;
            public string uninstISS_responseFile;
            public string stopServices;
            public DriverInfo(string driverVersion, string driverFolder,
                string setupISS_responseFile, string uninstISS_responseFile, string stopServices)
            {
                this.driverVersion = driverVersion;
                this.driverFolder = driverFolder;
                this.setupISS_responseFile = setupISS_responseFile;
                this.uninstISS_responseFile = uninstISS_responseFile;
                this.stopServices = stopServices;
            }
        }
        /// <summary>
        /// Order matters, because Main and both removal methods stop at the first entry whose
        /// driverVersion matches.
        /// </summary>
        private static readonly DriverInfo[] supportedDrivers_Win7 = new DriverInfo[]
        {
            new DriverInfo(
                RTL8192CU_version, RTL8192CU_folder,
                SetupISS_responseFile, UninstISS_responseFile, DisableRealtekServices
                ),
            new DriverInfo(
                RTL8812AU_version, RTL8812AU_folder,
                SetupISS_responseFile, UninstISS_responseFile, DisableRealtekServices
                ),
            new DriverInfo(
                RTL8811AU_version, RTL8811AU_folder,
                SetupISS_responseFile, UninstISS_responseFile, DisableRealtekServices
                )
        };
        /// <summary>
        /// Holds two entries only, so on the newer OS only these two versions can be installed, and
        /// only packages reporting them are removed.
        /// </summary>
        private static readonly DriverInfo[] supportedDrivers_Win10 = new DriverInfo[]
        {
            new DriverInfo(
                RTL8192CU_Win10version, RTL8192CU_Win10folder,
                SetupISS_responseFile, UninstISS_responseFile, DisableRealtekServices
                ),
            new DriverInfo(
                RTL8812AU_Win10version, RTL8812AU_folder,
                SetupISS_responseFile, UninstISS_responseFile, DisableRealtekServices
                )
        };
        /// <summary>
        /// Evaluated once, after both tables exist. All later driver lookups go through this alias.
        /// </summary>
        private static readonly DriverInfo[] supportedDrivers = IsWin10() ? supportedDrivers_Win10 : supportedDrivers_Win7;

        // table of supported dongle modes and makes and models, and associated vid/pid
        private enum Mode
        {
            RTL8192CU,
            RTL8812AU,
            RTL8811AU
        }

        /// <summary>
        /// Describes one supported USB adapter. FindAdapter matches vid and pid against device IDs,
        /// and driverVersion links the adapter to a supportedDrivers entry of the same OS.
        /// </summary>
        private struct AdapterType
        {
            public string  make;
            public string  model;
            public string  name;
            public Mode    mode;
            public string  vid;
            public string  pid;
            public string  driverVersion;
            public AdapterType(string  make, string model, string name, Mode mode,
                string vid, string pid, string driverVersion)
            {
                this.make = make;
                this.model = model;
                this.name = name;
                this.mode = mode;
                this.vid = vid;
                this.pid = pid;
                this.driverVersion = driverVersion;
            }
        }
        /// <summary>
        /// FindAdapter returns an index into this array. Several entries share one driverVersion,
        /// so they resolve to the same driver folder.
        /// </summary>
        private static readonly AdapterType[] supportedAdapters_Win7 = new AdapterType[]
        {
            new AdapterType("AboCom", "WU5508", "802.11n/b/g Mini Wireless LAN USB2.0 Adapter", Mode.RTL8192CU,
                "07B8", "8178", RTL8192CU_version),
            new AdapterType("AboCom", "AU7520", "802.11ac Wireless LAN Card", Mode.RTL8812AU,
                "07B8", "8812", RTL8812AU_version),
            new AdapterType("TrendNet", "TEW-804UB", "AC600 Dual Band Wireless USB Adapter", Mode.RTL8811AU,
                "20F4", "804B", RTL8811AU_version),
            new AdapterType("Edimax", "EW-7811UTC", "Edimax AC600 Wireless LAN USB Adapter", Mode.RTL8811AU,
                "7392", "A812", RTL8811AU_version),
            new AdapterType("Buffalo", "WI-U2-433DM", "BUFFALO WI-U2-433DM Wireless LAN Adapter", Mode.RTL8811AU,
                "0411", "0242", RTL8811AU_version),
            new AdapterType("Cirago", "BTA7300", "Realtek RTL8188CUS Wireless LAN 802.11n USB Slim Combo", Mode.RTL8811AU,
                "0BDA", "817B", RTL8811AU_version),
        };
        private static readonly AdapterType[] supportedAdapters_Win10 = new AdapterType[]
        {
            new AdapterType("AboCom", "WU5508", "802.11n/b/g Mini Wireless LAN USB2.0 Adapter", Mode.RTL8192CU,
                "07B8", "8178", RTL8192CU_Win10version),
            new AdapterType("AboCom", "AU7520", "802.11ac Wireless LAN Card", Mode.RTL8812AU,
                "07B8", "8812", RTL8812AU_Win10version)
        };
        /// <summary>
        /// Must be initialized after both adapter arrays; FindAdapter and Main index into it with
        /// the same index.
        /// </summary>
        private static readonly AdapterType[] supportedAdapters = IsWin10() ? supportedAdapters_Win10 : supportedAdapters_Win7;

        /// <summary>
        /// Runs the whole flow once. It picks where logs go and returns early when the driver tree
        /// is absent. Then it installs, uninstalls or only re-applies registry settings, depending
        /// on how many supported adapters FindAdapter sees. Failures after the early checks end in
        /// the outer catch and are logged, not rethrown.
        /// </summary>
        public static void Main(string[] cmdArgs)
        {
            // When the installer log folder is missing, debug output is redirected to the Temp
            // folder on the Windows drive before the first line is logged.
            if (!Directory.Exists(ZALSALIO_DriveLetter + @"\Installer\Logs"))
            {
                WifiManager.debugOutputFile = Win_DriveLetter + @"\Temp\WifiDriverInstaller.txt";
            }
            WifiManager.logIt("WifiDriverInstaller: Win_DriveLetter = \"" + Win_DriveLetter + "\"  ZALSALIO_DriveLetter = \"" + ZALSALIO_DriveLetter, null);
            // Most logIt calls in this file are followed by an Indent decrement; keep that pairing
            // when adding log lines.
            WifiManager.Indent -= 3;
            // Without the driver tree nothing can be installed or uninstalled, so the method
            // returns before touching the registry or the bridging configuration.
            if (!Directory.Exists(DriverBaseFolder))
            {
                WifiManager.logIt("WifiDriverInstaller didn't find driver base folder " + DriverBaseFolder + ", assuming developer desktop PC.");
                return;
            }
            // Ends up as -1 for none found, -2 for more than one, or an index into
            // supportedAdapters.
            int adapterIdx = -1;
            try
            {
                WifiManager.logIt("WifiDriverInstaller searching for supported adapters...");

                // check for presence, but is driver installed, or just the dongle connected?
                if ((adapterIdx = FindAdapter()) >= 0)
                {
                    // Set only when the device check succeeds. An exception from the check leaves
                    // it false, so the flow falls through to installing.
                    bool found = false;
                    try
                    {
                        // The vid and pid of the matched table entry are handed to the device
                        // check; a false result leads to installation just as an exception does.
                        if (USBDeviceDetection_Dll.SetDosDevice(supportedAdapters[adapterIdx].vid, supportedAdapters[adapterIdx].pid))
                        {
                            // The SetDosDevice() function only searches for registered adapters, so we know now the driver is installed.
                            found = true;
                            WifiManager.logIt("QueryDosDevice also found adapter, driver likely installed.");
                            WifiManager.Indent -= 3;
                            // Re-applied on every run that finds an already registered adapter, so
                            // the registry values are corrected even when nothing is installed.
                            EnforceEnableAdaptivityAndQosSetting();
                        }
                    }
                    catch (Exception qdde)
                    {
                        WifiManager.logIt("Exception searching for device via QueryDosDevice: " + qdde.Message);
                        WifiManager.Indent -= 3;
                    }
                    
                    if (!found)
                    {
                        // driver not already installed, so need to install it.
                        WifiManager.logIt("QueryDosDevice doesn't find adapter already installed, driver version selected: " + supportedAdapters[adapterIdx].driverVersion);
                        WifiManager.Indent -= 3;
                        string driverVersion = supportedAdapters[adapterIdx].driverVersion;

                        string driverFolder = null;
                        int i;
                        bool found0 = false;
                        // Takes the first supportedDrivers entry with the same version and stops
                        // there whether or not its folder exists; found0 is true only if that
                        // folder is on disk. Example: a match at entry 1 with its folder present
                        // leaves i = 1 for the argument and batch-file lookups below.
                        for (i = 0; i < supportedDrivers.Length; ++i)
                        {
                            if (driverVersion.Equals(supportedDrivers[i].driverVersion))
                            {
                                driverFolder = supportedDrivers[i].driverFolder;
                                if (Directory.Exists(driverFolder))
                                {
                                    found0 = true;
                                    break;
                                }
                                else
                                {
                                    WifiManager.logIt("driverFolder NOT found: " + driverFolder);
                                    WifiManager.Indent -= 3;
                                }
                                break;
                            }
                        }
                        if (found0)
                        {
                            string cmd = driverFolder + @"\setup.exe";
                            // Builds silent-mode arguments from the response file and the shared
                            // log file. A folder D gives /s -f1"D\setup.iss" -f2"<log file>", with
                            // the quotes protecting paths that contain spaces.
                            string args = "/s -f1\"" + driverFolder + "\\" + supportedDrivers[i].setupISS_responseFile + "\" -f2\"" + ISS_logFile + "\"";
                            WifiManager.logIt("Utility selected for install: " + cmd);
                            WifiManager.Indent -= 3;
                            WifiManager.logIt("Command args for install: " + args);
                            WifiManager.Indent -= 3;

                            int exitCode;
                            // runCommand returns true once setup.exe has exited, whatever its exit
                            // code. The remaining steps therefore run even for a nonzero code,
                            // which is only written to the record below.
                            if (runCommand(cmd, args, driverFolder, out exitCode))
                            {
                                // stop conflicting Realtek services
                                if (!string.IsNullOrEmpty(supportedDrivers[i].stopServices))
                                {
                                    cmd = driverFolder + @"\" + supportedDrivers[i].stopServices;
                                    WifiManager.logIt("Now running: " + cmd);
                                    WifiManager.Indent -= 3;
                                    runCommand(cmd, null, driverFolder, out exitCode);
                                }

                                // Appends a record of the install. Any I/O failure is ignored so
                                // that logging cannot stop the remaining steps.
                                try
                                {
                                    string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    StreamWriter sw = new StreamWriter(InstalledDriverInfo, true);
                                    sw.WriteLine("\r\n{0}   Wifi driver version {1} installed for {2} {3}, ExitCode: {4}\r\n                      ({5})",
                                        timestamp, driverVersion, supportedAdapters[adapterIdx].make, supportedAdapters[adapterIdx].model, exitCode, driverFolder);
                                    sw.Dispose();
                                }
                                catch
                                {
                                }

                                // On the newer OS the INF is also added and installed with
                                // pnputil. Its path combines the driver folder with the x86 or x64
                                // subfolder, for example D\RTWLANU_Driver\Win7X64\netrtwlanu.inf.
                                if (IsWin10())
                                {
                                    // also install in staging store
                                    cmd = PnputilPath;
                                    args = "-i -a " + driverFolder + Win7Subfolder + @"\netrtwlanu.inf";
                                    WifiManager.logIt("Utility selected for Win10 driver install: " + cmd);
                                    WifiManager.Indent -= 3;
                                    WifiManager.logIt("Command args for Win10 driver install: " + args);
                                    WifiManager.Indent -= 3;

                                    // Only a launch that completed is recorded; the exit code is
                                    // written as reported, without being checked.
                                    if (runCommand(cmd, args, driverFolder, out exitCode))
                                    {
                                        try
                                        {
                                            string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            StreamWriter sw = new StreamWriter(InstalledDriverInfo, true);
                                            sw.WriteLine("\r\n{0}   Realtek staged driver {1} installed for Win10, ExitCode: {2}\r\n                      ({3})",
                                                timestamp, driverVersion, exitCode, driverFolder + Win7Subfolder);
                                            sw.Dispose();
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // Now that the dongle is installed, the bridging program is re-run
                                // in its dongle mode, which first deletes its INI files.
                                if (IsWifiBridgingInstalled(StartupXml))
                                {
                                    ReconfigureWifiBridging(true);
                                }

                                // Runs after setup and bridging reconfiguration, so the registry
                                // scan sees the state setup.exe left behind.
                                EnforceEnableAdaptivityAndQosSetting();
                            }
                            else
                            {
                                // Reached when setup.exe could not be launched or its exit could
                                // not be confirmed; exitCode is -1 if it never launched.
                                WifiManager.logIt("command failed, ExitCode: " + exitCode);
                                WifiManager.Indent -= 3;
                            }
                        }
                        else
                        {
                            // Either no supportedDrivers entry has this version, or the first
                            // entry with it has no folder on disk, which was logged above.
                            WifiManager.logIt("Did NOT find DriverInfo for driver version: " + driverVersion);
                            WifiManager.Indent -= 3;
                        }
                    }
                }
                else
                {
                    /* Detection of adapter failed. Either we didn't find any supported adapter (-1) or we found
                     * too many (-2). If we didn't find any, uninstall Realtek packages. If we found too many assume that
                     * we are on a Win7 developer desktop PC.
                     */
                    if (adapterIdx == -1 && PnPutil.ScragInstalledRealtekPackages())
                    {
                        // Runs only when the package uninstall removed at least one package,
                        // because of the short-circuit above. It enumerates the pnputil output
                        // again after that uninstall.
                        PnPutil.ScragInstalledRealtekStagedDrivers();
                        if (IsWifiBridgingInstalled(StartupXml))
                        {
                            // Bridging switches to its no-dongle mode only when something was
                            // actually removed.
                            ReconfigureWifiBridging(false);
                        }
                    }
                }

                // Runs on every newer-OS pass with bridging configured, whether an adapter was
                // just installed, already registered, missing or ambiguous.
                if (IsWin10() && IsWifiBridgingInstalled(StartupXml))
                {
                    FixWifiBridingConfigFile();
                }
            }
            catch (Exception e)
            {
                // Catches everything from the steps above, including errors raised while scanning
                // devices, and ends the run.
                WifiManager.logIt("Unexpected exception: " + e.Message);
                WifiManager.Indent -= 3;
            }
        }

        /// <summary>
        /// Variant without output capture: stdout is not redirected, and the out string is
        /// discarded.
        /// </summary>
        private static bool runCommand(string cmd, string args, string cwd, out int exitCode)
        {
            return runCommand(cmd, args, cwd, out exitCode, false, out string dummy);
        }

        /// <summary>
        /// Variant that captures stdout; GetOEMDriverPackages uses it to parse the pnputil listing.
        /// </summary>
        private static bool runCommand(string cmd, string args, string cwd, out int exitCode, out string stdout)
        {
            return runCommand(cmd, args, cwd, out exitCode, true, out stdout);
        }

        /// <summary>
        /// Starts cmd hidden and without the shell, optionally reads all of stdout, then waits. It
        /// returns true once the process is known to have exited, not when the process succeeded,
        /// so callers must check exitCode themselves. exitCode stays -1 and stdout stays empty when
        /// the launch throws.
        /// </summary>
        private static bool runCommand(string cmd, string args, string cwd, out int exitCode, bool redirectStdout, out string stdout)
        {
            bool retVal = false;
            exitCode = -1;
            stdout = string.Empty;

            // configure process info
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.CreateNoWindow = true;
            psi.UseShellExecute = false;
            psi.WorkingDirectory = cwd;
            psi.FileName = cmd;
            psi.Arguments = args;
            psi.ErrorDialog = false;
            psi.RedirectStandardError = false;  // can't redirect both error and output to StandardOutput
            psi.RedirectStandardInput = false;  // don't feed anything in
            psi.RedirectStandardOutput = redirectStdout;

            Process p = null;
            try
            {
                p = Process.Start(psi);
            }
            catch (Exception e)
            {
                WifiManager.logIt("Exception launching " + cmd + ": " + e.Message);
                WifiManager.Indent -= 3;
            }

            if (p != null)
            {
                if (redirectStdout)
                {
                    // WaitForExit may block forever if we call it before the child writes to stdout, so read stdout first.
                    WifiManager.logIt("Reading stdout for " + cmd);
                    try
                    {
                        // Blocks until the child closes its stdout, which normally happens at
                        // exit, so the wait below then returns promptly.
                        stdout = p.StandardOutput.ReadToEnd();
                        WifiManager.logIt(cmd + " done writing to stdout, size = " + stdout.Length);
                        WifiManager.Indent -= 6;
                    }
                    catch (Exception e)
                    {
                        WifiManager.logIt("Exception in p.ReadToEnd: " + e.Message);
                        WifiManager.Indent -= 6;
                    }
                }

                // wait for exit, note WaitForExit() may throw Win32Exception
                WifiManager.logIt("Waiting for " + cmd + " to exit");
                try
                {
                    p.WaitForExit();
                    retVal = true;
                    WifiManager.logIt(cmd + " has exited");
                    WifiManager.Indent -= 6;
                }
                catch (Exception e)
                {
                    WifiManager.logIt("Exception in p.WaitForExit: " + e.Message);
                    WifiManager.Indent -= 6;
                    // A wait that throws still counts as success if the process has in fact
                    // exited.
                    if (p.HasExited)
                    {
                        retVal = true;
                    }
                }
                exitCode = p.ExitCode;
                // Close releases this object's resources and does not end the child process.
                p.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Reads the whole file and returns true if its text contains the value of nat32 anywhere.
        /// A missing file or a read error gives false, and the result is logged in each case.
        /// </summary>
        private static bool IsWifiBridgingInstalled(string xmlFile)
        {
            bool retVal = false;
            if (File.Exists(xmlFile))
            {
                try
                {
                    StreamReader sr = new StreamReader(xmlFile);
                    string line = sr.ReadToEnd();
                    sr.Close();
                    if (line.IndexOf(nat32) >= 0)
                    {
                        retVal = true;
                    }
                }
                catch (Exception e)
                {
                    WifiManager.logIt("IsWifiBridgingInstalled exception reading " + xmlFile + ": " + e.Message);
                    WifiManager.Indent -= 3;
                }
            }
            WifiManager.logIt("IsWifiBridgingInstalled result: " + retVal);
            WifiManager.Indent -= 3;
            return retVal;
        }

        /// <summary>
        /// Runs the bridging executable from its own folder with one of two fixed argument strings
        /// and ignores the exit code. It does nothing when the folder is absent.
        /// </summary>
        private static void ReconfigureWifiBridging(bool dongleInstalled)
        {
            if (Directory.Exists(nat32Folder))
            {
                string cwd = nat32Folder + @"\";
                int exitCode;
                if (dongleInstalled)
                {
                    // delete nat32.ini to keep it from getting corrupted
                    string[] jnkFiles = new string[] { "NAT32.INI", "IFN1.INI", "IFN2.INI" };
                    // A file that cannot be deleted is logged and skipped, so the executable still
                    // runs afterwards.
                    for (int i = 0; i < jnkFiles.Length; ++i)
                    {
                        string jnkFile = cwd + jnkFiles[i];
                        if (File.Exists(jnkFile))
                        {
                            try
                            {
                                File.Delete(jnkFile);
                            }
                            catch (Exception e)
                            {
                                WifiManager.logIt("ReconfigureWifiBridging cannot delete " + jnkFile + ": " + e.Message);
                                WifiManager.Indent -= 3;
                            }
                        }
                    }
                    string cmd = cwd + nat32;
                    string args = "aDlwv cd";
                    runCommand(cmd, args, nat32Folder, out exitCode);
                }
                else
                {
                    // Without a dongle the INI files are kept, and the program runs with the
                    // shorter argument string.
                    string cmd = cwd + nat32;
                    string args = "ad";
                    runCommand(cmd, args, nat32Folder, out exitCode);
                }
            }
        }

        // The Startup.cfg IFN1 config file winds up with bogus entries with port number 0, which caused
        // a problem using the dongle. nat32 hangs if it encounters a port number 0.
        //      <Start path="C:\NAT32v2\NAT32.exe" params="c IFN1.ini" mode="wait" sleep="1" timeout="20" action="continue" />
        // Changing that to the following revealed bogus port number 0 entries in IFN1.INI:
        //      <Start path="C:\NAT32v2\NAT32.exe" params="vc IFN1.ini" mode="wait" sleep="1" timeout="20" action="continue" />
        // Those bogus entries have all zeroes following the "0  0 0 0 "": lines, thus we search for this string:
        //      0  0 0 0 ""
        // and correct the line it if found, and save a backup of the original file.
        private static void FixWifiBridingConfigFile()
        {
            // The INI is rewritten only when at least one occurrence of the pattern is found;
            // otherwise the file and any earlier backup are left untouched.
            if (File.Exists(nat32ini))
            {
                try
                {
                    StreamReader sr = new StreamReader(nat32ini);
                    string contents = sr.ReadToEnd();
                    sr.Close();

                    int idx = contents.IndexOf("0  0 0 0 \"\"", StringComparison.Ordinal); // find first bogus entry
                    if (idx >= 0)
                    {
                        // move original out of the way, replacing any older backup
                        try
                        {
                            // The original is moved to a .BAK name before the rewrite. A failed
                            // move is ignored and the rewrite still goes ahead.
                            string destFile = nat32ini + ".BAK";
                            if (File.Exists(destFile))
                            {
                                File.Delete(destFile);
                            }
                            File.Move(nat32ini, destFile);
                        }
                        catch
                        {
                        }

                        // idx1 marks where the uncopied text starts and idx marks the current
                        // match. Each pass copies the text between them plus the replacement, then
                        // moves on to the next match.
                        int idx1 = 0;
                        int count = 1;
                        bool done = false;
                        string newContents = string.Empty;
                        while (!done)
                        {
                            // Example: the contents are A, the pattern, B, the pattern, C, with
                            // the 11-character pattern at indexes 1 and 13. The first pass appends
                            // A plus the replacement, and the second pass appends B plus the
                            // replacement. The tail appended after the loop adds C, and count ends
                            // at 2.
                            newContents += contents.Substring(idx1, idx - idx1) + "0 ---- 0 0 0";
                            int idx2 = contents.IndexOf("0  0 0 0 \"\"", idx + "0  0 0 0 \"\"".Length, StringComparison.Ordinal);
                            if (idx2 >= 0)
                            {
                                ++count;
                                idx1 = idx + "0  0 0 0 \"\"".Length;
                                idx = idx2;
                            }
                            else
                            {
                                done = true;
                            }
                        }
                        // Appends whatever follows the last match. The 12-character replacement is
                        // one character longer than the 11-character pattern, so the file grows by
                        // one character per correction.
                        newContents += contents.Substring(idx + "0  0 0 0 \"\"".Length);
                        // Opens with append set to false at the original path, creating the file
                        // again if it was moved away.
                        StreamWriter sw = new StreamWriter(nat32ini, false);
                        sw.Write(newContents);
                        sw.Close();

                        WifiManager.logIt("FixWifiBridingConfigFile - made " + count + " corrections to: " + nat32ini);
                        WifiManager.Indent -= 3;
                    }
                }
                catch (Exception e)
                {
                    WifiManager.logIt("FixWifiBridingConfigFile exception reading " + nat32ini + ": " + e.Message);
                    WifiManager.Indent -= 3;
                }
            }
            else
            {
                WifiManager.logIt("FixWifiBridingConfigFile - file not found: " + nat32ini);
                WifiManager.Indent -= 3;
            }
        }

        // output format per https://docs.microsoft.com/en-us/windows-hardware/drivers/devapps/pnputil-command-syntax
        private class PnPutil
        {
            /// <summary>
            /// One matched package: the published name that is later passed to pnputil -f -d, and
            /// the version text that follows the date.
            /// </summary>
            public struct OEM_info
            {
                public string publishedName;
                public string driverVersion;
            }

            // key strings to search for
            private const string pubNm = "Published name :";
            /// <summary>
            /// Keys are compared ordinally at the start of a line, including the exact spacing
            /// before the colon, so a listing with different spacing or wording matches nothing.
            /// </summary>
            private const string prvdr = "Driver package provider :";
            private const string cls = "Class :";
            private const string ver = "Driver date and version :";

            // misc constants
            private const char NL = '\n';
            private const char SP = ' ';
            /// <summary>
            /// Thresholds for the version line: the first space must be at index 8 or later, and
            /// the text after it must be at least 10 characters long.
            /// </summary>
            private const int minDateLen = 8;
            private const int minDrvVerLen = 10;

            // method to get enumerated OEM driver info
            public static List<OEM_info> GetOEMDriverPackages()
            {
                List<OEM_info> retVal = new List<OEM_info>();

                if (runCommand(PnputilPath, "-e", WinDir, out int exitCode, out string stdout) && exitCode == 0)
                {
                    int len = stdout.Length;
                    int idx = 0;
                    int numMatches = 0;
                    bool got_pub = false;
                    bool got_prvdr = false;
                    bool got_cls = false;
                    bool got_ver = false;
                    string vr_pub = null;
                    string vr_dt = null;
                    while (idx < len)
                    {
                        if (!got_pub)       // looking for "Published name :"
                        {
                            // idx sits at a line start here, so the key must begin the line rather
                            // than appear anywhere in it.
                            if (string.Compare(stdout, idx, pubNm, 0, pubNm.Length, StringComparison.Ordinal) == 0)
                            {
                                // move past the token and surrounding whitespace
                                int idx1 = stdout.IndexOf(NL, idx);
                                // IndexOf gives -1 when the final line has no newline, so a key on
                                // that last line is not taken.
                                if (idx1 > 0)
                                {
                                    // The value is the rest of the line after the key, trimmed,
                                    // which also drops a trailing carriage return.
                                    vr_pub = stdout.Substring(idx + pubNm.Length, idx1 - (idx + pubNm.Length)).Trim();
                                    idx = idx1 + 1;
                                    got_pub = true;
                                }
                            }
                        }
                        else if (!got_prvdr)    // looking for "Driver package provider :" with value of *any* string containing "Realtek"
                        {
                            if (string.Compare(stdout, idx, prvdr, 0, prvdr.Length, StringComparison.Ordinal) == 0)
                            {
                                int idx1 = stdout.IndexOf(NL, idx);
                                if (idx1 > 0)
                                {
                                    string tmpPrvdr = stdout.Substring(idx + prvdr.Length, idx1 - (idx + prvdr.Length)).Trim();
                                    idx = idx1 + 1;
                                    if (tmpPrvdr.Contains("Realtek"))
                                    {
                                        got_prvdr = true;
                                    }
                                }
                            }
                            // A mismatch drops the published name. If the provider line itself was
                            // consumed, idx has already passed it, and the advance below skips one
                            // more line.
                            if (!got_prvdr)
                            {
                                // back up and start over
                                got_pub = false;
                            }
                        }
                        else if (!got_cls)    // looking for "Class :" with value of *any* string containing "Network"
                        {
                            if (string.Compare(stdout, idx, cls, 0, cls.Length, StringComparison.Ordinal) == 0)
                            {
                                int idx1 = stdout.IndexOf(NL, idx);
                                if (idx1 > 0)
                                {
                                    string tmpCls = stdout.Substring(idx + cls.Length, idx1 - (idx + cls.Length)).Trim();
                                    idx = idx1 + 1;
                                    if (tmpCls.Contains("Network"))
                                    {
                                        got_cls = true;
                                    }
                                }
                            }
                            if (!got_cls)
                            {
                                // back up and start over
                                got_prvdr = got_pub = false;
                            }
                        }
                        else if (!got_ver)    // looking for "Driver date and version :" with a plausible version value
                        {
                            if (string.Compare(stdout, idx, ver, 0, ver.Length, StringComparison.Ordinal) == 0)
                            {
                                int idx1 = stdout.IndexOf(NL, idx);
                                if (idx1 > 0)
                                {
                                    string tmpVer = stdout.Substring(idx + ver.Length, idx1 - (idx + ver.Length)).Trim();
                                    idx = idx1 + 1;
                                    // Splits the date from the version at the first space.
                                    // Example: a first space at index 10 passes the date check,
                                    // and a remainder of 15 characters passes the version check; a
                                    // remainder of 9 characters would reset the state.
                                    int idx2 = tmpVer.IndexOf(SP);
                                    // additional check
                                    if (idx2 >= minDateLen)
                                    {
                                        vr_dt = tmpVer.Substring(idx2 + 1).Trim();
                                        if (vr_dt.Length >= minDrvVerLen)
                                        {
                                            got_ver = true;
                                        }
                                    }
                                }
                            }
                            if (!got_ver)
                            {
                                // back up and start over
                                got_cls = got_prvdr = got_pub = false;
                            }
                        }
                        // All four lines have been seen, so the pair is saved and every flag is
                        // reset, and the next package starts from scratch.
                        if (got_ver)
                        {
                            // got all info for driver package, save it
                            OEM_info info;
                            info.publishedName = vr_pub;
                            info.driverVersion = vr_dt;
                            retVal.Add(info);
                            got_cls = got_prvdr = got_pub = got_ver = false;
                        }

                        // move forward to next line
                        if (!got_pub)
                        {
                            idx = stdout.IndexOf(NL, idx);
                            if (idx < 0)
                            {
                                idx = len;
                            }
                            else
                            {
                                ++idx;
                            }
                            ++numMatches;
                        }
                    }
                }
                else
                {
                    WifiManager.logIt("GetOEMDriverPackages exitCode (-1 for fail to launch) = " + exitCode);
                    WifiManager.Indent -= 3;
                }
                return retVal;
            }

            // method to uninstall all Realtek packages
            public static bool ScragInstalledRealtekPackages()
            {
                // For each enumerated package whose version equals a supportedDrivers entry with
                // an existing folder, runs that folder's setup.exe in uninstall mode. Returns true
                // if at least one uninstall launched and exited, regardless of its exit code.
                List<OEM_info> infos = GetOEMDriverPackages();
                int numDriversInstalled = infos.Count;
                int numPackagesRemoved = 0;
                for (int i = 0; i < infos.Count; ++i)
                {
                    string publishedName = infos[i].publishedName;
                    string driverVersion = infos[i].driverVersion;
                    WifiManager.logIt("ScragInstalledRealtekPackages examining driver " + driverVersion + " for " + publishedName);
                    WifiManager.Indent -= 3;

                    int j;
                    for (j = 0; j < supportedDrivers.Length; ++j)
                    {
                        // folder names mirror driver names
                        if (driverVersion.Equals(supportedDrivers[j].driverVersion))
                        {
                            WifiManager.logIt("Found match in supportedDrivers[" + j + "]");
                            WifiManager.Indent -= 3;
                            if (!Directory.Exists(supportedDrivers[j].driverFolder))
                            {
                                WifiManager.logIt("Folder for " + driverVersion + " NOT found: " + supportedDrivers[j].driverFolder);
                                WifiManager.Indent -= 3;
                                // A missing folder ends the search for this package. Because j is
                                // still in range, the no-match message below is not logged.
                                break;
                            }
                            string driverFolder = supportedDrivers[j].driverFolder;

                            string cmd = driverFolder + @"\setup.exe";
                            // Same form as the install arguments, with /uninst in front and the
                            // uninstall response file in place of the setup one.
                            string args = "/uninst /s -f1\"" + driverFolder + "\\" + supportedDrivers[j].uninstISS_responseFile + "\" -f2\"" + ISS_logFile + "\"";
                            WifiManager.logIt("Utility selected for uninstall: " + cmd);
                            WifiManager.Indent -= 3;
                            WifiManager.logIt("Command args for uninstall: " + args);
                            WifiManager.Indent -= 3;

                            // A launch failure skips the record and the count for this package,
                            // and the outer loop moves on to the next package.
                            if (!runCommand(cmd, args, driverFolder, out int exitCode))
                            {
                                break;
                            }

                            // record the uninstall in log file
                            try
                            {
                                string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                StreamWriter sw = new StreamWriter(InstalledDriverInfo, true);
                                sw.WriteLine("\r\n{0}   Realtek package {1} uninstalled, ExitCode: {2}\r\n                      ({3})",
                                    timestamp, driverVersion, exitCode, driverFolder);
                                sw.Dispose();
                            }
                            catch
                            {
                            }
                            ++numPackagesRemoved;
                            break;
                        }
                    }
                    // j reaches the array length only when no entry matched; the breaks above
                    // leave it smaller.
                    if (j >= supportedDrivers.Length)
                    {
                        WifiManager.logIt("Did NOT find match in supportedDrivers[]");
                        WifiManager.Indent -= 3;
                    }
                }
                WifiManager.logIt("ScragInstalledRealtekPackages finished, numPackagesRemoved = " + numPackagesRemoved + " (original numDriversInstalled = " + numDriversInstalled + ")");
                WifiManager.Indent -= 3;
                return numPackagesRemoved > 0;
            }

            // method to uninstall staged drivers after uninstall of Realtek packages
            public static bool ScragInstalledRealtekStagedDrivers()
            {
                // Enumerates packages again after the package uninstall and removes each remaining
                // matching entry from the driver store with pnputil -f -d and its published name.
                // It then deletes the .sys file from System32\drivers. Returns true if at least
                // one pnputil run launched and exited.
                List<OEM_info> infos = GetOEMDriverPackages();
                int numDriversInstalled = infos.Count;
                int numDriversRemoved = 0;
                for (int i = 0; i < infos.Count; ++i)
                {
                    string publishedName = infos[i].publishedName;
                    string driverVersion = infos[i].driverVersion;
                    WifiManager.logIt("ScragInstalledRealtekStagedDrivers examining driver " + driverVersion + " for " + publishedName);
                    WifiManager.Indent -= 3;

                    int j;
                    for (j = 0; j < supportedDrivers.Length; ++j)
                    {
                        // folder names mirror driver names
                        if (driverVersion.Equals(supportedDrivers[j].driverVersion))
                        {
                            WifiManager.logIt("Found match in supportedDrivers[" + j + "]");
                            WifiManager.Indent -= 3;
                            if (!Directory.Exists(supportedDrivers[j].driverFolder))
                            {
                                WifiManager.logIt("Folder for " + driverVersion + " NOT found: " + supportedDrivers[j].driverFolder);
                                WifiManager.Indent -= 3;
                                break;
                            }
                            string driverFolder = supportedDrivers[j].driverFolder;

                            // process "pnputil.exe" -f -d {OEMid}.inf
                            string cmd = PnputilPath;
                            string args = "-f -d " + publishedName;
                            WifiManager.logIt("Utility selected for uninstall: " + cmd);
                            WifiManager.Indent -= 3;
                            WifiManager.logIt("Command args for uninstall: " + args);
                            WifiManager.Indent -= 3;
                            // driverFolder serves only as the working directory here; pnputil
                            // identifies the package by its published name.
                            if (!runCommand(cmd, args, driverFolder, out int exitCode))
                            {
                                break;
                            }

                            // delete device driver file, otherwise gets automatically detected at next boot
                            string sysPath = System32 + @"\drivers\" + "rtwlanu.sys";
                            try
                            {
                                if (File.Exists(sysPath))
                                {
                                    File.Delete(sysPath);
                                }
                            }
                            catch (Exception e)
                            {
                                WifiManager.logIt("Exception deleting sys file \"" + sysPath + "\": " + e.Message);
                                WifiManager.Indent -= 3;
                            }

                            // record the un-install in log file
                            try
                            {
                                string timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                StreamWriter sw = new StreamWriter(InstalledDriverInfo, true);
                                sw.WriteLine("\r\n{0}   Realtek staged driver {1} uninstalled, ExitCode: {2}\r\n                      ({3})",
                                    timestamp, driverVersion, exitCode, driverFolder);
                                sw.Dispose();
                            }
                            catch
                            {
                            }
                            ++numDriversRemoved;
                            break;
                        }
                    }
                    if (j >= supportedDrivers.Length)
                    {
                        WifiManager.logIt("Did NOT find match in supportedDrivers[]");
                        WifiManager.Indent -= 3;
                    }
                }
                WifiManager.logIt("ScragInstalledRealtekStagedDrivers finished, numDriversRemoved = " + numDriversRemoved + " (original numDriversInstalled = " + numDriversInstalled + ")");
                WifiManager.Indent -= 3;
                return numDriversRemoved > 0;
            }
        }


        /// <summary>
        /// Three string properties copied from one WMI Win32_PnPEntity instance; a property with no
        /// value is stored as null.
        /// </summary>
        private struct PnPDeviceInfo
        {
            public string deviceID;
            public string pnpDeviceID;
            public string description;
            public PnPDeviceInfo(string deviceID, string pnpDeviceID, string description)
            {
                this.deviceID = deviceID;
                this.pnpDeviceID = pnpDeviceID;
                this.description = description;
            }
        }

        /// <summary>
        /// Queries WMI for every Plug and Play entity and copies three properties of each into a
        /// list. WMI errors propagate to the caller, which is FindAdapter.
        /// </summary>
        private static List<PnPDeviceInfo> GetPnPDevices()
        {
            List<PnPDeviceInfo> retVal = new List<PnPDeviceInfo>();

            ManagementObjectCollection winObjects;
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("Select * From Win32_PnPEntity"))
            {
                // get list of Pnp devices currently attached
                winObjects = mos.Get();
            }
            foreach (ManagementObject library in winObjects)
            {
                retVal.Add(new PnPDeviceInfo(
                    (string)library.GetPropertyValue("DeviceID"),
                    (string)library.GetPropertyValue("PNPDeviceID"),
                    (string)library.GetPropertyValue("Description")
                ));
            }
            winObjects.Dispose();
            return retVal;
        }

        /// <summary>
        /// Checks every supportedAdapters entry against every device, matching the start of
        /// DeviceID to USB\VID_xxxx&amp;PID_yyyy. One match returns its index and none returns -1.
        /// Two or more matches return -2, whether they are two devices or one device matching two
        /// table rows.
        /// </summary>
        private static int FindAdapter()
        {
            int retVal = -1;

            // scan for recognized/supported USB adapter
            int nFound = 0;
            List<PnPDeviceInfo> devices = null;
            try
            {
                devices = GetPnPDevices();
            }
            catch (Exception e)
            {
                WifiManager.logIt("Exception getting list of attached PnP devices: " + e.Message);
                WifiManager.Indent -= 3;
            }
            for (int i = 0; i < supportedAdapters.Length; ++i)
            {
                string searchStr = @"USB\VID_" + supportedAdapters[i].vid + @"&PID_" + supportedAdapters[i].pid;
                foreach (PnPDeviceInfo play in devices)
                {
                    // Prefix comparison using the default case-sensitive, culture-aware
                    // string.Compare. Only the first searchStr.Length characters of deviceID take
                    // part, so any suffix after the PID does not affect the match.
                    if (string.Compare(play.deviceID, 0, searchStr, 0, searchStr.Length) == 0)
                    {
                        WifiManager.logIt("FindAdapter: found adapter " + supportedAdapters[i].make + " " + supportedAdapters[i].model);
                        WifiManager.Indent -= 3;
                        ++nFound;
                        retVal = i;
                    }
                }
            }
            if (nFound == 0)
            {
                WifiManager.logIt("FindAdapter: no adapters found.");
                WifiManager.Indent -= 3;
            }
            else if (nFound > 1)
            {
                WifiManager.logIt("FindAdapter: too many adapters found.");
                WifiManager.Indent -= 3;
                retVal = -2;
            }
            return retVal;
        }

        /// <summary>
        /// Walks every instance subkey of the class key except Properties. Where an instance's Ndi
        /// subkey has Service equal to RtlWlanu, it sets EnableAdaptivity and QoS to the string "0"
        /// if they exist as strings with another value. It returns false if the class key is
        /// missing, an instance key opens as null, a write fails, or anything throws. Values that
        /// are absent or not strings are only logged and do not make the result false.
        /// </summary>
        private static bool DisableWifiAdaptivityAndQoS()
        {
            bool complete = true;
            // access the registry where class keys stored
            RegistryKey hklm = Registry.LocalMachine;
            try
            {
                RegistryKey rk = hklm.OpenSubKey(registryPath, false);
                if (rk != null)
                {
                    string[] subKeys = rk.GetSubKeyNames();
                    for (int i = 0; i < subKeys.Length; ++i)
                    {
                        // we are interested only in class instance numeric sub-keys
                        if (!subKeys[i].Equals("Properties"))
                        {
                            // read sub-key Ndi\Service - want a subKey that has Ndi subKey with Service value of "RtlWlanu" (with EnableAdaptivity and QoS values)
                            RegistryKey rk2 = rk.OpenSubKey(subKeys[i], true);  // write access
                            if (rk2 != null)
                            {
                                string[] subKeys2 = rk2.GetSubKeyNames();
                                foreach (string sk in subKeys2)
                                {
                                    // Once the Ndi subkey is handled, the break below ends this
                                    // inner loop whether or not the Service value matched.
                                    if (sk.Equals(Ndi))     // class instance key should have Ndi subKey, look for it
                                    {
                                        RegistryKey rk3 = rk2.OpenSubKey(Ndi);
                                        if (rk3 != null)
                                        {
                                            object valData = rk3.GetValue(Service);
                                            if (valData != null)
                                            {
                                                string valData2 = valData as string;
                                                if (valData2 != null && valData2.Equals(RtlWlanu))
                                                {
                                                    // update the adaptivity key, if necessary
                                                    string fullRegName = @"HKLM\" + registryPath + @"\" + subKeys[i] + @"\" + adaptivityValueName;
                                                    // Casting with as yields null both for a missing
                                                    // value and for a non-string type such as a DWORD;
                                                    // both cases lead to the not-found message and no
                                                    // write.
                                                    string str = rk2.GetValue(adaptivityValueName) as string;
                                                    if (str != null && !str.Equals("0"))
                                                    {
                                                        try
                                                        {
                                                            // Written back as a string value, matching the type
                                                            // the check above required.
                                                            rk2.SetValue(adaptivityValueName, "0", RegistryValueKind.String);
                                                            WifiManager.logIt("changed EnableAdaptivity from " + str + " to 0 for " + fullRegName);
                                                            WifiManager.Indent -= 3;
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            WifiManager.logIt("Exception changing EnableAdaptivity for " + fullRegName + ": " + e.Message);
                                                            WifiManager.Indent -= 3;
                                                            complete = false;
                                                        }
                                                    }
                                                    if (str == null)
                                                    {
                                                        WifiManager.logIt("did NOT find EnableAdaptivity for " + fullRegName);
                                                        WifiManager.Indent -= 3;
                                                    }

                                                    // update the QoS key, if necessary
                                                    fullRegName = @"HKLM\" + registryPath + @"\" + subKeys[i] + @"\" + qosValueName;
                                                    str = rk2.GetValue(qosValueName) as string;
                                                    // Same rule as for EnableAdaptivity: only an
                                                    // existing string value other than "0" is rewritten.
                                                    if (str != null && !str.Equals("0"))
                                                    {
                                                        try
                                                        {
                                                            rk2.SetValue(qosValueName, "0", RegistryValueKind.String);
                                                            WifiManager.logIt("changed QoS from " + str + " to 0 for " + fullRegName);
                                                            WifiManager.Indent -= 3;
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            WifiManager.logIt("Exception changing QoS for " + fullRegName + ": " + e.Message);
                                                            WifiManager.Indent -= 3;
                                                            complete = false;
                                                        }
                                                    }
                                                    if (str == null)
                                                    {
                                                        WifiManager.logIt("did NOT find QoS for " + fullRegName);
                                                        WifiManager.Indent -= 3;
                                                    }
                                                }
                                            }
                                            rk3.Close();
                                        }
                                        break;
                                    }
                                }
                                rk2.Close();
                            }
                            else
                            {
                                // A null result from opening an instance for write marks the run
                                // incomplete, but the scan continues with the remaining instances.
                                complete = false;
                                WifiManager.logIt("Can't open numeric subKey " + subKeys[i] + " for write access");
                                WifiManager.Indent -= 3;
                            }
                        }
                    }
                    rk.Close();
                }
                else
                {
                    complete = false;
                    WifiManager.logIt("Can't fetch subKeys for HKLM\\" + registryPath);
                    WifiManager.Indent -= 3;
                }
            }
            catch (Exception e)
            {
                WifiManager.logIt("Exception: " + e.Message);
                WifiManager.Indent -= 3;
                complete = false;
            }
            hklm.Close();
            return complete;
        }

        /// <summary>
        /// Calls DisableWifiAdaptivityAndQoS and, when the result is incomplete, writes a warning
        /// to the Application event log naming this program and the debug output file, then logs
        /// locally. Event log failures, such as lacking the rights to create the source, are
        /// swallowed.
        /// </summary>
        private static void EnforceEnableAdaptivityAndQosSetting()
        {
            if (!DisableWifiAdaptivityAndQoS())
            {
                // Issue an event log message if we were unsuccessful.
                try
                {
                    string appName = null;
                    // GetEntryAssembly can return null when the process was not started from a
                    // managed executable. The executing assembly is the fallback, then the
                    // namespace name.
                    Assembly a = Assembly.GetEntryAssembly();
                    if (a == null)
                    {
                        a = Assembly.GetExecutingAssembly();
                    }
                    if (a == null)
                    {
                        appName = typeof(Program).Namespace;
                    }
                    else
                    {
                        appName = a.GetName().Name;
                    }
                    string msg = appName + ".DisableWifiAdaptivityAndQoS() failed to properly modify EnableAdaptivity and/or QoS values from HKLM\\" + registryPath +
                                 "\r\nRefer to " + WifiManager.debugOutputFile;
                    EventLog myLog = new EventLog();
                    // Registers the event source under Application on first use; later runs find
                    // it and reuse it.
                    if (!EventLog.SourceExists("DisableWifiAdaptivityAndQoS"))
                    {
                        EventLog.CreateEventSource("DisableWifiAdaptivityAndQoS", "Application");
                    }
                    myLog.Source = "DisableWifiAdaptivityAndQoS";
                    myLog.WriteEntry(msg, EventLogEntryType.Warning);
                    myLog.Close();
                }
                catch
                {
                }
                WifiManager.logIt("DisableWifiAdaptivityAndQoS() incomplete");
                WifiManager.Indent -= 3;
            }
        }
    }
}
