/*
 * Loads the time zones listed in the registry into parallel arrays that share one index per zone.
 * It keeps two records: systemTimeZone, the zone the OS uses now, and selectedTimeZone, the zone a
 * caller has picked. Callers find a zone by a prefix match on its display or standard name, which
 * yields an array index. UpdateTZSelected and UpdateDSTEnabled copy the chosen entry and DST
 * choice into selectedTimeZone. UpdateSystemTimeZone enables a token privilege, writes
 * selectedTimeZone through kernel32, sets the registry DST flag, then rereads systemTimeZone. On
 * OS major versions below 6 the plain struct is used; otherwise the dynamic struct and MUI names
 * are used.
 */
namespace Velneto.PM.Views.Setup
{
  using System;
  using System.IO;
  using System.Runtime.InteropServices;
  using System.Globalization;

  using Velneto.RetailPlatform.Logging;
  using Microsoft.Win32;

  /// <summary>
  /// Controller class for timezone functionality.
  /// </summary>
  public class TimeZoneHelper
  {
    #region Win32

    /// <summary>
    /// Created in the constructor before GetTimeZoneList runs, because that method logs registry
    /// errors through it.
    /// </summary>
    private LoggingHelper _logger;
    /// <summary>
    /// Set once from the OS major version: below 6 selects TimeZoneInformation and the registry
    /// value DisableAutoDaylightTimeSet, and 6 or above selects DynamicTimeZoneInformation, the MUI
    /// names and DynamicDaylightTimeDisabled. Every platform branch reads this flag, so only the
    /// half of each TimeZoneInfo that matches it is filled and the other half stays default.
    /// </summary>
    private bool bIsWinXP = Environment.OSVersion.Version.Major < 6 ? true : false;

    /// <summary>
    /// Fills the struct by reference with the zone the OS is using now; the constructor and
    /// UpdateSystemTimeZone call it on the plain path.
    /// </summary>
    [DllImport("kernel32.dll")]
    private static extern int GetTimeZoneInformation(ref TimeZoneInformation tzi);

    /// <summary>
    /// SetLastError lets UpdateSystemTimeZone read the failure code through
    /// Marshal.GetLastWin32Error straight after the call.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError=true, ExactSpelling=true)]
    private static extern bool SetTimeZoneInformation(ref TimeZoneInformation tzi);

    /// <summary>
    /// Dynamic counterpart of GetTimeZoneInformation; it also fills the registry key name and the
    /// dynamic-DST flag.
    /// </summary>
    [DllImport("kernel32.dll")]
    private static extern int GetDynamicTimeZoneInformation(ref DynamicTimeZoneInformation dtzi);

    [DllImport("kernel32.dll", SetLastError = true, ExactSpelling = true)]
    private static extern bool SetDynamicTimeZoneInformation(ref DynamicTimeZoneInformation dtzi);

    /// <summary>
    /// Eight ushort fields in this order match the Win32 SYSTEMTIME layout, and the TZI constructor
    /// reads them in the same order from the registry blob, so reordering them breaks both
    /// marshalling and parsing.
    /// </summary>
    internal struct SystemTime
    {
      public ushort Year;
      public ushort Month;
      public ushort DayOfWeek;
      public ushort Day;
      public ushort Hour;
      public ushort Minute;
      public ushort Second;
      public ushort Milliseconds;
    }

    /// <summary>
    /// Sequential Unicode layout with 32-character inline names so it marshals directly as the
    /// Win32 TIME_ZONE_INFORMATION struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
      internal struct TimeZoneInformation
    {
      /// <summary>
      /// Minutes, with UTC equal to local time plus Bias; for example, a zone at UTC-5 has Bias
      /// 300.
      /// </summary>
      public int Bias;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
      public string StandardName;
      /// <summary>
      /// When Year is 0 this is a yearly rule: Day gives the week of the month, with 5 meaning the
      /// last, and DayOfWeek gives the weekday.
      /// </summary>
      public SystemTime StandardDate;
      public int StandardBias;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
      public string DaylightName;
      public SystemTime DaylightDate;
      public int DaylightBias;
    }

    /// <summary>
    /// Same leading fields as TimeZoneInformation plus a 128-character key name and a flag that
    /// switches dynamic daylight time off; UpdateSystemTimeZone sets that flag from DSTEnabled
    /// before writing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
      internal struct DynamicTimeZoneInformation
    {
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
      /// A C# bool marshals as a four-byte Win32 BOOL by default, which matches the native field.
      /// </summary>
      public bool DynamicDaylightTimeDisabled;
    }

