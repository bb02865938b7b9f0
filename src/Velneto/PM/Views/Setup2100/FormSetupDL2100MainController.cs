/*
 * Controller for the DL2100 printer setup screen. When the form is entered, it writes the "2100"
 * setup parameters into the shared PrinterSetupSettings singleton. Its do methods move to other
 * views by passing string keys to the inherited Navigate. Its query methods only read shared
 * singletons: the printer-enabled flag, the order monitor's active orders, network printer
 * capability, and the health of the generic printer devices. Failures during parameter setup or
 * device enumeration are logged rather than thrown.
 */
using System;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.GenericPrinter;

namespace Velneto.PM.Views.Setup2100
{
    public class FormSetupDL2100MainController : SetupKioskFormController, FormSetupDL2100Main.IController
    {

        #region Constructors

        public FormSetupDL2100MainController(Navigator navigator)
            :
            base(navigator)
        {
            _logger = new LoggingHelper("FormSetupDL2100Main");
        }

        #endregion

        #region Public methods

        public virtual void EnteringForm()
        {
            setPrinterSetupParameters();
        }

        public virtual void doTestPrint()
        {
            Navigate("2100TestPrint");
        }

        public virtual void doBlankTestPrint()
        {
            Navigate("2100BlankTestPrint");
        }

        public virtual void doGreetingCardTestPrint()
        {
            Navigate("2100GreetingCardTestPrint");
        }

        public virtual void doColorAdjust()
        {
            Navigate("2100ColorAdjust");
        }

        public virtual void doNetworkConnection()
        {
            Navigate("DL2100NetworkDeviceConfig");
        }

        public virtual bool getPrinterEnabled()
        {
            return PrinterSetupSettings.Instance.PrinterEnabled;
        }

        public virtual bool isPrintQueueBusy()
        {
            // Any active order counts as busy, whatever its state, so a single order of any kind
            // makes this return true.
            if (OmOrderMonitor.Instance.ActiveOrders.Count > 0)
            {
                return true;
            }
            return false;
        }

        public virtual bool CanIHaveNetworkPrinters()
        {
            return NetworkPrinterHelper.Instance.CanIHaveNetworkPrinters();
        }

        public virtual void removeNetworkConnectionCapability()
        {
            NetworkPrinterHelper.Instance.removeNetworkConnectionCapability();
        }
        /// <summary>
        /// Returns true only when the printer named in PrinterSetupSettings is healthy and no other
        /// generic printer is healthy. For example, if the configured printer and one other printer
        /// are both healthy, this returns false. If the configured printer is unhealthy, it returns
        /// false regardless of the other printers.
        /// </summary>
        public virtual bool isOnlyHealthy()
        {
            bool pyPrinterDevice = false;
            bool pbAppPrinterDevice = false;
            try
            {
                IDevice[] gpDevices = DeviceManager.Instance.GetDevices(typeof(GenericPrinter));
                GenericPrinter[] gpPrinters = new GenericPrinter[gpDevices.Length];
                // Every element of gpDevices must cast to GenericPrinter. Otherwise the copy
                // throws and both flags stay false.
                Array.Copy(gpDevices, gpPrinters, gpPrinters.Length);

                foreach (GenericPrinter aPrinter in gpPrinters)
                {
                    if (aPrinter.DeviceName == PrinterSetupSettings.Instance.PrinterDeviceName && aPrinter.DeviceHealthy)
                    {
                        pyPrinterDevice = true;
                    }

                    if (aPrinter.DeviceName != PrinterSetupSettings.Instance.PrinterDeviceName && aPrinter.DeviceHealthy)
                    {
                        pbAppPrinterDevice = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception, the flags keep whatever was found before it, so the answer
                // may reflect only some of the devices.
                _logger.LogErr(ex.Message);
            }
            
            if (pyPrinterDevice && !pbAppPrinterDevice)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Private methods

        private void setPrinterSetupParameters()
        {
            try
            {
                // Runs on every form entry. A failure is only logged, so the form opens with the
                // settings that were already in place.
                PrinterSetupSettings.Instance.SetParameters("2100", 0, "");
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.Message);
            }
        }

        #endregion

        #region Variables
        /// <summary>
        /// Created once in the constructor with the form's name, and shared by both methods that
        /// catch exceptions.
        /// </summary>
        LoggingHelper _logger;
        #endregion
    }
}
