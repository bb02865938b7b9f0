using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.CommonForms;
using KPDevice = Velneto.RetailPlatform.Device;

namespace Velneto.PM.Views.Input
{
	public class ControllerCopyProgressChangeMedia : KioskFormController, IProgressController
	{
		#region MembersAndCtor

		private Velneto.RetailPlatform.Logging.LoggingHelper mLog;
		private readonly System.Collections.ArrayList mCollectionsToCopy = new System.Collections.ArrayList();

		private bool mRemovableMedia;

		private Common.Session.ISession _ssn;
		private MIKE _mike = null;
		private System.Collections.Hashtable _ss = null;
		public ControllerCopyProgressChangeMedia(Navigator navigator) : base(navigator)
		{
			mRemovableMedia = false;
			_ssn = Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
			_mike = _ssn.GetBusinessObject("mike") as MIKE;
			_ss = (System.Collections.Hashtable) _ssn.GetBusinessObject("session-state");

			mLog = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerCopyProgressChangeMedia");
		}

		#endregion MembersAndCtor

		#region Events
		/// 
		/// Progress handler for the form.
		/// 
		public event ProgressHandler OnProgress;

		/// 
		/// Progress failure handler for the form.
		/// 
		public event ProgressFailureHandler OnProgressFailure;

		/// 
		/// Progress restart handler for the form.
		/// 
		public event ProgressRestartHandler OnProgressRestart;
		#endregion Events

		#region IProgressController methods

		public bool ShowProgressBar()
		{
			return true;
		}

		/// 
		/// Bring up a form that displays a message as well as a progress bar,
		/// designed to be displayed near the beginning of a workflow and to
		/// encompass the processing.
		/// 
		public bool ShowMessage()
		{
			return true;
		}

		/// 
		/// Defaults to true.  In general, you want to allow failure to be displayed (it's not permanent),
		/// but if you're displaying some other screen, perhaps which would overlap the message with some
		/// other message, you may want to disable this.
		/// 
		public bool ShowFailure()
		{
			return true;
		}

		//-------------------------------------------------------------------------
		/// 
		/// Sets the default view settings for this Controller and screen.
		/// 
		/// Default settings.
		public void SetViewSettings(ViewSettings settings)
		{
			// we don't set any view settings.
		}

		/// 
		/// This context the controller will use to get a key when looking up a text string
		/// in the ProgressMessageTable.
		/// 
		public string ProgressContext
		{
			get
			{
				return "COPYPROGRESSCHANGEMEDIA"; 
			}
		}

		//-------------------------------------------------------------------------
		/// Starts a File Copy task to launch a thread to copy input sources.
		public void DoBegin()
		{
			try 
			{
                // check if the removable media is still there
                bool okToBeginTheOperation = true;
                
                Velneto.RetailPlatform.Device.IMediaDetectionDevice d = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("MEDIADETECTIONDEVICE") as Velneto.RetailPlatform.Device.IMediaDetectionDevice;
                if (d != null)
                {
                    okToBeginTheOperation = d.IsMediaExist();
                }

                if (okToBeginTheOperation)
                {
                    mLog.LogInfo("DoBegin: {0} collections", mCollectionsToCopy.Count);
                    _mike.OnCopyInputSourceFilesEvent += new CopyInputSourceFilesEventHandler(OnCopyInputSourceFilesEvent);

                    _mike.CopyInputSourceFiles(mCollectionsToCopy);
                }
                else
                {
                    DoEnd(false);
                }
			}
			catch( Exception e )
			{
				mLog.LogErr("Exception starting the copy process batchapp exception message = " + e.Message);
				ProgressFailureArgs failureargs = new ProgressFailureArgs(e.Message);
				OnProgressFailure(this, failureargs);
			}
		}

