// Stand-in for the maker's EPXCDOUTPUTLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXCDOUTPUTLib
{
    public class EpxCDOutputObjectClass
    {
    }
    public interface IEpxCDOutputControl
    {
        void GetCDInfo(ref int cdType, ref int spaceAvailable, ref bool canAppend);
    }
    public interface IEpxCDOutputControlSync
    {
        void CloseWriterDrawerSync();
        void OpenWriterDrawerSync();
    }
}
