/*
 * Reports why the print scanner can't be used and lets the user continue without it or go back.
 * InitializeKioskFormView gets the scanner client from DeviceManager and asks it for a lock. It
 * records any problem in _scannerError and returns Invalidate when one is found. GetMessageArgs
 * then turns that code into a localized message for the form, so it must run after initialization.
 * ThinkAndNavigate handles the button the user pressed.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.RetailPlatform.PrintScanner;

using static Velneto.PM.CommonForms.FormDialog;
using Velneto.PM.Views.Preview;
using Velneto.PM.AppObjects;
using static Velneto.PM.AppObjects.PrintScannerHelper;


namespace Velneto.PM.Views.Preview
{

    public class ControllerScannerNotAvailable : KioskFormController, IController
    {
        /// <summary>
        /// Written by InitializeKioskFormView and read by GetMessageArgs; NONE means no problem was
        /// recorded.
        /// </summary>
        protected ScannerErrorCode _scannerError;

        private LoggingHelper _logger = null;

        public ControllerScannerNotAvailable(Navigator navigator)
            : base(navigator)
        {
            _scannerError = ScannerErrorCode.NONE;
        }

        public virtual string[] GetMessageArgs()
        {
            // "?" is kept for NONE or any code not matched below, for example when this runs
            // before InitializeKioskFormView.
            string strScannerErrorMessage = "?";

            if (ScannerErrorCode.LOCKED == _scannerError)
            {
                strScannerErrorMessage = MediaSupport.Instance.GetTextString("FormScannerNotAvailable.Locked");
            }
            else if (ScannerErrorCode.NOSERVICE == _scannerError)
            {
                strScannerErrorMessage = MediaSupport.Instance.GetTextString("FormScannerNotAvailable.NoService");
            }
            else if (ScannerErrorCode.NODEVICECLIENT == _scannerError)
            {
                strScannerErrorMessage = MediaSupport.Instance.GetTextString("FormScannerNotAvailable.NoDevice");
            }

            // The form receives exactly one argument, the chosen message.
            return new string[] { strScannerErrorMessage };
        }

        public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            // Only button 1 continues; any other value, including 0, goes back through
            // HandlePrevious.
            if (1 == buttonpressed)
            {
                Navigate("continue");    // continue without scanner
            }
            else    // back to scanner interface mode selection
            {
                HandlePrevious();
            }

        }

        public virtual ViewChange InitializeKioskFormView()
        {
            ViewChange vc = ViewChange.Sustain;
            // Cleared on every initialization so an error from an earlier visit doesn't carry
            // over.
            _scannerError = ScannerErrorCode.NONE;

            IScannerClient scanner = TheScanner;
            if (null == scanner)
            {
                _scannerError = ScannerErrorCode.NODEVICECLIENT;
                // Returns at once without asking for a lock.
                return ViewChange.Invalidate;
            }

            // A lock result not listed here, including success, leaves vc at Sustain and the error
            // at NONE.
            switch (scanner.RequestLock())
            {
                case ClientLockRequestResult.FAIL_LOCKEDTOOTHER:
                    vc = ViewChange.Invalidate;
                    _scannerError = ScannerErrorCode.LOCKED;
                    break;
                case ClientLockRequestResult.FAIL_NOSERVICE:
                // A missing service and an exception during the lock request are both reported as
                // NOSERVICE.
                case ClientLockRequestResult.FAIL_EXCEPTION:
                    vc = ViewChange.Invalidate;
                    _scannerError = ScannerErrorCode.NOSERVICE;
                    break;
            }

            return vc;
        }

        // returns IScannerClient interface to ClientDevice
        protected IScannerClient TheScanner
        {
            get
            {
                IScannerClient ScannerDeviceClient = null;
                try
                {
                    // A failed cast throws here and is caught below, so the property returns null
                    // and the caller reports NODEVICECLIENT.
                    ScannerDeviceClient = (IScannerClient)DeviceManager.Instance.GetDevice("PRINTSCANNERDEVICE");
                }
                catch (Exception Ex)
                {
                    Logger.LogErr("TheScanner - exception accessing the print scanner device client.{0}{0}{1}", Environment.NewLine, Ex);
                    ScannerDeviceClient = null;
                }

                return ScannerDeviceClient;
            }
        }

        protected LoggingHelper Logger
        {
            get
            {
                // Created on first use and reused after that.
                if (null == _logger)
                {
                    _logger = new LoggingHelper("ControllerScannerNotAvailable");
                }
                return _logger;
            }
        }


    }

}
