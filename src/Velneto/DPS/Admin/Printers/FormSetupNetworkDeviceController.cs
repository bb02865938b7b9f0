using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.PM.Views.SelectionViews;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using EPXWORKMSGLib;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// Controller for the network printer setup form.
	/// </summary>
    internal class FormSetupNetworkDeviceController : SetupKioskFormController
                                                            ,FormSetupNetworkDevice.IController
	{
        #region Private members definitions
        private Velneto.RetailPlatform.Logging.LoggingHelper                  _log;
        private Velneto.RetailPlatform.ConfigConnectPrinterDevice.DeviceConnection _currentPrinter;
        private Velneto.RetailPlatform.ConfigConnectPrinterDevice.DeviceConnection[] _availablePrinters;
                
        private int                                                         _iSelected = -1;
        private bool                                                        _bDirty;
        private bool                                                        _bSelectedPrinterNotInList;
        private bool                                                        _bAfterSearch;
        private bool                                                        _bBadSave;
        private bool                                                        _bNetworkGood;
        private string                                                      _strPrinterType = "";

        private bool _bExistingActiveOrders;
        private bool _bIncomingOrdersBlocked;

        private string _strInstructionTextKey = "";
        private string _strInstructionTitleKey = "";

        const string _strDL2100Duplex = "KODAKDL2100PRINTER";
        const string _strDL2200Duplex = "KODAKDL2200PRINTER";
        const string _strCX3240 = "CX3240FUJIPRINTER";
        const string _strPoster = "EpsonPoster";
        const string _strEnlargement = "EnlargementPrinter";
        const string _strDL2100Enabler = "OKIDuplex2";
        const string _strSawgrass = "Sawgrass";
        const string _strSawgrassSG500 = "Sawgrass500";
        #endregion
        
        #region constructors
        public FormSetupNetworkDeviceController( Navigator navigator )
            : base( navigator )
		{
            _log = new LoggingHelper("FormSetupNetworkDeviceController");            
		}
        #endregion

        #region IController functions
        /// <summary>
        /// Called when the form is entered to allow for control values to be set up based on
        /// the information from the server
        /// </summary>
        public void EnteringForm()
        {
            try
            {
                //Block incoming orders.
                BlockIncomingOrders(true);
                //now check for any existing active orders just before entering the form.
                if (!_bIncomingOrdersBlocked)
                {
                    _bExistingActiveOrders = OrderStatusHelper.Instance.AnyActiveOrders();
                }
                _bIncomingOrdersBlocked = true;
                
                #region Initialize members
                _availablePrinters = null;

                _iSelected = -1;
                _bDirty = false;
                _bSelectedPrinterNotInList = false;
                _bAfterSearch = false;
                _bNetworkGood = false;
                _bBadSave = false;

                _strInstructionTextKey = "";
                _strInstructionTitleKey = "";
                #endregion

                if (PrinterType.Length <= 0)
                {
                    _log.LogErr("Network capable printer type is not set.");
                    return;
                }

                ConnectConfigHelper.Helper.GetALLSupportedConnections();
                _currentPrinter = ConnectConfigHelper.Helper.GetCurrentConnectionInfo(PrinterType);
                if (null == _currentPrinter)
                {
                    _log.LogWarn("Couldn't get the current connection information from the ConnectConfigHelper.");
                    _currentPrinter = new DeviceConnection("", "", eHOPConnectIdentity.NONE, eConnection.NONE);
                }
                else if (_currentPrinter.Connection == eConnection.ETHERNET)
                {
                    if (_currentPrinter.DefaultSerialNum == null || _currentPrinter.DefaultSerialNum.Length == 0)
                    {
                        _currentPrinter.Connection = eConnection.NONE;
                    }
                }

                try
                {
                    _bNetworkGood = IPHelper.GetConnected();
                    IPHelper.OnStatusChanged += new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
                }
                catch (Exception ex)
                {
                    _log.LogWarn("Exception occurred while getting the network connection status. {0}", ex.ToString());
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while inializing the form. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Called when the search printer button is clicked. This function, using the
        /// ConnectConfigHelper tells the DPSAdmin to go out and find out what network
        /// printers of the specific type can be found on the network.
        /// </summary>
        public void SearchPrintersBtnClicked()
        {
            if (null == _currentPrinter)
                return;

            try
            {
                ConnectConfigHelper.Helper.GetALLSupportedConnections();
                _availablePrinters = GetAvailablePhysicalNetworkPrinters(_strPrinterType);
                _bAfterSearch = true;

                if (null == _availablePrinters)
                {
                    _log.LogInfo("No available network connected printers were found.");
                    return;
                }

                if (_currentPrinter.DefaultSerialNum.Length > 0)
                {
                    _bSelectedPrinterNotInList = true;

                    SelectedPrinter = -1;
                    for (int i = 0; i < this.NumberOfPrinters; i++)
                    {
                        if (_availablePrinters[i].DefaultSerialNum.Equals(this.LastKnownSerialNumber)
                            && _availablePrinters[i].IPAddress.Equals(LastKnownNetworkAddress))
                        {
                            this.SelectedPrinter = i;
                            _bSelectedPrinterNotInList = false;
                        }
                    }
                }
                _bDirty = false;
            }
            catch (Exception ex)
            {
                this._log.LogErr("Exception occurred while searching for network printers. {0}", ex.ToString());
            }
        }

        public string PrinterType // the network printer being set up...used to select correct locale strings
        {
            get { return _strPrinterType; }
            set { _strPrinterType = value; }
        }

        /// <summary>
        /// Handles the Manual configuration switch within the UIProcess
        /// </summary>
        public void ManualConfigBtnClicked()
        {
            try
            {
                //block notification for network connection status
                Velneto.RetailPlatform.Network.IPHelper.OnStatusChanged -= new Velneto.RetailPlatform.Network.IPHelper.StatusChanged(IPHelper_OnStatusChanged);

                // This function, using the ConnectConfigHelper, tells the DPSAdmin which
                // form to start up next in the process to allow for the Manual configuration
                // of this Network printer.
                if (this.PrinterType.Equals(_strDL2100Duplex))
                {
                    this.Navigate("manualconfigDL2100");
                }
                else if (this.PrinterType.Equals(_strDL2200Duplex))
                {
                    this.Navigate("manualconfigDL2200");
                }
                else if (this.PrinterType.Equals(_strCX3240))
                {
                    this.Navigate("manualconfigCX3240");
                }
                else if (this.PrinterType.Equals(_strPoster))
                {
                    this.Navigate("manualconfig7880Poster");
                }
                else if (this.PrinterType.Equals(_strEnlargement))
                {
                    this.Navigate("manualconfigEnlargementPrinter");
                }
                else if (this.PrinterType.Equals(_strSawgrass))
                {
                    this.Navigate("manualconfigSawgrass");
                }
                else if (this.PrinterType.Equals(_strSawgrassSG500))
                {
                    this.Navigate("manualconfigSawgrassSG500");
                }
                else
                {
                    _log.LogErr("Selected printer is not recognized - {0}. Cannot navigate to Manual Configuration form.", this.PrinterType);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while navigating to the Manual Configure form. {0}", ex.ToString());
            }

        }

        /// <summary>
        /// Used to determine if a printer has been selected from the list of network printers
        /// that were found based on the preferred printer selection.
        /// </summary>
        public int SelectedPrinter
        {
            get
            {
                return _iSelected;
            }

            set
            {
                if (_availablePrinters == null)
                    return;

                if (0 <= value && _availablePrinters.GetLength(0) > value)
                {
                    _iSelected = value;
                    _bDirty = true;
                }
                else
                {
                    _log.LogErr("Selected printer is out of bounds of array of available printers.");
                    _iSelected = -1;
                }
            }
        }

        /// <summary>
        /// Returns the current connection type of the network printer for which this form is used.
        /// THIS CALL MUST BE UPDATED IF MORE THAN ONE NETWORK PRTINTER
        /// ENABLER IS REQUIRED AT A TIME.
        /// </summary>
        /// <returns>
        /// The connection type of the current printer, or NONE if there is no current printer.
        /// </returns>
        public eConnection GetConnectionType()
        {
            if (_currentPrinter != null)
            {
                return _currentPrinter.Connection;
            }
            return eConnection.NONE;
        }

        /// <summary>
        /// Allows the form that is calling this UIP piece to determine the individual IP Address
        /// for the found available network printers.
        /// </summary>
        /// <param name="iPrinter"></param>
        /// <returns></returns>
        public string GetIPAddress(int iPrinter)
        {
            if (this._availablePrinters == null || this._availablePrinters.GetLength(0) == 0)
            {
                _log.LogErr("No available network printers.");
                return "";
            }

            try
            {
                return this._availablePrinters[iPrinter].IPAddress;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while getting the network printer's IP Address. {0}", ex.ToString());
            }
            return "";
        }

        /// <summary>
        /// Allows the form that is calling this UIP piece to determine the individual SERIAL NUMBER
        /// for the found available network printers.
        /// </summary>
        /// <param name="iPrinter"></param>
        /// <returns></returns>
        public string GetSerialNumber(int iPrinter)
        {
            if (this._availablePrinters == null || this._availablePrinters.GetLength(0) == 0)
            {
                _log.LogErr("No available network printers.");
                return "";
            }

            try
            {
                return this._availablePrinters[iPrinter].DefaultSerialNum;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while getting the network printer's serial number. {0}", ex.ToString());
            }
            return "";
        }

        /// <summary>
        /// LastKnownSerialNumber is used to determine the last known serial number for this specific network printer.
        /// </summary>
        /// <returns></returns>
        public string LastKnownSerialNumber
        {
            get
            {
                try
                {
                    return ConnectConfigHelper.Helper.GetLastKnownSN(PrinterType);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the last known serial number. {0)", ex.ToString());
                }
                return "";
            }
        }

        /// <summary>
        /// LastKnownNetworkAddress is used to determine the current set DNS name or IP for this specific network printer.
        /// </summary>
        /// <returns></returns>
        public string LastKnownNetworkAddress
        {
            get
            {
                try
                {
                    string sIp = ConnectConfigHelper.Helper.GetLastKnownIP(PrinterType);
                    string sDNSName = ConnectConfigHelper.Helper.GetLastKnownDNSName(PrinterType);

                    if (sDNSName != null && sDNSName != "")
                        return sDNSName;

                    return sIp;
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while getting the network printer's IP address or DNS name. {0}", ex.ToString());
                }
                return "";
            }
        }

        /// <summary>
        /// Select the correct strings to show at the bottom of the screen.  Bypass unnecessary processing
        /// </summary>
        public string InstructionText
        {
            get
            {
                _strInstructionTextKey = " ";
                this.SetInstructions();
                return _strInstructionTextKey;
            }
        }
        /// <summary>
        /// Select the correct strings to show at the bottom of the screen.  Bypass unnecessary processing
        /// </summary>
        public string InstructionTitle
        {
            get
            {
                _strInstructionTitleKey = " ";
                this.SetInstructions();
                return _strInstructionTitleKey;
            }
        }
        /// <summary>
        /// Decide which instruction keys to set based on the current displayed page
        /// </summary>
        private void SetInstructions()
        {
            //show page 0 with USB warnings and instructions
            if (null != _currentPrinter && eConnection.USB == _currentPrinter.Connection)
            {
                _strInstructionTitleKey = "FormSetupNetworkDevice.lblInstructions";
                _strInstructionTextKey = "FormSetupNetworkDevice.USBInstructions";
                return;
            }

            //USB connection when on this page is not supported so show page 1
            if (_bExistingActiveOrders)
            {
                _strInstructionTitleKey = "FormSetupNetworkDevice.lblWarning";
                _strInstructionTextKey = "FormSetupNetworkDevice.errActiveOrders";
                return;
            }


            //show page 1 with possible search and save buttons, or instructions to search and save
            if ((null == _currentPrinter) || (false == _bNetworkGood))
            {
                //neither good
                //    kiosk not connected to network, not able to get current connection info
                _strInstructionTitleKey = "FormSetupNetworkDevice.lblWarning";
                _strInstructionTextKey = "FormSetupNetworkDevice.errNotConnected";
			    return;
            }

            if (_bBadSave)
            {
                _strInstructionTitleKey = "FormSetupNetworkDevice.lblWarning";
                _strInstructionTextKey = "FormSetupNetworkDevice.ReconfigureHOPFailed";
                return;
            }                        

            if (_bAfterSearch)
            {
                //this is after a search
                if ((null == _availablePrinters) || (0 == _availablePrinters.GetLength(0)))
                {
                    //    no printers found
			        _strInstructionTitleKey = "FormSetupNetworkDevice.lblResults";
                    _strInstructionTextKey = "FormSetupSpecificNetworkDevice.errNoPhysicalPrintersFound";
                    return;
                }
                if (_bSelectedPrinterNotInList)
                {
                    //    last known printer not found
				    _strInstructionTitleKey = "FormSetupNetworkDevice.lblResults";
                    _strInstructionTextKey = "FormSetupSpecificNetworkDevice.errCurrentDefaultPrinterNotFound";
				    return;
                }
                if (0 > _iSelected)
                {
                    //    nothing selected
				    _strInstructionTitleKey = "FormSetupNetworkDevice.lblInstructions";
                    _strInstructionTextKey = "FormSetupSpecificNetworkDevice.errDefaultPrinterNotDefined" + _strPrinterType;
				    return;
			    }
            }

            //
            //on page 1, before a search, or after a search where any test fails
            //and no selection has been made
            //
            _strInstructionTitleKey = "FormSetupNetworkDevice.lblInstructions";
            _strInstructionTextKey = "FormSetupNetworkDevice.MainInstructions";
        }

            

        /// <summary>
        /// Used by DPSAdmin to determine how many network printers were found
        /// </summary>
        public int NumberOfPrinters
        {
            get
            {
                if (_availablePrinters == null)
                {
                    return 0;
                }

                return _availablePrinters.GetLength(0);
            }
        }

        /// <summary>
        /// This is called when the Save button is pressed. It saves the current selection
        /// of the printer and the other pertinent information, such as what the last serial number was
        /// that the kiosk was connected to so that the UIP knows which printer to look for when accessed.
        /// </summary>
        public void SaveBtnClicked()
        {
            if (_availablePrinters == null)
                return;
            
            //if we bail out before getting the device name and set _bBadSave false, exit form anyway to let logic
            //see init set to available next time
            _bBadSave = true;
            string sDeviceName = "";

            try
            {
                //get the last known enabled printer, if any

                //in onfig connect, if the last known device is a printer family,
                //find the last known enabled printer in the family.
                //if the last known device is a device name, us it directly
                string sFamily = this.PrinterType;
                if (ConnectConfigHelper.Helper.IsPrinterDeviceName(this.PrinterType))
                {
                    sFamily = ConnectConfigHelper.Helper.GetPrinterFamily(this.PrinterType);
                }
                
                //get the last known enabled printer, if any
                string sLastPrinter = ConnectConfigHelper.Helper.GetLastConfiguredDevice(sFamily);

                //if not empty string, delete it
                if (!string.IsNullOrEmpty(sLastPrinter))
                {
                    HOPConfigUpdater.UpdateWindowsPrinterName(ConnectConfigHelper.Helper.GetHopPrinterName(sLastPrinter), "");
                }

                if (false == ConnectConfigHelper.Helper.SetCurrentConnection(PrinterType,_availablePrinters[_iSelected]))
                {
                    _log.LogErr("Failed to save the current network connection data.");
                    return;
                }
                DeviceConnection dev = ConnectConfigHelper.Helper.GetCurrentConnectionInfo(PrinterType);
                dev.DefaultSerialNum = _availablePrinters[_iSelected].DefaultSerialNum;
                dev.IPAddress = _availablePrinters[_iSelected].IPAddress;
                //make sure to change default identity when the kiosk is setup for any network connected printer
                dev.Identity = eHOPConnectIdentity.SERIAL_NUMBER;              
                if (false == ConnectConfigHelper.Helper.UpdateHopConfig(PrinterType, dev))
                {
                    _log.LogErr("Failed to update HOP configuration.");
                    return;
                }

                if (HOPConfigUpdater.Instance.ReconfigureHOP())
                {
                    _bBadSave = false;
                    sDeviceName = ConnectConfigHelper.Helper.GetDeviceName(this.PrinterType, dev);
                }
                else
                {
                    _log.LogErr("Failed to reconfigure HOP.");                    
                    return;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while saving the selected network printer. {0} ", ex.ToString());
                _bBadSave = true;
            }

            //enable the specific printer if it isn't enabled already
            if (false == _bBadSave)
            {
                try
                {
                    DeviceHelper dh = new DeviceHelper();
                    string sEnabler = dh.GetDeviceEnabler(sDeviceName);

                    if (!String.IsNullOrEmpty(sEnabler))    // not a SHOE
                    {
                        if (!EnablerManager.IsDeviceEnabled(sEnabler))
                        {
                            EnablerManager.EnableThis(sEnabler);
                        }
                    }

                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while enabling the printer {0}. {1}", this.PrinterType, ex.ToString());
                }
            }

            double dMaxCopies = 0;
            double dMaxLength = 0;

            switch (PrinterType)
            {
                case _strDL2100Duplex:
                    DestinationMgr.Mgr.DestinationMaxCapabilites("DuplexEPLP", out dMaxLength, out dMaxCopies);
                    break;
                case _strCX3240:
                    DestinationMgr.Mgr.DestinationMaxCapabilites("BrilanixDuplexEPLP", out dMaxLength, out dMaxCopies);
                    break;
                case _strPoster:
                    PosterLPHelper.SetAllPostersDestMaxCapabilities();
                    break;
                case _strSawgrass:
                    DestinationMgr.Mgr.DestinationMaxCapabilites("SG400LP", out dMaxLength, out dMaxCopies);
                    break;
                default:
                    break;
            }

            if (false == _bBadSave)
            {
                try
                {                   
                    PosterLPHelper.SetAllPosterLPsNotReleasing();
                    PosterLPHelper.SetAllEnlargementLPsNotReleasing();

                    //remove notification for network connection status
                    Velneto.RetailPlatform.Network.IPHelper.OnStatusChanged -= new Velneto.RetailPlatform.Network.IPHelper.StatusChanged(IPHelper_OnStatusChanged);
                    BlockIncomingOrders(false);
                    _bIncomingOrdersBlocked = false;
                    this.HandlePrevious();
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while navigating to the next form. {0}", ex.ToString());
                    try
                    {
                        Navigate("networkError");
                    }
                    catch (Exception e2)
                    {
                        _log.LogErr("Exception occurred while navigating to the error form. {0}", e2.ToString());
                    }
                }
            }

        }

        /// <summary>
        /// Determine if the SAVE button should be enabled - if a printer has been
        /// selected as different from the last known printer.
        /// </summary>
        public bool EnableSaveBtn
        {
            get
            {
                return (_bDirty && !_bExistingActiveOrders);
            }
        }

        /// <summary>
        /// Used to cancel out of the current UIP process
        /// </summary>
        /// <returns></returns>
        public void CancelBtnClicked()
        {
                Velneto.RetailPlatform.Network.IPHelper.OnStatusChanged -= new Velneto.RetailPlatform.Network.IPHelper.StatusChanged(IPHelper_OnStatusChanged);
                BlockIncomingOrders(false);
                _bIncomingOrdersBlocked = false;
                this.HandlePrevious();
        }

        /// <summary>
        /// This determines if searching for physical printers or manual configuration
        /// should be allowed.  THIS MUST BE ADJUSTED WHEN THERE IS A SECOND NETWORK
        /// PRINTER ENABLER ADDED OR THIS WILL STOP WORKING!!!
        /// </summary>
        public bool EnableManualBtn
        {
            get
            {
                if (_currentPrinter == null)
                    return false;                

                //don't allow to proceed with configuration when printers are connected with usb
                //don't allow to proceed with config when there are orders   
                return ((eConnection.USB != _currentPrinter.Connection) 
                            && (!_bExistingActiveOrders));
            }
        }

        /// <summary>
        /// Determines if the searching can be enabled from the kiosk. This is based on Connection status and
        /// if there aren't any existing active orders.
        /// </summary>
        public bool EnableSearchBtn
        {
            get
            {
                if (_currentPrinter == null)
                    return false;

                return ((eConnection.USB != _currentPrinter.Connection)
                            && (!_bExistingActiveOrders));
            }
        }

        /// <summary>
        /// Provides the printer nickname string of a network printer associated with 
        /// the index used.
        /// </summary>
        /// <param name="nPrinter"></param>
        /// <returns></returns>
        public string GetPrinterName(int nPrinter)
        {
            string strPrinterName = "";

            if (_availablePrinters == null || _availablePrinters.GetLength(0) == 0)
            {
                _log.LogErr("No available network printers.");
                return "";
            }

            try
            {
                strPrinterName = _availablePrinters[nPrinter].DisplayName;
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while getting the network printer's PrinterName. {0}", ex.ToString());
            }
            return strPrinterName;
        }

        public string PrinterModel
        {
            get
            {
                string printerModel = "";
                string printerName = "";

                if (ConnectConfigHelper.Helper.IsPrinterFamily(PrinterType))
                {
                    printerName = ConnectConfigHelper.Helper.GetLastConfiguredDevice(PrinterType);
                }
                else if (ConnectConfigHelper.Helper.IsPrinterDeviceName(PrinterType))
                {
                    printerName = PrinterType;
                }

                if (!string.IsNullOrEmpty(printerName))
                {
                    printerModel = ConnectConfigHelper.Helper.GetHopPrinterModelName(printerName);
                }

                return printerModel;
            }
            set
            { }

        }

        #endregion

        #region Private function definitions
        /// <summary>
        /// Gets a list of the avaialble physical printers.  We are using only network connected printers 
        /// so we are only getting the list of network printers that were or are connected.  We filter the
        /// list to only show the specific printer of interest.
        /// </summary>
        /// <param name="strPrinter"></param>
        /// <returns></returns>
        private DeviceConnection[] GetAvailablePhysicalNetworkPrinters(string strPrinter)
        {
            
            DeviceConnection[] ret = null;

            try
            {
                ret = NetworkPrinterObject.Instance.GetAvailableEnabledPrinters(strPrinter);
            }
            catch (System.Exception ex)
            {
                _log.LogErr("Exception occurred while getting the list of network printers for printer {0}. {1}", 
                                strPrinter, ex.ToString());
            }
            return ret;
        }


        /// <summary>
        /// This function is used to Block Incoming orders to the kiosk when the screen is entered
        /// Since this firmware is compiled without UNI, blocking incoming orders is done here.
        /// </summary>
        /// <param name="bBlock"></param>
        /// <returns></returns>
        private void BlockIncomingOrders(bool bBlock)
        {
            string sMsg = "";

            if (bBlock)
            {
                sMsg = "BlockOrders";
            }
            else
            {
                 sMsg = "ReleaseOrders";
            }

            try
            {
                EpxWorkMsg pMsg = new EpxWorkMsgClass();           // message to DPSOrderHoldWorker
                pMsg.AsyncOpCookie = 1;
                pMsg.OrderId = 0;
                pMsg.TargetQueue = ".\\private$\\DPSOrderHoldWQ";
                pMsg.TaskName = sMsg;
                pMsg.NotifyTaskInfo();
            }
            catch (Exception ex)
            {
                _log.LogErr("Can't send {0} message to DPSOrderHoldWorker's message queue. {1}", sMsg, ex.ToString());
            }
        }

        /// <summary>
        /// function used to detect the status change of the IPHelper if the
        /// user is not connected to the network - which would be the case 
        /// during this period of time.
        /// </summary>
        private void IPHelper_OnStatusChanged()
        {
           _bNetworkGood = Velneto.RetailPlatform.Network.IPHelper.GetConnected();
        }

        #endregion
    }

    internal class FormSetupNetworkDL2100ButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _log = new LoggingHelper("FormSetupNetworkDL2100ButtonController");
        public FormSetupNetworkDL2100ButtonController(Navigator navigator) : base(navigator)
        { }
        public override bool CanLaunchUIP()
        {
            bool bCanLaunchUIP = false;
            try
            {
                bCanLaunchUIP = EnablerManager.IsDeviceEnabled("DL2100-DriverInstalled");
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while determining if DL2100 printers are enabled. {0}", exc.ToString());
                bCanLaunchUIP = false;
            }
            return bCanLaunchUIP;
        }
    }
    internal class FormSetupNetworkDL2200ButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _log = new LoggingHelper("FormSetupNetworkDL2200ButtonController");
        public FormSetupNetworkDL2200ButtonController(Navigator navigator) : base(navigator)
        { }
        public override bool CanLaunchUIP()
        {
            bool bCanLaunchUIP = false;
            try
            {
                bCanLaunchUIP = EnablerManager.IsDeviceEnabled("DL2200-DriverInstalled");
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while determining if DL2200 printers are enabled. {0}", exc.ToString());
                bCanLaunchUIP = false;
            }
            return bCanLaunchUIP;
        }
    }

    internal class FormSetupNetworkEnlargementPrinterButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _log = new LoggingHelper("FormSetupNetworkEnlargementPrinterButtonController");
        public FormSetupNetworkEnlargementPrinterButtonController(Navigator navigator) : base(navigator)
        { }
        public override bool CanLaunchUIP()
        {
            bool bCanLaunchUIP = false;
            try
            {
                bCanLaunchUIP = EnablerManager.IsDeviceEnabled("AnyEnlargementPrinterDriversInstalled");
            }
            catch (Exception exc)
            {
                _log.LogErr("CanLaunchUIP: " + exc.ToString());
            }
            return bCanLaunchUIP;
        }
    }

    internal class FormSetupNetworkBrilanixCX3240ButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _log = new LoggingHelper("FormSetupNetworkBrilanixCX3240ButtonController");
        public FormSetupNetworkBrilanixCX3240ButtonController(Navigator navigator) : base(navigator)
        { }
        public override bool CanLaunchUIP()
        {
            bool bCanLaunchUIP = false;
            try
            {
                bCanLaunchUIP = EnablerManager.IsDeviceEnabled("CX3240-DriverInstalled");
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while determining if CX3240-DriverInstalled is enabled. {0}", exc.ToString());
                bCanLaunchUIP = false;
            }
            return bCanLaunchUIP;
        }
    }
    internal class FormSetupNetworkSawgrassButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _log = new LoggingHelper("FormSetupNetworkSawgrassButtonController");
        public FormSetupNetworkSawgrassButtonController(Navigator navigator)
            : base(navigator)
        { }
        public override bool CanLaunchUIP()
        {
            bool bCanLaunchUIP = false;
            try
            {
                bCanLaunchUIP = EnablerManager.IsDeviceEnabled("SG400-DriverInstalled");
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while determining if Sawgrass SG400 printers are enabled. {0}", exc.ToString());
                bCanLaunchUIP = false;
            }
            return bCanLaunchUIP;
        }
    }

    internal class FormSetupNetworkPosterButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _log = new LoggingHelper("FormSetupNetworkPosterButtonController");
        public FormSetupNetworkPosterButtonController(Navigator navigator) : base(navigator)
        { }
        public override bool CanLaunchUIP()
        {
            bool bCanLaunchUIP = false;
            try
            {
                bCanLaunchUIP = EnablerManager.IsDeviceEnabled("AnyNetworkPosterPrinterInstalled");
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while determining if poster printers are enabled. {0}", exc.ToString());
                bCanLaunchUIP = false;
            }
            return bCanLaunchUIP;
        }
    }

    internal class FormSetupNetworkSawgrassSG500ButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _log = new LoggingHelper("FormSetupNetworkSawgrassSG500ButtonController");
        public FormSetupNetworkSawgrassSG500ButtonController(Navigator navigator) : base(navigator)
        { }
        public override bool CanLaunchUIP()
        {
            bool bCanLaunchUIP = false;
            try
            {
                bCanLaunchUIP = EnablerManager.IsDeviceEnabled("SG500-DriverInstalled");
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while determining if Sawgrass SG500 printers are enabled. {0}", exc.ToString());
                bCanLaunchUIP = false;
            }
            return bCanLaunchUIP;
        }
    }
}
