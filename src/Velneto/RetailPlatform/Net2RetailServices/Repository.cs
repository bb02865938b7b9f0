/*
 * Wraps the repository web-service calls behind ResultCode-returning methods. Each public
 * operation logs its entry and exit and delegates to a private Do* method. That method builds a
 * WebServiceRequest_* object and blocks in WebServiceRequestQueueManager.Instance.AddAndWait until
 * the request carries its Result; exceptions are turned into INTERNAL_ERROR. Successful responses
 * are written into Velneto.RetailPlatform.Config.Cfg. GetNetConfig saves the net configuration
 * between static start and done events, which other code can observe through
 * NetConfigIsBeingUpdated. GetConfiguration routes each returned key through
 * Net2RetailStatic\ConfigKeyMap to a section and value name. The logger and the update flag are
 * static, so every instance shares them.
 */
using Velneto.RetailPlatform.Instrumentation;
using System;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class Repository : IRepository
    {
        /// <summary>
        /// Parameterless signature shared by both static reconfiguration events.
        /// </summary>
        public delegate void ReconfigurationEventHandler();

        /// <summary>
        /// Config section holding the plain URL, the SecureURL and the Secure flag that ContactURL
        /// reads and writes.
        /// </summary>
        private const string RepositoryServiceKey = "Net2RetailStatic\\RepositoryService";
        /// <summary>
        /// Each value name here is a server configuration key, and its value is the target path
        /// ("Section\Name" or just "Name") that UpdateConfigurationValues writes to.
        /// </summary>
        private const string ConfigKeyMapKey = "Net2RetailStatic\\ConfigKeyMap";
        /// <summary>
        /// Substituted only in log text for keys that IsSecretKey matches; the real value is still
        /// stored.
        /// </summary>
        private const string MaskedValue = "*****";

        private static ITraceLoggingHelper mLog;
        /// <summary>
        /// Static, so every instance and every event subscriber sees the same flag; it is true from
        /// RaiseNetConfigurationStart until RaiseNetConfigurationDone.
        /// </summary>
        private static bool mNetConfigIsBeingUpdated;
        /// <summary>
        /// One request object per Repository, reused by every NotifyCommandResult call;
        /// GetWsrNotifyCommandResult overwrites its fields each time.
        /// </summary>
        private WebServiceRequest_NotifyCommandResult mWsrNotifyCommandResult;
        /// <summary>
        /// DateTime.MinValue means "not set yet"; the Timestamp getter replaces it with the current
        /// time on first read.
        /// </summary>
        private DateTime mTimestamp = DateTime.MinValue;

        /// <summary>
        /// Both events are raised from static helpers that log, rather than propagate, handler
        /// exceptions.
        /// </summary>
        internal static event ReconfigurationEventHandler NetConfigurationStart;
        internal static event ReconfigurationEventHandler NetConfigurationDone;

        /// <summary>
        /// Read-only view of mNetConfigIsBeingUpdated, e.g. for a handler that needs to know a save
        /// is in progress.
        /// </summary>
        internal static bool NetConfigIsBeingUpdated
        {
            get { return mNetConfigIsBeingUpdated; }
        }

        #region Public Functions

        /// <summary>
        /// Alarms for communication failure are turned off, so a failed probe only shows up in the
        /// returned code. Unlike the Do* methods there is no try/catch here, so an exception from
        /// the queue reaches the caller.
        /// </summary>
        public ResultCode CheckServiceStatus()
        {
            Log.LogDebug("Entering CheckServiceStatus()");
            WebServiceRequest_CheckServiceStatus_Repository req = new WebServiceRequest_CheckServiceStatus_Repository();
            req.RaiseAlarmForCommunicationFailure = false;
            WebServiceRequestQueueManager.Instance.AddAndWait(req);
            ResultCode result = req.Result;
            Log.LogDebug("Leaving CheckServiceStatus()");
            return result;
        }

        public string ContactURL
        {
            get
            {
                string url = "";
                try
                {
                    Log.LogDebug("Entering ContactURL [get]");
                    // Secure defaults to true, so with nothing configured the SecureURL entry is
                    // tried first.
                    bool secure = Velneto.RetailPlatform.Config.Cfg.GetBool(RepositoryServiceKey, "Secure", true);
                    url = Velneto.RetailPlatform.Config.Cfg.GetString(RepositoryServiceKey, secure ? "SecureURL" : "URL", "");
                    if (url.Length == 0)
                        url = Velneto.RetailPlatform.Config.Cfg.GetString(RepositoryServiceKey, secure ? "URL" : "SecureURL", "");
                }
                catch (Exception exc)
                {
                    // A read failure is logged and the getter returns url as it stands, which is
                    // "" if the failure came before the first assignment.
                    Log.LogException(exc);
                }
                finally
                {
                    Log.LogDebug("Leaving ContactURL [get] (value = \"{0}\")", url);
                }
                return url;
            }
            set
            {
                Log.LogWarn("Entering ContactURL [set]");
                try
                {
                    if (value == null)
                        throw new ArgumentNullException("ContactURL");

                    // The prefix test is case-insensitive through ToLower, but the value is stored
                    // as given. Only the entry for its scheme is written, and the Secure flag is
                    // set to match, so the getter reads that entry next.
                    if (value.ToLower().IndexOf("http:") == 0)
                    {
                        Velneto.RetailPlatform.Config.Cfg.SetString(RepositoryServiceKey, "URL", value);
                        Velneto.RetailPlatform.Config.Cfg.SetBool(RepositoryServiceKey, "Secure", false);
                    }
                    else if (value.ToLower().IndexOf("https:") == 0)
                    {
                        Velneto.RetailPlatform.Config.Cfg.SetString(RepositoryServiceKey, "SecureURL", value);
                        Velneto.RetailPlatform.Config.Cfg.SetBool(RepositoryServiceKey, "Secure", true);
                    }
                    else
                    {
                        // Any other prefix, including an empty string, is rejected; the exception
                        // is logged and rethrown below.
                        throw new ArgumentOutOfRangeException("ContactURL", "ContactURL must begin with 'http:' or 'https:'");
                    }
                }
                catch (Exception exc)
                {
                    Log.LogException(exc);
                    throw;
                }
                finally
                {
                    Log.LogWarn("Leaving ContactURL [set]");
                }
            }
        }

        public ResultCode GetNetConfig()
        {
            Log.LogDebug("Entering GetNetConfiguration");
            ResultCode result = DoGetNetConfiguration();
            Log.LogDebug("Leaving GetNetConfiguration (result = {0})", result);
            return result;
        }

        public ResultCode RegisterModule(ModuleType module)
        {
            Log.LogDebug("Entering RegisterModule (module = {0})", module);
            ResultCode result = DoRegisterModule(module);
            Log.LogDebug("Leaving RegisterModule (result = {0})", result);
            return result;
        }

        public ResultCode UnregisterModule(ModuleType module, UnregisterReasonCode reasonCode, string reasonDetails)
        {
            Log.LogDebug("Entering UnregisterModule (module = {0})", module);
            ResultCode result = DoUnregisterModule(module, reasonCode, reasonDetails);
            Log.LogDebug("Leaving UnregisterModule (result = {0})", result);
            return result;
        }

        public ResultCode GetConfiguration()
        {
            Log.LogDebug("Entering GetConfiguration");
            ResultCode result = DoGetConfiguration();
            Log.LogDebug("Leaving GetConfiguration (result = {0})", result);
            return result;
        }

        public ResultCode NotifyCommandResult(string commandId, CommandStatus status, string details, CommandTimes times)
        {
            // The null placeholders affect only the log text; commandId and details are passed on
            // unchanged.
            Log.LogDebug("Entering NotifyCommandResult (commandId = \"{0}\") (status = \"{1}\") (details = \"{2}\")",
                commandId != null ? commandId : "no commandID", status.ToString(), details != null ? details : "no details");
            ResultCode result = DoNotifyCommandResult(commandId, status, details, times);
            Log.LogDebug("Leaving NotifyCommandResult (result = {0})", result);
            return result;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Created on first use and then shared through the static mLog.
        /// </summary>
        private static ITraceLoggingHelper Log
        {
            get
            {
                if (mLog == null)
                    mLog = new Logger("Repository:");
                return mLog;
            }
        }

        private static void RaiseNetConfigurationStart()
        {
            // The flag is set before handlers run, so they see it as true. If one subscriber
            // throws, the rest of the multicast invocation list is skipped and the exception is
            // only logged.
            mNetConfigIsBeingUpdated = true;
            if (NetConfigurationStart != null)
            {
                try
                {
                    NetConfigurationStart();
                }
                catch (Exception exc)
                {
                    Log.LogException(exc, "Repository.RaiseNetConfigurationStart");
                }
            }
        }

        private static void RaiseNetConfigurationDone()
        {
            // The flag is cleared before handlers run, so they see it as false.
            mNetConfigIsBeingUpdated = false;
            if (NetConfigurationDone != null)
            {
                try
                {
                    NetConfigurationDone();
                }
                catch (Exception exc)
                {
                    Log.LogException(exc, "Repository.RaiseNetConfigurationDone");
                }
            }
        }

        /// <summary>
        /// If the fetch fails, its own code is returned. On SUCCESS the result becomes the save's
        /// outcome, so a good fetch with a failed save yields INTERNAL_ERROR. SaveNetConfiguration
        /// catches all exceptions, so whenever the save is reached, Done follows Start.
        /// </summary>
        private ResultCode DoGetNetConfiguration()
        {
            ResultCode result = ResultCode.INTERNAL_ERROR;
            try
            {
                WebServiceRequest_GetNetConfiguration req = new WebServiceRequest_GetNetConfiguration(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode);
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                result = req.Result;
                if (req.Result == ResultCode.SUCCESS)
                {
                    RaiseNetConfigurationStart();
                    result = SaveNetConfiguration(req);
                    RaiseNetConfigurationDone();
                }
            }
            catch (Exception exc)
            {
                Log.LogException(exc, "Unexpected exception in RepositoryService.GetConfiguration");
                result = ResultCode.INTERNAL_ERROR;
            }
            return result;
        }

        private ResultCode SaveNetConfiguration(WebServiceRequest_GetNetConfiguration req)
        {
            ResultCode result = ResultCode.INTERNAL_ERROR;
            try
            {
                // A false return from SaveConfiguration is logged and mapped to INTERNAL_ERROR; an
                // exception is mapped the same way by the catch.
                bool saved = new Net2RetailConfigData(req.NetConfiguration).SaveConfiguration();
                if (!saved)
                    Log.LogErr("Error encountered while trying to save Net2RetailConfigData to the dynamic configuration file");
                result = saved ? ResultCode.SUCCESS : ResultCode.INTERNAL_ERROR;
            }
            catch (Exception exc)
            {
                Log.LogException(exc, "Unexpected exception in RepositoryService.SaveNetConfiguration");
                result = ResultCode.INTERNAL_ERROR;
            }
            return result;
        }

        private ResultCode DoRegisterModule(ModuleType module)
        {
            ResultCode result = ResultCode.INTERNAL_ERROR;
            try
            {
                // The module mapping throws for anything other than N2R_FS or N2R_FL; that
                // exception lands in the catch and becomes INTERNAL_ERROR before any request is
                // queued.
                WebServiceRequest_RegisterModule req = new WebServiceRequest_RegisterModule(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode,
                    ModuleType2RegisterModuleRequestModule(module));
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                result = req.Result;
            }
            catch (Exception exc)
            {
                Log.LogException(exc, "Unexpected exception in RepositoryService.RegisterModule");
                result = ResultCode.INTERNAL_ERROR;
            }
            return result;
        }

        private ResultCode DoUnregisterModule(ModuleType module, UnregisterReasonCode reasonCode, string reasonDetails)
        {
            ResultCode result = ResultCode.INTERNAL_ERROR;
            try
            {
                WebServiceRequest_UnregisterModule req = new WebServiceRequest_UnregisterModule(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode,
                    ModuleType2UnregisterModuleRequestModule(module), DeviceRegistry.UnregisterReasonCodeToString(reasonCode), reasonDetails);
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                result = req.Result;
            }
            catch (Exception exc)
            {
                Log.LogException(exc, "Unexpected exception in RepositoryService.RegisterModule");
                result = ResultCode.INTERNAL_ERROR;
            }

            // For N2R_FS, SUCCESS and NOT_REGISTERED both lead to removing the software manifest
            // catalog version entry. A caught exception leaves INTERNAL_ERROR, so nothing is
            // removed then. The call sits outside the try, so its own exceptions reach the caller.
            if (module == ModuleType.N2R_FS && (result == ResultCode.NOT_REGISTERED || result == ResultCode.SUCCESS))
                ((IProductCatalogDownloader)new ProductCatalogDownloader()).RemoveSoftwareManifestCatalogVersionEntry();

            return result;
        }

        private ResultCode DoGetConfiguration()
        {
            ResultCode result = ResultCode.INTERNAL_ERROR;
            try
            {
                WebServiceRequest_GetConfiguration req = new WebServiceRequest_GetConfiguration(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode);
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                // Settings are applied only on SUCCESS. The returned code is the request's code
                // even when UpdateConfigurationValues skips or fails to write some settings.
                if (req.Result == ResultCode.SUCCESS)
                    UpdateConfigurationValues(req.ConfigSettings);
                result = req.Result;
            }
            catch (Exception exc)
            {
                Log.LogException(exc, "Unexpected exception in RepositoryService.GetConfiguration");
                result = ResultCode.INTERNAL_ERROR;
            }
            return result;
        }

        private static bool IsSecretKey(string key)
        {
            // A case-sensitive prefix test; values of matching keys are replaced by MaskedValue in
            // every log line below.
            return !string.IsNullOrEmpty(key) && (key.StartsWith("OpenStack") || key.StartsWith("SOLRERIOAuthentication"));
        }

        /// <summary>
        /// Walks the returned pairs in order and writes each to config. An element is skipped with
        /// a warning (or silently, if the element is null) when its key or value is null, its key
        /// has no ConfigKeyMap entry, or the mapped path is unusable. A failed write is logged and
        /// the loop continues, so one bad setting does not stop the rest.
        /// </summary>
        private void UpdateConfigurationValues(KeyValuePair[] configSettings)
        {
            if (configSettings == null)
                return;

            foreach (KeyValuePair setting in configSettings)
            {
                if (setting == null)
                    continue;

                if (setting.Key == null)
                {
                    Log.LogWarn("Null configuration key in getConfig response data");
                    continue;
                }
                if (setting.Value == null)
                {
                    Log.LogWarn("Null configuration value in getConfig response data (key = \"{0}\")", setting.Key);
                    continue;
                }

                string shownValue = IsSecretKey(setting.Key) ? MaskedValue : setting.Value;

                // Only keys already present in ConfigKeyMap are written; any other key is logged
                // and ignored.
                if (!Velneto.RetailPlatform.Config.Cfg.ValueExists(ConfigKeyMapKey, setting.Key))
                {
                    Log.LogWarn("Unrecognized configuration key \"{0}\" with value \"{1}\" returned by getConfiguration (key is not in Net2RetailStatic\\ConfigKeyMap)",
                        setting.Key, shownValue);
                    continue;
                }

                // Default section, used when the mapped path has no backslash or starts with one.
                string section = "Net2RetailDynamic";
                string valueName = Velneto.RetailPlatform.Config.Cfg.GetString(ConfigKeyMapKey, setting.Key);
                // Splits at the last backslash. "Net2RetailDynamic\Timers\Poll" gives section
                // "Net2RetailDynamic\Timers" and name "Poll". "Poll" gives section
                // Net2RetailDynamic and name "Poll". "\Poll" (index 0) drops the leading backslash
                // and keeps the default section.
                int lastBackslash = valueName.LastIndexOf('\\');
                // Catches "Sec\", which would leave an empty name. An empty mapped value also
                // lands here, because IndexOf gives -1 and Length - 1 is -1.
                if (lastBackslash == valueName.Length - 1)
                {
                    Log.LogWarn("Configuration value \"Net2RetailStatic\\ConfigKeyMap\\{0}\" should not end with a backslash", setting.Key);
                    continue;
                }
                if (lastBackslash > 0)
                {
                    section = valueName.Substring(0, lastBackslash);
                    valueName = valueName.Substring(lastBackslash + 1);
                }
                else if (lastBackslash == 0)
                {
                    valueName = valueName.Substring(1);
                }

                Log.LogInfo("Configuration Update: \"{0}\" = \"{1}\" (cfg entry = {2}\\{3})",
                    StringOrNull(setting.Key), StringOrNull(shownValue), StringOrNull(section), StringOrNull(valueName));
                try
                {
                    // Writes the real value, not shownValue, which exists only for logging.
                    Velneto.RetailPlatform.Config.Cfg.SetString(section, valueName, setting.Value);
                }
                catch (Exception exc)
                {
                    Log.LogException(exc, "Cfg.SetString(\"{0}\",\"{1}\",\"{2}\")",
                        StringOrNull(section), StringOrNull(valueName), StringOrNull(shownValue));
                }
            }
        }

        private string StringOrNull(string s)
        {
            // Keeps null arguments readable in formatted log messages.
            return (s == null) ? "null" : s;
        }

        private RepositoryService_v1_0.registerModuleRequestModule ModuleType2RegisterModuleRequestModule(ModuleType module)
        {
            if (module == ModuleType.N2R_FS)
                return RepositoryService_v1_0.registerModuleRequestModule.N2RFS;
            if (module == ModuleType.N2R_FL)
                return RepositoryService_v1_0.registerModuleRequestModule.N2RFL;
            // Plain Exception for any other module; callers rely on their own catch to turn it
            // into INTERNAL_ERROR.
            throw new Exception("Unrecognized ModuleType \"" + module.ToString() + "\" in RepositoryService.ModuleType2RegisterModuleRequestModule");
        }

        private RepositoryService_v1_0.unregisterModuleRequestModule ModuleType2UnregisterModuleRequestModule(ModuleType module)
        {
            if (module == ModuleType.N2R_FS)
                return RepositoryService_v1_0.unregisterModuleRequestModule.N2RFS;
            if (module == ModuleType.N2R_FL)
                return RepositoryService_v1_0.unregisterModuleRequestModule.N2RFL;
            throw new Exception("Unrecognized ModuleType \"" + module.ToString() + "\" in RepositoryService.ModuleType2UnregisterModuleRequestModule");
        }

        #endregion

        #region Internal Functions

        internal static ResultCode CheckCommandResultDetails(string details)
        {
            // Accepts every details string, including null, so the check in DoNotifyCommandResult
            // never stops the call.
            return ResultCode.SUCCESS;
        }

        internal static string CommandStatus2String(CommandStatus status)
        {
            switch (status)
            {
                case CommandStatus.SUCCESS:
                    return "SUCCESS";
                case CommandStatus.WARNING:
                    return "WARNING";
                case CommandStatus.ERROR:
                    return "ERROR";
                default:
                    // Any value other than the three listed throws; inside DoNotifyCommandResult
                    // this becomes INTERNAL_ERROR.
                    throw new Exception("Unrecognized CommandStatus \"" + status.ToString() + "\" in MonitoringService.CommandStatus2String");
            }
        }

        private ResultCode DoNotifyCommandResult(string commandId, CommandStatus status, string details, CommandTimes times)
        {
            ResultCode result = ResultCode.INTERNAL_ERROR;
            // A null or empty commandId is rejected with INVALID_COMMAND_ID before anything is
            // queued.
            if (commandId == null || commandId.Length == 0)
            {
                Log.LogErr("Respository.DoNotifyCommandResult - invalid commandId");
                return ResultCode.INVALID_COMMAND_ID;
            }

            result = CheckCommandResultDetails(details);
            if (result != ResultCode.SUCCESS)
                return result;

            try
            {
                // Duration is sent only when both times are set. For example, a start of 10:00:00
                // and an end of 10:01:30.7 give TotalSeconds 90.7, which the int cast truncates to
                // 90; an end before the start gives a negative value.
                bool durationSpecified = times != null && times.StartTime != DateTime.MinValue && times.EndTime != DateTime.MinValue;
                int duration = durationSpecified ? (int)(times.EndTime - times.StartTime).TotalSeconds : 0;
                // Uses EndTime when it is set, otherwise the Timestamp property. That property
                // captures the current time once and returns it until it is reassigned, so
                // repeated calls without an end time share the first value.
                DateTime timestamp = (times != null && times.EndTime != DateTime.MinValue) ? times.EndTime : Timestamp;
                WebServiceRequest_NotifyCommandResult req = GetWsrNotifyCommandResult(IdentityHelper.ConfiguredSubmitterID, IdentityHelper.ConfiguredCountryCode,
                    commandId, durationSpecified, duration, CommandStatus2String(status), details, timestamp);
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                result = req.Result;
            }
            catch (Exception exc)
            {
                Log.LogException(exc, "Unexpected exception in Respository.DoNotifyCommandResult");
                result = ResultCode.INTERNAL_ERROR;
            }
            return result;
        }

        internal DateTime Timestamp
        {
            get
            {
                if (mTimestamp == DateTime.MinValue)
                    mTimestamp = DateTime.Now;
                return mTimestamp;
            }
            set
            {
                mTimestamp = value;
            }
        }

        /// <summary>
        /// Fills the shared WsrNotifyCommandResult object instead of creating a new one. Every
        /// listed field is overwritten, so no value from a previous call survives in these fields.
        /// </summary>
        internal WebServiceRequest_NotifyCommandResult GetWsrNotifyCommandResult(string submitterId, string country, string commandId, bool durationSpecified,
            int duration, string statusCode, string statusDetails, DateTime timestamp)
        {
            WebServiceRequest_NotifyCommandResult req = WsrNotifyCommandResult;
            req.CommandId = commandId;
            req.Country = country;
            req.Duration = duration;
            req.DurationSpecified = durationSpecified;
            req.StatusCode = statusCode;
            req.StatusDetails = statusDetails;
            req.SubmitterId = submitterId;
            req.Timestamp = timestamp;
            return req;
        }

        /// <summary>
        /// The getter creates the request on first use. The setter allows a different request
        /// object to be placed here, and GetWsrNotifyCommandResult then fills that object.
        /// </summary>
        internal WebServiceRequest_NotifyCommandResult WsrNotifyCommandResult
        {
            get
            {
                if (mWsrNotifyCommandResult == null)
                    mWsrNotifyCommandResult = new WebServiceRequest_NotifyCommandResult();
                return mWsrNotifyCommandResult;
            }
            set
            {
                mWsrNotifyCommandResult = value;
            }
        }

        #endregion
    }
}
