/*
 * Runs a kiosk file-picking screen: it sets up the file selector, uploads the chosen files while
 * showing a progress or please-wait dialog, and then moves to the next screen. KioskViewActivated
 * subscribes to the controller's upload events and sets up the selector, either at once or after
 * the control's Loaded event. StartFileUpload starts the upload and opens a progress dialog with a
 * Cancel button. Progress and completion then come back through MyControllerFileUploadProgress and
 * MyControllerFilesUploaded. All methods share one dialog slot and a navigated flag that stops
 * dialog work once the screen has been left. Dialog methods called off the UI thread re-queue
 * themselves on it with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Velneto.PM.Views.WebApp;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.WebApp;

namespace Velneto.PM.Views.WebApp
{
    public class FormGetFilesNormalizer
    {
        /// <summary>
        /// Picks which controller navigation Navigate calls: NavigateWithGotFiles or
        /// NavigateWithSelectInputDevice.
        /// </summary>
        public enum NavigateWith
        {
            FilesUploaded,
            SelectInputDevice,
        }

        /// <summary>
        /// These delegates let ShowPleaseWait and RemoveDialog re-queue themselves on the UI thread
        /// with the same arguments.
        /// </summary>
        private delegate void ShowPleaseWaitHandler(IFormGetFiles formGetFiles, string labelText, bool isUpdate, bool hasMinimumShowTime);
        private delegate void RemovePleaseWaitHandler(IFormGetFiles formGetFiles);

        /// <summary>
        /// When a dialog is shown with hasMinimumShowTime, RemoveDialog keeps it up for at least
        /// this many milliseconds.
        /// </summary>
        const int _MIN_PLEASE_WAIT_SHOW_TIME_MILLISECONDS = 750;

        /// <summary>
        /// Holds whichever dialog is up: please-wait, progress, or the upload-failure message box.
        /// Showing a new one replaces or disposes the old one.
        /// </summary>
        System.Windows.Forms.Form _dialog;
        /// <summary>
        /// Set by the show methods and cleared by RemoveDialog before it marshals. A show that was
        /// queued on the UI thread but runs after a removal request therefore does nothing.
        /// </summary>
        bool _isDialogRequested;
        bool _isFileSelectorLoaded;
        /// <summary>
        /// Set by Navigate and cleared by KioskViewActivated. While it is true, the dialog and
        /// progress methods return early.
        /// </summary>
        bool _hasNavigated;
        /// <summary>
        /// Highest completed count shown in the progress dialog; StartFileUpload resets it to 0 for
        /// each upload.
        /// </summary>
        int _lastProgressValue;
        bool _isFileUploadStopping;
        /// <summary>
        /// Each handler is kept in a field so the next InitializeFileSelector can unsubscribe it
        /// before attaching a new lambda; otherwise every activation would add another handler.
        /// </summary>
        EventHandler _maxFilesExceededHandler;
        System.Collections.Specialized.NotifyCollectionChangedEventHandler _selectedFilesChangedHandler;

        /// <summary>
        /// DateTime.MinValue means no minimum show time is pending.
        /// </summary>
        DateTime _dialogShowTime = DateTime.MinValue;

        void DebugWriteLine(string format, params object[] args)
        {
            System.DateTime now = System.DateTime.Now;
            string str = string.Format("{0}:{1}:{2}.{3}", new object[] { now.Hour.ToString("00"), now.Minute.ToString("00"), now.Second.ToString("00"), now.Millisecond.ToString("00") });
        }

        void InitializeFileSelector(IFormGetFiles formGetFiles)
        {
            // With no drives (null or empty), the file list is not loaded. The user chooses Retry
            // or Continue and the method returns.
            if ((formGetFiles.MyController.InputDrives == null) || (formGetFiles.MyController.InputDrives.Count() < 1))
            {
                // A failure while tracking is logged as a warning and swallowed, so the prompt
                // still appears.
                try
                {
                    FormGetFilesController ctrl = formGetFiles.MyController as FormGetFilesController;
                    if (ctrl != null)
                        ctrl.TrackEvent(
                            "Files",
                            "Input Device",
                            formGetFiles.MyController.InputDrives == null ? "Selected device is null" : "Selected device has no files");
                }
                catch (Exception e) //protect against this event tracking breaking app functionality
                {
                    GlobalEventLogger.GlobalLogger.LogEvent("FormGetFilesNormalizer", EventSeverity.Warning, 0, "InitializeFileSelector - exception tracking event." + Environment.NewLine + e.ToString());
                }
                var msgBox = formGetFiles.CreateKioskMessageBox("Dialog.Button.Retry,Dialog.Button.Continue", "Common.Retry,Common.Continue", "FileSelection.NoInputDevice", true);
                // Index 0 is Retry and index 1 is Continue, matching the order of the button keys.
                // Any other index navigates nowhere.
                int buttonClickedIndex = formGetFiles.ShowKioskMessageBox(msgBox);

                switch (buttonClickedIndex)
                {
                    case 0:
                        // Retry - Navigate back to device selection
                        this.Navigate(formGetFiles, FormGetFilesNormalizer.NavigateWith.SelectInputDevice);
                        break;
                    case 1:
                        // Continue
                        this.Navigate(formGetFiles, FormGetFilesNormalizer.NavigateWith.FilesUploaded);
                        break;
                }
                // Return out of method - select files is not shown in this state
                return;
            }


            // Removes the handler from the last activation; when the field is still null this does
            // nothing.
            formGetFiles.FileSelectorControl.MaxNumberOfFilesExceeded -= _maxFilesExceededHandler;
            // Puts the selector's current MaxNumberOfFiles into the message text, e.g. a limit of
            // 50 appears as "50".
            _maxFilesExceededHandler = (object sender, EventArgs args) =>
                {
                    var message = MediaSupport.Instance.GetTextStringSubst("FileSelection.MaxNumberOfFilesExceeded",
                        Convert.ToString(formGetFiles.FileSelectorControl.MaxNumberOfFiles));

                    var msgBox = formGetFiles.CreateKioskMessageBox("Dialog.Button.OK", "Common.OK", message, false);

                    formGetFiles.ShowKioskMessageBox(msgBox);
                };
            formGetFiles.FileSelectorControl.MaxNumberOfFilesExceeded += _maxFilesExceededHandler;

            formGetFiles.FileSelectorControl.SelectedFiles.CollectionChanged -= _selectedFilesChangedHandler;
            // Reset sets the count to 0; any other change reads the collection's Count after the
            // change.
            _selectedFilesChangedHandler = (sender, args) =>
                {
                    switch (args.Action)
                    {
                        case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                            formGetFiles.NumberOfSelectedFiles = 0;
                            break;
                        default:
                            formGetFiles.NumberOfSelectedFiles = formGetFiles.FileSelectorControl.SelectedFiles.Count;
                            break;
                    }
                };
            formGetFiles.FileSelectorControl.SelectedFiles.CollectionChanged += _selectedFilesChangedHandler;
            formGetFiles.BeginInvoke(new MethodInvoker(() =>
                {
                    // The idea here is to wait until everything on the current thread has finished before attempting to
                    // populate the file list. Any other method of executing (Task.Factory, BeginInvoke, etc) doesn't do 
                    // this, and leads to funky cross-threading errors and race conditions.
                    EventHandler handler = null;
                    // Removing itself first makes the Idle handler run only once, even though Idle
                    // fires again and again.
                    handler = new EventHandler((object sender, EventArgs e) =>
                        {
                            //only do this the first time
                            Application.Idle -= handler;

                            // Sets the limits and volume labels, clears entries left from an
                            // earlier activation, and sets extensions before BeginAddDrives starts
                            // loading the new drives.
                            formGetFiles.FileSelectorControl.MaxNumberOfFiles = formGetFiles.MyController.MaxNumberOfFiles;
                            formGetFiles.FileSelectorControl.DriveVolumeLabels = formGetFiles.MyController.DriveVolumeLabels;
                            formGetFiles.FileSelectorControl.ClearFileSystem();
                            formGetFiles.FileSelectorControl.AddFileExtensions(formGetFiles.MyController.FileExtensions);
                            formGetFiles.FileSelectorControl.BeginAddDrives(formGetFiles.MyController.InputDrives);
                        });
                    Application.Idle += handler;
                }));
        }

        /// <summary>
        /// Sets the request flag before marshaling. After marshaling it re-checks both flags,
        /// because Navigate or RemoveDialog may have run in between. If a dialog already exists, it
        /// is relabelled only when isUpdate is true.
        /// </summary>
        void ShowPleaseWait(IFormGetFiles formGetFiles, string labelText, bool isUpdate, bool hasMinimumShowTime)
        {
            if (_hasNavigated)
                return;
            _isDialogRequested = true;

            if (formGetFiles.InvokeRequired)
            {
                formGetFiles.BeginInvoke(new ShowPleaseWaitHandler(ShowPleaseWait), new object[] { formGetFiles, labelText, isUpdate, hasMinimumShowTime });
                return;
            }

            if (_hasNavigated || (!_isDialogRequested))
                return;

            if (hasMinimumShowTime)
                _dialogShowTime = DateTime.Now;

            if (_dialog == null)
            {
                _dialog = formGetFiles.CreatePleaseWaitDialog(labelText);
                formGetFiles.ShowPleaseWaitDialog(_dialog);
            }
            else if (isUpdate)
            {
                formGetFiles.UpdatePleaseWaitDialog(_dialog, labelText);
            }
        }

        void RemoveDialog(IFormGetFiles formGetFiles)
        {
            // Cleared before marshaling, so any show already queued on the UI thread finds no
            // request and is dropped.
            _isDialogRequested = false;

            if (formGetFiles.InvokeRequired)
            {
                formGetFiles.BeginInvoke(new RemovePleaseWaitHandler(RemoveDialog), new object[] { formGetFiles });
                return;
            }

            if (_dialog == null)
                return;

            // Blocks the UI thread until the minimum show time has passed; Join with a timeout on
            // the current thread waits that long. Example: shown at 10.000 s and removed at 10.300
            // s, it waits 450 ms.
            if (_dialogShowTime != DateTime.MinValue)
            {
                DateTime minEndTime = _dialogShowTime.AddMilliseconds(_MIN_PLEASE_WAIT_SHOW_TIME_MILLISECONDS);
                DateTime now = DateTime.Now;
                if (now < minEndTime)
                    Thread.CurrentThread.Join(minEndTime.Subtract(now));
            }
            // Clears the show time so the next dialog without a minimum time is not delayed.
            _dialogShowTime = DateTime.MinValue;
            _dialog.Hide();
            _dialog.Dispose();
            _dialog = null;
        }

        /// <summary>
        /// Uses the same request and navigation guards as ShowPleaseWait, but always closes any
        /// existing dialog and creates a new progress dialog with a Cancel button.
        /// </summary>
        void ShowProgressDialog(IFormGetFiles formGetFiles, string labelText, bool isMessageKey, bool hasMinimumShowTime)
        {
            if (_hasNavigated)
                return;
            _isDialogRequested = true;

            if (formGetFiles.InvokeRequired)
            {
                formGetFiles.BeginInvoke(new Action<IFormGetFiles, string, bool, bool>(ShowProgressDialog), new object[] { formGetFiles, labelText, isMessageKey, hasMinimumShowTime });
                return;
            }

            if (_hasNavigated || !_isDialogRequested)
                return;

            if (hasMinimumShowTime)
                _dialogShowTime = System.DateTime.Now;
            if (_dialog != null)
            {
                _dialog.Close();
                _dialog.Dispose();
                _dialog = null;
            }
            _dialog = formGetFiles.CreateProgressDialog("Dialog.Button.Cancel", "Common.Cancel", labelText);
            int num = formGetFiles.ShowProgressDialog(_dialog);
            // A negative result returns and leaves the upload running; any other result cancels it
            // through StopFileUpload.
            if (num < 0)
            {
                return;
            }
            this.StopFileUpload(formGetFiles);
        }

        /// <summary>
        /// Drops updates after navigation, when no dialog is requested, or when the dialog is gone
        /// or disposed.
        /// </summary>
        void UpdateProgressDialog(IFormGetFiles formGetFiles, string labelText, int maxValue, int value)
        {
            if (_hasNavigated)
                return;
            if (formGetFiles.InvokeRequired)
            {
                formGetFiles.BeginInvoke(new Action<IFormGetFiles, string, int, int>(UpdateProgressDialog), new object[] { formGetFiles, labelText, maxValue, value });
                return;
            }

            if ((_hasNavigated) || (!_isDialogRequested) || (_dialog == null) || (_dialog.IsDisposed))
                return;

            // Only counts higher than the last shown count are applied. Example: after 3, an event
            // with 3 or 2 is ignored and 4 is shown.
            if (value <= _lastProgressValue)
                return;

            _lastProgressValue = value;
            formGetFiles.UpdateProgressDialog(_dialog, maxValue, value, labelText);
        }

        void Navigate(IFormGetFiles formGetFiles, NavigateWith nav)
        {
            // Set first, so dialog calls still queued on the UI thread return early once
            // navigation has begun.
            _hasNavigated = true;

            formGetFiles.FileSelectorControl.StopLoadingFiles();
            formGetFiles.FileSelectorControl.ClearFileSystem();
            // Unsubscribes from upload events so later progress or completion no longer reaches
            // this screen.
            formGetFiles.MyController.FileUploadProgress -= formGetFiles.MyController_FileUploadProgress;
            formGetFiles.MyController.FilesUploaded -= formGetFiles.MyController_FilesUploaded;

            switch (nav)
            {
                case FormGetFilesNormalizer.NavigateWith.FilesUploaded:
                    formGetFiles.MyController.NavigateWithGotFiles();
                    break;
                case FormGetFilesNormalizer.NavigateWith.SelectInputDevice:
                    formGetFiles.MyController.NavigateWithSelectInputDevice();
                    break;
            }
        }

        public void KioskViewActivated(IFormGetFiles formGetFiles)
        {
            // Clears the navigated flag so this activation's dialogs can show again.
            _hasNavigated = false;

            // Unsubscribing before subscribing keeps exactly one subscription, even when the view
            // is activated repeatedly.
            formGetFiles.MyController.FileUploadProgress -= formGetFiles.MyController_FileUploadProgress;
            formGetFiles.MyController.FilesUploaded -= formGetFiles.MyController_FilesUploaded;
            formGetFiles.MyController.FileUploadProgress += formGetFiles.MyController_FileUploadProgress;
            formGetFiles.MyController.FilesUploaded += formGetFiles.MyController_FilesUploaded;

            formGetFiles.MyController.ViewActivated();
            formGetFiles.ButtonPlatformVisible = false;
            formGetFiles.NumberOfSelectedFiles = 0;
            formGetFiles.MaximumNumberOfFiles = formGetFiles.MyController.MaxNumberOfFiles;
            // Before the selector control has loaded, setup waits for its Loaded event;
            // FileSelectorControlLoaded then sets the flag so later activations set up at once.
            if (!_isFileSelectorLoaded)
            {
                formGetFiles.FileSelectorControl.Loaded += formGetFiles.FileSelectorControl_Loaded;
            }
            else
            {
                this.InitializeFileSelector(formGetFiles);
            }
        }

        public void StartFileUpload(IFormGetFiles formGetFiles, List<string> fileNames)
        {
            // A null list means upload the current selection. With nothing selected, the user
            // confirms continuing without files: index 0 navigates on, anything else stays on the
            // screen.
            if (fileNames == null)
            {
                if (formGetFiles.FileSelectorControl.CurrentSelectedFiles.Count < 1)
                {
                    var msgBox = formGetFiles.CreateKioskMessageBox("Dialog.Button.Continue,Dialog.Button.Cancel", "Common.Yes,Common.No", "FileSelection.NoFilesSelected", true);

                    var buttonClickedIndex = formGetFiles.ShowKioskMessageBox(msgBox);

                    if (buttonClickedIndex == 0)
                    {
                        this.Navigate(formGetFiles, FormGetFilesNormalizer.NavigateWith.FilesUploaded);
                    }

                    return;
                }
                else
                {
                    // Turns the selected file infos into full paths for the controller.
                    fileNames = formGetFiles.FileSelectorControl.CurrentSelectedFiles.Select((fi) => fi.FullName ).ToList();
                }
            }

            // Stops the file list loading before the upload begins.
            formGetFiles.FileSelectorControl.StopLoadingFiles();

            // Resetting these lets a new upload be cancelled again and makes its progress count
            // from 0.
            _isFileUploadStopping = false;
            _lastProgressValue = 0;
            formGetFiles.MyController.BeginFileUpload(fileNames);
            this.ShowProgressDialog(formGetFiles, "FileUploadProgressStatus.Start", true, false);
        }

        public void StopFileUpload(IFormGetFiles formGetFiles)
        {
            GlobalEventLogger.GlobalLogger.LogEvent("FormGetFilesNormalizer", EventSeverity.Informational, 0, "StopFileUpload - enter.");
            // Calls CancelFileUpload only once; a repeated cancel does nothing until
            // StartFileUpload clears the flag.
            if (_isFileUploadStopping)
            {
                GlobalEventLogger.GlobalLogger.LogEvent("FormGetFilesNormalizer", EventSeverity.Informational, 0, "StopFileUpload - _isFileUploadStopping is true, exiting with no further action.");
                return;
            }

            _isFileUploadStopping = true;
            GlobalEventLogger.GlobalLogger.LogEvent("FormGetFilesNormalizer", EventSeverity.Informational, 0, "StopFileUpload - invoking controller's CancelFileUpload method.");
            formGetFiles.MyController.CancelFileUpload();
            GlobalEventLogger.GlobalLogger.LogEvent("FormGetFilesNormalizer", EventSeverity.Informational, 0, "StopFileUpload - exit.");
        }

        public void FileSelectorControlLoaded(IFormGetFiles formGetFiles)
        {
            _isFileSelectorLoaded = true;
            // Unsubscribes so a later Loaded event does not run setup twice.
            formGetFiles.FileSelectorControl.Loaded -= formGetFiles.FileSelectorControl_Loaded;
            this.InitializeFileSelector(formGetFiles);
        }

        public void MyControllerFileUploadProgress(IFormGetFiles formGetFiles, ProgressEventArgs e)
        { 
            // Passes the file name as the label, the total as the maximum and the completed count
            // as the value.
            this.UpdateProgressDialog(formGetFiles, e.FileName, e.NumberTotal, e.NumberCompleted);
        }

        public void MyControllerFilesUploaded(IFormGetFiles formGetFiles, FilesUploadedEventArgs e)
        {
            // Any upload failures?
            //
            List<string> failedFileNames = e.Responses.FindAll(
                r => r.ExceptionStatus != WebExceptionStatus.Success)
                .Select(r => e.FileNames[e.Responses.IndexOf(r)])
                .ToList();

            // With no failures, the dialog is removed and the screen navigates on the calling
            // thread; RemoveDialog marshals itself if needed.
            if (failedFileNames.Count < 1)
            {
                this.RemoveDialog(formGetFiles);
                this.Navigate(formGetFiles, FormGetFilesNormalizer.NavigateWith.FilesUploaded);
                return;
            }
            else
            {
                // With failures, the error prompt runs on the UI thread, where RemoveDialog can
                // hide the progress dialog before the message box opens.
                formGetFiles.BeginInvoke(new MethodInvoker(() =>
                    {
                        this.RemoveDialog(formGetFiles);

                        // Join file names for the error dialog
                        //
                        string fileNames = string.Join(", ", failedFileNames.Select(f => Path.GetFileName(f)).ToArray());

                        // Counts text elements, that is, characters as the user sees them. Below
                        // 200 the names are listed; otherwise only the number of failures is
                        // shown. Example: "a.jpg, b.jpg" is 12 elements, so it is listed.
                        StringInfo fileNamesStringInfo = new StringInfo(fileNames);
                        string messageText = string.Empty;

                        if(fileNamesStringInfo.LengthInTextElements < 200)
                            messageText = MediaSupport.Instance.GetTextStringSubst("FileUploadProgressStatus.End.Error", Environment.NewLine, fileNames);
                        else
                            messageText = MediaSupport.Instance.GetTextStringSubst("FileUploadProgressStatus.End.ErrorManyFiles", failedFileNames.Count.ToString());

                        // Keeping the box in _dialog lets the RemoveDialog call after the user's
                        // choice hide and dispose it.
                        _dialog = formGetFiles.CreateKioskMessageBox("Dialog.Button.Retry,Dialog.Button.Continue", "Common.Retry,Common.Continue", messageText, false);

                        int rc = formGetFiles.ShowKioskMessageBox(_dialog);

                        switch (rc)
                        {
                            case 0: // Retry
                                // Less than optimal... we're assuming the same form and alike, as it was/is
                                // the only caller that uses the submit ability.
                                this.StartFileUpload(formGetFiles, failedFileNames);
                                break;
                            case 1: // Continue
                                this.Navigate(formGetFiles, FormGetFilesNormalizer.NavigateWith.FilesUploaded);
                                break;
                        }

                        this.RemoveDialog(formGetFiles);
                    }));                    
            }
        }
    }
}
