// Stand-in for the maker's EpxDVDAuthoringLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EpxDVDAuthoringLib
{
    public class EpxDVDAuthoringClass
    {
    }
    public interface IEpxAuthoringDeviceInfo
    {
        void GetAutoLoaderMediaType(int index, ref string mediaType);
        void GetDeviceIndexList(ref object devices);
        bool IsAutoLoader(int index);
        void ResetDevices();
        void SetAutoLoaderMediaType(int index, string value1);
    }
}
