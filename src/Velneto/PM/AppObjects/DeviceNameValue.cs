/*
 * Groups device name strings as constants; the class cannot be instantiated.
 */
namespace Velneto.PM.AppObjects
{
	public sealed class DeviceNameValue
	{
		public const string DeviceUnknown = "";
		public const string Device2100 = "KODAKDL2100PRINTER";

		private DeviceNameValue()
		{
		}
	}
}
