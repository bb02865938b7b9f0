/*
 * Controller side of file selection. DeviceReady hands a file provider to the selector control.
 * Selected files then have their high-resolution copies fetched, and only the successfully fetched
 * names go to BeginFileUpload. FilesUploaded leads FormGetFilesCommon to call
 * NavigateWithGotFiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Velneto.PM.Views.FileSelection;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The methods and events for the controller used with the IFormGetFiles interface.
    /// </summary>
    public interface IGetFilesController2
    {
        /// <summary>
        /// The object argument is passed unchanged to the selector control's BeginAddFileProvider.
        /// </summary>
        event Action<IFileProvider, object> DeviceReady;

        event Action<int> SelectedFileCountChanged;

        /// <summary>
        /// FormGetFilesCommon treats total as the progress maximum and ignores a smaller value
        /// while that maximum stays the same.
        /// </summary>
        event ProgressHandler PreparingUploadProgress;

        [Obsolete("This class no longer uploads files, it places a list of selected files in State. Uploading must be handled by another component.")]
        event ProgressHandler UploadProgress;

        event System.EventHandler<FilesUploadedEventArgs> FilesUploaded;

  		string DeviceName { get; }

        List<string> FileExtensions { get; }

        int? MaxNumberOfFiles { get; }

        ObservableCollection<IFile> SelectedFiles { get; }

        List<string> SelectedFileNames { get; }

        /// <summary>
        /// FormGetFilesCommon sets a handler that stops and restarts the selector control and
        /// returns true, and it clears the handler on view removal.
        /// </summary>
        Func<string, bool> OnControllerNavigating { get; set; }

        /// <summary>
        /// FormGetFilesCommon calls this from a thread-pool thread and closes the progress dialog
        /// when it returns.
        /// </summary>
        void WaitForHighResolutionDownloads();

        void CancelHighResolutionDownloads();

        void BeginFileUpload(IEnumerable<string> fileNames);

        [Obsolete("This class no longer uploads files, it places a list of selected files in State. Uploading must be handled by another component.")]
        void CancelFileUpload();

        void NavigateWithGotFiles();

        void NavigateWithSelectInputDevice();
    }
}
