/*
 * Drives the printer setup screen through the shared PrinterSetupSettings singleton. EnteringForm
 * loads the chosen printer model into that singleton and then picks the active device from the
 * scanner's health. The get methods read status from the same singleton and turn empty or known
 * calibration values into localized label text from MediaSupport. The do methods either navigate
 * by name, toggle the enabled flag, or start an external sensor calibration tool configured for
 * the current model. PrinterModel should be set before EnteringForm or doSensorCalibration runs,
 * since both read it.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.OrderManagementSupport;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.GenericPrinter;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Printer
{

    /// <summary>
    ///	Summary description for FormSetupPrinterMainController.
    /// </summary>
    public class FormSetupPrinterMainController : SetupKioskFormController, FormSetupPrinterMain.IController
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Set through PrinterModel. It is passed to SetParameters and also used as the prefix of
        /// config keys, so model "X" reads the key "XSensorCalTool".
        /// </summary>
        private string m_printerModel;

        #region	Constructors

        public FormSetupPrinterMainController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupPrinterMainController");
        }

        #endregion

        #region	IFormSetupPrinterMainController Members

        public virtual void EnteringForm()
        {
            setPrinterSetupParameters();
        }

        public string PrinterModel
        {
            get{ return m_printerModel; }
            set{ m_printerModel=value; }
        }

        public virtual void doColorAdjust() 
        {
			Navigate("ColorAdjust");
        }

		public virtual void doTestPrint()
		{
			Navigate("TestPrint");
		}

        public virtual void doResetCalibration()
        {
			Navigate("ResetCalibration");
        }

		public virtual void doCalibration()
		{
			Navigate("calibration");
		}

        public virtual bool doDisablePrinter()
        {
			// Flips the flag, then reads it back. The result is true only if the setting reports
			// the new value afterwards, so false means the write did not take.
			bool bInitialState=PrinterSetupSettings.Instance.PrinterEnabled;
			bool bChangedState=!bInitialState;
          	PrinterSetupSettings.Instance.PrinterEnabled=bChangedState;
            if(PrinterSetupSettings.Instance.PrinterEnabled==bChangedState)
				return true;
			else
				return false;
        }

		public virtual void doSensorCalibration()
		{
        	//display sensor calibration tool for the current printer
            string appName = Cfg.GetString("SetupDiagnosticsPrivate",
				m_printerModel+"SensorCalTool", "");
			appName = PathAccessor.Qualify(appName);

            string workingDir = Cfg.GetString("SetupDiagnosticsPrivate", 
				m_printerModel+"SensorCalToolDir", "");
			workingDir = PathAccessor.Qualify(workingDir);

			try
			{
            	Process proc = new Process();
            	proc.StartInfo.FileName = appName;
            	proc.StartInfo.WorkingDirectory = workingDir;
            	proc.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
            	proc.Start();
            	// Blocks the calling thread until the tool exits. Only Win32Exception is caught
            	// and logged; any other exception from Start reaches the caller.
            	proc.WaitForExit();
			}
			catch(Win32Exception w32Ex)
			{
				_logger.LogWarn("Opening windows control panel failed - " + w32Ex.ToString());
			}
		}

		public virtual string getSerialNumber()
		{
			// Tries the stored serial first, then the GetPrinterSerialNumber property. If both are
			// null or empty, it returns the localized unavailable label.
			string sTemp=PrinterSetupSettings.Instance.PrinterSerialNumber;
			if (sTemp==null||sTemp.Length==0)
			{//Try using EPXWork's API
				sTemp=PrinterSetupSettings.Instance.GetPrinterSerialNumber;
				if (sTemp==null||sTemp.Length==0)
					sTemp= MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
			}

			return sTemp;
		}

		public virtual bool getPrinterEnabled()
		{
			return PrinterSetupSettings.Instance.PrinterEnabled;
		}

		public virtual string getRibbonRemain()
		{
			string sTemp=PrinterSetupSettings.Instance.RibbonRemain;
			// Only the empty string maps to the unavailable label. Any other value, including
			// null, goes through string.Format with the LabelRibbonRemain pattern.
			if (sTemp=="")
			{
				return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
			}
			else
			{
				return string.Format(MediaSupport.Instance.GetTextString("PrinterSetup.LabelRibbonRemain"),sTemp);
			}
		}

		public virtual string getRibbonSize()
		{
			string sRet=PrinterSetupSettings.Instance.PrinterRibbonSize;
			if (sRet=="")
			{
				return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
			}
			else
			{
				return sRet;
			}
		}

  		/// <summary>
  		/// Returns the raw state value, while getCalibrationState maps the same value to display
  		/// text.
  		/// </summary>
  		public virtual string getCalibrationStateType()
		{
			return PrinterSetupSettings.Instance.PrinterCalibrationState;	
		}

		public virtual string getCalibrationState()
		{
			string sTemp=PrinterSetupSettings.Instance.PrinterCalibrationState;
			// Each of the three known CalibrationState values maps to its own label. Any other
			// value is returned unchanged.
			if (sTemp==CalibrationState.Instance.CalStateUnknown )
			{
				return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
			}
			else if (sTemp==CalibrationState.Instance.CalStateSuccess )
			{
				return MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterStateSuccess");
			}
			else if (sTemp==CalibrationState.Instance.CalStateDefault )
			{
				return MediaSupport.Instance.GetTextString("PrinterSetup.LabelPrinterStateDefault");
			}
				return sTemp;
		}

		public virtual string getCalibrationTime()
		{
			string sTemp=PrinterSetupSettings.Instance.PrinterCalibrationTime;
			if (sTemp=="")
			{
				return MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
			}
			else
			{
				return sTemp;
			}
		}

		public virtual bool isPrintQueueBusy()
		{
				// Busy means the order monitor holds at least one active order.
				if ((OmOrderMonitor.Instance.ActiveOrders).Count > 0)
					return true;
				else
					return false;
		}

		public virtual bool isOnlyHealthy()
		{
			// Both flags start false. An exception before or during the loop is logged, and the
			// result uses whatever the flags held at that point.
			bool printerDevIsHealthy = false;
			bool otherDevIsHealthy = false;

			try
			{
				// get all the devices
				IDevice[] iDeviceArray = 
					DeviceManager.Instance.GetDevices(typeof( Velneto.RetailPlatform.GenericPrinter.GenericPrinter ));
				// Create an array of Oem Printers 
				GenericPrinter[] printerArray = (Velneto.RetailPlatform.GenericPrinter.GenericPrinter[])Array.CreateInstance( typeof( Velneto.RetailPlatform.GenericPrinter.GenericPrinter ), iDeviceArray.Length );
				// Copy Array of IDevices to an array Of OEM printers - Copy just copies reference
				Array.Copy( iDeviceArray, printerArray, printerArray.Length );

				foreach ( IDevice dev in printerArray )
				{
					// A device counts as the configured printer when its DeviceName equals
					// PrinterDeviceName. Every other GenericPrinter device counts as "other".
					if (dev.DeviceName ==PrinterSetupSettings.Instance.PrinterDeviceName)
					{	
						if(dev.DeviceHealthy)
							printerDevIsHealthy = true;
					}
					else
					{
						if(dev.DeviceHealthy)
							otherDevIsHealthy = true;
					}		
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr(ex.Message);
			}

			// True only when the configured printer is healthy and no other printer device is.
			if (printerDevIsHealthy && !otherDevIsHealthy)
				return true;
			else
				return false;
		}

		#endregion

		#region	Private_Methods

		/// <summary>
		/// Order matters here. The model-based parameters are set first and stay in effect while
		/// the scanner is healthy. If the scanner is unhealthy, or its lookup throws, they are
		/// replaced with PrinterName using the same ComponentNumber.
		/// </summary>
		private void setPrinterSetupParameters()
		{
			//Set the initial printer, from the TabControl
			PrinterSetupSettings.Instance.SetParameters(PrinterModel,PrinterSetupSettings.Instance.ComponentNumber);

			//Set the active printer based on scanner's State
			//  This is to keep the scanner and printer s/n in sync.
			// In case of no scanner, just set the active printer.
			try
			{
				// If GetDevice returns null, reading DeviceHealthy throws. The catch below then
				// logs it and falls back to PrinterName.
				IDevice dev = DeviceManager.Instance.GetDevice (PrinterSetupSettings.Instance.ScannerDeviceName);
				if (dev.DeviceHealthy == false)
				{//Make printer to be current
					PrinterSetupSettings.Instance.SetParameters(PrinterSetupSettings.Instance.PrinterName,PrinterSetupSettings.Instance.ComponentNumber);
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr(ex.Message);
				PrinterSetupSettings.Instance.SetParameters(PrinterSetupSettings.Instance.PrinterName,PrinterSetupSettings.Instance.ComponentNumber);
			}
		}

		#endregion
    }
}
