namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public enum AddrType
	{
		DEFAULT, BILLING, SHIPPING,
		Store	// the store's own address (the EIA rendition editor, 238)
	};
}
