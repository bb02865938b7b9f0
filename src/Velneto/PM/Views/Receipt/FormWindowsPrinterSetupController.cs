/*
 * Backs a setup screen for the Windows receipt printer. On entry it reads the "printer enabled"
 * flag from configuration and, only if that key exists, asks the device manager's Windows receipt
 * printer for its printer list and current printer. Those values are copied into a private buffer,
 * which the form edits through the enabled flag, the selected printer and next/previous stepping,
 * while the controller's own fields keep the values read at entry. ChangesMade compares the two,
 * and SaveAllSettings writes the buffer back to configuration and to the printer. EnteringForm
 * must run first, since the printer members all read the buffer it creates.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.WindowsReceiptPrinter;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

using System.Windows.Forms;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Receipt
{
    public class FormWindowsPrinterSetupController : SetupKioskFormController, FormWindowsPrinterSetup.IController
    {
        const string LOGGING_SOURCE = "FormWindowsPrinterSetupController";
        const string LOGGING_CLASS  = "FormWindowsPrinterSetupController";

        /// <summary>
        /// Editable copy of the settings; the index is -1 when nothing is selected and otherwise is
        /// the position in _printerNames of the selected name.
        /// </summary>
        private class ControllerBuffer
        {
            const int _NO_CONFIGURED_PRINTERS = -1;

            private bool     _printerEnabled;
            private string   _selectedPrinterName;
            private string[] _printerNames;
            private int      _selectedPrinterIndex = _NO_CONFIGURED_PRINTERS;

            //
            // CONSTRUCTORS
            //
            public ControllerBuffer(string[] printerNames)
            {
                // A null list becomes an empty array so the setter and the first/last queries can
                // read Length without null checks.
                if (printerNames == null)
                {
                    //no Windows printers are configured
                    _printerNames = new string[] { };
                }
                else
                {
                    _printerNames = printerNames;
                }
            }

            //
            // PRINTER ENABLED
            //
            public bool IsPrinterEnabled
            {
                get { return _printerEnabled; }
                set { _printerEnabled = value; }
            }

            //
            // SELECTED PRINTER
            //
            public int SelectedPrinterIndex
            {
                get { return _selectedPrinterIndex; }
            }

            public string SelectedPrinterName
            {
                get { return _selectedPrinterName; }

                // Lookup ignores case; for list {"A","B"} the value "b" gives index 1 and keeps
                // the name "b" as passed, an unknown or null value gives index 0 and name "A", and
                // an empty list gives -1 and null.
                set
                {
                    //did we get a printer name from the enablers that is also in our list?
                    bool foundMatch = false;

                    // The loop resets i, but it is declared outside the loop so the matching index
                    // survives the break.
                    int i = _NO_CONFIGURED_PRINTERS;
                    for (i = 0; i < _printerNames.Length; i++)
                    {
                        if (String.Compare(value, _printerNames[i], true) == 0)
                        {
                            foundMatch = true;
                            break;
                        }
                    }//end FOR each printer

                    if (!foundMatch)
                    {
                        if (_printerNames.Length < 1)
                        {
                            //there are no configurer Windows printers available for the combo box
                            //so, don't select anything
                            _selectedPrinterIndex = _NO_CONFIGURED_PRINTERS;
                            _selectedPrinterName = null;
                        }
                        else
                        {
                            //if there was no printer name from the enablers then
                            //default to the FIRST printer name
                            _selectedPrinterIndex = 0;
                            _selectedPrinterName = _printerNames[_selectedPrinterIndex];
                        }
                    }
                    else
                    {
                        //set the printer based on where we found the name in the list
                        _selectedPrinterIndex = i;
                        _selectedPrinterName = value;
                    }
                }//end prop "SelectedPrinterName"
            }


            //
            // METHODS
            //
            public string SelectPrinterByIndex(int index)
            {
                // An out-of-range index returns null and leaves the selection as it was; a valid
                // one goes through the setter so index and name stay in step.
                if ((index < 0) || (_printerNames.Length <= index))
                {
                    return null;
                }
                else
                {
                    SelectedPrinterName = _printerNames[index];
                    return SelectedPrinterName;
                }
            }

            //
            // QUERY METHODS
            //
            public bool IsFirstName
            {
                get
                {
                    // Also true when nothing is selected, which disables the up button and stops
                    // PreviousPrinter from stepping to index -2.
                    if ((_selectedPrinterIndex == _NO_CONFIGURED_PRINTERS) ||
                        (_selectedPrinterIndex == 0))
                        return true;
                    else
                        return false;
                }
            }

            public bool IsLastName
            {
                get
                {
                    // With three printers this is true at index 2; like IsFirstName it is also
                    // true when nothing is selected.
                    if ((_selectedPrinterIndex == _NO_CONFIGURED_PRINTERS) ||
                        (_selectedPrinterIndex == _printerNames.Length - 1))
                        return true;
                    else
                        return false;
                }
            }

        }//end private class ControllerBuffer
        //////////////////////////////////////////////////////


        private bool _printerEnabled = false;
        /// <summary>
        /// Values read in EnteringForm; they are the baseline ChangesMade compares the buffer
        /// against.
        /// </summary>
        private string _selectedPrinterName = null;
        /// <summary>
        /// Taken straight from the printer and may stay null; the buffer holds an empty array in
        /// that case.
        /// </summary>
        private string[] _printerNames = null;

        private WindowsReceiptPrinter _printer = null;
        private LoggingHelper _log = null;
        private ControllerBuffer _buffer = null;

        public FormWindowsPrinterSetupController(Navigator navigator) :
		    base(navigator)
        {
            _log = new LoggingHelper(LOGGING_SOURCE);
        }

        public virtual void EnteringForm()
        {
            // Same file and key that SaveAllSettings writes.
            string fileName = @"ReceiptSettings\GeneralSetting";
            string keyName = "WindowsPrinterEnabled";
            bool settingExists = false;

            //
            //first, see if the configuraiton value for the printer even exists
            //
            if (Cfg.ValueExists(fileName, keyName))
            {
                _printerEnabled = Cfg.GetBool(fileName, keyName);
                settingExists = true;
            }
            else
            {
                _log.LogErr("{0} . {1} --> Unable to access the config file path '{2}' and value '{3}'.",
                    LOGGING_SOURCE, LOGGING_CLASS, fileName, keyName);
            }



            //
            // set up printer stuff
            //
            bool printersAvailable = false;
            try
            {

                // Without the setting the device is never queried, _printer stays null and the
                // buffer gets an empty list.
                if (settingExists)
                {
                    //
                    // first, get all possible printers from the Windows Receipt Printer
                    //
                    DeviceManager devMgr = DeviceManager.Instance;
                    // A device of another type makes the cast throw, which the catch below logs.
                    _printer = (WindowsReceiptPrinter)devMgr.GetDevice("WINDOWSRECEIPTPRINTER");
                    _printerNames = _printer.AllPrinters;
                    if ((_printerNames == null) || (_printerNames.Length < 1))
                    {
                        //no printers were found!
                        _selectedPrinterName = null;		// let the Enabler deal with it later
                        _log.LogWarn("{0} . {1} --> No Windows printer has been selected. If this is the first time the printer is being setup this message can be safely ignored.",
                            LOGGING_SOURCE, LOGGING_CLASS);
                    }
                    else
                    {
                        printersAvailable = true;
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure here leaves printersAvailable false, so the rest of the method
                // carries on as if no printers exist.
                _log.LogErr("{0} . {1} --> Caught an exception. {2}", LOGGING_SOURCE, LOGGING_CLASS, e.Message);
            }



            //
            // now, get the currently selected printer from the Windows Receipt Printer
            //
            string thisPrinterName = null;
            bool printerIsSet = false;

            if (printersAvailable)
            {
                thisPrinterName = _printer.CurrentPrinter;
                // An empty current printer is treated like none.
                if ((thisPrinterName != null) && (string.Empty != thisPrinterName))
                {
                    printerIsSet = true;
                }
            }


            //
            // save the settings in our local memory (buffer) so we can restore
            // them later on cancel
            //
            _buffer = new ControllerBuffer(_printerNames);
            _buffer.IsPrinterEnabled = _printerEnabled;
            // The buffer is created from _printerNames whether or not printers were found, so
            // later members can always use it.
            if (printerIsSet)
            {
                // Going through the setter means an unknown current printer is replaced by the
                // first listed one, and the baseline takes that same value so entry alone is not a
                // change.
                _buffer.SelectedPrinterName = thisPrinterName;
                _selectedPrinterName = _buffer.SelectedPrinterName;
            }
            else
            {
                // With printers but no current one the first is preselected while the baseline
                // stays null, so ChangesMade reports a change.
                if(printersAvailable)
                    _buffer.SelectPrinterByIndex(0);
            }

        }

        #region Printers

        public bool ChangesMade
        {
            get
            {
                // String != compares by value and with case, so a name passed in with other casing
                // than the baseline counts as a change.
                bool changes = (_selectedPrinterName != _buffer.SelectedPrinterName) ||
                               (_printerEnabled != _buffer.IsPrinterEnabled);
                return changes;
            }
        }


        public bool SaveAllSettings()
        {
            bool saveSuccessful = true;

            try
            {
                //save the "printer enabled" value to configuration
                string fileName = @"ReceiptSettings\GeneralSetting";
                string keyName = "WindowsPrinterEnabled";

                // A missing key is not created; only an existing value is overwritten.
                if (Cfg.ValueExists(fileName, keyName))
                {
                    Cfg.SetBool(fileName, keyName, _buffer.IsPrinterEnabled);
                }
                //
                // save the selected printer to the Windows Receipt Printer
                //
                if ((_buffer.SelectedPrinterName != null) && (string.Empty != _buffer.SelectedPrinterName))
                {
                    _printer.CurrentPrinter = _buffer.SelectedPrinterName;
                }

            }
            catch (Exception e)
            {
                // A failure after the configuration write leaves that write in place while still
                // reporting false.
                saveSuccessful = false;
                _log.LogErr("{0} . SaveAllSettings --> Caught an exception. {1}",
                    LOGGING_CLASS, e.Message);
            }

            return saveSuccessful;
        }


        public bool IsWindowsPrinterEnabled
        {
            get { return _buffer.IsPrinterEnabled; }
            set { _buffer.IsPrinterEnabled = value; }
        }

        public string[] PrinterNames
        {
            // Unlike the buffer's list this can be null when no printers were found or the setting
            // was missing.
            get { return _printerNames; }
        }

        public string SelectedPrinter
        {
            get { return _buffer.SelectedPrinterName; }
            // An unknown name selects the first printer rather than leaving the old selection.
            set { _buffer.SelectedPrinterName = value; }
        }

        public void NextPrinter()
        {
            if (_buffer.IsLastName)
                return;

            // The IsLastName guard also covers the case where nothing is selected.
            _buffer.SelectPrinterByIndex(_buffer.SelectedPrinterIndex + 1);
        }

        public void PreviousPrinter()
        {
            if (_buffer.IsFirstName)
                return;

            _buffer.SelectPrinterByIndex(_buffer.SelectedPrinterIndex - 1);
        }

        public bool IsPrinterUpButtonEnabled
        {
            get
            {
                return !_buffer.IsFirstName;
            }
        }

        public bool IsPrinterDownButtonEnabled
        {
            get
            {
                return !_buffer.IsLastName;
            }
        }

        public bool IsPrinterReady
        {
            get
            {
                // A null or empty name returns false before the device is asked; a non-empty name
                // only exists when printers were listed, so _printer is set.
                if ((_buffer.SelectedPrinterName == null) || String.Empty == _buffer.SelectedPrinterName)
                {
                    return false;
                }

                //ask the Windows Printer if this printer is available
                return _printer.PrinterAvailable(_buffer.SelectedPrinterName);
            }
        }

        #endregion


        #region Buttons

        /// <summary>
        /// These overrides only pass through to the base controller.
        /// </summary>
        public override void HandleAction()
        {
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            return base.HandleStartOver();
        }


        #endregion



    }
}
