/*
 * Supplies the scan-instruction screen with its resource keys and decides what happens when the
 * user leaves it. EnteringForm reads the printer name and the shared State entry "CalSide" to set
 * a duplex flag and a page side. The text, action and image key methods build their keys from
 * those two fields, plus the scanner type and printer name, so EnteringForm must run before them.
 * validateInputDevice and Fail let the form leave by the "fail" navigation. Previous and Start
 * Over first post a "Resume" work message to the print gate worker's queue, then defer to the base
 * navigation.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;

using Velneto.RetailPlatform.Logging;


using Velneto.PM.CalibrationInterface;

namespace Velneto.PM.Views.Calibration
{
    /// <summary>
    /// Controller for FormCalibrationScanInstruction
    /// </summary>
    public class FormCalibrationScanInstructionController : SetupKioskFormController, FormCalibrationScanInstruction.IController
    {
        private LoggingHelper _logger;

        private bool _bDuplex;
        private DuplexCalibrationInterfaceObject.PageSide _DuplexSide;

        public FormCalibrationScanInstructionController(Navigator navigator) : base(navigator) 
        {
            _logger = new LoggingHelper("FormCalibrationScanInstructionController");
        }

        #region implements of interface IController member
        public virtual void EnteringForm()
        {
            // Duplex mode is on only when the printer name equals "4000" exactly; any other name,
            // including one that differs only in case, is treated as single-sided.
            _bDuplex = (Boolean)("4000" == PrinterSetupSettings.Instance.PrinterName);

            // Side handling applies only to duplex runs that already carry a CalSide entry. A
            // duplex run without one falls to the else branch and gets PAGE_SIDE_NONE.
            if (_bDuplex && State.Contains("CalSide"))
            {
                // for Hippo PM, the scan instru is different when calibrating side A or B
                string side = (string)State["CalSide"];
                if (side.Equals("A"))
                {
                    _DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A;
                }
                else
                {
                    // Any value other than "A" is rewritten as "B", so the stored value matches
                    // the side chosen here.
                    State["CalSide"] = "B";
                    _DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B;
                }
            }
            else
            {
                if (State.Contains("CalSide"))
                {
                    // Non-duplex runs drop any leftover side, so the shared State carries no side
                    // for them.
                    State.Remove("CalSide");
                }
                _DuplexSide = DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_NONE;
            }
        }
        public virtual String getInstructionsText()
        {
            String textKey = "PrinterSetup.FormScanInstruction";
            if (_bDuplex)
            {
                // Only side A has its own key; side B and PAGE_SIDE_NONE both yield the B key when
                // duplex.
                if (_DuplexSide == DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A)
                {
                    textKey = "PrinterSetup.FormScanInstructionA";
                }
                else
                {
                    textKey = "PrinterSetup.FormScanInstructionB";
                }
            }
            return textKey;
        }

        public virtual String getActionText()
        {
            String textKey = "PrinterSetup.ButtonCalibrate";
            if (_bDuplex)
            {
                // In duplex mode the button shows the scan key instead of the calibrate key,
                // whatever the side.
                textKey = "PrinterSetup.ButtonScan";
            }

            return textKey;
        }

        public virtual String getInstructionsAudio()
        {
            // This is a direct cast, so if the named device is not an IDeviceMultimedia it throws
            // InvalidCastException rather than returning null.
            IDeviceMultimedia device = (IDeviceMultimedia)DeviceManager.Instance.GetDevice(PrinterSetupSettings.Instance.ScannerDeviceName);
            return device.AudioInstructionKey;
        }
        public virtual String getInstructionsImage()
        {
            // The key is built from three parts: scanner family, page size by printer name, then a
            // side letter for duplex. For example, a PS10 scanner with printer "6800", not duplex,
            // gives "FormCalibrationScanInstruction.PS10Small". A PS11 scanner with printer "4000"
            // on side A gives "FormCalibrationScanInstruction.PS11LargeA".
            string key = "FormCalibrationScanInstruction.";

            // PS11/PS12 PS10 or Default
            DeviceHelper helper = new DeviceHelper();
            // PS11 and PS12 share the PS11 image. Anything not detected as PS11, PS12 or PS10
            // falls back to PS9.
            if (helper.PS11Scanner() || helper.PS12Scanner())
            {
                key += "PS11";
            }
            else if (helper.PS10Scanner())
            {
                key += "PS10";
            }
            else
            {
                key += "PS9";
            }

            // Large or Small
            if (PrinterSetupSettings.Instance.PrinterName.Equals("6400")
                || PrinterSetupSettings.Instance.PrinterName.Equals("6800")
                || PrinterSetupSettings.Instance.PrinterName.Equals("7000"))
            {
                key += "Small";
            }
            else
            {
                key += "Large";
            }

            // With PAGE_SIDE_NONE no letter is added, so a duplex run without a side uses the
            // plain Large key.
            if (_bDuplex)
            {
                if (_DuplexSide == DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_A)
                {
                    key += "A";
                }
                else if (_DuplexSide == DuplexCalibrationInterfaceObject.PageSide.PAGE_SIDE_B)
                {
                    key += "B";
                }
            }
            return key;
        }

        public virtual bool validateInputDevice()
        {
            // A false result makes the form show its dialog and call Fail.
            return PrinterSetupSettings.Instance.HasPrintScanner;
        }

        public virtual void Fail()
        {
            Navigate("fail");
        }

        #endregion

        #region Action handlers

        /// <summary>
        /// Handle next, override to change
        /// </summary>
        public override void HandleAction()
        {
            // navigate to next form.
            base.HandleAction();
        }

        /// <summary>
        /// Handle previous, override to change
        /// </summary>
        public override void HandlePrevious()
        {
            // send message to RpPrintWorker if the Status is not 'Idle'
            sendMessageResume();

            // navigate to previous form.
            base.HandlePrevious();
        }

        /// <summary>
        /// Handle start over, override to change
        /// </summary>
        public override bool HandleStartOver()
        {
            // send message to RpPrintWorker if the Status is not 'Idle'
            sendMessageResume();

            // start over.
            return base.HandleStartOver();
        }



        /// <summary>
        /// Send a message ,Resume, to the RpPrintGateWorker. 
        /// RpPrintGateWorker has different behaviors when receiving different message.
        /// 'MakeIdle' for 'Idle'  status, 'Resume' for 'Active' status.
        /// </summary>
        /// <returns></returns>

        private bool sendMessageResume()
        {
            try
            {
                // Everything from the configuration lookup to the send is inside the try, so any
                // exception ends in a logged error and a false result instead of propagating into
                // the navigation handlers.
                EPXCONFIGLib.EpxConfigClass config = new EPXCONFIGLib.EpxConfigClass();

                // Print gate worker input work message queue
                EPXWORKMSGLib.EpxWorkMsgClass printGateInq = new EPXWORKMSGLib.EpxWorkMsgClass();
                printGateInq.AsyncOpCookie = 1;    //dummy number
                printGateInq.OrderId = 0;          //dummy order id for sending message to another app
                // The target queue name is read from configuration under the RpPrintGateWorker
                // WorkQueue path.
                printGateInq.TargetQueue = (string)config.GetValue("\\COMPONENTS\\OTHER_WORKERS\\RpPrintGateWorker\\WorkQueue");
                printGateInq.TaskInfo = "Resume";

                // HandlePrevious and HandleStartOver go on to navigate whether or not this send
                // succeeded.
                printGateInq.NotifyTaskInfo();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Can't send message to RpPrintGateWorker's message queue." + ex.Message);
                return false;
            }
            return true;


        }
        #endregion
    }
}
