using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Collections.Generic;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Config;
using Communications;



namespace Velneto.RetailPlatform.NipponPrimexUsbReceiptPrinter
{
    public class NipponPrimexUsbReceiptPrinter : ReceiptPrinterDeviceBase
    {
        #region Private vars

        const int ERROR_INSUFFICIENT_BUFFER = 122;
        private string _path;
        private string _model;
        private string _printerInfo; 
        const string USB_PRINTER_MODEL_KEY = "UsbPrinterModels";
        private string _lastDevFoundKey = "";
        private ReceiptPrinterDeviceStatus _currentStatus = ReceiptPrinterDeviceStatus.Offline;

        // _validDosDeviceSubstrings is used to search through the DosDevice mappings to map the
        // particular type of receipt printer to the DosDevice path.
        private Hashtable _validDosDeviceSubstrings = new Hashtable();

        // Status/Error Flags
        private Byte LOW_PAPER           = 0x01;
        private Byte HEAD_OPEN           = 0x02;
        private Byte PAPER_END           = 0x04;
        private Byte ABNORMAL_HEAD_TEMP  = 0x08;
        private Byte CUTTER_ERROR        = 0x10;
        private Byte PRESENTER_ERROR     = 0x40;

        #endregion

        #region Interop stuff

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern uint QueryDosDevice(string lpDeviceName, IntPtr lpTargetPath, uint ucchMax);

        #endregion

        public NipponPrimexUsbReceiptPrinter()
        {
        }

        protected override bool DoInitObject()
        {
            LoadReceiptPrinterModels();
            _printerInfo = null;
            _lastDevFoundKey = ValueConfigurationKey + @"\LastReceiptPrinterDeviceFound\";

            return LoadPrinterDefinitionFile();
        }

        protected override bool DoInitDevice()
        {
            // default to not healthy
            _deviceHealthy = false;
            _errorCode = DeviceStatusCode.Error;

            string eventString = "";

            // check to see if a printer is attached
            if (UsbReceiptPrinterPresent())
            {
                // device is healthy
                _deviceHealthy = true;
                _errorCode = DeviceStatusCode.OK;

                PrinterStatus();

                // Checking status if printer is there...
                // Any error means we should get out and do not attempt to get the printer model number.
                if (_currentStatus != ReceiptPrinterDeviceStatus.OnlineAndIdle)
                {
                    eventString = " (" + _currentStatus.ToString() + ")";
                    _errorCode = DeviceStatusCode.Warning;
                }
                else
                {
                    PrinterInfo();
                } 
            }

            // Update the DeviceInfo string if needed.
            if (String.IsNullOrEmpty(_printerInfo))
            {
                // Printer Info is not set (reading from the printer has failed a variety of reasons).
                // Pull last known printer information in from the config.
                _printerInfo = LastReceiptPrinterInfo;
            }
            else
            {
                // Printer Info is set ... Update the last known printer info stored in the config.
                LastReceiptPrinterInfo = _printerInfo;

                // parse through the firmware info and write info out separately in the config
                int i;
                const string VERSION_STRING = "Ver.";
                i = _printerInfo.LastIndexOf(VERSION_STRING);
                if (i >= 0)
                {
                    string model = _printerInfo.Substring(0, i);
                    model = model.Trim();
                    Cfg.SetString(_lastDevFoundKey, "PrinterModel", model);

                    if (i >= 0 && _printerInfo.Length > VERSION_STRING.Length + i)
                    {
                        string FW = _printerInfo.Substring(i + VERSION_STRING.Length);
                        FW = FW.Trim();
                        Cfg.SetString(_lastDevFoundKey, "PrinterFirmware", FW);
                    }
                }

            }

            // If we have valid string send event with device info
            if (!string.IsNullOrEmpty(_printerInfo))
            {
                SendInitDataEvent(@"USB " + _printerInfo + eventString);
            }

            return true;
        }

        #region ReceiptPrinterDeviceAccess Methods

