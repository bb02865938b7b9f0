using System.Collections.Generic;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	public interface IConnectConfigHelper
	{
		/// <summary>
		/// Clears the previous configuration from the config lib.
		/// </summary>
		/// <param name="printer">Printer or Family name.</param>
		void ClearLastKnownConfiguration(string printer);

		/// <summary>
		/// This method will return all of the Printer connections (this may 
		/// involve more than one printer/kiosk).
		/// ALL Ethernet connections are consolidated into the single ethernet string found in the config lib..
		/// </summary>
		void GetALLSupportedConnections();

		/// <summary>
		/// Gets the connection information for the requested connection at the specifed index.
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <param name="index">The connections index - zeroth based</param>
		/// <returns>DeviceConnection object</returns>
		DeviceConnection GetConnectionInfoFor(string printer, int index);

		/// <summary>
		/// This method will return the current connection string as found in the config library 
		/// I.E. "ID=ETHERNET|PREFIX==1|PID=32107|DID=33006"
		/// 
		/// This EXACTLY matches what we are defining in the project
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <returns>A string containing the selected connection info</returns>
		string GetCurrentConnection(string printer);

		/// <summary>
		/// Returns a DeviceConnection object representing the the current connection type.
		/// </summary>
		/// <param name="printer">Printer or Family name.</param>
		/// <returns>DeviceConnection object.</returns>
		DeviceConnection GetCurrentConnectionInfo(string printer);

		/// <summary>
		/// This method will return the current connection type of ETHERNET or USB(1,2)
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <returns>A string containing the selected connection type</returns>
		string GetCurrentConnectionType(string printer);

		string GetDeviceName(string family, DeviceConnection conn);

		/// <summary>
		/// Given the printer family and printer model name, get the device name used by the rest of 
		/// this project.
		/// </summary>
		/// <param name="family">string with the printer family</param>
		/// <param name="printerModelName">the printer model name stored in the file system via the EPX.</param>
		/// <returns>a string containing the device name.</returns>
		string GetDeviceName(string family, string printerModelName);
		/// <summary>
		/// current connected printers model name
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <returns>Current connected printers model name</returns>
		string GetHopPrinterModelName(string printer);
		string GetHopDMBFilePath(string printer, string dmbName);
		string GetHopDMBFileConfig(string printer, string dmbName);
		string GetHopPrinterName(string printer);
		bool GetDMBCopyToConfigHop(string printer, string dmbName);
		bool DevmodeSpecifiedFor(string printer, string dmbName);

		string GetLastConfiguredDevice(string family);
		/// <summary>
		/// printer serial number of last configured
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <returns>printer serial number of last configured</returns>
		string GetLastKnownConnectIdentity(string printer);
		string GetLastKnownDNSName(string printer);
		string GetLastKnownIP(string printer);
		string GetLastKnownSN(string printer);

		List<string> GetListOfDevicesForFamily(string family);
        int GetNumberOfConnections(string printer);
		/// <summary>
		/// This method will return the complete list of printer objects 
		/// from the device library that participate in the ETHERNET Connection
		/// </summary>
		/// <returns>an array of strings containing the printer logical names.</returns>
		string[] GetPossibleEthernetPrinters();

		/// <summary>
		/// This method will return the prefix for the selected Printer/filepath defined connection
		/// ased on the filepath defined printer connecction from the device library passed in
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <returns>A string containing the prefix I.E 1="USB" or 2="ETHERNET"</returns>
		string GetPrefix(string printer);

		/// <summary>
		/// Returns the name of the BonjourWrapper class for the printer device specified.
		/// </summary>
		string GetPrinterBonjourClass(string device);

		/// <summary>
		/// Returns the SNMP Class file for the specified device.
		/// </summary>
		/// <param name="device">string containing the device we are querying for.</param>
		/// <returns>The full string value of the class for loading via reflection.</returns>
		string GetPrinterSNMPClass(string device);

		string GetPrinterFamily(string printerDeviceName);

		string GetPrinterFamilyBonjourClass(string familyName);

		string GetPrinterFamilySNMPClass(string familyName);

		string GetSearchString(string printerDeviceName);

		/// <summary>
		/// This method will return the complete list of printer objects
		/// from the device library that participate in the ETHERNET COnnection
		/// it will only return supported connections - what is enabled for the printer in the device library
		/// then it will further check the device Manager (via IsPrinterSupported(printer) to validate 
		/// that the product iosn is in fact supported for this kiosk 
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <returns>A DeviceConnection object containing information about the connection.</returns>
        DeviceConnection GetSupportedConnectionsInfo(string printer, string conn);

		/// <summary>
		/// This method will compare the printers current connection type to the ETHERNET defintion
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <returns>A boolean TRUE=ethernet, FALSE=Anything else</returns>
		bool IsCurrentConnectionETHERNETConnection(string printer);

		bool IsCurrentConnectionFirstConnection(string printer);

        bool IsPrinterDeviceName(string name);

		bool IsPrinterFamily(string name);
		bool RemoveAllEthernetSupportedConnections();
		bool RemovePrinterFromHOP(string printerDeviceName);
		/// <summary>
		/// This method will set the current connection for a given printer in the config library
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <param name="conn">Device Connection Object containing the connection information</param>
		/// <returns>A boolean TRUE=success, FALSE=fail</returns>
		bool SetCurrentConnection(string printer, DeviceConnection conn);

		/// <summary>
		/// This method will set the current connection type of ETHERNET or USB(1,2)
		/// </summary>
		/// <param name="printer">The printer device name key into the library</param>
		/// <param name="eConnType">A string containing the connection type to be set</param>
		/// <returns>A boolean TRUE=success, FALSE=fail</returns>
		bool SetCurrentConnectionType(string printer, string eConnType);

		bool SetLastConfiguredDevice(string device);

		bool SetLastConfiguredDevice(string family, string device);

		/// <summary>
		/// sets last known connect identify name
		/// </summary>
		/// <param name="printer">printer name</param>
		/// <param name="identity">connect identify by</param>
		/// <returns>success/failure</returns>
		bool SetLastKnownConnectIdentity(string printer, eHOPConnectIdentity identity);

		/// <summary>
		/// sets last know dns name
		/// </summary>
		/// <param name="printer">printer Name</param>
		/// <param name="dnsName">hold dns name</param>
		/// <returns>success/failure</returns>
		bool SetLastKnownDNSName(string printer, string dnsName);

		bool SetLastKnownIP(string printer, string ip);
		bool SetLastKnownSN(string printer, string serialNumber);
		bool SetDMBCopyToConfigHop(string printer, string dmbName, bool newValue);
		/// <summary>
		/// This method will save the connection information to the given handle and kick off the launch of the EHM module
		/// with the desired
		/// <remarks> 
		/// <list type="number">
		/// <item>Both functions will update the hopconfig.xml file</item>
		/// <item>with this function, all information is updated used to update the current printer object,<br></br>
		///       in the parent method as well as the hopconfig</item>
		/// <item>
		///		and it also uctivates the EHM module and updates the device information</item>
		/// </list>
		/// </remarks>
		/// </summary>
		/// <param name="printerDeviceName">The printer device name key into the library</param>
		/// <param name="conn">Device Connection Object containing the connection information</param>
		/// <param name="autoConfig">a boolean that indicates whether or not this call should attempt to do the
		///  Auto Configuration for this device.  Doing so will result in some delay</param>
		/// <param name="didAutoConfig">a boolean which should be negated by the function if the requested printer
		/// only has one available physical printer.</param>
		/// <param name="numFound">The total number of printers found using the requested printer configuration.</param>
		/// <returns>A boolean TRUE=success, FALSE=fail and foundsize</returns>
        bool UpdateHopConfig(string printerDeviceName, ref DeviceConnection conn, bool autoConfig, out bool didAutoConfig, out int numFound);
        bool UpdateHopConfig(string printerDeviceName, DeviceConnection conn);

		/// <summary>
		/// This method will set the current ETHERNET Connection into the hopconfig.xml file
		/// </summary>
		/// <param name="printerDeviceName">The printer device name key into the library</param>
		/// <returns>A boolean TRUE=success, FALSE=fail</returns>
		/// <remarks>the function internally sets the lastconnconfigured into the hopconfig.xml file to the counterpart in the
		/// cached printer object - UpdateHopCOnfig() must be called to ensure that the settings take effect </remarks>
		bool UpdateHopConfig(string printerDeviceName);
	}
}
