namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public enum AddrType
	{
		DEFAULT, BILLING, SHIPPING
	};
}
