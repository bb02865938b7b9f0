/*
 * Drives the batch scanner instructions screen. Before the prompt shows, it either skips ahead
 * when the task session says so, or asks to lock a shared scanner that this station does not yet
 * hold. Leaving by back or start-over releases that lock again. Each time, the scanner is found by
 * taking the first healthy batch scanner and looking it up by name in the device manager; lookup
 * failures are logged and treated as no scanner. Two flags read from State steer the view, and one
 * of them resets itself after its first read.
 */
using Velneto.RetailPlatform.DocumentScanService;
using Velneto.RetailPlatform.BusinessObjects;
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using System.Collections;

namespace Velneto.PM.Views.Instructions
{
    public class BatchScannerInputDeviceInstructionsController : FileInputDeviceInstructionsController, BatchScannerInputDeviceInstructions.IController
    {
        private LoggingHelper _logger = null;
        public BatchScannerInputDeviceInstructionsController(Navigator navigator) :
           base(navigator)
        {
            _logger = new LoggingHelper("BatchScannerInputDeviceInstructionsController");
        }
        /// <summary>
        /// True only when State holds "show-max-cd-pictures" and its text is "true" in any letter
        /// case; a missing key or any other value gives false.
        /// </summary>
        public bool ShowMaxCDPictureInfo
        {
            get
            {
                if (State.Contains("show-max-cd-pictures"))
                {
                    string value = State["show-max-cd-pictures"].ToString();
                    if (value != null && value.ToLower().Equals("true"))
                        return true;
                    else
                        return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns Prompt unless the session flag "docscanner-skip-instructions" is present and
        /// true, in which case it navigates to "continue" and returns None. When the key is absent,
        /// a shared scanner not locked by this station causes navigation to "lockScanner", while
        /// Prompt is still returned.
        /// </summary>
        public ViewChange ThinkAndNavigate()
        {
            ViewChange view = ViewChange.Prompt;

            ISession sess = SessionManager.Instance.GetTaskSession(State.TaskId);
            // The session object is cast to Hashtable, and a present skip key is unboxed as bool,
            // so other types throw here.
            Hashtable sessionState = (Hashtable)sess.GetBusinessObject("session-state");

            // If the key exists but is false, neither navigation happens, so no scanner lock is
            // requested.
            if (sessionState.ContainsKey("docscanner-skip-instructions"))
            {
                bool skipInstructions = (bool)sessionState["docscanner-skip-instructions"];
                if (skipInstructions)
                {
                    view = ViewChange.None;
                    Navigate("continue");
                }
            }
            else
            {

                IDocumentScanCaptureDevice m_DocScanDevice = null;
                try
                {
                    m_DocScanDevice = WhoAmI();
                }
                catch
                {
                    m_DocScanDevice = null;
                }
                if (m_DocScanDevice != null && !m_DocScanDevice.LockedByMe() && m_DocScanDevice is Velneto.RetailPlatform.Device.ISharedCaptureDevice)
                {
                    Navigate("lockScanner");
                }
            }
            return view;
        }

        /// <summary>
        /// Defaults to true, and only the text "false" turns it off. Every read writes "false" back
        /// to State, so the first read returns true and all later reads return false.
        /// </summary>
        public bool ShowDamagedPrintWarning
        {
            get
            {
                bool b = true;
                if (State.Contains("show-damaged-print-warning"))
                {
                    string shouldShow = State["show-damaged-print-warning"].ToString();
                    if (shouldShow != null && shouldShow.ToLower().Equals("false"))
                        b = false;
                }
                State["show-damaged-print-warning"] = "false";//next time will not need to show damaged print warning
                return b;
            }
        }

        /// <summary>
        /// Releases this station's scanner lock before going back, so the shared device is not left
        /// held.
        /// </summary>
        public override void HandlePrevious()
        {
            UnlockScanner();
            NavigatePrevious();
        }

        public override void HandleAction()
        {
            // Turns off media-auto-detect in State before the base action handling runs.
            State["media-auto-detect"] = "false";
            base.HandleAction();
        }

        public override void HandleTimeout()
        {
            base.HandleTimeout();
        }

        public override bool HandleStartOver()
        {
            UnlockScanner();
            return base.HandleStartOver();
        }

        /// <summary>
        /// Uses the name of the first healthy batch scanner to fetch the device from the device
        /// manager, then casts it. Any exception, including a failed cast, is logged and yields
        /// null, so callers always get a device or null.
        /// </summary>
        private IDocumentScanCaptureDevice WhoAmI()
        {
            IDocumentScanCaptureDevice m_DocScanDevice = null;
            try
            {
                string m_DeviceName = "";
                IDevice dev = RapidPrintScannerHelper.Instance.GetFirstHealthyBatchScanner();
                if (dev != null)
                {
                    m_DeviceName = dev.DeviceName;
                    m_DocScanDevice = (IDocumentScanCaptureDevice)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(m_DeviceName);
                    _logger.LogInfo("scanDev: " + m_DeviceName);
                }
                else
                {
                    _logger.LogWarn("No document scanners available - device name cannot be determined!");
                }
            }
            catch (Exception exp)
            {
                _logger.LogErr("Exception accessing the document scanner device, message = " + exp.ToString());
                m_DocScanDevice = null;
            }
            return m_DocScanDevice;
        }

        /// <summary>
        /// Unlocks only when the resolved device is shared and currently locked by this station; in
        /// every other case it does nothing.
        /// </summary>
        private void UnlockScanner()
        {
            IDocumentScanCaptureDevice m_DocScanDevice = null;
            try
            {
                m_DocScanDevice = WhoAmI();
            }
            catch
            {
                m_DocScanDevice = null;
            }
            if (m_DocScanDevice != null && m_DocScanDevice.LockedByMe() && m_DocScanDevice is Velneto.RetailPlatform.Device.ISharedCaptureDevice)
            {
                ((Velneto.RetailPlatform.Device.ISharedCaptureDevice)m_DocScanDevice).UnLock();
            }
        }
    }
}
