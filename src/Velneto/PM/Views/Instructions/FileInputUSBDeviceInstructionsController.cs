/*
 * Extends the file-input instructions screen so files can come from either a USB drive or a PTP
 * device. On entry it looks up the USB device named by the task session's "current-capture-device"
 * entry and the fixed "PTPDEVICE", then turns on auto-configuration for the USB one. HandleAction
 * checks both devices and then reports why the USB medium is unusable, proceeds with the USB
 * drive, or switches the session to the PTP device. ActionNavigateValue uses flags set in the PTP
 * branch to pick the next view.
 */
using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Instructions
{
	public class FileInputUSBDeviceInstructionsController : FileInputDeviceInstructionsController
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		private Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice _usbInputDevice = null;
		private Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice _ptpInputDevice = null;
		/// <summary>
		/// Set only in the PTP branch of HandleAction and read by ActionNavigateValue.
		/// </summary>
		private bool _wifiHealthy = false;
		/// <summary>
		/// True when the PTP device name contains "Apple", which switches navigation to the
		/// Apple-specific values.
		/// </summary>
		private bool _apple = false;

		public FileInputUSBDeviceInstructionsController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FileInputUSBDeviceInstructionsController");
		}

		public override void EnteringForm()
		{
			// Any lookup or cast failure is only logged, and base.EnteringForm still runs. A
			// device field that was not reached keeps its earlier value, which may be null.
			try
			{
				Velneto.PM.Common.Session.ISession _session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
				System.Collections.Hashtable _business = (System.Collections.Hashtable)_session.GetBusinessObject("session-state");
				string sCaptureDevice = _business["current-capture-device"].ToString();
				_usbInputDevice = (Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(sCaptureDevice);
				_ptpInputDevice = (Velneto.RetailPlatform.FileCaptureDevice.IThumbDriveCaptureDevice)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("PTPDEVICE");
				EnableAutoConfigure();
			}
			catch (Exception e)
			{
				_logger.LogErr("Exception caught trying to get USB or PTP input device" + e.Message);
			}
			base.EnteringForm();
		}

		public override void NavigateToNextView()
		{
			DisableAutoConfigure();
			base.NavigateToNextView();
		}

		public override void HandleAction()
		{
			// Both devices must be present. If either is null, the no-drive message is shown even
			// when the other could be used.
			if (_usbInputDevice == null || _ptpInputDevice == null)
			{
				SendMediaNotAvailable(NoFlashDriveDBKey);
				return;
			}
			Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode _usbInputDeviceCode =
				_usbInputDevice.IsDeviceAvailable(false);
			Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode _ptpInputDeviceCode =
				_ptpInputDevice.IsDeviceAvailable(false);

			if (_usbInputDeviceCode ==
				Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.NoDrive &&
				_ptpInputDeviceCode ==
				Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.NoDrive)
			{
				// A second check, passing true, runs only when both quick checks report NoDrive.
				// It is bracketed by the wait begin and end notifications.
				SendWaitForMediaAvailableBegin();

				_usbInputDeviceCode =				_usbInputDevice.IsDeviceAvailable(true);
				_ptpInputDeviceCode =				_ptpInputDevice.IsDeviceAvailable(true);

				SendWaitForMediaAvailableEnd();
			}

			//the code is knowningly encapsulating the media availability code throughout the controller logic, although a little heavy, it keeps the state simple when it need to
			if (_ptpInputDeviceCode == 
				Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.NoDrive)
			{
				// With no PTP device, the USB code alone decides. Unknown or any unlisted code
				// shows no message and does not navigate, so the user stays on this screen.
				switch (_usbInputDeviceCode)
				{
					case Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.NoDrive:
						SendMediaNotAvailable(NoFlashDriveDBKey);
						break;

					case Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.InvalidFileSystem:
						SendMediaNotAvailable("FormFileInputDeviceInstructions.NonUsbMassStorageDevice");
						break;

					case Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.NotNTFS:
						SendMediaNotAvailable("FormFileInputDeviceInstructions.UsbMassStorageNTFS");
						break;

					// Auto-configuration is turned off before base.HandleAction because this path
					// leaves the screen.
					case Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.Available:
						//proceed
						DisableAutoConfigure();
						base.HandleAction();
						break;

					case Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.Unknown:
					default:
						//cant proceed
						break;
				}
			}
			else if (_ptpInputDeviceCode == 
				Velneto.RetailPlatform.FileCaptureDevice.ThumbDriveAvailabilityCode.Available)
			{
				Velneto.PM.Common.Session.ISession _session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(this.State.TaskId);
				System.Collections.Hashtable _business = (System.Collections.Hashtable)_session.GetBusinessObject("session-state");
				
				// update the session to point to the PTP device
				_business["current-capture-device"] = "PTPDEVICE";

				// Reset on each PTP pass so an earlier result cannot carry over. A missing device
				// or an exception while reading it leaves the flag false.
				_wifiHealthy = false;
				try{
					Velneto.RetailPlatform.Device.IDevice wifi = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("IPR-WIFI");
					if(wifi != null){
						_wifiHealthy = wifi.DeviceHealthy;
					}
				}catch{}

				// The PTP device must also implement IPTPCaptureDevice, or this cast throws. A
				// null name leaves _apple false.
				string dname = ( (Velneto.RetailPlatform.FileCaptureDevice.IPTPCaptureDevice)_ptpInputDevice).PTPDeviceName;
				_apple = dname != null && dname.IndexOf("Apple") >= 0;

				base.HandleAction();
			}
		}

		/// <summary>The message shown when neither a USB stick nor a phone is found.</summary>
		protected virtual string NoFlashDriveDBKey {
			get { return "FormFileInputDeviceInstructions.NoFlashDrive"; }
		}

		protected override string ActionNavigateValue {
			get {
				// For example, an Apple device with unhealthy Wi-Fi yields "apple-no-wifi", while
				// healthy Wi-Fi yields "offerwifi". Any other case falls back to the base value.
				if(_apple){ //_apple set conditionally in method where decision is made to use PTP
					if(! _wifiHealthy){
						return "apple-no-wifi";
					}else{
						return "offerwifi";
					}
				}else{
					return base.ActionNavigateValue;
				}
			}
		}

		public override void HandlePrevious()
		{
			DisableAutoConfigure();
			base.HandlePrevious ();
		}

		public override bool HandleStartOver()
		{
			DisableAutoConfigure();
			return base.HandleStartOver ();
		}

		/// <summary>
		/// Like the previous and start-over handlers, this turns auto-configuration off before
		/// leaving.
		/// </summary>
		public override void HandleTimeout()
		{
			DisableAutoConfigure();
			base.HandleTimeout ();
		}

		private void EnableAutoConfigure()
		{
			// The null check covers an EnteringForm call that failed before the USB device was
			// assigned.
			if (_usbInputDevice != null)
			{
				_usbInputDevice.EnableAutoConfigure();
			}
		}

		private void DisableAutoConfigure()
		{
			if (_usbInputDevice != null)
			{
				_usbInputDevice.DisableAutoConfigure();
			}
		}
	}
}
