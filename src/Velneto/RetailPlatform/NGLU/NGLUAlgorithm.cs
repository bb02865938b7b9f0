/*
 * Keeps one shared instance that reads plugin names, class names and order numbers from
 * NGLUAlgorithmSettings, sorts them by order, and creates each plugin by reflection the first time
 * the plugin list is read. Callers reach a plugin by name through GetImagePlugin, which triggers
 * that loading and throws when the name is missing or its object could not be made. Logging,
 * settings and the plugin list are created lazily and skipped by serialization, so a deserialized
 * copy rebuilds them on first use. The finalizer disposes any plugin objects that implement
 * IDisposable.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;



namespace Velneto.RetailPlatform.NGLU
{
    [Serializable]
    public class NGLUAlgorithm
    {
        /// <summary>
        /// Holds the single instance handed out by Instance; it is created on the first read and
        /// reused afterwards.
        /// </summary>
        static private NGLUAlgorithm _ngluAlgorithm = null;
        static private NGLULayoutSelector _layoutPicker;


        /// <summary>
        /// Excluded from serialization; the Log getter recreates it whenever it is null, including
        /// after deserialization.
        /// </summary>
        [NonSerialized]
        LoggingHelper _eventLogger = null;
        protected LoggingHelper Log
        {
            get
            {
                if (null == _eventLogger)
                {
                    _eventLogger = new LoggingHelper("NGLUAlgorithm");
                }
                return _eventLogger;
            }
        }


        /// <summary>
        /// Not serialized; the Settings getter creates a fresh NGLUAlgorithmSettings on first use,
        /// and LoadPlugins and AddPluginObject read plugin names, classes, order and paths from it.
        /// </summary>
        [NonSerialized]
        private NGLUAlgorithmSettings _settings = null;
        private NGLUAlgorithmSettings Settings
        {
            get
            {
                if (null == _settings)
                {
                    _settings = new NGLUAlgorithmSettings();
                }
                return _settings;
            }
        }

        /// <summary>
        /// One configured plugin: its settings name, the type name handed to Type.GetType, its sort
        /// order, and the created object, which stays null until AddPluginObject succeeds.
        /// </summary>
        public class PluginData
        {
            public string pluginName;
            public string pluginType;
            public int pluginOrder;
            public INGLUPlugin pluginInstance = null;

            public PluginData(string name, string classType, int order)
            {
                pluginName = name;
                pluginType = classType;
                pluginOrder = order;
                pluginInstance = null;
            }
        }

        public class PluginDataComparer : IComparer<PluginData>
        {
            /// <summary>
            /// Orders plugins by ascending pluginOrder; List.Sort is not stable, so plugins with
            /// equal order may come out in any relative order.
            /// </summary>
            public int Compare(PluginData x, PluginData y)
            {
                return x.pluginOrder.CompareTo(y.pluginOrder);
            }
        }

        [NonSerialized]
        private List<PluginData> _plugins = null;
        protected List<PluginData> Plugins
        {
            get 
            {
                // An empty list counts as not loaded, so when settings list no plugins the load is
                // attempted again on every read. Loading fills the list before any object is
                // created, so a plugin whose class cannot be made still has an entry, with a null
                // instance.
                if (null == _plugins || _plugins.Count == 0)
                {
                    _plugins = new List<PluginData>();
                    this.LoadPlugins();
                    foreach(PluginData plugin in _plugins)
                            AddPluginObject(plugin);
                }
                return _plugins;
            }
        }

        public NGLUAlgorithm()
        {

        }

        /// <summary>
        /// Exceptions from Dispose are swallowed so one failing plugin does not stop the rest from
        /// being disposed.
        /// </summary>
        ~NGLUAlgorithm()
        {
            if (null != _plugins)
            {
                foreach(PluginData plugin in _plugins)
                {
                    try
                    {
                        if (null != plugin.pluginInstance as IDisposable) (plugin.pluginInstance as IDisposable).Dispose();
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        public static NGLUAlgorithm Instance
        {
            get
            {
                if (null == _ngluAlgorithm)
                {
                    _ngluAlgorithm = new NGLUAlgorithm();
                    // The layout selector is created only together with the first instance, so
                    // later reads leave it untouched.
                    _ngluAlgorithm.InternalInit();

                    _layoutPicker = new NGLULayoutSelector();
                }
                return _ngluAlgorithm;
            }
        }

        /// <summary>
        /// Does no work and always returns true.
        /// </summary>
        public bool InternalInit()
        {
            bool bRes = true;

            return bRes;
        }

        /// <summary>
        /// Returns false and logs when reading the settings throws; entries added before the throw
        /// stay in the list, unsorted.
        /// </summary>
        private bool LoadPlugins()
        {
            bool bResult = false;
            try
            {
                foreach (string name in Settings.PluginNames)
                {
                    string pluginType = Settings.GetPluginClass(name);
                    int order = Settings.GetPluginOrder(name);
                   
                    PluginData plugin = new PluginData(name, pluginType, order);

                    _plugins.Add(plugin);
                }
                _plugins.Sort(new PluginDataComparer());
                bResult = true;
            }
            catch (System.Exception e)
            {
                Log.LogErr(string.Format("NGLUAlgorithm.LoadPlugins() - threw an exception: {0}", e.Message));
            }
            return bResult;
        }

        
        /// <summary>
        /// Reading Plugins here performs the lazy load on the first call. A name whose entry exists
        /// but whose instance is null, because creation failed, raises the same not-found exception
        /// as an unknown name; names are compared case-sensitively.
        /// </summary>
        public INGLUPlugin GetImagePlugin(string pluginName)
        {
            if (null == pluginName)
                throw new Exception("plugin name cannot be null");

            if (pluginName == "")
                throw new Exception("plugin name cannot be empty");

            INGLUPlugin plugin = null;

            foreach (PluginData ipluginData in Plugins)
            {
                if (ipluginData.pluginName == pluginName)
                {
                    plugin = ipluginData.pluginInstance;
                    break;
                }
            }

            if (null == plugin)
            {
                throw new Exception(string.Format(" INGLUPlugin {0} not found", pluginName));
            }

            return plugin;
        }

        /// <summary>
        /// Returns false, leaving pluginInstance null, when the object could not be created;
        /// failures are logged rather than rethrown so the remaining plugins still load.
        /// </summary>
        private bool AddPluginObject(PluginData plugin)
        {
            string pluginClass = plugin.pluginType;
            string pluginName = plugin.pluginName;

            plugin.pluginInstance = null;

            try
            {
                Log.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, string.Format("Adding plugin [{0}]", pluginName));

                string configPath = this.Settings.GetConfigPath(pluginName);

                object tempInstance = this.CreatePluginObject(pluginClass);
                if (null == tempInstance) return false;

                INGLUPlugin newIPlugin = (INGLUPlugin)tempInstance;
                plugin.pluginInstance = (INGLUPlugin)tempInstance;
            }
            catch (Exception e)
            {
                string callerMsg = string.Format("failed to initialize plugin [{0}]\n", pluginName);
                Log.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, callerMsg + e.ToString());
                return false;
            }

            return true;
        }

        private INGLUPlugin CreatePluginObject(string pluginClass)
        {
            INGLUPlugin IPluginImgToState;

            try
            {
                // Type.GetType returns null for a name it cannot resolve and
                // Activator.CreateInstance then throws, so an unknown class, a type without a
                // public parameterless constructor or one that is not an INGLUPlugin all end in
                // the catch below and yield null.
                Type plugintype = Type.GetType(pluginClass);
                IPluginImgToState = (INGLUPlugin)Activator.CreateInstance(plugintype);
                return IPluginImgToState;
            }
            catch (Exception e)
            {
                string callerMsg = string.Format("Failed to create plugin object: [{0}]\nThe class path in NGLUAlgorithm.xml may be wrong.\n", pluginClass);
                Log.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, callerMsg + e.ToString());
                return null;
            }
        }
    }
}
