namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public enum AddrType
	{
		DEFAULT, BILLING, SHIPPING,
		Store,	// the store's own address (the EIA rendition editor, 238)
		ShipTo = SHIPPING	// the SOLRINEX agent's spelling (097)
	};
}
