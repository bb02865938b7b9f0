namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// IDeviceLocation  - Provides information for a device as to its physical location.
	/// </summary>
	public interface IDeviceLocation
	{
		IAddress DeviceAddress
		{
			get;
		}

		string OutletDescription
		{
			get;
		}

		string OutletId
		{
			get;
		}

		string VendorDescription
		{
			get;
		}

		string VendorId
		{
			get;
		}
	}
}
