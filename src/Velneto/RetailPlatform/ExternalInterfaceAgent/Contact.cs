/*
 * Holds one person's contact details as a serializable set of plain get/set properties over
 * private fields, satisfying IContact. Nothing is checked or copied: every field starts null and
 * keeps whatever a caller assigns, null included.
 */
using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	[Serializable]
	public class Contact : IContact
	{
		/// <summary>
		/// Because the class is marked Serializable, any IAddress object stored here must itself be
		/// serializable, or binary serialization of the contact fails.
		/// </summary>
		private IAddress m_address;
		private IAddress[] m_additionalAddresses;
		private string m_companyName;
		private string m_emailAddress;
		private string m_firstName;
		private string m_initial;
		private string m_language;
		private string m_lastName;
		private string m_phoneNumber;
		private string m_phoneNumber2;
		private string m_salutation;
		private string m_title;

		public IAddress Address
		{
			get { return m_address; }
			set { m_address = value; }
		}

		/// <summary>
		/// The getter hands back the stored array itself, so changing its elements changes this
		/// contact too.
		/// </summary>
		public IAddress[] AdditionalAddresses
		{
			get { return m_additionalAddresses; }
			set { m_additionalAddresses = value; }
		}

		public string CompanyName
		{
			get { return m_companyName; }
			set { m_companyName = value; }
		}

		public string EmailAddress
		{
			get { return m_emailAddress; }
			set { m_emailAddress = value; }
		}

		public string FirstName
		{
			get { return m_firstName; }
			set { m_firstName = value; }
		}

		public string Initial
		{
			get { return m_initial; }
			set { m_initial = value; }
		}

		public string Language
		{
			get { return m_language; }
			set { m_language = value; }
		}

		public string LastName
		{
			get { return m_lastName; }
			set { m_lastName = value; }
		}

		public string PhoneNumber
		{
			get { return m_phoneNumber; }
			set { m_phoneNumber = value; }
		}

		public string PhoneNumber2
		{
			get { return m_phoneNumber2; }
			set { m_phoneNumber2 = value; }
		}

		public string Salutation
		{
			get { return m_salutation; }
			set { m_salutation = value; }
		}

		public string Title
		{
			get { return m_title; }
			set { m_title = value; }
		}
	}
}
