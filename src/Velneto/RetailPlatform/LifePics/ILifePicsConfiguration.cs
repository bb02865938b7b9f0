using Velneto.RetailPlatform.ExternalInterfaceAgent;

namespace Velneto.RetailPlatform.LifePics
{
	/// <summary>
	/// The LifePics agent's configuration: the agent configuration, the outlet and vendor the device stands for, and
	/// the retailer location the agent signs in to the LifePics service with (LocationId, Password) with what the
	/// service knows of it.
	/// </summary>
	public interface ILifePicsConfiguration : IConfiguration
	{
		string OutletId { get; }
		string OutletDescription { get; }
		string VendorDescription { get; }
		string VendorId { get; }

		string LocationId { get; set; }
		string Password { get; set; }
		LocationInfo RetailerLocationInfo { get; }
	}
}
