/*
 * Names the kinds of customer address: DEFAULT is 0, so BILLING is 1 and SHIPPING 2.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
	public enum BOCustomerAddressType
	{
		DEFAULT = 0,
		BILLING,
		SHIPPING
	}
}
