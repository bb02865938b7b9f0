/*
 * Reads one named cabinet's configuration from subkeys under PrintTowerCabinets. It loads output
 * locations with their RGB colors and order parts with their destination and task lists. Each
 * collection is read on its first property access and cached.
 */
using Velneto.RetailPlatform.Config;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;

namespace Velneto.DPS.ConsumerOrderStatus
{
	public class Cabinet
	{
		string RootKey;
		SortedDictionary<int, OutputLocationInfo> Locations;
		SortedDictionary<string, OrderPart> Parts;

		/// <summary>
		/// Only builds the configuration path; nothing is read until a property is accessed.
		/// </summary>
		public Cabinet(string name)
		{
			RootKey = ConfigUtil.MakePath("PrintTowerCabinets", name);
		}

		public List<OutputLocationInfo> OutputLocations
		{
			get
			{
				// Loaded once; configuration changes after the first access are not seen.
				if (Locations == null)
					LoadOutputLocations();
				// Returns a new list on each access, ordered by location number.
				return Locations.Values.ToList();
			}
		}

		public List<OrderPart> OrderParts
		{
			get
			{
				if (Parts == null)
					LoadOrderParts();
				return Parts.Values.ToList();
			}
		}

		private void LoadOutputLocations()
		{
			// Keyed by int so locations sort numerically, e.g. location 10 comes after 2.
			Locations = new SortedDictionary<int, OutputLocationInfo>();
			string locationsKey = ConfigUtil.MakePath(RootKey, "Output Locations");

			foreach (string location in Cfg.GetSubKeyNames(locationsKey))
			{
				OutputLocationInfo loc = new OutputLocationInfo();
				// Each subkey name must parse as an int, or int.Parse throws. Names such as "1"
				// and "01" parse to the same key, and Add then throws.
				loc.OutputLocation = int.Parse(location);
				// Expects "r,g,b" with each part from 0 to 255, e.g. "255,128,0". Fewer than three
				// parts throws, and any extra parts are ignored.
				string[] rgb = Cfg.GetString(ConfigUtil.MakePath(locationsKey, location), "Color").Split(',');
				byte r = byte.Parse(rgb[0]);
				byte g = byte.Parse(rgb[1]);
				byte b = byte.Parse(rgb[2]);
				loc.LocationColor = Color.FromRgb(r, g, b);
				Locations.Add(loc.OutputLocation, loc);
			}
		}

		private void LoadOrderParts()
		{
			Parts = new SortedDictionary<string, OrderPart>();
			string partsKey = ConfigUtil.MakePath(RootKey, "Parts");

			foreach (string part in Cfg.GetSubKeyNames(partsKey))
			{
				OrderPart op = new OrderPart();
				op.PartName = part;
				// Values are split on commas with no trimming, so spaces stay in the entries, and
				// an empty value yields a list with one empty string.
				op.Destinations = Cfg.GetString(ConfigUtil.MakePath(partsKey, part), "Destination").Split(',').ToList();
				op.TaskNames = Cfg.GetString(ConfigUtil.MakePath(partsKey, part), "Task").Split(',').ToList();
				Parts.Add(part, op);
			}
		}
	}

	public class OutputLocationInfo
	{
		public int OutputLocation { get; set; }
		public Color LocationColor { get; set; }
	}

	public class OrderPart
	{
		public string PartName { get; set; }
		public List<string> Destinations { get; set; }
		public List<string> TaskNames { get; set; }
	}
}
