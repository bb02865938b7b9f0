using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Station
{
    /// <summary>
    /// The DPS order station: finds the system base (env SYSTEMBASE, see SystemBaseFinder), reads its paths and
    /// configuration, starts the session manager and its devices (sets/DeviceManager.xml: the file capture device that
    /// Enter Order's digital input searches, 161 ImageFileInput) and the start-up task ({config}\uip.xml, graph
    /// Session\Startup StartupTask: the start-up services); when that task ends, the main task (Session\Startup MainTask: the task
    /// manager, which starts the order station's tasks), and runs the views until the station exits.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Start();
            Application.Run();
        }

        /// <summary>The station's start up to its first view: returns the id of the start-up task.</summary>
        public static Guid Start()
        {
            LoggingHelper log = new LoggingHelper("DPS");
            log.LogInfo("System base {0}", SystemBaseFinder.SystemBasePath);

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            MediaSupport media = MediaSupport.Instance;
            SessionManager sessions = SessionManager.Instance;
            Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.InitDevices();

            string startupTask = Cfg.GetString(@"Session\Startup", "StartupTask", "DPSStartup");
            UIPManager.RegisterShutdownListener(new StartupEnd(startupTask, Cfg.GetString(@"Session\Startup", "MainTask", "DPSMain")));
            Guid taskId = UIPManager.StartNavigationTask(startupTask, new SessionTask(null));
            UIPManager.NotifyLaunchListeners(startupTask, taskId);
            return taskId;
        }

        /// <summary>Starts the main task once the start-up task has ended.</summary>
        private class StartupEnd : IShutdownUIPListener
        {
            private readonly string _startupTask;
            private readonly string _mainTask;

            public StartupEnd(string startupTask, string mainTask)
            {
                _startupTask = startupTask;
                _mainTask = mainTask;
            }

            public void Shutdown(Guid taskId, TaskEndOptions endOptions)
            {
                if (endOptions.NavigationGraphName != _startupTask)
                    return;
                Guid mainTaskId = UIPManager.StartNavigationTask(_mainTask, new SessionTask(null));
                UIPManager.NotifyLaunchListeners(_mainTask, mainTaskId);
            }
        }
    }
}
