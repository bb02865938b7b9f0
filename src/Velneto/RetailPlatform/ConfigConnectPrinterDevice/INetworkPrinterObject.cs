namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	/// <summary>
	/// This interface defines an object that can get information about a network printer.
	/// </summary>
	public interface INetworkPrinterObject
	{
		/// <summary>
		/// Returns an array of DeviceConnection objects representing ALL of the available
		/// printers for the current printer.
		/// </summary>
		/// <param name="deviceNameOrFamily"></param>
		DeviceConnection[] GetAvailablePrinters(string deviceNameOrFamily);
        DeviceConnection[] GetAvailableEnabledPrinters(string deviceNameOrFamily);

		bool SetManualIP(string logicalPrinter, string ip);
		bool SetManualIP(string printerOrFamily, string IPAddress, out string PrinterUIName, out string kioskDevice);
		string GetStaticIP(string logicalPrinter);
		string GetStaticIPAddress(string logicalPrinter, string ip);
		string GetSN(string logicalPrinter, string ip);

		string GetIPForSN(string logicalPrinter, string serialNumber);
		string GetModelNameForSN(string logicalPrinter, string serialNumber);
		string GetModelNameForIP(string logicalPrinter, string ip);
	}
}
