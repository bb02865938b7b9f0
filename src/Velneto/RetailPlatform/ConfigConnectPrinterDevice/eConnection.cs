/*
 * Lists the printer connection kinds as implicit values: ETHERNET is 0, USB is 1 and NONE is 2.
 */
namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	public enum eConnection
	{
		ETHERNET = 0,
		USB,
		NONE,
	}
}
