using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.DocumentScanService
{
	/// <summary>
	/// Where the document scanner server is and where its client listens for its calls, from the settings
	/// DocumentScanService\Remote (ServerHost, ServerPort, ClientAddress, ClientPorts comma separated, ClientToServerTimeoutMilli);
	/// by default both are on this machine.
	/// </summary>
	public static class RemoteConfigHelper
	{
		public const string REMOTE_DOCUMENT_SCAN_SERVICE = "RemoteDocumentScannerDevice";

		private const string _CFG_KEY = @"DocumentScanService\Remote";

		public static string GetRemoteServerHost()
		{
			return Cfg.GetString(_CFG_KEY, "ServerHost", "localhost");
		}

		public static int GetRemoteServerPort()
		{
			return Cfg.GetInt(_CFG_KEY, "ServerPort", 9001);
		}

		public static string GetClientAddress()
		{
			return Cfg.GetString(_CFG_KEY, "ClientAddress", "localhost");
		}

		public static int[] GetClientPorts()
		{
			List<int> ports = new List<int>();
			foreach (string port in Cfg.GetString(_CFG_KEY, "ClientPorts", "9002,9003,9004,9005").Split(','))
			{
				int value;
				if (int.TryParse(port.Trim(), out value))
					ports.Add(value);
			}

			return ports.Count > 0 ? ports.ToArray() : null;
		}

		public static int GetClientToServerTimeoutMilli()
		{
			return Cfg.GetInt(_CFG_KEY, "ClientToServerTimeoutMilli", 3000);
		}
	}
}
