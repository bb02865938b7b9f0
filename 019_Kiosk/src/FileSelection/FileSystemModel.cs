using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Velneto.PM.Views.FileSelection
{
    /// <summary>
    /// The file provider of a device's drives (a card, a USB stick, a CD): the files are listed from the drive by the
    /// selector control; a chosen file is at full resolution where it is, so there is nothing to fetch.
    /// </summary>
    public class FileSystemModel : IFileProvider
    {
        private readonly ObservableCollection<IFile> _selectedFiles = new ObservableCollection<IFile>();

        public FileSystemModel()
        {
            _selectedFiles.CollectionChanged += (sender, e) => OnPropertyChanged("SelectedFiles");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action<string, int, int> HighResolutionDownloadProgress;

        public MainThreadInvoker OnMainThread { get; set; }

        public string TempDirectory { get; set; }

        public ObservableCollection<IFile> SelectedFiles
        {
            get { return _selectedFiles; }
        }

        public List<string> SelectedFilesNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (IFile file in _selectedFiles)
                    names.Add(file.FullName);
                return names;
            }
        }

        public void CleanUp()
        {
            _selectedFiles.Clear();
        }

        public void Exit()
        {
        }

        public void WaitForHighResDownloads()
        {
            // the chosen files are on the drive: all of them are there at full resolution
        }

        public void CancelHighResDownloads()
        {
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
