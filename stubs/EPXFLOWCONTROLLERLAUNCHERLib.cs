// Stand-in for the maker's EPXFLOWCONTROLLERLAUNCHERLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXFLOWCONTROLLERLAUNCHERLib
{
    public class EpxFlowEventQualifier
    {
    }
    public interface IEpxFlowController
    {
        void CancelOrder(int p0);
    }
}
