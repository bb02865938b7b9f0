/*
 * Drives a kiosk form that receives files sent to the AirPrint capture service over Wi-Fi. On
 * entry it prunes the received-file list, watches the capture device's hot folder, subscribes to
 * the service's pipe-client events, hooks the Wi-Fi client count and starts the service in the
 * device's mode. LeavingForm undoes most of this. Pipe events keep the name of the file being
 * transferred in _serviceXferingFile and raise start, progress and error events. A file counts as
 * done only when the watcher reports a change and the file can then be opened exclusively. If the
 * last Wi-Fi client leaves mid-transfer, the partial file is deleted, the service is restarted and
 * an error is raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.WifiAirPrintCaptureDevice;
using Microsoft.ApplicationBlocks.UIProcess;
using Image = System.Drawing.Image;

namespace Velneto.PM.Views.Instructions
{
    public class FormAirPrintTransferFilesController : KioskFormController, FormAirPrintTransferFiles.IController
    {
        /// <summary>
        /// Default only; SetupFileWatcher replaces this and the filter with the capture device's
        /// values.
        /// </summary>
        string _watcherPath = "E:\\scratch_AP";
        string _watcherFilter = "*.pdf";


        /// <summary>
        /// Full paths of files judged complete, each added once. It is created only in the
        /// constructor, so it survives repeated visits to the form, and AuditFileList prunes it.
        /// </summary>
        private List<string> fileXferedlist;

        LoggingHelper _logger;

        FileSystemWatcher _watcher;

        /// <summary>
        /// A new client is created on every EnteringForm.
        /// </summary>
        AirPrintServicePipeClient _listener;

        public FormAirPrintTransferFilesController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormAirPrintTransferFilesController");
            fileXferedlist = new List<string>();
            _asHelper = new AirPrintServiceHelper("KPDFPrint service");
        }

        public event FormAirPrintTransferFiles.filexfer_Start_Handler FileXferStart;
        public event FormAirPrintTransferFiles.filexfer_Progress_Handler FileXferProgress;
        public event FormAirPrintTransferFiles.filexfer_Done_Handler FileXferDone;
        public event FormAirPrintTransferFiles.filexfer_Error_Handler FileXferError;

        
        /// <summary>
        /// The watcher and pipe listeners are attached before the service starts, so files written
        /// right after start are seen. If any step throws, the remaining steps are skipped and the
        /// exception is only logged.
        /// </summary>
        public void EnteringForm()
        {
            try
            {
                AuditFileList();
                SetupFileWatcher();
                SetupAirPrintServiceListener();
                SetupWifiDeviceListener(true); // enable
                _asHelper.Start(AirPrintCaptureDevice.AirPrintSerivceMode);
            }
            catch (Exception ex)
            {
                _logger.LogErr("EnteringForm exception " + ex.Message);
            }
        }


        public bool ThumbnailMode
        {
            get
            {
                // ToUpper makes the check case-insensitive: "jpg" gives true, and any other mode
                // gives false.
                return (AirPrintCaptureDevice.AirPrintSerivceMode.ToUpper() == "JPG"); // PDF is default
            }
        }
        /// <summary>
        /// Builds the step-3 text with the configured AirPrint printer name, falling back to the
        /// built-in name when the config value is absent.
        /// </summary>
        public string PrinterNameMessage
        {
            get {
                String msgKey = "FormAirPrintTransferFiles.Step3";
                String aprintPrinterName = "Velneto Moments Kiosk";
                if (Cfg.ValueExists("AirPrintService\\Printer", "Name"))
                {
                    aprintPrinterName = Cfg.GetString("AirPrintService\\Printer", "Name");
                }

                return MediaSupport.Instance.GetTextStringSubst(msgKey, new String[] { aprintPrinterName }); 
            }
        }
        public void LeavingForm()
        {
            SetupWifiDeviceListener(false); // disable
            // Stops the service but leaves _listener's poller running; only its handlers are
            // detached below.
            _asHelper.Stop(800);
            if (_watcher != null)
            {
                _watcher.EnableRaisingEvents = false;
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                _watcher.Created -= new FileSystemEventHandler(watcher_Created);
                _watcher.Changed -= new FileSystemEventHandler(watcher_Changed);
                _watcher.Dispose();
                _watcher = null;
            }

            if (_listener != null)
            {
            _listener.ippServerSaidHello -= LogServerSaidHello;
            _listener.ippServerStartedJob -= LogServerStartedJob;
            _listener.ippServerJobPing -= LogServerJobPing;
            _listener.ippServerFinishedJob -= LogServerFinishedJob;
            _listener.ippServerFailedJob -= LogServerFailedJob;
            _listener.ippServerDisconnected -= LogServerDisconnected;

            _listener.ippServerStartedRendering -= LogServerStartedRendering;
            _listener.ippServerRenderedImage -= LogServerRenderedImage;
            _listener.ippServerFinishedRendering -= LogServerFinishedRendering;
            }

        }


        /// <summary>
        /// Only logs; completion is decided in watcher_Changed.
        /// </summary>
        void watcher_Created(object sender, FileSystemEventArgs e)
        {
            _logger.LogInfo("FSWEVT name:" + e.FullPath + " Created");
        }

        /// <summary>
        /// Changed can fire several times while a file is still being written. For example, with
        /// three events where the writer still holds the file for the first two, the exclusive open
        /// fails twice and returns silently. On the third it succeeds, the path is added and
        /// FileXferDone fires once. Later events for that path are ignored by the Contains check.
        /// </summary>
        void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            _logger.LogInfo(String.Format("FSWEVT name:{0} changeType:{1}", e.FullPath, e.ChangeType));
            String pdfFilename = e.FullPath;
            if (!fileXferedlist.Contains(pdfFilename))
            {
                try
                {
                    // Opens and immediately closes the file. FileShare.None makes this throw
                    // IOException while any other handle is open.
                    using (File.Open(pdfFilename, FileMode.Open, FileAccess.Read, FileShare.None)) { }
                }
                catch (IOException)
                {
                    return;
                }
                fileXferedlist.Add(pdfFilename);
                RaiseFileXferDone(pdfFilename);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see later additions and removals.
        /// </summary>
        public List<string> FilesXferedList
        {
            get
            {
                return fileXferedlist;
            }
        }
        #region Client API
        /// <summary>
        /// Each subscriber is called separately through the invocation list, so one handler's
        /// exception is logged and the rest still run. The three raisers below follow the same
        /// pattern.
        /// </summary>
        private void RaiseFileXferDone(String fileName)
        {
            if (FileXferDone != null)
            {
                foreach (FormAirPrintTransferFiles.filexfer_Done_Handler eventHandler in FileXferDone.GetInvocationList())
                {
                    try
                    {
                        eventHandler(fileName);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("RaiseFileXferDone - subscriber threw an exception. {0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }
        /// <summary>
        /// The file name is null when the raise comes from a Wi-Fi client drop rather than a
        /// reported job failure.
        /// </summary>
        private void RaiseFileXferError(String fileName)
        {
            if (FileXferError != null)
            {
                foreach (FormAirPrintTransferFiles.filexfer_Error_Handler eventHandler
                 in FileXferError.GetInvocationList())
                {
                    try
                    {
                        eventHandler(fileName);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("RaiseFileXferError - subscriber threw an exception. {0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }
        private void RaiseFileXferStart(String fileName)
        {
            if (FileXferStart != null)
            {
                foreach (FormAirPrintTransferFiles.filexfer_Start_Handler eventHandler
                 in FileXferStart.GetInvocationList())
                {
                    try
                    {
                        eventHandler(fileName);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("RaiseFileXferStart - subscriber threw an exception. {0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }

        private void RaiseFileXferProgress(String fileName, int bytesXfered)
        {
            if (FileXferProgress != null)
            {
                foreach (FormAirPrintTransferFiles.filexfer_Progress_Handler eventHandler
                 in FileXferProgress.GetInvocationList())
                {
                    try
                    {
                        eventHandler(fileName, bytesXfered);
                    }
                    catch (Exception e)
                    {
                        _logger.LogErr("RaiseFileXferProgress - subscriber threw an exception. {0}{1}", Environment.NewLine, e);
                    }
                }
            }
        }
        #endregion
        #region session state variables
        ///<summary>
        /// Get the CaptureDeviceName Or Null (if not a wifi configuration)
        ///</summary>
        string _captureDeviceName; // lazy load this variable
        /// <summary>
        /// Read lazily from the task session's "session-state" table under
        /// "current-capture-device". A null result is not cached, so the lookup is retried on each
        /// access until it yields a name.
        /// </summary>
        protected virtual string CaptureDeviceName
        {
            get
            {
                if (_captureDeviceName == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    if (session != null)
                    {
                        var sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
                        if (sessionState != null)
                        {
                            _captureDeviceName = (string)sessionState["current-capture-device"];
                        }
                        else
                        {
                            _logger.LogWarn("Unable to get WiFi CaptureDeviceName: session-state was null");
                        }
                    }
                    else
                    {
                        _logger.LogWarn("Unable to get WiFi CaptureDeviceName: GetTaskSession was null for taskId {0}", State.TaskId);
                    }
                }
                return _captureDeviceName;
            }
        }

        private IWifiDeviceBase _wifiDevice;
        /// <summary>
        /// Cached once a device of this type is found. If the named device is missing or is another
        /// type, the lookup repeats on every access and null is returned.
        /// </summary>
        protected virtual IWifiDeviceBase WifiDevice
        {
            get
            {
                if (_wifiDevice == null && CaptureDeviceName != null)
                {
                    IDevice device = DeviceManager.Instance.GetDevice(CaptureDeviceName);
                    if (device != null)
                    {
                        _wifiDevice = device as IWifiDeviceBase;
                    }
                }
                return _wifiDevice;
            }
        }
        /// <summary>
        /// Not cached, and null when the Wi-Fi device is not AirPrint-capable. EnteringForm,
        /// ThumbnailMode, SetupFileWatcher and the client-drop handler dereference it directly.
        /// </summary>
        protected virtual IWifiAirPrintCaptureDevice AirPrintCaptureDevice
        {
            get
            {
                IWifiAirPrintCaptureDevice captureDevice = null;
                if (WifiDevice != null)
                {
                    captureDevice = WifiDevice as IWifiAirPrintCaptureDevice;
                }
                return captureDevice;
            }
        }
        #endregion

        /// <summary>
        /// Clears the in-transfer file both on enable and on disable. On enable, WifiDevice is used
        /// without a null check, so a missing device throws into EnteringForm's catch.
        /// </summary>
        private void SetupWifiDeviceListener(bool enable)
        {
            _serviceXferingFile = null;

            if (enable)
            {
                WifiDevice.NumberOfClientsChanged+= new EventHandler(WifiDevice_NumberOfClientsChanged);
            }
            else if (WifiDevice != null)
            {
                WifiDevice.NumberOfClientsChanged -= new EventHandler(WifiDevice_NumberOfClientsChanged);
            }
        }

        private void WifiDevice_NumberOfClientsChanged(object sender, EventArgs e)
        {
            // Reacts only while this form's controller is active and the client count has dropped
            // to zero.
            if (base.IsActiveController && WifiDevice.NumberOfClients == 0)
            {
                _logger.LogInfo("WifiDevice_NumberOfClientsChanged: NumberOfClients is zero. Reset AirPrintService.");
                _asHelper.Stop();
                if (_serviceXferingFile != null)
                {
                    // The partial file is taken from both the list and the disk so it is never
                    // reported as received. The field is cleared first so a repeated event does
                    // not act on it again.
                    String failedXfer = _serviceXferingFile;
                    _serviceXferingFile = null;
                    try
                    {
                        if (fileXferedlist.Contains(failedXfer))
                        {
                            fileXferedlist.Remove(failedXfer);
                        }
                        if (File.Exists(failedXfer))
                        {
                            File.Delete(failedXfer);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("WifiDevice_NumberOfClientsChanged: exception " + ex.Message);
                    }
                }
                // Restarts in the current device mode. Note that Start itself would also stop a
                // still-running service first.
                _asHelper.Start(AirPrintCaptureDevice.AirPrintSerivceMode);
                // Starts polling again on the existing _listener instance, on a thread-pool
                // thread.
                ThreadPool.QueueUserWorkItem(x => _listener.StartPoller(), null);
                // A null name tells subscribers the session was reset rather than that a named
                // file failed.
                RaiseFileXferError(null);
            }
        }

        

        /// <summary>
        /// The watcher reads only the hot folder itself, not subfolders, matching the device's
        /// filter.
        /// </summary>
        void SetupFileWatcher()
        {
            _watcherPath = AirPrintCaptureDevice.HotFolder;
            _watcherFilter = AirPrintCaptureDevice.FileSearchFilter;
            _watcher = new FileSystemWatcher(_watcherPath);
            _watcher.Filter = _watcherFilter;
            _watcher.Created += new FileSystemEventHandler(watcher_Created);
            _watcher.Changed += new FileSystemEventHandler(watcher_Changed);
            _watcher.EnableRaisingEvents = true;
        }
        void SetupAirPrintServiceListener()
        {
            _listener = new AirPrintServicePipeClient();
            _listener.ippServerSaidHello += LogServerSaidHello;
            _listener.ippServerStartedJob += LogServerStartedJob;
            _listener.ippServerJobPing += LogServerJobPing;
            _listener.ippServerFinishedJob += LogServerFinishedJob;
            _listener.ippServerFailedJob += LogServerFailedJob;
            _listener.ippServerDisconnected += LogServerDisconnected;

            _listener.ippServerStartedRendering += LogServerStartedRendering;
            _listener.ippServerRenderedImage += LogServerRenderedImage;
            _listener.ippServerFinishedRendering += LogServerFinishedRendering;
            // StartPoller runs on a thread-pool thread, not on the caller's thread.
            ThreadPool.QueueUserWorkItem(x => _listener.StartPoller(), null);
        }

        public void LogServerSaidHello(string originalMessage, int photoMode)
        {
            // A mode of 1 is logged as photo; any other value is logged as doc.
            _logger.LogInfo("APSEVT [Connected to Server] origMsg:" + originalMessage + " mode:" + (photoMode == 1 ? "photo" : "doc"));
        }

        public void LogServerStartedJob(string originalMessage, string filename)
        {
            _logger.LogInfo("APSEVT [Job Started] origMsg:" + originalMessage + " file:" + filename);
            // Recorded so that a later client drop knows which partial file to delete.
            _serviceXferingFile = filename;
            RaiseFileXferStart(filename);
        }

        public void LogServerJobPing(string originalMessage, string filename, int bytesXfered)
        {
            _logger.LogDebug(String.Format("APSEVT Job Ping: {0} bytesXfered:{1}", filename, bytesXfered));
            _serviceXferingFile = filename;
            RaiseFileXferProgress(filename,bytesXfered);
        }

        /// <summary>
        /// The regex masks quoted passwords in the message, so password:"abc" is logged as
        /// password:"***". pdfPassword itself is logged only as *** or null.
        /// </summary>
        public void LogServerFinishedJob(string originalMessage, string filename, int bytesTransferred, string pdfPassword, string pageRanges)
        {
            string maskedMessage = originalMessage == null ? null
                : Regex.Replace(originalMessage, "password:\"[^\"]*\"", "password:\"***\"");
            _logger.LogInfo(String.Format("APSEVT [Job Finished] origMsg:{0} file:{1} bytesXfered:{2} pw:{3} pgRange:{4}",
                maskedMessage, filename, bytesTransferred, pdfPassword == null ? null : "***", pageRanges));
            // Cleared so that a client drop after completion does not delete the finished file.
            _serviceXferingFile = null;
        }

        public void LogServerFailedJob(string originalMessage, string filename)
        {
            _logger.LogInfo("APSEVT [Job FAILED] origMsg:" + originalMessage + " file:" + filename);
            // Leaves _serviceXferingFile set, so a later client drop still deletes that file.
            RaiseFileXferError(filename);
        }

        public void LogServerDisconnected()
        {
            _logger.LogInfo("APSEVT [Server Disconnected]");
        }
        public void LogServerStartedRendering(string originalMessage, string filename)
        {
            _logger.LogInfo("APSEVT [Started Rendering] origMsg:" + originalMessage + " file:" + filename);
        }

        /// <summary>
        /// Counts images in the current rendering run; LogServerFinishedRendering resets it. For
        /// example, three renders log totals 1, 2 and 3, then the count goes back to 0.
        /// </summary>
        private int _servicePhotosRendered = 0;
        public void LogServerRenderedImage(string originalMessage, string filename)
        {
            _servicePhotosRendered++;
            _logger.LogInfo(String.Format("APSEVT [Rendered Image] origMsg:{0} file:{1} totalNum:{2}", 
                originalMessage, filename, _servicePhotosRendered));
        }

        public void LogServerFinishedRendering(string originalMessage, string filename)
        {
            _logger.LogInfo("APSEVT [Finished Rendering] origMsg:" + originalMessage + " file:" + filename);
            _servicePhotosRendered = 0;
        }
        /// <summary>
        /// Walks backwards so removing entry i does not shift entries not yet checked. For example,
        /// in [a,b,c] with b gone, c is kept, b is removed and a is kept. Remove by value hits
        /// entry i because paths are unique in the list.
        /// </summary>
        private void AuditFileList()
        {
            if (fileXferedlist.Count > 0)
            {
                for (int i = fileXferedlist.Count - 1; i >= 0; i--)
                {
                    if (!File.Exists(fileXferedlist[i]))
                    {
                        fileXferedlist.Remove(fileXferedlist[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Created once in the constructor for the same service name used throughout.
        /// </summary>
        private AirPrintServiceHelper _asHelper;
        /// <summary>
        /// Path of the file the service currently reports as transferring; null when none is in
        /// progress.
        /// </summary>
        private string _serviceXferingFile;
    }
}
