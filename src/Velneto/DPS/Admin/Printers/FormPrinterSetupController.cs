/*
 * Drives the printer setup screen of a kiosk admin flow, using a fixed table of printer models and
 * their component numbers. ShouldShowForm probes every table entry for device health and packs the
 * healthy ones into activePrinters; the form then picks one with SetPrinterParameters, which
 * points the shared PrinterSetupSettings singleton at that printer. All the getters and capability
 * checks then read from that singleton. Actions either navigate to sub-screens, passing data
 * through the shared State dictionary, or, in DoneButtonClick, reconfigure the printers and clear
 * those State keys before going back.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.Admin.Printers{
	public class FormPrinterSetupController : SetupKioskFormController, FormPrinterSetup.IController {
		#region private member variables
		/// <summary>
		/// Unused in this class.
		/// </summary>
		private const string cPrintScannerDeviceName = "PRINTSCANNERDEVICE";
		protected LoggingHelper _logger;
		private static readonly int NOTFOUND = -1;
		private DeviceHelper _deviceHelper;
		protected PrinterAttributesHelper _attsHelper;
		protected PleaseWaitDialog _pleaseWaitBox;

		/// <summary>
		/// Device-name lists read from the PrinterAttributesMap config section by getCfgList; a
		/// device listed here has the matching button or capability turned off.
		/// </summary>
		private ArrayList _noCalibrationDevList;
		private ArrayList _noResetCalibrationDevList;
		private ArrayList _noTestPrintDevList;
		private ArrayList _noChangeState;
		private ArrayList _noModify;
	    #endregion

		/// <summary>
		/// Parallel to printerComponentNums: entry i pairs a model name with a component number,
		/// and SetParameters always receives both from the same index. For example, index 6 gives
		/// "6800" with component 3. Adding or removing a printer means editing both arrays at the
		/// same position.
		/// </summary>
		private static readonly string[] printerNames = {
													"305",
													"305",
													"3055R",
													"3055R",
													"6800",
													"6800",
													"6800",
													"6800",
													"6855",
													"6855",
													"6855",
													"6855",
													"6900",
													"6900",
													"6900",
													"6900",
													"6900",
													"69005R",
													"69005R",
													"69005R",
													"69005R",
													"7000",
													"7000",
													"7000",
													"7000",
													"7000",
													"7010",
													"7010",
													"7010",
													"7010",
													"7010",
													"7005",
													"7005",
													"7005",
													"7005",
													"7015",
													"7015",
													"7015",
													"7015",
													"8800",
													"8800",
													"8110",
													"8810",
													"8810",
													"4000",
													"4000",
													"4600",
													"4600",
													"2100",
													"2200",
													"6950",
													"6950",
													"6950",
													"6950",
													"6950",
													"69505R",
													"69505R",
													"69505R",
													"69505R"
												};


		/// <summary>
		/// The trailing comments name the model for each row only; the array index alone links a
		/// row to printerNames.
		/// </summary>
		private ComponentNumberValue[] printerComponentNums = {
															(ComponentNumberValue)1,	// 305
															(ComponentNumberValue)2,	// 305
															(ComponentNumberValue)1,	// 3055R
															(ComponentNumberValue)2,	// 3055R
															(ComponentNumberValue)1,	// 6800-1
															(ComponentNumberValue)2,	// 6800-1
															(ComponentNumberValue)3,	// 6800-2
															(ComponentNumberValue)4,	// 6800-2
															(ComponentNumberValue)1,	// 6855-1
															(ComponentNumberValue)2,	// 6855-1
															(ComponentNumberValue)3,	// 6855-2
															(ComponentNumberValue)4,	// 6855-2
															(ComponentNumberValue)1,	// 6900-1
															(ComponentNumberValue)2,	// 6900-1
															(ComponentNumberValue)3,	// 6900-2
															(ComponentNumberValue)4,	// 6900-2
															(ComponentNumberValue)5,	// 6900-3
															(ComponentNumberValue)1,	// 69005R-1
															(ComponentNumberValue)2,	// 69005R-1
															(ComponentNumberValue)3,	// 69005R-2
															(ComponentNumberValue)4,	// 69005R-2
															(ComponentNumberValue)1,	// 7000-1
															(ComponentNumberValue)2,	// 7000-1
															(ComponentNumberValue)3,	// 7000-2
															(ComponentNumberValue)4,	// 7000-2
															(ComponentNumberValue)5,	// 7000-3
															(ComponentNumberValue)1,	// 7010-1
															(ComponentNumberValue)2,	// 7010-1
															(ComponentNumberValue)3,	// 7010-2
															(ComponentNumberValue)4,	// 7010-2
															(ComponentNumberValue)5,	// 7010-3
															(ComponentNumberValue)1,	// 7005-1
															(ComponentNumberValue)2,	// 7005-1
															(ComponentNumberValue)3,	// 7005-2
															(ComponentNumberValue)4,	// 7005-2
															(ComponentNumberValue)1,	// 7015-1
															(ComponentNumberValue)2,	// 7015-1
															(ComponentNumberValue)3,	// 7015-2
															(ComponentNumberValue)4,	// 7015-2
															(ComponentNumberValue)1,	// 8800-1
															(ComponentNumberValue)2,	// 8800-1
															(ComponentNumberValue)0,	// 8110
															(ComponentNumberValue)1,	// 8810-1
															(ComponentNumberValue)2,	// 8810-1
															(ComponentNumberValue)1,	// 4000-1
															(ComponentNumberValue)2,	// 4000-1
															(ComponentNumberValue)1,	// 4600-1
															(ComponentNumberValue)2,	// 4600-1
															(ComponentNumberValue)1,	// 2100
															(ComponentNumberValue)1,	// 2200
															(ComponentNumberValue)1,	// 6950-1
															(ComponentNumberValue)2,	// 6950-1
															(ComponentNumberValue)3,	// 6950-2
															(ComponentNumberValue)4,	// 6950-2
															(ComponentNumberValue)5,	// 6950-3
															(ComponentNumberValue)1,	// 69505R-1
															(ComponentNumberValue)2,	// 69505R-1
															(ComponentNumberValue)3,	// 69505R-2
															(ComponentNumberValue)4		// 69505R-2
														};
		// The mapping of active printers to the printerNames[] and printerComponentNums
		private int[] activePrinters = {NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND,
										   NOTFOUND
				   };

		//cfg entries for demo mode
		private static bool IsDemoPrinterList
		{
			get
			{
				// When true, getNumberOfPrinters adds the configured extra count and
				// SetPrinterParameters always selects slot 0, so every extra row shows the first
				// healthy printer.
				return (Cfg.GetBool("PrinterAttributesMap", "DemoPrinterList", false));
			}
		}

		private static int DemoPrinterList_NumExtraPrinters
		{
			get
			{
				return (Cfg.GetInt("PrinterAttributesMap", "DemoPrinterList_NumExtraPrinters"));
			}
		}


		/// <summary>
		/// _logger is created first so the catch block has a logger. If any later step throws, the
		/// error is logged and the fields after it stay unset.
		/// </summary>
		public FormPrinterSetupController(Navigator navigator)
			: base(navigator) {
			try {

				_logger = new LoggingHelper("FormPrinterSetupController");
				_attsHelper = new PrinterAttributesHelper();

				_noCalibrationDevList = getCfgList("NoCalibration");
				_noResetCalibrationDevList = getCfgList("NoResetCal");
				_noTestPrintDevList = getCfgList("NoTestPrint");
				_noChangeState = getCfgList("NoChangeState");
				_noModify = getCfgList("NoModify");

				_deviceHelper = new DeviceHelper();

			}
			catch(Exception ex) {
				_logger.LogErr(ex.ToString());
			}
		}

		public virtual void EnteringForm() {
			// Sends ReleaseOrders to the order hold queue each time the form is entered.
			BlockIncomingOrders(false);
		}

		public virtual void DoneButtonClick()	{
		    // The hop is reconfigured only when the attributes helper reports changes made on the
		    // modify screens.
		    if(_attsHelper.IsDirty)
			{

			    // Shows the wait dialog before the reconfiguration and poster calls, which run on
			    // this thread, and hides it afterwards.
			    MyPleaseWait = "Setup.HopReset";
			    _attsHelper.ReconfigureHop(false);

                Velneto.DPS.AppObjects.PosterLPHelper.SetAllPosterLPsNotReleasing();
                Velneto.DPS.AppObjects.PosterLPHelper.SetAllEnlargementLPsNotReleasing();


                MyPleaseWait = null;
			}

			// Clears the State keys set by the modify actions and SetPrinterParameters before
			// navigating back, so the next visit starts from index 0.
			removeIdxFromState();
			HandlePrevious();
		}

		public virtual ViewChange ShouldShowForm() {
			bool devHealthy = false;
			int activePrinterCount = 0;
			bool hasHealthyPrinter = false;

			// Each pass re-points the singleton at table entry i, so PrinterDeviceName resolves to
			// that printer. Healthy entries fill activePrinters from slot 0 in table order. For
			// example, if only entries 4 and 12 are healthy, the array starts {4, 12}.
			for (int i = 0; i < printerNames.Length; i++)
			{
				PrinterSetupSettings.Instance.SetParameters(printerNames[i], (int)printerComponentNums[i]);

				try {
					IDevice iDevice = DeviceManager.Instance.GetDevice(PrinterSetupSettings.Instance.PrinterDeviceName);  
					devHealthy = iDevice.DeviceHealthy;
				} 
				catch(Exception ex) {
					_logger.LogErr("ShouldShowForm(): error determining printer health: {0}", ex.Message);
					devHealthy = false;
				}

				if (devHealthy)
				{
					hasHealthyPrinter = true;
					activePrinters[activePrinterCount] = i;
					activePrinterCount++;
				}
				else {
					// Marks the slot after the last healthy entry as empty, so a slot filled on an
					// earlier call does not survive there.
					activePrinters[activePrinterCount] = NOTFOUND;
				}
			}
			_logger.LogInfo("ShouldShowForm(): {0} healthy printers found.", activePrinterCount.ToString());

			if (hasHealthyPrinter)
			{
				return ViewChange.ShowNewView;
			}
			else
			{
				// With no healthy printer the form is skipped: the flow continues and the view is
				// disposed.
				Redirect("continue");
				return ViewChange.Dispose;
			}
		}

		/// <summary>
		/// Counts filled slots of activePrinters, so the result is only meaningful after
		/// ShouldShowForm has run.
		/// </summary>
		public virtual int getNumberOfPrinters() {
			int total = 0;

			for(int i = 0; i < activePrinters.Length; i++)
			{
				if(activePrinters[i] != NOTFOUND)
				{
					total++;
				}
			}
			if(IsDemoPrinterList)
			{
				return(total+DemoPrinterList_NumExtraPrinters);
			}
			else
			{
				return (total);
			}
		}

		public virtual string getPrinterName() {
			return (PrinterSetupSettings.Instance.PrinterDeviceName); 
		}

		public virtual string PrinterPriorityString
		{
			get
			{
				string sOut = " ";
				try
				{
					// Maps the physical name to a priority string and then to a display tag. Any
					// failure yields a single space, the same value shown when nothing is found.
					sOut = _attsHelper.GetPrinterPriorityTag(_attsHelper.GetPrinterPriorityString(PrinterSetupSettings.Instance.PrinterPhysicalName));
				}
				catch(Exception ex)
				{
					_logger.LogErr(ex.ToString());
					sOut = " ";
				}
				return sOut;
			}
		}

		public virtual string getOutputLocation() {
			return OutputLocationHelper.Instance.GetOutputLocation2(getPrinterName());
		}

		public virtual string getMediaSurface() {
			return " "; 
		}

		public bool IsCalibrationCapable {
			get {
				// An empty or missing config list leaves the capability on for every device.
				// Matching is exact and case-sensitive against the whole device name.
				return (_noCalibrationDevList.Contains(PrinterSetupSettings.Instance.PrinterDeviceName) == false);
			}
		}

		public bool IsResetCalCapable {
			get {
				return (_noResetCalibrationDevList.Contains(PrinterSetupSettings.Instance.PrinterDeviceName) == false);
			}
		}

		public bool IsTestPrintCapable {
			get {
				return (_noTestPrintDevList.Contains(PrinterSetupSettings.Instance.PrinterDeviceName) == false);
			}
		}

		public bool IsOperatorControlPanelCapable {
			get {
				// A substring test, so any device name containing "6900" or "6950" qualifies.
				return (PrinterSetupSettings.Instance.PrinterDeviceName.Contains("6900") || PrinterSetupSettings.Instance.PrinterDeviceName.Contains("6950"));
			}
		}

		public bool IsTrimTrayCountCapable {
			get {
				return (PrinterSetupSettings.Instance.PrinterDeviceName.Contains("6950"));
			}
		}

		public bool Is6900 {
			get {
				return (PrinterSetupSettings.Instance.PrinterDeviceName.Contains("6900"));
			}

		}

		public virtual void doTestPrint() {
			this.Navigate("testprint");
		}

		public void doCalibrate() {
			this.Navigate("calibrate");
		}

		public void doResetCal() {
			this.Navigate("reset");
		}

		public void doModifyPrinter() {
			// The modify screens read the printer count and the shared attributes helper from
			// State. Changes they make through the helper set IsDirty, which DoneButtonClick
			// checks.
			State["CURRENT-NUM-PRINTERS"] = getNumberOfPrinters();
			State["PRINTER-ATTS-OBJ"] = _attsHelper;
			this.Navigate("modifyPrinter");
		}

		public void doBackprinterModify() {
			State["CURRENT-NUM-PRINTERS"] = getNumberOfPrinters();
			State["PRINTER-ATTS-OBJ"] = _attsHelper;
			this.Navigate("modifyBackprinter");
		}

		private void saveIdxToState(int idx) {
			State["CURRENT-ORDERINDX"] = idx;
		}

		protected void removeIdxFromState() {
			if(State.Contains("CURRENT-NUM-PRINTERS")) {
				State.Remove("CURRENT-NUM-PRINTERS");
			}
			if(State.Contains("CURRENT-ORDERINDX")) {
				State.Remove("CURRENT-ORDERINDX");
			}
			if(State.Contains("PRINTER-ATTS-OBJ")) {
				State.Remove("PRINTER-ATTS-OBJ");
			}
		}

		public virtual bool doDisablePrinter()
		{
			// Flips the enabled flag in either direction. It returns true when reading the flag
			// back gives the new value, meaning the setter took effect.
			bool origState = PrinterSetupSettings.Instance.PrinterEnabled;
			bool newState = !origState;
			PrinterSetupSettings.Instance.PrinterEnabled = newState;
			if(PrinterSetupSettings.Instance.PrinterEnabled == newState)
			{
				return true;
			}
			return false;
		}

		public virtual string getSerialNumber() {
			// Tries the stored serial number first, then the value from GetPrinterSerialNumber,
			// and finally the localized "unavailable" text; null and empty count the same.
			string sirNumber = PrinterSetupSettings.Instance.PrinterSerialNumber;
			if(sirNumber == null || sirNumber.Length == 0)
			{
				sirNumber = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
				if(sirNumber == null || sirNumber.Length == 0)
				{
					sirNumber = MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
				}
			}
			return sirNumber;
		}

		public virtual bool getPrinterEnabled() {
			return (PrinterSetupSettings.Instance.PrinterEnabled); 
		}

		public virtual string getCalibrationTime() {
			return PrinterSetupSettings.Instance.PrinterCalibrationTime;
		}

		public virtual CalibrationTypeValue getCalibrationType() {
			return PrinterSetupSettings.Instance.PrinterCalibrationType;
		}

		public virtual string getRibbonRemain() {
			string sRibbonRemain = PrinterSetupSettings.Instance.RibbonRemainDonor;

			// Only an empty string triggers the fallback here; a null is passed through unchanged.
			if(sRibbonRemain == "") {
				sRibbonRemain = MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
			}

			if(PrinterSetupSettings.Instance.PrinterName == "4000")// For the 4500 we need to get both ribbons
			{
				// Builds two labelled lines. For example, if the first donor is empty and the
				// second is "40", the result is the left label plus the unavailable text, a
				// newline, then the right label plus "40".
				sRibbonRemain = MediaSupport.Instance.GetTextString("PrinterSetup.LabelLeftRibbon") + sRibbonRemain;
				string sRibbonRemain2 = PrinterSetupSettings.Instance.RibbonRemainDonor2;
				if(sRibbonRemain2 == "") 
				{
					sRibbonRemain2 = MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
				}
				sRibbonRemain2 = MediaSupport.Instance.GetTextString("PrinterSetup.LabelRightRibbon") + sRibbonRemain2;
				
				sRibbonRemain = sRibbonRemain + "\n" + sRibbonRemain2;
			}
			return sRibbonRemain;
		}

		public virtual string getPaperRemain() {
			string sPaperRemain = PrinterSetupSettings.Instance.PaperRemain;
			if(sPaperRemain == "") {
				return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
			}
			return sPaperRemain;
		}

		public virtual string getRibbonSize() {
			string sRibbonSize = PrinterSetupSettings.Instance.PrinterRibbonSize;
			if(sRibbonSize == "") {
				return "PrinterSetup.LabelUnavailable";
			}
			return sRibbonSize;
		}

		public virtual bool isPrintQueueBusy() {
			try {
				// A failed lookup is logged and reported as not busy.
				return OrderStatusHelper.Instance.AnyActiveOrders();
			}
			catch(Exception ex) {
				_logger.LogErr("Error in isPrintQueueBusy: {0}", ex.ToString());
				return false;
			}
		}

		public virtual bool isOnlyHealthy()
		{
			bool selectedPrinterIsHealthy = false;
			bool anyOtherPrinterIsHealthy = false;

			try
			{
				// Asks the device manager for GenericPrinter devices and copies them into a typed
				// array. If the copy or any health read throws, the flags set so far decide the
				// result.
				IDevice[] devs = DeviceManager.Instance.GetDevices(typeof(Velneto.RetailPlatform.GenericPrinter.GenericPrinter));
				Velneto.RetailPlatform.GenericPrinter.GenericPrinter[] iDevices = (Velneto.RetailPlatform.GenericPrinter.GenericPrinter[])Array.CreateInstance(typeof(Velneto.RetailPlatform.GenericPrinter.GenericPrinter), devs.Length);
				Array.Copy(devs, iDevices, iDevices.Length);
			

				foreach (IDevice iDevice in iDevices)
				{
					if (iDevice.DeviceName == PrinterSetupSettings.Instance.PrinterDeviceName)
					{
						if (iDevice.DeviceHealthy)
						{
							selectedPrinterIsHealthy = true;
						}
					}
					else
					{
						if (iDevice.DeviceHealthy)
						{
							anyOtherPrinterIsHealthy = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("isOnlyHealthy(): problem determining health of printer; {0}", ex.Message);
			}

			// True only when the selected printer is healthy and every other printer is not.
			if (selectedPrinterIsHealthy && !anyOtherPrinterIsHealthy)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// ptrIndex is a slot in activePrinters, not a table index. With activePrinters = {4, 12,
		/// ...}, SetPrinterParameters(1) selects table entry 12, "6900" component 1, and stores 1
		/// in State for GetCurrentIndex.
		/// </summary>
		public virtual void SetPrinterParameters(int ptrIndex) {

			if(IsDemoPrinterList)// This is temporary code for demo purposes
			{
				ptrIndex = 0;
			}

			int index = activePrinters[ptrIndex];
			
			PrinterSetupSettings.Instance.SetParameters(printerNames[index], (int)printerComponentNums[index]);
			_logger.LogInfo("Set Printer Parameters: {0}, {1}.", printerNames[index], printerComponentNums[index]);
			saveIdxToState(ptrIndex);

		}

		public void BlockIncomingOrders(bool bBlock) {
			string sTask = "";
			if(bBlock) {
				sTask = "BlockOrders";
			} else {
				sTask = "ReleaseOrders";
			}

			try {
				// The message is tied to no order and carries only the task name, which tells the
				// worker on the local private queue whether to hold or release orders. Send
				// failures are logged and not raised.
				EPXWORKMSGLib.EpxWorkMsg work = new EPXWORKMSGLib.EpxWorkMsgClass();
				work.AsyncOpCookie = 1;
				work.OrderId = 0;//This can be 0 because this order is not bind to any order
				work.TargetQueue = ".\\private$\\DPSOrderHoldWQ";
				work.TaskName = sTask;
				work.NotifyTaskInfo();
			} catch (Exception ex) {
				_logger.LogErr("Can't send {0} message to DPSOrderHoldWorker's message queue. {1}", sTask, ex.ToString());
			}
		}

		public virtual int GetCurrentIndex() {
			int returnVal = 0;
			// Defaults to 0 when no printer has been selected yet or the key was cleared on
			// leaving the form.
			if(State.Contains("CURRENT-ORDERINDX")) {
				returnVal = (int)State["CURRENT-ORDERINDX"];
			}
			return returnVal;
		}

		public virtual ArrayList GetCurrentSelectedItems() {
			ArrayList selectedItems = null;
			// Returns null when the key is absent. Nothing in this class writes the key.
			if(State.Contains("CURRENT-SELECTEDITEMS")) {
				selectedItems = (ArrayList)State["CURRENT-SELECTEDITEMS"];
			}
			return selectedItems;
		}

		public bool IsBackprinterButtonVisible {
			get {
				// Checks whether any backprint-capable thermal printer is enabled, regardless of
				// which printer is selected.
				return EnablerManager.IsDeviceEnabled("AnyBackprintCapableThermalPrinter");
			}
		}

		public bool IsBackprinterCapable {
			get {
				// Unlike the button-visibility check, this looks up the enabler of the selected
				// device only.
				string enabler = _deviceHelper.GetDeviceEnabler(PrinterSetupSettings.Instance.PrinterDeviceName);
				return (EnablerManager.IsEnablerInCategory(enabler, "AnyBackprintCapableThermalPrinter"));
			}
		}

		public bool IsChangeStateCapable {
			get {
				return (_noChangeState.Contains(PrinterSetupSettings.Instance.PrinterDeviceName) == false);
			}
		}

		public bool IsModifyCapable {
			get {
				return (_noModify.Contains(PrinterSetupSettings.Instance.PrinterDeviceName) == false);
			}
		}

		public bool LargeVolumeThresholdVisible {
			get {

				try {

					// Each pass re-points the shared singleton, so reading this property leaves
					// PrinterSetupSettings on the last printer it checked. Callers should reselect
					// with SetPrinterParameters afterwards. The scan stops at the first
					// large-volume printer, and any exception is logged and gives false.
					for (int i=0; i<= getNumberOfPrinters(); i++) {

						if(activePrinters[i] != NOTFOUND) {
							int index = activePrinters[i];

							PrinterSetupSettings.Instance.SetParameters(printerNames[index], (int)printerComponentNums[index]);

							if(_attsHelper.GetLargeVolume(PrinterSetupSettings.Instance.PrinterPhysicalName)) {
								return true;
							}
						}
					}
				} catch (Exception ex) {
					_logger.LogErr("Exception occurred while determining if there are any large volume printers. {0}", ex.ToString());
				}

				return false;
			}
		}

		public void doLargeVolumeThresholdModify() {
			State["PRINTER-ATTS-OBJ"] = _attsHelper;
			this.Navigate("modifyLargeVolume");
		}


		public bool OperatorControlPanelVisible {
			get {

				try {
					// Uses the same re-pointing scan as LargeVolumeThresholdVisible, testing
					// IsOperatorControlPanelCapable on each active printer in turn.
					for(int i=0; i<= getNumberOfPrinters(); i++) {

						if(activePrinters[i] != NOTFOUND) {
							int index = activePrinters[i];

							PrinterSetupSettings.Instance.SetParameters(printerNames[index], (int)printerComponentNums[index]);

							if(IsOperatorControlPanelCapable) {
								return true;
							}
						}
					}
				} catch (Exception ex) {
					_logger.LogErr("Exception occurred while determining if there are any 6900 printers. {0}", ex.ToString());
				}

				return false;
			}
		}

		public bool ResetTrimTrayCountButtonVisible {
			get {

				try {
					// The count is read once before the loop here, while the other scans call
					// getNumberOfPrinters on every pass.
					int numberOfPrinters = getNumberOfPrinters();
					for(int i=0; i<= numberOfPrinters; i++) {

						if(activePrinters[i] != NOTFOUND) {
							int index = activePrinters[i];

							PrinterSetupSettings.Instance.SetParameters(printerNames[index], (int)printerComponentNums[index]);

							if(IsTrimTrayCountCapable) {
								return true;
							}
						}
					}
				} catch (Exception ex) {
					_logger.LogErr("ResetTrimTrayCountButtonVisible: Exception occurred while determining if there are any 6950 printers. {0}", ex.ToString());
				}
				return false;
			}
		}


		public bool ResetTrimTrayCount() {
			// Acts on whichever printer the singleton currently points to.
			return PrinterSetupSettings.Instance.ResetTrimTrayCount();
		}


		protected virtual string MyPleaseWait {
			set {
				// Null hides and disposes the dialog. Any other value creates a new dialog, and
				// Update makes it paint at once, since the work that follows blocks the UI thread.
				if(value == null) {
					if(_pleaseWaitBox != null) {
						_pleaseWaitBox.Visible = false;
						_pleaseWaitBox.Dispose();
						_pleaseWaitBox = null;
					}
				} else {
					_pleaseWaitBox = new PleaseWaitDialog();
					_pleaseWaitBox.SetLabelText(value);
					_pleaseWaitBox.Visible = true;
					_pleaseWaitBox.Update();
				}
			}
		}
		

		private ArrayList getCfgList(string cfgName) {
			ArrayList tmpList = new ArrayList();
			string cfgStr=Cfg.GetString("PrinterAttributesMap", cfgName);
			if(cfgStr != null && cfgStr.Length > 0)
			{
				// Splits on commas without trimming, so "A, B" yields " B", which will not match a
				// device name. An empty or missing setting gives an empty list.
				tmpList = new ArrayList(cfgStr.Split(new char[] { ',' }));
			}
			return tmpList;
		}		
	}
}
