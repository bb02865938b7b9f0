using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Alarm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Kiosk
{
    /// <summary>
    /// The PM kiosk: finds the system base (env SYSTEMBASE, see SystemBaseFinder), reads its paths
    /// and configuration, starts the session manager and the start-up navigation task
    /// ({config}\uip.xml, graph Session\Startup StartupTask) and the alarm monitor (each alarm raised starts its
    /// handler's task, AlarmSettings), and runs the views until the kiosk exits.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Start();
            Application.Run();
        }

        /// <summary>The kiosk's start up to its first view: returns the id of the start-up task.</summary>
        public static Guid Start()
        {
            LoggingHelper log = new LoggingHelper("PMKiosk");
            log.LogInfo("System base {0}", SystemBaseFinder.SystemBasePath);

            UIPConfiguration.Config = new UIPConfiguration(Path.Combine(PathAccessor.Qualify("{config}"), "uip.xml"));
            MediaSupport media = MediaSupport.Instance;
            SessionManager sessions = SessionManager.Instance;

            string startupTask = Cfg.GetString(@"Session\Startup", "StartupTask", "Startup");
            Guid taskId = UIPManager.StartNavigationTask(startupTask, new SessionTask(null));
            UIPManager.NotifyLaunchListeners(startupTask, taskId);
            IAlarmMonitor alarms = AlarmMonitorHelper.Instance.AlarmMonitor;
            return taskId;
        }
    }
}
