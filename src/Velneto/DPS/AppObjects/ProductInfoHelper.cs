/*
 * Answers questions about products identified by a tag: which business-object factory ID backs
 * them, whether that factory ID counts as multi-source, which output destination serves them on a
 * given media surface, and which image sources and edits their inputs carry. A single lazily
 * created instance holds two caches keyed by product ID, one for factory IDs and one for
 * per-surface destinations. A destination lookup first resolves the factory ID, then a switch on
 * it picks a media type, and ProductSupportMgr is asked for candidates, of which the first is
 * used. A configuration-change subscription made in the constructor empties the destination cache,
 * while the factory ID cache is kept. Static overloads take a caller-supplied factory and skip
 * both caches, and lookup failures are logged and come back as null or empty results.
 */
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velneto.DPS.AppObjects
{
    public class ProductInfoHelper
    {
        /// <summary>
        /// Event source name passed to GlobalEventLogger by the static lookups.
        /// </summary>
        private const string _LOGGING_SOURCE = "DPSProductInfoHelper";
        private const string _LOGGING_CLASS  = "ProductInfoHelper";
        /// <summary>
        /// Factory IDs matched by the destination switch and the multi-source test; only the DVD
        /// one is private.
        /// </summary>
        public const string _SPEC_PRINT          = "PrintSpec";
        public const string _SPEC_TEMPLATE_PRINT = "TemplatePrintSpec";
        public const string _SPEC_PARTIAL_PRINT  = "PartialPrintSpec";
        public const string _SPEC_EXPORT         = "ExportSpec";
        public const string _SPEC_CD             = "CDSpec";
        public const string _SPEC_CD_INDEX_PRINT = "CDIndexPrintSpec";
        public const string _SPEC_INDEX_PRINT    = "IndexPrintSpec";
        private const string _SPEC_DVD            = "DVDSpec";
        /// <summary>
        /// Service level sent to ProductSupportMgr only when a specific, non-default media surface
        /// is requested.
        /// </summary>
        private const int _defaultServiceLevel = 2;

        /// <summary>
        /// Used only by the instance destination lookup; the static methods log through
        /// GlobalEventLogger instead.
        /// </summary>
        private LoggingHelper _log = new LoggingHelper(_LOGGING_CLASS);
        /// <summary>
        /// Factory used by the instance lookup when a product ID is not yet in _factoryIds.
        /// </summary>
        private IBOFactory _boFactory = null;
        /// <summary>
        /// Maps product ID to factory ID string; only non-null results are stored and nothing here
        /// removes entries.
        /// </summary>
        private Hashtable _factoryIds = null;
        
        #region helper.Instance
        /// <summary>
        /// Set on the first read of Instance; the config-change handler reaches the destination
        /// cache through this field.
        /// </summary>
        private static ProductInfoHelper _helper = null;

        /// <summary>
        /// The first read constructs the helper; later reads return the stored object.
        /// </summary>
        public static ProductInfoHelper Instance
        {
            get
            {
                if(_helper == null)
                {
                    _helper = new ProductInfoHelper();
                }
                return _helper;
            }
        }
        #endregion
        
        #region helper ctor
        /// <summary>
        /// The caches are created before subscribing so that a config change can always clear an
        /// existing table.
        /// </summary>
        private ProductInfoHelper()
        {
            _boFactory = new BOFactory();
            _factoryIds = new Hashtable();
            _destinations = new Hashtable();
          
            SystemConfigurationMonitor monitor = new SystemConfigurationMonitor();
            monitor.OnConfigChanged += new OnConfigChangedDelegate( ConfigMonitor_OnConfigChanged );
       }
        #endregion
        
        #region helper.ProductIsMultiSource(product)
        /// <summary>
        /// Asks whether the provided product is a multisource product
        /// that requires print. Does not test to see whether that Print is
        /// actually an input or not.
        /// </summary>
        /// <param name="product">the IProductInfo object</param>
        /// <returns>Whether or not the product requires print.</returns>
        public bool ProductIsMultiSource( IProductInfo product )
        {
            // Uses the cached lookup; if the tag cannot be resolved the factory ID is null and the
            // test below returns false.
            string factoryId = GetProductFactoryId( product.ProductTag );
            return FactoryIdIsMultiSource( factoryId );
        }

        /// <summary>
        /// Identical to ProductIsMultiSource( IProductInfo product ),
        /// but allows caller to pass in a business object factory.
        /// Useful for when Shopping-Cart Server calls order importer,
        /// and and StationInputList hasn't been populated yet.
        /// </summary>
        /// <param name="product">The CurrentSpec, as undertood by Shopping-Cart</param>
        /// <param name="boFactory">The BOFactory to use when asking ProductSupport for the CurrentSpec's</param>
        public static bool ProductIsMultiSource( IProductInfo product, IBOFactory boFactory )
        {
            // Goes straight to the supplied factory, so neither reads nor fills the _factoryIds
            // cache.
            string factoryId = GetProductFactoryId( 
                product.ProductTag,
                boFactory );
            return FactoryIdIsMultiSource( factoryId );
        }
        #endregion
        
        #region helper GetIImageSource(IProductInfo product)
        /// <summary>
        /// Get IImageSource object for the product
        /// </summary>
        /// <param name="product">Product for which the IImageSource to be found</param>
        /// <returns>The IImageSource for the product</returns>
        public static IImageSource GetIImageSource(IProductInfo product)
        {
            // Reads only the input at index 0 and casts it to ProductEdits, so other inputs are
            // ignored and a different input type throws InvalidCastException.
            IImageSource productImageSource = ((ProductEdits)product[0]).Source.Source;
            return productImageSource;
        }   // static IImageSource GetIImageSource(IProductInfo product)
        #endregion

        #region helper GetProductInfoISources(IProductInfo product)
        /// <summary>
        /// Returns the distinct renderable sources in order of first appearance, as collected by
        /// GetProductInputSources.
        /// </summary>
        public static ISource[] GetProductInfoISources(IProductInfo product)
        {
            ArrayList al = GetProductInputSources(product);
            ISource[] sources = new ISource[al.Count];
            al.CopyTo(sources);
            return sources;
        }

        /// <summary>
        /// Unlike GetProductInfoISources, keeps one entry per input in the same order, with no
        /// filtering or removal of duplicates.
        /// </summary>
        public static ImageEdits[] GetProductInfoImageEdits(IProductInfo product)
        {
            ProductEdits[] productEdits = GetProductInfoProductEdits(product);
            ImageEdits[] imageEdits = new ImageEdits[productEdits.Length];
            for (int i = 0; i < productEdits.Length; i++)
            {
                imageEdits[i] = productEdits[i].Source;
            }
            return imageEdits;
        }

        /// <summary>
        /// The array length follows CurrentNumberOfInputs; every input must be a ProductEdits or
        /// the cast throws InvalidCastException.
        /// </summary>
        public static ProductEdits[] GetProductInfoProductEdits(IProductInfo product)
        {
            ProductEdits[] productEdits = new ProductEdits[product.CurrentNumberOfInputs];
            for (int i = 0; i < product.CurrentNumberOfInputs; i++)
            {
                productEdits[i] = (ProductEdits)product[i];
            }
            return productEdits;
        }
        
        #endregion
        
        #region helper GetProductDestination(string productId)
        
        /// <summary>
        /// Cache for destinations so they don't need to be revisited
        /// </summary>
        private Hashtable _destinations;

        /// <summary>
        /// Return a "destination" for the requested product. The DestinationSupportMgr will return a collection of
        /// valid destinations for the administratively selected media. If we are doing index prints, we need to make
        /// sure we pick a media destination and not a media backed prodcut destination
        /// </summary>
        /// <param name="productId">Identifier for this product</param>
        /// <returns>Valid destination for this product</returns>
        public string GetProductDestination(string productId)
        {
            // Asks for the DEFAULT surface, which ProductDestination treats as "no surface
            // filter".
            return this.GetProductDestination( productId, MediaSurface.DEFAULT );
        }

        /// <summary>
        /// Checks the per-product cache for the exact surface, otherwise resolves the factory ID
        /// and asks the static overload, then caches any non-null answer under this product and
        /// surface.
        /// </summary>
        public string GetProductDestination(string productId, MediaSurface eSurface)
        {
            // Stays empty only when an exception is thrown before the lookup assigns a value; a
            // failed lookup otherwise yields null.
            string strDestination = "";

            try
            {
                // A product may be cached for other surfaces only; in that case the loop finds
                // nothing and the lookup proceeds below.
                if(_destinations.ContainsKey(productId))
                {
                    List<DestinationSurface> list = (List<DestinationSurface>)_destinations[productId];
                    foreach(DestinationSurface destSurface in list)
                    {
                        if (destSurface.Surface == eSurface)
                        {
                            return destSurface.Destination;
                        }
                    }
                }

                // A null factory ID matches no case in the switch, so the result is null and
                // nothing is cached, leaving the next call to retry.
                string factoryId = GetProductFactoryId( productId );
                strDestination = GetProductDestination( productId, eSurface, factoryId );

                // Null results are not cached, so products without a destination are queried again
                // on every call.
                if( strDestination != null )
                {
                    DestinationSurface ds = new DestinationSurface(strDestination, eSurface);
                    if(_destinations.ContainsKey(productId))
                    {
                        ((List<DestinationSurface>)_destinations[productId]).Add(ds);
                    }
                    else
                    {
                        _destinations.Add(productId, new List<DestinationSurface>() { ds});
                    }
                }
            }
            catch(Exception e)
            {
                // The exception is logged and swallowed, and whatever strDestination held at that
                // point is returned.
                _log.LogErr("Exception occurred while getting a destination for product id {0}. {1}", productId, e.ToString());
            }
            return strDestination;
        }

        /// <summary>
        /// Pairs a destination string with the surface it was found for, letting one product hold
        /// one cache entry per surface.
        /// </summary>
        class DestinationSurface
        {
            public DestinationSurface(string strDestination, MediaSurface eMediaSurface)
            {
                _strDestination = strDestination;
                _eMediaSurface = eMediaSurface;
            }

            public string Destination
            {
                get { return _strDestination; }
            }

            public MediaSurface Surface
            {
                get { return _eMediaSurface; }
            }

            private string _strDestination = "";
            private MediaSurface _eMediaSurface = MediaSurface.DEFAULT;
        }

        /// <summary>
        /// Maps a factory ID to the media type ProductSupportMgr is asked about; a factory ID with
        /// no case, null included, gives null.
        /// </summary>
        private static string
            GetProductDestination( string productId, MediaSurface eSurface, string factoryId )
        {
            string strDestine = null;
            switch( factoryId )
            {
                // The three print variants share one lookup: PrintMedia first, then SmartMedia
                // only when PrintMedia gives null.
                case _SPEC_PRINT:
                case _SPEC_TEMPLATE_PRINT:
                case _SPEC_PARTIAL_PRINT:
                    strDestine = ProductDestination( productId, eSurface, eMediaType.PrintMedia );
                    if( strDestine != null )
                    {
                        break;
                    }
                    // If the product failed to provide a PrintSpec destination, try the
                    // SmartPrintSpec destination.
                    strDestine = ProductDestination( productId, eSurface, eMediaType.SmartMedia );
                    break;

                case _SPEC_EXPORT:
                    strDestine = ProductDestination( productId, eSurface,
                        eMediaType.ExportMedia );
                    break;

                case _SPEC_CD:
                    strDestine = ProductDestination( productId, eSurface,
                        eMediaType.CDMedia );
                    break;

                // Both index-print kinds ask for PrintMedia but, unlike the print variants, get no
                // SmartMedia fallback.
                case _SPEC_CD_INDEX_PRINT:
                    strDestine = ProductDestination( productId, eSurface,
                        eMediaType.PrintMedia );
                    break;

                case _SPEC_INDEX_PRINT:
                    strDestine = ProductDestination( productId, eSurface,
                        eMediaType.PrintMedia );
                    break;

                // The DVD factory ID is matched here, but FactoryIdIsMultiSource does not treat it
                // as multi-source.
                case _SPEC_DVD:
                    strDestine = ProductDestination( productId, eSurface,
                        eMediaType.DVDMedia );
                    break;
            }

            // Null when the switch matched nothing or the chosen ProductDestination call found no
            // usable destination.
            return strDestine;
        }
        #endregion

        #region helper GetProductFactoryId(string productId, IBOFactory boFactory)
        /// <summary>
        /// Determines and returns the ProductInfo factory ID for the specified product
        /// if possible.
        /// </summary>
        /// <param name="productId">Identifier for this product</param>
        /// <returns>The matching ProductInfo factory ID</returns>
        public string GetProductFactoryId( string productId )
        {
            string factoryId = null;

            // A cache hit skips the database query; entries stay for the life of the helper, since
            // the config handler clears only destinations.
            if( _factoryIds.ContainsKey( productId ) )
            {
                return (string)_factoryIds[ productId ];
            }

            factoryId = GetProductFactoryId( productId, _boFactory );

            if (factoryId != null)
            {
                // Only successful lookups are stored, so an unknown product repeats the query on
                // each call.
                _factoryIds.Add(productId, factoryId);
            }

            return factoryId;
        }   // public string GetProductFactoryId( string productId )

        /// <summary>
        /// Queries the product info collection for the row whose ProductIdentifier equals productId
        /// and returns its BOFactoryID, or null on any failure.
        /// </summary>
        public static string GetProductFactoryId
            ( string productId, IBOFactory boFactory )
        {
            string factoryId = null;

            try
            {
                // Rows are fetched before FindRows filters them in memory.
                IRowCollection productsToCheck = (IRowCollection)boFactory.GetBO( "productinfocollection", true );
                productsToCheck.GetRows( true );
                // Single quotes are doubled so the ID stays a literal, e.g. Kid's Set becomes
                // 'Kid''s Set'; a null ID is searched as an empty string.
                IRow[] matches = productsToCheck.FindRows( String.Format( "ProductIdentifier = '{0}'", ( productId ?? String.Empty ).Replace( "'", "''" ) ) );
                // Only the first match is used; when nothing matches, indexing the result throws
                // and the catch turns it into a logged null.
                IRow sourceRow = matches[ 0 ];
                factoryId = (string)sourceRow[ "BOFactoryID" ];

            }   // try
            catch( Exception e )
            {
                // Logs at Error severity with the exception message only, then falls through to
                // return null.
                GlobalEventLogger.GlobalLogger.LogEvent( _LOGGING_SOURCE, EventSeverity.Error,
                    EventCategory.Undefined,
                    "ProductInfoHelper . GetProductFactoryId --> " +
                    String.Format( "Caught an exception getting a BOFactoryID for product {0}.\nMessage: {1}", productId, e.Message )
                    );
            }   // catch( Exception e )

            return factoryId;
        }   // GetProductFactoryId
        #endregion

        #region helper FactoryIsMultiSource(factoryId, spec)
        /// <summary>
        /// Collects inputs of a product.
        /// </summary>
        /// <param name="product">An IProductInfo object that will have its
        /// inputs gathered</param>
        /// <returns>An ArrayList of ISource inputs</returns>
        private static ArrayList GetProductInputSources
            ( IProductInfo product )
        {
            // ArrayList.Contains compares with Equals, so a source shared by several inputs is
            // listed once; e.g. inputs A, A, B (not IRenderable), C give A, C.
            ArrayList inputs = new ArrayList();
            for( int i = 0; i < product.CurrentNumberOfInputs; i++ )
            {
                ProductEdits pe = null;

                pe = (ProductEdits)product[ i ];
                ImageEdits ie = pe.Source;
                IImageSource iis = ie.Source;
                if( ( iis is IRenderable ) && !inputs.Contains( iis ) )
                {
                    inputs.Add( iis );
                }
            }

            return inputs;
        }

        /// <summary>
        /// Case-insensitive match on the CD, CD index print and index print IDs; "cdspec" counts,
        /// while print, template, partial, export, DVD and null do not.
        /// </summary>
        private static bool FactoryIdIsMultiSource( string factoryId )
        {
            if (string.Compare(_SPEC_CD, factoryId, true) == 0
                || string.Compare(_SPEC_CD_INDEX_PRINT, factoryId, true) == 0
                || string.Compare(_SPEC_INDEX_PRINT, factoryId, true) == 0)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region helper ProductDestination(productTag, eSurface, mediaType)
        /// <summary>
        /// Ask the DestinationSupportMgr about a type of media, and for us, return the first in the DSM's list.
        /// </summary>
        /// <param name="productTag">Provides CRIB and MRC key, used by DSM.</param>
        /// <param name="mediaType">MRC interest.</param>
        /// <returns>Destination string. May be null.</returns>
        private static string ProductDestination(
            string productTag, MediaSurface eSurface, eMediaType mediaType )
        {
            // Returned as null unless a non-empty first destination is found below.
            string crib = null;

            try
            {
                string[] destinations;
                bool foundDestinations = false;
                // A specific surface uses the surface-aware query with the default service level;
                // DEFAULT uses the plain query, and both send the enum member name, e.g.
                // "PrintMedia".
                if (eSurface != MediaSurface.DEFAULT)
                {
                    foundDestinations = ProductSupportMgr.Mgr.GetProductDestinationsAvailableByMediaSurface2(productTag, _defaultServiceLevel, Enum.GetName(typeof(eMediaType), mediaType), false, eSurface, out destinations);
                }
                else
                {
                    foundDestinations = ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productTag, Enum.GetName(typeof(eMediaType), mediaType), out destinations);
                }

                if( foundDestinations )
                {
                    if( destinations != null )
                    {
                        // Only the first entry's emptiness is tested, so { "", "X" } yields null
                        // even though a later entry is non-empty.
                        if( destinations.Length > 0 && destinations[0].Length > 0 )
                        {
                            // Every candidate is logged at Debug severity before the first one is
                            // taken.
                            for( int i = 0; i < destinations.Length; i++ )
                            {
                              GlobalEventLogger.GlobalLogger.LogEvent( _LOGGING_SOURCE,
                                 EventSeverity.Debug,
                                 EventCategory.Undefined,
                                 "ShoppingCartHelper . ProductDestination --> " +
                                 String.Format( "Destination {0} of {1} is {2}.",
                                 i, destinations.Length, destinations[ i ] )
                                 );
                            }   // for( int i = 0; i < destinations.Length; i++ )
                      
                            // destinations succeeded and there was at least
                            // one return from method
                            crib = destinations[ 0 ];
                        }   // if( destinations.Length > 0 && destinations[ 0 ].Length > 0 )
                        else
                        {
                            // An empty list or an empty first entry is only a Debug event, not an
                            // error.
                            GlobalEventLogger.GlobalLogger.LogEvent( _LOGGING_SOURCE,
                                EventSeverity.Debug,
                               EventCategory.Undefined,
                                "ShoppingCartHelper . ProductDestination --> " +
                                String.Format( "No destinations found for {0}.", productTag ) );
                        }   // else                        
                    }   // if( destinations != null )
                    else
                    {
                        // Success with a null array is also treated as "nothing found" and logged
                        // at Debug.
                        GlobalEventLogger.GlobalLogger.LogEvent( _LOGGING_SOURCE,
                            EventSeverity.Debug, EventCategory.Undefined,
                            "ShoppingCartHelper . ProductDestination --> " +
                            String.Format( "Null destinations found for {0}.", productTag ) );
                    }   // else
                }   // if( productSupportMgr.GetProductDestinationsAvailable( ... ) )
                else
                {
                    // A false return from ProductSupportMgr is the only case logged as an Error
                    // outside the catch.
                    GlobalEventLogger.GlobalLogger.LogEvent( _LOGGING_SOURCE, EventSeverity.Error,
                        EventCategory.Undefined,
                        "ShoppingCartHelper . ProductDestination --> " +
                        String.Format( 
                            "No destinations available for this product. Is the database correctly configured and the device turned on?\nProduct: {0}",
                            productTag ) );
                }   // else
            }   // try
            catch( Exception e )
            {
                // Any exception from ProductSupportMgr is logged and swallowed, leaving crib null.
                GlobalEventLogger.GlobalLogger.LogEvent( _LOGGING_SOURCE, EventSeverity.Error,
                   EventCategory.Undefined,
                    "ShoppingCartHelper . ProductDestination --> " +
                    String.Format( "Caught an exception.\nMessage: {0}",
                    e.Message )
                    );
            }   // catch( Exception e )

            return crib;
        }   // ProductDestination

        /// <summary>
        /// Empties the singleton's destination cache so the next lookups ask ProductSupportMgr
        /// again; cached factory IDs stay.
        /// </summary>
        private void ConfigMonitor_OnConfigChanged()
        {
            _helper._destinations.Clear();
        }
        #endregion
    }
}
