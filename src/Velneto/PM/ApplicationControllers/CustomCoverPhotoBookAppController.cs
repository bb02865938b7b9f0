/*
 * Decides whether this photo book entry has content to offer. After the base photo book checks
 * pass, it gathers the enabled destinations for the session's media types and asks product support
 * for matching products at those destinations. It succeeds once any product has a non-empty CCov
 * list. GetDestinations turns the comma-separated media-type setting into a de-duplicated
 * destination list, which CheckContent must have before it can query products.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Velneto.PM.Common.Session;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.ApplicationControllers;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Input;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Analytics;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.PM.ShoppingCart;
using Velneto.PM.ContentInteractor;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.ServicePrints;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class CustomCoverPhotoBookAppController : PhotoBookAppController
    {

        public CustomCoverPhotoBookAppController() : base() { }

        protected override bool CheckContent()
        {
            bool ok = base.CheckContent();
            if (!ok)
            {
                return false;
            }

            // Categories come as a comma-separated setting, and the entries are not trimmed. When
            // the setting is blank, prodCategories stays null and is passed to GetProducts as
            // null.
            string productCategories = _settings["ProductCategories"];
            string[] prodCategories = null;

            string mediaType = _settings[@"State\media-type"];

            if (!String.IsNullOrWhiteSpace(productCategories))
            {
                prodCategories = productCategories.Split(new char[] { ',' });
            }

            // make sure mediaType is set before looking up destinations
            if(mediaType == null) { mediaType = ""; }

            List<string> destinations = GetDestinations(mediaType);

            // With no enabled destination, no product query is made and the check fails.
            if ((null == destinations) || (destinations.Count == 0))
            {
                return false;
            }

            // Get the filter params for the call to the CDS    
            // Get the APEX Option Value
            string immediacyValue = _settings[@"State\output-immediacy"];
            string destination = _settings[@"State\Destination"];

            // This is true when output-immediacy contains "btc" anywhere in its value, or when the
            // destination is exactly BehindTheCounterThermal.
            bool bApexAllowed = ((!String.IsNullOrEmpty(immediacyValue) && immediacyValue.Contains("btc") ||
                (!String.IsNullOrEmpty(destination) && (destination == "BehindTheCounterThermal"))));

            Hashtable filterParams = new Hashtable();
            // The filter is added only when all three conditions hold. mediaType is compared as a
            // whole string, so "lab,thermal" is not equal to "lab" and still qualifies.
            if ((mediaType != "lab") &&
                (true == bApexAllowed) &&
                (true == EnablerManager.IsDeviceEnabled("APEX")))
                filterParams.Add(eDestinationProperty.IsBTCAPEX, "true");

            bool availability = false;

            // Find out if there are any products that fit our category and destinations
            Velneto.RetailPlatform.ProductSupport.ProductSelectionList prodList = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProducts(prodCategories, null, null, null, 0, destinations.ToArray(), filterParams, null, true);

            // Check for ccov list
            if (null != prodList)
            {
                // The first product with a non-empty CCov list sets availability and stops the
                // search. A null list, or no such product, leaves availability false.
                foreach (ProductSelectionItem prod in prodList)
                {
                    // Get desired ccov
                    List<PhotoBookHelper.CCovInfo> ccovs = PhotoBookHelper.Instance.GetCCovList(prod.ProductID);
                    // At least ONE CCov needed
                    if ((ccovs != null) && (ccovs.Count > 0))
                    {
                        // FOUND
                        availability = true;
                        break;
                    }
                }
            }
            return availability;
        }


        /// <summary>
        /// Returns the enabled destinations for every token of the comma-separated media type, in
        /// first-seen order and without duplicates. For example, "" gives one empty token, which is
        /// not a defined eMediaType name.
        /// </summary>
        private List<string> GetDestinations(string mediaType)
        {
            string[] destinationArray = null;
            // Holds the enum's default value until a token parses. A token that is not a defined
            // name, such as one with a leading space, reuses the previous token's type or this
            // default.
            eMediaType medType = new eMediaType();
            List<string> destList = new List<string>();
            string[] mediaTypeArray = mediaType.Split(',');

            for (int i = 0; i < mediaTypeArray.Length; i++)
            {
                //This check is needed in the case where we have no media-type set, default to lab
                if (System.Enum.IsDefined(typeof(eMediaType), mediaTypeArray[i]))
                {
                    medType = (eMediaType)System.Enum.Parse(typeof(eMediaType), mediaTypeArray[i]);
                }

                // The Contains check below drops destinations already collected from earlier
                // tokens.
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(medType, out destinationArray);

                if (null != destinationArray)
                {
                    foreach (string dest in destinationArray)
                    {
                        if (!destList.Contains(dest))
                        {
                            destList.Add(dest);
                        }
                    }
                }
            }

            return destList;
        }
    }
}
