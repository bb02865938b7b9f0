/*
 * Detects at startup whether Windows recorded a kernel crash dump, reads the dump's header for
 * bug-check data, moves or renames the file, and reports it. WindowsCrashed creates the event
 * logger and the optional debug writer, both static fields that the other methods rely on, and
 * then calls CheckForCrashDump. That method reads the CrashControl registry values and clears the
 * recorded dump path. It passes the file to ExamineCrashDumpFile for the header data and to
 * ManageCrashDumpFiles for the move, then writes a log entry and, when RBM is enabled, an alert
 * file. ManageCrashDumpFiles calls ManageFreeSpace to delete the oldest .dmp files until the count
 * and free-space limits are met.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// All state is static and the class has no instance members; WindowsCrashed is the only public
    /// entry point, and it sets up the logger that the private methods write to.
    /// </summary>
    public class ManageCrashDumps
    {
        // debugging settings
        private static bool debug = false;
        /// <summary>
        /// Only takes effect together with debug; ExamineCrashDumpFile then writes a hex listing of
        /// the first printHdrCount bytes of the dump to the debug file before it parses the header.
        /// </summary>
        private static bool printRawHdr = false;

        #region Dump File Definitions
        /// <summary>
        /// Byte lengths of the opaque header blocks that are skipped over with ReadBytes; each must
        /// equal the block's size in the file, or every field read after it lands at the wrong
        /// offset.
        /// </summary>
        private const int physicalMemoryBlockSize32 = 0x2BC;   // 700 bytes
        private const int physicalMemoryBlockSize64 = 0x2C0;   // 704 bytes
        private const int contextRecordSize32 = 0x4B0;         // 1200 bytes
        private const int contextRecordSize64 = 0xBB8;         // 3000 bytes
        private const int reserved_0_size32 = 0x6E8;           // 1768 bytes
        private const int reserved_1_size32 = 0x10;            // 16 bytes
        private const int reserved_3_size32 = 0x38;            // 56 bytes
        private const int reserved_0_size64 = 0xFB0;           // 4016 bytes
        private const int headerCommentSize = 0x80;            // 128 bytes
        private const int versionUserSize = 32;                // 32 bytes
        private const int exceptionSize32 = 80;                // 80 bytes
        private const int exceptionSize64 = 152;               // 152 bytes
        private const int unusedSize32 = 0x6E8;                // 1768 bytes
        private const int unused2Size32 = 16;                  // 16 bytes
        /// <summary>
        /// Files shorter than this are not parsed at all; CheckForCrashDump also uses this
        /// threshold to label a failed parse 'Invalid File Size' rather than 'Unknown File Format'.
        /// </summary>
        private const long minFileSize = 4096;                 // a single page
        #endregion

        #region Registry data names
        /// <summary>
        /// Read with Registry.GetValue, which returns null when the key is absent and the supplied
        /// default when only the value is absent; the code maps these two cases to -2 and -1.
        /// </summary>
        private const string regKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\CrashControl";
        /// <summary>
        /// FinalDumpFileLocation under this key holds the path of the dump file; CheckForCrashDump
        /// clears it after reading so the same dump is not reported again on the next start.
        /// </summary>
        private const string regKey2 = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\CrashControl\MachineCrash";
        private const string crashDumpEnabled = "CrashDumpEnabled";
        private const string overWrite = "OverWrite";
        private const string minidumpDir = "MinidumpDir";
        private const string finalDumpFileLocation = "FinalDumpFileLocation";
        #endregion

        /// <summary>
        /// CheckForCrashDump casts the raw registry integer to this type for debug text and passes
        /// it to ManageCrashDumpFiles, where only Mini changes the behavior: small dumps keep their
        /// own file name instead of getting a timestamped one.
        /// </summary>
        private enum CrashDumpType  // registry CrashDumpEnabled REG_DWORD values
        {
            None = 0,
            Full = 1,
            Kernel = 2,
            Mini = 3
        }
        /// <summary>
        /// Debug text writer shared by all methods; it is opened only in WindowsCrashed when debug
        /// is true, and every write to it is reached only while debug is true.
        /// </summary>
        private static StreamWriter sw;
        /// <summary>
        /// Opened in append mode, so each start adds its trace to the same file.
        /// </summary>
        private const string debugOutputFile = @"C:\temp\ManageCrashDumps.txt";

        /// <summary>
        /// Start offset and length of the raw hex listing; with 0 and 1024, BytesToHex prints 128
        /// lines of 8 bytes each.
        /// </summary>
        private const int printHdrOffset = 0;
        private const int printHdrCount = 1024;
        private const bool hexUppercase = false;
        /// <summary>
        /// Format strings for 32-bit values as 8 lowercase hex digits and for 64-bit values as 16;
        /// for example 0x1E prints as 0000001e or 000000000000001e.
        /// </summary>
        private const string X = "x8";
        private const string Xl = "x16";
        private const uint lBytes = 0xFFFFFFFFu;

        /// <summary>
        /// Default for DumpsToKeep when the configuration has no value; a configured value below 1
        /// makes ManageCrashDumpFiles leave the dump where Windows put it.
        /// </summary>
        private const int dumpsToSave = 3;
        private const string savedDumps = "SavedCrashDumps";
        private const string cfgDumpsToKeep = "DumpsToKeep";
        private const string cfgSavedDumpsFolder = "SavedDumpsFolder";
        /// <summary>
        /// Configuration section that ManageCrashDumpFiles reads for DumpsToKeep and
        /// SavedDumpsFolder.
        /// </summary>
        private const string cfgManageDumpsKey = "Startup\\ManageCrashDumps";

        /// <summary>
        /// Records which header layout was parsed. None means the file was too short, or its first
        /// two words matched neither layout, and CheckForCrashDump then reports zeros instead of
        /// bug-check data.
        /// </summary>
        private enum KernelType
        {
            None = 0,
            Bits32 = 1,
            Bits64 = 2
        }

        /// <summary>
        /// Layout-independent summary returned by ExamineCrashDumpFile; 32-bit bug-check parameters
        /// are widened to 64 bits so both layouts fit. fileSize is set even when parsing fails,
        /// because the caller needs it for the size text and to choose the failure label.
        /// </summary>
        private struct CrashInfo
        {
            internal KernelType kernelType;
            internal uint numberProcessors;
            internal uint bugCheckCode;
            internal UInt64 bugCheckParameter1;
            internal UInt64 bugCheckParameter2;
            internal UInt64 bugCheckParameter3;
            internal UInt64 bugCheckParameter4;
            internal UInt64 systemTime;
            internal UInt64 systemUpTime;
            internal long fileSize;
        }

        #region Windows Kernel Crash Dump Header Definitions
        /// <summary>
        /// Members follow the order in which ExamineCrashDumpFile reads them from a 32-bit dump,
        /// and the byte[] members hold blocks read with ReadBytes at the lengths defined above. The
        /// struct only feeds the debug print and the copy into CrashInfo.
        /// </summary>
        private struct DumpHeader32
        {
            internal UInt32 signature;                      // has value "EGAP"
            internal UInt32 validDump;                      // 00000000  00000000  :Dump Type ("file format version")
            internal UInt32 majorVersion;                   // 00000008  00000002
            internal UInt32 minorVersion;                   // 0000000C  00000F9C
            internal UInt32 directoryTableBase;             // 00000010  00000060
            internal UInt32 pfnDataBase;                    // 00000014  00410000
            internal UInt32 psLoadedModuleList;             // 00000018
            internal UInt32 psActiveProcessHead;            // 0000001C
            internal UInt32 machineImageType;               // 00000020
            internal UInt32 numberProcessors;               // 00000024
            internal UInt32 bugCheckCode;                   // 00000028
            internal UInt32 bugCheckParameter1;             // 0000002C  
            internal UInt32 bugCheckParameter2;             // 00000030
            internal UInt32 bugCheckParameter3;             // 00000034
            internal UInt32 bugCheckParameter4;             // 00000038
            internal byte[] versionUser;                    // 0000003C  0000...00
            internal byte paeEnabled;                       // 00000048  00           *
            internal byte kdSecondaryVersion;               // 00000049  00
            internal UInt16 versionUser2;                   // 0000004A  0000     *
            internal UInt32 kdDebuggerDataBlock;            // 0000004C  FFB0F440
            internal byte[] physicalMemoryBlockBuffer;      // 00000050  0000...00             700 bytes
            internal byte[] contextRecord;                  // 00000314  0000...00             1200
            internal byte[] exception;                      // 000007C4  0000...00             80
            internal byte[] comment;                        // 00000814  0000...00             128
            internal byte[] unused;                         // 00000894  0000...00             1768
            internal UInt32 dumpType;                       // 00000F7C  00000001 KERNEL       *
            internal UInt32 miniDumpFields;                 // 00000F80  00000006              *
            internal UInt32 secondaryDataState;             // 00000F84  00000007              *
            internal UInt32 productType;                    // 00000F88  00000001              *
            internal UInt32 suiteMask;                      // 00000F8C  00000001              *
            internal UInt32 writerStatus;                   // 00000F90  00000F9C              *
            internal UInt64 requiredDumpSpace;              // 00000F94  0000000000020000      *
            internal byte[] unused2;                        // 00000F9C  0000000...00          16
            internal UInt64 systemUpTime;                   // 00000FAC  00000DF8`C90615C0
            internal UInt64 systemTime;                     // 00000FB4  01A8816E`D4B13F01  
            internal byte[] _reserved3;                     // 00000FBC  0000...00             56
        }

        /// <summary>
        /// Plays the same role for the 64-bit layout, where addresses and bug-check parameters are
        /// 64 bits wide and the blocks come in a different order; here systemTime comes before the
        /// comment.
        /// </summary>
        private struct DumpHeader64
        {
            internal UInt32 signature;                      // has value "EGAP"
            internal UInt32 validDump;                      // 00000000  34365544  :Dump Type ("file format version")
            internal UInt32 majorVersion;                   // 00000008  00000F00
            internal UInt32 minorVersion;                   // 0000000C  00003790
            internal UInt64 directoryTableBase;             // 00000010  00000000`00187000
            internal UInt64 pfnDataBase;                    // 00000018  FFFFF800`01765100
            internal UInt64 psLoadedModuleList;             // 00000020  FFFFF800`017891F0
            internal UInt64 psActiveProcessHead;            // 00000028  FFFFF800`0178B4B0
            internal UInt32 machineImageType;               // 00000030  8664
            internal UInt32 numberProcessors;               // 00000034  00000001
            internal UInt32 bugCheckCode;                   // 00000038  00000001
            internal UInt32 unused0;                        // 0000003C  00000A00
            internal UInt64 bugCheckParameter1;             // 00000040  FFFFFA80`0C55B3F0
            internal UInt64 bugCheckParameter2;             // 00000048  FFFFF880`03409004
            internal UInt64 bugCheckParameter3;             // 00000050  4242102F`00004090
            internal UInt64 bugCheckParameter4;             // 00000058  00000894`00004800 
            internal byte[] versionUser;                    // 00000060  0000...00
            internal UInt64 kdDebuggerDataBlock;            // 00000080  FFFFF800`01770110
            internal byte[] physicalMemoryBlockBuffer;      // 00000088  0000...00             704
            internal byte[] contextRecord;                  // 00000348  0000...00             3000
            internal byte[] exception;                      // 00000F20  0000...00             152
            internal UInt32 dumpType;                       // 00000FB8  00000001 KERNEL
            internal UInt32 unused2;                        // 00000FBC  00000000
            internal UInt64 requiredDumpSpace;              // 00000FC0  00000000`0844A000
            internal UInt64 systemTime;                     // 00000FC8  009C1E7F`D4BF8F09
            internal byte[] comment;                        // 00000FD0  0000...00             128
            internal UInt64 systemUpTime;                   // 00001050  00000DFE`A7258080 
            internal UInt32 miniDumpFields;                 // 00001058  00000006
            internal UInt32 secondaryDataState;             // 0000105C  00000000
            internal UInt32 productType;                    // 00001060  00000003
            internal UInt32 suiteMask;                      // 00001064  00000110
            internal UInt32 writerStatus;                   // 00001068  00001ECC
            internal byte unused1;                          // 0000106C  00
            internal byte kdSecondaryVersion;               // 0000106D  00
            internal UInt16 unused;                         // 0000106E  0000
            internal byte[] _reserved0;                     // 00001070  0000...00             4016
        }
        #endregion

        /// <summary>
        /// Field names for the name/value pairs of the RBM alert; CheckForCrashDump adds each name
        /// to one list and its text at the same index of a second list.
        /// </summary>
        private const string displayText = "display_text";
        private const string messageText = "message_text";
        private const string fileType = "error.file.type";
        private const string filePath = "error.file.path";
        private const string bugCheckCode = "error.bug.check.code";
        private const string arguments = "error.bug.check.arguments";
        private const string windowsCrashTime = "error.file.crash.time";
        /// <summary>
        /// Source and error identifiers that are handed to RBMHelper when the alert file is
        /// written.
        /// </summary>
        private const string rbmSource = "KPK_SYS";
        private const string rbmError = "SYSTEM_CRASH";
        private const string rbmText = "System starting from a crash (BSOD).";

        /// <summary>
        /// Event logger
        /// </summary>
        static LoggingHelper m_EventLogger;

        /// <summary>
        /// Called from program Main, when operating conditions are as expected.
        /// 
        /// Check for a Windows BSOD, manage the saved crash dump files.
        /// </summary>
        public static bool WindowsCrashed()
        {
            // Stays false unless CheckForCrashDump completes and reports that a dump file was
            // located; any exception that reaches the catch below leaves it false.
            bool returnValue = false;

            // CheckForCrashDump, ManageCrashDumpFiles and ManageFreeSpace all write to this static
            // logger, so it must exist before CheckForCrashDump runs. It is set back to null
            // before returning, so those methods cannot be called on their own.
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("ManageCrashDumps");

            try
            {
                // startup debugging
                if (debug)
                {
                    try
                    {
                        // If the file cannot be opened, debug is switched off; because the field
                        // is static, it stays off for the rest of the process and no later write
                        // touches a null writer.
                        sw = new StreamWriter(debugOutputFile, true);
                        sw.WriteLine("\r\nManageCrashDumps starting {0}", DateTime.Now);
                    }
                    catch
                    {
                        debug = false;
                    }
                }

                // Runs the whole sequence: detect the dump, read its header, move or rename it,
                // then log and alert.
                returnValue = CheckForCrashDump();

                if (debug)
                {
                    sw.WriteLine("ManageCrashDumps finished, WindowsCrashed() returning {0}", returnValue);
                    // Disposing flushes the buffered debug text to the file.
                    sw.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (debug)
                {
                    sw.WriteLine("\r\nUnhandled exception in ManageCrashDumps\r\n{0}: {1}",
                        ex.GetType().Name, ex.Message);
                }       // if()

                // Exceptions that escape CheckForCrashDump end up here and are logged as a warning
                // instead of propagating to the caller; this includes file-open and read errors
                // from ExamineCrashDumpFile. The log gets the full exception text, while the debug
                // file gets only the message.
                m_EventLogger.LogWarn("Unhandled exception in ManageCrashDumps\n{0}: {1}", ex.GetType().Name, ex.ToString());
            }       // try...catch
            // Cleared so that each call creates its own logger.
            m_EventLogger = null;

            return returnValue;
        }       // WindowsCrashed()

        /// <summary>
        /// Use the registry to determine whether a PC crash dump is available.
        /// </summary>
        private static bool CheckForCrashDump()
        {
            // Set only when the registry names an existing dump file; it decides whether the
            // reporting section below runs and what the method returns.
            string filePathNameToMove = null;
            int crashDumpType = 0;

            try
            {
                // The default -1 marks a missing value, and a missing key returns null, which
                // becomes -2. For example, a key without CrashDumpEnabled gives -1, so no dump is
                // looked for.
                object val = Registry.GetValue(regKey, crashDumpEnabled, -1);
                // A value stored as something other than a DWORD fails this cast; the catch below
                // logs it as a warning and no dump is processed.
                crashDumpType = (int)(val != null ? val : -2);
                if (debug)
                {
                    sw.Write("{0}\\{1}: {2}\r\n", regKey, crashDumpEnabled,
                        crashDumpType > -2 ? crashDumpType > -1 ? crashDumpType.ToString() : "VALUE NOT FOUND" : "KEY NOT FOUND");
                }       // if()

                // 0 (None) and the negative not-found markers skip the dump lookup entirely.
                if (crashDumpType > 0)  // have a PC crash dump
                {
                    // Returns the empty-string default when the value is absent and null when the
                    // MachineCrash key is absent; both are treated as no dump.
                    string dumpFile = (string)Registry.GetValue(regKey2, finalDumpFileLocation, string.Empty);
                    if (debug)
                    {
                        sw.Write("{0}\\{1}: {2}\r\n", regKey2, finalDumpFileLocation,
                            dumpFile != null ? dumpFile != string.Empty ? dumpFile : "VALUE NOT FOUND" : "KEY NOT FOUND");
                    }       // if()

                    // File.Exists skips a recorded path whose file is no longer there.
                    if ((dumpFile != null) && (dumpFile != string.Empty) && File.Exists(dumpFile))
                    {
                        filePathNameToMove = dumpFile;
                        if (debug)
                        {
                            sw.Write("Located a {0} crash dump, {1}\r\n", ((CrashDumpType)crashDumpType).ToString(), dumpFile);
                        }       // if()

                        // clear FinalDumpFileLocation until next BSOD
                        try
                        {
                            // Clearing the recorded path keeps the same dump from being detected
                            // on later starts. If this fails, the warning is logged and processing
                            // of the dump still continues.
                            Registry.SetValue(regKey2, finalDumpFileLocation, string.Empty, RegistryValueKind.String);
                        }
                        catch (Exception exc)
                        {
                            if (debug)
                            {
                                sw.WriteLine("\r\nCannot set {0}\\{1}\r\n{2}: {3}",
                                    regKey2, finalDumpFileLocation, exc.GetType().Name, exc.Message);
                            }
                            m_EventLogger.LogWarn("Cannot set {0}\\{1}\n{2}: {3}", regKey2, finalDumpFileLocation, exc.GetType().Name, exc.ToString());
                        }       // try...catch

                        // leave CrashDumpEnabled as is on the assumption that Windows won't create another
                        // PC crash dump until after CrashDumpFileLocation has been cleared, and the system
                        // has been rebooted
                    }       // if()
                }       // if()
            }
            catch (Exception ex)
            {
                if (debug)
                {
                    sw.WriteLine("\r\n{0}: {1}", ex.GetType().Name, ex.Message);
                }       // if()

                m_EventLogger.LogWarn("{0}: {1}", ex.GetType().Name, ex.ToString());
            }       // try...catch

            // This section is outside the try above. An exception while reading or moving the dump
            // propagates to WindowsCrashed, which then returns false even though the registry path
            // has already been cleared.
            if (filePathNameToMove != null)
            {
                CrashInfo crashInfo = ExamineCrashDumpFile(filePathNameToMove);

                // The size text uses whole kilobytes below 1 MB and whole megabytes from there on.
                // For example, 524288 bytes gives ' (512 KB)' and 268435456 gives ' (256 MB)'; the
                // shift truncates, so 1048575 bytes shows ' (1023 KB)'.
                string fileSize = crashInfo.fileSize < 1048576 ? " (" + (crashInfo.fileSize >> 10) + " KB)" : " (" + (crashInfo.fileSize >> 20) + " MB)";

                // The returned path replaces the original, so the log and the alert name the file
                // where it now lives.
                filePathNameToMove = ManageCrashDumpFiles(filePathNameToMove, (CrashDumpType)crashDumpType, crashInfo.fileSize);
                if (filePathNameToMove == null)
                {
                    // A null here would make the method return false; the empty string keeps the
                    // result true, because a dump was found.
                    filePathNameToMove = string.Empty;
                }       // if()

                // A parsed header gives real bug-check data and a crash time; otherwise the else
                // branch reports the dump with placeholder zeros.
                if (crashInfo.kernelType != KernelType.None)
                {
                    DateTime systemTime;
                    string crashTime;
                    #region Get crash time
                    try
                    {
                        // The dump's system time counts 100 ns intervals from 1601-01-01 UTC
                        // (Windows FILETIME), while DateTime ticks count from year 1. The value is
                        // therefore built as a year-1 date and shifted forward 1600 years; for
                        // example, a raw 0 becomes 0001-01-01 and then 1601-01-01 00:00:00 UTC,
                        // before conversion to local time.
                        systemTime = new DateTime((Int64)crashInfo.systemTime, DateTimeKind.Utc);
                        systemTime = systemTime.AddYears(1600);
                        systemTime = systemTime.ToLocalTime();
                        crashTime = systemTime.ToString("yyyy-MM-dd HH:mm:ss");
                        if (debug)
                        {
                            sw.WriteLine("Crash time: {0}", crashTime);
                        } // if()
                    }
                    catch
                    {
                        // A raw value too large for DateTime throws and lands here; that includes
                        // one that turns negative when cast to Int64.
                        crashTime = "invalid";
                        // should not happen
                        if (debug)
                        {
                            sw.WriteLine("Crash time is invalid");
                        }
                    }       // try...catch
                    #endregion

                    #region Debug - NOT LOCALIZED!
                    if (debug)
                    {
                        try
                        {
                            // Up time is in 100 ns units, so dividing the ticks by 10,000,000
                            // gives seconds. For example, 90061 seconds gives 1501 minutes and 25
                            // hours, printed as '1 days, 01:01:01'.
                            DateTime uptime = new DateTime((Int64)crashInfo.systemUpTime);
                            Int64 remainingSeconds = (uptime.Ticks / 10000000L);
                            int remainingMinutes = (int)remainingSeconds / 60;
                            int hours = remainingMinutes / 60;
                            int days = hours / 24;
                            hours %= 24;
                            remainingMinutes %= 60;
                            remainingSeconds %= 60;

                            sw.WriteLine("   Up time: {0} days, {1:D2}:{2:D2}:{3:D2}",
                                days, hours, remainingMinutes, remainingSeconds);
                        }
                        catch
                        {
                            sw.WriteLine("   Up time is invalid");
                        }       // try...catch
                    }       // if()
                    #endregion

                    // The dump type text comes from the raw registry value: 3, 2 and 1 map to
                    // small, kernel and complete dumps, and anything else to 'Unknown dump type'.
                    // Parameters print as 8 hex digits for a 32-bit dump and 16 for a 64-bit one.
                    m_EventLogger.LogInfo("Windows crash info for {0}\n    {1}\n    Bugcheck code {2}\n    Arguments {3}\n    Crash time {4}\n",
                        filePathNameToMove,
                        (crashDumpType == 3 ? "Small memory dump" + fileSize :
                    (crashDumpType == 2 ? "Kernel memory dump" + fileSize :
                    (crashDumpType == 1 ? "Complete memory dump" + fileSize : "Unknown dump type" + fileSize))),
                        "0x" + crashInfo.bugCheckCode.ToString(X),
                        crashInfo.kernelType == KernelType.Bits32 ?
                            "0x" + crashInfo.bugCheckParameter1.ToString(X) +
                            ",0x" + crashInfo.bugCheckParameter2.ToString(X) +
                            ",0x" + crashInfo.bugCheckParameter3.ToString(X) +
                            ",0x" + crashInfo.bugCheckParameter4.ToString(X) :
                            "0x" + crashInfo.bugCheckParameter1.ToString(Xl) +
                            ",0x" + crashInfo.bugCheckParameter2.ToString(Xl) +
                            ",0x" + crashInfo.bugCheckParameter3.ToString(Xl) +
                            ",0x" + crashInfo.bugCheckParameter4.ToString(Xl),
                        crashTime);

                    // CRIB file and RBM message
                    if (RBMHelper.Enabled)
                    {
                        // Parallel lists: the name at index i describes the value at index i, so
                        // every Add to one list must be paired with an Add to the other.
                        List<string> names = new List<string>();
                        List<string> values = new List<string>();

                        names.Add(displayText);
                        values.Add(rbmText);

                        // Uses the plain 'x' format, so the stop code has no leading zeros here;
                        // 0x1E shows as 0x1e, while the bug-check code field below gets
                        // 0x0000001e.
                        string message = "System starting from a crash (BSOD). " +
                            "0x" + crashInfo.bugCheckCode.ToString("x") + " stop code";
                        names.Add(messageText);
                        values.Add(message);

                        names.Add(fileType);
                        // Same mapping as in the log entry, except that an unknown type reads
                        // 'Unknown'.
                        values.Add(crashDumpType == 3 ? "Small memory dump" + fileSize :
                            (crashDumpType == 2 ? "Kernel memory dump" + fileSize :
                            (crashDumpType == 1 ? "Complete memory dump" + fileSize : "Unknown" + fileSize)));

                        names.Add(filePath);
                        values.Add(filePathNameToMove);

                        names.Add(bugCheckCode);
                        values.Add("0x" + crashInfo.bugCheckCode.ToString(X));

                        names.Add(arguments);
                        values.Add(
                            crashInfo.kernelType == KernelType.Bits32 ?
                            "0x" + crashInfo.bugCheckParameter1.ToString(X) +
                            ",0x" + crashInfo.bugCheckParameter2.ToString(X) +
                            ",0x" + crashInfo.bugCheckParameter3.ToString(X) +
                            ",0x" + crashInfo.bugCheckParameter4.ToString(X) :
                            "0x" + crashInfo.bugCheckParameter1.ToString(Xl) +
                            ",0x" + crashInfo.bugCheckParameter2.ToString(Xl) +
                            ",0x" + crashInfo.bugCheckParameter3.ToString(Xl) +
                            ",0x" + crashInfo.bugCheckParameter4.ToString(Xl));

                        names.Add(windowsCrashTime);
                        values.Add(crashTime);

                        // RBMHelper resolves the alert source name from rbmSource before the file
                        // is written.
                        RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName(rbmSource), rbmError, names, values);
                    }
                    else
                    {
                        if (debug)
                        {
                            sw.WriteLine("RBM not enabled, skipping alert");
                        }       // if()
                    }       // if()
                }       // if()
                else
                {
                    // Appends why the header could not be read. For example, a 2048-byte file
                    // gives ' (2 KB), Invalid File Size', while a file of at least one page with
                    // unrecognised header words ends in ', Unknown File Format'.
                    fileSize += crashInfo.fileSize < minFileSize ? ", Invalid File Size" : ", Unknown File Format";

                    m_EventLogger.LogWarn("Did not successfully retrieve crash info from {0}\n{1}",
                        filePathNameToMove,
                        crashDumpType == 3 ? "Small memory dump" + fileSize :
                        (crashDumpType == 2 ? "Kernel memory dump" + fileSize :
                        (crashDumpType == 1 ? "Complete memory dump" + fileSize : "Unknown" + fileSize)));

                    if (debug)
                    {
                        sw.WriteLine("Did not successfully retrieve crash info from {0}", filePathNameToMove);
                    }       // if()

                    // CRIB file and RBM message
                    if (RBMHelper.Enabled)
                    {
                        List<string> names = new List<string>();
                        List<string> values = new List<string>();

                        names.Add(displayText);
                        values.Add(rbmText);

                        // bugCheckCode is still 0 in this branch, so the message always ends in
                        // '0x0 stop code'.
                        string message = "System starting from a crash (BSOD). " +
                            "0x" + crashInfo.bugCheckCode.ToString("x") + " stop code";
                        names.Add(messageText);
                        values.Add(message);

                        names.Add(fileType);
                        values.Add(crashDumpType == 3 ? "Small memory dump" + fileSize :
                        (crashDumpType == 2 ? "Kernel memory dump" + fileSize :
                        (crashDumpType == 1 ? "Complete memory dump" + fileSize : "Unknown" + fileSize)));

                        names.Add(filePath);
                        values.Add(filePathNameToMove);

                        names.Add(bugCheckCode);
                        // Placeholder zeros keep every alert field present and in the same format
                        // as after a successful parse.
                        values.Add("0x00000000");

                        names.Add(arguments);
                        // kernelType is None in this branch, so the 16-digit zero form is the one
                        // sent.
                        values.Add(crashInfo.kernelType == KernelType.Bits32 ?
                            "0x00000000,0x00000000,0x00000000,0x00000000" :
                            "0x0000000000000000,0x0000000000000000,0x0000000000000000,0x0000000000000000");

                        names.Add(windowsCrashTime);
                        values.Add("0000-00-00 00:00:00");

                        RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName(rbmSource), rbmError, names, values);
                    }       // if()
                }       // if()
            }       // if()

            // True whenever a dump file was found, even if parsing or moving it did not succeed.
            return filePathNameToMove != null;
        }       // CheckForCrashDump()

        /// <summary>
        /// Read the interesting portions of the Windows crash dump header.  This is not meant
        /// to be 'all-inclusive', but it could be expanded to meet future requirements.
        /// </summary>
        private static CrashInfo ExamineCrashDumpFile(string crashDumpFile)
        {
            // Every field starts at zero, so an early return or an unrecognised header still gives
            // the caller a fully assigned struct with kernelType None.
            CrashInfo returnInfo;
            returnInfo.kernelType = KernelType.None;
            returnInfo.numberProcessors = 0;
            returnInfo.bugCheckCode = 0;
            returnInfo.bugCheckParameter1 = 0;
            returnInfo.bugCheckParameter2 = 0;
            returnInfo.bugCheckParameter3 = 0;
            returnInfo.bugCheckParameter4 = 0;
            returnInfo.systemTime = 0;
            returnInfo.systemUpTime = 0;
            returnInfo.fileSize = 0;

            // Opened read-only. Open and read failures are not caught in this method or in
            // CheckForCrashDump, so they reach WindowsCrashed.
            using (FileStream fs = new FileStream(crashDumpFile, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // Recorded before the size check so that the caller can report the size even
                    // for a rejected file.
                    returnInfo.fileSize = fs.Length;
                    // A file shorter than one page is not parsed, and the caller reports it with
                    // the 'Invalid File Size' label.
                    if (returnInfo.fileSize < minFileSize)
                    {
                        if (debug)
                        {
                            sw.WriteLine("\r\n{0} is not valid crash dump file", crashDumpFile);
                        }       // if()

                        return returnInfo;
                    }       // if()

                    if (debug)
                    {
                        sw.WriteLine("{0} is size {1}", crashDumpFile, returnInfo.fileSize);
                    }       // if()

                    // BinaryReader reads little-endian, so these are the file's first two
                    // four-byte words, which are compared with the constants below.
                    UInt32 signature = br.ReadUInt32();     // "PAGE"
                    UInt32 dumpValid = br.ReadUInt32();     // either "DUMP" (32-bit) or "DU64" (64-bit)

                    #region Debug -- raw print
                    if (debug && printRawHdr)
                    {
                        #region Dump Header Print
                        // this covers first part of Kernel Dump Header
                        int offset = printHdrOffset;
                        int count = printHdrCount;
                        if (count < printHdrCount)
                        {
                            count += 8;
                        }       // if()
                        if (offset < 0)
                        {
                            count += 8;
                        }       // if()
                        // The raw listing may start anywhere in the file, so the stream is
                        // repositioned for it.
                        br.BaseStream.Seek(offset, SeekOrigin.Begin);
                        byte[] bytesRead = br.ReadBytes(count);
                        BytesToHex(bytesRead, offset, count);
                        #endregion

                        // Moves back to just past the two words already read, so the sequential
                        // header reads below start at the right offset no matter how much was
                        // listed.
                        br.BaseStream.Seek(8, SeekOrigin.Begin);
                    }       // if()
                    #endregion

                    // The first word must match the signature constant; otherwise nothing is
                    // parsed and kernelType stays None.
                    if (signature == 0x45474150u)
                    {
                        #region debug
                        if (debug)
                        {
                            sw.WriteLine("Have dump signature");
                        }       // if()
                        #endregion

                        // The second word selects the layout, with one constant for the 32-bit
                        // header and another for the 64-bit header; any other value leaves the
                        // result unparsed.
                        if (dumpValid == 0x504D5544u)
                        {
                            #region 32-bit
                            #region debug
                            if (debug)
                            {
                                sw.WriteLine("Have 32-bit crash dump");
                            }       // if()
                            #endregion

                            #region hdr.SetValue()
                            // Every field is read in file order without seeking, so each read's
                            // width and each block length must match the layout exactly; changing
                            // one shifts all later fields.
                            DumpHeader32 hdr32;
                            hdr32.signature = signature;                        // + 0000  "PAGE"
                            hdr32.validDump = dumpValid;                        // + 0004  "DUMP" -- 32 bit
                            hdr32.majorVersion = br.ReadUInt32();               // + 0008  0v06
                            hdr32.minorVersion = br.ReadUInt32(); ;             // + 000c  0v248A -- 0v3, 0v4, 0v6=build #
                            hdr32.directoryTableBase = br.ReadUInt32();         // + 0010
                            hdr32.pfnDataBase = br.ReadUInt32();                // + 0014
                            hdr32.psLoadedModuleList = br.ReadUInt32();         // + 0018
                            hdr32.psActiveProcessHead = br.ReadUInt32();        // + 001c
                            hdr32.machineImageType = br.ReadUInt32();           // + 0020
                            hdr32.numberProcessors = br.ReadUInt32();           // + 0024
                            hdr32.bugCheckCode = br.ReadUInt32();               // + 0028
                            hdr32.bugCheckParameter1 = br.ReadUInt32();         // + 002c
                            hdr32.bugCheckParameter2 = br.ReadUInt32();         // + 0030
                            hdr32.bugCheckParameter3 = br.ReadUInt32();         // + 0034
                            hdr32.bugCheckParameter4 = br.ReadUInt32();         // + 0038
                            hdr32.versionUser = br.ReadBytes(versionUserSize);  // + 003c
                            hdr32.paeEnabled = br.ReadByte();                   // + 0048
                            hdr32.kdSecondaryVersion = br.ReadByte();           // + 0049
                            hdr32.versionUser2 = br.ReadUInt16();               // + 004a
                            hdr32.kdDebuggerDataBlock = br.ReadUInt32();        // + 004c
                            hdr32.physicalMemoryBlockBuffer = br.ReadBytes(physicalMemoryBlockSize32);
                            hdr32.contextRecord = br.ReadBytes(contextRecordSize32);
                            hdr32.exception = br.ReadBytes(exceptionSize32);
                            hdr32.comment = br.ReadBytes(headerCommentSize);
                            hdr32.unused = br.ReadBytes(unusedSize32);
                            // The fields from dumpType on follow the opaque blocks; of these, only
                            // systemUpTime and systemTime are used after the debug print.
                            hdr32.dumpType = br.ReadUInt32();                   // + 0f78
                            hdr32.miniDumpFields = br.ReadUInt32();             // + 0f7c
                            hdr32.secondaryDataState = br.ReadUInt32();         // + 0f80
                            hdr32.productType = br.ReadUInt32();                // + 0f84
                            hdr32.suiteMask = br.ReadUInt32();                  // + 0f88
                            hdr32.writerStatus = br.ReadUInt32();               // + 0f8c
                            hdr32.requiredDumpSpace = br.ReadUInt64();          // + 0f90
                            hdr32.unused2 = br.ReadBytes(unused2Size32);        // + 0f98
                            hdr32.systemUpTime = br.ReadUInt64();               // + 0fa8
                            hdr32.systemTime = br.ReadUInt64();                 // + 0fb0
                            hdr32._reserved3 = br.ReadBytes(reserved_3_size32); // + 0fb8
                            #endregion

                            if (debug)
                            {
                                PrintHeaderContents32(hdr32);                   // might print invalid data
                            }       // if()

                            // Only these values leave the method, with the 32-bit parameters
                            // widened to UInt64 so the caller handles both layouts with one
                            // struct.
                            returnInfo.kernelType = KernelType.Bits32;
                            returnInfo.numberProcessors = hdr32.numberProcessors;
                            returnInfo.bugCheckCode = hdr32.bugCheckCode;
                            returnInfo.bugCheckParameter1 = (UInt64)hdr32.bugCheckParameter1;
                            returnInfo.bugCheckParameter2 = (UInt64)hdr32.bugCheckParameter2;
                            returnInfo.bugCheckParameter3 = (UInt64)hdr32.bugCheckParameter3;
                            returnInfo.bugCheckParameter4 = (UInt64)hdr32.bugCheckParameter4;
                            returnInfo.systemTime = hdr32.systemTime;
                            returnInfo.systemUpTime = hdr32.systemUpTime;
                            #endregion
                        }       // if()
                        else if (dumpValid == 0x34365544u)
                        {
                            #region 64-bit
                            #region debug
                            if (debug)
                            {
                                sw.WriteLine("Have 64-bit crash dump");
                            }       // if()
                            #endregion

                            #region hdr.SetValue()
                            // The same sequential reading applies to the 64-bit layout.
                            DumpHeader64 hdr64;
                            hdr64.signature = signature;                        // + 0000  "PAGE"
                            hdr64.validDump = dumpValid;                        // + 0004  "DU64" -- 64 bit
                            hdr64.majorVersion = br.ReadUInt32();               // + 0008  0v000000000000030F
                            hdr64.minorVersion = br.ReadUInt32(); ;             // + 000c  0v0000000000003790
                            hdr64.directoryTableBase = br.ReadUInt64();         // + 0010
                            hdr64.pfnDataBase = br.ReadUInt64();                // + 0018
                            hdr64.psLoadedModuleList = br.ReadUInt64();         // + 0020
                            hdr64.psActiveProcessHead = br.ReadUInt64();        // + 0028
                            hdr64.machineImageType = br.ReadUInt32();           // + 0030
                            hdr64.numberProcessors = br.ReadUInt32();           // + 0034
                            hdr64.bugCheckCode = br.ReadUInt32();               // + 0038
                            // unused0 must still be read so that the stream is positioned at the
                            // first parameter.
                            hdr64.unused0 = br.ReadUInt32();                    // + 003c
                            hdr64.bugCheckParameter1 = br.ReadUInt64();         // + 0040  
                            hdr64.bugCheckParameter2 = br.ReadUInt64();         // + 0048
                            hdr64.bugCheckParameter3 = br.ReadUInt64();         // + 0050
                            hdr64.bugCheckParameter4 = br.ReadUInt64();         // + 0058
                            hdr64.versionUser = br.ReadBytes(versionUserSize);  // + 0060
                            hdr64.kdDebuggerDataBlock = br.ReadUInt64();        // + 0080
                            hdr64.physicalMemoryBlockBuffer = br.ReadBytes(physicalMemoryBlockSize64);
                            hdr64.contextRecord = br.ReadBytes(contextRecordSize64);
                            hdr64.exception = br.ReadBytes(exceptionSize64);
                            hdr64.dumpType = br.ReadUInt32();                   // + 0fb8
                            hdr64.unused2 = br.ReadUInt32();                    // + 0fbc
                            hdr64.requiredDumpSpace = br.ReadUInt64();          // + 0fc0
                            // In this layout systemTime is read before the comment block and
                            // systemUpTime after it, unlike the 32-bit order.
                            hdr64.systemTime = br.ReadUInt64();                 // + 0fc8
                            hdr64.comment = br.ReadBytes(headerCommentSize);    // + 0fd0
                            hdr64.systemUpTime = br.ReadUInt64();               // + 1050
                            hdr64.miniDumpFields = br.ReadUInt32();             // + 1058
                            hdr64.secondaryDataState = br.ReadUInt32();         // + 105c
                            hdr64.productType = br.ReadUInt32();                // + 1060
                            hdr64.suiteMask = br.ReadUInt32();                  // + 1064
                            hdr64.writerStatus = br.ReadUInt32();               // + 1068
                            hdr64.unused1 = br.ReadByte();                      // + 106c
                            hdr64.kdSecondaryVersion = br.ReadByte();           // + 106d
                            hdr64.unused = br.ReadUInt16();                     // + 106e
                            hdr64._reserved0 = br.ReadBytes(reserved_0_size64); // + 1070
                            #endregion

                            if (debug)
                            {
                                PrintHeaderContents64(hdr64);                   // might print invalid data
                            }

                            // Bug-check parameters are copied at full 64-bit width.
                            returnInfo.kernelType = KernelType.Bits64;
                            returnInfo.numberProcessors = hdr64.numberProcessors;
                            returnInfo.bugCheckCode = hdr64.bugCheckCode;
                            returnInfo.bugCheckParameter1 = hdr64.bugCheckParameter1;
                            returnInfo.bugCheckParameter2 = hdr64.bugCheckParameter2;
                            returnInfo.bugCheckParameter3 = hdr64.bugCheckParameter3;
                            returnInfo.bugCheckParameter4 = hdr64.bugCheckParameter4;
                            returnInfo.systemTime = hdr64.systemTime;
                            returnInfo.systemUpTime = hdr64.systemUpTime;
                            #endregion
                        }       // if()
                        else
                        {
                            #region debug
                            if (debug)
                            {
                                sw.WriteLine("Have invalid crash dump validity: " + dumpValid.ToString(X));      // 'x8'
                            }       // if()
                            #endregion
                        }       // if()
                    }       // if()
                    else
                    {
                        #region debug
                        if (debug)
                        {
                            sw.WriteLine("Have invalid dump signature: " + signature.ToString(X));      // 'x8'
                        }       // if()
                        #endregion
                    }       // if()
                }       // using()
            }       // using()

            // Every path past the size check ends here; kernelType tells the caller whether the
            // bug-check fields hold data from the file.
            return returnInfo;
        }       // ExamineCrashDumpFile()

        /// <summary>
        /// Print the contents of the 32-bit Windows kernel (BSOD) dump file header.  Version 5.2.
        /// </summary>
        private static void PrintHeaderContents32(DumpHeader32 dmpHdr32)
        {
            // Writes the parsed 32-bit header to the debug file only, printing each value as
            // 8-digit hex without checking it.
            sw.Write("major version:          {0:x8}\r\n" +
                        "minor version:          {1:x8}\r\n" +
                        "kd secondary version:   {2:x8}\r\n" +
                        "directory table base:   {3:x8}\r\n",
                        dmpHdr32.majorVersion,
                        dmpHdr32.minorVersion,
                        dmpHdr32.kdSecondaryVersion,
                        dmpHdr32.directoryTableBase);

            sw.Write("pfn database:           {0:x8}\r\n" +
                        "ps loaded module list:  {1:x8}\r\n" +
                        "ps active process head: {2:x8}\r\n" +
                        "machine image type:     {3:x8}\r\n" +
                        "number of processors:   {4:x8}\r\n",
                        dmpHdr32.pfnDataBase,
                        dmpHdr32.psLoadedModuleList,
                        dmpHdr32.psActiveProcessHead,
                        dmpHdr32.machineImageType,
                        dmpHdr32.numberProcessors);

            sw.Write("bug check code:         {0:x8}\r\n" +
                        "bug check parameter1:   {1:x8}\r\n" +
                        "bug check parameter2:   {2:x8}\r\n" +
                        "bug check parameter3:   {3:x8}\r\n" +
                        "bug check parameter4:   {4:x8}\r\n",
                        dmpHdr32.bugCheckCode,
                        dmpHdr32.bugCheckParameter1,
                        dmpHdr32.bugCheckParameter2,
                        dmpHdr32.bugCheckParameter3,
                        dmpHdr32.bugCheckParameter4);

            sw.Write("pae enabled:            {0:x8}\r\n" +
                        "kd debugger data block: {1:x8}\r\n" +
                        "product type:           {2:x8}\r\n" +
                        "suite mask:             {3:x8}\r\n" +
                        "writer status:          {4:x8}\r\n" +
                        "mini dump fields:       {5:x8}\r\n",
                        dmpHdr32.paeEnabled,
                        dmpHdr32.kdDebuggerDataBlock,
                        dmpHdr32.productType,
                        dmpHdr32.suiteMask,
                        dmpHdr32.writerStatus,
                        dmpHdr32.miniDumpFields);

            // Each byte becomes one char, so zero padding is written as NUL characters rather than
            // being trimmed.
            string val = "";
            for (int i = 0; i < versionUserSize; i++)
            {
                val += (char)dmpHdr32.versionUser[i];
            }       // for()

            sw.Write("version user:           {0}\r\n" +
                "dump type:              {1:x8}\r\n", val,
                dmpHdr32.dumpType);

            // 64-bit times are split into high and low 32-bit halves joined by a backtick; for
            // example, 0x0000000100000002 prints as 00000001`00000002.
            sw.Write("system time:            {0:x8}`{1:x8}\r\n" +
                "system up time:         {2:x8}`{3:x8}\r\n",
                dmpHdr32.systemTime >> 0x20, dmpHdr32.systemTime & 0xFFFFFFFF,
                dmpHdr32.systemUpTime >> 0x20, dmpHdr32.systemUpTime & 0xFFFFFFFF);

            val = "";
            for (int i = 0; i < headerCommentSize; i++)
            {
                val += (char)dmpHdr32.comment[i];
            }       // for()

            sw.Write("comment:                {0}\r\n", val);
        }       // PrintHeaderContents32()

        /// <summary>
        /// Print the contents of the 64-bit Windows kernel (BSOD) dump file header.  Version 5.2.
        /// </summary>
        private static void PrintHeaderContents64(DumpHeader64 dmpHdr64)
        {
            // The 64-bit addresses and parameters are split into two 8-digit halves in the same
            // way as the times.
            sw.Write("major version:          {0:x8}\r\n" +
                        "minor version:          {1:x8}\r\n" +
                        "kd secondary version:   {2:x8}\r\n" +
                        "directory table base:   {3:x8}`{4:x8}\r\n",
                        dmpHdr64.majorVersion,
                        dmpHdr64.minorVersion,
                        dmpHdr64.kdSecondaryVersion,
                        dmpHdr64.directoryTableBase >> 0x20, dmpHdr64.directoryTableBase & 0xFFFFFFFF);

            sw.Write("pfn database:           {0:x8}`{1:x8}\r\n" +
                        "ps loaded module list:  {2:x8}`{3:x8}\r\n" +
                        "ps active process head: {4:x8}`{5:x8}\r\n" +
                        "machine image type:     {6:x8}\r\n" +
                        "number of processors:   {7:x8}\r\n",
                        dmpHdr64.pfnDataBase >> 0x20, dmpHdr64.pfnDataBase & 0xFFFFFFFF,
                        dmpHdr64.psLoadedModuleList >> 0x20, dmpHdr64.psLoadedModuleList & 0xFFFFFFFF,
                        dmpHdr64.psActiveProcessHead >> 0x20, dmpHdr64.psActiveProcessHead & 0xFFFFFFFF,
                        dmpHdr64.machineImageType,
                        dmpHdr64.numberProcessors);

            sw.Write("bug check code:         {0:x8}\r\n" +
                        "bug check parameter1:   {1:x8}`{2:x8}\r\n" +
                        "bug check parameter2:   {3:x8}`{4:x8}\r\n" +
                        "bug check parameter3:   {5:x8}`{6:x8}\r\n" +
                        "bug check parameter4:   {7:x8}`{8:x8}\r\n",
                        dmpHdr64.bugCheckCode,
                        dmpHdr64.bugCheckParameter1 >> 0x20, dmpHdr64.bugCheckParameter1 & 0xFFFFFFFF,
                        dmpHdr64.bugCheckParameter2 >> 0x20, dmpHdr64.bugCheckParameter2 & 0xFFFFFFFF,
                        dmpHdr64.bugCheckParameter3 >> 0x20, dmpHdr64.bugCheckParameter3 & 0xFFFFFFFF,
                        dmpHdr64.bugCheckParameter4 >> 0x20, dmpHdr64.bugCheckParameter4 & 0xFFFFFFFF);

            sw.Write("kd debugger data block: {0:x8}`{1:x8}\r\n" +
                        "secondary data state:   {2:x8}\r\n" +
                        "product type:           {3:x8}\r\n" +
                        "suite mask:             {4:x8}\r\n" +
                        "mini dump fields:       {5:x8}\r\n",
                        dmpHdr64.kdDebuggerDataBlock >> 0x20, dmpHdr64.kdDebuggerDataBlock & 0xFFFFFFFF,
                        dmpHdr64.secondaryDataState,
                        dmpHdr64.productType,
                        dmpHdr64.suiteMask,
                        dmpHdr64.miniDumpFields);

            // Builds the version text one byte per char, as in the 32-bit print.
            string val = "";
            for (int i = 0; i < versionUserSize; i++)
            {
                val += (char)dmpHdr64.versionUser[i];
            }       // for()

            // writerStatus is printed here next to the dump type, whereas the 32-bit print lists
            // it with the product fields.
            sw.Write("version user:           {0}\r\n" +
                "writer status:          {1:x8}\r\n" +
                "dump type:              {2:x8}\r\n", val,
                dmpHdr64.writerStatus,
                dmpHdr64.dumpType);

            sw.Write("system time:            {0:x8}`{1:x8}\r\n" +
                "system up time:         {2:x8}`{3:x8}\r\n",
                dmpHdr64.systemTime >> 0x20, dmpHdr64.systemTime & 0xFFFFFFFF,
                dmpHdr64.systemUpTime >> 0x20, dmpHdr64.systemUpTime & 0xFFFFFFFF);

            val = "";
            for (int i = 0; i < headerCommentSize; i++)
            {
                val += (char)dmpHdr64.comment[i];
            }       // for()

            sw.Write("comment:                {0}\r\n", val);

        }       // PrintHeaderContents64()

        /// <summary>
        /// Print a block of bytes in hex.
        /// </summary>
        private static void BytesToHex(byte[] bytes, int offset, int count)
        {
            // Index into bytes that keeps advancing across all lines.
            int b = 0;
            // Only whole lines of 8 bytes are printed, so any remainder is dropped; for example,
            // count 1030 gives 128 lines and the last 6 bytes are not shown.
            int lines = count / 8;

            sw.WriteLine("BytesToHex: offset {0}, count {1}", offset, count);
            // ReadBytes returns fewer bytes than requested near the end of the file; count then
            // exceeds bytes.Length and a message is printed instead of indexing past the array.
            if (count <= bytes.Length)
            {
                String x;
                for (int y = 0; y < lines; y++)
                {
                    // Each line starts with its offset in 8 hex digits, followed by 8 bytes as
                    // two-digit hex with a backtick after the fourth, for example '00000008 :
                    // 0102030a`0b0c0d0e'.
                    x = offset.ToString(X) + " : ";  // 'x8'
                    for (int z = 1; z <= 8; z++)
                    {
                        x += bytes[b++].ToString("x2");
                        if (z == 4)
                        {
                            x += '`';
                        }       // if()
                    }       // for()

                    sw.WriteLine(x);
                    offset += 8;
                }       // for()
            }
            else
            {
                sw.WriteLine("invalid count for bytes.Length {0}", bytes.Length);
            }       // if()
        }       // BytesToHex()

        private static string ManageCrashDumpFiles(string sourceName, CrashDumpType dumpType, long fileSize)
        {
            // DumpsToKeep caps how many .dmp files remain in the destination; 0 or less returns
            // the original path without touching the file.
            int maximumNumberOfDumpsToKeep = Cfg.GetInt(cfgManageDumpsKey, cfgDumpsToKeep, dumpsToSave);
            // The default destination is SavedCrashDumps inside the folder named by the SystemBase
            // environment variable; 'D:\Base' and 'D:\Base\' both give 'D:\Base\SavedCrashDumps'.
            // Without the variable, a fixed folder on drive E is used, and SavedDumpsFolder in the
            // configuration overrides either.
            string tempFolder = Environment.GetEnvironmentVariable("SystemBase");
            if (string.IsNullOrEmpty(tempFolder))
            {
                tempFolder = @"E:\SavedCrashDumps";
            }
            else
            {
                if (tempFolder.LastIndexOf('\\') == tempFolder.Length - 1)
                {
                    tempFolder += savedDumps;
                }
                else
                {
                    tempFolder += '\\' + savedDumps;
                }       // if()
            }       // if()
            string savedDumpsFolder = Cfg.GetString(cfgManageDumpsKey, cfgSavedDumpsFolder, tempFolder);
            // Folder that Windows wrote the dump into, without a trailing backslash; the
            // same-folder checks and the fallback rename use it.
            string crashDumpsFolder = sourceName.Substring(0, sourceName.LastIndexOf('\\'));
            string targetFolder = savedDumpsFolder;
            string targetName = null;
            // Read before any move, because full and kernel dumps are renamed from this last-write
            // time in the yyyy_MM_dd-HH_mm_ss form.
            DateTime creationTimeStamp = Directory.GetLastWriteTime(sourceName);

            // Trims one trailing backslash, so 'D:\Saved\' becomes 'D:\Saved'; this makes the
            // comparison with crashDumpsFolder and the joined target names consistent.
            int lf = targetFolder.LastIndexOf('\\');
            if (lf == (targetFolder.Length - 1))
            {
                targetFolder = targetFolder.Substring(0, lf);
            }       // if()

            // Set when the dump stays in its own folder and is only renamed, because the
            // destination cannot be created, is that same folder, lacks space, or the move fails.
            Boolean forceRename = false;
            if (maximumNumberOfDumpsToKeep < 1)
            {
                return sourceName;  // do not want to save any of these
            }       // if()

            #region Check target folder location
            // A destination that cannot be created leads to renaming in place instead of failing.
            if (!Directory.Exists(targetFolder))
            {
                try
                {
                    Directory.CreateDirectory(targetFolder);
                }
                catch (Exception ex)
                {
                    if (debug)
                    {
                        sw.WriteLine("\r\nCannot create directory {0}\r\n{1}: {2}",
                            targetFolder, ex.GetType().Name, ex.Message);
                    }       // if()

                    m_EventLogger.LogWarn("Cannot create directory {0}\n{1}: {2}", targetFolder, ex.GetType().Name, ex.ToString());
                    forceRename = true;
                }       // try...catch
            }       // if()
            #endregion

            if (!forceRename)
            {
                // Compares only the first character, which for a drive-rooted path is the drive
                // letter; the comparison is ordinal and therefore case-sensitive.
                if (targetFolder.Substring(0, 1).Equals(crashDumpsFolder.Substring(0, 1)))
                {   // want to use same drive as where the crash dumps are being stored
                    if (targetFolder == crashDumpsFolder)
                    {   // no benefit to moving
                        forceRename = true;
                    }
                    else
                    {
                        // Prunes to one fewer than the limit so that the moved file brings the
                        // count back up to it; with DumpsToKeep 3, at most 2 older dumps stay. The
                        // result is ignored and the move goes ahead, since a move within one drive
                        // does not copy the data.
                        ManageFreeSpace(targetFolder, maximumNumberOfDumpsToKeep - 1, 0, fileSize);
                        // save space for the new crash dump file
                    }       // if()
                }
                else
                {                                                           // try seeing if space on different drive
                    // On another drive the whole file must fit, so if pruning cannot free fileSize
                    // bytes the dump is renamed in place instead.
                    if (!ManageFreeSpace(targetFolder, maximumNumberOfDumpsToKeep - 1, 0, fileSize))
                    {
                        #region save to a temp folder...
                        if (debug)
                        {
                            sw.WriteLine("Not enough free space to move file to {0}, will instead use {1},\r\n    needed {2} bytes", targetFolder, crashDumpsFolder, fileSize);
                        }       // if()

                        m_EventLogger.LogInfo("Not enough free space to move file to {0}, will instead use {1},\n    needed {2} bytes", targetFolder, crashDumpsFolder, fileSize);
                        forceRename = true;
                        #endregion
                    }       // if()
                }       // if()
            }       // if()

            if (!forceRename)
            {
                try
                {
                    // Full and kernel dumps get a timestamped name; small dumps keep their own
                    // file name.
                    if (dumpType != CrashDumpType.Mini)
                    {
                        targetName = targetFolder + '\\' + creationTimeStamp.ToString("yyyy_MM_dd-HH_mm_ss") + ".dmp";
                    }
                    else
                    {
                        // The substring starts at the last backslash and keeps it, so the result
                        // is targetFolder followed by '\' and the file name.
                        targetName = targetFolder + sourceName.Substring(sourceName.LastIndexOf('\\'));
                    }       // if()
                    // File.Move throws if targetName already exists or the move is not allowed;
                    // the catch below decides the fallback.
                    File.Move(sourceName, targetName);
                    #region debug
                    if (debug)
                    {
                        sw.WriteLine("Moved {0} to {1}", sourceName, targetName);
                    }       // if()
                    #endregion
                }
                catch (Exception ex) // access privileges, drive configuration, etc...
                {
                    if (debug)
                    {
                        sw.WriteLine("\r\nCannot move {0} to {1}\r\n{2}: {3}",
                            sourceName, targetName, ex.GetType().Name, ex.Message);
                    }       // if()

                    m_EventLogger.LogWarn("Cannot move {0} to {1}\n{2}: {3}", sourceName, targetName, ex.GetType().Name, ex.ToString());
                    // A failed move to another folder falls back to a rename in the crash dump
                    // folder.
                    if (targetFolder != crashDumpsFolder)
                    {
                        forceRename = true;     // so as to not loose an opportunity
                    }
                    else
                    {
                        targetName = sourceName;    // same directory rename instead of a move
                    }       // if ()
                }       // try...catch
            }       // if()

            if (forceRename)
            {
                // In the dump's own folder the limit is the full DumpsToKeep and at least one .dmp
                // file is always kept; the new dump, when it has the .dmp extension, is already
                // among the files counted.
                bool renamedSuccessfully = ManageFreeSpace(crashDumpsFolder, maximumNumberOfDumpsToKeep, 1, fileSize);
                if (renamedSuccessfully)
                {
                    // Only full and kernel dumps are renamed to the timestamp form; a small dump
                    // stays as it is and its current path is returned.
                    if (dumpType != CrashDumpType.Mini)
                    {
                        try
                        {
                            targetName = crashDumpsFolder + '\\' + creationTimeStamp.ToString("yyyy_MM_dd-HH_mm_ss") + ".dmp";
                            // A rename within the same folder; it fails, for instance, if a file
                            // with the same timestamp name already exists.
                            File.Move(sourceName, targetName);
                            #region debug
                            if (debug)
                            {
                                sw.WriteLine("Moved {0} to {1}", sourceName, targetName);
                            }       // if()
                            #endregion
                        }
                        catch (Exception ex) // access privileges, drive configuration, etc...
                        {
                            if (debug)
                            {
                                sw.WriteLine("\r\nCannot move {0} to {1}\r\n{2}: {3}",
                                    sourceName, targetName, ex.GetType().Name, ex.Message);
                            }       // if()

                            m_EventLogger.LogWarn("Cannot move {0} to {1}\n{2}: {3}", sourceName, targetName, ex.GetType().Name, ex.ToString());
                            // A failed rename is handled like a lack of space and leads to the
                            // OverWrite handling below.
                            renamedSuccessfully = false;
                        }       // try...catch
                    }
                    else
                    {
                        targetName = sourceName;    // same directory rename instead of a move
                    }       // if()
                }       // if()

                if (!renamedSuccessfully)
                {
                    #region debug
                    if (debug)
                    {
                        sw.WriteLine("Not enough free space for renaming {0},\r\n    wanted {1} bytes", sourceName, fileSize);
                    }       // if()
                    #endregion

                    m_EventLogger.LogInfo("Not enough free space for renaming {0},\n    wanted {1} bytes", sourceName, fileSize);
                    // The dump stays at its original path, and that path is returned.
                    targetName = sourceName;

                    // if NOT enough space, inhibit the Windows standard of saving a dump file after BSOD
                    object val = Registry.GetValue(regKey, overWrite, -1);
                    int overWriteValue = (int)(val != null ? val : -2);
                    if (debug)
                    {
                        sw.Write("{0}\\{1}: {2}\r\n", regKey, overWrite,
                            overWriteValue > -2 ? overWriteValue > -1 ? overWriteValue.ToString() : "VALUE NOT FOUND" : "KEY NOT FOUND");
                    }       // if()

                    // Written only when the value is not already 1; a failed write is logged and
                    // does not change the returned path.
                    if (overWriteValue != 1)
                    {
                        try
                        {
                            Registry.SetValue(regKey, overWrite, 1, RegistryValueKind.DWord);
                        }
                        catch (Exception exc)
                        {
                            if (debug)
                            {
                                sw.WriteLine("\r\nCannot set {0}\\{1}\r\n{2}: {3}",
                                    regKey, overWrite, exc.GetType().Name, exc.Message);
                            }
                            m_EventLogger.LogWarn("Cannot set {0}\\{1}\n{2}: {3}", regKey, overWrite, exc.GetType().Name, exc.ToString());
                        }       // if()
                    }       // if()
                }       // if()
            }       // if()

            // The dump's final path, or its original path whenever it was not moved or renamed.
            return targetName;
        }       // ManageCrashDumpFiles()

        /// <summary>
        /// Deletes the oldest .dmp files in targetFolder while more than minDumpsToKeep remain and
        /// either the count exceeds maxDumpsToKeep or free space is below requiredFreeSpace, then
        /// returns whether free space meets the requirement. For example, with 4 files, max 2, min
        /// 0 and ample space, the two oldest files are deleted and true is returned.
        /// </summary>
        private static bool ManageFreeSpace(string targetFolder, int maxDumpsToKeep, int minDumpsToKeep, long requiredFreeSpace)
        {
            string[] dumpFiles;
            // Stays 0 if listing the folder or reading the drive throws, and the method then
            // returns false for any positive requirement.
            long freeSpace = 0;
            try
            {
                // Only files matching *.dmp are counted and considered for deletion.
                dumpFiles = Directory.GetFiles(targetFolder, "*.dmp");
                int fileCount = dumpFiles.Length;
                // Free space is measured for the drive that holds targetFolder.
                DriveInfo drive = new DriveInfo(targetFolder);

                #region debug
                freeSpace = drive.AvailableFreeSpace;
                if (debug)
                {
                    sw.WriteLine("{0} has {1} KB free space, want {2} KB",
                        targetFolder, freeSpace >> 10, requiredFreeSpace >> 10);
                }       // if()
                #endregion

                // The minimum is tested first, so with min 1 the last remaining file is never
                // deleted even if space is still short; the loop then ends and the return value
                // reports the shortfall.
                while ((fileCount > minDumpsToKeep) && ((fileCount > maxDumpsToKeep) || (freeSpace < requiredFreeSpace)))
                {
                    // delete oldest dump file
                    DateTime fileCreationTime;
                    // A linear scan finds the oldest last-write time among the entries not yet
                    // deleted.
                    DateTime oldestFileCreationTime = DateTime.MaxValue;
                    int deleteDumpFile = 0;
                    string deleteDumpFileName = null;

                    for (int x = 0; x < dumpFiles.Length; x++)
                    {
                        string dumpFile = dumpFiles[x];
                        if (dumpFile != null)
                        {
                            fileCreationTime = Directory.GetLastWriteTime(dumpFile);
                            if (fileCreationTime.Ticks < oldestFileCreationTime.Ticks)
                            {
                                oldestFileCreationTime = fileCreationTime;
                                deleteDumpFileName = dumpFile;
                                deleteDumpFile = x;
                            }       // if()
                        }       // if()
                    }       // for()

                    if (deleteDumpFileName != null)
                    {
                        #region debug
                        if (debug)
                        {
                            sw.WriteLine("deleting oldest dump file {0}", deleteDumpFileName);
                        }       // if()
                        #endregion

                        File.Delete(deleteDumpFileName);
                        fileCount--;
                        // Nulling the slot instead of re-listing the folder keeps the deleted file
                        // out of later scans and keeps fileCount equal to the number of non-null
                        // entries.
                        dumpFiles[deleteDumpFile] = null;   // 'remove' this entry in the list

                        #region debug
                        // Free space is read again after each deletion so that the loop's space
                        // test sees the effect.
                        freeSpace = drive.AvailableFreeSpace;
                        if (debug)
                        {
                            sw.WriteLine("{0} now has {1} KB free space",
                                targetFolder, freeSpace >> 10);
                        }       // if()
                        #endregion

                        m_EventLogger.LogInfo("Deleted crash dump file " + deleteDumpFileName);
                    }       // if()
                }       // while()
            }
            catch (Exception ex)
            {
                // A failed delete also lands here and stops the pruning; the free space read last
                // still decides the return value.
                if (debug)
                {
                    sw.WriteLine("\r\nCannot get free space for {0}\r\n{1}: {2}",
                        targetFolder, ex.GetType().Name, ex.Message);
                }       // if()

                m_EventLogger.LogWarn("Cannot get free space for {0}\n{1}: {2}", targetFolder, ex.GetType().Name, ex.ToString());
            }       // try...catch

            // A requiredFreeSpace of 0 or less always gives true, since available free space is
            // never negative.
            return freeSpace >= requiredFreeSpace;  // instead, could throw
        }       // ManageFreeSpace()
    }       // class ManageCrashDumps
}       // namespace Velneto.PM.AppObjects
