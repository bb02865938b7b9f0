// Stand-in for the maker's DLXVIRTUALTOREALRESOLVERLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace DLXVIRTUALTOREALRESOLVERLib
{
    public class DlxVirtualToRealResolverClass : global::DLXVIRTUALTOREALRESOLVERLib.IDlxVirtualToRealResolver
    {
        public string ResolveViaRenditionId(int orderId, int renditionId, string productIdentifier) { return default; }
    }
    public interface IDlxVirtualToRealResolver
    {
        string ResolveViaRenditionId(int orderId, int renditionId, string productIdentifier);
    }
}
