using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.MIKEObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class PanoramicPrintsAppController : ApplicationControllerBase
    {
        public PanoramicPrintsAppController() :
            base()
        {
        }

        protected override bool CheckContent()
        {
            string[] productCategories = _settings["ProductCategories"].Split(new char[] { ',' });
            string media_type = _settings["State\\media-type"];

            if (media_type == null)
                media_type = "";
            string appDestinations = _settings["State\\Destination"];
            if (appDestinations == null)
                appDestinations = "";
            string outputImmediacyStateVar = _settings["State\\output-immediacy"];
            if (outputImmediacyStateVar == null)
                outputImmediacyStateVar = "";

            Hashtable props = new Hashtable(1);
            props.Add(eDestinationProperty.MediaType, media_type);

            if (appDestinations.Equals("BehindTheCounterThermal"))
            {
                props.Add(eDestinationProperty.BehindTheCounter, "true");
            }

            // So, this method used to work fine when appDestinations was BTC and mediaType was "" - it would query the Destination.Mgr (and
            //  for some reason, use a different slot....so it queried db slot 1 on a two slot kiosk).  BTC thermal locked to a slot
            //  would always return false because its destination id would never be returned (and it ran before all of the other
            //  available destination id's were determined
            // First, lets make it check the dbslot.  Second, a BTC thermal situation would always GetProducts, and since the destination was specified,
            //  it would always get content - so it wouldn't disable itself ever....but if mediaType is "" or "FlatCard", then it would throw off
            //  MMD as "option not available"
            // This should make the CanInstanceDisable work properly - it ends up being BTC thermal AND (FlatCard or StockCard)
            bool contentExists = true;
            ProductSelectionList products = null;

            if (appDestinations == "BehindTheCounterThermal")
            {
                // have to have some mediatype, so, using the
                //  velneto.rpe.renderer.services:target.btc.thermal, we can ascertain all of the media
                //  types that should be enabled
                string[] newDests = null;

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

                if (newDests != null && newDests.Length > 0)
                    products = ProductSupportMgr.Mgr.GetProducts(productCategories, null, null, null, 0, newDests, props, null, true);
                else
                    products = null;
            }
            else
            {
                products = ProductSupportMgr.Mgr.GetProducts(productCategories, null, null, null, 0, null, props, null, true);
                _log.LogDebug("default path, media_type {0}, product count {1}", media_type, products == null ? 0 : products.Count);
            }

            if (products == null || products.Count == 0)
            {
                contentExists = false;
            }
            return contentExists;
        }

    }
}
