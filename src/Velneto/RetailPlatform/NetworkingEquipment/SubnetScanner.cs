using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Velneto.RetailPlatform.NetworkingEquipment
{
	/// <summary>
	/// Finds the machines of the kiosk's own subnets that accept a TCP connection on a port: how the router
	/// search finds a router whose address is not the expected one.
	/// </summary>
	public class SubnetScanner
	{
		private const int CONNECT_TIMEOUT_MS = 300;
		private const int MAX_HOSTS = 1024;		// larger subnets are not scanned

		/// <summary>
		/// The addresses (dotted quads, in address order) on the subnets of the kiosk's working IPv4
		/// adapters, this machine's own addresses left out, that accept a connection on the port.
		/// </summary>
		public List<string> FindPort(int port)
		{
			List<IPAddress> own = new List<IPAddress>();
			List<uint> candidates = new List<uint>();
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
				{
					if (ua.Address.AddressFamily != AddressFamily.InterNetwork || ua.IPv4Mask == null)
						continue;
					own.Add(ua.Address);
					uint addr = ToUInt(ua.Address);
					uint mask = ToUInt(ua.IPv4Mask);
					uint hosts = ~mask;
					if (hosts < 2 || hosts > MAX_HOSTS)
						continue;
					uint network = addr & mask;
					for (uint h = 1; h < hosts; h++)
						candidates.Add(network | h);
				}
			}

			List<uint> hits = new List<uint>();
			Parallel.ForEach(candidates.Distinct().Where(c => !own.Any(o => ToUInt(o) == c)), candidate =>
			{
				if (Accepts(FromUInt(candidate), port))
				{
					lock (hits)
						hits.Add(candidate);
				}
			});
			hits.Sort();
			return hits.Select(h => FromUInt(h).ToString()).ToList();
		}

		private static bool Accepts(IPAddress address, int port)
		{
			try
			{
				using (TcpClient client = new TcpClient())
				{
					return client.ConnectAsync(address, port).Wait(CONNECT_TIMEOUT_MS) && client.Connected;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static uint ToUInt(IPAddress address)
		{
			byte[] b = address.GetAddressBytes();
			return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
		}

		private static IPAddress FromUInt(uint value)
		{
			return new IPAddress(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}
	}
}
