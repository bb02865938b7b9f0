/*
 * Drives a form that adjusts a thermal backprinter's print density by reading and writing the
 * printer's strobe offset. On entry, Init creates the density-adjust object, OpenConnection opens
 * the printer by serial number, and the current offset is rounded to the form's step size and held
 * in m_densityValue. The form reads and changes that value through the properties. Save writes it
 * back as the strobe offset, then closes the printer and returns to the previous form. Cancel does
 * the same without writing. Stop discards the device object, so Init must run again before the
 * next use.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ThermalBackprintDensityAdjust;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.GenericPrinter;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.Printers
{
    /// <summary>
    /// This class controls the setup kiosk form backprinter modify.
    /// </summary>
    public class FormBackprinterModifyController : SetupKioskFormController, FormBackprinterModify.IController
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Created lazily in Init and set to null in Stop, so it is null whenever the form is not
        /// active.
        /// </summary>
        Thermal7xxxBackprintDensityAdjust m_bda;
        /// <summary>
        /// Set only when OpenPrinter succeeds, so Stop calls ClosePrinter only for a printer that
        /// was actually opened.
        /// </summary>
        private bool m_open;
        private int m_strobeTime, m_densityValue;

        public FormBackprinterModifyController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormBackprinterModifyController");
        }

        public virtual void EnteringForm()
        {
            bool returnToPrevious = false;
            try
            {
                // The && short-circuits, so OpenConnection, which dereferences m_bda, runs only
                // after Init has succeeded.
                if (Init() && OpenConnection())
                {
                    m_strobeTime = m_bda.GetStrobeTime();
                    int strobeOffset = m_bda.GetStrobeOffset();
                    // Truncates the offset toward zero to a multiple of the step. For example,
                    // offset 17 with step 5 gives 17 - 2 = 15, and -17 gives -17 - (-2) = -15. A
                    // step of 0 throws DivideByZeroException, which the catch below turns into the
                    // error dialog and a return.
                    m_densityValue = strobeOffset - (strobeOffset % (DensityStepValue));
                    _logger.LogInfo("EnteringForm: strobeTime:[{0}] strobeOffest:[{1}] rounded densityValue:[{2}]", 
                                                m_strobeTime, strobeOffset, m_densityValue);
                }
                else
                {
                    showErrorDialog("FormBackprinterModify.ErrorCommunicating");
                    returnToPrevious = true;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error: " + ex.ToString());
                showErrorDialog("FormBackprinterModify.ErrorCommunicating");
                returnToPrevious = true;
            }

            // Both failure paths, a false result and an exception, end here, so the printer is
            // closed and the form left only once.
            if (returnToPrevious)
            {
                CancelBtnClicked();
            }
        }

        public void SaveBtnClicked()
        {
            // SaveData catches its own exceptions, so Stop and HandlePrevious run even when the
            // write fails.
            SaveData();
            Stop();
            HandlePrevious();
        }

        public void CancelBtnClicked()
        {
            Stop();
            HandlePrevious();
        }

        //
        // Events/properties required by form:
        //
        public virtual string PrinterName
        {
            get
            {
                return PrinterSetupSettings.Instance.PrinterDeviceName;
            }
        }

        public virtual string SerialNumber
        {
            get
            {
                string rtnVal = PrinterSetupSettings.Instance.PrinterSerialNumber;
                if ((rtnVal == null) || (rtnVal.Length == 0))
                {
                    // Falls back to a second source when the stored serial number is null or
                    // empty. If that is also empty, the localized "unavailable" label is returned
                    // in its place.
                    rtnVal = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
                    if ((rtnVal == null) || ( rtnVal.Length == 0 ))
                    {
                        rtnVal = MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
                    }
                }
                return rtnVal;
            }
        }

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.CONTINUE_CURRENT;
        }

        public virtual int DensityCurrentValue
        {
            get
            {
                return m_densityValue;
            }
            // Changes only the cached value. Nothing reaches the printer until SaveBtnClicked
            // calls SaveData.
            set
            {
                m_densityValue = value;
            }
        }

        public virtual int DensityMaxValue
        {
            get
            {
                return BackPrintSetupHelper.BackprinterDensityMax;
            }
        }

        public virtual int DensityMinValue
        {
            get
            {
                return BackPrintSetupHelper.BackprinterDensityMin;
            }
        }

        public virtual int DensityStepValue
        {
            get
            {
                return BackPrintSetupHelper.BackprinterDensityStepBy;
            }
        }

        public virtual bool IsBackprinterOK
        {
            get
            {
                bool rtnVal = false;
                try
                {
                    // After Stop, m_bda is null, so this throws. The exception is logged and the
                    // property reports false.
                    rtnVal = m_bda.IsBackprinterOkay;
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error in IsBackprinterOK: " + ex.ToString());
                }
                return rtnVal;
            }
        }

        private void SaveData()
        {
            try
            {
                // Any nonzero return code is treated as a failed write and shown to the user. The
                // code is logged in every case.
                ushort retVal = m_bda.SetStrobeOffset(m_densityValue);
                if (retVal != 0)
                {
                    showErrorDialog("FormBackprinterModify.ErrorCommunicating");
                }
                _logger.LogInfo("SaveData: SetStrobeOffset of {0} return code={1}", m_densityValue, retVal);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error in SaveData: " + ex.ToString());
            }
        }

        /// <summary>
        /// Initialize the interface object
        /// </summary>
        public bool Init()
        {
            bool rtVal = false;
            try
            {
                // An existing instance is reused, so repeated Init calls do not replace the device
                // object.
                if (m_bda == null)
                {
                    m_bda = new Thermal7xxxBackprintDensityAdjust();
                }
                rtVal = true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Init(): Error: " + ex.ToString());
            }
            return rtVal;
        }

        /// <summary>
        /// Open connection with driver.
        /// </summary>
        private bool OpenConnection()
        {
            bool rtVal = false;
            try
            {
                // May be the "unavailable" label text rather than a real serial number, and it is
                // passed to OpenPrinter as is.
                string pnSer = SerialNumber;
                if (m_bda.OpenPrinter(pnSer))
                {
                    _logger.LogInfo("OpenConnection: OK for SN: [" + pnSer + "]");
                    m_open = true;
                    rtVal = true;
                }
                else
                {
                    _logger.LogErr("OpenConnection: FAILED to open printer with SN: [" + pnSer + "]");
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("OpenConnection(): Error: " + ex.ToString());
            }
            return rtVal;
        }

        private void Stop()
        {
            try
            {
                if (m_open)
                {
                    m_bda.ClosePrinter();
                }
                // The flag and the object are reset even when the printer was never opened, so the
                // next entry starts from a fresh Init.
                m_open = false;
                m_bda = null;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Stop(): Error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Show Error Dialog
        /// </summary>
        private void showErrorDialog(string msgTag)
        {
            KioskMessageBox dlg = new KioskMessageBox();

            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.MessageDatabaseKey = msgTag;
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.ButtonDatabaseKeys = "Dialog.Button.OK";

            dlg.TopMost = true;
            // Modal call that blocks until the user presses OK. The EnteringForm failure paths
            // navigate back only after the dialog is dismissed.
            dlg.ShowDialog();
        }

    }
}
