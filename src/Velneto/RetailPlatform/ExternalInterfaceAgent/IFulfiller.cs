/*
 * Contract for the fulfiller attached to an order: identifiers, name, address, phone, email,
 * language code, a ship-to-home flag, the fulfiller's order id, branding string and application
 * name and version.
 */
namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public interface IFulfiller
	{
		string type
		{
			get;
			set;
		}

		string RetailerId
		{
			get;
			set;
		}

		string FulfillerId
		{
			get;
			set;
		}

		string Name
		{
			get;
			set;
		}

		IAddress Address
		{
			get;
			set;
		}

		string PhoneNumber
		{
			get;
			set;
		}

		string EmailAddress
		{
			get;
			set;
		}

		string LanguageCode
		{
			get;
			set;
		}

		bool ShipToHome
		{
			get;
			set;
		}

		string FulfillerOrderId
		{
			get;
			set;
		}

		string BrandingString
		{
			get;
			set;
		}

		string ApplicationName
		{
			get;
			set;
		}

		string ApplicationVersion
		{
			get;
			set;
		}
	}
}
