using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

using Microsoft.Win32;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
	/// <summary>
	/// This class handles a FloppyDrive device.
	/// </summary>
	public class FloppyCaptureDevice : FileCaptureDevice, IRemovableMedia
	{
        private const int DriveType_Removeable = 2;

        private const string INPUT_MEDIA_TYPE = "MediaTypeKey";

		#region Windows API Definitions

		[DllImport("kernel32.dll")]
		static extern uint QueryDosDevice(
			string lpDeviceName, 
			IntPtr lpTargetPath, 
			uint ucchMax
			);
		#endregion

		#region Instance variables

		private string _inputMediaType;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructs a FloppyCaptureDevice object.
		/// </summary>
		public FloppyCaptureDevice() : base()
		{
			_validate = false;
		}
		#endregion

		/// <summary>
		/// OEMPlugin DoInit.
		/// </summary>
		/// <returns> Initialization result. </returns>
		protected override bool DoInitDevice()
		{
			if (!base.DoInitDevice())
			{
				return false;
			};

			GetDeviceInfo();
			
			LoadConfigurationData();
			
			foreach (string info in _deviceInfo)
			{
				// Log and send this back to Kiosk App
				SendInitDataEvent(info);
			}
			
			return true;
		}
		
		/// <summary>
		/// This method is responsible for obtaining the input drive(s).
		/// </summary>
		protected override void GetDeviceDrives()
		{
			string floppyDrives = null;
			string[] logicalDrives = Directory.GetLogicalDrives();

			foreach (string drive in logicalDrives)
			{
				int m_driveType = GetDriveType(drive);
		
				if (DriveType_Removeable == m_driveType)
				{
					if (drive.ToLower()[0] == 'a' || drive.ToLower()[0] == 'b')
					{
						floppyDrives += drive[0];
						floppyDrives += ";";
					}
				}
			}
			
			if (floppyDrives != null)
			{
				InputDrives = floppyDrives;
			}
		}
		
		/// <summary>
		/// Gets the supported devices media type.
		/// </summary>
		/// <returns> Supported media type. </returns>
		public override string GetMediaType()
		{
			return _inputMediaType;
		}
		
		/// <summary>
		/// Gets the supported media format.
		/// </summary>
		/// <param name="driveLetter"> Device drive letter. </param>
		/// <returns> Media format. </returns>
		protected override string GetMediaFormat(char driveLetter)
		{
			return null;
		}
		
		/// <summary>
		/// Returns true if checkForInputMedia is true.
		/// </summary>
		/// <returns> Type of media.</returns>
		public bool CheckForInputMedia()
		{
			return checkForInputMedia();
		}

        /// <summary>
        /// Loads the configuration data.
        /// </summary>
		protected void LoadConfigurationData()
		{
			if (PrivateConfigurationKey != null)
			{
                _inputMediaType = Cfg.GetString(PrivateConfigurationKey, INPUT_MEDIA_TYPE);
			}
		}
		
		/// <summary>
		/// This method is used to Retrieve Device Information.
		/// </summary>
		private void GetDeviceInfo()
		{
			_deviceInfo = new ArrayList();

			string [] sDriveArray = InputDrivesToArray;

			string Drives = "" ;
			foreach(string s in sDriveArray)
			{
				Drives = Drives + s + "; " ; 
			}

			_deviceInfo.Add("Drive: " + Drives);
		}

	}
}
