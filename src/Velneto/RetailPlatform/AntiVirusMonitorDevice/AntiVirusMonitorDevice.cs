using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Globalization;
using Velneto.RetailPlatform.RBMSupport;

namespace Velneto.RetailPlatform.AntiVirusMonitorDevice
{
    /// <summary>
    /// Main class for anti virus monitor device.
    /// Contains initialization, and main logic for device.
    /// </summary>
    public class AntiVirusMonitorDevice : DeviceBase, IDevice2, IVirtualDeviceAmAvailable, IAddRBMAlertsAtEndOfDM
    {
        /// <summary>
        /// Name of the anti virus device.
        /// </summary>
        const string DEVICENAME = "ANTIVIRUSDEVICE";
        /// <summary>
        /// key value of to look for the anti virus part of config file
        /// </summary>
        const string AV_KEY = "AntiVirusMonitor";
        /// <summary>
        /// key value to look for the anti virus process name
        /// </summary>
        const string PROCESS_KEY = "AntiVirusProcessName";
        /// <summary>
        /// key value to look for the anti virus executable name
        /// </summary>
        const string EXEC_KEY = "AntiVirusExecutableName";

        const string CFGFILENAME = "AntiVirusMonitorDevicePrivate";

        const string LAST_DATE_TIME = "LastDateTimeScanned";


        protected string _virusDefsLocation ;
        protected string _cfgKeyPath = string.Format("{0}\\{1}", CFGFILENAME, AV_KEY);

        public AntiVirusMonitorDevice()
        {

        }

        protected static string _installLocation = PathAccessor.Qualify("{antivirus-install-location}");

        /// <summary>
        /// Static method that tells you if an anti virus is installed.
        /// </summary>
        /// <returns></returns>
        public static bool isAVInstalled()
        {
            bool isInstalled = false;
            string antivirusKeyPath = string.Format("{0}\\{1}", CFGFILENAME, AV_KEY);

            //Get the path to the executable file to look at.
            String processPath = Path.Combine(_installLocation, Cfg.GetString(antivirusKeyPath, EXEC_KEY));

            //If it exists, nice.
            if (File.Exists(processPath))
            {
                isInstalled = true;
            }
            else
            {
                isInstalled = false;
            }

            return isInstalled;
        }

        /// <summary>
        /// Initializes the anti virus device. Checks that the anti virus is installed and running.
        /// </summary>
        /// <returns>bool if the device was passed successfully</returns>
        protected override bool DoInitDevice()
        {
            _eventLogger.LogInfo(string.Format("Initializing virtual device: {0}", _deviceName));
           
            _deviceHealthy = true;
            _errorCode = DeviceStatusCode.OK;

            String eventLogClass = Cfg.GetString(_cfgKeyPath, "Type");
            IMonitorAntiVirus monitorAntiVirus = GetLogObject(eventLogClass);
            if (monitorAntiVirus == null)
            {
                _errorCode = DeviceStatusCode.Error;
                _deviceHealthy = false;
                SendInitEndEventNow(_errorCode);
                return _deviceHealthy;
            }

            List<string> valueList = new List<string>();
            List<string> nameList = new List<string>();
            bool WasRBMAlertWritten = false;

            //Write alert if AV is not installed.
            if (!isAVInstalled())
            {
                _errorCode = DeviceStatusCode.NotFound;
                _eventLogger.LogErr("Anti virus exe was not found and should have during health checks");
                _deviceHealthy = false;
                SendInitDataEvent(monitorAntiVirus.getSoftwareVersion());
                SendInitEndEventNow(_errorCode);

                return _deviceHealthy;
            }

            //Check if AV process is running.
            if (!isAVProcessRunning()) 
            {
                _errorCode = DeviceStatusCode.Error;
                _deviceHealthy = false;
                _eventLogger.LogErr(string.Format("Anti virus process is not running at time of health checks"));
                if (RBMHelper.Enabled)
                {

                    nameList.Add("display_text");
                    valueList.Add("Anti-Virus process is not running.");
                    nameList.Add("message_text");
                    valueList.Add("The Anti-Virus process is not running, but Anti Virus has been installed. Check to ensure install is working properly.");
                    WasRBMAlertWritten = writeRBMAlertAndClearList("VIRUS_PROCESS_NOT_RUNNING",nameList,valueList);
                    if (!WasRBMAlertWritten)
                    {
                        _eventLogger.LogErr("Failed to write RBM state VIRUS_PROCESS_NOT_RUNNING.");
                    }
                }
                SendInitDataEvent(monitorAntiVirus.getSoftwareVersion());
                SendInitEndEventNow(_errorCode);
                return _deviceHealthy;
            
            }

            SendInitDataEvent(monitorAntiVirus.getSoftwareVersion());
            SendInitEndEventNow(_errorCode);
            return _deviceHealthy;

           
        }

