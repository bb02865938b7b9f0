/*
 * Shared attribute-name string constants, each equal to its own name.
 */
namespace Velneto.RetailPlatform.Config
{
	public static class CommonConfigSetAttributes
	{
		public const string EncryptOnSave = "EncryptOnSave";
		public const string LocationOverride = "LocationOverride";
	}
}
