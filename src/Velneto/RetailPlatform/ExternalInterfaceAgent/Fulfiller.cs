/*
 * Serializable IFulfiller implementation whose thirteen members are plain auto-properties, null or
 * false until set; any IAddress assigned must itself be serializable for serialization to succeed.
 */
using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Serializable]
	public class Fulfiller : IFulfiller
	{
		public string type { get; set; }
		public string RetailerId { get; set; }
		public string FulfillerId { get; set; }
		public string Name { get; set; }
		public IAddress Address { get; set; }
		public string PhoneNumber { get; set; }
		public string EmailAddress { get; set; }
		public string LanguageCode { get; set; }
		public bool ShipToHome { get; set; }
		public string FulfillerOrderId { get; set; }
		public string BrandingString { get; set; }
		public string ApplicationName { get; set; }
		public string ApplicationVersion { get; set; }
	}
}
