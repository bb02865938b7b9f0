using System.Collections.Generic;
using ALARMOBJECTSLib;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.SimpleAlerts
{
    /// <summary>
    /// Handles the alerts of the DPS simple mode; a chosen alert may lead the station to a view of the system
    /// information task (OnNavigateToSystemInfoTask).
    /// </summary>
    public class SimpleAlertHandler
    {
        public delegate void NavigateToSystemInfoTaskEvent(string viewName);
        /// <summary>An alert of a lab alarm was answered: the view clears the alarm with the response chosen.</summary>
        public delegate void ClearAlarmEvent(IEpxAlarm alarm, int nResponseChoice);
        /// <summary>An alert of a simple-mode poster release (no alarm) was answered: the view releases its column.</summary>
        public delegate void ClearAlertEvent(AlertMessageInfo alert);

        /// <summary>How urgent an alert is (AlertMessageInfo.Priority): the manage-orders screens raise a bin's release at RELEASE_BIN.</summary>
        public enum AlertPriority
        {
            Low,
            High,
            RELEASE_BIN
        }

        public event NavigateToSystemInfoTaskEvent OnNavigateToSystemInfoTask;
        public event ClearAlarmEvent OnClearAlarm;
        public event ClearAlertEvent OnClearAlert;

        /// <summary>The order number and column label key of the last poster released from a simple-mode alert.</summary>
        public string LastPosterOrderReleased { get; set; }
        public string LastPosterColumnReleased { get; set; }

        private static SimpleAlertHandler _instance;

        private readonly object _lock = new object();
        private readonly List<AlertMessageInfo> _alerts = new List<AlertMessageInfo>();  // the most urgent first
        private readonly List<string> _posterAlerts = new List<string>();               // order id and LP of each poster alert added
        private bool _paused;
        private bool _dialogOnScreen;
        private bool _posterPrinterAvailable = true;
        private bool _refreshRequired;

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

        /// <summary>Queues the alert behind those at least as urgent; the next CheckForAlerts shows the first.</summary>
        public void AddAlert(AlertMessageInfo alert)
        {
            lock (_lock)
            {
                if (!string.IsNullOrEmpty(alert.DestinationLP))
                    _posterAlerts.Add(PosterKey(alert.OrderID, alert.DestinationLP));
                int index = 0;
                while (index < _alerts.Count && _alerts[index].Priority >= alert.Priority)
                    index++;
                _alerts.Insert(index, alert);
            }
        }

        /// <summary>Queues the alert of a lab alarm raised for the order of that number and customer.</summary>
        public void AddAlert(IEpxAlarm alarm, AlertPriority priority, string orderNumber, string firstName, string lastName, string phone)
        {
            AlertMessageInfo alert = new AlertMessageInfo(alarm, priority);
            alert.OrderNumber = orderNumber;
            alert.FirstName = firstName;
            alert.LastName = lastName;
            alert.Phone = phone;
            AddAlert(alert);
        }

        /// <summary>Queues the alert of a lab alarm that a view's own dialog (its instructions) shows.</summary>
        public void AddCustomAlertDlg(WindowsFormView customDlg, IEpxAlarm alarm, AlertPriority priority)
        {
            AddAlert(new AlertMessageInfo(customDlg, alarm, priority));
        }

        /// <summary>An alert to confirm the order's poster on that LP was added already.</summary>
        public bool PosterAlertAlreadyProcessed(int orderId, string destinationLP)
        {
            lock (_lock)
            {
                return _posterAlerts.Contains(PosterKey(orderId, destinationLP));
            }
        }

        /// <summary>Shows the first queued alert, unless the queue is paused or an alert is on screen already.</summary>
        public void CheckForAlerts()
        {
            AlertMessageInfo alert;
            lock (_lock)
            {
                if (_paused || _dialogOnScreen || _alerts.Count == 0)
                    return;
                alert = _alerts[0];
                _alerts.RemoveAt(0);
                _dialogOnScreen = true;
            }
            try
            {
                if (alert.MyCustomDlg != null)
                {
                    alert.MyCustomDlg.ShowDialog();
                }
                else
                {
                    using (SimpleDialogHelper dlg = new SimpleDialogHelper())
                    {
                        dlg.TitleText = "";
                        dlg.LabelDatabaseKeys = "Common.OK";
                        dlg.LabelColorKeys = "Text.White";
                        dlg.ButtonDatabaseKeys = "SimpleDialog.Button.Primary";
                        dlg.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
                        dlg.MessageText = alert.GetReleaseMessageText;
                        dlg.ShowDialog();
                    }
                }
            }
            finally
            {
                lock (_lock)
                {
                    _dialogOnScreen = false;
                }
            }
            // answered: its alarm is cleared (with the instructions' confirmation for a view's own dialog), or its
            // poster column released
            if (alert.EPXAlarm != null)
            {
                ClearAlarmEvent handler = OnClearAlarm;
                if (handler != null)
                    handler(alert.EPXAlarm, alert.MyCustomDlg != null ? 1 : 0);
            }
            else if (alert.AlertColumnInfo != null)
            {
                ClearAlertEvent handler = OnClearAlert;
                if (handler != null)
                    handler(alert);
            }
        }

        /// <summary>
        /// Pauses the queue (a view's own dialog is about to show) or lets it go on; a pause is refused (false) while the
        /// queue is paused already or shows an alert.
        /// </summary>
        public bool PauseAlertQueue(bool pause)
        {
            lock (_lock)
            {
                if (pause && (_paused || _dialogOnScreen))
                    return false;
                _paused = pause;
                return true;
            }
        }

        public bool AlertQueuePaused
        {
            get { lock (_lock) { return _paused; } }
        }

        public bool DialogIsOnScreen
        {
            get { lock (_lock) { return _dialogOnScreen; } }
        }

        /// <summary>Whether the poster printer takes the next poster; a change asks the views to refresh (RefreshRequired).</summary>
        public bool PosterPrinterIsAvailable
        {
            get { lock (_lock) { return _posterPrinterAvailable; } }
            set
            {
                lock (_lock)
                {
                    if (_posterPrinterAvailable != value)
                        _refreshRequired = true;
                    _posterPrinterAvailable = value;
                }
            }
        }

        /// <summary>The poster printer's availability changed since this was last asked.</summary>
        public bool RefreshRequired
        {
            get
            {
                lock (_lock)
                {
                    bool required = _refreshRequired;
                    _refreshRequired = false;
                    return required;
                }
            }
        }

        private static string PosterKey(int orderId, string destinationLP)
        {
            return orderId.ToString() + "|" + destinationLP;
        }

        protected void NavigateToSystemInfoTask(string viewName)
        {
            NavigateToSystemInfoTaskEvent handler = OnNavigateToSystemInfoTask;
            if (handler != null)
                handler(viewName);
        }
    }
}
