/*
 * Loads device configuration from the DeviceHelper config store into per-instance hashtables, then
 * answers questions about devices: which are available, which enablers and shared devices they map
 * to, which help table applies and which scanner model is attached. Availability queries expand
 * set names recursively into device names, route aggregate names to a check on their children, and
 * run each remaining device through a user-mode check and then a health check. Health and
 * availability results go into static dictionaries shared by every instance, each entry stamped
 * with the time it was stored and reused for DurationCacheValid seconds. The constructor must
 * finish LoadConfigurationData before any availability call, because that is where the static
 * caches are created. Helpers for condition evaluation, DVD product eligibility, per-device
 * multi-status flags and capture-drive listings read the same config and enabler state.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PrintScanner;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.EnablerManagement;
using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.AppObjects
{
    public class DeviceHelper
    {
        /// <summary>
        /// Process-wide device manager singleton; used for health lookups and for listing devices
        /// that are not enabled.
        /// </summary>
        private Velneto.RetailPlatform.DeviceManager.DeviceManager _deviceManager;
        /// <summary>
        /// Logger created with DATA_STORE as its name; every failure in this class is logged
        /// through it rather than rethrown.
        /// </summary>
        private LoggingHelper _eventLogger;

        /// <summary>
        /// Maps a set name to the comma-split member names from config; members may themselves be
        /// set names, which GetDeviceNames expands recursively.
        /// </summary>
        private Hashtable _deviceSets = new Hashtable();
        /// <summary>
        /// Maps an aggregate name to its child names; an aggregate counts as available when at
        /// least one child is available.
        /// </summary>
        private Hashtable _deviceAggregates = new Hashtable();
        /// <summary>
        /// Maps a device name to the user mode name that must be on before the device is
        /// health-checked; a missing or empty entry means no user mode applies.
        /// </summary>
        private Hashtable _userModes = new Hashtable();
        /// <summary>
        /// Trimmed device names read from one comma-separated config value; searched by exact match
        /// in SupportsSkipToThumbs.
        /// </summary>
        private string[] _skipToThumbsDevices;
        /// <summary>
        /// Trimmed device names read from one comma-separated config value; searched by exact match
        /// in ExcludeDeviceFromHC.
        /// </summary>
        private string[] _excludeFromHealthChecks;
        /// <summary>
        /// Maps a device name to the enabler name passed to EnablerManager when enabling the device
        /// or resolving its destination.
        /// </summary>
        private Hashtable _deviceEnablers = new Hashtable();
        /// <summary>
        /// Maps a device name, or a device name with a "_CASHEW" suffix, to a help table name.
        /// </summary>
        private Hashtable _dbTables = new Hashtable();
        /// <summary>
        /// Maps a device name to one or more shared device names (comma-separated); consulted
        /// before the enabler destination in both shared-device lookups.
        /// </summary>
        private Hashtable _sharedDeviceNames = new Hashtable();

        // constant Tag Key for the required enabler key
        private const string RequiredEnablerTag = "RequiredEnabler";
        /// <summary>
        /// These tags are compared with the value names found under the conditions path in
        /// EvaluateConditions; the two autoloader names are enabler names passed to
        /// EnablerManager.IsDeviceEnabled.
        /// </summary>
        private const string NotEnabledTag = "NotEnabled";
        private const string CDsInDispenserTag = "CDsInDispenser";
        private const string DVDsInDispenserTag = "DVDsInDispenser";
        private const string ArchiveDVDsInDispenserTag = "ArchiveDVDsInDispenser";
        public const string ConditionsTag = "Conditions";
        private const string CDAutoloader = "CDAutoloader";
        private const string DVDAutoloader = "DVDAutoloader";

        /// <summary>
        /// Root config key; each loader reads the value names under DATA_STORE\subkey\ and stores
        /// one table entry per value name.
        /// </summary>
        private const string DATA_STORE = "DeviceHelper";
        private const string USER_MODES = "Usermodes";
        private const string DEVICE_SETS = "DeviceSets";
        private const string SKIP_TO_THUMBS = "DeviceSupportsSkipToThumbs";
        private const string AGGREGATE_DEVICES = "AggregateDevice";
        private const string HC_EXCLUDE = "ExcludeFromHealthChecks";
        private const string ENABLERS = "Enablers";
        private const string DBTABLES = "DBTables";
        private const string SHARED_DEVICE_MAP = "SharedDeviceMap";
        /// <summary>
        /// Config path holding one boolean value per device name, read and written by the
        /// multi-status methods.
        /// </summary>
        private const string DEVICE_MULTI_STATUS_CONFIGSET = "DeviceHelperMultiStatus\\Status";

        // used for Firmware Management API
        private const string ST_PS5 = "PS5";
        /// <summary>
        /// Scanner type tags are matched as substrings of the scanner's kiosk ID by GotScanner.
        /// </summary>
        private const string ST_PS6 = "PS6";
        private const string ST_PS7 = "PS7";
        private const string ST_PS8 = "PS8";
        private const string ST_PS9 = "PS9";
        private const string ST_PS10 = "PS10";
        private const string ST_PS11 = "PS11";
		private const string ST_PS12 = "PS12";

        // variables for cached of the DeviceHealthy call and DeviceAvailable call. 
        // cached valid duration
        static private int DurationCacheValid { get; set; }

        // cached DeviceHealthy call
        static private Dictionary<string, bool> CachedHealthResult { get; set; }
        /// <summary>
        /// Health cache keyed by device name: the last result and when it was stored.
        /// </summary>
        static private Dictionary<string, DateTime> CachedHealthTime { get; set; }

        // cached DeviceAvailable call
        static private Dictionary<string, string[]> CachedDeviceAvailable { get; set; }
        /// <summary>
        /// Availability cache keyed by the filter entry as given (a device, set or aggregate name),
        /// holding the devices found available for it and when.
        /// </summary>
        static private Dictionary<string, DateTime> CachedDeviceAvailableTime { get; set; }

        /// <summary>
        /// Each construction reloads the config tables for this instance; the static caches are
        /// only created on the first construction that reaches that step.
        /// </summary>
        public DeviceHelper()
        {
            _deviceManager = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance;
            _eventLogger = new LoggingHelper(DATA_STORE);

            LoadConfigurationData();
        }

        /// <summary>
        /// Checks if the passed in device(s) and/or device set(s) are available.  This function essentially
        /// uses a logical AND operator on the available devices.
        /// </summary>
        /// <param name="deviceIdentifier">device name(s) and/or device set name(s)</param>
        public string[] DeviceAvailable(string deviceIdentifier, string[] deviceFilter)
        {
            // Without a filter the identifier alone is checked through the OR overload, so it is
            // cached under its own name.
            if (deviceFilter == null)
                return DeviceAvailable(new string[1] { deviceIdentifier });
            ArrayList availableDevices = new ArrayList();
            try
            {
                string[] deviceNames = this.GetDeviceNames(deviceIdentifier);
                string[] deviceFilterNames = this.GetDeviceNames(deviceFilter);
                ArrayList devicesToCheck = new ArrayList();
                foreach (string str in deviceNames)
                {
                    // Array.IndexOf is an exact, case-sensitive match, so a name that differs only
                    // by case or spacing is dropped.
                    if (System.Array.IndexOf(deviceFilterNames, str) >= 0)
                        devicesToCheck.Add(str);
                }
                // The check list holds plain device names, so each one becomes its own cache key
                // in the OR overload.
                availableDevices.AddRange(DeviceAvailable((string[])devicesToCheck.ToArray(typeof(string))));
            }
            catch (Exception ex)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, ex.ToString());
            }
            return (string[])availableDevices.ToArray(typeof(string));
        }

        /// <summary>
        /// Checks if the passed in device(s) and/or device set(s) are available.  This function essentially
        /// uses a logical OR operator on the available devices.
        /// </summary>
        /// <param name="deviceFilter">device name(s) and/or device set name(s)</param>
        public string[] DeviceAvailable(string[] deviceFilter)
        {
            // return cache data directly if it is valid
            if (deviceFilter != null && deviceFilter.Length == 1 && CachedDeviceAvailable.ContainsKey(deviceFilter[0]))
            {
                DateTime tmNow = DateTime.Now;
                TimeSpan time = tmNow.Subtract( CachedDeviceAvailableTime[deviceFilter[0]]);
                if (time.TotalSeconds <= DurationCacheValid)
                {
                    return CachedDeviceAvailable[deviceFilter[0]];
                }
            }

            ArrayList availableDevices = new ArrayList();
            StringBuilder unAvailableDevices = new StringBuilder();
            StringBuilder disabledDevices = new StringBuilder();
            StringBuilder deviceNotFound = new StringBuilder();
            try
            {
                // Per-entry loop; each entry is cached separately so that later multi-entry calls
                // can reuse it.
                foreach (string aDeviceFilter in deviceFilter)
                {
                    // return cache data directly if cache is valid
                    if ( aDeviceFilter != null && CachedDeviceAvailable.ContainsKey(aDeviceFilter))
                    {
                        if ( (DateTime.Now.Subtract(CachedDeviceAvailableTime[aDeviceFilter])).TotalSeconds <= DurationCacheValid)
                        {
                            availableDevices.AddRange(CachedDeviceAvailable[aDeviceFilter]);
                            continue;
                        }
                    }
                    ArrayList deviceAvailable = new ArrayList();
                    // A name that is not a set comes back as a one-element array, so plain device
                    // names, aggregate names and unknown names all take the same path.
                    string[] deviceNames = this.GetDeviceNames(aDeviceFilter);
                    foreach (string deviceName in deviceNames)
                    {
                        // Aggregates skip the user-mode and health checks; AggregateAvailable
                        // calls this method recursively on the children, which caches each child
                        // under its own name.
                        if (IsAggregateDevice(deviceName))
                        {
                            if (AggregateAvailable(deviceName))
                                deviceAvailable.Add(deviceName);
                        }
                        else
                        {
                            // Any exception from the user-mode or health check, such as a null
                            // name reaching the Hashtable indexer, puts the name in the not-found
                            // log list instead of stopping the loop.
                            try
                            {
                                // User mode is checked first, so a device whose user mode is off
                                // is never health-checked and leaves the health cache untouched.
                                if (isUserModeEnabled(deviceName))
                                {
                                    if (isDeviceHealthy(deviceName))
                                    {
                                        deviceAvailable.Add(deviceName);
                                    }
                                    else
                                    {
                                        unAvailableDevices.Append(deviceName);
                                        unAvailableDevices.Append(" ");
                                    }
                                }
                                else
                                {
                                    disabledDevices.Append(deviceName);
                                    disabledDevices.Append(" ");
                                }
                            }
                            catch (Exception)
                            {
                                deviceNotFound.Append(deviceName);
                                deviceNotFound.Append(" ");
                            }
                        }
                    }
                    availableDevices.AddRange(deviceAvailable);
                    // updates cached data and time
                    CachedDeviceAvailable[aDeviceFilter] = (string[])deviceAvailable.ToArray(typeof(string));
                    CachedDeviceAvailableTime[aDeviceFilter] = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, ex.ToString());
            }

            // Each list was built with a trailing space per name; a prefix is inserted and the
            // list is logged at info level, giving at most three log lines per call.
            if (unAvailableDevices.Length > 0)
            {
                unAvailableDevices.Insert(0, "DeviceAvailable: Device(s) not available: ");
                _eventLogger.LogInfo(unAvailableDevices.ToString());
            }
            if (disabledDevices.Length > 0)
            {
                disabledDevices.Insert(0, "DeviceAvailable: Device(s) not enabled: ");
                _eventLogger.LogInfo(disabledDevices.ToString());
            }
            if (deviceNotFound.Length > 0)
            {
                deviceNotFound.Insert(0, "DeviceAvailable: Device(s) not found: ");
                _eventLogger.LogInfo(deviceNotFound.ToString());
            }

            // returns result and updates cached result and time
            {
                string[] devices = (string[])availableDevices.ToArray(typeof(string));
                if (deviceFilter != null && deviceFilter.Length == 1)
                {
                    CachedDeviceAvailable[deviceFilter[0]] = devices;
                    CachedDeviceAvailableTime[deviceFilter[0]] = DateTime.Now;
                }
                return devices;
            }
        }

        /// <summary>
        /// Each device the manager lists as not enabled is examined; only devices that implement
        /// IVirtualDeviceAmAvailable and report isReady get their configured enabler switched on. A
        /// non-null XmlDocument from EnableThis is treated as the error report. An exception for
        /// one device is logged at debug level and the loop moves on to the next device.
        /// </summary>
        public void EnableVirtualDevices()
        {
            foreach (string deviceName in this._deviceManager.DeviceNamesNotEnabled)
            {
                try
                {
                    IDevice device = DeviceManager.Instance.GetDeviceNotEnabled(deviceName);
                    if (device != null && device is IVirtualDeviceAmAvailable)
                    {
                        IVirtualDeviceAmAvailable virtualDevice = device as IVirtualDeviceAmAvailable;
                        if (virtualDevice.isReady())
                        {
                            string enablerToUse = GetDeviceEnabler(deviceName);
                            XmlDocument result = EnablerManager.EnableThis(enablerToUse);
                            if (result != null)
                            {
                                _eventLogger.LogErr("Failed to enable {0} with the following errors: /n{1}", enablerToUse, result.ToString());
                            }
                            else
                            {
                                _eventLogger.LogInfo(string.Format("Enabled {0} successfully", enablerToUse));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _eventLogger.LogDebug(string.Format("A problem occurred enabling {0} : {1}", deviceName, ex.ToString()));
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any listed device name appears in the expansion of any named
        /// set. Set names are split on commas but not trimmed, and a name that is not a set expands
        /// to itself. So with devices ["X"] and sets "X", the result is true even though X is not a
        /// set. Null or empty inputs return false without any lookups.
        /// </summary>
        public bool AnyDeviceInDeviceSets(List<string> listOfDeviceNames, string commaSeparatedListOfDeviceSetNames)
        {
            if (listOfDeviceNames == null || listOfDeviceNames.Count == 0 || string.IsNullOrEmpty(commaSeparatedListOfDeviceSetNames))
                return false;

            string[] deviceSetArray = commaSeparatedListOfDeviceSetNames.Split(',');
            foreach (string deviceSetName in deviceSetArray)
            {
                List<string> devicesInSet = new List<string>(GetDeviceNames(deviceSetName));
                if( devicesInSet != null && devicesInSet.Count > 0 )
                {
                    foreach (string deviceName in listOfDeviceNames)
                    {
                        if (devicesInSet.Contains(deviceName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
         }

        /// <summary>
        /// Exact, case-sensitive match against the trimmed config list.
        /// </summary>
        public bool SupportsSkipToThumbs(string deviceName)
        {
            bool supports = false;
            if (this._skipToThumbsDevices != null)
            {
                if (System.Array.IndexOf( this._skipToThumbsDevices, deviceName) != -1 )
                {
                    supports = true;
                }
            }
            return supports;
        }

        /// <summary>
        /// A null name counts as excluded; any other name is excluded only when it matches an entry
        /// in the trimmed config list exactly.
        /// </summary>
        public bool ExcludeDeviceFromHC(string deviceName)
        {
            bool exclude = false;
            if (deviceName == null)
            {
                exclude = true;
            }
            else if (_excludeFromHealthChecks != null)
            {
                if (System.Array.IndexOf(_excludeFromHealthChecks, deviceName) != -1)
                {
                    exclude = true;
                }
            }
            return exclude;
        }

        /// <summary>
        /// Returns null for a null or empty name, and for any name without a mapping, since the
        /// Hashtable indexer yields null for a missing key.
        /// </summary>
        public string GetDeviceEnabler(string deviceName)
        {
            if (deviceName == null || deviceName.Length == 0 || this._deviceEnablers == null)
            {
                return null;
            }

            return (string)this._deviceEnablers[deviceName];
        }

        /// <summary>
        /// The explicit map takes priority and its value is returned unchanged, commas included.
        /// Otherwise the device's enabler destination is used, cut at the first comma. For example,
        /// "PrinterA,PrinterB" gives "PrinterA". Because the check is IndexOf(',') &gt; 0, a
        /// destination that starts with a comma is left whole. Returns null when neither source
        /// yields a value.
        /// </summary>
        public string GetSharedDeviceNameForDevice(string deviceName)
        {
            string sharedDeviceName = null;

            if (deviceName != null && deviceName.Length > 0)
            {
                if (this._sharedDeviceNames.ContainsKey(deviceName))
                {
                    sharedDeviceName = (string)this._sharedDeviceNames[deviceName];
                }
                else
                {
                    string enablerName = this.GetDeviceEnabler(deviceName);
                    if (enablerName != null)
                    {
                        sharedDeviceName = EnablerManager.GetDestinationByEnabler(enablerName);
                        if (sharedDeviceName != null && sharedDeviceName.IndexOf(',') > 0)
                        {
                            sharedDeviceName = sharedDeviceName.Substring(0, sharedDeviceName.IndexOf(','));
                        }
                    }
                }
            }

            return sharedDeviceName;
        }

        /// <summary>
        /// Takes the same value as GetSharedDeviceNameForDevice but splits every comma-separated
        /// entry into the result without trimming it. A value whose first comma is at position 0 is
        /// kept as one entry. Returns an empty array, never null, when no name or value is found.
        /// </summary>
        public string[] GetAllSharedDeviceNamesForDevice(string deviceName)
        {
            List<string> ret = new List<string>();
            string sharedDeviceNames = null;

            if (deviceName != null && deviceName.Length > 0)
            {
                if (this._sharedDeviceNames.ContainsKey(deviceName))
                {
                    sharedDeviceNames = (string)this._sharedDeviceNames[deviceName];
                }
                else
                {
                    string enablerName = this.GetDeviceEnabler(deviceName);
                    if (enablerName != null)
                    {
                        sharedDeviceNames = EnablerManager.GetDestinationByEnabler(enablerName);
                    }
                }

                if (sharedDeviceNames != null)
                {
                    if (sharedDeviceNames.IndexOf(',') > 0)
                    {
                        ret.AddRange(sharedDeviceNames.Split(new char[] { ',' }));
                    }
                    else
                    {
                        ret.Add(sharedDeviceNames);
                    }
                }
            }

            return ret.ToArray();
        }

        /// <summary>
        /// On a Cashew system a "&lt;device&gt;_CASHEW" entry wins. For example, "Scanner" with
        /// both "Scanner_CASHEW" and "Scanner" configured returns the first one on Cashew and the
        /// second elsewhere. Null is returned when neither key exists.
        /// </summary>
        public string GetHelpDBTable(string deviceName)
        {
            string helpTable = null;

            if (deviceName == null || deviceName.Length == 0 || this._dbTables == null)
            {
                return null;
            }

            // on cashew we look for device_CASHEW in the list of tables first
            if (Sysver.IsCashew && this._dbTables.ContainsKey(deviceName + "_CASHEW"))
            {
                helpTable = (string)this._dbTables[deviceName + "_CASHEW"];
            }
            else if (this._dbTables.ContainsKey(deviceName))
            {
                helpTable = (string)this._dbTables[deviceName];
            }

            return helpTable;
        }
        #region Firmware Management API
        /// <summary>
        /// Tries the tags in the order PS12, PS11, PS10, PS5 through PS9 and returns the first
        /// whose substring is in the scanner ID. Each test fetches the device and its ID again, so
        /// up to eight lookups are made. Null means no tag matched or the scanner could not be
        /// queried.
        /// </summary>
        public string GetScannerType()
        {
            if (PS12Scanner())
                return ST_PS12;

            if (PS11Scanner())
                return ST_PS11;

            if (PS10Scanner())
                return ST_PS10;

            if (PS5Scanner())
                return ST_PS5;

            if (PS6Scanner())
                return ST_PS6;

            if (PS7Scanner())
                return ST_PS7;

            if (PS8Scanner())
                return ST_PS8;

            if (PS9Scanner())
                return ST_PS9;

            // error!  If we get here, we had problems trying to determine the type of scanner we have!
            return null;
        }

        public bool PS12Scanner()
        {
            return GotScanner(ST_PS12);
        }

        public bool PS11Scanner()
        {
            return GotScanner(ST_PS11);
        }

        public bool PS10Scanner()
        {
            return GotScanner(ST_PS10);
        }

        public bool PS5Scanner()
        {
            return GotScanner(ST_PS5);
        }

        public bool PS6Scanner()
        {
            return GotScanner(ST_PS6);
        }

        public bool PS7Scanner()
        {
            return GotScanner(ST_PS7);
        }

        public bool PS8Scanner()
        {
            return GotScanner(ST_PS8);
        }

        public bool PS9Scanner()
        {
            return GotScanner(ST_PS9);
        }
        #endregion

        /// <summary>
        /// Setting false only writes when a value already exists. An absent value and false
        /// therefore read the same through GetDeviceMultiStatus, and no false entries are created
        /// for devices that never had one.
        /// </summary>
        public void SetDeviceMultiStatus(string dev, bool newStatus)
        {
            if (!newStatus && !Cfg.ValueExists(DEVICE_MULTI_STATUS_CONFIGSET, dev))
                return;

            Cfg.SetBool(DEVICE_MULTI_STATUS_CONFIGSET, dev, newStatus);
        }

        /// <summary>
        /// Returns false when the device has no value under the multi-status path.
        /// </summary>
        public bool GetDeviceMultiStatus(string dev)
        {
            bool ret = false;
            if (Cfg.ValueExists(DEVICE_MULTI_STATUS_CONFIGSET, dev))
            {
                ret = Cfg.GetBool(DEVICE_MULTI_STATUS_CONFIGSET, dev);
            }

            return ret;
        }
        /// <summary>
        /// On failure the fixed message text is returned rather than null, so callers always get a
        /// string and must tell the two cases apart by its content.
        /// </summary>
        public string GetDeviceInformation()
        {
            string deviceInformation = null;
            try
            {
                DeviceInformation deviceInfo = new DeviceInformation();
                deviceInfo.Refresh();
                deviceInformation = deviceInfo.GenerateDeviceInformation();
            }
            catch (Exception ex)
            {
                deviceInformation = "The call to DeviceHelper::GetDeviceInformation failed. ";
                _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, deviceInformation + ex.ToString());
            }

            return deviceInformation;
        }

        /// <summary>
        /// This routine returns simple path and filename information by using a DirectoryInfo object.
        /// This routine will not test for a valid folder path or file path.
        /// </summary>
        /// <param name="mDevice"></param>
        /// <returns></returns>
        public StringBuilder DirListing(ICaptureDevice mDevice)
        {
            StringBuilder result = new StringBuilder();

            IFileCaptureDevice imageSource = mDevice as IFileCaptureDevice;
            if (imageSource != null)
            {
                try
                {
                    string[] scanDriveParts = imageSource.InputDrives.Trim().Split(';');  // put the string on the stack in case it was refreshed.
                    foreach (string driveLetter in scanDriveParts)
                    {
                        if (driveLetter != null && !driveLetter.Equals(""))
                        {
                            DirectoryInfo drive = new DirectoryInfo(driveLetter + ":");
                            result.Append(DirListing(drive));
                        }
                    }
                }
                catch( Exception ex )
                {
                    _eventLogger.LogWarn( "DirListing: {0}", ex.ToString() );
                }
            }
            return result;
        }


        /// <summary>
        /// Evaluates the conditions set up for the cfgkey and dest
        /// </summary>
        /// <param name="cfgkey"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        public static bool EvaluateConditions(string cfgkey, string dest)
        {
            bool retVal = true;

            string destPath = ConfigUtil.MakePath(cfgkey, dest);
            string[] valueNames = Cfg.GetValueNames(destPath);
            if (valueNames != null && valueNames.Length > 0)
            {
                // if retVal equals false, we can stop evaluating as a previous condition has failed
                for (int i = 0; retVal && i < valueNames.Length; i++)
                {
                    switch (valueNames[i])
                    {
                        case RequiredEnablerTag:
                            {
                                // Checks to see if the specified enabler is enabled.
                                string requiredEnabler = Cfg.GetString(destPath, valueNames[i]);

                                // pass EvaluateConditions if the enabler is enabled, otherwise fail EvaluateConditions
                                if (!EnablerManager.IsDeviceEnabled(requiredEnabler))
                                {
                                    retVal = false;
                                }
                                break;
                            }

                        case NotEnabledTag:
                            {
                                // Checks to see if the specified enabler is not enabled
                                string requiredEnabler = Cfg.GetString(destPath, valueNames[i]);

                                // fail EvaluateConditions if the enabler is enabled, otherwise pass EvaluateConditions
                                if (EnablerManager.IsDeviceEnabled(requiredEnabler))
                                {
                                    retVal = false;
                                }
                                break;
                            }

                        // Both dispenser tags start from false. CDs pass when the CD autoloader is
                        // enabled, or when the DVD autoloader is enabled and its media type is
                        // "CD". DVDs pass only when the DVD autoloader is enabled and its media
                        // type is "DVD".
                        case CDsInDispenserTag: // FALL-THROUGH
                        case DVDsInDispenserTag:
                            {
                                // initialize retVal to false, we may or may not set it to true
                                retVal = false;

                                if (valueNames[i].Equals(CDsInDispenserTag))
                                {
                                    if (EnablerManager.IsDeviceEnabled(CDAutoloader))
                                    {
                                        retVal = true;
                                    }
                                    else if (EnablerManager.IsDeviceEnabled(DVDAutoloader))
                                    {
                                        DVDDispenserHelper dd = new DVDDispenserHelper();
                                        retVal = dd.MediaType == "CD";
                                    }
                                }
                                else // must be the DVDsInDispenserTag
                                {
                                    if (EnablerManager.IsDeviceEnabled(DVDAutoloader))
                                    {
                                        DVDDispenserHelper dd = new DVDDispenserHelper();
                                        retVal = dd.MediaType == "DVD";
                                    }
                                }
                                break;
                            }

                        // Passes only when the DVD autoloader enabler is on and the dispenser
                        // reports media type "ArchiveDVD".
                        case ArchiveDVDsInDispenserTag:
                            {
                                // initialize retVal to false, we may or may not set it to true
                                retVal = false;

                                // check to see that the DVDAutoloader is loaded
                                if (EnablerManager.IsDeviceEnabled(DVDAutoloader))
                                {
                                    DVDDispenserHelper dd = new DVDDispenserHelper();
                                    retVal = dd.MediaType == "ArchiveDVD";
                                }
                                break;
                            }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Uses "make-dvd" as the menu item name.
        /// </summary>
        public bool CanMakeDVDProductInternal(State uiState)
        {
            return CanMakeDVDProductInternal(uiState, "make-dvd");
        }

        /// <summary>
        /// The menu item named by dvdAppName must be Available, and when the multiple-service-level
        /// user mode is on, levels above 1 pick a suffixed item. For example, service-type 3 gives
        /// "make-dvd-btc3". Convert.ToInt32 of a null state value gives 0, so the plain name is
        /// kept. When IsModelIncompatible("NoDVDSet") is true the result is false. For models
        /// compatible with "BrainiacDVDSet" only the APEXLocalDVD enabler counts. Otherwise that
        /// enabler or any available device in DVDOutputSet qualifies.
        /// </summary>
        public bool CanMakeDVDProductInternal(State uiState, string dvdAppName)
        {
            SystemModelHelper kioskConfig = new SystemModelHelper();
			bool result = true;
            bool availABLEMakeDVD = false;
            bool apexLocalDVDEnablerEnabled = false;
            bool dvdSetDevicesAvailable = false;

            bool allowMultipleServiceLevels = UserModeSettings.IsEnabled( "UM_ALLOW_MULTIPLE_APEX_SERVICE_LEVELS" );
            int svcLevel = 0;
            bool menuItemIsActive = false;
            if (allowMultipleServiceLevels == true)
            {
                svcLevel = Convert.ToInt32(uiState["service-type"]);
                if (svcLevel > 1)
                {
                    dvdAppName += "-btc" + svcLevel;
                }
            }

            menuItemIsActive = KioskMenuManager.Mgr.GetMenuItemAvailability(dvdAppName) == Availability.Available;

            if (kioskConfig.IsModelIncompatible("NoDVDSet")) result = false;

            apexLocalDVDEnablerEnabled = EnablerManager.IsDeviceEnabled("APEXLocalDVD");
            // Called whatever the model, so the availability cache entry for "DVDOutputSet" is
            // refreshed on every call.
            string[] deviceNames = DeviceAvailable(new string[] { "DVDOutputSet" });
            if (deviceNames != null && deviceNames.Length > 0)
            {
                dvdSetDevicesAvailable = true;
            }

            if (result == true)
            {
                if (kioskConfig.IsModelCompatible("BrainiacDVDSet"))
                    availABLEMakeDVD = apexLocalDVDEnablerEnabled && menuItemIsActive;
                else
                    availABLEMakeDVD = (apexLocalDVDEnablerEnabled || dvdSetDevicesAvailable) && menuItemIsActive;
            }

            return availABLEMakeDVD;
        }

        /// <summary>
        /// Depth-first listing: a directory's files come before the contents of its subdirectories.
        /// Every call has its own try, so a directory that cannot be read contributes only what was
        /// appended before the exception, while its siblings are still listed.
        /// </summary>
        private StringBuilder DirListing(DirectoryInfo d)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                FileInfo[] files = d.GetFiles();
                foreach (FileInfo f in files)
                {
                    sb.Append(f.FullName);
                    sb.Append(";");
                }
                DirectoryInfo[] directories = d.GetDirectories();
                foreach (DirectoryInfo i in directories)
                {
                    sb.Append(DirListing(i));
                }
            }
            catch
            {
            }
            return sb;
        }


        /// <summary>
        /// The loaders run in this order inside one try. An exception from any of them skips the
        /// remaining loaders and the cache creation, and is only logged.
        /// </summary>
        private void LoadConfigurationData()
        {
            try
            {
                LoadDeviceSets();
                LoadDeviceUserModes();
                LoadSkipToThumbsDevices();
                LoadAggregateDevices();
                LoadHealthChecksExcludeDevices();
                LoadDeviceEnablers();
                LoadDeviceDBTables();
                LoadSharedDeviceMap();
                // add init of cached time and variables
                if (CachedHealthResult == null)
                {
                    CachedHealthResult = new Dictionary<string, bool>();
                    CachedHealthTime = new Dictionary<string, DateTime>();
                    CachedDeviceAvailable = new Dictionary<string, string[]>();
                    CachedDeviceAvailableTime = new Dictionary<string, DateTime>();

                    DurationCacheValid = Velneto.RetailPlatform.Config.Cfg.GetInt(DATA_STORE, "DurationCacheValid", 5);
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Error loading configuration" + ex.ToString());
            }
        }

        /// <summary>
        /// Concatenates the expansion of each entry without removing duplicates; a null filter
        /// gives an empty array.
        /// </summary>
        private string[] GetDeviceNames(string[] filter)
        {
            ArrayList deviceNames = new ArrayList();
            if (filter != null)
            {
                foreach (string deviceIdentifier in filter)
                {
                    String[] newDeviceNames = GetDeviceNames(deviceIdentifier);
                    deviceNames.AddRange(newDeviceNames);
                }
            }

            return (string[])deviceNames.ToArray(typeof(string));
        }

        /// <summary>
        /// Expands a set into its members, recursing into members that are themselves sets. For
        /// example, SetA = "X,SetB" with SetB = "Y,Z" gives [X, Y, Z]. Member names are not
        /// trimmed, so "X, Y" yields " Y". A set must not contain itself, directly or through
        /// another set, or the recursion never ends.
        /// </summary>
        private string[] GetDeviceNames(string deviceIdentifier)
        {
            if (IsDeviceSet(deviceIdentifier))
            {
                string[] setNames = (string[])_deviceSets[deviceIdentifier];
                ArrayList names = new ArrayList();
                for (int i = 0; i < setNames.Length; i++)
                {
                    string[] deviceNames = GetDeviceNames(setNames[i]);
                    for (int j = 0; j < deviceNames.Length; j++)
                    {
                        names.Add(deviceNames[j]);
                    }
                }
                return (string[])names.ToArray(typeof(string));
            }
            else
            {
                return new string[] { deviceIdentifier };
            }
        }

        /// <summary>
        /// Stores each value name with its user mode string; a missing value is stored as ""
        /// through the default, which isUserModeEnabled treats as no user mode.
        /// </summary>
        private void LoadDeviceUserModes()
        {
            string path = DATA_STORE + "\\" + USER_MODES + "\\";
            string[] valueNames = Cfg.GetValueNames(path);
            foreach (string valueName in valueNames)
            {
                string setNames = Cfg.GetString(path, valueName, "");
                _userModes.Add(valueName, setNames);
            }
        }

        /// <summary>
        /// Each set's value is split on commas without trimming; Hashtable.Add throws if the same
        /// set name is added twice.
        /// </summary>
        private void LoadDeviceSets()
        {
            string path = DATA_STORE + "\\" + DEVICE_SETS + "\\";
            string[] valueNames = Cfg.GetValueNames(path);
            foreach (string valueName in valueNames)
            {
                string setNames = Cfg.GetString(path, valueName, "");
                if (setNames != null)
                {
                    string[] deviceNames = setNames.Split(',');
                    _deviceSets.Add(valueName, deviceNames);
                }
            }
        }

        /// <summary>
        /// Unlike the set loaders, this list is trimmed, so "A, B" matches "B".
        /// </summary>
        private void LoadSkipToThumbsDevices()
        {
            string deviceNames = Cfg.GetString(DATA_STORE, SKIP_TO_THUMBS, "");
            this._skipToThumbsDevices = deviceNames.Split(',');
            if (this._skipToThumbsDevices != null)
            {
                for (int i = 0; i < this._skipToThumbsDevices.Length; i++)
                {
                    this._skipToThumbsDevices[i] = this._skipToThumbsDevices[i].Trim();
                }
            }
        }

        /// <summary>
        /// Same format as device sets: each value name is an aggregate and its value lists the
        /// children, untrimmed.
        /// </summary>
        private void LoadAggregateDevices()
        {
            string path = DATA_STORE + "\\" + AGGREGATE_DEVICES + "\\";
            string[] valueNames = Cfg.GetValueNames(path);
            foreach (string valueName in valueNames)
            {
                string setNames = Cfg.GetString(path, valueName, "");
                if (setNames != null)
                {
                    string[] deviceNames = setNames.Split(',');
                    _deviceAggregates.Add(valueName, deviceNames);
                }
            }
        }

        /// <summary>
        /// Trimmed like the skip-to-thumbs list so ExcludeDeviceFromHC can match exactly.
        /// </summary>
        private void LoadHealthChecksExcludeDevices()
        {
            string deviceNames = Cfg.GetString(DATA_STORE, HC_EXCLUDE, "");
            this._excludeFromHealthChecks = deviceNames.Split(',');
            if (this._excludeFromHealthChecks != null)
            {
                for (int i = 0; i < this._excludeFromHealthChecks.Length; i++)
                {
                    this._excludeFromHealthChecks[i] = this._excludeFromHealthChecks[i].Trim();
                }
            }
        }

        /// <summary>
        /// One enabler name per device; missing values are stored as "".
        /// </summary>
        private void LoadDeviceEnablers()
        {
            string path = DATA_STORE + "\\" + ENABLERS + "\\";
            string[] valueNames = Cfg.GetValueNames(path);
            foreach (string valueName in valueNames)
            {
                string enabler = Cfg.GetString(path, valueName, "");
                _deviceEnablers.Add(valueName, enabler);
            }
        }

        /// <summary>
        /// Keys may carry the "_CASHEW" suffix that GetHelpDBTable looks for first.
        /// </summary>
        private void LoadDeviceDBTables()
        {
            string path = DATA_STORE + "\\" + DBTABLES + "\\";
            string[] valueNames = Cfg.GetValueNames(path);
            foreach (string valueName in valueNames)
            {
                string table = Cfg.GetString(path, valueName, "");
                if (table != null)
                {
                    this._dbTables.Add(valueName, table);
                }
            }
        }

        /// <summary>
        /// Values are stored as read, commas included; the two shared-device lookups differ in how
        /// they split them.
        /// </summary>
        private void LoadSharedDeviceMap()
        {
            string path = DATA_STORE + "\\" + SHARED_DEVICE_MAP + "\\";
            string[] valueNames = Cfg.GetValueNames(path);
            foreach (string valueName in valueNames)
            {
                string sharedDeviceName = Cfg.GetString(path, valueName, "");
                this._sharedDeviceNames.Add(valueName, sharedDeviceName);
            }
        }

        /// <summary>
        /// Determines whether the user mode for the passed in device is
        ///  enabled by checking the _userModes hash table.
        /// </summary>
        /// <param name="deviceName"></param>
        private bool isUserModeEnabled(string deviceName)
        {
            bool isEnabled = false;
            string userModeName = (string)_userModes[deviceName];

            // Some devices may not have user modes. If there is no user mode
            // then the device will be checked for availability.
            // All devices that do have user modes must be registered in the kiosk.cfg.
            if (userModeName == null || userModeName == "")
            {
                isEnabled = true;
            }
            else if (UserModeSettings.IsEnabled(userModeName))
            {
                isEnabled = true;
            }
            return isEnabled;
        }

        /// <summary>
        /// Determines whether the specified device has a device status that
        /// allows it to be used.
        /// </summary>
        /// <param name="deviceName"></param>
        private bool isDeviceHealthy(string deviceName)
        {
            // return cache data directly if it is valid
            bool healthy = false;
            if (CachedHealthResult.ContainsKey(deviceName))
            {
                DateTime tmNow = DateTime.Now;

                TimeSpan time = tmNow.Subtract( CachedHealthTime[deviceName]);
                if (time.TotalSeconds <= DurationCacheValid)
                {
                    return CachedHealthResult[deviceName];
                }
            }

            IDevice device = this._deviceManager.GetDevice(deviceName);

            if (device != null)
            {
                if (device.DeviceHealthy)
                {
                    healthy = true;
                }
            }

            // update cache with time and result
            CachedHealthResult[deviceName] = healthy;
            CachedHealthTime[deviceName] = DateTime.Now;

            return healthy;
        }

        /// <summary>
        /// A null name makes ContainsKey throw; that is logged and the name is treated as not an
        /// aggregate.
        /// </summary>
        private bool IsAggregateDevice(string deviceName)
        {
            bool isAggregateDevice = false;
            try
            {
                isAggregateDevice = this._deviceAggregates.ContainsKey(deviceName);
            }
            catch (Exception ex)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "IsAggregateDevice failed: " + ex.ToString());
            }
            return isAggregateDevice;
        }

        /// <summary>
        /// A null name makes ContainsKey throw; that is logged and treated as not a set, so
        /// GetDeviceNames returns the null name itself.
        /// </summary>
        private bool IsDeviceSet(string deviceName)
        {
            bool isDeviceSet = false;
            try
            {
                isDeviceSet = _deviceSets.ContainsKey(deviceName);
            }
            catch (Exception ex)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "IsDeviceSet failed: " + ex.ToString());
            }

            return isDeviceSet;
        }

        /// <summary>
        /// Returns true if any child devices are available
        /// </summary>
        private bool AggregateAvailable(string aggregateName)
        {
            bool availableDevices = false;
            try
            {
                string[] deviceNames = (string[])_deviceAggregates[aggregateName];

                string[] newDeviceNames = DeviceAvailable(deviceNames);
                if (newDeviceNames.Length > 0)
                {
                    availableDevices = true;
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "AggregateAvailable failed: " + ex.ToString());
            }

            return availableDevices;
        }

        /// <summary>
        /// Looks up the "PRINTSCANNERDEVICE" device. Only the concrete ScannerClient type is
        /// inspected, and its last kiosk ID must contain sType as a case-sensitive substring. A
        /// failed cast or a null ID throws inside the try, is logged, and gives false.
        /// </summary>
        private bool GotScanner(string sType)
        {
            bool ret = false;
            try
            {
                IScannerClient isClient = (IScannerClient)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("PRINTSCANNERDEVICE");
                if (isClient is ScannerClient)
                {
                    ScannerClient printScanner = (ScannerClient)isClient;
                    string scannerModel = printScanner.GetLastScannerKioskID();
                    if (scannerModel.IndexOf(sType) != -1)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _eventLogger.LogErr("Exception caught trying to determine scanner model." + ex.Message);
            }

            return ret;
        }
    }
}
