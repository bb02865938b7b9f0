using System;
using System.Collections;
using System.Collections.Specialized;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.AppObjects;
using Velneto.PM.AppObjects.PromotionManagement;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// Base ApplicationController for promotion applications.
	/// </summary>
	[System.CLSCompliant(false)]
	public class PromoAppControllerBase : ApplicationControllerBase
	{
		/// <summary>
		/// Index in PromoInfoList this application uses
		/// </summary>
		protected int promoIndex;

		/// <summary>
		/// promo we are using
		/// </summary>
		protected PromoInfo myApp;

		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public PromoAppControllerBase():base()
		{
		}
		#endregion

		/// <summary>
		/// Determines if the user should be offered this application
		/// initializes promoIndex so it can be used by virtual functions called in
		/// our base GetAvailability
		/// </summary>
		/// <param name="settings">The source for settings.</param>
		public override Availability GetAvailability(ISettingsSource settings)
		{
			promoIndex = Convert.ToInt32(settings["PromotionIndex"]);

			myApp = PromotionManager.GetActiveAppPromo(promoIndex);

			if(myApp == null)
			{
				return Velneto.PM.KioskMenuManagement.Availability.Hidden;
			}

			return base.GetAvailability(settings); //look for enablers, dependencies, output-devices, content 
		}

        /// <summary>
        /// Checks the output-device availability.
        /// </summary>
        /// <returns>whether there is an output-device available.</returns>
		protected override bool CheckOther()
		{
			string stateParams = myApp.StateParameters;
			string mediaType = null;
			string productList = null;

			if (stateParams != null)
			{
				string[] parms = stateParams.Trim().Split(',');

				int n = 0;
				foreach (string strName in parms)
				{
					if (n >= 2)
					{
						break;
					}
					if (strName.Equals("media-type"))
					{
						mediaType = myApp.GetStateParameter(strName);
						n++;
					}
					if (strName.Equals("Products"))
					{
						productList = myApp.GetStateParameter(strName);
						n++;
					}
				}

				if (n >= 2)
				{
					// if multiple patches, check if any match
					if (mediaType != null && mediaType.IndexOf(",") >= 0)
					{
						string[] mtarray = mediaType.Trim().Split(',');
						for (int i = 0; i < mtarray.Length; ++i)
						{
							Hashtable mht = new Hashtable(1);
							mht.Add(eDestinationProperty.MediaType, mtarray[i]);

							StringCollection reasonsNotEnabled = null;
							if (DestinationMgr.Mgr.DestinationEnabled(mht, out reasonsNotEnabled))
							{
								mediaType = mtarray[i];
								i = mtarray.Length;
							}
						}
					}

					Hashtable ht = new Hashtable(1);
					ht.Add(eDestinationProperty.MediaType, mediaType);

					string outputDevice = _settings[@"State\Destination"];
					if (outputDevice == null) outputDevice = "";
					if (outputDevice.Equals("BehindTheCounterThermal"))
					{
						ht.Add(eDestinationProperty.BehindTheCounter, "true");
					}

					if (!DestinationMgr.Mgr.DestinationAvailable(ht))
					{
						return false;
					}

					if (productList == null) productList = "";
					string[] mainarray = productList.Trim().Split(',');

					switch (outputDevice)
					{
						case "BehindTheCounterThermal":
							{
								// if we get this far, either the media-type is thermal or no patch element so all destinations are possible
								string[] destinations = null;
								DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.thermal, MultiheadHelper.DPSSlot, out destinations);

								ProductSelectionList pl = ProductSupportMgr.Mgr.GetProductsEx(null, null, null,
									null, 0, destinations, ht, mainarray,
									true, _factory);

								if (pl == null || pl.Count == 0)
								{
									return false;
								}
								break;
							}
						default:
							{
								// This is a "regular" destination.
								ProductSelectionList pl = ProductSupportMgr.Mgr.GetProductsEx(null, null, null,
									null, 0, null, ht, mainarray,
									true, _factory);
								
								if (pl == null || pl.Count == 0)
								{
									return false;
								}
								break;
							}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Sets state values based on the promoIndex and then the promo info.  
		/// Fixes media-type if it contained a comma separeted  list
		/// </summary>
		/// <param name="state">State based upon MenuItem NavPath</param>
		protected override void SetStateValues(State state)
		{
			base.SetStateValues(state);

			SetPromoStateValues(state);
		}

		/// <summary>
		/// Access the settings.
		/// </summary>
		/// <param name="valName">The name of the setting.</param>
		/// <returns>The setting value or null if it can't be found.</returns>
		public override string this[string valName]
		{
			get
			{
				switch (valName)
				{ 
					case "GUI\\TextKey":
						return myApp.PromoName;
					case "GUI\\GraphicKey":
						return myApp.PromoGraphic;
					case "GUI\\SlideShowKey":
						return myApp.PromoSlideShow;
					case "GUI\\MarketingText":
						return myApp.PromoMarketingMessage;
					case "GUI\\MarketingTextContent":
						return myApp.PromoMarketingContent;
					case "LaunchName":
						return myApp.PromoAppNav;
					case "InputDevices":
						return myApp.RequiredInputs;
					default:
						return base[valName];
				}
			}
		}

		/// <summary>
		/// Sets state values as specified by promoInfo
		/// </summary>
		/// <param name="state">State based upon MenuItem NavPath</param>
		protected void SetPromoStateValues(State state)
		{
			string stateParams = myApp.StateParameters;
			if (state != null && stateParams != null)
			{
				string[] parms = stateParams.Trim().Split(',');

				foreach (string stateKeyName in parms)
				{
					string stateValue = myApp.GetStateParameter(stateKeyName);
					
					if (stateValue != null && stateValue.Trim().Length > 0)
					{
						state[stateKeyName] = stateValue;
					}
				}
			}

			state["UseDPOFDialog.bypass"] = true;
			state["maximum-print-count"] = MaxPrintCount;
			state["maximum-wide-print-count"] = MaxWidePrintCount;

			string productSize = null;
			string mediaType = (string)state["media-type"];
			if (mediaType != null && mediaType.IndexOf(",") >= 0)
			{
				string[] mtarray = mediaType.Trim().Split(',');
				for (int i = 0; i < mtarray.Length; ++i)
				{
					Hashtable mht = new Hashtable(1);
					mht.Add(eDestinationProperty.MediaType, mtarray[i]);

					StringCollection reasonsNotEnabled = null;
					if (DestinationMgr.Mgr.DestinationEnabled(mht, out reasonsNotEnabled))
					{
						mediaType = mtarray[i];
						state["media-type"] = mediaType;
						i = mtarray.Length;
					}
				}
			}

			if (mediaType != null)
				productSize = _batchConfigHelper.GetDefaultSize(mediaType);

			if (productSize != null)
			{
				state["default-product"] = productSize;
			}
		}
		/// <summary>
		/// Gets the image enhance mode used for promotions.
		/// </summary>
		protected override string OnRampEnhanceMode
		{
			get { return "Promo"; }
		}
	}
}
