/*
 * Turns image URIs or long-term storage records into ProductEdits objects, and resolves URIs to
 * locations or typed objects, through one shared instance and static helpers. URIs are routed by
 * their scheme prefix to IUriResolver objects held in a case-insensitive map. Prefix extracts that
 * prefix and treats the "ka:" scheme specially. The map is built once from configuration by the
 * first call that touches ResolverMap, and every later call reuses it. The CreateProductEdits
 * paths log failures and return null, ResolveUri throws on failure, and Resolve returns
 * default(T).
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.CommonDefs;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	public class ProductEditsFactory : IProductEditsFactory
	{
		/// <summary>
		/// Eagerly created singleton. The private constructor makes Instance the only route to the
		/// instance methods, while the resolution helpers are static.
		/// </summary>
		static readonly ProductEditsFactory instance = new ProductEditsFactory();

		static readonly Velneto.RetailPlatform.Logging.LoggingHelper Log = new Velneto.RetailPlatform.Logging.LoggingHelper("ProductEditsFactory");

		/// <summary>
		/// Null means configuration has not been read yet, whereas an empty map means it was read
		/// and yielded no resolvers.
		/// </summary>
		static Dictionary<string, IUriResolver> m_ResolverMap = null;

		/// <summary>
		/// URIs in this scheme carry a two-part prefix, so Prefix reads up to their second colon.
		/// </summary>
		private static readonly string _ka_prefix = "ka:";       // Store these "constants".
		private static int _ka_prefix_length = _ka_prefix.Length;

		static ProductEditsFactory() { }

		private ProductEditsFactory() { }

		public static ProductEditsFactory Instance
		{
			get { return instance; }
		}

        /// <summary>
        /// Reads each subkey under the UriResolvers key, which names a Prefix list and a Type, then
        /// instantiates the type and registers it under each comma-separated prefix. An entry
        /// lacking a prefix or type, or whose type cannot be created or does not implement
        /// IUriResolver, is logged and skipped, so the map can hold fewer resolvers than are
        /// configured.
        /// </summary>
        private static Dictionary<string, IUriResolver> ResolverMap
        {
            get
            {
                if (m_ResolverMap == null)
                {
                    // Lookups ignore case, so "HTTP" and "http" reach the same resolver.
                    Dictionary<string, IUriResolver> map = new Dictionary<string, IUriResolver>(StringComparer.OrdinalIgnoreCase);
                    string cfg_PEF = "ProductEdits\\ProductEditsFactorySettings\\UriResolvers";
                    string[] ResolverNames = Velneto.RetailPlatform.Config.Cfg.GetSubKeyNames(cfg_PEF);
                    if (ResolverNames == null || ResolverNames.Length == 0)
                    {
                        Log.LogErr("No URI resolvers are configured.");
                    }
                    else
                    {
                        foreach (string resolverName in ResolverNames)
                        {
                            IUriResolver uriResolver = null;
                            string cfg_pef_resolver = cfg_PEF + @"\" + resolverName;
                            string prefix = Velneto.RetailPlatform.Config.Cfg.GetString(cfg_pef_resolver, "Prefix", "");
                            if (string.IsNullOrEmpty(prefix))
                            {
                                Log.LogErr("Resolver:{0} does not have prefix configured.", resolverName);
                                continue;
                            }
                            string typeName = Velneto.RetailPlatform.Config.Cfg.GetString(cfg_pef_resolver, "Type", "");
                            if (string.IsNullOrEmpty(typeName))
                            {
                                Log.LogErr("Resolver:{0} does not have resolver type configured.", resolverName);
                                continue;
                            }
                            try
                            {
                                Type resolverType = Type.GetType(typeName);
                                // Passing true also allows non-public parameterless constructors.
                                // An unknown type name makes Type.GetType return null, and the
                                // resulting exception lands in the catch below.
                                object obj = Activator.CreateInstance(resolverType, true);
                                if (obj != null)
                                {
                                    uriResolver = obj as IUriResolver;
                                    if (uriResolver != null)
                                    {
                                        string[] prefixes = prefix.Split(new char[] { ',' });
                                        foreach (string pref in prefixes)
                                        {
                                            // Dictionary.Add throws on a prefix that is already
                                            // registered. The catch logs it, keeping this
                                            // resolver's earlier prefixes in the map and skipping
                                            // the rest.
                                            map.Add(pref, uriResolver);
                                            Log.LogInfo("Found resolver {0} with prefix:{1}", resolverName, prefix);
                                        }
                                    }
                                    else
                                    {
                                        Log.LogErr("Object of type \"{0}\" does not implement IUriResolver", typeName);
                                    }
                                }
                                else
                                {
                                    Log.LogErr("Failed to create resolver of type: {0}", typeName);
                                }
                            }
                            catch (Exception e)
                            {
                                Log.LogErr("Exception happened while creating resolver:{0}.  Exception:{1}", resolverName, e);
                            }
                        }
                    }
                    // The map is cached even when empty, so configuration is read only once.
                    m_ResolverMap = map;
                }
                return m_ResolverMap;
            }
        }

        private static string Prefix(string uri, string call)
        {
            if (uri == null)
            {
                Log.LogErr("Null uri passed to ProductEditsFactory.{0}", call);
                return null;
            }
            int i = uri.IndexOf(':');
            // A missing colon (-1) or a leading one (0) leaves no scheme, as in "photo.jpg" or
            // ":abc".
            if (i <= 0)
            {
                Log.LogErr("Invalid uri \"{0}\" passed to ProductEditsFactory.{1}", uri, call);
                return null;
            }
            if (!uri.StartsWith(_ka_prefix, StringComparison.OrdinalIgnoreCase))    // Normal case.
                return uri.Substring(0, i);
            if (uri.Length == _ka_prefix_length)
            {
                Log.LogErr("Invalid uri \"{0}\" passed to ProductEditsFactory.{1}", uri, call);
                return null;
            }
            // The search starts after "ka:", so "ka:store" with no further colon gives -1 and is
            // rejected.
            int j = uri.IndexOf(':', _ka_prefix_length);
            if (j <= 0)
            {
                Log.LogErr("Invalid uri \"{0}\" passed to ProductEditsFactory.{1}", uri, call);
                return null;
            }
            return uri.Substring(0, j);
        }

        #region IProductEditsFactory Members

        /// <summary>
        /// Produces one entry per tuple, in input order, passing Item1 to Item4 as uri, width,
        /// height and EXIF orientation to the single-URI overload. Failed entries stay in the list
        /// as null rather than being removed.
        /// </summary>
        public List<IProductCompoundInput> CreateProductEdits(List<System.Tuple<string, int?, int?, int?>> uriAndAssetSizeList)
        {
            List<IProductCompoundInput> productEditsList = new List<IProductCompoundInput>();
            if (uriAndAssetSizeList == null || uriAndAssetSizeList.Count == 0)
            {
                return productEditsList;
            }
            // Reading Count triggers the one-time configuration load. With no resolvers the result
            // is an empty list, not a list of nulls.
            if (ResolverMap.Count <= 0)
            {
                Log.LogErr("CreateProductEdits - No URI resolvers configured.");
                return productEditsList;
            }
            try
            {
                foreach (Tuple<string, int?, int?, int?> tuple in uriAndAssetSizeList)
                {
                    if (tuple == null)
                    {
                        Log.LogWarn("ProductEditsFactory.CreateProductEdits - null entry in uriAndAssetSizeList");
                        // The placeholder keeps later results at the same index as their tuples.
                        productEditsList.Add(null);
                        continue;
                    }
                    IProductCompoundInput productEdits = this.CreateProductEdits(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4);
                    productEditsList.Add(productEdits);
                }
            }
            catch (Exception e)
            {
                // If an exception escapes the loop, the partial list is returned, shorter than the
                // input.
                Log.LogErr("CreateProductEdits - Exception:{0}.", e.ToString());
            }
            return productEditsList;
        }


        /// <summary>
        /// The resolver for the URI's prefix builds the ProductEdits. A null or malformed uri, an
        /// unregistered prefix, a null result from the resolver or any exception is logged and
        /// yields null, so callers check the result rather than catch.
        /// </summary>
        public IProductCompoundInput CreateProductEdits(string uri, int? width, int? height, int? exifOrientation)
        {
            ProductEdits retval = null;

            try
            {
                string prefix = Prefix(uri, "CreateProductEdits");

                if (prefix != null && prefix.Length > 0)
                {
                    IUriResolver resolver;

                    if (!ResolverMap.TryGetValue(prefix, out resolver))
                    {
                        Log.LogErr("ProductEditsFactory.CreateProductEdits: No URI resolver registered for scheme \"{0}\" (uri = \"{1}\")", prefix, uri);
                    }
                    else
                    {
                        retval = resolver.CreateProductEdits(uri, width, height, exifOrientation);

                        if (retval == null)
                        {
                            Log.LogErr("ProductEditsFactory.CreateProductEdits: resolver \"{0}\" failed to create a ProductEdits for uri \"{1}\", width:{2}, height:{3}, exifOrientation:{4}",
                                resolver.GetType().Name, uri,
                                width.HasValue ? width.Value.ToString() : "null",
                                height.HasValue ? height.Value.ToString() : "null",
                                exifOrientation.HasValue ? exifOrientation.Value.ToString() : "null");
                        }
                        else
                        {
                            Log.LogInfo("ProductEditsFactory.CreateProductEdits - ProductEdits created for uri:\"{0}\", width:{1}, height:{2}, exifOrientation:{3}",
                                uri,
                                width.HasValue ? width.Value.ToString() : "null",
                                height.HasValue ? height.Value.ToString() : "null",
                                exifOrientation.HasValue ? exifOrientation.Value.ToString() : "null");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogErr("Exception in ProductEditsFactory.CreateProductEdits where uri=\"{0}\"; Width={1}; Height={2}: {3}", uri, 
                                  width.HasValue ? width.Value.ToString() : "null",
                                  height.HasValue ? height.Value.ToString() : "null",
                                  e);
            }
            return retval;
        }

        /// <summary>
        /// Rebuilds in three layers from one record: an image source, ImageEdits wrapping it, then
        /// ProductEdits wrapping that. Each layer loads its own part from the same ltsData once the
        /// layer beneath it is ready. A null ltsData or a failure before ProductEdits is
        /// constructed is logged and returns null.
        /// </summary>
        public IProductCompoundInput CreateProductEditsFromLongTermStorage(ImageEditingResourceLTSData ltsData)
        {
            ProductEdits productEdits = null;

            try
            {
                ImageSource imgSrc;

                // Only the web source type selects WebImageSource; any other value gets a file
                // source.
                if (ltsData.SourceType != SourceTypeFromLTSData.SourceType_Web)
                {
                    imgSrc = new FileImageSource() { MediaObj = new InputMedia() };
                }
                else
                {
                    imgSrc = new WebImageSource() { MediaObj = new InputMedia() };
                }
                ((ILoadFromLTSData<ImageEditingResourceLTSData>)imgSrc).LoadFromLTSData(ltsData);

                ImageEdits imageEdits = new ImageEdits(imgSrc);
                ((ILoadFromLTSData<ImageEditingResourceLTSData>)imageEdits).LoadFromLTSData(ltsData);

                productEdits = new ProductEdits(imageEdits);
                ((ILoadFromLTSData<ImageEditingResourceLTSData>)productEdits).LoadFromLTSData(ltsData);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception in ProductEditsFactory.CreateProductEditsFromLongTermStorage for sourceuri = \"{0}\": {1}", 
                    ltsData?.Filename??"null", e);
            }
            return productEdits;
        }

        #endregion

        /// <summary>
        /// Unlike CreateProductEdits, this throws when a valid prefix has no resolver, when the
        /// resolver throws, or when it returns a null or empty location; a resolver exception is
        /// rethrown as a new Exception carrying its text. A null or malformed uri only logs, sets
        /// prefix to null and returns null.
        /// </summary>
        public static string ResolveUri(string uri, out string prefix, out System.Uri altUri)
        {
            string location = null;
            altUri = null;
            prefix = Prefix(uri, "ResolveUri");

            if ( prefix != null && prefix.Length > 0 )
            {
                IUriResolver resolver;

                if (!ResolverMap.TryGetValue(prefix, out resolver))
                {
                    string err = string.Format("ProductEditsFactory.ResolveUri: No URI resolver registered for scheme \"{0}\" (uri = \"{1}\")", prefix, uri);
                    Log.LogErr(err);
                    throw new Exception(err);
                }
                try
                {
                    location = resolver.ResolveUri(uri, out altUri);
                }
                catch (Exception e)
                {
                    string msg = string.Format("ProductEdits.ResolveUri: Resolver {0} failed to resolve uri \"{1}\" and threw exception: {2}",
                        resolver.GetType().Name, uri, e.ToString());
                    Log.LogErr(msg);
                    throw new Exception(msg);
                }
                // An empty location counts as failure here even if the resolver set altUri.
                if (location == null || location.Length == 0)
                {
                    string msg = string.Format("ProductEdits.ResolveUri: {0} failed to resolve uri \"{1}\"", resolver.GetType().Name, uri);
                    Log.LogErr(msg);
                    throw new Exception(msg);
                }
            }
            return location;
        }

        public static string ResolveUri(string uri, out string prefix)
        {
            System.Uri altUri = null;
            return ResolveUri(uri, out prefix, out altUri);
        }

        /// <summary>
        /// Takes the prefix from uri.OriginalString, which is dereferenced first, so uri must not
        /// be null. Returns default(T) when the prefix is invalid or unregistered, and also, with a
        /// warning, when the resolver lacks IUriResolverObject.
        /// </summary>
        public static T Resolve<T>(System.Uri uri)
        {
            // prefix
            string prefix = Prefix(uri.OriginalString, "Resolve");

            // Get the resolver.
            IUriResolver resolver;
            if (prefix == null || !ResolverMap.TryGetValue(prefix, out resolver))
                return default(T);

            // If this resolver is an IUriResolverObject then we should be able to resolve objects from it.
            var IUriResolverObject = resolver as IUriResolverObject;
            if (IUriResolverObject == null)
            {
                Log.LogWarn("Resolve - the resolver {0} doesn't implement the IUriResolverObject interface. No resource will be returned for URI {1}.", resolver, uri.OriginalString);
                return default(T);
            }

            // Attempt to resolve the resource.
            return IUriResolverObject.Resolve<T>(uri);
        }
        
	}
}
