/*
 * Connects a system alarm collection to alarm handlers. When an alarm is raised, cleared or
 * updated, the collection calls back into this object, which notifies the configured multi-alarm
 * handlers and then rescans the whole collection to decide which per-alarm handler to start. Each
 * alarm's handler name and its blocking flag come from configuration, taken first from global
 * defaults, then from a prefix wildcard entry, then from an entry for the exact alarm number.
 * Blocking alarms are handled one at a time through _currentAlarm, while non-blocking alarms are
 * remembered by alarm ID in _nonBlockingAlarms. Handlers are created by reflection, and when that
 * yields nothing, a UIP navigation task of the same name is started instead. Both launch methods
 * and all three callbacks serialize on _alarmLock, and the collection is only created and
 * subscribed on the first LaunchAlarmHandler call.
 */
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.GenericAlarmHandler;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Velneto.RetailPlatform.RpCommonCode;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This class is the PM wrapper for AlarmMonitor in RetailPlatform.
    /// </summary>
    public partial class AlarmMonitorPM : IAlarmMonitor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlarmMonitorPM()
        {
            // Every message in this class goes through this one helper, under this fixed source
            // name.
            m_EventLogger = new LoggingHelper("AlarmMonitorPM");
            // Each construction calls Init on the three shared singletons; subscribing to alarm
            // events is not done here but deferred to the first LaunchAlarmHandler call.
            AlarmForwarder.Instance.Init();
            AlarmRepeater.Instance.Init();
            AlarmPrinterFatalMonitor.Instance.Init();
        }

        // Guard variable for when alarm set up done
        private bool _alarmSetupDone;

        // System alarm collection
        private ALARMOBJECTSLib.IEpxSystemAlarmCollection _sysAlarmCollection;
        /// <summary>
        /// Holds the one blocking alarm whose handler has been started. Null means the next
        /// blocking alarm found by a scan may be launched. OnAlarmCleared resets it when an alarm
        /// with the same alarmid is cleared.
        /// </summary>
        private object _currentAlarm;

        // Holds nonblocking alarm IDs that we've kicked off handlers for.
        private readonly Hashtable _nonBlockingAlarms = new Hashtable();

        private readonly LoggingHelper m_EventLogger; // Log handle

        /// <summary>
        /// Guards _currentAlarm, _nonBlockingAlarms, the setup flag and the collection field. It is
        /// taken by both launch methods and all three callbacks, so a callback never interleaves
        /// with a scan on another thread.
        /// </summary>
        private readonly object _alarmLock = new object();

        /// <summary>
        /// Once: takes the system alarm collection and listens to it for alarms raised, cleared and updated.
        /// </summary>
        private void SetupForAlarms()
        {
            // Only LaunchAlarmHandler calls this, and it does so inside _alarmLock, so the check
            // and the subscription below cannot run twice concurrently.
            if (_alarmSetupDone)
                return;

            // The three callbacks are attached only here, so no alarm notifications arrive before
            // the first LaunchAlarmHandler call.
            ALARMOBJECTSLib.EpxSystemAlarmCollectionClass sysAlarms = new ALARMOBJECTSLib.EpxSystemAlarmCollectionClass();
            sysAlarms.AlarmRaised += new ALARMOBJECTSLib.AlarmEventHandler(OnAlarmRaised);
            sysAlarms.AlarmCleared += new ALARMOBJECTSLib.AlarmEventHandler(OnAlarmCleared);
            sysAlarms.AlarmUpdated += new ALARMOBJECTSLib.AlarmEventHandler(OnAlarmUpdated);
            _sysAlarmCollection = sysAlarms;
            _alarmSetupDone = true;
        }

        #region IAlarmMonitor Members

        /// <summary>
        /// Launch alarm handler for current alarm
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void LaunchAlarmHandler()
        {
            // lock critical section that mutates multiple related variables
            lock (_alarmLock)
            {
                SetupForAlarms();

                int count = 0;
                try
                {
                    // If this read fails, count stays 0, the loop below does nothing and the
                    // method only logs.
                    count = _sysAlarmCollection.Count;
                }
                catch ( Exception excp )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In LaunchAlarmHandler() - Failed to get count from system alarm collection. Exception Log: {0}",
                        excp.ToString() );
                }
                m_EventLogger.LogEvent( EventSeverity.Informational,
                    "In LaunchAlarmHandler() - There are {0} alarms in system alarm collection.",
                    count );

                // Items are fetched with indexes 1 through count inclusive; with count 3, the loop
                // reads items 1, 2 and 3.
                for ( int i = 1; i <= count; i++ )
                {
                    ALARMOBJECTSLib.IEpxAlarm alarmObj = null;
                    try
                    {
                        alarmObj = (ALARMOBJECTSLib.IEpxAlarm) (_sysAlarmCollection[i]);
                    }
                    catch ( Exception excp )
                    {
                        m_EventLogger.LogEvent( EventSeverity.Error, "In LaunchAlarmHandler() - Failed to get alarm from system alarm collection. Exception Log: {0}",
                            excp.ToString() );
                    }
                    // A throwing indexer leaves alarmObj null, so both a failed fetch and a null
                    // item are skipped here.
                    if ( alarmObj == null )
                    {
                        m_EventLogger.LogEvent( EventSeverity.Error, "In LaunchAlarmHandler() - Null alarm object got from system alarm collection index of {0}. ",
                            i );
                        continue;
                    }

                    object alarmId = null;
                    string number = "";
                    // Get the Alarm ID
                    try
                    {
                        // Both values are needed: alarmid keys the non-blocking table, and number
                        // drives the configuration lookup. If either read throws, the alarm is
                        // skipped for this scan only.
                        alarmId = alarmObj.get_value( "alarmid" );
                        number = (string) alarmObj.get_value( "number" );
                    }
                    catch ( Exception excp )
                    {
                        m_EventLogger.LogEvent( EventSeverity.Error, "In LaunchAlarmHandler() - Failed to get alarmid or number from alarm object. Exception Log: {0}",
                            excp.ToString() );
                        continue;
                    }

                    // Check if we have a setting for this alarm number. If we do not then check
                    // if there is a global alarm setting. If we do not have one then fall back to the default alarm handler
                    string alarmHandlerName = Cfg.GetString( @"AlarmSettings", @"DefaultAlarmHandlerName",
                        @"AlarmHandler" );
                    // These two values are the global defaults that the wildcard and exact entries
                    // below fall back to.
                    bool isNonBlocking = Cfg.GetBool( @"AlarmSettings", "DefaultNonBlocking", false );

                    // The handler name for a generic class of alarm number can be specified with a hyphen and wildcard.
                    // e.g. 'FRN01-*'
                    // This can then be overridden by another more specific entry, e.g. 'FRN01-9'
                    string alarmNumberPrefix = number.Split( new char[] { '-' } )[ 0 ];
                    // Only the text before the first hyphen forms the prefix. Number "ABC-12"
                    // gives the key AlarmSettings\Alarms\ABC-*, and a number with no hyphen such
                    // as "ABC" gives the same key.
                    string alarmCfgKey = @"AlarmSettings\Alarms\" + alarmNumberPrefix + "-*";
                    // Each lookup passes the previous result as its default, so a value missing at
                    // one level keeps the value from the level above.
                    alarmHandlerName = Cfg.GetString( alarmCfgKey, @"AlarmHandlerName", alarmHandlerName );
                    bool isGenericNonBlocking = Cfg.GetBool( alarmCfgKey, "NonBlockingAlarm", isNonBlocking );

                    // Look for a specific config for this alarm number.
                    alarmCfgKey = @"AlarmSettings\Alarms\" + number;
                    // The exact-number entry is read last and therefore wins. If ABC-* names
                    // handler X and ABC-12 names Y, alarm ABC-12 gets Y while ABC-7 gets X.
                    alarmHandlerName = Cfg.GetString( alarmCfgKey, @"AlarmHandlerName", alarmHandlerName );
                    bool shouldBeTreatedAsNonBlocking = Cfg.GetBool( alarmCfgKey, "NonBlockingAlarm",
                        isGenericNonBlocking );

                    if ( shouldBeTreatedAsNonBlocking )
                    {
                        // A non-blocking alarm already in the table is left alone, so rescans
                        // triggered by later raises or clears do not start its handler again.
                        if ( !_nonBlockingAlarms.Contains( alarmId ) )
                        {
                            // This printer check runs only for a newly seen non-blocking alarm;
                            // blocking alarms and ReLaunchAlarmHandler do not call it.
                            AlarmPrinterFatalMonitor.Instance.CheckAlarmRaised( alarmObj, _sysAlarmCollection );

                            // A reflected handler takes priority. Only when
                            // CreateGenericAlarmHandler returns null is the name treated as a
                            // navigation task.
                            IGenericAlarmHandler genericAlarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>( alarmHandlerName );
                            if ( null != genericAlarmHandler )
                            {
                                genericAlarmHandler.SetAlarmObject( alarmObj );
                                genericAlarmHandler.HandleAlarm();
                            }
                            else
                            {
                                try
                                {
                                    // The same configured name serves both as the task's handler
                                    // name and as the UIP navigation name.
                                    AlarmTask task = new AlarmTask( alarmHandlerName, alarmObj );
                                    UIPManager.StartNavigationTask( alarmHandlerName, task );
                                }
                                catch ( Exception excp )
                                {
                                    m_EventLogger.LogEvent( EventSeverity.Error, "In LaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}",
                                        excp.ToString() );
                                    // Skipping here leaves the ID out of the table, so the next
                                    // scan tries to launch this alarm again.
                                    continue;
                                }
                            }
                            try
                            {
                                // Hashtable.Add throws on a null key. That is logged and leaves
                                // the alarm unrecorded, so later scans would launch it again.
                                _nonBlockingAlarms.Add( alarmId, null );
                            }
                            catch ( Exception excp )
                            {
                                m_EventLogger.LogEvent( EventSeverity.Error, "In LaunchAlarmHandler() - Failed to add alarm to collection. Exception Log: {0}",
                                    excp.ToString() );
                            }
                            m_EventLogger.LogEvent( EventSeverity.Informational,
                                                    "In LaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. This is a non blocking alarm.",
                                                    alarmHandlerName, number );
                        }
                    }
                    else
                    {
                        // While a blocking alarm is current, every other blocking alarm is passed
                        // over in this scan and in later ones until OnAlarmCleared frees the slot.
                        // The non-blocking branch does not depend on the slot.
                        if ( _currentAlarm == null )
                        {
                            // The slot is claimed before the handler starts and stays claimed on
                            // the navigation failure path below; only OnAlarmCleared resets it.
                            _currentAlarm = alarmObj;

                            IGenericAlarmHandler genericAlarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>( alarmHandlerName );
                            if ( null != genericAlarmHandler )
                            {
                                genericAlarmHandler.SetAlarmObject( alarmObj );
                                genericAlarmHandler.HandleAlarm();
                            }
                            else
                            {
                                try
                                {
                                    AlarmTask task = new AlarmTask( alarmHandlerName, alarmObj );
                                    UIPManager.StartNavigationTask( alarmHandlerName, task );
                                }
                                catch ( Exception excp )
                                {
                                    m_EventLogger.LogEvent( EventSeverity.Error, "In LaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}",
                                        excp.ToString() );
                                    continue;
                                }
                            }

                            m_EventLogger.LogEvent( EventSeverity.Informational,
                                "In LaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. ",
                                alarmHandlerName, number );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-raise any alarm in the IEpxSystemAlarmCollection that are no longer active.
        /// </summary>
        public void ReraiseAlarmsInEpxSystemAlarmCollection()
        {
            // Delegates entirely to ReLaunchAlarmHandler, under the same lock.
            ReLaunchAlarmHandler();
        }

        /// <summary>
        /// IReraiseAlarmExecutor: Relaunch the alarm handler with an alarm
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void ReLaunchAlarmHandler()
        {
            // lock critical section that mutates multiple related variables
            lock (_alarmLock)
            {
                // Unlike LaunchAlarmHandler, this does not call SetupForAlarms. If no scan has run
                // yet, the collection field is null, the Count read throws, the catch logs it and
                // count stays 0, so nothing is relaunched.
                int count = 0;
                try
                {
                    count = _sysAlarmCollection.Count;
                }
                catch ( Exception excp )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to get count from system alarm collection. Exception Log: {0}",
                        excp.ToString() );
                }
                m_EventLogger.LogEvent( EventSeverity.Informational,
                    "In ReLaunchAlarmHandler() - There are {0} alarms in system alarm collection.",
                    count );

                for ( int i = 1; i <= count; i++ )
                {
                    // Here the indexer is not wrapped in a try, so an exception from it leaves the
                    // method, releasing the lock, instead of skipping the item.
                    ALARMOBJECTSLib.IEpxAlarm alarmObj = (ALARMOBJECTSLib.IEpxAlarm) (_sysAlarmCollection[i]);
                    if ( alarmObj == null )
                    {
                        m_EventLogger.LogEvent( EventSeverity.Error, "In ReLaunchAlarmHandler() - Null alarm object got from system alarm collection index of {0}. ",
                            i );
                        continue;
                    }

                    object alarmId = null;
                    string number = "";
                    // Get the Alarm ID
                    try
                    {
                        alarmId = alarmObj.get_value( "alarmid" );
                        number = (string) alarmObj.get_value( "number" );
                    }
                    catch ( Exception excp )
                    {
                        m_EventLogger.LogEvent( EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to get alarmid or number from alarm object. Exception Log: {0}",
                            excp.ToString() );
                        continue;
                    }

                    // Check if we have a setting for this alarm number. If we do not then check
                    // if there is a global alarm setting. If we do not have one then fall back to the default alarm handler
                    string alarmHandlerName = Cfg.GetString( @"AlarmSettings", @"DefaultAlarmHandlerName",
                        @"AlarmHandler" );
                    // The handler name and blocking flag are resolved by the same three-level
                    // lookup as in LaunchAlarmHandler.
                    bool isNonBlocking = Cfg.GetBool( @"AlarmSettings", "DefaultNonBlocking", false );

                    // The handler name for a generic class of alarm number can be specified with a hyphen and wildcard.
                    // e.g. 'FRN01-*'
                    // This can then be overridden by another more specific entry, e.g. 'FRN01-9'
                    string alarmNumberPrefix = number.Split( new char[] { '-' } )[ 0 ];
                    string alarmCfgKey = @"AlarmSettings\Alarms\" + alarmNumberPrefix + "-*";
                    alarmHandlerName = Cfg.GetString( alarmCfgKey, @"AlarmHandlerName", alarmHandlerName );
                    bool isGenericNonBlocking = Cfg.GetBool( alarmCfgKey, "NonBlockingAlarm", isNonBlocking );

                    // Look for a specific config for this alarm number.
                    alarmCfgKey = @"AlarmSettings\Alarms\" + number;
                    alarmHandlerName = Cfg.GetString( alarmCfgKey, @"AlarmHandlerName", alarmHandlerName );
                    bool shouldBeTreatedAsNonBlocking = Cfg.GetBool( alarmCfgKey, "NonBlockingAlarm",
                        isGenericNonBlocking );

                    // Non-blocking alarms are launched again whether or not their ID is already in
                    // the table; this is where the method differs from LaunchAlarmHandler.
                    if ( shouldBeTreatedAsNonBlocking )
                    {
                        IGenericAlarmHandler genericAlarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>( alarmHandlerName );
                        if ( null != genericAlarmHandler )
                        {
                            genericAlarmHandler.SetAlarmObject( alarmObj );
                            genericAlarmHandler.HandleAlarm();
                        }
                        else
                        {
                            try
                            {
                                AlarmTask task = new AlarmTask( alarmHandlerName, alarmObj );
                                UIPManager.StartNavigationTask( alarmHandlerName, task );
                            }
                            catch ( Exception excp )
                            {
                                m_EventLogger.LogEvent( EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}",
                                    excp.ToString() );
                                continue;
                            }
                        }
                        // The ID is recorded only if absent, so alarms launched earlier cause no
                        // duplicate-key Add. The printer check is not made on this path.
                        if ( !_nonBlockingAlarms.Contains( alarmId ) )
                        {
                            _nonBlockingAlarms.Add( alarmId, null );
                        }
                        m_EventLogger.LogEvent( EventSeverity.Informational,
                                                "In ReLaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. This is a non blocking alarm.",
                                                alarmHandlerName, number );
                    }
                    else
                    {
                        // Blocking alarms follow the same single-slot rule as in
                        // LaunchAlarmHandler, so a blocking alarm that is already current is not
                        // started again.
                        if ( _currentAlarm == null )
                        {
                            _currentAlarm = alarmObj;

                            IGenericAlarmHandler genericAlarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>( alarmHandlerName );
                            if ( null != genericAlarmHandler )
                            {
                                genericAlarmHandler.SetAlarmObject( alarmObj );
                                genericAlarmHandler.HandleAlarm();
                            }
                            else
                            {
                                try
                                {
                                    AlarmTask task = new AlarmTask( alarmHandlerName, alarmObj );
                                    UIPManager.StartNavigationTask( alarmHandlerName, task );
                                }
                                catch ( Exception excp )
                                {
                                    m_EventLogger.LogEvent( EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}",
                                        excp.ToString() );
                                    continue;
                                }
                            }

                            m_EventLogger.LogEvent( EventSeverity.Informational,
                                "In ReLaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. ",
                                alarmHandlerName, number );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AlarmCleared Event
        /// </summary>
        public event EventHandler AlarmCleared;

        /// <summary>
        /// AlarmUpdated Event
        /// </summary>
        public event EventHandler AlarmUpdated;
        #endregion

        /// <summary>
        /// Matches the empty NotifyLaunch and is used only to get a BeginInvoke whose completion
        /// callback runs the rescan.
        /// </summary>
        private delegate void NotifyLaunchProc();

        /// <summary>
        /// Create generic alarm handler from its name.
        /// </summary>
        /// <typeparam name="T">The interface type of the alarm handler that should be created.</typeparam>
        /// <param name="alarmHandlerName">The fully qualified type name of the alarm handler to create.</param>
        /// <returns>The alarm handler instance, or null if it could not be created as the specified type.</returns>
        [ExcludeFromCodeCoverage]
        private T CreateGenericAlarmHandler<T>(string alarmHandlerName) where T : class
        {
            T handler = null;
            try
            {
                // Type.GetType returns null for a name it cannot resolve. That is logged at
                // informational level only, and callers then treat the name as a navigation task.
                Type t = Type.GetType( alarmHandlerName );
                if ( null != t )
                {
                    // CreateInstance needs a public parameterless constructor; without one it
                    // throws, which the catch below turns into a warning and a null result.
                    var instance = Activator.CreateInstance( t );
                    if ( null != instance )
                    {
                        // The as-cast yields null when the created object does not implement T, so
                        // a wrong type is treated the same as a missing one.
                        handler = instance as T;
                    }
                }
                else
                {
                    m_EventLogger.LogEvent( EventSeverity.Informational, @"Failed to create a Type object for the alarmHandlerName '{0}'. A null alarmHandler will be returned.", alarmHandlerName ?? "NULL" );
                }
            }
            catch (Exception ex)
            {
                // Type.GetType also throws for a null name, so a null name ends up here too and
                // gives a null result.
                m_EventLogger.LogEvent( EventSeverity.Warning, @"Problem instantiating GenericAlarmHandler {0} : {1}", alarmHandlerName, ex.ToString() );
            }

            // A new handler instance is created on every call; nothing is cached between alarms.
            return handler;
        }

        /// <summary>
        /// Alarm Cleared Callback Function from the alarm system
        /// </summary>
        /// <param name="alarm">Alarm</param>
        [ExcludeFromCodeCoverage]
        private void OnAlarmCleared(object alarm)
        {
            // lock critical section that mutates multiple related variables
            lock (_alarmLock)
            {
                // The order below matters. Subscribers and cleared handlers are told first, then
                // the blocking slot and the non-blocking table are updated, and the alarm is
                // deleted from the collection last.
                ALARMOBJECTSLib.IEpxAlarm alarmObj = (ALARMOBJECTSLib.IEpxAlarm) alarm;
                if ( alarmObj == null )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmCleared - Null Alarm object passed in." );
                    return;
                }

                // Get the Alarm ID
                object alarmId = null;
                string number;
                try
                {
                    alarmId = alarmObj.get_value("alarmid");
                    number = (string) alarmObj.get_value( "number" );

                }
                catch ( Exception excp )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmCleared() - Failed to get alarmid or number from alarm object. Exception Log: {0}",
                        excp.ToString() );
                    return;
                }

                m_EventLogger.LogEvent( EventSeverity.Informational, "Alarm Cleared Called Back for alarm {0}.", number );

                // Notify alarm cleared
                if ( AlarmCleared != null )
                {
                    // The event is raised while _alarmLock is held, with the alarm object as
                    // sender, so subscribers run inside the lock.
                    AlarmCleared( alarmObj, EventArgs.Empty );
                }

                NotifyMultiAlarmClearedHandlers( alarmObj );

                // Passes null where the raised-side check is given the collection.
                AlarmPrinterFatalMonitor.Instance.CheckAlarmCleared(alarmObj, null);

                // Set when the cleared alarm was the current blocking one, so the non-blocking
                // removal below is skipped for it.
                bool handlerLaunched   = false;

                // If current alarm is being cleared then launch next alarm handler.
                if ( _currentAlarm != null )
                {
                    object myAlarmId = null;
                    try
                    {
                        myAlarmId = ((ALARMOBJECTSLib.IEpxAlarm) _currentAlarm).get_value( "alarmid" );
                        if ( myAlarmId == null )
                        {
                            m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmCleared() - Failed to get alarmid from current alarm object." );
                            // These early returns also skip the non-blocking removal and the
                            // Delete call below, so in that case the cleared alarm stays in the
                            // collection.
                            return;
                        }

                    }
                    catch ( Exception excp )
                    {
                        m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmCleared() - Failed to get alarmid from current alarm object. Exception Log: {0}",
                            excp.ToString() );
                        return;
                    }

                    // IDs are compared by their string forms, so two boxed values with equal text
                    // match even when they are different objects.
                    if ( alarmId.ToString() == myAlarmId.ToString() )
                    {
                        _currentAlarm = null;
                        handlerLaunched = true;
                        m_EventLogger.LogEvent( EventSeverity.Informational, "Current Alarm {0} is being cleared. Launching next alarm handler.", number );
                        NotifyLaunchProc notifyProcess = new NotifyLaunchProc( NotifyLaunch );
                        // The rescan is queued rather than called directly. NotifyLaunch runs on a
                        // pool thread and its completion callback calls LaunchAlarmHandler, which
                        // waits for _alarmLock until this callback returns. By then the cleared
                        // alarm has normally been deleted, so the scan can pick the next blocking
                        // alarm.
                        notifyProcess.BeginInvoke( OnNotifyLaunch, notifyProcess );
                    }
                }

                // If non-blocking alarm is being cleared then remove it from the non-blocking alarm list.
                if ( !handlerLaunched && _nonBlockingAlarms.Contains( alarmId ) )
                {
                    // Removing the ID lets the same ID launch again if it is raised later.
                    // Clearing a non-blocking alarm queues no rescan.
                    _nonBlockingAlarms.Remove( alarmId );
                    m_EventLogger.LogEvent( EventSeverity.Informational, "A non-blocking Alarm {0} is being cleared.", number );
                }

                // Remove alarm from alarm collection.
                try
                {
                    // Delete is keyed by alarmid, and a failure is only logged.
                    _sysAlarmCollection.Delete( alarmId );
                    m_EventLogger.LogEvent( EventSeverity.Informational, "In OnAlarmCleared() - Alarm id of {0} number of {1} is being deleted from system alarm collection.",
                        alarmId.ToString(), number );
                }
                catch ( Exception excp )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmCleared() - Failed delete call to system alarm collection. Exception Log: {0}",
                        excp.ToString() );
                }
            }
        }

        /// <summary>
        /// Alarm Raised Callback Function from the alarm system
        /// </summary>
        /// <param name="alarm">Alarm</param>
        [ExcludeFromCodeCoverage]
        private void OnAlarmRaised(object alarm)
        {
            // lock critical section that mutates multiple related variables
            lock (_alarmLock)
            {
                // Only number is read here, for logging; the rescan fetches each alarm's alarmid
                // itself.
                ALARMOBJECTSLib.IEpxAlarm alarmObj = (ALARMOBJECTSLib.IEpxAlarm) alarm;
                if ( alarmObj == null )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmRaised - Null Alarm object passed in." );
                    return;
                }

                string number;
                try
                {
                    number = (string) alarmObj.get_value( "number" );
                }
                catch ( Exception excp )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmRaised() - Failed to get alarmid or number from alarm object. Exception Log: {0}",
                        excp.ToString() );
                    return;
                }

                m_EventLogger.LogEvent( EventSeverity.Informational, "Alarm Raised Called Back for alarm {0}. Start launching alarm handler.", number );

                // Raised multi-alarm handlers run synchronously on this callback's thread, inside
                // the lock, before the rescan is queued.
                NotifyMultiAlarmRaisedHandlers( alarmObj );

                NotifyLaunchProc notifyProcess = new NotifyLaunchProc( NotifyLaunch );
                // LaunchAlarmHandler rescans the whole collection rather than just this alarm, so
                // the new alarm is started only if the blocking rules allow it at that point.
                notifyProcess.BeginInvoke( OnNotifyLaunch, notifyProcess );
            }
        }

        /// <summary>
        /// Alarm Updated Callback Function from the alarm system
        /// </summary>
        /// <param name="alarm">Alarm</param>
        [ExcludeFromCodeCoverage]
        private void OnAlarmUpdated(object alarm)
        {
            // lock critical section that mutates multiple related variables
            lock (_alarmLock)
            {
                ALARMOBJECTSLib.IEpxAlarm alarmObj = (ALARMOBJECTSLib.IEpxAlarm) alarm;
                if ( alarmObj == null )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmUpdated - Null Alarm object passed in." );
                    return;
                }

                string number;
                try
                {
                    number = (string) alarmObj.get_value( "number" );
                }
                catch ( Exception excp )
                {
                    m_EventLogger.LogEvent( EventSeverity.Error, "In OnAlarmUpdated() - Failed to get alarmid or number from alarm object. Exception Log: {0}",
                        excp.ToString() );
                    return;
                }

                m_EventLogger.LogEvent( EventSeverity.Informational, "Alarm Updated Called Back for alarm {0}.", number );

                // Updates are only forwarded to AlarmUpdated subscribers, with the alarm as
                // sender; no handler launch and no table change follows.
                if ( AlarmUpdated != null )
                {
                    AlarmUpdated( alarmObj, EventArgs.Empty );
                }
            }
        }

        /// <summary>
        /// Runs nothing; when invoked through BeginInvoke, its completion calls OnNotifyLaunch on a
        /// pool thread.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void NotifyLaunch()
        {
        }

        [ExcludeFromCodeCoverage]
        private void OnNotifyLaunch( IAsyncResult ar )
        {
            // The IAsyncResult is not used. This only starts the rescan, which takes _alarmLock
            // itself.
            LaunchAlarmHandler();
        }

        /// <summary>
        /// Notifies multiple alarm raised handlers of the alarm raised event. Must not block (runs on alarm thread).
        /// </summary>
        /// <param name="alarmObj"></param>
        [ExcludeFromCodeCoverage]
        private void NotifyMultiAlarmRaisedHandlers( ALARMOBJECTSLib.IEpxAlarm alarmObj )
        {
            // Raised handlers come from subkeys of AlarmSettings\MultiAlarms, each naming its type
            // in the AlarmHandlerName value.
            NotifyGenericMultiAlarmHandlersImpl( alarmObj, @"AlarmSettings\MultiAlarms", @"AlarmHandlerName", GenericMultiAlarmType.Raised );
        }

        /// <summary>
        /// Notifies multiple alarm cleared handlers of the alarm cleared event.
        /// </summary>
        /// <param name="alarmObj">The alarm data.</param>
        [ExcludeFromCodeCoverage]
        private void NotifyMultiAlarmClearedHandlers( ALARMOBJECTSLib.IEpxAlarm alarmObj )
        {
            // Cleared handlers use a separate section and value name, so raised and cleared
            // handlers are configured independently.
            NotifyGenericMultiAlarmHandlersImpl( alarmObj, @"AlarmClearedSettings\AlarmsCleared", @"AlarmClearedHandlerName", GenericMultiAlarmType.Cleared );
        }

        /// <summary>
        /// Notifies multiple alarm handlers of the alarm or alarm cleared event.
        /// </summary>
        /// <param name="alarmObj">The alarm data.</param>
        /// <param name="alarmCfgSection">The alarm configuration section.</param>
        /// <param name="alarmHandlerCfgValueName">The alarm handler configuration section value name.</param>
        /// <param name="alarmType">The type of the alarm or alarm cleared event.</param>
        [ExcludeFromCodeCoverage]
        private void NotifyGenericMultiAlarmHandlersImpl(ALARMOBJECTSLib.IEpxAlarm alarmObj, string alarmCfgSection, string alarmHandlerCfgValueName, GenericMultiAlarmType alarmType )
        {
            try
            {
                string alarmNumber = (string)alarmObj.get_value( @"number" );
                // Each subkey name is a pattern matched against the alarm number. Every matching
                // subkey's handler runs, so one alarm can reach several handlers.
                string[] alarmHandlerNames = Cfg.GetSubKeyNames(alarmCfgSection );

                foreach ( string alarmHandlerNameSetting in alarmHandlerNames )
                {
                    if ( WildcardHelper.CheckWildcardValueMatch( alarmNumber, alarmHandlerNameSetting ) )
                    {

                        // For a subkey named P, the handler name is read from the value under
                        // alarmCfgSection\P; a missing value gives null.
                        string alarmHandlerName = Cfg.GetString( Path.Combine( alarmCfgSection, alarmHandlerNameSetting ),
                            alarmHandlerCfgValueName, null );

                        // A matching subkey without a handler name is skipped.
                        if ( !string.IsNullOrEmpty( alarmHandlerName ) )
                        {
                            IGenericMultiAlarmHandler alarmHandler = CreateGenericAlarmHandler<IGenericMultiAlarmHandler>( alarmHandlerName );
                            if ( null != alarmHandler )
                            {
                                try
                                {
                                    // Each handler's exception is caught here, so the remaining
                                    // matching handlers still run.
                                    alarmHandler.HandleAlarm( alarmObj, alarmType );
                                }
                                catch ( Exception exc )
                                {
                                    m_EventLogger.LogEvent( EventSeverity.Error, @"NotifyGenericMultiAlarmHandlersImpl - Exception calling {1}: {0}", exc.ToString(), alarmHandlerName );
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception exc )
            {
                // An exception outside a handler call, such as reading the number or the subkey
                // names, ends the whole notification pass at that point.
                m_EventLogger.LogEvent( EventSeverity.Error, @"NotifyGenericMultiAlarmHandlersImpl - Failed to iterate through the alarm settings: {0}", exc.ToString() );
            }
        }
    }
}
