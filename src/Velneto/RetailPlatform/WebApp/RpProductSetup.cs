/*
 * Chooses the setup for an outgoing message (media type, destination, service level and surface)
 * for a product tag, guided by a preferred media type and surface held on the same object.
 * RpProductSetup builds a tree for each product tag from ProductSupportMgr and DestinationMgr:
 * media types, then destinations, then service levels in ascending order, then finish surfaces. It
 * keeps that tree in a per-instance cache. GetMostImmediateProductData fills the cache on a miss,
 * then hands the tree to ProductData, which picks the lowest service level matching both
 * preferences, else either one, else anything. MediaTypes must be set before the first lookup for
 * a tag, because a cached tree is not rebuilt when MediaTypes changes.
 */
namespace Velneto.RetailPlatform.WebApp
{
    using Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs;
    using Velneto.RetailPlatform.DestinationSupport;
    using Velneto.RetailPlatform.Gui.Web;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.ProductSupport;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Acts as its own IProductPreferences: it passes itself to ProductData, so the preference
    /// properties below steer the selection.
    /// </summary>
    public class RpProductSetup : IProductPreferences
    {
        /// <summary>
        /// The same logger instance is handed to every ProductData this object creates.
        /// </summary>
        private ILoggingHelper _log = new LoggingHelper("WebApp.RpProductSetup");

        /// <summary>
        /// Searched linearly by Tag. GetDataForProduct adds an entry only after finding no entry
        /// with that tag, so each tag appears at most once.
        /// </summary>
        private List<ProductData> _productDatasCache = new List<ProductData>();

        #region Public Interface
        /// <summary>
        /// MediaTypes starts empty, so until a caller assigns it, GetDataForProduct loops zero
        /// times, gotOne stays false and nothing is cached.
        /// </summary>
        public RpProductSetup() 
        {
            MediaTypes = new List<String>();
        }

        /// <summary>
        /// Builds the ProductData tree for one tag and caches it only if at least one destination
        /// reported service levels. Otherwise nothing is stored, and the next call queries the
        /// managers again.
        /// </summary>
        protected virtual void GetDataForProduct(String productTag) 
        {
            // Check the cache first ...
            if (_productDatasCache.Any(x => x.Tag.Equals(productTag)))
            {
                // An existing entry is kept as is, even if MediaTypes has changed since it was
                // built.
                return;
            }

            // The "?" arguments stand for the parts of the path not yet known at this point. Later
            // log calls fill them in as the loops descend.
            _log.LogDebug("GetDataForProduct - productTag={0}, mediaType={1}, destination={2}, serviceLevel={3}, surfaces=[{4}]", productTag, "?", "?", "?", "?");

            // Set only once a destination with one or more service levels is found. It decides
            // whether the tree is worth caching.
            Boolean gotOne = false;

            // Create the ProductData for the specified productTag ...
            ProductData productData = new ProductData(_log)
            { 
                Tag = productTag,
                MediaTypes = new List<MediaTypeData>() 
            };

            String[] destinations;
            MediaTypeData mediaTypeData;

            foreach (String mediaType in MediaTypes)
            {
                _log.LogDebug("GetDataForProduct - productTag={0}, mediaType={1}, destination={2}, serviceLevel={3}, surfaces=[{4}]", productTag, mediaType, "?", "?", "?");

                // A media type is added to the tree only when the product support manager returns
                // true for it. The order of MediaTypes becomes the order in which candidates are
                // later scanned.
                if (ProductSupportMgr.Mgr.GetProductDestinations(productTag, mediaType, out destinations)) 
                {
                    mediaTypeData = new MediaTypeData()
                    {
                        MediaType = mediaType,
                        Destinations = new List<DestinationData>()
                    };

                    // Added before any destination is known, so a media type whose destination
                    // list turns out empty still appears in the tree, with no destinations.
                    productData.MediaTypes.Add(mediaTypeData);

                    _log.LogDebug("GetDataForProduct - available destinations. mediaType={0}, destinations=[{1}].", mediaType, String.Join(",", destinations));

                    foreach (String destination in destinations)
                    {
                        _log.LogDebug("GetDataForProduct - productTag={0}, mediaType={1}, destination={2}, serviceLevel={3}, surfaces=[{4}]", productTag, mediaType, destination, "?", "?");

                        DestinationData destinationData = new DestinationData()
                        {
                            Destination = destination,
                            ServiceLevels = new List<ServiceLevelData>()
                        };

                        // The destination is attached before its service levels are fetched. A
                        // destination with none therefore stays in the tree with an empty list and
                        // contributes no candidates.
                        mediaTypeData.Destinations.Add(destinationData);

                        // Handles both a null result and an empty array the same way: the
                        // destination is skipped.
                        int[] serviceLevels = DestinationMgr.Mgr.GetServiceLevelsForDestination(destination);

                        if (serviceLevels == null || serviceLevels.Count() < 1)
                        {
                            // This probably should never happen because this destination is part of
                            // the product, as per ProductSupportMgr. It must have at least one SL.

                            _log.LogDebug("GetDataForProduct - no service levels for this destination. productTag={0}, mediaType={1}, destination={2}, serviceLevel={3}, surfaces=[{4}]", productTag, mediaType, destination, "?", "?");

                            // I guess the conservative thing to do is just continue ...
                            continue;
                        }

                        // One destination with service levels is enough to make the whole product
                        // cacheable.
                        gotOne = true;

                        // We're going to assume that the surface values don't vary
                        // across destinations.

                        var sortedServiceLevels = serviceLevels.OrderBy(i => i);

                        // Service levels are stored in ascending order. For example, 5, 1, 3
                        // becomes 1, 3, 5, so the fuzzy query's per-destination ordering matches
                        // storage order.
                        foreach (int sl in sortedServiceLevels)
                        {
                            _log.LogDebug("GetDataForProduct - productTag={0}, mediaType={1}, destination={2}, serviceLevel={3}, surfaces=[{4}]", productTag, mediaType, destination, sl, "?");

                            ServiceLevelData serviceLevelData = new ServiceLevelData()
                            {
                                ServiceLevel = sl,
                                Surfaces = new List<tagMediaSurface>()
                            };

                            // Each service level gets its own surface list, filled from that
                            // destination's own finish flags.
                            destinationData.ServiceLevels.Add(serviceLevelData);

                            var theSurfaces = GetSurfaces(destination, sl);
                            _log.LogDebug("GetDataForProduct - productTag={0}, mediaType={1}, destination={2}, serviceLevel={3}, surfaces=[{4}]", productTag, mediaType, destination, sl, String.Join<tagMediaSurface>(",", theSurfaces));

                            // The surface list can end up empty. Such a service level yields no
                            // candidates in any of the selection queries, since all of them go
                            // through Surfaces.
                            serviceLevelData.Surfaces.AddRange(GetSurfaces(destination, sl));
                        }
                    }
                }
            }

            if (gotOne)
            {
                _log.LogDebug("GetDataForProduct - adding ProductData. productTag={0}", productTag);
                _productDatasCache.Add(productData);
            }
        }

