/*
 * Watches the capture devices listed by the device manager on background threads and raises events
 * when media appears, when it is removed, or when story share folders are found.
 * StartMediaDetection filters the capture devices by the exclude and include lists and hooks the
 * Bluetooth file watchers. It then polls every 500 ms until a PTP device reports a tethered camera
 * or a drive of a removable file capture device exists, clears m_continueFlag, and raises
 * MediaDetectedEvent and MediaDetectedCaptureEvent on the thread pool. StartNoMediaDetection uses
 * the same m_continueFlag. It polls the drive list that GetinputDrives writes into m_stDrives and
 * raises NoMediaDetectedEvent once none of those drives can be opened. Story share detection runs
 * under its own flag, scanning each drive's MMSS folder for DESCRIPT.SSE files and passing the
 * parsed stories to StoryShareEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Threading;


namespace Velneto.RetailPlatform.MediaDetectionDevice
{
	/// <summary>
	///  This class periodically scans for wireless images ready to be read and printed. It uses a FileSystemWatcher class in software 
	///  but hardware drivers can be added to find wireless images.
	/// </summary>
	public class MediaDetectionDevice : Velneto.RetailPlatform.Device.DeviceBase, Velneto.RetailPlatform.Device.IMediaDetectEvents, Velneto.RetailPlatform.Device.IMediaDetectionDevice
	{
		#region Members

        /// <summary>
        /// Runs MediaProgressThread; that method sets this field back to null when its loop ends
        /// normally, so null can mean either "never started" or "finished".
        /// </summary>
        private Thread m_MediaDetectionThread;
        /// <summary>
        /// Runs NoMediaProgressThread, which also clears this field when its loop ends.
        /// </summary>
        private Thread m_NoMediaDetectionThread;
        /// <summary>
        /// Runs StoryShareProgressThread under m_continueStoryShare, independently of the media and
        /// no-media threads.
        /// </summary>
        private Thread m_StoryShareDetectionThread;

        /// <summary>
        /// Shared run flag for both the media and the no-media loops. The start methods set it; the
        /// stop methods, OnChanged and the loops themselves clear it on detection, and each loop
        /// exits at its next check.
        /// </summary>
        private bool m_continueFlag = false;

        /// <summary>
        /// Device names parsed from the comma-separated exclude string; null means nothing is
        /// excluded.
        /// </summary>
        private string[] m_excludeDeviceFilter;
        /// <summary>
        /// Device names parsed from the comma-separated include string; null means every device not
        /// excluded is kept.
        /// </summary>
        private string[] m_includeDeviceFilter;

        // for story share
        private bool m_continueStoryShare = false;
        /// <summary>
        /// Watches the Bluetooth device's input folder for created files; it is configured and
        /// enabled by LookForWirelessImages and its handler is removed by
        /// DisconnectFromWirelessImageDetection.
        /// </summary>
        private System.IO.FileSystemWatcher mBtWatcher;
        /// <summary>
        /// Second watcher that LookForWirelessImages points at a scratch folder, reporting only
        /// files named ss1.tmp to OnChanged.
        /// </summary>
        private System.IO.FileSystemWatcher mBtBPPWatcher;
        /// <summary>
        /// Created on first use in LookForStoryShare and reused for every DESCRIPT.SSE file after
        /// that.
        /// </summary>
        private Velneto.RetailPlatform.Input.Grouping.StoryShareParser m_StoryShareReader;

        /// <summary>
        /// Replaced by a new list on each LookForStoryShare call; holds one ordered file list per
        /// story that parsed successfully.
        /// </summary>
        private ArrayList m_StoryShareStories;
        /// <summary>
        /// Drive roots such as "E:\\" filled by GetinputDrives; only the first stDriveINdex entries
        /// belong to the latest call, and older entries past that count are left in place but not
        /// read.
        /// </summary>
        private string[] m_stDrives = new string[DRIVE_SIZE];
        private const int DRIVE_SIZE = 20;
        /// <summary>
        /// Number of valid entries in m_stDrives, reset to zero at the start of each GetinputDrives
        /// call.
        /// </summary>
        private int stDriveINdex = 0;

        /// <summary>
        /// Pause between polling passes in the media, no-media and story share loops.
        /// </summary>
        private int THREAD_SLEEP_TIME_IN_MS = 500;
        /// <summary>
        /// With the 500 ms sleep, the no-media loop gives up after more than 60 consecutive passes
        /// without a NoMediaDetectedEvent listener while media is still present.
        /// </summary>
        private int MAX_TIME_WITH_NO_LISTENERS_IN_MS = 30000;
        /// <summary>
        /// Name of the device that triggered the last detection; passed to
        /// MediaDetectedCaptureEvent when the thread-pool work item runs.
        /// </summary>
        private string _detectedCaptureDevice = "";

		private Velneto.RetailPlatform.Logging.LoggingHelper	m_EventLogger;
		#endregion

		#region Events

		/// <summary>
		/// Raised with no arguments on the thread pool when media is found, either by the polling
		/// loop or by a watched file in OnChanged.
		/// </summary>
		public event Velneto.RetailPlatform.Device.MediaDetectedEventHandler MediaDetectedEvent;
        /// <summary>
        /// Raised right after MediaDetectedEvent in the same work item, carrying the detecting
        /// device's name.
        /// </summary>
        public event Velneto.RetailPlatform.Device.MediaDetectedCaptureEventHandler MediaDetectedCaptureEvent;
        /// <summary>
        /// Raised synchronously on the no-media thread once the listed drives are gone.
        /// </summary>
        public event Velneto.RetailPlatform.Device.NoMediaDetectedEventHandler NoMediaDetectedEvent;
        /// <summary>
        /// Raised on the story share thread with the list returned by GetStoryShareStories.
        /// </summary>
        public event Velneto.RetailPlatform.Device.StoryShareEventHandler StoryShareEvent;
        /// <summary>
        /// Raised on the thread pool only for the tethered PTP path of the media loop, in addition
        /// to MediaDetectedEvent.
        /// </summary>
        public event Velneto.RetailPlatform.Device.MediaDetectedEventHandler PTPDetectedEvent;

		#endregion

		#region Constructor
		
		/// <summary>
		/// Create a new instance of the MediaDetectionDevice
		/// </summary>
		public MediaDetectionDevice()
		{
            // Both watchers are created once here and reconfigured later; they raise nothing until
            // LookForWirelessImages sets EnableRaisingEvents.
            mBtWatcher = new FileSystemWatcher();
            mBtBPPWatcher = new FileSystemWatcher();
			m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("MediaDetectionDevice");
		}
		#endregion

		#region Protected function

		/// <summary>
		/// Initializes the Media Detection Device object.
		/// </summary>
		protected override bool DoInitObject()
		{
			//Assign  the unique name for the device.
			_deviceName = "MEDIADETECTIONDEVICE";

			// Nothing here can fail, so object initialisation always reports success.
			return true;
		}

		/// <summary>
		/// Initializes the Media Detection Device itself.
		/// </summary>
		protected override bool DoInitDevice()
		{
			//Assume healthy until something happens.
			_deviceHealthy = true;
			// Nothing in this class sets the device unhealthy later, so initialisation always
			// succeeds.
			_errorCode = Velneto.RetailPlatform.Device.DeviceStatusCode.OK;

			return true;
		}

        /// <summary>
        /// Resets the Input Device
        /// </summary>
        public override void ResetDevice()
        {
            // Any exception from starting the thread or from the base reset is logged through the
            // inherited _eventLogger and not rethrown.
            try
            {
                // start the story share detection
                if (this.StoryShareEvent != null)
                {
                    // Story share scanning is started only when someone already listens for
                    // StoryShareEvent; a listener added after the reset needs an explicit
                    // StartStoryShareDetection call.
                    this.StartStoryShareDetection();
                }

                base.ResetDevice();
            }
            catch (Exception ex)
            {
                _eventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, Velneto.RetailPlatform.Logging.EventCategory.DeviceStatus,
																		"Exception caght reseting device"+ex.ToString());

            }

        }
		#endregion

		#region Public Methods
		/// <summary>
		/// Starts the checking for media.
		/// </summary>
        public void StartMediaDetection()
        {
            // Passing null for both filters scans every capture device.
            StartMediaDetection(null, null);
        }


        public void StartMediaDetection(string excludeDeviceFilter)
        {
            // Only the exclude list is applied; every device not named in it is scanned.
            StartMediaDetection(excludeDeviceFilter, null);
        }

        /// <summary>
        /// Both filters are comma-separated device names compared exactly and case-sensitively with
        /// no trimming. For example, "A, B" excludes "A" and " B" but not "B". An empty string is
        /// treated like null.
        /// </summary>
        public void StartMediaDetection(string excludeDeviceFilter, string includeDeviceFilter)
        {
            // Only kick off the detection thread if it's not already running
            if (!m_continueFlag)
            {
                // The flag is raised before the thread starts, so the loop in MediaProgressThread
                // sees it set on its first check.
                m_continueFlag = true;

                // Break up the excludeDeviceFilter (CSV) string to a string array
                if (excludeDeviceFilter != null && excludeDeviceFilter.Length > 0)
                {
                    m_excludeDeviceFilter = excludeDeviceFilter.Split(',');
                }
                else
                {
                    m_excludeDeviceFilter = null;
                }

                // Break up the includeDeviceFilter (CSV) string to a string array
                if (includeDeviceFilter != null && includeDeviceFilter.Length > 0)
                {
                    m_includeDeviceFilter = includeDeviceFilter.Split(',');
                }
                else
                {
                    m_includeDeviceFilter = null;
                }

                m_MediaDetectionThread = null;
                
                // MediaProgressThread reads the two filter fields assigned above, so they must be
                // set before Start.
                ThreadStart threadStart = new ThreadStart(MediaProgressThread);

                m_MediaDetectionThread = new Thread(threadStart);

                m_MediaDetectionThread.Name = "MediaDetectionThread";
                m_MediaDetectionThread.Priority = ThreadPriority.Normal;
                m_MediaDetectionThread.Start();
            }
            else
            {
                // While the thread runs, the new filter arguments are ignored and the earlier ones
                // stay in effect.
                this.m_EventLogger.LogErr("MediaDetection.StartMediaDetection() - StartMediaDetection() called while media detection thread already running");
 
            }
		}

        /// <summary>
        /// Starts the checking for no media - or media removed.
        /// </summary>
        public void StartNoMediaDetection()
        {
            // check to see if we've got the media thread going, if so kill it
            if (m_continueFlag && (null != m_MediaDetectionThread))
            {
                // yes, we're already running the media detection thread... shut it down
                if (m_MediaDetectionThread.IsAlive)
                {
                    // A running media search is ended with Abort rather than by clearing the flag,
                    // so the switch to removal monitoring takes effect immediately.
                    this.m_EventLogger.LogErr("MediaDetection.StartNoMediaDetection() called while MediaDetection thread already running; stopping thread");
                    m_MediaDetectionThread.Abort();
                    m_MediaDetectionThread = null;
                    // Clearing the shared flag here lets the block below start the no-media
                    // thread.
                    m_continueFlag = false;
                }
                else if (m_NoMediaDetectionThread.IsAlive)
                {
                    // The flag is still set in this case, so the block below is skipped and the
                    // existing thread keeps running.
                    this.m_EventLogger.LogErr("MediaDetection.StartNoMediaDetection() called redundantly while NoMediaDetection thread already running; continuing...");
 
                }

            }

            // Reached with the flag clear either on a fresh start or after the media thread was
            // aborted above.
            if (!m_continueFlag)
            {
                m_continueFlag = true;

                // Same start order as the media thread: flag first, then thread, so
                // NoMediaProgressThread enters its loop.
                m_NoMediaDetectionThread = null;
                ThreadStart threadStart = new ThreadStart(NoMediaProgressThread);

                m_NoMediaDetectionThread = new Thread(threadStart);

                m_NoMediaDetectionThread.Name = "NoMediaDetectionThread";
                m_NoMediaDetectionThread.Priority = ThreadPriority.Normal;
                m_NoMediaDetectionThread.Start();
            }


        }

		/// <summary>
		/// Stops the periodic scanning for media.
		/// </summary>
		public void StopMediaDetection()
		{
			// Clearing the shared flag also stops a running no-media loop.
			m_continueFlag = false;

			//Wait for the current waits in the thread to complete.
			try
			{
				// Blocks until the media thread finishes its current sleep and pass. If the field
				// is null, because detection never started or the thread already cleared it on
				// exit, the resulting exception is swallowed.
				m_MediaDetectionThread.Join();
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Stops the media removal monitoring.
        /// </summary>
        public void StopNoMediaDetection()
        {
            // Only clears the shared flag and returns without waiting; the loop exits after its
            // current sleep, and a running media loop stops too.
            m_continueFlag = false;

        }

        /// <summary>
        /// Starts the background scan for story share folders; a second call while it runs only
        /// logs an error.
        /// </summary>
        public void StartStoryShareDetection()
        {
            // only start new thread if not already running.
            if (!m_continueStoryShare)
            {
                m_StoryShareDetectionThread = null;
                ThreadStart threadStart = new ThreadStart(StoryShareProgressThread);
                // Set before the thread starts so the loop in StoryShareProgressThread runs; it is
                // cleared by StopStoryShareDetection or when stories are reported.
                m_continueStoryShare = true;

                m_StoryShareDetectionThread = new Thread(threadStart);
                m_StoryShareDetectionThread.Name = "StoryShareDetectionThread";
                m_StoryShareDetectionThread.Priority = ThreadPriority.Normal;
                m_StoryShareDetectionThread.Start();
            }
            else
            {
                this.m_EventLogger.LogErr("MediaDetection.StartStoryShareDetection() - StartStoryShareDetection() called while storyshare detection thread already running");

            }

        }

        /// <summary>
        /// Does not wait; the thread may still finish its current pass over the drives and raise
        /// StoryShareEvent once more.
        /// </summary>
        public void StopStoryShareDetection()
        {

            // The story share loop reads this flag only at the top of each pass, after its initial
            // 8-second wait.
            m_continueStoryShare = false;
        }


        /// <summary>
        /// Returns the list built by the most recent LookForStoryShare call, or null if no scan has
        /// run yet.
        /// </summary>
        public ArrayList GetStoryShareStories()
        {
            return m_StoryShareStories;
        }
		#endregion

		#region Private Methods

        /// <summary>
        /// Returns true when deviceName equals one of the filter entries exactly; a null filter
        /// matches nothing.
        /// </summary>
        private bool DeviceIsInFilter(string deviceName, string[] deviceFilter)
        {
            bool deviceIsInFilter = false;

            if (deviceFilter != null)
            {
                // The loop stops at the first match because the condition also tests
                // deviceIsInFilter.
                for (int i = 0; i < deviceFilter.Length && !deviceIsInFilter; i++)
                {
                    if (deviceFilter[i].Equals(deviceName))
                    {
                        deviceIsInFilter = true;
                    }
                }
            }

            return deviceIsInFilter;
        }

        /// <summary>
        /// Rebuilds m_stDrives and stDriveINdex from the drive letters of the removable file
        /// capture devices that are present. Tethered and Bluetooth devices are skipped, and so are
        /// thumb drives that do not report a valid USB mass-storage device. The exclude and include
        /// filters are not applied here.
        /// </summary>
        private void GetinputDrives()
        {
            // Uses the cookie-scoped device manager instance to list every registered capture
            // device.
            Velneto.RetailPlatform.Device.IDevice[] mDevices = DeviceManager.DeviceManager.Instance3(this.DeviceManagerCookie).GetDevices(typeof(Velneto.RetailPlatform.Device.ICaptureDevice));

            // Copies the untyped result into an ICaptureDevice array so each element can be tested
            // against the capture interfaces below.
            Velneto.RetailPlatform.Device.ICaptureDevice[] devices = (Velneto.RetailPlatform.Device.ICaptureDevice[])Array.CreateInstance(typeof(Velneto.RetailPlatform.Device.ICaptureDevice), mDevices.Length);
            Array.Copy(mDevices, devices, devices.Length);
            // Resetting the count first means callers see only the drives found by this call.
            stDriveINdex = 0;

 

            for (int i = 0; i < devices.Length; i++)
            {
                // An exception for one device is swallowed and the loop moves on. Drives already
                // added for that device stay counted.
                try
                {
                    Velneto.RetailPlatform.Device.IFileCaptureDevice d = devices[i] as Velneto.RetailPlatform.Device.IFileCaptureDevice;
                    if (null != d)
                    {
                        Velneto.RetailPlatform.Device.IRemovableMedia rm = devices[i] as Velneto.RetailPlatform.Device.IRemovableMedia;
                        if (null != rm)
                        {
                            // dont detect Tethered devices
                            Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice tethered = rm as Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice;
                            if (null != tethered)
                            {
                                // A tethered device has no drive to check and is handled through
                                // CheckForTetheredDevice elsewhere.
                                continue;
                            }

                            // dont detect bluetooth
                            if (!(d is Velneto.RetailPlatform.BluetoothCapture.IBluetoothCaptureDevice))
                            {
                                // for thumb drive capture devices, only check availability
                                Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice thumbdrive = d as Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice;
                                if (null != thumbdrive && thumbdrive.IsDeviceAvailable(false) != Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.VALID_USB_MSD_AVAILABLE)
                                {
                                    // A thumb drive that does not report VALID_USB_MSD_AVAILABLE
                                    // contributes no drives.
                                    continue;
                                }

                                string inputDrive = d.InputDrives;
                                if (null != inputDrive)
                                {
                                    char[] divider = new char[1] { ';' };
                                    // The count is at least the number of pieces, so no entries
                                    // are merged. For an empty string the count is zero and Split
                                    // returns an empty array, so no drive is added.
                                    string[] driveArray = inputDrive.Split(divider, inputDrive.Length * 2);

                                    for (int j = 0; j < driveArray.Length; j++)
                                    {
                                        // Empty pieces from ";;" or a trailing ";" are skipped.
                                        // For example, "E;F;" yields "E:\\" and "F:\\" with
                                        // stDriveINdex ending at 2.
                                        if ("" != driveArray[j])
                                        {
                                            m_stDrives[stDriveINdex] = driveArray[j];
                                            // Each entry becomes a drive root by appending ":\\"
                                            // to the letter, e.g. "E" becomes "E:\\".
                                            m_stDrives[stDriveINdex] += ":\\";
                                            stDriveINdex++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }


        }

        /// <summary>
        /// Hooks the wireless receive events of every wireless file capture device in the list. For
        /// a Bluetooth capture device that reports both an input drive and a file folder, it also
        /// points the two watchers at their folders. It returns true once such a Bluetooth device
        /// was configured, which tells MediaProgressThread to stop retrying.
        /// </summary>
        private bool LookForWirelessImages(Velneto.RetailPlatform.Device.ICaptureDevice[] mDevices)
        {
            bool foundWirelessDev = false;

            for(int i = 0; i < mDevices.Length; i++)
            {
                try
                {
                    Velneto.RetailPlatform.Device.IFileCaptureDevice wifiDev = mDevices[i] as Velneto.RetailPlatform.Device.IFileCaptureDevice;
                    if(null != wifiDev)
                    {
                        // the wifi device uses the event model. if similar details exist for other 
                        // wireless devices we need to associate the events as well.
                        if(wifiDev is Velneto.RetailPlatform.Device.IWirelessEvents)
                        {
                            Velneto.RetailPlatform.Device.IWirelessEvents ws = (Velneto.RetailPlatform.Device.IWirelessEvents)wifiDev;

                            // Removing the handlers before adding them keeps exactly one
                            // subscription per handler, even though this method can run on every
                            // polling pass.
                            ws.WirelessObjectReceiveRequest -= new Velneto.RetailPlatform.Device.WirelessObjectReceiveRequestHandler(ObjectReceiveRequest);
                            ws.WirelessObjectReceiveProgressUpdate -= new Velneto.RetailPlatform.Device.WirelessObjectReceiveProgressUpdateHandler(ObjectReceiveProgressUpdate);
                            ws.WirelessObjectReceiveComplete -= new Velneto.RetailPlatform.Device.WirelessObjectReceiveCompleteHandler(ObjectReceiveComplete);

                            ws.WirelessObjectReceiveRequest += new Velneto.RetailPlatform.Device.WirelessObjectReceiveRequestHandler(ObjectReceiveRequest);
                            ws.WirelessObjectReceiveProgressUpdate += new Velneto.RetailPlatform.Device.WirelessObjectReceiveProgressUpdateHandler(ObjectReceiveProgressUpdate);
                            ws.WirelessObjectReceiveComplete += new Velneto.RetailPlatform.Device.WirelessObjectReceiveCompleteHandler(ObjectReceiveComplete);
                        }


                        // The bPP Bluetooth drivers let us know when theres a packet available. The below code configs
                        // the remote file watchers.
                        Velneto.RetailPlatform.Device.IFileCaptureDevice d = wifiDev as Velneto.RetailPlatform.Device.IFileCaptureDevice;
                        if (d is Velneto.RetailPlatform.BluetoothCapture.IBluetoothCaptureDevice)
                        {
                            Velneto.RetailPlatform.Device.IFileCaptureDevice fileDevice = d;

                            // Get the path where the device will store the pictures
                            String inputDrive = fileDevice.InputDrives;
                            String fileFolder = fileDevice.FileFolders;

                            if (null != inputDrive && null != fileFolder)     // the driver is returning null strings correctly for Windows build.
                            {
                                // The path joins the drive, a colon and the folder. For example,
                                // drive "C" and folder "\\In" give "C:\\In".
                                String dirPath = inputDrive;
                                dirPath += ":";
                                dirPath += fileFolder;
                                if (null != dirPath)
                                {
                                    // Only a Bluetooth device with both strings set counts as
                                    // found; otherwise the caller tries again on the next pass.
                                    foundWirelessDev = true;

                                    // This is a remote watch to the PC.. AutoReceive
                                    mBtWatcher.Path = dirPath;
                                    mBtWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
                                    // An empty filter makes the watcher report files of any name;
                                    // OnChanged then checks the extension.
                                    mBtWatcher.Filter = "";
                                    // Only Created is handled, so OnChanged sees newly created
                                    // files and not changes to existing ones.
                                    mBtWatcher.Created += new FileSystemEventHandler(OnChanged);
                                    mBtWatcher.EnableRaisingEvents = true;

                                    // This is a remote watch to the device Scratch folder on EC 
                                    mBtBPPWatcher.Path = "E:\\Scratch";
                                    mBtBPPWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security;
                                    // This watcher reports only files named ss1.tmp, which
                                    // OnChanged accepts through its suffix check.
                                    mBtBPPWatcher.Filter = "ss1.tmp";
                                    mBtBPPWatcher.Created += new FileSystemEventHandler(OnChanged);
                                    mBtBPPWatcher.EnableRaisingEvents = true;
                                    
                                }

                            }

                        }
                    }
                }
                catch(Exception e)
                {
                    // The error is logged and the next device is still processed.
                    m_EventLogger.LogErr(e.Message);    
                }
            }

            return foundWirelessDev;
        }

        /// <summary>
        /// Runs on a file watcher thread, so it can fire at the same time as the polling loops.
        /// </summary>
        private void OnChanged(Object source, FileSystemEventArgs e)
        {
            // When the Media Detection threads are waiting for media or for no media we come into here
            // This will check to see if someone is interested in the MediaDetection Event, and watch for specific extensions.
            // once it finds the file we are interested in, it grabs the device represented in the file path. And then sends out the 
            // Media Detected event. 
            if(m_continueFlag && (null != MediaDetectedEvent))
            {
                // The extension test compares suffixes without a dot and ignores case. For
                // example, "IMG.JPG" matches "jpg", and so does any name ending in those letters.
                String filename = e.FullPath;
                if (filename.EndsWith("jpg", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("jpeg", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("bmp", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("tif", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("tiff", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("pcd", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("ss1.tmp", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("mpg", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("mpeg", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("wmv", true, CultureInfo.InvariantCulture)
                    || filename.EndsWith("mov", true, CultureInfo.InvariantCulture) )
                {
                    // mark the bluetooth device
                    Velneto.RetailPlatform.Device.IDevice[] mDevices = DeviceManager.DeviceManager.Instance3(this.DeviceManagerCookie).GetDevices(typeof(Velneto.RetailPlatform.Device.ICaptureDevice));

                    Velneto.RetailPlatform.Device.ICaptureDevice[] btDevices = (Velneto.RetailPlatform.Device.ICaptureDevice[])Array.CreateInstance(typeof(Velneto.RetailPlatform.Device.ICaptureDevice), mDevices.Length);
                    Array.Copy(mDevices, btDevices, btDevices.Length);

                    for (int i = 0; i < btDevices.Length; i++)
                    {
                        try
                        {
                            Velneto.RetailPlatform.BluetoothCapture.IBluetoothCaptureDevice btDevice = btDevices[i] as Velneto.RetailPlatform.BluetoothCapture.IBluetoothCaptureDevice;
                            if (null != btDevice)
                            {
                                DeviceManager.DeviceManager.CurrentCaptureDevice = ((Velneto.RetailPlatform.Device.IDevice)btDevice).DeviceName;
                                this._detectedCaptureDevice = ((Velneto.RetailPlatform.Device.IDevice)btDevice).DeviceName;
                            }
                        }
                        catch (Exception) { }
                    }
                    try
                    {
                        // Only queues the work item, so the watcher thread is not held up by
                        // listeners.
                        SendMediaDetectedEvent();
                    }
                    catch(Exception)
                    {
                        m_EventLogger.LogInfo("MediaDetection.OnChanged() - MediaDetectedEvent() was called and it threw an exception");
 
                    }

                    // Clearing the shared flag ends whichever polling loop is running at its next
                    // check, and makes later watcher callbacks return at the first test.
                    m_continueFlag = false;
                }
            }

        }
        /// <summary>
        /// Undoes the event hookups made by LookForWirelessImages; it looks up the wireless device
        /// by the name "BLUETOOTHCAPTURE" rather than reusing the list the loop scanned.
        /// </summary>
        private void DisconnectFromWirelessImageDetection()
        {
            // The WatcherCall backs should be stopped by now since m_continueFlag will be false

            // need to remove events from the remote file watchers.
            try
            {
                mBtWatcher.Created -= new FileSystemEventHandler(OnChanged);
                // Each -= removes one matching subscription; exceptions here are ignored so a
                // missing device does not stop the cleanup.
                mBtBPPWatcher.Created -= new FileSystemEventHandler(OnChanged);

                Velneto.RetailPlatform.Device.IWirelessEvents ws = ((DeviceManager.DeviceManager.Instance3(this.DeviceManagerCookie).GetDevice("BLUETOOTHCAPTURE"))) as Velneto.RetailPlatform.Device.IWirelessEvents;
                if (null != ws)
                {
                    ws.WirelessObjectReceiveRequest -= new Velneto.RetailPlatform.Device.WirelessObjectReceiveRequestHandler(ObjectReceiveRequest);
                    ws.WirelessObjectReceiveProgressUpdate -= new Velneto.RetailPlatform.Device.WirelessObjectReceiveProgressUpdateHandler(ObjectReceiveProgressUpdate);
                    ws.WirelessObjectReceiveComplete -= new Velneto.RetailPlatform.Device.WirelessObjectReceiveCompleteHandler(ObjectReceiveComplete);
                }
            }
            catch (Exception)
            {
            }
        }

        private void MediaProgressThread()
        {
            // This thread is used to determine when media is available, it looks at the input drives and also
            // check the Image service for wireless sources. Once it finds an image, or a video, or a story share, it
            // sends out a media detected event to any subscribed listeners.
            try
            {
                // Clearing both names first means a device from an earlier detection is not
                // reported again.
                DeviceManager.DeviceManager.CurrentCaptureDevice = "";
                this._detectedCaptureDevice = "";

                Velneto.RetailPlatform.Device.IDevice[] devs = (DeviceManager.DeviceManager.Instance3(this.DeviceManagerCookie).GetDevices(typeof(Velneto.RetailPlatform.Device.ICaptureDevice)));
                List<Velneto.RetailPlatform.Device.IDevice> mDeviceList = new List<Velneto.RetailPlatform.Device.IDevice>();

                for (int i = 0; i < devs.Length; i++)
                {
                    // Step one keeps the devices not named in the exclude list.
                    if (!DeviceIsInFilter(devs[i].DeviceName, m_excludeDeviceFilter))
                    {
                        mDeviceList.Add(devs[i]);
                    }
                }

                // Get the devices that are only in the include filter list.
                List<Velneto.RetailPlatform.Device.IDevice> filteredDeviceList = new List<Velneto.RetailPlatform.Device.IDevice>();
                for (int f = 0; f < mDeviceList.Count; f++)
                {
                    // Step two keeps, from those survivors, only the names in the include list, or
                    // all of them when there is no include list. For example, devices A, B and C
                    // with exclude "B" and include "A,B" leave only A.
                    if (null == m_includeDeviceFilter || DeviceIsInFilter(mDeviceList[f].DeviceName, m_includeDeviceFilter))
                    {
                        filteredDeviceList.Add(mDeviceList[f]);
                    }
                }


                Velneto.RetailPlatform.Device.ICaptureDevice[] devices = new Velneto.RetailPlatform.Device.ICaptureDevice[filteredDeviceList.Count];
                Array.Copy(filteredDeviceList.ToArray(), devices, devices.Length);

                // The Bluetooth watchers are set up before the first poll so files arriving
                // meanwhile reach OnChanged.
                bool checkedForBTCaptureDev = LookForWirelessImages(devices);

                while (m_continueFlag)   //while keep looping
                {
                    //Sleep between each device check.
                    Thread.Sleep(THREAD_SLEEP_TIME_IN_MS);
						
                    // The wireless setup is retried on each pass until a Bluetooth device reports
                    // its paths.
                    if (!checkedForBTCaptureDev)
                    {
                        checkedForBTCaptureDev = LookForWirelessImages(devices);
                    }

                    for(int i = 0; i < devices.Length; i++)
                    {
                        try
                        {
                            Velneto.RetailPlatform.Device.IFileCaptureDevice d = devices[i] as Velneto.RetailPlatform.Device.IFileCaptureDevice;
                            if (null != d)
                            {
                                Velneto.RetailPlatform.Device.IRemovableMedia rm = devices[i] as Velneto.RetailPlatform.Device.IRemovableMedia;
                                if (null != rm)
                                {
                                    // Don't treat Bluetooth as a removable capture device
                                    if (!(d is Velneto.RetailPlatform.BluetoothCapture.IBluetoothCaptureDevice))
                                    {

                                        // The name test ignores case, so any device name
                                        // containing "ptp" in any casing takes the tethered path.
                                        if (((Velneto.RetailPlatform.Device.IDevice)d).DeviceName.ToLower().Contains("ptp"))
                                        {
                                            Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice tetheredDevice = devices[i] as Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice;
                                            if (null != tetheredDevice)
                                            {
                                                
                                                // A PTP device counts as media only while it reports
                                                // a tethered camera.
                                                if (tetheredDevice.CheckForTetheredDevice)
                                                {
                                                    // Each condition also tests m_continueFlag, so
                                                    // nothing fires if OnChanged or an earlier device
                                                    // already cleared it during this pass.
                                                    if (((null != MediaDetectedEvent) && (m_continueFlag ))
                                                        || ((null != MediaDetectedCaptureEvent) && (m_continueFlag))
                                                        || ((null != PTPDetectedEvent) && (m_continueFlag))
                                                         )
                                                    {
                                                        DeviceManager.DeviceManager.CurrentCaptureDevice = ((Velneto.RetailPlatform.Device.IDevice)d).DeviceName;
                                                        this._detectedCaptureDevice = ((Velneto.RetailPlatform.Device.IDevice)d).DeviceName;

                                                        // The flag is cleared before the events are queued,
                                                        // so this loop exits after the current pass.
                                                        m_continueFlag = false;
                                                        m_EventLogger.LogInfo("MediaDetection.ThreadProgressMethod() - About to call MediaDetectedEvent, Media found on drive: " + this._detectedCaptureDevice);
                                                        SendMediaDetectedEvent();
                                                        // The PTP device raises PTPDetectedEvent as well as
                                                        // the regular media events.
                                                        SendPTPDetectedEvent();

                                                        m_EventLogger.LogInfo("MediaDetection.ThreadProgressMethod() - just called MediaDetectedEvent");

                                                        // Leaves the device loop at once; the while test
                                                        // then ends the thread.
                                                        break;
                                                    }

                                                }
                                                else
                                                {
                                                    // Moves on to the next device without checking
                                                    // drives, since an untethered PTP device has none to
                                                    // look at.
                                                    continue;

                                                }
                                            }
                                        }
                                        else
                                        {
                                            Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice thumbdrive = d as Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice;
                                            if (null != thumbdrive && thumbdrive.IsDeviceAvailable(false) != Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.VALID_USB_MSD_AVAILABLE)
                                            {
                                                // A thumb drive without a valid mass-storage device
                                                // is skipped, as in GetinputDrives.
                                                continue;
                                            }
                                        }

                                        FileSystemWatcher fileWatchPart = null;

                                        String inputDrive = d.InputDrives;
                                        if (null != inputDrive ) 
                                        {
                                            char[] divider = new char[1] { ';' };
                                            // Same split as in GetinputDrives: the count never
                                            // merges entries, and an empty string yields no
                                            // pieces.
                                            string[] driveArray = inputDrive.Split(divider, inputDrive.Length * 2);

                                            for (int di = 0; di < driveArray.Length; di++)
                                            {
                                                try
                                                {
                                                    if ("" != driveArray[di])
                                                    {
                                                        string partDrive = driveArray[di];
                                                        // An entry that does not start with a directory
                                                        // separator is taken as a drive letter and given
                                                        // ":\\". For example, "F" becomes "F:\\", while an
                                                        // entry starting with a separator is used as it is.
                                                        if (partDrive[0].CompareTo(System.IO.Path.DirectorySeparatorChar) != 0)
                                                        {
                                                            partDrive += ":" + System.IO.Path.DirectorySeparatorChar;
                                                        }

                                                        // Directory.Exists is the actual presence test; the
                                                        // root "A:\\" is never reported.
                                                        if (null != partDrive && "" != partDrive && Directory.Exists(partDrive) && (partDrive.CompareTo("A:"+ System.IO.Path.DirectorySeparatorChar) != 0))   // (floppy)
                                                        {
                                                            // The watcher is only given the path and is disposed
                                                            // in the finally block; it never raises events.
                                                            fileWatchPart = new FileSystemWatcher();
                                                            fileWatchPart.Path = partDrive;

                                                            // dont send multiple events, thread is swallowing them - (possibly to aggressive threagin issues)
                                                            if ( ((null != MediaDetectedEvent) && (m_continueFlag))
                                                                || ((null != MediaDetectedCaptureEvent) && (m_continueFlag)) )
                                                            {
                                                                // Reached only when a listener exists; without one
                                                                // the drive is seen but nothing is raised, and
                                                                // polling continues.
                                                                DeviceManager.DeviceManager.CurrentCaptureDevice = ((Velneto.RetailPlatform.Device.IDevice)d).DeviceName;
                                                                this._detectedCaptureDevice = ((Velneto.RetailPlatform.Device.IDevice)d).DeviceName;

                                                                m_continueFlag = false;
                                                                m_EventLogger.LogInfo("MediaDetection.ThreadProgressMethod() - About to call MediaDetectedEvent, Media found on drive: " + partDrive);
                                                                SendMediaDetectedEvent();

                                                                m_EventLogger.LogInfo("MediaDetection.ThreadProgressMethod() - just called MediaDetectedEvent");
                                                                // Leaves only this drive loop. Later devices are
                                                                // still visited in this pass, but with the flag
                                                                // cleared none of them can raise another event.
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception) 
                                                {
                                                }
                                                finally
                                                {
                                                    if (null != fileWatchPart)
                                                    {
                                                        fileWatchPart.Dispose();
                                                        fileWatchPart = null;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }

                            }

                        }
                        catch(Exception)
                        {
                        }
                    }
                }

                // Reached once the loop ends normally; the watcher and wireless handlers are
                // detached before the thread clears its own field.
                DisconnectFromWirelessImageDetection();
                m_MediaDetectionThread = null;
            }
            catch (Exception ex)
            {
                // Any exception outside the per-device handlers ends the thread with only a log
                // entry, skipping the disconnect and the field reset above.
                if (null != this.m_EventLogger)
                    this.m_EventLogger.LogErr("BACKGROUND THREAD - MediaProgressThread - Exception Thrown: ", Environment.NewLine, ex);
            }
        }

        /// <summary>
        /// Monitors for no media.
        /// </summary>
        private void NoMediaProgressThread()
        {
            // This thread is used to determine when media is removed, it looks at the input drives and also
            // check the Image service for wireless sources. Once it cant find any, and no longer sees them, it
            // send out a NoMediaDetected Event to any listeners

            try
            {

                // 1/23/2013 - added detect USB tethered to ignore when PTP is connected
                bool bIsUSBTeathered = false;
                // The PTP device is looked up by name once, before the loop. If it is missing or
                // of another type, the exception is swallowed and the drive check runs on every
                // pass.
                Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice tetheredDevice = null;

                try
                {
                    tetheredDevice = (Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice)DeviceManager.DeviceManager.Instance.GetDevice("PTPDEVICE");
                    bIsUSBTeathered = tetheredDevice.CheckForTetheredDevice;
                }
                catch { }
                

                FileSystemWatcher fileWatchPart = null;
                int iNoMediaDrives = 0;

                // The flag can also be cleared from outside, through StopNoMediaDetection or
                // OnChanged, which ends this loop at the next check.
                while (m_continueFlag)
                {

                    //Sleep between each device check.
                    Thread.Sleep(THREAD_SLEEP_TIME_IN_MS);

                                // 1/23/2013 - added detect USB tethered to ignore when PTP is connected
                                bool bCheckForMedia = false;

                                // If a camera was tethered at start, drive checks stay suspended
                                // until CheckForTetheredDevice turns false. If none was tethered
                                // at start, the check runs on every pass.
                                if((bIsUSBTeathered == false) || 
                                    (bIsUSBTeathered == true) && (tetheredDevice.CheckForTetheredDevice == false))
                                {
                                    bCheckForMedia = true;
                                }
                            
                                // 1/23/2013 - added detect USB tethered to ignore when PTP is connected
                                if (bCheckForMedia)
                                {
                                        // Refreshes m_stDrives each pass so newly removed or
                                        // inserted drives are reflected.
                                        GetinputDrives();

                                        int err = 0;
                                        for (int i = 0; i < stDriveINdex; i++)
                                        {
                                            try
                                            {
                                                if (null != m_stDrives[i] && "" != m_stDrives[i])
                                                {
                                                    // Setting Path on a FileSystemWatcher throws when
                                                    // the directory does not exist. That exception is
                                                    // counted in err, so err ends as the number of
                                                    // listed drives that are gone.
                                                    fileWatchPart = new FileSystemWatcher();
                                                    fileWatchPart.Path = m_stDrives[i];
                                                }

                                            }
                                            catch (Exception)
                                            {
                                                err++;
                                            }
                                            finally
                                            {
                                                if (null != fileWatchPart)
                                                {
                                                    fileWatchPart.Dispose();
                                                    fileWatchPart = null;
                                                }
                                            }
                                        }

                                        //Special case for the device doesnt any read/write drives. 
                                        if (err != stDriveINdex)
                                        {

                                            // At least one listed drive still exists here. For
                                            // example, with 3 drives of which 2 fail, err 2
                                            // differs from 3 and media is still present. With zero
                                            // drives, err 0 equals stDriveINdex 0, so that case is
                                            // treated as removal.
                                            bCheckForMedia = false;

                                            if (null == NoMediaDetectedEvent)
                                            {
                                                // Counts consecutive passes where media is still
                                                // present but nobody listens for removal.
                                                iNoMediaDrives++;
                                            }
                                            else
                                            {
                                                // A registered listener resets the count, so the
                                                // timeout needs 61 unbroken passes without one.
                                                iNoMediaDrives = 0;
                                            }

                                            // once enough time has passed with no listeners registered,
                                            // stop monitoring for media removal.
                                            if (  ( iNoMediaDrives * THREAD_SLEEP_TIME_IN_MS ) > MAX_TIME_WITH_NO_LISTENERS_IN_MS  )
                                            {
                                                // At the 61st such pass, 61 × 500 = 30500 exceeds
                                                // 30000. The loop then ends as if the media were
                                                // gone, and with no listener nothing is raised.
                                                bCheckForMedia = true;
                                            }
                                        }
                                }

                                // True either when all listed drives are gone or when the
                                // no-listener timeout expired; a tethered camera keeps it false.
                                if (bCheckForMedia)
                            {
                                if (null != NoMediaDetectedEvent)
                                {
                                    // 1/30/2013 - added sleep delay here
                                    // brute force method to include the last image taken since
                                    // the card door may stay open for a second and then complete
                                    // the capture, in this case, the attract loop may restart
                                    Thread.Sleep(50);

                                    try
                                    {
                                        // Runs synchronously on this thread; an exception from a
                                        // listener is swallowed so the flag below is still
                                        // cleared.
                                        NoMediaDetectedEvent.Invoke();
                                    }
                                    catch(Exception)
                                    {
                                    }
                                }

                                // Ends the loop after the first removal report, so a new
                                // StartNoMediaDetection call is needed to watch again.
                                m_continueFlag = false;
                            }
                }


                // Cleared only on a normal exit; the outer catch below leaves the field set.
                m_NoMediaDetectionThread = null;
            }
            catch (Exception ex)
            {
                if (null != this.m_EventLogger)
                    this.m_EventLogger.LogErr("BACKGROUND THREAD - NoMediaProgressThread - Exception Thrown: ", Environment.NewLine, ex);
            }
        }


        /// <summary>
        /// Gives a one-off answer without starting a thread. A tethered PTP camera counts as media;
        /// otherwise any listed drive that opens as a watcher path does. It rebuilds m_stDrives,
        /// which the background loops also use.
        /// </summary>
        public bool IsMediaExist()
        {
           
            bool bMediaExists = false;

            bool bIsUSBTeathered = false;
            Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice tetheredDevice = null;
           
            try
            {
                // A missing or wrong-typed PTP device throws here; the exception is swallowed and
                // the drive check decides instead.
                tetheredDevice = (Velneto.RetailPlatform.FileCaptureDevice.ITetheredCaptureDevice)DeviceManager.DeviceManager.Instance.GetDevice("PTPDEVICE");
                bIsUSBTeathered = tetheredDevice.CheckForTetheredDevice;
                if (bIsUSBTeathered)
                {
                    bMediaExists = true;
                }
            }
            catch { }


            if (!bMediaExists)
            {
                FileSystemWatcher fileWatchPart = null;
                // The drive list used below is rebuilt here, replacing whatever the background
                // loops last stored.
                GetinputDrives();
                int err = 0;
                for (int i = 0; i < stDriveINdex; i++)
                {
                    try
                    {
                        if (null != m_stDrives[i] && "" != m_stDrives[i])
                        {
                            fileWatchPart = new FileSystemWatcher();
                            // This line throws for a drive that no longer exists, which skips the
                            // assignment below, so only a present drive sets the result.
                            fileWatchPart.Path = m_stDrives[i];

                            bMediaExists = true;
                        }

                    }
                    catch (Exception)
                    {
                        err++;
                    }
                    finally
                    {
                        if (null != fileWatchPart)
                        {
                            fileWatchPart.Dispose();
                            fileWatchPart = null;
                        }
                    }
                }
            }

            return bMediaExists;

        }


        /// <summary>
        /// Reports whether the media thread exists and is still alive; it can block the caller for
        /// up to 100 ms.
        /// </summary>
        public bool IsMediaDetectionRunning()
        {          
            bool bMediaDetecionThreadRunning = false;

            // The thread clears m_MediaDetectionThread on exit, so a local copy keeps the null
            // test and the Join on the same object.
            Thread mediaDetectionThread = m_MediaDetectionThread;
            if ( null != mediaDetectionThread )
            {
                // Here, see if our thread is still running...
                bool bIsThreadDead = mediaDetectionThread.Join(100);

                // Join returns true when the thread ended within the 100 ms, so false means it is
                // still running.
                if (!bIsThreadDead)
                {
                    bMediaDetecionThreadRunning = true;
                }
              
            }
            
            return bMediaDetecionThreadRunning;
        }


        /// <summary>
        /// Polls the drive roots for story share folders and reports the first pass that finds
        /// stories while a listener exists; with no listener it keeps scanning.
        /// </summary>
        private void StoryShareProgressThread()
        {
            // This thread is used to look for StoryShare media, which is announced
            // via the story share event with the list of stories found.

            try
            {
                FileSystemWatcher fileWatchPart = null;

                // lets sleep for a good period of time before looking for
                // story share files (3/5/11)
                Thread.Sleep(8000);

                // The flag is read only at the top of each pass; after the initial wait, a pass
                // takes at least 500 ms.
                while (m_continueStoryShare)
                {
                    // Drives are refreshed every pass, so cards inserted after the thread starts
                    // are picked up.
                    GetinputDrives();

                    //Sleep between each device check.
                    Thread.Sleep(THREAD_SLEEP_TIME_IN_MS);

                    for (int i = 0; i < stDriveINdex; i++)
                    {
                        try
                        {
                            // Skips empty entries and the root "A:\\", as the media loop does.
                            if (null != m_stDrives[i] && "" != m_stDrives[i] && (m_stDrives[i].CompareTo("A:"+System.IO.Path.DirectorySeparatorChar) != 0))   // (floppy)
                            {
                                fileWatchPart = new FileSystemWatcher();
                                // Setting the watcher path throws for a drive that has gone away,
                                // which skips the story share lookup for that drive.
                                fileWatchPart.Path = m_stDrives[i];

                                // Story share content is expected in an MMSS folder on the drive
                                // root.
                                String DrivePath = m_stDrives[i] + "\\MMSS";
                                if (LookForStoryShare(DrivePath))
                                {
                                    if (null != this.StoryShareEvent)
                                    {
                                        // The flag is cleared before invoking, so the loop ends
                                        // after this pass; the remaining drives of the pass are
                                        // still scanned.
                                        m_continueStoryShare = false;
                                        // Runs the listener synchronously on this thread, passing
                                        // the list built by the LookForStoryShare call just made.
                                        StoryShareEvent.Invoke(m_StoryShareStories);
                                    }
                                }
                            } 
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            if (null != fileWatchPart)
                            {
                                fileWatchPart.Dispose();
                                fileWatchPart = null;
                            }
                        }
                    }
                }

                // Cleared only on a normal exit; an exception outside the per-drive handlers goes
                // to the catch below instead.
                m_StoryShareDetectionThread = null;
            }
            catch (Exception ex)
            {
                if (null != this.m_EventLogger)
                    this.m_EventLogger.LogErr("BACKGROUND THREAD - StoryShareProgressThread - Exception Thrown: ", Environment.NewLine, ex);
            }
        }

        /// <summary>
        /// Searches two levels below DrivePath for DESCRIPT.SSE files. For example,
        /// "F:\\MMSS\\Trip\\Day1\\DESCRIPT.SSE" is found, while a file directly under
        /// "F:\\MMSS\\Trip" is not. It returns true if at least one file parsed.
        /// </summary>
        private bool LookForStoryShare(string DrivePath)
        {
            // Parses the drive for StoryShare files. Each story is described by a DESCRIPT.SSE file.
            // It searches the drive path for directories, then searches their subdirectories for this file,
            // and adds the ordered file list of each story read to the list of stories.

            bool foundStoryShareFiles = false;
            // A new list on every call means GetStoryShareStories reflects only the latest drive
            // scanned.
            m_StoryShareStories = new ArrayList();

            // we need to have a trailing '/' on the tld, if one isnt provided - add it
            if ( Path.DirectorySeparatorChar != DrivePath[DrivePath.Length-1] )
            {
                // Adds the trailing separator so the path names a directory, e.g. "F:\\MMSS"
                // becomes "F:\\MMSS\\".
                DrivePath = DrivePath + Path.DirectorySeparatorChar;
            }

            // inserted to detect MMSS SSE files...

            try
            {
                // A missing MMSS folder makes GetDirectories throw; the catch below then returns
                // false with an empty list.
                string[] tldDirectories = Directory.GetDirectories(DrivePath, "*");
                if (tldDirectories.Length != 0)
                {
                    for (int i = 0; i < tldDirectories.Length; i++)
                    {
                        string driveDir = tldDirectories[i];
                        // Each first-level folder is searched one level deeper; the DESCRIPT.SSE
                        // files are expected there.
                        string[] ssDirectories = Directory.GetDirectories(driveDir, "*");
                        foreach (string dir in ssDirectories)
                        {

                            // The descriptor name is matched as written; on Windows File.Exists
                            // ignores case.
                            string descript = dir + Path.DirectorySeparatorChar + "DESCRIPT.SSE";
                            if (File.Exists(descript))
                            {
                                if (null == m_StoryShareReader)
                                {
                                    m_StoryShareReader = new Velneto.RetailPlatform.Input.Grouping.StoryShareParser();
                                }

                                // Only stories the parser accepts are added, so a malformed
                                // descriptor is skipped without stopping the scan.
                                if (m_StoryShareReader.ReadStoryShare(descript))
                                {
                                    // Each entry in the list is the ordered file list of one
                                    // story, in the order the folders were enumerated.
                                    m_StoryShareStories.Add(m_StoryShareReader.GetStoryShareOrderedFileList());
                                    foundStoryShareFiles = true;
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception)
            {
            }
            // An exception part-way through returns whatever was collected before it.
            return foundStoryShareFiles;
        }

        /// <summary>
        /// Hands event delivery to the thread pool so the polling or watcher thread is not blocked
        /// by listeners.
        /// </summary>
        private void SendMediaDetectedEvent()
        {
            ThreadPool.QueueUserWorkItem(SendMediaDetectedEventThreadProc, this);
        }

        /// <summary>
        /// Raises both media events in order: first MediaDetectedEvent, then
        /// MediaDetectedCaptureEvent with the recorded device name.
        /// </summary>
        static private void SendMediaDetectedEventThreadProc(Object stateInfo)
        {
            // Each event has its own try block, so a missing subscriber (invoking null) or a
            // throwing listener on the first event does not stop the second.
            try
            {
                ((MediaDetectionDevice)stateInfo).MediaDetectedEvent.Invoke();
            }
            catch (Exception) { }

            // Send out our capture device event
            try
            {
                ((MediaDetectionDevice)stateInfo).MediaDetectedCaptureEvent.Invoke(((MediaDetectionDevice)stateInfo)._detectedCaptureDevice);
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Queues PTPDetectedEvent separately, so it may run before or after the media events
        /// queued just before it.
        /// </summary>
        private void SendPTPDetectedEvent()
        {
            ThreadPool.QueueUserWorkItem(SendPTPDetectedEventThreadProc, this);
        }

        /// <summary>
        /// A missing subscriber or a listener exception is swallowed.
        /// </summary>
        static private void SendPTPDetectedEventThreadProc(Object stateInfo)
        {
            // indicates that we should prompt for the PTP description.

            try
            {
                ((MediaDetectionDevice)stateInfo).PTPDetectedEvent.Invoke();
            }
            catch (Exception){ }

        }
		#endregion
  
        #region IWirelessEvents Members

        /// <summary>
        /// Subscribed to wireless devices by LookForWirelessImages; the handler does nothing.
        /// </summary>
        public void ObjectReceiveRequest(Velneto.RetailPlatform.Device.WirelessDeviceType devType, string ObjectName)
        {
        }

        /// <summary>
        /// Subscribed alongside the other wireless handlers; progress updates are ignored.
        /// </summary>
        public void ObjectReceiveProgressUpdate(Velneto.RetailPlatform.Device.WirelessDeviceType devType, string ObjectName, int BytesComplete, int ObjectLen)
        {
        }

        /// <summary>
        /// Subscribed alongside the other wireless handlers; completion is ignored here, since
        /// media arrival is detected through the file watchers instead.
        /// </summary>
        public void ObjectReceiveComplete(Velneto.RetailPlatform.Device.WirelessDeviceType devType, string ObjectName)
        {
        }

        #endregion
    }
}
