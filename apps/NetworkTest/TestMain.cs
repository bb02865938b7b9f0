/*
 * Console test that prints the interface description, IP address and DHCP state reported by
 * IPHelper. It then subscribes to IPHelper's status-change event, printing the address and
 * connection state each time the event fires, while the constructor blocks on input.
 */
using System;
using System.Net;

namespace Velneto.RetailPlatform.Network
{
	/// <summary>
	/// Summary description for TestMain.
	/// </summary>
	public class TestMain
	{
		private const int SIZE = 70000;

		public TestMain()
		{
			Console.WriteLine("Interface: {0}", IPHelper.GetDescription());
			Console.WriteLine("IP Address: {0}", IPHelper.GetIP());
			Console.WriteLine("DHCP enabled: {0}", IPHelper.GetDhcpEnabled());

			IPHelper.OnStatusChanged +=new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
			// Blocking here keeps Main from returning, so the process stays alive to receive
			// status events until Enter is pressed.
			Console.ReadLine();
		}

		private void IPHelper_OnStatusChanged()
		{
			bool connected = IPHelper.GetConnected();
			Console.WriteLine("Address: {0}  Connected: {1}", IPHelper.GetIP(), connected);
		}

		public static void Main(string[] args)
		{
			new TestMain();
		}

		/// <summary>
		/// Prints only the payload length; the sender endpoint is ignored.
		/// </summary>
		private void recv_OnReceive(IPEndPoint sender, byte[] data)
		{
			// just to see what kind of data we receive....
			int cnt = data.Length;
			Console.WriteLine("received {0} bytes", cnt);
		}
	}
}
