/*
 * Backs the 305 printer setup main screen by reporting the selected printer's stored settings as
 * display text, toggling its enabled flag and sending the navigator to the color, test print,
 * calibration-reset and calibration screens. Every getter reads the shared PrinterSetupSettings
 * singleton, so what it returns depends on which printer number was last passed to SetParameters.
 * EnteringForm reloads the current component number, so the screen starts from the printer already
 * chosen. Missing values become the localized "unavailable" label, and DeviceManager is queried to
 * tell whether the current printer is the only healthy one.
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
    public class FormSetup305MainController :
        SetupKioskFormController,
        FormSetup305Main.IController
    {
        private LoggingHelper _logger;
        public FormSetup305MainController(Navigator navigator) :
            base(navigator)
        {
            _logger = new LoggingHelper("FormSetup305MainController");
        }

        //
        // IController Implementation
        //

        public virtual void EnteringForm()
        {
            // Called when the form is entered
            setPrinterSetupParameters();
        }

        /// <summary>
        /// Each do* method only hands a navigation key to the base controller, so the key must
        /// match a transition the navigator knows.
        /// </summary>
        public virtual void doColorAdjust()
        {
            this.Navigate("305ColorAdjust");
        }

        public virtual void doTestPrint()
        {
            this.Navigate("305TestPrint");
        }

        public virtual void doResetCalibration()
        {
            this.Navigate("305ResetCalibration");
        }

        public virtual void doCalibration()
        {
            this.Navigate("calibration");
        }

        /// <summary>
        /// Flips the stored enabled flag rather than only clearing it, so calling this on a
        /// disabled printer enables it again. It returns true when reading the flag back gives the
        /// value just written, and false otherwise.
        /// </summary>
        public virtual bool doDisablePrinter()
        {
            bool temp = PrinterSetupSettings.Instance.PrinterEnabled;
            bool changeTo = !temp;
            PrinterSetupSettings.Instance.PrinterEnabled = changeTo;

            if (PrinterSetupSettings.Instance.PrinterEnabled == changeTo)
            {
                return true;    // success
            }
            else
            {
                return false;   // failure
            }
        }

        public virtual string getSerialNumber()
        {
            //read printer information from component settings
            string serialNumber = PrinterSetupSettings.Instance.PrinterSerialNumber;
            // Only the empty string maps to the label; a null value is not equal to "" and is
            // returned unchanged, and the ribbon and calibration-time getters below behave the
            // same way.
            if (serialNumber == "")
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
            }
            else
            {
                return serialNumber;
            }
        }

        public virtual bool getPrinterEnabled()
        {
            return PrinterSetupSettings.Instance.PrinterEnabled;
        }

        public virtual string getRibbonRemain()
        {
            //get remaining ribbon
            string ribbonRemain = PrinterSetupSettings.Instance.RibbonRemain;
            if (ribbonRemain == "")
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
            }
            else
            {
                // The localized template receives the stored remaining-ribbon text as its {0}
                // argument, so a stored "120" is placed wherever the template puts its
                // placeholder.
                return string.Format(MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonRemain"), ribbonRemain);
            }
        }

        public virtual string getRibbonSize()
        {
            //get ribbon size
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

        public virtual string getCalibrationStateType()
        {
            //get calibration state
            return PrinterSetupSettings.Instance.PrinterCalibrationState;
        }

        /// <summary>
        /// Unlike getCalibrationStateType, which returns the stored value raw, this maps the three
        /// known CalibrationState values to localized labels and passes any other state string
        /// through untranslated.
        /// </summary>
        public virtual string getCalibrationState()
        {
            //get calibration state
            string calibrationState = PrinterSetupSettings.Instance.PrinterCalibrationState;
            if (calibrationState == CalibrationState.Instance.CalStateUnknown)
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
            }
            else if (calibrationState == CalibrationState.Instance.CalStateSuccess)
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterStateSuccess");
            }
            else if (calibrationState == CalibrationState.Instance.CalStateDefault)
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterStateDefault");
            }
            else
            {
                return calibrationState;
            }
        }

        public virtual string getCalibrationTime()
        {
            //get calibration timestamp
            string calibrationTime = PrinterSetupSettings.Instance.PrinterCalibrationTime;
            if (calibrationTime == "")
            {
                return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
            }
            else
            {
                return calibrationTime;
            }
        }

        /// <summary>
        /// Returns true whenever the order monitor holds at least one active order, whichever
        /// printer the order uses.
        /// </summary>
        public virtual bool isPrintQueueBusy()
        {
            // a quick check to determine if action is required to remove jobs and ribbons from printers
            // to acoommadate the printer removal process
            if (OmOrderMonitor.Instance.ActiveOrders.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the device named in the settings is healthy and no other
        /// GenericPrinter device is healthy. For example, a healthy current printer plus one
        /// healthy other printer gives false, and an unhealthy current printer always gives false.
        /// </summary>
        public virtual bool isOnlyHealthy()
        {
            //function to determine if the current printer is the only healthy one
            bool healthyCurrent = false;
            bool healthyOther = false;
            try
            {
                IDevice[] devices = DeviceManager.Instance.GetDevices(typeof(Velneto.RetailPlatform.GenericPrinter.GenericPrinter));
                Velneto.RetailPlatform.GenericPrinter.GenericPrinter[] phds = new Velneto.RetailPlatform.GenericPrinter.GenericPrinter[devices.Length];
                Array.Copy(devices, phds, phds.Length);
                foreach (IDevice d in phds)
                {
                    // Both tests run for every device, so the device matching the stored name can
                    // only set healthyCurrent, while any other healthy device sets healthyOther.
                    if ((d.DeviceName == PrinterSetupSettings.Instance.PrinterDeviceName) && (d.DeviceHealthy == true))
                    {
                        healthyCurrent = true;
                    }
                    if ((d.DeviceName != PrinterSetupSettings.Instance.PrinterDeviceName) && (d.DeviceHealthy == true))
                    {
                        healthyOther = true;
                    }
                }
            }
            catch (Exception e)
            {
                // cannot find device - may not be attached or configured, assume not healthy
                _logger.LogErr(e.Message);
            }

            // If the lookup throws, each flag keeps whatever the loop had set before the
            // exception; if no device was read, both are false and the result is false.
            if (healthyCurrent && !healthyOther)
            {
                return true;
            }
            return false;
        }


        //
        // Private Methods
        //
        private void setPrinterSetupParameters()
        {
            //load printer number to load setup data
            PrinterSetupSettings.Instance.SetParameters("305", PrinterSetupSettings.Instance.ComponentNumber);
        }

    }
}
