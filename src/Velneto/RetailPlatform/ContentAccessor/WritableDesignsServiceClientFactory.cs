/*
 * Creates a fresh WritableDesignsServiceClient on each call, returned through the
 * IWritableDesignsServiceClient interface.
 */
using Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;

namespace Velneto.RetailPlatform.ContentAccessor
{
    internal class WritableDesignsServiceClientFactory : IWritableDesignsServiceClientFactory
    {

        public IWritableDesignsServiceClient NewWritableDesignsServiceClient()
        {
            return new WritableDesignsServiceClient();
        }
    }
}
