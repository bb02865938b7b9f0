/*
 * Declares one method through which an implementer receives an IContentInfo to store.
 */
using Velneto.RetailPlatform.ContentServiceClient;

namespace Velneto.PM.MIKEObjects
{
    public interface IAdditionalCreativeContent
    {
        void StoreCreativeContent(IContentInfo contentInfo);
    }
}
