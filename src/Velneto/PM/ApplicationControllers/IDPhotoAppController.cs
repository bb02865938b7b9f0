/*
 * Decides whether ID photo products exist for the default photo ID size, media type and
 * destination. It also records in the state whether the photo ID category offers more than one
 * product. DefaultProduct picks the size from the output immediacy setting. CheckContent uses that
 * size to reuse or query availability, then calls CheckProductList, which caches the more-than-one
 * flag under a key built from the media type alone. SetStateValues copies that flag into the
 * state, so it only finds it after CheckContent has run for the same media type.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.AppObjects;
using System.Collections;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the IDPhoto theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class IDPhotoAppController : ApplicationControllerBaseLab
	{
		#region Fields
		/// <summary>
		/// Result of the last CheckProductList query: true when the photo ID category returned more
		/// than one product; this is also the value cached.
		/// </summary>
		protected bool _productListStatus;
		#endregion

		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public IDPhotoAppController()
		{
			_productListStatus = false;
		}
		#endregion

		/// <summary>
		/// Sets the session-state bypass-white-border entry to the task id. When the
		/// more-than-one-product flag is cached, it is copied into the state entry
		/// product-list-1-or-less; otherwise that entry is left unset.
		/// </summary>
		protected override void SetStateValues(State state)
		{
			base.SetStateValues(state);

			Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(state.TaskId);
			Hashtable sessionState = (Hashtable) session.GetBusinessObject("session-state");
			sessionState["bypass-white-border"] = state.TaskId;	

			string mediaType = _settings[@"State\media-type"]; //maybe null
			
			// A null media type concatenates as empty, so this key matches the one
			// CheckProductList builds from the empty media type CheckContent passes.
			string productArray = "PhotoIdProductList1orLess:" + mediaType;

			if (AvailabilityInformationCache.Contains(productArray))
			{
				state["product-list-1-or-less"] = AvailabilityInformationCache.GetBool(productArray);
			}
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
				string IDPhotoOutput = _settings[@"State\output-immediacy"];
				if (IDPhotoOutput != null)
				{
					// Hours or btc-lab, in any case, select the lab size and btc-thermal the BTC
					// thermal size; anything else, including no setting, falls through to the
					// thermal size.
					if (IDPhotoOutput.ToString().ToLower() == "hours" || IDPhotoOutput.ToString().ToLower() == "btc-lab")
						return LabSettings.Instance.PrintProductsPhotoIDSizeDefault;

				}
				if (IDPhotoOutput != null && IDPhotoOutput.ToString().ToLower() == "btc-thermal")
					return BtcSettings.Instance.ThermalPrintProductsPhotoIDSizeDefault;

				return ThermalSettings.Instance.PrintProductsPhotoIDSizeDefault;
			}
		}

		/// <summary>
		/// Checks if the content for this application is available or not
		/// </summary>
		/// <returns>True/False</returns>
		protected override bool CheckContent()
		{
			bool result = false;

			string printSize = DefaultProduct;

			string mediaType = _settings[@"State\media-type"]; //maybe null

			// Figure out a "cache key"
			if (mediaType == null) mediaType = "";

			// The key has the form IDdefault:size:media, with :destination appended only when a
			// destination is set.
			string key = "IDdefault:" + printSize + ":" + mediaType;

			string destination = _settings[@"State\Destination"];
			if (destination == null) destination = "";
			if (destination.Length > 0)
			{
				key += ":" + destination;
			}

			if (AvailabilityInformationCache.Contains(key))
			{
				result = AvailabilityInformationCache.GetBool(key);
			}
			else
			{
				string[] allCategories = new string[] { printSize };

				Hashtable param = new Hashtable(1);
				if (mediaType.Length > 0)
				{
					param.Add(eDestinationProperty.MediaType, mediaType);
				}

				if (destination.Equals("BehindTheCounterThermal"))
				{
					param.Add(eDestinationProperty.BehindTheCounter, "true");
				}

				ProductSelectionList productList;
				switch (destination)
				{
					case "BehindTheCounterThermal":
						{
							string[] destinations = null;
							// The media type setting is not used to choose destinations here; only
							// those enabled for thermal media are passed.
							DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.thermal, MultiheadHelper.DPSSlot, out destinations);

							productList = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, destinations, param, allCategories, true);
							break;
						}
					default:
						productList = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, null, param, allCategories, true);
						break;
				}
				// Only a positive result is cached, so a null or empty list leads to a fresh query
				// on every call.
				if (productList == null || productList.Count == 0)
				{
					result = false;
				}
				else
				{
					result = true;
					AvailabilityInformationCache.SetBool(key, result);
				}
			}

			// Runs whether or not availability came from the cache; it returns at once when its
			// own key is already cached.
			CheckProductList(mediaType);
			return result;
		}

		/// <summary>
		/// Gets the image enhance mode used for ID photos.
		/// </summary>
		protected override string OnRampEnhanceMode 
		{
			get 
			{
			    ImagingPrefsHelper imagingPrefsHelper = new ImagingPrefsHelper();
				string mode = imagingPrefsHelper.IDImageProcessing;
				// The None and KPT preference values map to ID-photo-specific modes; any other
				// value is passed through unchanged.
				if (mode.Equals("None"))
					return "IDPhotoColorAdjust";
				else if (mode.Equals("KPT"))
					return "IDPhotoKPT";
				else
					return mode;
			}
		}

		/// <summary>
		/// Caches whether more than one product of the "ProdCat_PhotoId" category
		/// is available for the given media type.
		/// </summary>
		private void CheckProductList(string mediaType)
		{
			string key = "PhotoIdProductList1orLess:" + mediaType;

			if (AvailabilityInformationCache.Contains(key))
			{
				return;
			}

			ProductSelectionList productList = null;

			string[] allCategories = new string[] {"ProdCat_PhotoId"};
			Hashtable param = new Hashtable(1);
			// The media type filter is added even when it is empty.
			param.Add(eDestinationProperty.MediaType, mediaType);
			
			productList = ProductSupportMgr.Mgr.GetProducts(allCategories, null, null, null, 0, null, param, null, true);
			// A null list or one with zero or one product gives false; two or more give true.
			if (productList == null || productList.Count<= 1)
			{		
				_productListStatus =  false;
			}
			else
			{
				_productListStatus = true;
			}

			AvailabilityInformationCache.SetBool(key, _productListStatus);
		}
	}
}
