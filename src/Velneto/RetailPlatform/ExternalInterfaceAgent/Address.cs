/*
 * A mutable address record implementing IAddress; every member is an auto-property with no checks,
 * so any field may be null or empty and callers must validate what they read.
 */
using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// Serializable lets field-based serializers copy the auto-properties' backing fields, so an
	/// instance can be stored or sent whole.
	/// </summary>
	[Serializable]
	public class Address : IAddress
	{
		public AddrType AddressType { get; set; }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string AddressLine3 { get; set; }
		public string City { get; set; }
		public string StateProvince { get; set; }
		public string PostalCode { get; set; }
		public string Area { get; set; }
		public string CountryCode { get; set; }
		public string Country2Code { get; set; }
		public string Language2Code { get; set; }
		public string Company { get; set; }
		public string Salutation { get; set; }
		public string Title { get; set; }
		public string FirstName { get; set; }
		public string MiddleInitial { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public string Phone1 { get; set; }
		public string Phone2 { get; set; }
	}
}