		/// 
		/// Thinks about what to do based on the fact that this PleaseWaiter has completed, and navigates to
		/// a new KioskState based upon that thinking.
		/// 
		/// True if the wait was aborted.
		public void DoEnd(bool bFailure)
		{
#region DeviceReInit
			bool bUseActiveDeviceReset = false;

			string current = _ss["current-capture-device"] as string;	// read only
			_ss["current-capture-device"] = ""; // delete
			
			if (current != null && current.Length > 0)
			{
				_ss["last-selected-capture-device"] = current;	// preserve
			}

			// This seems to fail to reset some devices. If this needs to change
			// please prove /other/ devices still function properly.
            bool isIPR = current == "IPR-WIFI";
			bool isWiFiAirPrint = !isIPR && current == "WIFI-AIRPRINT-IMG";
			bool isWifiSPElite	= !(isIPR || isWiFiAirPrint) && current == "WIFI-SPELITE-IMG";
			if(isIPR || isWiFiAirPrint || isWifiSPElite)
			{
				if (isIPR)
					Instructions.WifiWatchdog.StopWatching();

				var device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(current);

				var wifiDevice = device as KPDevice.IWifiDeviceBase;
				if ((wifiDevice != null) && wifiDevice.IsAccessPointUp)
				{
					bool bDidUI = false;

					System.Type type = null;
					object thePleaseWaitUI = null;

				    try
				    {
				        type = System.Type.GetType("Velneto.PM.CommonForms.PleaseWaitDialogXL, Velneto.PM.CommonFormsXL, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
				        if (type != null)
				            thePleaseWaitUI = System.Activator.CreateInstance(type);
				        else
				            mLog.LogErr("DoEnd GetType returned null for: {0}",
				                "Velneto.PM.CommonForms.PleaseWaitDialogXL, Velneto.PM.CommonFormsXL, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
				    }
				    catch (System.Exception ex)
				    {
				        mLog.LogErr("DoEnd Activator.CreateInstance: {0}", ex.ToString());
				    }

				    if (thePleaseWaitUI != null)
					{
						try
						{
							var SetLabelText = type.GetMethod("SetLabelText", new Type[] { typeof(String) });
							var Show = type.GetMethod("Show", new Type[0]);
							var BringToFront = type.GetMethod("BringToFront", new Type[0]);
							var Update = type.GetMethod("Update", new Type[0]);
							var Close = type.GetMethod("Close", new Type[0]);
							var Dispose = type.GetMethod("Dispose", new Type[0]);

							try
							{
								SetLabelText.Invoke(thePleaseWaitUI, new object[] { "Wifi.PleaseWaitShuttingDown" });
								Show.Invoke(thePleaseWaitUI, new object[] { });
								BringToFront.Invoke(thePleaseWaitUI, new object[] { });
								Update.Invoke(thePleaseWaitUI, new object[] { });

								DateTime save = DateTime.Now;

								device.ResetDevice();
								bDidUI = true;

								if (save.Ticks != 0)
								{
									double duration = DateTime.Now.Subtract(save).TotalMilliseconds;
									if ((duration < 2000) && (duration > 0))
									{
										int delay = (int)(2000 - duration);
										if (delay > 200)
											System.Threading.Thread.Sleep(delay);
									}
								}

								Close.Invoke(thePleaseWaitUI, new object[] { });
								Dispose.Invoke(thePleaseWaitUI, new object[] { });
							}
							catch (System.Exception e)
							{
								mLog.LogErr("DoEnd Invoke: {0}", e.Message);
							}
						}
						catch (System.Exception e1)
						{
							mLog.LogErr("DoEnd GetMethod: {0}", e1.Message);
						}
					}

					if (!bDidUI)
						device.ResetDevice();
				}
			}
#endregion DeviceReInit

			if (mRemovableMedia)
			{
				mRemovableMedia = false;

				var interestingUsermode = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting("UM_TETHERING_MOST_RECENT_IMAGES_ENABLED");
				var interestingUsermodeIsEnabled = interestingUsermode.IsEnabled("Modeless");


				if (!String.IsNullOrEmpty(current))
				{
					if ( current.StartsWith("IPR-") ||
						 (interestingUsermodeIsEnabled && (current.StartsWith( "PTPDEVICE" ) && !State.Contains("PTPChangeInput") ) ) )
					{
						if (State.Contains("PTPChangeInput"))
						{
							State.Remove("PTPChangeInput");
						}
						Navigate("continue");
						return;
					}
				}

				if (State.Contains("PTPChangeInput"))
				{
					State.Remove("PTPChangeInput");
				}
				// don't go to checkout - go all the way back to the header screen
				Navigate("CopyComplete");
			}
			else
			{
				Navigate("continue");
			}
		}

		/// 
		/// The governing method used in this form, which is called just before the view
		/// is made visible to the user.
		/// 
		/// 
		public Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
		{
			Microsoft.ApplicationBlocks.UIProcess.ViewChange bRval = ViewChange.Cancel;
			string currentdevicename = null;

			if (CheckDevice(out currentdevicename))
			{
				// Stop pre-caching.
				Preview.ActiveUpsellHelper.Instance.StopCaching();
				try 
				{
					mCollectionsToCopy.Clear();
					string[] collections = _mike.EnumInputSourceCollections();
					foreach( string collection in collections )
					{
						IInputSourceCollection isc = _mike.GetInputSourceCollection(collection);

						if (!String.IsNullOrEmpty(currentdevicename))
						{
							if (currentdevicename.Equals(isc.CaptureDeviceName) &&
							   _mike.NumberOfFilesToCopy(collection) > 0)
							{
								// this collection will be copied later
								mCollectionsToCopy.Add(collection);
							}
						}
					}
					if (mCollectionsToCopy.Count > 0)
					{
						bRval = ViewChange.Allow;
					}
				}
				catch( Exception e )
				{
					mLog.LogErr("Exception accessing the current input source collection batchapp exception message = " + e.Message);
				}
			}

			if (bRval == ViewChange.Cancel)
			{
				DoEnd(false);
			}

			// Caller must still call kiosk device to go to different state.
			return bRval; 
		}

		#endregion

		private void FireProgress(int percentDone)
		{
			if (OnProgress != null)
			{
				ProgressEventArgs eventargs = new ProgressEventArgs(percentDone);
				OnProgress(this, eventargs);
			}
		}

		private void FireClippedProgress(int percentDone)
		{
			FireProgress(Math.Min(percentDone, 99));
		}

		private bool CheckDevice( out string currentdevicename)
		{
			mRemovableMedia = false;
			currentdevicename = null;
			Velneto.RetailPlatform.Device.IDevice currentdevice = null;

			if (_ss.ContainsKey("current-capture-device") == true)
			{
				currentdevicename = (string)_ss["current-capture-device"];
			}
			else
			{
				return false;
			}

			// Get the current device to check if it has removable media
			if (currentdevicename != null && currentdevicename.Length > 0)
			{
				currentdevice = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(currentdevicename);
			}
			else
			{
				mLog.LogWarn("ControllerCopyProgressChangeMedia - no device name was provided by the session state entry");
				return false;
			}
			
			// Test for healthy device
			if (!currentdevice.DeviceHealthy)
			{
				mLog.LogWarn("ControllerCopyProgressChangeMedia found unhealthy device: {0}", currentdevicename);
				return false;
			}

			// Only file-based captures from the list of input devices should be possible
			if (!(currentdevice is Velneto.RetailPlatform.Device.IFileCaptureDevice))
			{
				mLog.LogWarn("ControllerCopyProgressChangeMedia using device that does not implement IFileCaptureDevice: {0}", currentdevicename);
				return false;
			}

			if (currentdevice is Velneto.RetailPlatform.Device.IRemovableMedia)
			{
				Velneto.RetailPlatform.Device.IRemovableMedia rd = (Velneto.RetailPlatform.Device.IRemovableMedia)currentdevice;
				if (rd.CheckForInputMedia() == false)
				{
					mLog.LogInfo("ControllerCopyProgressChangeMedia using empty removable media device: {0}", currentdevicename);
					return false;
				}
				else
				{
					mRemovableMedia = true;
				}
			}
			else
			{
				mLog.LogInfo("ControllerCopyProgressChangeMedia using a device that does not support removable media: {0}", currentdevicename);
				mRemovableMedia = false;	// just to make sure
				return false;
			}

			mLog.LogInfo("ControllerCopyProgressChangeMedia removable media device with media found: {0}", currentdevicename);
			return true;
		}

		private void OnCopyInputSourceFilesEvent(object sender, CopyInputSourceFilesEventArgs args)
		{
			switch(args.EventType)
			{
				case CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesBegin:
					mLog.LogInfo("OnCopyInputSourceFilesEvent received with CopyInputSourceFilesProgress argument.");
					FireClippedProgress(1);
					break;

				case CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesProgress:
					mLog.LogInfo("OnCopyInputSourceFilesEvent received with CopyInputSourceFilesProgress argument.");
					float percentDone = ((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 100;
					FireClippedProgress((int)percentDone);
					break;

				case CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesError:
					mLog.LogErr("OnCopyInputSourceFilesEvent received with CopyInputSourceFilesError argument.");
					// Add file name in error for copy
					ProgressFailureArgs failureargs = new ProgressFailureArgs("CopyFailed", args.FileNameInError);
					OnProgressFailure(this, failureargs);
					break;

				case CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete:
					mLog.LogInfo("OnCopyInputSourceFilesEvent: firing progress(100)");
					_mike.OnCopyInputSourceFilesEvent -= new CopyInputSourceFilesEventHandler(OnCopyInputSourceFilesEvent);
					// try to force 100% because we show 99% during progress 
					FireProgress(100);
					break;

				default:
					mLog.LogErr("OnCopyInputSourceFilesEvent received with UNKNOWN argument.");
					break;
			}
		}

		private bool IsWebApp
		{
			get
			{
				if (_ss.Contains("IsWebApp") == true && _ss["IsWebApp"].ToString().ToLower() == "true")
					return true;
				else
					return false;
			}
		}
	}
}
