using System;

namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	/// <summary>
	/// Enum defining what interfaces are supported by an implementing EIA class.
	/// </summary>
	[Flags]
	public enum SupportedFeatures
	{
		ORDER_EXPORT = 0x01,
		ORDER_IMPORT = 0x02,
		IMAGE_BROWSING = 0x04,
		// the agents' spellings: SOLRINEX transmits orders out, LifePics brings orders in
		OrderTransmit = ORDER_EXPORT,
		OrderEntry = ORDER_IMPORT
	};
}
