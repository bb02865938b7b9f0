using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Printer
{
    /// <summary>
    /// The Select Printer screen of Setup Printer that allows for printer and ribbon management.
    /// This version is for single printer class which don't allow printer & ribbon swaps.
    /// </summary>
    public class FormSetupPrinterSelectPrinterController : SetupKioskFormController, FormSetupPrinterSelectPrinter.IController
    {
        private LoggingHelper _logger;
        private string _printerModel;

        public FormSetupPrinterSelectPrinterController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupPrinterSelectPrinterController");
        }

        /// <summary>
        /// Initialize when entering form.
        /// </summary>
        public virtual void EnteringForm()
        {

        }


        /// <summary>
        /// Used to determine which printer's settings are to be used.
        /// </summary>
        public string PrinterModel
        {
            get { return _printerModel; }
            set { _printerModel = value; }
        }


        /// <summary>
        /// Gets the serial number of the printer
        /// </summary>
        /// <param name="printerNumber">Printer number.</param>
        /// <returns>Printer serial number.  If there is none, try to internationalize the message "cannot be read"</returns>
        public virtual string getSerialNumber(int printerNumber)
        {
            // set the target printer to be displayed
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, printerNumber);

            // get printer serial number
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

        /// <summary>
        /// Gets the ribbon size of the printer
        /// </summary>
        /// <param name="printerNumber">Printer number.</param>
        /// <returns>Ribbon size.  If there is none, try to internationalize the message "cannot be read"</returns>
        public virtual string getRibbonSize(int printerNumber)
        {
            // set the target printer to be displayed
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, printerNumber);

            // get printer ribbon size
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
        /// Swaps the settings of the first printer with those of the second printer.
        /// </summary>
        public virtual void swapPrinters()
        {
            // get settings of the first printer
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, 1);
            string serialNumber = PrinterSetupSettings.Instance.PrinterSerialNumber;
            string defaultName = PrinterSetupSettings.Instance.PrinterDeviceName;
            bool enable = PrinterSetupSettings.Instance.PrinterEnabled;
            int patchId = PrinterSetupSettings.Instance.PrinterSelectedPatch;
            float postShiftRed = PrinterSetupSettings.Instance.PrinterShiftRed;
            float postShiftGreen = PrinterSetupSettings.Instance.PrinterShiftGreen;
            float postShiftBlue = PrinterSetupSettings.Instance.PrinterShiftBlue;
            short dminRed = PrinterSetupSettings.Instance.PrinterDMinRed;
            short dminGreen = PrinterSetupSettings.Instance.PrinterDMinGreen;
            short dminBlue = PrinterSetupSettings.Instance.PrinterDMinBlue;
            short dmaxRed = PrinterSetupSettings.Instance.PrinterDMaxRed;
            short dmaxGreen = PrinterSetupSettings.Instance.PrinterDMaxGreen;
            short dmaxBlue = PrinterSetupSettings.Instance.PrinterDMaxBlue;
            string calState = PrinterSetupSettings.Instance.PrinterCalibrationState;
            string calDate = PrinterSetupSettings.Instance.PrinterCalibrationTime;

            // get settings of the second printer
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, 2);
            string serialNumber2 = PrinterSetupSettings.Instance.PrinterSerialNumber;
            string defaultName2 = PrinterSetupSettings.Instance.PrinterDeviceName;
            bool enable2 = PrinterSetupSettings.Instance.PrinterEnabled;
            int patchId2 = PrinterSetupSettings.Instance.PrinterSelectedPatch;
            float postShiftRed2 = PrinterSetupSettings.Instance.PrinterShiftRed;
            float postShiftGreen2 = PrinterSetupSettings.Instance.PrinterShiftGreen;
            float postShiftBlue2 = PrinterSetupSettings.Instance.PrinterShiftBlue;
            short dminRed2 = PrinterSetupSettings.Instance.PrinterDMinRed;
            short dminGreen2 = PrinterSetupSettings.Instance.PrinterDMinGreen;
            short dminBlue2 = PrinterSetupSettings.Instance.PrinterDMinBlue;
            short dmaxRed2 = PrinterSetupSettings.Instance.PrinterDMaxRed;
            short dmaxGreen2 = PrinterSetupSettings.Instance.PrinterDMaxGreen;
            short dmaxBlue2 = PrinterSetupSettings.Instance.PrinterDMaxBlue;
            string calState2 = PrinterSetupSettings.Instance.PrinterCalibrationState;
            string calDate2 = PrinterSetupSettings.Instance.PrinterCalibrationTime;

            // set settings of second printer to first printer, and first printer to second printer

            // copy everything about printer
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, 1);
            PrinterSetupSettings.Instance.PrinterSerialNumber = serialNumber2;
            PrinterSetupSettings.Instance.PrinterDeviceName = defaultName2;
            PrinterSetupSettings.Instance.PrinterEnabled = enable2;
            PrinterSetupSettings.Instance.PrinterSelectedPatch = patchId2;
            PrinterSetupSettings.Instance.PrinterShiftRed = postShiftRed2;
            PrinterSetupSettings.Instance.PrinterShiftGreen = postShiftGreen2;
            PrinterSetupSettings.Instance.PrinterShiftBlue = postShiftBlue2;
            PrinterSetupSettings.Instance.PrinterDMinRed     = dminRed2;
            PrinterSetupSettings.Instance.PrinterDMinGreen = dminGreen2;
            PrinterSetupSettings.Instance.PrinterDMinBlue   = dminBlue2;
            PrinterSetupSettings.Instance.PrinterDMaxRed   = dmaxRed2;
            PrinterSetupSettings.Instance.PrinterDMaxGreen = dmaxGreen2;
            PrinterSetupSettings.Instance.PrinterDMaxBlue  = dmaxBlue2;
            PrinterSetupSettings.Instance.PrinterCalibrationState = calState2;
            PrinterSetupSettings.Instance.PrinterCalibrationTime = calDate2;

            PrinterSetupSettings.Instance.SetParameters(PrinterModel, 2);

            PrinterSetupSettings.Instance.PrinterSerialNumber = serialNumber;
            PrinterSetupSettings.Instance.PrinterDeviceName = defaultName;
            PrinterSetupSettings.Instance.PrinterEnabled = enable;
            PrinterSetupSettings.Instance.PrinterSelectedPatch = patchId;
            PrinterSetupSettings.Instance.PrinterShiftRed = postShiftRed;
            PrinterSetupSettings.Instance.PrinterShiftGreen = postShiftGreen;
            PrinterSetupSettings.Instance.PrinterShiftBlue = postShiftBlue;
            PrinterSetupSettings.Instance.PrinterDMinRed = dminRed;
            PrinterSetupSettings.Instance.PrinterDMinGreen = dminGreen;
            PrinterSetupSettings.Instance.PrinterDMinBlue = dminBlue;
            PrinterSetupSettings.Instance.PrinterDMaxRed = dmaxRed;
            PrinterSetupSettings.Instance.PrinterDMaxGreen = dmaxGreen;
            PrinterSetupSettings.Instance.PrinterDMaxBlue = dmaxBlue;
            PrinterSetupSettings.Instance.PrinterCalibrationState = calState;
            PrinterSetupSettings.Instance.PrinterCalibrationTime = calDate;
        }

        /// <summary>
        /// Handles selecting printers.  Sets the printer number that is selected in the printer setup settings.
        /// </summary>
        /// <param name="printerNumber">Printer number.</param>
        public virtual void selectPrinter(int printerNumber)
        {
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, printerNumber);
        }

        /// <summary>
        /// Continue to the appropriate next form.
        /// </summary>
        public virtual void Continue()
        {
            this.Navigate("continue");
        }


        /// <summary>
        /// Determines if the print queue is in progress.
        /// </summary>
        /// <returns>True if print queue is busy.</returns>
        public virtual bool isPrintQueueBusy()
        {
            if (OmOrderMonitor.Instance.ActiveOrders.Count > 0)
                return true;
            else
                return false;

        }


        /// <summary>
        /// Determines if the form should be shown to allow user to select printer in dual-printer scenario.
        /// </summary>
        /// <returns></returns>
        public virtual ViewChange ShouldShowForm()
        {
            string sn1 = "";
            // database setting
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, 1);
            PrinterSetupSettings.Instance.MatchDeviceNameToSerialNumber();
            bool is_printer1_working;
            try
            {
                IDevice printer1Device = DeviceManager.Instance.GetDevice(PrinterSetupSettings.Instance.PrinterDeviceName);
                sn1 = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
                if (sn1 == null) sn1 = "";
                is_printer1_working = printer1Device.DeviceHealthy;
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.Message);
                is_printer1_working = false;
            }

            string sn2 = "";
            // the other printer:
            PrinterSetupSettings.Instance.SetParameters(PrinterModel, 2);
            bool is_printer2_working;
            try
            {
                IDevice printer2Device = DeviceManager.Instance.GetDevice(PrinterSetupSettings.Instance.PrinterDeviceName);
                sn2 = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
                if (sn2 == null) sn2 = "";
                is_printer2_working = printer2Device.DeviceHealthy;
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.Message);
                is_printer2_working = false;
            }

            if (sn1.Equals(sn2))
            {
                // the printer serial number must be unique
                is_printer2_working = false;
            }
            
            if (is_printer1_working && (! is_printer2_working))
            {
                // printer1 is the only printer that's working
                PrinterSetupSettings.Instance.SetParameters(PrinterModel, 1);
                this.Redirect("continue");
                return ViewChange.Cancel;
            }
            else if (! is_printer1_working)
            {
                if (is_printer2_working)
                {
                    // printer2 is the only printer that's working
                    PrinterSetupSettings.Instance.SetParameters(PrinterModel, 2);
                    this.Redirect("continue");
                    return ViewChange.Cancel;
                }
            }
            else if (is_printer1_working)
            {
                if (is_printer2_working)
                {
                    // show printer-selection form
                    return ViewChange.NoChange;
                }
            }

            // no printer's working
            this.Navigate("previous");
            return ViewChange.Cancel;

        }
    }
}
