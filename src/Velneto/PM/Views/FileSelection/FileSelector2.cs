/*
 * Lists a file provider's files in a multi-select list and mirrors each touch into the provider's
 * choice. BeginAddFileProvider resets the list and starts one background loader, which walks the
 * DriveInfo passed as data (filtered by the extensions) or else the photos of an IprModel
 * provider, and posts each new file to the UI thread. Stop lets the loader end without blocking
 * the caller, and Restart lists again when a listing was cut short. Each new start first waits for
 * any loader that Stop left running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using FileSelectFile = Velneto.PM.Views.FileSelect.File;

namespace Velneto.PM.Views.FileSelection
{
    /// <summary>
    /// The file selection control of the get files screen of the second kind (FormGetFiles2): under the folder stack's
    /// root label, the files of the web app's extensions on the device's drive (the provider's data, listed on a worker
    /// thread, folder by folder) or the photos of the online account (IprModel), touched to choose or drop them in the
    /// provider's choice, and the Upload button.
    /// </summary>
    public class FileSelector2 : FileSelectorControlBase2
    {
        private static readonly LoggingHelper Log = new LoggingHelper("FileSelector2");

        private readonly ObservableCollection<IFile> _files = new ObservableCollection<IFile>();
        /// <summary>
        /// Holds the full names already posted, compared without case. A Restart lists again from
        /// the start, and this set keeps a file from appearing twice.
        /// </summary>
        private readonly HashSet<string> _listed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly ListBox _fileList;
        private readonly TextBlock _folderStack;
        private object _data;
        private Thread _loader;
        private Thread _stoppedLoader;
        /// <summary>
        /// BeginAddFileProvider bumps this number. A loader captures it when it begins, and its
        /// posted adds run only while it still matches, so files of a replaced provider never reach
        /// the new list.
        /// </summary>
        private int _generation;
        private volatile bool _stopLoading;
        /// <summary>
        /// Set only when a listing ran to its end. Restart uses it to tell a cut-short listing from
        /// a finished one.
        /// </summary>
        private volatile bool _loaded;

        public FileSelector2()
        {
            _folderStack = new TextBlock();
            _folderStack.Margin = new Thickness(10);

            _fileList = new ListBox();
            _fileList.ItemsSource = _files;
            // Each row shows IFile.DisplayText. In Multiple mode a touch toggles a row without
            // modifier keys, so several files can be picked.
            _fileList.DisplayMemberPath = "DisplayText";
            _fileList.SelectionMode = SelectionMode.Multiple;
            _fileList.SelectionChanged += FileList_SelectionChanged;

            Button upload = new Button();
            upload.Content = MediaSupport.Instance.GetTextString("WebApp.FileSelection.Upload");
            upload.Margin = new Thickness(10);
            upload.Padding = new Thickness(20, 10, 20, 10);
            upload.HorizontalAlignment = HorizontalAlignment.Right;
            upload.Click += (sender, e) => OnUploadFiles();

            DockPanel root = new DockPanel();
            DockPanel.SetDock(_folderStack, Dock.Top);
            DockPanel.SetDock(upload, Dock.Bottom);
            root.Children.Add(_folderStack);
            root.Children.Add(upload);
            root.Children.Add(_fileList);
            Content = root;
        }

        public override void BeginAddFileProvider(object data)
        {
            StopLoading();
            _generation++;
            _files.Clear();
            _listed.Clear();
            _data = data;
            _loaded = false;
            _folderStack.Text = FolderStackRootLabel;
            StartLoading();
        }

        public override void Stop(Action<object> stopped)
        {
            // Stop does not join the loader, so the caller returns at once. The callback gets null
            // as its state and runs on a background thread after the loader has ended, or at once
            // if none ran.
            Thread loader = _loader;
            _stopLoading = true;
            _loader = null;
            if (loader != null)
                _stoppedLoader = loader;
            Thread waiter = new Thread(() =>
            {
                if (loader != null)
                    loader.Join();
                if (stopped != null)
                    stopped(null);
            });
            waiter.IsBackground = true;
            waiter.Name = "FileSelector2.Stop";
            waiter.Start();
        }

        public override void Restart()
        {
            // Lists again only when the last listing was cut short and no loader is running. Files
            // already shown are skipped through _listed.
            if (!_loaded && _loader == null)
                StartLoading();
        }

        private void StartLoading()
        {
            DriveInfo drive = _data as DriveInfo;
            IprModel account = FileProvider as IprModel;
            if (drive == null && account == null)
            {
                Log.LogWarn("StartLoading - no drive or online account to list ('" + (_data == null ? "NULL" : _data.ToString()) + "').");
                return;
            }
            List<string> extensions = new List<string>(_fileExtensions);
            Thread stopped = _stoppedLoader;
            _stoppedLoader = null;
            if (stopped != null && stopped != Thread.CurrentThread)
                stopped.Join();
            // Cleared only after the stopped loader has ended, because that loader polls the same
            // flag.
            _stopLoading = false;
            if (drive != null)
                _loader = new Thread(() => LoadFiles(drive, extensions));
            else
                _loader = new Thread(() => LoadFiles(account));
            _loader.IsBackground = true;
            _loader.Name = "FileSelector2";
            _loader.Start();
        }

        private void StopLoading()
        {
            _stopLoading = true;
            Thread loader = _loader;
            _loader = null;
            if (loader != null && loader != Thread.CurrentThread)
                loader.Join();
        }

        private void LoadFiles(DriveInfo drive, List<string> extensions)
        {
            int generation = _generation;
            try
            {
                // The adds are posted with BeginInvoke because _files is bound to the list and
                // must change on the UI thread; the worker does not wait for them.
                if (FileSelector.ListDrive(drive, extensions, () => _stopLoading, info =>
                    {
                        if (!_listed.Add(info.FullName))
                            return;
                        FileSelectFile file = new FileSelectFile(info, -1, -1);
                        Dispatcher.BeginInvoke(new Action(() => { if (generation == _generation) _files.Add(file); }));
                    }))
                    _loaded = true;
            }
            catch (IOException ex)
            {
                // An IOException ends the listing with _loaded still false, so a later Restart
                // lists the drive again.
                Log.LogWarn("LoadFiles - the drive went away: " + ex.Message);
            }
        }

        private void LoadFiles(IprModel account)
        {
            int generation = _generation;
            try
            {
                foreach (IFile file in account.GetFiles())
                {
                    if (_stopLoading)
                        return;
                    if (!_listed.Add(file.FullName))
                        continue;
                    Dispatcher.BeginInvoke(new Action(() => { if (generation == _generation) _files.Add(file); }));
                }
                _loaded = true;
            }
            catch (Exception ex)
            {
                Log.LogErr("LoadFiles - the online account's photos could not be listed: " + ex.Message);
            }
        }

        private void FileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (FileProvider == null)
                return;
            foreach (IFile file in e.RemovedItems)
                FileProvider.SelectedFiles.Remove(file);
            foreach (IFile file in e.AddedItems)
            {
                // SelectFile refuses when there is no provider or MaxNumberOfFiles are already
                // chosen, and the row is then unselected again. With 3 allowed and 3 chosen, a
                // fourth touch raises MaxNumberOfFilesExceeded and turns the row off. That removal
                // raises this handler again, and its removal loop finds nothing to remove.
                if (!SelectFile(file))
                    _fileList.SelectedItems.Remove(file);
            }
        }
    }
}
