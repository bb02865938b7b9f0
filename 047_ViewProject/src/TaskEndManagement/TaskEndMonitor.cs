using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.TaskEndManagement
{
    /// <summary>An action that a task end or a top-level action asks for (e.g. "hide-shutter").</summary>
    public delegate void TaskEndedActionHandler(string action, TaskEndOptions teo);

    /// <summary>
    /// Hears the end of every UIP task and the kiosk's top-level actions
    /// ("MainMenuSetup", "TopLevelTimeout"...), and tells its listeners the action:
    /// for a task end, the one configured under TaskEndManagement\TaskEndActions for
    /// the end option. A top-level action also starts the navigation task that
    /// TaskEndManagement\TopLevelActions names for it, if any.
    /// </summary>
    public class TaskEndMonitor : IShutdownUIPListener
    {
        private static TaskEndMonitor _instance;
        private LoggingHelper _log = new LoggingHelper("TaskEndMonitor");

        public event TaskEndedActionHandler TaskEnded;

        private TaskEndMonitor()
        {
            UIPManager.RegisterShutdownListener(this);
        }

        public static TaskEndMonitor Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new TaskEndMonitor();
                return _instance;
            }
        }

        public void Shutdown(Guid taskId, TaskEndOptions endOptions)
        {
            string action = Cfg.GetString(@"TaskEndManagement\TaskEndActions", endOptions.EndOption, null);
            if (action != null)
                RaiseTaskEnded(action, endOptions);
        }

        /// <summary>A top-level action of the kiosk, from any screen.</summary>
        public static void TopLevelAction(string action)
        {
            Instance._log.LogInfo("Top-level action {0}", action);
            Instance.RaiseTaskEnded(action, null);
            string graph = Cfg.GetString(@"TaskEndManagement\TopLevelActions", action, null);
            if (graph != null && graph.Length > 0)
            {
                Guid taskId = UIPManager.StartNavigationTask(graph, new SessionTask(null));
                UIPManager.NotifyLaunchListeners(graph, taskId);
            }
        }

        /// <summary>True when the task's session holds no shopping cart or an empty one.</summary>
        public static bool ShoppingCartEmpty(Guid taskId)
        {
            ISession session = SessionManager.Instance.GetTaskSession(taskId);
            if (session == null)
                return true;
            IShoppingCart cart = session.GetBusinessObject("shopping-cart") as IShoppingCart;
            return cart == null || cart.NumberOfProducts == 0;
        }

        private void RaiseTaskEnded(string action, TaskEndOptions teo)
        {
            TaskEndedActionHandler handler = TaskEnded;
            if (handler != null)
                handler(action, teo);
        }
    }
}
