namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// EIA - External Interface Agent Common Library interface. Represents an interface to a collection of services representing
	/// access to Velneto's retail/web print genericized set of web services used to plumb print data from source channels through fulfillment kiosks.
	/// </summary>
	public interface IExternalInterfaceAgent
	{
		IConfiguration Configuration
		{
			get;
		}

		IDeviceRegistration DeviceRegistration
		{
			get;
		}

		IOrderExportDiagnostics OrderExportDiagnostics
		{
			get;
		}

		IOrderExporter OrderExporter
		{
			get;
		}

		SupportedFeatures SupportedFeatures
		{
			get;
		}
	}
}
