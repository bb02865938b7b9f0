namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Interface for getting Supply Content vendor data.  Provides support for commercial printing.
	/// </summary>
	public interface ISupplyContentVendorInfo
	{
		/// <summary>
		/// Vendor ID.
		/// </summary>
		string VendorID { get; }

		/// <summary>
		/// Designer ID.
		/// </summary>
		string DesignerID { get; }

		/// <summary>
		/// RoyaltyBased LookupID
		/// </summary>
		string RoyaltyBasedLookupID { get; }

	}
}
