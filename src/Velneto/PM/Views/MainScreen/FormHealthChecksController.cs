using System;
using System.IO;
using System.Xml;

using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using kh = Velneto.RetailPlatform.RBMSupport.RBMHelper;
using MultiheadHelper = Velneto.RetailPlatform.MultiheadHelper;
using PermanentServices = Velneto.RetailPlatform.PermanentServices;
using PPACDevice = Velneto.RetailPlatform.PPACDevice;

using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.MainScreen;
using Velneto.PM.AppObjects;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.Common.Session;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.DeviceControllers;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Device;
using Velneto.PM.CMSSupport;

namespace Velneto.PM.Views.MainScreen
{    

	public class FormHealthChecksController : KioskFormController
	{
		const int NO_ERROR = -999;
		const string TimeStampCS = "TimeStampPrivateValues";
		const string YearSoftwareReleasedKey = "YearSoftwareReleased";
		private DeviceInitEventHandler _deviceInitHandler;

		public event DeviceInitEventHandler DeviceInitEvent
		{
			add   
			{ 
				_deviceInitHandler = (DeviceInitEventHandler)System.Delegate.Combine(_deviceInitHandler,value);
			}
			remove  
			{ 
				_deviceInitHandler = (DeviceInitEventHandler)System.Delegate.Remove(_deviceInitHandler,value);
			}
		}
		private ViewSettings  mViewSettings;

		protected bool ShouldRunFirstConfigureHop { get; set; }

		bool setupMode = false;
		bool _nowShowingHelp = false;
		protected DeviceHelper devHelper = new DeviceHelper();

		private ArrayList deviceData = new ArrayList();	
		private static LoggingHelper _log = new LoggingHelper("FormHealthChecksController");
		private RBMHelper _rbmHelper = new RBMHelper();
		
		private EPXHOPMANAGERLib.IEpxHopErrorHandler _hop = null;

        protected SharedDeviceTable _sharedDeviceTable;

        protected ConcurrentDictionary<string, Queue<DeviceManagerEventArgs>> mReceivedEvent;
        protected ConcurrentDictionary<string, bool> mReceivedEndEvent;
        protected string[] mDevicesToHC;
        protected System.Int32 mNextDeviceToEnable;
        Timer _kickme = null;
        bool mInProcessEvents = false;
        protected ConcurrentDictionary<string, bool> mUnexpectedDevicesSendingEvents;
        InvokeDelegate mHCEventDelegate = null;
        ArgInvokeDelegate mDMEventDelegate = null;
        ArgInvokeDelegate mDMDoneDelegate = null;

        List<string> mDestinationsToContinueToSuppress = null; 

		public FormHealthChecksController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator):base(navigator)
		{
		}

		public virtual ViewSettings vs
		{
			get
			{
				return mViewSettings;
			}
			set
			{	
				mViewSettings = value;
			}
		}

		public bool IsSetupMode()
		{
			return setupMode;
		}

		public virtual bool ShowingHelp
		{
			get 
			{
				return _nowShowingHelp;
			} 
			set
			{
				_nowShowingHelp = value;
			}
		}
        bool new_device_enabled = false;

		public void BeginHealthChecks()
		{
            new_device_enabled = false;

            //DPS may have been changed to non-dps
            if (!MultiheadHelper.MultiheadHelper.IsDPS && !MultiheadHelper.MultiheadHelper.IsSingleKiosk)
            {
                MultiHeadSettingHelper settingHelper = MultiHeadSettingHelper.Instance;
                String masterString = MultiheadHelper.MultiheadHelper.DPSName;
                if (masterString!=null && 0 < masterString.Length)
                {
                    bool changedSomething = settingHelper.CheckAPEXPDPFlags();
                    if (changedSomething)
                    {
                        _log.LogInfo("BeginHealthChecks: CheckAPEXPDPFlags() changed something, rebooting");
                        SystemModuleHelper.Reboot();
                    }
                }
            }

			ShouldRunFirstConfigureHop = true; // default
			setupMode = false;
			string mode = mViewSettings.Navigator.GetAttribute("Mode","");
			if (null != mode && mode.Length > 0 && mode.Equals("Setup"))
			{
				setupMode = true;
				ShouldRunFirstConfigureHop = false;
			}

			if (DeviceMonitor.Instance.Changes)
			{				
				_log.LogWarn(@"BeginHealthChecks: DeviceMonitor has detected a change, will run ConfigureHop");
				ShouldRunFirstConfigureHop = true;
			}

			if (EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_305))
			{
				_log.LogWarn(@"BeginHealthChecks: 305 enabled, running pre-HC ConfigureHop");
				ShouldRunFirstConfigureHop = true;
			}

            DeviceMonitor.Instance.StopMonitoring();

