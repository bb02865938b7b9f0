using System.Collections.Generic;
using Velneto.RetailPlatform.Device;

namespace Velneto.PM.Views.Input
{
	/// <summary>
	/// The IPR logout screen's contract with its controller (ControllerLogoutIPR): the online services (IPR devices) and
	/// the AirPrint access point the customer is logged in to, logged out at the end. The XL screen (FormLogoutIPRXL, 118)
	/// uses it; the classic screen is not in the first commit.
	/// </summary>
	public static class FormLogoutIPR
	{
		public interface IController
		{
			bool IsIPRLoggedIn { get; }

			List<string> IPRDeviceNames { get; }

			IWifiDeviceBase AirPrintDevice { get; }

			void Logout();

			void NavigateNext();

			void ClearDevices();

			void RecordDisconnect();
		}
	}
}
