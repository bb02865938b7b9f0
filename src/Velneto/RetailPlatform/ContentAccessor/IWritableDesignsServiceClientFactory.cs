/*
 * Declares a factory method returning an IWritableDesignsServiceClient, whose contract adds Close
 * to the render operations.
 */
using Velneto.RetailPlatform.ContentAccessor.WritableDesignsService;

namespace Velneto.RetailPlatform.ContentAccessor
{
    public interface IWritableDesignsServiceClientFactory
    {
        IWritableDesignsServiceClient NewWritableDesignsServiceClient();
    }
}
