using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Velneto.PM.Views.FileSelection
{
    /// <summary>
    /// The file selection control of the get files screens of the second kind (FormGetFiles2, FormGetFilesXL2): it shows
    /// the files of a file provider (the device's drives, an online account), the folder stack under its root label,
    /// and keeps the choice in the provider, at most MaxNumberOfFiles; its Upload button raises UploadFiles. The
    /// browsing itself is the concrete control's.
    /// </summary>
    public abstract class FileSelectorControlBase2 : UserControl
    {
        protected readonly List<string> _fileExtensions = new List<string>();

        public event EventHandler UploadFiles;

        public event EventHandler MaxNumberOfFilesExceeded;

        public IFileProvider FileProvider { get; set; }

        /// <summary>The name of the folder stack's root (the device's name).</summary>
        public string FolderStackRootLabel { get; set; }

        /// <summary>How many files may be chosen; null: any number.</summary>
        public int? MaxNumberOfFiles { get; set; }


        public void AddFileExtensions(List<string> extensions)
        {
            if (extensions == null)
                return;
            foreach (string extension in extensions)
            {
                if (!_fileExtensions.Contains(extension))
                    _fileExtensions.Add(extension);
            }
        }

        /// <summary>Starts showing the provider's files (data: what the device said when it was ready).</summary>
        public abstract void BeginAddFileProvider(object data);

        /// <summary>Stops the provider's listing.</summary>
        public void Stop()
        {
            Stop(null);
        }

        /// <summary>Stops the provider's listing; then calls back (on a worker thread) with the state given.</summary>
        public abstract void Stop(Action<object> stopped);

        /// <summary>Goes on listing after a Stop (the upload was cancelled).</summary>
        public abstract void Restart();

        /// <summary>Adds a file to the provider's choice, unless MaxNumberOfFiles are chosen already.</summary>
        protected bool SelectFile(IFile file)
        {
            if (FileProvider == null)
                return false;
            if (MaxNumberOfFiles.HasValue && FileProvider.SelectedFiles.Count >= MaxNumberOfFiles.Value)
            {
                if (MaxNumberOfFilesExceeded != null)
                    MaxNumberOfFilesExceeded(this, EventArgs.Empty);
                return false;
            }
            FileProvider.SelectedFiles.Add(file);
            return true;
        }

        protected void OnUploadFiles()
        {
            if (UploadFiles != null)
                UploadFiles(this, EventArgs.Empty);
        }
    }
}
