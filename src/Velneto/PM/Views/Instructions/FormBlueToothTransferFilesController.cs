/*
 * Runs a kiosk screen that receives files from a phone through a wireless capture device and feeds
 * them into the "source-collection-wireless" input collection of the session's MIKE object.
 * EnteringForm loads the session objects, may clear earlier wireless sources and files, makes that
 * collection current, subscribes to device events and starts a source check. For DocumentToPrint
 * it also narrows the Bluetooth file filters to PDF and then starts a FileSystemWatcher on the
 * device folder. Device callbacks are passed on to the form as ImageIncoming, ImageReceived,
 * ImageError and the pairing events, and a finished receive triggers another CheckForSources whose
 * success adds the new sources. Files the watcher sees are reported once each through
 * FileXferDone, and LeavingForm removes the watcher and restores the filters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.MIKEObjects;
using System.Collections;
using Velneto.RetailPlatform.WirelessCapture;
using Velneto.RetailPlatform.Media;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.BluetoothCapture;


namespace Velneto.PM.Views.Instructions
{
    public class FormBlueToothTransferFilesController : KioskFormController, FormBlueToothTransferFiles.IController, FormBlueToothTransferFiles.IController2
    {
        private LoggingHelper _logger;

        private string _captureDeviceName;

        private bool _actionHandled;

        /// <summary>
        /// True while AddNewSources is running; CheckForImagesEvent skips adding when it is set,
        /// and EnteringForm, LeavingForm and EndListenForEvents all reset it to false.
        /// </summary>
        private bool addingSource;

        private MIKE _mike;

        private Hashtable _sessionstate;

        /// <summary>
        /// Holds the name of the last object whose receive completed; EnteringForm resets it to
        /// null.
        /// </summary>
        private string _curImageName = null;

        public bool FormActive { get; set; }

        /// <summary>
        /// This field and _capturedevice are both fetched from DeviceManager by the same device
        /// name and used through two different interfaces, so EnteringForm must replace both
        /// together when it switches devices.
        /// </summary>
        private IWirelessCapture _wirelessdevice = null;

        protected IFileCaptureDevice _capturedevice = null;

        #region Transfer FIles

        /// <summary>
        /// Holds the Bluetooth file filter string from before the PDF-only override, so that
        /// LeavingForm can put it back; it is only set for DocumentToPrint when the Bluetooth
        /// instance exists.
        /// </summary>
        private string fileFilterBackup;
        private FileSystemWatcher _watcher = null;

        /// <summary>
        /// Full paths already reported through FileXferDone, used by watcher_Created so each path
        /// is raised once; Start Over and deleting sources on Back clear it, which lets the same
        /// path be reported again.
        /// </summary>
        private List<string> fileXferedlist;

        #region Events and Delegates

        /// <summary>
        /// used to indicate that an image has been received and updates its progress
        /// BytesComplete/Received and Length/Total
        /// if the receiving of the image hadnt started yet and the incoming client is connected
        /// then this event raises with 0 if image not received but we have no idea of its length
        /// </summary>
        public event image_ReceivedHandler ImageReceived;

        /// <summary>
        /// used to indicate that an image has begun to stream
        /// </summary>
        public event image_IncomingHandler ImageIncoming;

        /// <summary>
        /// used to indicate that an error has occured while receiving an image
        /// </summary>
        public event image_ErrorHandler ImageError;

        public event FormBlueToothTransferFiles.filexfer_Done_Handler FileXferDone;

        public event DevicePairingInfo BluetoothPairingInfo;

        public event DevicePairingComplete BluetoothPairingComplete;

        #endregion

        #endregion

        /// <summary>
        /// Reads the current capture device name from session-state to fetch the device; ToString
        /// throws if that key is missing. EnteringForm may later swap the device for the wireless
        /// one.
        /// </summary>
        public FormBlueToothTransferFilesController(Navigator navigator)
            : base(navigator)
        {
            Hashtable sessionstate = (Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject(@"session-state");
            string currentCaptureDevice = sessionstate[@"current-capture-device"].ToString();
            fileXferedlist = new List<string>();
            _wirelessdevice = (IWirelessCapture)DeviceManager.Instance.GetDevice(currentCaptureDevice);

            _capturedevice = (IFileCaptureDevice)DeviceManager.Instance.GetDevice(currentCaptureDevice);

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormBlueToothTransferFilesController");
        }

        /// <summary>
        /// Queries the collection again on each access, so Count, NumberOfImages and
        /// GetRenderableImage always reflect its current contents; _mike is only assigned in
        /// EnteringForm, so this needs EnteringForm to have run.
        /// </summary>
        private IInputSource[] _inputsources
        {
            get
            {
                return _mike.GetSources("source-collection-wireless");
            }
        }

        public void PreviousButtonClicked()
        {
            // Stops the server and drops the event handlers first, so no new source can be added
            // while the existing ones are being deleted.
            EndListenForEvents();

            //cases for the user clicking 'Back'
            try
            {
                string inputsource_collection = "source-collection-wireless";
                IInputSource[] input_sources = _mike.GetSources(inputsource_collection);

                // Sources that already have product items are kept. When the collection is empty
                // there is nothing to delete by source, so the whole device folder is emptied
                // instead.
                if (input_sources.Length != 0)
                {
                    for (int i = 0; i < input_sources.Length; i++)
                    {
                        try
                        {
                            //delete all input sources that dont have products yet
                            if (input_sources[i].NumberOfProductItems == 0)
                            {
                                string filename = input_sources[i].Source.OriginalFileName;
                                _mike.DeleteSource(input_sources[i], "source-collection-wireless");
                                // The file on disk is removed only after its source entry is gone
                                // from the collection; a failure here is caught per source, so the
                                // remaining sources are still processed.
                                File.Delete(filename);
                                fileXferedlist.Clear();
                            }
                        }
                        catch (System.Exception mikee)
                        {
                            _logger.LogErr("_mike.DeleteSource index {0}: {1}", i, mikee.ToString());
                        }
                    }
                }
                else
                {
                    //reset the device
                    CleanupBluetoothFiles();
                }

                // Drops any image set selection so the next screen does not refer to sources that
                // were just deleted.
                if (State.Contains("SelectedImageSetID"))
                {
                    State.Remove("SelectedImageSetID");
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Error trying to reset the device in FormWirelessInstructionsController: {0}", ex.ToString());
            }
        }

        public void StartOverButtonClicked()
        {
            this.EndListenForEvents();
            // Only stops listening and forgets the reported paths; sources in the collection are
            // left in place.
            fileXferedlist.Clear();
        }

        public void EnteringForm()
        {
            // Resets per-visit flags, because the same controller instance can enter the form more
            // than once.
            _actionHandled = false;
            addingSource = false;

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject(@"mike") as MIKE;
            _sessionstate = (Hashtable)session.GetBusinessObject(@"session-state");

            // Convert the IPR wifi device name to the wireless capture device name to respond to the checks to figure out the device that is currently used for Capture Source
            try
            {
                // Maps the "IPR-WIFI" device name to "WIRELESSDEVICECAPTURE" in session-state so
                // later readers see the wireless device, and fetches both device references again.
                // If the key is missing the exception is logged and the constructor's devices stay
                // in use.
                if (((_sessionstate[@"current-capture-device"]).ToString()).Equals("IPR-WIFI"))
                {
                    _sessionstate[@"current-capture-device"] = "WIRELESSDEVICECAPTURE";
                    _wirelessdevice = (IWirelessCapture)DeviceManager.Instance.GetDevice("WIRELESSDEVICECAPTURE");
                    _capturedevice = (IFileCaptureDevice)DeviceManager.Instance.GetDevice("WIRELESSDEVICECAPTURE");
                }
            }
            catch (Exception exception)
            {
                _logger.LogErr("Error getting current capture device: " + exception.ToString());
            }

            //bz 40937 10/11/2013 - clear wireless images
            try
            {
                // The clearing below runs once per State: it is skipped when
                // "cleared-wireless-images" already holds the string "True", and it sets that flag
                // afterwards.
                string appname = State[@"application-name"].ToString();

                if (appname.Equals("DocumentToPrint"))
                {
                    string cleared_wireless_images = string.Empty;

                    if (State["cleared-wireless-images"] != null)
                    {
                        cleared_wireless_images = State["cleared-wireless-images"].ToString();
                    }

                    if (!cleared_wireless_images.Equals("True"))
                    {
                        // With a current collection recorded, only wireless sources without
                        // product items are deleted along with their files; with none recorded,
                        // the device folder is emptied directly.
                        if (_sessionstate[@"current-input-source-collection"] != null)
                        {
                            string inputsource_collection = "source-collection-wireless";
                            Velneto.PM.MIKEObjects.IInputSource[] input_sources = _mike.GetSources(inputsource_collection);

                            if (input_sources.Length != 0)
                            {
                                for (int i = 0; i < input_sources.Length; i++)
                                {
                                    try
                                    {
                                        //delete all input sources that dont have products yet
                                        if (input_sources[i].NumberOfProductItems == 0)
                                        {
                                            string filename = input_sources[i].Source.OriginalFileName;
                                            _mike.DeleteSource(input_sources[i], "source-collection-wireless");
                                            File.Delete(filename);
                                        }
                                    }
                                    catch (System.Exception mikee)
                                    {
                                        _logger.LogErr("_mike.DeleteSource index {0}: {1}", i, mikee.ToString());
                                    }
                                }
                            }
                            else
                            {                                
                                CleanupBluetoothFiles();
                            }

                            State["cleared-wireless-images"] = "True";
                        }
                        else
                        {
                            CleanupBluetoothFiles();
                            State["cleared-wireless-images"] = "True";
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.LogErr("Error clearing wireless images: " + exception.ToString());
            }

            _curImageName = null;
            FormActive = true;

            // Unsubscribing and stopping the server before ListenForEvents keeps handlers from
            // being attached twice when the form is entered again.
            EndListenForEvents();

            // Runs when no collection is recorded or a different one is current. An existing
            // wireless collection is reused, otherwise one is created on _capturedevice. A
            // creation failure is rethrown, so EnteringForm stops before any listeners are
            // attached.
            if ((!(_sessionstate.ContainsKey("current-input-source-collection")) || (!("source-collection-wireless" == _sessionstate["current-input-source-collection"].ToString()))))
            {
                Boolean inputSourceWirelessCollectionExists = false;

                try
                {
                    //check if the wireless source collection already exists and use that instead
                    foreach (string iSource in _mike.EnumInputSourceCollections())
                    {
                        if (iSource.Equals("source-collection-wireless"))
                        {
                            inputSourceWirelessCollectionExists = true;
                            break;
                        }
                    }


                    if (!inputSourceWirelessCollectionExists)
                    {
                        _mike.CreateInputSourceCollection("source-collection-wireless", true, false, _capturedevice);
                    }
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Exception caught trying to create wireless input source collection" + exc.Message);
                    throw new Exception("FormWirelessInstructionsController - Exception creating the wireless input source collection", exc);
                }

                _sessionstate["current-input-source-collection"] = "source-collection-wireless";
            }

            ListenForEvents();

            // CheckForImagesEvent removes itself after a successful check, so each
            // subscribe-and-check pair leads to at most one pass of AddNewSources.
            _capturedevice.CheckForSourcesEvent += CheckForImagesEvent;
            _capturedevice.CheckForSources();

            string appName = State[@"application-name"] as string;
            if (appName != null)
            {
                if (appName.Equals("DocumentToPrint"))
                {
                    // For documents only PDFs are accepted; the previous filter string is kept in
                    // fileFilterBackup for LeavingForm.
                    if (BluetoothCaptureDevice.Instance != null)
                    {
                        _logger.LogInfo(BluetoothCaptureDevice.Instance.FileFilters);
                        fileFilterBackup = BluetoothCaptureDevice.Instance.FileFilters;
                        BluetoothCaptureDevice.Instance.FileFilters = BluetoothCaptureDevice.Instance.FileFilters = "*.pdf";
                        _logger.LogInfo(BluetoothCaptureDevice.Instance.FileFilters);
                    }
                }
            }

            // Watches the folder built by GetDeviceDrives, so that configured folder has to exist
            // when the form is entered.
            SetupFileWatcher();
        }


        /// <summary>
        /// Detaches and disposes the watcher so no FileXferDone is raised after the form closes.
        /// Device event subscriptions and the server are handled by EndListenForEvents, which the
        /// button handlers and EnteringForm call.
        /// </summary>
        public void LeavingForm()
        {
            if (_watcher != null)
            {
                _watcher.EnableRaisingEvents = false;
                _watcher.Created -= new FileSystemEventHandler(watcher_Created);
                _watcher.Dispose();
                _watcher = null;
            }

            addingSource = false;

            string appName = State[@"application-name"] as string;
            if (appName != null)
            {
                if (appName.Equals("DocumentToPrint"))
                {
                    BluetoothCaptureDevice.Instance.FileFilters = fileFilterBackup;
                    _logger.LogInfo("FormBlueToothTransferFilesController exclusion and file filters have been reset");
                }
            }
        }

        #region FormWirelessInstructions.IController2 interface
        /// <summary>
        /// Builds the instruction text from a text key chosen by application
        /// ("FormBlueToothTransferDocuments.Step3" for DocumentToPrint,
        /// "FormBlueToothTransferFiles.Step3" otherwise). The configured Bluetooth broadcast name
        /// is substituted into it, or a built-in default when that value is absent. The PIN text
        /// follows on a new line.
        /// </summary>
        public string PrinterNameMessage
        {
            get
            {
                string value = null;

                // appname will determine the header!
                string appname = State[@"application-name"].ToString();
                string stringkey;

                if (appname.Equals("DocumentToPrint"))
                {
                    stringkey = @"FormBlueToothTransferDocuments.Step3";
                }
                else
                {
                    stringkey = @"FormBlueToothTransferFiles.Step3";
                }

                string printername = "PictureKiosk";

                if (Cfg.ValueExists(@"BluetoothCaptureDeviceValues", @"BluetoothBroadcastName"))
                {
                    printername = Cfg.GetString(@"BluetoothCaptureDeviceValues", @"BluetoothBroadcastName", "PictureKiosk");
                }

                string title = MediaSupport.Instance.GetTextStringSubst(stringkey, new string[] { printername });
                string pin = MediaSupport.Instance.GetTextString(@"FormBluetoothDeviceDetect.Pin");
                value = title + "\n" + pin;

                return value;
            }
        }

        /// <summary>
        /// True only when application-mode is exactly "batch"; a missing entry gives null, which
        /// compares unequal and returns false.
        /// </summary>
        public bool UseBatchMode()
        {
            if ("batch" != (string)State["application-mode"])
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads session-state fresh rather than using _sessionstate. Any collection name
        /// containing "wireless" in any case maps to "Bluetooth" and every other name to
        /// "PrintScanner". With no collection recorded it returns an empty string.
        /// </summary>
        public string GetCurrentInputSource()
        {
            string source = string.Empty;
            Hashtable sessionstate = (Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject(@"session-state");
            if (sessionstate.Contains("current-input-source-collection"))
            {
                source = sessionstate["current-input-source-collection"].ToString();
                if (source.ToLower().Contains("wireless"))
                {
                    source = "Bluetooth";
                }
                else
                {
                    source = "PrintScanner";
                }
            }
            return source;
        }

        /// <summary>
        /// Cached after the first successful read, so a later change to current-capture-device,
        /// such as the IPR-WIFI remap in EnteringForm, is not seen. When the session or
        /// session-state is null it stays null and is looked up again on the next access.
        /// </summary>
        protected virtual string CaptureDeviceName
        {
            get
            {
                if (_captureDeviceName == null)
                {
                    ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                    if (taskSession != null)
                    {
                        // there is one place where we get this information inside the taskSession
                        // that is under key - "session-state"
                        Hashtable sessionstate = (Hashtable)taskSession.GetBusinessObject(@"session-state");
                        if (sessionstate != null)
                        {
                            _captureDeviceName = (string)sessionstate[@"current-capture-device"];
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

        /// <summary>
        /// Text key for the last receive error, set by IncomingImageErrorHandler before ImageError
        /// is raised; it stays empty until the first error.
        /// </summary>
        private string _dialogMessageKey = "";
        public string DialogMessageKey
        {
            get
            {
                return _dialogMessageKey;
            }
        }
        #endregion
        
        #region Clean up files
        /// <summary>
        /// Deletes only the top-level files of the device folder. The first delete that throws ends
        /// the loop silently, leaving the remaining files in place.
        /// </summary>
        private void CleanupBluetoothFiles()
        {
            string path = GetDeviceDrives();
            if (path != "")
            {
                if (Directory.Exists(path))
                {
                    if (Directory.EnumerateFiles(path).Any())
                    {
                        try
                        {
                            string[] filesToDelete = Directory.GetFiles(path);
                            foreach (string file in filesToDelete)
                            {
                                File.Delete(file);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins the configured drive and folder with a colon; for example, drive "E" and folder
        /// "\\incoming" give "E:\\incoming". If reading the drive throws, the result is an empty
        /// string. If only the folder read throws, the bare drive value is returned.
        /// </summary>
        protected string GetDeviceDrives()
        {
            string dirnames = "";
            try
            {
                string val = Cfg.GetString("WirelessDevicePrivate", "Drive");
                dirnames = val;

                val = Cfg.GetString("WirelessDevicePrivate", "FileFolderNames");
                dirnames = dirnames + ":" + val;
                return dirnames;
            }
            catch (Exception)
            {
                return dirnames;
            }
        }
        #endregion

        #region Wireless code
        /// <summary>
        /// Removing newly created delegates works because delegate equality compares target and
        /// method, and removing a handler that is not attached does nothing, so repeated calls are
        /// harmless. An exception in any step, such as a failed cast, skips the steps after it.
        /// </summary>
        protected virtual void EndListenForEvents()
        {
            try
            {
                addingSource = false;

                IWirelessEvents wcap = (IWirelessEvents)_wirelessdevice;
                wcap.WirelessObjectError -= new WirelessObjectErrorHandler(this.IncomingImageErrorHandler);
                wcap.WirelessObjectReceiveComplete -= new WirelessObjectReceiveCompleteHandler(this.IncomingImageReceiveCompleteHandler);
                wcap.WirelessObjectReceiveProgressUpdate -= new WirelessObjectReceiveProgressUpdateHandler(this.IncomingImageProgressUpdateHandler);
                wcap.WirelessObjectReceiveRequest -= new WirelessObjectReceiveRequestHandler(this.IncomingImageStartedHandler);

                ((Velneto.RetailPlatform.WirelessCapture.WirelessCapture)wcap).WirelessPairingInfo -= new WirelessPairingInfoHandler(this.BluetoothPairingInfoHandler);
                ((Velneto.RetailPlatform.WirelessCapture.WirelessCapture)wcap).WirelessPairingComplete -= new WirelessPairingCompleteHandler(this.BluetoothPairingCompleteHandler);

                _wirelessdevice.StopServer();

                if (_capturedevice != null)
                {
                    _capturedevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(this.CheckForImagesEvent);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught trying to end listen for events " + ex.Message);
            }
        }

        protected virtual void ListenForEvents()
        {
            try
            {
                // The server is started before the handlers are attached. The pairing events exist
                // only on the concrete WirelessCapture type, hence the casts below.
                _wirelessdevice.StartServer();
                IWirelessEvents wcap = (IWirelessEvents)_wirelessdevice;
                wcap.WirelessObjectError += new WirelessObjectErrorHandler(this.IncomingImageErrorHandler);
                wcap.WirelessObjectReceiveComplete += new WirelessObjectReceiveCompleteHandler(this.IncomingImageReceiveCompleteHandler);
                wcap.WirelessObjectReceiveProgressUpdate += new WirelessObjectReceiveProgressUpdateHandler(this.IncomingImageProgressUpdateHandler);
                wcap.WirelessObjectReceiveRequest += new WirelessObjectReceiveRequestHandler(this.IncomingImageStartedHandler);

                ((Velneto.RetailPlatform.WirelessCapture.WirelessCapture)wcap).WirelessPairingInfo += new WirelessPairingInfoHandler(this.BluetoothPairingInfoHandler);
                ((Velneto.RetailPlatform.WirelessCapture.WirelessCapture)wcap).WirelessPairingComplete += new WirelessPairingCompleteHandler(this.BluetoothPairingCompleteHandler);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception caught trying to end listen for events " + ex.Message);
            }
        }

        /// <summary>
        /// Ignores other event argument types and any check that did not succeed, staying
        /// subscribed for the next result. On success it unsubscribes itself, adds any new sources
        /// and then raises ImageIncoming with 100 of 100 and no name, so the form can show a
        /// finished state.
        /// </summary>
        protected virtual void CheckForImagesEvent(object sender, EventArgs args)
        {
            if (!(args is CheckForSourcesEventArgs))
                return;

            if (((CheckForSourcesEventArgs)args)._checkForSourcesEventType !=
                CheckForSourcesEventArgs.CheckForSourcesEventType.CheckSucceeded)
                return;

            _capturedevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(this.CheckForImagesEvent);

            if (!addingSource)
            {
                AddNewSources();
                this.ImageIncoming?.Invoke(null, 100, 100);
            }
        }

        /// <summary>
        /// Raised when a receive request starts: the length is not known yet, so subscribers get a
        /// size of 0 and no object.
        /// </summary>
        public void IncomingImageStartedHandler(WirelessDeviceType deviceType, string ObjectName)
        {
            if (ImageReceived != null)
            {
                int size = 0;
                ImageReceived(size, null);
            }
        }

        /// <summary>
        /// Passes the device's byte counts through unchanged; for example, 51200 of 204800 bytes
        /// reaches the form as those two numbers.
        /// </summary>
        public void IncomingImageProgressUpdateHandler(WirelessDeviceType deviceType, string ObjectName, int BytesComplete, int ObjectLen)
        {
            if (ImageIncoming != null)
            {
                ImageIncoming(ObjectName, BytesComplete, ObjectLen);
            }
        }

        public void IncomingImageReceiveCompleteHandler(WirelessDeviceType deviceType, String ObjectName)
        {
            // The 100 of 100 completion is reported to the form before the device check, so the
            // form sees completion even when a device reference is null.
            if (ImageIncoming != null)   //bz 39645 - change this event for transfer files screen 09/23/2013 
            {
                ImageIncoming(ObjectName, 100, 100);
            }

            if ((null == _wirelessdevice) || (null == _capturedevice))
            {
                _logger.LogErr("The device == null");
                return;
            }

            _curImageName = ObjectName.ToString();

            //re-establish events
            _capturedevice.CheckForSourcesEvent += new CheckForSourcesEventHandler(this.CheckForImagesEvent);
            _capturedevice.CheckForSources();

        }

        public void IncomingImageErrorHandler(WirelessDeviceType deviceType, ErrorType error, Object errorInformation)
        {
            // The dialog key is set before ImageError is raised so the form can read
            // DialogMessageKey inside its handler.
            _logger.LogErr("Error receiving file " + deviceType.ToString() + error.ToString());

            // BADIMAGEFORMAT_ERROR_TYPE
            if (error == ErrorType.BadImageFormat)
            {
                string appname = State[@"application-name"] as string;

                // A bad format in DocumentToPrint means the file was not a PDF, so a different
                // message key is used than for images.
                if (appname != null && appname.Equals("DocumentToPrint"))
                {
                    _dialogMessageKey = "FormWirelessInstructions.NotPDFFormat";
                }
                else
                {
                    _dialogMessageKey = "FormWirelessInstructions.BadImageFormat";
                }

                // whats below is the code that starts up the thread to delete the invalid input file
                new Thread(DeleteInvalidInputFile) { IsBackground = true }.Start(errorInformation);
            }
            else
            {
                _dialogMessageKey = "FormWirelessInstructions.GeneralError";
            }

            if (ImageError != null)
            {
                //Make sure the number of images displayed doesn't change
                ImageError(_inputsources.Length);
            }
        }

        public void BluetoothPairingInfoHandler(WirelessDeviceType deviceType, string pinCode)
        {
            _logger.LogInfo("Received pairing pinCode");
            if (BluetoothPairingInfo != null)
            {
                BluetoothPairingInfo(pinCode);
            }
        }

        public void BluetoothPairingCompleteHandler(WirelessDeviceType deviceType, bool outcome)
        {
            _logger.LogInfo("Pairing outcome: " + outcome.ToString());
            if (BluetoothPairingComplete != null)
            {
                BluetoothPairingComplete(outcome);
            }
        }

        // separated this out into its own Thread function.  
        private void DeleteInvalidInputFile(object arg)
        {
            // Each pass deletes the file if it exists and then waits 250 ms, so a file written
            // again late is deleted again. The loop ends as soon as the file is absent, or after
            // 240 passes, about 60 seconds.
            try
            {
                int counter = 0;
                do
                {
                    counter++;
                    if (File.Exists("E:\\scratch_SS1\\" + System.Convert.ToString(arg)) == true)
                    {
                        File.Delete("E:\\scratch_SS1\\" + System.Convert.ToString(arg));
                        _logger.LogDebug("Successfully deleted E:\\scratch_SS1\\" + System.Convert.ToString(arg));
                    }
                    else
                    {
                        break;
                    }
                    Thread.Sleep(250); // just to make sure that the file received event is already raised.  
                }
                while (counter < 240);
            }
            catch (Exception exc)
            {
                if (_logger != null)
                {
                    _logger.LogErr("BACKGROUND THREAD - DeleteInvalidInputFile - Exception Thrown: ", Environment.NewLine, exc);
                }
            }
        }



        #endregion

        #region SlideShowController

        /// <summary>
        /// Count and NumberOfImages both return the current size of the wireless collection.
        /// </summary>
        public int Count
        {
            get
            {
                return _inputsources.Length;
            }
        }

        public int NumberOfImages
        {
            get
            {
                return _inputsources.Length;
            }
        }

        /// <summary>
        /// Thumbnails are shown for every application except DocumentToPrint; a missing application
        /// name gives false.
        /// </summary>
        public bool ThumbnailMode
        {
            get
            {
                string appName = State["application-name"] as string;
                return appName != null && !appName.Equals("DocumentToPrint");
            }
        }

        /// <summary>
        /// Returns null for an out-of-range index instead of throwing. With 3 sources, indexes 0 to
        /// 2 return a source and 3 returns null.
        /// </summary>
        public IRenderable GetRenderableImage(int index)
        {
            if (index >= Count || index < 0)
            {
                return null;
            }

            return (IRenderable)_inputsources[index].Source;
        }

        #endregion

        #region Add Source Methods
        /// <summary>
        /// One single-element array is reused for each AddSources call. The collection is fetched
        /// again on each outer pass, so a source added earlier in the same pass counts as present.
        /// Matching is by OriginalFileName: with 3 device sources, the first already in the
        /// collection, sources 1 and 2 are added. If an exception escapes, addingSource stays true
        /// until one of the reset points clears it.
        /// </summary>
        private void AddNewSources()
        {
            addingSource = true;
            int numSources = _capturedevice.NumberOfSources;
            ISource[] sourcesarray = new ISource[1];

            string colname = "source-collection-wireless";
            for (int s = 0; s < numSources; s++)
            {
                sourcesarray[0] = _capturedevice.GetSource(s);
                bool alreadyAdded = false;
                IInputSource[] currentSources = _mike.GetSources(colname);
                //check if the source is already in in the collection begin rebuilt, hence alreadyAdded=true
                //then it will skip to the next source
                for (int i = 0; i < NumberOfImages; i++)
                {
                    if (sourcesarray[0].OriginalFileName == currentSources[i].Source.OriginalFileName)
                    {
                        alreadyAdded = true;
                        break;
                    }
                }

                if (alreadyAdded) continue;
                _mike.AddSources(sourcesarray, colname, State[@"application-name"].ToString());
            }

            addingSource = false;
        }

        /// <summary>
        /// Button is disabled, if there are no input sources of type png (email images) or if there are
        /// no pictures in the image stage.  If this method fails, the button will be enabled by default.
        /// </summary>
        /// <returns></returns>
        public bool DocumentForm()
        {
            // Returns true only when application-name is "DocumentToPrint". A missing State, a
            // missing key or an exception all give false.
            bool retVal = false;
            try
            {
                if (null != State)
                {
                    if (State.Contains("application-name"))
                    {
                        if ((null != State["application-name"]) && ((State["application-name"]).ToString() == "DocumentToPrint"))
                        {
                            retVal = true;
                        }
                    }
                    else
                    {
                        _logger.LogWarn("DocumentForm: The State data has no entry with key 'application-name'.");
                    }
                }
                else
                {
                    _logger.LogWarn("DocumentForm: No State object to work with.");
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("DocumentForm: exception during processing, exception = {0}", exc);
                retVal = false;
            }

            return retVal;
        }
        #endregion

        #region Delegates
        //Callbacks
        public delegate void DevicePairingInfo(string pinCode);
        public delegate void DevicePairingComplete(bool outcome);
        #endregion
        
        #region Transfer Files methods ////////////////////////////

        /// <summary>
        /// Listens only for Created events in the top-level folder. The handler runs on a
        /// thread-pool thread, so FileXferDone subscribers are called off the UI thread.
        /// </summary>
        private void SetupFileWatcher()
        {
            _watcher = new FileSystemWatcher(GetDeviceDrives());
            _watcher.Created += new FileSystemEventHandler(watcher_Created);
            _watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Each filter is matched by removing "*" and checking the lowercased full path for that
        /// suffix. With the filter "*.pdf", the suffix ".pdf" matches "Doc.PDF" because the path is
        /// lowercased.
        /// </summary>
        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            _logger.LogInfo("FSWEVT name:" + e.FullPath + " Created");

            bool fileok = false;

            //Set the list of chars from the config file
            string[] fileFilters = BluetoothCaptureDevice.Instance.FileFilters.Split(';');

            foreach (string str in fileFilters)
            {
                string sub = str.Replace("*","");
                if (e.FullPath.ToString().ToLower().EndsWith(sub))
                    fileok = true;
            }

            // Only a path that passed a filter and was not reported before is recorded and raised.
            if (!fileXferedlist.Contains(e.FullPath) & fileok)
            {
                fileXferedlist.Add(e.FullPath);
                RaiseFileXferDone(e.FullPath);
            }
        }

        /// <summary>
        /// Returns the live list itself, so callers see later additions and a Clear done by this
        /// controller.
        /// </summary>
        public List<string> FilesXferedList
        {
            get
            {
                return fileXferedlist;
            }
        }

        /// <summary>
        /// Each subscriber is called separately and its exception is logged, so one failing handler
        /// does not stop the others from hearing about the file.
        /// </summary>
        private void RaiseFileXferDone(string fileName)
        {
            if (FileXferDone != null)
            {
                foreach (FormBlueToothTransferFiles.filexfer_Done_Handler handler in FileXferDone.GetInvocationList())
                {
                    try
                    {
                        handler(fileName);
                    }
                    catch (Exception exc)
                    {
                        _logger.LogErr("RaiseFileXferDone - subscriber threw an exception. {0}{1}", Environment.NewLine, exc);
                    }
                }
            }
        }
        #endregion


    }
}
