using System.Collections.Specialized;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// IConfiguration - An interface provided by EIA's that provides the ability to get/set device 
	/// certification-agnostic configuration properties of an EIA instance. Provides the ability to 
	/// see the device's geographic location/address via the IDeviceLocation interface.
	/// </summary>
	public interface IConfiguration
	{
		string ApplicationName { get; set; }
		string ApplicationVersion { get; set; }

		string DeviceCountryCode { get; set; }
		//    is the ISO 3166-1 alpha-3 code for the country where the device is located
		//    (e.g. "NOR" for Norway).

		string DeviceCountry2Code { get; set; }
		//    is the ISO 3166-1 alpha-2 code for the country where the device is located
		//    (e.g. "NO" for Norway).

		string DeviceHardwareId { get; set; }
		//    is a unique device identifier specific to the partner's business.

		string DeviceLanguage2Code { get; set; }
		//    is the ISO 639-1 code for the language the device is using to communicate
		//    (e.g. "no" for Norwegian).

		IDeviceLocation DeviceLocation { get; }

		bool DeviceRegistered { get; }

		void GetOrderExportURLs(out string secureURL, out string unsecureURL);
		//    Access to the Order Export URLs maintained by Configuration.
		//    * secureURL is the value of k=Secure property within the URLs HybridDictionary
		//    * unsecureURL is the value of k=Unsecure property within the URLs HybridDictionary

		string InitialContactURL { get; set; }
		//    Access to the Initial Contact URL as maintained by Configuration.

		string OrderService2RESTServer { get; set; }
		//    Access to the URL of the REST Order Export Service.
		//    A null will clear out the REST URL.

		void SetOrderExportURLs(string secureURL, string unsecureURL);
		//    Allows for setting/updating of the Order Export URLs maintained in Configuration.
		//    * secureURL should be the value used to set the k=Secure property within the URLs HybridDictionary
		//    * unsecureURL should be the value used to set the k=Unsecure property within the URLs HybridDictionary

		HybridDictionary URLs { get; }
		//    Should contain key/value string pairs having the following structure:
		//	   key:=<service>;value=<url>

		bool UseOrderService2REST { get; set; }
		//    Toggles between use of traditional Order Export and the REST version of Order Export
	}
}
