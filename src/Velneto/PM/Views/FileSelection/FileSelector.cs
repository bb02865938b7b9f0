using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Media;
using FileSelectFile = Velneto.PM.Views.FileSelect.File;

namespace Velneto.PM.Views.FileSelection
{
    /// <summary>
    /// The file selection control of the web app's get files screen: the files of the web app's extensions on the input
    /// drives (listed on a worker thread, folder by folder), touched to choose or drop them, and the Upload button.
    /// </summary>
    public class FileSelector : FileSelectorControlBase
    {
        private readonly ObservableCollection<IFile> _files = new ObservableCollection<IFile>();
        private readonly ListBox _fileList;
        private readonly TextBlock _selectedCount;
        private volatile Thread _loader;
        private volatile bool _stopLoading;

        public FileSelector()
        {
            _fileList = new ListBox();
            _fileList.ItemsSource = _files;
            _fileList.DisplayMemberPath = "DisplayText";
            _fileList.SelectionMode = SelectionMode.Multiple;
            _fileList.SelectionChanged += FileList_SelectionChanged;

            _selectedCount = new TextBlock();
            _selectedCount.Margin = new Thickness(10);
            _selectedCount.VerticalAlignment = VerticalAlignment.Center;

            Button upload = new Button();
            upload.Content = MediaSupport.Instance.GetTextString("WebApp.FileSelection.Upload");
            upload.Margin = new Thickness(10);
            upload.Padding = new Thickness(20, 10, 20, 10);
            upload.Click += (sender, e) => OnUploadFiles();

            DockPanel bottom = new DockPanel();
            DockPanel.SetDock(upload, Dock.Right);
            bottom.Children.Add(upload);
            bottom.Children.Add(_selectedCount);

            DockPanel root = new DockPanel();
            DockPanel.SetDock(bottom, Dock.Bottom);
            root.Children.Add(bottom);
            root.Children.Add(_fileList);
            Content = root;
            NumberOfSelectedFiles = 0;
        }

        /// <summary>How many files the customer has chosen, as the screen shows it.</summary>
        public int NumberOfSelectedFiles
        {
            set { _selectedCount.Text = MediaSupport.Instance.GetTextStringSubst("FormGetFiles.SelectedFilesCount", value.ToString()); }
        }

        public override void ClearFileSystem()
        {
            StopLoadingFiles();
            _files.Clear();
            base.ClearFileSystem();
        }

        public override void BeginAddDrives(List<DriveInfo> drives)
        {
            StopLoadingFiles();
            List<string> extensions = new List<string>(_fileExtensions);
            _stopLoading = false;
            _loader = new Thread(() => LoadFiles(drives, extensions));
            _loader.IsBackground = true;
            _loader.Name = "FileSelector";
            _loader.Start();
        }

        public override void StopLoadingFiles()
        {
            _stopLoading = true;
            Thread loader = _loader;
            _loader = null;
            if (loader != null && loader != Thread.CurrentThread && !Dispatcher.CheckAccess())
            {
                loader.Join();
            }
        }

        private void LoadFiles(List<DriveInfo> drives, List<string> extensions)
        {
            Thread self = Thread.CurrentThread;
            try
            {
                foreach (DriveInfo drive in drives)
                {
                    if (!ListDrive(drive, extensions, () => _stopLoading || _loader != self, info =>
                        {
                            FileSelectFile file = new FileSelectFile(info, -1, -1);
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (_loader == self)
                                {
                                    _files.Add(file);
                                }
                            }));
                        }))
                    {
                        return;
                    }
                }
            }
            catch (IOException)
            {
                // the drive went away
            }
        }

        /// <summary>
        /// Hands each file of the drive whose extension is one of the extensions (all files when none is given) to
        /// found, folder after folder; false when stopped. A drive that goes away throws IOException.
        /// </summary>
        internal static bool ListDrive(DriveInfo drive, List<string> extensions, Func<bool> stopped, Action<FileInfo> found)
        {
            Queue<DirectoryInfo> folders = new Queue<DirectoryInfo>();
            folders.Enqueue(drive.RootDirectory);
            while (folders.Count > 0)
            {
                DirectoryInfo folder = folders.Dequeue();
                try
                {
                    foreach (DirectoryInfo sub in folder.GetDirectories())
                    {
                        folders.Enqueue(sub);
                    }
                    foreach (FileInfo info in folder.GetFiles())
                    {
                        if (stopped())
                        {
                            return false;
                        }
                        if (extensions.Count == 0 || extensions.Exists(x => x.Equals(info.Extension, StringComparison.OrdinalIgnoreCase)
                            || ("." + x).Equals(info.Extension, StringComparison.OrdinalIgnoreCase)))
                        {
                            found(info);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // a folder the kiosk may not read: its files are not offered
                }
            }
            return !stopped();
        }

        private void FileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (IFile file in e.RemovedItems)
            {
                SelectedFiles.Remove(file);
            }
            foreach (IFile file in e.AddedItems)
            {
                if (!SelectFile(file))
                {
                    _fileList.SelectedItems.Remove(file);
                }
            }
        }
    }
}
