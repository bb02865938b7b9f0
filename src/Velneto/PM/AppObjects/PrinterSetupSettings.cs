/*
 * Keeps the settings of one selected printer in a single shared instance and exposes them as
 * properties. SetParameters must run first: it turns a printer name and component number into
 * three config sections, a private settings section, a per-serial calibration section and a global
 * colour-adjust section. Most properties then read or write one key in one of those sections
 * through Cfg. The remaining members query the live device through DeviceManager, the HOP manager
 * service and the EPX config store. Failures there are logged and turned into empty strings, false
 * or 0. MatchDeviceNameToSerialNumber swaps device names between two component sections when the
 * connected hardware shows they are crossed.
 */
using System;
using System.Text;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PrintScanner;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Device;
using EPXHOPMANAGERLib;
using EPXCONFIGLib;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This class contains all the printer parameters setting methods and necessary reference objects.
    /// </summary>
	public class PrinterSetupSettings
	{
		#region member variables
		/// <summary>
		/// Created on first use by Instance. Because it is the only instance, every caller shares
		/// the printer chosen by the most recent SetParameters call, and a later call changes what
		/// all properties refer to.
		/// </summary>
		private static PrinterSetupSettings printerSetupSettings = null;	// singlton object

        /// <summary>
        /// Empty until SetParameters runs. GetDonorCodeKeyFromHop treats the empty value as "no
        /// printer selected", and MatchDeviceNameToSerialNumber builds its section names from it.
        /// </summary>
        private string printerName = "";
        private int componentNumber;
        /// <summary>
        /// Config section for the selected printer's private settings. SetParameters sets it either
        /// to one of the fixed names below or to a name built as "Setup" + name + "Private" with an
        /// optional "-n" suffix. It may then be redirected to the 605 section.
        /// </summary>
        private string printerPrivatePath = "";
        /// <summary>
        /// Set by SetParameters to "GlobalColorAdjustSettings\&lt;logical name&gt;\". The five
        /// colour-adjust properties read and write under it.
        /// </summary>
        private string globalImagingPath = "";
        /// <summary>
        /// Fixed sections for models that use their own section names. These end in a backslash,
        /// while the names built in SetParameters do not.
        /// </summary>
        private string pathPrivate2100 = @"VelnetoDL2100DuplexPrinterPrivate\";
        private string pathPrivate7880 = @"EPSONStylusPro7880Private\";
        private string pathPrivate7890 = @"EPSONStylusPro7890Private\";
        private string pathPrivate7900 = @"EPSONStylusPro7900Private\";
        private string pathPrivate6400 = @"Setup6400Private\";
        private string pathPrivate8110 = @"Setup8110Private\";
        private string pathPrivate8000 = @"Setup8000Private\";
        /// <summary>
        /// Joined around a printer name to form section names, for example "Setup" + "8810" +
        /// "Private" gives "Setup8810Private".
        /// </summary>
        private string strSetupBase = @"Setup";
        private string strValuesBase = @"Private";
        /// <summary>
        /// Matched with IndexOf against the physical printer name the device reports, so the match
        /// succeeds wherever "605" appears in that name.
        /// </summary>
        private string Printer605 = @"605";

        #region printer setting info
        /// <summary>
        /// Key names read from printerPrivatePath.
        /// </summary>
        private string keyDeviceName = @"DeviceName";
		private string keySerialNumber = @"SerialNumber";
		private string keyPrinterType = @"PrinterType";
		private string keyPhysicalPrinter = @"PhysicalPrinter";
		private string keyCalSlot = @"CalSlot";
		private string keyDeviceID = @"DeviceID";
        private string keyUseNewCalEngine = @"UseNewCalEngine";
        private string keyProductName = @"ProductName";
        private string keyVisualProductName = @"VisualProductName";
        private string keyClosedLoopProductName = @"ClosedLoopProductName";
        private string keyInstrumentedProductName = @"InstrumentedProductName";
        private string keyCoarseness = @"Coarseness";
        private string keyPluginPath = @"PluginPath";
        private string keyScannedTargetPath = @"ScannedTargetPath";
        private string keyReadScannedTargetPath = @"ReadScannedTargetPath";
        private string keyTestTargetPath = @"TestTargetPath";
        private string keyBlankTestTargetPath = @"BlankTestTargetPath";
        private string keyGreetingCardTestTargetPath = @"GreetingCardTestTargetPath";
        private string keyGreetingCardTestProductName = @"GreetingCardTestProductName";
        private string keyGreetingCardTestDefaultQuantity = @"GreetingCardTestDefaultQuantity";
        private string keyGreetingCardTestPrintQuantity = @"GreetingCardTestPrintQuantity";
        private string keyVisualCalTargetPath = @"VisualCalTargetPath";
        private string keyCloseLoopCalTargetPath = @"CloseLoopCalTargetPath";

		/// <summary>
		/// Keys that hold file paths. Their getters pass the stored text through
		/// PathAccessor.Qualify, except DefaultDMMValues, which goes through GetDMMFilePath.
		/// </summary>
		private string keyDefaultDMMValues = @"DefaultDMMValues";
		private string keyRGB2LABValues = @"RGB2LABValues";
        private string keyWeightValues = @"WeightValues";
        private string keyRSTValues = @"RSTValues";
		private string keyLocalDefaultLUTPath = @"LocalDefaultLUTPath";
        private string keyLocalLUTPath = @"LocalLUTPath";
		private string keyLocalLUTBinPath = @"LocalLUTBinPath";

        private const string PrinterCalibrationSettings = @"PrinterCalibrationSettings";
        /// <summary>
        /// Built by SetParameters from PrinterCalibrationSettings and serialNumber. Calibration
        /// values therefore follow the derived serial name, such as "8810PP2", not the private
        /// section. It is null until SetParameters runs.
        /// </summary>
        private string PerSerialCalPath;

		/// <summary>
		/// First set of calibration keys. The set with the "2" suffix below is stored independently
		/// beside it under the same PerSerialCalPath.
		/// </summary>
		private string keySelectedPatch = @"SelectedPatch";
		private string keyShiftRed = @"ShiftRed";
		private string keyShiftGreen = @"ShiftGreen";
		private string keyShiftBlue = @"ShiftBlue";
		private string keyDMinRed = @"DMinRed";
		private string keyDMinGreen = @"DMinGreen";
		private string keyDMinBlue= @"DMinBlue";
		private string keyDMaxRed = @"DMaxRed";
		private string keyDMaxGreen = @"DMaxGreen";
		private string keyDMaxBlue= @"DMaxBlue";

		private string keySelectedPatch2 = @"SelectedPatch2";
		private string keyShiftRed2 = @"ShiftRed2";
		private string keyShiftGreen2 = @"ShiftGreen2";
		private string keyShiftBlue2 = @"ShiftBlue2";
		private string keyDMinRed2 = @"DMinRed2";
		private string keyDMinGreen2 = @"DMinGreen2";
		private string keyDMinBlue2= @"DMinBlue2";
		private string keyDMaxRed2 = @"DMaxRed2";
		private string keyDMaxGreen2 = @"DMaxGreen2";
		private string keyDMaxBlue2= @"DMaxBlue2";

        /// <summary>
        /// Calibration state, time and type are also stored per serial name under PerSerialCalPath.
        /// </summary>
        private string keyCalibrationState = @"CalibrationState";
        private string keyCalibrationTime = @"CalibrationTime";
        private string keyCalibrationType = @"CalibrationType";

        /// <summary>
        /// Colour-adjust keys under globalImagingPath. Because that path is keyed by logical
        /// printer name, components that report the same logical name share these values.
        /// </summary>
        private string keyRedAdjustValue = @"Red";
        private string keyGreenAdjustValue = @"Green";
        private string keyBlueAdjustValue = @"Blue";
        private string keyBrightAdjustValue = @"Brightness";
        private string keyContrastAdjustValue = @"Contrast";

        private string keyFactoryPluginPath               = @"FactoryPluginPath";

        /// <summary>
        /// Section that GetFilePath reads scanner file names from, regardless of which printer is
        /// selected.
        /// </summary>
        private const string _SCANNER_PRIVATE_KEY = @"SetupEpson7600Private\";

        #endregion printer setting info

        /// <summary>
        /// Cached mode flags. SetParameters resets both to false without contacting the device. The
        /// setters compare against these cached values before calling the device.
        /// </summary>
        private bool printerSingleMode = false;
        private bool printerMaintenanceMode = false;

        /// <summary>
        /// Derived name such as "DL2100", "Poster" or "8810PP2". It is used only to build
        /// PerSerialCalPath.
        /// </summary>
        private string serialNumber;
        #endregion member variables

        private LoggingHelper _logger;

        /// <summary>
        /// Private, so Instance is the only way an object is created.
        /// </summary>
        private PrinterSetupSettings()
        {
            _logger = new LoggingHelper(this.GetType().Name);
        }

        /// <summary>
        /// Create/return a singleton object
        /// </summary>
        public static PrinterSetupSettings Instance
        {
            get
            {
                // The first access creates the object, and later accesses return the same one.
                if (printerSetupSettings == null)
                {
                    printerSetupSettings = new PrinterSetupSettings();
                }
                return printerSetupSettings;
            }
        }

        #region Device Link method
        private Velneto.RetailPlatform.PrintScanner.IScannerClient ScannerClient
        {
            get
            {
                // Each read of this property performs a fresh lookup. HasPrintScanner reads it
                // several times, so each of those reads is a separate GetDevice call.
                Velneto.RetailPlatform.PrintScanner.IScannerClient retClient = null;
                try
                {
                    // Looks up the fixed scanner name through DeviceManager.Instance2, while the
                    // printer members use DeviceManager.Instance.
                    Velneto.RetailPlatform.Device.IDevice device = DeviceManager.Instance2.GetDevice(this.ScannerDeviceName);
                    // Fixes continuous scanner polling when device is a prescanner
                    if (device != null && device is IScannerClient)
                    {
                        retClient = (Velneto.RetailPlatform.PrintScanner.IScannerClient)device;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("get_ScannerClient - exception getting the client.{0}{0}{1}", System.Environment.NewLine, ex);
                }
                // Null when the device is absent, is not an IScannerClient, or the lookup throws.
                return retClient;
            }
        }
        #endregion

        /// <summary>
        /// Try to correct a wrong device name in the printer XML
        /// </summary>
        public void MatchDeviceNameToSerialNumber()
        {
            // Compares the serial numbers stored in the "-1" and "-2" sections with the serials
            // reported by the two connected devices. When the devices appear crossed, it swaps the
            // DeviceName values between the sections, then records any new hardware serial. It
            // builds the sections from printerName, so SetParameters must have been called first.
            string DeviceNameA = "";
            string DeviceNameB = "";
            string DeviceNameXML = "";
            string DeviceNameXML2 = "";
            string hwDeviceNameA = "";
            string hwDeviceNameB = "";
            string Section1;
            string Section2;

            ///////////////////////////////////////////////////////////////////
            // MatchDeviceNametoSerialNumber fixes the problem of an incorrect
            // device name in PrinterSetupValues-1.xml and PrinterSetupValues-2.xml
            // To be used at DM telescoping stage to cover the 1st 8810 installation
            // when devicename may be incorrect.
            // Fixes both 8810 and 605 installs
            ///////////////////////////////////////////////////////////////////

            //Build up the section names, so we can check for 605
            Section1 = strSetupBase + printerName + strValuesBase + "-1";
            // With printerName "8810", these are "Setup8810Private-1" and "Setup8810Private-2".
            Section2 = strSetupBase + printerName + strValuesBase + "-2";

            //Read in the setup values for the devices
            DeviceNameA = Cfg.GetString(Section1, keyDeviceName, "");
            // The device names are read from the unredirected sections, because they are needed to
            // ask each device for its model.
            DeviceNameB = Cfg.GetString(Section2, keyDeviceName, "");

            //Check to see if we're dealing with a 605
            string temp = getPrinterModel(DeviceNameA);
            int p;

            //If this is a 605 (check for the presence of '605' in the printer model string).

            p = temp.IndexOf(Printer605);
            // Each section is redirected on its own. With a model name containing "605", Section1
            // becomes "Setup605Private-1", and the serials and later writes use that section.
            if (p >= 0)
            {
                //Yes, it's a 605. folder 
                Section1 = strSetupBase + Printer605 + strValuesBase + "-1";
            }

            temp = getPrinterModel(DeviceNameB);

            p = temp.IndexOf(Printer605);
            if (p >= 0)
            {
                //Yes, it's a 605. 
                Section2 = strSetupBase + Printer605 + strValuesBase + "-2";
            }

            //Extract the saved serial numbers.

            DeviceNameXML = Cfg.GetString(Section1, keySerialNumber, "");
            // These are the stored serial numbers for slots 1 and 2, despite the variable names.
            // They are compared with the hardware serials below.
            DeviceNameXML2 = Cfg.GetString(Section2, keySerialNumber, "");

            IHopPrinter hopPrinter;
            //Get the hardware device name for  the 1st printer in the folder
            try
            {
                // A null device makes IsConnected throw, which the catch turns into "". A
                // disconnected device leaves the value at its initial "". Either way "" means "no
                // hardware answer".
                hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(DeviceNameA));
                if (hopPrinter.IsConnected)
                    hwDeviceNameA = hopPrinter.SerialNumber;
                if (hwDeviceNameA == null)
                {
                    hwDeviceNameA = "";
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.ToString());
                hwDeviceNameA = "";
            }
            //Get the hardware device name for  the 2nd printer in the folder
            IHopPrinter hopPrinter1;
            try
            {
                // The same probe as for slot 1, applied to the device named in section 2.
                hopPrinter1 = (IHopPrinter)(DeviceManager.Instance.GetDevice(DeviceNameB));
                if (hopPrinter1.IsConnected)
                    hwDeviceNameB = hopPrinter1.SerialNumber;
                if (hwDeviceNameB == null)
                {
                    hwDeviceNameB = "";
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.ToString());
                hwDeviceNameB = "";
            }

            // Decision table. Swap is true when the connected hardware shows that slot 1's device
            // carries slot 2's stored serial, or the reverse. For example, with A offline and B
            // reporting the serial stored in section 1, B belongs in slot 1, so the names are
            // swapped.
            bool Swap;

            //Make our decisions as to whether we need to swap the devices selected.
            if (hwDeviceNameA == "")
            {
                // Neither device answered, so there is nothing to compare and no change is made.
                if (hwDeviceNameB == "")
                {
                    Swap = false;
                    // no coms
                }
                else
                {
                    // Only B answered. If B matches section 1's serial, the devices are crossed. A
                    // match with section 2 means they are already correct.
                    if (hwDeviceNameB == DeviceNameXML)
                    {
                        Swap = true;
                    }
                    else if (hwDeviceNameB == DeviceNameXML2)
                    {
                        Swap = false;
                    }
                    else if (DeviceNameXML2 == "")
                    {
                        // B matches neither stored serial. An empty slot-2 serial is taken as room
                        // for B in place, and an empty slot-1 serial as a reason to move B there.
                        Swap = false;
                    }
                    else if (DeviceNameXML == "")
                    {
                        Swap = true;
                    }
                    else
                        Swap = false;
                }
            }
            else
            {
                // have coms
                if (hwDeviceNameA == DeviceNameXML)
                {
                    // A answered with slot 1's own serial, so the assignment is already correct
                    // and B is not checked.
                    Swap = false;
                }
                else if (hwDeviceNameA == DeviceNameXML2)
                {
                    // A reports slot 2's serial, so the devices are crossed.
                    Swap = true;
                }
                else
                {
                    // hardware names valid, but conflict with software names
                    // if hardware 1 is 2 and software 1 is 1, swap devices.

                    if (hwDeviceNameB == "")
                    {
                        // A is unknown and B is silent. The choice depends only on which section
                        // has no stored serial: an empty slot 2 leads to a swap, and an empty slot
                        // 1 or two non-empty slots lead to no change.
                        if (DeviceNameXML == "")
                        {
                            Swap = false;
                        }
                        else if (DeviceNameXML2 == "")
                        {
                            Swap = true;
                        }
                        else
                            Swap = false;
                    }
                    else if (hwDeviceNameB == DeviceNameXML)
                    {
                        // A is unknown but B carries slot 1's serial, so B is moved into slot 1.
                        Swap = true;
                    }
                    else if (hwDeviceNameB == DeviceNameXML2)
                    {
                        Swap = false;
                    }
                    else
                    {
                        //terible mess by here, just don't make any changes.
                        Swap = false;
                    }
                }
            }

            ///////////////////////////////////////////////////////////
            // do the swap.
            ///////////////////////////////////////////////////////////
            if (Swap == true)
            {
                //first swap names
                Cfg.SetString(Section1, keyDeviceName, DeviceNameB);
                // After this pair of writes, section 1 describes device B and section 2 describes
                // device A.
                Cfg.SetString(Section2, keyDeviceName, DeviceNameA);
                // if hardware serial numbers are not null then set them
                if (hwDeviceNameB != "" && hwDeviceNameB != DeviceNameXML)
                {
                    // After the swap, section 1 belongs to device B, so B's hardware serial is
                    // stored there. The write happens only when B answered and its serial differs
                    // from the stored one.
                    Cfg.SetString(Section1, keySerialNumber, hwDeviceNameB);
                }
                if (hwDeviceNameA != "" && hwDeviceNameA != DeviceNameXML2)
                {
                    // Likewise, section 2 now belongs to device A and receives A's serial when it
                    // is new.
                    Cfg.SetString(Section2, keySerialNumber, hwDeviceNameA);
                }

            }
            else
            {
                // if hardware serial numbers are not null then set them
                if (hwDeviceNameA != "" && hwDeviceNameA != DeviceNameXML)
                {
                    // Without a swap, each hardware serial goes to its own section when it is
                    // non-empty and differs. For example, A reporting a serial while section 1 has
                    // none stores that serial in section 1.
                    Cfg.SetString(Section1, keySerialNumber, hwDeviceNameA);
                }
                if (hwDeviceNameB != "" && hwDeviceNameB != DeviceNameXML2)
                {
                    // The same write for slot 2: B's hardware serial is stored only when B
                    // answered and the serial differs from section 2's.
                    Cfg.SetString(Section2, keySerialNumber, hwDeviceNameB);
                }

            }
        }

        /// <summary>
        /// Set current printer parameters
        /// </summary>
        /// <param name="physicalPrinter">printer name, optionally followed by PP and the component number</param>
        public void SetParameters(string physicalPrinter)
        {
            string strPrinterName = physicalPrinter;
            // A name without "PP" keeps component 1.
            int componentNumber = 1;

            int pos = physicalPrinter.IndexOf("PP");
            // pos > 0, so a "PP" at the very start is not treated as a separator. "8810PP2" gives
            // name "8810" and component 2.
            if (pos > 0)
            {
                strPrinterName = physicalPrinter.Substring(0, pos);
                // Everything after "PP" must parse as an int. "8810PP" passes an empty string, and
                // int.Parse throws FormatException to the caller.
                componentNumber = int.Parse(physicalPrinter.Substring(pos + 2));
            }

            // Compares the whole original input, so only the bare words "DL2100" and "Poster" are
            // mapped. These are the serial names the two-argument overload produces for these
            // printers.
            if (physicalPrinter.Equals("DL2100"))
            {
                strPrinterName = "2100";
            }

            if (physicalPrinter.Equals("Poster"))
            {
                strPrinterName = "7880";
            }
            // Forwarding here keeps all derived paths in one place.
            SetParameters(strPrinterName, componentNumber);
        }

        /// <summary>
        /// Set current printer parameters
        /// </summary>
        /// <param name="_printerName">printer name</param>
        /// <param name="_componentNumber">component number</param>
        public void SetParameters(string _printerName, int _componentNumber)
        {
            printerName = _printerName;
            // A component number of 0 is treated as 1. Other values, including negatives, are kept
            // as given.
            componentNumber = _componentNumber == 0 ? 1 : _componentNumber;

            string serialNumberA;
            // The reverse of the string overload: "2100" gives "DL2100", any name in
            // PosterPrinterNames gives "Poster", and any other name gives name + "PP" + component.
            // For example, "8810" with component 2 gives "8810PP2".
            if (printerName.Equals("2100"))
                serialNumberA = "DL2100";
            else if (PrinterNameValue.PosterPrinterNames.Contains(printerName))
                serialNumberA = "Poster";
            else
                serialNumberA = printerName + @"PP" + componentNumber;

            serialNumber = serialNumberA;

            // Calibration properties read and write under this path from now on.
            PerSerialCalPath = ConfigUtil.MakePath(new string[] { PrinterCalibrationSettings, serialNumber });

            // Named models get their fixed sections. The component number does not affect these,
            // so both components of such a model share one section.
            if (printerName.Equals("6400"))
            {
                printerPrivatePath = pathPrivate6400;
            }
            else if (printerName.Equals("2100"))
            {
                printerPrivatePath = pathPrivate2100;
            }
            else if (printerName.Equals("7880"))
            {
                printerPrivatePath = pathPrivate7880;
            }
            else if (printerName.Equals("7890"))
            {
                printerPrivatePath = pathPrivate7890;
            }
            else if (printerName.Equals("7900"))
            {
                printerPrivatePath = pathPrivate7900;
            }
            else if (printerName.Equals("8000"))
            {
                printerPrivatePath = pathPrivate8000;
            }
            else if (printerName.Equals("8110"))
            {
                printerPrivatePath = pathPrivate8110;
            }
            else if ((printerName.Equals("8810") && componentNumber == 1) ||
                    (printerName.Equals("8800") && componentNumber == 1))  // For compatibility
            {
                // 8810 and 8800 component 1 use the bare "Setup8810Private". Component 2 falls to
                // the else branch and becomes "Setup8810Private-2".
                printerPrivatePath = strSetupBase + printerName + strValuesBase;
            }
            else
            {
                // For example, "6850" with component 1 becomes "Setup6850Private-1".
                printerPrivatePath = strSetupBase + printerName + strValuesBase + "-" + componentNumber;
            }

            // If it is a 605 (check for the presence of '605' in the printer model string) 
            //override printerPrivatePath to point at the extra folder.
            String printerModel = Cfg.GetString(printerPrivatePath, keyDeviceName, "");
            // Asks the device named in the section just chosen for its model. getPrinterModel
            // returns "" when the device cannot be found, and then no redirect happens.
            string temp = getPrinterModel(printerModel);

            int p = temp.IndexOf(Printer605);

            if (p >= 0)
            {
                // The 605 section always carries the "-n" suffix, even for component 1, for
                // example "Setup605Private-1".
                printerPrivatePath = strSetupBase + Printer605 + strValuesBase + "-" + componentNumber;
            }

            // Must follow the final choice of printerPrivatePath, because PrinterLogicalName reads
            // PrinterDeviceName from that section. If the lookup fails, the logical name is "" and
            // the path becomes "GlobalColorAdjustSettings\\".
            globalImagingPath = @"GlobalColorAdjustSettings\" + PrinterLogicalName + @"\";

            // Only the cached flags are cleared, and the device is not told. A later set to false
            // on PrinterSingleMode therefore does not reach the device.
            printerSingleMode = false;
            printerMaintenanceMode = false;
        }

        /// <summary>
        /// Set current printer parameters
        /// </summary>
        /// <param name="printerName">printer name</param>
        /// <param name="componentNumber">component number</param>
        /// <param name="backwardsCompatibilityNotUsed">not used, kept for compatibility</param>
        [Obsolete]
        public void SetParameters(string printerName, int componentNumber, string backwardsCompatibilityNotUsed)
        {
            // The third argument is ignored.
            this.SetParameters(printerName, componentNumber);
        }

        /// <summary>
        /// current printer name
        /// </summary>
        public string PrinterName
        {
            get { return printerName; }
        }

        /// <summary>
        /// current printer's component number
        /// </summary>
        public int ComponentNumber
        {
            get { return componentNumber; }
        }

		public PrinterTypeValue PrinterPrinterType
		{
			// Reads with no default. Enum.Parse throws for a missing value or a name outside
			// PrinterTypeValue, and the exception reaches the caller.
			get {return (PrinterTypeValue)(Enum.Parse(typeof(PrinterTypeValue),Cfg.GetString(printerPrivatePath, keyPrinterType)));}
		}

		public int PrinterDeviceID
		{
			// Integer settings from the private section pass 0 as the default when the key is
			// absent.
			get {return Cfg.GetInt(printerPrivatePath,keyDeviceID,0);}
		}

		public int PrinterCalSlot
		{
			get {return Cfg.GetInt(printerPrivatePath,keyCalSlot,0);}
		}
		
		public int PrinterPhysicalPrinter
		{
			get {return Cfg.GetInt(printerPrivatePath,keyPhysicalPrinter,0);}
		}

        public bool PrinterUseNewCalEngine
        {
            get {return Cfg.GetBool(printerPrivatePath, keyUseNewCalEngine, false);}
        }

        public string PrinterProductName
        {
            get { return Cfg.GetString(printerPrivatePath, keyProductName, "");}
        }

        public string PrinterGreetingCardTestProductName
        {
            get { return Cfg.GetString(printerPrivatePath, keyGreetingCardTestProductName, ""); }
        }

        public int GreetingCardTestDefaultQuantity
        {
            // Both greeting-card quantities pass 1 as the default.
            get { return Cfg.GetInt(printerPrivatePath, keyGreetingCardTestDefaultQuantity, 1); }
        }

        public int GreetingCardTestPrintQuantity
        {
            get { return Cfg.GetInt(printerPrivatePath, keyGreetingCardTestPrintQuantity, 1); }
            // Writes into the private section, so the value applies to every component that shares
            // that section.
            set { Cfg.SetInt(printerPrivatePath, keyGreetingCardTestPrintQuantity, value); }
        }

        public string PrinterClosedLoopProductName
        {
            get { return Cfg.GetString(printerPrivatePath, keyClosedLoopProductName, ""); }
        }

        public string PrinterVisualProductName
        {
            get { return Cfg.GetString(printerPrivatePath, keyVisualProductName, ""); }
        }

        public string PrinterInstrumentedProductName
        {
            get { return Cfg.GetString(printerPrivatePath, keyInstrumentedProductName, ""); }
        }

		public string PrinterCoarseness
		{
			// Upper-cased so callers can compare against upper-case names whatever case the
			// setting was stored in.
			get {return Cfg.GetString(printerPrivatePath,keyCoarseness,"NORMAL").ToUpper();}
		}

		public string PrinterPluginPath
		{
			// Path getters like this one read a relative path from the private section and pass it
			// through PathAccessor.Qualify. An absent key passes "" to Qualify.
			get {return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath,keyPluginPath,""));}
		}

        public string PrinterScannedTargetPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyScannedTargetPath, "")); }
        }

        public string PrinterReadScannedTargetPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyReadScannedTargetPath, "")); }
        }

        public string PrinterTestTargetPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyTestTargetPath, "")); }
        }

        public string PrinterBlankTestTargetPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyBlankTestTargetPath, "")); }
        }

        public string PrinterGreetingcardTestTargetPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyGreetingCardTestTargetPath, "")); }
        }

        public string PrinterVisualCalTargetPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyVisualCalTargetPath, "")); }
        }

        public string PrinterCloseLoopCalTargetPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyCloseLoopCalTargetPath, "")); }
        }

		public string PrinterDefaultDMMValues
		{
			get
			{
                // Unlike the other path getters, this one may add a ribbon suffix to the file
                // name; see GetDMMFilePath.
                return GetDMMFilePath();
			}
		}

		public string PrinterRGB2LABValues
		{
			get {return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath,keyRGB2LABValues,""));}
		}

        public string PrinterWeightValues
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyWeightValues, "")); }
        }

        public string PrinterRSTValues
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyRSTValues, "")); }
        }

		public string PrinterLocalDefaultLUTPath
		{
			get {return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath,keyLocalDefaultLUTPath,""));}
		}
		
		public string PrinterLocalLUTPath
		{
			get {return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath,keyLocalLUTPath,""));}			
		}
		
		public string PrinterLocalLUTBinPath
		{
			get {return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath,keyLocalLUTBinPath,""));}
		}

        public string PrinterFactoryPluginPath
        {
            get { return PathAccessor.Qualify(Cfg.GetString(printerPrivatePath,keyFactoryPluginPath,""));}
        }
		
		public string PrinterDeviceName
		{
			get {return Cfg.GetString(printerPrivatePath,keyDeviceName,"");}
			// Every live-device member (PrinterEnabled, PrinterPhysicalName, PrinterLogicalName
			// and the modes) looks up the device by this value. Changing it redirects them all,
			// and it is also what MatchDeviceNameToSerialNumber swaps.
			set {Cfg.SetString(printerPrivatePath,keyDeviceName,value);}
		}
		
		public string PrinterSerialNumber
		{
			get {return Cfg.GetString(printerPrivatePath,keySerialNumber,"");}
			// The stored serial, as opposed to GetPrinterSerialNumber, which asks the connected
			// device.
			set {Cfg.SetString(printerPrivatePath,keySerialNumber,value);}
		}

		public int PrinterSelectedPatch
		{
			// Calibration values live under PerSerialCalPath, so they follow the derived serial
			// name. 255 is passed as the default here.
			get {return Cfg.GetInt(PerSerialCalPath,keySelectedPatch,255);}
			set {Cfg.SetInt(PerSerialCalPath,keySelectedPatch,value);}
		}

		public Single PrinterShiftRed
		{
			get {return Cfg.GetFloat(PerSerialCalPath,keyShiftRed,0);}
			set {Cfg.SetFloat(PerSerialCalPath,keyShiftRed,value);}
		}

		public Single PrinterShiftGreen
		{
			get {return Cfg.GetFloat(PerSerialCalPath,keyShiftGreen,0);}
			set {Cfg.SetFloat(PerSerialCalPath,keyShiftGreen,value);}
		}

		public Single PrinterShiftBlue
		{
			get {return Cfg.GetFloat(PerSerialCalPath,keyShiftBlue,0);}
			set {Cfg.SetFloat(PerSerialCalPath,keyShiftBlue,value);}
		}

		public short PrinterDMinRed
		{
			// The integer is narrowed to short, so stored values outside -32768..32767 wrap. The
			// setters widen the short back to int.
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMinRed,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMinRed,value);}
		}

		public short PrinterDMinGreen
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMinGreen,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMinGreen,value);}
		}

		public short PrinterDMinBlue
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMinBlue,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMinBlue,value);}
		}

		public short PrinterDMaxRed
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMaxRed,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMaxRed,value);}
		}

		public short PrinterDMaxGreen
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMaxGreen,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMaxGreen,value);}
		}

		public short PrinterDMaxBlue
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMaxBlue,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMaxBlue,value);}
		}

		public int PrinterSelectedPatch2
		{
			// Second patch set, stored independently of the first under the same section.
			get {return Cfg.GetInt(PerSerialCalPath,keySelectedPatch2,255);}
			set {Cfg.SetInt(PerSerialCalPath,keySelectedPatch2,value);}
		}

		public Single PrinterShiftRed2
		{
			get {return Cfg.GetFloat(PerSerialCalPath,keyShiftRed2,0);}
			set {Cfg.SetFloat(PerSerialCalPath,keyShiftRed2,value);}
		}

		public Single PrinterShiftGreen2
		{
			get {return Cfg.GetFloat(PerSerialCalPath,keyShiftGreen2,0);}
			set {Cfg.SetFloat(PerSerialCalPath,keyShiftGreen2,value);}
		}

		public Single PrinterShiftBlue2
		{
			get {return Cfg.GetFloat(PerSerialCalPath,keyShiftBlue2,0);}
			set {Cfg.SetFloat(PerSerialCalPath,keyShiftBlue2,value);}
		}

		public short PrinterDMinRed2
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMinRed2,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMinRed2,value);}
		}

		public short PrinterDMinGreen2
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMinGreen2,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMinGreen2,value);}
		}

		public short PrinterDMinBlue2
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMinBlue2,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMinBlue2,value);}
		}

		public short PrinterDMaxRed2
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMaxRed2,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMaxRed2,value);}
		}

		public short PrinterDMaxGreen2
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMaxGreen2,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMaxGreen2,value);}
		}

		public short PrinterDMaxBlue2
		{
			get {return (short)Cfg.GetInt(PerSerialCalPath,keyDMaxBlue2,0);}
			set {Cfg.SetInt(PerSerialCalPath,keyDMaxBlue2,value);}
		}

        public string PrinterCalibrationState
        {
            // An absent state yields CalibrationState.Instance.CalStateUnknown.
            get { return Cfg.GetString(PerSerialCalPath, keyCalibrationState, CalibrationState.Instance.CalStateUnknown); }
            set { Cfg.SetString(PerSerialCalPath, keyCalibrationState, value); }
        }

        public string PrinterCalibrationTime
        {
            get { return Cfg.GetString(PerSerialCalPath, keyCalibrationTime, ""); }
            set { Cfg.SetString(PerSerialCalPath, keyCalibrationTime, value); }
        }

        public CalibrationTypeValue PrinterCalibrationType
        {
            get
            {
                CalibrationTypeValue State = CalibrationTypeValue.CalTypeUnknown;
                try
                {
                    // A missing value or an unknown name makes Enum.Parse throw, and the catch
                    // maps both to CalTypeUnknown.
                    State = (CalibrationTypeValue)(Enum.Parse(typeof(CalibrationTypeValue), Cfg.GetString(PerSerialCalPath, keyCalibrationType)));
                }
                catch (Exception)
                {
                    State = CalibrationTypeValue.CalTypeUnknown;
                }
                return State;
            }
            set
            {
                // Stored as the enum member's name, which is the form the getter parses back.
                Cfg.SetString(PerSerialCalPath, keyCalibrationType, Enum.GetName(typeof(CalibrationTypeValue), value));
            }
        }

        public int PrinterRedAdjustValue
        {
            // Colour adjustments are read from globalImagingPath, so they depend on the logical
            // name found when SetParameters ran, not the current one.
            get { return Cfg.GetInt(globalImagingPath, keyRedAdjustValue, 0); }
            set { Cfg.SetInt(globalImagingPath, keyRedAdjustValue, value); }
        }

        public int PrinterGreenAdjustValue
        {
            get { return Cfg.GetInt(globalImagingPath, keyGreenAdjustValue, 0); }
            set { Cfg.SetInt(globalImagingPath, keyGreenAdjustValue, value); }
        }

        public int PrinterBlueAdjustValue
        {
            get { return Cfg.GetInt(globalImagingPath, keyBlueAdjustValue, 0); }
            set { Cfg.SetInt(globalImagingPath, keyBlueAdjustValue, value); }
        }

        public int PrinterBrightAdjustValue
        {
            get { return Cfg.GetInt(globalImagingPath, keyBrightAdjustValue, 0); }
            set { Cfg.SetInt(globalImagingPath, keyBrightAdjustValue, value); }
        }

        public int PrinterContrastAdjustValue
        {
            get { return Cfg.GetInt(globalImagingPath, keyContrastAdjustValue, 0); }
            set { Cfg.SetInt(globalImagingPath, keyContrastAdjustValue, value); }
        }

        #region Scanner Property
        public string ScannerDeviceName
		{
			get 
			{
				// Fixed name, also used by ScannerClient for the device lookup.
				return "PRINTSCANNERDEVICE";
			}
		}

		public string ScannerAims
		{
			get 
			{
				// "AimsName" and "DensitiesName" are keys in the private section whose values name
				// further keys in the scanner section; see GetFilePath.
				return GetFilePath("AimsName"); 
			}
		}

		public string ScannerDensities
		{
			get 
			{	
				return GetFilePath("DensitiesName");
			}
		}
        #endregion

        private string GetDonorCodeKeyFromHop()
        {
            // Returns "" when no printer is selected, when the device reports a donor code of 0 or
            // less, or when any step throws.
            string key = "";
            try
            {
                if (this.printerName == "")
                {
                    return "";
                }
                // The device is found through the DeviceName stored in the private section. A null
                // result throws at DonorCode and is caught below.
                IHopPrinter hopPrinter = (IHopPrinter)DeviceManager.Instance.GetDevice(this.PrinterDeviceName);
                int donorCode = hopPrinter.DonorCode;

                if (0 < donorCode)
                {
                    PrintRenditionCfgHelper rCfg = new PrintRenditionCfgHelper();

                    // The printer name is prefixed with "_", so "6850" is looked up as "_6850"
                    // together with the donor code.
                    key = rCfg.GetRegKeyForDonorCode("_" + this.printerName, donorCode);
                }
            }
            // These are all errors that won't prevent us from carrying on.
            catch (Exception err)
            {
                _logger.LogErr("Exception occurred while trying to get the donor code mapping for printer {0}. {1}",
                    this.printerName, err.ToString());
                key = "";
            }

            return key;
        }

        /// <summary>
        /// for scanner calibration
        /// </summary>
        /// <param name="strFileName">key of the file name in the printer settings</param>
        /// <returns>qualified file path, or an empty string on error</returns>
        private string GetFilePath(string strFileName)
        {
            string strFilePath = @"";

            try
            {
                // The value found here is itself a key name. The text "NotInPrinterXML" is passed
                // as the default and then used as the key in the next lookup.
                string strKeyName = Cfg.GetString(printerPrivatePath, strFileName, "NotInPrinterXML");

                string strKeyNameDonorPostfix = GetDonorCodeKeyFromHop();

                // An empty donor key leaves the key name unchanged.
                if (null != strKeyNameDonorPostfix && 0 < strKeyNameDonorPostfix.Length)
                {
                    //only use the last numeric character in the string since some ribbon sizes contain numbers
                    int lastNumericCharIndex = strKeyNameDonorPostfix.LastIndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                    // Only the text after the last digit is appended. For "abc12XY" the last digit
                    // is at index 4, so "XY" is appended and "AimsName" becomes "AimsNameXY". A
                    // key ending in a digit adds nothing, and a key with no digit is appended
                    // whole.
                    if ((lastNumericCharIndex + 1) < strKeyNameDonorPostfix.Length)
                    {
                        strKeyName += strKeyNameDonorPostfix.Substring(lastNumericCharIndex + 1);
                    }
                }

                // The final lookup is in the scanner section, with "NotInScannerXML" as the
                // default, and the result is qualified.
                strFilePath = PathAccessor.Qualify(Cfg.GetString(_SCANNER_PRIVATE_KEY, strKeyName, "NotInScannerXML"));
            }
            //These are all errors that won't prevent us from carrying on.
            catch (Exception err)
            {
                _logger.LogErr("Exception occurred while getting the file path for file name {0}. {1}", strFileName,
                    err.ToString());
                // Any failure yields "", not a partly built path.
                strFilePath = "";
            }

            return strFilePath;
        }

        private string GetDMMFilePath()
        {
            string strFilePath = "";
            try
            {
                // Starts from the configured path. Without a donor suffix this is the result.
                strFilePath = PathAccessor.Qualify(Cfg.GetString(printerPrivatePath, keyDefaultDMMValues, ""));
                string strKeyNameDonorPostfix = GetDonorCodeKeyFromHop();

                if (null != strKeyNameDonorPostfix && 0 < strKeyNameDonorPostfix.Length)
                {
                    // FileInfo is used only to split the path into directory, name and extension.
                    // An empty configured path makes it throw, and the catch returns "".
                    FileInfo fi = new FileInfo(strFilePath);
                    string fileName = fi.Name;
                    //only use the last numeric character in the string since some ribbon sizes contain numbers
                    int lastNumericCharIndex = strKeyNameDonorPostfix.LastIndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                    // Uses the same trailing-text rule as GetFilePath. A donor key ending in a
                    // digit leaves the path unchanged.
                    if ((lastNumericCharIndex + 1) < strKeyNameDonorPostfix.Length)
                    {
                        int fieldIndex = fileName.LastIndexOf('.');
                        // Inserts the suffix before the extension: "...\Values.xml" with suffix
                        // "XY" becomes "...\ValuesXY.xml". A file name with no '.' makes Substring
                        // throw, and the catch returns "".
                        fileName = fileName.Substring(0, fieldIndex) + strKeyNameDonorPostfix.Substring(lastNumericCharIndex + 1) +
                            fi.Extension;
                        strFilePath = fi.DirectoryName + @"\" + fileName;
                    }
                }
            }
            catch (Exception err)
            {
                _logger.LogErr("Exception occurred while getting the file path for the DMM file. {0}", err.ToString());
                // Any failure yields "" instead of the unsuffixed path.
                strFilePath = "";
            }
            return strFilePath;
        }


        #region low media warning
        /// <summary>
        /// The level of ribbon remaining for low media warning
        /// </summary>
        public string RibbonRemain
        {
            // The four media properties differ only in the config key passed to GetMediaRemaining.
            get { return GetMediaRemaining("RemainingPercentage"); }
        }

        /// <summary>
        /// 2XO: Donor1
        /// </summary>
        public string RibbonRemainDonor
        {
            get { return GetMediaRemaining("RemainingPercentageDonor"); }
        }

        /// <summary>
        /// 2XO: Donor2
        /// </summary>
        public string RibbonRemainDonor2
        {
            get { return GetMediaRemaining("RemainingPercentageDonor2"); }
        }

        /// <summary>
        /// The level of paper remaining for low media warning
        /// </summary>
        public string PaperRemain
        {
            get { return GetMediaRemaining("RemainingPercentagePaper"); }
        }

        /// <summary>
        /// Get media low warning thresholds from config store for the specified config store key
        /// </summary>
        /// <param name="strConfigKey">The key of config store. eg. RemainingPercentagePaper, RemainingPercentageDonor, RemainingPercentage</param>
        /// <returns>value string of spcified config store key</returns>
        private string GetMediaRemaining(string strConfigKey)
        {
            string strMediaRemaining = "";
            try
            {
                // A new EpxConfigClass is created on each call.
                EpxConfigClass epxCongif = new EpxConfigClass();
                int mediaRemaining = 0;

                // The key is placed under the device's physical printer name, so an unreachable
                // device gives a path missing that segment.
                mediaRemaining = (int)epxCongif.GetValue(@"\COMPONENTS\MISC\EpxHopMgr\LowMediaWarning\" + this.PrinterPhysicalName + @"\" + strConfigKey);

                // -1 yields "" to the caller, unlike other negatives.
                if (-1 != mediaRemaining)
                {
                    // Clamps the value: -5 becomes "0", 45 stays "45", and 98 becomes "100".
                    if (mediaRemaining < 0)
                    {
                        mediaRemaining = 0;
                    }
                    else if (mediaRemaining > 97)
                    {
                        mediaRemaining = 100;
                    }
                    strMediaRemaining = mediaRemaining.ToString();
                }
            }
            catch (Exception err)
            {
                _logger.LogErr("Exception while trying to get low media warning from config store. " + err.ToString());
                // Read failures also yield "", the same result as a stored -1.
                strMediaRemaining = "";
            }
            return strMediaRemaining;
        }
        #endregion low media warning

        /// <summary>
        /// The trim tray (6950) was emptied: the count of the trims the print server keeps for the printer in the
        /// config store starts again from 0.
        /// </summary>
        /// <returns>true when the count was reset</returns>
        public bool ResetTrimTrayCount()
        {
            try
            {
                EpxConfigClass epxConfig = new EpxConfigClass();
                // Writes 0 under TrimTray\<physical name>\TrimCount in the EPX config store. True
                // means only that SetValue did not throw.
                epxConfig.SetValue(@"\COMPONENTS\MISC\EpxHopMgr\TrimTray\" + this.PrinterPhysicalName + @"\TrimCount", 0);
                return true;
            }
            catch (Exception err)
            {
                _logger.LogErr("Exception while trying to reset the trim tray count in the config store. " + err.ToString());
                return false;
            }
        }
        /// <summary>
        /// Get and Set printer enable state
        /// </summary>
		public bool PrinterEnabled
		{
            get
            {
                bool enabled;
                try
                {
                    // A missing device throws at PrintingEnabled, which the catch reports as
                    // false.
                    IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(PrinterDeviceName));
                    enabled = hopPrinter.PrintingEnabled;
                }
                catch (Exception ex)
                {
                    _logger.LogErr(ex.ToString());
                    enabled = false;
                }
                return enabled;
            }
            set
            {
                try
                {
                    // Instance is this same object, since the private constructor is reached only
                    // through Instance.
                    IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(Instance.PrinterDeviceName));
                    hopPrinter.PrintingEnabled = value;
                }
                catch (Exception ex)
                {
                    // Failures are only logged, so the caller is not told that the state did not
                    // change.
                    _logger.LogErr(ex.ToString());
                }
            }
		}

        /// <summary>
        /// Get printer physical printer name according to the device name
        /// </summary>
        /// <param name="deviceName">device name</param>
        /// <returns></returns>
        public string getPrinterModel(string deviceName)
        {
            string PrinterModel = "";

            try
            {
                // Unlike the other lookups, this one takes an explicit device name, so it can
                // probe devices other than the selected one.
                IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(deviceName));
                if (hopPrinter == null)
                {
                    // A missing device and an exception both yield "", so callers cannot tell them
                    // apart.
                    return "";
                }

                PrinterModel = hopPrinter.PhysicalPrinterName;
            }
            catch (Exception ex)
            {
                _logger.LogErr(ex.ToString());
                return "";
            }

            return PrinterModel;
        }

        /// <summary>
        /// Get the ribbon size
        /// </summary>
        public string PrinterRibbonSize
        {
            get
            {
                string strRibbonSize = "";

                try
                {
                    // The HOP manager is cast to the device-info interface. A null manager gives
                    // null here, and an object lacking the interface throws and yields "".
                    IEpxPrinterDeviceInfo epxPrinterDeviceInfo = (IEpxPrinterDeviceInfo)PrinterHOPManager;
                    if (epxPrinterDeviceInfo == null)
                    {
                        return strRibbonSize;
                    }

                    float height = 0;
                    float width = 0;
                    // Sizes are returned through the ref arguments for the device's physical name.
                    epxPrinterDeviceInfo.GetPrinterDonorSize(
                        PrinterPhysicalName, ref height, ref width);

                    // Width comes first, so width 6 and height 8 give "Ribbon_6x8".
                    strRibbonSize = string.Format("Ribbon_{0}x{1}", width, height);
                }
                catch (Exception ex)
                {
                    _logger.LogErr(ex.ToString());
                    strRibbonSize = "";
                }
                // The key is always passed through GetTextString, including the "" produced on
                // failure.
                return MediaSupport.Instance.GetTextString(strRibbonSize);
            }
        }

        /// <summary>
        /// Get the printer serial number
        /// </summary>
        public string GetPrinterSerialNumber
        {
            get
            {
                try
                {
                    IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(PrinterDeviceName));

                    if (hopPrinter == null)
                    {
                        return "";
                    }

                    // Asks the connected device, not the config; compare PrinterSerialNumber.
                    return hopPrinter.SerialNumber;
                }
                catch (Exception e)
                {
                    _logger.LogErr(e.ToString());
                    return "";
                }
            }
        }

        public IEpxHopErrorHandler PrinterHOPManager
        {
            get
            {
                try
                {
                    // Prefers the shared service registered as "EpxHOPMgr".
                    IEpxHopErrorHandler epxHopMgr = (IEpxHopErrorHandler)PermanentServices.GetService(@"EpxHOPMgr");

                    // if HOP Manager doesn't initialized, we try to initialize Manager again
                    if (epxHopMgr == null)
                    {
                        // The fallback object is not stored. Each access while the service is
                        // missing builds and initializes another one.
                        epxHopMgr = new EpxHopErrorHandlerClass();
                        epxHopMgr.InitHOP();
                    }

                    return epxHopMgr;
                }
                catch (Exception ex)
                {
                    _logger.LogErr(ex.ToString());
                    // Callers test for null before casting.
                    return null;
                }
            }
        }

        /// <summary>
        /// Get the printer address. eg. 1 or 2.
        /// </summary>
		public string PrinterAddress
		{
			get 
			{
                try
                {
                    // Same cast-and-null-test pattern as PrinterRibbonSize.
                    IEpxPrinterDeviceInfo epxPrinterDeviceInfo = (IEpxPrinterDeviceInfo)PrinterHOPManager;

                    if (epxPrinterDeviceInfo == null)
                    {
                        return "";
                    }

                    string strDeviceAddress;
                    HOP_DEVICE_ADDRESS address;

                    epxPrinterDeviceInfo.GetDeviceAddress(
                        PrinterPhysicalName,
                        out strDeviceAddress,
                        out address);

                    // The address is returned only when the printer name and the kind of address
                    // agree: a left printer for 6400, HOP_DA_8110 for 8110, and a standalone
                    // printer for the other listed names.
                    if (printerName == "6400" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_LEFT_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }

                    if (printerName == "6800" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }

                    if (printerName == "6855" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }

                    if (printerName == "8110" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_8110 &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }

                    if (printerName == "8800" || printerName == "8810")
                    {
                        if (address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                            strDeviceAddress != null)
                        {
                            return strDeviceAddress;
                        }
                    }

                    if (printerName == "8000" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }

                    if (printerName == "7000" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }
                    if (printerName == "7005" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }
                    if (printerName == "7010" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }
                    if (printerName == "7015" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }
                    if (printerName == "305" &&
                        address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER && 
                        strDeviceAddress != null)
                    {
                        return strDeviceAddress;
                    }

                    if (printerName == "4000" || printerName == "4600")
                    {
                        if (address == HOP_DEVICE_ADDRESS.HOP_DA_STANDALONE_PRINTER &&
                            strDeviceAddress != null)
                        {
                            return strDeviceAddress;
                        }
                    }

                    // Any other combination, including a printer name not listed above, yields "".
                    return "";
                }
                catch (Exception ex)
                {
                    _logger.LogErr(ex.ToString());
                    return "";
                }
			}
		}

        /// <summary>
        /// Get the printer physical name
        /// </summary>
        public string PrinterPhysicalName
        {
            get
            {
                string strPrinterPhysicalName = "";

                try
                {
                    // A missing device or a null name both become "", and callers such as
                    // GetMediaRemaining build config paths from this value.
                    IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(PrinterDeviceName));
                    strPrinterPhysicalName = hopPrinter.PhysicalPrinterName;
                    if (strPrinterPhysicalName == null)
                    {
                        strPrinterPhysicalName = "";
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr(ex.ToString());
                    strPrinterPhysicalName = "";
                }
                return strPrinterPhysicalName;
            }
        }

        /// <summary>
        /// Get the printer logical name
        /// </summary>
        public string PrinterLogicalName
        {
            get
            {
                string strPrinterLogicalName = "";

                try
                {
                    // The logical name is read live. SetParameters uses it to build
                    // globalImagingPath.
                    IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(PrinterDeviceName));
                    strPrinterLogicalName = hopPrinter.LogicalPrinterName;
                    if (strPrinterLogicalName == null)
                    {
                        strPrinterLogicalName = "";
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr(ex.ToString());
                    strPrinterLogicalName = "";
                }
                return strPrinterLogicalName;
            }
        }

        /// <summary>
        /// Get and Set the printer single mode
        /// </summary>
        public bool PrinterSingleMode
        {
            get
            {
                return printerSingleMode;
            }
            set
            {
                // Compares with the cached flag only, so a value equal to the cached one does not
                // reach the device.
                if (printerSingleMode != value)
                {
                    try
                    {
                        IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(PrinterDeviceName));
                        hopPrinter.SetSinglePrinterMode(value);
                        // The cache is updated only after the device call succeeds. After an
                        // exception the old value stays.
                        printerSingleMode = value;
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Get and Set the printer maintenance mode
        /// </summary>
        public bool PrinterMaintenanceMode
        {
            get
            {
				try
				{
					// When the HOP manager is available, the getter refreshes the cache from the
					// device. Otherwise it returns the last cached value.
					IEpxPrinterCalibration2 calib = (IEpxPrinterCalibration2) PrinterHOPManager;
					if (calib != null)
					{
                        IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(PrinterDeviceName));
						printerMaintenanceMode = calib.InMaintenanceMode(hopPrinter.PhysicalPrinterName);
					}
				}
				catch (Exception ex)
				{
					_logger.LogErr(ex.ToString());
				}

                return printerMaintenanceMode;
            }
            set
            {
                // The comparison uses the cache, which is current only if the getter or setter ran
                // recently.
                if (printerMaintenanceMode != value)
                {
					try
					{
                        IHopPrinter hopPrinter = (IHopPrinter)(DeviceManager.Instance.GetDevice(PrinterDeviceName));
						// The request is sent first. The loop below then waits for the HOP manager
						// to report the new mode.
						hopPrinter.SetMaintenanceMode(value);

						IEpxPrinterCalibration2 calib = (IEpxPrinterCalibration2) PrinterHOPManager;
						if (calib != null)
						{
							int Count = 0;
							printerMaintenanceMode = calib.InMaintenanceMode(hopPrinter.PhysicalPrinterName);
							// Polls at most 50 times with a 100 ms sleep after each check, so it
							// waits about 5 seconds before giving up.
							while(Count++ < 50 && printerMaintenanceMode != value)
							{
								_logger.LogInfo(@"PrinterSetupParameters waiting for printer maintenance mode to be set to {0}.", value);
								printerMaintenanceMode = calib.InMaintenanceMode(hopPrinter.PhysicalPrinterName);
								System.Threading.Thread.Sleep(100);
							}

							// After a timeout the cache holds the reported mode, not the requested
							// one, so the next set of the same value tries again.
							if(printerMaintenanceMode != value)
							{
								_logger.LogErr(@"PrinterSetupParameters could not set the maintenance mode of printer {0} to {1}.", 
									hopPrinter.PhysicalPrinterName, value.ToString());
							}
						}
					}
					catch (Exception ex)
					{
						_logger.LogErr(ex.ToString());
					}
				}
			}
        }

        /// <summary>
        /// Put all printers into maintenance mode
        /// </summary>
        /// <param name="maint">bool</param>
        public void SetAllPrintersToMaintenanceMode(bool maint)
        {
            IDevice[] printers = null;
            int numPrinters = 0;
            string DeviceName = "";

            try
            {
                // Goes through every IHopPrinter device, not only the selected one, and the cached
                // flag of this object is left unchanged.
                printers = DeviceManager.Instance.GetDevices(typeof(IHopPrinter));

                numPrinters = 0;
                while (printers != null && numPrinters < printers.Length)
                {
                    DeviceName = printers[numPrinters].DeviceName;
                    IHopPrinter prtr = printers[numPrinters] as IHopPrinter;
                    // Disconnected printers are skipped.
                    if (prtr != null && prtr.IsConnected)
                    {
                        prtr.SetMaintenanceMode(maint);
                    }
                    numPrinters++;
                }
            }
            catch (Exception err)
            {
                // An exception stops the loop, so later printers keep their mode. DeviceName holds
                // the printer that was being handled when it failed.
                _logger.LogErr("SetAllPrintersToMaintenanceMode({0}): device={1}, exception={2}",
                    maint, ((printers == null) ? "nodevices" : DeviceName), err.ToString());
            }
        }

        public bool HasPrintScanner
        {
            get
            {
                _logger.LogInfo("get_HasPrintScanner - enter.");
                // Each reference to ScannerClient repeats the device lookup.
                if (this.ScannerClient != null && this.ScannerClient is IDevice)
                {
                    bool hasScanner = ((IDevice)this.ScannerClient).DeviceHealthy;
                    if (!hasScanner)
                    {
                        _logger.LogInfo("get_HasPrintScanner - scanner is not healthy which may just mean that it is locked, try to lock the scanner.");
                        // An unhealthy device still counts as present when this client holds its
                        // lock.
                        hasScanner = ((IScannerClient)this.ScannerClient).IsScannerLockedbyThisClient;
                    }
                    _logger.LogInfo("get_HasPrintScanner - {0}.", hasScanner);
                    return hasScanner;
                }
                else
                {
                    _logger.LogWarn("get_HasPrintScanner - failed to get the scanner!");
                    return false;
                }
            }
        }

        /// <summary>
        /// Get the ribbon barcode
        /// </summary>
        public int PrinterRibbonBarcode
        {
            get
            {
                try
                {
                    // The HOP manager is cast to the barcode interface, and 0 is returned when it
                    // is unavailable or any call throws.
                    IEpxDonorBarcode donorBarcode = (IEpxDonorBarcode)PrinterHOPManager;
                    if (donorBarcode == null)
                    {
                        return 0;
                    }

                    // The barcode is read for the selected printer's physical name.
                    return donorBarcode.GetDonorBarcode(PrinterPhysicalName);
                }
                catch (Exception ex)
                {
                    _logger.LogErr(ex.ToString());
                    return 0;
                }
            }
        }

	}

}