    /// <summary>
    /// Pairs both struct forms with the DST choice; which of TimeZone or DynamicTimeZone holds data
    /// depends on bIsWinXP.
    /// </summary>
    internal struct TimeZoneInfo
    {
      public DynamicTimeZoneInformation DynamicTimeZone; // Win32 API: GetDynamicTimeZoneInformation
      public TimeZoneInformation TimeZone; // Win32 API: GetTimeZoneInformation
      public bool DSTEnabled;
    }

    /// <summary>
    /// Parsed form of one zone's binary TZI registry value: three Int32 biases followed by two
    /// SYSTEMTIME blocks.
    /// </summary>
    internal class TZI
    {
      public Int32 Bias;
      public Int32 StandardBias;
      public Int32 DaylightBias;
      public SystemTime StandardDate;
      public SystemTime DaylightDate;

      /// <summary>
      /// BinaryReader reads little-endian in exactly the order below, so the blob needs at least 44
      /// bytes (3 × 4 for the biases plus 2 × 16 for the dates). A shorter array throws
      /// EndOfStreamException, which GetTimeZoneList catches per key.
      /// </summary>
      public TZI(byte[] data)
      {
        MemoryStream ms = new MemoryStream(data);
        BinaryReader reader = new BinaryReader(ms);
        this.Bias = reader.ReadInt32();
        this.StandardBias = reader.ReadInt32();
        this.DaylightBias = reader.ReadInt32();
        // The blob stores both biases before both dates, unlike TimeZoneInformation, where they
        // alternate. UpdateTZSelected therefore copies them field by field by name, not by
        // position.
        this.StandardDate.Year = reader.ReadUInt16();
        this.StandardDate.Month = reader.ReadUInt16();
        this.StandardDate.DayOfWeek = reader.ReadUInt16();
        this.StandardDate.Day = reader.ReadUInt16();
        this.StandardDate.Hour = reader.ReadUInt16();
        this.StandardDate.Minute = reader.ReadUInt16();
        this.StandardDate.Second = reader.ReadUInt16();
        this.StandardDate.Milliseconds = reader.ReadUInt16();
        this.DaylightDate.Year = reader.ReadUInt16();
        this.DaylightDate.Month = reader.ReadUInt16();
        this.DaylightDate.DayOfWeek = reader.ReadUInt16();
        this.DaylightDate.Day = reader.ReadUInt16();
        this.DaylightDate.Hour = reader.ReadUInt16();
        this.DaylightDate.Minute = reader.ReadUInt16();
        this.DaylightDate.Second = reader.ReadUInt16();
        this.DaylightDate.Milliseconds = reader.ReadUInt16();
      }

      /// <summary>
      /// Leaves every bias and date field at zero.
      /// </summary>
      public TZI()
      {
      }
    }

    /// <summary>
    /// Wraps advapi32 token calls so UpdateSystemTimeZone can switch a named privilege on for the
    /// current process before writing the time zone and off afterwards.
    /// </summary>
    internal class TokenPrivilegesAccess
    {
      /// <summary>
      /// Access bits combined with OR when the token is opened; EnablePrivilege and
      /// DisablePrivilege request only TOKEN_ADJUST_PRIVILEGES and TOKEN_QUERY.
      /// </summary>
      public const int TOKEN_ASSIGN_PRIMARY = 0x00000001;
      public const int TOKEN_DUPLICATE = 0x00000002;
      public const int TOKEN_IMPERSONATE = 0x00000004;
      public const int TOKEN_QUERY = 0x00000008;
      public const int TOKEN_QUERY_SOURCE = 0x00000010;
      public const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
      public const int TOKEN_ADJUST_GROUPS = 0x00000040;
      public const int TOKEN_ADJUST_DEFAULT = 0x00000080;

      /// <summary>
      /// Attribute bits for a LUID_AND_ATTRIBUTES entry. EnablePrivilege sets SE_PRIVILEGE_ENABLED,
      /// while DisablePrivilege leaves Attributes at 0, which AdjustTokenPrivileges treats as
      /// turning the privilege off.
      /// </summary>
      public const UInt32 SE_PRIVILEGE_ENABLED_BY_DEFAULT = 0x00000001;
      public const UInt32 SE_PRIVILEGE_ENABLED = 0x00000002;
      public const UInt32 SE_PRIVILEGE_REMOVED = 0x00000004;
      public const UInt32 SE_PRIVILEGE_USED_FOR_ACCESS = 0x80000000;

