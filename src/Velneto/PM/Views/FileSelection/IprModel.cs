/*
 * Offers the photos of an online account, found through an IPR capture device, and fetches each
 * chosen photo at full resolution. GetFiles runs a fresh search and wraps every image of every
 * album for the selector to list. Adding photos to SelectedFiles queues the ones never fetched and
 * starts a background fetcher if none is running. The fetcher downloads them one by one into
 * TempDirectory, sets each photo's status and raises the progress event. Cancelling empties the
 * queue and stops the fetcher after the photo in hand; WaitForHighResDownloads blocks until the
 * fetcher has ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.FileSelection
{
    /// <summary>
    /// The file provider of an online photo service (an IPR capture device the customer is logged in to): the photos of
    /// the account's albums (whose stuff: the device's search criteria); each chosen photo is fetched at full
    /// resolution into TempDirectory on a worker thread, one after the other, while the customer goes on choosing.
    /// </summary>
    public class IprModel : FileProviderBase
    {
        private static readonly LoggingHelper Log = new LoggingHelper("IprModel");

        private readonly string _deviceId;
        private readonly string _whoseStuff;
        private readonly Queue<IprFile> _toFetch = new Queue<IprFile>();
        /// <summary>
        /// Guards _toFetch and _fetcher together. The fetcher clears _fetcher under this lock as it
        /// quits, so a photo queued at that moment is either taken by the loop or starts a new
        /// fetcher.
        /// </summary>
        private readonly object _lock = new object();
        private Thread _fetcher;
        private volatile bool _cancel;
        /// <summary>
        /// Counts fetches that have ended, failed ones included; the progress event reports it as
        /// files done.
        /// </summary>
        private int _fetched;

        public IprModel(string deviceId, string whoseStuff)
        {
            _deviceId = deviceId;
            _whoseStuff = whoseStuff;
            _selectedFiles.CollectionChanged += SelectedFiles_CollectionChanged;
        }

        /// <summary>
        /// Returns the fetched copy's path once it is known, and before that the photo's id.
        /// </summary>
        protected override string FileNameOf(IFile file)
        {
            return file.HighResolutionFileName ?? file.FullName;
        }

        private IIPRCaptureDevice Device
        {
            // Looked up by id on each use. It is null when the device is missing or is no IPR
            // capture device.
            get { return DeviceManager.Instance.GetDevice(_deviceId) as IIPRCaptureDevice; }
        }

        /// <summary>The photos of the account's albums (searched for anew).</summary>
        public List<IFile> GetFiles()
        {
            List<IFile> files = new List<IFile>();
            IIPRCaptureDevice device = Device;
            if (device == null)
            {
                Log.LogErr("GetFiles - '" + _deviceId + "' is no IPR capture device.");
                return files;
            }
            // Applies _whoseStuff to the search only when the device has criteria and the value is
            // not empty.
            if (device.TheSearchCriteria != null && !string.IsNullOrEmpty(_whoseStuff))
                device.TheSearchCriteria.WhoseStuff = _whoseStuff;
            device.Search();
            for (int album = 0; album < device.NumAlbums; album++)
            {
                ArrayList sources = device.GetSourcesInAlbum(album);
                if (sources == null)
                    continue;
                foreach (object source in sources)
                {
                    // Entries that are no IIPRImageInfo are skipped. Each call makes new IprFile
                    // objects, all with status NotStarted.
                    IIPRImageInfo image = source as IIPRImageInfo;
                    if (image != null)
                        files.Add(new IprFile(image));
                }
            }
            return files;
        }

        public override void CleanUp()
        {
            CancelHighResDownloads();
            _selectedFiles.Clear();
        }

        public override void Exit()
        {
            CancelHighResDownloads();
        }

        public override void WaitForHighResDownloads()
        {
            Thread fetcher;
            lock (_lock)
                fetcher = _fetcher;
            // Returns at once when nothing is being fetched. The check keeps a call made on the
            // fetcher thread itself, such as from a progress handler, from joining its own thread.
            if (fetcher != null && fetcher != Thread.CurrentThread)
                fetcher.Join();
        }

        public override void CancelHighResDownloads()
        {
            lock (_lock)
            {
                // The photo being fetched is not interrupted. The loop sees the flag after that
                // photo and quits, and the queued photos are dropped.
                _cancel = true;
                _toFetch.Clear();
            }
        }

        private void SelectedFiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems is null on a Clear (Reset), so CleanUp queues nothing.
            if (e.NewItems != null)
            {
                lock (_lock)
                {
                    foreach (IFile file in e.NewItems)
                    {
                        IprFile iprFile = file as IprFile;
                        // Only NotStarted photos are queued. A photo that already succeeded,
                        // failed or is in progress is not fetched again when it is chosen again.
                        if (iprFile != null && iprFile.HighResolutionDownloadStatus == DownloadStatus.NotStarted)
                            _toFetch.Enqueue(iprFile);
                    }
                    // A new choice lifts an earlier cancel; otherwise the fetcher would quit
                    // before taking it.
                    if (_toFetch.Count > 0)
                        _cancel = false;
                    if (_toFetch.Count > 0 && _fetcher == null)
                    {
                        _fetcher = new Thread(FetchFiles);
                        _fetcher.IsBackground = true;
                        _fetcher.Name = "IprModel";
                        _fetcher.Start();
                    }
                }
            }
            OnPropertyChanged("SelectedFiles");
        }

        private void FetchFiles()
        {
            while (true)
            {
                IprFile file;
                lock (_lock)
                {
                    if (_cancel || _toFetch.Count == 0)
                    {
                        _fetcher = null;
                        return;
                    }
                    file = _toFetch.Dequeue();
                }
                file.HighResolutionDownloadStatus = DownloadStatus.InProgress;
                try
                {
                    string fileName;
                    // GetImage writes into TempDirectory and gives back the file's name, and an
                    // empty name counts as failure. A missing device makes Device null, so the
                    // call throws and the photo also ends as Failure.
                    Device.GetImage(ImageSize.HighRes, file.Image, TempDirectory, out fileName);
                    file.HighResolutionFileName = fileName;
                    file.HighResolutionDownloadStatus = string.IsNullOrEmpty(fileName) ? DownloadStatus.Failure : DownloadStatus.Success;
                }
                catch (Exception ex)
                {
                    file.HighResolutionDownloadStatus = DownloadStatus.Failure;
                    Log.LogErr("FetchFiles - '" + file.FullName + "' could not be fetched: " + ex.Message);
                }
                // Reports the photo as done against the photos chosen now. For example, the second
                // fetch with three photos chosen reports (its DisplayText, 2, 3).
                OnHighResolutionDownloadProgress(file.DisplayText, Interlocked.Increment(ref _fetched), _selectedFiles.Count);
            }
        }

        /// <summary>A photo of the online account.</summary>
        private class IprFile : IFile
        {
            public IprFile(IIPRImageInfo image)
            {
                Image = image;
                HighResolutionDownloadStatus = DownloadStatus.NotStarted;
            }

            public IIPRImageInfo Image { get; private set; }

            public string FullName
            {
                get { return Image.IPRid; }
            }

            public string DisplayText
            {
                get { return string.IsNullOrEmpty(Image.Title) ? Image.IPRid : Image.Title; }
            }

            public string HighResolutionFileName { get; set; }

            public DownloadStatus HighResolutionDownloadStatus { get; set; }
        }
    }
}
