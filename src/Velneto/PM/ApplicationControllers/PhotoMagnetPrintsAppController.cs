/*
 * Decides whether photo magnet prints are available. It checks whether the default product exists
 * for the current media type and destination, and caches the answer. DefaultProduct picks the
 * product from the media type and the output immediacy. CheckContent then builds a cache key from
 * it and, on a miss, asks the product manager for that single product name, limited to DPS-slot
 * destinations in the behind-the-counter thermal case.
 */
using System;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using System.Collections;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class PhotoMagnetPrintsAppController : ApplicationControllerBase
    {
        /// <summary>
        /// The first part of every availability cache key this controller writes.
        /// </summary>
        protected string availabilityCachePrefix = "PhotoMagnetBatchdefault:";

        public PhotoMagnetPrintsAppController() :
            base()
        {
        }

        protected override string DefaultProduct
        {
            get
            {
                // the default product should be 'PhotoMagnet4x6' here

                string defaultProductID = "PhotoMagnet4x6";

                // from the media-type state var, figure out if this is a thermal or not, and choose products accordingly
                string appMediaType = _settings["State\\media-type"];
                // The thermal test is a case-insensitive substring match, so a media value such as
                // "FlatCard,thermal" also counts as thermal.
                if (appMediaType != null && appMediaType.ToLower().IndexOf("thermal") >= 0)
                {
                    // yep, it's a thermal.  Check if it's a BTC (or if there's a BTC state tag)

                    string appOutputImmediacy = _settings["State\\output-immediacy"];
                    // A thermal media type with no output-immediacy value keeps "PhotoMagnet4x6".
                    if (appOutputImmediacy != null)
                    {
                        // An immediacy value containing "btc" selects the behind-the-counter
                        // thermal default. Any other value selects the plain thermal default.
                        if (appOutputImmediacy.ToLower().IndexOf("btc") >= 0)
                        {
                            defaultProductID = BtcSettings.Instance.ThermalPrintProductsPhotoMagnetSizeDefault;
                        }
                        else
                        {
                            defaultProductID = ThermalSettings.Instance.PrintProductsPhotoMagnetSizeDefault;
                        }
                    }
                }
                return defaultProductID;
            }
        }

        protected override bool CheckContent()
        {
            string defaultProductID = DefaultProduct;

            System.Collections.Generic.List<string> prodNames = new System.Collections.Generic.List<string>();
            prodNames.Add(DefaultProduct);
            string media_type = _settings["State\\media-type"];
            if (media_type == null)
                media_type = "";
            string appDestinations = _settings["State\\Destination"];
            if (appDestinations == null)
                appDestinations = "";
            string outputImmediacyStateVar = _settings["State\\output-immediacy"];
            if (outputImmediacyStateVar == null)
                outputImmediacyStateVar = "";

            // For example, media "thermal" with no output immediacy and no destination gives
            // "PhotoMagnetBatchdefault:PhotoMagnet4x6:thermal".
            string keyValue = availabilityCachePrefix + prodNames[0] + ":" + media_type;
            if (appDestinations.Length > 0)
                keyValue += ":" + appDestinations;

            // A hit returns the stored answer without querying destinations or products.
            if (AvailabilityInformationCache.Contains(keyValue) == true)
            {
                bool resultValue = AvailabilityInformationCache.GetBool(keyValue);
                _log.LogDebug("AIC {0} returning {1}", keyValue, resultValue);
                return resultValue; 
            }
            else
            {
                Hashtable props = new Hashtable(1);
                props.Add(eDestinationProperty.MediaType, media_type);
                if (appDestinations.Equals("BehindTheCounterThermal"))
                {
                    props.Add(eDestinationProperty.BehindTheCounter, "true");
                }

                bool resultValue = true;

                ProductSelectionList products = null;
                if (appDestinations == "BehindTheCounterThermal")
                {
                    // have to have some mediatype, so, using the
                    //  velneto.rpe.renderer.services:target.btc.thermal, we can ascertain all of the media
                    //  types that should be enabled
                    string[] newDests = null;

                    // With no media type, every destination enabled on the DPS slot is used.
                    // Otherwise the destinations for each comma-separated media type are combined,
                    // and duplicates are kept.
                    if (string.IsNullOrEmpty(media_type))
                        DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.MEDIA_TYPE_ANY, (int)MultiheadHelper.DPSSlot, out newDests);
                    else
                    {
                        System.Collections.Generic.List<string> mt = new System.Collections.Generic.List<string>();
                        mt.AddRange(media_type.Split(new char[] { ',' }));

                        System.Collections.Generic.List<string> dl = new System.Collections.Generic.List<string>();
                        foreach (string mediaType in mt)
                        {
                            string[] localDests = null;
                            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaType, (int)MultiheadHelper.DPSSlot, out localDests);
                            if (localDests != null && localDests.Length > 0)
                                dl.AddRange(localDests);
                        }
                        newDests = dl.ToArray();
                    }

                    // If no destination is enabled on the slot, the product query is skipped and
                    // availability becomes false.
                    if (newDests != null && newDests.Length > 0 && prodNames != null && prodNames.Count > 0)
                        products = ProductSupportMgr.Mgr.GetProductsEx(null, null, null, null, 0, newDests, props,
                            prodNames.ToArray(), true, ApplicationControllerHelper.Instance.BOFactory);
                    else
                        products = null;
                }
                else
                {
                    // Outside the behind-the-counter case, no destination list is passed, so only
                    // the product name and the media-type property narrow the query.
                    products = ProductSupportMgr.Mgr.GetProductsEx(null, null, null, null, 0, null, props,
                        prodNames.ToArray(), true, ApplicationControllerHelper.Instance.BOFactory);
                    _log.LogDebug("default path, media_type {0}, product count {1}", media_type, products == null ? 0 : products.Count);
                }

                if (products == null || products.Count == 0)
                {
                    resultValue = false;
                }
                // Both true and false results are cached under the key, so later calls with the
                // same settings return this value.
                AvailabilityInformationCache.SetBool(keyValue, resultValue);
                return resultValue;
            }
        }

    }
}
