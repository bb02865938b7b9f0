using System;
using System.Collections;
using Velneto.PM.ApplicationControllers;
using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
    /// <summary>
    /// Summary description for BatchPrintsEnlargementsThermalAppController.
    /// </summary>
    [CLSCompliant(false)]
    public class BatchPrintsEnlargementsThermalAppController : ApplicationControllerBase
    {
        protected string availabilityCachePrefix = "Batchdefault:";

        public BatchPrintsEnlargementsThermalAppController()
        {
        }

        /// <summary>
        /// Checks whether the default product is available for the configured media type
        /// </summary>
        /// <returns>true if at least one matching product is available</returns>
        protected override bool CheckContent()
        {
            string product = DefaultProduct;

            //get the media-type if set so that we have the correct key for availability
            string mediaType = _settings["State\\media-type"];
            if (mediaType == null)
                mediaType = "";

            //check the cache first
            string key = availabilityCachePrefix + product + ":" + mediaType;
            if (AvailabilityInformationCache.Contains(key))
                return AvailabilityInformationCache.GetBool(key);

            string [] productCategories = {product};
            Hashtable destinationProperties = new Hashtable(1);
            if (mediaType.Length > 0)
                destinationProperties.Add(eDestinationProperty.MediaType, mediaType);

            bool returnValue = true;

            ProductSelectionList list = ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, null, destinationProperties, productCategories, true);

            //no product returned meanst this type of enlargement not supported, do not show button
            if ((list == null)||(list.Count == 0))
            {
                returnValue = false;
            }

            //cache availability for each product and product size/media-type
            AvailabilityInformationCache.SetBool(key, returnValue);

            return returnValue;
            
        }
    }
}
