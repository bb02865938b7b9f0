/*
 * Lets a setup screen list the Windows time zones from the registry, track the user's chosen zone
 * and daylight-saving setting, and apply them to the operating system. GetTimeZoneList fills
 * parallel arrays indexed by registry subkey position, and the name lookups, TimeZoneAllowsDST and
 * UpdateTZSelected all rely on it having run first. The constructor snapshots the current zone
 * into both systemTimeZone and selectedTimeZone. UpdateTZSelected and UpdateDSTEnabled then edit
 * only selectedTimeZone and mark the form dirty. HandleAction enables the time-zone privilege,
 * applies selectedTimeZone through the legacy or dynamic kernel32 call chosen by bIsWinXP, writes
 * the DST flag to the registry, refreshes systemTimeZone, resets scheduled jobs and returns to the
 * previous screen.
 */
using System;

using Velneto.PM.GUIComponents;

using Microsoft.ApplicationBlocks.UIProcess;
using Microsoft.Win32;

using System.Runtime.InteropServices;


using Velneto.RetailPlatform.Logging;
using System.Globalization;
using Velneto.PM.JobScheduler;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupTimeZoneController : SetupKioskFormController, FormSetupTimeZone.IController
    {
        // HRESULT Errors
        public const int ERROR_ACCESS_DENIED = 0x5;
        /// <summary>
        /// Compared against the value from Marshal.GetLastWin32Error in UpdateSystemTimeZone; the
        /// unchecked cast keeps the high bit as a negative int so the comparison with an int error
        /// code compiles.
        /// </summary>
        public const int CORSEC_E_MISSING_STRONGNAME = unchecked((int)0x80131419);

        private LoggingHelper _logger = null;

        #region Private Members

        /// <summary>
        /// Holds one zone in either shape. Only the member matching bIsWinXP is filled and read
        /// (TimeZone for the legacy API, DynamicTimeZone otherwise). DSTEnabled is kept separately
        /// because the legacy struct has no DST-disabled field.
        /// </summary>
        internal struct TimeZoneInfo
        {
            public DynamicTimeZoneInformation DynamicTimeZone;
            public TimeZoneInformation TimeZone;
            public bool DSTEnabled;
        }
        /// <summary>
        /// Major version 6 is Windows Vista. Anything lower uses
        /// GetTimeZoneInformation/SetTimeZoneInformation and the DisableAutoDaylightTimeSet
        /// registry value. Version 6 and above use the dynamic API and DynamicDaylightTimeDisabled.
        /// </summary>
        private bool bIsWinXP = (System.Environment.OSVersion.Version.Major < 6) ? true : false;  // Windows Vista/7 or WinXP ?

        /// <summary>
        /// Zone the OS reports as current. It is read in the constructor and re-read after each
        /// apply, and GetCurrentTimeZone uses it to pick the display name.
        /// </summary>
        private TimeZoneInfo systemTimeZone;
        /// <summary>
        /// Working copy edited by the form. It goes to the OS only when HandleAction calls
        /// UpdateSystemTimeZone.
        /// </summary>
        private TimeZoneInfo selectedTimeZone;

        /// <summary>
        /// The arrays below are parallel: slot i of each describes the registry subkey at position
        /// i of GetSubKeyNames, and numTZKeys is their shared length.
        /// </summary>
        private int numTZKeys;
        private string[] tzKeyNames;
        private string[] tzDisplayNames;
        private string[] tzDaylightName;
        private string[] tzStandardName;
        private Boolean[] displayDST;
        private TZI[] tzi;

        /// <summary>
        /// Allocated and filled only when bIsWinXP is false. UpdateTZSelected reads them only on
        /// that branch, so the legacy path never touches them.
        /// </summary>
        private string[] tzMUI_DaylightName;
        private string[] tzMUI_StandardName;
        private string[] timeZoneKeyName;

        /// <summary>
        /// Set by UpdateTZSelected and UpdateDSTEnabled, cleared by EnteringForm, and exposed
        /// through ChangesMade.
        /// </summary>
        private bool _dirty;
        #endregion

        #region Constructors

        public FormSetupTimeZoneController(Navigator navigator)
			: base(navigator)
		{
            _logger = new LoggingHelper("FormSetupTimeZoneController");

            // Both snapshots come from the same OS call, so the selected zone starts out equal to
            // the system zone until the user picks another.
            if (bIsWinXP)
            {
                // Get System TZI struct
                TimeZoneInformation sTimeZone = new TimeZoneInformation();
                TimeZoneInformation cTimeZone = new TimeZoneInformation();

                GetTimeZoneInformation(ref sTimeZone);
                GetTimeZoneInformation(ref cTimeZone);

                systemTimeZone.TimeZone = sTimeZone;
                selectedTimeZone.TimeZone = cTimeZone;
            }
            else
            {
                DynamicTimeZoneInformation dtTimeZone = new DynamicTimeZoneInformation();
                DynamicTimeZoneInformation edtTimeZone = new DynamicTimeZoneInformation();
                GetDynamicTimeZoneInformation(ref dtTimeZone);
                GetDynamicTimeZoneInformation(ref edtTimeZone);
                systemTimeZone.DynamicTimeZone = dtTimeZone;
                selectedTimeZone.DynamicTimeZone = edtTimeZone;
            }

            // Both copies take the registry's DST flag. The form therefore starts out showing the
            // setting that is actually in effect.
            systemTimeZone.DSTEnabled = selectedTimeZone.DSTEnabled = CurrentTimeZoneUsesDST();
		}

        #endregion
        #region OverRiding
        /// <summary>
        /// The order matters: the zone is written first, so ResetScheduledJobs runs with the new
        /// zone already set, and only then does navigation leave the form.
        /// </summary>
        public override void HandleAction()
        {
            UpdateSystemTimeZone();

            Velneto.PM.JobScheduler.JobScheduler.Instance.ResetScheduledJobs();

            HandlePrevious();
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Linear search over tzStandardName that returns the first slot whose registry "Std" name
        /// starts with the given text, or -1. A prefix match lets a name cut short by the
        /// 32-character marshalling buffer (at most 31 characters) still match the full registry
        /// string. Before GetTimeZoneList runs, numTZKeys is 0 and the result is -1.
        /// </summary>
        private int getTimeZoneStdNameIdx(string TimeZoneStdName)
        {
            int idx = -1;
            for (int i = 0; i < numTZKeys; i++)
            {
                if (tzStandardName[i].StartsWith(TimeZoneStdName))
                {
                    idx = i;
                    break;
                }
            }
            if (idx < 0)
            {
                _logger.LogErr("Error: Invalid timezone display name index. getTimeZoneStdNameIdx({0}) returning idx {1} from {2} tzkeys",
                    TimeZoneStdName, idx, numTZKeys);
            }
            else
            {
                _logger.LogInfo("getTimeZoneStdNameIdx({0}) returning {1} from {2} tzkeys",
                    TimeZoneStdName, idx, numTZKeys);
            }
            return idx;
        }

        /// <summary>
        /// Same first-prefix search as getTimeZoneStdNameIdx, but over the display names that
        /// GetTimeZoneList returned to the form. The caller's selection text therefore maps back to
        /// its slot, and -1 is returned when nothing matches.
        /// </summary>
        private int getTimeZoneDisplayNameIdx(string TimeZoneDisplayName)
        {
            int idx = -1;
            for (int i = 0; i < numTZKeys; i++)
            {
                if (tzDisplayNames[i].StartsWith(TimeZoneDisplayName))
                {
                    idx = i;
                    break;
                }
            }
            if (idx < 0)
            {
                _logger.LogErr("Error: Invalid invalid timezone display name index. getTimeZoneDisplayNameIdx({0}) returning idx {1} from {2} tzkeys",
                     TimeZoneDisplayName, idx, numTZKeys);
            }
            else
            {
                _logger.LogInfo("getTimeZoneDisplayNameIdx({0}) returning {1} from {2} tzkeys",
                     TimeZoneDisplayName, idx, numTZKeys);
            }
            return idx;
        }

        /// <summary>
        /// Maps a standard name reported by the OS to the registry display string. Any index
        /// outside tzDisplayNames gives "???"; for example an idx of -1 from an unmatched name
        /// falls through to that placeholder. It expects GetTimeZoneList to have allocated
        /// tzDisplayNames.
        /// </summary>
        private string getDisplayedTimeZoneName(string TimeZoneStdName)
        {
            int idx = getTimeZoneStdNameIdx(TimeZoneStdName);
            string stringname = "???";
            if (idx >= 0 && idx < tzDisplayNames.Length)
            {
                stringname = tzDisplayNames[idx];
            }
            _logger.LogInfo("getDisplayedTimeZoneName({0}) returning {1} idx {2} tzDisplayNames.Length {3}",
                    TimeZoneStdName, stringname, idx, tzDisplayNames.Length);

            return stringname;
        }

        private void UpdateSystemTimeZone()
        {
            // Set the thread token privileges for SYSTEM-TIME
            TokenPrivilegesAccess.EnablePrivilege("SeTimeZonePrivilege");

            bool success = false;

            if (bIsWinXP)
            {
                TimeZoneInformation newTimeZone = selectedTimeZone.TimeZone;
                success = SetTimeZoneInformation(ref newTimeZone);
            }
            else
            {
                DynamicTimeZoneInformation newTimeZone = selectedTimeZone.DynamicTimeZone;
                // The dynamic struct carries the DST choice itself. The flag is inverted here
                // because DSTEnabled is positive while the OS field means disabled.
                newTimeZone.DynamicDaylightTimeDisabled = !selectedTimeZone.DSTEnabled;
                success = SetDynamicTimeZoneInformation(ref newTimeZone);
            }

            // Read right after the set call and before DisablePrivilege makes its own native
            // calls, so the logged code belongs to the set attempt.
            int hr = Marshal.GetLastWin32Error();

            // Set the thread token privileges back to not active
            TokenPrivilegesAccess.DisablePrivilege("SeTimeZonePrivilege");

            if (success)
                _logger.LogDebug("Success, TimeZone Set!");
            else if (hr == ERROR_ACCESS_DENIED)
                _logger.LogErr("Error: Access denied... Try running application as administrator.");
            else if (hr == CORSEC_E_MISSING_STRONGNAME)
                _logger.LogErr("Error: Application is not signed ... Right click the project > Signing > Check 'Sign the assembly'.");
            else
                _logger.LogErr("Win32Error: " + hr + "\nHRESULT: " + Marshal.GetHRForLastWin32Error());

            // Get the registry key to modify if auto DST is disabled or not
            RegistryKey subkey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\TimeZoneInformation", true);
            // The same value name that CurrentTimeZoneUsesDST reads is written here: 0 when DST is
            // enabled, 1 when it is disabled. The refresh below therefore reads back what was just
            // chosen. The key is opened writable, and a null key silently skips this step.
            if (subkey != null)
            {
                String sValueName;

                if (bIsWinXP)
                {
                    sValueName = "DisableAutoDaylightTimeSet";
                }
                else
                {
                    sValueName = "DynamicDaylightTimeDisabled";
                }

                if (selectedTimeZone.DSTEnabled)
                {
                    subkey.SetValue(sValueName, 0);
                }
                else
                {
                    subkey.SetValue(sValueName, 1);
                }
                subkey.Close();
            }

            // Refresh our system time zone information after init/update
            if (bIsWinXP)
            {
                TimeZoneInformation sTimeZone = new TimeZoneInformation();
                GetTimeZoneInformation(ref sTimeZone);
                systemTimeZone.TimeZone = sTimeZone;
            }
            else
            {
                DynamicTimeZoneInformation sTimeZone = new DynamicTimeZoneInformation();
                GetDynamicTimeZoneInformation(ref sTimeZone);
                systemTimeZone.DynamicTimeZone = sTimeZone;
            }
            systemTimeZone.DSTEnabled = CurrentTimeZoneUsesDST();
            // Cached culture data in this process is dropped so later formatting does not keep
            // using settings read before the change.
            CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            // Clear the cached culture values
            ci.ClearCachedData();
        }
        #endregion Private Methods

        #region Interface Methods

        /// <summary>
        /// Called when the form is shown. It resets the change flag so ChangesMade reports only
        /// edits made during this visit.
        /// </summary>
        public virtual void EnteringForm()
        {
            _dirty = false;
        }
        /// <summary>
        /// Rebuilds every lookup array from the registry's Time Zones key, one slot per subkey in
        /// GetSubKeyNames order. It returns the display names for the form's list, which is null if
        /// the key is missing and the arrays were never allocated.
        /// </summary>
        public virtual string[] GetTimeZoneList()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones");

            if (key != null)
            {
                string[] subKeyNames = key.GetSubKeyNames();
                int subKeyCount = key.SubKeyCount;
                numTZKeys = subKeyCount;
                tzKeyNames = new String[numTZKeys];
                tzDisplayNames = new String[numTZKeys];
                tzDaylightName = new String[numTZKeys];
                tzStandardName = new String[numTZKeys];
                displayDST = new Boolean[numTZKeys];
                tzi = new TZI[numTZKeys];
                // The MUI arrays and key names exist only for the dynamic API. On the legacy path
                // they stay unallocated.
                if (!bIsWinXP)
                {
                    tzMUI_DaylightName= new String[numTZKeys];
                    tzMUI_StandardName= new String[numTZKeys];
                    timeZoneKeyName = new String[numTZKeys];
                }

                for (int i = 0; i < subKeyCount; i++)
                {
                    RegistryKey subkey = key.OpenSubKey(subKeyNames[i]);

                    // A subkey that throws is logged and skipped, and its slot keeps whatever was
                    // set before the failure. For example, a missing "MUI_Dlt" value leaves the
                    // key, display, Dlt and Std names filled but tzi[i] null and displayDST[i]
                    // false.
                    try
                    {
                        String displayName = subkey.GetValue("Display").ToString();

                        tzKeyNames[i] = subKeyNames[i];
                        tzDisplayNames[i] = displayName;
                        tzDaylightName[i] = subkey.GetValue("Dlt").ToString();
                        tzStandardName[i] = subkey.GetValue("Std").ToString();

                        if (!bIsWinXP)
                        {
                            tzMUI_DaylightName[i] = subkey.GetValue("MUI_Dlt").ToString();
                            tzMUI_StandardName[i] = subkey.GetValue("MUI_Std").ToString();
                            timeZoneKeyName[i] = subKeyNames[i];
                        }

                        // The TZI value holds the binary zone rules. The TZI constructor rejects
                        // anything that is not exactly 44 bytes, and that exception lands in the
                        // catch below.
                        byte[] tziRegInfo = (byte[])subkey.GetValue("TZI");
                        tzi[i] = new TZI(tziRegInfo);
                        // A SYSTEMTIME month of 0 marks a zone with no transition date. Both dates
                        // must carry a month for the zone to be offered DST.
                        displayDST[i] = (tzi[i].DaylightDate.Month != 0) && (tzi[i].StandardDate.Month != 0);
                    }
                    catch(Exception ex)
                    {
                        _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - {0}", ex.ToString());
                    }
                    finally
                    {
                        subkey.Close();
                    }
                }
                if (subKeyCount == 0)
                {
                    _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - No sub keys in registry.");
                }
            }
            else
            {
                _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - No Time Zones key in registry.");
            }
            if (key != null)
                key.Close();

            return tzDisplayNames;

        }

        /// <summary>
        /// Returns the display name of the zone the OS currently uses, or "???" when its standard
        /// name matches no registry entry.
        /// </summary>
        public virtual string GetCurrentTimeZone()
        {
            string currentTimeZone = string.Empty;

            if (bIsWinXP)
            {
                currentTimeZone = getDisplayedTimeZoneName(systemTimeZone.TimeZone.StandardName);
            }
            else
            {
                currentTimeZone = getDisplayedTimeZoneName(systemTimeZone.DynamicTimeZone.StandardName);
            }

            return currentTimeZone;
        }

        /// <summary>
        /// Reads the registry DST flag: a stored 1 means DST is off, and any other value means on.
        /// A missing key or value throws when dereferenced or unboxed, or a value of another type
        /// throws on the cast. The catch turns all of these into true, so DST is assumed enabled by
        /// default.
        /// </summary>
        public virtual bool CurrentTimeZoneUsesDST()
        {
            bool bCurrentTimeZoneUsesDST = false;

            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\TimeZoneInformation");
            try
            {
                int AutoDSTDisabled;
                if (bIsWinXP)
                {
                    AutoDSTDisabled = (int)key.GetValue("DisableAutoDaylightTimeSet");
                }
                else
                {
                    AutoDSTDisabled = (int)key.GetValue("DynamicDaylightTimeDisabled");
                }
                
                if (AutoDSTDisabled == 1)
                    bCurrentTimeZoneUsesDST = false;
                else
                    bCurrentTimeZoneUsesDST = true;

            }
            catch
            {
                bCurrentTimeZoneUsesDST = true;
            }
            
            return bCurrentTimeZoneUsesDST;
        }

        /// <summary>
        /// Looks up the zone by display-name prefix. It answers true only when a match exists and
        /// both of that zone's transition months are nonzero; unknown names give false.
        /// </summary>
        public virtual bool TimeZoneAllowsDST(string tz)
        {
            int idx = getTimeZoneDisplayNameIdx(tz);
            if ((-1 < idx) && displayDST[idx])
                return true;

            return false;
        }

        /// <summary>
        /// Copies the chosen zone's registry rules into selectedTimeZone field by field, because
        /// TZI and the interop structs differ in layout. Nothing reaches the OS until HandleAction.
        /// The legacy branch uses the plain "Std"/"Dlt" names, while the dynamic branch uses the
        /// MUI names and the subkey name as TimeZoneKeyName. tz is expected to match an entry in
        /// the list from GetTimeZoneList.
        /// </summary>
        public virtual void UpdateTZSelected(string tz, bool DSTChecked)
        {
            int idx = getTimeZoneDisplayNameIdx(tz);

            if (bIsWinXP)
            {
                selectedTimeZone.TimeZone.Bias = tzi[idx].Bias;
                selectedTimeZone.TimeZone.StandardBias = tzi[idx].StandardBias;
                selectedTimeZone.TimeZone.StandardDate.Day = tzi[idx].StandardDate.Day;
                selectedTimeZone.TimeZone.StandardDate.DayOfWeek = tzi[idx].StandardDate.DayOfWeek;
                selectedTimeZone.TimeZone.StandardDate.Hour = tzi[idx].StandardDate.Hour;
                selectedTimeZone.TimeZone.StandardDate.Milliseconds = tzi[idx].StandardDate.Milliseconds;
                selectedTimeZone.TimeZone.StandardDate.Minute = tzi[idx].StandardDate.Minute;
                selectedTimeZone.TimeZone.StandardDate.Month = tzi[idx].StandardDate.Month;
                selectedTimeZone.TimeZone.StandardDate.Second = tzi[idx].StandardDate.Second;
                selectedTimeZone.TimeZone.StandardDate.Year = tzi[idx].StandardDate.Year;
                selectedTimeZone.TimeZone.StandardName = tzStandardName[idx];
                selectedTimeZone.TimeZone.DaylightBias = tzi[idx].DaylightBias;
                selectedTimeZone.TimeZone.DaylightDate.Day = tzi[idx].DaylightDate.Day;
                selectedTimeZone.TimeZone.DaylightDate.DayOfWeek = tzi[idx].DaylightDate.DayOfWeek;
                selectedTimeZone.TimeZone.DaylightDate.Hour = tzi[idx].DaylightDate.Hour;
                selectedTimeZone.TimeZone.DaylightDate.Milliseconds = tzi[idx].DaylightDate.Milliseconds;
                selectedTimeZone.TimeZone.DaylightDate.Minute = tzi[idx].DaylightDate.Minute;
                selectedTimeZone.TimeZone.DaylightDate.Month = tzi[idx].DaylightDate.Month;
                selectedTimeZone.TimeZone.DaylightDate.Second = tzi[idx].DaylightDate.Second;
                selectedTimeZone.TimeZone.DaylightDate.Year = tzi[idx].DaylightDate.Year;
                selectedTimeZone.TimeZone.DaylightName = tzDaylightName[idx];
                selectedTimeZone.DSTEnabled = DSTChecked;
            }
            else
            {
                selectedTimeZone.DynamicTimeZone.Bias = tzi[idx].Bias;
                selectedTimeZone.DynamicTimeZone.StandardBias = tzi[idx].StandardBias;
                selectedTimeZone.DynamicTimeZone.StandardDate.Day = tzi[idx].StandardDate.Day;
                selectedTimeZone.DynamicTimeZone.StandardDate.DayOfWeek = tzi[idx].StandardDate.DayOfWeek;
                selectedTimeZone.DynamicTimeZone.StandardDate.Hour = tzi[idx].StandardDate.Hour;
                selectedTimeZone.DynamicTimeZone.StandardDate.Milliseconds = tzi[idx].StandardDate.Milliseconds;
                selectedTimeZone.DynamicTimeZone.StandardDate.Minute = tzi[idx].StandardDate.Minute;
                selectedTimeZone.DynamicTimeZone.StandardDate.Month = tzi[idx].StandardDate.Month;
                selectedTimeZone.DynamicTimeZone.StandardDate.Second = tzi[idx].StandardDate.Second;
                selectedTimeZone.DynamicTimeZone.StandardDate.Year = tzi[idx].StandardDate.Year;
                selectedTimeZone.DynamicTimeZone.StandardName = tzMUI_StandardName[idx];
                selectedTimeZone.DynamicTimeZone.DaylightBias = tzi[idx].DaylightBias;
                selectedTimeZone.DynamicTimeZone.DaylightDate.Day = tzi[idx].DaylightDate.Day;
                selectedTimeZone.DynamicTimeZone.DaylightDate.DayOfWeek = tzi[idx].DaylightDate.DayOfWeek;
                selectedTimeZone.DynamicTimeZone.DaylightDate.Hour = tzi[idx].DaylightDate.Hour;
                selectedTimeZone.DynamicTimeZone.DaylightDate.Milliseconds = tzi[idx].DaylightDate.Milliseconds;
                selectedTimeZone.DynamicTimeZone.DaylightDate.Minute = tzi[idx].DaylightDate.Minute;
                selectedTimeZone.DynamicTimeZone.DaylightDate.Month = tzi[idx].DaylightDate.Month;
                selectedTimeZone.DynamicTimeZone.DaylightDate.Second = tzi[idx].DaylightDate.Second;
                selectedTimeZone.DynamicTimeZone.DaylightDate.Year = tzi[idx].DaylightDate.Year;
                selectedTimeZone.DynamicTimeZone.DaylightName = tzMUI_DaylightName[idx];
                selectedTimeZone.DynamicTimeZone.TimeZoneKeyName = timeZoneKeyName[idx];
                selectedTimeZone.DSTEnabled = DSTChecked;
            }

            _dirty = true;

        }

        /// <summary>
        /// Changes only the pending DST choice and leaves the selected zone's rules untouched.
        /// UpdateSystemTimeZone applies it later.
        /// </summary>
        public virtual void UpdateDSTEnabled(bool DSTChecked)
        {
            _dirty = true;
            selectedTimeZone.DSTEnabled = DSTChecked;
        }

        /// <summary>
        /// True once the user has picked a zone or toggled DST since EnteringForm.
        /// </summary>
        public virtual bool ChangesMade
        {
            get
            {
                return _dirty;
            }
        }
        #endregion Interface Methods

        /// <summary>
        /// Count from the last GetTimeZoneList call; it is 0 before the first call.
        /// </summary>
        public int NumberOfTimeZones()
        {
            return numTZKeys;
        }

        #region DynamicTimeZoneInformationClass

        /// <summary>
        /// Dynamic Time-Zone Information for Windows Vista/7 wrapper
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DynamicTimeZoneInformation
        {
            /// <summary>
            /// The fields mirror the Win32 DYNAMIC_TIME_ZONE_INFORMATION structure in order and
            /// size, and the sequential layout with Unicode strings is what lets it pass by ref to
            /// kernel32. Reordering or resizing any field would corrupt the marshalled data.
            /// </summary>
            public int Bias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;

            public SystemTime StandardDate;
            public int StandardBias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;

            public SystemTime DaylightDate;
            public int DaylightBias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string TimeZoneKeyName;

            /// <summary>
            /// A C# bool marshals by default as a 4-byte Win32 BOOL, matching the native field's
            /// width.
            /// </summary>
            public bool DynamicDaylightTimeDisabled;
        }
        #endregion DynamicTimeZoneInformationClass

        #region TimeZoneInformationClass

        /// <summary>
        /// Time-Zone Information for XP wrapper
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TimeZoneInformation
        {
            /// <summary>
            /// Mirrors TIME_ZONE_INFORMATION: a bias, then a 32-character name, a SYSTEMTIME and a
            /// bias for standard time, then the same three for daylight time.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int Bias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;

            public SystemTime StandardDate;
            
            [MarshalAs(UnmanagedType.I4)]
            public int StandardBias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;

            public SystemTime DaylightDate;
            [MarshalAs(UnmanagedType.I4)]
            public int DaylightBias;
        }
  
        #endregion TimeZoneInformationClass

        /// <summary>
        /// The returned zone identifier is ignored. Callers use only the struct filled through ref.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetTimeZoneInformation(ref TimeZoneInformation tzi);
        /// <summary>
        /// Returns false on failure. UpdateSystemTimeZone then reads the last Win32 error to choose
        /// its log message.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern bool SetTimeZoneInformation(ref TimeZoneInformation tzi);
        [DllImport("kernel32.dll")]
        private static extern int GetDynamicTimeZoneInformation(ref DynamicTimeZoneInformation dtzi);
        [DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern bool SetDynamicTimeZoneInformation(ref DynamicTimeZoneInformation dtzi);

        #region TimeZoneInformationClass

        /// <summary>
        /// SYSTEMTIME wrapper
        /// </summary>
        internal struct SystemTime
        {
            /// <summary>
            /// Eight 16-bit fields in native SYSTEMTIME order; a C# struct is laid out sequentially
            /// by default, so the order here must not change. The fields are declared short but
            /// marshalled as unsigned 16-bit values.
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            public short Year;

            [MarshalAs(UnmanagedType.U2)]
            public short Month;

            [MarshalAs(UnmanagedType.U2)]
            public short DayOfWeek;

            [MarshalAs(UnmanagedType.U2)]
            public short Day;

            [MarshalAs(UnmanagedType.U2)]
            public short Hour;

            [MarshalAs(UnmanagedType.U2)]
            public short Minute;

            [MarshalAs(UnmanagedType.U2)]
            public short Second;

            [MarshalAs(UnmanagedType.U2)]
            public short Milliseconds;
        }
        #endregion TimeZoneInformationClass
        /// <summary>
        /// Parses the registry's 44-byte binary zone rule: three 4-byte biases (12 bytes), then two
        /// 16-byte SYSTEMTIMEs. Here the biases come first, unlike in TIME_ZONE_INFORMATION.
        /// </summary>
        internal class TZI
        {
            public int Bias;
            public int StandardBias;
            public int DaylightBias;
            public SystemTime StandardDate;
            public SystemTime DaylightDate;

            public TZI(byte[] bytes)
            {
                // A null or wrongly sized value throws. GetTimeZoneList catches this per subkey,
                // so one malformed entry does not stop the rest of the list.
                if ((bytes == null) || (bytes.Length != 44))
                {
                    throw new ArgumentException("Argument_InvalidREG_TZI_FORMAT");
                }
                Bias = BitConverter.ToInt32(bytes, 0);
                StandardBias = BitConverter.ToInt32(bytes, 4);
                DaylightBias = BitConverter.ToInt32(bytes, 8);
                // StandardDate fills bytes 12 to 27 in steps of 2. DaylightDate therefore starts
                // at 12 + 16 = 28 and ends at byte 43, the last of the 44.
                StandardDate.Year = BitConverter.ToInt16(bytes, 12);
                StandardDate.Month = BitConverter.ToInt16(bytes, 14);
                StandardDate.DayOfWeek = BitConverter.ToInt16(bytes, 16);
                StandardDate.Day = BitConverter.ToInt16(bytes, 18);
                StandardDate.Hour = BitConverter.ToInt16(bytes, 20);
                StandardDate.Minute = BitConverter.ToInt16(bytes, 22);
                StandardDate.Second = BitConverter.ToInt16(bytes, 24);
                StandardDate.Milliseconds = BitConverter.ToInt16(bytes, 26);
                DaylightDate.Year = BitConverter.ToInt16(bytes, 28);
                DaylightDate.Month = BitConverter.ToInt16(bytes, 30);
                DaylightDate.DayOfWeek = BitConverter.ToInt16(bytes, 32);
                DaylightDate.Day = BitConverter.ToInt16(bytes, 34);
                DaylightDate.Hour = BitConverter.ToInt16(bytes, 36);
                DaylightDate.Minute = BitConverter.ToInt16(bytes, 38);
                DaylightDate.Second = BitConverter.ToInt16(bytes, 40);
                DaylightDate.Milliseconds = BitConverter.ToInt16(bytes, 42);
            }

            public TZI() { }
        }

        /// <summary>
        /// Wraps the advapi32 calls that turn one named privilege on or off in this process's
        /// token. Both methods open the token with adjust and query rights, resolve the name to a
        /// LUID and submit a one-entry TOKEN_PRIVILEGE.
        /// </summary>
        internal class TokenPrivilegesAccess
        {
            public const int TOKEN_ASSIGN_PRIMARY = 0x0001;
            public const int TOKEN_DUPLICATE = 0x0002;
            public const int TOKEN_IMPERSONATE = 0x0004;
            public const int TOKEN_QUERY = 0x0008;
            public const int TOKEN_QUERY_SOURCE = 0x0010;
            public const int TOKEN_ADJUST_PRIVILEGES = 0x0020;
            public const int TOKEN_ADJUST_GROUPS = 0x0040;
            public const int TOKEN_ADJUST_DEFAULT = 0x0080;
            public const uint SE_PRIVILEGE_ENABLED_BY_DEFAULT = 0x00000001;
            public const uint SE_PRIVILEGE_ENABLED = 0x00000002;
            public const uint SE_PRIVILEGE_REMOVED = 0x00000004;
            public const uint SE_PRIVILEGE_USED_FOR_ACCESS = 0x80000000;

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public static extern int OpenProcessToken(IntPtr ProcessHandle, Int32 DesiredAccess, ref IntPtr tokenhandle);

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr GetCurrentProcess();

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public static extern Int32 LookupPrivilegeValue(string lpsystemname, string lpname, [MarshalAs(UnmanagedType.Struct)] ref LUID lpLuid);

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public static extern Int32 AdjustTokenPrivileges(IntPtr tokenhandle, Int32 disableprivs, [MarshalAs(UnmanagedType.Struct)]ref TOKEN_PRIVILEGE Newstate, Int32 bufferlength, IntPtr PreivousState, IntPtr Returnlength);

            /// <summary>
            /// Returns false only when a managed exception escapes the interop calls. The native
            /// return codes in retval are overwritten and never examined.
            /// </summary>
            public static bool EnablePrivilege(string privilege)
            {
                try
                {
                    IntPtr token = IntPtr.Zero;
                    Int32 retval = 0;
                    TOKEN_PRIVILEGE tp = new TOKEN_PRIVILEGE();
                    LUID luid = new LUID();

                    retval = OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref token);
                    // A null system name looks the privilege up on the local machine.
                    retval = LookupPrivilegeValue(null, privilege, ref luid);
                    tp.PrivilegeCount = 1;
                    // SE_PRIVILEGE_ENABLED in the single entry turns the privilege on; a
                    // disableprivs argument of 0 means only the listed entry is changed.
                    tp.Privilege.Attributes = SE_PRIVILEGE_ENABLED;
                    tp.Privilege.Luid = luid;
                    retval = AdjustTokenPrivileges(token, 0, ref tp, 1024, IntPtr.Zero, IntPtr.Zero);

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Identical to EnablePrivilege except that Attributes is left at 0. With disableprivs
            /// 0, AdjustTokenPrivileges treats that as turning the listed privilege off.
            /// </summary>
            public static bool DisablePrivilege(string privilege)
            {
                try
                {
                    IntPtr token = IntPtr.Zero;
                    Int32 retval = 0;
                    TOKEN_PRIVILEGE tp = new TOKEN_PRIVILEGE();
                    LUID luid = new LUID();

                    retval = OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref token);
                    retval = LookupPrivilegeValue(null, privilege, ref luid);
                    tp.PrivilegeCount = 1;
                    tp.Privilege.Luid = luid;
                    retval = AdjustTokenPrivileges(token, 0, ref tp, 1024, IntPtr.Zero, IntPtr.Zero);

                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }//TokenPrivilegesAccess

        /// <summary>
        /// Two 32-bit halves of the locally unique identifier that LookupPrivilegeValue fills and
        /// AdjustTokenPrivileges consumes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct LUID
        {
            internal uint LowPart;
            internal uint HighPart;
        }

        /// <summary>
        /// A fixed single-entry form of TOKEN_PRIVILEGES. PrivilegeCount is always set to 1 by the
        /// callers to match the one inline LUID_AND_ATTRIBUTES.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TOKEN_PRIVILEGE
        {
            internal uint PrivilegeCount;
            internal LUID_AND_ATTRIBUTES Privilege;
        }

        /// <summary>
        /// Pairs a privilege LUID with its attribute flags. Attributes holds SE_PRIVILEGE_ENABLED
        /// when enabling and 0 when disabling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct LUID_AND_ATTRIBUTES
        {
            internal LUID Luid;
            internal uint Attributes;
        }

    }
}
