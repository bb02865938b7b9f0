/*
 * Looks up a printer's IP address by serial number, and exposes the known serial numbers and the
 * last error code.
 */
namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	interface IBonjourWrapper
	{
		string GetIPAddressOfPrinterSN(string printerSerialNo);
		string SerialNumbers { get; }
		int LastBonjourError { get; }
	}
}
