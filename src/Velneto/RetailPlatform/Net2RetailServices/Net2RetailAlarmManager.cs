using System;
using System.Text;
using System.Collections.Generic;
using Velneto.RetailPlatform.AlarmHelper;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// This class handles all the usage of the alarms by N2r object. This class maintains a list of alarm sources
    /// based on what Communication Failure Level is set in config. The manager is thread safe such that any of the
    /// N2r calls the association with  the agent are using the correct alarm source. 
    /// </summary>
    internal class Net2RetailAlarmManager
    {
        // Thread safe variables
        private Dictionary<string, Net2RetailAlarmSource> mNet2RetailAlarmSources;
        private object mLock;

        private string mSourceNamePrefix;
        private string mNetIdToUseWhenNetIdIsBlank;
        private CommunicationFailureAlarmLevel mCommunicationAlarmLevel;

        internal Net2RetailAlarmManager()
        {
            mNet2RetailAlarmSources = new Dictionary<string, Net2RetailAlarmSource>();
            mLock = new object();

            mSourceNamePrefix = (Cfg.ValueExists("Net2RetailStatic", "AlarmSourcePrefix") == true) ? Cfg.GetString("Net2RetailStatic", "AlarmSourcePrefix") : "Net2Retail";
            mNetIdToUseWhenNetIdIsBlank = (Cfg.ValueExists("Net2RetailStatic", "NetIdToUseWhenNetIdIsBlank") == true) ? Cfg.GetString("Net2RetailStatic", "NetIdToUseWhenNetIdIsBlank") : "Repository";
            string cFL = (Cfg.ValueExists("Net2RetailStatic", "CommunicationFailureAlarmLevel") == true) ? Cfg.GetString("Net2RetailStatic", "CommunicationFailureAlarmLevel") : "RaiseOnlyOneAlarm";
            mCommunicationAlarmLevel = (CommunicationFailureAlarmLevel)Enum.Parse(typeof(CommunicationFailureAlarmLevel), cFL);
        }

        internal bool AlarmExists(string alarmId, string netId, string serviceName)
        {
            bool alarmExists = false;

            string keyName = GetKeyName(alarmId, netId, serviceName);
            lock (mLock)
            {
                if (mNet2RetailAlarmSources.ContainsKey(keyName))
                {
                    alarmExists = mNet2RetailAlarmSources[keyName].AlarmExists(alarmId);
                }
                else
                {
                    alarmExists = false;
                }
            }

            return alarmExists;
        }

        internal void AddAlarm(string alarmId, string netId, string serviceName, string url)
        {
            string keyName = GetKeyName(alarmId, netId, serviceName);

            lock (mLock)
            {
                if (mNet2RetailAlarmSources.ContainsKey(keyName) == false)
                {
                    mNet2RetailAlarmSources.Add(keyName, new Net2RetailAlarmSource(keyName, mCommunicationAlarmLevel));
                    mNet2RetailAlarmSources[keyName].AddAlarm(alarmId, netId, serviceName, url);
                }
                else
                {
                    if (mNet2RetailAlarmSources[keyName].AlarmCount == 0)
                    {
                        // Covers two cases, one where the association is still there and the alarm was cleared by a 
                        // user and the other when the association had been removed.
                        mNet2RetailAlarmSources[keyName].AddAlarm(alarmId, netId, serviceName, url);
                    }
                    mNet2RetailAlarmSources[keyName].AlarmCount ++;
                }
            }
        }

        internal void RemoveAlarm(string alarmId, string netId, string serviceName)
        {
            string keyName = GetKeyName(alarmId, netId, serviceName);

            lock (mLock)
            {
                if (mNet2RetailAlarmSources.ContainsKey(keyName))
                {
                    mNet2RetailAlarmSources[keyName].AlarmCount--;
                    if (mNet2RetailAlarmSources[keyName].AlarmCount == 0)
                    {
                        mNet2RetailAlarmSources[keyName].RemoveAlarm(alarmId);
                        // Leaving the alarm source in the dictionary to maintain the alarm count
                    }
                }
            }
        }

        private string GetKeyName(string alarmId, string netId, string serviceName)
        {
            string keyName;
            switch (mCommunicationAlarmLevel)
            {
                case CommunicationFailureAlarmLevel.RaiseAllAlarms:
                    {
                        netId = (netId == null || netId.Length == 0) ? mNetIdToUseWhenNetIdIsBlank : netId;
                        keyName = alarmId + "." + mSourceNamePrefix + "." + netId + "." + serviceName;
                        break;
                    }
                case CommunicationFailureAlarmLevel.RaiseAlarmsByNetId:
                    {
                        netId = (netId == null || netId.Length == 0) ? mNetIdToUseWhenNetIdIsBlank : netId;
                        keyName = alarmId + "." + mSourceNamePrefix + "." + netId;
                        break;
                    }
                default:
                    {
                        keyName = alarmId + "." + mSourceNamePrefix;
                        break;
                    }
            }

            return keyName;
        }
   }
}