        /// <summary>
        /// Initializes device object.
        /// </summary>
        /// <returns></returns>
        protected override bool DoInitObject()
        {
            _deviceName = DEVICENAME;

            return true;
        }


        /// <summary>
        /// DeviceStateService 3.0 method, is the device ready for service functions?
        /// </summary>
        /// <returns></returns>
        public bool isReady()
        {
            return isAVInstalled();
        }

        /// <summary>
        /// Generate RBM for AV. 
        /// </summary>
        public void WriteRBMOnlyAlerts()
        {
            Task writeRBM = new Task(() => { writeRBMOnlyAlertsDel(); });
            writeRBM.Start();
        }

        /// <summary>
        /// DeviceManager 3.0 method, DES will call this if AV can no longer be configured
        /// </summary>
        public void RemoveDevice()
        {

            if (!isAVInstalled())
            {
                string deviceEnabledKeyPath = string.Format("{0}\\{1}", "DeviceManagerValues", "Device Enabled");
                Cfg.SetBool(deviceEnabledKeyPath, DEVICENAME, false);

                //Remove avEnabler from list of part numbers.
                Cfg.SetBool("EnablerList", AV_KEY, false);

                //Set the RBM state to DV_ST99 (no longer configured).
                _eventLogger.LogDebug("Attempting to write component alert for device removal");
                bool bSucceeded = true;
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
                bSucceeded = RBMHelper.WriteComponentAlertMsgFile(RBMName, "DV_ST99", names, values);
                if (false == bSucceeded)
                {
                    _eventLogger.LogErr("Unable to write RBM component alert for device removal");
                }
            }
        }

        /// <summary>
        /// Helper variable to determine the RBM Name.
        /// </summary>
        protected string RBMName
        {
            get
            {
                return Cfg.GetString("DeviceManagerValues\\RBM Name", _deviceName);
            }
        }

        /// <summary>
        /// Suppresses the default ending event; the device sends it directly.
        /// </summary>
        /// <param name="status"></param>
        protected override void SendInitEndEvent(DeviceStatusCode status)
        {

        }

        /// <summary>
        /// Property that provides a lastDate time value read from the device config file settings.
        /// </summary>
        protected DateTime dateLastUpdated
        {
            get
            {
                string lastDateTime = Cfg.GetString(_cfgKeyPath, LAST_DATE_TIME);
                DateTime lastDate;
                var lastDateFormats = new[] {"MM/dd/yyyy hh:mm:ss tt"};
                DateTime.TryParseExact(lastDateTime, lastDateFormats, 
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out lastDate);
                return lastDate;

            }
            set
            {
                string lastDateTime = value.ToString("MM/dd/yyyy hh:mm:ss tt", new CultureInfo("en-US"));
                Cfg.SetString(_cfgKeyPath, LAST_DATE_TIME, lastDateTime);
            }
        }

        /// <summary>
        /// Check for specific anti virus event types.
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="avEvents"></param>
        /// <returns></returns>
        private string checkSignificantAVEvents(AntiVirusEventType eventType, List<AntiVirusSignificantEvent> avEvents)
        {
            StringBuilder virusesFound = new StringBuilder();

            for (int linqCount = avEvents.Count; linqCount > 0; linqCount--)
            {
                int index = linqCount - 1;
                if (avEvents[index].virusEvent.Equals(eventType))
                {
                    //something went wrong you have found an event now mark the device unhealthy.
                    _errorCode = DeviceStatusCode.Error;
                    _deviceHealthy = false;
                    //This will not save default formatting because apparently can't save it to the config file.
                    //so the logging mess has been replaced by stringbuilder and commas to separate
                    //violations. new line was being a problem in rbm alert.
                    virusesFound.Append(avEvents[index].virusDetected);
                    virusesFound.Append(',');
                    //remove the event from the list so repeat checks don't count
                    //certain events more than once.
                    avEvents.Remove(avEvents[index]);
                }

            }
            if (virusesFound.Length > 0)
            {
                //remove last comma that was added by append above.
                virusesFound.Remove(virusesFound.Length - 1, 1);
            }
            return virusesFound.ToString();

        }

