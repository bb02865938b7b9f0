using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// Checks the input media for images while an order is being recovered.
    /// </summary>
    internal class ControllerCheckForImagesDuringRecovery
        : KioskFormController, IProgressController, IFormProgressCheckForImages
    {
        #region event handling

        protected const string _NAVIGATE_IMAGES_FOUND = "ImagesFound";
        protected LoggingHelper mLog;
        protected ICaptureDevice mDevice;
        private bool mFoundNonEmptyDevices; // reset to false at start of DoBegin, set to true once a device passes CheckDevice
        private string mCurrentdevicename;
        protected ViewSettings mSettings;
        /// <summary>
        /// provides support for progress processing
        /// </summary>
        private ProgressHandler OnProgressCheckForImages;
        private ProgressFailureHandler OnProgressFailureCheckForImages;
        private ProgressRestartHandler OnProgressRestartCheckForImages;
 
        public ControllerCheckForImagesDuringRecovery(Navigator navigator) : base(navigator)
        {
            mLog = new LoggingHelper("ControllerCheckForImagesDuringRecovery");
        }

        /// <summary>
        /// Return whether the controller and current device support DirListing.
        /// </summary>
        public bool SupportsDirListing
        {
            get
            {
                bool bResult = false;
                if (mDevice != null)
                {
                    string deviceName = mDevice.DeviceName;
                    if ((null != deviceName) &&
                        (deviceName != "PTPDEVICE") &&
                         !deviceName.StartsWith("IPR"))
                    {
                        bResult = true;
                    }
                }
                return bResult;
            }
        }
        
        /// <summary>
        /// Call IFileCaptureDevice.DirListing to extract a list of image files on the device.
        /// </summary>
        public StringBuilder DirListing()
        {
            IFileCaptureDevice fDevice = mDevice as IFileCaptureDevice;
            if (fDevice != null )
            {
                DeviceHelper DeviceHelper = new DeviceHelper();
                return DeviceHelper.DirListing(fDevice);
            }
            else
            {
                mLog.LogWarn("DirListing: fDevice is null, returning empty string");
                return new StringBuilder("");
            }
        }
        /// <summary>
        /// Occurs when ControllerCheckForImages has updated its progress
        /// </summary>
        public event ProgressHandler OnProgress
        {
            add
            {
                // Add the event handler using a thread-safe compare and swap loop
                ProgressHandler initialValue;
                ProgressHandler combinedValue;
                do {
                    initialValue  = OnProgressCheckForImages;
                    combinedValue = (ProgressHandler)Delegate.Combine(initialValue, value);
                }
                while (initialValue != System.Threading.Interlocked.CompareExchange(
                                            ref OnProgressCheckForImages, combinedValue, initialValue));
            }
            remove
            {
                // Remove the event handler using a thread-safe compare and swap loop
                ProgressHandler initialValue;
                ProgressHandler combinedValue;
                do {
                    initialValue = OnProgressCheckForImages;
                    combinedValue = (ProgressHandler)Delegate.Remove(initialValue, value);
                }
                while (initialValue != System.Threading.Interlocked.CompareExchange(
                                            ref OnProgressCheckForImages, combinedValue, initialValue));
            }
        }

        /// <summary>
        /// Occurs when ControllerCheckForImages fails, e.g. when no media or no images were found.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure
        {
            add
            {
                // Add the event handler using a thread-safe compare and swap loop
                ProgressFailureHandler initialValue;
                ProgressFailureHandler combinedValue;
                do {
                    initialValue  = OnProgressFailureCheckForImages;
                    combinedValue = (ProgressFailureHandler)Delegate.Combine(initialValue, value);
                }
                while (initialValue != System.Threading.Interlocked.CompareExchange(
                                            ref OnProgressFailureCheckForImages, combinedValue, initialValue));
            }
            remove
            {
                // Remove the event handler using a thread-safe compare and swap loop
                ProgressFailureHandler initialValue;
                ProgressFailureHandler combinedValue;
                do {
                    initialValue = OnProgressFailureCheckForImages;
                    combinedValue = (ProgressFailureHandler)Delegate.Remove(initialValue, value);
                }
                while (initialValue != System.Threading.Interlocked.CompareExchange(
                                            ref OnProgressFailureCheckForImages, combinedValue, initialValue));
            }
        }

        /// <summary>
        /// Occurs when ControllerCheckForImages determines the progress should be restarted.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart
        {
            add
            {
                // Add the event handler using a thread-safe compare and swap loop
                ProgressRestartHandler initialValue;
                ProgressRestartHandler combinedValue;
                do {
                    initialValue  = OnProgressRestartCheckForImages;
                    combinedValue = (ProgressRestartHandler)Delegate.Combine(initialValue, value);
                }
                while (initialValue != System.Threading.Interlocked.CompareExchange(
                                            ref OnProgressRestartCheckForImages, combinedValue, initialValue));
            }
            remove
            {
                // Remove the event handler using a thread-safe compare and swap loop
                ProgressRestartHandler initialValue;
                ProgressRestartHandler combinedValue;
                do {
                    initialValue = OnProgressRestartCheckForImages;
                    combinedValue = (ProgressRestartHandler)Delegate.Remove(initialValue, value);
                }
                while (initialValue != System.Threading.Interlocked.CompareExchange(
                                            ref OnProgressRestartCheckForImages, combinedValue, initialValue));
            }
        }
        #endregion event handling

        #region IProgressController Members
        /// <summary>
        /// Indicates whether the UI should display the progress bar
        /// </summary>
        /// <value>True indicates display the progress bar, False indicates hide the progress bar</value>
        public bool ShowProgressBar()
        {
            string attrShowProgress = mSettings.Navigator.GetAttribute("ShowProgress","");
            if (attrShowProgress == "false")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Indicates whether the UI should display the message
        /// </summary>
        /// <value>True indicates display the message, False indicates hide the message</value>
        public bool ShowMessage()
        {
            string showMessage = mSettings.Navigator.GetAttribute("ShowMessage", "");
            if (showMessage == "false")
            {
                return false;
            }
            return true;
        }

        public bool ShowFailure()
        {
            string showFailure = mSettings.Navigator.GetAttribute("ShowError", "");
            if (showFailure == "false")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The UI should call this routine to impart any ViewSettings from the view.
        /// It should be called shortly after the view is created.
        /// </summary>
        /// <param name="settings">The view settings from the view.</param>
        public void SetViewSettings(ViewSettings settings)
        {
            mSettings = settings;
        }
        #endregion IProgressController Members
        /// <summary>
        /// The full context string for database key lookups of text strings displayed in the UI.
        /// </summary>
        /// <value>The context string used for database lookups</value>
        public string ProgressContext
        {
            get
            {
                return "CHECKFORIMAGES";
            }
        }

        #region Check For Images Processes
        /// <summary>
        /// Begins the check for images
        /// </summary>
        /// <example>DoBegin calls CheckForImagesEvent, which calls SetupSession</example>
        public void DoBegin()
        {
            mLog.LogInfo("ControllerCheckForImages.DoBegin: starting check for images");
            mFoundNonEmptyDevices = false; // initialize here at LookForImages start
            mDevice = null;
            bool bRestart = false;
            ArrayList deviceList = new ArrayList();
            mCurrentdevicename = mSettings.Navigator.GetAttribute("DeviceFilter", "");
            if (String.IsNullOrEmpty(mCurrentdevicename))
            {
                Common.Session.ISession session = Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
                if (session != null)
                {
                    Hashtable table = (Hashtable)session.GetBusinessObject("session-state");
                    mCurrentdevicename = (string)table["current-capture-device"];
                }
                else
                {
                    mLog.LogWarn("DoBegin - the session for this task doesn't exist?!");
                }
            }
            if (!String.IsNullOrEmpty(mCurrentdevicename))
            {
                try
                {
                    string[] groupNames = new string[0];
                    DeviceHelper deviceHelper = new DeviceHelper();
                    if (this.State.Contains("input-device-filter"))
                    {
                        string groupFilter = this.State["input-device-filter"] as string;
                        if (groupFilter != null && groupFilter.Length > 0)
                        {
                            groupNames = groupFilter.Split(',');
                        }
                    }
                    mDevice = SetDevice(mCurrentdevicename);

                    if (mDevice == null)
                    {
                        // CurrentDevice could be a list of comma separated devices, eg. USBKEYDRIVE,Iris.
                        // For each device available in the system, get the individual device
                        // and add them to the device list to check.
                        string[] deviceNames = mCurrentdevicename.Split(',');
                        foreach (string deviceName in deviceNames)
                        {
                            // Lookup to see if device is registered and available
                            if (deviceHelper.DeviceAvailable(deviceName, groupNames).Length > 0)
                            {
                                ICaptureDevice captureDevice = DeviceManager.Instance.GetDevice(deviceName) as ICaptureDevice;
                                if (captureDevice != null)
                                {
                                    deviceList.Add(captureDevice);
                                }
                            }
                        }
                    }
                    else
                    {
                        deviceList.Add(mDevice);
                    }
                }
                catch { ; }
            }
            
            // If device list contains any devices, look for images on the
            // the individual device itself.
            if (deviceList != null && deviceList.Count > 0)
            {
                foreach (ICaptureDevice device in deviceList)
                {
                    bRestart = false;
                    mDevice = device;
                    mCurrentdevicename = device.DeviceName; // eg. UsbDeviceFromDeviceIni
                    if (CheckDevice())
                    {
                        mFoundNonEmptyDevices = true;
                        LookForImages();
                    }
                    else
                    {
                        bRestart = true;
                    }
                    if (!bRestart)
                    {
                        break;
                    }
                }
            }
            else
            {
                bRestart = true;
            }
            
            if (bRestart)
            {
                // If for any reason we didn't find an input media container, fire a "NoMediaFound" failure.
                if (OnProgressFailureCheckForImages != null)
                {
                    ProgressFailureArgs args = new ProgressFailureArgs("NoMediaFound");
                    OnProgressFailureCheckForImages(this, args);
                }
                DoEnd(true);
            }
        }

        /// <summary>
        /// Returns an ICaptureDevice interface.
        /// <param name="mCurrentdevicename">The current input media device name.</param>
        /// </summary>
        public virtual ICaptureDevice SetDevice(string mCurrentdevicename)
        {
            return null;
        }
        
        /// <summary>
        /// Ends the check for images
        /// </summary>
        public virtual void DoEnd(bool bFailure)
        {
            if (bFailure)
            {
                string navigationValue = mSettings.Navigator.GetAttribute("NoImagesNavigationValue", "");
                if (navigationValue == null || navigationValue == "")
                {
                    navigationValue = "noImagesFound";
                }
                this.Navigate(navigationValue);
            }
            else
            {
                // notify this controller to move to next state
                this.Navigate(_NAVIGATE_IMAGES_FOUND);
            }
        }

        /// <summary>
        /// Create the currently considered KioskFormView.
        /// </summary>
        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.Default;
        }

        /// <summary>
        /// Call the OnProgress delegate with the give int amount
        /// </summary>
        /// <param name="percentDone">the amount of progress to report</param>
        protected void FireProgress(int percentDone)
        {
            if (OnProgressCheckForImages != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(percentDone);
                OnProgressCheckForImages(this, args);
            }
        }

        /// <summary>
        /// Restarts the progress bar (i.e. Progress back to 0, etc).
        /// </summary>
        protected virtual void RestartProgress()
        {
            // notify clients that the progresss should be restarted
            if (OnProgressRestartCheckForImages != null)
            {
                OnProgressRestartCheckForImages(this, null);
            }
        }
  
        /// <summary>
        /// Calls the device CheckForSourcesEvent to subscribe to device events and start the
        /// check for sources on the current device
        /// </summary>
        private void LookForImages()
        {
            FireProgress(0);
            mDevice.CheckForSourcesEvent += new CheckForSourcesEventHandler(CheckForImagesEvent);
            mDevice.CheckForSources();
        }

        /// <summary>
        /// Checks a device before performing any additional checks.
        /// </summary>
        protected virtual bool CheckDevice()
        {
            if (!mDevice.DeviceHealthy)
            {
                mLog.LogWarn("ControllerCheckForImages.LookForImages skipping unhealthy device: " + mDevice.ToString());
                return false;
            }
            
            // if this is not a IFileCaptureDevice device, it is skipped
            if (!(mDevice is IFileCaptureDevice))
            {
                mLog.LogInfo("ControllerCheckForImages.LookForImages using non IFileCaptureDevice: " + mDevice.ToString());
                return false;
            }
            
            // Additional availability check for thumbdrives
            Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice thumbDriveDevice = mDevice as Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice;
            if (thumbDriveDevice != null)
            {
                Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode thumbdriveAvailableCode = thumbDriveDevice.IsDeviceAvailable(false);
                if (thumbdriveAvailableCode != Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.OK)
                {
                    return false;
                }
            }

            string mQuickCheckForMedia = mSettings.Navigator.GetAttribute("UseQuickCheckForMedia", "");
            if (String.Compare(mQuickCheckForMedia, "true", true) == 0 &&
                mDevice is Velneto.RetailPlatform.Device.IRemovableMedia)
            {
                Velneto.RetailPlatform.Device.IRemovableMedia media = (Velneto.RetailPlatform.Device.IRemovableMedia) mDevice;
                if (!media.CheckForInputMedia())
                {
                    mLog.LogInfo("ControllerCheckForImages.LookForImages skipping empty removable media device: " + mDevice.ToString());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Overridable method for when requesting a restore a device.
        /// </summary>
        protected virtual void CheckDeviceRestore()
        {
        }

        /// <summary>
        /// Calls OnProgressFailure and then reports progress of 100 indicating the processing has completed.
        /// Assumes unsuccessful conclusion.
        /// </summary>
        protected virtual void LookForImagesFailed()
        {
            ProgressFailureArgs args;
            if (mFoundNonEmptyDevices)
            {
                args = new ProgressFailureArgs("NoImagesFound", mCurrentdevicename);
            }
            else
            {
                args = new ProgressFailureArgs("NoMediaFound");
            }
            RaiseOnProgressFailure(args);
            FireProgress(100);
        }

        /// <summary>
        /// Processes the events from the device CheckForSources event.  Filters for the necessary
        /// event(s) to start the execution of the processing event sequence.
        /// </summary>
        protected virtual void CheckForImagesEvent(Object sender, EventArgs args)
        {
            if (!(args is CheckForSourcesEventArgs)) return;

            // first, process progress events
            if (((CheckForSourcesEventArgs)args)._checkForSourcesEventType == CheckForSourcesEventArgs.CheckForSourcesEventType.PROGRESS)
            {
                CheckForSourcesEventArgs csArgs = (CheckForSourcesEventArgs)args;
                if (csArgs._progress > 99) csArgs._progress = 99;
                FireProgress(csArgs._progress);
                return;
            }

            // if the operation is complete, then remove the event listener and process results
            if (((CheckForSourcesEventArgs) args)._checkForSourcesEventType == CheckForSourcesEventArgs.CheckForSourcesEventType.COMPLETE)
            {
                mDevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(CheckForImagesEvent);

                CheckDeviceRestore();
                int numberOfSources = mDevice.NumberOfSources;

                if (numberOfSources > 0)
                {
                    try
                    {
                        if (this.State.Contains("CheckForImages.CreateSession.Skip") && Convert.ToBoolean(this.State["CheckForImages.CreateSession.Skip"]))
                        {
                            Common.Session.ISession session = Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
                            Hashtable table = (Hashtable)session.GetBusinessObject("session-state");
                            table["current-capture-device"] = mCurrentdevicename;
                            FireProgress(100);
                        }
                        else
                        {
                            SetupSession();
                        }
                    }
                    catch (Exception ex)
                    {
                        mLog.LogErr("CheckForImagesEvent - exception from SetupSession.{0}{1}",
                            Environment.NewLine, ex);
                        LookForImagesFailed();
                    }
                }
                else
                {
                    LookForImagesFailed();
                }
            }
        }

        /// <summary>
        /// Firing the end of the progress (100%) indicates the successful completion.
        /// </summary>
        private void SetupSession()
        {
            FireProgress(100);
        }
        #endregion Check For Images Processes

        #region Protected Methods And Properties
        /// <summary>
        /// Indicate whether we found one or more available input media devices that passed the device checks.
        /// </summary>
        protected bool FoundDeviceButNoImages
        {
            get
            {
                return mFoundNonEmptyDevices;
            }
        }

        /// <summary>
        /// Report an image import failure
        /// </summary>
        /// <param name="args">Information about the failure</param>
        protected void RaiseOnProgressFailure(ProgressFailureArgs args)
        {
            if (OnProgressFailureCheckForImages != null)
            {
                foreach (ProgressFailureHandler handler in OnProgressFailureCheckForImages.GetInvocationList())
                {
                    try
                    {
                        handler(this, args);
                    }
                    catch (Exception ex)
                    {
                        mLog.LogWarn("ControllerCheckForImages.RaiseOnProgressFailure subscriber threw an exception.{0}{1}",
                            Environment.NewLine, ex);
                    }
                }
            }
        }
        #endregion Protected Methods And Properties
    }
}
