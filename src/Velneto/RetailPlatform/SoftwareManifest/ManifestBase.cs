using Velneto.RetailPlatform.Logging;
using System;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceHistoryLog;

namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// The common part of a manifest manager: the manifests are config sets
    /// (one root Cfg key per ManifestType), guarded by a named system mutex.
    /// A derived class supplies the names of its mutex, its keys and its log sources.
    /// </summary>
    public abstract class ManifestBase
    {
        /// <summary>
        /// The names of the keys inside a manifest.
        /// </summary>
        protected enum CfgSet
        {
            Entries
        }

        // Config names of the values kept on the manifest's root key
        private static readonly string EnabledConfigName = "Enabled";
        private static readonly string ManifestVersionConfigName = "ManifestVersion";
        private static readonly string LastUpdatedConfigName = "LastUpdated";

        #region Settings supplied by the derived class

        protected abstract string DeviceLoggingSourceName { get; }
        protected abstract string LoggingSourceName { get; }
        protected abstract string ManifestSystemMutexName { get; }
        protected abstract string PrivateRootCfgKey { get; }
        protected abstract string CurrentManifestRootCfgKey { get; }
        protected abstract string SafeManifestRootCfgKey { get; }
        protected abstract string ReferenceManifestRootCfgKey { get; }
        protected abstract string ExternalManifestRootCfgKey { get; }
        protected abstract int ManifestVersion { get; }

        #endregion

        private bool? mEnabled;
        private Mutex mManifestMutex;
        private LoggingHelper mLoggingHelper;

        /// <summary>
        /// Enables or disables the component; until set, it is read from the
        /// "Enabled" value of the private settings key (disabled if absent).
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (mEnabled == null)
                {
                    mEnabled = Cfg.GetBool(PrivateRootCfgKey, EnabledConfigName, false);
                }
                return mEnabled.Value;
            }
            set
            {
                mEnabled = value;
            }
        }

        protected LoggingHelper LoggingHelper
        {
            get
            {
                if (mLoggingHelper == null)
                {
                    mLoggingHelper = new LoggingHelper(LoggingSourceName);
                }
                return mLoggingHelper;
            }
        }

        /// <summary>
        /// A manifest exists when its Entries key does.
        /// </summary>
        public bool ManifestExists(ManifestType manifestType)
        {
            return Cfg.KeyExists(ConvertManifestTypeToCfgKey(manifestType) + "\\" + CfgSet.Entries);
        }

        /// <summary>
        /// Take the system wide manifest mutex (the same thread may take it again).
        /// </summary>
        protected void LockManifest()
        {
            if (mManifestMutex == null)
            {
                mManifestMutex = new Mutex(false, ManifestSystemMutexName);
            }
            try
            {
                mManifestMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // The previous owner died; we own it now.
            }
        }

        protected void UnLockManifest()
        {
            if (mManifestMutex != null)
            {
                mManifestMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Create the (empty) manifest if it doesn't exist.
        /// </summary>
        protected void CreateManifest(ManifestType manifestType)
        {
            if (ManifestExists(manifestType))
            {
                return;
            }

            string manifestKey = ConvertManifestTypeToCfgKey(manifestType);
            if (!Cfg.CreateSubKey(manifestKey, CfgSet.Entries.ToString()))
            {
                string msg = "Could not create the " + manifestType + " manifest at " + manifestKey;
                LoggingHelper.LogErr(msg);
                throw new Exception(msg);
            }
            Cfg.SetInt(manifestKey, ManifestVersionConfigName, ManifestVersion);
        }

        /// <summary>
        /// Remove all the contents of the manifest.
        /// </summary>
        protected void DeleteManifest(ManifestType manifestType)
        {
            DeleteManifest(manifestType, false);
        }

        /// <summary>
        /// Remove all the contents of the manifest; bLogIt also records it in the device history log.
        /// </summary>
        protected void DeleteManifest(ManifestType manifestType, bool bLogIt)
        {
            string manifestKey = ConvertManifestTypeToCfgKey(manifestType);
            string[] subKeys = Cfg.GetSubKeyNames(manifestKey);
            if (subKeys != null)
            {
                foreach (string subKey in subKeys)
                {
                    Cfg.DeleteKey(manifestKey + "\\" + subKey);
                }
            }
            if (bLogIt)
            {
                UpdateDeviceHistoryLog("Manifest Deleted," + manifestType.ToString());
            }
        }

        protected string ConvertManifestTypeToCfgKey(ManifestType manifestType)
        {
            switch (manifestType)
            {
                case ManifestType.Current:
                    return CurrentManifestRootCfgKey;
                case ManifestType.Safe:
                    return SafeManifestRootCfgKey;
                case ManifestType.Reference:
                    return ReferenceManifestRootCfgKey;
                case ManifestType.External:
                    return ExternalManifestRootCfgKey;
                default:
                    throw new ArgumentException("Unknown manifest type: " + manifestType);
            }
        }

        /// <summary>
        /// Add an entry from this component to the device history log.
        /// </summary>
        protected void UpdateDeviceHistoryLog(string message)
        {
            try
            {
                new DeviceHistoryLogger().AddEntry(new DeviceHistoryLogEntry(DeviceLoggingSourceName, message));
            }
            catch (Exception e)
            {
                LoggingHelper.LogErr("Could not update the device history log with \"" + message + "\": " + e.Message);
            }
        }

        /// <summary>
        /// Record the version and time of the last change on the Current manifest.
        /// </summary>
        protected void UpdateManifestAttributes()
        {
            string manifestKey = ConvertManifestTypeToCfgKey(ManifestType.Current);
            Cfg.SetInt(manifestKey, ManifestVersionConfigName, ManifestVersion);
            Cfg.SetString(manifestKey, LastUpdatedConfigName, DateTime.Now.ToString("s"));
        }
    }
}
