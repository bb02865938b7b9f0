/*
 * Runs a kiosk screen that waits for a phone or camera tethered through the "PTPDEVICE" device and
 * decides whether to continue, keep waiting or report that media is unavailable. EnteringForm
 * fetches that device, subscribes to its Disconnected and FinishedConnection events, and then,
 * based on its name, connection progress and image count, starts media detection, waits for the
 * connection, or treats the phone as found. Media detection callbacks are moved to the UI thread
 * and call HandleAction. HandleAction turns iOS devices away in the DocumentToPrint application
 * and otherwise raises WaitForMediaAvailableBegin. FinishedConnection then leads either to
 * FoundPhone or to MediaNotAvailable. The _actionHandled flag, claimed through
 * PermissionToHandleAction, lets only one of previous, timeout or start-over proceed per entry.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Implements both controller interfaces of the form, so the view calls into these members and
    /// listens to the three events declared below.
    /// </summary>
    public class FormTetheredDeviceConnectionInstructionsController : KioskFormController, FormTetheredDeviceConnectionInstructions.IController, FormTetheredDeviceConnectionInstructions.IController2
    {
        #region -- Members --
        /// <summary>
        /// Supplies navigator attributes for the view. While it is null, InstructionsVideo,
        /// BrowseButton and BrowseLabel return empty strings and ShowVerifyStartOver returns true.
        /// StartMediaDetection reads it directly, so it must be set before detection starts.
        /// </summary>
        private ViewSettings mViewSettings;
        private LoggingHelper _log = new LoggingHelper("FormTetheredDeviceConnectionInstructionsController");
        /// <summary>
        /// Holds the first IMediaDetectionDevice from the device manager, or null when that lookup
        /// threw in the constructor.
        /// </summary>
        private IMediaDetectionDevice _mediaDetection;
        /// <summary>
        /// Holds the "PTPDEVICE" device and is assigned in EnteringForm. Most members dereference
        /// it, so they depend on EnteringForm having taken its non-previous branch first.
        /// </summary>
        private ITetheredCaptureDevice _tetheredInputDevice;
        /// <summary>
        /// Assigned only by ValidateInputDevice, and only when the named device is a file capture
        /// device.
        /// </summary>
        private IDevice _currentInputDevice;
        /// <summary>
        /// Set by PermissionToHandleAction and cleared by EnteringForm, FoundPhone and
        /// UnlockPhoneDialogRetry. While it is true, HandleAction only refreshes its subscription
        /// and returns.
        /// </summary>
        private bool _actionHandled;
        private readonly object _actionHandledLock = new object();//added lock for thread safety.
        /// <summary>
        /// Becomes true once the detected event fires, and StartMediaDetection does nothing while
        /// it is true. Callers reset it to false before restarting detection.
        /// </summary>
        private bool _mediaDetected;
        private bool _autoDetectedOnPreviousScreen;
        /// <summary>
        /// Becomes true only when State holds IncludeTetheredVideo.
        /// </summary>
        bool _showVideo;
        #endregion
        #region -- Events --

        /// <summary>
        /// Raised when the view should wait for the device to finish connecting.
        /// SendWaitForMediaAvailableBegin refreshes device information just before raising it.
        /// </summary>
        public event WaitForMediaAvailableBegin_Handler WaitForMediaAvailableBegin;
        public event WaitForMediaAvailableEnd_Handler WaitForMediaAvailableEnd;
        public event MediaNotAvailable_Handler MediaNotAvailable;

        /// <summary>
        /// Records PTP as the current capture device, ends the waiting state and reopens action
        /// handling. If reading the session fails, the error is logged and the wait-end event is
        /// still raised.
        /// </summary>
        public void FoundPhone()
        {
            RemovePTPAutoDetect();
            try
            {
                Hashtable sessionStateTable = (System.Collections.Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state");

                // Set the current capture device to PTP
                sessionStateTable["current-capture-device"] = "PTPDEVICE";
            }
            catch (Exception ex)
            {
                _log.LogErr("Something happened... Error: " + ex.ToString());
            }

            SendWaitForMediaAvailableEnd();

            _actionHandled = false;
        }

        public void ResetPhone()
        {
            // Set "connected" to false to make sure that the SmartDrivePID operates properly if 
            // a phone is disconnected and a different phone is connected.
            _tetheredInputDevice.Connected = false;
        }

        /// <summary>
        /// Unsubscribes from Disconnected before leaving, so unplugging the phone afterwards cannot
        /// restart detection on a screen that is no longer shown.
        /// </summary>
        public void NavigateNext()
        {
            if (_tetheredInputDevice != null)
            {
                _log.LogInfo("Unregister from disconnect event; NavigateNext");
                _tetheredInputDevice.Disconnected -= _tetheredInputDevice_Disconnected;
            }
            RemovePTPAutoDetect();
            base.HandleAction();
        }
        #endregion
        #region ---private/protected methods---
        /// <summary>
        /// Reads and writes the same flag as PermissionToHandleAction, but without taking its lock.
        /// </summary>
        public bool ActionHandled
        {
            get
            {
                return _actionHandled;
            }
            set
            {
                _actionHandled = value;
            }
        }


        #endregion
        #region -- Public Members --

        /// <summary>
        /// Refreshes device information first, so iOS() and the counts reflect the phone that is
        /// attached now.
        /// </summary>
        public override void HandleAction()
        {
            _tetheredInputDevice.FetchDeviceInformation();

            bool valid = true;
            // For DocumentToPrint on an iOS device, the message repeats while a phone is still
            // found and still reports iOS. Whatever ends the loop, valid stays false, so the flow
            // always starts over. For example, if the user unplugs the phone, SearchForPhone
            // returns false after three checks and the loop exits.
            if (State["application-name"] != null && ((string)State["application-name"]).CompareTo("DocumentToPrint") == 0
                && _tetheredInputDevice.iOS())
            {
                valid = false;
                _tetheredInputDevice.IsDeviceAppSupported = false;
                bool retry = true;
                while (retry && _tetheredInputDevice.iOS())
                {
                    _tetheredInputDevice.IsDeviceAppSupported = false;
                    KioskMessageWindowXL mw = new KioskMessageWindowXL();
                    mw.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    mw.MessageText = MediaSupport.Instance.GetTextString("FormTetheredDeviceConnectionInstructions.Apple.USBPDFNonSupport");
                    mw.LabelDatabaseKeys = "Common.OK";
                    mw.ButtonDatabaseKeys = "Dialog.Button.OK";
                    mw.HasPrimaryButton = true;
                    mw.ShowDialog();

                    retry = SearchForPhone();
                }
            }

            if (valid)
            {
                // Removing the handler before adding it keeps exactly one subscription, even when
                // this runs several times per entry.
                _tetheredInputDevice.FinishedConnection -= _CompletedConnection;
                _tetheredInputDevice.FinishedConnection += _CompletedConnection;
                // When an action was already claimed, the subscription is still refreshed, but no
                // new wait begins.
                if (_actionHandled)
                {
                    return;
                }

                RemovePTPAutoDetect();
                SendWaitForMediaAvailableBegin();

            }
            else
            {
                // Drops the application name so that the flow after start-over is no longer
                // treated as document printing.
                if (State != null && State.Contains("application-name"))
                    State.Remove("application-name");
                base.HandleStartOver();
            }
        }

        /// <summary>
        /// Polls the device up to three times and stops at the first true result. For example,
        /// false then true returns true after two checks, and three falses return false.
        /// </summary>
        bool SearchForPhone()
        {
            bool retry = false;
            int count = 0;
            int MAX_ATTEMPTS = 3;
            while (!retry && count < MAX_ATTEMPTS)
            {
                count++;
                retry = _tetheredInputDevice.CheckForTetheredDevice;
            }
            return retry;
        }

        /// <summary>
        /// Proceeds only when this is the first action claimed since entry. It also clears the
        /// auto-detect markers and the previous-screen flag, so returning here starts detection
        /// afresh.
        /// </summary>
        public override void HandlePrevious()
        {
            if (PermissionToHandleAction)
            {
                RemovePTPAutoDetect();
                AutoDetectedOnOtherScreen = false;
                base.HandlePrevious();
            }
        }
        public override void HandleTimeout()
        {
            if (PermissionToHandleAction)
            {
                base.HandleTimeout();
            }
        }
        /// <summary>
        /// Returns false without navigating when another action has already claimed the flag.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (!PermissionToHandleAction)
                return false;
            return base.HandleStartOver();
        }
        /// <summary>
        /// Takes only the first media detection device. An empty device array or a failing lookup
        /// lands in the catch and leaves detection unavailable.
        /// </summary>
        public FormTetheredDeviceConnectionInstructionsController(Navigator navigator)
            : base(navigator)
        {
            try
            {
                IDevice[] devices = DeviceManager.Instance.GetDevices(typeof(IMediaDetectionDevice));
                _mediaDetection = (IMediaDetectionDevice)devices[0];
            }
            catch (Exception)
            {
                _log.LogWarn("Failed to retrieve media detection device");
                _mediaDetection = null;
            }
        }

        public virtual void EnteringForm()
        {
            try
            {
                // If session-state has no current-capture-device value, ToString throws and the
                // catch below logs it, so none of the remaining steps run.
                String deviceName = ((Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state"))["current-capture-device"].ToString();

                _showVideo = false;

                // A web application that arrived here by selecting previous is sent straight back,
                // without touching the tethered device.
                if ((State.Contains("WebApp.Application") || State.Contains("IsWebApp"))
                    && State.Contains("is-input-select-previous"))
                {
                    HandlePrevious();
                }
                else
                {
                    // If "PTPDEVICE" is not an ITetheredCaptureDevice, the cast throws and is
                    // logged by the catch below.
                    _tetheredInputDevice = (ITetheredCaptureDevice)DeviceManager.Instance.GetDevice("PTPDEVICE");
                    if (State.Contains("IncludeTetheredVideo"))
                    {
                        _tetheredInputDevice.IncludeVideo = Convert.ToBoolean(State["IncludeTetheredVideo"]);
                        _showVideo = true;
                    }
                    _log.LogInfo("register to disconnect event in EnteringForm");
                    _tetheredInputDevice.Disconnected -= _tetheredInputDevice_Disconnected;
                    _tetheredInputDevice.Disconnected += _tetheredInputDevice_Disconnected;

                    // Clears the flag on every entry, so each visit to the screen may claim one
                    // action.
                    _actionHandled = false;

                    _tetheredInputDevice.FetchDeviceInformation();

                    // The device counts as not ready when its name is still "Unknown", a
                    // connection is in progress, or it reports no images. For example, a named
                    // device that is not connecting but has 0 images still takes this branch.
                    if (_tetheredInputDevice.TetheredDeviceName.Equals("Unknown")
                        || _tetheredInputDevice.ConnectionInProgress
                        || _tetheredInputDevice.DeviceImageCount <= 0)
                    {
                        if (!State.Contains("PTP_AUTODETECT"))
                        {
                            _mediaDetected = false;
                            StartMediaDetection();
                        }
                        else if (State.Contains("PTP_AUTODETECT")) // Media Auto Detect was just handled on the previous dialog...
                        {
                            // Consumes the marker left by the previous dialog and records that
                            // auto-detect is over, so this path runs only once.
                            State.Remove("PTP_AUTODETECT");
                            State["media-auto-detect"] = "false";
                            if (_tetheredInputDevice.ConnectionInProgress)
                            {
                                HandleConnectionInProgress();
                            }
                            else if (_tetheredInputDevice.Connected)
                            {
                                HandleConnectedPhone();
                            }
                            else
                            {
                                HandleAction();
                            }
                        }
                    }
                    else
                    {
                        // A ready device with images goes through HandleAction for documents,
                        // where the iOS check applies. For every other application it is treated
                        // as found right away.
                        if (DocumentForm())
                        {
                            HandleAction();
                        }
                        else
                        {
                            HandleConnectedPhone();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception caught trying to get PTP input device" + ex.Message);
            }
        }

        public bool AutoDetectedOnOtherScreen
        {
            set
            {
                _autoDetectedOnPreviousScreen = value;
            }
            get
            {
                return _autoDetectedOnPreviousScreen;
            }
        }

        /// <summary>
        /// Archive navigation graphs always skip the most-recent-images dialog. Otherwise the
        /// result is the inverse of the device's setting.
        /// </summary>
        public bool SkipMostRecentDialog
        {
            get
            {
                if (!string.IsNullOrEmpty(State.NavigationGraph))
                {
                    if (State.NavigationGraph == "ArchiveUSBApp" || State.NavigationGraph == "ArchiveDVDApp")
                    {
                        return true;
                    }
                }
                return !_tetheredInputDevice.MostRecentImagesDialogEnabled;
            }
        }

        public bool ShowVideo
        {
            get
            {
                return _showVideo;
            }
        }

        /// <summary>
        /// Clearing the flag first makes HandleAction run in full instead of returning early.
        /// </summary>
        public void UnlockPhoneDialogRetry()
        {
            _actionHandled = false;
            HandleAction();
        }
        /// <summary>
        /// Subscribes before calling FoundPhone, so a later connection completion still reaches
        /// _CompletedConnection.
        /// </summary>
        private void HandleConnectedPhone()
        {
            // Attach to the connection event.. so we can show the renderingmedia dialog when the device is done!
            _tetheredInputDevice.FinishedConnection -= _CompletedConnection;
            _tetheredInputDevice.FinishedConnection += _CompletedConnection;
            FoundPhone();
        }

        /// <summary>
        /// While the device is still connecting, the screen waits. FinishedConnection then decides
        /// between found and unavailable.
        /// </summary>
        private void HandleConnectionInProgress()
        {
            _tetheredInputDevice.FinishedConnection -= _CompletedConnection;
            _tetheredInputDevice.FinishedConnection += _CompletedConnection;
            SendWaitForMediaAvailableBegin();
        }

        /// <summary>
        /// Success needs both a current connection and a confirmed previously connected device.
        /// Otherwise the unavailable message key depends on whether this is the document
        /// application.
        /// </summary>
        private void _CompletedConnection(object sender, EventArgs e)
        {
            //BT Change - If connected and lost USB connection, check for connections again to change current-capture-device.
            if (_tetheredInputDevice.Connected && _tetheredInputDevice.CheckForPreviouslyConnectedTetheredDevice)
            {
                FoundPhone();
            }
            else
            {
                if (DocumentForm())
                {
                    SendMediaNotAvailable("FormFileInputDeviceInstructionsDocument.TetheringInputUnavailable");
                }
                else
                {
                    SendMediaNotAvailable("FormFileInputDeviceInstructions.TetheringInputUnavailable");
                }
            }
        }

        /// <summary>
        /// Blocks the raising thread for three seconds so a quick replug can settle. Detection
        /// restarts only if no tethered device is found after that pause.
        /// </summary>
        void _tetheredInputDevice_Disconnected(object sender, EventArgs e)
        {
            _log.LogInfo("disconnected Event called from controller wait three seconds");

            System.Threading.Thread.Sleep((3000));

            if ((_tetheredInputDevice != null) && !_tetheredInputDevice.CheckForTetheredDevice)
            {
                _mediaDetected = false;
                StartMediaDetection();
            }
        }

        /// <summary>
        /// Returns an empty string when no manufacturer choice is stored in State.
        /// </summary>
        public string GetManufacturer()
        {
            if (State.Contains("MANUFACTURER_CHOICE"))
            {
                return (string)State["MANUFACTURER_CHOICE"];
            }

            return string.Empty;
        }

        public virtual string InstructionsVideo
        {
            get
            {
                if (mViewSettings == null)
                {
                    return "";
                }
                else
                {
                    return mViewSettings.Navigator.GetAttribute("VideoKey", "");
                }
            }
        }


        public bool isIOS()
        {
            return _tetheredInputDevice.iOS();
        }

        public void SetImageTransferAmount(int transferAmount)
        {
            _tetheredInputDevice.MostRecentTransferCount = transferAmount;
        }

        public int GetImageCountFromDevice()
        {
            return _tetheredInputDevice.DeviceImageCount;
        }

        public int GetMediaCountFromDevice()
        {
            return _tetheredInputDevice.DeviceImageAndVideoCount;
        }

        /// <summary>
        /// Rewrites the given list in place and returns the same list. Each entry must parse as an
        /// integer X and is replaced by the localized date of the Xth most recent image. For
        /// example, ["10", "50"] becomes the dates of the 10th and 50th most recent images. A
        /// non-numeric entry makes Convert.ToInt32 throw.
        /// </summary>
        public List<string> GetLocalizedDatesFromDevice(List<string> datesFromRanges)
        {
            List<string> localizedDatesFromRanges = datesFromRanges;
            for (var i = 0; i < localizedDatesFromRanges.Count; i++)
            {
                localizedDatesFromRanges[i] = DateLocalizer.GetLocalizedLongDateWithoutWeekday((_tetheredInputDevice.GetXMostRecentImageDate
                    (Convert.ToInt32(localizedDatesFromRanges[i]))), Languages.CurrentCultureCode);
            }
            return localizedDatesFromRanges;
        }

        /// <summary>
        /// Follows the navigator's "Continue" transition after dropping the disconnect subscription
        /// and the auto-detect markers.
        /// </summary>
        public virtual void NavigateToNextView()
        {
            if (_tetheredInputDevice != null)
            {
                _log.LogInfo("Unregister from disconnect event; NavigateToNextView");
                _tetheredInputDevice.Disconnected -= _tetheredInputDevice_Disconnected;
            }
            RemovePTPAutoDetect();
            Navigate("Continue");
        }

        /// <summary>
        /// Goes back directly, without the permission gate or the auto-detect cleanup that
        /// HandlePrevious performs.
        /// </summary>
        public void NavigatePrevious()
        {
            base.HandlePrevious();
        }

        public virtual string BrowseButton
        {
            get
            {
                if (mViewSettings == null)
                {
                    return "";
                }
                else
                {
                    return mViewSettings.Navigator.GetAttribute("ButtonKey", "");
                }
            }
        }

        public virtual string BrowseLabel
        {
            get
            {
                if (mViewSettings == null)
                {
                    return "";
                }
                else
                {
                    return mViewSettings.Navigator.GetAttribute("ButtonLabel", "");
                }
            }
        }

        public virtual ViewSettings vs
        {
            get
            {
                return mViewSettings;
            }
            set
            {
                mViewSettings = value;
            }
        }

        /// <summary>
        /// Returns true only when a device name resolves to an IFileCaptureDevice. Otherwise
        /// _currentInputDevice keeps its earlier value.
        /// </summary>
        public virtual bool ValidateInputDevice()
        {
            bool ok = false;

            Hashtable sessionStateTable = (System.Collections.Hashtable)SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("session-state");

            string deviceName = (string)sessionStateTable["current-capture-device"];

            // Special case if we arrive on the device screen without a chosen device but the session context says that there is a device
            // that has been choosen.  If this were to happen we treat the device context as the current device and go!
            if (string.IsNullOrEmpty(deviceName) && (sessionStateTable.ContainsKey("last-selected-capture-device")))
            {
                deviceName = (string)sessionStateTable["last-selected-capture-device"];
                // Writes the fallback back into the session, so later readers of
                // current-capture-device see the same device.
                sessionStateTable["current-capture-device"] = deviceName;
            }

            if (deviceName != null && deviceName != "")
            {
                // Drive on a path of correct action
                object devObj = DeviceManager.Instance.GetDevice(deviceName);
                if (devObj != null)
                {
                    if (devObj is IFileCaptureDevice)
                    {
                        _currentInputDevice = devObj as IDevice;
                        ok = true;
                    }
                }
            }

            return ok;
        }

        public IDevice CurrentInputDevice
        {
            get
            {
                return _currentInputDevice;
            }
        }

        public virtual bool ShowVerifyStartOver
        {
            get
            {
                if (mViewSettings == null)
                {
                    return true;//default
                }
                else
                {
                    // Only the exact values "false" and "False" hide the start-over verification.
                    // "FALSE", an empty value or any other text keeps it shown.
                    String showVerify = mViewSettings.Navigator.GetAttribute("VerifyStartOver", "");
                    if (showVerify != null)
                    {
                        if (showVerify.Equals("false") || showVerify.Equals("False"))
                            return false;
                    }
                    return true;
                }
            }
        }


        protected void SendWaitForMediaAvailableBegin()
        {
            // Refreshes device information before notifying, so the view's handlers read current
            // counts.
            _tetheredInputDevice.FetchDeviceInformation();
            // The null check avoids raising an event that has no subscribers.
            if (WaitForMediaAvailableBegin != null)
            {
                WaitForMediaAvailableBegin();
            }
        }
        protected void SendWaitForMediaAvailableEnd()
        {
            if (WaitForMediaAvailableEnd != null)
            {
                WaitForMediaAvailableEnd();
            }
        }
        protected void SendMediaNotAvailable(string tag)
        {
            if (MediaNotAvailable != null)
            {
                MediaNotAvailable(tag);
            }
        }
        /// <summary>
        /// Starts media Detection.
        /// </summary>
        public void StartMediaDetection()
        {
            // Does nothing once media has been detected, until a caller resets _mediaDetected.
            if (!_mediaDetected)
            {
                _log.LogInfo("register to disconnect event in StartMediaDection");
                _tetheredInputDevice.Disconnected -= _tetheredInputDevice_Disconnected;
                _tetheredInputDevice.Disconnected += _tetheredInputDevice_Disconnected;

                // Detection runs only when the AllowMediaDetection attribute equals "true",
                // ignoring case. Stopping before starting restarts a clean detection cycle.
                string autoDetect=mViewSettings.Navigator.GetAttribute("AllowMediaDetection", "");

                if (autoDetect != null && autoDetect.ToLower() == "true")
                {
                    _mediaDetection.StopMediaDetection();
                    _mediaDetection.StartMediaDetection((String)null, "PTPDEVICE");
                    (_mediaDetection as IMediaDetectEvents).MediaDetectedEvent -= new MediaDetectedEventHandler(events_MediaDetectedEvent);
                    (_mediaDetection as IMediaDetectEvents).MediaDetectedEvent += new MediaDetectedEventHandler(events_MediaDetectedEvent);
                }
                // FinishedConnection is subscribed even when automatic detection is off, so a
                // manual connection still completes the flow.
                _tetheredInputDevice.FinishedConnection -= _CompletedConnection;
                _tetheredInputDevice.FinishedConnection += _CompletedConnection;
            }
        }

        /// <summary>
        /// Stops media detection - unsubscribes from the detected event
        /// </summary>
        private void StopMediaDetection()
        {
            // The as-cast yields null when no detection device exists or it does not expose
            // events, and that case is only logged.
            IMediaDetectEvents detectEvents = _mediaDetection as IMediaDetectEvents;

            if (detectEvents != null)
            {
                // remove event handler
                detectEvents.MediaDetectedEvent -= new MediaDetectedEventHandler(events_MediaDetectedEvent);
                // stop media detection
                _mediaDetection.StopMediaDetection();
            }
            else
            {
                _log.LogWarn("Failed to retrieve media detection event!!");
            }
        }

        /// <summary>
        /// Event fired when media has been detected.
        /// </summary>
        protected void events_MediaDetectedEvent()
        {
            // Re-invokes this same method on the UI thread. The return keeps the background-thread
            // call from running the body a second time.
            if (UIPManager.InvokeRequired())
            {
                // Marshal the call to the UI thread
                UIPManager.InvokeControl.Invoke(new MethodInvoker
                (
                    delegate()
                    {
                        events_MediaDetectedEvent();
                    }
                ));
                return;
            }
            _log.LogInfo("Media detected");
            // Setting the flag before stopping keeps StartMediaDetection a no-op until something
            // resets it.
            _mediaDetected = true;
            StopMediaDetection();
            HandleAction();
        }

        /// <summary>
        /// Clears both auto-detect markers, so a later entry does not treat detection as already
        /// handled.
        /// </summary>
        public void RemovePTPAutoDetect()
        {
            if (State != null)
            {
                if (State.Contains("PTP_AUTODETECT"))
                {
                    State.Remove("PTP_AUTODETECT");
                }
                if (State.Contains("media-auto-detect"))
                {
                    State.Remove("media-auto-detect");
                }
            }
        }

        /// <summary>
        /// Tests and sets the flag under a lock. The first caller after a reset gets true and every
        /// later caller gets false. Reading this property therefore changes state.
        /// </summary>
        private bool PermissionToHandleAction
        {
            get
            {
                lock (_actionHandledLock)
                {
                    if (_actionHandled) return false;
                    
                    _actionHandled = true;
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns true only when application-name is exactly "DocumentToPrint". A missing State or
        /// key logs a warning and returns false.
        /// </summary>
        public bool DocumentForm()
        {
            bool result = false;

            try
            {
                if (State != null)
                {
                    if (State.Contains("application-name"))
                    {
                        if (State["application-name"] != null)
                        {
                            if (State["application-name"].ToString() == "DocumentToPrint")
                            {
                                result = true;
                            }
                        }
                    }
                    else
                    {
                        _log.LogWarn("DocumentForm: The State data has no entry with key 'application-name'.");
                    }
                }
                else
                {
                    _log.LogWarn("DocumentForm: No State object to work with.");
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("DocumentForm: exception during processing, exception = {0}", ex);
                result = false;
            }
            return result;
        }
        #endregion
        #region IKioskViewTransitionController Members

        /// <summary>
        /// Detaches both device events and stops detection, so no handler runs against this
        /// controller after its view is gone.
        /// </summary>
        public void KioskViewRemoved()
        {
            if (_tetheredInputDevice != null)
            {
                _log.LogInfo("Unregister from disconnect event; KioskViewRemoved");
                _tetheredInputDevice.FinishedConnection -= _CompletedConnection;
                _tetheredInputDevice.Disconnected -= _tetheredInputDevice_Disconnected;
            }
            StopMediaDetection();
        }

        #endregion
    }
}
