/*
 * Runs one EIAHelper command on a worker thread, then reports the outcome to a
 * FormNetworkTestConnectionDialog. The caller builds the object with the dialog, sets EIAHelperObj
 * and CmdType, then calls Start. Run calls doConnection, which picks the helper call from CmdType
 * and turns any exception into a failure. Run then posts that status to the dialog. For
 * registration commands it closes the dialog; otherwise it leaves the dialog open with an OK
 * button. Every dialog change is passed through Invoke so it runs on the dialog's UI thread rather
 * than the worker.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Setup.PhotoGifting
{
    /// <summary>
    /// Runs a connection test or registration command on a background thread
    /// and reports the result to the network test dialog.
    /// </summary>
    class EIAConnectionThread
    {

        /// <summary>
        /// Serves as both the logger's name and the name Run gives to the worker thread.
        /// </summary>
        private static string _myThreadName = "EIaConnectionThread";

        private FormNetworkTestConnectionDialog _dialog;
        private Thread _myThread;
        private LoggingHelper _logger;

        //Properties set by the caller
        private EIAHelper _helper;
        private CommandType _cmdType;
        private bool _registrationAccepted;


        /// <summary>
        /// Creates the thread but does not start it. ResetStatus runs on the calling thread, so the
        /// dialog is cleared before any result can arrive. EIAHelperObj and CmdType must be set
        /// before Start, because Run reads them on the worker.
        /// </summary>
        public EIAConnectionThread(FormNetworkTestConnectionDialog dialog)
        {
            _myThread = new Thread(new ThreadStart(Run));
            _logger = new LoggingHelper(_myThreadName);
            _dialog = dialog;
            _dialog.ResetStatus();
        }

        public delegate void AutoDismissDialogHandler();
        /// <summary>
        /// When called from the worker, it re-posts itself through Invoke, which blocks until the
        /// UI thread has run it. On the UI thread it sets DialogResult to OK, which ends a dialog
        /// shown modally. Exceptions are only logged, so the worker still finishes.
        /// </summary>
        private void AutoDismissDialog()
        {
            try
            {
                //Check if Invoke is required - Multi Threaded support
                if (_dialog.InvokeRequired)
                {
                   AutoDismissDialogHandler handleCall = new AutoDismissDialogHandler(AutoDismissDialog);
                    _dialog.Invoke(handleCall, new object[] {});
                    return;
                }

                _dialog.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                _logger.LogErr("AutoDismissDialog: {0}", ex.ToString());
            }
        }

        public delegate void UpdateDialogStatusHandler(bool status);
        /// <summary>
        /// Uses the same Invoke pattern as AutoDismissDialog, passing the success flag along so
        /// SetFulfillServerStatus runs on the UI thread.
        /// </summary>
        private void UpdateDialogStatus(bool status)
        {
            try
            {
                //Check if Invoke is required - Multi Threaded support
                if (_dialog.InvokeRequired)
                {
                    UpdateDialogStatusHandler handleCall = new UpdateDialogStatusHandler(UpdateDialogStatus);
                    _dialog.Invoke(handleCall, new object[] { status });
                    return;
                }

                _dialog.SetFulfillServerStatus(status);
            }
            catch (Exception ex)
            {
                _logger.LogErr("AutoDismissDialog: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Leaves the dialog open so the user can read the result, and swaps its button to the OK
        /// label and icon. Update repaints the dialog at once instead of waiting for the next
        /// paint.
        /// </summary>
        private void RequestDismissDialog()
        {
            try
            {
                //Check if Invoke is required - Multi Threaded support
                if (_dialog.InvokeRequired)
                {
                    AutoDismissDialogHandler handleCall = new AutoDismissDialogHandler(RequestDismissDialog);
                    _dialog.Invoke(handleCall, new object[] { });
                    return;
                }

                _dialog.SetDialogButtonLabel("Common.OK");
                _dialog.SetDialogButtonIcon("Dialog.Button.OK");
                _dialog.Update();
            }
            catch (Exception ex)
            {
                _logger.LogErr("AutoDismissDialog: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Thread entry point. The name is set here because this code already runs on the new
        /// thread. BEGIN_REGISTER, FINISH_REGISTER and REREGISTER close the dialog automatically.
        /// TEST_CONNECTION, and any other value, take the RequestDismissDialog path.
        /// </summary>
        public void Run()
        {
            // Sets the name of the current thread, for easier identification when debugging.
            _myThread.Name = _myThreadName;
            doConnection();

            if(_cmdType == CommandType.BEGIN_REGISTER
                || _cmdType == CommandType.FINISH_REGISTER  || _cmdType == CommandType.REREGISTER)
            {
                AutoDismissDialog();
            }
            else
            {
                RequestDismissDialog();
            }
        }
        /// <summary>
        /// Thread.Start throws if called a second time, so each instance runs its command once.
        /// </summary>
        public void Start()
        {
              _myThread.Start();
        }
        public EIAHelper EIAHelperObj
        {
            set { _helper = value;}
        }
        public CommandType CmdType
        {
            set { _cmdType = value; }
        }
        public bool RegistrationAccepted
        {
            set { _registrationAccepted = value;} 
        }
   
        /// <summary>
        /// Runs the selected command and updates the dialog status with the result.
        /// </summary>
        private bool doConnection()
        {
            bool success = true;
            try
            {
                switch(_cmdType)
                {
                    case CommandType.TEST_CONNECTION:
                        success = _helper.TestConnection();
                        break;
                    case CommandType.BEGIN_REGISTER:
                        success = _helper.RetrieveStoreInformation();
                        break;
                    case CommandType.FINISH_REGISTER:
                        success = _helper.RegisterKiosk();
                        break;
                    case CommandType.REREGISTER:
                        success = _helper.RegisterKiosk(true);
                        break;
                    // A CmdType outside the four handled values is logged and reported to the
                    // dialog as a failure.
                    default:
                        _logger.LogErr("Unsupported CommandType:{0}", _cmdType);
                        success = false;
                        break;
                }
            }
            catch(Exception ex)
            {
                // A throwing helper call counts as a failure, so the dialog still gets a status
                // and Run still reaches its dismiss step.
                _logger.LogErr("FAILED to connect. Exception: " + ex.ToString());
                success = false;
            }

            // Reached on every path, including after a caught exception, before Run chooses how to
            // dismiss the dialog.
            UpdateDialogStatus(success);
            return success;
        }
    }
}
