namespace Velneto.RetailPlatform.WebApp
{
    /// <summary>
    /// Interface specfic to Kiosk Marketplace.
    /// </summary>
    public interface IKioskMarketplaceSdk
    {
        /// <summary>
        /// Gets the URL used to initialize the KMP application.
        /// </summary>
        /// <value>The initialize URL.</value>
        string KioskMarketplaceInitUrl { get; }
    }
}
