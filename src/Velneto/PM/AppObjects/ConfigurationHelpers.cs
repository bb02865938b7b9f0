/*
 * Reads and writes per-task settings for the configuration download service in the platform
 * configuration store. Each task lives under its own subkey, made of the service key, a backslash,
 * the task name and a trailing backslash. Each getter reads one value there. GetEnabledTasks lists
 * every subkey of the service key and keeps the ones whose Enabled value is true, in the order Cfg
 * returns them. SetJsonEtag is the only writer in this class.
 */
using System.Collections.Generic;

using Cfg = Velneto.RetailPlatform.Config.Cfg;

namespace Velneto.PM.AppObjects
{
    public class ConfigurationDownloadCfgHelper
    {
        private const string CONFIG_DOWLOADER_CFG = "ConfigurationDownloadService";
        private const string CFG_JSON_ETAG = "JsonEtag";
        private const string CFG_ENABLED = "Enabled";
        private const string CFG_JSON_OUPUT_FILE = "JsonOutputFile";
        private const string CFG_SERVICE_PARAMETER = "ConfigServiceParameter";
        private const string CFG_HELPER_TYPE = "HelperType";

        private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("ConfigurationDownloadCfgHelper");

        public ConfigurationDownloadCfgHelper()
        {
        }

        public bool GetEnabled(string strTask)
        {
            // For a task named Sales, this builds ConfigurationDownloadService\Sales\.
            string strCfgPath = CONFIG_DOWLOADER_CFG + @"\" + strTask + @"\";
            // Calls the Cfg overload that takes no default, so what a missing Enabled value
            // returns is decided by Cfg.
            return Cfg.GetBool(strCfgPath, CFG_ENABLED);
        }

        public string GetConfigServiceParameter(string strTask)
        {
            string strCfgPath = CONFIG_DOWLOADER_CFG + @"\" + strTask + @"\";
            return Cfg.GetString(strCfgPath, CFG_SERVICE_PARAMETER);
        }
        public string GetJsonOutputFile(string strTask)
        {
            string strCfgPath = CONFIG_DOWLOADER_CFG + @"\" + strTask + @"\";
            // The stored value is passed through PathAccessor.Qualify, so callers get the
            // qualified path rather than the raw configured text.
            return RetailPlatform.Config.PathAccessor.Qualify(Cfg.GetString(strCfgPath, CFG_JSON_OUPUT_FILE));
        }

        public string GetHelperType(string strTask)
        {
            string strCfgPath = CONFIG_DOWLOADER_CFG + @"\" + strTask + @"\";
            return Cfg.GetString(strCfgPath, CFG_HELPER_TYPE);
        }

        public string GetJsonEtag(string strTask)
        {
            string strCfgPath = CONFIG_DOWLOADER_CFG + @"\" + strTask + @"\";
            return Cfg.GetString(strCfgPath, CFG_JSON_ETAG);
        }

        public void SetJsonEtag(string strTask, string strValue)
        {
            string strCfgPath = CONFIG_DOWLOADER_CFG + @"\" + strTask + @"\";
            Cfg.SetString(strCfgPath, CFG_JSON_ETAG,strValue);
        }

        public string[] GetEnabledTasks()
        {
            List<string> strTasks = new List<string>();

            // Each subkey name is treated as a task name and checked through GetEnabled.
            string[] allTask = Cfg.GetSubKeyNames(CONFIG_DOWLOADER_CFG);
            foreach (string strTask in allTask)
            {
                if (GetEnabled(strTask))
                {
                    strTasks.Add(strTask);
                }
            }
            
            return strTasks.ToArray();
        }

    }
}
