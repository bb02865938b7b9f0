/*
 * Declares a factory method that returns a new IContentServiceClient.
 */
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IContentServiceClientFactory
    {
        IContentServiceClient NewContentServiceClient ();
    }
}
