/*
 * Resolves and caches a destination string for each combination of product identifier, service
 * level and media surface. GetDestination first checks a per-instance dictionary. On a miss it
 * asks the optional selector, or else calls FindDestination. FindDestination either queries the
 * product support manager or, when real lookups are off, reads the first matching row of a
 * product-destination business-object collection. Failures are logged and produce null, and null
 * is cached like any other result, so a failed key is not retried while this instance lives.
 */
using System;
using System.Collections.Generic;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class DestinationList {

        /// <summary>
        /// Cache keyed by "identifier:serviceLevel:surface", for example "P1:2:Photo". Values may
        /// be null.
        /// </summary>
        private Dictionary<string, string> mDestinations;
        private string mMediaList;
        private bool mDoRealLookups;
        private IBOFactory mBOFactory;
        private LoggingHelper mLog;

        public DestinationList(string mediaList, bool doRealLookups, LoggingHelper log) {
            mLog = log;
            mMediaList = mediaList;
            if (mMediaList == null) {
                mMediaList = "";
            }
            mDestinations = new Dictionary<string, string>();
            mDoRealLookups = doRealLookups;
            try {
                // Wrapped in try so that a failure here only logs a warning and construction still
                // completes.
                DestinationMgr.Mgr.ClearDestinationCache();
            }
            catch (Exception ex) {
                Log.LogWarn("Exception in DestinationList constructor when calling DestinationMgr.Mgr.ClearDestinationCache: {0}", ex);
            }
        }

        /// <summary>
        /// When set, it picks each product's destination instead of the lookup.
        /// </summary>
        public ISelectDestinationAndServiceLevel DestinationServiceLevelSelector { get; set; }

        public string GetDestination(string productIdentifier, int serviceLevel, MediaSurface mediaSurface = MediaSurface.Photo) {

            if (productIdentifier == null) {
                Log.LogErr("Null product identifier passed to DestinationList.GetDestination");
                return null;
            }

            string key = productIdentifier + ":" + serviceLevel.ToString() + ":" + mediaSurface.ToString();

            // A cached null is returned here as well, so an earlier failure is not looked up
            // again.
            if (mDestinations.ContainsKey(key)) {
                return mDestinations[key];
            }

            string d = null;
            if (DestinationServiceLevelSelector != null) {
                int selectedServiceLevel;
                // The selector is given only the product identifier. The service level it picks is
                // discarded, yet the result is still cached under the requested service level and
                // surface.
                if (!DestinationServiceLevelSelector.SelectDestinationAndServiceLevel(productIdentifier, out d, out selectedServiceLevel)) {
                    Log.LogErr("The destination selector found no destination (product identifier = \"{0}\")", productIdentifier);
                    d = null;
                }
            }
            else {
                d = FindDestination(productIdentifier, serviceLevel, mediaSurface, mMediaList);
            }

            // Stored even when null, which is what makes negative results sticky.
            mDestinations[key] = d;

            return d;

        }

        //
        // Private utility functions
        //

        private string FindDestination(string productIdentifier, int serviceLevel, MediaSurface mediaSurface, string mediaList) {

            try {

                if (mDoRealLookups) {

                    string[] destinations;
                    bool success = ProductSupportMgr.Mgr.GetProductDestinationsAvailableByMediaSurface(productIdentifier, serviceLevel, mediaSurface, true, out destinations);
                    if (!success) {
                        Log.LogErr("ProductSupportMgr.Mgr.GetProductDestinationsAvailable failed (product identifier = \"{0}\") (service level = {1}) (media surface = {2})", productIdentifier, serviceLevel, mediaSurface);
                        return null;
                    }

                    if (destinations == null || destinations.Length == 0) {
                        Log.LogErr("ProductSupportMgr.Mgr.GetProductDestinationsAvailable found no appropriate destinations (product identifier = \"{0}\") (service level = {1}) (media surface = {2})", productIdentifier, serviceLevel, mediaSurface);
                        return null;
                    }

                    // The first non-null, non-empty entry wins. If every entry is null or empty,
                    // control falls through to the error log and the final return null.
                    foreach (string d in destinations) {
                        if (d != null && d.Length > 0) {
                            return d;
                        }
                    }

                    Log.LogErr("ProductSupportMgr.Mgr.GetProductDestinationsAvailable found only null/empty destination strings (product identifier = \"{0}\") (service level = {1}) (media surface = {2})", productIdentifier, serviceLevel, mediaSurface);

                }
                else {

                    // Created lazily on the first fallback lookup and reused by later calls on
                    // this instance.
                    if (mBOFactory == null) {
                        mBOFactory = new BOFactory();
                    }

                    IRowCollectionBase productDestinationColl = (IRowCollectionBase)mBOFactory.GetBO("ProductDestinationCollection");
                    // Single quotes are doubled so the identifier stays one quoted literal in the
                    // filter; for example, O'Neil becomes 'O''Neil'.
                    IRow[] productDestinationRows = productDestinationColl.GetRows(true, "productid = '" + productIdentifier.Replace("'", "''") + "'");
                    if (productDestinationRows != null && productDestinationRows.Length > 0) {
                        // Only the first matching row is used. A value that is not a string makes
                        // the cast throw, and the catch below logs that and returns null.
                        return (string)productDestinationRows[0]["destination"];
                    }

                    Log.LogErr("No entries for product \"{0}\" in ProductDestinationCollection", productIdentifier);

                }

            }
            catch (Exception ex) {
                // Any exception from either lookup path ends here and is reported without the
                // media surface.
                Log.LogErr("Exception in DestinationList.FindDestination (product identifier = \"{0}\") (service level = {1}): {2}", productIdentifier, serviceLevel, ex.ToString());
            }

            return null;

        }

        /// <summary>
        /// Falls back to a default helper created on first use, so a null log passed to the
        /// constructor still allows logging, including the constructor's own warning.
        /// </summary>
        private LoggingHelper Log {
            get {
                if (mLog == null) {
                    mLog = new LoggingHelper("ISIOrderConverter");
                }
                return mLog;
            }
        }

    }
}
