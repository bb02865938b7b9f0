/*
 * Extends IOrderAssetFile with a settable asset identifier string.
 */
namespace Velneto.RetailPlatform.ExternalInterfaceAgent
{
	public interface IOrderAssetFile2 : IOrderAssetFile
	{
		string AssetId
		{
			get;
			set;
		}
	}
}
