namespace Velneto.RetailPlatform.WebApp
{
    using Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs;

    /// <summary>
    /// Interface to specify product preferences that apply to product item given back to an implementing
    /// class.
    /// </summary>
    public interface IProductPreferences
    {
        /// <summary>
        /// Gets the preferred media which is determined by a combination of what is specified in
        /// the characteristics of the product and the surface that the users may have specified.
        /// </summary>
        string PreferredMediaType { get; }

        /// <summary>
        /// Gets the type of the preferred surface.
        /// </summary>
        tagMediaSurface PreferredSurfaceType { get; }
    }
}
