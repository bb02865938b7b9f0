/*
 * Decides whether batch enlargement prints can be offered for the current output and media
 * settings. It picks up to two favorite standard-size product categories from one of four settings
 * singletons. It builds an availability key from them and returns a cached answer when one exists.
 * Otherwise it gathers the enabled destinations for the output path and queries the product
 * catalog for those categories, then caches the result.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.MultiheadHelper;
using System.Collections.Generic;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// Summary description for BatchEnlargementsPrintsAppController.
	/// </summary>
	[CLSCompliant(false)]
	public class BatchEnlargementsPrintsAppController  : ApplicationControllerBase
	{


		public BatchEnlargementsPrintsAppController()
		{

		}

		#region Dynamic Content Check

		/// <summary>
		/// Checks whether the favorite standard print sizes for the configured output are available
		/// </summary>
		/// <returns>true if at least one matching product is available</returns>
		protected override bool CheckContent()
		{
			// Both state values may be null; a null destination still falls through to the thermal
			// favorites and later yields false.
			string destination = _settings["State\\output-immediacy"];
			string mediaType =  _settings["State\\media-type"];
			string destinationerror = "";
			string logicalname = "";

			// Media type "Hub" wins over any destination. "Hours" and "BTC-Lab" match
			// case-insensitively and use the lab favorites, and "BTC-Thermal" uses the BTC thermal
			// favorites. Every other value, including null, uses the thermal favorites.
			if ((mediaType!= null) && (mediaType == "Hub"))
			{
				 destinationerror = Velneto.PM.AppObjects.HubSettings.Instance.PrintProductsStandardSizeFavorite1;
				 logicalname = Velneto.PM.AppObjects.HubSettings.Instance.PrintProductsStandardSizeFavorite2;
			}
			else if ((destination!= null)&&((destination.ToString().ToLower() == "Hours".ToLower())||(destination.ToString().ToLower() == "BTC-Lab".ToLower())))
			{
				destinationerror = Velneto.PM.AppObjects.LabSettings.Instance.PrintProductsStandardSizeFavorite1;
				logicalname = Velneto.PM.AppObjects.LabSettings.Instance.PrintProductsStandardSizeFavorite2;
            }
			else if ((destination!= null)&&(destination.ToString().ToLower() == "BTC-Thermal".ToLower()))
			{
                destinationerror = Velneto.PM.AppObjects.BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1;
                logicalname = Velneto.PM.AppObjects.BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2;
			}
			else
			{
				destinationerror = Velneto.PM.AppObjects.ThermalSettings.Instance.PrintProductsStandardSizeFavorite1;
				logicalname = Velneto.PM.AppObjects.ThermalSettings.Instance.PrintProductsStandardSizeFavorite2;
			}

			// A favorite of "none", in any letter case, becomes empty so it is left out of both
			// the key and the category list. For example, favorites "None" and "X" give prodcat1
			// "X".
			if (destinationerror.ToLower().Equals("none"))
			{
				destinationerror = "";
			}

			if (logicalname.ToLower().Equals("none"))
			{
				logicalname = "";
			}

			//None is not a product so don't build up the enlargement category for this
			string prodcat1 = destinationerror + logicalname;

			//get the media-type if set so that we have the correct key for availability
			if (mediaType == null)
				mediaType = "";


			// With favorites "A" and "B", an empty media type and destination "Hours", the key is
			// "prodcats:Enlargement:AB::Hours". A null destination concatenates as empty.
			string key = "prodcats:Enlargement:" + prodcat1 + ":" + mediaType + ":" + destination;

			// A non-empty destination type is appended as an extra key segment, so different
			// destination types keep separate cache entries.
			string destination_type = _settings["State\\Destination"];
			if (destination_type == null)
				destination_type = "";

			//add the destination Type just in case they customize
			if (destination_type.Length > 0)
				key += ":" + destination_type;


			// A cached answer skips all destination and product lookups. Only settings that change
			// the key trigger a fresh query.
			if (AvailabilityInformationCache.Contains(key))
				return AvailabilityInformationCache.GetBool(key);

			string [] productCategories = null;

			// Only non-empty favorites become categories. When both are empty, false is cached
			// under this key, so later calls return it from the cache.
			if (destinationerror.Length > 0 && logicalname.Length > 0)
			{
                productCategories  = new string[2] {destinationerror, logicalname};
            }
			else if (destinationerror.Length > 0)
			{
                productCategories  = new string[1] {destinationerror};
            }
			else if (logicalname.Length > 0)
			{
                productCategories  = new string[1] {logicalname};
            }
			else
			{
				AvailabilityInformationCache.SetBool(key, false);
				return false;
			}

			// Filters passed to the product query: the media type only when one is set, and the
			// behind-the-counter flag only for the exact destination type
			// "BehindTheCounterThermal".
			Hashtable destinationProperties = new Hashtable(1);
			if (mediaType.Length > 0)
				destinationProperties.Add(eDestinationProperty.MediaType, mediaType);

			if (destination_type.Equals("BehindTheCounterThermal"))
				destinationProperties.Add(eDestinationProperty.BehindTheCounter, "true");

			bool returnValue = true;

			ProductSelectionList list = null;
			string[] destinations = null;

			// With a null destination no query runs, list stays null and the result is false.
			if (destination != null)
			{
                // For BTC thermal output, destinations are looked up for the DPS slot. With no
                // media type the Photo media type is used.
                if (destination.Equals("btc-thermal", StringComparison.OrdinalIgnoreCase))
				{
					if (mediaType.Length == 0)
						DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.Photo, (int)Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot, out destinations);
					else
					{
                            
						// A comma-separated media type such as "P,Q" is looked up once per entry,
						// and the results are concatenated.
						string[] mediaTypes = mediaType.Split( new char[] {','} );
						System.Collections.ArrayList alDestinations = new System.Collections.ArrayList();
						foreach (string mType in mediaTypes)
						{
							string[] d;
							DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mType, (int)Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot, out d);
                            if (d != null && d.Length > 0)
                            {
                                alDestinations.AddRange(d);
                            }
						}
						destinations = (string[])alDestinations.ToArray(typeof(string));
					}

					list = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, destinations, destinationProperties, productCategories, true);
				}
				else if (destination.Equals("seconds"))
				{
					// The "seconds" destination uses only the enabled local thermal destinations.
					DestinationMgr.Mgr.GetEnabledThermalLocalDestinations(out destinations);
					list = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, destinations, destinationProperties, productCategories, true);
				}
                else if (mediaType != null && mediaType == "Hub")
                {
                    // The Hub lookup uses the media type-only overload with no slot argument.
                    System.Collections.ArrayList alDestinations = new System.Collections.ArrayList();
                    string[] d;
                    DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaType, out d);
                    if (d != null && d.Length > 0)
                    {
                        alDestinations.AddRange(d);
                    }
                    destinations = (string[])alDestinations.ToArray(typeof(string));
                    list = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, destinations, destinationProperties, productCategories, true);
                }
				else
				{
					// Any other destination, such as "Hours" or "BTC-Lab", queries the enabled lab
					// destinations.
					DestinationMgr.Mgr.GetEnabledLabDestinations(out destinations);
					list = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, destinations, destinationProperties, productCategories, true);
				}

			}

			//no product returned meanst this type of enlargement not supported, do not show button
			if ((list == null)||(list.Count == 0))
			{
				// An empty or missing product list means this enlargement type is unsupported for
				// the current settings.
				returnValue = false;
			}

			// The result is stored under the full key so the next check with identical settings is
			// answered from the cache.
			if (key!=null)
			{
				//cache availability for each product and product size/media-type
				AvailabilityInformationCache.SetBool(key, returnValue);
			}
			else
			{
				returnValue=false;
			}



			return returnValue;
		}

		#endregion
	}

}
