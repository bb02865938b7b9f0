/*
 * The contract of an address has twenty settable members, the type plus nineteen strings, and puts
 * no rule on their values; Address implements it with plain auto-properties.
 */
namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public interface IAddress
	{
		/// <summary>
		/// AddressType is the only member that is not a string.
		/// </summary>
		AddrType AddressType { get; set; }
		string AddressLine1 { get; set; }
		string AddressLine2 { get; set; }
		string AddressLine3 { get; set; }
		string City { get; set; }
		string StateProvince { get; set; }
		string PostalCode { get; set; }
		string Area { get; set; }
		string CountryCode { get; set; }
		string Country2Code { get; set; }
		string Language2Code { get; set; }
		string Company { get; set; }
		string Salutation { get; set; }
		string Title { get; set; }
		string FirstName { get; set; }
		string MiddleInitial { get; set; }
		string LastName { get; set; }
		string Email { get; set; }
		string Phone1 { get; set; }
		string Phone2 { get; set; }
	}
}
