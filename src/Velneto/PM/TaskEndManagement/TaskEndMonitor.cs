using System;
using System.Windows.Forms;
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
    /// TaskEndManagement\TopLevelActions names for it, if any, or navigates the kiosk's task
    /// whose current view has the navigate value that TaskEndManagement\TopLevelNavigateValues
    /// names for it (e.g. the main menu's "timeout" to the attract loop), ending the tasks in
    /// front of that one. A task end whose action is such a top-level action does it too.
    /// </summary>
    public class TaskEndMonitor : IShutdownUIPListener
    {
        private static TaskEndMonitor _instance;
        private LoggingHelper _log = new LoggingHelper("TaskEndMonitor");
        private bool _navigating;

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
            {
                RaiseTaskEnded(action, endOptions);
                NavigateTopLevel(action);
            }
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
            Instance.NavigateTopLevel(action);
        }

        /// <summary>
        /// The top-level navigate value of the action: the frontmost task whose current view has it ends
        /// the tasks in front of it (they time out) and navigates with it.
        /// </summary>
        private void NavigateTopLevel(string action)
        {
            string navigateValue = Cfg.GetString(@"TaskEndManagement\TopLevelNavigateValues", action, null);
            if (navigateValue == null || navigateValue.Length == 0 || _navigating)
                return;
            KioskFormContainer target = null;
            foreach (Form form in Application.OpenForms)
            {
                KioskFormContainer container = form as KioskFormContainer;
                if (container != null && HasNavigateValue(container, navigateValue)
                    && (target == null || target != KioskFormViewManager.FrontmostContainer))
                    target = container;
            }
            if (target == null)
            {
                _log.LogWarn("No task has the top-level navigate value {0} of {1}", navigateValue, action);
                return;
            }
            _navigating = true;
            try
            {
                KioskFormContainer front = KioskFormViewManager.FrontmostContainer;
                while (front != null && front != target)
                {
                    front.TaskOptions = TaskEndOptions.EndTimeout;
                    front.EndTask();
                    if (front == KioskFormViewManager.FrontmostContainer)
                        break;
                    front = KioskFormViewManager.FrontmostContainer;
                }
                target.GetActiveView().Navigator.Navigate(navigateValue);
            }
            finally
            {
                _navigating = false;
            }
        }

        private static bool HasNavigateValue(KioskFormContainer container, string navigateValue)
        {
            IView view = container.GetActiveView();
            if (view == null || view.Navigator == null || view.Navigator.CurrentState == null)
                return false;
            NavigationGraphSettings graph = UIPConfiguration.Config.GetNavigationGraphSettings(view.Navigator.Name);
            NodeSettings node = graph == null ? null : graph.GetNode(view.Navigator.CurrentState.CurrentView);
            string next = node == null ? null : node.GetNavigateToView(navigateValue);
            return next != null && next.Length > 0;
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
