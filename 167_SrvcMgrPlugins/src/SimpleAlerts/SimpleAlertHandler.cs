namespace Velneto.DPS.SimpleAlerts
{
    /// <summary>
    /// Handles the alerts of the DPS simple mode; a chosen alert may lead the station to a view of the system
    /// information task (OnNavigateToSystemInfoTask).
    /// </summary>
    public class SimpleAlertHandler
    {
        public delegate void NavigateToSystemInfoTaskEvent(string viewName);

        /// <summary>How urgent an alert is (AlertMessageInfo.Priority): the manage-orders screens raise a bin's release at RELEASE_BIN.</summary>
        public enum AlertPriority
        {
            Low,
            High,
            RELEASE_BIN
        }

        public event NavigateToSystemInfoTaskEvent OnNavigateToSystemInfoTask;

        private static SimpleAlertHandler _instance;

        protected SimpleAlertHandler()
        {
        }

        public static SimpleAlertHandler Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SimpleAlertHandler();
                return _instance;
            }
        }

        protected void NavigateToSystemInfoTask(string viewName)
        {
            NavigateToSystemInfoTaskEvent handler = OnNavigateToSystemInfoTask;
            if (handler != null)
                handler(viewName);
        }
    }
}
