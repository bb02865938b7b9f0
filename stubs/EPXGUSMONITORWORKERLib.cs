// Stand-in for the maker's EPXGUSMONITORWORKERLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXGUSMONITORWORKERLib
{
    public interface IEpxGusMonitorWorker
    {
    }

    // the worker that watches the upload service's requests: no upload service here, so it reports nothing
    public class EpxGusMonitorWorkerClass : IEpxGusMonitorWorker
    {
    }
}
