namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// IContact - defines a person's name, telephone numbers, email address, company 
	/// affiliaition, salutation, one or more addresses, and communication language.
	/// </summary>
	public interface IContact
	{
		IAddress Address
		{
			get;
			set;
		}

		// Default address

		IAddress[] AdditionalAddresses
		{
			get;
			set;
		}

		string CompanyName
		{
			get;
			set;
		}

		string EmailAddress
		{
			get;
			set;
		}

		string FirstName
		{
			get;
			set;
		}

		string Initial
		{
			get;
			set;
		}

		string Language
		{
			get;
			set;
		}
		
		string LastName
		{
			get;
			set;
		}

		string PhoneNumber
		{
			get;
			set;
		}

		string PhoneNumber2
		{
			get;
			set;
		}

		string Salutation
		{
			get;
			set;
		}

		string Title
		{
			get;
			set;
		}
	}
}
