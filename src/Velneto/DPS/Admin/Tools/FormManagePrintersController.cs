#if !DCMA_BASE
#pragma warning disable 0618
#pragma warning disable 1591
#pragma warning disable 1634, 1691

using System;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;

/// A form's controller provides programming logic for the form and handles its events.
namespace Velneto.DPS.Admin.Tools
{
    public class FormManagePrintersController : KioskFormController, FormManagePrinters.IController
    {
        private const string c68xxLPName = "68XXLP";
        private const string c5x7ThermalLPName = "5x7ThermalLP";
        private EPXHOPMANAGERLib.IEpxPhysicalPrinterControl2 _ppControl;
        private Velneto.RetailPlatform.Logging.LoggingHelper _log;

        public FormManagePrintersController(Navigator navigator)
            : base(navigator)
        {
            _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormManagePrinters");
        }
        /// <summary>Handle the EnteringForm event from the FormManagePrinters form.</summary>
        public void EnteringForm()
        {
            // get the hop error handler object.
            try
            {
                if (_ppControl == null)
                {
                    EPXHOPMANAGERLib.IEpxHopErrorHandler hopErr;

                    hopErr = (EPXHOPMANAGERLib.IEpxHopErrorHandler)RetailPlatform.PermanentServices.PermanentServices.GetService("EpxHOPMgr");
                    if (hopErr == null)
                    {
                        hopErr = new EPXHOPMANAGERLib.EpxHopErrorHandlerClass();
                        hopErr.InitHOP();
                    }
                    _ppControl = (EPXHOPMANAGERLib.IEpxPhysicalPrinterControl2)hopErr;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception while getting HOP Manager. {0}", ex.ToString());
            }
        }
        /// <summary>Gets/Sets the printers paused property.</summary>
        public bool PrintersPaused
        {
            get
            {
                if (_ppControl == null)
                    return false;
                bool fRet = false;
                try
                {
                    int iPrinting = 0, iPaused = 0;
                    _ppControl.GetReleasingCounts(c68xxLPName, ref iPrinting, ref iPaused);
                    if (iPaused > 0)
                        fRet = true;
                    _ppControl.GetReleasingCounts(c5x7ThermalLPName, ref iPrinting, ref iPaused);
                    if (iPaused > 0)
                        fRet = true;
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the state of the printers. {0}", ex.ToString());
                }
                return fRet;
            }
            set
            {
                if (_ppControl == null)
                    return;
                try
                {
                    // first get an array of physical printers by getting an IDevice list
                    // and extracting the HOP printers only
                    RetailPlatform.Device.IDevice[] printers = RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevices(typeof(RetailPlatform.GenericPrinter.GenericPrinter));
                    foreach (RetailPlatform.Device.IDevice device in printers)
                    {
                        if (device.DeviceHealthy)
                        {
                            RetailPlatform.Device.IHopPrinter hopDevice = device as RetailPlatform.Device.IHopPrinter;
                            if (hopDevice != null)
                            {
                                // only iterate through the small format printers
                                if (hopDevice.LogicalPrinterName.Equals(c68xxLPName)
                                     || hopDevice.LogicalPrinterName.Equals(c5x7ThermalLPName))
                                {
                                    string printerName = hopDevice.PhysicalPrinterName;
                                    _ppControl.SetReleasingJobs(printerName, !value);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while setting the releasing jobs state of the small format printers. {0}", ex.ToString());
                }
            }
        }
    }
}
#endif
