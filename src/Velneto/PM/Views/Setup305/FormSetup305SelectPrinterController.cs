/*
 * Backs the 305 printer selection screen for two printer components, numbered 1 and 2 in the
 * shared PrinterSetupSettings. Before the form appears, ShouldShowForm checks the health of both
 * configured devices. With exactly one healthy it selects that printer and redirects onward, with
 * both healthy it shows the form, and with neither it navigates back and records that no printer
 * is available. The getters and selectPrinter call SetParameters, which changes the printer the
 * shared settings point at for every later read or write, so the last call decides what later
 * screens see. swapPrinters exchanges all stored settings of the two printers.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.GenericPrinter;

namespace Velneto.PM.Views.Setup305
{
    public class FormSetup305SelectPrinterController :
        SetupKioskFormController,
        FormSetup305SelectPrinter.IController
    {
        private LoggingHelper _logger;

        /// <summary>
        /// Reset at the start of each ShouldShowForm and set only when neither printer is healthy;
        /// NoPrintersAvailable reports it.
        /// </summary>
        bool _noPrintersAvailable;

        public FormSetup305SelectPrinterController(Navigator navigator) : 
            base (navigator)
        {
            _logger = new LoggingHelper("FormSetup305SelectPrinterController");
        }


        //
        // IController Implementation
        //

        public virtual void EnteringForm()
        {
            // Called when the form is entered
        }

        /// <summary>
        /// This has a side effect: it leaves printerNumber selected in the shared settings, so
        /// reading printer 2's serial number also makes printer 2 current until the next
        /// SetParameters call. getRibbonSize behaves the same way.
        /// </summary>
        public virtual string getSerialNumber(int printerNumber)
        {
            //set parameters for printer to be queried
            PrinterSetupSettings.Instance.SetParameters("305", printerNumber);

            //read printer information from component settings
            string serialNumber = PrinterSetupSettings.Instance.PrinterSerialNumber;
            if (serialNumber == "")
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
            }
            else
            {
                return serialNumber;
            }
        }

        public virtual string getRibbonSize(int printerNumber)
        {
            //set parameters for printer to be queried
            PrinterSetupSettings.Instance.SetParameters("305", printerNumber);

            //read printer information from component settings
            string ribbonSize = PrinterSetupSettings.Instance.PrinterRibbonSize;
            if (ribbonSize == "")
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
            }
            else
            {
                return ribbonSize;
            }
        }

        /// <summary>
        /// Copies every field of printer 1 into locals, then every field of printer 2, then writes
        /// each set into the other slot. The order matters because all reads and writes go through
        /// one shared settings object, so writing slot 1 before reading slot 2 would lose printer
        /// 2's values. When the method finishes, printer 2 is the selected one.
        /// </summary>
        public virtual void swapPrinters()
        {
            //save first printer settings
            PrinterSetupSettings.Instance.SetParameters("305", 1);
            // This block, the printer 2 block and both write blocks must cover the same fields. A
            // field added to only some of them stays with its printer instead of moving.
            string tempSerialNumber = PrinterSetupSettings.Instance.PrinterSerialNumber;
            string tempDeviceName = PrinterSetupSettings.Instance.PrinterDeviceName;
            bool tempEnabled = PrinterSetupSettings.Instance.PrinterEnabled;
            int tempSelectedPatch = PrinterSetupSettings.Instance.PrinterSelectedPatch;
            float tempShiftRed = PrinterSetupSettings.Instance.PrinterShiftRed;
            float tempShiftGreen = PrinterSetupSettings.Instance.PrinterShiftGreen;
            float tempShiftBlue = PrinterSetupSettings.Instance.PrinterShiftBlue;
            short tempDMinRed = PrinterSetupSettings.Instance.PrinterDMinRed;
            short tempDMinGreen = PrinterSetupSettings.Instance.PrinterDMinGreen;
            short tempDMinBlue = PrinterSetupSettings.Instance.PrinterDMinBlue;
            short tempDMaxRed = PrinterSetupSettings.Instance.PrinterDMaxRed;
            short tempDMaxGreen = PrinterSetupSettings.Instance.PrinterDMaxGreen;
            short tempDMaxBlue = PrinterSetupSettings.Instance.PrinterDMaxBlue;
            string tempCalibrationState = PrinterSetupSettings.Instance.PrinterCalibrationState;
            string tempCalibrationTime = PrinterSetupSettings.Instance.PrinterCalibrationTime;

            //load second printer settings into PrinterSetupSettings
            PrinterSetupSettings.Instance.SetParameters("305", 2);
            string tempSerialNumber2 = PrinterSetupSettings.Instance.PrinterSerialNumber;
            string tempDeviceName2 = PrinterSetupSettings.Instance.PrinterDeviceName;
            bool tempEnabled2 = PrinterSetupSettings.Instance.PrinterEnabled;
            int tempSelectedPatch2 = PrinterSetupSettings.Instance.PrinterSelectedPatch;
            float tempShiftRed2 = PrinterSetupSettings.Instance.PrinterShiftRed;
            float tempShiftGreen2 = PrinterSetupSettings.Instance.PrinterShiftGreen;
            float tempShiftBlue2 = PrinterSetupSettings.Instance.PrinterShiftBlue;
            short tempDMinRed2 = PrinterSetupSettings.Instance.PrinterDMinRed;
            short tempDMinGreen2 = PrinterSetupSettings.Instance.PrinterDMinGreen;
            short tempDMinBlue2 = PrinterSetupSettings.Instance.PrinterDMinBlue;
            short tempDMaxRed2 = PrinterSetupSettings.Instance.PrinterDMaxRed;
            short tempDMaxGreen2 = PrinterSetupSettings.Instance.PrinterDMaxGreen;
            short tempDMaxBlue2 = PrinterSetupSettings.Instance.PrinterDMaxBlue;
            string tempCalibrationState2 = PrinterSetupSettings.Instance.PrinterCalibrationState;
            string tempCalibrationTime2 = PrinterSetupSettings.Instance.PrinterCalibrationTime;


            //load saved variables into first printer
            PrinterSetupSettings.Instance.SetParameters("305", 1);
            // Slot 1 now receives slot 2's values, including device name and serial number, so the
            // device formerly stored as printer 2 is addressed as printer 1.
            PrinterSetupSettings.Instance.PrinterSerialNumber = tempSerialNumber2;
            PrinterSetupSettings.Instance.PrinterDeviceName = tempDeviceName2; 
            PrinterSetupSettings.Instance.PrinterEnabled =tempEnabled2;
            PrinterSetupSettings.Instance.PrinterSelectedPatch = tempSelectedPatch2;
            PrinterSetupSettings.Instance.PrinterShiftRed = tempShiftRed2; 
            PrinterSetupSettings.Instance.PrinterShiftGreen = tempShiftGreen2; 
            PrinterSetupSettings.Instance.PrinterShiftBlue = tempShiftBlue2; 
            PrinterSetupSettings.Instance.PrinterDMinRed = tempDMinRed2; 
            PrinterSetupSettings.Instance.PrinterDMinGreen = tempDMinGreen2; 
            PrinterSetupSettings.Instance.PrinterDMinBlue = tempDMinBlue2; 
            PrinterSetupSettings.Instance.PrinterDMaxRed = tempDMaxRed2; 
            PrinterSetupSettings.Instance.PrinterDMaxGreen = tempDMaxGreen2; 
            PrinterSetupSettings.Instance.PrinterDMaxBlue = tempDMaxBlue2; 
            PrinterSetupSettings.Instance.PrinterCalibrationState = tempCalibrationState2;
            PrinterSetupSettings.Instance.PrinterCalibrationTime = tempCalibrationTime2;

            //load saved variables into second printer
            PrinterSetupSettings.Instance.SetParameters("305", 2);
            // Writes printer 1's saved values into slot 2, completing the exchange.
            PrinterSetupSettings.Instance.PrinterSerialNumber = tempSerialNumber;
            PrinterSetupSettings.Instance.PrinterDeviceName = tempDeviceName; 
            PrinterSetupSettings.Instance.PrinterEnabled = tempEnabled;
            PrinterSetupSettings.Instance.PrinterSelectedPatch = tempSelectedPatch;
            PrinterSetupSettings.Instance.PrinterShiftRed = tempShiftRed; 
            PrinterSetupSettings.Instance.PrinterShiftGreen = tempShiftGreen; 
            PrinterSetupSettings.Instance.PrinterShiftBlue = tempShiftBlue; 
            PrinterSetupSettings.Instance.PrinterDMinRed = tempDMinRed; 
            PrinterSetupSettings.Instance.PrinterDMinGreen = tempDMinGreen; 
            PrinterSetupSettings.Instance.PrinterDMinBlue = tempDMinBlue; 
            PrinterSetupSettings.Instance.PrinterDMaxRed = tempDMaxRed; 
            PrinterSetupSettings.Instance.PrinterDMaxGreen = tempDMaxGreen; 
            PrinterSetupSettings.Instance.PrinterDMaxBlue = tempDMaxBlue; 
            PrinterSetupSettings.Instance.PrinterCalibrationState = tempCalibrationState;
            PrinterSetupSettings.Instance.PrinterCalibrationTime = tempCalibrationTime;
        }

        /// <summary>
        /// Chooses which printer the following screens work on; Continue then moves on with that
        /// selection.
        /// </summary>
        public virtual void selectPrinter(int printerNumber)
        {
            PrinterSetupSettings.Instance.SetParameters("305", printerNumber);
        }

        public virtual void Continue()
        {
            this.Navigate("continue");
        }

        /// <summary>
        /// This is the same check as on the main screen: it returns true while any order is active.
        /// </summary>
        public virtual bool isPrintQueueBusy()
        {
            // a quick check to determine if action is required to remove jobs and ribbons from printers
            // to acoommadate the printer removal process
            if (OmOrderMonitor.Instance.ActiveOrders.Count > 0) { 
              return true;          
            }
            else { 
              return false; 
            }
        }

        public virtual bool NoPrintersAvailable()
        {
            return _noPrintersAvailable;
        }

        /// <summary>
        /// Runs before the form is shown, and the returned ViewChange decides whether it appears.
        /// Both single-healthy-printer cases redirect, so the user skips the choice.
        /// </summary>
        public virtual ViewChange ShouldShowForm()
        {
            _noPrintersAvailable = false;
            //function to determine at least 1 printer is healthy
            //if 1 printer healthy then select healthy printer and move back to printer main screen

            //check 1st printer
            PrinterSetupSettings.Instance.SetParameters("305",1);
            // Called for printer 1 before its device name is read; printer 2's device name is used
            // as stored.
            PrinterSetupSettings.Instance.MatchDeviceNameToSerialNumber();
            bool isHealthy1;
            String devName;
            IDevice dev;
            
            //first check if printer is healthy
            try
            {
                devName = PrinterSetupSettings.Instance.PrinterDeviceName;
                _logger.LogWarn("prtr1 {0}", devName);
                // Any exception while looking up the device or reading its health counts printer 1
                // as unhealthy instead of ending the check.
                dev = DeviceManager.Instance.GetDevice(devName);
                isHealthy1 = dev.DeviceHealthy;
            }
            catch (Exception e)
            {
                _logger.LogErr(e.Message);
                isHealthy1 = false;
            }

            //check 2nd printer
            PrinterSetupSettings.Instance.SetParameters("305", 2);
            bool isHealthy2;
            
            //first check if printer is healthy
            try
            {
                String devName2 = PrinterSetupSettings.Instance.PrinterDeviceName;
                _logger.LogWarn("prtr2 {0}", devName2);

                // Reads the device name from the settings again instead of using devName2; both
                // come from the same printer 2 selection.
                IDevice dev2 = DeviceManager.Instance.GetDevice(PrinterSetupSettings.Instance.PrinterDeviceName);
                isHealthy2 = dev2.DeviceHealthy;
            }
            catch (Exception e)
            {
                _logger.LogErr(e.Message);
                isHealthy2 = false;
            }
            // The outcomes are: healthy1 true and healthy2 false selects 1, the reverse selects 2,
            // both true shows the form, and both false goes back. Whenever the form is shown,
            // printer 2 stays selected from the check above until the user picks.
            _logger.LogWarn("healthy1={0} healthy2={1}", isHealthy1, isHealthy2);

            //if 1 printer healthy for printer 1 then select
            //if 1 printer healthy for printer 2 then select
            if (isHealthy1 && !isHealthy2)
            {
                _logger.LogWarn("select setting component 1");
                // Re-selects printer 1 because the health check left printer 2 selected; without
                // this call the next screen would work on printer 2.
                PrinterSetupSettings.Instance.SetParameters("305", 1);
                this.Redirect("continue");
                return ViewChange.NoChange;    // don't show this form
            }
            else if (!isHealthy1 && isHealthy2)
            {
                _logger.LogWarn("select setting component 2");
                // Printer 2 is already selected after the health check, so this call only restates
                // the choice.
                PrinterSetupSettings.Instance.SetParameters("305", 2);
                this.Redirect("continue");
                return ViewChange.NoChange;    // don't show this form
            }
            else if (isHealthy1 && isHealthy2)
            {
                // if both printers are healthy, present the selection to the user
                return ViewChange.NormalBegin; // show the form
            }
            else
            {
                // if both printers are unhealthy and can't show this form the go back to main menu
                this.Navigate("previous");
                // Lets NoPrintersAvailable tell the caller that the return to the previous screen
                // happened because neither printer was healthy.
                _noPrintersAvailable = true;
                return ViewChange.NoChange;    // don't show this form
            }
        }


    }
}