			if (EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_ResetHC))
			{
				ResetDevices();
			}

			if (RBMHelper.IsLicensed())
			{
				_log.LogInfo("Checking if all the settings have been set for RBM...");
				if (!RBMHelper.Enabled || String.IsNullOrEmpty(RBMHelper.SecondaryRBMAlarmQ))
				{
					_log.LogWarn("During HealthChecks, RBM has been licensed but the enabled flag or secondary alarm queue has not been set");
					RBMHelper.SetConfigInfoOnLicense(_log);
				}

                if (!EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_RBMWanted))
				{
					_log.LogWarn("During HealthChecks, RBM has been licensed but RBMWanted was not enabled");
                    EnablerManager.EnableThis(EnablerConstants.EnablerName_RBMWanted);
				}

				var inProgDMDFlagFile = PathAccessor.Qualify(@"{installer-home}\DMDUpdateInProgress.txt");
				var inProgDMDUpdating = File.Exists(inProgDMDFlagFile);
				if (inProgDMDUpdating)
				{
					_log.LogWarn("During Healthchecks, detected that an RBM DMD update was in progress");
					var inProgDmdCreationTime = File.GetCreationTime(inProgDMDFlagFile);
					if ((DateTime.Now - inProgDmdCreationTime).TotalHours > 1)
					{
						_log.LogWarn("During Healthchecks, detected that an RBM DMD update was in progress for more than a day, and will proceed");
						File.Delete(inProgDMDFlagFile);
						inProgDMDUpdating = false;
					}
				}

				if (!inProgDMDUpdating && !RBMHelper.IsDMDRunning)
				{
					_log.LogWarn("During Healthchecks, RBM has been licensed but the DMD service is not running");
					RBMHelper.RestartDMDService();
				}
			}

            if (RBMHelper.Enabled)
            {
                if (!setupMode)
                {
                    // remove messages associated with Controller after a reboot
                    kh.postRebootAlert(RBMHelper.GetRBMAlertSourceName("KPK_SYS"));

                    //update RBM with most current kiosk configuration
                    kh.updateKioskRBMConfiguration();

                    // if EPX.PM modified APEX-PDP flag - need to update RBM
                    string typeValue =  MultiHeadSettingHelper.Instance.getTypeValue();
                    kh.updateDeviceAttributeFile("Hardware Information", "prop.dmd.machine.subtype", typeValue);
                    kh.SynchronizeTime();

					if (EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_CMS) && 
						CMSLockAgentHelper.LockPending())
						CMSLockAgentHelper.ClearCMSComponent(4);
				}

                DeviceInitEvent += new DeviceInitEventHandler(eventFilterRBM);
            }

            // Reconfigure HOP to make sure it is all up-to-date before begining health checks
            // as printer config may be changed by menu features or the cd, network card or mirror got added or removed
            // or the print queue is not busy.

            if (ShouldRunFirstConfigureHop)
            {
                if (isPrintQueueBusy())
                {
                    LogMsg(@"BeginHealthChecks: Jobs in print queue; HOP will NOT be restarted.");
                }
                else
                {
                    reconfigureHOP();
                }
            }
			// get some device info.
			LogMsg(devHelper.GetDeviceInformation());

			int year = RetailPlatform.Config.Cfg.GetInt(TimeStampCS, YearSoftwareReleasedKey, 2002); // 2002 is what base RetailerPlatform is based on
			int currYear = System.DateTime.Today.Year;
			if(currYear < year)
			{

				if(RBMHelper.Enabled)
				{
					RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"),"PM_ST1","Potential CMOS battery failure", "System clock year=" + currYear + " < YearSoftwareReleased=" + year);
				}

				DeviceInitEventArgs dvcInitEventArgsTemp = new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitComplete);
				dvcInitEventArgsTemp.DeviceNameText = "BIOS";
				dvcInitEventArgsTemp.ShowDevice = false;
				dvcInitEventArgsTemp.ShowHelp = true;
				dvcInitEventArgsTemp.ErrorCode = 1;
				_deviceInitHandler(this, dvcInitEventArgsTemp);
				while (ShowingHelp)
					System.Threading.Thread.Sleep(200);
			}

            //MH-Per-Slot-Destinations, Task 3.5, audit fulfilled locations against slot settings
            if (!MultiheadHelper.MultiheadHelper.IsDPS && !MultiheadHelper.MultiheadHelper.IsSingleKiosk)
            {
                var cabinetMismatch = new StringBuilder();
                var bof = new BOFactory();
                var flc = (IRowCollection)bof.GetBO("FulfilledLocationCollection");
                var fulfilledLocations = flc.GetRows(true);
                var ssc = (ISlotSettingsCollection)bof.GetBO("SlotSettingsCollection");
                ssc.GetRows(true); // causes load into memory
                for (int i = 0; i < fulfilledLocations.Length; i++)
                {
                    string destination = "null";
                    var dest = fulfilledLocations[i]["destination"];
                    if (null!=dest && !Convert.IsDBNull(dest))
                        destination = dest as string;
                    int serviceLevel = -1;
                    var sl = fulfilledLocations[i]["serviceLevel"];
                    if (null != sl && !Convert.IsDBNull(sl))
                        serviceLevel = (int)sl;
                    var sw = fulfilledLocations[i]["slotWhereFulfilled"];
                    if (null == sw || Convert.IsDBNull(sw))
                    {
                        _log.LogWarn("MHAudit: null slot in FulfilledLocation, suspicious but I don't know that it's alarm-worthy, dest={0} svclevel={1}", destination, serviceLevel);
                    }
                    else
                    {
                        int slot = (int)sw;
                        if (0 < slot)
                        {
                            var filter = String.Format(@"[slot]={0}", slot);
                            var lineItems = ssc.FindRows(filter);
                            if (null == lineItems || 1 > lineItems.Length)
                            {
                                cabinetMismatch.AppendFormat("[{0}, {1}, {2}]\n", slot, destination, serviceLevel);
                            }
                        }
                    }
                }
                if (0 < cabinetMismatch.Length)
                {
                    _log.LogErr("MHAudit: found FulfilledLocation rows pointing to slots which are not found in SlotSettings\n[slot, dest, sl]\n{0}", cabinetMismatch.ToString());
                    DeviceInitEventArgs eventArgs = new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitComplete);
                    eventArgs.DeviceNameText = "MHAudit";
                    eventArgs.ShowDevice = false;
                    eventArgs.ShowHelp = true;
                    eventArgs.ErrorCode = 1;
                    _deviceInitHandler(this, eventArgs);
                    while (ShowingHelp) Thread.Sleep(200);
                }
            }

            // CD Manager Prorporty
            // Dtermine if we are running a retailer CD. That is if there is a route for the CD physically in the kiosk.
            // Overide the database setting. 
            // Bulk manager uses this to convert any CD.
            // CD grading uses this CD the get the grading restrictions.
            try
            {
                BOFactory bof = new BOFactory();
                IRowCollection Rows1 = (IRowCollection)bof.GetBO("ProductInfoCollection", true);
                IRow[] rows2cd = Rows1.GetRows(true, "ProductIdentifier = 'PictureCD'");
                if (null != rows2cd && 0 < rows2cd.Length)
                {
                    if (EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_CDVerificationBypass))
                    {
                        if (rows2cd[0]["cdType"].ToString() == "0")
                        {
                            IRow[] rows2 = Rows1.GetRows(true, "ProductFamily = '24'");
                            foreach (IRow r in rows2)
                            {
                                r["cdType"] = "2";
                            }
                            Rows1.Update();
                        }
                        // If a Retailer CD specific filename was found for this, Clear it.
                        //(when returning to retailer methodology messages dont show properly)
                        if ((string)ConfigManager.Instance.GetValue(@"ProductRenditions\EPXCDRendition\",
                            "RetailerCDSpecificFilename", "") != "")
                            ConfigManager.Instance.SetValue(@"ProductRenditions\EPXCDRendition\",
                            "RetailerCDSpecificFilename", "");
                    }
                    else
                    {
                        if (rows2cd[0]["cdType"].ToString() == "2")
                        {
                            IRow[] rows2 = Rows1.GetRows(true, "ProductFamily = '24'");
                            foreach (IRow r in rows2)
                            {
                                r["cdType"] = "0";
                            }

                            // set default rendition names while you're at it
                            IRow[] rowsGeneric = Rows1.GetRows(true, "ProductIdentifier = 'GenericCD'");
                            IRow[] rowsRetailer = Rows1.GetRows(true, "ProductIdentifier = 'RetailerCD'");
                            IRow[] rowsRetailerArc = Rows1.GetRows(true, "ProductIdentifier = 'RetailerCDArchive'");
                            IRow[] rowsRetailerUps = Rows1.GetRows(true, "ProductIdentifier = 'RetailerCDUpsell'");
                            IRow[] rowsTarget = Rows1.GetRows(true, "ProductIdentifier = 'TargetCD'");

                            rowsGeneric[0]["cdType"] = "1";
                            rowsRetailer[0]["cdType"] = "2";
                            rowsRetailerArc[0]["cdType"] = "2";
                            rowsRetailerUps[0]["cdType"] = "2";
                            rowsTarget[0]["cdType"] = "2";

                            Rows1.Update();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Error trying to enable or disable CDVerifictionBypass." + ex.Message + ex.StackTrace);
            }
            
			devHelper.EnableVirtualDevices();
			_sharedDeviceTable = new SharedDeviceTable();

            // Only run HealthChecks
            mDevicesToHC = LoadDeviceNamesToHC();
            mNextDeviceToEnable = 0;

            mReceivedEvent = new ConcurrentDictionary<string, Queue<DeviceManagerEventArgs>>();
            mReceivedEndEvent = new ConcurrentDictionary<string, bool>();
            for (int i = 0; i < mDevicesToHC.Length; i++)
            {
                mReceivedEvent[mDevicesToHC[i]] = null;
                mReceivedEndEvent[mDevicesToHC[i]] = false;
            }
            mUnexpectedDevicesSendingEvents = new ConcurrentDictionary<string, bool>();
                        
            mDestinationsToContinueToSuppress = new List<string>();

            ThreadPool.QueueUserWorkItem(OnlyRunHealthChecks);
        }

        private void OnlyRunHealthChecks(object ignored)
        {
            mHCEventDelegate = ProcessEvents;
            mDMEventDelegate = ProcessDMEvent;
            mDMDoneDelegate = ProcessDMEventIfDone;

            DeviceManager.Instance.DeviceManagerEvent += new DeviceManagerEventHandler(Instance_DeviceManagerEvent);
            Stopwatch stp = new Stopwatch();
            stp.Start();
            DeviceManager.Instance.InitDevices();
            stp.Stop();
            _log.LogDebug("HealthChecks took {0} milliseconds.", stp.ElapsedMilliseconds);
        }

        private string[] LoadDeviceNamesToHC()
        {
            return DeviceManager.Instance.DeviceNames;
        }

        #region public methods for xml

		public virtual void ContinueTheFlow()
		{
            if (null != _sharedDeviceTable)
            {
                _sharedDeviceTable.Dispose();
                _sharedDeviceTable = null;
            }
            // it may take awhile until e have done create all the devices 
            // during that time health cheas must not be terraminated. Otherewise 
            // OmAlarmMonitor will no check arlam and that result in hanging.

			OmAlarmMonitor.Instance.SystemIsReady=true;        
			try
			{
				String raiseStr = vs.Navigator.GetAttribute("RaiseConfigChanged","");
				if (!String.IsNullOrEmpty(raiseStr) && bool.Parse(raiseStr))
				{
					_log.LogInfo("Configured to RaiseConfigChanged event");
                    SystemConfigurationMonitor scm = new SystemConfigurationMonitor(false);
                    scm.NotifyConfigurationChanged("FormHealthChecksController");
				}
			}
			catch(System.Exception ex)
			{
				_log.LogErr(ex.Message);
			}
			this.Navigate("continue");
		}
 
        #endregion

		public ViewChange InitializeKioskFormView()
		{
			return ViewChange.WithHistory;
		}

		private void reconfigureHOP()
		{
			try 
			{
				_hop = (EPXHOPMANAGERLib.IEpxHopErrorHandler)PermanentServices.PermanentServices.GetService("EpxHOPMgr");
				if (_hop != null)
				{
					try
					{
						RBMAlarmMonitor.Instance.IgnoreClearedHopAlarms = true;
						LogMsg(@"BeginHealthChecks: TerminateHOP() ...");						
						_hop.TerminateHOP();
					}
					catch (Exception e1) 
					{
						LogMsg("Error could not TerminateHOP(). " + e1.ToString());
					}
					try 
					{
						LogMsg(@"BeginHealthChecks: ConfigHOP() ...");
						if (!MultiheadHelper.MultiheadHelper.IsDPS)
						{
							string arguments = @"/c E:\Installer\Enable305printer.bat";
							LogMsg("Running cmd.exe " + arguments);
                            var psi = new ProcessStartInfo("cmd.exe", arguments);
                            psi.UseShellExecute = false;
                            psi.CreateNoWindow = true; // do not show DosBox window
							Process proc = Process.Start(psi);
							proc.WaitForExit();
							LogMsg("returned");
						}
						_hop.ConfigHOP();
					}
					catch (Exception e2) 
					{
						LogMsg("Exception on hop.ConfigHOP(). " + e2.ToString());
					}
					try
					{
						RBMAlarmMonitor.Instance.IgnoreClearedHopAlarms = false;
						LogMsg(@"BeginHealthChecks: InitHOP() ...");
						_hop.InitHOP();
					} 
					catch (Exception e3) 
					{
						LogMsg("Error could not InitHOP()." + e3.ToString());
					}
				} 
				else 
				{
					LogMsg(@"BeginHealthChecks: EpxHOPMgr not available.");
				}
			} 
			catch (Exception e) 
			{
				LogMsg("BeginHealthChecks: Problem re-configuring HOP: " + e.ToString());
			}
		}

		public string[] GetDeviceData(string dev)
		{
			try
			{
				if (deviceData.Count > 0)
				{
					for (int i = 0; i < deviceData.Count; i++)
					{
						DeviceData devTemp = (DeviceData) deviceData[i];
						if (devTemp.devName.Equals(dev))
						{
							if (devTemp.devInfo.Count > 0)
							{
								return (String[]) devTemp.devInfo.ToArray(typeof(string));
							}
							else
							{
								return null;
							}
						}
					}
				}
			} 
			catch (Exception e)
			{
				LogMsg("Problem with deviceInfo: " + e.ToString());
			}
			return null;
		}

		public bool ExcludeDevice(string devName)
		{
			return devHelper.ExcludeDeviceFromHC(devName);
		}

		public string GetHelpTableName(string devName)
		{		
			string specificDevName = GetSpecificDeviceName(devName);
			string helpTable = devHelper.GetHelpDBTable(specificDevName);
			if (null == helpTable || helpTable.Length == 0)
				return null;
			return helpTable;
		}

		public void LogMsg(string msg, string msgType)
		{
			switch (msgType)
			{
				case "Info":
					_log.LogInfo(msg);
					break;
				case "Warning":
					_log.LogWarn(msg);
					break;
				case "Error":
					_log.LogErr(msg);
					break;
			}
		}

		public void LogMsg(string msg)
		{
			_log.LogInfo(msg);
		}
		
		public virtual bool isPrintQueueBusy()
		{
			try
			{
				if (0 < OmOrderMonitor.Instance.ActiveOrders.Count)
				{

    				return true;
				}
				return false;
			} 
			catch (Exception e)
			{
				_log.LogInfo("Problem with OmOrderMonitor: {0}", e.ToString());
				return true;
			}	
		}

		private bool EnableDevice(string enablerName, string deviceName)
		{
			// enable - return false if succeeds, true if enable fails.			
			bool showDevice = true;
			try 
			{
				XmlDocument errorDoc = EnablerManager.EnableThis(enablerName);
				if (null != errorDoc)
				{
					showDevice = false;
				}
			} catch {}
			try
			{
				PostEnableDevice_Hook(showDevice, enablerName, deviceName);
			}
			catch {}
			return showDevice;
		}

		public virtual bool PostEnableDevice_Hook(bool enableSuccess, string enablerName, string deviceName)
		{
            new_device_enabled = true;
			return true;
		}

		public virtual void PreDeviceManagerEvent_Hook(DeviceManagerEventArgs e)
		{
		}

		private void RebootSystem()
		{
			// don't track this reboot normally
            EPXCONFIGLib.IEpxConfig epxconfig = new EPXCONFIGLib.EpxConfigClass();
			((EPXCONFIGLib.IEpxConfigGoByeBye)epxconfig).CloseAllDatabaseConnectionsImmediately();
			epxconfig = null;

			SystemManagementUtils.ShutDown(ShutDownOption.ShutDown);
		}

		public virtual void PostInitEnd_Hook()
		{
            _log.LogInfo("PostInitEnd_Hook");
			try
			{
                _log.LogInfo("PostInitEnd_Hook: CMS:{0} IsLocked:{1} New Device:{2}", EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_CMS), CMSLockAgentHelper.IsLocked, new_device_enabled);
				if (EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_CMS) && 
					CMSLockAgentHelper.IsLocked && new_device_enabled)
				{
                    _log.LogInfo("PostInitEnd_Hook: Lock CMS and re-apply CMS settings.");
                    using (KioskMessageBox messageBox = new KioskMessageBox())
                    {
                        messageBox.TextColor = Color.White;
                        messageBox.AllowLabelToExpand = true;
                        messageBox.LabelDatabaseKeys = "Common.OK";
                        messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                        messageBox.AutoDismissButtonIndex = 0;
                        messageBox.AutoDismissSeconds = 30;

                        messageBox.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormHealthChecks.RebootToReloadSettings");
                        ((DialogBaseForm)messageBox).BackgroundDatabaseKey = "Dialog.Background.Info";
                        messageBox.ShowDialog();
                    }
                    new_device_enabled = false;

                    var cmsLockAgent = new CMSLockAgentHelper();
                    cmsLockAgent.Lock(4);
					RebootSystem();
				}

                if (isPrintQueueBusy())
                {
                    LogMsg(@"PostInitEnd_Hook: Jobs in print queue; HOP will NOT be restarted. Network printers may not be reconfigured.");
                }
                else
                {
                    bool reconfigHOP = false;
                    //should only be called in non setup mode
                    if (EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_D4000Simplex))
                    {
                        if (EnablerManager.IsDeviceEnabled("88XX") ||
                            EnablerManager.IsDeviceEnabled("8810"))
                        {
                            reconfigHOP=ConnectD4000ToSimplex(false);
                        }
                        else
                        {
                            reconfigHOP=ConnectD4000ToSimplex(true);
                        }
                    }
                    //implement network printers
                    //In an ideal scenario, we would call reconfigureHOP here which would have the network device configured. But since it is too late in the startup logic, we will call it in next startup.
                    if (EnablerManager.IsApplicationEnabled("NetworkDeviceConfig"))
                    {
                        //We need to reconfigure on upgrade to 8.0 and on adding the network card 
                        //this need is caused by new Configedge-for-NTWK.exe (svn r32844)
                        reconfigHOP = true;
                    }
                    //Implement Large Volume printers
                    if (ConfigureLargeVolumePrinters())
                    {
                        // destroy all printer object in HOP, restore default frame buffer, 
                        // reinitialize from destinations.txt to create large-volume capable printer objects
                        // this is VERY expensive, but I can't think of a better way. a typical source for
                        // this error is the PREVIEW page on a truly headless APEX Pro DP.
                        reconfigHOP = true;
                    }
                    
                    if (reconfigHOP)
                    {
					    reconfigureHOP();
				    }
                }
			} 
			catch (Exception e)
			{
				_log.LogErr("PostInitEnd_Hook: Exception trying to reconfigure HOP for network printers.{0}", e.ToString());
			}

			GetDestMaxCapabilites();
			if (RetailPlatform.Config.Cfg.GetBool("Session", "ShowConsistencyMessage", false) && 
                !RetailerSettings.RequiredFieldsFilledIn() && 
                RBMHelper.IsLicensed())
			{
                KioskMessageBox mb2 = new KioskMessageBox();
                mb2.TextColor = System.Drawing.Color.White;
                mb2.AllowLabelToExpand = true;
                mb2.LabelDatabaseKeys = "Common.OK";
                mb2.ButtonDatabaseKeys = "Dialog.Button.OK";
                mb2.MessageDatabaseKey = MediaSupport.Instance.GetTextString("RBM_DATA_INCONSISTANCY_ALERT");
                ((DialogBaseForm)mb2).BackgroundDatabaseKey = "Dialog.Background.Alert";
                mb2.ShowDialog();
                mb2.Dispose();
                mb2 = null;
                return;
			}
			else
			{
				// Call any special methods to clean up the RBM alarm cache after a restart etc...
				// NOTE: When there are error conditons contributing to an InitFail (within the
				// HealthCheck steps) it is the responsibility of the individual devices
				// managers to be broadcasting Fail conditions to the RBM component
				if (EnablerManager.IsDeviceEnabled(EnablerConstants.EnablerName_CIS))
				{
					try 
					{
						_log.LogInfo("CIS is enabled, checking EIA registration.");
						EIAHelper eia = new EIAHelper();
						// if we're not registered
						if (!eia.IsRegistered)
						{
							_log.LogInfo("EIA is not registered, attempting to register.");

							// we don't have Ks so set them
							if (eia.KNumber != null)
								if (eia.KNumber.Length == 0 || eia.KNumber == "00000000") 
								{
									_log.LogInfo("KNumber not set, trying to set it.");
									string kNum = RetailerSettings.LookUpRetailerDefinition("KNumber").CurrentValue;
									if ((kNum.Contains("k") || kNum.Contains("K")))
									{
										kNum = kNum.Substring(1);
									}

									if (kNum.Contains("-")) 
									{
										kNum = kNum.Remove(kNum.IndexOf('-'),1);
									}

									eia.KNumber = kNum;
								}

							// if the country code is not equal to null
							if (eia.CountryCode != null)
							{
								if (eia.CountryCode.Length == 0) 
								{
									_log.LogInfo("Country code not set, trying to set it.");
									string countryCode = RetailerSettings.LookUpRetailerDefinition("CountryCode").CurrentValue;
									eia.CountryCode = countryCode;
								}
							}

							// register by passing true to the function
							Boolean registrationSuccessful = eia.RegisterKiosk(true);
							_log.LogInfo("EIAHelper returned " + registrationSuccessful.ToString());
						}
					} 
					catch (Exception e)
					{
						_log.LogErr("Exception caught trying to register CIS to EIA servers. " + e.Message + e.StackTrace);
					}
				}

				if (!RBMHelper.IsLicensed())
				{
					try 
					{
						_log.LogInfo("RBM is not licensed. Calling DoExtraHealthCheckWorkForNonRBMSystem");
						DeviceManager.Instance.DoExtraHealthCheckWorkForNonRBMSystem();
					}
					catch(Exception e)
					{
						_log.LogErr("Exception in DoExtraHealthCheckWorkForNonRBMSystem: {0}", e.Message);
					}

				}
				else 
				{
					try 
					{
						_log.LogInfo("Calling DoEndHealthCheckWorkForRBMSystem");
						DeviceManager.Instance.DoEndHealthCheckWorkForRBMSystem();
					}
					catch(Exception e)
					{
						_log.LogErr("Exception in DoEndHealthCheckWorkForRBMSystem: {0}", e.Message);
					}

				}
				try 
				{
					if (EnablerManager.IsDeviceEnabled("DuplexEPLP") ||
                        EnablerManager.IsDeviceEnabled("OKIDuplex2"))
					{
					    _log.LogInfo("Calling DoExtraHealthCheckWorkForRBMSystem");
						DeviceManager.Instance.DoExtraHealthCheckWorkForRBMSystem();
					}
				} 
				catch(Exception e)
				{
					_log.LogErr("Exception in DoExtraHealthCheckWorkForRBMSystem: {0}", e.Message);
				}
			}
		}

        private bool ConnectD4000ToSimplex(bool connectD4000)
        {
            bool reconfigHop = false;
            bool d4000InSimplex = false;
            try
            {
                // Given a printer is in simplex mode 
                // 1) Check if the printer(Drop + Color Addition)is in Simplex or Duplex
                // 2) Connect or diconnect the D4000
                string[] printer8XXX = CabinetSettings.Instance.GetPhysicalPrintersForLogicalPrinter("8XXXLP");
                if (printer8XXX != null)
                {
                    for (int x = 0; x < printer8XXX.Length; x++)
                    {
                        if (printer8XXX[x] == "D4000PP1" || printer8XXX[x] == "D4600PP1")
                        {
                            d4000InSimplex = true;
                            break;
                        }
                    }
                }
                string[] duplexThermal = CabinetSettings.Instance.GetPhysicalPrintersForLogicalPrinter("8xDuplexThermalLP");
                string drop = null;
                if(duplexThermal != null && duplexThermal.Length > 0)
                    drop = duplexThermal[0];
                if (!d4000InSimplex && connectD4000 != false)
                {
                    //Connect D4000
                    if (drop != null)
                    {
                        CabinetSettings.Instance.ConnectPPToLP(drop, "8XXXLP");
                        DestinationMgr.Mgr.EnableDestination("8XXXLP");
                        reconfigHop = true;
                    }
                }
                else if (d4000InSimplex && !connectD4000)
                {
                    //Disconnect D4000
                    if (drop != null)
                    {
                        CabinetSettings.Instance.DisconnectPPFromLP(drop, "8XXXLP");
                        reconfigHop = true;
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error Connecting or Disconnecting D4000 to simplex. " + e.Message + e.StackTrace);
            }
            return reconfigHop;
        }

		public virtual void GetDestMaxCapabilites()
		{
			try
			{
				_log.LogInfo("GetDestMaxCapabilites()");
				// there is a potential for multiple destinations sharing the same thermal printer, ie action printer, B&W, Document
				// hence the capability queries only need to be done once per printer
				Hashtable thermals = new Hashtable();
				IDevice [] devices = DeviceManager.Instance.GetDevices(typeof(Velneto.RetailPlatform.Device.IHopPrinter));
				for (int i = 0; i < devices.Length; i++)
				{
					string logicalPrinter = ((IHopPrinter)devices[i]).LogicalPrinterName;
					if (devices[i].DeviceHealthy && DestinationMgr.Mgr.IsEnabledThermalDestination(logicalPrinter) && thermals.ContainsKey(logicalPrinter) == false)
					{
						thermals.Add(logicalPrinter, null);
					}
				}

				double pixelSize, megapixelSize;
				foreach (string deviceName in thermals.Keys)
				{
					DestinationMgr.Mgr.DestinationMaxCapabilites(deviceName, out pixelSize, out megapixelSize);
				}
			}
			catch(Exception e)
			{
				_log.LogInfo("GetDestMaxCapabilites: {0}", e.ToString());
			}
		}

		/// <summary>
		/// The XL health checks: the device list is gathered off the screen's thread (the device helper asks each
		/// device), then 'created' runs there (it hooks DeviceInitEvent and begins the checks).
		/// </summary>
		public void CreateDeviceHelperAsync(Action created)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				if (devHelper == null)
				{
					devHelper = new DeviceHelper();
				}
				created();
			});
		}

		/// <summary>
		/// The XL health checks: the encryption state of the hard drives ("drive - state ; " each) goes to RBM as the
		/// health check component HardDriveEncryption (reported where the RBM settings name that component).
		/// </summary>
		public void SendRBMHardDriveEncyption(string encryptionStatus)
		{
			_rbmHelper.AddHealthCheckComponent("HardDriveEncryption", "DV_ST1", "Hard Drive Encryption", encryptionStatus, "");
		}

		public string[] GetOrderedDeviceDisplayList()
		{
            return DeviceManager.Instance.DeviceNames;
		}

        private void Instance_DeviceManagerEvent(object sender, DeviceManagerEventArgs e)
        {
            _log.LogDebug("Instance_DeviceManagerEvent {0} {1} {2}",e.EventType, e.DeviceName, e.StatusCode);

            if (e.EventType == DeviceManagerEventArgs.DeviceManagerEventType.InitStart)
            {
                if (UIPManager.InvokeRequired())
                    UIPManager.InvokeControl.BeginInvoke(mDMEventDelegate, e);
                else
                    ProcessDMEvent(e);
            }
            else if (e.EventType == DeviceManagerEventArgs.DeviceManagerEventType.InitEnd)
            {
                if (UIPManager.InvokeRequired())
                    UIPManager.InvokeControl.BeginInvoke(mDMDoneDelegate, e);
                else
                    ProcessDMEventIfDone(e);
            }
            else if (e.DeviceName == null || e.DeviceName.Length == 0)
            {
                _log.LogErr("Instance_DeviceManagerEvent: Received event from null or empty device name! Doing nothing.");
            }
            else if (!mReceivedEvent.ContainsKey(e.DeviceName))
            {
                //Let's not shift the order of devices just because we've heard from a new dynamically created device
                _log.LogErr("Instance_DeviceManagerEvent: Received event from unexpected device name - '{0}'. Try to invoke it right now and hope for the best.", e.DeviceName);
                mUnexpectedDevicesSendingEvents.AddOrUpdate(e.DeviceName, true, (key, oldval) => true);
                if (UIPManager.InvokeRequired())
                    UIPManager.InvokeControl.BeginInvoke(mDMEventDelegate, e);
                else
                    ProcessDMEvent(e);
            }
            else
            {
                Queue<DeviceManagerEventArgs> q = mReceivedEvent[e.DeviceName];
                if (null == q)
                {
                    q = new Queue<DeviceManagerEventArgs>();
                    mReceivedEvent[e.DeviceName] = q;
                }
                q.Enqueue(e);

                //the last event received for a device should have status, we need to keep only that.
                if (e.EventType == DeviceManagerEventArgs.DeviceManagerEventType.DeviceStatus)
                {
                    mReceivedEndEvent[e.DeviceName] = true;
                    //only process the events if this is the device we're expecting to hear from next
                    if (e.DeviceName == mDevicesToHC[mNextDeviceToEnable])
                    {
                        UIPManager.InvokeControl.BeginInvoke(mHCEventDelegate);
                    }
                }
            }
            _log.LogDebug("Instance_DeviceManagerEvent exit");
        }

        private void ProcessEvents()
        {
            _log.LogDebug("ProcessEvents");
            if (mInProcessEvents)
            {
                _log.LogDebug("ProcessEvents - mInProcessEvents already true, returning");
                return;
            }
            mInProcessEvents = true;
            while ((mDevicesToHC != null) && (mNextDeviceToEnable < mDevicesToHC.Length))
            {
                String devIdToEnable = mDevicesToHC[mNextDeviceToEnable];
                Queue<DeviceManagerEventArgs> q = mReceivedEvent[devIdToEnable];
                if (!mReceivedEndEvent[devIdToEnable]) break;

                _log.LogDebug("ProcessEvents: mReceivedEndEvent[{0}]=true so we're going to process events from that device now", devIdToEnable);

                while (q.Count > 0)
                {
                    DeviceManagerEventArgs enqueuedEvent = q.Dequeue();
                    Handle_DeviceManagerEvent(enqueuedEvent);
                }
                mNextDeviceToEnable++;
                _log.LogDebug("ProcessEvents: done processing events for {0}", devIdToEnable);
            }
            mInProcessEvents = false;
            _log.LogDebug("ProcessEvents exit");
        }

        private void ProcessDMEvent(DeviceManagerEventArgs e)
        {
            Handle_DeviceManagerEvent(e);
        }

        private void ProcessDeferredDMEvent(Object e)
        {
            _log.LogDebug("ProcessDeferredDMEvent");
            if (_kickme == null)
            {
                _log.LogDebug("ProcessDeferredDMEvent timer already disposed, just returning");
                return;
            }
            if (UIPManager.InvokeRequired())
                UIPManager.InvokeControl.BeginInvoke(mDMDoneDelegate, e);
            else
                ProcessDMEventIfDone((DeviceManagerEventArgs)e);
        }

        private void ProcessDMEventIfDone(DeviceManagerEventArgs e)
        {
            _log.LogDebug("ProcessDMEventIfDone");
            if (mDevicesToHC == null)
            {
                _log.LogDebug("ProcessDMEventIfDone no devices to check, likely stray timer call after we're finished, just returning");
                return;
            }
            if (mNextDeviceToEnable >= mDevicesToHC.Length)
            {
                _log.LogDebug("ProcessDMEventIfDone we have already processed events for all devices, now going to process {0}, which should be InitEnd", e.EventType);
                if (_kickme != null)
                {
                    _kickme.Dispose();
                    _kickme = null;
                }
                Handle_DeviceManagerEvent(e);
                mReceivedEvent = null;
                mReceivedEndEvent = null;
                mDevicesToHC = null;
                mUnexpectedDevicesSendingEvents = null;
            }
            else
            {
                if (_kickme == null)
                    _log.LogWarn("ProcessDMEventIfDone: Only processed {0} of {1} expected devices.", mNextDeviceToEnable, mDevicesToHC.Length);
                
                //Check if we should process the unexpected devices, becuase they may be blocking InitEnd
                bool processedUnexpectedDevices = false;
                if (mUnexpectedDevicesSendingEvents.Count > 0)
                {
                    if (_kickme == null)
                        _log.LogWarn("ProcessDMEventIfDone: But we've heard from {0} unexpected devices.", mUnexpectedDevicesSendingEvents.Count);
                    int numNotReceived = 0;
                    //However unlikely, any proberbility that we had not received InitEnd event from the device, but it had sent something unexpected?
                    for (int i = 0; i < mDevicesToHC.Length; i++)
                    {
                        if (mReceivedEndEvent[mDevicesToHC[i]])
                            numNotReceived++;
                    }
                    if (numNotReceived + mUnexpectedDevicesSendingEvents.Count >= mDevicesToHC.Length)
                    {
                        //I don't like messing with these variables, but it should work. Because they end up in ProcessEvents() because we call mHCEventDelegate below,
                        //and it checks if this one is lower, we assign it the value of the last one. (I'm not sure that sorting object names is necessary by the way.)
                        //Some of the unexpected deviceManagers may not have sent the end event, however at this time it is ok to just process the events which we received.
                        for (int i = mDevicesToHC.Length - 1; i >= mNextDeviceToEnable; i--)
                        {
                           string devId = mDevicesToHC[i];
                           if (!mReceivedEndEvent[devId])
                           {
                               mReceivedEvent[devId] = new Queue<DeviceManagerEventArgs>();
                               mReceivedEndEvent[devId] = true;
                           }
                        }
                        UIPManager.InvokeControl.BeginInvoke(mHCEventDelegate);
                        processedUnexpectedDevices = true;
                    }
                }

                if ((!processedUnexpectedDevices) && (mReceivedEndEvent[mDevicesToHC[mNextDeviceToEnable]]))
                {
                    UIPManager.InvokeControl.BeginInvoke(mHCEventDelegate);
                }
                if (_kickme == null)
                    _kickme = new Timer(ProcessDeferredDMEvent, e, 1000, 1000);
            }
            _log.LogDebug("ProcessDMEventIfDone exit");
        }

        private void Handle_DeviceManagerEvent(DeviceManagerEventArgs e)
        {
			DeviceInitEventArgs dvcInitEventArgs = null;
				
			bool SuppressErrorWindow = false;

			_log.LogDebug("Handle_DeviceManagerEvent {0}",e.EventType);
			
			// Allow any presetting of enablers before adding the device
			// a generic way to preselect enablers (mirror, network,...),
			// though the specific way of controlling RBM components is accomodated in PostInit_Hook() above.
			this.PreDeviceManagerEvent_Hook(e);

			string enablerName = devHelper.GetDeviceEnabler(e.DeviceName);

			switch (e.EventType)
			{
				case DeviceManagerEventArgs.DeviceManagerEventType.InitStart:
					if (_deviceInitHandler != null)
					{
						dvcInitEventArgs = new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitProcessingStarted);
						dvcInitEventArgs.DeviceInitStatus = "Common.Checking";
						_deviceInitHandler(this,dvcInitEventArgs);				
					}
					break;
				case DeviceManagerEventArgs.DeviceManagerEventType.DeviceStart:
					if (_deviceInitHandler != null && !ExcludeDevice(e.DeviceName))
					{
						dvcInitEventArgs = new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitStarted);
						dvcInitEventArgs.DeviceNameText = e.DeviceName;
						dvcInitEventArgs.DeviceInitStatus = "Common.Checking";

						if (EnablerManager.IsDeviceEnabled(enablerName) || devHelper.GetDeviceMultiStatus(e.DeviceName))
						{
							dvcInitEventArgs.ShowDevice = true;
						}
						else
						{
							dvcInitEventArgs.ShowDevice = false;
						}
						_deviceInitHandler(this,dvcInitEventArgs);						
					}
					break;
				case DeviceManagerEventArgs.DeviceManagerEventType.DeviceInfo:
					if (!ExcludeDevice(e.DeviceName))
					{
						AddDeviceData(e.DeviceName, e.DeviceInfo);
					}
					break;
				case DeviceManagerEventArgs.DeviceManagerEventType.DeviceStatus:
					bool isSharedCaptureDevice = false;
					if (_deviceInitHandler != null && !ExcludeDevice(e.DeviceName))
					{
						string localSharedDeviceName = devHelper.GetSharedDeviceNameForDevice(e.DeviceName);
				
						// APEX Pro Satellite check: perform special medium check for cards in the thermal printers
						// so that they can be selected for the correct satellite based upon the slot id
						if (MultiheadHelper.MultiheadHelper.IsSatellite)
						{
							if (e.StatusCode != DeviceStatusCode.Failed)
							{
								bool thermal = EnablerManager.IsEnablerInCategory(enablerName, EnablerManager.EnablerCategory.AnyThermalPrinter);
								if (thermal)
								{
									int slotWhereFulfilled = DestinationMgr.Mgr.GetFulfilledLocation(EnablerManager.GetDestinationByEnabler(enablerName), 1);
									if (0 < slotWhereFulfilled && slotWhereFulfilled != ((int)MultiheadHelper.MultiheadHelper.SlotNumber))
									{
										e.StatusCode = DeviceStatusCode.Error;
										if (RetailPlatform.Config.UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED"))
											e.ErrorID = "12-9998";
										else
											e.ErrorID = "12-9999";
										SuppressErrorWindow = true;
									}
								}
							}
						}
				
						if (e.DeviceName == "PRINTSCANNERDEVICE")
						{
							if (MultiheadHelper.MultiheadHelper.IsSatellite&& 
                            !MultiHeadSettingHelper.Instance.GetUseLocalScanner())
							{
								isSharedCaptureDevice = true;
							}
						}
						else if (EnablerManager.IsEnablerInCategory(enablerName, EnablerManager.EnablerCategory.AnyBatchScanner))
						{
							if (MultiheadHelper.MultiheadHelper.IsSatellite  && 
							    !MultiHeadSettingHelper.Instance.GetUseLocalRapidScanner())
							{
								isSharedCaptureDevice = true;
							}
						}
				
						dvcInitEventArgs = new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitComplete);
						dvcInitEventArgs.DeviceNameText = e.DeviceName;
						dvcInitEventArgs.ShowDevice = true;
						dvcInitEventArgs.ShowHelp = false;
						if (e.StatusCode == DeviceStatusCode.Passed
							|| SuppressErrorWindow)
						{
							if (!SuppressErrorWindow)
								dvcInitEventArgs.DeviceInitStatus = "Common.Found";
							else
								dvcInitEventArgs.DeviceInitStatus = "Common.Error";

							string [] localSharedDeviceNames = devHelper.GetAllSharedDeviceNamesForDevice(e.DeviceName);
							if ((null != localSharedDeviceNames) && (localSharedDeviceNames.Length > 0))
							{
								for(int i = 0; i < localSharedDeviceNames.Length; i++)
								{
									if (localSharedDeviceNames[i].Length > 0)
									{
										IDevice curDevice = DeviceManager.Instance.GetDevice(e.DeviceName);
										var device = curDevice as ISharedCaptureDevice2;
										if ((null != device) && (curDevice is IScannerClientDevice))
										{
											_log.LogWarn("Instance_DeviceManagerEvent - updating the scanner IsLocal status.");
											_sharedDeviceTable[localSharedDeviceNames[i]].IsLocal = device.IsScannerLocal;
										} 
										else 
										{
											// If we are a standalone, this code will make it so that everything will be in mediahome and reports home
											// throughout the lif ecycle of the UP process. We can safely do this because there really isn't
											// any scenarios where one kiosk can go from standalone to satellite without a complete restart of
											// the application and or ANOTHER health check (in which case it will be detected ANOTHER time and
											// re-assigned to be non-local the next time.
											//							
											// if we aren't in DPS (not local) then we don't need to do any more checks.. because
											// there are no other multihead modes that don't know if a device is in-slot or not
											// by now.
											bool IsLocal = _sharedDeviceTable[localSharedDeviceNames[i]].IsLocal; // already known to be a DPS at this point
											if (!IsLocal)
											{
												bool isLocal = true;
												try 
												{
													if (null != device)
														isLocal = device.IsScannerLocal;
												} 
												catch (Exception exDetect)
												{
													_log.LogErr("Exception trying to determine if scanner is really local.\n{0}", exDetect);
												}
												if (isLocal)
												{
													_log.LogWarn("Instance_DeviceManagerEvent - updating the IsLocal status for {0}.", localSharedDeviceNames[i]);
													_sharedDeviceTable[localSharedDeviceNames[i]].IsLocal = true;
												}
											}
										}
									}
								}
							}

							if (!SuppressErrorWindow)
							{
								if (enablerName != null && enablerName.Length > 0 && !EnablerManager.IsDeviceEnabled(enablerName))
								{
									dvcInitEventArgs.ShowDevice = EnableDevice(enablerName, e.DeviceName);
								}

								if (dvcInitEventArgs.ShowDevice && IsMultiStatusOrPrinter(enablerName))
								{
									// multi status device or printer found - store state
									// to see the device in the HealthCheck status window
									// if cannot be enabled or device currently taken off-line
									devHelper.SetDeviceMultiStatus(e.DeviceName, true);
								}								
							}
						}
						else if (e.StatusCode == DeviceStatusCode.Error)
						{
							// All other status' (Error right now) will show up as NOT FOUND in the 
							// healthcheck screen for the user. All logging about the errors happened
							// in the device manager layer.
							dvcInitEventArgs.DeviceInitStatus = "Common.Error";
						}
						else if (e.StatusCode == DeviceStatusCode.ErrorMemoryError)
						{
							dvcInitEventArgs.DeviceInitStatus = "Common.NotFound";
						}
						else if (e.StatusCode == DeviceStatusCode.Failed)
						{
							dvcInitEventArgs.DeviceInitStatus = "Common.NotFound";

							if (enablerName != null && enablerName.Length > 0)
							{
								if (!EnablerManager.IsDeviceEnabled(enablerName))
								{
									// if the enabler is not enabled don't show ERROR for the device
									dvcInitEventArgs.ShowDevice = false;
								}
								else if (ControllerComponentDetection.SuppressionList.Contains(
									localSharedDeviceName) == true)
								{
									dvcInitEventArgs.ShowHelp = false;
									dvcInitEventArgs.TakenOfflineByOperator = true;
									if (!mDestinationsToContinueToSuppress.Contains(localSharedDeviceName))
									    mDestinationsToContinueToSuppress.Add(localSharedDeviceName);
									
									if (dvcInitEventArgs.ShowDevice && IsMultiStatus(enablerName) && !devHelper.GetDeviceMultiStatus(e.DeviceName))
									{
										//no printer or duplexer found - don't show anything
										e.ErrorID = string.Empty;
										dvcInitEventArgs.ShowDevice = false;
									}									
								}
								else if (e.DeviceName.Equals("PRINTSCANNERDEVICE"))
								{
									// Little trick to suppress the error screen and populate help...
									e.ErrorID = "0";
								}
								else if (IsMultiStatusOrPrinter(enablerName))
								{
									// APEX Pro Satellite check: Do not show help for thermals which
									// are not configured to fulfill out our thermal destinations
									if (MultiheadHelper.MultiheadHelper.IsSatellite)
									{
										int slotWhereFulfilled = DestinationMgr.Mgr.GetFulfilledLocation(
											EnablerManager.GetDestinationByEnabler(enablerName), 1);
										if (0 != slotWhereFulfilled && 
											slotWhereFulfilled!= ((int)MultiheadHelper.MultiheadHelper.SlotNumber))
										{
											dvcInitEventArgs.ShowDevice = false;
										}
									}							

									// the PrintQThermal works differently than APEX Pro in that the thermals are 
									// connected to both the multistatus object and the printer object (since 
									// there is no printer driver that indicates paper low for dye sub.)
									if (dvcInitEventArgs.ShowDevice)
									{
										// error or missing printer or duplexer found - show help
										// for print_c2 and fdr use FAIL status
										e.ErrorID = "12-79";	//GENERIC IDDS help message
										if (IsMultiStatus(enablerName) && !devHelper.GetDeviceMultiStatus(e.DeviceName))
										{
											//no printer or duplexer found - don't show anything
											e.ErrorID = string.Empty;
											dvcInitEventArgs.ShowDevice = false;
										}
									}									
								}
								else
								{
									// 'Force' the IDDs to At(0,0) alignment for POS and others
									// that don't want to standardize on a help screen.
									// i.e. if the Print Scanner Device is not on but it is NOT
									// in the current HC skin, then it simply won't use our Popup Help Window.
									e.ErrorID = string.Empty;
								}
							}
						}

						if (!isSharedCaptureDevice)
						{
							// We've got help here to display for a novice operator.
							if (dvcInitEventArgs.ShowDevice)
							{
								if (e.StatusCode == DeviceStatusCode.Error || e.StatusCode == DeviceStatusCode.Failed)
								{
									// pop the help window
									int ec = NO_ERROR; 
									if ((ec = GetPopupHelpCode(e.DeviceName, e.ErrorID)) != NO_ERROR)
									{
										dvcInitEventArgs.ShowHelp = true;
										dvcInitEventArgs.ErrorCode = ec;
									}
								}
							}
						}
						else
						{
							// we want to 'lie' to the current IDD step so that it will
							// be in the UI to display help in the next step
							_log.LogInfo("DEBUG: e.ErrorID="+e.ErrorID+" e.StatusCode="+(int)e.StatusCode);
							dvcInitEventArgs.DeviceInitStatus = string.Empty;
							dvcInitEventArgs.ErrorCode = (int)e.StatusCode;
							e.StatusCode = DeviceStatusCode.Passed;
							e.ErrorID = string.Empty;
						}

						ShowingHelp = dvcInitEventArgs.ShowHelp;
						_deviceInitHandler(this,dvcInitEventArgs);			
						while (ShowingHelp)
							System.Threading.Thread.Sleep(200);
					} 
					break;
				case DeviceManagerEventArgs.DeviceManagerEventType.InitEnd:
					// Allow device manager specific post initialization
					this.PostInitEnd_Hook();
                    //Remove all non Color Correction things from suppression list
                    List<string> destinationsToStopSuppressing = new List<string>();
                    foreach (string suppressedDestination in ControllerComponentDetection.SuppressionList)
                    {
                        if(!mDestinationsToContinueToSuppress.Contains(suppressedDestination))
                        {
                            destinationsToStopSuppressing.Add(suppressedDestination);
                        }
                    }
                    foreach (string suppressedDestination in destinationsToStopSuppressing)
                    {
                        ControllerComponentDetection.SuppressionList.Remove(suppressedDestination);
                    }
                    DeviceMonitor.Instance.Reset();
                    ((IDeviceManagerUSB)DeviceManager.Instance2).UpdateUSBBaseline();
                    DeviceMonitor.Instance.StartMonitoring();
                    DeviceMonitor.Instance.Reset();

					if (_deviceInitHandler != null)
					{
						dvcInitEventArgs = new DeviceInitEventArgs(DeviceInitEventArgs.DeviceInitEventType.DeviceInitProcessingComplete);
						_deviceInitHandler(this,dvcInitEventArgs);
					}
					DeviceManager.Instance.DeviceManagerEvent -= new DeviceManagerEventHandler(Instance_DeviceManagerEvent);

					deviceData.Clear();
					break;
				default:
					break;
			}
            _log.LogDebug("Handle_DeviceManagerEvent exit");
       }

		private delegate void InvokeDelegate();
		private delegate void ArgInvokeDelegate(DeviceManagerEventArgs e);

		public class DeviceData
		{
			private string _devName;
			private ArrayList _devInfo;

			public DeviceData(string dev, string info)
			{
				_devName = dev;
				_devInfo = new ArrayList();
				_devInfo.Add(info);
			}

			public string devName
			{
				get
				{
					return _devName;
				}
			}

			public ArrayList devInfo
			{
				get
				{
					return _devInfo;
				}
			}
		}

		private void AddDeviceData(string devName, string data)
		{
			DeviceData devData;
			for (int i = 0; i < deviceData.Count; i++)
			{
				devData = (DeviceData)deviceData[i];
				if (devData.devName.Equals(devName))
				{
					for (int j = 0; j < devData.devInfo.Count; j++)
					{
						string temp = (string)devData.devInfo[j];
						if (temp.Equals(data))
						{
							return;
						}
					}
					devData.devInfo.Add(data);
					return;
				}
			}
			devData = new DeviceData(devName, data);
			deviceData.Add(devData);
		}
		
		private string GetSpecificDeviceName(string dev)
		{
			_log.LogWarn("GetSpecificDeviceName called for device " + dev);
			if (dev.Equals("PRINTSCANNERDEVICE"))
			{
				string modelName = null;
				if ((modelName = devHelper.GetScannerType()) != null)
				{
					return dev + "_" + modelName;
				}
			}
			
			return dev;
		}

		private int GetPopupHelpCode(string devName, string ec)
		{
			int errorCode = NO_ERROR;
			if (null == ec)
				return errorCode;
			try 
			{
				if (null != ec && ec.Length > 0 && ec.IndexOf('-') > 0)
				{
					String strMError = ec.Substring(ec.IndexOf("-") + 1);
					errorCode = Convert.ToInt32(strMError);
				}
				else
				{
					errorCode = Convert.ToInt32(ec);
				}
			} 
			catch (Exception e)
			{
				errorCode = NO_ERROR;
				_log.LogWarn("Exception getting help code for device " + devName + " :(" + ec + ") Returning no help.:" + e.ToString());
			}

			return errorCode;
		}

		/// <summary>
		/// This event handler catches the health check events pertaining to RBM.  
		/// </summary>
		public void eventFilterRBM(object sender, DeviceInitEventArgs e)
		{
			switch (e.EventType)
			{
				case DeviceInitEventArgs.DeviceInitEventType.DeviceInitComplete:
					if (e.ShowDevice)
					{
						string deviceName = e.DeviceNameText;
						string deviceInitStatusKey = e.DeviceInitStatus;
						string deviceInitInfo = e.DeviceInitInfo;
						string[] deviceDataTemp = GetDeviceData(deviceName);
						if (deviceDataTemp != null && deviceDataTemp.Length > 0)
						{
							for (int i = 0; i < deviceDataTemp.Length; i++)
							{
								deviceInitInfo = deviceInitInfo + deviceDataTemp[i] + (i<deviceDataTemp.Length-1?" ":"");
							}
						}

						int errorCode = e.ErrorCode;
						string rbmStateCode = RBMHelper.HCStateCode(deviceName, "Common.NotFound");
						string statusCodeString = "Not Found";

						if (deviceInitStatusKey.Equals(@"Common.Checking") || deviceInitStatusKey.Equals(""))
						{
							rbmStateCode = RBMHelper.HCStateCode(deviceName, "Common.Checking");
							statusCodeString = "Checking";
							if (deviceInitStatusKey.Equals(""))
							{
								if (devHelper.AnyDeviceInDeviceSets(new List<string>(){deviceName}, "PrintScannerSet,DocScannerSet")
								    && MultiheadHelper.MultiheadHelper.IsSatellite  && !MultiHeadSettingHelper.Instance.GetUseLocalScanner())
								{
									rbmStateCode = RBMHelper.HCStateCode(deviceName, "Common.Remote");
									statusCodeString = "Remote Scanner ";
									var deviceErrorCode = DeviceStatusCode.ErrorMemoryError;
									try 
									{
										deviceErrorCode = (DeviceStatusCode)errorCode;
									} 
									catch (Exception)
									{
										// error code is most likely from free-text in eware using individual lib language
										// which is rare but does happen
									}
									statusCodeString += deviceErrorCode.ToString();
								}
							}
						}					
						else if (deviceInitStatusKey.Equals(@"Common.Error"))
						{
							rbmStateCode = RBMHelper.HCStateCode(deviceName, deviceInitStatusKey);
							statusCodeString = "Error";
						}
						else if (deviceInitStatusKey.Equals(@"Common.Found"))
						{
							rbmStateCode = RBMHelper.HCStateCode(deviceName, deviceInitStatusKey);
							statusCodeString = "Device Found";
						}

						string ec = "";
						if (errorCode != 0)
						{
							ec = errorCode.ToString();
						}

						//Don't write the message for the problems due to not placing ICC profile in the destination
						if (!deviceInitStatusKey.Equals(@"Common.Error"))
						{
							string rbmDeviceName = this._rbmHelper.GetRBMDeviceName(deviceName);
							if (rbmDeviceName.Equals(CMSLockAgentHelper.CMSCOMPONENTNAME))
							{
								new CMSLockAgentHelper().ResendCurrentCMSState();
							}
							else if (e.TakenOfflineByOperator)
							{
								_rbmHelper.AddHealthCheckComponentOverride(deviceName);
							}
							else
							{
								_rbmHelper.AddHealthCheckComponent(deviceName, 
									rbmStateCode, statusCodeString, deviceInitInfo, ec);
							}
						}
					}
					break;
				case DeviceInitEventArgs.DeviceInitEventType.DeviceInitProcessingComplete:						
					this._rbmHelper.endHealthCheck();
					DeviceInitEvent -= new DeviceInitEventHandler(eventFilterRBM);
					break;
				default:
					break;
			}
		}

		#region Host Name functions

		/// <summary>
		/// return the computer name for the host (with the mode appended to the end, if any)
		/// to help the operator better understand the state of the host machine.
		/// </summary>
		public string ComputerName
		{
			get
			{
				string suffix = string.Empty;

				if (MultiheadHelper.MultiheadHelper.IsSatellite)
				{
					suffix = MediaSupport.Instance.GetTextStringSubst("FormHealthChecks.NameSuffix.Satellite",
						new string[] {MultiheadHelper.MultiheadHelper.SlotNumber.ToString()} );
				}
				else if (MultiheadHelper.MultiheadHelper.IsHost)
				{
					suffix = MediaSupport.Instance.GetTextString("FormHealthChecks.NameSuffix.Host");
				}
				
				return string.Format("{0} {1}",Velneto.RetailPlatform.Network.SystemNameHelper.Name,suffix);
			}
		}
		#endregion

        private void ResetDevices()
        {
            Reset_UninstallEnables();
            Reset_DeviceStatusFiles();
            Reset_RBMRemoveComponents();
            Reset_RemoveDevices();            
            ((IDeviceManagerUSB)DeviceManager.Instance2).EraseUSBBaseline();
        }

        private void Reset_UninstallEnables()
        {
            try
            {
                String[] enablers = EnablerManager.GetEnablerNamesInCategory(EnablerManager.EnablerCategory.Reset_UninstallEnablers);
                foreach (String enablerName in enablers)
                {
                    if (EnablerManager.IsDeviceEnabled(enablerName))
                    {
					    XmlDocument errorDoc = null;
					    _log.LogInfo("Health Check Reset: Forget about: {0}", enablerName);
                        EnablerManager.Uninstall(enablerName, ref errorDoc);
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("ERROR Reset_UninstallEnablers: {0}", e.ToString());
            }
        }
		
		private void Reset_DeviceStatusFiles()
		{
			try
			{
				String[] hardwareCategories = EnablerManager.GetEnablerNamesInCategory(EnablerManager.EnablerCategory.Reset_Map_DeviceLists);
				if (hardwareCategories.Length > 0)
				{
					//Clear each hardware Category seperately.
					for (int j = 0; j < hardwareCategories.Length; j++)
					{
						String[] devices = EnablerManager.GetEnablerNamesInCategory(hardwareCategories[j]);
						foreach (String deviceName in devices)
						{
							devHelper.SetDeviceMultiStatus(deviceName, false);
						}
					}
				}
			}
			catch (Exception e)
			{
				_log.LogErr("ERROR ResetDeviceStatusFiles: {0}", e.ToString());
			}
		}

		private void Reset_RBMRemoveComponents()
		{
			try
			{
                String[] enablerRBMCategories = EnablerManager.GetEnablerNamesInCategory(EnablerManager.EnablerCategory.Reset_RBM_Components);
                if (enablerRBMCategories.Length > 0)
                {
                    for (int i = 0; i < enablerRBMCategories.Length; i++)
                    {
                        String[] devices = null;
                        try
                        {
                            devices = EnablerManager.GetEnablerNamesInCategory(enablerRBMCategories[i]);
                        }
                        catch { }
                        if (null == devices)
                        {
                            this.RBMRemoveComponent(enablerRBMCategories[i]);
                            continue;
                        }
                        if (0 == devices.Length)
                            continue;

                        foreach (String deviceName in devices)
                        {
                            this.RBMRemoveComponent(deviceName);
                        }
                    }
                }
			}
			catch (Exception e)
			{
				_log.LogErr("ERROR ResetRBMDeviceList: {0}", e.ToString());
			}
		}

        private void Reset_RemoveDevices()
        {
            String[] allDeviceNames = null;
            try
            {
                allDeviceNames = DeviceManager.Instance.DeviceNames;
            }
            catch (Exception e1)
            {
                _log.LogErr("Reset_RemoveDevices - exception getting the device names.{0}{1}", Environment.NewLine, e1);
            }
            if (null != allDeviceNames)
            {
                IDevice device;
                foreach (String deviceName in allDeviceNames)
                {
                    try
                    {
                        device = DeviceManager.Instance.GetDevice(deviceName);
                        if (device is IDevice2)
                        {
                            ((IDevice2)device).RemoveDevice();
                        }
                    }
                    catch (Exception e2)
                    {
                        _log.LogErr("Reset_RemoveDevices - exception using the IDevice '{0}'.{1}{2}", deviceName, Environment.NewLine, e2);
                    }
                }
            }
        }
        
        private void RBMRemoveComponent(String device)
		{
			try
			{
				RBMHelper.removeComponent(device);
				System.Threading.Thread.Sleep(50);
			}
			catch (Exception e)
			{
				_log.LogErr("ERROR RBMRemoveComponent: {0}", e.ToString());
			}
		}

		private bool IsMultiStatusOrPrinter(string enablerName)
		{
			bool result = false;
			if (! String.IsNullOrEmpty(enablerName))
			{
				if (EnablerManager.IsEnablerInCategory(enablerName, EnablerManager.EnablerCategory.AnyThermalPrinter) ||
					EnablerManager.IsEnablerInCategory(enablerName, EnablerManager.EnablerCategory.SupportsDeviceMultiStatus) ||
                    EnablerManager.IsEnablerInCategory(enablerName, EnablerManager.EnablerCategory.AnyLocalDuplexPrinter))
				{
					result = true;
				}
			}
			return result;
		}

		private bool IsMultiStatus(string enablerName)
		{
			bool result = false;
			if (! String.IsNullOrEmpty(enablerName))
			{
				if (EnablerManager.IsEnablerInCategory(
					enablerName, EnablerManager.EnablerCategory.SupportsDeviceMultiStatus))
				{
					result = true;
				}
			}
			return result;
		}

        private bool ConfigureLargeVolumePrinters()
        {
            if (!MultiheadHelper.MultiheadHelper.IsDPS)
            {
                return false;
            }

            // Search for large-volume printer capable drops. The answers are cached in the DBC after the first
            // invocation, so this is an inexpensive operation as no file IO is involved.
            String[] ppacs = new String[] {"PPAC1",
                                           "PPAC2",
                                           "PPAC3",
                                           "PPAC4"};
			try
			{
                //acquire the HOP object
                if (_hop == null)
                    _hop = (EPXHOPMANAGERLib.IEpxHopErrorHandler)PermanentServices.PermanentServices.GetService("EpxHOPMgr");

			    if (_hop==null)
			    {
                    return false;
			    }

                //acquire the printer objects present in HOP object
                EPXHOPMANAGERLib.IEpxPrintObjAttrs hopPrinterAttributes = _hop as EPXHOPMANAGERLib.IEpxPrintObjAttrs;
                Object printerNames = hopPrinterAttributes.GetPPDescriptions();
                if (printerNames == null)
                {
                    return false;
                }

                //list the big printers
                List<String> largeVolumePrinters = new List<string>();
                foreach (String ppacName in ppacs) {
                    IDevice device = null;
                    try {device = DeviceManager.Instance.GetDevice(ppacName);} catch (Exception){continue;}
                    if ((device != null) && device.DeviceHealthy)
                    {
                        PPACDevice.IPPACDeviceInterface ppac 
                            = (PPACDevice.IPPACDeviceInterface)DeviceManager.Instance.GetDevice(ppacName);
                        if ((ppac != null) && ppac.IsSorterPresent)
                        {
                            largeVolumePrinters.Add(ppac.PhysicalPrinterName);
                        }
                    }
                }

                //inform the HOP object which printers are large-volume capable
                foreach (String printer in (System.Array)printerNames)
                {
                    if (largeVolumePrinters.Contains(printer))
                    {
                        EPXHOPMANAGERLib.IEpxPrintObjAttrs2 hopPrinterAttributes2 
                            = (hopPrinterAttributes as EPXHOPMANAGERLib.IEpxPrintObjAttrs2);
                        hopPrinterAttributes2.SetPPLargeVolume(printer, true);
                    }
                    else
                    {
                        EPXHOPMANAGERLib.IEpxPrintObjAttrs2 hopPrinterAttributes2 
                            = (hopPrinterAttributes as EPXHOPMANAGERLib.IEpxPrintObjAttrs2);
                        hopPrinterAttributes2.SetPPLargeVolume(printer, false);
                    }
                }
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while determining if there are any large volume printers. {0}", e.ToString());
			}
            return true;
        }
	}
}