        public override ReceiptPrinterDeviceStatus PrinterStatus()
        {
            byte[] cmd = { 27, 0x76 };
            byte[] response = null;
            uint bytesRead = 0;
            uint bytesToRead = 1;

            bool keepTrying = true;
            const int MAX_RETRIES = 3;
            int tries = 0;

            do
            {
                if (sendPrinterCommand(cmd, bytesToRead, out response, out bytesRead))
                {
                    // enough bytes were read...
                    if (bytesRead == bytesToRead)
                    {
                        if (LOW_PAPER == (response[0] & LOW_PAPER))
                            _currentStatus = ReceiptPrinterDeviceStatus.Paper_Low;
                        else if (HEAD_OPEN == (response[0] & HEAD_OPEN))
                            _currentStatus = ReceiptPrinterDeviceStatus.Head_Open;
                        else if (PAPER_END == (response[0] & PAPER_END))
                            _currentStatus = ReceiptPrinterDeviceStatus.OutOfPaper;
                        else if (ABNORMAL_HEAD_TEMP == (response[0] & ABNORMAL_HEAD_TEMP))
                            _currentStatus = ReceiptPrinterDeviceStatus.UnknownErrorCondition;
                        else if (CUTTER_ERROR == (response[0] & CUTTER_ERROR))
                            _currentStatus = ReceiptPrinterDeviceStatus.Cutter_Error;
                        else if (PRESENTER_ERROR == (response[0] & PRESENTER_ERROR))
                            _currentStatus = ReceiptPrinterDeviceStatus.Presenter_Error;
                        else
                            _currentStatus = ReceiptPrinterDeviceStatus.OnlineAndIdle; // Everything is good!

                        keepTrying = false;
                    }
                }

                if (tries >= MAX_RETRIES) keepTrying = false;
                tries++;

            } while (keepTrying);

            return _currentStatus;
        }

        private void PrinterInfo()
        {
            byte[] cmd = { 27, 0x73, 2 };
            byte[] response = null;
            uint bytesRead = 0;
            uint bytesToRead = 3; // we're expecting to read 3 bytes

            bool keepTrying = true;
            const int MAX_RETRIES = 3;
            int tries = 0;

            // Get the printer model
            do
            {
                if (sendPrinterCommand(cmd, bytesToRead, out response, out bytesRead))
                {
                    byte[] hdrAry = { 0xFF, 0x02 };
                    string respStr = Encoding.ASCII.GetString(response, 0, (int)bytesRead);
                    if (respStr.StartsWith(Encoding.ASCII.GetString(hdrAry, 0, hdrAry.Length)))
                    {
                        int EOS = (respStr.IndexOf('\0') - hdrAry.Length);   // Look for end of string after header: '\0'

                        if (EOS >= hdrAry.Length &&
                            hdrAry.Length >= 0 &&
                            EOS <= bytesRead)
                        {
                            _printerInfo = respStr.Substring(hdrAry.Length, EOS);
                            keepTrying = false;
                        }
                        else
                        {
                            _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus,
                                "PrinterModel - Bad string. EOS = " + EOS.ToString() +
                                ", bytesRead = " + bytesRead.ToString());
                        }
                    }
                    else
                    {
                        _eventLogger.LogEvent(
                            EventSeverity.Warning,
                            EventCategory.DeviceStatus,
                            "PrinterModel - Invalid response format: " + respStr
                        );
                    }
                }

                if (tries >= MAX_RETRIES) keepTrying = false;
                tries++;

            } while (keepTrying);
        }

        public override bool PrintPages(object[] pages)
        {
            int i = 1;
            ProgressEventType progressEventType = ProgressEventType.ReceiptEnd_Error;
            ReceiptProgressEventArgs argsReceiptProgress = null;
            ReceiptErrorEventArgs argsReceiptError = null;
            ReceiptPrinterDeviceStatus status;

            // initialize progress
            argsReceiptProgress = new
                ReceiptProgressEventArgs(ProgressEventType.ReceiptStart, 
                0, 
                pages.Length);
            SendReceiptDeviceProgressEvent(argsReceiptProgress);

            // Setup the CommPort object to aggregate writes to the printer device. 
            // This should not need to be thread safe.
            ICommPort comPort = null;

            try
            {
                // Greate a new CommPort object.
                comPort = new CommPort();
                comPort.PortAddr = this._path;

                // Be sure to release the port when done.
                bool openedSuccess = comPort.OpenPort();
                if (!openedSuccess)
                {
                    argsReceiptError = new ReceiptErrorEventArgs(
                        ReceiptPrinterDeviceStatus.CommunicationError,
                        "Error opening port [" + this._path + "]");

                    SendReceiptDeviceErrorEvent(argsReceiptError);
                    progressEventType = ProgressEventType.ReceiptEnd_Error;
                    return false;
                }

                // print each page in this print job
                foreach (object o in pages)
                {
                    // Check printer status
                    // Print only if Printer status is Ready
                    status = PrinterStatus();

                    if (UserInteractionNeeded(status))
                    {
                        argsReceiptError = new ReceiptErrorEventArgs(status, null);
                        throw new Exception(String.Format("An error occurred while printing: {0}", status.ToString()));
                    }


                    // Sending progress event
                    argsReceiptProgress = new ReceiptProgressEventArgs(
                        ProgressEventType.PageStart,
                        i,
                        pages.Length);
                    
                    SendReceiptDeviceProgressEvent(argsReceiptProgress);

                    // A Page is up and ready to send to printer
                    // 'bytes' is the NipponPrimex-encoded receipt that is about to be printed
                    // send page to printer
                    string pagesString = (string)o;

                    byte[] pagesBytes = new byte[pagesString.Length];
                    for (int b = 0; b < pagesBytes.Length; b++)
                    {
                        pagesBytes[b] = (byte)pagesString[b];
                    }

                    if (!comPort.WriteData(pagesBytes))
                    {
                        argsReceiptError = new ReceiptErrorEventArgs(
                            ReceiptPrinterDeviceStatus.CommunicationError,
                            "Error writing page data");

                        throw new Exception(String.Format("An error occurred while printing: {0}", status.ToString()));
                    }


                    // send page printed event
                    argsReceiptProgress = new ReceiptProgressEventArgs(
                        ProgressEventType.PageEnd,
                        i,
                        pages.Length);

                    SendReceiptDeviceProgressEvent(argsReceiptProgress);

                    // Check printer status
                    // Print only if Printer status is Ready
                    status = PrinterStatus();

                    if (UserInteractionNeeded(status))
                    {
                        argsReceiptError = new ReceiptErrorEventArgs(status, null);
                        throw new Exception(String.Format("An error occurred while printing: {0}", status.ToString()));
                    }


                    i++;
                }

                // wait for printer to finish spitting out the last pieces of the receipt
                System.Threading.Thread.Sleep(3000);

                // Check printer status
                // Print only if Printer status is Ready
                status = PrinterStatus();

                if (UserInteractionNeeded(status))
                {
                    argsReceiptError = new ReceiptErrorEventArgs(status, null);
                    throw new Exception(String.Format("An error occurred while printing: {0}", status.ToString()));
                }


                // print job completed
                progressEventType = ProgressEventType.ReceiptEnd_Success;
            }

            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, e.ToString());

