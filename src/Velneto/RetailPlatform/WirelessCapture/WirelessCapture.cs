using System;
using System.Collections;
using System.IO;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.WirelessCapture
{
    /// <summary>
    /// A wireless capture device: the phone's pictures arrive in the device's folder (DriveLetter\FileFolderNames of
    /// its value set, where the receiving stack stores them), which it reads like the folder capture device. While its
    /// server runs, an object arriving in the folder raises the receive request, then the receive complete (or the
    /// error, for a file type the device does not take).
    /// </summary>
    public class WirelessCapture : FileFolderCaptureDevice, IWirelessCapture, IWirelessEvents
    {
        private FileSystemWatcher _watcher;
        private LoggingHelper _logger = new LoggingHelper("WirelessCapture");

        public event WirelessObjectErrorHandler WirelessObjectError;
        public event WirelessObjectReceiveCompleteHandler WirelessObjectReceiveComplete;
        public event WirelessObjectReceiveProgressUpdateHandler WirelessObjectReceiveProgressUpdate;
        public event WirelessObjectReceiveRequestHandler WirelessObjectReceiveRequest;
        public event WirelessPairingInfoHandler WirelessPairingInfo;
        public event WirelessPairingCompleteHandler WirelessPairingComplete;

        /// <summary>The kind of link the pictures come over.</summary>
        protected virtual WirelessDeviceType WirelessType
        {
            get { return WirelessDeviceType.Irda; }
        }

        /// <summary>The folder the received objects are stored in.</summary>
        public string ReceiveFolder
        {
            get { return FormulatePathname(InputDrives, FileFolders); }
        }

        public virtual void StartServer()
        {
            lock (this)
            {
                if (_watcher != null)
                    return;
                string folder = ReceiveFolder;
                Directory.CreateDirectory(folder);
                _watcher = new FileSystemWatcher(folder);
                _watcher.Created += new FileSystemEventHandler(ObjectArrived);
                _watcher.EnableRaisingEvents = true;
            }
        }

        public virtual void StopServer()
        {
            lock (this)
            {
                if (_watcher == null)
                    return;
                _watcher.EnableRaisingEvents = false;
                _watcher.Created -= new FileSystemEventHandler(ObjectArrived);
                _watcher.Dispose();
                _watcher = null;
            }
        }

        public virtual void CleanUpDirectory()
        {
            string folder = ReceiveFolder;
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("CleanUpDirectory - could not delete {0}: {1}", file, ex.Message);
                }
            }
        }

        /// <summary>An object arrived in the folder: request, then complete once it can be read whole.</summary>
        private void ObjectArrived(object sender, FileSystemEventArgs e)
        {
            string name = Path.GetFileName(e.FullPath);
            if (WirelessObjectReceiveRequest != null)
                WirelessObjectReceiveRequest(WirelessType, name);

            long length = WaitUntilWritten(e.FullPath);
            if (length < 0)
            {
                if (WirelessObjectError != null)
                    WirelessObjectError(WirelessType, ErrorType.CONNECTION_LOST, name);
                return;
            }
            if (!_fileExtFilters.Contains(Path.GetExtension(name).ToLower()))
            {
                if (WirelessObjectError != null)
                    WirelessObjectError(WirelessType, ErrorType.IMAGE_FORMAT, name);
                return;
            }
            if (WirelessObjectReceiveProgressUpdate != null)
                WirelessObjectReceiveProgressUpdate(WirelessType, name, (int)length, (int)length);
            if (WirelessObjectReceiveComplete != null)
                WirelessObjectReceiveComplete(WirelessType, name);
        }

        /// <summary>The file's length once the sender has closed it, -1 when it is gone or stays open.</summary>
        private static long WaitUntilWritten(string path)
        {
            for (int tries = 0; tries < 50; tries++)
            {
                try
                {
                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                        return stream.Length;
                }
                catch (FileNotFoundException)
                {
                    return -1;
                }
                catch (IOException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            return -1;
        }

        /// <summary>Tells the screens the PIN to pair with (raised by the receiving stack).</summary>
        protected void SendPairingInfo(string pinCode)
        {
            if (WirelessPairingInfo != null)
                WirelessPairingInfo(WirelessType, pinCode);
        }

        /// <summary>Tells the screens whether pairing succeeded (raised by the receiving stack).</summary>
        protected void SendPairingComplete(bool outcome)
        {
            if (WirelessPairingComplete != null)
                WirelessPairingComplete(WirelessType, outcome);
        }
    }
}
