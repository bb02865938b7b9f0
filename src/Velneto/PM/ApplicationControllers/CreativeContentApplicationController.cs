/*
 * Decides whether a creative-content menu option has anything to show by going from configured
 * product categories to product IDs, and from those to designs held by the content service.
 * CheckContent first copies the category, media-type and destination settings into fields. Only
 * when the base content check passes does it rebuild the product ID list, turn each ID into a
 * filter set and query the content service. GetProductIds must run before SetupSearchFilters, and
 * both before LoadContent, because each step reads the list the step before it filled. Subclasses
 * override SetupSearchFilters to search another content category, and each outcome is cached under
 * a key built from the settings.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Velneto.RetailPlatform.BusinessObjects;

using Velneto.RetailPlatform.Logging;

using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ContentService.ServiceRef;


namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class CreativeContentApplicationController : ApplicationControllerBase
    {
        /// <summary>
        /// The content query starts at the first result and asks for a single design, because one
        /// hit is enough to prove that content exists.
        /// </summary>
        private const int START_INDEX = 0;
        private const int SEARCH_NUM = 1;

        protected string[] _productCategoriesArray;
        /// <summary>
        /// Holds one filter set per product ID. SetupSearchFilters fills it and LoadContent reads
        /// it. It is cleared together with _productIDs before every uncached check, because the
        /// instance keeps both lists between calls.
        /// </summary>
        protected List<Filter[]> _filterArrays = new List<Filter[]>();
        protected List<string> _productIDs = new List<string>();
        protected string _productCategories = "";
        protected string _mediaType = "";
        protected string _appDestinations = "";

        
        public CreativeContentApplicationController()
            : base()
        {

        }
        #region ApplicationControllerBase overrides
        protected override bool CheckContent(bool forceBTCthermal)
        {
            bool contentExists = false;
            string keyValue = "";

            _productCategories = _settings["ProductCategories"];
            _productCategoriesArray = _settings["ProductCategories"].Split(new char[] { ',' });
            _mediaType = _settings["State\\media-type"];
            _appDestinations = _settings["State\\Destination"];

            if (_mediaType == null)
                _mediaType = "";
            if (_appDestinations == null)
                _appDestinations = "";

            // For example, categories "A,B", media "FlatCard" and an empty destination give the
            // key "prodcats:A,B:FlatCard". A destination of "BehindTheCounterThermal" would append
            // ":BehindTheCounterThermal" to that key.
            keyValue = "prodcats:" + _productCategories + ":" + _mediaType;
            if (_appDestinations.Length > 0)
                keyValue += ":" + _appDestinations;

            // On a cache hit the product lookup and the content-service query are both skipped.
            if (AvailabilityInformationCache.Contains(keyValue) == true)
            {
                contentExists = AvailabilityInformationCache.GetBool(keyValue);
                _log.LogDebug("AIC {0} returning {1}", keyValue, contentExists);
            }
            else
            {
                // The second base check, with the thermal flag set, runs only when the first one
                // returns false.
                contentExists = base.CheckContent(false) || base.CheckContent(true);

                if (contentExists)
                {
                    // The lists are cleared first so that IDs and filters from an earlier settings
                    // combination do not leak into this check.
                    _productIDs.Clear();
                    _filterArrays.Clear();

                    GetProductIds();
                    SetupSearchFilters();

                    // If no product IDs came back, there are no filter sets and LoadContent
                    // returns false, so the option counts as empty even though the base check
                    // passed.
                    contentExists = LoadContent();
                }
                // Both true and false results are stored, so later calls with the same key return
                // this value without querying again.
                AvailabilityInformationCache.SetBool(keyValue, contentExists);
            }
            return contentExists;
        }

        #endregion ApplicationControllerBase overrides

        #region Methods
        protected virtual void GetProductIds()
        {
            try
            {
                Hashtable props = new Hashtable(1);
                props.Add(eDestinationProperty.MediaType, _mediaType);
                // Behind-the-counter thermal output adds the BehindTheCounter property to the
                // properties that filter the product lookup.
                if (_appDestinations.Equals("BehindTheCounterThermal"))
                {
                    props.Add(eDestinationProperty.BehindTheCounter, "true");
                }

                // Products are looked up only when at least one destination is enabled for the
                // media types. Otherwise _productIDs stays empty and the check fails.
                List<string> destList = GetDestinations(_mediaType);
                if (destList != null && destList.Count > 0)
                {
                    ProductSelectionList products = ProductSupportMgr.Mgr.GetProducts(_productCategoriesArray, null, null, null, 0, destList.ToArray(), props, null, true);
                    if (products != null)
                    {
                        foreach (ProductSelectionItem psItem in products)
                        {
                            _productIDs.Add(psItem.ProductID);
                        }
                    }
                }

            }
            catch (Exception EX)
            {
                // The message carries the settings and the derived values. Any IDs added before
                // the exception remain in _productIDs.
                string eString = "\nInformation:  ";
                if (_mediaType == null)
                    _mediaType = "";
                if (_appDestinations == null)
                    _appDestinations = "";

                eString += _settings.ToString() + "\n" + _productCategories + "\n" + _mediaType + "\n" + _appDestinations;
                _log.LogErr("Failure in creating product list for CreativeContentApplicationController:  " + eString + "\n" + EX);
                return;
            }
        }

        protected virtual void SetupSearchFilters()
        {

            foreach (string productID in _productIDs)
            {
                // Each product is searched within the Banner category on FlatCard media, so one
                // filter set is built per product.
                Filter[] filters = new Filter[] 
                    {new Filter(){ Grouping = GroupingType.CategoryId, Id = "Banner" },
                     new Filter(){ Grouping = GroupingType.MediaTypeId, Id = "FlatCard" },
                     new Filter(){ Grouping = GroupingType.ProductId, Id = productID }};

                _filterArrays.Add(filters);
            }
        }

        protected virtual List<string> GetDestinations(string mediaType)
        {
            //Destination Mgr doesn't support multiple media types in one call.  So lets
            //parse the string and create a list of allowed destinations.
            eMediaType media = eMediaType.none;
            string[] dests = null;
            List<string> destList = new List<string>();
            // The media string is split on commas because destinations are fetched one media type
            // per call. An entry that is not a defined eMediaType name leaves media at its
            // previous value, which is none for the first entry.
            string[] mediaArray = mediaType.Split(new char[] { ',' });
            for (int i = 0; i < mediaArray.Length; i++)
            {
                if (Enum.IsDefined(typeof(eMediaType), mediaArray[i]))
                    media = (eMediaType)Enum.Parse(typeof(eMediaType), mediaArray[i]);
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(media, out dests);
                if (dests != null)
                {
                    foreach (string dest in dests)
                    {
                        // A destination that is enabled for several media types is added only
                        // once.
                        if (!destList.Contains(dest))
                            destList.Add(dest);
                    }
                }
            }
            return destList;
        }

        private bool LoadContent()
        {
            bool foundContent = false;

            foreach (Filter[] filters in _filterArrays)
            {
                bool totalCountCorrect = false;
                GetContentResponse contentResponse = CreativeContentApplicationControllerHelper.Instance.ContentAccess.GetContentDesigns(filters, START_INDEX, SEARCH_NUM, out totalCountCorrect);

                // The loop stops at the first product whose query returns any design.
                if (contentResponse.Content.Length != 0)
                {
                    foundContent = true;
                    break;
                }
            }
            return foundContent;
        }
    }

    #endregion Methods    
}
