namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	/// <summary>
	/// Enum representing the possible HOP Connect Identity Options supported
	/// in the hopconfigdoc.xml file.
	/// </summary>
	public enum eHOPConnectIdentity
	{
		SERIAL_NUMBER = 0,
		IP_ADDRESS,
		NONE,
	}
}
