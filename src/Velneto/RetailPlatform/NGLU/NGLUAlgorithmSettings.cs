/*
 * Reads plugin settings from the configuration store under the NGLUAlgorithm\ key: the names of
 * the plugin subkeys and, for each plugin, its class type and order.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.NGLU
{
    public class NGLUAlgorithmSettings
    {
        #region const strings

        const string pluginConfigPath = ("NGLUAlgorithm\\");
        const string CLASS_TYPE = "Type";
        const string PLUGIN_ORDER = "pluginOrder";

        #endregion
        private LoggingHelper _eventLogger;

        public NGLUAlgorithmSettings()
        {
            _eventLogger = new LoggingHelper("NGLUAlgorithmSettings");
        }

        public string[] PluginNames
        {
            get 
            {
                return Config.Cfg.GetSubKeyNames(pluginConfigPath);
            }
        }
        public string GetPluginClass(string pluginName)
        {
            return Config.Cfg.GetString(pluginConfigPath + pluginName, CLASS_TYPE);
        }

        public int GetPluginOrder(string pluginName)
        {
            // A plugin with no pluginOrder value gets int.MaxValue, so an ascending sort places it
            // after every plugin with a smaller order.
            return Config.Cfg.GetInt(pluginConfigPath + pluginName, PLUGIN_ORDER, int.MaxValue);
        }


        public string GetConfigPath(string pluginName)
        {
            // Unlike the keys above, this adds a trailing backslash, giving NGLUAlgorithm\X\ for
            // plugin X.
            return pluginConfigPath + pluginName + "\\";
        }


    }
}
