/*
 * Works out a square print size from the media type and output immediacy settings, then checks
 * whether products of that size exist. The answer is cached per size, media type and destination.
 * DefaultProduct supplies the size category. CheckContent builds the cache key from that size,
 * returns a cached result when one is present, and otherwise queries ProductSupportMgr. When the
 * destination is BehindTheCounterThermal, the query is limited to the destinations enabled for the
 * selected media types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// Specifically handles checking product availability considering
	/// - destination from the settings
	/// - media type from the settings
	/// - session parameter for "square" prints
	/// Additional checks eg btc/hub are applied independently
	/// </summary>
	[System.CLSCompliant(false)]
	public class BatchSquarePrintsEnlargementsThermalAppController : ApplicationControllerBase
	{
		/// <summary>
		/// Prefix of every cache key CheckContent reads and writes; being protected, it can be
		/// given another value so entries are kept apart from other keys.
		/// </summary>
		protected string availabilityCachePrefix = "SquareBatchdefault:";

		/// <summary>
		/// A default constructor
		/// without a deriving class, you get the square prints case
		/// </summary>
		public BatchSquarePrintsEnlargementsThermalAppController()
		{
		}

		/// <summary>
		/// Returns the Default product for the application
		/// </summary>
		/// <value>
		/// Returns the default product
		/// </value>
		protected override System.String DefaultProduct
		{
			get
			{
				// Fallback size used when the media type is absent or matches none of the cases
				// below, and also for thermal media when no output immediacy is set.
				string printSize = "6x6";

				// Square
				string mediaType = _settings[@"State\media-type"];

				if (mediaType != null)
				{
					// Matching is a case-insensitive substring test tried in the order thermal,
					// hub, lab, so a value such as "thermal,lab" takes the thermal branch.
					if (mediaType.ToLower().IndexOf("thermal") >= 0)
					{
						string output_immediacy = _settings[@"State\output-immediacy"];
						if (output_immediacy != null)
						{
							// Any immediacy containing btc, e.g. "btc-thermal", selects the BTC
							// thermal square size; any other value selects the thermal settings
							// size.
							if (output_immediacy.ToLower().IndexOf("btc") >= 0)
							{
								printSize = BtcSettings.Instance.ThermalSquarePrintProductsSizeDefault;
							}
							else
							{
								printSize = ThermalSettings.Instance.SquarePrintProductsSizeDefault;
							}
						}
					}
					else if (mediaType.ToLower().IndexOf("hub") >= 0)
					{
						printSize = HubSettings.Instance.SquarePrintProductsSizeDefault;
					}
					else if (mediaType.ToLower().IndexOf("lab") >= 0)
					{
						printSize = LabSettings.Instance.SquarePrintProductsSizeDefault;
					}
				}

				return printSize;
			}
		}
		/// <summary>
		/// Checks if the content for this application is available or not
		/// </summary>
		/// <returns>True/False</returns>
		protected override bool CheckContent()
		{
			string printSize = DefaultProduct;

			List<string> categories = new List<string>();
			// The single category sent to the product query is the same size that goes into the
			// cache key.
			categories.Add(DefaultProduct);

			string mediaType = _settings[@"State\media-type"];
			if (mediaType == null) mediaType = "";

			string outputDevice = _settings[@"State\Destination"];
			if (outputDevice == null) outputDevice = "";

			string outputImmediacy = _settings[@"State\output-immediacy"];
			if (outputImmediacy == null) outputImmediacy = "";

			// Example: size 6x6, media thermal and destination BehindTheCounterThermal give
			// "SquareBatchdefault:6x6:thermal:BehindTheCounterThermal"; with no destination the
			// last part is left off.
			string key = availabilityCachePrefix + categories[0] + ":" + mediaType;
			if (outputDevice.Length > 0)
			{
				key += ":" + outputDevice;
			}
			if (AvailabilityInformationCache.Contains(key))
			{
				bool status = AvailabilityInformationCache.GetBool(key);

				_log.LogDebug("AIC {0} returning {1}", key, status);

				return status;
			}

			bool ret;

			Hashtable param = new Hashtable(1);
			// The media type is added even when empty, so the query always carries a MediaType
			// entry.
			param.Add(eDestinationProperty.MediaType, mediaType);

			if (outputDevice.Equals("BehindTheCounterThermal"))
			{
				param.Add(eDestinationProperty.BehindTheCounter, "true");
			}

			ret = true;

			ProductSelectionList productList = null;

			switch (outputDevice)
			{
				case "BehindTheCounterThermal":
					{
						string[] destinations = null;
						// With no media type set, only destinations enabled for thermal media are
						// considered.
						if (mediaType.Length == 0)
						{
							DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.thermal, MultiheadHelper.DPSSlot, out destinations);
						}
						else
						{
							List<string> mediaTypeList = new List<string>();
							// A comma-separated media type such as "thermal,lab" is looked up one
							// entry at a time, and the enabled destinations of each are joined.
							mediaTypeList.AddRange(mediaType.Split(','));

							List<string> destinationsList = new List<string>();
							
							foreach (string mt in mediaTypeList)
							{
								string[] d = null;
								DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mt, MultiheadHelper.DPSSlot, out d);
								if (d != null && d.Length > 0)
								{
									destinationsList.AddRange(d);
								}
							}

							destinations = destinationsList.ToArray();
						}

						// If no destination is enabled, productList stays null and the check
						// returns false.
						if (destinations != null && destinations.Length > 0)
						{
							productList = ProductSupportMgr.Mgr.GetProductsEx(null, null, null, null, 0, destinations, param, categories.ToArray(), true, _factory);
						}
						break;
					}
				default:
					{
						// Any other destination, including none, queries without a destination
						// list.
						productList = ProductSupportMgr.Mgr.GetProductsEx(null, null, null, null, 0, null, param, categories.ToArray(), true, _factory);

						_log.LogDebug("default path, media_type {0}, product count {1}", mediaType, (productList == null ? 0 : productList.Count));
						break;
					}
			}

			// Both outcomes are cached under the key, so availability for it is not queried again.
			if (productList == null || productList.Count == 0)
				ret = false;

			// caching
			AvailabilityInformationCache.SetBool(key, ret);

			return ret;
		}

	}
}
