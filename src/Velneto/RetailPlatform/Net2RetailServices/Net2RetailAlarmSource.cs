/*
 * Wraps one AlarmHelper alarm source and tracks the alarms raised through it.
 * Net2RetailAlarmManager creates one instance per key and calls AddAlarm and RemoveAlarm from
 * inside its own lock. An id is raised only when it is first added, with detail fields chosen by
 * the failure level. On removal the alarm is cleared through the helper unless a user already
 * cleared it. A private lock guards the alarm list, because AlarmClearedCallback comes through the
 * helper rather than the manager.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// This class represents the association between an alarm source and the alarms. The source could have 
    /// multiple alarms in it depending on the CommunicationFailureAlarmLevel. As the alarms are cleared or new 
    /// one added the list of alarms is maintained by this object. This class is thread safe. 
    /// </summary>
    internal class Net2RetailAlarmSource : IAlarmHelperCB
    {
        private AlarmHelper.AlarmHelper mAlarmHelper;
        public string SourceName { get; set; }
        public CommunicationFailureAlarmLevel CommunicationAlarmLevel { get; set; }
        /// <summary>
        /// The manager uses this as a reference count: it increments it on repeat adds and calls
        /// RemoveAlarm only once it drops to 0.
        /// </summary>
        public int AlarmCount { get; set; }

        private List<Net2RetailAlarm> mAlarms;
        private object mLock;

        internal Net2RetailAlarmSource(string sourceName, CommunicationFailureAlarmLevel communicationAlarmLevel)
        {
            mAlarmHelper = new AlarmHelper.AlarmHelper();

            SourceName = sourceName;
            CommunicationAlarmLevel = communicationAlarmLevel;
            // Starts at 1 because the manager creates a source only while handling the first
            // AddAlarm for its key.
            AlarmCount = 1;

            // Passing this as the IAlarmHelperCB makes user clears arrive through
            // AlarmClearedCallback.
            mAlarmHelper.Init("Net2RetailServices", SourceName, "Net2RetailServices", this);

            mLock = new object();
            mAlarms = new List<Net2RetailAlarm>();
        }

        /// <summary>
        /// Matches on alarm id alone, so any entry still in the list counts, even one a user has
        /// cleared.
        /// </summary>
        public bool AlarmExists(string alarmId)
        {
            lock (mLock)
            {
                Net2RetailAlarm alarm = mAlarms.Find(delegate (Net2RetailAlarm x)
                {
                    return x.AlarmId == alarmId;
                });

                if (alarm == null)
                {
                    return false;
                }
            }

            return true;
        }

        public void AddAlarm(string alarmId, string netId, string serviceName, string url)
        {
            lock (mLock)
            {
                Net2RetailAlarm alarm = mAlarms.Find(delegate (Net2RetailAlarm x)
                {
                    return x.AlarmId == alarmId;
                });

                // An id already in the list is ignored, so the same alarm is never raised twice by
                // this source.
                if (alarm == null)
                {
                    Net2RetailAlarm n2rAlarm = new Net2RetailAlarm(alarmId, netId, url);

                    n2rAlarm.AlarmClearedByUser = false;
                    mAlarms.Add(n2rAlarm);

                    // RaiseAllAlarms attaches NetId, ServiceName and URL, and RaiseAlarmsByNetId
                    // attaches NetId only. Any other level raises the alarm with no detail fields.
                    switch (CommunicationAlarmLevel)
                    {
                        case CommunicationFailureAlarmLevel.RaiseAllAlarms:
                            mAlarmHelper.RaiseAlarm(alarmId, new string[] { "OK" }, ALARMOBJECTSLib.tagAlarmClass.AlarmClass_WARNING, new string[] { "NetId", "ServiceName", "URL" }, new string[] { netId, serviceName, url });
                            break;
                        case CommunicationFailureAlarmLevel.RaiseAlarmsByNetId:
                            mAlarmHelper.RaiseAlarm(alarmId, new string[] { "OK" }, ALARMOBJECTSLib.tagAlarmClass.AlarmClass_WARNING, new string[] { "NetId" }, new string[] { netId });
                            break;
                        default:
                            mAlarmHelper.RaiseAlarm(alarmId, new string[] { "OK" }, ALARMOBJECTSLib.tagAlarmClass.AlarmClass_WARNING);
                            break;
                    }
                }
            }
        }

        public void RemoveAlarm(string alarmId)
        {
            lock (mLock)
            {
                int index = mAlarms.FindIndex(delegate (Net2RetailAlarm x)
                {
                    return x.AlarmId == alarmId;
                });

                if (index >= 0)
                {
                    // An alarm a user has cleared is not cleared again, but its entry is removed
                    // from the list either way.
                    if (mAlarms[index].AlarmClearedByUser == false)
                    {
                        mAlarmHelper.ClearAlarm(alarmId);
                    }
                    mAlarms.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Only flags the matching entry; it stays in the list until RemoveAlarm, so AlarmExists
        /// still reports it. An unknown id is ignored.
        /// </summary>
        public void AlarmClearedCallback(string alarmId, string alarmChoice)
        {
            lock (mLock)
            {
                Net2RetailAlarm alarm = mAlarms.Find(delegate (Net2RetailAlarm x)
                {
                    return x.AlarmId == alarmId;
                });

                if (alarm != null)
                {
                    alarm.AlarmClearedByUser = true;
                }
            }
        }
    }
}
