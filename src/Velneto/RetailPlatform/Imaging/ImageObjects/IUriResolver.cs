using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// This interface is expected to be used with ProductEditsFactory.
	/// </summary>
	public interface IUriResolver
	{
        string ResolveUri(string Uri);

		/// <summary>
		/// This is called by the ProductEditsFactory to get a path to the resource based on the specified URI, to which the
		/// given IUriResolver objects recognizes the prefix.  The ProductEditsFactory registers resolvers based on the content
		/// in the following registry, keys and values:
		/// "ProductEdits\\ProductEditsFactorySettings\\UriResolvers", \Type, String value, name of the type e.g. "Namespace.Classname, assemblyname"
		/// \Prefix, String value of prefixes (comma separated) recognized by this resolver, e.g. "ka"
		/// </summary>
		/// <param name="Uri">String input, content depends on the resolver.</param>
		/// <param name="altUri">If you would rather return a Uri instead of a location, call Uri altUri = new Uri(location) and return location as ""</param>
		/// <returns>Uri.  The location that results from resolving the resource, or "" if this call is expected to return a Uri object.</returns>
		string ResolveUri(string Uri, out System.Uri altUri);
		/// <summary>
		/// This is called by the ProductEditsFactory to create a ProductEdits for a URI whose prefix this resolver recognizes.
		/// </summary>
		/// <param name="uri">uri handled by this resolver</param>
		/// <param name="imageWidth">the image width, if known</param>
		/// <param name="imageHeight">the image height, if known</param>
		/// <param name="exifOrientation">the EXIF orientation, if known</param>
		/// <returns>a new productEdits object for this uri, or null on failure.</returns>
		ProductEdits CreateProductEdits(string uri, int? imageWidth, int? imageHeight, int? exifOrientation);
	}

	public interface IUriResolverObject
	{
		/// <summary>
		/// Resolves the requested type for the provided URI.  Always returns default(T) when type is not supported.
		/// </summary>
		/// <typeparam name="T">The type of object to return.</typeparam>
		/// <param name="uri">The URL.</param>
		/// <returns>Null if the type isn't supported, the type otherwise.</returns>
		T Resolve<T>(Uri uri);
	}
}
