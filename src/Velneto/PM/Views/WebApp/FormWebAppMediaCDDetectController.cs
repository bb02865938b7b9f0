/*
 * Runs a kiosk step that asks the user to insert a CD, checks the optical drive on a background
 * thread and navigates to "detected" or "notdetected". StartDetectMediaThread starts
 * DetectMediaThread, which shows message windows and calls DetectMedia; DetectMedia uses
 * RecurseScanDirectory and ScanFiles to sort the disc into ready, no files or absent.
 * MediaFoundNavigate raises OnMediaFound, writes the drive root to "MMICD" in the task's
 * session-state hashtable and, on failure, sets "faileduploadredirect". HandlePrevious and
 * HandleStartOver set bTimeoutStartover, stop the worker and try to eject the disc, so the worker
 * neither shows more dialogs nor navigates.
 */
namespace Velneto.PM.Views.WebApp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using Velneto.PM.Common.Session;
    using Velneto.RetailPlatform.DeviceManager;
    using Velneto.RetailPlatform.Gui.WPF;
    using Velneto.RetailPlatform.Logging;
	using Microsoft.ApplicationBlocks.UIProcess;
    using System.IO;
    using Velneto.RetailPlatform.Config;

    /// <summary>
    /// Inherits Navigate and State from KioskFormController and implements the view's IController
    /// contract.
    /// </summary>
    public class FormWebAppMediaCDDetectController : KioskFormController, FormWebAppMediaCDDetectXL.IController
    {
        #region Constructors and Destructors
        LoggingHelper _logger;
        /// <summary>
        /// Set by SetTimeoutStartover. While true, DetectMediaThread shows no further retry dialogs
        /// and skips MediaFoundNavigate, so leaving the form doesn't trigger a second navigation
        /// from the worker.
        /// </summary>
        private bool bTimeoutStartover;
        /// <summary>
        /// Holds the thread created by the latest StartDetectMediaThread call and stays null until
        /// then; SetTimeoutStartover aborts and joins whatever it references.
        /// </summary>
        private Thread m_DetectMediaThread = null;

        [DllImport("KERNEL32.DLL")]
        public static extern DriveType GetDriveType(string lpRootPathName);
        /// <summary>
        /// OpenCDDrawer passes MCI command strings through this entry point and does not read the
        /// return value or the return buffer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "mciSendString")]
        public static extern int mciSendStringA(string lpstrCommand, string lpstrReturnString, int uReturnLength, int hwndCallback);

        /// <summary>
        /// Initializes a new instance of the FormWebAppMediaCDDetectController class.
        /// </summary>
        /// <param name="navigator">The navigator.</param>
		public FormWebAppMediaCDDetectController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormWebAppMediaCDDetectController");
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised on the detection thread inside MediaFoundNavigate before navigating, whether or
        /// not a disc was found.
        /// </summary>
        public event MediaFoundHandler OnMediaFound;
        #endregion

        #region Methods

        /// <summary>
        /// Views the activated.
        /// </summary>
        public void ViewActivated()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            session.GetBusinessObject("sampleuser");
            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");

        }

        public void EnteringForm()
        {

        }
      
        /// <summary>
        /// Changeds the text MSG.
        /// </summary>
        /// <returns></returns>
        public string ChangedTextMsg()
        {
            string bText = "MSG_MEDIA_NOT_REMOVED";
            return bText;
        }
     
        public bool IsInState(string param)
        {
            bool bState = false;
            // Null or empty input returns false without querying State.
            if (!string.IsNullOrEmpty(param) && State.Contains(param))
                bState = true;
            return bState;
        }
    
        public bool ResetSetupDone()
        {
            bool bSetup = true;
            // Returns false only when the current capture device name contains "PTPDEVICE"; a null
            // or empty device name gives true.
            if (!string.IsNullOrEmpty(DeviceManager.CurrentCaptureDevice) && DeviceManager.CurrentCaptureDevice.Contains("PTPDEVICE"))
            {
                bSetup = false;
            }
            return bSetup;
        }

        /// <summary>
        /// Gets or sets the message window asking for a CD.
        /// </summary>
        protected KioskMessageWindowXL MyPleaseInsertCD
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the timeout startover.
        /// </summary>
        /// <param name="bSet">if set to <c>true</c> [b set].</param>
        public void SetTimeoutStartover(bool bSet)
        {
            // The flag is set before the abort, so any worker code that still runs sees it. Join
            // blocks the caller until the worker has finished.
            bTimeoutStartover = bSet; 
            if (m_DetectMediaThread != null)
            {
                // Abort raises a ThreadAbortException in the worker; DetectMediaThread's catch
                // logs it and the runtime rethrows it at the end of that catch.
                m_DetectMediaThread.Abort();
                m_DetectMediaThread.Join();
            }
        }
        /// <summary>
        /// Starts the detect media thread.
        /// </summary>
        public void StartDetectMediaThread()
        {
            ThreadStart ts = new ThreadStart(DetectMediaThread);
            m_DetectMediaThread = new Thread(ts);
            // The worker creates and shows WPF message windows, and WPF requires a single-threaded
            // apartment for that.
            m_DetectMediaThread.SetApartmentState(ApartmentState.STA);
            m_DetectMediaThread.Name = "DetectMediaThread";
            m_DetectMediaThread.Priority = ThreadPriority.Normal;
            // Each call creates a new thread and overwrites m_DetectMediaThread, so only the
            // newest thread can be stopped by SetTimeoutStartover.
            m_DetectMediaThread.Start();
        }

        /// <summary>
        /// Detects the media thread.
        /// </summary>
        public void DetectMediaThread()
        {
            try
            {
                StringBuilder notifyString = new StringBuilder();
                CDStatus cdStatus = CDStatus.Undefined;
                bool bMediaFound = false;
                // 2 marks the two-button Cancel/Done dialog and 1 the single Done dialog.
                // ButtonPressed 0 is the first button, which is Cancel in the two-button case and
                // Done in the one-button case.
                int dialogbehavior = 2;
                string mediaDrive = "";
                string buttonName = "Dialog.Button.Cancel,Dialog.Button.Done";
                string labelName = "Common.Cancel,Common.Done";

                MyPleaseInsertCD = new KioskMessageWindowXL();
                MyPleaseInsertCD.ButtonDatabaseKeys = buttonName;
                MyPleaseInsertCD.LabelDatabaseKeys = labelName;
                MyPleaseInsertCD.MessageDatabaseKey = "FormWebAppMediaCDDetectXL.Failure.PleaseInsertCD";
                // ShowDialog blocks this thread until a button is pressed. Only Done (index 1)
                // starts the scan; Cancel leaves bMediaFound false and ends up at "notdetected".
                MyPleaseInsertCD.ShowDialog();

                if (!bTimeoutStartover && dialogbehavior == 2 && MyPleaseInsertCD.ButtonPressed == 1)
                {
                    // NoCDPresent is reset to Undefined so the loop polls again. Example: no disc,
                    // so the prompt shows Cancel/Done; Done polls again and Cancel breaks with
                    // bMediaFound false. Any other status ends the loop after one pass.
                    while ((int)cdStatus == (int)CDStatus.Undefined)
                    {
                        cdStatus = DetectMedia(ref mediaDrive);
                        if ((int)cdStatus == (int)CDStatus.BlankCD)
                        {
                            notifyString.Append("FormWebAppMediaCDDetectXL.failure.BlankCD");
                            buttonName = "Dialog.Button.Done";
                            labelName = "Common.Done";
                            dialogbehavior = 1;
                        }
                        else if ((int)cdStatus == (int)CDStatus.NoFilesOnCD)
                        {
                            notifyString.Append("FormWebAppMediaCDDetectXL.failure.NoFilesFound");
                            buttonName = "Dialog.Button.Done";
                            labelName = "Common.Done";
                            dialogbehavior = 1;
                        }
                        else if ((int)cdStatus == (int)CDStatus.NoCDPresent)
                        {
                            notifyString.Append("FormWebAppMediaCDDetectXL.Failure.PleaseInsertCD");
                            buttonName = "Dialog.Button.Cancel,Dialog.Button.Done";
                            labelName = "Common.Cancel,Common.Done";
                            cdStatus = CDStatus.Undefined;
                            dialogbehavior = 2;
                        }

                        // Ready drives get no dialog. For NoFilesOnCD the single Done button leads
                        // to failure whether it breaks here or the loop ends because the status
                        // isn't Undefined.
                        if (!bTimeoutStartover && (int)cdStatus != (int)CDStatus.DriveReady)
                        {
                            MyPleaseInsertCD = new KioskMessageWindowXL();
                            MyPleaseInsertCD.ButtonDatabaseKeys = buttonName;
                            MyPleaseInsertCD.LabelDatabaseKeys = labelName;
                            MyPleaseInsertCD.MessageDatabaseKey = notifyString.ToString();
                            MyPleaseInsertCD.ShowDialog();
                            
                            if (dialogbehavior == 2 && MyPleaseInsertCD.ButtonPressed == 0)
                            {
                                bMediaFound = false;
                                break;
                            }
                            if (dialogbehavior == 1 &&  MyPleaseInsertCD.ButtonPressed == 0)
                            { 
                                bMediaFound = false;
                                break;
                            }
                        }
                        // mediaDrive was filled by DetectMedia only if files were found; otherwise
                        // it stays empty.
                        if ((int)cdStatus == (int)CDStatus.DriveReady)
                        {
                            bMediaFound = true;
                            break;
                        }
                        // A fresh builder each pass; without it Append would join this pass's
                        // message key to the previous one and produce an invalid key.
                        notifyString = new StringBuilder();
                    }
                }

                // When the user left through Previous or Start Over, those handlers navigate
                // themselves.
                if (!bTimeoutStartover)
                    MediaFoundNavigate(bMediaFound, mediaDrive);

            }
            catch (Exception e)
            {
                // Catches exceptions from the dialogs and from the scan, including the abort
                // requested by SetTimeoutStartover, and only logs them.
                _logger.LogErr("Exception Thrown: " + e.Message);
            }
        }

        /// <summary>
        /// Things the and navigate.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="buttonpressed">The buttonpressed.</param>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
        }

        public CDStatus DetectMedia(ref string driveletter)
        {
            CDStatus cdStatus = CDStatus.NoCDPresent;
            DateTime startTime = DateTime.Now;

            try
            {
                List<string> _directories = new List<string>();
                List<string> _files = new List<string>();
                foreach (string s in Directory.GetLogicalDrives())
                {
                    DriveInfo drive = new DriveInfo(s);
                    if (drive.DriveType == DriveType.CDRom)
                    {
                        // Only the first CD-ROM drive in GetLogicalDrives order is examined; when
                        // it is not ready the loop ends without checking others.
                        if (!drive.IsReady) break;
                        cdStatus = CDStatus.DriveReady;
                        // Starting depth for RecurseScanDirectory; the root counts as depth 0.
                        int darkness = 0;

                        RecurseScanDirectory(drive.Name, ref _directories, darkness);
                        if (_directories.Count > 0)
                        {
                            // An exception from ScanFiles is swallowed below, leaving cdStatus at
                            // DriveReady with driveletter unchanged.
                            ScanFiles(_directories, ref _files);
                            if (_files.Count == 0) cdStatus = CDStatus.NoFilesOnCD;
                            else driveletter = drive.Name;
                        }

                        long totalSize = drive.TotalSize;
                        long availableFreeSpace = drive.TotalFreeSpace;
                        break;
                    }
                }

            }
            catch (Exception e)
            {

            }


            return cdStatus;
        }

        /// <summary>
        /// Adds folders post-order, children before their parent, so the root comes last. The
        /// counter is raised before each recursion and recursion happens only at 10 or less.
        /// Example: a folder at depth 10 raises it to 11 and doesn't descend, so folders 11 levels
        /// below the root are never listed. If GetDirectories throws, that folder and its whole
        /// subtree are left out.
        /// </summary>
        private void RecurseScanDirectory(string parentFolder, ref List<string> folders, int recursecount)
        {
            try
            {
                List<string> files = new List<string>();
                string[] subfolders = Directory.GetDirectories(parentFolder);
                if (subfolders.Length > 0)
                {
                    for (int i = 0; i < subfolders.Length; i++)
                    {
                        if (string.IsNullOrEmpty(subfolders[i]))
                            continue;
                        recursecount++;
                        if (recursecount <= 10)
                        {
                            RecurseScanDirectory(subfolders[i], ref folders, recursecount);
                        }
                        recursecount--;
                    }

                }
                folders.Add(parentFolder);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Reads only the top-level files of each listed folder, because subfolders are already in
        /// the list. An exception from GetFiles is outside the inner try and propagates to the
        /// caller.
        /// </summary>
        private void ScanFiles(List<string> folders, ref List<string> files)
        {
            foreach (string folder in folders)
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    try
                    {
                        if (File.Exists(file))
                        {
                            files.Add(file);
                        }
                    }
                    catch (Exception e)
                    {

                    }
                }
            }
        }


        /// <summary>
        /// Medias the found navigate.
        /// </summary>
        /// <param name="CDFound">if set to <c>true</c> [CD found].</param>
        public void MediaFoundNavigate(bool CDFound, string driveLetter)
        {
            if (OnMediaFound != null)
            {
                OnMediaFound();
            }

            // On failure or an empty path the previous "MMICD" value in session state stays
            // unchanged.
            if (!String.IsNullOrEmpty(driveLetter))
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                session.GetBusinessObject("sampleuser");
                System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
                if (sessionState.ContainsKey("MMICD"))
                    sessionState["MMICD"] = driveLetter;
                else
                    sessionState.Add("MMICD", driveLetter);
            }

            if (CDFound)
            {

                Navigate("detected");
            }
            else
            {
                // Written before navigating so the "notdetected" target can read the flag from
                // session state.
                UpdateFailedRedirect(true);
                Navigate("notdetected");
            }
        }

        /// <summary>
        /// Writes the flag into the task's session-state hashtable and does nothing when that
        /// hashtable is absent.
        /// </summary>
        private void UpdateFailedRedirect(bool failed)
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            session.GetBusinessObject("sampleuser");
            System.Collections.Hashtable sessionState = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
            if (sessionState != null)
            {
                if (sessionState.ContainsKey("faileduploadredirect"))
                    sessionState["faileduploadredirect"] = failed;
                else
                    sessionState.Add("faileduploadredirect", failed);
            }
        }

        /// <summary>
        /// Opens the CD drawer.
        /// </summary>
        public void OpenCDDrawer()
        {
            try
            {
                // Ejecting is on by default when the "WebApp" setting "AutoEjectCD" is missing.
                if (Cfg.GetBool("WebApp", "AutoEjectCD", true))
                {                    
                    foreach (string d in Directory.GetLogicalDrives())
                    {
                        DriveInfo drive = new DriveInfo(d);

                        if (drive.DriveType == DriveType.CDRom)
                        {
                            if (drive.IsReady == true)
                            {
                                string buffer = "";
                                // The MCI alias is built from the drive letter. For "D:\" the
                                // commands are "open D: type CDaudio alias driveD" and then "set
                                // driveD door open". The loop ends after the first ready drive.
                                mciSendStringA("open " + drive.Name.Substring(0, 1) + ": type CDaudio alias drive" + drive.Name.Substring(0, 1), buffer, 0, 0);               
                                mciSendStringA("set drive" + drive.Name.Substring(0, 1) + " door open", buffer, 0, 0);
                                break;
                            }
                            else
                            {
                                // A CD-ROM drive that isn't ready is only reported to the console,
                                // and the loop moves on to the next drive.
                                System.Console.WriteLine("Drive not ready");
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stopping the worker first keeps it from showing dialogs or navigating while this handler
        /// ejects the disc and navigates to "previous".
        /// </summary>
        public override void HandlePrevious()
        {
            SetTimeoutStartover(true);
            OpenCDDrawer();
            Navigate("previous");
        }
        /// <summary>
        /// Same order as HandlePrevious, then the base start-over handling decides the result.
        /// </summary>
        public override bool HandleStartOver()
        {
            SetTimeoutStartover(true);
            OpenCDDrawer();
            return base.HandleStartOver();
        }

        #endregion
    }
}
