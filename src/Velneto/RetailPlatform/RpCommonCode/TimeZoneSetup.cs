/*
 * Reads the Windows time zone table from the registry, lets a caller pick a zone by its display
 * name along with a daylight-saving choice, and writes that choice to the system through kernel32
 * calls and the registry. The constructor loads the per-zone parallel arrays, then snapshots the
 * live zone into systemTimeZone and a working copy into selectedTimeZone. UpdateTZSelected and
 * UpdateDSTEnabled edit only the working copy and set the changes flag. SaveTimeZoneSettings
 * pushes that copy out with the time zone privilege enabled around the set call, then reloads the
 * snapshot. The OS major version picks once between the plain and the dynamic structures and
 * registry value names, and every method branches on that flag.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public class TimeZoneSetup : ITimeZoneSetup
    {
        #region Constants

        /// <summary>
        /// Win32 error code compared against the last error after a failed set call, to choose the
        /// log message.
        /// </summary>
        public const int ERROR_ACCESS_DENIED = 0x5;
        /// <summary>
        /// Compared against the same last-error value; unchecked lets a value with the high bit set
        /// fit in an int.
        /// </summary>
        public const int CORSEC_E_MISSING_STRONGNAME = unchecked((int)0x8013141B);

        #endregion

        #region Fields

        /// <summary>
        /// Logger
        /// </summary>
        private LoggingHelper _logger; // logger object;

        /// <summary>
        /// Count of registry subkeys found by the last GetTimeZoneList call; both name lookups loop
        /// up to it, so it has to match the length of the arrays below.
        /// </summary>
        private int numTZKeys;
        /// <summary>
        /// The arrays below are parallel: index i in every one describes the same registry subkey,
        /// so an index found by searching one array is used directly in the others.
        /// </summary>
        private string[] tzKeyNames = null;
        private string[] tzDisplayNames = null;
        private string[] tzDaylightName = null;
        private string[] tzStandardName = null;
        /// <summary>
        /// True when both transition dates in that zone's TZI have a non-zero month, meaning the
        /// zone has daylight-saving rules to offer.
        /// </summary>
        private bool[] displayDST = null;
        /// <summary>
        /// Parsed TZI blobs per zone; UpdateTZSelected copies bias values and transition dates from
        /// here into the working structure.
        /// </summary>
        private TZI[] tzi = null;

        // Needed for Windows 7 regestry key
        private string[] tzMUI_DaylightName = null;
        /// <summary>
        /// Together with tzMUI_DaylightName above and timeZoneKeyName below, this is allocated only
        /// when the OS major version is 6 or above; on older systems these stay null, and every
        /// read of them sits behind the same version check.
        /// </summary>
        private string[] tzMUI_StandardName = null;
        private string[] timeZoneKeyName = null;

        /// <summary>
        /// In-memory form of the registry's binary TZI value: the base bias, the standard and
        /// daylight bias adjustments, and the two transition dates.
        /// </summary>
        internal class TZI
        {
            public int Bias;
            public int StandardBias;
            public int DaylightBias;
            public SystemTime StandardDate = new SystemTime();
            public SystemTime DaylightDate = new SystemTime();

            /// <summary>
            /// Reads the blob strictly in order: three 32-bit integers, then eight 16-bit fields
            /// for the standard date and eight for the daylight date, 44 bytes in all. A shorter
            /// array makes BinaryReader throw EndOfStreamException, and a null one makes the
            /// MemoryStream constructor throw; GetTimeZoneList catches both and logs them. Extra
            /// trailing bytes are ignored.
            /// </summary>
            public TZI(byte[] data)
            {
                MemoryStream str = new MemoryStream(data);
                BinaryReader br = new BinaryReader(str);

                Bias = br.ReadInt32();
                StandardBias = br.ReadInt32();
                DaylightBias = br.ReadInt32();
                StandardDate.Year = br.ReadInt16();
                StandardDate.Month = br.ReadInt16();
                StandardDate.DayOfWeek = br.ReadInt16();
                StandardDate.Day = br.ReadInt16();
                StandardDate.Hour = br.ReadInt16();
                StandardDate.Minute = br.ReadInt16();
                StandardDate.Second = br.ReadInt16();
                StandardDate.Milliseconds = br.ReadInt16();
                DaylightDate.Year = br.ReadInt16();
                DaylightDate.Month = br.ReadInt16();
                DaylightDate.DayOfWeek = br.ReadInt16();
                DaylightDate.Day = br.ReadInt16();
                DaylightDate.Hour = br.ReadInt16();
                DaylightDate.Minute = br.ReadInt16();
                DaylightDate.Second = br.ReadInt16();
                DaylightDate.Milliseconds = br.ReadInt16();
            }

            /// <summary>
            /// Leaves every bias at zero and both dates zeroed.
            /// </summary>
            public TZI() { }
        }


        /// <summary>
        /// This is the nested TimeZoneInfo struct, not System.TimeZoneInfo, because inside this
        /// class the nested name takes precedence. It holds the live system settings as last read.
        /// </summary>
        private TimeZoneInfo systemTimeZone = new TimeZoneInfo();
        /// <summary>
        /// Working copy edited by UpdateTZSelected and UpdateDSTEnabled. Because it is a struct
        /// stored in a field, the nested assignments in UpdateTZSelected change it in place and not
        /// a temporary copy.
        /// </summary>
        private TimeZoneInfo selectedTimeZone = new TimeZoneInfo();
        /// <summary>
        /// Major version 5 and below takes the TIME_ZONE_INFORMATION path; 6 and above uses the
        /// dynamic structure and the MUI registry values. Evaluated once per instance.
        /// </summary>
        private bool bIsWinXP = Environment.OSVersion.Version.Major < 6;
        /// <summary>
        /// Set by any edit to the working copy and cleared by save or reset; exposed as
        /// ChangesMade.
        /// </summary>
        private bool _dirty = false;

      

        #endregion

        #region Constructor

        /// <summary>
        /// Loads the zone list first, then queries the live zone twice, once for each snapshot, so
        /// systemTimeZone and selectedTimeZone start equal but separate. Both snapshots take their
        /// DST flag from the registry, not from the API structure. The integer results of the Get
        /// calls are not examined.
        /// </summary>
        public TimeZoneSetup()
        {
            _logger = new LoggingHelper("RpTimeZoneSetup");

            // Must run before anything that looks up names, since GetCurrentTimeZone and
            // UpdateTZSelected index the arrays it fills.
            GetTimeZoneList();

            if (bIsWinXP)
            {
                TimeZoneInformation tzinfo = new TimeZoneInformation();
                TimeZoneInformation sTzinfo = new TimeZoneInformation();

                int tz = GetTimeZoneInformation(ref tzinfo);
                int sTZ = GetTimeZoneInformation(ref sTzinfo);

                // Store the current timezone
                systemTimeZone.TimeZone = tzinfo;
                selectedTimeZone.TimeZone = sTzinfo;
            }
            else
            {
                TimeZoneSetup.DynamicTimeZoneInformation tzinfo = new TimeZoneSetup.DynamicTimeZoneInformation();
                TimeZoneSetup.DynamicTimeZoneInformation sTzinfo = new TimeZoneSetup.DynamicTimeZoneInformation();

                int tz = GetDynamicTimeZoneInformation(ref tzinfo);
                int sTZ = GetDynamicTimeZoneInformation(ref sTzinfo);

                // Store the current timezone
                systemTimeZone.DynamicTimeZone = tzinfo;
                selectedTimeZone.DynamicTimeZone = sTzinfo;

            }
            // Bring up the current DST settings
            systemTimeZone.DSTEnabled = selectedTimeZone.DSTEnabled = CurrentTimeZoneUsesDST();
        }


        #endregion

        #region ITimeZoneSetup member functions

        /// <summary>
        /// Enumerates the subkeys of the Time Zones key and fills every parallel array at the same
        /// index. A subkey whose values can't be read (missing Display, Dlt, Std, MUI_ values or
        /// TZI) is logged, and its slot is left partly filled, with the later values still null.
        /// Each call reallocates the arrays, so earlier indexes are discarded. If the key itself is
        /// missing, nothing is reallocated and the current display-name array is returned, which is
        /// null on the first call.
        /// </summary>
        public virtual string[] GetTimeZoneList()
        {
            // Get the unique time zone names
            RegistryKey rkall = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones");

            // Validate key
            if (rkall != null)
            {
                // Get the names of the keys and populate the display names array
                string[] keyNames = rkall.GetSubKeyNames();
                // Taken from SubKeyCount rather than keyNames.Length; the loop below indexes
                // keyNames with it, so the two are expected to agree.
                int n = rkall.SubKeyCount;

                numTZKeys = n;

                // Dimension them only once
                tzKeyNames = new string[numTZKeys];
                tzDisplayNames = new string[numTZKeys];
                tzDaylightName = new string[numTZKeys];
                tzStandardName = new string[numTZKeys];
                displayDST = new bool[numTZKeys];
                tzi = new TZI[numTZKeys];
                if (!bIsWinXP)
                {
                    tzMUI_DaylightName = new string[numTZKeys];
                    tzMUI_StandardName = new string[numTZKeys];
                    timeZoneKeyName = new string[numTZKeys];
                }


                for (int i = 0; i < n; i++)
                {
                    RegistryKey rk = rkall.OpenSubKey(keyNames[i]);

                    try
                    {
                        // GetValue returns null for a missing value, so ToString throws here and
                        // the catch skips the rest of this subkey.
                        String displayname = rk.GetValue("Display").ToString();

                        // get the values needed to set the time zone info
                        tzKeyNames[i] = keyNames[i];
                        tzDisplayNames[i] = displayname;
                        tzDaylightName[i] = rk.GetValue("Dlt").ToString();

                        tzStandardName[i] = rk.GetValue("Std").ToString();

                        // New for windows 7
                        if (!bIsWinXP)
                        {
                            // On newer systems the MUI_ strings are stored as well, and
                            // UpdateTZSelected passes these, not Std and Dlt, into the dynamic
                            // structure; timeZoneKeyName repeats the subkey name for that path.
                            tzMUI_DaylightName[i] = rk.GetValue("MUI_Dlt").ToString();
                            tzMUI_StandardName[i] = rk.GetValue("MUI_Std").ToString();
                            timeZoneKeyName[i] = keyNames[i];
                        }
                        // get the timezoneinformation
                        byte[] data = (byte[])rk.GetValue("TZI");

                        // If parsing throws on a short or null blob, tzi[i] stays null and
                        // displayDST[i] keeps its default false.
                        tzi[i] = new TZI(data);

                        // DisplayDST is true if both dates are non-zero
                        displayDST[i] = (tzi[i].DaylightDate.Month != 0 && tzi[i].StandardDate.Month != 0);


                    }
                    catch (Exception ex)
                    {
                        // Catching per subkey keeps the loop going, so one unreadable zone doesn't
                        // stop the rest from loading.
                        _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - {0}", ex.ToString());
                    }
                    finally
                    {
                        rk.Close();
                    }

                }

                // An empty key still reallocates the arrays at length zero, so every later lookup
                // finds nothing and returns -1.
                if (n == 0)
                {
                    _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - No sub keys in registry.");
                }

                rkall.Close();
            }
            else
            {
                _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - No Time Zones key in registry.");
            }

            return tzDisplayNames;
        }

        /// <summary>
        /// Maps the live zone's standard name back to a display name through the standard-name
        /// lookup. It returns "???" when no loaded standard name starts with the system's. It reads
        /// the cached snapshot, not the OS, so it reflects the last refresh by the constructor or a
        /// save.
        /// </summary>
        public virtual string GetCurrentTimeZone()
        {
            // Get the system timezone.
            string displayname = string.Empty;

            if (bIsWinXP)
            {
                displayname = getDisplayedTimeZoneName(systemTimeZone.TimeZone.StandardName);
            }
            else
            {
                displayname = getDisplayedTimeZoneName(systemTimeZone.DynamicTimeZone.StandardName);
            }
            // Display it
            return displayname;
        }

        /// <summary>
        /// Reads the DST-disable flag straight from the registry on each call. A stored 1 means
        /// automatic adjustment is off and yields false; any other integer yields true. A missing
        /// key, a missing value or a non-integer value throws inside the try, and that also yields
        /// true.
        /// </summary>
        public virtual bool CurrentTimeZoneUsesDST()
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\TimeZoneInformation");

            try
            {
                int val;

                if (bIsWinXP)
                {
                    // don't know why it's underlyingtype:int, but it is. Must cast it, or get
                    // System.InvalidCastException: Specified cast is not valid.
                    val = (int)rk.GetValue("DisableAutoDaylightTimeSet");
                }
                else
                {
                    // UpdateSystemTimeZone writes this same value name under the same version
                    // test, so the read and the write stay paired.
                    val = (int)rk.GetValue("DynamicDaylightTimeDisabled");
                }




                return (val == 1)? false : true;

            }
            catch
            {
                return true;
            }
            
            
        }

        /// <summary>
        /// True only when the display name is found and that zone has both transition months set.
        /// For example, a zone whose TZI daylight month is 0 gives false even though its name
        /// matches.
        /// </summary>
        public virtual bool TimeZoneAllowsDST(string tz)
        {
            int idx = getTimeZoneDisplayNameIdx(tz);
            return (-1 < idx) && displayDST[idx];
        }

        /// <summary>
        /// Copies the chosen zone's bias, both transition dates and its names field by field into
        /// the structure for the running OS path, and records the DST choice. An unknown name
        /// returns early without touching the working copy or the changes flag. Nothing reaches the
        /// OS until SaveTimeZoneSettings.
        /// </summary>
        public virtual void UpdateTZSelected(string tz, bool enable)
        {

            // Store the selected time zone class for use if the apply button is pressed
            int idx = getTimeZoneDisplayNameIdx(tz);
            if (idx < 0) return;

            if (bIsWinXP)
            {
                // Only the TimeZone member is written on this path; the DynamicTimeZone member is
                // left as it was.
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
                // The older path uses the plain Std and Dlt strings read from the registry.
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

                selectedTimeZone.DSTEnabled = enable;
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
                // these changed from tzStandardName for windows 7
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
                // these changed from tzDaylightName for windows 7
                selectedTimeZone.DynamicTimeZone.DaylightName = tzMUI_DaylightName[idx];


                // This line is specific to Windows 7
                selectedTimeZone.DynamicTimeZone.TimeZoneKeyName = timeZoneKeyName[idx];

                selectedTimeZone.DSTEnabled = enable;
            }


            // Set even when the chosen zone equals the current one; the flag tracks edits, not
            // differences.
            _dirty = true;
        }

        /// <summary>
        /// Changes only the DST choice in the working copy; the zone fields stay as last selected.
        /// </summary>
        public virtual void UpdateDSTEnabled(bool enable)
        {
            selectedTimeZone.DSTEnabled = enable;
            _dirty = true;
        }

        /// <summary>
        /// True after any edit since construction, the last save or the last reset.
        /// </summary>
        public virtual bool ChangesMade
        {
            get
            {
                return this._dirty;
            }
        }

        /// <summary>
        /// A failed set call is only logged inside UpdateSystemTimeZone, so the flag is cleared
        /// once it returns, whether or not the OS accepted the change. If a registry call there
        /// throws, the flag stays set.
        /// </summary>
        public virtual void SaveTimeZoneSettings()
        {
            UpdateSystemTimeZone();
            _dirty = false;
        }

        /// <summary>
        /// Reselects the live zone by its display name and the registry's current DST flag. The
        /// clear has to follow the call, because UpdateTZSelected sets the flag. If the live zone
        /// can't be matched, GetCurrentTimeZone gives "???", which is then looked up as a display
        /// name; with no match, the working copy keeps its edits while the flag is still cleared.
        /// </summary>
        public virtual void ResetTimeZoneSettings()
        {
            UpdateTZSelected(GetCurrentTimeZone(), CurrentTimeZoneUsesDST());
            _dirty = false;
        }


        #region  Private functions ---------------------------------------

        // these arrays have n entries, all are in same order (alphabetical)
        
        private int getTimeZoneStdNameIdx(string TimeZoneStdName)
        {
            // -1 means not found; both lookups return it, so callers test idx < 0.
            int idx = -1;

            for (int i = 0; i < numTZKeys; i++)
            {
                // Prefix match that returns the first hit. For example, looking up "Central"
                // returns the first standard name beginning with that text, even when a later
                // entry equals it exactly.
                if (tzStandardName[i].StartsWith(TimeZoneStdName))
                {
                    idx = i;
                    break;
                }
            }

            if (idx < 0) { _logger.LogErr("Error: Invalid timezone display name index. getTimeZoneStdNameIdx({0}) returning idx {1} from {2} tzkeys", TimeZoneStdName, idx, this.numTZKeys); }
            else { _logger.LogInfo("getTimeZoneStdNameIdx({0}) returning {1} from {2} tzkeys", TimeZoneStdName, idx, this.numTZKeys); }

            return idx;
        }


        private int getTimeZoneDisplayNameIdx(string TimeZoneDisplayName)
        {
            int idx = -1;

            for (int i = 0; i < numTZKeys; i++)
            {
                // Same prefix rule as the standard-name lookup; a caller passing a full display
                // name gets that entry unless an earlier entry also starts with the same full
                // text.
                if (tzDisplayNames[i].StartsWith(TimeZoneDisplayName))
                {
                    idx = i;
                    break;
                }
            }

            if (idx < 0) { _logger.LogErr("Error: Invalid timezone display name index. getTimeZoneDisplayNameIdx({0}) returning idx {1} from {2} tzkeys", TimeZoneDisplayName, idx, this.numTZKeys); } 
            else { _logger.LogInfo("getTimeZoneDisplayNameIdx({0}) returning {1} from {2} tzkeys", TimeZoneDisplayName, idx, this.numTZKeys); }

            return idx;
        }

        private string getDisplayedTimeZoneName(string TimeZoneStdName)
        {
            int idx = getTimeZoneStdNameIdx(TimeZoneStdName);
            string name = "???";

            // convert to the display name.
            if (0 <= idx && idx < tzDisplayNames.Length)
            {
                name = tzDisplayNames[idx];
            }

            _logger.LogInfo("getDisplayedTimeZoneName({0}) returning {1} idx {2} tzDisplayNames.Length {3}",
                TimeZoneStdName, name, idx, tzDisplayNames.Length);
    
            return name;
        }

        /// <summary>
        /// Enables the time zone privilege, calls the set function, captures the last Win32 error,
        /// drops the privilege, and then logs the outcome. It then writes the DST flag to the
        /// registry and rereads the live zone, so systemTimeZone matches what the OS now reports.
        /// The results of EnablePrivilege and DisablePrivilege are not checked.
        /// </summary>
        private void UpdateSystemTimeZone()
        {
            // Get the privilege to change the system time zone.
            TimeZoneSetup.TokenPrivilegesAccess.EnablePrivilege("SeTimeZonePrivilege");

            bool ret = false;

            // Set the time zone information.
            if (bIsWinXP)
            {
                // This local copy shadows the tzi array field; passing it by ref hands it to the
                // API without touching selectedTimeZone.
                TimeZoneInformation tzi = selectedTimeZone.TimeZone;

                ret = SetTimeZoneInformation(ref tzi);
            }
            else
            {
                DynamicTimeZoneInformation tzi = selectedTimeZone.DynamicTimeZone;
                // Set only on this copy, so DSTEnabled stays the working copy's single record of
                // the choice; it is inverted because the API field means disabled.
                tzi.DynamicDaylightTimeDisabled = !selectedTimeZone.DSTEnabled;

                ret = SetDynamicTimeZoneInformation(ref tzi);
            }

            // Captured before DisablePrivilege makes its own native calls.
            int result = Marshal.GetLastWin32Error();

            // Remove the timezone privilege.
            TimeZoneSetup.TokenPrivilegesAccess.DisablePrivilege("SeTimeZonePrivilege");

            // The error branches only matter when ret is false; a success is logged only at debug
            // level.
            if (ret)
            {
                _logger.LogDebug("Success, TimeZone Set!");
            }
            else if (result == ERROR_ACCESS_DENIED)
            {
                _logger.LogErr("Error: Access denied... Try running application as administrator.");
            }
            else if (result == CORSEC_E_MISSING_STRONGNAME)
            {
                _logger.LogErr("Error: Application is not signed ... Right click the project > Signing > Check 'Sign the assembly'.");
            }
            else
            {
                _logger.LogErr("Win32Error: " + result + "\n" + "HRESULT: " + Marshal.GetHRForLastWin32Error());
            }

            // Set the dynamic daylight setting registry key.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\TimeZoneInformation",true);

            // The key is opened for writing; if it comes back null, the DST flag write is skipped,
            // but the snapshot below is still refreshed.
            if (rk != null)
            {
                string reg_string;
                if (bIsWinXP)
                {
                    reg_string = "DisableAutoDaylightTimeSet";
                }
                else
                {
                    reg_string = "DynamicDaylightTimeDisabled";
                }

                // Writes the inverse of DSTEnabled: 0 when enabled and 1 when disabled, which
                // matches how CurrentTimeZoneUsesDST reads it back.
                if (selectedTimeZone.DSTEnabled)
                    rk.SetValue(reg_string, 0);
                else
                    rk.SetValue(reg_string, 1);
                
                rk.Close();
            }

            // Update the stored system time zone variable after we've made a change
            if (bIsWinXP)
            {
                // Refreshed after the writes so GetCurrentTimeZone and the next reset see the new
                // zone.
                TimeZoneInformation tzinfo = new TimeZoneInformation();

                GetTimeZoneInformation(ref tzinfo);

                // Store the current timezone
                systemTimeZone.TimeZone = tzinfo;
            }
            else
            {
                DynamicTimeZoneInformation tzinfo = new DynamicTimeZoneInformation();

                GetDynamicTimeZoneInformation(ref tzinfo);

                // Store the current timezone
                systemTimeZone.DynamicTimeZone = tzinfo;
            }
            // Bring up the current DST settings
            systemTimeZone.DSTEnabled = CurrentTimeZoneUsesDST();
        }

        #endregion


        #endregion //TimeZone Methods ---------------------------------------

        #region DllImports and structures

        /// <summary>
        /// The Get functions return an integer status that the callers here ignore; the Set
        /// functions return a Win32 BOOL marshaled to bool.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetTimeZoneInformation")]
        static extern int GetTimeZoneInformation(ref TimeZoneSetup.TimeZoneInformation tzi);

        [DllImport("kernel32.dll", EntryPoint = "SetTimeZoneInformation", ExactSpelling = true)]
        static extern bool SetTimeZoneInformation(ref TimeZoneSetup.TimeZoneInformation tzi);

        /// <summary>
        /// Used on OS major version 6 and above; GetTimeZoneInformation and SetTimeZoneInformation
        /// serve older versions.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetDynamicTimeZoneInformation")]
        static extern int GetDynamicTimeZoneInformation(ref TimeZoneSetup.DynamicTimeZoneInformation dtzi);

        [DllImport("kernel32.dll", EntryPoint = "SetDynamicTimeZoneInformation", ExactSpelling = true)]
        static extern bool SetDynamicTimeZoneInformation(ref TimeZoneSetup.DynamicTimeZoneInformation dtzi);

        /// <summary>
        /// Holds both structure shapes so that one field can serve either OS path; only the member
        /// that matches the version flag is filled and read.
        /// </summary>
        internal struct TimeZoneInfo
        {
            public TimeZoneSetup.DynamicTimeZoneInformation DynamicTimeZone;
            public TimeZoneSetup.TimeZoneInformation TimeZone;
            public bool DSTEnabled;
        }


        /// <summary>
        /// Turns a named privilege on or off in the current process token. Each method opens a
        /// token handle of its own and returns true unless a managed exception occurs; the native
        /// results are not inspected.
        /// </summary>
        internal class TokenPrivilegesAccess
        {
            /// <summary>
            /// Required to access the privileges associated with the specified
            /// Token.
            /// </summary>
            public const int TOKEN_ASSIGN_PRIMARY = 0x0001;

            /// <summary>
            /// Required to duplicate the access Token.
            /// </summary>
            public const int TOKEN_DUPLICATE = 0x0002;

            /// <summary>
            /// Required to attach a primary Token to a process. The SE_ASSIGNPRIMARYTOKEN_NAME
            /// privilege is also required to acomplish this task.
            /// </summary>
            public const int TOKEN_IMPERSONATE = 0x0004;

            /// <summary>
            /// Required to query information in a Token.
            /// </summary>
            public const int TOKEN_QUERY = 0x0008;

            /// <summary>
            /// Required to query the source of a Token.
            /// </summary>
            public const int TOKEN_QUERY_SOURCE = 0x0010;

            /// <summary>
            /// Required to enable or disable the privileges in an access Token.
            /// </summary>
            public const int TOKEN_ADJUST_PRIVILEGES = 0x0020;

            /// <summary>
            /// Required to adjust the attributes of groups in an access Token.
            /// </summary>
            public const int TOKEN_ADJUST_GROUPS = 0x0040;

            /// <summary>
            /// Required to change the default DACL in an access Token.
            /// </summary>
            public const int TOKEN_ADJUST_DEFAULT = 0x0080;

            /// <summary>
            /// The SE_PRIVILEGE_ENABLED_BY_DEFAULT flag indicates the privilege is
            /// enabled by default.
            /// </summary>
            public const uint SE_PRIVILEGE_ENABLED_BY_DEFAULT = (0x00000001);

            /// <summary>
            /// The SE_PRIVILEGE_ENABLED flag indicates the privilege is enabled.
            /// </summary>
            public const uint SE_PRIVILEGE_ENABLED = (0x00000002);

            /// <summary>
            /// The SE_PRIVILEGE_REMOVED flag indicates the privilege is to be
            /// removed from the Token.
            /// </summary>
            public const uint SE_PRIVILEGE_REMOVED = (0x00000004);

            /// <summary>
            /// The SE_PRIVILEGE_USED_FOR_ACCESS flag indicates the privilege was
            /// used to grant access to an object. For example, if an access check
            /// succeeds because the requested privilege was available through a
            /// grant, then the SE_PRIVILEGE_USED_FOR_ACCESS flag is set. This flag
            /// cannot be assigned to a privilege; it appears only in a
            /// PRIVILEGE_SET structure as a return value from a PrivilegeCheck,
            /// AccessCheckAndAuditAlarm, or AccessCheckByTypeAndAuditAlarm
            /// function call.
            /// </summary>
            public const uint SE_PRIVILEGE_USED_FOR_ACCESS = (0x80000000);

            /// <summary>
            /// Returns nonzero on success, and tokenhandle receives the opened token.
            /// </summary>
            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public static extern int OpenProcessToken(
                IntPtr ProcessHandle, // handle to process
                int DesiredAccess, // desired access to process
                ref IntPtr tokenhandle // handle to open access token
                );

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr GetCurrentProcess();

            /// <summary>
            /// Fills lpLuid with the locally unique identifier for the privilege name; a null
            /// system name means the local machine.
            /// </summary>
            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public static extern int LookupPrivilegeValue(
                string lpsystemname,
                string lpname,
                [MarshalAs(UnmanagedType.Struct)]
                   ref TimeZoneSetup.LUID lpLuid
                );

            /// <summary>
            /// A disableprivs of 0 means the entries in Newstate are applied as given, rather than
            /// all privileges being disabled.
            /// </summary>
            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public static extern int AdjustTokenPrivileges(
                IntPtr tokenhandle,
                int disableprivs,
                [MarshalAs(UnmanagedType.Struct)]
                   ref TimeZoneSetup.TOKEN_PRIVILEGE Newstate,
                int bufferlength,
                IntPtr PreivousState,
                IntPtr Returnlength
                );


            /// <summary>
            /// Builds a one-entry privilege list with the enabled attribute and applies it to the
            /// process token, so the set call that follows in this process can use the privilege.
            /// </summary>
            public static bool EnablePrivilege(string privilege)
            {
                try
                {
                    IntPtr token = IntPtr.Zero;
                    TimeZoneSetup.TOKEN_PRIVILEGE tokenPrivilege = new TimeZoneSetup.TOKEN_PRIVILEGE();
                    TimeZoneSetup.LUID luidPrivilege = new TimeZoneSetup.LUID();

                    //8 is TOKEN_QUERY, 32 is TOKEN_ADJUST_PRIVILEGES
                    OpenProcessToken(GetCurrentProcess(), 32 + 8, ref token);

                    LookupPrivilegeValue(null, privilege, ref luidPrivilege);

                    tokenPrivilege.PrivilegeCount = 1;
                    tokenPrivilege.Privilege = new TimeZoneSetup.LUID_AND_ATTRIBUTES
                    {
                        Attributes = SE_PRIVILEGE_ENABLED,
                        Luid = luidPrivilege
                    };

                    AdjustTokenPrivileges(
                        token, 
                        0, 
                        ref tokenPrivilege, 
                        1024,
                        IntPtr.Zero, 
                        IntPtr.Zero);

                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Same steps as EnablePrivilege, except that the entry's Attributes stays 0, which
            /// AdjustTokenPrivileges treats as disabling that privilege.
            /// </summary>
            public static bool DisablePrivilege(string privilege)
            {
                try
                {
                    IntPtr token = IntPtr.Zero;
                    TimeZoneSetup.TOKEN_PRIVILEGE tokenPrivilege = new TimeZoneSetup.TOKEN_PRIVILEGE();
                    TimeZoneSetup.LUID luidPrivilege = new TimeZoneSetup.LUID();

                    //8 is TOKEN_QUERY, 32 is TOKEN_ADJUST_PRIVILEGES
                    OpenProcessToken(GetCurrentProcess(), 32 + 8, ref token);

                    LookupPrivilegeValue(null, privilege, ref luidPrivilege);

                    tokenPrivilege.PrivilegeCount = 1;
                    // Leaving Attributes at its default of 0 is what makes this call a disable
                    // rather than an enable.
                    tokenPrivilege.Privilege = new TimeZoneSetup.LUID_AND_ATTRIBUTES
                    {
                        Luid = luidPrivilege
                    };

                    AdjustTokenPrivileges(
                        token,
                        0,
                        ref tokenPrivilege,
                        1024,
                        IntPtr.Zero,
                        IntPtr.Zero);

                    return true;
                }
                catch
                {
                    return false;
                }
            }

        }


        /// <summary>
        /// Native pair of a privilege LUID and its attribute flags; the field order must stay as
        /// declared for the sequential layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct LUID_AND_ATTRIBUTES
        {
            internal TimeZoneSetup.LUID Luid;
            internal UInt32 Attributes;
        }
        /// <summary>
        /// Mirrors TOKEN_PRIVILEGES with room for exactly one entry inline, which is why both
        /// privilege methods set PrivilegeCount to 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct TOKEN_PRIVILEGE
        {
            internal UInt32 PrivilegeCount;
            internal TimeZoneSetup.LUID_AND_ATTRIBUTES Privilege;
        }

        /// <summary>
        /// Sequential layout of the native dynamic structure: the names are fixed 32-character
        /// inline buffers and the key name a 128-character buffer, so longer strings are truncated
        /// when marshaled. The bool marshals as a 4-byte Win32 BOOL by default.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DynamicTimeZoneInformation
        {
            public int Bias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;
            public TimeZoneSetup.SystemTime StandardDate;
            public int StandardBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;
            public TimeZoneSetup.SystemTime DaylightDate;
            public int DaylightBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string TimeZoneKeyName;
            public bool DynamicDaylightTimeDisabled;
        }

        /// <summary>
        /// 64-bit privilege identifier split into two 32-bit halves.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct LUID
        {
            internal UInt32 LowPart;
            internal UInt32 HighPart;
        }

	    /// <summary>
	    /// Same layout as the dynamic structure without the key name and the disable flag; used
	    /// only below OS major version 6.
	    /// </summary>
	    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	    internal struct TimeZoneInformation
	    {
		    [MarshalAs(UnmanagedType.I4)]
            public int Bias;
		    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;
		    public TimeZoneSetup.SystemTime StandardDate;
		    [MarshalAs(UnmanagedType.I4)]
            public int StandardBias;
		    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;
		    public TimeZoneSetup.SystemTime DaylightDate;
		    [MarshalAs(UnmanagedType.I4)]
            public int DaylightBias;
	    }

        
        /// <summary>
        /// Eight 16-bit fields in native SYSTEMTIME order; C# structs are sequential by default, so
        /// no layout attribute is needed. The TZI constructor reads the fields in this same order,
        /// and GetTimeZoneList treats a Month of 0 in either date as no daylight-saving rule.
        /// </summary>
        internal struct SystemTime
        {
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

        #endregion

        
    }
}
