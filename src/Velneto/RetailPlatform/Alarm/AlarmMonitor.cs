/*
 * Tracks the alarms in a system alarm collection and dispatches each one to a handler chosen from
 * configuration, doing all of its work on the hidden form's thread under one lock. The raised,
 * cleared, updated and re-raised callbacks first marshal themselves onto that thread with Invoke.
 * They then notify listeners and the multi-alarm handlers. Finally they schedule a rescan:
 * BeginInvoke runs an empty delegate, and its completion callback calls LaunchAlarmHandler or
 * ReLaunchAlarmHandler. A rescan resolves each alarm's handler name and blocking flag from
 * configuration, then either calls a generic handler directly or starts a UIP navigation task.
 * _currentAlarm lets only one blocking alarm be handled at a time, and _nonBlockingAlarms records
 * which non-blocking ids already have a handler; clearing an alarm releases its slot and deletes
 * it from the collection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.GenericAlarmHandler;
using Velneto.RetailPlatform.Logging; //for LoggingHelper
using Velneto.RetailPlatform.RpCommonCode; // for wildcard config
using Velneto.RetailPlatform.Config; // System config class
using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.Alarm
{
	public partial class AlarmMonitor : System.Windows.Forms.Form, IAlarmMonitor
	{
    #region Members Private

        private System.ComponentModel.Container components;
        /// <summary>
        /// Sole instance, created lazily by Instance; the protected constructor means other code
        /// has to go through that property.
        /// </summary>
        private static AlarmMonitor _instance;
        private bool _alarmSetupDone;
        /// <summary>
        /// System alarm collection scanned by both launch methods, whose loops request indexes 1
        /// through Count; OnAlarmCleared deletes cleared alarms from it by id.
        /// </summary>
        private IEpxSystemAlarmCollection _sysAlarmCollection;
        /// <summary>
        /// The blocking alarm whose handler has been started; while it is non-null no other
        /// blocking alarm is launched. Only OnAlarmCleared sets it back to null, when the cleared
        /// alarm's id matches this alarm's id.
        /// </summary>
        private object _currentAlarm;
        /// <summary>
        /// Serializes both launch methods and the OnAlarm callbacks, so scans and changes to
        /// _currentAlarm and _nonBlockingAlarms never interleave; a Monitor lock can be re-entered
        /// by the thread that already holds it.
        /// </summary>
        private readonly object _alarmLock = new object();
        private LoggingHelper m_EventLogger = null;
        /// <summary>
        /// Used as a set: keys are ids of non-blocking alarms whose handler has been launched, and
        /// values are always null. LaunchAlarmHandler skips ids already present, and OnAlarmCleared
        /// removes them again.
        /// </summary>
        private Hashtable _nonBlockingAlarms = new Hashtable();

        #endregion        

    #region Construction

        /// <summary>
        /// Protected so the form is only built through Instance; InitializeComponent runs first,
        /// then the logger that every method here writes to is created.
        /// </summary>
        protected AlarmMonitor()
		{
      this.InitializeComponent();

      m_EventLogger = new LoggingHelper("AlarmMonitor");
    }
   
    /// <summary>
    /// Builds an 8x8 borderless form that starts minimized and stays out of the taskbar; its window
    /// handle is what InvokeRequired and Invoke use to marshal the alarm callbacks onto the thread
    /// that created it.
    /// </summary>
    private void InitializeComponent()
		{
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(8, 8);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AlarmMonitor";
      this.ShowInTaskbar = false;
      this.Text = "AlarmMonitor";
      this.WindowState = System.Windows.Forms.FormWindowState.Minimized;

    }

        #endregion

        #region Methods Private

        /// <summary>
        /// Rescans the whole system alarm collection under _alarmLock and launches handlers only
        /// for alarms not already being handled. Because it works from the collection rather than
        /// from one alarm, it can be called after any raise or clear.
        /// </summary>
        public void LaunchAlarmHandler()
        {
            lock (_alarmLock)
            {

                // Called on every scan before the collection is read; ReLaunchAlarmHandler reads
                // _sysAlarmCollection without this step.
                SetupForAlarms();
                //For non-blocking alarms, Launch the alarm handlers even the current alarm is not null.
                //1. collect all alarms in this.sysAlarmCollection
                //2. get the alarm id of each alarm
                //3. check if this alarm id is in "CurrentNonBlockingAlarms" array (for state handler to see if there are still non-blocking alarms)
                //4. if not, add the alarm id to "CurrentNonBlockingAlarms" array, also call corresponding alarm handler dll.
                //5. if yes, don't do anything.
                int numOfAlarms = 0;
                // If Count throws, numOfAlarms stays 0: the failure is logged and the loop below
                // does nothing.
                try
                {
                    numOfAlarms = _sysAlarmCollection.Count;
                }
                catch (Exception ex)
                {
                    m_EventLogger.LogEvent(EventSeverity.Error, "In LaunchAlarmHandler() - Failed to get count from system alarm collection. Exception Log: {0}", ex.ToString());
                }

                m_EventLogger.LogEvent(EventSeverity.Debug, "In LaunchAlarmHandler() - There are {0} alarms in system alarm collection.", numOfAlarms);

                // Walks indexes 1 through Count inclusive, so index 0 is never requested.
                for (int index = 1; index <= numOfAlarms; ++index)
                {
                    IEpxAlarm alarmObj = null;

                    try
                    {
                        // A failed fetch leaves alarmObj null, and the check below logs it and
                        // moves on instead of aborting the scan.
                        alarmObj = (IEpxAlarm)_sysAlarmCollection.get_Alarm(index);

                    }
                    catch (Exception ex)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Error, "In LaunchAlarmHandler() - Failed to get alarm from system alarm collection. Exception Log: {0}", ex.ToString());
                    }

                    //alarm may be deleted... anyway, null object may be received from api.
                    if (alarmObj == null)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Error, "In LaunchAlarmHandler() - Null alarm object got from system alarm collection index of {0}. ", index);
                    }
                    else //alarm object is valid.
                    {

                        object alarmId = null;
                        string alarmNumber = "";
                        try
                        {
                            alarmId = alarmObj.get_value(AlarmDefinitions.alarmIdName);
                            alarmNumber = (string)alarmObj.get_value(AlarmDefinitions.alarmNumberName);
                        }
                        catch (Exception ex)
                        {
                            m_EventLogger.LogEvent(EventSeverity.Error, "In LaunchAlarmHandler() - Failed to get alarmid or number from alarm object. Exception Log: {0}", ex.ToString());
                            // An alarm whose id or number can't be read is skipped, and the
                            // remaining alarms are still processed.
                            continue;
                        }

                        // Find/Determine the correct alarm handler to use

                        /****
			 * Lookup precedence is:
			 * 1) Specific Alarm Settings
			 * 2) Wildcard match
			 * 3) Default settings
			 ****/


                        bool defNonBlocking;
                        // Lowest tier of the lookup: the default handler name and blocking mode.
                        // DefaultLocalAlarmHandlerName and blocking (false) are used when the
                        // settings are absent.
                        string defAlarmHandlerName =
                            Cfg.GetString(AlarmDefinitions.AlarmSettingsPath,
                                          AlarmDefinitions.AlarmSettingsDefaultName,
                                          AlarmDefinitions.DefaultLocalAlarmHandlerName);
                        defNonBlocking = Cfg.GetBool(AlarmDefinitions.AlarmSettingsPath,
                                                     AlarmDefinitions.AlarmSettingsDefaultNonBlockingName,
                                                     false);

                        // check if this is numeric wild card
                        string originalAlarmIdentifier = alarmNumber;
                        // Split with a count of 2 cuts at the first '-' only. For example,
                        // "1234-Paper low" gives "1234" and "Paper low". A number with no '-'
                        // stays whole as element 0, so "1234" also leads to the wildcard key
                        // "1234-*".
                        var splitOriginalAlarmIdentifier = originalAlarmIdentifier.Split(new[] { '-' }, 2);
                        string numericWildCardAlarmIdentifier = splitOriginalAlarmIdentifier[0];
                        // Middle tier: settings under Alarms\<prefix>-*, each read falling back to
                        // the default read just above.
                        string settingsPath = AlarmDefinitions.AlarmSettingsPath + @"\Alarms\" + numericWildCardAlarmIdentifier + "-*";
                        string alarmHandlerName = Cfg.GetString(settingsPath,
                                                       AlarmDefinitions.AlarmSettingsNameValueName,
                                                       defAlarmHandlerName);

                        bool nonBlocking =
                            Cfg.GetBool(settingsPath,
                                        AlarmDefinitions.AlarmSettingsNonBlockingValueName,
                                        defNonBlocking);

                        // Check if there is a specific alarm setting
                        settingsPath = AlarmDefinitions.AlarmSettingsPath + @"\Alarms\" + alarmNumber;
                        // Top tier: settings under the full alarm number override the wildcard
                        // values. For "1234-Paper low", the key Alarms\1234-Paper low wins over
                        // Alarms\1234-*, which in turn wins over the defaults.
                        alarmHandlerName = Cfg.GetString(settingsPath,
                                                         AlarmDefinitions.AlarmSettingsNameValueName,
                                                         alarmHandlerName);

                        nonBlocking =
                            Cfg.GetBool(settingsPath,
                                        AlarmDefinitions.AlarmSettingsNonBlockingValueName,
                                        nonBlocking);

                        if (nonBlocking)
                        {
                            // An id already in _nonBlockingAlarms has a handler launched, so
                            // repeated scans leave it alone until OnAlarmCleared removes the id.
                            // The printer-fatal check below therefore also runs once per id here,
                            // and ReLaunchAlarmHandler does not call it.
                            if (!_nonBlockingAlarms.Contains(alarmId))
                            {
                                // direct printer fatal alarms remotely for support...
                                AlarmPrinterFatalMonitor.Instance.CheckAlarmRaised(alarmObj, _sysAlarmCollection);

                                // try to look for IGenericAlarmHandler
                                IGenericAlarmHandler alarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>(alarmHandlerName);
                                //if it is there, then call it directly (instead of starting a task.)

                                if (alarmHandler != null)
                                {
                                    // Generic handlers run synchronously on this thread while
                                    // _alarmLock is held, so the scan moves to the next alarm only
                                    // after HandleAlarm returns.
                                    alarmHandler.SetAlarmObject(alarmObj);
                                    alarmHandler.HandleAlarm();
                                }
                                else
                                {
                                    // call existing alarm logic
                                    try
                                    {
                                        AlarmTask at = new AlarmTask(alarmHandlerName, alarmObj);
                                        // Reached when no IGenericAlarmHandler could be created:
                                        // the handler name doubles as the UIP navigation task
                                        // name, and the AlarmTask carries the alarm into that
                                        // task.
                                        UIPManager.StartNavigationTask(alarmHandlerName, at);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_EventLogger.LogEvent(EventSeverity.Error, "In LaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}", ex.ToString());
                                        // Skipping here leaves the id out of _nonBlockingAlarms,
                                        // so the next scan tries to launch this alarm again.
                                        continue;
                                    }
                                }

                                try
                                {
                                    // The id is recorded only after a launch succeeded, which is
                                    // what keeps later scans from launching it a second time; a
                                    // failed Add is logged and does not stop the scan.
                                    _nonBlockingAlarms.Add(alarmId, null);
                                }
                                catch (Exception ex)
                                {
                                    m_EventLogger.LogEvent(EventSeverity.Error, "In LaunchAlarmHandler() - Failed to add alarm to collection. Exception Log: {0}", ex.ToString());
                                }

                                m_EventLogger.LogEvent(EventSeverity.Debug, "In LaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. This is a non blocking alarm.", alarmHandlerName, alarmNumber);
                            }
                        }
                        else // Blocking alarm handlers
                             // The alarm not handled at this time and no alarm is being handled
                        {
                            // Only one blocking alarm is handled at a time. Other blocking alarms
                            // stay in the collection untouched and are picked up by the scan that
                            // OnAlarmCleared schedules once the current one clears.
                            if (_currentAlarm == null)
                            {
                                // Claimed before the handler starts, so any later blocking alarm
                                // in this same loop finds _currentAlarm non-null and is passed
                                // over.
                                _currentAlarm = alarmObj;
                                // try to look for IGenericAlarmHandler
                                IGenericAlarmHandler alarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>(alarmHandlerName);
                                //if it is there, then call it directly (instead of starting a task.)

                                if (alarmHandler != null)
                                {
                                    alarmHandler.SetAlarmObject(alarmObj);
                                    alarmHandler.HandleAlarm();
                                }
                                else
                                {
                                    // call existing alarm logic
                                    try
                                    {
                                        AlarmTask at = new AlarmTask(alarmHandlerName, alarmObj);
                                        UIPManager.StartNavigationTask(alarmHandlerName, at);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_EventLogger.LogEvent(EventSeverity.Error, "In LaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}", ex.ToString());
                                        continue;
                                    }
                                }

                                m_EventLogger.LogEvent(EventSeverity.Debug, "In LaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. ", alarmHandlerName, alarmNumber);
                            }
                        }
                    }
                    // Go to the next alarm, the next iteration of this for loop will properly queue up our next alarm.
                }


            }
        }

        /// <summary>
        /// Can be called from any thread: ReLaunchAlarmHandler always runs on the form's thread,
        /// and Invoke blocks the caller until it finishes.
        /// </summary>
        public void ReraiseAlarmsInEpxSystemAlarmCollection()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new AlarmsReRaisedHandler(ReLaunchAlarmHandler));
            }
            else
            {
                ReLaunchAlarmHandler();
            }
        }

        /// <summary>
        /// Uses the same scan and configuration precedence as LaunchAlarmHandler, with three
        /// differences. It does not call SetupForAlarms, an exception from get_Alarm is not caught,
        /// and non-blocking alarms are relaunched even when their id is already recorded. Blocking
        /// alarms still respect _currentAlarm, so the one being handled is not started twice.
        /// </summary>
        public void ReLaunchAlarmHandler()
        {
            lock (_alarmLock)
            {
                int numOfAlarms = 0;
                try
                {
                    numOfAlarms = _sysAlarmCollection.Count;
                }
                catch (Exception ex)
                {
                    m_EventLogger.LogEvent(EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to get count from system alarm collection. Exception Log: {0}", ex.ToString());
                }

                m_EventLogger.LogEvent(EventSeverity.Debug, "In ReLaunchAlarmHandler() - There are {0} alarms in system alarm collection.", numOfAlarms);

                for (int index = 1; index <= numOfAlarms; ++index)
                {
                    IEpxAlarm alarmObj = (IEpxAlarm)_sysAlarmCollection.get_Alarm(index);

                    if (alarmObj == null)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Error, "In ReLaunchAlarmHandler() - Null alarm object got from system alarm collection index of {0}. ", index);
                    }
                    else
                    {

                        object alarmId = null;
                        string alarmNumber = "";
                        try
                        {
                            alarmId = alarmObj.get_value(AlarmDefinitions.alarmIdName);
                            alarmNumber = (string)alarmObj.get_value(AlarmDefinitions.alarmNumberName);
                        }
                        catch (Exception ex)
                        {
                            m_EventLogger.LogEvent(EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to get alarmid or number from alarm object. Exception Log: {0}", ex.ToString());
                            continue;
                        }

                        // Find/Determine the correct alarm handler to use

                        /****
			 * Lookup precedence is:
			 * 1) Specific Alarm Settings
			 * 2) Wildcard match
			 * 3) Default settings
			 ****/


                        bool defNonBlocking;
                        string defAlarmHandlerName =
                            Cfg.GetString(AlarmDefinitions.AlarmSettingsPath,
                                          AlarmDefinitions.AlarmSettingsDefaultName,
                                          AlarmDefinitions.DefaultLocalAlarmHandlerName);
                        defNonBlocking = Cfg.GetBool(AlarmDefinitions.AlarmSettingsPath,
                                                     AlarmDefinitions.AlarmSettingsDefaultNonBlockingName,
                                                     false);

                        // check if this is numeric wild card
                        string originalAlarmIdentifier = alarmNumber;
                        var splitOriginalAlarmIdentifier = originalAlarmIdentifier.Split(new[] { '-' }, 2);
                        string numericWildCardAlarmIdentifier = splitOriginalAlarmIdentifier[0];



                        // Same precedence as in LaunchAlarmHandler: defaults, then
                        // Alarms\<prefix>-*, then Alarms\<full number>, each read falling back to
                        // the value before it.
                        string settingsPath = AlarmDefinitions.AlarmSettingsPath + @"\Alarms\" + numericWildCardAlarmIdentifier + "-*";
                        string alarmHandlerName = Cfg.GetString(settingsPath,
                                                       AlarmDefinitions.AlarmSettingsNameValueName,
                                                       defAlarmHandlerName);

                        bool nonBlocking =
                            Cfg.GetBool(settingsPath,
                                        AlarmDefinitions.AlarmSettingsNonBlockingValueName,
                                        defNonBlocking);

                        // Check if there is a specific alarm setting
                        settingsPath = AlarmDefinitions.AlarmSettingsPath + @"\Alarms\" + alarmNumber;
                        alarmHandlerName = Cfg.GetString(settingsPath,
                                                         AlarmDefinitions.AlarmSettingsNameValueName,
                                                         alarmHandlerName);

                        nonBlocking =
                            Cfg.GetBool(settingsPath,
                                        AlarmDefinitions.AlarmSettingsNonBlockingValueName,
                                        nonBlocking);

                        // Every non-blocking alarm's handler runs again here without consulting
                        // _nonBlockingAlarms first; the set is only topped up afterwards.
                        if (nonBlocking)
                        {
                            // Find which alarm handler dll to call, 

                            // try to look for IGenericAlarmHandler
                            IGenericAlarmHandler alarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>(alarmHandlerName);
                            //if it is there, then call it directly (instead of starting a task.)

                            if (alarmHandler != null)
                            {
                                alarmHandler.SetAlarmObject(alarmObj);
                                alarmHandler.HandleAlarm();
                            }
                            else
                            {
                                // call existing alarm logic
                                try
                                {
                                    AlarmTask at = new AlarmTask(alarmHandlerName, alarmObj);
                                    UIPManager.StartNavigationTask(alarmHandlerName, at);
                                }
                                catch (Exception ex)
                                {
                                    m_EventLogger.LogEvent(EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}", ex.ToString());
                                    // Skipping here means an id that wasn't yet recorded stays
                                    // unrecorded when its task fails to start.
                                    continue;
                                }
                            }

                            // Contains is checked first because Hashtable.Add throws on a
                            // duplicate key, and ids launched by an earlier scan are already
                            // present.
                            if (!_nonBlockingAlarms.Contains(alarmId))
                            {
                                _nonBlockingAlarms.Add(alarmId, null);
                            }

                            m_EventLogger.LogEvent(EventSeverity.Debug, "In ReLaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. This is a non blocking alarm.", alarmHandlerName, alarmNumber);
                        }
                        else // Blocking alarm handlers
                        {
                            // The alarm not handled at this time and no alarm is being handled
                            if (_currentAlarm == null)
                            {
                                // As in LaunchAlarmHandler, claiming _currentAlarm before
                                // launching makes every later blocking alarm in this pass wait.
                                _currentAlarm = alarmObj;

                                // try to look for IGenericAlarmHandler
                                IGenericAlarmHandler alarmHandler = CreateGenericAlarmHandler<IGenericAlarmHandler>(alarmHandlerName);
                                //if it is there, then call it directly (instead of starting a task.)

                                if (alarmHandler != null)
                                {
                                    alarmHandler.SetAlarmObject(alarmObj);
                                    alarmHandler.HandleAlarm();
                                }
                                else
                                {
                                    // call existing alarm logic
                                    try
                                    {
                                        AlarmTask at = new AlarmTask(alarmHandlerName, alarmObj);
                                        UIPManager.StartNavigationTask(alarmHandlerName, at);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_EventLogger.LogEvent(EventSeverity.Error, "In ReLaunchAlarmHandler() - Failed to StartNavigationTask. Exception Log: {0}", ex.ToString());
                                        continue;
                                    }
                                }

                                m_EventLogger.LogEvent(EventSeverity.Debug, "In ReLaunchAlarmHandler() - Launched Alarm Handler {0} for alarm number {1}. ", alarmHandlerName, alarmNumber);

                            }
                        }
                    }

                    // Go to the next alarm, the next iteration of this for loop will properly queue up our next alarm.
                }

            }
        }

        #endregion

        #region Methods Public

        /// <summary>
        /// On first access, creates the form and then initializes AlarmForwarder, AlarmRepeater and
        /// AlarmPrinterFatalMonitor, in that order. _instance is assigned before those Init calls,
        /// so any call to Instance made during them returns this same form instead of building
        /// another.
        /// </summary>
        public static AlarmMonitor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AlarmMonitor();

                    AlarmForwarder.Instance.Init();
                    AlarmRepeater.Instance.Init();
                    AlarmPrinterFatalMonitor.Instance.Init();
                }

                return _instance;
            }
        }

        #endregion

        #region Event Handlers Private

        /// <summary>
        /// Delegate types that let each callback re-enter itself through Control.Invoke with its
        /// own signature, which is how the callbacks move onto the form's thread.
        /// </summary>
        private delegate void AlarmRaisedHandler(object alarm);

        private delegate void AlarmClearedHandler(object alarm);
        private delegate void AlarmUpdatedHandler(object alarm);
        private delegate void AlarmsReRaisedHandler();


        /// <summary>
        /// Raised on the form's thread while _alarmLock is held, with the cleared alarm as sender
        /// and null event args.
        /// </summary>
        public event EventHandler AlarmCleared;
        /// <summary>
        /// Raised the same way as AlarmCleared, with the updated alarm as sender and null event
        /// args.
        /// </summary>
        public event EventHandler AlarmUpdated;

        /// <summary>
        /// OnNotifyLaunchProc has the AsyncCallback shape, so OnNotifyLaunch and OnNotifyReLaunch
        /// can re-invoke themselves; NotifyLaunchProc wraps the empty NotifyLaunch for BeginInvoke.
        /// </summary>
        private delegate void OnNotifyLaunchProc(IAsyncResult ar);
        private delegate void NotifyLaunchProc();

        #endregion Event Handlers Private

        #region Methods Private

        /// <summary>
        /// This method will dynamically create a handler that implements IGenericAlarmHandler interface based on
        /// the fully qualified name passed in.  
        /// </summary>
        /// <typeparam name="T">the interface that the generic alarm handler will dynamically instiate.</typeparam>
        /// <param name="alarmHandlerName">the full name and assembly name of the alarm handler</param>
        /// <returns>A class that implements the interface passed in.</returns>
        private T CreateGenericAlarmHandler<T>(string alarmHandlerName) where T : class
        {
            // Resolves the name with Type.GetType, so it needs an assembly-qualified name unless
            // the type is in the calling assembly or mscorlib, then creates the object with its
            // public parameterless constructor. The result is null when the type isn't found, when
            // creation throws (logged as an error) or when the object doesn't implement T; callers
            // treat null as "start a navigation task" or "skip".
            T obj = default(T);
            try
            {
                Type type = Type.GetType(alarmHandlerName);
                if (null != type)
                {
                    var objCreated = Activator.CreateInstance(type);
                    if (objCreated != null)
                    {
                        // A type that exists but doesn't implement T yields null from the as cast,
                        // with no log entry.
                        obj = objCreated as T;
                    }
                }
                else
                {
                    m_EventLogger.LogEvent(EventSeverity.Debug, "Failed to create a Type object for the alarmHandlerName '{0}'. A null alarmHandler will be returned.", alarmHandlerName == null ? "NULL" : alarmHandlerName);
                }

            }
            catch (Exception ex)
            {
                m_EventLogger.LogEvent(EventSeverity.Error,
                                        "Problem instantiating GenericAlarmHandler {0} : {1}",
                                        alarmHandlerName,
                                        ex.ToString());
            }
            return obj;
        }


        /// <summary>
        /// On the form's thread, fires AlarmCleared and calls the cleared multi-alarm handlers and
        /// the printer-fatal check. It then releases whichever slot the alarm held and deletes the
        /// alarm from the system collection.
        /// </summary>
        private void OnAlarmCleared(object alarm)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new AlarmClearedHandler(OnAlarmCleared),
                    new object[] { alarm });
            }
            else
            {
                lock (_alarmLock)
                {
                    //1. get alarmid from alarm object
                    //2. if alarm id is the same as current alarm's id, 
                    //   reset the current alarm and
                    //   launch a new task for the next alarm.
                    //3. if not the same, check if alarm id is in "CurrentNonBlockingAlarms" array,
                    //   if yes, remove this alarm id from this array.
                    //4. delete this alarm.
                    IEpxAlarm alarmObj = (IEpxAlarm)alarm;

                    if (alarmObj == null)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmCleared - Null Alarm object passed in.");
                    }
                    else
                    {
                        object alarmId = null;
                        string alarmNumber = "";
                        try
                        {
                            alarmId = alarmObj.get_value(AlarmDefinitions.alarmIdName);
                            alarmNumber = (string)alarmObj.get_value(AlarmDefinitions.alarmNumberName);
                        }
                        catch (Exception ex)
                        {
                            m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmCleared() - Failed to get alarmid or number from alarm object. Exception Log: {0}", ex.ToString());
                            // Returning here also skips the delete below, so an alarm whose id
                            // can't be read stays in the collection.
                            return;
                        }

                        m_EventLogger.LogEvent(EventSeverity.Debug, "Alarm Cleared Called Back for alarm {0}.", alarmNumber);

                        // Listeners, the multi-alarm handlers and the printer check all run before
                        // _currentAlarm or _nonBlockingAlarms is changed.
                        if (AlarmCleared != null)
                        {
                            AlarmCleared(alarmObj, null);
                        }
                        NotifyMultiAlarmClearedHandlers(alarmObj);

                        AlarmPrinterFatalMonitor.Instance.CheckAlarmCleared(alarmObj, null);

                        bool cancelledAlarmProcessor = false;

                        if (_currentAlarm != null)
                        {
                            object cAlarmId = null;
                            try
                            {
                                cAlarmId = ((IEpxAlarm)_currentAlarm).get_value(AlarmDefinitions.alarmIdName);
                                if (cAlarmId == null)
                                {
                                    m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmCleared() - Failed to get alarmid from current alarm object.");
                                    // If the current alarm's id can't be read, the method returns
                                    // before releasing any slot or deleting the cleared alarm.
                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmCleared() - Failed to get alarmid from current alarm object. Exception Log: {0}", ex.ToString());
                                return;
                            }

                            // Ids are compared as strings because they arrive as boxed objects,
                            // and == on two object references compares identity. For example, two
                            // separately boxed 42 values are unequal as objects, but both print
                            // "42".
                            if (alarmId.ToString() == cAlarmId.ToString())
                            {
                                _currentAlarm = null;
                                cancelledAlarmProcessor = true;
                                m_EventLogger.LogEvent(EventSeverity.Debug, "Current Alarm {0} is being cleared. Launching next alarm handler.", alarmNumber);
                                // The next launch is deferred. BeginInvoke runs the empty
                                // NotifyLaunch on a pool thread, and its callback OnNotifyLaunch
                                // then has to Invoke back onto the form's thread, which is still
                                // busy here. So LaunchAlarmHandler starts only once the form's
                                // thread is free again, after the cleanup and delete below.
                                var notifyThread = new NotifyLaunchProc(NotifyLaunch);
                                notifyThread.BeginInvoke(OnNotifyLaunch, notifyThread);
                            }
                        }

                        // note: not nested, because it's possible for a launched handler to die before re-launching.
                        if (!cancelledAlarmProcessor)
                        {
                            //if this alarm id is not in the non-blocking alarm list, just delete this alarm.
                            if (_nonBlockingAlarms.Contains(alarmId))
                            {
                                // Frees the id, so if an alarm with the same id appears in the
                                // collection again, LaunchAlarmHandler will launch a handler for
                                // it.
                                _nonBlockingAlarms.Remove(alarmId);
                                m_EventLogger.LogEvent(EventSeverity.Debug, "A non-blocking Alarm {0} is being cleared.", alarmNumber);
                            }
                        }

                        try
                        {
                            // The alarm is deleted whether it was blocking, non-blocking or
                            // untracked; a failed delete is only logged.
                            _sysAlarmCollection.Delete(alarmId);
                            m_EventLogger.LogEvent(EventSeverity.Debug, "In OnAlarmCleared() - Alarm id of {0} number of {1} is being deleted from system alarm collection.", alarmId.ToString(), alarmNumber);
                        }
                        catch (Exception ex)
                        {
                            m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmCleared() - Failed delete call to system alarm collection. Exception Log: {0}", ex.ToString());
                        }

                    }//else not null

                }
            }// lock

        }

        /// <summary>
        /// On the form's thread, runs the raised multi-alarm handlers for this alarm at once and
        /// then schedules LaunchAlarmHandler by the same deferred BeginInvoke route as
        /// OnAlarmCleared. That scan covers the whole collection, so the id and number are read
        /// here only to validate and log the alarm.
        /// </summary>
        private void OnAlarmRaised(object alarm)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new AlarmRaisedHandler(OnAlarmRaised),
                    new object[] { alarm });
            }
            else
            {
                //Launch corresponding alarm handler.

                lock (_alarmLock)
                {
                    IEpxAlarm alarmObj = (IEpxAlarm)alarm;

                    if (alarmObj == null)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmRaised - Null Alarm object passed in.");
                    }
                    else
                    {
                        object alarmId = null;
                        string alarmNumber = "";
                        try
                        {
                            alarmId = alarmObj.get_value(AlarmDefinitions.alarmIdName);
                            alarmNumber = (string)alarmObj.get_value(AlarmDefinitions.alarmNumberName);
                        }
                        catch (Exception ex)
                        {
                            m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmRaised() - Failed to get alarmid or number from alarm object. Exception Log: {0}", ex.ToString());
                            // An unreadable alarm is logged, and neither the multi-alarm handlers
                            // nor the rescan run for it.
                            return;
                        }

                        m_EventLogger.LogEvent(EventSeverity.Debug, "Alarm Raised Called Back for alarm {0}. Start launching alarm handler.", alarmNumber);
                        var notifyThread = new NotifyLaunchProc(NotifyLaunch);

                        // Multi-alarm handlers receive the alarm before its single configured
                        // handler, which only starts once the deferred scan reaches it.
                        NotifyMultiAlarmRaisedHandlers(alarmObj);

                        notifyThread.BeginInvoke(OnNotifyLaunch, notifyThread);
                    }
                }
            }
        }

        /// <summary>
        /// Only forwards updates: once the id and number are read, it raises AlarmUpdated; no
        /// handler is launched and no tracking state changes.
        /// </summary>
        private void OnAlarmUpdated(object alarm)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new AlarmUpdatedHandler(OnAlarmUpdated),
                    new object[] { alarm });
            }
            else
            {
                //1. get alarm id from alarm object
                //2. fire AlarmUpdated event.

                lock (_alarmLock)
                {
                    IEpxAlarm alarmObj = (IEpxAlarm)alarm;

                    if (alarmObj == null)
                    {
                        m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmUpdated - Null Alarm object passed in.");
                    }
                    else
                    {
                        object alarmId = null;
                        string alarmNumber = "";
                        try
                        {
                            alarmId = alarmObj.get_value(AlarmDefinitions.alarmIdName);
                            alarmNumber = (string)alarmObj.get_value(AlarmDefinitions.alarmNumberName);
                        }
                        catch (Exception ex)
                        {
                            m_EventLogger.LogEvent(EventSeverity.Error, "In OnAlarmUpdated() - Failed to get alarmid or number from alarm object. Exception Log: {0}", ex.ToString());
                            return;
                        }

                        m_EventLogger.LogEvent(EventSeverity.Debug, "Alarm Updated Called Back for alarm {0}.", alarmNumber);

                        if (AlarmUpdated != null)
                        {
                            AlarmUpdated(alarmObj, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Schedules ReLaunchAlarmHandler by the same deferred route that OnAlarmRaised uses for
        /// LaunchAlarmHandler, with OnNotifyReLaunch as the completion callback.
        /// </summary>
        private void OnAlarmReRaised()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new AlarmsReRaisedHandler(OnAlarmReRaised));
            }
            else
            {
                lock (_alarmLock)
                {
                    var notifyThread = new NotifyLaunchProc(NotifyLaunch);
                    notifyThread.BeginInvoke(OnNotifyReLaunch, notifyThread);
                }
            }
        }

        /// <summary>
        /// Does nothing; it only gives BeginInvoke something to run, and the real work happens in
        /// the completion callback.
        /// </summary>
        private void NotifyLaunch()
        {

        }

        /// <summary>
        /// Completion callback for NotifyLaunch. It arrives on a pool thread, so it re-enters
        /// itself through Invoke and then runs LaunchAlarmHandler on the form's thread, where that
        /// method takes _alarmLock.
        /// </summary>
        private void OnNotifyLaunch(IAsyncResult ar)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new OnNotifyLaunchProc(OnNotifyLaunch),
                    new object[] { ar });
            }
            else
            {
                LaunchAlarmHandler();
            }
        }

        /// <summary>
        /// Same as OnNotifyLaunch but ends in ReLaunchAlarmHandler; OnAlarmReRaised is its only
        /// scheduler in this class.
        /// </summary>
        private void OnNotifyReLaunch(IAsyncResult ar)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(
                    new OnNotifyLaunchProc(OnNotifyReLaunch),
                    new object[] { ar });
            }
            else
            {
                ReLaunchAlarmHandler();
            }
        }



        #endregion Methods

        #region Notification of generic alarms handlers upon clearing/raising

        /// <summary>
        /// This method will call the corresponding alarm handler for a given alarm. The assumption is that this alarm is
        /// raised.
        /// </summary>
        /// <param name="alarmObj"></param>
        private void NotifyMultiAlarmRaisedHandlers(IEpxAlarm alarmObj)
        {
            // Raised handlers are looked up under AlarmSettings\MultiAlarms, where each matching
            // subkey names its class in the AlarmHandlerName value.
            NotifyGenericMultiAlarmHandlersImpl(alarmObj, @"AlarmSettings\MultiAlarms",
                "AlarmHandlerName", GenericMultiAlarmType.AlarmRaised);
        }

        /// <summary>
        /// This method will call the corresponding alarm handler for a given alarm. The assumption is that this alarm is
        /// cleared
        /// </summary>
        private void NotifyMultiAlarmClearedHandlers(IEpxAlarm alarmObj)
        {
            // Cleared handlers use a separate section, AlarmClearedSettings\AlarmsCleared, with
            // the value name AlarmClearedHandlerName.
            NotifyGenericMultiAlarmHandlersImpl(alarmObj, @"AlarmClearedSettings\AlarmsCleared",
                "AlarmClearedHandlerName", GenericMultiAlarmType.AlarmCleared);
        }

        /// <summary>
        /// Each subkey name under alarmCfgSection is a wildcard pattern tested against the alarm's
        /// number text, in the order GetSubKeyNames returns them. Every matching subkey with a
        /// non-empty handler name gets a freshly created IGenericMultiAlarmHandler, called with
        /// alarmType, so one alarm can reach several handlers.
        /// </summary>
        private void NotifyGenericMultiAlarmHandlersImpl(
            IEpxAlarm alarmObj,
            string alarmCfgSection,
            string alarmHandlerCfgValueName,
            GenericMultiAlarmType alarmType)
        {
            try
            {
                string alarmNumAndText = (string)alarmObj.get_value(AlarmDefinitions.alarmNumberName);

                string[] cfgLine = Cfg.GetSubKeyNames(alarmCfgSection);

                foreach (string s in cfgLine)
                {
                    if (WildcardHelper.CheckWildcardValueMatch(alarmNumAndText, s))
                    {
                        string multiAlarmHandlerName = Cfg.GetString(
                            Path.Combine(alarmCfgSection, s),
                            alarmHandlerCfgValueName,
                            null);

                        // A matching subkey with no handler value, or an empty one, is skipped
                        // without logging.
                        if (!string.IsNullOrEmpty(multiAlarmHandlerName))
                        {
                            IGenericMultiAlarmHandler multiAlarmHandler =
                                CreateGenericAlarmHandler<IGenericMultiAlarmHandler>(multiAlarmHandlerName);

                            if (multiAlarmHandler != null)
                            {
                                // Each handler call has its own catch, so a failing handler is
                                // logged and the remaining subkeys are still checked.
                                try
                                {
                                    multiAlarmHandler.HandleAlarm(alarmObj, alarmType);
                                }
                                catch (Exception exception)
                                {
                                    m_EventLogger.LogEvent(EventSeverity.Error,
                                        "NotifyGenericMultiAlarmHandlersImpl - Exception calling {1}: {0}",
                                        exception.ToString(), multiAlarmHandlerName);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Reached when reading the number, listing subkeys, matching or reading a value
                // throws; any subkeys not yet visited are then skipped.
                m_EventLogger.LogEvent(EventSeverity.Error,
                    "NotifyGenericMultiAlarmHandlersImpl - Failed to iterate through the alarm settings: {0}",
                    exception.ToString());
            }
        }

        #endregion
    }
}
