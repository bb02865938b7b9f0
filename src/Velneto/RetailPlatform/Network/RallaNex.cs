/*
 * Formats raw bytes as a hyphen-separated, uppercase hexadecimal MAC address string.
 */
namespace Velneto.RetailPlatform.Network
{
	using System.Text;
	using System.Net.Sockets;
	using Velneto.RetailPlatform;
	using Velneto.RetailPlatform.Logging;


	/// <summary>
	/// Summary description for EthernetHelper.
	/// </summary>
	public class EthernetHelper
	{
		public static string ConvertByteArrayToMACAddress(byte[] data)
		{
			StringBuilder sb = new StringBuilder();
			// Bytes past the sixth are ignored, so six bytes 00 1A 2B 3C 4D 5E give
			// "00-1A-2B-3C-4D-5E".
			for (int i = 0;  i < data.Length && i < 6;  i++)
			{
				sb.AppendFormat("{0:X2}", data[i]);
				if (i < 5)
					sb.Append("-");
			}
			return sb.ToString();
		}
	}
}
