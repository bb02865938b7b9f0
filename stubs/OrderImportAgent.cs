// Stand-in for the order import agent (Velneto.RetailPlatform.OrderImportAgent), the service that imports the orders
// of the network order sources into the station: no order import agent runs here. The agent answers the media that
// imported orders print on (PreferredMedia, kept while the program runs) and names no order source.
using System.Collections.Generic;

namespace Velneto.RetailPlatform.OrderImportAgent
{
	public interface IOrderImportAgent
	{
		/// <summary>The media imported orders print on (the DPS enter order's network settings set it).</summary>
		string PreferredMedia { get; set; }

		/// <summary>The names of the order sources the agent imports from.</summary>
		string[] OrderInputSourceNames { get; }
	}

	public class OrderImportAgent : IOrderImportAgent
	{
		private static OrderImportAgent _instance;
		private string _preferredMedia = "";

		/// <summary>The station's order import agent.</summary>
		public static IOrderImportAgent Instance
		{
			get
			{
				if (_instance == null)
					_instance = new OrderImportAgent();
				return _instance;
			}
		}

		public string PreferredMedia
		{
			get { return _preferredMedia; }
			set { _preferredMedia = value ?? ""; }
		}

		public string[] OrderInputSourceNames
		{
			get { return new List<string>().ToArray(); }
		}
	}
}
