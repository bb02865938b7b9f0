/*
 * Contract for a keyed string entry carrying a value, an extended value and a description.
 */
namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public interface IExtensibleData
	{
		string Key
		{
			set;
			get;
		}

		string Value
		{
			set;
			get;
		}

		string ExtendedValue
		{
			set;
			get;
		}

		string Description
		{
			set;
			get;
		}
	}
}