        /// <summary>
        /// Maps three finish flags to surfaces in a fixed order: GLOSSY, then MATTE, then LUSTRE.
        /// The "SatinFinish" field maps to LUSTRE.
        /// </summary>
        protected virtual IEnumerable<tagMediaSurface> GetSurfaces(String destination, Int32 serviceLevel)
        {
            List<tagMediaSurface> surfaces = new List<tagMediaSurface>();

            // The cast unboxes the returned object, so the field must come back as a boxed
            // Boolean. Null or any other type throws.
            if ((Boolean)(DestinationMgr.Mgr.GetServiceLevelField(serviceLevel, destination, "GlossyFinish")))
            {
                surfaces.Add(tagMediaSurface.GLOSSY);
            }

            if ((Boolean)(DestinationMgr.Mgr.GetServiceLevelField(serviceLevel, destination, "MatteFinish")))
            {
                surfaces.Add(tagMediaSurface.MATTE);
            }

            if ((Boolean)(DestinationMgr.Mgr.GetServiceLevelField(serviceLevel, destination, "SatinFinish")))
            {
                surfaces.Add(tagMediaSurface.LUSTRE);
            }

            return surfaces;
        }

        #region IProductPreferences Members
        /// <summary>
        /// The order of this sequence fixes the order of media types in the tree. That order breaks
        /// ties between equal service levels in the selection.
        /// </summary>
        public IEnumerable<String> MediaTypes
        { get; set; }

        /// <summary>
        /// Compared with Equals against each media type, so case and exact spelling must match.
        /// Null never matches.
        /// </summary>
        public String PreferredMediaType
        { get; set; }

        /// <summary>
        /// Used both as a containment test and for equality against candidate surfaces.
        /// </summary>
        public tagMediaSurface PreferredSurfaceType
        { get; set; }
        #endregion

