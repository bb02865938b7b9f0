using System;
using System.Text;
using System.Collections;
using DEVICEINSTALLCTRLLib;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Gets a list of device IDs and their problem states
	/// </summary>
	public class DeviceInformation
	{
		private const uint DN_HAS_PROBLEM = 0x00000400;    // Device (DevNode) has Problem

		private string[] PROBLEM_DESCRIPTIONS = {
													"CM_PROB_NOT_CONFIGURED",
													"CM_PROB_DEVLOADER_FAILED",
													"CM_PROB_OUT_OF_MEMORY",
													"CM_PROB_ENTRY_IS_WRONG_TYPE",
													"CM_PROB_LACKED_ARBITRATOR",
													"CM_PROB_BOOT_CONFIG_CONFLICT",
													"CM_PROB_FAILED_FILTER",
													"CM_PROB_DEVLOADER_NOT_FOUND",
													"CM_PROB_INVALID_DATA",
													"CM_PROB_FAILED_START",
													"CM_PROB_LIAR",
													"CM_PROB_NORMAL_CONFLICT",
													"CM_PROB_NOT_VERIFIED",
													"CM_PROB_NEED_RESTART",
													"CM_PROB_REENUMERATION",
													"CM_PROB_PARTIAL_LOG_CONF",
													"CM_PROB_UNKNOWN_RESOURCE",
													"CM_PROB_REINSTALL",
													"CM_PROB_REGISTRY",
													"CM_PROB_VXDLDR",
													"CM_PROB_WILL_BE_REMOVED",
													"CM_PROB_DISABLED",
													"CM_PROB_DEVLOADER_NOT_READY",
													"CM_PROB_DEVICE_NOT_THERE",
													"CM_PROB_MOVED",
													"CM_PROB_TOO_EARLY",
													"CM_PROB_NO_VALID_LOG_CONF",
													"CM_PROB_FAILED_INSTALL",
													"CM_PROB_HARDWARE_DISABLED",
													"CM_PROB_CANT_SHARE_IRQ",
													"CM_PROB_FAILED_ADD",
													"CM_PROB_DISABLED_SERVICE",
													"CM_PROB_TRANSLATION_FAILED",
													"CM_PROB_NO_SOFTCONFIG",
													"CM_PROB_BIOS_TABLE",
													"CM_PROB_IRQ_TRANSLATION_FAILED"
												};
        private const int SPDRP_DEVICEDESC = 0x00000000;
        private const int SPDRP_HARDWAREID = 0x00000001;
        private const int SPDRP_CLASSGUID = 0x00000008;
        private const int SPDRP_FRIENDLYNAME = 0x0000000C;

		private DeviceInstallClass _devInstall = null;
		private DeviceInfoSet _infoSet = null;

		private bool _includeNonPlugAndPlayDevices = false; 

		private string _classGuid = "";
		private string _enumerator = "";
		private bool _presentOnlyDevices = true;

		public DeviceInformation()
		{
		}

		/// <summary>
		/// This takes care of memory that is not returned due to exceptions if called as is.
		/// </summary>
		public void Refresh()
		{
			// This takes care of problematic unreleased memory when an exception is thrown below.
			// Call Refresh() before GenerateDeviceInformation()
			_devInstall = new DeviceInstallClass();
			_infoSet = _devInstall.CreateClassDeviceInfoSet(_classGuid, _enumerator, _presentOnlyDevices);
		}

		/// <summary>
		/// Generates a formatted device information report
		/// </summary>
		/// <param name="IncludeNonPlugAndPlayDevices">True to include directly-installed drivers.</param>
		/// <returns></returns>
		public string GenerateDeviceInformation(bool IncludeNonPlugAndPlayDevices)
		{
			_includeNonPlugAndPlayDevices = IncludeNonPlugAndPlayDevices;
			return GenerateDeviceInformation();
		}

		/// <summary>
		/// Generates a formatted device information report
		/// </summary>
		/// <returns></returns>
		public string GenerateDeviceInformation()
		{
			// Bullet-proofing
			if (_devInstall == null)
			{
				return "";
			}

			if (_infoSet == null)
			{
				return "";
			}

			StringBuilder rslt = new StringBuilder("");

			Hashtable dList = new Hashtable();
			DeviceInfo devInfo;
			string classGuid;

			// Create a list of devices organized by its class GUIDs.  There might be more than one GUID.
			for (int j=0; j<_infoSet.Size; j++)
			{
				devInfo = _infoSet.GetDevice(j);
				classGuid = null;
				try
				{
					classGuid = (string)devInfo.GetDeviceRegistryProperty(SPDRP_CLASSGUID);
				}
				catch (System.Exception)
				{
					classGuid = "{4D36E97E-E325-11CE-BFC1-08002BE10318}"; // 'Non-Plug and Play Drivers'
				}

				ArrayList dalist = null;
				if (!dList.ContainsKey(classGuid))
				{
					// creates and adds a ArrayList to the  list of devices with different ClassGuid.
					dalist = new ArrayList();
					dList.Add(classGuid, dalist);
				}

				// add the device info to its GUID class
				dalist = (ArrayList)dList[classGuid];
				dalist.Add(devInfo);
			}


			string className;
			ArrayList devList;
			foreach (string key in dList.Keys)
			{
				className = _devInstall.GetClassDescription(key);
				if (className == "Non-Plug and Play Drivers" && !_includeNonPlugAndPlayDevices)
				{
					continue;
				}
				rslt.Append("\n");
				rslt.Append(className + ":");
				rslt.Append("\n");
				devList = (ArrayList)dList[key];
				foreach (DeviceInfo devInfo2 in devList)
				{
					string devName = GetDeviceName(devInfo2);
					string hardwareID = GetHardwareID(devInfo2);
					string problemDescription = GetProblemDesciption(devInfo2);
					rslt.Append(devName + "\t" + hardwareID + "\t" + problemDescription);
					rslt.Append("\n");
				}
			}

			return rslt.ToString();
		}

		/// <summary>
		/// Returns the name of the device
		/// </summary>
		/// <param name="devInfo"></param>
		/// <returns></returns>
		private string GetDeviceName(DeviceInfo devInfo)
		{
			string rslt = "";

			// First try to use the friendly name
			try
			{
				rslt = (string)devInfo.GetDeviceRegistryProperty(SPDRP_FRIENDLYNAME);
			}
			catch (System.Exception)
			{
				// IF the friendly name fails, try the description
				try
				{
					rslt = (string)devInfo.GetDeviceRegistryProperty(SPDRP_DEVICEDESC);
				}
				catch (System.Exception)
				{
					// Cannot get the device name
					rslt = "";
				}
			}
			rslt = rslt.TrimEnd(new char[1]{'\0'});
			return rslt;
		}

		/// <summary>
		/// Returns the hardware ID from the specified device
		/// </summary>
		/// <param name="devInfo"></param>
		/// <returns></returns>
		private string GetHardwareID(DeviceInfo devInfo)
		{
			string rslt = "";
			try
			{
				rslt = (string)devInfo.GetDeviceRegistryProperty(SPDRP_HARDWAREID);

				rslt = rslt.Replace("\0\0", "");
				rslt = rslt.Replace('\0', ',');
			}
			catch (System.Exception)
			{
			}
			return rslt;
		}

		/// <summary>
		/// Returns if any problem associated device
		/// </summary>
		/// <param name="devInfo"></param>
		/// <returns></returns>
		private string GetProblemDesciption(DeviceInfo devInfo)
		{
			string rslt = "";
			try
			{
				uint status = (uint)devInfo.DeviceStatus;

				//Device has a problem, get problem number
				if ( DN_HAS_PROBLEM == ( status & DN_HAS_PROBLEM))
				{
					uint problemNumber = (uint)devInfo.DeviceProblemNumber;
					if (problemNumber > 0 && problemNumber <= PROBLEM_DESCRIPTIONS.Length)
					{
						rslt = PROBLEM_DESCRIPTIONS[problemNumber-1] + " (" + problemNumber + ")";
					}
					else
					{
						rslt = "Unknown problem number (" + problemNumber + ")";
					}
				}
			}
			catch (System.Exception)
			{
			}
			return rslt;
		}
	}
}
