namespace Velneto.RetailPlatform.CommonDefs
{
	/// <summary>
	/// A customer's address as the shopping cart keeps it (e.g. the delivery addresses of an imported ISI order).
	/// AddressType: the kind of address (2: shipping).
	/// </summary>
	public class RpAddress : IRpAddress
	{
		public int AddressType { get; set; }
		public string Salutation { get; set; }
		public string Title { get; set; }
		public string FirstName { get; set; }
		public string MiddleInitial { get; set; }
		public string LastName { get; set; }
		public string Company { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string Address3 { get; set; }
		public string City { get; set; }
		public string Area { get; set; }
		public string StateProvince { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }
		public string LanguageName { get; set; }
		public string Email { get; set; }
		public string Phone1 { get; set; }
	}
}