        #region Get Product Setup Data
        /// <summary>
        /// Returns null when no tree could be built for the tag. Otherwise it returns whatever
        /// ProductData selects, which can itself be null.
        /// </summary>
        public virtual ProductSetupData GetMostImmediateProductData(String productTag)
        {
            _log.LogDebug("GetMostImmediateProductData - enter. product={0}", productTag);

            // Check the current cache first ...
            var productData = _productDatasCache.Where(x => x.Tag.Equals(productTag)).FirstOrDefault();
            if (productData != null)
            {
                // (we already have the data) ...
                return productData.GetMostImmediateProductData(this);
            }
            
            // Get all of the ProductData from all of the Destinations in the Products Session Info ...
            GetDataForProduct(productTag);

            // A second lookup is needed because GetDataForProduct returns nothing; the cache is
            // its only output.
            productData = _productDatasCache.Where(x => x.Tag.Equals(productTag)).FirstOrDefault();
            if (productData == null)
            {
                // Reached when no destination of any configured media type had service levels, so
                // gotOne was false.
                return null;
            }

            return productData.GetMostImmediateProductData(this);
        }
        #endregion
        #endregion

        #region Implementation
        /// <summary>
        /// Private helper class used to collect the available product, destination, service level and surface values from the 
        /// Products Session Info in order to evaluate the ProductData.
        /// </summary>
        protected class ProductData
        {
            /// <summary>
            /// Null until the constructor assigns it, so the constructor must receive a logger
            /// before selection is called.
            /// </summary>
            protected ILoggingHelper _log = null;

            #region Public Interface
            /// <summary>
            /// The cache key. It holds the productTag exactly as passed in.
            /// </summary>
            public String Tag
            { get; set; }

            public List<MediaTypeData> MediaTypes
            { get; set; }

            #region Get Most Immediate Product Data
            /// <summary>
            /// Attempt to fillin the parameters of an outgoing message to satisfy the "preferences" 
            /// constraints, with the current media type, destination and service level being favored.
            /// </summary>
            public ProductSetupData GetMostImmediateProductData(IProductPreferences preferences)
            {
                // Three stages, each ordered by service level: both preferences match, then either
                // matches, then any candidate. Example: preferred A/MATTE, A has D1 with SL 3
                // {GLOSSY} and SL 5 {MATTE}, B has D2 with SL 1 {MATTE}. Stage one returns
                // A/D1/5/MATTE. With LUSTRE preferred instead, stage two returns A/D1/3/GLOSSY.
                _log.LogDebug("ProductData.GetMostImmediateProductData - looking for ProductSetupData with the lowest service level that meets all the preferences. PreferredMediaType={0}, PreferredSurfaceType={1}", preferences.PreferredMediaType, preferences.PreferredSurfaceType);

                // Is there a service level that can support the desired media type, destination and surface?
                // Order by service level ...

                var exactMatchedData = from mediaTypeData in (from x in MediaTypes
                                                              where x.MediaType.Equals(preferences.PreferredMediaType)
                                                              select x)
                                       from destinationData in mediaTypeData.Destinations
                                       from serviceLevelData in destinationData.ServiceLevels
                                       where serviceLevelData.Surfaces.Contains(preferences.PreferredSurfaceType)
                                       select
                                       new
                                       {
                                           // The surface is taken from the preference, because the
                                           // where clause has already proved this service level
                                           // offers it.
                                           MediaType = mediaTypeData.MediaType,
                                           Destination = destinationData.Destination,
                                           ServiceLevel = serviceLevelData.ServiceLevel,
                                           Surface = preferences.PreferredSurfaceType
                                       };

                // Stays null only if every stage finds no candidate, meaning no service level in
                // the tree has any surface.
                ProductSetupData productSetupData = null;

                // We like the result ...
                if (exactMatchedData != null && exactMatchedData.Count() > 0)
                {
                    // OrderBy is stable, so among equal service levels the earliest media type and
                    // destination in the tree wins.
                    productSetupData = (from psd in exactMatchedData
                                        orderby psd.ServiceLevel
                                        select
                                        new ProductSetupData()
                                        {
                                            MediaType = psd.MediaType,
                                            Destination = psd.Destination,
                                            ServiceLevel = psd.ServiceLevel,
                                            Surface = (Int32)psd.Surface
                                        }).First();

                    _log.LogDebug("ProductData.GetMostImmediateProductData - found one or more ProductSetupData that meets all the preferences. {0}", productSetupData);

                    // Returning here skips the fuzzy stages entirely, even if a lower service
                    // level exists elsewhere that matches only one preference.
                    return productSetupData;
                }

                // Didn't work ...

                // Try getting it with just the media type and surface ...
                var fuzzyMatchedData = from mediaTypeData in MediaTypes
                                       from destinationData in mediaTypeData.Destinations
                                       from serviceLevelData in (from i in destinationData.ServiceLevels orderby i.ServiceLevel select i)
                                       from su in serviceLevelData.Surfaces
                                       select
                                       new
                                       {
                                           MediaType = mediaTypeData.MediaType,
                                           Destination = destinationData.Destination,
                                           ServiceLevel = serviceLevelData.ServiceLevel,
                                           Surface = su
                                       };

                _log.LogDebug("ProductData.GetMostImmediateProductData - no ProductSetupData that meets all the preferences was found.");

                // Filter it out down to matching either the desired media type and/or the desired surface ...
                var betterFuzzyData = fuzzyMatchedData.Where(psd => psd.MediaType.Equals(preferences.PreferredMediaType) || psd.Surface == preferences.PreferredSurfaceType);

                // The null test cannot fail for a LINQ query. Count() decides the branch.
                if (betterFuzzyData != null && 0 < betterFuzzyData.Count())
                {
                    // Because it is ordered we know that the first one is "the best".
                    productSetupData = (from psd in betterFuzzyData
                                        orderby psd.ServiceLevel
                                        select
                                        new ProductSetupData()
                                        {
                                            MediaType = psd.MediaType,
                                            Destination = psd.Destination,
                                            ServiceLevel = psd.ServiceLevel,
                                            Surface = (Int32)psd.Surface
                                        }).First();
                }
                else
                {
                    // No match to either media type or surface, just take the first service level ...
                    productSetupData = (from psd in fuzzyMatchedData
                                        orderby psd.ServiceLevel
                                        select
                                        new ProductSetupData()
                                        {
                                            MediaType = psd.MediaType,
                                            Destination = psd.Destination,
                                            ServiceLevel = psd.ServiceLevel,
                                            Surface = (Int32)psd.Surface
                                        }).FirstOrDefault();
                }

                // The object is formatted through ProductSetupData.ToString, which prints NULL
                // when nothing was found.
                _log.LogDebug("ProductData.GetMostImmediateProductData - found one or more ProductSetupData that meets some, or none, of the preferences. {0}", productSetupData);

                return productSetupData;
            }
            #endregion

