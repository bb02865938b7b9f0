/*
 * Wraps one physical printer, named in configuration, behind the platform's device base class. It
 * reaches the printer through a single HOP manager COM object, which it casts to whichever Epx
 * interface each query needs. DoInitObject loads the printer name and two info templates from
 * configuration. DoInitDevice then gets the HOP object through GetHop, checks the connection and
 * the HOP error code, and sets the health fields; on a clean status it refreshes the serial,
 * firmware, enabled and backprinter values and sends them out as formatted init data events. Most
 * other members query the same HOP object on demand, catch exceptions, log them, and return a
 * default such as false, 0, -1 or null, or add nothing to the health check lists, instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;

using EPXHOPMANAGERLib;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.PermanentServices;

namespace Velneto.RetailPlatform.GenericPrinter
{
    /// <summary>
    /// GenericPrinter device class
    /// </summary>
	public class GenericPrinter : DeviceBase, IHopPrinter2, IHopPrinterColorSensors, IHopPrinterEPLPConsumablesInfo
    {
        /// <summary>
        /// The HOP error code that DoInitDevice treats as "no error"; any other value read from
        /// GetCurrentHopErrorCode puts the device into the Error status.
        /// </summary>
        protected const int KIOSK_DEVICE_HOP_NO_ERR = 600;

        /// <summary>
        /// Printer name passed as the first argument to every HOP call; it is read from
        /// configuration and is empty when the key is absent.
        /// </summary>
        protected string _physicalPrinterName;
        /// <summary>
        /// Shared HOP manager COM object, set by GetHop and null until then; each member casts it
        /// to the specific Epx interface it needs, so an object without that interface shows up as
        /// a failed cast or a failed type test.
        /// </summary>
        protected IEpxHopErrorHandler _hop;
        /// <summary>
        /// Cached values filled by ReloadSerial and ReloadFirmwareVersion and put into the first
        /// template; an empty string means not loaded or not reported, which makes the matching
        /// property query again.
        /// </summary>
        protected string _serialNumber;
        protected string _firmwareVersion;
        /// <summary>
        /// Template strings from configuration: FormatDeviceInfo replaces the [SerialNumber],
        /// [Firmware] and [EnabledStatus] placeholders in the first, and FormatDeviceInfo2 replaces
        /// [BackprinterStatus] in the second.
        /// </summary>
        protected string _deviceInfoFormat;
        protected string _deviceInfoFormat2;
        /// <summary>
        /// Holds "Enabled=True" or "Enabled=False" once ReloadEnabledStatus has run, and null
        /// before that.
        /// </summary>
        protected string _enabledStatus;
        /// <summary>
        /// Holds one of the "BACKPRINTER.Status..." strings, or an empty string if the accessory
        /// query failed.
        /// </summary>
        protected string _backprinterStatus;
        /// <summary>
        /// Read from configuration and only handed back by LogicalPrinterName; no HOP call in this
        /// class uses it.
        /// </summary>
        protected string _logicalPrinterName;

		//----------------------------------------------

		public GenericPrinter() : base()
        {
		}

        //----------------------------------------------

        protected override bool DoInitObject()
        {
            // Configuration must be loaded here, before DoInitDevice runs, because every HOP call
            // there uses _physicalPrinterName and the Format methods read the templates.
            LoadConfigData();

            return true;
        }

        //----------------------------------------------

        protected override bool DoInitDevice()
        {
            // Starts pessimistic so that any early return, including a missing HOP object, leaves
            // the device marked unhealthy and not found.
            _deviceHealthy = false;
            _errorCode = DeviceStatusCode.NotFound;

            bool connected = false;

            // GetHop can leave _hop null if the service lookup or the fallback creation fails,
            // hence the second check right after it.
            if (_hop == null)
            {
                GetHop();
            }
            if (_hop == null)
            {
                // This is the only false return; a disconnected or faulted printer still returns
                // true, with the status fields describing its state.
                return false;
            }

            // This cast and the two HOP calls below sit outside any try block, so a failure here
            // propagates out of DoInitDevice to the base class.
            IEpxPrinterDeviceInfo deviceInfo = (IEpxPrinterDeviceInfo)_hop;
            // The HOP is asked by printer name and writes the answer into connected through the
            // ref argument.
            deviceInfo.IsPrinterConnected(_physicalPrinterName, ref connected);


            if (connected)
            {
                _deviceHealthy = true;

                // Check HOP error

                Int32 hopErrorCode = 0;
                string hopErrorString = null;

                // Connected does not mean usable: the HOP error code decides between the Error and
                // OK statuses.
                deviceInfo.GetCurrentHopErrorCode(_physicalPrinterName, ref hopErrorCode, ref hopErrorString);

                if (hopErrorCode != KIOSK_DEVICE_HOP_NO_ERR)
                {
                    _errorCode = DeviceStatusCode.Error;
                    // The HOP's own error text becomes the device error identifier.
                    _errorID = hopErrorString;
                }
                else
                {
                    // The refresh below runs only on an OK status; in the Error branch the cached
                    // serial, firmware and status values keep whatever they held before.
                    _errorCode = DeviceStatusCode.OK;

                    // Refresh serial number info

                    ReloadSerial();
                    ReloadFirmwareVersion();
                    ReloadEnabledStatus();

                    // FormatDeviceInfo reads the fields filled by the three reloads above, so they
                    // must run first; the result is sent even if the template is empty.
                    string format = FormatDeviceInfo();
                    SendInitDataEvent(format);

                    // Now we need to get and format the DeviceInfo2 device info, and we need to raise the OnInitDataEvent 
                    // separately (otherwise if we used the combined "DeviceInfo,DeviceInfo2" as the EquipmentTypeID on the OnInitDataEvent, 
                    // we would only get one passed back at the other end - i.e. the first from "DeviceInfo,DeviceInfo2" which would be what's 
                    // listed in the usermanual.config)

                    ReloadBackprinterStatus();

                    // The backprinter status must be loaded before this call; an empty
                    // DeviceInfoFormat2 template gives an empty string, and then no second event
                    // is sent.
                    format = FormatDeviceInfo2();
                    if (!string.IsNullOrEmpty(format))
                    {
                        SendInitDataEvent(format);
                    }
                }
            }
            else
            {
                _deviceHealthy = false;
                _errorCode = DeviceStatusCode.NotFound;
            }

            return true;
        }

        //----------------------------------------------

        public string PhysicalPrinterName
        {
            get { return _physicalPrinterName; }
        }

        public void SetSinglePrinterMode(bool on)
        {
            // A null _hop, or an HOP object without IEpxPrinterCalibration, fails here and is only
            // logged as a warning; the caller gets no indication.
            try
            {
                IEpxPrinterCalibration deviceInfo = (IEpxPrinterCalibration)_hop;
                deviceInfo.SetSinglePrinterMode(_physicalPrinterName, on);
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    "SetSinglePrinterMode failed: " + e.ToString());
            }
        }

        public void SetMaintenanceMode(bool on)
        {
            try
            {
                Int32 hopErrorCode = 0;
                string hopErrorString = null;

                IEpxPrinterDeviceInfo deviceInfo = (IEpxPrinterDeviceInfo)_hop;
                // The current HOP error is checked first so that the mode change is refused while
                // the printer reports either of the two codes below.
                deviceInfo.GetCurrentHopErrorCode(_physicalPrinterName, ref hopErrorCode, ref hopErrorString);

                if ((hopErrorCode == 602)
                 || (hopErrorCode == 622))
                {
                    // This exception is caught by this method's own catch, so a refused change
                    // ends as a logged warning and the caller sees no error.
                    throw (new Exception("Cannot SetMaintenanceMode to " + on + ".  Printer not available: " + hopErrorString));
                }

                IEpxPrinterCalibration calibrateInfo = (IEpxPrinterCalibration)_hop;
                calibrateInfo.SetMaintenanceMode(_physicalPrinterName, on);
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    "SetMaintenanceMode failed: " + e.ToString());
            }
        }

        public string SerialNumber
        {
            get {
                // Lazy reload: ReloadSerial leaves an empty string when the HOP returns no
                // serial-number address, so in that case every read queries the printer again.
                if (string.IsNullOrEmpty(_serialNumber))
                {
                    ReloadSerial();
                }
                return _serialNumber; 
            }
        }

        public string FirmwareVersion
        {
            get 
            {
                // Same lazy pattern as SerialNumber; a failed or null firmware query leaves an
                // empty string, so the next read tries again.
                if (string.IsNullOrEmpty(_firmwareVersion))
                {
                    ReloadFirmwareVersion();
                }
                return _firmwareVersion; 
            }
        }

        public bool PrintingEnabled
        {
            get  
            {
                // Stays false when the HOP call throws, so a failed query reads the same as "not
                // available".
                bool result = false;
                try
                {
                    IEpxPrinterDeviceInfo deviceInfo = (IEpxPrinterDeviceInfo)_hop;
                    // The same availability query also backs ReloadEnabledStatus, which turns its
                    // answer into the enabled status text.
                    deviceInfo.IsPrinterAvailable(_physicalPrinterName, out result);
                }
                catch (Exception e)
                {
                    _eventLogger.LogEvent(EventSeverity.Warning,
                                          EventCategory.DeviceStatus,
                        "PrintingEnabled failed: " + e.ToString());
                }
                return result;
            }

            set 
            {
                // Unlike the getter, this setter has no try block, so a null _hop or a failed cast
                // or call throws to the caller.
                IEpxPrinterDeviceInfo deviceInfo = (IEpxPrinterDeviceInfo)_hop;
                deviceInfo.SetPrinterAvailable(_physicalPrinterName, value);
            }
        }

        public string LogicalPrinterName
        {
            get { return _logicalPrinterName; }
        }        


        public int DonorCode
        {
            get
            {
                int result = 0;
                try
                {
                    // A type test rather than a cast, so an HOP object without the interface is
                    // logged and the getter returns 0 without an exception.
                    if (_hop is IEpxDonorBarcode)
                    {
                        result = ((IEpxDonorBarcode)_hop).GetDonorBarcode(_physicalPrinterName);
                    }
                    else
                    {
                        _eventLogger.LogErr("DonorCode getter failed: _hop doesn't implement IEpxDonorBarcode and it should!");
                    }
                }
                catch (System.NotImplementedException)
                {
                    // The HOP signals an unsupported query with NotImplementedException, which is
                    // logged as a warning; any other failure is logged as an error. Both paths
                    // return 0.
                    _eventLogger.LogEvent(EventSeverity.Warning,
                                          EventCategory.DeviceStatus,
                        string.Format("DonorCode getter failed because printer \"{0}\" doesn't give that information",
                                                                       _physicalPrinterName));
                    return result;
                }
                catch (Exception e)
                {
                    _eventLogger.LogEvent(EventSeverity.Error,
                                          EventCategory.DeviceStatus,
                        string.Format("DonorBarcode getter failed for printer \"{0}\": {1}",
                                                                       _physicalPrinterName, e.ToString()));
                }
                return result;
            }
        }


        public int PrintCount
        {
            get
            {
                // Starts at -1 and stays -1 when the interface is absent or the call throws,
                // whereas the other getters here fall back to 0 or null.
                int result = -1;
                try
                {
                    if (_hop is IEpxPrinterDeviceInfo)
                    {
                        ((IEpxPrinterDeviceInfo)_hop).GetPrintCount(_physicalPrinterName, ref result);
                    }
                    else
                    {
                        _eventLogger.LogErr("PrintCount getter failed: _hop doesn't implement IEpxPrinterDeviceInfo and it should!");
                    }
                }
                catch (System.NotImplementedException)
                {
                    _eventLogger.LogEvent(EventSeverity.Warning,
                                          EventCategory.DeviceStatus,
                        string.Format("PrintCount getter failed because printer \"{0}\" doesn't give that information",
                                                                       _physicalPrinterName));
                }
                catch (Exception e)
                {
                    _eventLogger.LogEvent(EventSeverity.Error,
                                          EventCategory.DeviceStatus,
                        string.Format("PrintCount getter failed for printer \"{0}\": {1}",
                                                                       _physicalPrinterName, e.ToString()));
                }
                return result;
            }
        }

        /// <summary>
        /// Gets PrintCounts by Head
        /// </summary>
        /// <returns>true if the data is available from the printer (use out parameters)</returns>
        public bool MultiplePrintCounts(out int[] arrayOfHeadIds, out int[] arrayOfPrintCounts)
        {
            // Both outputs are null on every false return; they are set only after the head id
            // array has passed its check.
            arrayOfHeadIds = null;
            arrayOfPrintCounts = null;
            try
            {
                // The as-cast yields null instead of throwing, so an HOP object without
                // IEpxPrinterDeviceInfo2 ends in a logged error and a false return.
                IEpxPrinterDeviceInfo2 deviceInfo = _hop as IEpxPrinterDeviceInfo2;
                if (deviceInfo == null)
                {
                    _eventLogger.LogErr("MultiplePrintCounts failed: _hop doesn't implement IEpxPrinterDeviceInfo2 and it should!");
                    return false;
                }
                // The HOP hands its arrays back as objects; hopOther is not used. If a returned
                // object is non-null and not an int array, the casts below throw, and the general
                // catch turns that into false.
                object hopHead = (object)0;
                object hopCount = (object)0;
                object hopOther = (object)0;
                deviceInfo.GetPrintCount(_physicalPrinterName, out hopHead, out hopCount, out hopOther);
                int[] hopArrayHeadIds = (int[])hopHead;
                int[] hopArrayCountsInPages = (int[])hopCount;
                // A null or empty head id array means the printer offers no per-head data.
                if ((hopArrayHeadIds == null)
                    || (hopArrayHeadIds.Length <= 0))
                {
                    // Printer does not offer this info
                    return false;
                }

                //-------------------------------
                // Extract head-specific prints
               _eventLogger.LogInfo(@"MultiplePrintCounts: arrayHeadIds =" + PrintIntArrayValues(hopArrayHeadIds));
               _eventLogger.LogInfo(@"MultiplePrintCounts: arrayCountsInPages=" + PrintIntArrayValues(hopArrayCountsInPages));
               // The arrays are handed back as the same references the HOP returned, without
               // copying.
               arrayOfHeadIds = hopArrayHeadIds;
               arrayOfPrintCounts = hopArrayCountsInPages;
            }
            catch (System.NotImplementedException)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    string.Format("MultiplePrintCounts failed because printer \"{0}\" doesn't give that information",
                                                             _physicalPrinterName));
                return false;
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error,
                                      EventCategory.DeviceStatus,
                    string.Format("MultiplePrintCounts failed for printer \"{0}\": {1}",
                                                             _physicalPrinterName, e.ToString()));
                return false;
            }
            return true;
        }

        private string PrintIntArrayValues(Int32[] arr)
        {
            // Joins the values with commas and no spaces: {3, 10, 7} gives "3,10,7", and an empty
            // array gives "".
            string s = "";
            foreach (Int32 i in arr)
            {
                // The comma goes before every value but the first, which is detected by the string
                // still being empty.
                if ((s != null) && (s.Length > 0))
                    s += ",";
                s += i.ToString();
            }
            return s;
        }

        public bool IsConnected
        {
            get
            {
                // Decided from the status cached by the last DoInitDevice, not by asking the
                // printer; an Error status still counts as connected.
                if (_errorCode == DeviceStatusCode.NotFound || _errorCode == DeviceStatusCode.Disabled)
                {
                    // If the printer isn't found, no need to ask it printer info
                    return false;
                }

                return true;
            }
        }

        public string PrinterModel
        {
            get
            {
                // Null means unknown: the interface is absent, the printer does not support the
                // model query, or the query failed.
                string result = null;
                try
                {
                    if (_hop is IEpxPrinterDeviceInfo2)
                    {
                        result = ((IEpxPrinterDeviceInfo2)_hop).GetPrinterModel(_physicalPrinterName);
                    }
                    else
                    {
                        _eventLogger.LogErr("PrinterModel getter failed: _hop doesn't implement IEpxPrinterDeviceInfo2 and it should!");
                    }
                }
                catch (System.NotImplementedException)
                {
                    _eventLogger.LogEvent(EventSeverity.Warning,
                                          EventCategory.DeviceStatus,
                        string.Format("PrinterModel getter failed because printer \"{0}\" doesn't give that information",
                                                                       _physicalPrinterName));
                }
                catch (Exception e)
                {
                    _eventLogger.LogEvent(EventSeverity.Error,
                                          EventCategory.DeviceStatus,
                        string.Format("PrinterModel getter failed for printer \"{0}\": {1}",
                                                                       _physicalPrinterName, e.ToString()));
                }
                return result;
            }
        }

        /// <summary>
        /// Adds entries only when GetColorSensorValues returns true, which first needs the
        /// reporting switch in configuration; otherwise both lists are left untouched.
        /// </summary>
        public void AddRBMHealthCheckInfoForColorSensors(List<string> paramElementCodes, List<string> paramElementValues)
        {
            try
            {
                // Colour sensor things
                Int16 yellowPatchRed;
                Int16 yellowPatchGreen;
                Int16 yellowPatchBlue;
                Int16 magentaPatchRed;
                Int16 magentaPatchGreen;
                Int16 magentaPatchBlue;
                Int16 cyanPatchRed;
                Int16 cyanPatchGreen;
                Int16 cyanPatchBlue;
                Int16 laminatePatchRed;
                Int16 laminatePatchGreen;
                Int16 laminatePatchBlue;
                if (GetColorSensorValues(out yellowPatchRed, out yellowPatchGreen, out yellowPatchBlue,
                                         out magentaPatchRed, out magentaPatchGreen, out magentaPatchBlue,
                                         out cyanPatchRed, out cyanPatchGreen, out cyanPatchBlue,
                                         out laminatePatchRed, out laminatePatchGreen, out laminatePatchBlue))
                {
                    // Codes and values are added in pairs, so index i of paramElementCodes matches
                    // index i of paramElementValues; DonorCode reads 0 if the donor query fails.
                    paramElementCodes.Add("printer.media.donor");
                    paramElementValues.Add(DonorCode.ToString());

                    paramElementCodes.Add("printer.voltage.yellow");
                    // Each patch becomes one string of three readings: red 512, green 300 and blue
                    // 87 give "R512,G300,B87".
                    paramElementValues.Add(string.Format("R{0},G{1},B{2}", yellowPatchRed, yellowPatchGreen, yellowPatchBlue));

                    paramElementCodes.Add("printer.voltage.magenta");
                    paramElementValues.Add(string.Format("R{0},G{1},B{2}", magentaPatchRed, magentaPatchGreen, magentaPatchBlue));   

                    paramElementCodes.Add("printer.voltage.cyan");
                    paramElementValues.Add(string.Format("R{0},G{1},B{2}", cyanPatchRed, cyanPatchGreen, cyanPatchBlue));   

                    paramElementCodes.Add("printer.voltage.laminate");
                    paramElementValues.Add(string.Format("R{0},G{1},B{2}", laminatePatchRed, laminatePatchGreen, laminatePatchBlue));   
                }
            }
            catch (Exception e)
            {
                // Any exception thrown while filling the lists, for example from a null list, is
                // logged here and not rethrown.
                _eventLogger.LogEvent(EventSeverity.Error,
                                      EventCategory.DeviceStatus,
                    string.Format("AddRBMHealthCheckInfoForColorSensors failed for printer \"{0}\": {1}",
                                                                   _physicalPrinterName, e.ToString()));
            }
        }

        public bool GetColorSensorValues(out Int16 yellowPatchRed,
                                         out Int16 yellowPatchGreen,
                                         out Int16 yellowPatchBlue,
                                         out Int16 magentaPatchRed,
                                         out Int16 magentaPatchGreen,
                                         out Int16 magentaPatchBlue,
                                         out Int16 cyanPatchRed,
                                         out Int16 cyanPatchGreen,
                                         out Int16 cyanPatchBlue,
                                         out Int16 laminatePatchRed,
                                         out Int16 laminatePatchGreen,
                                         out Int16 laminatePatchBlue
                                         )
        {
            // All twelve outputs are zeroed first, so the disabled-reporting and absent-interface
            // paths hand back zeros.
            yellowPatchRed = 0;
            yellowPatchGreen = 0;
            yellowPatchBlue = 0;
            magentaPatchRed = 0;
            magentaPatchGreen = 0;
            magentaPatchBlue = 0;
            cyanPatchRed = 0;
            cyanPatchGreen = 0;
            cyanPatchBlue = 0;
            laminatePatchRed = 0;
            laminatePatchGreen = 0;
            laminatePatchBlue = 0;
            try
            {
                // Reporting is off unless ReportingIsEnabled under
                // HealthChecks\PrinterDonorColorSensors is true; the default is false, so without
                // that setting the HOP is never queried.
                if (!Cfg.GetBool("HealthChecks\\PrinterDonorColorSensors", "ReportingIsEnabled", false))
                {
                    return false;
                }
                if (_hop is IEpxColorSensors)
                {
                   ((IEpxColorSensors)_hop).GetColorSensorValues(_physicalPrinterName,
                                                                 out yellowPatchRed, out yellowPatchGreen, out yellowPatchBlue,
                                                                 out magentaPatchRed, out magentaPatchGreen, out magentaPatchBlue,
                                                                 out cyanPatchRed, out cyanPatchGreen, out cyanPatchBlue,
                                                                 out laminatePatchRed, out laminatePatchGreen, out laminatePatchBlue);
                }
                else
                {
                    _eventLogger.LogErr("GetColorSensorValues failed: _hop doesn't implement IEpxColorSensors and it should!");
                    return false;
                }
            }
            catch (System.NotImplementedException)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    string.Format("GetColorSensorValues failed because printer \"{0}\" doesn't give that information",
                                                                   _physicalPrinterName));
                return false;
            }
            catch (System.Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error,
                                      EventCategory.DeviceStatus,
                    string.Format("GetColorSensorValues failed for printer \"{0}\": {1}",
                                                                   _physicalPrinterName, e.ToString()));
                return false;
            }
            // True only once the HOP call has returned without throwing.
            return true;
        }

        /// <summary>
        /// Follows the same pairing rule as the colour sensor method: eleven code and value pairs,
        /// all added only when GetEPLPConsumablesInfo succeeds.
        /// </summary>
        public void AddRBMHealthCheckInfoForEPLPConsumables(List<string> paramElementCodes, List<string> paramElementValues)
        {
            try
            {

                // EPLP Printer Consumables Info
                Int16 blackImageDrumLifePercentRemain = 0;
                Int16 cyanImageDrumLifePercentRemain = 0;
                Int16 magentaImageDrumLifePercentRemain = 0;
                Int16 yellowImageDrumLifePercentRemain = 0;
                Int16 beltLifePercentRemain = 0;
                Int16 fuserLifePercentRemain = 0;
                Int16 blackTonerPercentRemain = 0;
                Int16 cyanTonerPercentRemain = 0;
                Int16 magentaTonerPercentRemain = 0;
                Int16 yellowTonerPercentRemain = 0;
                Int64 colorPrintCounts = 0;

                if (GetEPLPConsumablesInfo(out blackImageDrumLifePercentRemain,
                                           out cyanImageDrumLifePercentRemain,
                                           out magentaImageDrumLifePercentRemain,
                                           out yellowImageDrumLifePercentRemain,
                                           out beltLifePercentRemain,
                                           out fuserLifePercentRemain,
                                           out blackTonerPercentRemain,
                                           out cyanTonerPercentRemain,
                                           out magentaTonerPercentRemain,
                                           out yellowTonerPercentRemain,
                                           out colorPrintCounts))
                {
                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.black");
                    paramElementValues.Add(blackImageDrumLifePercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.cyan");
                    paramElementValues.Add(cyanImageDrumLifePercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.magenta");
                    paramElementValues.Add(magentaImageDrumLifePercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.imageDrumLifePercentRemain.yellow");
                    paramElementValues.Add(yellowImageDrumLifePercentRemain.ToString());
                    
                    paramElementCodes.Add("printer.consumables.beltLifePercentRemain");
                    paramElementValues.Add(beltLifePercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.fuserLifePercentRemain");
                    paramElementValues.Add(fuserLifePercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.black");
                    paramElementValues.Add(blackTonerPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.cyan");
                    paramElementValues.Add(cyanTonerPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.magenta");
                    paramElementValues.Add(magentaTonerPercentRemain.ToString());

                    paramElementCodes.Add("printer.consumables.tonerPercentRemain.yellow");
                    paramElementValues.Add(yellowTonerPercentRemain.ToString());

                    // The colour print count is written as a plain integer string under
                    // "printer.count".
                    paramElementCodes.Add("printer.count");
                    paramElementValues.Add(colorPrintCounts.ToString());
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error,
                                      EventCategory.DeviceStatus,
                    string.Format("AddRBMHealthCheckInfoForEPLPConsumables failed for printer \"{0}\": {1}",
                                                                   _physicalPrinterName, e.ToString()));
            }
        }

        public bool GetEPLPConsumablesInfo(out Int16 blackImageDrumLifePercentRemain,
                                           out Int16 cyanImageDrumLifePercentRemain,
                                           out Int16 magentaImageDrumLifePercentRemain,
                                           out Int16 yellowImageDrumLifePercentRemain,
                                           out Int16 beltLifePercentRemain,
                                           out Int16 fuserLifePercentRemain,
                                           out Int16 blackTonerPercentRemain,
                                           out Int16 cyanTonerPercentRemain,
                                           out Int16 magentaTonerPercentRemain,
                                           out Int16 yellowTonerPercentRemain,
                                           out Int64 colorPrintCounts
                                           )
        {
            // Outputs are zeroed first so the not-connected and absent-interface paths hand back
            // zeros.
            blackImageDrumLifePercentRemain = 0;
            cyanImageDrumLifePercentRemain = 0;
            magentaImageDrumLifePercentRemain = 0;
            yellowImageDrumLifePercentRemain = 0;
            beltLifePercentRemain = 0;
            fuserLifePercentRemain = 0;
            blackTonerPercentRemain = 0;
            cyanTonerPercentRemain = 0;
            magentaTonerPercentRemain = 0;
            yellowTonerPercentRemain = 0;
            colorPrintCounts = 0;
            try
            {
                // Uses the status cached by the last DoInitDevice, so while that status is
                // NotFound or Disabled this returns false without touching the HOP.
                if (!IsConnected)
                {
                    // If the printer isn't found, no need to ask it printer info
                    _eventLogger.LogEvent(EventSeverity.Warning,
                                          EventCategory.DeviceStatus,
                        string.Format("GetEPLPConsumablesInfo failed because printer \"{0}\" is not found.",
                                                                       _physicalPrinterName));
                    return false;
                }
                if (_hop is IEpxEPLPConsumablesInfo)
                {
                    // The HOP call fills a 32-bit count by reference; it is read into this local
                    // and then widened to the 64-bit output, so 12345 stays 12345.
                    Int32 colorPrintCountsLocal = 0;
                    ((IEpxEPLPConsumablesInfo)_hop).GetEPLPConsumablesInfo(_physicalPrinterName,
                                                                           ref blackImageDrumLifePercentRemain,
                                                                           ref cyanImageDrumLifePercentRemain,
                                                                           ref magentaImageDrumLifePercentRemain,
                                                                           ref yellowImageDrumLifePercentRemain,
                                                                           ref beltLifePercentRemain,
                                                                           ref fuserLifePercentRemain,
                                                                           ref blackTonerPercentRemain,
                                                                           ref cyanTonerPercentRemain,
                                                                           ref magentaTonerPercentRemain,
                                                                           ref yellowTonerPercentRemain,
                                                                           ref colorPrintCountsLocal);
                    colorPrintCounts = colorPrintCountsLocal;
                }
                else
                {
                    _eventLogger.LogErr("GetEPLPConsumablesInfo failed: _hop doesn't implement IEpxEPLPConsumablesInfo and it should!");
                    return false;
                }
            }
            catch (System.NotImplementedException)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    string.Format("GetEPLPConsumablesInfo failed because printer \"{0}\" doesn't give that information",
                                                                   _physicalPrinterName));
                return false;
            }
            catch (System.Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error,
                                      EventCategory.DeviceStatus,
                    string.Format("GetEPLPConsumablesInfo failed for printer \"{0}\": {1}",
                                                                   _physicalPrinterName, e.ToString()));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Virtual so that derived printers can read more settings; by the defaults given, an
        /// absent key yields an empty string.
        /// </summary>
        protected virtual void LoadConfigData()
        {
            _physicalPrinterName = Cfg.GetString(PrivateConfigurationKey, "PhysicalPrinterName", "");
            _deviceInfoFormat = Cfg.GetString(PrivateConfigurationKey, "DeviceInfoFormat", "");
            _deviceInfoFormat2 = Cfg.GetString(PrivateConfigurationKey, "DeviceInfoFormat2", "");
            _logicalPrinterName = Cfg.GetString(PrivateConfigurationKey, "LogicalPrinterName", "");
        }

        protected void ReloadSerial()
        {
            // Cleared first so a failed or rejected query leaves an empty serial instead of a
            // stale one.
            _serialNumber = "";

            string  szHopString;
            HOP_DEVICE_ADDRESS hopAddress;
            try
            {
                IEpxPrinterDeviceInfo deviceInfo = (IEpxPrinterDeviceInfo)_hop;
                deviceInfo.GetDeviceAddress(_physicalPrinterName, out szHopString, out hopAddress);

                // The HOP reports which kind of address the string holds; only a SERIAL_NUMBER
                // address is taken as the serial, and any other kind leaves it empty.
                if (hopAddress == HOP_DEVICE_ADDRESS.SERIAL_NUMBER)
                {
                    if (szHopString != null)
                    {
                        _serialNumber = szHopString;
                    }
                }


            }
            catch (Exception exception)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    @"Error loading serial number" + exception.ToString());
            }
        }

        protected void ReloadFirmwareVersion()
        {
            // Cleared first so a failed query leaves an empty value, which makes FirmwareVersion
            // try again on its next read.
            _firmwareVersion = "";

            string szHopString;

            try
            {
                IEpxPrinterDeviceInfo deviceInfo = (IEpxPrinterDeviceInfo)_hop;

                deviceInfo.GetFirmWareVersion(_physicalPrinterName, out szHopString);

                if (szHopString != null)
                {
                    _firmwareVersion = szHopString;
                }
            }
            catch (Exception exception)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    @"Error loading firmware version" + exception.ToString());
            }


        }


        protected void ReloadEnabledStatus()
        {
            // PrintingEnabled reads false when its query fails, so a failed query is reported here
            // as "Enabled=False".
            if (PrintingEnabled)
            {
                _enabledStatus = "Enabled=True";
            }
            else
            {
                _enabledStatus = "Enabled=False";
            }
        }

        protected void ReloadBackprinterStatus()
        {
            // Cleared first; on the absent-interface and exception paths it stays empty, so the
            // [BackprinterStatus] placeholder is replaced by nothing.
            _backprinterStatus = "";

            try
            {
                string status = "";
                IEpxPrinterAccessoryInfo deviceInfo = _hop as IEpxPrinterAccessoryInfo;
                if (deviceInfo == null)
                {
                    _eventLogger.LogErr("ReloadBackprinterStatus failed: _hop doesn't implement IEpxPrinterAccessoryInfo and it should!");
                    return;
                }
                // The raw integer from the HOP is compared with the EpxBackPrinterStatus values;
                // any other number maps to the Unknown string.
                int err = deviceInfo.GetBackPrinterStatus(_physicalPrinterName);
                switch (err)
                {
                    case (int)EpxBackPrinterStatus.STATUS_0_NONE:
                        status = "BACKPRINTER.Status.None";
                        break;
                    case (int)EpxBackPrinterStatus.STATUS_1_OK:
                        status = "BACKPRINTER.Status.Ok";
                        break;
                    case (int)EpxBackPrinterStatus.STATUS_2_ERROR:
                        status = "BACKPRINTER.Status.Error";
                        break;
                    default:
                        status = "BACKPRINTER.Status.Unknown";
                        break;

                }
                    
                if( string.IsNullOrEmpty(status) == false)
                {
                    _backprinterStatus = status;
                    
                }
            }
            catch (System.NotImplementedException)
            {
                _eventLogger.LogEvent(EventSeverity.Warning,
                                      EventCategory.DeviceStatus,
                    string.Format("ReloadBackprinterStatus failed because printer \"{0}\" doesn't give that information",
                                                                   _physicalPrinterName));
            }
            catch (Exception e)
            {
                _eventLogger.LogEvent(EventSeverity.Error,
                                      EventCategory.DeviceStatus,
                    string.Format("ReloadBackprinterStatus failed for printer \"{0}\": {1}",
                                                                   _physicalPrinterName, e.ToString()));
            }
        }

        protected string FormatDeviceInfo()
        {
            // Plain text substitution: the template
            // "SN=[SerialNumber];FW=[Firmware];[EnabledStatus]" with serial "A1", firmware "2.0"
            // and status "Enabled=True" gives "SN=A1;FW=2.0;Enabled=True". Placeholders the
            // template lacks are simply unused.
            string format = _deviceInfoFormat;

            format = format.Replace("[SerialNumber]", _serialNumber);
            format = format.Replace("[Firmware]", _firmwareVersion);
            format = format.Replace("[EnabledStatus]", _enabledStatus);

            return format;
        }


        protected string FormatDeviceInfo2()
        {
            string format = _deviceInfoFormat2;

            // Right now the FormatDeviceInfo2 would only contain backprinter as info
            // So if there were no backprinter info, _deviceInfoFormat2  would 
            // return empty.
            format = format.Replace("[BackprinterStatus]", _backprinterStatus);

            return format;
        }


        protected void GetHop()
        {
            // Once set, the HOP object is reused by every later call, so the lookup below runs at
            // most until it first succeeds.
            if (_hop != null)
                return;
            try
            {
                // The shared "EpxHOPMgr" service is preferred; a non-null service object that is
                // not an IEpxHopErrorHandler throws here, and _hop stays null.
                _hop = (IEpxHopErrorHandler)PermanentServices.PermanentServices.GetService("EpxHOPMgr");
                if (_hop == null)
                {
                    _eventLogger.LogEvent(EventSeverity.Error,
                                          EventCategory.DeviceStatus,
                                          @"Error getting hopmanager from permanent services");
                    // Fallback: when the service lookup returns null, a private HOP object is
                    // created and InitHOP is run on it before any query can use it.
                    _hop = (IEpxHopErrorHandler)new EpxHopErrorHandlerClass();
                    _hop.InitHOP();
                    _eventLogger.LogEvent(EventSeverity.Warning,
                                          EventCategory.DeviceStatus,
                                          @"Created HOP");
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and not rethrown; if the assignment never happened, _hop
                // stays null, and DoInitDevice then returns false.
                _eventLogger.LogEvent(EventSeverity.Error,
                                      EventCategory.DeviceStatus,
                    @"Error getting hopmanager" + exception.ToString());
            }
        }
    }
}