        /// <summary>
        /// Grab the right class for the anti virus monitoring.
        /// </summary>
        /// <param name="monitorClass"></param>
        /// <returns></returns>
        private IMonitorAntiVirus GetLogObject(string monitorClass)
        {
            Type monitorType;
            try
            {
                //Try to load the type provided.
                monitorType = Type.GetType(monitorClass);
                return (IMonitorAntiVirus)Activator.CreateInstance(monitorType,true);
            }
            catch (Exception e)
            {
                string exceptionLogMessage = "Failed to create event log source object: [" + monitorClass + "]\nThe class path in AntiVirusMonitorDevicePrivate.xml may be wrong.\n";
                _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, exceptionLogMessage + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Tells you if the anti virus process is running.
        /// </summary>
        /// <returns></returns>
        private static bool isAVProcessRunning()
        {
            bool isProcessRunning = false;

            string antivirusKeyPath = string.Format("{0}\\{1}", CFGFILENAME, AV_KEY);
            //Get the process name for the anti virus service to check for being alive.
            String strProcessName = Cfg.GetString(antivirusKeyPath, PROCESS_KEY);
            //If anti virus process is found.
            try
            {
                Process[] antivirusProcesses;
                antivirusProcesses = Process.GetProcessesByName(strProcessName);
                if (antivirusProcesses.Length > 0)
                {
                    isProcessRunning = true;
                }
                else
                {
                    isProcessRunning = false;
                }
            }
            catch (Exception e)
            {
                _staticEventLogger.LogErr(string.Format("Failed to get process names: {0} : {1}", strProcessName, e.ToString()));
            }

            return isProcessRunning;
        }

        //Helper function.
        private void writeRBMOnlyAlertsDel()
        {
            string eventLogClass = Cfg.GetString(_cfgKeyPath, "Type");
            IMonitorAntiVirus monitorAntiVirus = GetLogObject(eventLogClass);
            if (monitorAntiVirus == null)
            {
                return;
            }
            List<string> valueList = new List<string>();
            List<string> nameList = new List<string>();
            bool WasRBMAlertWritten = false;

            //If the virus definitions are older than the value provided in config file.
            //Then write an RBM Alert.
            int lastVirusDefDaysThreshhold = Cfg.GetInt(_cfgKeyPath, "VirusDefinitionsDaysOldThreshold");
            string virusDefDate = monitorAntiVirus.getLastDefinitionDate();
            DateTime definitionDate;
            var dateFormats = new[] { "yyyyMMdd" };
            if (DateTime.TryParseExact(virusDefDate,dateFormats,CultureInfo.InvariantCulture, DateTimeStyles.None, out definitionDate)) 
            {
                //Get time span by getting todays date and then subtracting the "definitions" date.
                TimeSpan ts = DateTime.Now - definitionDate;
                //If the virus definitions are older than the value provided in config file.
                //Then write an RBM Alert. Else pass without error.
                if (ts > new TimeSpan(lastVirusDefDaysThreshhold, 0, 0, 0))
                {
                    _eventLogger.LogWarn(string.Format("Anti virus definitions are {0} days old.", ts.Days));
                    nameList.Add("display_text");
                    valueList.Add(string.Format("Virus definitions greater than {0} days old.", lastVirusDefDaysThreshhold));
                    nameList.Add("message_text");
                    valueList.Add(string.Format("Virus definitions are {0} days old", ts.Days));
                    WasRBMAlertWritten = writeRBMAlertAndClearList("DEFINITIONS_OLD", nameList, valueList);
                    if (!WasRBMAlertWritten)
                    {
                        _eventLogger.LogErr(string.Format("Failed to write RBM state DEFINITIONS_OLD: The definitions are {0} days old.",ts.Days));
                    }
                }
            
            }
            else
            {
                _eventLogger.LogErr(string.Format("Unable to parse date from getLastDefinitionDate() {0}",virusDefDate));
            }

            //Give a slight pause for dm log formatting.
           System.Threading.Thread.Sleep(1000);

            //If anti virus events found that are of types below, write and rbm alert for the event.
            List<AntiVirusSignificantEvent> avSignificantEvents = monitorAntiVirus.getSignificantEvents(this.dateLastUpdated);
            string virusesFound = checkSignificantAVEvents(AntiVirusEventType.VirusCleaned, avSignificantEvents);
            if (!string.IsNullOrEmpty(virusesFound))
            {
                _eventLogger.LogWarn(string.Format("Files that were cleaned were detected. \n{0} ", virusesFound));
                
                nameList.Add("display_text");
                valueList.Add("Anti-virus found a potential virus threat and cleaned it.");

                nameList.Add("message_text");
                valueList.Add("Anti-virus found potential virus threats and it was able to clean and delete it.");

                nameList.Add("device.cleanMessage");
                valueList.Add(virusesFound);

                WasRBMAlertWritten = writeRBMAlertAndClearList("VIRUS_CLEANED", nameList, valueList);
                if (!WasRBMAlertWritten)
                {
                    _eventLogger.LogErr(string.Format("Failed to send RBM alert for VIRUS_CLEANED state." + 
                        "The following virus text strings were found for this event: {0}", virusesFound));
                }
            }


            //Pause to make logs look cool.
            System.Threading.Thread.Sleep(1000);
            
            virusesFound = checkSignificantAVEvents(AntiVirusEventType.VirusQuarantined, avSignificantEvents);
            if (!string.IsNullOrEmpty(virusesFound))
            {
                _eventLogger.LogWarn(string.Format("Quarantined files were detected. \n{0} ", virusesFound));

                nameList.Add("display_text");
                valueList.Add("Anti-virus quarantined files.");

                nameList.Add("message_text");
                valueList.Add("Anti-virus found and quarantined files successfully.");

                nameList.Add("device.quarantinedFiles");
                valueList.Add(virusesFound);

                WasRBMAlertWritten = writeRBMAlertAndClearList("VIRUS_QUARANTINED", nameList, valueList);
                if (!WasRBMAlertWritten)
                {
                    _eventLogger.LogErr(string.Format("Failed to send RBM alert for VIRUS_QUARANTINED state." +
                        "The following virus text strings were found for this event: {0}", virusesFound));
                }
             }
            
            //Pause to make logs look cool.
            System.Threading.Thread.Sleep(1000);

            virusesFound = checkSignificantAVEvents(AntiVirusEventType.VirusNotCleaned, avSignificantEvents);
            if (!string.IsNullOrEmpty(virusesFound))
            {
                _eventLogger.LogErr(string.Format("Files that couldn't be cleaned were detected. \n{0} ", virusesFound));
               
                nameList.Add("display_text");
                valueList.Add("Anti-virus found a potential virus threat it was unable to clean.");

                nameList.Add("message_text");
                valueList.Add("Anti-virus found potential virus threats and it was unable to clean or quarantine the files.");

                nameList.Add("device.failedToCleanMessage");
                valueList.Add(virusesFound);

                WasRBMAlertWritten = writeRBMAlertAndClearList("VIRUS_NOT_CLEANED", nameList, valueList);
                if (!WasRBMAlertWritten)
                {
                    _eventLogger.LogErr(string.Format("Failed to send RBM alert for VIRUS_NOT_CLEANED state." +
                        "The following virus text strings were found for this event: {0}", virusesFound));
                }
            }

            //Update the date of the last check.
            dateLastUpdated = DateTime.Now;


        }

        //to reduce the code duplication of RBM writes and list clears i wrote this helper.
        private bool writeRBMAlertAndClearList(string rbmState, List<string> names, List<string> values)
        {
            bool WasRBMAlertWritten = true;
            //try to write the RBM message
            WasRBMAlertWritten = RBMHelper.WriteComponentAlertMsgFile(RBMName, rbmState, names, values);
            //clear the name and value lists after writing.
            names.Clear();
            values.Clear();

            return WasRBMAlertWritten;
        }

    }
}
