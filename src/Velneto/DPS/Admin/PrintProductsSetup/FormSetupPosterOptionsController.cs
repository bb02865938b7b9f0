/*
 * Backs the kiosk admin screen for poster printer options. EnteringForm loads the following
 * settings from PrinterConfigurationHelper into fields: canvas and faux-canvas operation,
 * paper-cut mode, and the 24/42 inch paper and canvas sizes. The form then reads and changes these
 * through properties, and every setter marks the state as changed. On Save, SaveSettings writes
 * the fields back, updates fulfillment step columns and roll widths, and finally sets the
 * releasing flag of each column's poster logical printer. EnteringForm must run first, because it
 * replaces the field defaults and clears the change flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.DPS.CommonForms;
using Velneto.PM.CommonForms;
using Velneto.DPS.AppObjects;


namespace Velneto.DPS.Admin.PrintProductsSetup
{
    /// <summary>
    /// HandlePrevious, used to leave the screen after Save or Cancel, is inherited from
    /// SetupKioskFormController.
    /// </summary>
    class FormSetupPosterOptionsController : SetupKioskFormController, FormSetupPosterOptions.IController
    {
        private const string               PaperCutPosterPrinters = "PaperCutPosterPrinters";
        /// <summary>
        /// Is78xxPosterAvailable tests this with String.Contains, so it matches any substring of
        /// the whole comma-separated text, not whole entries only.
        /// </summary>
        private const string               PaperCutPosterDevices = "EPSON7880PRINTER,EPSON7800PRINTER,EPSON7890PRINTER";
        private const string               EpsonFamilyName = "EpsonPoster";
        /// <summary>
        /// These strings are the values stored in the PaperSizes and CanvasSizes arrays, both when
        /// read and when written.
        /// </summary>
        private const string               Value24Inch = "24" ;
        private const string               Value42Inch = "42" ;

        LoggingHelper _log = new LoggingHelper("FormSetupPosterOptions");

        /// <summary>
        /// Set by every property setter, even when the new value equals the old one; cleared only
        /// at the end of EnteringForm.
        /// </summary>
        private bool _haveChanges;
        private bool _canvasOperation;
        private bool FauxCanvasOperation
        {
            get;
            set;
        }
        private string _posterPaperCutMode;
        /// <summary>
        /// These defaults apply only until EnteringForm resets all four size flags from the stored
        /// configuration.
        /// </summary>
        private bool _b24InchPaper = true;
        private bool _b42InchPaper = false;
        private bool _b24InchCanvas = true;
        private bool _b42InchCanvas = false;
        protected PleaseWaitDialog         _pleaseWaitBox = null;

        public FormSetupPosterOptionsController(Navigator navigator) : base(navigator) {}

        public void EnteringForm()
        {
            _canvasOperation = PrinterConfigurationHelper.CanvasPosterLP;
            FauxCanvasOperation = PrinterConfigurationHelper.FauxCanvasPosterLP;
            _posterPaperCutMode = PrinterConfigurationHelper.PaperCutMode;

            try
            {
                // Each flag is cleared before the stored list is scanned, so a size that is absent
                // from the list ends up false. For example, {"42"} gives 24 false and 42 true, and
                // a null list leaves both false. Values other than "24" and "42" are ignored.
                _b24InchPaper = false;
                _b42InchPaper = false;
                string[] paperSizes = PrinterConfigurationHelper.PaperSizes;
                if (paperSizes != null)
                {
                    foreach (string paperSize in paperSizes)
                    {
                        switch (paperSize)
                        {
                            case Value24Inch:
                                _b24InchPaper = true;
                                break;
                            case Value42Inch:
                                _b42InchPaper = true;
                                break;
                        }
                    }
                }
                _b24InchCanvas = false;
                _b42InchCanvas = false;
                string[] canvasSizes = PrinterConfigurationHelper.CanvasSizes;
                if (canvasSizes != null)
                {
                    foreach (string canvasSize in canvasSizes)
                    {
                        switch (canvasSize)
                        {
                            case Value24Inch:
                                _b24InchCanvas = true;
                                break;
                            case Value42Inch:
                                _b42InchCanvas = true;
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // If reading fails partway, the flags keep whatever was set before the exception,
                // and the form still opens.
                _log.LogErr("Exception occurred while getting the selected media sizes. {0}", e.ToString());
            }
            // Cleared after loading so that the values just read do not count as user changes.
            _haveChanges = false;
        }

        public bool SettingsChanged { get { return _haveChanges; } }

        public void SaveBtnClicked()
        {
            if (_haveChanges)
            {
                // While any order is active, the busy message is shown and the screen stays open
                // with its unsaved changes kept.
                if (OrderStatusHelper.Instance.AnyActiveOrders())
                {
                    MyDialog("PrinterSetup.MessageBusy");
                }
                else
                {
                    SaveSettings();
                    HandlePrevious();
                }
            }
            else
            {
                // With nothing changed, Save just leaves the screen like Cancel and writes
                // nothing.
                CancelBtnClicked();
            }
        }

        public void CancelBtnClicked()
        {
            HandlePrevious();
        }

        public bool CanvasMediaOperation
        {
            set
            {
                _canvasOperation = value;
                _haveChanges = true;
            }
            get { return _canvasOperation; }
        }

        public bool FauxCanvasMediaOperation
        {
            set
            {
                FauxCanvasOperation = value;
                _haveChanges = true;
            }
            get { return FauxCanvasOperation; }
        }

        public bool FauxCanvasMediaOperationPossible
        {
            get
            {
                // Faux canvas is only offered when the "AnyFauxCanvasPrinter" device is enabled.
                return(EnablerManager.IsDeviceEnabled("AnyFauxCanvasPrinter"));
            }
        }

        public string PosterPaperCutMode
        {
            set
            {
                _posterPaperCutMode = value;
                _haveChanges = true;
            }
            get { return _posterPaperCutMode; }
        }

        public bool Is78xxPosterAvailable
        {
            get
            {
                // Both conditions are required: the last configured EpsonPoster device must match
                // the device list, and the PaperCutPosterPrinters device must be enabled.
                return PaperCutPosterDevices.Contains(ConnectConfigHelper.Helper.GetLastConfiguredDevice(EpsonFamilyName)) && EnablerManager.IsDeviceEnabled(PaperCutPosterPrinters);
            }
        }

        public bool ShowSizeSelection
        {
            get
            {
                return PrinterConfigurationHelper.ShowPosterSizeSelection;
            }
        }

        public bool Size24Supported
        {
            get
            {
                return _b24InchPaper;
            }
            set
            {
                _b24InchPaper = value;
                _haveChanges = true;
            }
        }

        public bool Size42Supported
        {
            get
            {
                return _b42InchPaper;
            }
            set
            {
                _b42InchPaper = value;
                _haveChanges = true;
            }
        }

        public bool CanvasSize24Supported
        {
            get
            {
                return _b24InchCanvas;
            }
            set
            {
                _b24InchCanvas = value;
                _haveChanges = true;
            }
        }

        public bool CanvasSize42Supported
        {
            get
            {
                return _b42InchCanvas;
            }
            set
            {
                _b42InchCanvas = value;
                _haveChanges = true;
            }
        }

        private void SaveSettings()
        {
            // One helper instance is shared by the column updates in the first block and the
            // column scan in the second.
            FulfillmentStepHelper stepHelper = new FulfillmentStepHelper();
            try
            {
                PrinterConfigurationHelper.CanvasPosterLP = _canvasOperation;
                PrinterConfigurationHelper.FauxCanvasPosterLP = FauxCanvasOperation;
                PrinterConfigurationHelper.PaperCutMode = _posterPaperCutMode;
                // The paper-cut mode is always stored, but it is pushed to the printer only when a
                // matching Epson poster device is available.
                if(Is78xxPosterAvailable)
                {
                    PrinterConfigurationHelper.SwitchPosterPaperCutMode(_posterPaperCutMode);
                }

                stepHelper.SetEnabledForColumn("CanvasPosters", _canvasOperation);
                stepHelper.SetEnabledForColumn("FauxCanvasPosters", FauxCanvasOperation);

                // When size selection is hidden, the stored paper and canvas size lists and roll
                // widths are left untouched.
                if (PrinterConfigurationHelper.ShowPosterSizeSelection)
                {
                    string[] paperSizes = null;
                    // Neither box checked falls through to the last branch, so paper is saved as
                    // {"24"} with a 24-inch Canon roll. When both are checked, the Canon paper
                    // size is not switched.
                    if(_b24InchPaper && _b42InchPaper)
                    {
                        paperSizes = new string[] { Value24Inch, Value42Inch };
                    }
                    else if(_b42InchPaper)
                    {
                        paperSizes = new string[] { Value42Inch };
                        PrinterConfigurationHelper.SwitchCanonPosterPaperSize(PrinterConfigurationHelper.PosterRollWidth._42);
                    }
                    else
                    {
                        paperSizes = new string[] { Value24Inch };
                        PrinterConfigurationHelper.SwitchCanonPosterPaperSize(PrinterConfigurationHelper.PosterRollWidth._24);
                    }
                    PrinterConfigurationHelper.PaperSizes = paperSizes;

                    // Canvas sizes are written only while canvas operation is on; otherwise the
                    // previously stored canvas settings stay as they were.
                    if (_canvasOperation)
                    {
                        string[] canvasSizes = null;
                        // Starts at 42 so that checking both sizes keeps a 42-inch maximum; only
                        // the 24-only branch lowers it. As with paper, checking neither canvas
                        // size is saved as 24 only.
                        PrinterConfigurationHelper.PosterRollWidth maxCanvasSize = PrinterConfigurationHelper.PosterRollWidth._42;
                        if (_b24InchCanvas && _b42InchCanvas)
                        {
                            canvasSizes = new string[] { Value24Inch, Value42Inch };
                        }
                        else if (_b42InchCanvas)
                        {
                            canvasSizes = new string[] { Value42Inch };
                            PrinterConfigurationHelper.SwitchCanonPosterCanvasSize(PrinterConfigurationHelper.PosterRollWidth._42);
                            // The width limit is set only when a single canvas size is chosen, but
                            // the maximum width below is set in every case.
                            PrinterConfigurationHelper.SetProdDestWidthLimit(PrinterConfigurationHelper.PosterRollWidth._42);
                        }
                        else
                        {
                            canvasSizes = new string[] { Value24Inch };
                            PrinterConfigurationHelper.SwitchCanonPosterCanvasSize(PrinterConfigurationHelper.PosterRollWidth._24);
                            PrinterConfigurationHelper.SetProdDestWidthLimit(PrinterConfigurationHelper.PosterRollWidth._24);
                            maxCanvasSize = PrinterConfigurationHelper.PosterRollWidth._24;
                        }
                        // The 42-inch canvas flag and its step column follow the checkbox
                        // directly, regardless of which branch ran above.
                        PrinterConfigurationHelper.Canvas42InchPosterLP = _b42InchCanvas;
                        stepHelper.SetEnabledForColumn("42InchCanvasPoster", _b42InchCanvas);
                        PrinterConfigurationHelper.CanvasSizes = canvasSizes;
                        PrinterConfigurationHelper.SetProdDestMaxWidth(maxCanvasSize);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while saving the selected configuration settings. {0}", e.ToString());
            }

            // Kept in a separate try so that releasing flags are still updated even if the first
            // block threw partway through.
            try
            {
                // Releasing is enabled only when canvas and faux canvas are both off and at most
                // one paper size is checked. Example: canvas off, faux off, 24 on, 42 off gives
                // true; checking both paper sizes gives false. Size flags are used even when size
                // selection is hidden.
                bool enableReleasing = (!_canvasOperation && !FauxCanvasOperation && (!_b24InchPaper || !_b42InchPaper));
                ColumnInfo colInfo;
                for(int i = 0; i < stepHelper.NumberOfColumns; i++)
                {
                    colInfo = stepHelper.GetColumnInfo(i);
                    // Columns without a poster logical printer name are skipped; every other
                    // column gets the same flag.
                    if(colInfo.PosterLP != null && colInfo.PosterLP.Length > 0)
                    {
                        PosterLPHelper.SetLPReleasing(colInfo.PosterLP, enableReleasing);
                    }

                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while setting all of the poster logical printers' releasing flag. {0}", e.ToString());
            }
        }

        void MyDialog(String messageTag)
        {
            // Shows a modal alert with a single OK button; the message text is looked up by the
            // given key.
            KioskMessageBox _popup = new KioskMessageBox();
            _popup.TextColor = Color.White;
            _popup.LabelDatabaseKeys = "Common.OK";
            _popup.ButtonDatabaseKeys = "Dialog.Button.OK";
            _popup.BackgroundDatabaseKey = "Dialog.Background.Alert";
            _popup.MessageDatabaseKey = messageTag; ;
            _popup.ShowDialog();
        }

        string MyPleaseWait
        {
            set { 
                // A null value hides and disposes any open wait box. Any other value creates a new
                // box showing that text.
                if( null == value) {
                    if( null != _pleaseWaitBox) {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                }
                else {
                    _pleaseWaitBox = new PleaseWaitDialog();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.Visible = true;
                    // Update forces the box to paint at once, so it appears even while the UI
                    // thread stays busy with following work.
                    _pleaseWaitBox.Update();
                }
            }
        }
    }
}
