/*
 * Looks for images on a kiosk capture device and sends the workflow on to a view that depends on
 * whether any were found. DoBegin picks a device name from the view's navigator settings or the
 * task session, picks the first usable device, then starts the device's search. The result comes
 * back later through CheckForImagesEvent. On success that handler writes the chosen device and a
 * new input source collection into the session. On failure it raises progress failure events, and
 * progress events report the search to any listeners. SetViewSettings must run before DoBegin or
 * the Show* methods, since they all read mSettings.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Selection
{
    /// <summary>
    /// Controller for the CheckForImages view.
    /// </summary>
    public class ControllerCheckForImages : KioskFormController, IProgressController, IFormProgressCheckForImages
    {
        /// <summary>
        /// New Navigation value for when capture images have been found.
        /// </summary>
        protected const string _NAVIGATE_IMAGES_FOUND = "ImagesFound";
        /// <summary>
        /// Navigation value for when no images have been found.
        /// </summary>
        protected const string _NAVIGATE_NO_IMAGES_FOUND = "noImagesFound";
        /// <summary>
        /// Logging helper.
        /// </summary>
        protected Velneto.RetailPlatform.Logging.LoggingHelper mLog = null;
        /// <summary>
        /// Device object to find capture devices.
        /// </summary>
        protected ICaptureDevice mDevice = null;
        /// <summary>
        /// Becomes true once any device passes CheckDevice, and stays true for the rest of this
        /// search. It separates "device present but no images" (NoImagesFound) from "no usable
        /// media" (NoMediaFound).
        /// </summary>
        bool mFoundNonEmptyDevices = false;
        /// <summary>
        /// Holds the configured name or comma-separated list of names until a device is chosen.
        /// From then on it holds that device's own DeviceName, which is written into the session
        /// state.
        /// </summary>
        string mCurrentdevicename = null;
        /// <summary>
        /// ViewSettings of this form controller.
        /// </summary>
        protected ViewSettings  mSettings = null;
        #region events
        /// <summary>
        /// OnProgress event.
        /// </summary>
        public event ProgressHandler OnProgress;
        /// <summary>
        /// OnProgressFailure event.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure;
        /// <summary>
        /// OnProgressRestart event.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart;
        #endregion
        #region IProgressController Members
        /// <summary>
        /// Inherited
        /// </summary>
        /// <returns></returns>
        public bool ShowProgressBar()
        {
            // Only the exact, case-sensitive string "false" hides the bar. An empty, missing or
            // "False" attribute still shows it.
            string show = mSettings.Navigator.GetAttribute("ShowProgress", "");
            if (show == "false")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Inherited
        /// </summary>
        /// <returns></returns>
        public bool ShowMessage()
        {
            // Same rule as ShowProgressBar: only an exact "false" turns the message off.
            string show = mSettings.Navigator.GetAttribute("ShowMessage", "");
            if (show == "false")
            {
                return false;
            }
            else
            {
                return true;
            }

        }
        /// <summary>
        /// Inherited
        /// </summary>
        /// <returns></returns>
        public bool ShowFailure()
        {
            // Same rule again: any value other than the exact "false" keeps failures shown.
            string show = mSettings.Navigator.GetAttribute("ShowError", "");
            if (show == "false")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Inherited
        /// </summary>
        /// <param name="settings"></param>
        public void SetViewSettings(ViewSettings settings)
        {
            mSettings = settings;
        }
        /// <summary>
        /// Inherited
        /// </summary>
        public string ProgressContext
        {
            get
            {
                // Fixed context key that identifies this check for the progress view.
                return "CHECKFORIMAGES";
            }
        }
        #endregion
        public ControllerCheckForImages(Navigator navigator)
            : base(navigator)
        {
            mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("CheckForImages");
        }



        /// <summary>
        /// True only for a device whose name is not null, not "PTPDEVICE" and does not start with
        /// "IPR". It is false before DoBegin has chosen a device.
        /// </summary>
        public bool SupportsDirListing
        {
            get
            {
                bool bRet = false;
                if (mDevice != null)
                {
                    string deviceName = mDevice.DeviceName;
                    if (deviceName != null && deviceName != "PTPDEVICE" && !deviceName.StartsWith("IPR"))
                    {
                        bRet = true;
                    }
                }
                return bRet;
            }
        }
        public StringBuilder DirListing()
        {
            // The listing needs file access, so a capture device that is not an
            // IFileCaptureDevice, or no device at all, returns an empty builder and a warning.
            IFileCaptureDevice device = mDevice as IFileCaptureDevice;
            if (device != null)
            {
                DeviceHelper helper = new DeviceHelper();
                return helper.DirListing(device);
            }
            else
            {
                mLog.LogWarn("DirListing: fDevice is null, returning empty string");
                return new StringBuilder("");
            }
        }
        /// <summary>
        /// Call this immediately following the ctor.  This will start the process
        /// of looking for images "asynchronously".
        /// </summary>
        public void DoBegin()
        {
            mLog.LogInfo("ControllerCheckForImages.DoBegin: starting check for images");
            // Resets the state from any earlier run, so a repeated DoBegin starts from no device
            // and no found media.
            mFoundNonEmptyDevices = false;
            mDevice = null;
            bool bNothingFound = false;
            ArrayList devices = new ArrayList();
            // The navigator's DeviceFilter attribute takes priority. The session's
            // current-capture-device is used only when that attribute is empty.
            mCurrentdevicename = mSettings.Navigator.GetAttribute("DeviceFilter", "");
            if (mCurrentdevicename == null || mCurrentdevicename.Length < 1)
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                if (session != null)
                {
                    Hashtable stateTable = (Hashtable)session.GetBusinessObject("session-state");
                    mCurrentdevicename = (string)stateTable["current-capture-device"];
                }
                else
                {
                    mLog.LogWarn("DoBegin - the session for this task doesn't exist?!");
                }
            }

            if (mCurrentdevicename != null && mCurrentdevicename.Length > 0)
            {
                try
                {
                    // An empty filter array is passed to DeviceAvailable when the State has no
                    // usable input-device-filter. A value such as "a,b" becomes two filter
                    // entries.
                    string[] filter = new string[0];
                    DeviceHelper helper = new DeviceHelper();

                    if (State.Contains("input-device-filter"))
                    {
                        string filterstring = State["input-device-filter"] as string;
                        if ((filterstring != null) && (filterstring.Length > 0))
                        {
                            filter = filterstring.Split(new char[] { ',' });
                        }
                    }

                    // The base SetDevice always returns null, so the base class always resolves
                    // the comma-separated name list below. Subclasses can return a device directly
                    // and skip that.
                    mDevice = SetDevice(mCurrentdevicename);
                    if (mDevice == null)
                    {
                        string[] devs = mCurrentdevicename.Split(new char[] { ',' });
                        foreach (string s in devs)
                        {
                            // A name is kept only if DeviceAvailable returns at least one entry
                            // for it and the device manager gives back an ICaptureDevice for it.
                            string[] riRetVal = helper.DeviceAvailable(s, filter);
                            if (riRetVal.Length > 0)
                            {
                                ICaptureDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(s) as ICaptureDevice;
                                if (device != null)
                                {
                                    devices.Add(device);
                                }
                            }
                        }
                    }
                    else
                    {
                        devices.Add(mDevice);
                    }
                }
                catch { }
            }
            // Tries the devices in list order. The first that passes CheckDevice starts the search
            // and ends the loop. A device that fails moves the loop to the next one.
            if (devices != null && devices.Count > 0)
            {
                foreach (ICaptureDevice carrier in devices)
                {
                    bNothingFound = false;
                    mDevice = carrier;
                    mCurrentdevicename = carrier.DeviceName;
                    if (CheckDevice()) //make sure device is healthy and IFileCaptureDevice
                    {
                        mFoundNonEmptyDevices = true;
                        LookForImages();
                    }
                    else
                    {
                        // The flag is reset for each device, so it ends true only when the last
                        // device tried failed CheckDevice.
                        bNothingFound = true;
                    }
                    if (!bNothingFound)
                    {
                        break;
                    }
                }
            }
            else
            {
                bNothingFound = true;
            }
            // This failure path fires OnProgressFailure directly and navigates at once through
            // DoEnd(true). The success path navigates only after the asynchronous search finishes.
            if (bNothingFound)
            {
                if (OnProgressFailure != null)
                {
                    ProgressFailureArgs args = new ProgressFailureArgs("NoMediaFound");
                    OnProgressFailure(this, args);
                }
                DoEnd(true);
            }
        }

        public virtual ICaptureDevice SetDevice(string mCurrentdevicename)
        {
            // Hook for subclasses to give a device for the configured name. Returning null makes
            // DoBegin fall back to availability checks on each listed name.
            return null;
        }

        public virtual void DoEnd(bool bFailure)
        {
            if (bFailure)
            {
                // Failure navigation can be set per view. An empty or missing attribute falls back
                // to "noImagesFound", the same value as _NAVIGATE_NO_IMAGES_FOUND.
                string endView = mSettings.Navigator.GetAttribute("NoImagesNavigationValue", "");
                if (endView == null || endView == "")
                {
                    endView = "noImagesFound";
                }
                Navigate(endView);
            }
            else
            {
                Navigate(_NAVIGATE_IMAGES_FOUND);
            }
        }

        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.KeepSameView;
        }

        /// <summary>
        /// Used to fire an OnProgress event.
        /// </summary>
        /// <param name="percentDone">% done</param>
        protected void FireProgress(int percentDone)
        {
            if (OnProgress != null)
            {
                ProgressEventArgs progressArgs = new ProgressEventArgs(percentDone);
                OnProgress(this, progressArgs);
            }
        }
        /// <summary>
        /// OnProgressRestart
        /// </summary>
        protected virtual void RestartProgress()
        {
            if (OnProgressRestart != null)
            {
                OnProgressRestart(this, null);
            }
        }

        /// <summary>
        /// Starts the search for images on the current device.
        /// </summary>
        private void LookForImages()
        {
            // Resets listeners to 0%. The handler is attached before CheckForSources so that a
            // Progress or Complete event raised during the call is not missed.
            FireProgress(0);
            mDevice.CheckForSourcesEvent += new CheckForSourcesEventHandler(CheckForImagesEvent);
            mDevice.CheckForSources();
        }
        /// <summary>
        /// Check the device to see if it is healthy and a file capture device and
        /// ready to find images.
        /// </summary>
        /// <returns></returns>
        protected virtual bool CheckDevice()
        {

            // Checks run in order: health, file-capture support, thumb-drive availability, then an
            // optional media check. The first check that fails makes the device count as unusable.
            if (((IDevice)mDevice).DeviceHealthy == false)
            {
                mLog.LogWarn("ControllerCheckForImages.LookForImages skipping unhealthy device: " + mDevice.ToString());
                return false;
            }
            if (mDevice is IFileCaptureDevice == false)
            {
                mLog.LogInfo("ControllerCheckForImages.LookForImages using non IFileCaptureDevice: " + mDevice.ToString());
                return false;
            }


            IThumbDriveCaptureDevice thumbDevice = mDevice as IThumbDriveCaptureDevice;
            if (thumbDevice != null)
            {
                // Thumb drives must report exactly Available. Any other availability code rejects
                // the device.
                ThumbDriveAvailabilityCode availcode = thumbDevice.IsDeviceAvailable(false);
                if (availcode != ThumbDriveAvailabilityCode.Available)
                {
                    return false;
                }
            }

            // The comparison ignores case, so "TRUE" also turns on the quick media check. The
            // check only applies to devices that implement IRemovableMedia.
            string useQuickCheckAttribute = mSettings.Navigator.GetAttribute("UseQuickCheckForMedia", "");
            if (0 == String.Compare(useQuickCheckAttribute, "true", true) && mDevice is IRemovableMedia)
            {
                IRemovableMedia rm = (IRemovableMedia)mDevice;
                if (rm.CheckForInputMedia() == false)
                {
                    mLog.LogInfo("ControllerCheckForImages.LookForImages skipping empty removable media device: " + mDevice.ToString());
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Empty hook that CheckForImagesEvent calls once a search completes, before the source
        /// count is read.
        /// </summary>
        protected virtual void CheckDeviceRestore()
        {
        }

        /// <summary>
        /// Functionality when something went wrong, and images couldn't be found.
        /// </summary>
        protected virtual void LookForImagesFailed()
        {
            // Example: a healthy device that returned zero sources gives NoImagesFound with that
            // device's name. If no device passed CheckDevice, the result is NoMediaFound.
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
            // Completes the progress display even though the search failed.
            FireProgress(100);
        }
        /// <summary>
        /// Recieves the CheckForImagesEvent from the source, seeking images on the device.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="args">general event args</param>
        protected virtual void CheckForImagesEvent(Object sender, EventArgs args)
        {
            // Events other than CheckForSourcesEventArgs are ignored, as are event types other
            // than Progress and Complete.
            if (args is CheckForSourcesEventArgs == false)
            {
                return;
            }

            CheckForSourcesEventArgs cfsea;
            if (((CheckForSourcesEventArgs)args)._checkForSourcesEventType == CheckForSourcesEventArgs.CheckForSourcesEventType.Progress)
            {
                cfsea = (CheckForSourcesEventArgs)args;
                // Caps device progress at 99 so that 100 is reported only once the session is set
                // up or the failure is handled. For example, a reported 100 is shown as 99.
                if (cfsea._progress > 99) cfsea._progress = 99;
                FireProgress(cfsea._progress);
            }
            else if (((CheckForSourcesEventArgs)args)._checkForSourcesEventType == CheckForSourcesEventArgs.CheckForSourcesEventType.Complete)
            {
                // Detaches the handler so a later search on the same device does not call this
                // controller again. Removal works because delegates with the same target and
                // method compare equal.
                mDevice.CheckForSourcesEvent -= new CheckForSourcesEventHandler(CheckForImagesEvent);
                CheckDeviceRestore();
                int numSources = mDevice.NumberOfSources;
                if (numSources > 0)
                {
                    try
                    {
                        // When the State flag converts to true, no input source collection is
                        // built. Only the session's current capture device is recorded before
                        // progress reaches 100.
                        if (State.Contains("CheckForImages.CreateSession.Skip") && Convert.ToBoolean(State["CheckForImages.CreateSession.Skip"]))
                        {
                            // Must update the session by hand when skip is set
                            ISession oSession = SessionManager.Instance.GetTaskSession(State.TaskId);
                            Hashtable stateTable = (Hashtable)oSession.GetBusinessObject("session-state");
                            stateTable["current-capture-device"] = mCurrentdevicename;
                            FireProgress(100);
                        }
                        else
                        {
                            // Create the Input Source Collection with the images
                            SetupSession();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building the session is logged and turned into the
                        // normal no-images failure path.
                        mLog.LogErr("CheckForImagesEvent - exception from SetupSession.{0}{1}", Environment.NewLine, ex);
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
        /// Sets up the current session for having images.  Does the final initialization
        /// of these images in the session, before navigation begins.
        /// </summary>
        protected virtual void SetupSession()
        {
            ISession oSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            MIKE mike = oSession.GetBusinessObject("mike") as MIKE;

            Hashtable stateTable = (Hashtable)oSession.GetBusinessObject("session-state");

            // This is the collection name before the update. It is read here but not used later in
            // the method.
            string isc = (string)stateTable["current-input-source-collection"];
            stateTable["first-device"] = mCurrentdevicename;
            string sourceCollectionString = Cfg.GetString("InputSource", "SourceCollectionString", "source-collection");
            string numToUse = "0";
            string[] iscs = mike.EnumInputSourceCollections();
            if (iscs != null)
                numToUse = iscs.Length.ToString();

            // The new collection is numbered by the count of existing collections. For example,
            // with the default "source-collection" and two existing collections the name is
            // "source-collection2". With null from EnumInputSourceCollections it ends in "0".
            string currentISC = sourceCollectionString + numToUse;
            stateTable["current-input-source-collection"] = currentISC;
            stateTable["archive-input-source-collection"] = currentISC;
            stateTable["current-capture-device"] = mCurrentdevicename;
            stateTable["last-selected-capture-device"] = mCurrentdevicename;
            // The removable-media flag is taken from the device manager's instance for the
            // recorded name, not from mDevice itself.
            object dev = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(mCurrentdevicename);
            if (dev is IRemovableMedia)
            {
                stateTable["removable-media-used"] = "true";
            }
            else
            {
                stateTable["removable-media-used"] = "false";
            }
            // Maintain Image Source Capabilities
            bool maintainImptSrcCap = true;
            try
            {
                // Override default "true"
                if (State.Contains("MaintainImageSource"))
                {
                    // Any value other than "true", ignoring case, turns off image source
                    // capabilities. If the key is missing, the default stays true.
                    maintainImptSrcCap = ((string)State["MaintainImageSource"]).ToLower().Equals("true");
                }

                mike.CreateInputSourceCollection(currentISC, maintainImptSrcCap, true, (IDevice)mDevice);
                mLog.LogInfo("New input source collection batchapp was created");
            }
            catch (Exception ex)
            {
                // A failure to create the collection is only logged. Sources are still read and
                // added under currentISC below.
                mLog.LogErr("Exception creating new input source collection batchapp exception message = " + ex.Message);
            }
            int num = mDevice.NumberOfSources;
            Velneto.RetailPlatform.Input.ISource[] sources = new Velneto.RetailPlatform.Input.ISource[num];
            for (int i = 0; i < num; i++)
            {
                // Every source index from 0 to NumberOfSources - 1 is read from the device and
                // passed to the MIKE object in one AddSources call.
                sources[i] = ((IFileCaptureDevice)mDevice).GetSource(i);
            }
            mike.AddSources(sources, currentISC, (string)State["application-name"]);
            FireProgress(100);
        }
        /// <summary>
        /// FoundDeviceButNoImages
        /// </summary>
        protected bool FoundDeviceButNoImages
        {
            // Returns true when a usable device was found but may have had no images. The IPR
            // subclass uses it to pick its failure key.
            get { return mFoundNonEmptyDevices; }
        }

        protected void RaiseOnProgressFailure(ProgressFailureArgs args)
        {
            if (OnProgressFailure != null)
            {
                // Calls each subscriber on its own so an exception in one handler is logged and
                // does not stop the others.
                foreach (Delegate handler in OnProgressFailure.GetInvocationList())
                {
                    ProgressFailureHandler callback = (ProgressFailureHandler)handler;
                    try
                    {
                        callback(this, args);
                    }
                    catch (Exception ex)
                    {
                        mLog.LogWarn("ControllerCheckForImages.RaiseOnProgressFailure subscriber threw an exception.{0}{1}",
                            Environment.NewLine, ex);
                    }
                }
            }
        }
    }
}
