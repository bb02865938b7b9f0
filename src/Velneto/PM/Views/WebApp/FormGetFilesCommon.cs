using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velneto.PM.Views.FileSelection;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Implements bits of IFormGetFiles that are common between multiple views.
    /// <para>
    /// This class is intended to be used by the class that implements IFormGetFiles.
    /// It is not intended to be used elsewhere.
    /// </para>
    /// </summary>
    public class FormGetFilesCommon : IViewLifecycle
    {
        #region Members

        /// <summary>
        /// Used to lock against multiple threads managing the dialog.
        /// </summary>
        private object _lockDialog = new object();

        /// <summary>
        /// Logging helper.
        /// </summary>
        private ILoggingHelper _log = null;

        /// <summary>
        /// Keep track of the form's current dialog.
        /// </summary>
        private Form _dialog = null;

        /// <summary>
        /// Each dialog will have a unique value to make it easier to track.
        /// </summary>
        private int _currentDialogId = -1;

        /// <summary>
        /// Keep track of the dialog ID when updating the progress dialog.
        /// </summary>
        private int _progressDialogId = -1;

        private int _progressValue = -1;
        private int _progressMax = -1;

        /// <summary>
        /// Gets a reference to the form that uses this object.
        /// </summary>
        private IFormGetFiles2 _form = null;

        /// <summary>
        /// Gets a reference to the controller that uses this object.
        /// </summary>
        private IGetFilesController2 _controller = null;

        private bool _isViewActived = false;

        #endregion

        #region Constructors and finalizer

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="form">The form that uses this core functionality.</param>
        /// <param name="controller">The controller that manages the form.</param>
        public FormGetFilesCommon(IFormGetFiles2 form, IGetFilesController2 controller)
        {
            _form = form;
            _controller = controller;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Can be used to log trace information.
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                if (null == _log)
                {
                    _log = new LoggingHelper("WebApp.FormGetFilesCommon");
                }
                return _log;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the next unique dialog ID.
        /// </summary>
        /// <returns>The next unique dialog ID.</returns>
        private int GetNextDialogID()
        {
            lock (_lockDialog)
            {
                ++_currentDialogId;
                return _currentDialogId;
            }
        }

        /// <summary>
        /// Sets the current dialog to the one specified.
        /// This method takes care of clearing the current dialog, if needed.
        /// </summary>
        /// <param name="dialog">The new currentDialog.</param>
        /// <param name="isProgressDialog">
        /// Flag set to true if the dialog is a progress dialog.
        /// </param>
        private void SetCurrentDialog(Form dialog, bool isProgressDialog)
        {
            lock (_lockDialog)
            {
                this.ClearCurrentDialog();
                _dialog = dialog;
                _dialog.Tag = this.GetNextDialogID();

                // Keep track when the dialog is shown and when it is closed.
                _dialog.Shown += _dialog_Shown;
                _dialog.FormClosed += _dialog_FormClosed;

                if (isProgressDialog)
                {
                    _progressDialogId = (int)_dialog.Tag;
                    _progressValue = -1;
                    _progressMax = -1;
                }
                else
                {
                    _progressDialogId = -1;
                }
            }
        }

        /// <summary>
        /// Clear the current dialog.
        /// </summary>
        private void ClearCurrentDialog()
        {
            lock (_lockDialog)
            {
                if (null == _dialog)
                {
                    return;
                }

                try
                {
                    _form.CloseDialog(_dialog);
                }
                catch
                {
                }

                try
                {
                    try
                    {
                        _dialog.Shown -= _dialog_Shown;
                        _dialog.FormClosed -= _dialog_FormClosed;
                        _dialog.Dispose();
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    _dialog = null;
                }
            }
        }

        private bool OnControllerNavigatingHandler(string navChoice)
        {
            bool retVal = true;
            try
            {
                retVal = this.DoOnControllerNavigatingHandler(navChoice);
            }
            catch
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// This method determines if there are files to prepare for upload.
        /// </summary>
        /// <param name="fileNames">A list of file names to upload.</param>
        private void PrepareForUpload(IEnumerable<string> fileNames)
        {
            Log.LogDebug("PrepareForUpload - enter. {0} files to upload.", null != fileNames ? fileNames.Count().ToString() : "NULL");
            if (null == fileNames || 1 > fileNames.Count())
            {
                // There are no user files selected. Show the user a dialog
                // asking if they want to continue without uploading any files,
                // or cancel without uploading a file.
                var messageBox = _form.CreateKioskMessageBox("Dialog.Button.Continue,Dialog.Button.Cancel", "Common.Yes,Common.No", "FileSelection.NoFilesSelected", true);
                SetCurrentDialog(messageBox, false);
                _form.ShowKioskMessageBox((buttonIndex, state) =>
                {
                    if (null == _form)
                    {
                        // The form is null, this class is no longer being used.
                        return;
                    }

                    if (0 == buttonIndex)
                    {
                        // The user wants to continue without uploading any files.
                        Log.LogInfo("PrepareForUpload - user continuing without uploading any files.");
                        _controller.NavigateWithGotFiles();
                    }
                    // else.. the user did not want to continue without any files.
                }, null, messageBox);
                Log.LogDebug("PrepareForUpload - exit, no files.");
                return;
            }
            _controller.BeginFileUpload(fileNames);
            Log.LogDebug("PrepareForUpload - exit.");
            return;
        }

        private void ConnectControllerEvents()
        {
            if (null == _controller)
            {
                return;
            }

            DisconnectControllerEvents();

            _controller.DeviceReady += _controller_DeviceReady;
            _controller.PreparingUploadProgress += _controller_PreparingUploadProgress;
            _controller.FilesUploaded += _controller_FilesUploaded;
        }

        private void DisconnectControllerEvents()
        {
            if (null == _controller)
            {
                return;
            }

            _controller.DeviceReady -= _controller_DeviceReady;
            _controller.PreparingUploadProgress -= _controller_PreparingUploadProgress;
            _controller.FilesUploaded -= _controller_FilesUploaded;
        }

        private bool DoOnControllerNavigatingHandler(string navChoice)
        {
            Action action = () =>
            {
                _form.FileSelectorControl.Stop();
                _form.FileSelectorControl.Restart();
                return;
            };

            if (((Form)_form).InvokeRequired)
            {
                var wait = new System.Threading.ManualResetEventSlim(false);
                _form.InvokeOnMainThread(() =>
                {
                    action.Invoke();
                    wait.Set();
                    return;
                });
                wait.Wait(TimeSpan.FromSeconds(10));
            }
            else
            {
                action.Invoke();
            }

            return true;
        }

        private void UpdateProgressDialog(Form dialog, int maxValue, int value, string message)
        {
            Log.LogDebug("UpdateProgressDialog - enter.{0}max:{1}{0}value:{2}.", Environment.NewLine, maxValue, value);

            if (0 > _progressMax || _progressMax != maxValue)
            {
                _progressMax = maxValue;
                _progressValue = value;
            }
            else if (_progressValue < value)
            {
                _progressValue = value;
            }

            Log.LogDebug("UpdateProgressDialog - setting progress.{0}max:{1}{0}value:{2}.", Environment.NewLine, _progressMax, _progressValue);

            _form.UpdateProgressDialog(dialog, _progressMax, _progressValue, message);
        }
        #endregion

        #region IViewLifecycle Members
        public ViewChange ViewInitializing()
        {
            // Currently this object does not make a requirement to change the current
            // view for views that are initializing or navigating.
            return ViewChange.Stay;
        }

        public void ViewActivated()
        {
            _isViewActived = true;
            this.ConnectControllerEvents();
            if (null != _controller.OnControllerNavigating)
            {
                _controller.OnControllerNavigating = null;
            }
            _controller.OnControllerNavigating = OnControllerNavigatingHandler;
            if (_controller is IViewLifecycle)
            {
                ((IViewLifecycle)_controller).ViewActivated();
            }
        }

        public void ViewReactived()
        {
            _isViewActived = true;
            if (null != _controller)
            {
                ((IViewLifecycle)_controller).ViewReactived();
            }
        }

        public void ViewSuspended()
        {
            _isViewActived = false;
            if (null != _controller)
            {
                ((IViewLifecycle)_controller).ViewSuspended();
            }
        }

        public void ViewRemoved()
        {
            _isViewActived = false;
            ClearCurrentDialog();
            this.DisconnectControllerEvents();
            _controller.OnControllerNavigating = null;
            if (null != _controller)
            {
                ((IViewLifecycle)_controller).ViewRemoved();
            }
            _progressDialogId = -1;
            _isViewActived = false;
        }

        public void FormDisposing()
        {
            _isViewActived = false;
            _form = null;

            this.DisconnectControllerEvents();

            if (null != _controller)
            {
                ((IViewLifecycle)_controller).FormDisposing();
            }
            _controller = null;
        }
        #endregion

        #region Events from the UI/Shell

        void _controller_DeviceReady(IFileProvider provider, object data)
        {
            _form.InvokeOnMainThread(() =>
            {
                if (this._isViewActived == false)
                {
                    return;
                }
                //Prepare FileSelectorControl
                _form.FileSelectorControl.FileProvider = provider;
                _form.FileSelectorControl.AddFileExtensions(_controller.FileExtensions);
                _form.FileSelectorControl.FolderStackRootLabel = _controller.DeviceName;
                _form.FileSelectorControl.MaxNumberOfFiles = _controller.MaxNumberOfFiles;

                //Hook up Control events
                _form.FileSelectorControl.MaxNumberOfFilesExceeded -= FileSelectorControl_MaxNumberOfFilesExceeded;
                _form.FileSelectorControl.UploadFiles -= FileSelectorControl_UploadFiles;
                _form.FileSelectorControl.MaxNumberOfFilesExceeded += FileSelectorControl_MaxNumberOfFilesExceeded;
                _form.FileSelectorControl.UploadFiles += FileSelectorControl_UploadFiles;

                //Start device sync
                _form.FileSelectorControl.BeginAddFileProvider(data);

            });
        }

        void _controller_PreparingUploadProgress(int value, int total, string message)
        {
            if (null == _dialog)
            {
                return;
            }
            UpdateProgressDialog(_dialog, total, value, message);
        }

        void _controller_FilesUploaded(object sender, FilesUploadedEventArgs e)
        {
            _controller.NavigateWithGotFiles();
        }

        void _dialog_Shown(object sender, EventArgs e)
        {
            int thisDialogID = (int)((Form)sender).Tag;
        }

        void _dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            int thisDialogID = (int)((Form)sender).Tag;
        }

        /// <summary>
        /// Prepare for uploading files.
        /// This will call _controller.BeginFileUpload.
        /// </summary>
        void FileSelectorControl_UploadFiles(object sender, EventArgs e)
        {
            PrepareForUpload();
        }

        void FileSelectorControl_MaxNumberOfFilesExceeded(object sender, EventArgs e)
        {
            string maxNumberOfFilesExceededMessage = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FileSelection.MaxNumberOfFilesExceeded", Convert.ToString(_form.FileSelectorControl.MaxNumberOfFiles));
            var messageBox = _form.CreateKioskMessageBox("Dialog.Button.OK", "Common.OK", maxNumberOfFilesExceededMessage, false);
            SetCurrentDialog(messageBox, false);
            _form.ShowKioskMessageBox(null, null, messageBox);
        }

        #endregion

        public void PrepareForUpload()
        {
            if (_isPreparingUpload)
            {
                return;
            }
            _isPreparingUpload = true;

            System.Threading.ThreadPool.QueueUserWorkItem(notUsed =>
            {
                Log.LogDebug("PrepareForUpload - enter.");

                _form.FileSelectorControl.Stop(notUsed2 =>
                {
                    Log.LogDebug("PrepareForUpload:Stop_callback - enter.");

                    var dialog = _form.CreateProgressDialog("Dialog.Button.Cancel", "Common.Cancel", "FileSelection.PreparingToUploadFiles");
                    this.SetCurrentDialog(dialog, true);

                    var userCanceledStatus = new UserCanceledStatus<bool>(false);
                    dialog.Shown += (shownSender, shownArgs) => System.Threading.ThreadPool.QueueUserWorkItem(notUsed3 =>
                    {
                        Log.LogDebug("PrepareForUpload:ThreadPool - waiting for high res downloads to complete.");

                        _controller.WaitForHighResolutionDownloads();

                        Log.LogDebug("PrepareForUpload:ThreadPool - high res downloads completed.");

                        //Note: need to close the dialog - without this call, it is difficult to close the dialog and could cause weird blank popup that needs to be force closed.
                        _form.InvokeOnMainThread(() => this.ClearCurrentDialog());

                    }, null);

                    Log.LogDebug("PrepareForUpload:Stop_callback - showing download progress dialog.");

                    _form.ShowProgressDialog((buttonIndex, notUsed3) =>
                    {
                        if (0 > buttonIndex)
                        {
                            // The dialog was closed normally.
                            Log.LogDebug("PrepareForUpload:Stop_callback - download progress dialog closed.");
                        }
                        else
                        {
                            // The user canceled the high res download.
                            userCanceledStatus = new UserCanceledStatus<bool>(true);
                            Log.LogWarn("PrepareForUpload:Stop_callback - user canceled high res downloads.");
                            _controller.CancelHighResolutionDownloads();
                            _form.FileSelectorControl.Restart();
                        }
                    }, null, dialog);

                    Log.LogDebug("PrepareForUpload:Stop_callback - checking for high res downloads that failed.");

                    if (null != _controller.SelectedFiles && 0 < _controller.SelectedFiles.Count)
                    {
                        // Check for any files that failed to download and notify the user.
                        var failedHighResFiles = from f in _controller.SelectedFiles
                                                 where f.HighResolutionDownloadStatus == DownloadStatus.Failure
                                                 select f;
                        if (null != failedHighResFiles && 0 < failedHighResFiles.Count())
                        {
                            var messageBox = _form.CreateKioskMessageBox("Dialog.Button.OK", "Common.OK", "FileSelection.SomeFilesFailedToDownload", true);
                            SetCurrentDialog(messageBox, false);
                            _form.ShowKioskMessageBox(null, null, messageBox);
                        }
                    }

                    Log.LogDebug("PrepareForUpload:Stop_callback - did the user cancel the high res download?");

                    // Continue the upload if the user did not cancel the download.
                    if (false == userCanceledStatus.IsCanceled)
                    {
                        Log.LogDebug("PrepareForUpload:Stop_callback - high res download was not canceled, start upload to web app.");

                        PrepareForUpload((from f in _controller.SelectedFiles where f.HighResolutionDownloadStatus == DownloadStatus.Success select f.HighResolutionFileName));
                    }
                    _isPreparingUpload = false;

                    Log.LogDebug("PrepareForUpload:Stop_callback - exit.");
                });
                Log.LogDebug("PrepareForUpload - exit.");
            }, null);
        }
        private bool _isPreparingUpload = false;
    }
}