      [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        internal struct LUID
      {
        internal UInt32 LowPart;
        internal UInt32 HighPart;
      }

      [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        internal struct LUID_AND_ATTRIBUTES
      {
        internal LUID Luid;
        internal UInt32 Attributes;
      }

      /// <summary>
      /// Holds exactly one privilege inline, so PrivilegeCount must be 1 before the struct is
      /// passed.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        internal struct TOKEN_PRIVILEGE
      {
        internal UInt32 PrivilegeCount;
        internal LUID_AND_ATTRIBUTES Privilege;
      }

      /// <summary>
      /// The public Int32-handle overloads are not the ones used by the methods below, which call
      /// the private IntPtr overloads.
      /// </summary>
      [DllImport("advapi32.dll", CharSet=CharSet.Auto)]
      public static extern Int32 OpenProcessToken( Int32 ProcessHandle, Int32 DesiredAccess, ref Int32 tokenhandle );

      [DllImport("kernel32.dll", CharSet=CharSet.Auto)]
      public static extern Int32 GetCurrentProcess();

      [DllImport("advapi32.dll", CharSet=CharSet.Auto)]
      public static extern Int32 LookupPrivilegeValue( string lpsystemname, string lpname,[MarshalAs(UnmanagedType.Struct)]ref LUID lpLuid );

      [DllImport("advapi32.dll", CharSet=CharSet.Auto)]
      public static extern Int32 AdjustTokenPrivileges( Int32 tokenhandle, Int32 disableprivs, [MarshalAs(UnmanagedType.Struct)] ref TOKEN_PRIVILEGE Newstate, Int32 bufferlength, Int32 PreivousState, Int32 Returnlength );

      [DllImport("advapi32.dll", CharSet=CharSet.Auto)]
      private static extern Int32 OpenProcessToken( IntPtr ProcessHandle, Int32 DesiredAccess, ref IntPtr tokenhandle );

      /// <summary>
      /// EntryPoint maps this name to GetCurrentProcess so it can return IntPtr beside the Int32
      /// version; the value is a pseudo-handle for the calling process.
      /// </summary>
      [DllImport("kernel32.dll", EntryPoint="GetCurrentProcess")]
      private static extern IntPtr GetCurrentProcessHandle();

      [DllImport("advapi32.dll", CharSet=CharSet.Auto)]
      private static extern Int32 AdjustTokenPrivileges( IntPtr tokenhandle, Int32 disableprivs, [MarshalAs(UnmanagedType.Struct)] ref TOKEN_PRIVILEGE Newstate, Int32 bufferlength, IntPtr PreivousState, IntPtr Returnlength );

      /// <summary>
      /// Opens the process token, looks up the LUID for the privilege name, and applies a one-entry
      /// TOKEN_PRIVILEGE with the enabled bit. retVal receives each Win32 result but does not
      /// decide the return value: false comes only from a managed exception.
      /// </summary>
      public static bool EnablePrivilege( string privilege )
      {
        try
        {
          IntPtr tokenhandle = IntPtr.Zero;
          Int32 retVal = 0;

          // declare TOKEN_PRIVILEGE structure for process token
          TOKEN_PRIVILEGE tkp = default(TOKEN_PRIVILEGE);

          // declare LUID for specified privilege
          LUID luidPrivilegeLUID = default(LUID);

          // get token handle
          retVal = OpenProcessToken( GetCurrentProcessHandle(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref tokenhandle );

          // get LUID for specified privilege
          retVal = LookupPrivilegeValue( null, privilege, ref luidPrivilegeLUID );

          // One entry only; the 0 passed as disableprivs below means this entry's state is applied
          // rather than every privilege being removed.
          tkp.PrivilegeCount = 1;
          tkp.Privilege = new LUID_AND_ATTRIBUTES{ Luid = luidPrivilegeLUID, Attributes = SE_PRIVILEGE_ENABLED };

          // adjust privileges
          retVal = AdjustTokenPrivileges( tokenhandle, 0, ref tkp, 1024, IntPtr.Zero, IntPtr.Zero );

          return true;
        }
        catch
        {
          return false;
        }
      }

      /// <summary>
      /// Same sequence and return rule as EnablePrivilege, except that the entry's Attributes stays
      /// 0, so the privilege is switched off.
      /// </summary>
      public static bool DisablePrivilege( string privilege )
      {
        try
        {
          IntPtr tokenhandle = IntPtr.Zero;
          Int32 retVal = 0;

          // declare TOKEN_PRIVILEGE structure for process token
          TOKEN_PRIVILEGE tkp = default(TOKEN_PRIVILEGE);

          // declare LUID for specified privilege
          LUID luidPrivilegeLUID = default(LUID);

          // get token handle
          retVal = OpenProcessToken( GetCurrentProcessHandle(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref tokenhandle );

          // get LUID for specified privilege
          retVal = LookupPrivilegeValue( null, privilege, ref luidPrivilegeLUID );

          tkp.PrivilegeCount = 1;
          tkp.Privilege = new LUID_AND_ATTRIBUTES { Luid = luidPrivilegeLUID };

          // adjust privileges
          retVal = AdjustTokenPrivileges( tokenhandle, 0, ref tkp, 1024, IntPtr.Zero, IntPtr.Zero );

          return true;
        }
        catch
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Compared with the last Win32 error in UpdateSystemTimeZone to choose a log message.
    /// </summary>
    public const Int32 ERROR_ACCESS_DENIED = 5;
    /// <summary>
    /// unchecked lets a hex literal above Int32.MaxValue be stored as its Int32 bit pattern so it
    /// can be compared with the same last-error value.
    /// </summary>
    public const Int32 CORSEC_E_MISSING_STRONGNAME = unchecked((Int32)0x8013141B);

    #endregion

    /// <summary>
    /// The order of steps matters. The logger must exist before GetTimeZoneList logs, and the
    /// arrays that method fills are what later lookups search. Both records then start as the OS's
    /// current zone, and both take their DST flag from the registry.
    /// </summary>
    public TimeZoneHelper()
    {
      _logger = new LoggingHelper("TimeZoneHelper");
      GetTimeZoneList();

      if (bIsWinXP)
      {
        // Windows XP - use regular timezone structs
        TimeZoneInformation currentTZI = new TimeZoneInformation();
        TimeZoneInformation displayTZI = new TimeZoneInformation();
        GetTimeZoneInformation(ref currentTZI);
        GetTimeZoneInformation(ref displayTZI);
        systemTimeZone.TimeZone = currentTZI;
        selectedTimeZone.TimeZone = displayTZI;
      }
      else
      {
        // Windows 7 - use dynamic struct
        DynamicTimeZoneInformation currentTZI = new DynamicTimeZoneInformation();
        DynamicTimeZoneInformation displayTZI = new DynamicTimeZoneInformation();
        GetDynamicTimeZoneInformation(ref currentTZI);
        GetDynamicTimeZoneInformation(ref displayTZI);
        systemTimeZone.DynamicTimeZone = currentTZI;
        selectedTimeZone.DynamicTimeZone = displayTZI;
      }

      // Taken from the registry disable flag, not from whether the zone has transition dates;
      // displayDST holds that second fact.
      systemTimeZone.DSTEnabled = selectedTimeZone.DSTEnabled = CurrentTimeZoneUsesDST();
    }

    /// <summary>
    /// The OS zone as last read; it is refreshed at the end of UpdateSystemTimeZone.
    /// </summary>
    TimeZoneInfo systemTimeZone;
    /// <summary>
    /// The zone and DST choice picked by the caller; only UpdateSystemTimeZone sends it to the OS.
    /// </summary>
    TimeZoneInfo selectedTimeZone;
    /// <summary>
    /// Count of subkeys under the Time Zones key; it bounds every search loop over the parallel
    /// arrays below.
    /// </summary>
    Int32 numTZKeys;
    String[] tzKeyNames;
    String[] tzDisplayNames;
    String[] tzDaylightName;
    String[] tzStandardName;
    /// <summary>
    /// True for a zone whose TZI blob has a nonzero month in both transition dates.
    /// </summary>
    Boolean[] displayDST;
    TZI[] tzi;
    /// <summary>
    /// Set by UpdateTZSelected and UpdateDSTEnabled.
    /// </summary>
    Boolean _dirty = false;

    // Added to TimeZoneInfo for Windows 7 timezones
    // Use the MUI_Std, MUI_Dlt and TZKeyName properties to populate timezone info
    String[] tzMUI_DaylightName;
    /// <summary>
    /// Like tzMUI_DaylightName, these are allocated only when bIsWinXP is false and otherwise stay
    /// null.
    /// </summary>
    String[] tzMUI_StandardName;
    String[] timeZoneKeyName;

    #region Public Methods

    // Convert idx from display to std value when saving...
    public Int32 getTimeZoneStdNameIdx(String TimeZoneStdName)
    {
      // Linear scan that returns the first index whose registry Std name starts with the argument,
      // or -1. Because this is a prefix match, an argument that begins several names returns
      // whichever of them comes first in registry order.
      Int32 timeZoneStdNameIdx = -1;
      for (Int32 ii = 0; ii < numTZKeys; ii++)
      {
        if (tzStandardName[ii].StartsWith(TimeZoneStdName))
        {
          timeZoneStdNameIdx = ii;
          break;
        }
      }

      // A miss is logged as an error and the -1 is still returned; getDisplayedTimeZoneName and
      // TimeZoneAllowsDST test for it.
      if (timeZoneStdNameIdx < 0)
      {
        _logger.LogErr("Error: Invalid timezone display name index. getTimeZoneStdNameIdx({0}) returning idx {1} from {2} tzkeys", TimeZoneStdName, timeZoneStdNameIdx, numTZKeys);
      }
      else
      {
        _logger.LogInfo("getTimeZoneStdNameIdx({0}) returning {1} from {2} tzkeys", TimeZoneStdName, timeZoneStdNameIdx, numTZKeys);
      }

      return timeZoneStdNameIdx;
    }

    public Int32 getTimeZoneDisplayNameIdx(String TimeZoneDisplayName)
    {
      // Same first-prefix scan over tzDisplayNames; it maps the string a user picked back to the
      // shared array index.
      Int32 timeZoneDisplayNameIdx = -1;
      for (Int32 ii = 0; ii < numTZKeys; ii++)
      {
        if (tzDisplayNames[ii].StartsWith(TimeZoneDisplayName))
        {
          timeZoneDisplayNameIdx = ii;
          break;
        }
      }

      if (timeZoneDisplayNameIdx < 0)
      {
        _logger.LogErr("Error: Invalid invalid timezone display name index. getTimeZoneDisplayNameIdx({0}) returning idx {1} from {2} tzkeys", TimeZoneDisplayName, timeZoneDisplayNameIdx, numTZKeys);
      }
      else
      {
        _logger.LogInfo("getTimeZoneDisplayNameIdx({0}) returning {1} from {2} tzkeys", TimeZoneDisplayName, timeZoneDisplayNameIdx, numTZKeys);
      }

      return timeZoneDisplayNameIdx;
    }

    // Convert idx from std name to resource display string when initializing...
    public String getDisplayedTimeZoneName(String TimeZoneStdName)
    {
      // Maps a standard name, such as the one in systemTimeZone, to the display string at the same
      // index, since the arrays are parallel. Returns "???" when nothing matches.
      Int32 timeZoneStdNameIdx = getTimeZoneStdNameIdx(TimeZoneStdName);
      String tzDisplayName = "???";

      // The lower bound rejects the -1 miss; the upper bound holds for any hit because the scan
      // stops at numTZKeys, the array length.
      if (timeZoneStdNameIdx >= 0 && timeZoneStdNameIdx < tzDisplayNames.Length)
      {
        tzDisplayName = tzDisplayNames[timeZoneStdNameIdx];
      }

      _logger.LogInfo("getDisplayedTimeZoneName({0}) returning {1} idx {2} tzDisplayNames.Length {3}", TimeZoneStdName, tzDisplayName, timeZoneStdNameIdx, tzDisplayNames.Length);

      return tzDisplayName;
    }

    /// <summary>
    /// Writes selectedTimeZone to the OS between enabling and disabling SeTimeZonePrivilege, then
    /// writes the registry DST flag and rereads the OS zone into systemTimeZone. The success or
    /// failure is reported only through the log.
    /// </summary>
    private void UpdateSystemTimeZone()
    {
      TokenPrivilegesAccess.EnablePrivilege( "SeTimeZonePrivilege" );

      Boolean isAdj = false;
      Int32 results = 0;
      // Set time zone
      if (bIsWinXP)
      {
        // Windows XP 
        TimeZoneInformation tempTZI = selectedTimeZone.TimeZone;
        isAdj = SetTimeZoneInformation( ref tempTZI );
      }
      else
      {
        // Windows 7
        DynamicTimeZoneInformation tempDynTZI = selectedTimeZone.DynamicTimeZone;
        // On the dynamic path the DST choice also travels inside the struct, inverted because the
        // field disables rather than enables.
        tempDynTZI.DynamicDaylightTimeDisabled = !selectedTimeZone.DSTEnabled;
        isAdj = SetDynamicTimeZoneInformation( ref tempDynTZI );
      }
      // Read straight after the set call; it is consulted only when isAdj is false.
      results = Marshal.GetLastWin32Error();
      TokenPrivilegesAccess.DisablePrivilege( "SeTimeZonePrivilege" );

      if( isAdj )
      {
        _logger.LogDebug("Success, TimeZone Set!");
      }
      else if( results == ERROR_ACCESS_DENIED )
      {
        _logger.LogErr("Error: Access denied... Try running application as administrator.");
      }
      else if( results == CORSEC_E_MISSING_STRONGNAME )
      {
        _logger.LogErr("Error: Application is not signed ... Right click the project > Signing > Check 'Sign the assembly'.");
      }
      else
      {
        _logger.LogErr("Win32Error: " + results + "\n" + "HRESULT: " + Marshal.GetHRForLastWin32Error());
      }

      // Set Daylight savings state.
      RegistryKey sysKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\TimeZoneInformation", true);
      // OpenSubKey returns null only when the key does not exist; without write rights it throws
      // instead.
      if(sysKey != null)
      {
        string regValueName;
        if (bIsWinXP)
        {
          regValueName = "DisableAutoDaylightTimeSet";
        }
        else
        {
          regValueName = "DynamicDaylightTimeDisabled";
        }

        // The registry value is a disable flag, so DSTEnabled true writes 0 and false writes 1;
        // CurrentTimeZoneUsesDST reads it back with the same inversion.
        if(selectedTimeZone.DSTEnabled)
        {
          sysKey.SetValue(regValueName, 0);
        }
        else
        {
          sysKey.SetValue(regValueName, 1);
        }

        sysKey.Close();
      }

      // refresh the display with new tz serving as base
      if (bIsWinXP)
      {
        // Reread from the OS rather than copied from selectedTimeZone, so systemTimeZone shows
        // what the OS actually holds even when the set call failed.
        TimeZoneInformation tempTZI = new TimeZoneInformation();
        GetTimeZoneInformation(ref tempTZI);
        systemTimeZone.TimeZone = tempTZI;
      }
      else
      {
        DynamicTimeZoneInformation tempDynTZI = new DynamicTimeZoneInformation();
        GetDynamicTimeZoneInformation(ref tempDynTZI);
        systemTimeZone.DynamicTimeZone = tempDynTZI;
      }
      // Reads back the registry flag just written above.
      systemTimeZone.DSTEnabled = CurrentTimeZoneUsesDST();

      // DateTime.Now is possibly cached by a previous call.  Clear the cache in this case.
      CultureInfo ci = CultureInfo.CurrentCulture;
      // ClearCachedData also drops the cached local time zone, so later DateTime.Now calls use the
      // new offset.
      ci.ClearCachedData();
    }

    /// <summary>
    /// Sizes every parallel array to the subkey count and fills slot ii from subkey ii, so one
    /// index names a zone across all arrays. A subkey whose values cannot be read is logged and
    /// skipped: its slots stay null, or false in displayDST, while the other zones still load.
    /// </summary>
    public void GetTimeZoneList()
    {
      RegistryKey tzKey = Registry.LocalMachine.OpenSubKey( @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones" );
      if (tzKey != null)
      {
        String[] keyNames = tzKey.GetSubKeyNames();
        Int32 numKeys = tzKey.SubKeyCount;
        numTZKeys = numKeys;
        tzKeyNames = new String[numTZKeys];
        tzDisplayNames = new String[numTZKeys];
        tzDaylightName = new String[numTZKeys];
        tzStandardName = new String[numTZKeys];
        displayDST = new Boolean[numTZKeys];
        tzi = new TZI[numTZKeys];

        // Added for Windows 7 timezones
        if (!bIsWinXP)
        {
          tzMUI_DaylightName = new String[numTZKeys];
          tzMUI_StandardName = new String[numTZKeys];
          timeZoneKeyName = new String[numTZKeys];
        }

        for (Int32 ii = 0; ii < numKeys; ii++)
        {
          RegistryKey tmp = tzKey.OpenSubKey(keyNames[ii]);
          try
          {
            // GetValue returns null for a missing value, so ToString throws and the catch skips
            // the rest of this zone. Display is read before any slot is written, so a zone without
            // it leaves every slot empty.
            String tzDisplayName = tmp.GetValue("Display").ToString();
            tzKeyNames[ii] = keyNames[ii];
            tzDisplayNames[ii] = tzDisplayName;
            tzDaylightName[ii] = tmp.GetValue("Dlt").ToString();
            tzStandardName[ii] = tmp.GetValue("Std").ToString();

            // Added for Windows 7 timezones
            if (!bIsWinXP)
            {
              // MUI_Dlt and MUI_Std hold resource references rather than plain text;
              // UpdateTZSelected puts these into the dynamic struct's name fields.
              tzMUI_DaylightName[ii] = tmp.GetValue("MUI_Dlt").ToString();
              tzMUI_StandardName[ii] = tmp.GetValue("MUI_Std").ToString();
              timeZoneKeyName[ii] = keyNames[ii];
            }

            Byte[] tziBytes = (Byte[])tmp.GetValue("TZI");
            tzi[ii] = new TZI(tziBytes);
            // Month 0 in either date means no transition, so DST is possible only when both are
            // set. For example, StandardDate.Month 11 and DaylightDate.Month 3 give true, while 0
            // and 0 give false.
            displayDST[ii] = tzi[ii].DaylightDate.Month == 0 || tzi[ii].StandardDate.Month == 0 ? false : true;
          }
          catch(Exception x)
          {
            _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - {0}", x.ToString());
          }
          finally
          {
            // In finally so each subkey handle is released even when a value is missing.
            tmp.Close();
          }
        }

        // An empty key leaves every array at length 0, so all later lookups miss.
        if (numKeys == 0)
        {
          _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - No sub keys in registry.");
        }
      }
      else
      {
        _logger.LogErr("FormSetupTimeZoneController.GetTimeZoneList - No Time Zones key in registry.");
      }
      tzKey.Close();
    }

    /// <summary>
    /// Returns the display string for the current time zone from the windows registry.
    /// </summary>
    /// <returns>The string for the current timezone.</returns>
    public virtual String GetCurrentTimeZone()
    {
      // Turns the OS zone's standard name into a display string through a prefix search of the
      // registry Std values; the struct read depends on bIsWinXP because only that one was filled.
      String currentTZ = String.Empty;
      if (bIsWinXP)
      {
        currentTZ = getDisplayedTimeZoneName(systemTimeZone.TimeZone.StandardName);
      }
      else
      {
        currentTZ = getDisplayedTimeZoneName(systemTimeZone.DynamicTimeZone.StandardName);
      }
      return currentTZ;
    }

    /// <summary>
    /// Returns true if the current timezone is configured in the registry to use DST.
    /// </summary>
    /// <returns>True or false.</returns>
    public virtual Boolean CurrentTimeZoneUsesDST()
    {
      // Inverts the disable flag: 1 means DST is off and any other number means on. A missing key
      // or value, or a non-integer value, throws inside the try and is treated as DST on.
      RegistryKey rkRootKey = Registry.LocalMachine.OpenSubKey( @"SYSTEM\CurrentControlSet\Control\TimeZoneInformation" );
      try
      {
        Int32 test;
        if (bIsWinXP)
        {
          test = (Int32)rkRootKey.GetValue( "DisableAutoDaylightTimeSet" );
        }
        else
        {
          test = (Int32)rkRootKey.GetValue("DynamicDaylightTimeDisabled");
        }
        return test == 1 ? false : true;
      }
      catch
      {
        return true;
      }
    }

    /// <summary>
    /// Returns true if the configured time zone can utilize DST.
    /// </summary>
    /// <param name="tz">Time zone string.</param>
    /// <returns>True or false.</returns>
    public virtual Boolean TimeZoneAllowsDST(String tz)
    {
      // Reports whether the zone has transition dates, regardless of whether DST is switched on.
      // An unknown name gives -1, and && stops before indexing, so the result is false.
      Int32 tzIdx = getTimeZoneDisplayNameIdx(tz);
      return 0 <= tzIdx && displayDST[tzIdx];
    }

    /// <summary>
    /// Update the time zone object to the user selected time zone.
    /// </summary>
    /// <param name="tz"></param>
    /// <param name="DSTChecked"></param>
    public virtual void UpdateTZSelected(String tz, Boolean DSTChecked)
    {
      // tz must match a loaded display name, because the index is used directly and -1 would make
      // tzi[-1] throw IndexOutOfRangeException. The registry TZI of that zone is copied into
      // selectedTimeZone along with its names and the DST choice; nothing reaches the OS until
      // UpdateSystemTimeZone runs.
      Int32 tzi_Idx = getTimeZoneDisplayNameIdx(tz);

      if (bIsWinXP)
      {
        // Assigning through the field changes selectedTimeZone in place; copying the struct into a
        // local first would leave the field untouched, since these are value types.
        selectedTimeZone.TimeZone.Bias = tzi[tzi_Idx].Bias;
        selectedTimeZone.TimeZone.StandardBias = tzi[tzi_Idx].StandardBias;
        selectedTimeZone.TimeZone.StandardDate.Day = tzi[tzi_Idx].StandardDate.Day;
        selectedTimeZone.TimeZone.StandardDate.DayOfWeek = tzi[tzi_Idx].StandardDate.DayOfWeek;
        selectedTimeZone.TimeZone.StandardDate.Hour = tzi[tzi_Idx].StandardDate.Hour;
        selectedTimeZone.TimeZone.StandardDate.Milliseconds = tzi[tzi_Idx].StandardDate.Milliseconds;
        selectedTimeZone.TimeZone.StandardDate.Minute = tzi[tzi_Idx].StandardDate.Minute;
        selectedTimeZone.TimeZone.StandardDate.Month = tzi[tzi_Idx].StandardDate.Month;
        selectedTimeZone.TimeZone.StandardDate.Second = tzi[tzi_Idx].StandardDate.Second;
        selectedTimeZone.TimeZone.StandardDate.Year = tzi[tzi_Idx].StandardDate.Year;
        // The plain path takes its names from the Std and Dlt strings.
        selectedTimeZone.TimeZone.StandardName = tzStandardName[tzi_Idx];
        selectedTimeZone.TimeZone.DaylightBias = tzi[tzi_Idx].DaylightBias;
        selectedTimeZone.TimeZone.DaylightDate.Day = tzi[tzi_Idx].DaylightDate.Day;
        selectedTimeZone.TimeZone.DaylightDate.DayOfWeek = tzi[tzi_Idx].DaylightDate.DayOfWeek;
        selectedTimeZone.TimeZone.DaylightDate.Hour = tzi[tzi_Idx].DaylightDate.Hour;
        selectedTimeZone.TimeZone.DaylightDate.Milliseconds = tzi[tzi_Idx].DaylightDate.Milliseconds;
        selectedTimeZone.TimeZone.DaylightDate.Minute = tzi[tzi_Idx].DaylightDate.Minute;
        selectedTimeZone.TimeZone.DaylightDate.Month = tzi[tzi_Idx].DaylightDate.Month;
        selectedTimeZone.TimeZone.DaylightDate.Second = tzi[tzi_Idx].DaylightDate.Second;
        selectedTimeZone.TimeZone.DaylightDate.Year = tzi[tzi_Idx].DaylightDate.Year;
        selectedTimeZone.TimeZone.DaylightName = tzDaylightName[tzi_Idx];
        selectedTimeZone.DSTEnabled = DSTChecked;
      }
      else
      {
        // Updated for Windows 7 timezones
        selectedTimeZone.DynamicTimeZone.Bias = tzi[tzi_Idx].Bias;
        selectedTimeZone.DynamicTimeZone.StandardBias = tzi[tzi_Idx].StandardBias;
        selectedTimeZone.DynamicTimeZone.StandardDate.Day = tzi[tzi_Idx].StandardDate.Day;
        selectedTimeZone.DynamicTimeZone.StandardDate.DayOfWeek = tzi[tzi_Idx].StandardDate.DayOfWeek;
        selectedTimeZone.DynamicTimeZone.StandardDate.Hour = tzi[tzi_Idx].StandardDate.Hour;
        selectedTimeZone.DynamicTimeZone.StandardDate.Milliseconds = tzi[tzi_Idx].StandardDate.Milliseconds;
        selectedTimeZone.DynamicTimeZone.StandardDate.Minute = tzi[tzi_Idx].StandardDate.Minute;
        selectedTimeZone.DynamicTimeZone.StandardDate.Month = tzi[tzi_Idx].StandardDate.Month;
        selectedTimeZone.DynamicTimeZone.StandardDate.Second = tzi[tzi_Idx].StandardDate.Second;
        selectedTimeZone.DynamicTimeZone.StandardDate.Year = tzi[tzi_Idx].StandardDate.Year;
        // The dynamic path takes its names from the MUI values instead.
        selectedTimeZone.DynamicTimeZone.StandardName = tzMUI_StandardName[tzi_Idx];
        selectedTimeZone.DynamicTimeZone.DaylightBias = tzi[tzi_Idx].DaylightBias;
        selectedTimeZone.DynamicTimeZone.DaylightDate.Day = tzi[tzi_Idx].DaylightDate.Day;
        selectedTimeZone.DynamicTimeZone.DaylightDate.DayOfWeek = tzi[tzi_Idx].DaylightDate.DayOfWeek;
        selectedTimeZone.DynamicTimeZone.DaylightDate.Hour = tzi[tzi_Idx].DaylightDate.Hour;
        selectedTimeZone.DynamicTimeZone.DaylightDate.Milliseconds = tzi[tzi_Idx].DaylightDate.Milliseconds;
        selectedTimeZone.DynamicTimeZone.DaylightDate.Minute = tzi[tzi_Idx].DaylightDate.Minute;
        selectedTimeZone.DynamicTimeZone.DaylightDate.Month = tzi[tzi_Idx].DaylightDate.Month;
        selectedTimeZone.DynamicTimeZone.DaylightDate.Second = tzi[tzi_Idx].DaylightDate.Second;
        selectedTimeZone.DynamicTimeZone.DaylightDate.Year = tzi[tzi_Idx].DaylightDate.Year;
        selectedTimeZone.DynamicTimeZone.DaylightName = tzMUI_DaylightName[tzi_Idx];
        // Only the dynamic struct carries the registry subkey name, which identifies the zone to
        // the OS.
        selectedTimeZone.DynamicTimeZone.TimeZoneKeyName = timeZoneKeyName[tzi_Idx];
        selectedTimeZone.DSTEnabled = DSTChecked;
      }
      // Marks that selectedTimeZone now differs from what was loaded.
      _dirty = true;
    }

    /// <summary>
    /// Update the DST status.
    /// </summary>
    /// <param name="DSTChecked">True or false.</param>
    public virtual void UpdateDSTEnabled(Boolean DSTChecked)
    {
      // Changes only the DST choice and keeps the selected zone. UpdateSystemTimeZone applies it
      // through the registry flag and, on the dynamic path, also through
      // DynamicDaylightTimeDisabled.
      _dirty = true;
      selectedTimeZone.DSTEnabled = DSTChecked;
    }
    #endregion
  }
}
