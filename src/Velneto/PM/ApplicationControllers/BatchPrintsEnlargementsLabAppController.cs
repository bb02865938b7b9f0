/*
 * Decides whether the batch prints application has any product for the default print size and the
 * media type held in the settings. A result already stored in AvailabilityInformationCache for
 * that size and media type is returned as is; otherwise ProductSupportMgr is queried and the
 * outcome is stored.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.ProductSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.ApplicationControllers
{
	/// <summary>
	/// ApplicationController for the BatchPrints#x#Lab theme.
	/// </summary>
	[System.CLSCompliant(false)]
	public class BatchPrintsEnlargementsLabAppController : ApplicationControllerBaseLab
	{
		#region Constructors
		/// <summary>
		/// A default constructor
		/// </summary>
		public BatchPrintsEnlargementsLabAppController()
		{
		}
		#endregion
		/// <summary>
		/// This method checks that the content is available.
		/// </summary>
		/// <returns>True/False value if the content is available</returns>
		protected override bool CheckContent()
		{
			string printSize = DefaultProduct;

			string mediaType = _settings[@"State\media-type"];
			if (mediaType == null) mediaType = "";

			// Example: size 4x6 and media type lab give the key "Batchdefault:4x6:lab"; with no
			// media type the key ends in a colon.
			string key = "Batchdefault:" + printSize + ":" + mediaType;
			if (AvailabilityInformationCache.Contains(key)) 
			{
				return AvailabilityInformationCache.GetBool(key);
			}		

			string[] allCategories = new string[] { printSize };

			Hashtable param = new Hashtable(1);
			// An empty media type adds no filter, so products of any media type in the size
			// category count.
			if (mediaType.Length > 0)
			{
				param.Add(eDestinationProperty.MediaType, mediaType);
			}

			bool ret;
			
			ProductSelectionList productList;
	
			ret = true;
			productList = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, null, param, allCategories, true);

			if (productList == null || productList.Count == 0)
				ret = false;

			// Both true and false are cached, so a later call with the same key skips the product
			// query.
			AvailabilityInformationCache.SetBool(key, ret);

			return ret;
		}
	}
}
