// Stand-in for the parts of the maker's clean-up COM type library (EPXCLEANERUPPERLib, 083) that its interop file lacks: the coclass and event interfaces it names.
namespace EPXCLEANERUPPERLib
{
    public interface EpxCleanerUpperer : IEpxCleanerUpperer
    {
    }

    public interface IEpxProgressEvents_Event
    {
    }

    public interface _IEpxCleanerUppererEvents_Event
    {
    }
}