            public ProductData(ILoggingHelper log)
            {
                _log = log;
            }
            #endregion
        }

        /// <summary>
        /// Middle levels of the cached tree: a media type holds destinations, a destination holds
        /// service levels, and a service level holds surfaces.
        /// </summary>
        protected class MediaTypeData
        {
            public String MediaType
            { get; set; }

            public List<DestinationData> Destinations
            { get; set; }
        }

        protected class DestinationData
        {
            public String Destination
            { get; set; }

            public List<ServiceLevelData> ServiceLevels
            { get; set; }
        }

        /// <summary>
        /// Surfaces lists only the finishes whose flags were true for this service level at this
        /// destination.
        /// </summary>
        protected class ServiceLevelData
        {
            public Int32 ServiceLevel
            { get; set; }

            public List<tagMediaSurface> Surfaces
            { get; set; }
        }
        
        /// <summary>
        /// This is the setup data required by an outgoing message; fully qualified, or unqualified.
        /// </summary>
        public class ProductSetupData
        {
            public String MediaType { get; set; }

            public String Destination { get; set; }

            /// <summary>
            /// Nullable so an unset value can be shown as NULL in the log. The selection code
            /// always sets it.
            /// </summary>
            public Int32? ServiceLevel { get; set; }

            /// <summary>
            /// Holds the tagMediaSurface value as an integer. ToString casts it back to show the
            /// enum name.
            /// </summary>
            public Int32? Surface { get; set; }

            /// <summary>
            /// Null becomes "NULL". Empty or whitespace-only text is wrapped in single quotes so it
            /// stays visible in the log, and any other text passes through unchanged.
            /// </summary>
            private String GetStringLogValue(String input)
            {
                if (input == null)
                {
                    return "NULL";
                }

                if (String.IsNullOrWhiteSpace(input))
                {
                    return String.Format("'{0}'", input);
                }

                return input;
            }

            /// <summary>
            /// Used by the debug log calls that pass a ProductSetupData as a format argument.
            /// </summary>
            public override String ToString()
            {
                return String.Format("MediaType={0}, Destination={1}, ServiceLevel={2}, Surface={3}",
                    GetStringLogValue(MediaType), GetStringLogValue(Destination),
                        (ServiceLevel.HasValue ? ServiceLevel.ToString() : "NULL"),
                        (Surface.HasValue ? ((tagMediaSurface)Surface).ToString() : "NULL"));
            }
        }
        #endregion
    }
}