                if (argsReceiptError == null)
                {
                    argsReceiptError = new ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus.Offline, e.ToString());
                }

                SendReceiptDeviceErrorEvent(argsReceiptError);

                // error with printing job
                progressEventType = ProgressEventType.ReceiptEnd_Error;

            }

            finally
            {
                // headsup the client that printing is done.
                comPort.ClosePort();
                argsReceiptProgress = new ReceiptProgressEventArgs(progressEventType, 
                    0, 
                    pages.Length);

                SendReceiptDeviceProgressEvent(argsReceiptProgress);
            }

            return progressEventType == ProgressEventType.ReceiptEnd_Success;
        }
        #endregion

        #region Private methods

        #region Properties

        private string LastReceiptPrinterInfo
        {
            get
            {
                return Cfg.GetString(_lastDevFoundKey, "PrinterInfo", string.Empty);
            }
            set
            {
                Cfg.SetString(_lastDevFoundKey, "PrinterInfo", value);
            }
        }

        #endregion

        private bool UserInteractionNeeded(ReceiptPrinterDeviceStatus status)
        {
            bool isOpen = false;
            if (status == ReceiptPrinterDeviceStatus.Head_Open ||
                status == ReceiptPrinterDeviceStatus.Presenter_Error ||
                status == ReceiptPrinterDeviceStatus.OutOfPaper ||
                status == ReceiptPrinterDeviceStatus.UnknownErrorCondition ||
                status == ReceiptPrinterDeviceStatus.Cutter_Error ||
                status == ReceiptPrinterDeviceStatus.CommunicationError ||
                status == ReceiptPrinterDeviceStatus.Paper_Low
                )
            {
                isOpen = true;
            }
            return isOpen;
        }

        /// <summary>
        /// Reads the receipt printer models from the config file. This function
        /// will populate the '_validDosDeviceSubstrings'.
        /// </summary>
        private void LoadReceiptPrinterModels()
        {
            // We have to initialize the config var here because we won't know the
            // LaneNumber until after ReceiptPrinterDevice.Init has been called.
            string basePath = PrivateConfigurationKey + @"\" + USB_PRINTER_MODEL_KEY + @"\";

            // Get a list of pairs to try and figure out Nippon a printer.
            string[] valueNames = Cfg.GetValueNames(basePath);
            foreach (string name in valueNames)
            {
                string value = Cfg.GetString(basePath, name, "");
                _validDosDeviceSubstrings.Add(value.ToLower(), name);
            }
        }

        /// <summary>
        /// Use QueryDosDevice to see if a kiosk primary receipt printer is connected.
        /// </summary>
        /// <returns>true if a valid kiosk primary receipt printer is found, otherwise false</returns>
        private bool UsbReceiptPrinterPresent()
        {
            // first query the DosDevices
            string[] dosDevices = QueryDosDevice();
            if (dosDevices == null)
            {
                return false;
            }

            // go through each DosDevice and see if it's a receipt printer
            bool deviceFound = false;

            for (int i = 0; i < dosDevices.Length && !deviceFound; ++i)
            {
                string device = dosDevices[i];
                string low = device.ToLower();

                // Get a list of pairs that we'll need to check off of.
                ICollection strings = _validDosDeviceSubstrings.Keys;
                foreach (string subString in strings)
                {
                    // If the device is found...
                    if (low.IndexOf(subString) >= 0)
                    {
                        // ensure we quit going through entries when we see one
                        deviceFound = true;

                        _model = (string)_validDosDeviceSubstrings[subString];
                        _path = @"\\?\" + device;
                    }
                }
            }

            return deviceFound;
        }

        private bool sendPrinterCommand(
            byte[] cmd,
            uint bytesToRead,
            out byte[] response,
            out uint bytesRead
            )
        {
            bool bGoodRead = false;

            response = null;
            bytesRead = 0;

            ICommPort comPort = null;
            try
            {
                comPort = new CommPort();
                comPort.PortAddr = this._path;

                // Be sure to release the port when done.
                bool openedSuccess = comPort.OpenPort();
                if (openedSuccess)
                {
                    if (comPort.WriteData(cmd))
                    {
                        bool keepTrying = true;
                        const int MAX_RETRIES = 3;
                        int tries = 0;
                        do
                        {
                            bGoodRead = comPort.ReadData(128, ref response, ref bytesRead);

                            tries++;
                            if (tries >= MAX_RETRIES ||
                                (bGoodRead && bytesRead >= bytesToRead))
                            {
                                keepTrying = false;
                            }
                            else
                            {
                                _eventLogger.LogEvent(
                                    EventSeverity.Warning,
                                    EventCategory.DeviceStatus,
                                    string.Format("sendPrinterCommand - invalid response. Bad read or insufficient data returned. " +
                                        "Try again...\n\nbGoodRead = {0}, bytesRead = {1}, bytesToRead = {2}, retry = {3}.",
                                        bGoodRead ? "true" : "false", bytesRead.ToString(), bytesToRead.ToString(), tries.ToString())
                                );
                            }
                        } while (keepTrying);
                    }
                    else
                    {
                        _currentStatus = ReceiptPrinterDeviceStatus.CommunicationError;
                        _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, "sendPrinterCommand - Communication error! Write Data failed.");
                    }
                }
                else
                {
                    _currentStatus = ReceiptPrinterDeviceStatus.CommunicationError;
                    _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus, "sendPrinterCommand - Communication error! Open Port failed.");
                }

            }
            catch (Exception e)
            {
                _currentStatus = ReceiptPrinterDeviceStatus.CommunicationError;
                _eventLogger.LogEvent(EventSeverity.Warning, EventCategory.DeviceStatus,
                    "sendPrinterCommand - ERROR! Exception caught:\n" + e.ToString());
            }
            finally
            {
                comPort.ClosePort();
            }

            return bGoodRead;
        }

        ///////////////////////////////////////////////////////////////////////
        // METHOD:  QueryDosDevice()
        /*!
        This method will query all devices and return an array of device names.

        \returns string[] - An array of strings of device names.

        \exception System.OutOfMemoryException This exception is thrown when the buffer cannot be allocated.
        */
        ///////////////////////////////////////////////////////////////////////
        private static string[] QueryDosDevice()
        {
            uint result = 0;

            uint maxBytes = 100;  // 10 devices is good enough i think, so multiply by 10 if the call fails

            string stringResult = null;  // stores the string result from the unmanaged function as a string
            IntPtr devicesPointer;  // pointer to the unmanaged memory

            // get the list of devices
            string[] devices = null;

            // call once and enlarge maxBytes until success  
            while (result == 0)
            {
                // allocate the buffer
                devicesPointer = Marshal.AllocHGlobal((int)maxBytes);

                if (devicesPointer != IntPtr.Zero)
                {
                    try
                    {
                        // call the win32 native method
                        result = QueryDosDevice(null, devicesPointer, maxBytes);

                        // check query results
                        if (result != 0)
                        {
                            // get the results back as a string
                            stringResult = Marshal.PtrToStringAnsi(devicesPointer, (int)result);

                            // make an array of strings from the results
                            devices = stringResult.Split('\0');

                            break;
                        }
                        else
                        {
                            if (Marshal.GetLastWin32Error() == ERROR_INSUFFICIENT_BUFFER)
                            {
                                // didnt have enough space, so enlarge the buffer
                                maxBytes = maxBytes * 10;
                            }
                            else
                            {
                                Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                            }
                        }

                    }
                    finally
                    {
                        // release mem
                        Marshal.FreeHGlobal(devicesPointer);
                    }
                }
                else
                {
                    throw new OutOfMemoryException();
                }
            }

            return devices;
        }

        #endregion

    }
}
