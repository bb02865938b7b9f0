// Stand-in for the parts of the maker's LorvoLor COM type library that its interop file in the tree lacks: the coclass and event interfaces it names.
namespace LorvoLor
{
    public interface _ICalbelorAsyncOrderVerificationAgentImplEvents
    {
    }
    public interface _ICalbelorAsyncOrderVerificationAgentImplEvents_Event
    {
    }
    public interface CalbelorAsyncOrderRules : ICalbelorAsyncOrderRules
    {
    }
    public interface CalbelorAsyncOrderVerificationAgentImpl : ICalbelorAsyncOrderVerificationAgentImpl
    {
    }
}
