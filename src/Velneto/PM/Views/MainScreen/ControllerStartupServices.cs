/*
 * Runs the configured startup modules one at a time and reports their progress as a list of
 * ServiceInfo entries. BeginStartup reads the module list from configuration, sorts it by start
 * order and raises ServicesModuleDone; each later call to StartupNextModule creates the next
 * module from its type name, hooks its progress and done events, and starts it. When a module
 * finishes or fails, ServicesModuleDone is raised again. Once the index passes the last module,
 * ServicesLaunchDone fires and a marker is left in State so that Initialize reports startup as
 * already run. The same controller also handles the startup form's continue and diagnostics
 * buttons.
 */
namespace Velneto.PM.Views.MainScreen
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
	using Velneto.RetailPlatform.Config;
	using Velneto.RetailPlatform.Logging;
	using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.AppObjects;
    using Velneto.PM.GUIComponents;

    /// <summary>
    /// Summary description for ControllerStartupServices.
    /// </summary>
    public class ControllerStartupServices : KioskFormController,
                                                    FormStartupServices.IController
    {
        #region Fields

        /// <summary>
        /// Number of modules, used as the divisor that spreads overall progress evenly across them.
        /// </summary>
        int _numStartupModules;
        /// <summary>
        /// Index of the module now running; it is -1 after BeginStartup, so the first
        /// StartupNextModule call moves it to 0.
        /// </summary>
        int _currentModIndex;
        /// <summary>
        /// Definitions sorted by start order; null until BeginStartup runs, so StartupNextModule
        /// must not be called before it.
        /// </summary>
        StartupModuleDefinition[] _modules;

        IStartupModule _currentMod;
        /// <summary>
        /// Every ServiceInfo reported so far, in the order first seen; it is exposed through
        /// ServicesList and searched by name when progress repeats for the same phase.
        /// </summary>
        ArrayList _services = new ArrayList();
        /// <summary>
        /// Passed into each ServiceInfo to choose whether its text includes the OK or error status.
        /// </summary>
        bool _showStatus = true;
        /// <summary>
        /// Navigator and state table, built once on first use by StartupParameters.
        /// </summary>
        private Hashtable _startupParameters;
		private LoggingHelper m_EventLogger;

        #endregion

        #region Constructors

        public ControllerStartupServices(
                Navigator navigator
            ) : base(navigator)
        {
            this.m_EventLogger = new LoggingHelper("ControllerStartupServices");
        }

        #endregion // Constructors

        #region Methodes

        /// <summary>
        /// Returns false once RaiseServicesLaunchDone has put its marker in State, so startup does
        /// not run a second time against the same State.
        /// </summary>
        public bool Initialize(bool showStatus)
        {
            _showStatus = showStatus;
            return !State.Contains("StartupServicesLaunchDone");
        }
        public void BeginStartup()
        {
			// With RBM support enabled, the marker file in the config folder shows whether the
			// last run shut down orderly. It is deleted so that it counts for one start only. If
			// it is absent, an incorrect-shutdown alert is written unless
			// ManageCrashDumps.WindowsCrashed reports true.
			if (Velneto.RetailPlatform.RBMSupport.RBMHelper.Enabled)
			{
                if (System.IO.File.Exists(PathAccessor.Qualify("{config}") + @"\OrderlyShutdown.txt"))
                {
                    System.IO.File.Delete(PathAccessor.Qualify("{config}") + @"\OrderlyShutdown.txt");
                    // If file exists, Shutdown was done orderly, no need to get crash dump details
				}
                else if((ManageCrashDumps.WindowsCrashed() == false) )
                { /*If the file does not exist, generate an RBM alert, as PictureMe failed to shutdown
					orderly */
					Velneto.RetailPlatform.RBMSupport.RBMHelper.WriteComponentAlertMsgFile(Velneto.RetailPlatform.RBMSupport.RBMHelper.GetRBMAlertSourceName("KPK_SYS"),
							"PM_INCORRECT_SHUTDOWN", "System starting from an incorrect shutdown.",
							"System starting from an incorrect shutdown.");
                }
            }
            _modules = GetStartupModuleList();
            _numStartupModules = _modules.Length;
            _currentModIndex = -1;
            // StartupNextModule is never called from this class; raising ServicesModuleDone hands
            // control to the event's handlers, which is how each module, including the first, gets
            // started.
            RaiseServicesModuleDone();
        }
        
        public void StartupNextModule()
        {
            // With 3 modules, successive calls move the index to 0, 1 and 2, and the fourth call
            // reaches 3, which raises ServicesLaunchDone instead of starting anything; an empty
            // list finishes on the first call.
            _currentModIndex++;
            if (_currentModIndex >= _modules.Length)
            {
                RaiseServicesLaunchDone();
                return;
            }
            // CreateStartupModule returns null when the configured type cannot be loaded or
            // created, and the else branch handles that case.
            CurrentMod = CreateStartupModule(_modules[_currentModIndex]);
            if (CurrentMod != null)
            {
                // Handlers are attached before StartStartup so that progress or completion
                // reported during that call is not missed.
                CurrentMod.StartupProgress += 
                    new StartupProgress(mod_StartupProgress);
                CurrentMod.StartupDone += 
                    new StartupDone(mod_StartupDone);
                try 
                {
                    // Each parameterized module gets its own copy of the parameter table.
                    if (CurrentMod is IParameterizedStartupModule)
                        ((IParameterizedStartupModule)CurrentMod).StartupParameters = 
                                    StartupParameters;
                    CurrentMod.StartStartup();
                }
                catch (Exception e)
                {
                    string sMessage = e.Message;
					m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, 
						"Could not start StartupModule. Name=" + _modules[_currentModIndex].Name + "\n" + e.ToString());
                    // A module that throws while starting is reported as a failed phase at 100
                    // percent under its module name. It is then finished through the normal
                    // completion path, so its handlers are detached and the next module can run.
                    mod_StartupProgress(100, _modules[_currentModIndex].Name, 
                                            false/*success*/);
                    mod_StartupDone(false/*success*/);
                }
            }
            else
            {
                // A module that could not be created still gets a failed entry, and
                // ServicesModuleDone is raised directly because no handlers were attached.
                ServiceInfo serviceInfo = 
                    new ServiceInfo(100, 
                        _modules[_currentModIndex].Name, 
                        false/*success*/, _showStatus);
                _services.Add(serviceInfo);
                RaiseServicesListChanged(serviceInfo);
                RaiseServicesModuleDone();
            }
        }

        #endregion // Methodes

        #region Properties

        public ArrayList ServicesList 
        {
            get 
            {
                return _services;
            }
        }

        #endregion // Properties

        #region EventRaisers

        public event ServicesListChangedHandler ServicesListChanged;
        private void RaiseServicesListChanged(ServiceInfo latest)
        {
            if (ServicesListChanged != null)
                ServicesListChanged(latest);
        }
        public event EventHandler ServicesLaunchDone;
        private void RaiseServicesLaunchDone()
        {
            // The marker is written before the handlers run, so Initialize already returns false
            // inside them.
            State["StartupServicesLaunchDone"] = "x";
            if (ServicesLaunchDone != null)
                ServicesLaunchDone(this, null);
        }

        public event EventHandler ServicesModuleDone;
        private void RaiseServicesModuleDone()
        {
            if (ServicesModuleDone != null)
                ServicesModuleDone(this, null);
        }

        #endregion // EventRaisers

        #region Private Methods

        private Hashtable StartupParameters 
        {
            get 
            {
                if (_startupParameters == null)
                {
                    _startupParameters = new Hashtable();
                    _startupParameters["navigator"] = Navigator;
                    _startupParameters["state"] = State;
                }
                // Hashtable.Clone is shallow: a module that adds or removes keys cannot change the
                // cached table, but the navigator and state objects themselves are shared.
                return (Hashtable)_startupParameters.Clone();
            }
        }

        private StartupModuleDefinition[] GetStartupModuleList()
        {
            // Each value name under StartList is a module name; StartupModuleDefinition reads that
            // name's value as the start order.
            string[] startlist = 
                Cfg.GetValueNames("StartupModules\\StartList");
            ArrayList modules = new ArrayList(startlist.Length);
            foreach (string name in startlist)
            {
                StartupModuleDefinition moddef = 
                    new StartupModuleDefinition(name);
                modules.Add(moddef);
            }
            // The sort uses CompareTo, so lower start orders run first. The sort is not stable, so
            // modules with equal orders have no fixed order relative to each other.
            modules.Sort();
            return ((StartupModuleDefinition[])modules.ToArray(
                                typeof(StartupModuleDefinition)));
        }

        private IStartupModule CreateStartupModule(StartupModuleDefinition def)
        {
            try 
            {
                // A missing type string, an unknown type name or a type that does not implement
                // IStartupModule all end in an exception here, which is logged and turned into a
                // null result.
                Type t = Type.GetType(def.TypeString);
                IStartupModule sm = (IStartupModule)Activator.CreateInstance(t);
                return sm;
            }
            catch (Exception e)
            {
				m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, 
					"Could not instantiate StartupModule. Name=" + def.Name + " Type=" + def.TypeString + "\n" + e.ToString());
                return null;
            }
        }

        private ServiceInfo FindServiceInfo(string name)
        {
            for (int i = 0; i < _services.Count; i++)
            {
                // String.Equals is ordinal and case-sensitive, and the first match wins.
                if (((ServiceInfo)_services[i]).ServiceName.Equals(name))
                    return ((ServiceInfo)_services[i]);
            }
            return null;
        }

        private void mod_StartupProgress(int percent, string phase, 
                    bool phaseSuccessful)
        {
            // Entries are keyed by phase name, so a module that reports several phases adds one
            // entry per phase. An existing entry only has its percentage updated, and its success
            // flag stays as first reported.
            ServiceInfo serviceInfo = FindServiceInfo(phase);
            
            if (serviceInfo == null)
            {
                serviceInfo = 
                    new ServiceInfo(percent, phase, phaseSuccessful, _showStatus);
                _services.Add(serviceInfo);
            }
            
            // Each module owns an equal slice of 0 to 100. With 4 modules, the module at index 2
            // reporting 50 percent gets a slice of 25 and a base of 50, giving 50 + 25*50/100 =
            // 62.5, which is stored as 62 after truncation.
            double increPerModule = 100.0/_numStartupModules;
            double thisModBase = increPerModule * _currentModIndex;
            double thisModDone = thisModBase + increPerModule*percent/100.0;
            serviceInfo.PercentDone = (int)thisModDone;  // double to int
            
            RaiseServicesListChanged(serviceInfo);
        }

        private void mod_StartupDone(bool success)
        {
            // Removing a new delegate instance works because delegates compare by target and
            // method. This must happen before CurrentMod is cleared.
            CurrentMod.StartupProgress -= 
                new StartupProgress(mod_StartupProgress);
            CurrentMod.StartupDone -= 
                new StartupDone(mod_StartupDone);
            CurrentMod = null;
            RaiseServicesModuleDone();
        }

        private IStartupModule CurrentMod
        {
            get { return _currentMod; }
            set { _currentMod = value; }
        }

        #endregion // Private Methods

        #region Implementation of IController

        public void ContinueButtonClicked(string action) 
        {
            // A null action ends the application without applying any shutdown option.
            if (action == null)
            {
                Application.Exit();
                return;
            }

            ShutDownOption shutDownOption;
            try
            {
                // Parsing is case-insensitive and also accepts numeric strings. Any action that is
                // neither a ShutDownOption name nor a number is treated as a navigation value.
                shutDownOption = (ShutDownOption) Enum.Parse(typeof (ShutDownOption), action, true);
            }
            catch
            {
                Navigate(action);
                return;
            }
            SystemManagementUtils.ShutDown(shutDownOption);
        }

        public bool DiagnosticsButtonClicked(string action) 
        { 
            // Only the text before the first colon selects the case, and only the text up to the
            // second colon is used as data, so "navigate:menu:x" navigates to "menu". An unknown
            // prefix navigates with the whole action string.
            if ((action != null) && (action.Length > 0))
            {
                //Execute Special Cases Here
                string[] temp = action.Split(':');
                string strAction = temp[0];
                string strData = temp.Length > 1 ? temp[1] : string.Empty;

                switch (strAction)
                {
                    case "navigate": 
                        Navigate(strData);
                        return true;

                    case "start-task":
                        UIPUtil.StartNavigationTask(strData);
                        UIPManager.NotifyLaunchListeners(strData);
                        return true;

                    default:
                        break;
                }
                Navigate(action);
                return true;
            }

			LoggingHelper logger = new LoggingHelper("ControllerStartupServices");
            // With no action, the diagnostics tool named in configuration is run, falling back to
            // CreateDiagnosticLog.exe in the current folder.
            string exe = PathAccessor.Qualify(Cfg.GetString("ControllerData\\ControllerDiagnostics", "CreateDiagnosticsExe", @".\CreateDiagnosticLog.exe"));

            try
            {
                System.Diagnostics.Process cdl = System.Diagnostics.Process.Start(exe, "");

                // Blocks the calling thread until the tool exits. Any failure to start the tool or
                // wait for it is logged and returns false.
                cdl.WaitForExit();
                cdl.Dispose();
                return true;
            }
            catch (Exception e)
            {
				logger.LogErr( "Exception caught when trying to run \"{0}\"\n\n{1}", exe, e.ToString() );
            }
            catch
            {
				logger.LogErr( "Exception caught when trying to run \"{0}\"", exe );
            }

            return false;  
        }
        #endregion
    }
    
    

    public class StartupModuleDefinition : IComparable
    {
        string _modName;
        string _type;
        int _startOrder;

        public StartupModuleDefinition(string moduleName)
        {
            _modName = moduleName;
            // The value stored under the module's own name in StartList is its start order; it is
            // 99 when Cfg cannot supply one.
            _startOrder = Cfg.GetInt("StartupModules\\StartList", moduleName, 99);
            // TypeString stays null when the definition has no Type entry, and CreateStartupModule
            // then logs the failure.
            _type = Cfg.GetString("StartupModules\\Definitions\\"+moduleName, 
                                    "Type", null);
        }
        public string Name  { get { return _modName; } }
        public string TypeString { get { return _type; } }
        public int StartOrder { get { return _startOrder; } }
    
        public int CompareTo(object obj)
        {
            StartupModuleDefinition other = obj as StartupModuleDefinition;
            // Any object that is not a definition compares as equal.
            if (other == null) return 0;
            return StartOrder.CompareTo(other.StartOrder);
        }
    }

    public delegate void ServicesListChangedHandler(IServiceInfo si);

    /// <summary>
    /// One row of the startup list; PercentDone is the only value that changes after creation.
    /// </summary>
    public class ServiceInfo : IServiceInfo
    {
        int     _percentDone;
        string  _serviceName;
        bool    _launchSuccessful;
        bool    _showStatus;

        public ServiceInfo(int     percentDone, 
                           string  serviceName, 
                           bool    launchSuccessful, bool showStatus)
        {
            _percentDone = percentDone;
            _serviceName = serviceName;
            _launchSuccessful = launchSuccessful;
            _showStatus = showStatus;
        }
        public string ServiceName {
            get {return _serviceName;}
        }
        public int PercentDone {
            get {return _percentDone;}
            set {_percentDone = value;}
        }
        public bool LaunchSuccessful {
            get {return _launchSuccessful;}
        }

        public override string ToString()
        {
            // The service name doubles as a text key. Without status display, only its localized
            // text is shown; otherwise the OK or error text is appended after a dash.
            if (_showStatus == false) return (Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(this.ServiceName));
            string launchStatus;
            if (this.LaunchSuccessful)
            {
                launchStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("ICE_OK_KEY");
            }
            else
            {
                launchStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("ICE_ERROR");
            }

            return (Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(this.ServiceName) + " - " + launchStatus);
        }
    }

    public interface IServiceInfo
    {
        string ServiceName {get;}
        int    PercentDone {get;}
        bool   LaunchSuccessful {get;}
    }
}
