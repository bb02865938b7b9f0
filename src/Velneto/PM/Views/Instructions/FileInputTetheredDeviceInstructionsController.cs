/*
 * Locates a tethered PTP capture device for an instructions form and, when one answers, makes it
 * the session's capture device before moving on. EnteringForm fetches the device from the device
 * manager into a static field. HandleAction then starts a background thread that polls the device
 * a bounded number of times. On success FoundPhone ends the wait and continues; otherwise a
 * media-unavailable message is sent.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.ModuleSupport;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.FileCaptureDevice;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using DevMgr = Velneto.RetailPlatform.DeviceManager;



namespace Velneto.PM.Views.Instructions
{
    /// <summary>
    /// Definition of FileInputTetheredDeviceInstructionsController
    /// </summary>
    public class FileInputTetheredDeviceInstructionsController : FileInputDeviceInstructionsController
    {
        private LoggingHelper _logger;

        /// <summary>
        /// Static, so every instance shares it; read by SearchForPhone on its thread, and a null
        /// value makes the search report unavailable at once.
        /// </summary>
        static private IPTPCaptureDevice _ptpInputDevice;

        public FileInputTetheredDeviceInstructionsController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FileInputTetheredDeviceInstructionsController");
        }

        /// <summary>
        /// Setting up to display media instructions
        /// </summary>
        /// <returns>true</returns>
        public override bool ShowInstructionalText()
        {
            return true;
        }

        public override void EnteringForm()
        {
            // Lookup failures are logged and swallowed so base.EnteringForm still runs.
            try
            {
                // load configured input device
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
                string inputDevice = sessionState["current-capture-device"].ToString();

                // If this throws, the field keeps whatever it held before.
                _ptpInputDevice = (IPTPCaptureDevice)DevMgr.DeviceManager.Instance.GetDevice("PTPDEVICE");
            }

            catch (Exception e)
            {
                _logger.LogErr("Exception caught trying to get PTP input device" + e.Message);
            }

            base.EnteringForm();
        }

        void FoundPhone()
        {
            // Closes the wait begun in HandleAction.
            SendWaitForMediaAvailableEnd();

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionState = (Hashtable)session.GetBusinessObject("session-state");
            // Later steps read this key as the active capture device.
            sessionState["current-capture-device"] = "PTPDEVICE"; 
            // Calls the base version, so no new search thread starts.
            base.HandleAction();
        }

        void SearchForPhone()
        {
            // Seeded with a non-available value so the loop runs at least once.
            PTPDeviceAvailabilityCode results = PTPDeviceAvailabilityCode.MULTIPLE_DEVICES_AVAILABLE;	//start off with else condition

            int i = 0;
            int iTryLimit = 3;

            // Each round may query twice, so at most 6 queries, e.g. three rounds of
            // MULTIPLE_DEVICES_AVAILABLE twice each.
            while (_ptpInputDevice != null && results != PTPDeviceAvailabilityCode.DEVICE_AVAILABLE && i < iTryLimit)
            {
                //Increment retry count.
                i++;
                //Check to see if the device is connected.
                results = _ptpInputDevice.IsDeviceConnected2;

                // Surprise removal ends retries at once.
                if (results == PTPDeviceAvailabilityCode.SURPRISE_REMOVE)
                {
                    _logger.LogWarn("PTP device surprise removal detected.");
                    break;
                }

                //If the PTP device is busy, it will return MULTIPLE_DEVICES_AVAILABLE,
                //so check again.
                if (results == PTPDeviceAvailabilityCode.MULTIPLE_DEVICES_AVAILABLE)
                {
                    // A second query in the same round.
                    results = _ptpInputDevice.IsDeviceConnected2;
                }
                
                //If the PTP device is now connected, let's continue on.
                if (results == PTPDeviceAvailabilityCode.DEVICE_AVAILABLE)
                {
                    // FoundPhone runs on the search thread, not the UI thread.
                    FoundPhone();
                    return;
                }
                if (results == PTPDeviceAvailabilityCode.SURPRISE_REMOVE)
                {
                    _logger.LogWarn("PTP device surprise removal detected.");
                    break;
                }
            }
            // Reached on a null device, surprise removal or exhausted retries.
            SendMediaNotAvailable("FormFileInputDeviceInstructions.TetheringInputUnavailable");
        }

        public override void HandleAction()
        {
            // The search runs off the calling thread so this method returns at once.
            Thread searchForPhoneThread = new Thread(new ThreadStart(SearchForPhone));
            searchForPhoneThread.Name = "SEARCHFORPHONE";
            searchForPhoneThread.Start();

            // Paired with the end signal sent in FoundPhone.
            SendWaitForMediaAvailableBegin();
        }

    }
}
