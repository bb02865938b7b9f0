using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    internal class ContentServiceClientFactory : IContentServiceClientFactory
    {
        /// <summary>A client of the content service at the address of the settings (ContentServiceClient\ContentServiceAddress).</summary>
        public IContentServiceClient NewContentServiceClient()
        {
            return new Velneto.RetailPlatform.ContentService.ServiceRef.ContentServiceClient();
        }
    }
}
