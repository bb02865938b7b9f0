using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;

namespace Velneto.PM.Views.FileSelection
{
    /// <summary>
    /// The file selection control of the web app's get files screen (FormGetFiles): it browses the folders of the
    /// input drives for files of the web app's extensions and keeps the customer's choice, at most MaxNumberOfFiles;
    /// its Upload button raises UploadFiles. The browsing itself is the concrete control's.
    /// </summary>
    public abstract class FileSelectorControlBase : UserControl
    {
        protected readonly List<string> _fileExtensions = new List<string>();
        private readonly ObservableCollection<IFile> _selectedFiles = new ObservableCollection<IFile>();

        public event EventHandler UploadFiles;

        public event EventHandler MaxNumberOfFilesExceeded;

        /// <summary>How many files may be chosen; null: any number.</summary>
        public int? MaxNumberOfFiles { get; set; }

        /// <summary>The names shown for the drives (drive, volume label).</summary>
        public List<KeyValuePair<string, string>> DriveVolumeLabels { get; set; }


        public ObservableCollection<IFile> SelectedFiles
        {
            get { return _selectedFiles; }
        }

        /// <summary>The files chosen now.</summary>
        public List<IFile> CurrentSelectedFiles
        {
            get { return new List<IFile>(_selectedFiles); }
        }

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

        /// <summary>Forgets the drives, folders, extensions and choice shown.</summary>
        public virtual void ClearFileSystem()
        {
            _fileExtensions.Clear();
            _selectedFiles.Clear();
        }

        /// <summary>Starts listing the files of the drives.</summary>
        public abstract void BeginAddDrives(List<DriveInfo> drives);

        /// <summary>Stops the listing started.</summary>
        public abstract void StopLoadingFiles();

        /// <summary>Adds a file to the choice, unless MaxNumberOfFiles are chosen already.</summary>
        protected bool SelectFile(IFile file)
        {
            if (MaxNumberOfFiles.HasValue && _selectedFiles.Count >= MaxNumberOfFiles.Value)
            {
                if (MaxNumberOfFilesExceeded != null)
                    MaxNumberOfFilesExceeded(this, EventArgs.Empty);
                return false;
            }
            _selectedFiles.Add(file);
            return true;
        }

        protected void OnUploadFiles()
        {
            if (UploadFiles != null)
                UploadFiles(this, EventArgs.Empty);
        }
    }
}
