using System.Collections.Generic;
using System.IO;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The methods and events for the controller used with the IFormGetFiles interface.
    /// </summary>
    public interface IGetFilesController
    {
        /// <summary>
        /// This is called to notify the controller that the view is to be activated.
        /// </summary>
        void ViewActivated();

        /// <summary>
        /// Begin uploading the files to the web application.
        /// </summary>
        /// <param name="fileNames">The names of the files to upload.</param>
        void BeginFileUpload(List<string> fileNames);

        /// <summary>
        /// Cancel the file upload.
        /// </summary>
        void CancelFileUpload();

        /// <summary>
        /// Called when the user is done selecting files and the app should navigate to the next page.
        /// </summary>
        void NavigateWithGotFiles();

        /// <summary>
        /// Called when the user wants to choose another input device.
        /// </summary>
        void NavigateWithSelectInputDevice();

        /// <summary>
        /// Event called to update when the file upload progress, if the files are uploaded by this object.
        /// </summary>
        event System.EventHandler<ProgressEventArgs> FileUploadProgress;

        /// <summary>
        /// Called when the files are uploaded.
        /// </summary>
        event System.EventHandler<FilesUploadedEventArgs> FilesUploaded;

  		/// <summary>
        /// Gets a list of available drive volume labels for each drive that is eligible based on what file extensions can be handled.
        /// </summary>
        List<System.Collections.Generic.KeyValuePair<string, string>> DriveVolumeLabels { get; }

        /// <summary>
        /// Gets the list of file extensions that can be imported.
        /// </summary>
        List<string> FileExtensions { get; }

        /// <summary>
        /// Gets the maximum number of files that can be selected for upload. This is all or none, not partial. Use null to indicate no limit exists.
        /// </summary>
        int? MaxNumberOfFiles { get; }

        /// <summary>
        /// Gets the list of available drives that can be used as the source of files.
        /// </summary>
        List<DriveInfo> InputDrives { get; }

    }
}
