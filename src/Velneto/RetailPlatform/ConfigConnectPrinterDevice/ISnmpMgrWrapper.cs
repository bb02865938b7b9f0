/*
 * Exposes a printer's serial number, static IP address and name, plus a reason when an operation
 * aborts.
 */
namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	interface ISnmpMgrWrapper
	{
		string AbortReason { get; }
		string StaticIPAddress { get; set; }
		string PrinterSN { get; set; }
		string PrinterName { get; }
	}
}
