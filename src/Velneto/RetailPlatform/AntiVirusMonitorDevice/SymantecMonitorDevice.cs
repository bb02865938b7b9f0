using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Velneto.RetailPlatform.AntiVirusMonitorDevice
{
    /// <summary>
    /// Anti Virus monitoring class for Symantec Endpoint Protection.
    /// </summary>
    public class SymantecMonitorDevice : IMonitorAntiVirus
    {
        /// <summary>
        /// Constants
        /// </summary>
        private const string CFGFILENAME = "AntiVirusMonitorDevicePrivate";

        private const string CFGKEY = "SymantecLogSpecification";
        private const string CFGLOGNAME = "SEPLogName";

        private const string NOT_CLEANED_ACTIONTEXT = "NotCleanedBeginString";
        private const string NOT_CLEANED_ACTIONDESCTEXT = "NotCleanedEndString";

        private const string QUARANTINED_ACTION_TEXT = "QuarantinedBeginString";
        private const string QUARANTINED_DESCRIPTION_TEXT = "QuarantinedEndString";

        private const string CLEANED_ACTIONTEXT = "CleanedBeginString";
        private const string CLEANED_ACTIONDESCTEXT = "CleanedEndString";

        private const string EVENT_IDTO_SEARCH_FOR = "EventIDs";

        //Length of date format "yyyyMMdd"
        private const int DEFINITIONS_DATE_LENGTH = 8;

        //Anti virus display name to search for in registry. Used to parse version number
        private const string SYMANTEC_REG_DISPLAY_NAME = "Symantec Endpoint Protection";
        //32 BIT OS
        private const string REG_UNINSTALL_PATH_32 = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
        //64 BIT OS
        private const string REG_UNINSTALL_PATH_64 = "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall";


        private LoggingHelper _eventLogger;

        private IAntiVirusLogSource _logToMonitor;

        private string _logName;

        private string _notCleanedText;
        private string _notCleanedDescription;
        private string _quarantinedText;
        private string _quarantinedDescription;
        private string _cleanedText;
        private string _cleanedDescription;
        private string[] _eventIdsToSearch;

        private string _pathToVirusDefinitions;

        public bool MonitorInitialized { get; set; }

        /// <summary>
        /// public constructor
        /// </summary>
        public SymantecMonitorDevice()
        {
            _eventLogger = new LoggingHelper("SymantecEventLogSource");
            string symantecKeyPath = string.Format("{0}\\{1}", CFGFILENAME, CFGKEY);
            //Get Symantec Event Log name.
            _logName = Cfg.GetString(symantecKeyPath, CFGLOGNAME);
            
            _notCleanedText = Cfg.GetString(symantecKeyPath, NOT_CLEANED_ACTIONTEXT);
            _notCleanedDescription = Cfg.GetString(symantecKeyPath, NOT_CLEANED_ACTIONDESCTEXT);

            _quarantinedText = Cfg.GetString(symantecKeyPath, QUARANTINED_ACTION_TEXT);
            _quarantinedDescription = Cfg.GetString(symantecKeyPath, QUARANTINED_DESCRIPTION_TEXT);

            _cleanedText = Cfg.GetString(symantecKeyPath, CLEANED_ACTIONTEXT);
            _cleanedDescription = Cfg.GetString(symantecKeyPath, CLEANED_ACTIONDESCTEXT);

            _eventIdsToSearch = Cfg.GetString(symantecKeyPath, EVENT_IDTO_SEARCH_FOR).Split(',');

            string eventLogClass;
            //Get proper log object for anti virus.
            eventLogClass = Cfg.GetString(symantecKeyPath, "Type");
            MonitorInitialized = false;
            //Initialize the event source.
            _logToMonitor = GetLogObject(eventLogClass);
            if (_logToMonitor != null)
            {
                MonitorInitialized = _logToMonitor.Initialize(_logName);
                if (!MonitorInitialized)
                {
                    _eventLogger.LogErr(string.Format("Failed to initialize {0}", _logName));
                }
            }

            _pathToVirusDefinitions = PathAccessor.Qualify("{antivirus-definitions-file}");
            
        }

        /// <summary>
        /// Check the properties file for virus logfile, antivirus fullpath (the location of virus defs.
        /// </summary>
        /// <returns>string in yyyyMMdd format indicating the last time Anti Virus was updated.</returns>
        public string getLastDefinitionDate()
        {
            string definitionsDate = null;
            string line = "";
            try
            {
                //open file stream
                using (FileStream fileStream = new FileStream(_pathToVirusDefinitions, FileMode.Open,
                                                            FileAccess.Read, FileShare.ReadWrite))
                {
                    StreamReader streamReader = new StreamReader(fileStream, Encoding.UTF8, true, 128);
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        //search for CurDefs
                        if (line.Contains("CurDefs="))
                        {
                            definitionsDate = line.Substring("CurDefs=".Length, DEFINITIONS_DATE_LENGTH);
                        }
                    }
                }
            }
            catch (Exception eFileException)
            {
                //Log File unavailable messages..
                string LogMessage = string.Format("Failed to read: {0} \n{1}", _pathToVirusDefinitions, eFileException.ToString());
                _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, LogMessage);
            }
            return definitionsDate;
        }

        /// <summary>
        /// Get any anti virus events. 
        /// </summary>
        /// <returns></returns>
        public List<AntiVirusSignificantEvent> getSignificantEvents(DateTime lastDateScanned)
        {
            bool moreEvents = true;
            int eventIdAsInt = 0;
            List<AntiVirusSignificantEvent> eventsToReturn = new List<AntiVirusSignificantEvent>();

            int eventCount = 0;
            while (moreEvents)
            {
                //Get the next event
                ILogEntry entry = _logToMonitor.GetNextLogEntry();
                if (entry != null)
                {
                    //if event occurred before last scan, dont bother searching.
                    if (entry.Timestamp > lastDateScanned)
                    {
                        //if event matches EventIDs from config file,
                        //Search them for two items.
                        //1 : The event is for scanning and cleaning a virus
                        //2 : The virus was able to be cleaned
                        foreach (string searchEventId in _eventIdsToSearch)
                        {
                            try
                            {
                                eventIdAsInt = Convert.ToInt32(searchEventId);
                            }
                            catch (Exception eParse)
                            {
                                _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, eParse.ToString());
                                continue;
                            }

                            if (eventIdAsInt == entry.EventId)
                            {
                                //Determine if the message contains the starting strings for any of the events .
                                //Then if it also contains the ending event
                                //Parse the string between them to get the offending virus that was found.

                                if (entry.Message.Contains(_notCleanedText) && entry.Message.Contains(_notCleanedDescription))
                                {
                                    string virus = getBetween(entry.Message, _notCleanedText, _notCleanedDescription);
                                    AntiVirusSignificantEvent significantEvent = new AntiVirusSignificantEvent(
                                        AntiVirusEventType.VirusNotCleaned, entry.Timestamp, entry.Message, virus);
                                    eventsToReturn.Add(significantEvent);
                                }
                                else if (entry.Message.Contains(_quarantinedText) && entry.Message.Contains(_quarantinedDescription))
                                {
                                    string virus = getBetween(entry.Message, _quarantinedText, _quarantinedDescription);
                                    AntiVirusSignificantEvent significantEvent = new AntiVirusSignificantEvent(
                                        AntiVirusEventType.VirusQuarantined, entry.Timestamp, entry.Message, virus);
                                    eventsToReturn.Add(significantEvent);
                                }
                                else if (entry.Message.Contains(_cleanedText) && entry.Message.Contains(_cleanedDescription))
                                {
                                    string virus = getBetween(entry.Message, _cleanedText, _cleanedDescription);
                                    AntiVirusSignificantEvent significantEvent = new AntiVirusSignificantEvent(
                                        AntiVirusEventType.VirusCleaned, entry.Timestamp, entry.Message, virus);
                                    eventsToReturn.Add(significantEvent);
                                }
                            }
                        }
                    }
                }
                else
                {
                   //exit entry loop
                    moreEvents = false;
                }
                eventCount++;
            }

            return eventsToReturn;
        }

        /// <summary>
        /// Searches the registry for specific software to parse software version from
        /// </summary>
        /// <returns></returns>
        public string getSoftwareVersion()
        {

            StringBuilder avDisplayVersion = new StringBuilder();
            avDisplayVersion.Append(SYMANTEC_REG_DISPLAY_NAME);
            avDisplayVersion.Append(" Ver: ");

            RegistryView registryView;
            if(System.Environment.Is64BitOperatingSystem)
            {
                registryView = RegistryView.Registry64;
            }else
            {
                registryView = RegistryView.Registry32;
            }
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView)
                                     .OpenSubKey(REG_UNINSTALL_PATH_32))
            {
                foreach (String subKey in key.GetSubKeyNames())
                {
                    using (RegistryKey item = key.OpenSubKey(subKey))
                    {
                        try
                        {
                            string displayName = (string)item.GetValue("DisplayName");
                            if (displayName != null)
                            {
                                if (displayName.IndexOf(SYMANTEC_REG_DISPLAY_NAME) != -1)
                                {
                                    string displayVersion = (string)item.GetValue("DisplayVersion");
                                    avDisplayVersion.Append(displayVersion);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            //GetValue return exception if not found, do nothing here.
                        }
                    }
                }
            }
            return avDisplayVersion.ToString();
        }

        /// <summary>
        /// Initializes AntiVirusLogSource class object of type provided.
        /// </summary>
        /// <param name="logClass"></param>
        /// <returns></returns>
        private IAntiVirusLogSource GetLogObject(string logClass)
        {
            Type logSourceType;
            try
            {
                //Try to load the type provided.
                logSourceType = Type.GetType(logClass);
                return (IAntiVirusLogSource)Activator.CreateInstance(logSourceType);
            }
            catch (Exception e)
            {
                string exceptionLogMessage = "Failed to create event log source object: [" + logClass + "]\nThe class path in AntiVirusMonitorDevicePrivate.xml may be wrong.\n";
                _eventLogger.LogEvent(EventSeverity.Warning,EventCategory.DeviceStatus, exceptionLogMessage + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Private string helper function. this is used to parse strings between to given values.
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="strStart"></param>
        /// <param name="strEnd"></param>
        /// <returns></returns>
        private static string getBetween(string strSource, string strStart, string strEnd)
        {
            if (strSource.Contains(strStart) && strSource.Contains(strEnd))
            {
                int Start, End;
                Start = strSource.IndexOf(strStart, 0) + strStart.Length;
                End = strSource.IndexOf(strEnd, Start);
                return strSource.Substring(Start, End - Start);
            }
            else
            {
                return "";
            }
        }

    }
}
